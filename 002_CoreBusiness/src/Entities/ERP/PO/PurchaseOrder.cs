/*
 * Defines the purchase order entity for table [ERP.PurchaseOrders] and the entities and data
 * sources nested in it. Display names such as WorkTypeName, StateName and MerStatusName are
 * computed on each read from FieldInfoAttribute on enum values, so they are never stored. Reads go
 * through DataSourceAuto subclasses: simple filters are declared as attributed properties, and
 * OnBuilding adds left joins that fill lookup names. RequestChange and its Style and Size children
 * store "Old" columns beside the current values, so one row holds both the prior and the requested
 * state. Each GetDetails call loads child rows by their parent key.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Settings;
using Core.Utility;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders]", Name = "Order Management", NeedValidateDelete = true)]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.Styles]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.TechPacks]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.Styles.Sizes]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles]")]
    [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles.Sizes]")]
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        [PropertyInfo(Name = "Customer")]
        public string PartnerName { get; set; }

        [PropertyInfo(Name = "Season")]
        public string SeasonCode { get; set; }

        [PropertyInfo(Name = "Drop")]
        public string DropCode { get; set; }

        /// <summary>
        /// Looked up from the FieldInfoAttribute on the inherited WorkType on every read. Unlike
        /// MerStatusName, there is no Unknown check and no null-conditional before .Name.
        /// </summary>
        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName { get => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name; }

        /// <summary>
        /// Same lookup pattern as WorkTypeName, applied to the inherited State value.
        /// </summary>
        [PropertyInfo(Name = "State")]
        public string StateName { get => Singleton<EnumHelper<POStatus, FieldInfoAttribute>>.Inst.GetAttribute(State).Name; }

        [PropertyInfo(Name = "Assignee")]
        public string AssignUserName { get; set; }

        [PropertyInfo(Name = "Accepted By")]
        public string ApprovedUserName { get; set; }

        [PropertyInfo(Name = "Rejected By")]
        public string RejectedUserName { get; set; }

        /// <summary>
        /// Returns an empty string for MerStatus.Unknown. For any other value, ?. yields null when
        /// the enum member has no FieldInfoAttribute.
        /// </summary>
        [PropertyInfo(Name = "Merch Status")]
        public string MerStatusName => MerStatus != MerStatus.Unknown ? Singleton<EnumHelper<MerStatus, FieldInfoAttribute>>.Inst.GetAttribute(MerStatus)?.Name : string.Empty;

        /// <summary>
        /// Maps the IModel&lt;int&gt; key onto PurchaseOrderId. JsonIgnore keeps the same id from
        /// being serialized a second time under another name.
        /// </summary>
        [JsonIgnore]
        public int Key { get => PurchaseOrderId; set => PurchaseOrderId = value; }

        /// <summary>
        /// Shown in logs through IEntityForLogShowName. It reads the inherited Code and has no
        /// setter.
        /// </summary>
        public string Name { get => Code; }

        /// <summary>
        /// Write behaviour is decided by FieldRoleTypeAttribute below, not by a plain Field
        /// mapping.
        /// </summary>
        [FieldRoleType]
        public RoleType RoleType { set; get; }

        /// <summary>
        /// Metadata for purchase order workflow actions: the state an action moves to, an optional
        /// confirm message, and whether a target user can be picked.
        /// </summary>
        public class FlowActionAttribute : FieldInfoAttribute
        {
            public POStatus ChangeToState { get; set; }
            public string ConfirmMessage { get; set; }
            public bool CanChooseUserTo { get; set; }
        }
        /// <summary>
        /// Condition is true only while PurchaseOrderId is 0, that is, before the order has an
        /// identity. The FieldUpdateByCondition base uses this to decide whether RoleType is
        /// written.
        /// </summary>
        public class FieldRoleTypeAttribute : FieldUpdateByConditionAttribute
        {
            /// <summary>
            /// t must be a PurchaseOrder, because As&lt;PurchaseOrder&gt;() is applied to the
            /// ModelBase that is passed in.
            /// </summary>
            public override bool Condition(ModelBase t) => t.As<PurchaseOrder>().PurchaseOrderId == 0;
        }
        /// <summary>
        /// Update source that stamps the sent shipping date on orders matching PurchaseOrderId.
        /// </summary>
        public class StoreSent : DataSourceAuto<PurchaseOrder>
        {
            /// <summary>
            /// AllowDefault = true keeps the equality filter even when the id is 0. A zero id
            /// therefore filters on 0 rather than dropping the condition.
            /// </summary>
            [Equal(AllowDefault = true)]
            public int PurchaseOrderId { get; set; }
            /// <summary>
            /// Only builds the update, setting SentShippingDate to DateTime.Now (local server
            /// time). The returned ISourceUpdate still has to be run by the caller.
            /// </summary>
            public ISourceUpdate<PurchaseOrder> Sent()
            {
                return Set(f => f.SentShippingDate, DateTime.Now);
            }
        }

        /// <summary>
        /// Read source that selects orders whose PurchaseOrderId is in Ids.
        /// </summary>
        public class Query : DataSourceAuto<PurchaseOrder>
        {
            /// <summary>
            /// In maps the list onto PurchaseOrder.PurchaseOrderId through Field, because the
            /// property name differs from the column.
            /// </summary>
            [In(Field = nameof(PurchaseOrder.PurchaseOrderId))]
            public List<int> Ids { get; set; }
        }

        /// <summary>
        /// A request to change an existing order. Deletes are validated against referencing tables,
        /// except its own style and size tables, which are excluded from that check.
        /// </summary>
        [TableInfo(TableName = "[ERP.PurchaseOrders.RequestChanges]", Name = "RequestChange", NeedValidateDelete = true)]
        [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles]")]
        [TableExcludeValidateDelete(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles.Sizes]")]
        public class RequestChange : MainDb.EntityAuthor<RequestChange>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        {
            [FieldIdentity, DataValueField0]
            public int PurchaseOrderRequestChangeId { get; set; }

            /// <summary>
            /// ValidatorDenyValue0 rejects 0, so a request change must point at an order that
            /// already has an id.
            /// </summary>
            [Field(Name = "Order# (Internal)"), ValidatorDenyValue0]
            public int PurchaseOrderId { get; set; }

            /// <summary>
            /// PurchaseOrderCode, HasTechpackFile, POPartnerName and CFC carry only PropertyInfo,
            /// not Field, so they are display values filled outside the table mapping.
            /// </summary>
            [PropertyInfo(Name = "Order# (Internal)")]
            public string PurchaseOrderCode { get; set; }

            [PropertyInfo(Name = "TechpackFile")]
            public bool HasTechpackFile { get; set; }

            [PropertyInfo(Name = "Customer")]
            public string POPartnerName { get; set; }

            [PropertyInfo(Name = "Order# (External)")]
            public string CFC { get; set; }

            [Field(Name = "Create By")]
            public int RequestUserId { get; set; }

            [PropertyInfo(Name = "Create By")]
            public string RequestUserName { get; set; }

            /// <summary>
            /// Required, at most 50 characters. It is also the DataTextField and the log Name, so
            /// it is the label shown for the request.
            /// </summary>
            [FieldSearch(Name = "Request#"), ValidatorRequire, ValidatorLength(Max = 50)]
            [DataTextField("RequestChange")]
            public string Code { get; set; }

            [PropertyInfo]
            public string WorkTypeName
            { get => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name; }

            [PropertyInfo]
            public WorkTypes WorkType { get; set; }

            [Field(Name = "State")]
            public POStatus State { set; get; }

            [PropertyInfo(Name = "State")]
            public string StateName { get => Singleton<EnumHelper<POStatus, FieldInfoAttribute>>.Inst.GetAttribute(State).Name; }


            /// <summary>
            /// Approval is tracked by a nullable user and date. Both stay null until an approval
            /// sets them.
            /// </summary>
            [Field]
            public int? ApprovedUserId { get; set; }

            [PropertyInfo(Name = "Approved By")]
            public string ApprovedUserName { get; set; }

            [Field(Name = "Approved Date")]
            public DateTime? ApprovedDate { get; set; }


            /// <summary>
            /// The rejection fields are FieldDenyUpdate, so ordinary updates of the entity do not
            /// write them.
            /// </summary>
            [FieldDenyUpdate]
            public int? RejectedByUserId { get; set; }

            [PropertyInfo(Name = "Rejected By")]
            public string Rejector { get; set; }

            [FieldDenyUpdate(Name = "Rejected Date")]
            public DateTime? RejectedDate { set; get; }

            [FieldDenyUpdate(Name = "Rejected Reason")]
            public string RejectedReason { set; get; }


            [Field(Name = "Sent Date")]
            public DateTime? SentToMerDate { get; set; }

            /// <summary>
            /// TypeRef links the sender id to the User entity. The name comes separately in
            /// SendToMerByUserName.
            /// </summary>
            [Field(Name = "Sent By", TypeRef = typeof(Business.Entities.User))]
            public int SendToMerByUserId { get; set; }

            [PropertyInfo(Name = "Sent By")]
            public string SendToMerByUserName { get; set; }

            [FieldSearch(Name = "Remark"), ValidatorLength(Max = 500)]
            public string Description { get; set; }

            /// <summary>
            /// CompanyId goes with ICompanyValidate and the ForCompany data source below. Version
            /// goes with IVersion.
            /// </summary>
            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int Version { get; set; }

            [JsonIgnore]
            public int Key { get => PurchaseOrderRequestChangeId; set => PurchaseOrderRequestChangeId = value; }

            [JsonIgnore]
            public string Name { get => Code; }

            /// <summary>
            /// Workflow metadata for request changes. ShowNote replaces the CanChooseUserTo flag
            /// that the order-level attribute has.
            /// </summary>
            public class FlowActionAttribute : FieldInfoAttribute
            {
                public POStatus ChangeToState { get; set; }
                public string ConfirmMessage { get; set; }
                public bool ShowNote { get; set; }
            }

            /// <summary>
            /// Each action names the state it moves the request to. Save and CreateOrder both lead
            /// to Draft. ConfirmMessage values are format strings with one {0} placeholder.
            /// Rejected is 64 rather than the next number in the sequence.
            /// </summary>
            public enum FlowAction : byte
            {
                [FlowAction(Name = "Lưu phiếu", ChangeToState = POStatus.Draft)]
                Save = 0,
                [FlowAction(Name = "Tạo phiếu", ChangeToState = POStatus.Draft)]
                CreateOrder = 1,
                [FlowAction(Name = "Gửi duyệt", ChangeToState = POStatus.Waiting, ConfirmMessage = "PO_1_{0}")]
                SendToFinancial = 2,
                [FlowAction(Name = "Duyệt", ChangeToState = POStatus.Approved, ConfirmMessage = "PO_3_{0}")]
                Approved = 3,
                [FlowAction(Name = "Từ chối", ChangeToState = POStatus.Reject, ShowNote = true, ConfirmMessage = "PO_2_{0}")]
                Rejected = 64,
            }

            /// <summary>
            /// Company-scoped read of one request change by id. It also pulls the external order
            /// number from the parent order.
            /// </summary>
            public class DataSourceForNoti : DataSourceAuto<RequestChange>.ForCompany
            {
                [Equal()]
                public int PurchaseOrderRequestChangeId { get; set; }
                protected override void OnBuilding()
                {
                    // Left-joins PurchaseOrder under alias "po" on PurchaseOrderId and copies its
                    // CFC into RequestChange.CFC. Because the join is left, CFC stays empty if no
                    // order is found.
                    JoinLeft<PurchaseOrder>("po", po => po.PurchaseOrderId).Get(f => f.CFC);
                }
            }

            /// <summary>
            /// One style line of a request change. Each current value has a matching "Old" column
            /// holding the value before the change.
            /// </summary>
            [TableInfo(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles]", Name = "Style")]
            public class Style : BaseStyle<Style>, IModelForeign<int, Style>
            {
                [FieldIdentity]
                public int PurchaseOrderRequestChangeStyleId { get; set; }

                [Field]
                public int PurchaseOrderRequestChangeId { get; set; }

                [Field()]
                public override int StyleId { get; set; }
                /// <summary>
                /// TotalOld and the other *Old fields marked Field are stored. ColorNameOld,
                /// ColorCodeOld and similar unmarked ones are filled only by the joins in
                /// DataSource.
                /// </summary>
                [Field()]
                public decimal? TotalOld { get; set; }

                /// <summary>
                /// KeyForeign ties a style row to its parent request change, while Key is the style
                /// row's own identity.
                /// </summary>
                [JsonIgnore]
                public int KeyForeign { get => PurchaseOrderRequestChangeId; set => PurchaseOrderRequestChangeId = value; }
                [JsonIgnore]
                public int Key { get => PurchaseOrderRequestChangeStyleId; set => PurchaseOrderRequestChangeStyleId = value; }

                public string ColorName { get; set; }
                public string ColorCode { get; set; }
                public string ColorRGB { get; set; }
                [PropertyInfo(Name = "Color")]
                public string ColorNameCode { get; set; }

                public string SizeTypeName { get; set; }
                public string SizeTypeCode { get; set; }
                public string SizeTypeColor { get; set; }
                [PropertyInfo(Name = "Size Type")]
                public string SizeTypeNameCode { get; set; }

                [JsonIgnore]
                public string Name => SkuNo;


                [Field]
                public string SkuNoOld { get; set; }

                [Field]
                public string StyleNameOld { get; set; }

                [Field]
                public int ColorIdOld { get; set; }
                public string ColorNameOld { get; set; }
                public string ColorCodeOld { get; set; }
                public string ColorRGBOld { get; set; }
                public string ColorNameCodeOld { get; set; }

                [Field]
                public string StyleNoInternalOld { get; set; }

                [Field]
                public int ProcessTypeIdOld { get; set; }
                public string ProcessTypeNameOld { get; set; }

                [Field]
                public decimal? TargetPriceOld { get; set; }

                [Field]
                public DateTime? ShipDateOld { get; set; }

                /// <summary>
                /// Editted carries no Field attribute, so it is not mapped to a column.
                /// </summary>
                public bool Editted { get; set; }

                /// <summary>
                /// True only when all four are blank. For example, a row with only SkuNo set, or
                /// with ColorId 3, is not empty.
                /// </summary>
                [JsonIgnore]
                public bool IsEmpty => SkuNo.IsNull() && StyleName.IsNull() && ColorId == 0 && SizeTypeId == 0;
                /// <summary>
                /// key is the PurchaseOrderRequestChangeId, so this returns every style row of that
                /// request change.
                /// </summary>
                public List<Style> GetDetails(int key)
                {
                    return new DataSource { PurchaseOrderRequestChangeId = key }.PrepairAndGet();
                }
                public class DataSource : DataSourceAuto<Style>
                {
                    [Equal]
                    public int PurchaseOrderRequestChangeId { get; set; }
                    /// <summary>
                    /// Color and ProcessType are each joined twice: once on the default key for
                    /// current values, and once on ColorIdOld or ProcessTypeIdOld for old values.
                    /// Each join writes into its own target properties, so the two sets never
                    /// overwrite each other.
                    /// </summary>
                    protected override void OnBuilding()
                    {
                        JoinLeft<Color>()
                            .Get(f => f.Name, e => e.ColorName)
                            .Get(f => f.Code, e => e.ColorCode)
                            .Get(f => f.ColorRGB)
                            .Get(f => f.NameCode, e => e.ColorNameCode);

                        JoinLeft<Color>(f => f.ColorIdOld)
                            .Get(f => f.Name, e => e.ColorNameOld)
                            .Get(f => f.Code, e => e.ColorCodeOld)
                            .Get(f => f.ColorRGB, e => e.ColorRGBOld)
                            .Get(f => f.NameCode, e => e.ColorNameCodeOld);

                        JoinLeft<SizeType>()
                            .Get(f => f.Name, e => e.SizeTypeName)
                            .Get(f => f.Code, e => e.SizeTypeCode)
                            .Get(f => f.Color, e => e.SizeTypeColor)
                            .Get(f => f.NameCode, e => e.SizeTypeNameCode);

                        JoinLeft<StyleCategory>()
                            .Get(f => f.Name, e => e.StyleCategoryName);
                        JoinLeft<ProcessType>()
                            .Get(f => f.Name, e => e.ProcessTypeName);

                        JoinLeft<ProcessType>(f => f.ProcessTypeIdOld)
                        .Get(f => f.Name, e => e.ProcessTypeNameOld);

                        // The order style is joined under alias "ps" before Drop, because the Drop
                        // join reaches DropId through ps.
                        JoinLeft<Entities.ERP.PO.PurchaseOrder.Style>("ps");
                        JoinLeft<Drop, Entities.ERP.PO.PurchaseOrder.Style>(ps => ps.DropId).Get(f => f.Code, e => e.DropCode);
                    }
                }
                /// <summary>
                /// Per-size quantity of a request change style. It keeps QuantityOld next to the
                /// inherited Quantity.
                /// </summary>
                [TableInfo(TableName = "[ERP.PurchaseOrders.RequestChanges.Styles.Sizes]", Name = "Size of Style Need Changed")]
                public class Size : Entities.ERP.PO.PurchaseOrder.Style.Size<Size>, IModelForeign<int, Size>
                {
                    [FieldIdentity]
                    public int PurchaseOrderRequestChangeStyleSizeId { get; set; }
                    [Field]
                    public int PurchaseOrderRequestChangeStyleId { get; set; }
                    /// <summary>
                    /// The size row stores both its style id and the request change id. KeyForeign
                    /// uses the latter, so size rows can be loaded for a whole request at once.
                    /// </summary>
                    [Field]
                    public int PurchaseOrderRequestChangeId { get; set; }

                    [Field]
                    public decimal? QuantityOld { get; set; }

                    [JsonIgnore]
                    public int KeyForeign { get => PurchaseOrderRequestChangeId; set => PurchaseOrderRequestChangeId = value; }
                    [JsonIgnore]
                    public int Key { get => PurchaseOrderRequestChangeStyleSizeId; set => PurchaseOrderRequestChangeStyleSizeId = value; }
                    /// <summary>
                    /// Empty when there is no size, or when both quantities are null or zero.
                    /// Quantity 0 with QuantityOld 5 counts as not empty, so a row that zeroes a
                    /// size is kept.
                    /// </summary>
                    [JsonIgnore]
                    public override bool IsEmpty => SizeId == 0 || (Quantity.NullOrZero() && QuantityOld.NullOrZero());
                    /// <summary>
                    /// Loads the sizes of every style in the request change identified by key, not
                    /// just the sizes of one style.
                    /// </summary>
                    public List<Size> GetDetails(int key)
                    {
                        return new DataSource { PurchaseOrderRequestChangeId = key }.PrepairAndGet();
                    }
                    public class DataSource : DataSourceAuto<Size>
                    {
                        [Equal]
                        public int PurchaseOrderRequestChangeId { get; set; }
                    }
                }
            }
        }

        [PurchaseOrder.Style.Table]
        public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId, IEntityForLogShowName, IModelForeign<int, PurchaseOrder.Style>
        {
            /// <summary>
            /// Key is StyleId rather than a separate row identity. KeyForeign is the owning
            /// PurchaseOrderId.
            /// </summary>
            [JsonIgnore]
            public int Key { get => StyleId; set => StyleId = value; }
            [JsonIgnore]
            public int KeyForeign { get => PurchaseOrderId; set => PurchaseOrderId = value; }

            /// <summary>
            /// Row is a display sequence number with no Field mapping, so it is not persisted.
            /// </summary>
            [PropertyInfo(Name = "Stt")]
            public int Row { get; set; }

            /// <summary>
            /// Exposes StyleNoInternal as the text used when this style is listed for selection.
            /// </summary>
            [PropertyInfo(Name = "Style#")]
            [DataTextField("Style# Internal")]
            public string DataTextField { get => StyleNoInternal; }

            public string ColorName { get; set; }
            public string ColorCode { get; set; }
            public string ColorRGB { get; set; }
            [PropertyInfo(Name = "Color")]
            public string ColorNameCode { get; set; }

            public string SizeTypeName { get; set; }
            public string SizeTypeCode { get; set; }
            public string SizeTypeColor { get; set; }
            [PropertyInfo(Name = "Size Type")]
            public string SizeTypeNameCode { get; set; }

            [PropertyInfo(Name = "Order# (Internal)")]
            public string POCode { get; set; }

            /// <summary>
            /// DateTimeNullConverter handles this date during JSON conversion, even though the
            /// property itself is not nullable.
            /// </summary>
            [PropertyInfo(Name = "Created Date")]
            [JsonConverter(typeof(DateTimeNullConverter))]
            public DateTime POCreatedDate { get; set; }
            [PropertyInfo(Name = "Season")]
            public string SeasonCode { get; set; }


            [PropertyInfo(Name = "Work Type")]
            public string WorkTypeName
            {
                // Guards WorkTypes.Unknown with an empty string, unlike the RequestChange and
                // order WorkTypeName getters.
                get => WorkType != WorkTypes.Unknown ? Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(WorkType).Name : string.Empty;
            }

            [JsonIgnore]
            public string Name => SkuNo;

            [PropertyInfo(Name = "Customer")]
            public string PartnerName { get; set; }

            public bool Editted { get; set; }

            /// <summary>
            /// Same emptiness rule as RequestChange.Style: only a row with no SKU, no style name,
            /// no color and no size type counts as empty.
            /// </summary>
            [JsonIgnore]
            public bool IsEmpty => SkuNo.IsNull() && StyleName.IsNull() && ColorId == 0 && SizeTypeId == 0;

            /// <summary>
            /// key is a PurchaseOrderId, so this returns all style lines of that order.
            /// </summary>
            public List<Style> GetDetails(int key)
            {
                return new DataSource { PurchaseOrderId = key }.PrepairAndGet();
            }
            [Field()]
            public string OrderCode { get; set; }
            [Field()]
            public string CFC { get; set; }
            [Field()]
            public int SeasonId { get; set; }
            /// <summary>
            /// DropId and CountRequest are FieldDenyUpdate, so saving a style through the normal
            /// update leaves them unchanged.
            /// </summary>
            [FieldDenyUpdate(TypeRef = typeof(Drop))]
            public int DropId { get; set; }
            [FieldDenyUpdate(Name = "CountRequest")]
            public int CountRequest { get; set; }
            [Field(TypeRef = typeof(WorkTypes))]
            public WorkTypes WorkType { get; set; }
            [Field(TypeRef = typeof(Business.Entities.User))]
            public int ApprovedUserId { get; set; }
            [Field]
            public DateTime? CreatedDate { get; set; }
            /// <summary>
            /// CreatedByUserId uses PropertyInfo, not Field, unlike CreatedDate, so it is not
            /// written through the Field mapping.
            /// </summary>
            [PropertyInfo()]
            public int? CreatedByUserId { get; set; }
            /// <summary>
            /// DoneTrimPO and DoneFabricPO are nullable and deny update: null, false and true are
            /// three distinct values, set outside the ordinary style update.
            /// </summary>
            [FieldDenyUpdate()]
            public bool? DoneTrimPO { get; set; }
            [FieldDenyUpdate()]
            public bool? DoneFabricPO { get; set; }
            [Field()]
            public decimal? TotalExtra { get; set; }
            [Field()]
            public bool TechnicalReceived { get; set; }
            [Field()]
            public bool TechnicalReceivedPOM { get; set; }
        }
    }
}
