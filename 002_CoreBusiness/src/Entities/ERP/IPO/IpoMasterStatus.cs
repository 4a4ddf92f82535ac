using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// State of a fabric master PO. A master starts as Draft; the master list hides UnReceived masters
    /// unless they are listed for reject-and-resend, where Received masters already cloned also show.
    /// </summary>
    public enum IpoMasterStatus : byte
    {
        [IpoMasterStatus(Name = "-- Master PO Status --")]
        Unknown = 0,
        [IpoMasterStatus(Name = "Draft", BgColor = "bg-gray")]
        Draft = 1,
        [IpoMasterStatus(Name = "UnReceived", BgColor = "bg-red")]
        UnReceived = 2,
        [IpoMasterStatus(Name = "Received", BgColor = "bg-green")]
        Received = 3,
    }
}
