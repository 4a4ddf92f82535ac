namespace Core.Business.Entities.Acc.Enum
{
    /// <summary>
    /// The kind of object a row points at through its ObjectId (accounts, sends, warehouse items,
    /// state history).
    /// </summary>
    public enum ObjectType : byte
    {
        None = 0,
        IPO_Fabric = 1,
        IPO_Trim = 2,
        UA_TrimItem = 3,
        UA_RollItem = 4
    }
}
