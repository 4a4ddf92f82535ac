/*
 * Defines two views of the [WH.Warehouses.Locations] table that share their columns through
 * WarehouseLocationBase. WarehouseLocation adds the warehouse name, the warehouse activation flag
 * and a CanEdit flag for the UI. WarehouseLocationStatus adds the linked pallet's name and id, a
 * roll count, and a ReadyToUse flag derived from the pallet id. The base class holds the bin,
 * shelf, rack, aisle, zone and warehouse columns with their validators, plus company and Version
 * fields. Its DataSource queries by WarehouseLocationId within the company and returns
 * WarehouseLocation for either subclass.
 */
namespace Core.Business.Entities.ERP.WH.Locations
{
  using Core.Attributes;
  using Core.Attributes.Validators;
  using Core.Business.Entities.ERP.WH.Pallets;
  using Core.Business.Services;
  using static Core.Business.Services.Where;
  //using Core.Common.JsonFactories;
  using Core.DataBase.ADOProvider;
  using Core.DataBase.ADOProvider.Attributes;
  using Core.Web.WebBase.HtmlBuilders;
  using Newtonsoft.Json;

  [TableInfo(TableName = "[WH.Warehouses.Locations]", Name = "Warehouse Location", NeedValidateDelete = true)]
  public class WarehouseLocation : WarehouseLocationBase<WarehouseLocation>
  {
    #region Fields Ext
    [PropertyInfo(Name = _MemberBase.Warehouse_Caption)]
    public string WarehouseName { get; set; }
    public bool WHActivated { get; set; }
    #endregion

    #region Fields UI
    /// <summary>
    /// True only while the location is unsaved and its id is still 0; once saved, it reports false.
    /// </summary>
    public bool CanEdit { get { return this.WarehouseLocationId == 0; } }
    #endregion
  }


  [TableInfo(TableName = "[WH.Warehouses.Locations]", Name = "Location Status", NeedValidateDelete = true)]
  public class WarehouseLocationStatus : WarehouseLocationBase<WarehouseLocationStatus>
  {
    #region Fields Ext
    [PropertyInfo(Name = _MemberBase.Pallet_Caption)]
    public string PalletName { get; set; }

    [PropertyInfo(Name = _MemberBase.Pallet_Caption)]
    public int PalletId { get; set; }

    [PropertyInfo(Name = "Ready To Use")]
    public bool ReadyToUse { get { return this.PalletId == 0; } }

    [PropertyInfo(Name = " Total Rolls")]
    public int TotalRolls { get; set; } 
    #endregion
  }


  /// <summary>
  /// The type parameter passes the concrete subclass to MainDb.EntityAuthor, so each subclass is
  /// handled as its own entity type over the same table.
  /// </summary>
  public class WarehouseLocationBase<TWarehouseLocation> : MainDb.EntityAuthor<TWarehouseLocation>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    where TWarehouseLocation : ModelBase, new()
  {
    #region Fields
    [FieldIdentity(Name = _MemberBase.WarehouseLocation_Caption)]
    [DataValueField0]
    public int WarehouseLocationId { get; set; }

    [FieldSearch(Name = "Bin Location")]
    [ValidatorRequire]
    [ValidatorLength(Max = 20)]
    [DataTextField(_MemberBase.WarehouseLocation_Caption)]
    /// <summary>
    /// BinCode
    /// </summary>
    public virtual string BinCode { get; set; }

    [Field(Name = "Bin#")]
    [ValidatorRequire]
    public int BinNumber { get; set; }

    [Field(Name = "Shelf #")]
    [ValidatorRequire]
    [ValidatorRange(Min = 0, Max = 1000)]
    public int Shelf { get; set; }

    [Field(Name = "Rack#")]
    [ValidatorRequire]
    public string Rack { get; set; }

    [Field(Name = "Aisle")]
    [ValidatorLength(Max = 20)]
    public string Aisle { get; set; }

    /// <summary>
    /// ValidatorDenyValue0 rejects 0, so every location must point at a warehouse.
    /// </summary>
    [Field(Name = _MemberBase.Warehouse_Caption, TypeRef = typeof(Warehouse))]
    [ValidatorDenyValue0]
    public int WarehouseId { get; set; }

    [PropertyInfo(Name = _MemberBase.Warehouse_Caption)]
    public string WarehouseName { get; set; }

    [Field(Name = "Zone")]
    [ValidatorLength(Max = 20)]
    public string Zone { get; set; }

    [Field(Name = "Description")]
    [ValidatorLength(Max = 500)]
    public string Description { get; set; }

    [Field(Name = "Remark")]
    [ValidatorLength(Max = 500)]
    public string Remark { get; set; }

    [Field]
    [ValidatorLength(Max = 200)]
    public string QrCodePath { get; set; }

    /// <summary>
    /// New locations start activated unless set otherwise.
    /// </summary>
    [Field(Name = "Activated")]
    public bool Activated { get; set; } = true;

    [Field]
    public int CompanyId { get; set; }

    [Field]
    public int Version { get; set; }
    #endregion

    #region Ext
    [JsonIgnore]
    public string Name { get { return this.BinCode; } }

    /// <summary>
    /// Setting Key writes WarehouseLocationId, keeping both the same.
    /// </summary>
    [JsonIgnore]
    public int Key { get { return this.WarehouseLocationId; } set { this.WarehouseLocationId = value; } }
    #endregion

    /// <summary>
    /// Typed to WarehouseLocation, so it returns WarehouseLocation rows even when reached through
    /// WarehouseLocationStatus.
    /// </summary>
    public class DataSource : DataSourceAuto<WarehouseLocation>.ForCompany
    {
      [Equal]
      public int WarehouseLocationId { get; set; }
    }
  }
}
