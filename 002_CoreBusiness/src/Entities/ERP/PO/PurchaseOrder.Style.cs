/*
 * Maps the purchase-order table and its nested Style model, and builds the SQL queries that read
 * style rows together with lookup tables. Style adds members that are kept out of updates and a
 * computed TotalFinal. Its nested BoardOnline maps a one-row-per-style table of per-process
 * request counters, with a company-scoped query that hides uninspected rows unless one style is
 * asked for. The generic style query left-joins Color, SizeType, StyleCategory and ProcessType.
 * Style.DataSource and McrReportDataSource build on it: each adds its own joins and hand-written
 * WHERE fragments in OnBuilding, then calls base.OnBuilding, so the shared lookup joins come after
 * its own. Online extends Style with display-only members, including a work-type name read from an
 * enum attribute.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums;
using Core.Business.Services;
//using Core.Business.Services.ControlOption;
//using Core.Business.Services.Event;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Business.Entities.ERP.PO;
namespace Core.Business.Entities.ERP.PO
{

    #region Purchase Order
    [TableInfo(TableName = "[ERP.PurchaseOrders]", Name = "Order Management", NeedValidateDelete = true)]
    [TableExcludeValidateDeleteAttribute(TableName = "[ERP.PurchaseOrders.Styles]")]
    [TableExcludeValidateDeleteAttribute(TableName = "[ERP.PurchaseOrders.TechPacks]")]
    [TableExcludeValidateDeleteAttribute(TableName = "[ERP.PurchaseOrders.Styles.Sizes]")]
    [TableExcludeValidateDeleteAttribute(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles]")]
    [TableExcludeValidateDeleteAttribute(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles.Sizes]")]
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>
    {
    }
    #endregion
    #region Style
    public partial class PurchaseOrder
    {
        [Style.Table]
        public partial class Style : BaseStyle<Style>
        {
            /// <summary>
            /// This member and the mockup flags below carry FieldDenyUpdate rather than Field, as
            /// do ReuseState and ReuseError.
            /// </summary>
            [FieldDenyUpdate]
            public DateTime? SentMockupTreatmentSummaryDate { get; set; }

            [FieldDenyUpdate]
            public bool? SentMockupTreatmentSummary { get; set; }

            [FieldDenyUpdate]
            public bool? EnableSentMockupTreatmentSummary { get; set; }

            /// <summary>
            /// ReuseState is a WorkState value, and ReuseError holds its accompanying text.
            /// </summary>
            [FieldDenyUpdate]
            public WorkState ReuseState { get; set; }

            [FieldDenyUpdate]
            public string ReuseError { get; set; }

            /// <summary>
            /// The Name given here, "Amount ($)", is the label shown for this member; the property
            /// itself is a plain nullable decimal.
            /// </summary>
            [Field(Name = "Amount ($)")]
            public decimal? Amount { get; set; }
            /// <summary>
            /// Computed on read from the inherited Total and TotalExtra, treating a null as 0, so
            /// the result is never null. For example, Total null and TotalExtra 5.5 gives 5.5, and
            /// both null gives 0.
            /// </summary>
            public decimal? TotalFinal => (Total ?? 0) + (TotalExtra ?? 0);
            #region Data Source
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.BoardOnlines]")]
            public partial class BoardOnline : MainDb.Entity<BoardOnline>
            {
                /// <summary>
                /// Style Id
                /// </summary>
                [Field(IsKey = true)]
                public int StyleId { get; set; }

                /// <summary>
                /// CompanyId and PurchaseOrderId tie the counter row to its company and order; the
                /// OrderIds filter in DataSource matches on PurchaseOrderId.
                /// </summary>
                [Field]
                public int CompanyId { get; set; }

                [Field]
                public DateTime? Date { get; set; }

                [Field]
                public bool Received { get; set; }

                [Field]
                public DateTime? ReceivedDate { get; set; }

                /// <summary>
                /// Read by DataSource.OnBuilding, which drops rows with UnInspect = 1 whenever no
                /// single StyleId is requested.
                /// </summary>
                [Field]
                public bool UnInspect { get; set; }

                [Field]
                public int PurchaseOrderId { get; set; }

                /// <summary>
                /// Each process group below follows one pattern: integer counts of requests per
                /// status, a RequestDone flag, an AllRejected flag and the LastRequestDate. The
                /// groups differ only in which status counts they keep.
                /// </summary>
                [Field]
                public int TrimSwatch_RequestAcceptCount { get; set; }

                [Field]
                public int TrimSwatch_RequestWaitingCount { get; set; }

                [Field]
                public int TrimSwatch_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool TrimSwatch_RequestDone { get; set; }

                [Field]
                public bool TrimSwatch_AllRejected { get; set; }

                [Field]
                public DateTime? TrimSwatch_LastRequestDate { get; set; }

                [Field]
                public int TrimDevelopment_RequestAcceptCount { get; set; }

                [Field]
                public int TrimDevelopment_RequestWaitingCount { get; set; }

                [Field]
                public int TrimDevelopment_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool TrimDevelopment_RequestDone { get; set; }

                [Field]
                public bool TrimDevelopment_AllRejected { get; set; }

                [Field]
                public DateTime? TrimDevelopment_LastRequestDate { get; set; }

                [Field]
                public int TrimLabDip_RequestAcceptCount { get; set; }

                [Field]
                public int TrimLabDip_RequestWaitingCount { get; set; }

                /// <summary>
                /// TrimLabDip alone adds QA waiting and QA accepted counts alongside the
                /// customer-waiting count.
                /// </summary>
                [Field]
                public int TrimLabDip_RequestWaitingQACount { get; set; }

                [Field]
                public int TrimLabDip_RequestAcceptQACount { get; set; }

                [Field]
                public int TrimLabDip_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool TrimLabDip_RequestDone { get; set; }

                [Field]
                public bool TrimLabDip_AllRejected { get; set; }

                [Field]
                public DateTime? TrimLabDip_LastRequestDate { get; set; }

                [Field]
                public int FabricRating_RequestAcceptCount { get; set; }

                [Field]
                public int FabricRating_RequestWaitingCount { get; set; }

                [Field]
                public bool FabricRating_RequestDone { get; set; }

                [Field]
                public bool FabricRating_AllRejected { get; set; }

                [Field]
                public DateTime? FabricRating_LastRequestDate { get; set; }

                /// <summary>
                /// TrimRating counts requests accepted by Mer and waiting for or accepted by
                /// Technical, instead of the plain accept and waiting pair.
                /// </summary>
                [Field]
                public int TrimRating_RequestAcceptMerCount { get; set; }

                [Field]
                public int TrimRating_RequestWaitingTechnicalCount { get; set; }

                [Field]
                public int TrimRating_RequestAcceptTechnicalCount { get; set; }

                [Field]
                public bool TrimRating_RequestDone { get; set; }

                [Field]
                public bool TrimRating_AllRejected { get; set; }

                [Field]
                public DateTime? TrimRating_LastRequestDate { get; set; }

                /// <summary>
                /// TreatmentSummary keeps separate accept and waiting counts for the EMB, PRT, OUT
                /// and DYW codes, plus a LackingPositionCount, with one shared date, done flag and
                /// rejected flag.
                /// </summary>
                [Field]
                public int TreatmentSummary_EMB_RequestAcceptCount { get; set; }

                [Field]
                public int TreatmentSummary_EMB_RequestWaitingCount { get; set; }

                [Field]
                public int TreatmentSummary_PRT_RequestAcceptCount { get; set; }

                [Field]
                public int TreatmentSummary_PRT_RequestWaitingCount { get; set; }

                [Field]
                public int TreatmentSummary_OUT_RequestAcceptCount { get; set; }

                [Field]
                public int TreatmentSummary_OUT_RequestWaitingCount { get; set; }

                [Field]
                public int TreatmentSummary_DYW_RequestAcceptCount { get; set; }

                [Field]
                public int TreatmentSummary_DYW_RequestWaitingCount { get; set; }

                [Field]
                public int TreatmentSummary_LackingPositionCount { get; set; }

                [Field]
                public DateTime? TreatmentSummary_LastRequestDate { get; set; }

                [Field]
                public bool TreatmentSummary_RequestDone { get; set; }

                [Field]
                public bool TreatmentSummary_AllRejected { get; set; }

                [Field]
                public int CMP_RequestAcceptCount { get; set; }

                [Field]
                public int CMP_RequestWaitingCount { get; set; }

                [Field]
                public DateTime? CMP_LastRequestDate { get; set; }

                [Field]
                public bool CMP_RequestDone { get; set; }

                [Field]
                public bool CMP_AllRejected { get; set; }

                [Field]
                public int POM_RequestAcceptCount { get; set; }

                [Field]
                public int POM_RequestWaitingCount { get; set; }

                [Field]
                public DateTime? POM_LastRequestDate { get; set; }

                [Field]
                public bool POM_RequestDone { get; set; }

                [Field]
                public bool POM_AllRejected { get; set; }

                /// <summary>
                /// StrikeOff uses the same four codes as TreatmentSummary but adds a
                /// waiting-customer count for each code.
                /// </summary>
                [Field]
                public int StrikeOff_EMB_RequestAcceptCount { get; set; }

                [Field]
                public int StrikeOff_EMB_RequestWaitingCount { get; set; }

                [Field]
                public int StrikeOff_EMB_RequestWaitingCustomerCount { get; set; }

                [Field]
                public int StrikeOff_PRT_RequestAcceptCount { get; set; }

                [Field]
                public int StrikeOff_PRT_RequestWaitingCount { get; set; }

                [Field]
                public int StrikeOff_PRT_RequestWaitingCustomerCount { get; set; }

                [Field]
                public int StrikeOff_OUT_RequestAcceptCount { get; set; }

                [Field]
                public int StrikeOff_OUT_RequestWaitingCount { get; set; }

                [Field]
                public int StrikeOff_OUT_RequestWaitingCustomerCount { get; set; }

                [Field]
                public int StrikeOff_DYW_RequestAcceptCount { get; set; }

                [Field]
                public int StrikeOff_DYW_RequestWaitingCount { get; set; }

                [Field]
                public int StrikeOff_DYW_RequestWaitingCustomerCount { get; set; }

                [Field]
                public DateTime? StrikeOff_LastRequestDate { get; set; }

                [Field]
                public bool StrikeOff_RequestDone { get; set; }

                [Field]
                public bool StrikeOff_AllRejected { get; set; }

                /// <summary>
                /// CD keeps a draft count in addition to waiting and accepted.
                /// </summary>
                [Field]
                public int CD_RequestDraftCount { get; set; }

                [Field]
                public int CD_RequestWaitingCount { get; set; }

                [Field]
                public int CD_RequestAcceptCount { get; set; }

                [Field]
                public DateTime? CD_LastRequestDate { get; set; }

                [Field]
                public bool CD_RequestDone { get; set; }

                [Field]
                public bool CD_AllRejected { get; set; }

                [Field]
                public int FabricSwatch_RequestAcceptCount { get; set; }

                [Field]
                public int FabricSwatch_RequestWaitingCount { get; set; }

                [Field]
                public int FabricSwatch_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool FabricSwatch_RequestDone { get; set; }

                [Field]
                public bool FabricSwatch_AllRejected { get; set; }

                [Field]
                public DateTime? FabricSwatch_LastRequestDate { get; set; }

                [Field]
                public int FabricLabdip_RequestAcceptCount { get; set; }

                [Field]
                public int FabricLabdip_RequestWaitingCount { get; set; }

                [Field]
                public int FabricLabdip_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool FabricLabdip_RequestDone { get; set; }

                [Field]
                public bool FabricLabdip_AllRejected { get; set; }

                [Field]
                public DateTime? FabricLabdip_LastRequestDate { get; set; }

                [Field]
                public int FabricDev_RequestAcceptCount { get; set; }

                [Field]
                public int FabricDev_RequestWaitingCount { get; set; }

                [Field]
                public int FabricDev_RequestWaitingCustomerCount { get; set; }

                [Field]
                public bool FabricDev_RequestDone { get; set; }

                [Field]
                public bool FabricDev_AllRejected { get; set; }

                [Field]
                public DateTime? FabricDev_LastRequestDate { get; set; }

                /// <summary>
                /// CostingSheet has no accept or waiting pair; its integer members count requests
                /// in each costing workflow state, such as finance approval or rejection, customer
                /// approval and cancel.
                /// </summary>
                [Field]
                public bool CostingSheet_RequestDone { get; set; }

                [Field]
                public bool CostingSheet_AllRejected { get; set; }

                [Field]
                public DateTime? CostingSheet_LastRequestDate { get; set; }

                [Field]
                public int CostingSheet_RequestSaveForLaster { get; set; }

                [Field]
                public int CostingSheet_RequestWaitingClientReview { get; set; }

                [Field]
                public int CostingSheet_RequestWaitingFinanceApprove { get; set; }

                [Field]
                public int CostingSheet_RequestFinanceReject { get; set; }

                [Field]
                public int CostingSheet_RequestWaitingCustomerApprove { get; set; }

                [Field]
                public int CostingSheet_RequestCancel { get; set; }

                /// <summary>
                /// Company-scoped query over BoardOnline rows. The attributed properties become
                /// WHERE conditions, and OnBuilding adds the inspection rule.
                /// </summary>
                public class DataSource : DataSourceAuto<BoardOnline>.ForCompany
                {
                    /// <summary>
                    /// The property name differs from the column, so the attribute names the
                    /// StyleId column for the IN list.
                    /// </summary>
                    [Core.Business.Services.Where.In(Field = "StyleId")]
                    public List<int> StyleIds { get; set; }

                    /// <summary>
                    /// Besides filtering, a nonzero value here turns off the UnInspect exclusion in
                    /// OnBuilding.
                    /// </summary>
                    [Core.Business.Services.Where.Equal]
                    public int StyleId { get; set; }

                    [Core.Business.Services.Where.In(Field = "PurchaseOrderId")]
                    public List<int> OrderIds { get; set; }

                    /// <summary>
                    /// A StyleId of 0 (the int default) means no single style was requested. In
                    /// that case, rows with UnInspect NULL or 0 are kept and rows with 1 are
                    /// dropped. With StyleId = 42, the row for style 42 comes back even if it is
                    /// uninspected. With StyleId 0 and StyleIds [1, 2], uninspected rows for styles
                    /// 1 and 2 are removed.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        if (this.StyleId == 0)
                        {
                            Sql.Wheres.Add("(e.UnInspect IS NULL OR e.UnInspect = 0)");
                        }
                    }
                }
            }
            #endregion
            #region Style Data Source
            /// <summary>
            /// Generic so that any ModelBase type with style columns can reuse the same lookup
            /// joins. The new() constraint is required by DataSourceAuto's type parameter here.
            /// </summary>
            public class DataSource<TStyle> : DataSourceAuto<TStyle>
       where TStyle : ModelBase, new()
            {
                protected override void OnBuilding()
                {
                    // A left join keeps styles whose color has no match; those rows come back with
                    // empty color columns. The fetched columns are renamed, so Name arrives as
                    // ColorName and Code as ColorCode.
                    JoinLeft<Color>()
                    .Get(f => f.Name, "ColorName", false)
                    .Get(f => f.Code, "ColorCode", false)
                    .Get(f => f.ColorRGB, false)
                    .Get(f => f.NameCode, "ColorNameCode", false);

                    // SizeType columns get a SizeType prefix, so its Name, Code and Color do not
                    // collide with the columns taken from the Color join above.
                    JoinLeft<SizeType>()
                        .Get(f => f.Name, "SizeTypeName", false)
                        .Get(f => f.Code, "SizeTypeCode", false)
                        .Get(f => f.Color, "SizeTypeColor", false)
                        .Get(f => f.NameCode, "SizeTypeNameCode", false);

                    JoinLeft<StyleCategory>()
                        .Get(f => f.Name, "StyleCategoryName", false);

                    JoinLeft<ProcessType>()
                        .Get(f => f.Name, "ProcessTypeName", false);
                }
            }

            /// <summary>
            /// Style query used by order screens. It adds equality filters, a drop/order/season
            /// join and two manual filters to the shared lookup joins.
            /// </summary>
            public class DataSource : DataSource<Style>
            {
                [Core.Business.Services.Where.In(Field = "PurchaseOrderId")]
                public List<int> PurchaseOrderIds { get; set; }

                [Core.Business.Services.Where.Equal]
                public int PurchaseOrderId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int ColorId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int SizeTypeId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int StyleCategoryId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int PartnerId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int StyleId { get; set; }

                [Core.Business.Services.Where.Equal]
                public int SeasonId { get; set; }

                /// <summary>
                /// ExcludeStyleId and Year have no Where attribute; OnBuilding turns them into SQL
                /// by hand, and only when they are greater than 0.
                /// </summary>
                public int ExcludeStyleId { get; set; }
                public int Year { get; set; }
                /// <summary>
                /// Own joins and filters are added first; base.OnBuilding then appends the Color,
                /// SizeType, StyleCategory and ProcessType joins.
                /// </summary>
                protected override void OnBuilding()
                {
                    // Drop is joined through the explicit DropId key, while the order and season
                    // joins below are given the aliases po and ss.
                    JoinLeft<Drop>(f => f.DropId)
                        .Get(f => f.Code, e => e.DropCode, false);

                    JoinLeft<PurchaseOrder>("po")
                        .Get(f => f.Code, e => e.POCode, true)
                        .Get(f => f.CreatedDate, e => e.POCreatedDate, false);

                    JoinLeft<Season>("ss")
                        .Get(f => f.Code, e => e.SeasonCode, false);


                    // Only when a style is being excluded does the query join Partner as p and
                    // fill PartnerName. For ExcludeStyleId = 7, the condition "e.StyleId <> 7" is
                    // added.
                    if (this.ExcludeStyleId > 0)
                    {
                        this.JoinLeft<Core.Business.Entities.CRM.Partner>("p")
                        .Get(f => f.Name, e => e.PartnerName, false);

                        this.Sql.Wheres.Add(string.Format("e.StyleId <> {0}", this.ExcludeStyleId));
                    }

                    // A Year of N adds "YEAR(e.CreatedDate) = N" on the style's own creation date;
                    // 0 adds nothing.
                    if (this.Year > 0)
                    {
                        this.Sql.Wheres.Add(string.Format("YEAR(e.CreatedDate) = {0}", this.Year));
                    }

                    // Must stay last so the shared lookup joins are built after the joins and
                    // filters above.
                    base.OnBuilding();

                }
            }
            #endregion
            #region MCR Report

            /// <summary>
            /// Derives from the generic DataSource&lt;Style&gt;, not from Style.DataSource, so it
            /// does not inherit ExcludeStyleId, Year or that class's filters and joins. It declares
            /// its own.
            /// </summary>
            public class McrReportDataSource : DataSource<Style>
            {
                #region Business

                /// <summary>
                /// No Where attribute: OnBuilding applies it by hand as an equality on
                /// e.PurchaseOrderId, and only when it is greater than 0.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                [PropertyInfo(Name = "Order# (Internal)")]
                public int PurchaseOrderIdInternal { get; set; }

                /// <summary>
                /// Matched as a substring against po.CFC in OnBuilding, not as an exact value.
                /// </summary>
                [PropertyInfo(Name = "Order# (External)")]
                public string PurchaseOrderExternal { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.Equal]
                [PropertyInfo(Name = "Customer")]
                public int PartnerId { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.Equal]
                [PropertyInfo(Name = "Season")]
                public int SeasonId { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.Equal]
                [PropertyInfo(Name = "Drop")]
                public int DropId { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.Equal]
                [PropertyInfo(Name = "Work Type")]
                public WorkTypes WorkType { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.GreaterOrEqual(Field = "CreatedDate", Alias = "po")]
                public DateTime? FromDate { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.LesserOrEqual(Field = "CreatedDate", Alias = "po")]
                public DateTime? ToDate { get; set; }

                /// <summary>
                /// Filter
                /// </summary>
                [Where.NotIn(Field = "State", Alias = "po")]
                public List<POStatus> ExcludeStatus { get; set; }
                #endregion
                /// <summary>
                /// PurchaseOrder is joined with a plain Join under alias po, unlike the left joins
                /// that follow. The FromDate, ToDate and ExcludeStatus filters name alias po, so
                /// they need this join to be present.
                /// </summary>
                protected override void OnBuilding()
                {
                    //Join
                    this.Join<PurchaseOrder>("po");

                    // Drop, Partner and Season are left-joined without an explicit alias, so
                    // styles lacking them still appear, with empty code and name columns.
                    this.JoinLeft<Drop>()
                        .Get(f => f.Code, e => e.DropCode, false);

                    this.JoinLeft<Core.Business.Entities.CRM.Partner>()
                        .Get(f => f.Name, e => e.PartnerName, false);

                    this.JoinLeft<Season>()
                        .Get(f => f.Code, e => e.SeasonCode, false);

                    // Filter
                    if (this.PurchaseOrderIdInternal > 0)
                    {
                        // For PurchaseOrderIdInternal = 15, this adds "e.PurchaseOrderId = 15".
                        this.Sql.Wheres.Add(string.Format("e.PurchaseOrderId = {0}", this.PurchaseOrderIdInternal));
                    }

                    if (this.PurchaseOrderExternal.IsNotNull())
                    {
                        // The value is trimmed, single quotes are doubled so it stays inside the
                        // N'...' literal, and it is wrapped in % for a contains match. For
                        // example, " AB'1 " becomes po.CFC Like N'%AB''1%'.
                        this.Sql.Wheres.Add("po.CFC Like N'%" + this.PurchaseOrderExternal.Trim().Replace("'", "''") + "%'");
                    }

                    // Appends the shared lookup joins after the report's own joins and filters.
                    base.OnBuilding();
                }
            }
            #endregion
        }
    }
    #endregion
    #region Report

    /// <summary>
    /// Model for Online.
    /// </summary>
    public partial class PurchaseOrder
    {
        public partial class Style : PurchaseOrder.BaseStyle<Style>
        {
            public partial class Online : Style
            {
                /// <summary>
                /// Board Online.
                /// </summary>
                [Field]
                public bool UnInspect { get; set; }

                /// <summary>
                /// A display-only member: it has no Field attribute, unlike UnInspect above.
                /// </summary>
                public string SeasonName { get; set; }

                /// <summary>
                /// Work Type Name
                /// </summary>
                public string WorkTypeName
                {
                    // Read-only and recomputed on each get from the inherited WorkType.
                    get
                    {
                        // Unknown yields an empty string without consulting the enum helper.
                        if (this.WorkType != WorkTypes.Unknown)
                        {
                            // Looks up the FieldInfoAttribute on the WorkType enum member through
                            // a shared EnumHelper instance and returns that attribute's Name, so
                            // the text comes from the enum's attribute rather than the member
                            // name.
                            return Core.Utility.Singleton<Core.Utility.EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(this.WorkType).Name;
                        }

                        return String.Empty;
                    }
                }

                /// <summary>
                /// A display-only member without a Field attribute, like SeasonName.
                /// </summary>
                public string ApprovedFullName { get; set; }
            }
        }
    }
    #endregion
}
