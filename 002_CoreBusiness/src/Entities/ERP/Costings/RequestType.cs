namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// Whether saving a costing creates a new costing sheet or updates the one it already has.
    /// </summary>
    public enum RequestType : byte
    {
        Create = 1,
        Update = 2
    }
}
