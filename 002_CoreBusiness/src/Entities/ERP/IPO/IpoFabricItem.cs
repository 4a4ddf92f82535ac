/*
 * Defines the IPO fabric item entity and the query classes that read and bulk-update its rows.
 * Query adds filters and left joins to lookup tables that fill display-only names such as season,
 * order codes, drop, sent-by user and process type. Its static helpers mostly start from a
 * Draft-status updater for one style fabric and chain Set calls to write labdip, treatment and
 * costing values onto those rows. QueryUpdateLDActual goes from the item through master group
 * detail and master group to the master, and filters on the master's status. Most helpers return
 * the updater for the caller to run, but the UpdateTreatments overload that takes a service runs
 * it itself with Exe.
 */
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;
using Core.Business.Entities.ERP.Costings;
//using Core.Business.Entities.ERP.FabricLDCodes;
using Core.Business.Entities.ERP.PO;
//using Core.Business.Entities.ERP.Style;
using Core.Business.Entities.ERP.Treatments;
using static Core.Business.Entities.ERP.Treatments.TreatmentStrikeOff.Detail;
using Core.Business.Services;
using static Core.Business.Services.Join;
using static Core.Business.Services.Where;
//using Core.Business.Services.Where.Syntax;
using Core.DataBase;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// The nested TableAttribute maps this entity to [ERP.IPO.Fabrics.Items] with the display name
    /// PO Fabric Item.
    /// </summary>
    [IpoFabricItem.Table]
    public class IpoFabricItem : BaseIpoFabricItem<IpoFabricItem>
    {
        /// <summary>
        /// Displayed as Remark, and the length validator caps it at 500 characters.
        /// </summary>
        [FieldDenyUpdate(Name = "Remark")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500)]
        public string RemarkOfMer { get; set; }

        /// <summary>
        /// Filled from Season.Code by the left join in Query.OnBuilding.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Season")]
        public string SeasonCode { get; set; }
        /// <summary>
        /// Filled from PurchaseOrder.Code by the purchase order join in Query.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Order# (Internal)")]
        public string OrderInternalCode { get; set; }
        /// <summary>
        /// Filled from PurchaseOrder.CFC by the same join that fills OrderInternalCode.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Order# (External)")]
        public string OrderExternalCode { get; set; }

        /// <summary>
        /// Whether this field is written depends on FieldDenyUpdateCustom, whose condition reads
        /// NeedUpdateFieldHasSentToPur.
        /// </summary>
        [FieldDenyUpdateCustom]
        public bool HasSentToPur { get; set; }
        /// <summary>
        /// FieldDenyUpdateCustom reads this with GetValueOrDefault, so null acts the same as false.
        /// </summary>
        public bool? NeedUpdateFieldHasSentToPur { get; set; }

        [FieldDenyUpdate(Name = "Remark Of Pur")]
        [Core.Attributes.Validators.ValidatorLength(Max = 500)]
        public string RemarkOfPur { get; set; }

        [FieldDenyUpdate(Name = "Pur Cancel Date")]
        public DateTime? PurCancelDate { get; set; }

        [FieldDenyUpdate()]
        public int PurCancelByUserId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Pur Cancel By")]
        public string PurCancelByUserName { get; set; }

        [FieldDenyUpdate(Name = "Mer Cancel Date")]
        public DateTime? MerCancelDate { get; set; }

        [FieldDenyUpdate()]
        public int MerCancelByUserId { get; set; }

        [Core.Attributes.PropertyInfo(Name = "Mer Cancel By")]
        public string MerCancelByUserName { get; set; }

        [FieldDenyUpdate(Name = "Extra Qty")]
        public decimal? ExtraQty { get; set; }
        /// <summary>
        /// Filled from Drop.Code by the left join in Query.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "Drop")]
        public string DropName { get; set; }
        /// <summary>
        /// Filled from ProcessType.Name by the left join in Query.
        /// </summary>
        [Core.Attributes.PropertyInfo(Name = "ProcessType")]
        public string ProcessTypeName { get; set; }

        public class FieldDenyUpdateCustom : FieldUpdateByConditionAttribute
        {
            public override bool Condition(ModelBase t)
            {
                // The model must be an IpoFabricItem, because the as cast gives null for any other
                // type.
                return (t as IpoFabricItem).NeedUpdateFieldHasSentToPur.GetValueOrDefault();
            }
        }

        public class Query : DataSourceAuto<IpoFabricItem>
        {
            /// <summary>
            /// Equality filters on the item table; the In filter below matches any id in
            /// IPOFabricItemIds against the IPOFabricItemId column.
            /// </summary>
            [Where.Equal]
            public int StyleId { get; set; }
            [Where.Equal]
            public int StyleFabricId { get; set; }

            [Where.Equal]
            public IpoStatus IPOFabricStatus { get; set; }

            [Where.In(Field="IPOFabricItemId")]
            public List<int> IPOFabricItemIds { get; set; }
            public bool OnlyRoot { set; get; }

            protected override void OnBuilding()
            {
                // OnlyRoot adds a raw condition that keeps rows whose IPOReasonId is 0; the text
                // uses the main table alias e.
                if (OnlyRoot)
                {
                    Where("e.IPOReasonId = 0");
                };

                // Left joins keep items that have no matching lookup row, and their name fields
                // stay empty.
                JoinLeft<Season>(f => f.SeasonId).Get(f => f.Code, e => e.SeasonCode, false);

                JoinLeft<PurchaseOrder>(f => f.PurchaseOrderId).Get(f => f.Code, e => e.OrderInternalCode, false)
                                                                  .Get(f => f.CFC, e => e.OrderExternalCode, false);

                JoinLeft<Drop>(f => f.DropId).Get(f => f.Code, e => e.DropName, false);
                // Matches the item's SentPurByUserId to User.UserId and copies the user name into
                // SentPurByUserName.
                JoinLeft<User>(e => e.SentPurByUserId).KeyE(u => u.UserId).Get(u => u.UserName, e => e.SentPurByUserName, false);

                JoinLeft<Core.Business.Entities.ERP.Configs.ProcessType>(f => f.ProcessTypeId).Get(f => f.Name, e => e.ProcessTypeName, false);


            }
            /// <summary>
            /// Every labdip, treatment and costing helper below starts here, so it only touches
            /// rows of this style fabric that are still Draft. Items already in another status keep
            /// their values.
            /// </summary>
            public static ISourceUpdate<IpoFabricItem> GetUpdaterWhenNotSend(int styleFabricId)
            {
                return new Query
                {
                    StyleFabricId = styleFabricId,
                    IPOFabricStatus = IpoStatus.Draft
                }.GetUpdater();
            }
            /// <summary>
            /// Sets the labdip fields the public overloads share; each overload then adds its own
            /// labdip id column.
            /// </summary>
            private static ISourceUpdate<IpoFabricItem> UpdateLabdip(int styleFabricId, string ldCode, int shadeBandId, string ldShadeBand)
            {
                return GetUpdaterWhenNotSend(styleFabricId).Set(f => f.LDCode, ldCode)
                                                                 .Set(f => f.ShadebandId, shadeBandId)
                                                                 .Set(f => f.LDShadeband, ldShadeBand);
                                                          

            }
            public static ISourceUpdate<IpoFabricItem> UpdateLabdip(int styleFabricId, int styleFabricLabDipId, string ldCode, int shadeBandId, string ldShadeBand)
            {
                return UpdateLabdip(styleFabricId, ldCode, shadeBandId, ldShadeBand)
                                 .Set(f => f.StyleFabricLabDipId, styleFabricLabDipId);
            }
            /// <summary>
            /// With every default, for example UpdateLabdipRef(42), it writes 0 and empty strings
            /// to the Draft rows of style fabric 42, which clears the labdip reference.
            /// </summary>
            public static ISourceUpdate<IpoFabricItem> UpdateLabdipRef(int styleFabricId, int ref_StyleFabricLabDipId = 0, string ldCode = "", int shadeBandId = 0,string ldShadeBand = "")
            {
                return UpdateLabdip(styleFabricId, ldCode, shadeBandId, ldShadeBand)
                                 .Set(f => f.Ref_StyleFabricLabDipId, ref_StyleFabricLabDipId);
            }
            public static ISourceUpdate UpdateTreatments(int styleFabricId, bool blanketTest, string treatmentTypes, string treatmentTypeIds)
            {
                return GetUpdaterWhenNotSend(styleFabricId).Set(f => f.BlanketTest, blanketTest)
                                                                .Set(f => f.TreatmentTypes, treatmentTypes)
                                                                .Set(f => f.TreatmentTypeIds, treatmentTypeIds);
            }
            public static void UpdateTreatments(int styleFabricId, IDataBaseService service)
            {
                // Loads the strike-off treatment details for this style fabric that are marked as
                // sent to BOM.
                var list = new Treatments.TreatmentStrikeOff.Detail.ForPoFabricItem.Query { StyleFabricId = styleFabricId, SentToBOM = true, Service = service }.PrepairAndGet();
                list.ForEach(treatment =>
                {
                    // Dyewash rows show their dyewash kind as the type, and they are rewritten in
                    // memory before the lists below are built.
                    if (treatment.TreatmentSection == Enums.ERP.TreatmentSection.DYEWASH)
                    {
                        treatment.TreatmentTypeName = treatment.DyewashKindName;
                        treatment.TreatmentTypeId = treatment.DyewashKindId;
                    }
                });
                // BlanketTest is true if any row has it. Names and ids are de-duplicated and
                // comma-joined, so names A, A, B become "A,B".
                UpdateTreatments(styleFabricId, list.Any(tm => tm.BlanketTest), list.Select(tm => tm.TreatmentTypeName).Distinct().JoinString(tn => tn, ","), list.Select(tm => tm.TreatmentTypeId).Distinct().JoinString(tn => tn, ","))
                    .Exe(service);
            }
            /// <summary>
            /// Copies the costing ids, ship mode and USD bulk price into the CS fields.
            /// ActualShipMode and UnitPrice are written as SQL CASE expressions that replace only a
            /// null or 0 value, so a price the user already entered, such as 3.1, is kept while 0
            /// becomes the bulk price, such as 2.5. The price is formatted with InvariantCulture so
            /// the SQL text always uses a dot, and the ship mode is written as its byte value.
            /// </summary>
            public static ISourceUpdate<IpoFabricItem> UpdateCosting(IFabricCostingSheetForPoItem fcs)
            {
                var update = GetUpdaterWhenNotSend(fcs.StyleFabricId).Set(f => f.CostingSheetId, fcs.CostingSheetId)
                                                                 .Set(f => f.FabricCostingSheetId, fcs.FabricCostingSheetId)
                                                                 .Set(f => f.CSShipMode, fcs.ShippingType)
                                                                 .Set(f => f.CSPrice, fcs.BulkPriceToUSD);
                if (fcs == null)
                {
                    update.SetE(f => f.ActualShipMode, "NULL")
                          .Set(f => f.UnitPrice, (decimal?)null);
                    
                }
                else
                    update.SetE(f => f.ActualShipMode, $"CASE WHEN e.ActualShipMode IS NULL OR e.ActualShipMode = 0 THEN {(byte)fcs.ShippingType} ELSE e.ActualShipMode END")
                          .SetE(f => f.UnitPrice, $"CASE WHEN e.UnitPrice IS NULL OR e.UnitPrice = 0 THEN {(fcs.BulkPriceToUSD != null ? fcs.BulkPriceToUSD.Value.ToString(CultureInfo.InvariantCulture) : "NULL")} ELSE e.UnitPrice END");
                return update;
            }
            /// <summary>
            /// Selects rows by the id list alone, with no Draft check, and sets both the status and
            /// the master code.
            /// </summary>
            public static ISourceUpdate<IpoFabricItem> UpdateStatus(List<int> iPOFabricItemIds, IpoStatus iPOFabricStatus, string masterCode)
            {
                var update = new Query { IPOFabricItemIds = iPOFabricItemIds }.Set(f => f.IPOFabricStatus, iPOFabricStatus);
                return update.Set(f => f.IPOFabricMasterCode, masterCode);
            }

            public class ForRefLabdip : Query
            {
                /// <summary>
                /// Matches items that point to the given labdip through Ref_StyleFabricLabDipId.
                /// </summary>
                [Where.Equal]
                public int Ref_StyleFabricLabDipId { get; set; }
                /// <summary>
                /// AllowDefault keeps this filter even at its default of 0, and UpdateLabdipRef
                /// below leaves it at 0.
                /// </summary>
                [Where.Equal(AllowDefault = true)]
                public int StyleFabricLabDipId { set; get; }

                /// <summary>
                /// Pushes the new shade band and LD code to the matched items. Unlike the Query
                /// helpers, it does not filter on Draft status or style fabric.
                /// </summary>
                public static ISourceUpdate UpdateLabdipRef(int ref_StyleFabricLabDipId, string ldCode, int shadeBandId, string ldShadeBand)
                {
                    return new ForRefLabdip { Ref_StyleFabricLabDipId = ref_StyleFabricLabDipId }
                                                .Set(f => f.ShadebandId, shadeBandId)
                                                .Set(f => f.LDCode, ldCode)
                                                .Set(f => f.LDShadeband, ldShadeBand);
                }
            }



        }
        public class QueryUpdateLDActual : DataSourceAuto<IpoFabricItem>
        {
            [Where.Equal()]
            public int StyleFabricId { set; get; }
            /// <summary>
            /// Filters on the master's status through alias m, starting at Draft, and has a private
            /// getter so only the filter reads it.
            /// </summary>
            [Where.Equal(Alias = "m")]
            public IpoMasterStatus IPOFabricMasterStatus { private get; set; } = IpoMasterStatus.Draft;
            protected override void OnBuilding()
            {
                // Links the item to its master group detail, then the group, then the master. The
                // aliases mgd, mg and m must match the alias that the status filter uses.
                Join<IpoFabricMasterGroupDetail>("mgd", f => f.IPOFabricItemId).KeyE(f => f.IPOFabricItemId);
                Join<IpoFabricMasterGroup, IpoFabricMasterGroupDetail>("mg", mgd => mgd.IPOFabricMasterGroupId).KeyE(f => f.IPOFabricMasterGroupId);
                Join<IpoFabricMaster, IpoFabricMasterGroup>("m", mg => mg.IPOFabricMasterId).KeyE(f => f.IPOFabricMasterId);

            }
            /// <summary>
            /// Sets LDCode_OptionActual on items of this style fabric whose IPO master is still
            /// Draft.
            /// </summary>
            public static  ISourceUpdate With(int styleFabricId, string ldCodeOptionActual)
            {
                return new QueryUpdateLDActual { StyleFabricId = styleFabricId }.Set(f => f.LDCode_OptionActual, ldCodeOptionActual);
            }
            

        }

        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Fabrics.Items]";
                Name = "PO Fabric Item";
            }
        }

    }

}
