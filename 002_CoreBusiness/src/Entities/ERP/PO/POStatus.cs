/*
 * Purchase order states with display names and colours; Draft gives a hex code where the others
 * give CSS classes, and values 0, 1, 2, 4 and 64 are not consecutive.
 */
namespace Core.Business.Entities.ERP.PO
{
    public enum POStatus : byte
    {
        [StatusInfo(Name = "-- Select Status --", BgColor = "bg-black")]
        Unknown = 0,
        [StatusInfo(Name = "Draft", BgColor = "#6c757d")]
        Draft = 1,
        [StatusInfo(Name = "Waiting Accept", BgColor = "bg-yellow")]
        Waiting = 2,
        [StatusInfo(Name = "Accepted", BgColor = "bg-green")]
        Approved = 4,
        [StatusInfo(Name = "Reject", BgColor = "bg-red")]
        Reject = 64,
    }
}
