/*
 * Byte-backed report status; each state's attribute pairs a display name with a color class
 * string, such as Finished showing "bg-green".
 */
namespace Core.Business.Enums.ERP
{
    public enum ReportStatus : byte
    {
        [ReportStatusAttribute(Name = "-- Status --")] Unknown = 0,
        /// <summary>
        /// The values 2, 8, 16 and 32 are spaced rather than consecutive, so code must use the
        /// named members and not assume a dense range after Unknown = 0.
        /// </summary>
        [ReportStatusAttribute(Name = "Waiting", Color = "bg-blue")] Waiting = 2,
        [ReportStatusAttribute(Name = "Processing", Color = "bg-yellow")] Processing = 8,
        [ReportStatusAttribute(Name = "Finished", Color = "bg-green")] Finished = 16,
        [ReportStatusAttribute(Name = "Failed", Color = "bg-red")] Failed = 32
    }
}
