/*
 * A narrow mapping of [WH.Warehouses.Pallets] whose roll count, location and empty flag are kept
 * out of ordinary updates. UpdateDeltaTotalRolls changes a pallet's roll count through the given
 * database service.
 */
namespace Core.Business.Entities.ERP.WH.Pallets
{
  //using Core.Business.Entities.Acc.SaleOrders;
  //using Core.Business.Entities.ERP.Procuts;
  //using Core.Business.Entities.ERP.TNA.TransferOutOrders;
  using Core.Business.Entities.ERP.WH.Locations;
  using Core.Business.Entities.ERP.WH.Pallets;
  //using Core.Business.Entities.ERP.WH.Receiving;
  //using Core.Common.Ultilities;
  using Core.DataBase.ADOProvider;
  using Core.DataBase.ADOProvider.Attributes;
  //using Core.DataBase.ADOProvider.Querys;

  [TableInfo(TableName = "[WH.Warehouses.Pallets]")]
  public class PalletItem : MainDb.Entity<PalletItem>
  {
    #region Fields
    [FieldIdentity]
    public int PalletId { get; set; }

    [FieldDenyUpdate]
    public int TotalRolls { get; set; }

    [FieldDenyUpdate]
    public int WarehouseLocationId { get; set; }

    [FieldDenyUpdate]
    public bool IsEmpty { get; set; }
    #endregion

    public static void UpdateDeltaTotalRolls(int palletId, int delta, IDataBaseService service)
    {
      // Loads the pallet as PalletStatus by key.
      var pallet = new PalletStatus { PalletId = palletId }.InService(service).GetOneByKey();
      // Writes TotalRolls plus delta and the recomputed IsEmpty in one update. For example,
      // TotalRolls 5 with delta -2 stores 3. IsEmpty is true only when WarehouseLocationId is 0
      // and TotalRolls reads 0.
      pallet.Set(f => f.TotalRolls, pallet.TotalRolls + delta)
        .Set(f => f.IsEmpty, pallet.WarehouseLocationId == 0 && pallet.TotalRolls == 0)
        .Update(service);
    }
  }
}
