/*
 * Describes treatment strike-off requests and their details as entities bound to the tables named
 * in each TableInfo attribute, plus the enums and attributes that label them. Status lists the
 * workflow states, and StrikeOffFlowAction pairs each user action with the Status it moves to.
 * Detail takes its columns from BaseDetail. CustomerInfo, ForProcess, ForPoFabricItem, ForRating
 * and History are narrower views of the same details table, several with query classes that
 * declare filters as attributed properties and add joins in OnBuilding. Child tables for artwork
 * files, print positions and sizes point back to a detail through StyleTreatmentStrikeOffDetailId.
 */
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Collections.Generic;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Mockups.MockupTreatment;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.Treatments.Artworks;
//using Core.Business.Enums.ERP.Treatment.Strikeoff;
using Core.Business.Services;
using static Core.Business.Services.Where;
//using Core.DataBase.Helpers;
using Core.Extensions;
//using Core.IService;
using Core.Utility;
using Core.Utility.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using CustomerState = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.CustomerState;
using StatusAttribute = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.StatusAttribute;
//using PartnerConstants = Core.Business.Entities.CRM.PartnerConstants;

namespace Core.Business.Entities.ERP.Treatments
{
    /// <summary>
    /// Root strike-off record. Several nested queries below join on its
    /// LastStyleTreatmentStrikeOffDetailId to keep only the detail row that the strike-off
    /// currently names. They reach the summary entity aliased "mts" through its
    /// StyleTreatmentStrikeOffId.
    /// </summary>
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs]")]
    public class TreatmentStrikeOff : BaseTreatmentStrikeOff<TreatmentStrikeOff>
    {
        /// <summary>
        /// Carries no Field attribute, so unlike the attributed members in this file it is not
        /// declared as a column of the strike-offs table.
        /// </summary>
        public string TreatmentTypeName { get; set; }
        /// <summary>
        /// User actions of the strike-off workflow, each naming through its attribute the Status it
        /// moves a detail to. Every member's numeric value equals that of its ChangeToState status,
        /// so both enums share one numbering. For example, DevelopRejected 10 maps to
        /// Status.DevelopRejected 10 and Save 0 maps to Status.None 0.
        /// </summary>
        public enum StrikeOffFlowAction : byte
        {
            /// <summary>
            /// Save targets Status.None and is the only action without a ConfirmMessage.
            /// </summary>
            [StrikeOffFlowAction(Name = "Save Draft", ChangeToState = Status.None)]
            Save = 0,

            /// <summary>
            /// ConfirmMessage is a format pattern with one {0} placeholder. DevelopWaiting,
            /// DevelopAccepted and SampleAccepted share one pattern, and both reject actions share
            /// another.
            /// </summary>
            [StrikeOffFlowAction(Name = "Develop Waiting", ChangeToState = Status.DevelopWaiting, ConfirmMessage = "SW_1_{0}")]
            DevelopWaiting = 2,

            [StrikeOffFlowAction(Name = "Develop Accepted", ChangeToState = Status.DevelopAccepted, ConfirmMessage = "SW_1_{0}")]
            DevelopAccepted = 8,

            [StrikeOffFlowAction(Name = "Develop Rejected", ChangeToState = Status.DevelopRejected, ConfirmMessage = "SW_2_{0}")]
            DevelopRejected = 10,

            [StrikeOffFlowAction(Name = "Send to Sample", ChangeToState = Status.SampleWaiting, ConfirmMessage = "SW_5_{0}")]
            SampleWaiting = 12,

            [StrikeOffFlowAction(Name = "Sample Accepted", ChangeToState = Status.SampleAccepted, ConfirmMessage = "SW_1_{0}")]
            SampleAccepted = 14,

            /// <summary>
            /// The action labelled "Finished" moves the detail to SampleFinished, whose status
            /// label is also "Finished".
            /// </summary>
            [StrikeOffFlowAction(Name = "Finished", ChangeToState = Status.SampleFinished, ConfirmMessage = "SW_3_{0}")]
            SampleFinished = 16,

            [StrikeOffFlowAction(Name = "Sample Reject", ChangeToState = Status.SampleRejected, ConfirmMessage = "SW_2_{0}")]
            SampleRejected = 32
        }

        /// <summary>
        /// Adds a BgColor display setting on top of FieldInfoAttribute for the PrintType members.
        /// </summary>
        public class PrintTypeAttribute : FieldInfoAttribute
        {
            public string BgColor { get; set; }
        }

        /// <summary>
        /// How a detail's print is sized, stored as a byte in BaseDetail.ArtworkPrintType.
        /// Detail.ArtworkPrintTypeName reads the Name from the attribute on the chosen member.
        /// </summary>
        public enum PrintType : byte
        {
            [PrintType(Name = "Same for All Size", BgColor = "bg-gray")]
            AllSize = 0,

            [PrintType(Name = "Breakdown by Size", BgColor = "bg-navy")]
            BySize = 1

        }

        /// <summary>
        /// Customer-facing slice of a detail row, mapped to the same details table as Detail,
        /// ForProcess, ForPoFabricItem, ForRating and History. It declares only the remark,
        /// fabric-send, customer and cut panel fields together with the identity.
        /// </summary>
        [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]")]
        public class CustomerInfo : Entity<CustomerInfo>
        {
            [Field] public string Remark { get; set; }
            /// <summary>
            /// Virtual so ForPostJson can attach a JSON date converter without changing where the
            /// value is stored.
            /// </summary>
            [Field(Name = "Sent Fabric Date")] public virtual DateTime? FabricDateSend { get; set; }
            [Field(Name = "Customer State")] public CustomerState CustomerStatus { get; set; }
            /// <summary>
            /// ValidatorRequire marks this date as required here. ForPostJson's override
            /// re-declares it with Field and a converter but does not repeat that validator.
            /// </summary>
            [Field(Name = "Sent Customer Date"), ValidatorRequire] public virtual DateTime? SentCustomerDate { get; set; }
            [Field(Name = "Customer Comments")] public string CustomerNote { get; set; }
            [Field] public DateTime? CustomerApprovedDate { get; set; }
            [Field] public DateTime? CustomerCancelledDate { get; set; }
            [Field(Name = "Cut Panel")] public int ArtworkPositionId { get; set; }
            /// <summary>
            /// Identity of the details row. The same column backs the Key of Detail, ForProcess and
            /// History.
            /// </summary>
            [FieldIdentity] public int StyleTreatmentStrikeOffDetailId { get; set; }
            /// <summary>
            /// Declared with FieldDenyUpdate, matching BaseDetail's declaration of the same column,
            /// which also caps it at 500 characters.
            /// </summary>
            [FieldDenyUpdate] public string ArtworkPositionMerch { get; set; }
            /// <summary>
            /// Variant used for JSON input. Both overrides forward to the base properties, so they
            /// only add DateTimeNullConverter to how the two dates are read and written in JSON.
            /// </summary>
            public class ForPostJson : CustomerInfo
            {
                [Field, JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? SentCustomerDate {
                    get => base.SentCustomerDate;
                    set => base.SentCustomerDate = value;
                }

                [Field, JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? FabricDateSend {
                    get => base.FabricDateSend;
                    set => base.FabricDateSend = value;
                }
            }
        }
        /// <summary>
        /// Workflow states saved as a byte in the State column. The values are sparse (0, 2, 8, 10,
        /// 12, 14, 16, 32), so they cannot be walked by counting up from 0. Each member carries two
        /// attributes with different labels for None: FieldInfo gives "N/A" while StatusAttribute
        /// gives "Select a status". The text shown therefore depends on which attribute a lookup
        /// asks for.
        /// </summary>
        public enum Status : byte
        {
            [FieldInfo(Name="N/A"), StatusAttribute(Name = "Select a status", BgColor = "bg-gray")]
            None = 0,
            [FieldInfo(Name="Develop Waiting"), StatusAttribute(Name = "Develop Waiting", BgColor = "bg-yellow")]
            DevelopWaiting = 2,

            [FieldInfo(Name="Develop Accepted"), StatusAttribute(Name = "Develop Accepted", BgColor = "bg-blue")]
            DevelopAccepted = 8,

            [FieldInfo(Name="Develop Rejected"), StatusAttribute(Name = "Develop Rejected", BgColor = "bg-purple")]
            DevelopRejected = 10,

            [FieldInfo(Name="Sample Waiting"), StatusAttribute(Name = "Sample Waiting", BgColor = "bg-orange")]
            SampleWaiting = 12,

            [FieldInfo(Name="Sample Accepted"), StatusAttribute(Name = "Sample Accepted", BgColor = "bg-teal")]
            SampleAccepted = 14,

            [FieldInfo(Name="Finished"), StatusAttribute(Name = "Finished", BgColor = "bg-green")]
            SampleFinished = 16,

            [FieldInfo(Name="Sample Rejected"), StatusAttribute(Name = "Sample Rejected", BgColor = "bg-red")]
            SampleRejected = 32
        }
        
        /// <summary>
        /// Query for TreatmentStrikeOff rows. Its [Equal] properties are the filter values handed
        /// to DataSourceAuto, and it declares no joins of its own because OnBuilding is not
        /// overridden.
        /// </summary>
        public class DataSource : DataSourceAuto<TreatmentStrikeOff>
        {
            [Equal] public int StyleId { get; set; }
            [Equal] public int StyleTreatmentStrikeOffId { get; set; }
            [Equal] public TreatmentRequestTypes TreatmentRequestType { get; set; }
        }

        /// <summary>
        /// One request's detail row. Its stored columns come from BaseDetail&lt;Detail&gt;. Most
        /// members declared here are PropertyInfo display values, either computed from those
        /// columns or filled by the joins in DataSource and QueryForBOM.
        /// </summary>
        [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]", Name = "StrikeOff Detail", NeedValidateDelete = true)]
        public class Detail : BaseDetail<Detail>, IModel<int>, ICompanyValidate, ITreatmentStrikeOffDetail
        {
            [PropertyInfo(Name = "Fabric Name (TP)")]
            public string StyleFabricName { get; set; }
            /// <summary>
            /// Filled by the Partner join in DataSource from Partner.Code. Together with FabricCode
            /// it builds FabricCodeBySupplier.
            /// </summary>
            public string PartnerCode { get; set; }
            /// <summary>
            /// Filled in DataSource from the Fabric row reached through the style fabric aliased
            /// "sf".
            /// </summary>
            public string FabricCode { get; set; }
            public string FabricSupplierCode { get; set; }

            [PropertyInfo(Name = "Status")]
            public string StateName => new EnumHelper<Status, StatusAttribute>().GetAttribute(State)?.Name;
            [PropertyInfo(Name = "Fabric Type")]
            public string FabricTypeName { get; set; }
            [PropertyInfo(Name = "Fabric Name")]
            public string FabricNameOfSupplier { get; set; }

            [PropertyInfo(Name = "Fabric Code")]
            public string FabricCodeBySupplier
            {
                get
                {
                    // Both parts must pass IsNotNull, or the result is empty rather than a partial
                    // code. FabricCode "F10" with PartnerCode "AB" gives "F10-AB", while a missing
                    // PartnerCode gives an empty string.
                    if (!FabricCode.IsNotNull() || !PartnerCode.IsNotNull()) return string.Empty;
                    return FabricCode + "-" + PartnerCode;
                }
            }
            [PropertyInfo(Name = "Customer Status")]
            public string CustomerStatusName => new EnumHelper<CustomerState, StatusAttribute>().GetAttribute(CustomerStatus)?.Name;
            [PropertyInfo(Name = "L/D Code")]
            public string PantoneOfSupplier { get; set; }

            [PropertyInfo(Name = "Request Kind")]
            public string RequestKind
            {
                get
                {
                    // Derived from BaseDetail.IsRemake: false gives "NEW" and true gives
                    // "RE-MAKE".
                    if (!IsRemake) return "NEW";
                    return "RE-MAKE";
                }
            }
            [PropertyInfo(Name = "Order# (Internal)")]
            public string PurchaseOrderCode { get; set; }
            [PropertyInfo(Name = "Order# (External)")]
            public string PurchaseOrderCodeExternal { get; set; }
            [PropertyInfo(Name = "Style#")]
            public string StyleNoInternal { get; set; }
            [PropertyInfo(Name = "Customer")]
            public string PartnerName { get; set; }
            [PropertyInfo(Name = "Season")]
            public int SeasonId { get; set; }
            [PropertyInfo(Name = "Process Type")]
            public int ProcessTypeId { get; set; }
            [PropertyInfo(Name = "Product Type")]
            public int StyleCategoryId { get; set; }

            public string StyleName { get; set; }
            [PropertyInfo(Name = "Sample Type")]
            public string ProcessTypeName { get; set; }
            [PropertyInfo(Name = "Fabric Color (TP)")]
            public string ColorExt { get; set; }

            [PropertyInfo(Name = "Pantone (TP)")]
            public string Pantone { get; set; }
            [PropertyInfo(Name = "Cut Width (TP)")]
            public string CutWidthExt { get; set; }
            [PropertyInfo(Name = "Color Option")]
            public FabricColorOption FabricColorOption { get; set; }
            /// <summary>
            /// Shares the display name "Color Option" with the enum value above. None returns an
            /// empty string without an attribute lookup; other values return their
            /// FieldInfoAttribute name.
            /// </summary>
            [PropertyInfo(Name = "Color Option")]
            public string FabricColorOptionName => FabricColorOption == FabricColorOption.None ? string.Empty : new EnumHelper<FabricColorOption, FieldInfoAttribute>().GetAttribute(FabricColorOption)?.Name;

            [PropertyInfo(Name = "Techpack")]
            public bool HasTechpackFile { get; set; }
            [PropertyInfo(Name = "Color")]
            public int ColorId { get; set; }

            [PropertyInfo(Name = "SKU# (External)")]
            public string SkuNo { get; set; }

            /// <summary>
            /// Label of BaseDetail.TreatmentSection, read through TreatmentSectionAttribute.
            /// </summary>
            [PropertyInfo(Name = "Treatment Section")]
            public string TreatmentSectionName => new EnumHelper<TreatmentSection, TreatmentSectionAttribute>().GetAttribute(TreatmentSection)?.Name;

            [PropertyInfo(Name = "Quick Comment")]
            public string QuickComment { get; set; }

            /// <summary>
            /// Exposes the identity as the IModel&lt;int&gt; key. JsonIgnore keeps the same number
            /// from appearing twice in JSON.
            /// </summary>
            [JsonIgnore]
            public int Key { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

            /// <summary>
            /// DyewashKindLevel and DyewashKindName are filled from the TreatmentType row matched
            /// on DyewashKindId, using LevelOfEffect and Name, by both DataSource and QueryForBOM.
            /// </summary>
            [PropertyInfo(Name = "Dyewash Level")]
            public string DyewashKindLevel { get; set; }

            [PropertyInfo(Name = "Dyewash Kind")]
            public string DyewashKindName { get; set; }

            [PropertyInfo(Name = "Send By")]
            public string SentTo_PRT_ByUserName { get; set; }

            [PropertyInfo(Name = "Send Sample By")]
            public string SentToSampleByUserName { get; set; }

            [PropertyInfo(Name = "Request Type")]
            public string TreatmentRequestTypeName=>new EnumHelper<TreatmentRequestTypes, TreatmentRequestTypeAttribute>().GetAttribute(TreatmentRequestType)?.Name;

            [PropertyInfo(Name = "Drop")]
            public string DropCode { get; set; }

            [PropertyInfo(Name = "Swatch Status")]
            public PurchaseOrder.Style.Status PurStatus { get; set; }
            /// <summary>
            /// PurStatus and PurStatusName share the label "Swatch Status". The text form reads
            /// StatusForSwatchAttribute on the style's Status enum, not the StatusAttribute used
            /// for State.
            /// </summary>
            [PropertyInfo(Name = "Swatch Status")]
            public string PurStatusName => new EnumHelper<PurchaseOrder.Style.Status, PurchaseOrder.Style.StatusForSwatchAttribute>().GetAttribute(PurStatus)?.Name;

            public string PrintUnitCode { get; set; }
            /// <summary>
            /// Reads the Name of the PrintTypeAttribute on ArtworkPrintType through its
            /// FieldInfoAttribute base class.
            /// </summary>
            public string ArtworkPrintTypeName => new EnumHelper<PrintType, FieldInfoAttribute>().GetAttribute(ArtworkPrintType).Name;

            public bool ApprovedRating { get; set; }
            /// <summary>
            /// Text form of ApprovedRating: true gives "Finished" and false gives an empty string.
            /// </summary>
            [PropertyInfo(Name = "Rating Status")]
            public string FabricRatingStatusName => ApprovedRating ? "Finished" : string.Empty;

            /// <summary>
            /// Filled by QueryForBOM from the Stt column of the summary entity aliased "mts". It is
            /// distinct from BaseDetail.Stt, which is a column of this row.
            /// </summary>
            [PropertyInfo]
            public int SttSummary { get; set; }
            /// <summary>
            /// Filled by QueryForBOM from the purchase order join. WorkTypeName reads its
            /// FieldInfoAttribute name.
            /// </summary>
            [PropertyInfo(Name = "Work Type")]
            public WorkTypes WorkType { get; set; }
            [PropertyInfo(Name = "Work Type")]
            public string WorkTypeName => new EnumHelper<WorkTypes, FieldInfoAttribute>().GetAttribute(WorkType).Name;
            [PropertyInfo(Name = "Cut Width")]
            public decimal? CutWidth { get; set; }
            [PropertyInfo(Name = "Rating")]
            public decimal? RatingValue { get; set; }

            /// <summary>
            /// File attached to a detail, linked by StyleTreatmentStrikeOffDetailId. FilePath is
            /// required, and FilePath, FileName and Description are each limited to 500 characters
            /// by their validators. Name returns FileName.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.ArtWorkReferences]", Name = "StrikeOff Detail ArtWorkReference")]
            public class ArtworkReference : EntityAuthor<ArtworkReference>, IModel<int>, ICompanyValidate, IEntityForLogShowName, ITreatmentStrikeOffDetailId, IVersion
            {
                [FieldIdentity]
                public int ArtworkReferenceId { get; set; }
                [Field]
                public int StyleTreatmentStrikeOffDetailId { get; set; }

                [FieldSearch(Name = "File Name"), ValidatorLength(Max = 500)]
                public string FileName { get; set; }

                [FieldSearch(Name = "File Path"), ValidatorRequire, ValidatorLength(Max = 500)]
                public string FilePath { get; set; }

                [FieldSearch(Name = "Description"), ValidatorLength(Max = 500)]
                public string Description { get; set; }
                [Field]
                public int CompanyId { get; set; }
                [Field]
                public int Version { get; set; }
                [JsonIgnore]
                public int Key { get => ArtworkReferenceId; set => ArtworkReferenceId = value; }
                [JsonIgnore]
                public string Name => FileName;
            }

            /// <summary>
            /// Shared query for child rows of details, used by PrintPosition and Size. The joins
            /// run in sequence: child to its detail ("dt"), that detail to the TreatmentStrikeOff
            /// ("tso") whose LastStyleTreatmentStrikeOffDetailId equals it, then that strike-off to
            /// the summary ("mts") by StyleTreatmentStrikeOffId. StyleId and SentToBOM carry Alias
            /// "mts", so they filter the summary rather than the child.
            /// </summary>
            public class BaseQueryForBOM<T> : DataSourceAuto<T> where T : ModelBase, ITreatmentStrikeOffDetailId, new()
            {
                [Equal(Alias = "mts")]
                public int StyleId { get; set; }
                [Equal(Alias = "mts")]
                public virtual bool SentToBOM { get; set; }
                /// <summary>
                /// Filters the child rows by a list of detail ids.
                /// </summary>
                [In(Field = "StyleTreatmentStrikeOffDetailId")]
                public List<int> StyleTreatmentStrikeOffDetailIds { get; set; }
                /// <summary>
                /// Subclasses that override this call base.OnBuilding, as PrintPosition.QueryForBOM
                /// does, to keep these joins.
                /// </summary>
                protected override void OnBuilding()
                {
                    Join<Detail>("dt", e => e.StyleTreatmentStrikeOffDetailId);
                    // Inner join on LastStyleTreatmentStrikeOffDetailId. A detail that is no
                    // longer the last one of its strike-off matches no "tso" row, so its children
                    // are dropped.
                    Join<TreatmentStrikeOff, Detail>("tso", dt => dt.StyleTreatmentStrikeOffDetailId).KeyE(f => f.LastStyleTreatmentStrikeOffDetailId);
                    // Starts from the strike-off joined just above. This join is what the "mts"
                    // aliases on StyleId and SentToBOM refer to.
                    Join<Summary.Entity, TreatmentStrikeOff>("mts", tso => tso.StyleTreatmentStrikeOffId).KeyE(f => f.StyleTreatmentStrikeOffId);
                }
            }


            /// <summary>
            /// Same first two joins as BaseQueryForBOM but without the summary join, so it can
            /// filter only by the detail id list. Rows are still limited to details that are the
            /// last of their strike-off.
            /// </summary>
            public class BaseQuery<T> : DataSourceAuto<T> where T : ModelBase, ITreatmentStrikeOffDetailId, new()
            {
                [In(Field = "StyleTreatmentStrikeOffDetailId")]
                public List<int> StyleTreatmentStrikeOffDetailIds { get; set; }
                protected override void OnBuilding()
                {
                    Join<Detail>("dt", e => e.StyleTreatmentStrikeOffDetailId);
                    Join<TreatmentStrikeOff, Detail>("tso", dt => dt.StyleTreatmentStrikeOffDetailId).KeyE(f => f.LastStyleTreatmentStrikeOffDetailId);
                    
                }
            }

            /// <summary>
            /// Slim view of a detail row with the fields a state change touches: State, customer
            /// status and dates, the sent-mer date and section. TreatmentRequestType is marked
            /// PropertyInfo rather than Field, and DataSource fills it from the parent strike-off.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]")]
            public class ForProcess : Entity<ForProcess>, IModel<int>
            {
                [FieldIdentity]
                public int StyleTreatmentStrikeOffDetailId { get; set; }
                [Field(Name = "State")]
                public Status State { get; set; }
                [Field(Name = "Customer Status")]
                public PurchaseOrder.Style.CustomerState CustomerStatus { get; set; }
                [Field(Name = "Customer Approved Date")]
                public DateTime? CustomerApprovedDate { get; set; }
                [Field(Name = "Customer Cancelled Date")]
                public DateTime? CustomerCancelledDate { get; set; }
                [Field(Name = "Sent Mer Date")]
                public DateTime? PRT_SentMerDate { get; set; }
                [Field(Name = "Treatment Section")]
                public TreatmentSection TreatmentSection { get; set; }

                [Field]
                public int StyleId { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffId { get; set; }

                [PropertyInfo(Name = "Request Type")]
                public TreatmentRequestTypes TreatmentRequestType { get; set; }

                public int LastStyleTreatmentStrikeOffDetailId { get; set; }

                public int Key { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

                public class DataSource : DataSourceAuto<ForProcess>
                {
                    [Equal]
                    public int StyleId { get; set; }
                    [Equal(Alias = "so")]
                    public TreatmentRequestTypes TreatmentRequestType { get; set; }
                    protected override void OnBuilding()
                    {
                        // Joins the parent strike-off as "so" and copies its TreatmentRequestType
                        // into the row. The [Equal(Alias = "so")] filter above therefore compares
                        // against the strike-off's request type.
                        Join<TreatmentStrikeOff>("so").Get(so => so.TreatmentRequestType, e => e.TreatmentRequestType);
                    }
                }

            }
           
            /// <summary>
            /// Detail projection that its Query uses to list the details of one style fabric,
            /// together with treatment and dyewash type names.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]")]
            public class ForPoFabricItem : Entity<ForPoFabricItem>
            {
                [FieldIdentity]
                public int StyleTreatmentStrikeOffDetailId { get; set; }
                [Field]
                public int StyleFabricId { get; set; }

                [Field]
                public bool BlanketTest{ get; set; }

                [Field]
                public int StyleTreatmentStrikeOffId { get; set; }
                public int TreatmentTypeId { get; set; }
                public string TreatmentTypeName { get; set; }
                public int DyewashKindId { get; set; }
                public string DyewashKindName { get; set; }
                public TreatmentSection TreatmentSection { get; set; }

                public class Query : DataSourceAuto<ForPoFabricItem>
                {
                    [Equal]
                    public int StyleFabricId { get; set; }
                    /// <summary>
                    /// Nullable here, whereas SentToBOM in BaseQueryForBOM and QueryForBOM is a
                    /// plain bool.
                    /// </summary>
                    [Equal(Alias = "mts")]
                    public bool? SentToBOM { get; set; }

                    /// <summary>
                    /// Joins run in order: summary "mts" by strike-off id, where SentToBOM filters;
                    /// artwork "atw" by detail id for TreatmentTypeId; TreatmentType through "atw"
                    /// for its name; TreatmentType again through DyewashKindId; then strike-off "s"
                    /// whose LastStyleTreatmentStrikeOffDetailId is this detail. The artwork and
                    /// type joins are left joins, so a detail without artwork still appears with
                    /// empty names. If several artwork rows match one detail, that detail appears
                    /// once per match.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        Join<Summary.Entity>("mts", f => f.StyleTreatmentStrikeOffId).KeyE(f => f.StyleTreatmentStrikeOffId);
                        JoinLeft<TreatmentStrikeOffDetailArtWork>("atw", f => f.StyleTreatmentStrikeOffDetailId).KeyE(f => f.StyleTreatmentStrikeOffDetailId).Get(f => f.TreatmentTypeId);
                        JoinLeft<TreatmentType, TreatmentStrikeOffDetailArtWork>(atw => atw.TreatmentTypeId).Get(f => f.Name, e => e.TreatmentTypeName);
                        JoinLeft<TreatmentType>(f=>f.DyewashKindId).Get(t=>t.Name,e=>e.DyewashKindName);
                        Join<TreatmentStrikeOff>("s", e => e.StyleTreatmentStrikeOffDetailId).KeyE(s => s.LastStyleTreatmentStrikeOffDetailId);
                        
                    }
                }
            }

            /// <summary>
            /// Narrow view of a detail row with style, fabric type, substitute flag and cut panel.
            /// Its Query filters on the first three.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]")]
            public class ForRating: Entity<ForRating>
            {
                [FieldIdentity]
                public int StyleTreatmentStrikeOffDetailId { get; set; }

                [Field(Name="Style# (Internal)")]
                public int StyleId { get; set; }
                [Field(Name="Fabric Type")]
                public int FabricTypeId { get; set; }

                [Field(Name="Substitute")]
                public bool HasSubstitute { get; set; }
                [Field(Name="Cut Panel")]
                public int ArtworkPositionId { get; set; }
                public int TreatmentTypeId { get; set; }
                public string TreatmentTypeName { get; set; }

                public class Query : DataSourceAuto<ForRating>
                {
                    [Equal]
                    public int StyleId { get; set; }

                    [Equal]
                    public int FabricTypeId { get; set; }
                    /// <summary>
                    /// Nullable, unlike the two int filters above.
                    /// </summary>
                    [Equal]
                    public bool? HasSubstitute { get; set; }
                }
            }

            /// <summary>
            /// Main detail query. It returns Item rows, so Item's date converters apply when the
            /// results are serialized. Every join is a left join, so details with no fabric type,
            /// partner, supplier, style fabric or dyewash kind still come back, with empty labels.
            /// </summary>
            public class DataSource : DataSourceAuto<Item>
            {
                [Equal] public int StyleId { get; set; }
                [Equal] public int StyleTreatmentStrikeOffId { get; set; }
                [Equal] public TreatmentSection TreatmentSection { get; set; }
                [Equal] public TreatmentRequestTypes TreatmentRequestType { get; set; }

                protected override void OnBuilding()
                {
                    JoinLeft<Entities.ERP.Configs.Fabric.FabricType>().Get(t => t.Name, e => e.FabricTypeName);
                    JoinLeft<Entities.CRM.Partner>().Get(t => t.Code, e => e.PartnerCode).Get(t => t.Name, e => e.PartnerName);
                    JoinLeft<Entities.ERP.Configs.Fabric.FabricSupplier>().Get(t => t.Name, e => e.FabricNameOfSupplier);
                    // Aliased "sf". Gets copies PantoneOfSupplier and ColorExt from the style
                    // fabric, and the Fabric join below starts from this style fabric through its
                    // FabricId.
                    JoinLeft<PurchaseOrder.Style.Fabric>("sf").Get(t => t.Name, e => e.StyleFabricName).Gets(t => t.PantoneOfSupplier, t => t.ColorExt);
                    JoinLeft<TreatmentType>(f=>f.DyewashKindId).Get(t=>t.Name,e=>e.DyewashKindName).Get(t=>t.LevelOfEffect,e=>e.DyewashKindLevel);
                    // Reaches the fabric master through the style fabric's FabricId and copies its
                    // Code into FabricCode, which feeds FabricCodeBySupplier.
                    JoinLeft<Entities.ERP.Configs.Fabric,PurchaseOrder.Style.Fabric>(sf => sf.FabricId).Get(f => f.Code, e => e.FabricCode);


                }
            }
            /// <summary>
            /// Detail row view that adds joined names for the sender, receivers, order, style, cut
            /// panel and fabric type. Its DataSource returns only details that a strike-off names
            /// as its last detail.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details]",Name="StrikeOff Detail History")]
            public class History : EntityAuthor<History>, IModel<int>
            {
                [FieldIdentity,Key]
                public int StyleTreatmentStrikeOffDetailId { get; set; }
                [Field]
                public int StyleTreatmentStrikeOffId { get; set; }
                [Field(Name = "Treatment Section")]
                public TreatmentSection TreatmentSection { get; set; }

                [PropertyInfo(Name = "Treatment Section")]
                public string TreatmentSectionName => new EnumHelper<TreatmentSection, TreatmentSectionAttribute>().GetAttribute(TreatmentSection)?.Name;
                [FieldSearch(Name = "Request#")]
                public string RequestCode { get; set; }
                [Field(Name = "Sent By")]
                public int SentTo_PRT_ByUserId { get; set; }
                /// <summary>
                /// Two members carry the label "Sent By": the user id column and this user name,
                /// filled from the User join in DataSource.
                /// </summary>
                [Field(Name = "Sent By")]
                public string SentTo_PRT_ByUserName { get; set; }
                [Field(Name = "Sent To Mer Date"), JsonConverter(typeof(DateTimeNullConverter))]
                public DateTime? PRT_SentMerDate { get; set; }

                [Field(Name = "Mer Sent Date"), JsonConverter(typeof(DateTimeNullConverter))]
                public DateTime? Sent_PRT_Date { get; set; }

                [Field(Name = "Treatment Detail")]
                public string ArtworkCodes { get; set; }

                [Field(Name = "Sent Customer Date")]
                public DateTime? SentCustomerDate { get; set; }

                [Field(Name = "Customer Approved Date")]
                public DateTime? CustomerApprovedDate { get; set; }

                [Field(Name = "Customer Status")]
                public CustomerState CustomerStatus { get; set; }

                [PropertyInfo(Name = "Customer Status")]
                public string CustomerStatusName => new EnumHelper<CustomerState, StatusAttribute>().GetAttribute(CustomerStatus)?.Name;

                /// <summary>
                /// Virtual and already using DateTimeNullConverter, like the same column in
                /// BaseDetail.
                /// </summary>
                [Field(Name = "Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
                public virtual DateTime? ReceiveDateOf_PRT { get; set; }
                [FieldDenyUpdate(Name = "Received By")]
                public int ReceivedByUserId { get; set; }

                [PropertyInfo(Name = "Received By")]
                public string ReceivedByUserName { get; set; }

                [Field(Name = "Sample Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
                public virtual DateTime? SampleReceiveDate { get; set; }
                [FieldDenyUpdate(Name = "Sample Received By")]
                public int SampleReceivedByUserId { get; set; }

                [PropertyInfo(Name = "Sample Received By")]
                public string SampleReceivedByUserName { get; set; }
                [Field(Name = "State")]
                public Status State { get; set; }
                /// <summary>
                /// Uses the style's StatusAttribute under its full name. It is the same type as the
                /// StatusAttribute alias at the top, so None shows "Select a status".
                /// </summary>
                [PropertyInfo(Name = "Status")]
                public string StateName => new EnumHelper<Status, PurchaseOrder.Style.StatusAttribute>().GetAttribute(State)?.Name;
                [PropertyInfo(Name = "Order# (Internal)")]
                public string PurchaseOrderCode { get; set; }

                [PropertyInfo(Name = "Style#")]
                public string StyleNoInternal { get; set; }

                [Field(Name = "PO#")]
                public int PurchaseOrderId { get; set; }

                [Field(Name = "Style")]
                public int StyleId { get; set; }

                [Field(Name = "Company")]
                public int CompanyId { get; set; }
                [Field(Name = "Number Of AW")]
                public int NumberOf_AW { get; set; }
                [Field]
                public string Photo { get; set; }

                [PropertyInfo(Name="Position")]
                public string CutPanelName { get; set; }
                [PropertyInfo(Name="Fabric Type")]
                public string FabricTypeName { get; set; }
                [PropertyInfo(Name="Work Type")]
                public WorkTypes WorkType { get; set; }
                [PropertyInfo(Name="Work Type")]
                public string WorkTypeName => new EnumHelper<WorkTypes, FieldInfoAttribute>().GetAttribute(WorkType).Name;
                [PropertyInfo(Name="Treatment Request Type")]
                public TreatmentRequestTypes TreatmentRequestType { get; set; }
                [Field(Name="Blanket Test")]
                public bool BlanketTest { get; set; }

                [Field(Name = "Rejected Reason")]
                public string TechnicalComment { get; set; }

                [JsonIgnore]
                public int Key
                {
                    get => StyleTreatmentStrikeOffDetailId;
                    set => StyleTreatmentStrikeOffDetailId = value;
                }
                public class DataSource : DataSourceAuto<History>
                {
                    [Equal]
                    public int StyleId { get; set; }
                    
                    [Equal]
                    public int PurchaseOrderId { get; set; }
                    [Equal]
                    public int StyleTreatmentStrikeOffId { get; set; }
                    [Equal]
                    public TreatmentSection TreatmentSection { get; set; }
                    [Equal]
                    public TreatmentRequestTypes TreatmentRequestType { get; set; }

                    [Equal]
                    public Status State { get; set; }

                    /// <summary>
                    /// Not tagged as a filter; OnBuilding reads it instead. Null or false adds
                    /// nothing, and true excludes Treatment Summary requests.
                    /// </summary>
                    public bool? ExcludeWhenAddToTreatmentSummary { get; set; }

                    /// <summary>
                    /// [In] on StyleTreatmentStrikeOffId, so several strike-offs can be loaded in
                    /// one query, for example Ids {4, 9}.
                    /// </summary>
                    [In(Field="StyleTreatmentStrikeOffId")]
                    public List<int> Ids { get; set; }
                    protected override void OnBuilding()
                    {
                        // Inner join to the strike-off whose LastStyleTreatmentStrikeOffDetailId
                        // is this row's id, so only each strike-off's current detail is returned.
                        Join<TreatmentStrikeOff>().KeyE(so => so.LastStyleTreatmentStrikeOffDetailId).Key(e => e.StyleTreatmentStrikeOffDetailId);
                        // The sender's UserName is used here, while the two receiver joins below
                        // use FullName.
                        JoinLeft<User>(e => e.SentTo_PRT_ByUserId).Get(t => t.UserName, e => e.SentTo_PRT_ByUserName);
                        JoinLeft<Entities.ERP.PO.PurchaseOrder.Style>().Get(t=>t.StyleNoInternal,e=>e.StyleNoInternal);
                        JoinLeft<Entities.ERP.PO.PurchaseOrder>().Get(t => t.Code, e => e.PurchaseOrderCode).Get(t=>t.WorkType);
                        JoinLeft<Artworks.ArtworkPosition>().Get(t => t.Name, e => e.CutPanelName);
                        JoinLeft<Entities.ERP.Configs.Fabric.FabricType>().Get(f => f.Name, e => e.FabricTypeName);
                        JoinLeft<User>(e => e.ReceivedByUserId).Get(e=>e.FullName,f=>f.ReceivedByUserName);
                        JoinLeft<User>(e => e.SampleReceivedByUserId).Get(e => e.FullName, f => f.SampleReceivedByUserName);
                        // Only a value of true changes the query. The raw condition is written
                        // against alias "e", the details row.
                        if (ExcludeWhenAddToTreatmentSummary.HasValue)
                        {
                            if (ExcludeWhenAddToTreatmentSummary.Value)
                            {
                                // The enum value is formatted into the text:
                                // TreatmentRequestTypes.TreatmentSummary is 3, giving
                                // "e.TreatmentRequestType <> 3". The text comes from the enum, not
                                // from caller input.
                                Sql.Wheres.Add($"e.TreatmentRequestType <> {(int)TreatmentRequestTypes.TreatmentSummary}");
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Detail query built on DataSourceAuto&lt;Detail&gt;.ForCompany. It inner-joins the
            /// strike-off on its last detail and left-joins the summary "mts" to copy Stt into
            /// SttSummary. It also adds the order's WorkType and the dyewash kind's name and level.
            /// </summary>
            public class QueryForBOM : DataSourceAuto<Detail>.ForCompany
            {
                [Equal(Alias = "mts")]
                public int StyleId { get; set; }
                [Equal(Alias = "mts")]
                public virtual bool SentToBOM { get; set; }

                /// <summary>
                /// [Equal] takes one detail id and the [In] list below takes several, both on
                /// StyleTreatmentStrikeOffDetailId.
                /// </summary>
                [Equal]
                public int StyleTreatmentStrikeOffDetailId { get; set; }
                [In(Field = "StyleTreatmentStrikeOffDetailId")]
                public List<int> StyleTreatmentStrikeOffDetailIds { get; set; }
                protected override void OnBuilding()
                {
                    // The explicit (Detail f) parameter type fixes the lambda's source as the
                    // queried Detail, since this call names only TreatmentStrikeOff as a type
                    // argument.
                    Join<TreatmentStrikeOff>("tso", (Detail f) => f.StyleTreatmentStrikeOffDetailId).KeyE(f => f.LastStyleTreatmentStrikeOffDetailId);
                    // A left join here, whereas BaseQueryForBOM uses an inner join to the summary.
                    // The row's SttSummary comes from the summary's Stt.
                    JoinLeft<Summary.Entity, TreatmentStrikeOff>("mts", tso => tso.StyleTreatmentStrikeOffId).KeyE(f => f.StyleTreatmentStrikeOffId).Get(f => f.Stt, e => e.SttSummary);
                    JoinLeft<Entities.ERP.PO.PurchaseOrder>().Get(t => t.WorkType);
                    JoinLeft<TreatmentType>(f=>f.DyewashKindId).Get(t=>t.Name,e=>e.DyewashKindName).Get(t=>t.LevelOfEffect,e=>e.DyewashKindLevel);

                }

            }

            /// <summary>
            /// Same joins and filters as QueryForBOM. SentToBOM is re-declared as a forwarding
            /// override that does not repeat the base [Equal(Alias = "mts")] attribute.
            /// </summary>
            public class QueryForCutting : QueryForBOM
            {
                public override bool SentToBOM { get => base.SentToBOM; set => base.SentToBOM = value; }
            }
            /// <summary>
            /// Detail type returned by Detail.DataSource. It overrides most virtual dates of
            /// BaseDetail only to attach DateTimeNullConverter, and each override forwards to base,
            /// so storage stays in BaseDetail. CustomerCancelledDate and PRT_SentSampleDate are not
            /// overridden and have no converter.
            /// </summary>
            public class Item : Detail
            {
                /// <summary>
                /// Label read through FieldInfoAttribute, whereas Detail.CustomerStatusName reads
                /// the StatusAttribute of the same CustomerStatus.
                /// </summary>
                public string CustomerStateName => new EnumHelper<CustomerState, FieldInfoAttribute>().GetAttribute(CustomerStatus)?.Name;

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? FabricDateSend { get => base.FabricDateSend; set => base.FabricDateSend = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? FabricDateReceived { get => base.FabricDateReceived; set => base.FabricDateReceived = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? CustomerApprovedDate { get => base.CustomerApprovedDate; set => base.CustomerApprovedDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? CustomerRejectedDate { get => base.CustomerRejectedDate; set => base.CustomerRejectedDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? ExpectReceiveDate { get => base.ExpectReceiveDate; set => base.ExpectReceiveDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? MerSend_AW_Date { get => base.MerSend_AW_Date; set => base.MerSend_AW_Date = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? PRT_SentMerDate { get => base.PRT_SentMerDate; set => base.PRT_SentMerDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? ReceiveDateOf_PRT { get => base.ReceiveDateOf_PRT; set => base.ReceiveDateOf_PRT = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? SentCustomerDate { get => base.SentCustomerDate; set => base.SentCustomerDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? Sent_PRT_Date { get => base.Sent_PRT_Date; set => base.Sent_PRT_Date = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? SentSupplierDate { get => base.SentSupplierDate; set => base.SentSupplierDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? CustomerCommentDate { get => base.CustomerCommentDate; set => base.CustomerCommentDate = value; }

                [JsonConverter(typeof(DateTimeNullConverter))]
                public override DateTime? TechnicalCommentDate { get => base.TechnicalCommentDate; set => base.TechnicalCommentDate = value; }
            }

            #region Detail Print Position

            /// <summary>
            /// Print position rows of a detail, with KeyForeign mapped to
            /// StyleTreatmentStrikeOffDetailId. GetDetails loads every row for one detail through
            /// DataSource, which inherits the Unit join from Query, so UnitCode comes back filled.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.PrintPositions]", Name = "Định vị hình in")]
            public class PrintPosition : PrintPosition<PrintPosition>, IModel<int>, IModelForeign<int, PrintPosition>, IModelForeign<int>, ITreatmentStrikeOffDetailId, IOriginalId
            {
                [FieldIdentity]
                public int StyleTreatmentStrikeOffDetailPrintPositionId { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffDetailId { get; set; }

                [JsonIgnore]
                public int Key { get => StyleTreatmentStrikeOffDetailPrintPositionId; set => StyleTreatmentStrikeOffDetailPrintPositionId = value; }

                [JsonIgnore]
                public int KeyForeign { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

                [FieldDenyUpdate]
                public int OriginalId { get; set; }

                public List<PrintPosition> GetDetails(int key)
                {
                    // key is a detail id, not a print position id: it fills the
                    // StyleTreatmentStrikeOffDetailId filter.
                    return new DataSource { StyleTreatmentStrikeOffDetailId = key }.PrepairAndGet();
                }

                public class DataSource : Query
                {
                    [Equal]
                    public int StyleTreatmentStrikeOffDetailId { get; set; }
                }

                /// <summary>
                /// Variant for BOM use. The base joins limit rows to print positions of each
                /// strike-off's current detail and apply the summary filters; the Unit join then
                /// adds UnitCode.
                /// </summary>
                public class QueryForBOM : BaseQueryForBOM<PrintPosition>
                {
                    protected override void OnBuilding()
                    {
                        base.OnBuilding();
                        JoinLeft<Configs.Unit>().Get(f => f.Code, e => e.UnitCode);
                    }
                }

                /// <summary>
                /// Adds the same Unit join on top of BaseQuery, which has no summary join and
                /// therefore no StyleId or SentToBOM filter.
                /// </summary>
                public class QueryForCutting : BaseQuery<PrintPosition>
                {
                    protected override void OnBuilding()
                    {
                        base.OnBuilding();
                        JoinLeft<Configs.Unit>().Get(f => f.Code, e => e.UnitCode);
                    }
                }
            }

            /// <summary>
            /// Common columns of a print position row. T is the concrete subclass, so
            /// Entity&lt;T&gt; and the nested Query work on it.
            /// </summary>
            public abstract class PrintPosition<T> : Entity<T>, IEmpty where T : PrintPosition<T>, new()
            {
                [Field]
                public string PrintPositionDescription { get; set; }

                [Field]
                public decimal? Parameter { get; set; }

                [Field]
                public int UnitId { get; set; }
                public string UnitCode { get; set; }
                [JsonIgnore]
                public bool IsEmpty => PrintPositionDescription.IsNull() && UnitId == 0;
                /// <summary>
                /// Editted and Stt carry no Field attribute, unlike the columns above, and Stt is
                /// also left out of JSON.
                /// </summary>
                public bool Editted { get; set; }
                [JsonIgnore]
                public int Stt { get; set; }

                /// <summary>
                /// Base query for print positions. A left join to Unit copies its Code into
                /// UnitCode, so rows without a unit still load.
                /// </summary>
                public class Query : DataSourceAuto<T>
                {
                    protected override void OnBuilding()
                    {
                        JoinLeft<Configs.Unit>().Get(f => f.Code, e => e.UnitCode);
                    }
                }
            }

            #endregion
            

            #region Detail Size
            /// <summary>
            /// Size rows of a detail, linked like PrintPosition through KeyForeign, which maps to
            /// StyleTreatmentStrikeOffDetailId. It also stores
            /// StyleTreatmentStrikeOffDetailRandomId.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.Details.Sizes]", Name = "StrikeOff Detail Size")]
            public class Size : Entity<Size>, IModel<int>, IModelForeign<int, Size>, IModelForeign<int>, IEmpty, ITreatmentStrikeOffDetailId, IOriginalId
            {
                [FieldIdentity]
                public int StyleTreatmentStrikeOffDetailSizeId { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffDetailId { get; set; }

                [Field]
                public int SizeId { get; set; }
                public string SizeCode { get; set; }

                [Field]
                public decimal? PrintSize { get; set; }

                [Field]
                public int StyleTreatmentStrikeOffDetailRandomId { get; set; }
                [JsonIgnore]
                public int Key { get => StyleTreatmentStrikeOffDetailSizeId; set => StyleTreatmentStrikeOffDetailSizeId = value; }

                /// <summary>
                /// Empty only when Length, Width and Area are all unset. SizeId and PrintSize are
                /// not checked, so a row with only PrintSize 12 counts as empty, while Width 3
                /// alone does not.
                /// </summary>
                [JsonIgnore]
                public bool IsEmpty => !Length.HasValue && !Width.HasValue && !Area.HasValue;

                [JsonIgnore]
                public int KeyForeign { get => StyleTreatmentStrikeOffDetailId; set => StyleTreatmentStrikeOffDetailId = value; }

                public int Stt { get; set; }

                public bool Editted { get; set; }

                [FieldDenyUpdate]
                public int OriginalId { get; set; }

                [Field(Name = "Length")]
                public decimal? Length { get; set; }
                [Field(Name = "Width")]
                public decimal? Width { get; set; }
                [Field(Name = "Area")]
                public decimal? Area { get; set; }

                public List<Size> GetDetails(int key)
                {
                    // key is the detail id. Unlike PrintPosition's, this DataSource declares no
                    // Unit join.
                    return new DataSource { StyleTreatmentStrikeOffDetailId = key }.PrepairAndGet();
                }

                public class DataSource : DataSourceAuto<Size>
                {
                    [Equal]
                    public int StyleTreatmentStrikeOffDetailId { get; set; }
                }

                /// <summary>
                /// Binds BaseQueryForBOM to Size with no extra joins.
                /// </summary>
                public class QueryForBOM : BaseQueryForBOM<Size>
                {

                }

                /// <summary>
                /// Binds BaseQuery to Size with no extra joins.
                /// </summary>
                public class QueryForCutting : BaseQuery<Size>
                {

                }

            }
            #endregion
        }

        
        /// <summary>
        /// Column set of the details table, used by Detail. T lets EntityAuthor&lt;T&gt; work with
        /// the concrete class. Most dates are virtual so Item can add JSON converters while storage
        /// stays here.
        /// </summary>
        public class BaseDetail<T> : EntityAuthor<T>, IStyleId, IPurchaseOrderId,IOriginalId where T : ModelBase, new()
        {
            [FieldIdentity, Key]
            public int StyleTreatmentStrikeOffDetailId { get; set; }
            [Field]
            public int StyleTreatmentStrikeOffId { get; set; }

            [FieldSearch(Name = "Request#")]
            public string RequestCode { get; set; }
            [Field(Name = "Style# (Internal)")]
            public int StyleId { get; set; }
            [Field(Name = "Order# (Internal)")]
            public int PurchaseOrderId { get; set; }
            [Field]
            public int? FabricId { get; set; }
            [Field]
            public int? FabricSupplierId { get; set; }

            [Field(Name = "Fabric Type")]
            public int? FabricTypeId { get; set; }
            [Field(Name = "Substitute")]
            public bool HasSubstitute { get; set; }
            [Field]
            public int StyleFabricId { get; set; }


            [Field(Name = "Fabric Send Date")]
            public virtual DateTime? FabricDateSend { get; set; }

            [Field(Name = "Fabric Received Date")]
            public virtual DateTime? FabricDateReceived { get; set; }
            [Field]
            public int Version { get; set; }

            [Field(Name = "Sent Date")]
            public virtual DateTime? Sent_PRT_Date { get; set; }
            [Field(Name = "Send By")]
            public int SentTo_PRT_ByUserId { get; set; }

            [Field(Name = "Sent Customer Date")]
            public virtual DateTime? SentCustomerDate { get; set; }

            [Field]
            public bool Approved { get; set; }
            [Field]
            public bool SentAgain { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field(Name = "Expect Date")]
            public virtual DateTime? ExpectReceiveDate { get; set; }

            [Field(Name = "Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
            public virtual DateTime? ReceiveDateOf_PRT { get; set; }
            [FieldDenyUpdate(Name = "Received By")]
            public int ReceivedByUserId { get; set; }

            [PropertyInfo(Name = "Received By")]
            public string ReceivedByUserName { get; set; }

            [Field(Name = "Sample Received Date"), JsonConverter(typeof(DateTimeNullConverter))]
            public virtual DateTime? SampleReceiveDate { get; set; }
            [FieldDenyUpdate(Name = "Sample Received By")]
            public int SampleReceivedByUserId { get; set; }

            [PropertyInfo(Name = "Sample Received By")]
            public string SampleReceivedByUserName { get; set; }

            [Field(Name = "Customer Approved Date")]
            public virtual DateTime? CustomerApprovedDate { get; set; }

            [Field]
            public virtual DateTime? CustomerRejectedDate { get; set; }

            [Field(Name = "Customer Cancelled Date")]
            public virtual DateTime? CustomerCancelledDate { get; set; }

            [Field(Name = "Customer Comments")]
            public string CustomerNote { get; set; }

            [Field(Name = "Remark")]
            public string Remark { get; set; }

            [Field(Name = "State")]
            public Status State { get; set; }

            [Field(Name = "Customer Status")]
            public CustomerState CustomerStatus { get; set; }

            /// <summary>
            /// A column of this row; Detail.SttSummary is read from the summary table instead.
            /// </summary>
            [Field]
            public int Stt { get; set; }

            [Field(Name = "Sent Mer Date")]
            public virtual DateTime? PRT_SentMerDate { get; set; }
            [Field(Name = "Sent Mer By")]
            public int SentToMerByUserId { get; set; }
            [Field(Name = "Sent Sample Date")]
            public virtual DateTime? PRT_SentSampleDate { get; set; }
            [Field(Name = "Sent Sample By")]
            public int SentToSampleByUserId { get; set; }

            [Field(Name = "Mer Send AW Date")]
            public virtual DateTime? MerSend_AW_Date { get; set; }
            [Field(Name = "Number Of AW")]
            public int NumberOf_AW { get; set; }

            [Field]
            public int PartnerId { get; set; }
            [Field]
            public int TransferFromStyleTreatmentStrikeOffDetailId { get; set; }
            [Field]
            public string Photo { get; set; }
            [Field]
            public string ArtworkFile { get; set; }
            [Field]
            public bool IsRemake { get; set; }
            [FieldDenyUpdate]
            public bool ShowForSample { get; set; }

            [Field(Name = "Cut Panel")]
            public int ArtworkPositionId { get; set; }

            [FieldDenyUpdate(Name = "Position Merch"), ValidatorLength(Max = 500)]
            public string ArtworkPositionMerch { get; set; }
            [Field(Name = "Treatment Section")]
            public TreatmentSection TreatmentSection { get; set; }

            [Field(Name = "Dyewash Kind")]
            public int DyewashKindId { get; set; }

            [Field(Name = "Lastest Comment Date")]
            public virtual DateTime? CustomerCommentDate { get; set; }

            [Field(Name = "Sent Supplier Date")]
            public virtual DateTime? SentSupplierDate { get; set; }

            [Field(Name = "Dyewash UA Code")]
            public string DyewashUACode { get; set; }

            [Field(Name = "Rejected Reason")]
            public string TechnicalComment { get; set; }
            [Field(Name = "Technical Comment Date")]
            public virtual DateTime? TechnicalCommentDate { get; set; }

            [Field(Name = "Request Type")]
            public TreatmentRequestTypes TreatmentRequestType { get; set; }
            [Field(Name = "Description")]
            public string ArtworkPositionDescription { get; set; }
            [Field]
            public string ArtworkCodes { get; set; }

            [Field(Name = "Print Type")]
            public PrintType ArtworkPrintType { get; set; }

            [Field(Name = "Size")]
            public decimal? PrintSize { get; set; }

            [Field(Name = "Unit")]
            public int PrintUnitId { get; set; }

            [FieldDenyUpdate]
            public int OriginalId { get; set; }
            [PropertyInfo]
            public decimal? TotalExtra { get; set; }
            [PropertyInfo]
            public decimal? Total { get; set; }
            /// <summary>
            /// Total and TotalExtra are PropertyInfo values, not columns. A missing value counts as
            /// zero, so the sum is never null. Total 120 with TotalExtra null gives 120, Total 120
            /// with TotalExtra 6 gives 126, and both null give 0.
            /// </summary>
            [PropertyInfo(Name = "Total Qty")]
            public decimal? TotalFinal => Total.GetValueOrDefault() + TotalExtra.GetValueOrDefault();

            [Field(Name = "Blanket Test")]
            public bool BlanketTest { get; set; }
            [Field(Name = "CS Follow By Group Size")]
            public bool? CsFollowByGroupSize { get; set; }
            [Field(Name = "Total Group Size")]
            public int TotalGroupSize { get; set; }
            [Field(Name="Types")]
            public string TreatmentTypes { get; set; }

            [PropertyInfo(Name="Commercial Remark")]
            public string RemarkMerch { get; set; }
        }
        
        /// <summary>
        /// Kind of treatment request, stored as a byte in TreatmentRequestType. Unknown (0) is the
        /// placeholder and has no colours. TreatmentSummary (3) is the value History.DataSource
        /// excludes when ExcludeWhenAddToTreatmentSummary is true.
        /// </summary>
        public enum TreatmentRequestTypes : byte
        {
            [TreatmentRequestType(Name = "-- Request Type --")]
            Unknown = 0,
            [TreatmentRequestType(Name = "Mockup", BgColor = "bg-aqua", Color = "text-aqua")]
            Mockup = 1,
            [TreatmentRequestType(Name = "Strike-Off", BgColor = "bg-lime", Color = "text-lime")]
            StrikeOff = 2,
            [TreatmentRequestType(Name = "Treatment Summary", BgColor = "bg-fuchsia", Color = "text-fuchsia")]
            TreatmentSummary = 3
        }
        /// <summary>
        /// Display settings for TreatmentRequestTypes members: BgColor and Color on top of
        /// FieldInfoAttribute's Name, which Detail.TreatmentRequestTypeName reads.
        /// </summary>
        public class TreatmentRequestTypeAttribute : FieldInfoAttribute
        {
            public string BgColor { get; set; }

            public string Color { get; set; }
        }
        /// <summary>
        /// Attribute on StrikeOffFlowAction members. ChangeToState is the Status the action moves
        /// to, and ConfirmMessage is its pattern with one {0} placeholder; Save has none.
        /// </summary>
        public class StrikeOffFlowActionAttribute : FieldInfoAttribute
        {
            public Status ChangeToState { get; set; }
            public string ConfirmMessage { get; set; }
        }
    }
}
