namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Actions on a cut test (fabric inspection) request; each member carries a
    /// CutTestFlowActionAttribute naming the CutTestStatus it moves to. EnumCenter registers the type;
    /// no caller names an action yet, so it declares none.
    /// </summary>
    public enum CutTestFlowAction : byte
    {
    }
}
