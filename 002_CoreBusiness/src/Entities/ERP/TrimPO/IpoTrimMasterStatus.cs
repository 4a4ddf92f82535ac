/*
 * Master trim purchase order states numbered 0 to 6 with display names and background classes.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    public enum IpoTrimMasterStatus : byte
    {
        [IpoTrimMasterStatus(Name = "-- Master PO Status --")]
        Unknown = 0,
        [IpoTrimMasterStatus(Name = "Draft", BgColor = "bg-gray")]
        Draft = 1,
        [IpoTrimMasterStatus(Name = "Waiting", BgColor = "bg-yellow")]
        WaitingPurchManagerAproved = 2,
        [IpoTrimMasterStatus(Name = "Rejected", BgColor = "bg-red")]
        PurchManagerRejected = 3,
        /// <summary>
        /// PurchManagerAcepted (4) displays as Accepted and PurchManagerApproved (5) as Approved;
        /// WaitingPurchManagerAproved displays as Waiting.
        /// </summary>
        [IpoTrimMasterStatus(Name = "Accepted", BgColor = "bg-blue")]
        PurchManagerAcepted = 4,
        [IpoTrimMasterStatus(Name = "Approved", BgColor = "bg-green")]
        PurchManagerApproved = 5,
        [IpoTrimMasterStatus(Name = "Removed Combine", BgColor = "bg-teal")]
        RemovedCombine = 6
    }
}
