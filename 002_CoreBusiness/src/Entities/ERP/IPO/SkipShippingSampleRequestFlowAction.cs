/*
 * Actions on a request to skip a shipping sample, each naming the status it sets; Create moves to
 * Waiting with no confirmation message, while Approved and Rejected share one key.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    public enum SkipShippingSampleRequestFlowAction : byte
    {
        [SkipShippingSampleRequestFlowAction(Name = "Create", ChangeToStatus = SkipShippingSampleRequestStatus.Waiting)]
        Create = 1,
        [SkipShippingSampleRequestFlowAction(Name = "Approve", ChangeToStatus = SkipShippingSampleRequestStatus.Approved, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
        Approved = 2,
        [SkipShippingSampleRequestFlowAction(Name = "Reject", ChangeToStatus = SkipShippingSampleRequestStatus.Rejected, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
        Rejected = 3,
    }
}
