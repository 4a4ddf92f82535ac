/*
 * Defines fabric read models for a purchase-order style, built on ForCosting, plus a table-mapped
 * swatch entity. ForBOM and ForCostingSheet load rows for one style by setting StyleId on their
 * own Query-derived data source and calling PrepairAndGet. ForCostingSheet's data source overrides
 * three join hooks to pull supplier fees, wastage and the technical rating. ForReportFabricList's
 * data source builds a filtered report across the purchase order, style, partner, supplier,
 * season, color and rating tables, keeping only fabric rows flagged SentToBOM. Swatch maps the
 * swatch table and derives display strings for the supplier fabric code and its two status enums.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId
        {
            public partial class Fabric : MainDb.Entity<Fabric>, IStyleId, IPurchaseOrderId, IOriginalId
            {
                public partial class ForBOM : ForCosting<ForBOM>
                {
                    /// <summary>
                    /// Multiplies the rating by the final total and returns null whenever either
                    /// operand is null, rather than treating a missing value as zero.
                    /// </summary>
                    public decimal? TotalRating { get { if (RatingValue == null || TotalFinal == null) return null; return RatingValue * TotalFinal; } }
                    public bool? Temporary { get; set; }

                    /// <summary>
                    /// Sets the style id on a fresh data source, and PrepairAndGet runs the query,
                    /// so the columns and filtering come from Query.
                    /// </summary>
                    public static List<ForBOM> Get(int styleId)
                    {
                        return new ForBOM.DataSource() { StyleId = styleId }.PrepairAndGet();
                    }

                    /// <summary>
                    /// Adds nothing to Query, so BOM rows use the base query's joins and columns
                    /// unchanged.
                    /// </summary>
                    public class DataSource : Query
                    {

                    }
                }

                /// <summary>
                /// Report row that carries its own rating, totals and style details, all filled by
                /// the report data source from joined tables.
                /// </summary>
                public class ForReportFabricList : ForCosting<ForReportFabricList>
                {
                    public decimal? RatingValue { get; set; }
                    /// <summary>
                    /// Never null, because missing parts count as zero: Total 100 with TotalExtra
                    /// null gives 100, and both null give 0.
                    /// </summary>
                    public decimal? TotalFinal { get { return (Total ?? 0) + (TotalExtra ?? 0); } }
                    /// <summary>
                    /// Since TotalFinal is never null here, this is null only when RatingValue is
                    /// missing; RatingValue 1.5 with TotalFinal 100 gives 150.
                    /// </summary>
                    public decimal? TotalRating { get { if (RatingValue == null || TotalFinal == null) return null; return RatingValue * TotalFinal; } }
                    public bool? Temporary { get; set; }

                    public string SkuNo { get; set; }

                    public string StyleCategoryName { get; set; }

                    public string SeasonCode { get; set; }

                    public string StyleColor { get; set; }
                    /// <summary>
                    /// Total and TotalExtra are read from the style join ("st") in OnBuilding, not
                    /// from the fabric row.
                    /// </summary>
                    public decimal? Total { get; set; }
                    public decimal? TotalExtra { get; set; }

                    /// <summary>
                    /// The Where attributes below name the aliases "po" and "st", which OnBuilding
                    /// assigns to the purchase order and style joins; renaming an alias on one side
                    /// breaks the link between them.
                    /// </summary>
                    public class DataSource : Services.DataSourceAuto<ForReportFabricList>
                    {
                        /// <summary>
                        /// The property name differs from the column, so Field names the purchase
                        /// order's PurchaseOrderId column under alias "po".
                        /// </summary>
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        [Services.Where.Equal(Field = "PurchaseOrderId", Alias = "po")]
                        [PropertyInfo(Name = "Order# (Internal)")]
                        public int PurchaseOrderIdInternal { get; set; }

                        /// <summary>
                        /// Has no Where attribute; OnBuilding applies it by hand as a substring
                        /// match on po.CFC.
                        /// </summary>
                        [PropertyInfo(Name = "Order# (External)")]
                        public string PurchaseOrderExternal { get; set; }

                        /// <summary>
                        /// Compared against the purchase order row (alias "po"), so it selects the
                        /// orders of one customer.
                        /// </summary>
                        [Services.Where.Equal(Alias = "po")]
                        [PropertyInfo(Name = "Customer")]
                        public int PartnerId { get; set; }

                        /// <summary>
                        /// SeasonId and DropId filter the style row (alias "st"), not the fabric
                        /// row.
                        /// </summary>
                        [Services.Where.Equal(Alias = "st")]
                        [PropertyInfo(Name = "Season")]
                        public int SeasonId { get; set; }

                        [Services.Where.Equal(Alias = "st")]
                        [PropertyInfo(Name = "Drop")]
                        public int DropId { get; set; }

                        /// <summary>
                        /// Work type is also matched on the style row.
                        /// </summary>
                        [Services.Where.Equal(Alias = "st")]
                        [PropertyInfo(Name = "Work Type")]
                        public WorkTypes WorkType { get; set; }

                        /// <summary>
                        /// FromDate and ToDate bound the order's CreatedDate inclusively at both
                        /// ends; if CreatedDate carries a time of day, a ToDate at midnight leaves
                        /// out later rows of that day.
                        /// </summary>
                        [Services.Where.GreaterOrEqual(Field = "CreatedDate", Alias = "po")]
                        public DateTime? FromDate { get; set; }

                        [Services.Where.LesserOrEqual(Field = "CreatedDate", Alias = "po")]
                        public DateTime? ToDate { get; set; }

                        /// <summary>
                        /// Orders whose State appears in this list are dropped through a NOT IN
                        /// condition on alias "po".
                        /// </summary>
                        [Services.Where.NotIn(Field = "State", Alias = "po")]
                        public List<POStatus> ExcludeStatus { get; set; }

                        /// <summary>
                        /// Adds the joins and hand-written conditions; it reads
                        /// PurchaseOrderExternal, so the filter properties must be set before the
                        /// query is built.
                        /// </summary>
                        protected override void OnBuilding()
                        {
                            // Left join, so a fabric without a matching partner still appears; the
                            // partner's name and code go into PartnerName and PartnerCode.
                            JoinLeft<Partner>()
                                .Get(f => f.Name, e => e.PartnerName)
                                .Get(f => f.Code, e => e.PartnerCode)
                                .Get(f => f.Name, e => e.PartnerName);

                            // Inner join: a fabric with no supplier record is left out of the
                            // report.
                            Join<Configs.Fabric.FabricSupplier>().Get(f => f.Name, e => e.FabricNameOfSupplier);
                            // Inner join to the style under alias "st"; its SKU, style numbers,
                            // name and the two totals that feed TotalFinal are copied onto the
                            // row.
                            Join<PurchaseOrder.Style>("st").Gets(st => st.SkuNo, st => st.StyleNoInternal,
                                st => st.StyleName, st => st.Total, st => st.TotalExtra);
                            // Category, season and color are left-joined from the style, so a
                            // style lacking any of them still yields a row, with that name null.
                            JoinLeft<StyleCategory, PurchaseOrder.Style>(st => st.StyleCategoryId).Get(sc => sc.Name, e => e.StyleCategoryName);
                            // Inner join from style to its purchase order under alias "po", which
                            // the order filters and the CFC condition depend on.
                            Join<PurchaseOrder, PurchaseOrder.Style>("po", st => st.PurchaseOrderId).Get(po => po.Code, e => e.PurchaseOrderCode);
                            JoinLeft<Configs.Season, PurchaseOrder.Style>(st => st.SeasonId).Get(ss => ss.Code, e => e.SeasonCode);
                            JoinLeft<Configs.Color, PurchaseOrder.Style>(st => st.ColorId).Get(c => c.Name, e => e.StyleColor)
                                .Get(c => c.ColorRGB);
                            // Left join to the technical rating (alias "tr") supplies RatingValue;
                            // with no rating row, TotalRating stays null.
                            JoinLeft<PurchaseOrder.Style.Technical.Rating>("tr", tr => tr.StyleTechnicalRatingId).Get(tr => tr.RatingValue);

                            // Restricts the report to fabric rows flagged SentToBOM, using the
                            // base row alias "e".
                            Sql.Wheres.Add("e.SentToBOM = 1");

                            // The external order number is trimmed and its single quotes doubled
                            // for the SQL literal, then matched anywhere in po.CFC by a LIKE
                            // pattern wrapped in %; the condition is added only when IsNotNull
                            // passes.
                            if (PurchaseOrderExternal.IsNotNull()) Sql.Wheres.Add($"po.CFC Like N'%{PurchaseOrderExternal.Trim().Replace("'", "''")}%'");
                        }
                    }
                }

                /// <summary>
                /// Costing-sheet row that adds the supplier's surcharge, its fee price and currency
                /// pairs, the supplier's wastage and the fabric rating, each filled by a join hook
                /// in its data source.
                /// </summary>
                public class ForCostingSheet : ForCosting<ForCostingSheet>, IOtherFee
                {
                    /// <summary>
                    /// Each amount below is paired with its own currency id, so amounts in
                    /// different currencies are kept apart on the row.
                    /// </summary>
                    [PropertyInfo(Name = "Surcharge")]
                    public decimal? Surcharge { get; set; }

                    [PropertyInfo(Name = "Surcharge Currency")]
                    public int SurchargeCurrencyId { get; set; }

                    [PropertyInfo(Name = "Other Fee Type")]
                    public int OtherFeeTypeId { get; set; }

                    [PropertyInfo(Name = "Other Fee")]
                    public decimal? OtherFeePrice { get; set; }

                    [PropertyInfo(Name = "Other Fee Currency")]
                    public int OtherFeeCurrencyId { get; set; }

                    [PropertyInfo(Name = "Local Fee")]
                    public decimal? LocalFeePrice { get; set; }

                    [PropertyInfo(Name = "Local Fee Currency")]
                    public int LocalFeeCurrencyId { get; set; }

                    [PropertyInfo(Name = "Mold Fee")]
                    public decimal? MoldFeePrice { get; set; }

                    [PropertyInfo(Name = "Mold Fee Currency")]
                    public int MoldFeeCurrencyId { get; set; }

                    [PropertyInfo(Name = "VAT Fee")]
                    public decimal? VATFeePrice { get; set; }

                    [PropertyInfo(Name = "VAT Fee Currency")]
                    public int VATFeeCurrencyId { get; set; }

                    [PropertyInfo(Name = "Bank Fee")]
                    public decimal? BankFeePrice { get; set; }

                    [PropertyInfo(Name = "Bank Fee Currency")]
                    public int BankFeeCurrencyId { get; set; }
                    /// <summary>
                    /// Filled from the technical rating's RatingValue by JoinTechnicalRating.
                    /// </summary>
                    [PropertyInfo]
                    public decimal RatingOfFabric { get; set; }
                    /// <summary>
                    /// Taken from the partner's WastagePercent by JoinPartner.
                    /// </summary>
                    [PropertyInfo]
                    public decimal? WastageOfSupplier { get; set; }
                    [PropertyInfo(Name = "Request#")]
                    public string FabricSupplierRequestCode { get; set; }
                    /// <summary>
                    /// Same loading pattern as ForBOM.Get, but through this type's data source, so
                    /// the overridden hooks add the fee, wastage and rating columns.
                    /// </summary>
                    public static List<ForCostingSheet> Get(int styleId)
                    {
                        return new ForCostingSheet.DataSource() { StyleId = styleId }.PrepairAndGet();
                    }

                    /// <summary>
                    /// Keeps Query's joins and only extends three of its join hooks with extra
                    /// columns.
                    /// </summary>
                    public class DataSource : Query
                    {
                        /// <summary>
                        /// Adds WastagePercent to the partner join and maps it onto
                        /// WastageOfSupplier, since the names differ.
                        /// </summary>
                        protected override void JoinPartner(Services.IJoinHelper<Partner, ForCostingSheet> join)
                        {
                            join.Get(f => f.WastagePercent, e => e.WastageOfSupplier);
                        }
                        /// <summary>
                        /// Copies the supplier's fee columns; with no target lambda given, each
                        /// column goes to a property of the same name, so every name listed must
                        /// exist on ForCostingSheet.
                        /// </summary>
                        protected override void JoinFabricSupplier(Services.IJoinHelper<FabricSupplier, ForCostingSheet> join)
                        {
                            join.Gets(f => f.Surcharge, f => f.SurchargeCurrencyId,
                               f => f.OtherFeePrice, f => f.OtherFeeCurrencyId, f => f.OtherFeeTypeId,
                               f => f.LocalFeePrice, f => f.LocalFeeCurrencyId,
                               f => f.MoldFeePrice, f => f.MoldFeeCurrencyId,
                               f => f.VATFeePrice, f => f.VATFeeCurrencyId,
                               f => f.BankFeePrice, f => f.BankFeeCurrencyId);
                        }
                        /// <summary>
                        /// Maps the rating's RatingValue onto RatingOfFabric.
                        /// </summary>
                        protected override void JoinTechnicalRating(Services.IJoinHelper<PurchaseOrder.Style.Technical.Rating, ForCostingSheet> join)
                        {
                            join.Get(f => f.RatingValue, e => e.RatingOfFabric);
                        }

                    }
                }


                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Swatchs]", Name = "Swatch")]
                public partial class Swatch : MainDb.EntityAuthor<Swatch>, IStyleId, IPurchaseOrderId, IOriginalId, IModel<int>, IEntityForLogShowName, IVersion, ICustomerAuditable
                {
                    /// <summary>
                    /// Identity key of the swatch row, also marked as the value field for the web
                    /// HTML builders.
                    /// </summary>
                    [Web.WebBase.HtmlBuilders.DataValueField0]
                    [FieldIdentity]
                    public int StyleFabricSwatchId { get; set; }

                    /// <summary>
                    /// Links the swatch to its style fabric; StyleId and PurchaseOrderId are stored
                    /// too, backing IStyleId and IPurchaseOrderId.
                    /// </summary>
                    [Field(Name = "Fabric External")]
                    public int StyleFabricId { get; set; }

                    [Field(Name = "Style# (Internal)")]
                    public int StyleId { get; set; }

                    /// <summary>
                    /// SKU, style name and style number carry display labels but no Field
                    /// attribute.
                    /// </summary>
                    [PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }

                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }

                    [Field(Name = "Order# (Internal)")]
                    public int PurchaseOrderId { get; set; }

                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }

                    [PropertyInfo(Name = "TechpackFile")]
                    public bool HasTechpackFile { get; set; }

                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }
                    [PropertyInfo(Name = "Color")]
                    public string ColorExt { get; set; }
                    [PropertyInfo(Name = "Pantone")]
                    public string Pantone { get; set; }

                    [PropertyInfo(Name = "Fabric Type")]
                    public string FabricTypeName { get; set; }

                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }

                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }

                    [PropertyInfo(Name = "Cutting Width")]
                    public string CutWidthExt { get; set; }

                    [PropertyInfo(Name = "Fabric Name (External)")]
                    public string FabricNameExternal { get; set; }
                    [PropertyInfo(Name = "Nominated")]
                    public string FabricNominationName { get; set; }

                    /// <summary>
                    /// Stored fabric id; FabricCode below holds its readable code, which
                    /// FabricCodeBySupplier uses.
                    /// </summary>
                    [Field(Name = "Fabric Code (Internal)")]
                    public int FabricId { get; set; }

                    [PropertyInfo(Name = "Fabric Code")]
                    public string FabricCode { get; set; }


                    /// <summary>
                    /// Stored supplier fabric id; FabricNameOfSupplier holds its name for display.
                    /// </summary>
                    [Field(Name = "Fabric Name")]
                    public int FabricSupplierId { get; set; }

                    [PropertyInfo(Name = "Fabric Name")]
                    public string FabricNameOfSupplier { get; set; }

                    [PropertyInfo(Name = "Cut Width (cm)")]
                    public decimal? CutWidth { get; set; }

                    [Field(Name = "Supplier")]
                    public int PartnerId { get; set; }

                    /// <summary>
                    /// PartnerName and PartnerCode share the "Supplier" label; PartnerCode feeds
                    /// FabricCodeBySupplier.
                    /// </summary>
                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }

                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerCode { get; set; }

                    /// <summary>
                    /// Joins the fabric code and supplier code with a hyphen, so "F10" and "S3"
                    /// give "F10-S3"; if either fails IsNotNull, the result is an empty string, not
                    /// null.
                    /// </summary>
                    [PropertyInfo(Name = "Fabric Code (Supplier)")]
                    public string FabricCodeBySupplier
                    {
                        get
                        {
                            if (FabricCode.IsNotNull() && PartnerCode.IsNotNull())
                            {
                                return FabricCode + "-" + PartnerCode;
                            }
                            else return string.Empty;
                        }
                    }

                    /// <summary>
                    /// Nullable dates such as this one are serialized to JSON through
                    /// DateTimeNullConverter.
                    /// </summary>
                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [Field(Name = "Sent Date")]
                    public DateTime? SentPurDate { get; set; }

                    /// <summary>
                    /// Nullable user reference, typed to User through TypeRef.
                    /// </summary>
                    [Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int? SentToPurByUserId { get; set; }

                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [Field(Name = "Response Date")]
                    public DateTime? PurSentMerDate { get; set; }

                    [Field(Name = "Response By", TypeRef = typeof(User))]
                    public int? SentToMerByUserId { get; set; }

                    [PropertyInfo(Name = "Response By")]
                    public string SentToMerByUserName { get; set; }

                    /// <summary>
                    /// Nullable reference to a recommended supplier fabric.
                    /// </summary>
                    [Field(Name = "Fabric Recommendation")]
                    public int? RecommendFabricSupplierId { get; set; }

                    [PropertyInfo(Name = "Sent By")]
                    public string SentToPurByUserName { get; set; }

                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [Field(Name = "Sent Customer")]
                    public DateTime? SentCustomerDate { get; set; }

                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [Field(Name = "Expect Receive")]
                    public DateTime? ExpectReceiveDate { get; set; }

                    /// <summary>
                    /// The received date and user and the customer decision dates use
                    /// FieldDenyUpdate, unlike the plain Field dates above.
                    /// </summary>
                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [FieldDenyUpdate(Name = "Received Date")]
                    public DateTime? ReceiveDateOfPur { get; set; }

                    [FieldDenyUpdate(Name = "Received By", TypeRef = typeof(User))]
                    public int ReceivedByUserId { get; set; }

                    [PropertyInfo(Name = "Received By")]
                    public string ReceivedByUserName { get; set; }

                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [FieldDenyUpdate(Name = "Customer Approved Date")]
                    public DateTime? CustomerApprovedDate { get; set; }

                    [Newtonsoft.Json.JsonConverter(typeof(Core.Utility.Json.DateTimeNullConverter))]
                    [FieldDenyUpdate(Name = "Customer Rejected Date")]
                    public DateTime? CustomerRejectedDate { get; set; }

                    [FieldDenyUpdate(Name = "Customer Canceled Date")]
                    public DateTime? CustomerCanceledDate { get; set; }

                    [Field(Name = "Customer Comment")]
                    public string CustomerNote { get; set; }

                    /// <summary>
                    /// Both remarks are capped at 500 characters by ValidatorLength.
                    /// </summary>
                    [Field(Name = "Remark Of Mer")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfMer { get; set; }

                    [Field(Name = "Remark Of Pur")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfPur { get; set; }

                    [Field]
                    public bool SentAgain { get; set; }
                    /// <summary>
                    /// Backs IVersion and is marked FieldDenyUpdate.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int Version { get; set; }
                    [Field]
                    public int RandomId { get; set; }

                    /// <summary>
                    /// The rejection reason is capped at 300 characters.
                    /// </summary>
                    [Field(Name = "Reason Rejected")]
                    [ValidatorLength(Max = 300)]
                    public string PurRejectedReason { get; set; }

                    /// <summary>
                    /// The workflow state, typed to Status through TypeRef; StateName derives its
                    /// label from it.
                    /// </summary>
                    [FieldStatus(Name = "Status", TypeRef = typeof(Status))]
                    public Status State { get; set; }

                    /// <summary>
                    /// Looks up the StatusAttribute on State through a shared EnumHelper instance
                    /// and returns its Name; a value without the attribute yields null.
                    /// </summary>
                    [PropertyInfo(Name = "Status")]
                    public string StateName
                    {
                        get
                        {
                            return Singleton<EnumHelper<Status, StatusAttribute>>.Inst.GetAttribute(State)?.Name;
                        }
                    }

                    [Field(Name = "Customer Status", TypeRef = typeof(CustomerState))]
                    public CustomerState CustomerStatus { get; set; }

                    /// <summary>
                    /// Same lookup for CustomerStatus, but it reads FieldInfoAttribute instead of
                    /// StatusAttribute.
                    /// </summary>
                    [PropertyInfo(Name = "Customer Status")]
                    public string CustomerStatusName
                    {
                        get
                        {
                            return Singleton<EnumHelper<CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;
                        }
                    }

                    /// <summary>
                    /// Typed as the SwitchTypes enum rather than an int id.
                    /// </summary>
                    [Field(Name = "Switch Type", TypeRef = typeof(SwitchTypes))]
                    public SwitchTypes SwatchWorkTypeId { get; set; }


                    /// <summary>
                    /// Company owning the row, as a stored field.
                    /// </summary>
                    [Field]
                    public int CompanyId { get; set; }

                    [FieldStyleFabricRandom]
                    public int StyleFabricRandomId { get; set; }

                    /// <summary>
                    /// Marked FieldSearch under the "Request#" label.
                    /// </summary>
                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }
                }
            }
        }
    }
}
