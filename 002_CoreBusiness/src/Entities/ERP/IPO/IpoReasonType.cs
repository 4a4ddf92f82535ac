using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Kind of a PO reason. The zero value is rejected when a reason is saved, and reason lists
    /// default to AddMore.
    /// </summary>
    public enum IpoReasonType : byte
    {
        [FieldInfo(Name = "-- Reason Type --")]
        Unknown = 0,
        [FieldInfo(Name = "Add More")]
        AddMore = 1,
    }
}
