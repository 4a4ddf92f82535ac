using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;

namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// What a fabric costing line hands to the fabric purchase order lines of its style fabric: which
    /// costing sheet and line it is, the shipping mode and the bulk price in USD.
    /// </summary>
    public interface IFabricCostingSheetForPoItem
    {
        int StyleFabricId { get; }

        int CostingSheetId { get; }

        int FabricCostingSheetId { get; }

        ShippingTypes ShippingType { get; }

        decimal? BulkPriceToUSD { get; }
    }
}
