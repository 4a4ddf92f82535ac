/*
 * Maps one trim item of an IPO to the [ERP.IPO.Trims.Items] table and supplies the query and bulk
 * updaters that read and change those rows. The entity adds cancellation, send-to-purchasing and
 * display fields to the generic base it inherits from. Season, drop, sender and process type names
 * are filled by left joins built in Query.OnBuilding. Writes to HasSentToPur depend on
 * FieldDenyUpdateCustom, which reads NeedUpdateFieldHasSentToPur on the same instance. The static
 * helpers first build a filtered Query and then chain Set calls onto it, so the filter decides
 * which rows change.
 */
namespace Core.Business.Entities.ERP.TrimPO
{
  using Core.Attributes;
  using Core.Business.Entities.ERP.Configs;
  using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
  using Core.Business.Entities.ERP.Costings;
  using Core.Business.Services;
  using static Core.Business.Services.Where;
  using Core.DataBase.ADOProvider;
  using Core.DataBase.ADOProvider.Attributes;
  //using Core.DataBase.ADOProvider.Querys;
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq.Expressions;

  [IpoTrimItem.TableAttribute]
  public class IpoTrimItem : IpoTrimItem<IpoTrimItem>
  {
    #region Field
    /// <summary>
    /// Overrides the base key only to mark it as this table's identity column.
    /// </summary>
    [FieldIdentity()]
    public override int IPOTrimItemId { get => base.IPOTrimItemId; set => base.IPOTrimItemId = value; }

    [Field(Name = "Dimension (Customer)")]
    public string DimensionOfCustomer { get; set; }
    #endregion

    /// <summary>
    /// FieldDenyUpdateCustom's Condition decides, from NeedUpdateFieldHasSentToPur, whether this
    /// column takes part in an update.
    /// </summary>
    [FieldDenyUpdateCustom]
    public bool HasSentToPur { get; set; }

    /// <summary>
    /// Carries no Field attribute and is read by FieldDenyUpdateCustom; null counts as false
    /// because Condition uses GetValueOrDefault.
    /// </summary>
    public bool? NeedUpdateFieldHasSentToPur { get; set; }

    [FieldDenyUpdate(Name = "Pur Cancel Date")]
    public DateTime? PurCancelDate { get; set; }

    [FieldDenyUpdate]
    public int PurCancelByUserId { get; set; }

    [PropertyInfo(Name = "Pur Cancel By")]
    public string PurCancelByUserName { get; set; }

    [FieldDenyUpdate(Name = "Mer Cancel Date")]
    public DateTime? MerCancelDate { get; set; }

    [FieldDenyUpdate]
    public int MerCancelByUserId { get; set; }

    [PropertyInfo(Name = "Mer Cancel By")]
    public string MerCancelByUserName { get; set; }

    [FieldDenyUpdate]
    public int IPOCancellationId { get; set; }

    [PropertyInfo(Name = "Sent Pur By")]
    public string SentPurByUserName { get; set; }

    [PropertyInfo(Name = "Season")]
    public string SeasonCode { get; set; }

    [PropertyInfo(Name = "Drop")]
    public string DropCode { get; set; }

    [PropertyInfo(Name = "Process Type")]
    public string ProcessTypeName { get; set; }

    public class TableAttribute : TableInfoAttribute
    {
      public TableAttribute()
      {
        TableName = "[ERP.IPO.Trims.Items]";
      }
    }

    public class FieldDenyUpdateCustom : FieldUpdateByConditionAttribute
    {
      public override bool Condition(ModelBase t)
      {
        // Gives true only when the flag is explicitly true; null and false both give false.
        return (t as IpoTrimItem).NeedUpdateFieldHasSentToPur.GetValueOrDefault();
      }
    }

    public class Query : DataSourceAuto<IpoTrimItem>
    {
      [Equal()]
      public int StyleId { get; set; }

      [Equal()]
      public int StyleTrimId { get; set; }

      [Equal]
      public IpoTrimStatus IPOTrimStatus { get; set; }

      [In(Field = nameof(IPOTrimItemId))]
      public List<int> IPOTrimItemIds { get; set; }

      /// <summary>
      /// Not bound by a filter attribute; OnBuilding reads it.
      /// </summary>
      public bool OnlyRoot { get; set; }

      protected override void OnBuilding()
      {
        if (this.OnlyRoot)
        {
          // Keeps only rows whose IPOReasonId is 0; e is the alias of the main table, which the
          // join and update expressions also use.
          this.Where("e.IPOReasonId = 0");
        }

        this.JoinLeft<Season>(f => f.SeasonId).Get(f => f.Code, e => e.SeasonCode, false);
        this.JoinLeft<Drop>(f => f.DropId).Get(f => f.Code, e => e.DropCode, false);
        // User has no SentPurByUserId, so KeyE names the entity's key explicitly to match it
        // against User.UserId.
        this.JoinLeft<User>(e => e.SentPurByUserId).KeyE(u => u.UserId).Get(u => u.UserName, e => e.SentPurByUserName, false);
        this.JoinLeft<ProcessType>(f => f.ProcessTypeId).Get(f => f.Name, e => e.ProcessTypeName, false);
      }

      /// <summary>
      /// Fixes the filter to one style trim and Draft status, so the updater touches only Draft
      /// items of that style trim.
      /// </summary>
      public static ISourceUpdate<IpoTrimItem> GetUpdaterWhenNotSend(int styleTrimId)
      {
        return new Query
        {
          StyleTrimId = styleTrimId,
          IPOTrimStatus = IpoTrimStatus.Draft
        }.GetUpdater();
      }

      public static ISourceUpdate UpdateCosting(ITrimCostingSheetForPoItem tcs)
      {
        // Costing sheet references, costing ship mode and costing price are written to every
        // matched Draft item.
        var updater = GetUpdaterWhenNotSend(tcs.StyleTrimId)
          .Set(f => f.CostingSheetId, tcs.CostingSheetId)
          .Set(f => f.TrimCostingSheetId, tcs.TrimCostingSheetId)
          .Set(f => f.CSShipMode, tcs.ShippingType)
          .Set(f => f.CSPrice, tcs.BulkPriceToUSD);

        if (tcs == null)
        {
          updater.SetE(f => f.ActualShipMode, "NULL")
          .Set(f => f.UnitPrice, (decimal?)null);
        }
        else
        {
          // ActualShipMode and UnitPrice keep a value already present and take the costing value
          // only when they are NULL or 0. For example, UnitPrice 0 with BulkPriceToUSD 1.25
          // becomes 1.25, while UnitPrice 2 stays 2. InvariantCulture keeps a dot as the decimal
          // separator in the SQL text, and a null price is written as NULL.
          updater.SetE(f => f.ActualShipMode, $"CASE WHEN e.ActualShipMode IS NULL OR e.ActualShipMode = 0 THEN {(byte)tcs.ShippingType} ELSE e.ActualShipMode END")
            .SetE(f => f.UnitPrice, $"CASE WHEN e.UnitPrice IS NULL OR e.UnitPrice = 0 THEN {(tcs.BulkPriceToUSD == null ? "NULL" : tcs.BulkPriceToUSD.Value.ToString(CultureInfo.InvariantCulture))} ELSE e.UnitPrice END");
        }
        return updater;
      }

      public static ISourceUpdate<IpoTrimItem> UpdateStatus(List<int> iPOTrimItemIds, IpoTrimStatus iPOTrimStatus, string masterCode)
      {
        // Rows are chosen by the In filter on IPOTrimItemIds; status and master code are then set
        // together in the same updater.
        var updater = new IpoTrimItem.Query { IPOTrimItemIds = iPOTrimItemIds }.Set(f => f.IPOTrimStatus, iPOTrimStatus);
        return updater.Set(f => f.IPOTrimMasterCode, masterCode);
      }
    }
  }
}
