/*
 * Maps fabric development data for purchase-order styles onto database tables, using
 * attribute-driven entities nested inside the PurchaseOrder.Style.Fabric partial class. Summary
 * reads stored totals per company, request kind and status. Fabric.DataSource filters fabric rows
 * by order, style, fabric type and lab-dip reference. Development is the full record: its
 * DataSource fills the display-only properties from left joins and keeps only rows whose parent
 * fabric has the Development request type. ForProcess and ForStyle are narrower mappings of the
 * same developments table; ForStyle is loaded as a style's child list through GetDetails.
 * FlowActionAttribute adds purchasing-state metadata on top of FieldInfoAttribute.
 */
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId
        {
            public partial class Fabric : MainDb.Entity<Fabric>, IModel<int>, IStyleId, IPurchaseOrderId, IOriginalId
            {
                /// <summary>
                /// Read model over the request summaries table: each row pairs a Total with a
                /// company, a request kind and a Style.Status, and the two computed properties turn
                /// that status into display text and colour.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.RequestSummaries]")]
                public class Summary : Entity<Summary>
                {
                    [FieldIdentity]
                    public int FabricRequestSummaryId { get; set; }

                    [Field]
                    public int CompanyId { get; set; }

                    // Tạo riêng request Notice để merchandiser tiện quản lý
                    [Field]
                    public KindOfRequest RequestKind { get; set; }

                    [Field]
                    public Style.Status State { get; set; }

                    /// <summary>
                    /// Stored count read straight from the row; nothing in this class computes or
                    /// changes it.
                    /// </summary>
                    [Field]
                    public int Total { get; set; }

                    /// <summary>
                    /// Looks up the StatusAttribute on the State enum member through the shared
                    /// EnumHelper singleton; there is no null-conditional here, so if GetAttribute
                    /// returns null for a State value, reading StateName throws instead of
                    /// returning null.
                    /// </summary>
                    public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).Name;
                    /// <summary>
                    /// Same attribute lookup as StateName, returning its hex background colour so a
                    /// status badge can be coloured to match.
                    /// </summary>
                    public string BgColor => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).BgColorHex;


                    /// <summary>
                    /// Builds on the ForCompany data source and adds an equality condition on
                    /// RequestKind, so one query returns the summaries of a single request kind.
                    /// </summary>
                    public class Query : DataSourceAuto<Summary>.ForCompany
                    {
                        [Core.Business.Services.Where.Equal]
                        public KindOfRequest RequestKind { get; set; }
                    }
                }

                /// <summary>
                /// Filter for Fabric rows: each Where.Equal property maps to an equality test on
                /// the Fabric column of the same name, combining order, style, fabric type and
                /// lab-dip reference.
                /// </summary>
                public class DataSource : DataSourceAuto<Fabric>
                {
                    [Where.Equal]
                    public int PurchaseOrderId { get; set; }

                    [Where.Equal]
                    public int StyleId { get; set; }

                    /// <summary>
                    /// Gets or sets the FabricTypeId
                    /// </summary>
                    [Where.Equal]
                    public int FabricTypeId { get; set; }

                    /// <summary>
                    /// Gets or sets the Ref_StyleFabricLabDipId
                    /// </summary>
                    [Where.Equal]
                    public int Ref_StyleFabricLabDipId { get; set; }
                }

                /// <summary>
                /// Full development record. Properties marked Field map to stored columns, while
                /// PropertyInfo properties only carry a display name and are filled, where shown,
                /// by the joins declared on the nested DataSource. Key, OriginalId and Version back
                /// the IModel, IOriginalId and IVersion contracts.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Developments]", Name = "Fabric Development")]
                public class Development : EntityAuthor<Development>, IModel<int>, IEntityForLogShowName, IStyleId, IPurchaseOrderId, IOriginalId, ICustomerAuditable
                {
                    [FieldIdentity]
                    [DataValueField0]
                    public int StyleFabricDevelopmentId { get; set; }

                    /// <summary>
                    /// TypeRef ties this id to the Fabric entity; DataSource joins that entity as
                    /// sf to check its request type.
                    /// </summary>
                    [Field(Name = "Fabric External", TypeRef = typeof(Fabric))]
                    public int StyleFabricId { get; set; }

                    [Field(Name = "Style# (Internal)", TypeRef = typeof(Style))]
                    public int StyleId { get; set; }

                    [PropertyInfo(Name = "Style Name (External)")]
                    public string StyleName { get; set; }

                    [PropertyInfo(Name = "Style# (Internal)")]
                    public string StyleNoInternal { get; set; }

                    [Field(Name = "Order# (Internal)", TypeRef = typeof(PurchaseOrder))]
                    public int PurchaseOrderId { get; set; }

                    /// <summary>
                    /// Filled from the po join's Code column, giving readable text for
                    /// PurchaseOrderId above.
                    /// </summary>
                    [PropertyInfo(Name = "Order# (Internal)")]
                    public string PurchaseOrderCode { get; set; }

                    /// <summary>
                    /// Also read from the po join, so it reflects the order's flag rather than
                    /// anything stored on the development row.
                    /// </summary>
                    [PropertyInfo(Name = "TechpackFile")]
                    public bool HasTechpackFile { get; set; }

                    /// <summary>
                    /// Filled by the CRM.Partners join added in OnBuilding, which keys on the
                    /// order's PartnerId, not on this row's supplier PartnerId below.
                    /// </summary>
                    [PropertyInfo(Name = "Customer")]
                    public string POPartnerName { get; set; }

                    [PropertyInfo(Name = "SKU#")]
                    public string SkuNo { get; set; }

                    [PropertyInfo(Name = "Drop")]
                    public string DropCode { get; set; }

                    [PropertyInfo(Name = "Season")]
                    public int SeasonId { get; set; }

                    [Field(Name = "Color")]
                    public string ColorExt { get; set; }

                    [Field(Name = "Pantone")]
                    public string Pantone { get; set; }

                    /// <summary>
                    /// The stored cutting width is text; the nullable decimal CutWidth further down
                    /// shares the label but is not a stored column.
                    /// </summary>
                    [Field(Name = "Cutting Width")]
                    public string CutWidthExt { get; set; }

                    [Field(Name = "Fabric Color Option")]
                    public FabricColorOption FabricColorOption { get; set; }

                    [Field(Name = "Fabric Type")]
                    public int FabricTypeId { get; set; }

                    /// <summary>
                    /// Set by the FabricTypes join in DataSource, which selects that table's Name
                    /// under this alias.
                    /// </summary>
                    [PropertyInfo(Name = "Fabric Type")]
                    public string FabricTypeName { get; set; }

                    [Field(Name = "Fabric (External)")]
                    public string Name { get; set; }

                    [Field(Name = "Fabric Code (Internal)")]
                    public int FabricId { get; set; }

                    /// <summary>
                    /// Set by the Fabrics join on FabricId, which selects that table's Code under
                    /// this alias.
                    /// </summary>
                    [PropertyInfo(Name = "Fabric Code (Internal)")]
                    public string FabricCode { get; set; }

                    /// <summary>
                    /// The stored supplier-fabric id carries the label Fabric Name, the same label
                    /// as the FabricNameOfSupplier text below.
                    /// </summary>
                    [Field(Name = "Fabric Name")]
                    public int FabricSupplierId { get; set; }

                    [Field]
                    public int FabricSupplierRequestId { get; set; }

                    [PropertyInfo(Name = "Fabric Name")]
                    public string FabricNameOfSupplier { get; set; }

                    [PropertyInfo(Name = "Cutting Width")]
                    public decimal? CutWidth { get; set; }

                    [Field(Name = "Supplier")]
                    public int PartnerId { get; set; }

                    [PropertyInfo(Name = "Supplier")]
                    public string PartnerName { get; set; }

                    /// <summary>
                    /// Nullable, so a missing recommendation is stored as null rather than zero;
                    /// ForStyle joins this id to the fabric suppliers table to show a code.
                    /// </summary>
                    [Field(Name = "Fabric Recommendation")]
                    public int? RecommendFabricSupplierId { get; set; }

                    [Field(Name = "Sent Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentPurDate { get; set; }

                    /// <summary>
                    /// Pairs with SentPurDate above; its name text, SentToPurByUserName, is filled
                    /// by the Users join in DataSource.
                    /// </summary>
                    [Field(Name = "Sent By", TypeRef = typeof(User))]
                    public int? SentToPurByUserId { get; set; }

                    [Field(Name = "Response Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? PurSentMerDate { get; set; }

                    [Field(Name = "Response By", TypeRef = typeof(User))]
                    public int? SentToMerByUserId { get; set; }

                    [PropertyInfo(Name = "Response By")]
                    public string SentToMerByUserName { get; set; }

                    /// <summary>
                    /// Set by the Users join, which matches SentToPurByUserId against UserId and
                    /// selects FullName.
                    /// </summary>
                    [PropertyInfo(Name = "Sent By")]
                    public string SentToPurByUserName { get; set; }

                    [Field(Name = "Sent Customer")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? SentCustomerDate { get; set; }

                    [Field(Name = "Expect Receive")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? ExpectReceiveDate { get; set; }

                    /// <summary>
                    /// The received, customer decision, status, version and identity-related
                    /// columns are marked FieldDenyUpdate, unlike the Field columns around them.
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
                    /// Unlike the neighbouring dates, the customer rejected and canceled dates have
                    /// no JsonConverter attribute of their own.
                    /// </summary>
                    [FieldDenyUpdate(Name = "Customer Rejected Date")]
                    public DateTime? CustomerRejectedDate { get; set; }

                    [FieldDenyUpdate(Name = "Customer Canceled Date")]
                    public DateTime? CustomerCanceledDate { get; set; }

                    [Field(Name = "Customer Comment")]
                    public string CustomerNote { get; set; }

                    /// <summary>
                    /// Free-text remarks are capped by ValidatorLength: 500 characters for each
                    /// remark and 300 for the rejection reason.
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

                    [FieldDenyUpdate(Name = "Status")]
                    public Style.Status State { get; set; }

                    /// <summary>
                    /// The null-conditional makes StateName null, rather than throwing, when
                    /// GetAttribute returns null for the State value.
                    /// </summary>
                    [PropertyInfo(Name = "Status")]
                    public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State)?.Name;

                    [Field(Name = "Customer Status")]
                    public CustomerState CustomerStatus { get; set; }

                    /// <summary>
                    /// Same lookup pattern for CustomerStatus, reading the Name of the
                    /// FieldInfoAttribute on each CustomerState member.
                    /// </summary>
                    [PropertyInfo(Name = "Customer Status")]
                    public string CustomerStatusName => Singleton<EnumHelper<CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;

                    [Field]
                    public int CompanyId { get; set; }

                    [FieldSearch(Name = "Request#")]
                    public string RequestCode { get; set; }

                    [FieldDenyUpdate]
                    public int Version { get; set; }

                    [FieldDenyUpdate]
                    public int StyleFabricRandomId { get; set; }

                    /// <summary>
                    /// Aliases the identity column for IModel&lt;int&gt;; JsonIgnore keeps the id
                    /// from appearing twice in serialized output.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { get => StyleFabricDevelopmentId; set => StyleFabricDevelopmentId = value; }

                    [FieldDenyUpdate]
                    public int OriginalId { get; set; }

                    [PropertyInfo(Name = "Work Type")]
                    public WorkTypes WorkType { get; set; }

                    /// <summary>
                    /// Reads Name without a null check, so if GetAttribute returns null for a
                    /// WorkType value, reading this property throws.
                    /// </summary>
                    [PropertyInfo(Name = "Work Type")]
                    public string WorkTypeName => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name;

                    [PropertyInfo(Name = "Nominated")]
                    public string FabricNominationName { get; set; }

                    [FieldDenyUpdate(Name = "Rejected Date")]
                    [JsonConverter(typeof(DateTimeNullConverter))]
                    public DateTime? RejectedDate { get; set; }

                    [FieldDenyUpdate(Name = "Rejected By", TypeRef = typeof(User))]
                    public int RejectedByUserId { get; set; }

                    [PropertyInfo(Name = "Rejected By")]
                    public string RejectedByUserName { get; set; }

                    /// <summary>
                    /// Left joins fill FabricTypeName, FabricCode, StyleName, StyleNoInternal,
                    /// PurchaseOrderCode, HasTechpackFile and SentToPurByUserName. The
                    /// PurchaseOrders join has the alias po because the partner join in OnBuilding
                    /// refers to po.PartnerId; renaming that alias breaks the built SQL.
                    /// </summary>
                    [Join(Table = "[ERP.Configs.FabricTypes]", JoinType = JoinType.Left, KeyJoin = "FabricTypeId", FieldSelect = "Name FabricTypeName")]
                    [Join(Table = "[ERP.Configs.Fabrics]", JoinType = JoinType.Left, KeyJoin = "FabricId", FieldSelect = "Code FabricCode")]
                    [Join(Table = "[ERP.PurchaseOrders.Styles]", JoinType = JoinType.Left, KeyJoin = "StyleId", FieldSelect = "StyleName, StyleNoInternal")]
                    [Join(Table = "[ERP.PurchaseOrders]", JoinType = JoinType.Left, KeyJoin = "PurchaseOrderId", Alias = "po", FieldSelect = "Code PurchaseOrderCode, HasTechpackFile")]
                    [Join(Table = "[Users]", JoinType = JoinType.Left, KeyJoin = "SentToPurByUserId", KeyJoinRight = "UserId", FieldSelect = "FullName SentToPurByUserName")]
                    public class DataSource : DataSourceAuto<Development>.ForCompany
                    {
                        /// <summary>
                        /// Optional narrowing to one fabric and to one status through equality on
                        /// the matching columns.
                        /// </summary>
                        [Core.Business.Services.Where.Equal]
                        public int StyleFabricId { get; set; }

                        /// <summary>
                        /// Gets or sets the State
                        /// </summary>
                        [Core.Business.Services.Where.Equal]
                        public Style.Status State { get; set; }

                        /// <summary>
                        /// Runs while the SQL is being built. It joins the parent Fabric as sf,
                        /// keeps only rows whose fabric RequestType equals
                        /// RequestTypes.Development, and adds the order's partner name. It depends
                        /// on the po alias that the Join attributes above provide.
                        /// </summary>
                        protected override void OnBuilding()
                        {
                            // Development requests only
                            Join<Fabric>("sf");
                            // The byte cast makes string.Format write the enum's numeric value
                            // into the WHERE text; formatting the enum itself would write the
                            // member name instead.
                            Sql.Wheres.Add(string.Format("sf.RequestType = {0}", (byte)RequestTypes.Development));
                            // The order's partner, POPartnerName
                            Sql.Joins.Add("LEFT JOIN [CRM.Partners] pp ON pp.PartnerId = po.PartnerId");
                            // Selects pp.Name under the alias POPartnerName so the value lands in
                            // the property of that name.
                            Sql.ExtendFieldSelects.Add("pp.Name POPartnerName");
                        }
                    }

                    /// <summary>
                    /// Lighter query without the ForCompany base or the joins. NotState is turned
                    /// into a not-equal test on the State column through Field = "State", so
                    /// setting it lists a fabric's developments in every other status.
                    /// </summary>
                    public class Query : DataSourceAuto<Development>
                    {
                        [Core.Business.Services.Where.Equal]
                        public int StyleFabricId { get; set; }

                        [Core.Business.Services.Where.NotEqual(Field = "State")]
                        public Style.Status NotState { get; set; }
                    }

                    /// <summary>
                    /// Narrow mapping of the developments table that carries only the identity, the
                    /// customer status and approval date, and the owning StyleId.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Developments]", Name = "Development")]
                    public class ForProcess : Entity<ForProcess>
                    {
                        [FieldIdentity]
                        public int StyleFabricDevelopmentId { get; set; }

                        [Field]
                        public CustomerState CustomerStatus { get; set; }

                        [Field]
                        public DateTime? CustomerApprovedDate { get; set; }

                        [Field]
                        public int StyleId { get; set; }

                        /// <summary>
                        /// Loads the ForProcess rows of one style through equality on StyleId.
                        /// </summary>
                        public class DataSource : DataSourceAuto<ForProcess>
                        {
                            [Core.Business.Services.Where.Equal]
                            public int StyleId { get; set; }
                        }
                    }

                    /// <summary>
                    /// Child-row view of developments under a style. KeyForeign ties each row to
                    /// its style for IModelForeign, IsEmpty answers IEmpty, and GetDetails loads
                    /// the list for one style key.
                    /// </summary>
                    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Developments]")]
                    public class ForStyle : EntityAuthor<ForStyle>, IModelForeign<int, ForStyle>, IModelForeign<int>, IModel<int>, IEmpty
                    {
                        [FieldIdentity]
                        public int StyleFabricDevelopmentId { get; set; }

                        [Field]
                        public string RequestCode { get; set; }

                        [Field]
                        public int StyleFabricId { get; set; }
                        [Field]
                        public int StyleId { get; set; }

                        [Field]
                        public int PurchaseOrderId { get; set; }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? SentPurDate { get; set; }

                        [Field]
                        public int SentToPurByUserId { get; set; }

                        [Field]
                        public int PartnerId { get; set; }

                        /// <summary>
                        /// Uses DateNullConverter, unlike the DateTimeNullConverter on most other
                        /// dates here; CustomerApprovedDate below does the same.
                        /// </summary>
                        [FieldDenyUpdate]
                        [JsonConverter(typeof(DateNullConverter))]
                        public DateTime? SentCustomerDate { get; set; }

                        [FieldDenyUpdate]
                        public bool Approved { get; set; }

                        [FieldDenyUpdate]
                        public bool SentAgain { get; set; }

                        [Field]
                        public int CompanyId { get; set; }

                        [Field]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ExpectReceiveDate { get; set; }

                        [FieldDenyUpdate]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? ReceiveDateOfPur { get; set; }

                        [Field]
                        public string CustomerNote { get; set; }

                        [Field]
                        public string RemarkOfMer { get; set; }

                        [Field]
                        public string RemarkOfPur { get; set; }

                        [Field]
                        public string PurRejectedReason { get; set; }

                        [Field]
                        public Style.Status State { get; set; }

                        /// <summary>
                        /// No null-conditional here, unlike CustomerStateName below, so this throws
                        /// if GetAttribute returns null for the State value.
                        /// </summary>
                        public string StateName => Singleton<EnumHelper<Style.Status, Style.StatusAttribute>>.Inst.GetAttribute(State).Name;


                        [FieldDenyUpdate]
                        [JsonConverter(typeof(DateTimeNullConverter))]
                        public DateTime? PurSentMerDate { get; set; }


                        [Field]
                        public CustomerState CustomerStatus { get; set; }

                        public string CustomerStateName => Singleton<EnumHelper<CustomerState, FieldInfoAttribute>>.Inst.GetAttribute(CustomerStatus)?.Name;


                        [Field]
                        public string ColorExt { get; set; }

                        [Field]
                        public string Pantone { get; set; }

                        [Field]
                        public string CutWidthExt { get; set; }

                        [Field]
                        public FabricColorOption FabricColorOption { get; set; }

                        [Field]
                        public int FabricTypeId { get; set; }

                        /// <summary>
                        /// Has no Field attribute; its value comes from the FabricTypes join on the
                        /// nested DataSource.
                        /// </summary>
                        public string FabricTypeName { get; set; }

                        [Field]
                        public int StyleFabricRandomId { get; set; }

                        [Field]
                        public int Stt { get; set; }

                        [Field]
                        public string Name { get; set; }

                        [Field]
                        public int Version { get; set; }

                        [Field]
                        public int RandomId { get; set; }

                        [Field]
                        public int? RecommendFabricSupplierId { get; set; }

                        /// <summary>
                        /// Filled by the suppliers join that matches RecommendFabricSupplierId to
                        /// FabricSupplierId. Because that join is a left join, this is null when no
                        /// recommendation is set.
                        /// </summary>
                        public string FabricSupplierCode { get; set; }

                        [FieldDenyUpdate]
                        [JsonConverter(typeof(DateNullConverter))]
                        public DateTime? CustomerApprovedDate { get; set; }

                        /// <summary>
                        /// Foreign key into the parent style: reading or writing it reads or writes
                        /// StyleId.
                        /// </summary>
                        [JsonIgnore]
                        public int KeyForeign { get => StyleId; set => StyleId = value; }

                        public bool Editted { get; set; }

                        [JsonIgnore]
                        public int Key { get => StyleFabricDevelopmentId; set => StyleFabricDevelopmentId = value; }

                        /// <summary>
                        /// A row counts as empty only when both SentPurDate and ExpectReceiveDate
                        /// are null. For example, a row that holds only a colour and a Pantone
                        /// still reports IsEmpty as true.
                        /// </summary>
                        [JsonIgnore]
                        public bool IsEmpty => !SentPurDate.HasValue && !ExpectReceiveDate.HasValue;

                        /// <summary>
                        /// Builds a DataSource with StyleId set to key and returns the list from
                        /// PrepairAndGet; StyleFabricId is left at its default of 0.
                        /// </summary>
                        public List<ForStyle> GetDetails(int key)
                        {
                            var ds = new DataSource
                            {
                                StyleId = key
                            };

                            return ds.PrepairAndGet();
                        }

                        /// <summary>
                        /// Left joins supply the two non-column properties: FabricTypeName from the
                        /// fabric types table and FabricSupplierCode from the fabric suppliers
                        /// table, keyed by RecommendFabricSupplierId.
                        /// </summary>
                        [Join(Table = "[ERP.Configs.FabricTypes]", JoinType = JoinType.Left, KeyJoin = "FabricTypeId",
                            FieldSelect = "Name FabricTypeName")]
                        [Join(Table = "[ERP.Configs.Fabrics.Suppliers]", JoinType = JoinType.Left, KeyJoin = "RecommendFabricSupplierId", 
                            KeyJoinRight = "FabricSupplierId", FieldSelect = "FabricSupplierCode FabricSupplierCode")]
                        public class DataSource : DataSourceAuto<ForStyle>
                        {
                            [Core.Business.Services.Where.Equal]
                            public int StyleId { get; set; }

                            [Core.Business.Services.Where.Equal]
                            public int StyleFabricId { get; set; }

                        }
                    }
                }

                /// <summary>
                /// Extends FieldInfoAttribute with purchasing-flow data: the PurchasingStates value
                /// an action moves to, the confirmation text to show for it, and a flag for showing
                /// a note.
                /// </summary>
                public class FlowActionAttribute : FieldInfoAttribute
                {
                    /// <summary>
                    /// Gets or sets the ChangeToState
                    /// </summary>
                    public PurchasingStates ChangeToState { get; set; }

                    /// <summary>
                    /// Gets or sets the ConfirmMessage
                    /// </summary>
                    public string ConfirmMessage { get; set; }

                    public bool ShowNote { get; set; }
                }
            }
        }
    }
}
