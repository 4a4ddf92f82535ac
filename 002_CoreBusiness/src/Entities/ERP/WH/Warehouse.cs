/*
 * Defines the warehouse entity stored in [WH.Warehouses]. It requires a code of up to 100
 * characters and a name of up to 300, and it carries an activation flag plus company and Version
 * columns. Key and Name map onto WarehouseId and WarehouseName for the shared interfaces and are
 * left out of JSON.
 */
namespace Core.Business.Entities.ERP.WH
{
  using Core.Attributes;
  using Core.Attributes.Validators;
  using Core.Business.Services;
  using static Core.Business.Services.Where;
  //using Core.Common;
  //using Core.Common.Messages;
  //using Core.Common.Ultilities;
  //using Core.Common.Ultilities.DatatypeExt;
  using Core.DataBase.ADOProvider;
  using Core.DataBase.ADOProvider.Attributes;
  //using Core.DataBase.ADOProvider.Querys;
  using Core.Exceptions;
  using Core.Extensions;
  //using Core.Web.WebBase.CalendarDateField;
  using Core.Web.WebBase.HtmlBuilders;
  using Newtonsoft.Json;

  [TableInfo(TableName = "[WH.Warehouses]", Name = "Warehouses", NeedValidateDelete = true)]
  public class Warehouse : MainDb.EntityAuthor<Warehouse>, IModel<int>, ICompanyValidate,
    IEntityForLogShowName, IVersion
  {
    #region Fields
    [FieldIdentity]
    [DataValueField0]
    public int WarehouseId { get; set; }

    [FieldSearch(Name = "Code")]
    [ValidatorRequire]
    [ValidatorLength(Max = 100)]
    public string WarehouseCode { get; set; }

    [FieldSearch(Name = "Name")]
    [DataTextField("Warehouse")]
    [ValidatorRequire]
    [ValidatorLength(Max = 300)]
    public string WarehouseName { get; set; }
    #endregion

    #region Fields Ext
    /// <summary>
    /// New warehouses start activated unless set otherwise.
    /// </summary>
    [Field(Name = "Activated")]
    public bool Activated { get; set; } = true;
    #endregion
    #region Fields Sys
    [Field]
    public int CompanyId { get; set; }

    [Field]
    public int Version { get; set; }
    #endregion
    #region Ext Fields
    [JsonIgnore]
    public string Name { get { return WarehouseName; } }

    /// <summary>
    /// Setting Key writes WarehouseId, keeping both the same.
    /// </summary>
    [JsonIgnore]
    public int Key { get { return WarehouseId; } set { WarehouseId = value; } }
    #endregion
  }
}
