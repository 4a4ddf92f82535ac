/*
 * Trim purchase order states with display names and background classes; values 0, 1, 2, 4, 6, 16
 * and 18 are spaced out, so compare named members rather than assume a range.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    public enum IpoTrimStatus : byte
    {
        [IpoTrimStatus(Name = "-- PO Status --")]
        Unknown = 0,
        [IpoTrimStatus(Name = "Draft", BgColor = "bg-gray")]
        Draft = 1,
        [IpoTrimStatus(Name = "Waiting", BgColor = "bg-yellow")]
        Waiting = 2,
        [IpoTrimStatus(Name = "Combined", BgColor = "bg-green")]
        Combined = 4,
        [IpoTrimStatus(Name = "Remove Combined", BgColor = "bg-purple")]
        RemoveCombine = 6,
        [IpoTrimStatus(Name = "Merch Cancel", BgColor = "bg-maroon")]
        MerchCancelled = 16,
        [IpoTrimStatus(Name = "Purch Cancel", BgColor = "bg-navy")]
        PurchCancelled = 18,
    }
}
