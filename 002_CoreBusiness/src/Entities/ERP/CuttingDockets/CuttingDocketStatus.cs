namespace Core.Business.Entities.ERP.CuttingDockets
{
    /// <summary>
    /// State of a cutting docket, stored as a byte in its State column and numbered like the PO's
    /// POStatus (Draft 1, Waiting 2, Approved 4, Reject 64). The FlowAction members of CuttingDocket
    /// move a docket between these states. StateName reads the StatusInfo of the current value, so
    /// every member carries one, including Unknown (0), the state of a docket not yet saved.
    /// </summary>
    public enum CuttingDocketStatus : byte
    {
        [StatusInfo(Name = "-- Select Status --", BgColor = "bg-black")]
        Unknown = 0,
        [StatusInfo(Name = "Draft", BgColor = "bg-gray")]
        Draft = 1,
        [StatusInfo(Name = "Waiting", BgColor = "bg-yellow")]
        Waiting = 2,
        /// <summary>
        /// Received by the technical team (FlowAction.Accepted), before approval.
        /// </summary>
        [StatusInfo(Name = "Accepted", BgColor = "bg-blue")]
        Accepted = 3,
        [StatusInfo(Name = "Approved", BgColor = "bg-green")]
        Approved = 4,
        /// <summary>
        /// Both FlowAction.Rejected and FlowAction.BackToDraft lead here.
        /// </summary>
        [StatusInfo(Name = "Reject", BgColor = "bg-red")]
        Reject = 64,
    }
}
