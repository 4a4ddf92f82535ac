namespace Core.Business.Entities.ERP.WH
{
    /// <summary>
    /// Captions shared by the warehouse entities (locations, pallets), so a field that refers to a
    /// warehouse, a pallet or a location is labelled the same way wherever it appears. They are
    /// constants because attribute arguments name them.
    /// </summary>
    public static class _MemberBase
    {
        public const string Warehouse_Caption = "Warehouse";
        public const string Pallet_Caption = "Pallet";
        public const string WarehouseLocation_Caption = "Warehouse Location";
    }
}
