using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;

namespace Core.Business.Entities.ERP.Costings
{
    /// <summary>
    /// What a trim costing line hands to the trim purchase order lines of its style trim: which
    /// costing sheet and line it is, the shipping mode and the bulk price in USD.
    /// </summary>
    public interface ITrimCostingSheetForPoItem
    {
        int StyleTrimId { get; }

        int CostingSheetId { get; }

        int TrimCostingSheetId { get; }

        ShippingTypes ShippingType { get; }

        decimal? BulkPriceToUSD { get; }
    }
}
