/*
 * Transitions of a master trim purchase order: each attribute gives the status the order must come
 * from, the status it goes to and a confirmation message key with one placeholder.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    public enum IpoTrimMasterStatusFlow : byte
    {
        /// <summary>
        /// Save names only the Draft source status, with no target status or message.
        /// </summary>
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.Draft)]
        Save = 0,
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.Draft, StatusNew = IpoTrimMasterStatus.WaitingPurchManagerAproved, ConfirmMessage = "PO_MT1_{0}")]
        SentToPurchManager = 1,
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.WaitingPurchManagerAproved, StatusNew = IpoTrimMasterStatus.PurchManagerAcepted, ConfirmMessage = "PO_MT2_{0}")]
        PurchManagerAcepted = 2,
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.WaitingPurchManagerAproved, StatusNew = IpoTrimMasterStatus.PurchManagerRejected, ConfirmMessage = "PO_MT3_{0}")]
        PurchManagerRejected = 3,
        /// <summary>
        /// Chain from the attributes: Draft goes to WaitingPurchManagerAproved on send, then to
        /// PurchManagerAcepted or PurchManagerRejected, and accepted orders go on to
        /// PurchManagerApproved.
        /// </summary>
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.PurchManagerAcepted, StatusNew = IpoTrimMasterStatus.PurchManagerApproved, ConfirmMessage = "PO_MT4_{0}")]
        PurchManagerApproved = 4,
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.Draft, StatusNew = (IpoTrimMasterStatus.RemovedCombine), ConfirmMessage = "PO_MT5_{0}")]
        RemovedCombine = 5,
        /// <summary>
        /// Resend and SaveToDraft both start and end at PurchManagerRejected; Resend reuses the
        /// send message key PO_MT1_{0}.
        /// </summary>
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.PurchManagerRejected, StatusNew = (IpoTrimMasterStatus.PurchManagerRejected), ConfirmMessage = "PO_MT1_{0}")]
        Resend = 6,
        [IpoTrimMasterStatusFlow(StatusOlder = IpoTrimMasterStatus.PurchManagerRejected, StatusNew = (IpoTrimMasterStatus.PurchManagerRejected), ConfirmMessage = "PO_MT11_{0}")]
        SaveToDraft = 7,
    }
}
