/*
 * Holds a trim lab-dip request row and its purchasing, QA and customer workflow. Properties marked
 * Field or FieldDenyUpdate map to table columns. PropertyInfo members carry display labels for
 * joined names and computed text. Several computed names look up enum attributes through a shared
 * EnumHelper singleton. QA State can be written only while the stored State is Waiting, a rule
 * applied by FieldStatusOfLabDipAttribute on both LabDip and the narrower ForProcess view of the
 * same table. Query loads the lab dips of one trim and skips a given state; ForProcess.Query loads
 * them by style.
 */
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Orm;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using Core.Business.Services;
using Core.Utility.Json;
using Core.Extensions;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Trim
            {
                /// <summary>
                /// The same table name is used by ForProcess below, so both classes read and write
                /// the same rows.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.LabDips]", Name = "TRIM LAB-DIP")]
                public class LabDip : MainDb.EntityAuthor<LabDip>, IModel<int>, IEntityForLogShowName, IVersion, ICompanyNeedDefault, ICompanyValidate, ICustomerAuditable
                {
                    /// <summary>
                    /// This is the identity column. The Key alias further down reads and writes
                    /// this same value.
                    /// </summary>
                    [FieldIdentity]
                    [DataValueField0]
                    public int StyleTrimLabDipId { get; set; }

                    /// <summary>
                    /// RequestCode also serves as Name, which this class exposes through
                    /// IEntityForLogShowName.
                    /// </summary>
                    [FieldSearch(Name ="Request#")]
                    public string RequestCode { get; set; }

                    /// <summary>
                    /// This is the trim this request belongs to. Query filters on it.
                    /// </summary>
                    [Field(Name = "Trim (Internal)", TypeRef = typeof(Trim))]
                    public int StyleTrimId { get; set; }

                    [Field(Name = "Style# (Internal)", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }
                    /// <summary>
                    /// Values marked with PropertyInfo rather than Field, like this one, carry only
                    /// a display label.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    [Field(Name = "Order# (Internal)", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "TechpackFile")]
                    public bool HasTechpackFile { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }

                    /// <summary>
                    /// The nullable dates use DateTimeNullConverter so a null value round-trips
                    /// through JSON.
                    /// </summary>
                    [Field(Name = "Sent Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentPurDate { get; set; }
                    [Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int? SentToPurByUserId { get; set; }
                    [Field(Name = "QA Response Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentMerDate { get; set; }
                    [Field(Name = "Response By", TypeRef = typeof(User))]
                    public int? SentToMerByUserId { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Sent By")]
                    public string SentToPurByUserName { get; set; }

                    [Field(Name = "Sent To QA")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentToQADate { get; set; }
                    /// <summary>
                    /// This counts how many times the request has been sent to QA. It is a plain
                    /// int, so it starts at 0.
                    /// </summary>
                    [Field(Name = "Sent To QA Times")]
                    public int SentToQATime { get; set; }
                    [Field(Name = "Sent To QA By", TypeRef = typeof(User))]
                    public int SentToQAByUserId { get; set; }
                    /// <summary>
                    /// PurState and PurStatus further down are separate properties, although both
                    /// use Style.Status.
                    /// </summary>
                    [Field(Name = "Pur Status")]
                    public Style.Status PurState { get; set; }
                    [Field(Name = "QA Received Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ReceiveDateOfQA { get; set; }

                    /// <summary>
                    /// The QA receiver id is marked FieldDenyUpdate, like the purchasing receipt
                    /// and customer decision dates below.
                    /// </summary>
                    [FieldDenyUpdate(Name = "QA Received By")]
                    public int ReceivedByUserIdOfQA { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "QA Received By")]
                    public string ReceivedByUserNameOfQA { get; set; }

                    [Field(Name = "Sent Customer Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentCustomerDate { get; set; }

                    [Field(Name = "Expect Receive Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }
                    [FieldDenyUpdate(Name = "Received Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ReceiveDateOfPur { get; set; }
                    [FieldDenyUpdate(Name = "Received By", TypeRef = typeof(User))]
                    public int ReceivedByUserId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Received By")]
                    public string ReceivedByUserName { get; set; }
                    [FieldDenyUpdate(Name = "Customer Approved Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? CustomerApprovedDate { get; set; }
                    [FieldDenyUpdate(Name = "Customer Rejected Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? CustomerRejectedDate { get; set; }
                    /// <summary>
                    /// This date has no DateTimeNullConverter, unlike its neighbours, so it uses
                    /// Json.NET's default date handling.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Customer Canceled Date")]
                    public DateTime? CustomerCanceledDate { get; set; }
                    [Field(Name = "Customer Comment")]
                    public string CustomerNote { get; set; }
                    [Field(Name = "Customer Status")]
                    public CustomerState CustomerStatus { get; set; }

                    /// <summary>
                    /// The three remarks share a 500-character limit through ValidatorLength.
                    /// </summary>
                    [Field(Name = "Purch Remark")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfPur { get; set; }
                    [Field(Name = "QA Remark")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfQA { get; set; }
                    [Field(Name = "Mer Remark")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfMer { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Customer Status")]
                    public string CustomerStatusName
                    {
                        get
                        {
                            // This looks up the FieldInfoAttribute on the current CustomerStatus.
                            // The null-conditional makes the result null when that enum value has
                            // no attribute.
                            return Singleton<EnumHelper<CustomerState, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;
                        }
                    }
                    [Field(Name = "Remark")]
                    public string Remark { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }
                    [Core.Attributes.PropertyInfo]
                    public decimal? Length { get; set; }
                    [Core.Attributes.PropertyInfo]
                    public decimal? Width { get; set; }
                    [Core.Attributes.PropertyInfo]
                    public decimal? Height { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Nominated")]
                    public string NominationName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Unit Name")]
                    public string UnitName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Kind Of Trim")]
                    public string KindOfTrimName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                    public string TypeOfTrimName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Composition")]
                    public string TrimCompositionName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Name")]
                    public string NameOfTrimSupplier { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Substitute")]
                    public bool HasSubstitute { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "DTM", Description = "Dye To Match")]
                    public bool DyeToMatched { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Fabric Type")]
                    public string FabricTypeName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Labdip Code")]
                    public string PantoneOfFabric { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Shade Band")]
                    public string ShadeBandName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Dimension")]
                    public string Dimension { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Logo")]
                    public bool? MarkAsLogo { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Sample Type")]
                    public string ProcessTypeName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Group")]
                    public int TrimGroupId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Group")]
                    public string TrimGroupName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Color (External)")]
                    public string ColorExt { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Pantone (External)")]
                    public string PantoneExt { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Fabric Color")]
                    public string FabricColorExt { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Name (External)")]
                    public string TrimNameExternal { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Dimension (External)")]
                    public string DimensionExt { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Nominated")]
                    public int NominationId { get; set; }

                    [Field]
                    public bool SentAgain { get; set; }

                    [Field(Name = "Trim Code (Internal)")]
                    public int TrimId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Code")]
                    public string TrimCode { get; set; }
                    [Field(Name = "Trim Name")]
                    public int TrimSupplierId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Name")]
                    public string TrimNameOfSupplier { get; set; }
                    [Field(Name = "Supplier")]
                    public int PartnerId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Supplier")]
                    public string PartnerCode { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Trim Code (Supplier)")]
                    public string TrimCodeBySupplier
                    {
                        get
                        {
                            // With TrimCode "A1" and PartnerCode "P9", the result is "A1-P9". If
                            // either value fails IsNotNull, the result is an empty string rather
                            // than a partial code.
                            return TrimCode.IsNotNull() && PartnerCode.IsNotNull() ? TrimCode + "-" + PartnerCode : string.Empty;
                        }
                    }
                    [Core.Attributes.PropertyInfo(Name = "Type Of Trim")]
                    public int TypeOfTrimId { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName
                    {
                        get
                        {
                            // This reads the FieldInfoAttribute name of WorkType from the shared
                            // EnumHelper. There is no null-conditional here.
                            return Singleton<EnumHelper<WorkTypes, Core.Attributes.FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;
                        }
                    }

                    [FieldStatusOfLabDip(Name = "QA Status", TypeRef = typeof(QAStatus))]
                    public QAStatus State { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "QA Status")]
                    public string StateName
                    {
                        get
                        {
                            // While State is Waiting the label is an empty string. Otherwise it is
                            // the StatusAttribute name, or null if that value has none.
                            return State != QAStatus.Waiting ? Singleton<EnumHelper<QAStatus, StatusAttribute>>.Inst.GetAttribute(State)?.Name : string.Empty;
                        }
                    }

                    [Core.Attributes.PropertyInfo(Name = "Pur Status")]
                    public string PurStateName
                    {
                        get
                        {
                            // This uses the same rule as StateName: empty while PurState is
                            // Waiting, otherwise the StatusAttribute name of PurState.
                            return PurState != Style.Status.Waiting ? Singleton<EnumHelper<Style.Status, StatusAttribute>>.Inst.GetAttribute(PurState)?.Name : string.Empty;
                        }
                    }

                    /// <summary>
                    /// Version backs the IVersion interface declared on the class.
                    /// </summary>
                    [Field]
                    public int Version { get; set; }
                    [Field]
                    public int StyleTrimRandomId { get; set; }
                    /// <summary>
                    /// CompanyId is the value tied to the ICompanyNeedDefault and ICompanyValidate
                    /// interfaces on this class.
                    /// </summary>
                    [Field]
                    public int CompanyId { get; set; }
                    [Field]
                    public int RandomId { get; set; }
                    [JsonIgnore]
                    public int Key { get => StyleTrimLabDipId; set => StyleTrimLabDipId = value; }
                    /// <summary>
                    /// Name is read-only and returns RequestCode, giving the display name for
                    /// IEntityForLogShowName.
                    /// </summary>
                    [JsonIgnore]
                    public string Name { get => RequestCode; }

                    [Core.Attributes.PropertyInfo(Name = "Swatch Status")]
                    public Style.Status PurStatus { get; set; }
                    [Core.Attributes.PropertyInfo(Name = "Swatch Status")]
                    public string PurStatusName
                    {
                        get
                        {
                            // Unlike PurStateName, this has no Waiting exception. It reads the
                            // StatusForSwatchAttribute name, so the label can differ from the Pur
                            // Status text.
                            return Singleton<EnumHelper<Style.Status, StatusForSwatchAttribute>>.Inst.GetAttribute(PurStatus)?.Name;
                        }
                    }

                    /// <summary>
                    /// Placing this attribute on a State property makes that field conditional on
                    /// Condition.
                    /// </summary>
                    public class FieldStatusOfLabDipAttribute : FieldUpdateByConditionAttribute
                    {
                        /// <summary>
                        /// State is found by name through reflection on the runtime type, so the
                        /// model must have a public State property holding a QAStatus. Without one,
                        /// GetProperty returns null and the call throws. The result is true only
                        /// when State is Waiting; for example, a model whose State is Waiting gets
                        /// true and any other state gets false.
                        /// </summary>
                        public override bool Condition(ModelBase t)
                        {
                            // State is read from the model it is on (LabDip or ForProcess).
                            return (QAStatus)t.GetType().GetProperty(nameof(State)).GetValue(t) == QAStatus.Waiting;
                        }
                    }

                    /// <summary>
                    /// Query returns the lab dips of one StyleTrimId.
                    /// </summary>
                    public class Query : DataSourceAuto<LabDip>
                    {
                        [Where.Equal]
                        public int StyleTrimId { get; set; }
                        /// <summary>
                        /// NotState is matched against the State column through Field =
                        /// nameof(State), so rows whose State equals NotState are left out.
                        /// </summary>
                        [Where.NotEqual(Field = nameof(State))]
                        public Style.Status NotState { get; set; }
                    }

                    /// <summary>
                    /// ForProcess is a narrow view of the lab-dip table. It covers only the status,
                    /// customer-decision and merchandiser-date columns, plus StyleId for lookup.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.LabDips]", Name = "Process Trim LAB-DIP")]
                    public class ForProcess : MainDb.EntityAuthor<ForProcess>
                    {
                        [FieldIdentity]
                        [DataValueField0]
                        public int StyleTrimLabDipId { get; set; }

                        [Field]
                        public int StyleId { get; set; }
                        [Field]
                        public Style.Status PurState { get; set; }
                        /// <summary>
                        /// The QA state keeps the same Waiting-only write condition as
                        /// LabDip.State.
                        /// </summary>
                        [FieldStatusOfLabDip]
                        public QAStatus State { get; set; }
                        [Field]
                        public CustomerState CustomerStatus { get; set; }
                        [Field]
                        public DateTime? CustomerApprovedDate { get; set; }
                        [Field]
                        public DateTime? CustomerCanceledDate { get; set; }
                        [Field]
                        public DateTime? SentMerDate { get; set; }

                        /// <summary>
                        /// This loads every lab dip of one style, across all of its trims.
                        /// </summary>
                        public class Query : DataSourceAuto<ForProcess>
                        {
                            [Where.Equal]
                            public int StyleId { get; set; }
                        }
                    }
                }
            }
        }
    }
}
