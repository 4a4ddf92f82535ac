/*
 * Maps one trim line of a costing sheet to a database row, holding supplier, price, surcharge,
 * wastage, quantity and fee columns alongside display-only names. The nested DataSource filters
 * rows by costing sheet and joins trim, group, nomination, partner, wastage, supplier request,
 * composition, kind, type and unit tables to fill those names and read fee values. GetDetails runs
 * that query for one sheet. ForPOItem is a smaller projection of the same rows that is joined to
 * the parent costing sheet for its status and approval dates and is looked up by style trim.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using Core.Utility;
using Core.Attributes;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.Business.Entities.CRM;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;

namespace Core.Business.Entities.ERP.Costings
{
    [Table]
    public class TrimCostingSheet : MainDb.Entity<TrimCostingSheet>, IModel<int>, IVersion, IOtherFee, IEmpty, IModelForeign<int, TrimCostingSheet>, IModelForeign<int>, ITrimCostingSheetForPoItem
    {
        [FieldIdentity, DataValueField0]
        public int TrimCostingSheetId { get; set; }
        [Field]
        public int CostingSheetId { get; set; }
        [Field]
        public int TrimSupplierId { get; set; }
        [Field]
        public int TrimId { get; set; }
        [Field]
        public int NominationId { get; set; }
        [Field]
        public int PartnerId { get; set; }
        [Field]
        public int StyleTrimId { get; set; }
        [Field]
        public int FabricTypeId { get; set; }
        [Field]
        public decimal? MOC { get; set; }
        [Field]
        public decimal? MOQFrom { get; set; }
        [Field]
        public decimal? MOQTo { get; set; }
        [Field]
        public decimal? MOCSurchargeToUSD { get; set; }
        [Field]
        public decimal? MOQSurchargeToUSD { get; set; }
        [Field]
        public decimal? BulkPrice { get; set; }
        [Field]
        public int BulkPriceCurrencyId { get; set; }
        [Field]
        public decimal? BulkPriceToUSD { get; set; }
        [Field]
        public decimal? Surcharge { get; set; }
        [Field]
        public decimal? SurchargeToUSD { get; set; }
        [Field]
        public int? SurchargeCurrencyId { get; set; }
        [Field]
        public int WastageId { get; set; }
        [PropertyInfo]
        public string WastageName { get; set; }
        [Field]
        public decimal? WastagePercentage { get; set; }
        [Field]
        public decimal WastageOfSupplier { get; set; }
        [Field]
        public decimal RatingOfTrim { get; set; }
        /// <summary>
        /// Computed and not stored: the master wastage percentage, with null counted as 0, plus the
        /// supplier's own wastage. For example, a percentage of 3 and a supplier wastage of 2 give
        /// 5.
        /// </summary>
        public decimal TotalOfWastagePercentage => WastagePercentage.GetValueOrDefault() + WastageOfSupplier;
        [Field]
        public decimal TotalPrice { get; set; }
        [Field]
        public decimal Quantity { get; set; }
        [Field]
        public decimal ExtraQty { get; set; }
        /// <summary>
        /// Computed sum, so Quantity 100 and ExtraQty 5 give 105. TotalQtyPerSizeAfterRating below
        /// is a separate stored column and is not derived here.
        /// </summary>
        [PropertyInfo]
        public decimal TotalQtyPerSize => Quantity + ExtraQty;
        [Field]
        public decimal TotalQtyPerSizeAfterRating { get; set; }
        [Field]
        public long RandomId { get; set; }
        [PropertyInfo(Name = "UnitCode")]
        public string UnitCode { get; set; }
        [PropertyInfo(Name = "Trim Group")]
        public string TrimGroupName { get; set; }
        [PropertyInfo(Name = "Nomination Name")]
        public string NominationName { get; set; }
        [Field]
        public int TrimGroupId { get; set; }
        [PropertyInfo(Name = "Trim Code")]
        public string TrimCode { get; set; }
        [PropertyInfo(Name = "Trim Name")]
        public string TrimNameOfSupplier { get; set; }
        [PropertyInfo(Name = "Supplier")]
        public string SupplierName { get; set; }
        /// <summary>
        /// SupplierCode shares the display name "Supplier" with SupplierName. Both are filled by
        /// the partner join in DataSource.
        /// </summary>
        [PropertyInfo(Name = "Supplier")]
        public string SupplierCode { get; set; }
        [PropertyInfo(Name = "Trim Code (Supplier)")]
        public string TrimCodeBySupplier
        {
            get
            {
                // The combined code is built only when both parts pass IsNotNull, otherwise the
                // result is empty. For example, "T01" and "S9" give "T01-S9". Both parts come from
                // joins, so they are empty on an instance that was not loaded through DataSource.
                if (!TrimCode.IsNotNull() || !SupplierCode.IsNotNull())
                {
                    return string.Empty;
                }
                return $"{TrimCode}-{SupplierCode}";
            }            
        }
        [Field(Name = "Kind Of Trim")]
        public int KindOfTrimId { get; set; }
        [PropertyInfo(Name = "Kind Of Trim")]
        public string KindOfTrimName { get; set; }
        [Field(Name = "Type Of Trim")]
        public int TypeOfTrimId { get; set; }
        [PropertyInfo(Name = "Type Of Trim")]
        public string TypeOfTrimName { get; set; }
        [Field]
        public int TrimCompositionId { get; set; }
        [PropertyInfo(Name = "Trim Composition")]
        public string TrimCompositionName { get; set; }
        [Field]
        public string Dimension { get; set; }

        /// <summary>
        /// Stored total of the other fees. Nothing in this class computes it from the individual
        /// fee columns below.
        /// </summary>
        [Field]
        public decimal TotalOtherFee { get; set; }
        // Other fee
        [Field(Name = "Other Fee Type")]
        public int OtherFeeTypeId { get; set; }
        /// <summary>
        /// Each fee below has a price, a USD amount and a currency id. DataSource reads the price,
        /// currency and other-fee type from the joined supplier request, but not the ToUSD amounts.
        /// </summary>
        [Field(Name = "Other Fee")]
        public decimal? OtherFeePrice { get; set; }
        [Field(Name = "Other Fee")]
        public decimal? OtherFeePriceToUSD { get; set; }
        [Field(Name = "Other Fee Currency")]
        public int OtherFeeCurrencyId { get; set; }
        [Field(Name = "Local Fee")]
        public decimal? LocalFeePrice { get; set; }
        [Field(Name = "Local Fee")]
        public decimal? LocalFeePriceToUSD { get; set; }
        [Field(Name = "Local Fee Currency")]
        public int LocalFeeCurrencyId { get; set; }
        [Field(Name = "Mold Fee")]
        public decimal? MoldFeePrice { get; set; }
        [Field(Name = "Mold Fee")]
        public decimal? MoldFeePriceToUSD { get; set; }
        [Field(Name = "Mold Fee Currency")]
        public int MoldFeeCurrencyId { get; set; }
        [Field(Name = "VAT Fee")]
        public decimal? VATFeePrice { get; set; }
        [Field(Name = "VAT Fee")]
        public decimal? VATFeePriceToUSD { get; set; }
        [Field(Name = "VAT Fee Currency")]
        public int VATFeeCurrencyId { get; set; }
        [Field(Name = "Bank Fee")]
        public decimal? BankFeePrice { get; set; }
        [Field(Name = "Bank Fee")]
        public decimal? BankFeePriceToUSD { get; set; }
        [Field(Name = "Bank Fee Currency")]
        public int BankFeeCurrencyId { get; set; }
        // Quote request
        [Field]
        public int TrimSupplierRequestId { get; set; }

        [PropertyInfo(Name = "Request#")]
        public string TrimSupplierRequestCode { get; set; }
        
        [Field]
        public int Version { get; set; }

        /// <summary>
        /// Alias of the identity column required by IModel. JsonIgnore keeps it out of serialized
        /// output, so the id is not written twice.
        /// </summary>
        [JsonIgnore]
        public int Key
        {
            get => TrimCostingSheetId;
            set => TrimCostingSheetId = value;
        }

        /// <summary>
        /// A row counts as empty as soon as no trim is chosen, whatever its prices or quantities
        /// hold.
        /// </summary>
        public bool IsEmpty => TrimId == 0;

        [Field(Name = "Shipping Type")]
        public ShippingTypes ShippingType { get; set; }
        [PropertyInfo(Name = "Shipping Type")]
        public string ShippingTypeName
        {
            // Unknown maps to an empty string. Any other value takes the Name from its
            // FieldInfoAttribute, and is null if the enum member has none.
            get => ShippingType == ShippingTypes.Unknown ? "" : EnumHelper<ShippingTypes, FieldInfoAttribute>.Inst.GetAttribute(ShippingType)?.Name;
        }

        /// <summary>
        /// Foreign key for IModelForeign: ties the row to its parent costing sheet through
        /// CostingSheetId.
        /// </summary>
        public int KeyForeign
        {
            get => CostingSheetId;
            set => CostingSheetId = value;
        }

        /// <summary>
        /// Stt and Editted carry no mapping attribute, unlike the columns above.
        /// </summary>
        public int Stt { get; set; }

        public bool Editted { get; set; }

        public class DataSource : DataSourceAuto<TrimCostingSheet>
        {
            /// <summary>
            /// Equality filter. GetDetails sets it so that only one sheet's trim rows are returned.
            /// </summary>
            [Where.Equal]
            public int CostingSheetId { get; set; }

            protected override void OnBuilding()
            {
                // The only plain Join here; every other table is attached with JoinLeft. Besides
                // the code, it copies the trim's composition, kind and type ids, which the "tc",
                // "tk" and "tt" joins below key on.
                Join<Configs.Trim>("tr")
                    .Get(f => f.Code, e => e.TrimCode)
                    .Gets(f => f.TrimCompositionId, f => f.KindOfTrimId, f => f.TypeOfTrimId);
                JoinLeft<Configs.Trim.Group>()
                    .Get(f => f.Name, e => e.TrimGroupName);
                JoinLeft<Configs.Trim.Nomination>(e => e.NominationId)
                    .Get(f => f.Name, e => e.NominationName);
                // Partner is joined with no explicit key, unlike the nomination and
                // supplier-request joins. It supplies both the supplier code used by
                // TrimCodeBySupplier and the supplier name.
                JoinLeft<Partner>()
                    .Get(f => f.Code, e => e.SupplierCode)
                    .Get(f => f.Name, e => e.SupplierName);
                JoinLeft<Wastage>()
                    .Get(f => f.Name, e => e.WastageName);
                // Supplier-request join: gives the supplier's trim name, the request code, the
                // surcharge and each fee's price and currency.
                JoinLeft<Configs.Trim.TrimSupplierRequest>(e => e.TrimSupplierRequestId)
                    .Get(f => f.Name, e => e.TrimNameOfSupplier)
                    .Gets(f => f.TrimSupplierRequestCode, f => f.Surcharge, f =>f.SurchargeCurrencyId
                                                        , f=>f.OtherFeePrice, f=>f.OtherFeeCurrencyId, f=>f.OtherFeeTypeId
                                                        , f=>f.LocalFeePrice, f=>f.LocalFeeCurrencyId
                                                        , f=>f.MoldFeePrice, f=>f.MoldFeeCurrencyId
                                                        , f=>f.VATFeePrice, f=>f.VATFeeCurrencyId
                                                        , f=>f.BankFeePrice, f=>f.BankFeeCurrencyId);
                // These lookups join through the trim's own columns rather than this row's, so
                // they depend on the "tr" join above. The row's own TrimCompositionId,
                // KindOfTrimId and TypeOfTrimId are not used as join keys here.
                JoinLeft<Configs.Trim.TrimComposition, Configs.Trim>("tc", tr => tr.TrimCompositionId)
                    .Get(tc => tc.Name, e => e.TrimCompositionName);
                JoinLeft<Configs.Trim.KindOfTrim, Configs.Trim>("tk", tr => tr.KindOfTrimId)
                    .Get(tk => tk.Name, e => e.KindOfTrimName);
                JoinLeft<Configs.Trim.TypeOfTrim, Configs.Trim>("tt", tr => tr.TypeOfTrimId)
                    .Get(tt => tt.Name, e => e.TypeOfTrimName);
                JoinLeft<Unit, Configs.Trim>("u1", tr => tr.UnitId)
                    .Get(u1 => u1.Code, e => e.UnitCode);
            }
        }

        /// <summary>
        /// Table mapping for the [Table] attribute. NeedValidateDelete is switched on for this
        /// table.
        /// </summary>
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.Costing.Sheet.Trim]";
                NeedValidateDelete = true;
                Name = "TrimCostingSheet";
            }
        }

        /// <summary>
        /// Inside this class, [Table] resolves to the nested TableAttribute, so ForPOItem reads the
        /// same table with only the columns needed for PO items.
        /// </summary>
        [Table]
        public class ForPOItem : MainDb.Entity<ForPOItem>, ITrimCostingSheetForPoItem
        {
            [FieldIdentity]
            public int TrimCostingSheetId { get; set; }
            [Field]
            public int CostingSheetId { get; set; }
            [Field]
            public int StyleTrimId { get; set; }
            [Field]
            public ShippingTypes ShippingType { get; set; }
            [Field]
            public decimal? BulkPriceToUSD { get; set; }
            [Field]
            public DateTime? FinanceApprovedDate { get; set; }
            [Field]
            public CostingStatuses Status { get; set; }
            [Field]
            public DateTime? CustomerApprovedDate { get; set; }

            public class Query : DataSourceAuto<ForPOItem>
            {
                [Where.Equal]
                public int StyleTrimId { get; set; }

                /// <summary>
                /// Unlike the other filters, this one is applied on alias "cs", which is the joined
                /// costing sheet, not the trim row.
                /// </summary>
                [Where.Equal(Alias = "cs")]
                public CostingStatuses Status { get; set; }

                /// <summary>
                /// Keeps rows whose costing sheet differs from the given id.
                /// </summary>
                [Where.NotEqual]
                public int CostingSheetId { get; set; }

                protected override void OnBuilding()
                {
                    // Joins the parent costing sheet under alias "cs" on CostingSheetId. It brings
                    // in the customer approval date, status and finance approval date, so the
                    // Status filter above has its alias.
                    Join<CostingSheet>("cs", f => f.CostingSheetId)
                        .KeyE(f => f.CostingSheetId)
                        .Get(f => f.CustomerApprovedDate)
                        .Get(f => f.Status)
                        .Get(f => f.FinanceApprovedDate);
                }
            }
        }

        /// <summary>
        /// Runs DataSource for one costing sheet and returns its trim rows with the joined names
        /// filled.
        /// </summary>
        public List<TrimCostingSheet> GetDetails(int key)
        {
            return new DataSource
            {
                CostingSheetId = key
            }.PrepairAndGet();
        }
    }
}
