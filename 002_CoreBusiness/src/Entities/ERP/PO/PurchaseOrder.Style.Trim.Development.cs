/*
 * Maps the purchase-order style trim tables onto entity classes for the MainDb data layer, with
 * attributes on the classes and properties steering reads and writes. Each nested class is a
 * projection of the trim table, the trim request-summary table or the trim development table, and
 * exposes only the columns its own step uses. Nested DataSource and Query classes declare filter
 * properties through Where attributes, and some also add joins. Several projections share one
 * physical table, so the same row can be loaded and saved through different shapes. Read-only
 * display properties turn enum values into names or colours through a singleton EnumHelper.
 */
using Core.Attributes;
using Core.Attributes.Validators;
//using Core.Business.DbMaster;
//using Core.Business.DbMaster.Entities;
using Core.Business.Enums;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Trim
            {
                /// <summary>
                /// Narrow view of the trim table, holding only the key, the style link and the two
                /// approval dates. [Trim.Table] resolves to the TableAttribute class declared
                /// further down, because C# lets an attribute be named without its Attribute
                /// suffix.
                /// </summary>
                [Trim.Table]
                public class ForProcess : MainDb.Entity<ForProcess>
                {
                    [FieldIdentity]
                    public int StyleTrimId { get; set; }
                    [Field]
                    public int StyleId { get; set; }
                    [Field]
                    public DateTime? SwatchApprovedDate { get; set; }
                    [Field]
                    public DateTime? LabDipApprovedDate { get; set; }

                    /// <summary>
                    /// Loads the trims of one style through an equality filter on StyleId.
                    /// </summary>
                    public class DataSource : DataSourceAuto<ForProcess>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }
                    }
                }

                /// <summary>
                /// A second projection of the same trim table that carries only the version and the
                /// approved-rating flag.
                /// </summary>
                [Trim.Table]
                public class ForRating : MainDb.Entity<ForRating>
                {
                    [FieldIdentity]
                    public int StyleTrimId { get; set; }
                    [Field]
                    public int Version { get; set; }
                    [Field]
                    public bool ApprovedRating { get; set; }

                    public class Query : DataSourceAuto<ForRating>
                    {
                        /// <summary>
                        /// Alias "r" points this filter at the joined TrimTechnicalRating table
                        /// rather than the trim table. It only resolves because OnBuilding adds a
                        /// join under that exact alias.
                        /// </summary>
                        [Where.Equal(Alias = "r")]
                        public int TrimTechnicalId { get; set; }

                        protected override void OnBuilding()
                        {
                            // Joins TrimTechnicalRating as "r", keyed through KeyE on StyleTrimId.
                            // A query for one TrimTechnicalId therefore returns the trim rows
                            // linked to that rating.
                            this.Join<TrimTechnicalRating>("r").KeyE(e => e.StyleTrimId);
                        }
                    }
                }

                /// <summary>
                /// Per-company counts of trim requests, split by kind of request and status, with
                /// Total holding the count for each combination.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.RequestSummaries]")]
                public class Summary : MainDb.Entity<Summary>
                {
                    [FieldIdentity]
                    public int TrimRequestSummaryId { get; set; }
                    [Field]
                    public int CompanyId { get; set; }
                    [Field]
                    public KindOfRequest RequestKind { get; set; }
                    [Field]
                    public Style.Status State { get; set; }
                    [Field]
                    public int Total { get; set; }
                    /// <summary>
                    /// Reads the Name of the StatusAttribute on State. There is no ?. here, unlike
                    /// Development.StateName, so this getter relies on every Status value carrying
                    /// that attribute.
                    /// </summary>
                    public string StateName
                    {
                        get => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).Name;
                    }
                    /// <summary>
                    /// Hex background colour for the status badge, taken from the same
                    /// StatusAttribute lookup and dereferenced in the same way.
                    /// </summary>
                    public string BgColor
                    {
                        get => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).BgColorHex;
                    }

                    /// <summary>
                    /// Company scoping comes from the ForCompany base data source; this class only
                    /// adds the RequestKind filter.
                    /// </summary>
                    public class Query : DataSourceAuto<Summary>.ForCompany
                    {
                        [Where.Equal]
                        public KindOfRequest RequestKind { get; set; }
                    }
                }

                /// <summary>
                /// Table metadata shared by every projection of the trim table. It is applied as
                /// [Trim.Table], and Name "Trim" is the display name for the entity.
                /// </summary>
                public class TableAttribute : TableInfoAttribute
                {
                    public TableAttribute()
                    {
                        TableName = "[ERP.PurchaseOrders.Styles.Trims]";
                        Name = "Trim";
                    }
                }

                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Development]", Name = "Trim Development")]
                public partial class Development : MainDb.EntityAuthor<Development>, IModel<int>, IEntityForLogShowName, IVersion, IStyleId, IPurchaseOrderId, IOriginalId, ICustomerAuditable
                {
                    /// <summary>
                    /// Identity of a development request. The Key property below reads and writes
                    /// this same value.
                    /// </summary>
                    [FieldIdentity]
                    [DataValueField0]
                    public int StyleTrimDevelopmentId { get; set; }
                    /// <summary>
                    /// Searchable request code, which the Name property also returns.
                    /// </summary>
                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }
                    /// <summary>
                    /// TypeRef ties this column to the Trim entity, and the DataSource join uses it
                    /// as the key.
                    /// </summary>
                    [Field(Name = "Trim External", TypeRef = typeof(Trim))]
                    public int StyleTrimId { get; set; }
                    [Field(Name = "Style# (Internal)", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }
                    /// <summary>
                    /// PropertyInfo members carry display labels but are not marked as table
                    /// columns. They are filled from joins or other queries; for example,
                    /// DataSource selects TrimNameExternal, DimensionExt, ColorExt, PantoneExt,
                    /// NominationId and TrimGroupId from the trim table.
                    /// </summary>
                    [PropertyInfo(Name = "SKU# (External)")]
                    public string SkuNo { get; set; }
                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }
                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }
                    [Field(Name = "Order# (Internal)", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }
                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }
                    [PropertyInfo(Name = "Techpack File")]
                    public bool HasTechpackFile { get; set; }
                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }
                    [PropertyInfo(Name = "Sample Type")]
                    public string ProcessTypeName { get; set; }
                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }
                    /// <summary>
                    /// Declared under IOriginalId and marked FieldDenyUpdate, unlike ordinary Field
                    /// columns.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int OriginalId { get; set; }
                    /// <summary>
                    /// TrimGroupId is typed as a string here, while NominationId is an int. Both
                    /// share the "Trim Group" label with the matching name property.
                    /// </summary>
                    [PropertyInfo(Name = "Trim Group")]
                    public string TrimGroupId { get; set; }
                    [PropertyInfo(Name = "Trim Group")]
                    public string TrimGroupName { get; set; }
                    [PropertyInfo(Name = "Color (External)")]
                    public string ColorExt { get; set; }
                    [PropertyInfo(Name = "Pantone (External)")]
                    public string PantoneExt { get; set; }
                    [PropertyInfo(Name = "Fabric Color")]
                    public string FabricColorExt { get; set; }
                    [PropertyInfo(Name = "Trim Name (External)")]
                    public string TrimNameExternal { get; set; }
                    [PropertyInfo(Name = "Dimension (External)")]
                    public string DimensionExt { get; set; }
                    [PropertyInfo(Name = "Nominated")]
                    public int NominationId { get; set; }
                    [PropertyInfo(Name = "Nominated")]
                    public string NominationName { get; set; }
                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }
                    [PropertyInfo(Name = "Logo")]
                    public bool? MarkAsLogo { get; set; }
                    /// <summary>
                    /// Trim, trim supplier and supplier request keys are real columns, while
                    /// TrimCode, TrimNameOfSupplier and the partner name and code next to them are
                    /// display-only.
                    /// </summary>
                    [Field(Name = "Trim Code (Internal)")]
                    public int TrimId { get; set; }
                    [PropertyInfo(Name = "Trim Code")]
                    public string TrimCode { get; set; }
                    [Field(Name = "Trim Name")]
                    public int TrimSupplierId { get; set; }
                    [Field]
                    public int TrimSupplierRequestId { get; set; }
                    [PropertyInfo(Name = "Trim Name")]
                    public string TrimNameOfSupplier { get; set; }
                    [Field(Name = "Supplier")]
                    public int PartnerId { get; set; }
                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }
                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerCode { get; set; }
                    /// <summary>
                    /// Combines the trim code and the partner code. TrimCode "BTN01" with
                    /// PartnerCode "SUP9" gives "BTN01-SUP9". If either value fails
                    /// StringExtension.IsNotNull, the result is an empty string rather than a
                    /// half-built code.
                    /// </summary>
                    [PropertyInfo(Name = "Trim Code (Supplier)")]
                    public string TrimCodeBySupplier
                    {
                        get
                        {
                            if (!StringExtension.IsNotNull(TrimCode) || !StringExtension.IsNotNull(PartnerCode))
                                return string.Empty;
                            return TrimCode + "-" + PartnerCode;
                        }
                    }
                    /// <summary>
                    /// Sent date and sender of the request. The sender id is nullable, so a request
                    /// that has not been sent can hold no user.
                    /// </summary>
                    [Field(Name = "Sent Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentPurDate { get; set; }
                    [Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int? SentToPurByUserId { get; set; }
                    [PropertyInfo(Name = "Sent By")]
                    public string SentToPurByUserName { get; set; }
                    /// <summary>
                    /// Response date and responder, forming the return leg that pairs with
                    /// SentPurDate and SentToPurByUserId.
                    /// </summary>
                    [Field(Name = "Response Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? PurSentMerDate { get; set; }
                    [Field(Name = "Response By", TypeRef = typeof(User))]
                    public int? SentToMerByUserId { get; set; }
                    [PropertyInfo(Name = "Response By")]
                    public string SentToMerByUserName { get; set; }
                    [Field(Name = "Sent Customer Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentCustomerDate { get; set; }
                    [Field(Name = "Expect Receive Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }
                    /// <summary>
                    /// Receipt fields are marked FieldDenyUpdate, and ReceivedByUserId is a
                    /// non-nullable int, unlike the nullable sender and responder ids.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Received Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ReceiveDateOfPur { get; set; }
                    [FieldDenyUpdate(Name = "Received By", TypeRef = typeof(User))]
                    public int ReceivedByUserId { get; set; }
                    [PropertyInfo(Name = "Received By")]
                    public string ReceivedByUserName { get; set; }
                    [FieldDenyUpdate(Name = "Customer Approved Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? CustomerApprovedDate { get; set; }
                    /// <summary>
                    /// Unlike the other customer dates, these two carry no DateTimeNullConverter,
                    /// so Newtonsoft uses its default DateTime handling for them.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Customer Rejected Date")]
                    public DateTime? CustomerRejectedDate { get; set; }
                    [FieldDenyUpdate(Name = "Customer Canceled Date")]
                    public DateTime? CustomerCanceledDate { get; set; }
                    [Field(Name = "Customer Comment")]
                    public string CustomerNote { get; set; }
                    [Field(Name = "Customer Status")]
                    public Style.CustomerState CustomerStatus { get; set; }
                    [PropertyInfo(Name = "Customer Status")]
                    public string CustomerStatusName
                    {
                        // Uses ?. so a CustomerState value without a FieldInfoAttribute gives a
                        // null name instead of throwing.
                        get => Singleton<EnumHelper<Style.CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;
                    }
                    /// <summary>
                    /// Row version behind IVersion, marked FieldDenyUpdate.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int Version { get; set; }
                    [Field]
                    public int RandomId { get; set; }
                    [Field]
                    public int RecommendationTrimSupplierId { get; set; }
                    [Field]
                    public int CompanyId { get; set; }
                    /// <summary>
                    /// The length validators cap the merchandiser and purchasing remarks at 500
                    /// characters and the rejection reason at 300.
                    /// </summary>
                    [Field(Name = "Remark Of Mer")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfMer { get; set; }
                    [Field(Name = "Remark Of Pur")]
                    [ValidatorLength(Max = 500)]
                    public string RemarkOfPur { get; set; }
                    [Field(Name = "Reason Rejected")]
                    [ValidatorLength(Max = 300)]
                    public string PurRejectedReason { get; set; }
                    /// <summary>
                    /// Rejection date and rejecting user, both marked FieldDenyUpdate, with the
                    /// user name available for display.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Rejected Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? RejectedDate { get; set; }
                    [FieldDenyUpdate(Name = "Rejected By", TypeRef = typeof(User))]
                    public int RejectedByUserId { get; set; }
                    [PropertyInfo(Name = "Rejected By")]
                    public string RejectedByUserName { get; set; }

                    /// <summary>
                    /// Status column guarded by FieldStatus, so it is written only while the stored
                    /// model still reads Waiting.
                    /// </summary>
                    [FieldStatus(Name = "Status", TypeRef = typeof(Style.Status))]
                    public Style.Status State { get; set; }
                    [PropertyInfo(Name = "Status")]
                    public string StateName
                    {
                        // Null-safe lookup of the status name from Style.StatusAttribute.
                        get => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;
                    }

                    /// <summary>
                    /// Condition finds State by reflection on the runtime type, which is why
                    /// ForProcess can reuse this attribute. On a type without a State property,
                    /// GetProperty returns null and the call throws. A State of a type other than
                    /// Style.Status fails the unboxing cast.
                    /// </summary>
                    public class FieldStatusAttribute : FieldUpdateByConditionAttribute
                    {
                        /// <summary>
                        /// Only a Development record whose State is still Waiting gets its status
                        /// column written on update; once it has moved to any other state, saving
                        /// the entity leaves the stored status untouched. State is read from the
                        /// model it is on (Development or ForProcess).
                        /// </summary>
                        public override bool Condition(ModelBase t) => (Style.Status)t.GetType().GetProperty(nameof(State)).GetValue(t) == Style.Status.Waiting;
                    }
                    /// <summary>
                    /// Writes StyleTrimRandomId only when it is positive: a value of 17 is saved,
                    /// while 0 leaves the stored column as it was. The "as Development" cast yields
                    /// null on other types, so this attribute only works on Development.
                    /// </summary>
                    public class FieldStyleTrimRandomAttribute : FieldUpdateByConditionAttribute
                    {
                        public override bool Condition(ModelBase t) => (t as Development).StyleTrimRandomId > 0;
                    }

                    /// <summary>
                    /// Fulfils IModel&lt;int&gt; by aliasing the identity column. JsonIgnore keeps
                    /// the value from being serialised a second time.
                    /// </summary>
                    [JsonIgnore]
                    public int Key
                    {
                        get { return this.StyleTrimDevelopmentId; }
                        set { this.StyleTrimDevelopmentId = value; }
                    }
                    /// <summary>
                    /// Read-only display name, equal to RequestCode.
                    /// </summary>
                    [JsonIgnore]
                    public string Name
                    {
                        get { return this.RequestCode; }
                    }
                    [PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }
                    /// <summary>
                    /// Looks up the WorkType name without ?., so every WorkTypes value needs a
                    /// FieldInfoAttribute.
                    /// </summary>
                    [PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName { get => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name; }

                    /// <summary>
                    /// Guarded by FieldStyleTrimRandom, so 0 is never written over a stored value.
                    /// </summary>
                    [FieldStyleTrimRandom]
                    public int StyleTrimRandomId { get; set; }

                    /// <summary>
                    /// Inner join to the trim table under alias st on StyleTrimId, which drops
                    /// development rows that have no matching trim. The trim's Name column arrives
                    /// as TrimNameExternal. Company scoping comes from the ForCompany base.
                    /// </summary>
                    [Join(Table = "[ERP.PurchaseOrders.Styles.Trims]", JoinType = JoinType.Inner, KeyJoin = "StyleTrimId",
                        Alias = "st", FieldSelect = "Name as TrimNameExternal, DimensionExt, ColorExt, PantoneExt, NominationId, TrimGroupId")]
                    public class DataSource : DataSourceAuto<Development>.ForCompany
                    {
                        [Where.Equal]
                        public int StyleTrimId { get; set; }
                        /// <summary>
                        /// Filters on the status column, alongside the StyleTrimId filter above.
                        /// </summary>
                        [Where.Equal]
                        public Style.Status State { get; set; }

                        protected override void OnBuilding()
                        { }
                    }

                    /// <summary>
                    /// Not company-scoped and not joined, so trim display fields stay empty. Field
                    /// = "State" maps NotState onto the State column, so setting it to Waiting
                    /// returns the trim's development rows in every other status.
                    /// </summary>
                    public class Query : DataSourceAuto<Development>
                    {
                        [Where.Equal]
                        public int StyleTrimId { get; set; }
                        [Where.NotEqual(Field = "State")]
                        public Style.Status NotState { get; set; }
                    }

                    /// <summary>
                    /// Minimal projection of the development table for workflow steps that move a
                    /// request along. Its State uses the FieldStatus attribute nested in
                    /// Development, whose reflective read of State works on this class too.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Development]", Name = "Process Trim Development")]
                    public class ForProcess : MainDb.EntityAuthor<ForProcess>
                    {
                        [FieldIdentity, DataValueField0]
                        public int StyleTrimDevelopmentId { get; set; }
                        [Field]
                        public int StyleId { get; set; }
                        [FieldStatus]
                        public Style.Status State { get; set; }
                        [Field]
                        public Style.CustomerState CustomerStatus { get; set; }
                        [Field]
                        public DateTime? CustomerApprovedDate { get; set; }
                        [Field]
                        public DateTime? SentCustomerDate { get; set; }
                        [Field]
                        public DateTime? PurSentMerDate { get; set; }
                        [Field]
                        public DateTime? RejectedDate { get; set; }
                        public DateTime? CustomerCanceledDate { get; set; }

                        /// <summary>
                        /// Loads every development row of one style through an equality filter on
                        /// StyleId.
                        /// </summary>
                        public class Query : DataSourceAuto<ForProcess>
                        {
                            [Where.Equal]
                            public int StyleId { get; set; }
                        }
                    }

                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Trims.Development]")]
                    public partial class ForStyle : MainDb.EntityAuthor<ForStyle>, IModelForeign<int, ForStyle>, IModelForeign<int>, IModel<int>, IEmpty
                    {
                        /// <summary>
                        /// Wider projection of the development table, used through the
                        /// IModelForeign and IEmpty interfaces. It adds Approved, SentAgain and
                        /// Stt, which Development does not declare.
                        /// </summary>
                        [FieldIdentity]
                        public int StyleTrimDevelopmentId { get; set; }
                        [Field]
                        public string RequestCode { get; set; }
                        [Field]
                        public int StyleTrimId { get; set; }
                        [Field]
                        public int StyleId { get; set; }
                        [Field]
                        public int PurchaseOrderId { get; set; }
                        /// <summary>
                        /// The sent date uses DateTimeNullConverter, whereas SentCustomerDate and
                        /// CustomerApprovedDate below use DateNullConverter. The same columns may
                        /// therefore serialise differently here than on Development.
                        /// </summary>
                        [Field, JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentPurDate { get; set; }
                        /// <summary>
                        /// Non-nullable here, although Development declares the same column as
                        /// int?.
                        /// </summary>
                        [Field]
                        public int SentToPurByUserId { get; set; }
                        [Field]
                        public int PartnerId { get; set; }
                        [FieldDenyUpdate, JsonConverter(typeof(DateNullConverter))]
                        public DateTime? SentCustomerDate { get; set; }
                        /// <summary>
                        /// Approval and resend flags exist only on this projection and are marked
                        /// FieldDenyUpdate.
                        /// </summary>
                        [FieldDenyUpdate]
                        public bool Approved { get; set; }
                        [FieldDenyUpdate]
                        public bool SentAgain { get; set; }
                        [Field]
                        public int CompanyId { get; set; }
                        [Field, JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ExpectReceiveDate { get; set; }
                        [FieldDenyUpdate, JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ReceiveDateOfPur { get; set; }
                        [Field]
                        public string CustomerNote { get; set; }
                        [Field]
                        public string RemarkOfMer { get; set; }
                        [Field]
                        public string RemarkOfPur { get; set; }
                        [Field]
                        public string PurRejectedReason { get; set; }
                        /// <summary>
                        /// State is a plain Field here, without the Waiting-only FieldStatus guard
                        /// that Development and ForProcess put on it.
                        /// </summary>
                        [Field]
                        public Style.Status State { get; set; }
                        /// <summary>
                        /// Unlike Development.StateName, this lookup has no ?. guard.
                        /// </summary>
                        public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).Name;
                        /// <summary>
                        /// A plain Field as well, so a value of 0 is written, unlike Development's
                        /// FieldStyleTrimRandom guard.
                        /// </summary>
                        [Field]
                        public int StyleTrimRandomId { get; set; }
                        [Field]
                        public int Stt { get; set; }
                        [FieldDenyUpdate, JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? PurSentMerDate { get; set; }
                        [Field]
                        public Style.CustomerState CustomerStatus { get; set; }
                        /// <summary>
                        /// Null-safe customer status name, which comes back null when the enum
                        /// value has no FieldInfoAttribute.
                        /// </summary>
                        public string CustomerStateName
                        {
                            get => Singleton<EnumHelper<Style.CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;
                        }
                        /// <summary>
                        /// Version is a plain Field here, while Development marks it
                        /// FieldDenyUpdate.
                        /// </summary>
                        [Field]
                        public int Version { get; set; }
                        [Field]
                        public int RandomId { get; set; }
                        [FieldDenyUpdate, JsonConverter(typeof(DateNullConverter))]
                        public DateTime? CustomerApprovedDate { get; set; }
                        /// <summary>
                        /// The recommended supplier key is a column, and its readable name beneath
                        /// it is display-only.
                        /// </summary>
                        [Field]
                        public int RecommendationTrimSupplierId { get; set; }
                        [PropertyInfo]
                        public string RecommendationTrimOfSupplier { get; set; }
                        /// <summary>
                        /// These four properties have no attributes, so they are not declared as
                        /// columns of this entity. Their names match the trim-table values that
                        /// Development.DataSource selects through its join.
                        /// </summary>
                        public string Name { get; set; }
                        public string DimensionExt { get; set; }
                        public string ColorExt { get; set; }
                        public string PantoneExt { get; set; }
                    }
                }
            }
        }
    }
}
