/*
 * Declares the record shapes for technical requests on a purchase-order style and for their CMP
 * sheets, mapped to database tables through field, join and where attributes read by the data
 * layer. A CMP header carries per-stage totals from BaseCMP plus remark, rejection and audit
 * fields. It owns ordered detail rows linked back by StyleTechnicalCmpId, which Detail.GetDetails
 * loads sorted by Stt with machine, feature and timing names filled by left joins. Lighter classes
 * such as ForProcess, ForStyle and ForArtworkPosition map the same tables with smaller column sets
 * or join-built queries. Two condition attributes gate updates: FieldStatus on the model's State
 * being Waiting, and FieldStyleTechnicalRandom on StyleTechnicalRandomId being positive.
 */
using Core.Attributes;
//using Core.Business.Hooks.Outputs;
using Core.Business.Services;
//using Core.Business.Services.Shared.Where;
using static Core.Business.Services.Where;
//using Core.Common.Hooks;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Control;
using Core.Extensions;
using static Core.Business.MainDb;
//using Core.MainDb.Golds;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        public new partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId, IModel<int>, IEntityForLogShowName, IModelForeign<int, Style>, IModelForeign<int>, IEmpty
        {
            public partial class Technical : EntityAuthor<Technical>, IModel<int>, IEntityForLogShowName, IVersion, IOriginalId, IStyleId, IPurchaseOrderId
            {
                public partial class CMP : BaseCMP<CMP>, Core.DataBase.ADOProvider.IModel<int>, IStyleId, IPurchaseOrderId, IOriginalId, Core.DataBase.ADOProvider.IAuthor, Core.DataBase.ADOProvider.Attributes.IEntityForLogShowName
                {
                    /// <summary>
                    /// Limited to 500 characters by ValidatorLength.
                    /// </summary>
                    [Field(Name = "Technical Remark")]
                    [Attributes.Validators.ValidatorLength(Max = 500)]
                    public string RemarkOfTechnical { get; set; }
                    /// <summary>
                    /// Marked FieldDenyUpdate, as are OriginalId and Deactived below; the ForStyle
                    /// data source filters on this flag.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Sent To BOM")]
                    public bool SentToBOM { get; set; }
                    /// <summary>
                    /// The rejection text and its date; ForStyle republishes the date as
                    /// TechnicalReasonDate_ForGrid, and the CMP ForProcess row maps the same
                    /// column.
                    /// </summary>
                    [Field(Name = "Rejected Reason")]
                    public string TechnicalReason { get; set; }
                    [Field(Name = "Rejected Reason Date")]
                    public DateTime? TechnicalReasonDate { get; set; }
                    /// <summary>
                    /// The id and name pairs below use PropertyInfo, not Field, and two pairs share
                    /// one label each (Sample Type, Product Type), so the id and its readable name
                    /// carry the same caption.
                    /// </summary>
                    [PropertyInfo(Name = "Color")]
                    public int ColorId { get; set; }
                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }

                    [PropertyInfo(Name = "Sample Type")]
                    public int ProcessTypeId { get; set; }
                    [PropertyInfo(Name = "Sample Type")]
                    public string ProcessTypeName { get; set; }
                    [PropertyInfo(Name = "Product Type")]
                    public string StyleCategoryName { get; set; }
                    [PropertyInfo(Name = "Product Type")]
                    public int StyleCategoryId { get; set; }
                    [PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }
                    /// <summary>
                    /// Computed from WorkType by reading the Name of its FieldInfoAttribute; it has
                    /// no setter and no null guard, so every WorkTypes value read here needs that
                    /// attribute.
                    /// </summary>
                    [PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName { get => EnumHelper<WorkTypes, FieldInfoAttribute>.Inst.GetAttribute(WorkType).Name; }
                    [PropertyInfo(Name = "Color Name")]
                    public string ColorName { get; set; }
                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }
                    [PropertyInfo(Name = "Stt")]
                    public int Row { get; set; }
                    /// <summary>
                    /// Key is an alias for StyleTechnicalCmpId: reading or writing either one
                    /// touches the same value, and JsonIgnore keeps the alias out of serialized
                    /// output.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { get => StyleTechnicalCmpId; set => StyleTechnicalCmpId = value; }
                    /// <summary>
                    /// Returns RequestCode as the display name and is likewise left out of JSON.
                    /// </summary>
                    [JsonIgnore]
                    public string Name => RequestCode;
                    [FieldDenyUpdate()]
                    public int OriginalId { get; set; }
                    public int PartnerId { get; set; }
                    /// <summary>
                    /// Audit pairs: the id fields are Field columns that reference User through
                    /// TypeRef, while the user names below are separate PropertyInfo values.
                    /// </summary>
                    [Field(Name = "Creator", TypeRef = typeof(User))]
                    public int? CreatedByUserId { get; set; }
                    [Field(Name = "Created Date")]
                    public DateTime? CreatedDate { get; set; }
                    [Field(Name = "Modifier", TypeRef = typeof(User))]
                    public int? UpdatedByUserId { get; set; }
                    [Field(Name = "Modified Date")]
                    public DateTime? UpdatedDate { get; set; }
                    [PropertyInfo(Name = "Creator")]
                    public string CreatedByUserName { get; set; }
                    [PropertyInfo(Name = "Modifier")]
                    public string UpdatedByUserName { get; set; }
                    [FieldDenyUpdate()]
                    public bool Deactived { get; set; }
                    public partial class ForStyle : CMP
                    {
                        /// <summary>
                        /// ForStyle extends CMP with read-only _ForGrid copies of its dates; each
                        /// passes the inherited value through unchanged and differs only in being
                        /// serialized through DateTimeNullConverter.
                        /// </summary>
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentTechnicalDate_ForGrid => SentTechnicalDate;

                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ExpectReceiveDate_ForGrid => ExpectReceiveDate;

                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentMerDate_ForGrid => SentMerDate;

                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? TechnicalReceivedDate_ForGrid => TechnicalReceivedDate;

                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? TechnicalReasonDate_ForGrid =>TechnicalReasonDate;
                        

                        /// <summary>
                        /// Loads ForStyle rows for one style; SentToBOM is an optional three-way
                        /// filter handled in OnBuilding rather than by a Where attribute.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForStyle>
                        {
                            [Where.Equal]
                            public int StyleId { get; set; }
                            public bool? SentToBOM { get; set; }
                            /// <summary>
                            /// Adds a condition on the e alias only when SentToBOM has a value:
                            /// true appends e.SentToBOM = 1, false appends e.SentToBOM = 0, and
                            /// null adds nothing, so rows come back whatever their flag. The two
                            /// checks test opposite values, so at most one condition is ever added.
                            /// </summary>
                            protected override void OnBuilding()
                            {
                                if (SentToBOM != null)
                                {
                                    if (SentToBOM.Value)
                                        Sql.Wheres.Add("e.SentToBOM = 1");
                                }
                                if (SentToBOM != null)
                                {
                                    if (SentToBOM == false)
                                        Sql.Wheres.Add("e.SentToBOM = 0");
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Detail rows hang off a CMP header through StyleTechnicalCmpId; their stored
                    /// columns come from BaseDetail.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.CMP.Details]", Name = "CMP Detail")]
                    public class Detail : BaseDetail<Detail>, IModel<int>, IModelForeign<int, Detail>, IModelForeign<int>
                    {
                        [FieldIdentity()]
                        public int TechnicalCmpDetailId { get; set; }
                        [Field()]
                        public int StyleTechnicalCmpId { get; set; }

                        /// <summary>
                        /// Key is the row's own identity and KeyForeign the header id; each is an
                        /// alias over the real property and is kept out of JSON.
                        /// </summary>
                        [JsonIgnore]
                        public int Key { get => TechnicalCmpDetailId; set => TechnicalCmpDetailId = value; }
                        [JsonIgnore]
                        public int KeyForeign { get => StyleTechnicalCmpId; set => StyleTechnicalCmpId = value; }
                        /// <summary>
                        /// Ignores the instance it is called on and loads every detail whose
                        /// StyleTechnicalCmpId equals key, ordered by Stt. For key 7 it builds a
                        /// DataSource with StyleTechnicalCmpId = 7 and FieldOrder = "Stt", and
                        /// returns whatever list PrepairAndGet produces.
                        /// </summary>
                        public List<Detail> GetDetails(int key)
                        {
                            var datasource = new DataSource { StyleTechnicalCmpId = key, FieldOrder = "Stt" };
                            return datasource.PrepairAndGet();
                        }
                        /// <summary>
                        /// Left joins attach the machine, feature and timing names as
                        /// CmpMachineName, CmpFeatureName and OperationTimingName, matching the
                        /// non-Field properties in BaseDetail; a detail whose id has no match in a
                        /// lookup table is still returned, with that name null.
                        /// </summary>
                        [Join(JoinType = JoinType.Left, Table = "[ERP.Configs.Machines]", KeyJoin = "MachineId", FieldSelect = "Name CmpMachineName"),
                        Join(JoinType = JoinType.Left, Table = "[ERP.Configs.CMP.Features]", KeyJoin = "CmpFeatureId", FieldSelect = "Name CmpFeatureName"),
                        Join(JoinType = JoinType.Left, Table = "[ERP.Configs.CMP.Operations.Timings]", KeyJoin = "OperationTimingId", FieldSelect = "Name OperationTimingName")]
                        public class DataSource : DataSourceAuto<Detail>
                        {
                            /// <summary>
                            /// The only filter: details belonging to one header id, which
                            /// GetDetails sets.
                            /// </summary>
                            [Where.Equal]
                            public int StyleTechnicalCmpId { get; set; }
                        }
                    }

                    /// <summary>
                    /// Maps only five columns of the CMP header table, so a row read through it
                    /// carries no totals, remarks or audit fields; NeedValidateDelete is set on
                    /// this mapping.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.CMP]", Name = "CMP", NeedValidateDelete = true)]
                    public class ForProcess : Entity<ForProcess>
                    {
                        [FieldIdentity()]
                        public int StyleTechnicalCmpId { get; set; }
                        [Field()]
                        public DateTime? SentMerDate { get; set; }
                        [Field()]
                        public Style.Status State { get; set; }
                        [Field()]
                        public int StyleId { get; set; }
                        [Field()]
                        public DateTime? TechnicalReasonDate { get; set; }
                        /// <summary>
                        /// Selects rows by StyleId only.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForProcess>
                        {
                            [Where.Equal]
                            public int StyleId { get; set; }
                        }
                    }

                    /// <summary>
                    /// Shared columns for a CMP detail row; CmpOperationId and the totals are
                    /// stored values, and nothing here computes TotalOfTiming or TotalOfConsumption
                    /// from their parts.
                    /// </summary>
                    public class BaseDetail<TDetail> : Entity<TDetail>, IDetail, IOriginalId, IEmpty
                          where TDetail : ModelBase, new()
                    {
                        [Field()]
                        public int CmpOperationId { get; set; }
                        [Field()]
                        public int OperationTimingId { get; set; }
                        /// <summary>
                        /// Not a Field; it receives the name selected by the Detail data source's
                        /// join, as do CmpMachineName and CmpFeatureName.
                        /// </summary>
                        public string OperationTimingName { get; set; }
                        [Field()]
                        public decimal? Frequency { get; set; }
                        [Field()]
                        public int MachineId { get; set; }
                        public string CmpMachineName { get; set; }
                        [Field()]
                        public int CmpFeatureId { get; set; }
                        public string CmpFeatureName { get; set; }
                        [Field()]
                        public string LevelOfOperation { get; set; }
                        [Field()]
                        public decimal? QtyOfTiming { get; set; }
                        [Field()]
                        public decimal? TotalOfTiming { get; set; }
                        [Field()]
                        public decimal? QtyOfOperator { get; set; }
                        [Field()]
                        public decimal? RatingOfProductivity { get; set; }
                        [Field()]
                        public string Remark { get; set; }
                        [Field()]
                        public int CompanyId { get; set; }
                        [Field()]
                        public int Version { get; set; }
                        [Field()]
                        public decimal? Consumption { get; set; }
                        [Field()]
                        public decimal? TotalOfConsumption { get; set; }
                        /// <summary>
                        /// Row order within a header; GetDetails sorts on it.
                        /// </summary>
                        [Field()]
                        public int Stt { get; set; }
                        /// <summary>
                        /// Carries no Field attribute, unlike the stored values around it.
                        /// </summary>
                        public bool Editted { get; set; }
                        /// <summary>
                        /// A row counts as empty when timing, frequency, machine, feature, level,
                        /// timing quantity, operator quantity and rating are all unset, with ids at
                        /// 0, decimals null or zero and level null. CmpOperationId, Remark,
                        /// Consumption and the totals are not checked, so a row holding only a
                        /// Remark, or a Consumption of 2.5, is still empty.
                        /// </summary>
                        [JsonIgnore]
                        public bool IsEmpty => this.OperationTimingId == 0 && Frequency.NullOrZero() && MachineId == 0 && CmpFeatureId == 0 && LevelOfOperation.IsNull() && QtyOfTiming.NullOrZero() &&
                                QtyOfOperator.NullOrZero() && RatingOfProductivity.NullOrZero();
                        [FieldDenyUpdate()]
                        public int OriginalId { get; set; }
                    }
                    /// <summary>
                    /// Exposes the operation id and the per-row totals that BaseDetail implements,
                    /// so code can read them from any detail type implementing it without knowing
                    /// its class.
                    /// </summary>
                    public interface IDetail
                    {
                        int CmpOperationId { get; set; }
                        decimal? TotalOfTiming { get; set; }
                        decimal? QtyOfOperator { get; set; }
                        decimal? RatingOfProductivity { get; set; }
                        decimal? TotalOfConsumption { get; set; }
                    }

                }

                /// <summary>
                /// Per-stage totals shared by CMP headers; each is a non-nullable decimal, so an
                /// unset stage reads as 0 rather than null. Stage totals come in pairs with a
                /// Consumption counterpart, while TotalOperation, TotalOperator and
                /// TotalRatingOfProductivity have none.
                /// </summary>
                public class BaseCMP<TCMP> : Entity<TCMP>, ICMP
                    where TCMP : ModelBase, new()
                {
                    [Field(Name = "Total CMP")]
                    public decimal TotalCMP { get; set; }
                    [Field(Name = "Total Cutting")]
                    public decimal TotalCutting { get; set; }
                    [Field(Name = "Total Numbering")]
                    public decimal TotalNumbering { get; set; }
                    [Field(Name = "Total Prepare")]
                    public decimal TotalPrepare { get; set; }
                    [Field(Name = "Total Sewing")]
                    public decimal TotalSewing { get; set; }
                    [Field(Name = "Total End Line")]
                    public decimal TotalEndLine { get; set; }
                    [Field(Name = "Total Pressing")]
                    public decimal TotalPressing { get; set; }
                    [Field(Name = "Total Finishing")]
                    public decimal TotalFinishing { get; set; }
                    [Field(Name = "Total Poly Bag")]
                    public decimal TotalPolyBag { get; set; }
                    [Field(Name = "Total Operation")]
                    public decimal TotalOperation { get; set; }
                    [Field(Name = "Total Operator")]
                    public decimal TotalOperator { get; set; }
                    [Field(Name = "Total Rating Of Productivity")]
                    public decimal TotalRatingOfProductivity { get; set; }
                    [Field(Name = "Total Bartack")]
                    public decimal TotalBartack { get; set; }
                    /// <summary>
                    /// Displayed as Thread Consumption; it is the consumption counterpart of
                    /// TotalCMP.
                    /// </summary>
                    [Field(Name = "Thread Consumption")]
                    public decimal TotalCMPConsumption { get; set; }
                    [Field(Name = "Total Cutting Consumption")]
                    public decimal TotalCuttingConsumption { get; set; }
                    [Field(Name = "Total Numbering Consumption")]
                    public decimal TotalNumberingConsumption { get; set; }
                    [Field(Name = "Total Prepare Consumption")]
                    public decimal TotalPrepareConsumption { get; set; }
                    [Field(Name = "Total Sewing Consumption")]
                    public decimal TotalSewingConsumption { get; set; }
                    [Field(Name = "Total EndLine Consumption")]
                    public decimal TotalEndLineConsumption { get; set; }
                    [Field(Name = "Total Pressing Consumption")]
                    public decimal TotalPressingConsumption { get; set; }
                    [Field(Name = "Total Finishing Consumption")]
                    public decimal TotalFinishingConsumption { get; set; }
                    [Field(Name = "Total PolyBag Consumption")]
                    public decimal TotalPolyBagConsumption { get; set; }
                    [Field(Name = "Total Bartack Consumption")]
                    public decimal TotalBartackConsumption { get; set; }
                }


                /// <summary>
                /// Condition is evaluated per model instance. The model must expose a public State
                /// property holding a Status; otherwise GetProperty returns null and the GetValue
                /// call throws NullReferenceException.
                /// </summary>
                public class FieldStatusAttribute : FieldUpdateByConditionAttribute
                {
                    public override bool Condition(ModelBase t)
                    {
                        // The status field may be updated only while the request is still Waiting; the
                        // State read is that of the model it is on (Technical, ForProcess or ForStyle).
                        return (Status)t.GetType().GetProperty(nameof(State)).GetValue(t) == Status.Waiting;
                    }
                }
                /// <summary>
                /// Allows the update only when the model is a Technical whose
                /// StyleTechnicalRandomId is above 0. The as cast yields null for any other model
                /// type, which then throws on the property read, so the attribute belongs on
                /// Technical members only.
                /// </summary>
                public class FieldStyleTechnicalRandomAttribute : FieldUpdateByConditionAttribute
                {
                    public override bool Condition(ModelBase t)
                    {
                        return (t as Technical).StyleTechnicalRandomId > 0;
                    }
                }

                /// <summary>
                /// Company-scoped search over Technical rows: StyleId and StyleFabricId match
                /// exactly, and Statuses becomes an IN list on the State column, so passing Waiting
                /// and one other status returns rows in either state.
                /// </summary>
                public class Query : DataSourceAuto<Technical>.ForCompany
                {
                    [Where.Equal()]
                    public int StyleId { get; set; }
                    [Where.Equal()]
                    public int StyleFabricId { get; set; }
                    [Where.In(Field = "State")]
                    public List<Status> Statuses { get; set; }
                }

                /// <summary>
                /// Lists artwork positions per technical request: ArtworkPositionId comes from the
                /// panel join, and StyleTechnicalId and FabricTypeId come from the rating join.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals]")]
                public class ForArtworkPosition : Entity<ForArtworkPosition>
                {
                    public int ArtworkPositionId { get; set; }
                    public int StyleTechnicalId { get; set; }
                    public int FabricTypeId { get; set; }
                    public bool HasSubstitute { get; set; }
                    /// <summary>
                    /// Both joins are inner, so a technical request without panels or ratings
                    /// yields no rows, and one with several panels and ratings yields a row for
                    /// each matching pair.
                    /// </summary>
                    [Join(JoinType = JoinType.Inner, Table = "[ERP.PurchaseOrders.Styles.Technicals.Panels]", Alias = "p", KeyJoin = "StyleTechnicalId", FieldSelect = "ArtworkPositionId"),
                     Join(JoinType = JoinType.Inner, Table = "[ERP.PurchaseOrders.Styles.Technicals.Ratings]", Alias = "tr", KeyJoin = "StyleTechnicalId", FieldSelect = "StyleTechnicalId, FabricTypeId")]
                    public class DataSource : DataSourceAuto<ForArtworkPosition>
                    {
                        [Where.Equal()]
                        public int StyleId { get; set; }
                        [Where.Equal(Alias = "tr")]
                        public int FabricTypeId { get; set; }
                        /// <summary>
                        /// Filters on alias f, which exists only because OnBuilding adds the fabric
                        /// join; removing that join would leave this condition pointing at an
                        /// unknown alias.
                        /// </summary>
                        [Where.Equal(Alias = "f")]
                        public bool HasSubstitute { get; set; }

                        /// <summary>
                        /// Adds the fabric join, then keeps only panels with ArtworkPositionId
                        /// above 0 and fabrics tied back to the same rating row. A rating whose
                        /// StyleFabricId points at a fabric holding a different
                        /// StyleTechnicalRatingId is dropped.
                        /// </summary>
                        protected override void OnBuilding()
                        {
                            Sql.Joins.Add("JOIN [ERP.PurchaseOrders.Styles.Fabrics] f ON f.StyleFabricId = tr.StyleFabricId");
                            Sql.Wheres.Add("p.ArtworkPositionId > 0 AND f.StyleTechnicalRatingId = tr.StyleTechnicalRatingId");
                        }
                    }
                }

                /// <summary>
                /// Maps four columns of the technicals table; its State is gated by FieldStatus.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals]")]
                public class ForProcess : Entity<ForProcess>
                {
                    [FieldIdentity, Web.WebBase.HtmlBuilders.DataValueField0()]
                    public int StyleTechnicalId { get; set; }
                    [Field()]
                    public int StyleId { get; set; }
                    [Technical.FieldStatus()]
                    public Status State { get; set; }
                    [Field()]
                    public DateTime? SentMerDate { get; set; }
                    /// <summary>
                    /// Selects rows by StyleId only.
                    /// </summary>
                    public class Query : DataSourceAuto<ForProcess>
                    {
                        [Where.Equal()]
                        public int StyleId { get; set; }
                    }
                }

                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals]")]
                public partial class ForStyle : Entity<ForStyle>, IModel<int>
                {
                    /// <summary>
                    /// Grid row for a style's technical requests: ids, request code, send and
                    /// reject details, and display values derived from State.
                    /// </summary>
                    [FieldIdentity()]
                    public int StyleTechnicalId { get; set; }
                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }
                    [Field(Name = "Style# (Internal)")]
                    public int StyleId { get; set; }
                    [Field(Name = "Order# (Internal)")]
                    public int PurchaseOrderId { get; set; }
                    [Field(Name = "Sent Date"), JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentTechnicalDate { get; set; }
                    /// <summary>
                    /// The user ids are stored columns; the matching names,
                    /// SentToTechnicalByUserName and SentToMerByUserName, are PropertyInfo values,
                    /// not Field columns.
                    /// </summary>
                    [Field(Name = "Sent By")]
                    public int? SentToTechnicalByUserId { get; set; }
                    [Field(Name = "Sent To Mer Date"), JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentMerDate { get; set; }
                    [Field(Name = "Sent To Mer By")]
                    public int? SentToMerByUserId { get; set; }
                    [Field(Name = "Reject Reason")]
                    public string ReasonOfReject { get; set; }
                    [PropertyInfo(Name = "Sent By")]
                    public string SentToTechnicalByUserName { get; set; }
                    [PropertyInfo(Name = "Sent To Mer By")]
                    public string SentToMerByUserName { get; set; }
                    /// <summary>
                    /// Nullable, unlike SentToBOM on the CMP header, so having no value stays
                    /// distinct from false.
                    /// </summary>
                    [PropertyInfo(Name = "SentToBom")]
                    public bool? SentToBom { get; set; }
                    /// <summary>
                    /// Gated by FieldStatus; StateName and StateColor below derive from it.
                    /// </summary>
                    [Technical.FieldStatus()]
                    public Status State { get; set; }
                    /// <summary>
                    /// Looks up the StatusAttribute on State and uses ?. so that a value without
                    /// the attribute gives a null name.
                    /// </summary>
                    [PropertyInfo(Name = "Status")]
                    public string StateName => EnumHelper<Status, StatusAttribute>.Inst.GetAttribute(State)?.Name;
                    /// <summary>
                    /// Reads BgColor without a null guard, unlike StateName, so each State value
                    /// shown here needs a StatusAttribute.
                    /// </summary>
                    [PropertyInfo()]
                    public string StateColor => EnumHelper<Status, StatusAttribute>.Inst.GetAttribute(State).BgColor;
                    /// <summary>
                    /// Received Date and Expect Receive Date are FieldDenyUpdate; the expected date
                    /// uses DateNullConverter, while the other dates here use
                    /// DateTimeNullConverter.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ReceiveDateOfTechnical { get; set; }
                    [FieldDenyUpdate(Name = "Expect Receive Date"), JsonConverter(typeof(DateNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }
                }
            }
        }
    }
}
