namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Actions that move a fabric master PO between IpoMasterStatus values; each member carries an
    /// IpoMasterStatusFlowAttribute (StatusOlder, StatusNew, ConfirmMessage). EnumCenter registers the
    /// type; no caller names an action yet, so it declares none.
    /// </summary>
    public enum IpoMasterStatusFlow : byte
    {
    }
}
