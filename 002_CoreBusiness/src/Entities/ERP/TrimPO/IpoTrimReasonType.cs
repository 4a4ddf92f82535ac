/*
 * Reason kinds for a trim purchase order, with Unknown (0) showing as N/A, then add more and
 * cancelled.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    public enum IpoTrimReasonType : byte
    {
        [FieldInfo(Name = "N/A")]
        Unknown = 0,
        [FieldInfo(Name = "Add more PO reason")]
        AddMore = 1,
        [FieldInfo(Name = "Cancelled")]
        Cancelled = 2,
    }
}
