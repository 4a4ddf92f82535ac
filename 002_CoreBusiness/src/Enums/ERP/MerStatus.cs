/*
 * Merchandising status: Processing is tied to bulk work and Developing to sample work, Cancel
 * carries a permission value, and values step 0, 1, 5, 10, 15.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.PO;

namespace Core.Business.Enums.ERP
{
    public enum MerStatus : byte
    {
        [MerStatus(Name = "-- Merch Status --")]
        Unknown = 0,
        [MerStatus(WorkType = WorkTypes.Bulk, Name = "On-going")]
        Processing = 1,
        [MerStatus(WorkType = WorkTypes.Sample, Name = "Developing")]
        Developing = 5,
        [MerStatus(Name = "Cancel", Permission = Entities.Per.P_100604)]
        Cancel = 10,
        [MerStatus(Name = "Finished")]
        Finished = 15,
    }
}
