namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// Kind of costing a configuration is for, stored in CostingConfiguration.CostingTypeId; the
    /// name shown is the FieldInfo attribute of the value.
    /// </summary>
    public enum CostingTypes : byte
    {
    }
}
