/*
 * Actions on a shipping sample, each attribute naming the status it moves the sample to and a
 * confirmation message key with three format placeholders.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    public enum ShippingSampleFlowAction : byte
    {
        [ShippingSampleFlowAction(Name = "Send", ChangeToState = ShippingSampleStatus.Waiting, ConfirmMessage = "FA_1_{0}_{1}_{2}")]
        SendToQA = 1,
        /// <summary>
        /// Accepted, Rejected and Approved share one message key; only SendToQA uses a different
        /// one.
        /// </summary>
        [ShippingSampleFlowAction(Name = "Accepted", ChangeToState = ShippingSampleStatus.Accepted, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
        Accepted = 2,
        [ShippingSampleFlowAction(Name = "Rejected", ChangeToState = ShippingSampleStatus.Rejected, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
        Rejected = 3,
        [ShippingSampleFlowAction(Name = "Finished", ChangeToState = ShippingSampleStatus.Approved, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
        Approved = 4,
    }
}
