/*
 * Lists the Fabric PO statuses stored as a byte, each tagged with a display name and a background
 * CSS class.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Values are not contiguous, so bytes such as 3 or 5 match no member, and zero is the
    /// placeholder Unknown.
    /// </summary>
    public enum IpoStatus : byte
    {
        [IpoStatus(Name = "-- PO Status --")]
        Unknown = 0,
        [IpoStatus(Name = "Draft", BgColor = "bg-gray")]
        Draft = 1,
        [IpoStatus(Name = "Waiting", BgColor = "bg-yellow")]
        Waiting = 2,
        [IpoStatus(Name = "Combined", BgColor = "bg-green")]
        Combined = 4,
        [IpoStatus(Name = "Remove Combined", BgColor = "bg-purple")]
        RemoveCombine = 6,
        [IpoStatus(Name = "Merch Cancel", BgColor = "bg-maroon")]
        MerchCancelled = 16,
        [IpoStatus(Name = "Purch Cancel", BgColor = "bg-navy")]
        PurchCancelled = 18,
    }
}
