namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Actions on a greige fabric PO; each member carries an IpoGreigeFlowActionAttribute naming the
    /// IpoGreigeStatus it moves to. EnumCenter registers the type; no caller names an action yet, so it
    /// declares none.
    /// </summary>
    public enum IpoGreigeFlowAction : byte
    {
    }
}
