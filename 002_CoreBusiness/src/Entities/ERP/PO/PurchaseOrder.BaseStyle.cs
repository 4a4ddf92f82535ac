/*
 * Declares the nested types of the purchase order: style status enums, the abstract style base,
 * the technical-pack file entity with its data source, and the order's workflow actions. Style
 * status values are single bits (2, 8, 16, 32) with 0 for none, except CustomerState.Cancel.
 * Techpack rows link to an order through PurchaseOrderId; its DataSource filters on one id or a
 * list and joins the orders table to fill the order code. FlowAction members tie each action to
 * the POStatus it moves the order to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility.Json;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using Color = Core.Business.Entities.ERP.Configs.Color;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder : BasePurchaseOrder<PurchaseOrder>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        public partial class Style : BaseStyle<Style>, IStyleId, IPurchaseOrderId, IModel<int>, IEntityForLogShowName, IModelForeign<int, PurchaseOrder.Style>, IModelForeign<int>, IEmpty
        {
            /// <summary>
            /// Customer decision on a style, stored in one byte; Reject is 1 and Approve is 2.
            /// </summary>
            public enum CustomerState : byte
            {
                [FieldInfo(Name = "N/A")]
                [Status(Name = "N/A", BgColor = "bg-gray")]
                None = 0,

                [FieldInfo(Name = "Rejected")]
                [Status(Name = "Rejected", BgColor = "bg-red")]
                Reject = 1 << 0,

                [FieldInfo(Name = "Approved")]
                [Status(Name = "Approved", BgColor = "bg-green")]
                Approve = 1 << 1,

                /// <summary>
                /// Cancel is 3, the value of Reject | Approve, so a bitwise test for either Reject
                /// or Approve also matches Cancel.
                /// </summary>
                [FieldInfo(Name = "Cancelled")]
                [Status(Name = "Cancelled", BgColor = "bg-purple")]
                Cancel = 3,
            }

            /// <summary>
            /// QA values take bits 2, 8, 16 and 32; 1 and 4 are unused, so equality checks suit
            /// them, not ranges.
            /// </summary>
            public enum QAStatus : byte
            {
                [FieldInfo(Name = "N/A")]
                [Status(Name = "Select a QA status", BgColor = "bg-gray")]
                None = 0,

                [FieldInfo(Name = "Waiting")]
                [Status(Name = "Waiting", BgColor = "bg-yellow")]
                Waiting = 1 << 1,

                [FieldInfo(Name = "Accepted")]
                [Status(Name = "Accepted", BgColor = "bg-blue")]
                Accepted = 1 << 3,

                [FieldInfo(Name = "Pass")]
                [Status(Name = "Passed", BgColor = "bg-green")]
                Pass = 1 << 4,

                [FieldInfo(Name = "Fail")]
                [Status(Name = "Failed", BgColor = "bg-red")]
                Fail = 1 << 5

            }

            /// <summary>
            /// Same bit layout as QAStatus, with Finished and Rejected in place of Pass and Fail;
            /// each member also carries a hex colour and swatch labels.
            /// </summary>
            public enum Status : byte
            {
                /// <summary>
                /// None shows an empty swatch label but "Select a status" as its input prompt, so
                /// the blank state reads as a placeholder in forms.
                /// </summary>
                [FieldInfo(Name = "N/A")]
                [Status(Name = "N/A", BgColor = "bg-gray", BgColorHex = "#6c757d")]
                [StatusForSwatch(Name = "")]
                [StatusInputForSwatch(Name = "Select a status")]

                None,

                [FieldInfo(Name = "Waiting")]
                [Status(Name = "Waiting", BgColor = "bg-yellow", BgColorHex = "#f39c12")]
                [StatusForSwatch(Name = "Waiting")]
                [StatusInputForSwatch(Name = "Waiting")]
                Waiting = 1 << 1,

                [FieldInfo(Name = "Accepted")]
                [Status(Name = "Accepted", BgColor = "bg-blue", BgColorHex = "#0073b7")]
                [StatusForSwatch(Name = "Accepted")]
                [StatusInputForSwatch(Name = "Accepted")]
                Accepted = 1 << 3,

                [FieldInfo(Name = "Finished")]
                [Status(Name = "Finished", BgColor = "bg-green", BgColorHex = "#00a65a")]
                [StatusForSwatch(Name = "Finished")]
                [StatusInputForSwatch(Name = "Finished")]
                Finished = 1 << 4,

                [FieldInfo(Name = "Rejected")]
                [Status(Name = "Rejected", BgColor = "bg-red", BgColorHex = "#dd4b39")]
                [StatusForSwatch(Name = "Rejected")]
                [StatusInputForSwatch(Name = "Rejected")]
                Rejected = 1 << 5

            }

            /// <summary>
            /// Implicit values: NA is 0, SWATCH is 1, DEVELOPMENT is 2, so a default value reads as
            /// the unselected prompt.
            /// </summary>
            public enum SwitchTypes : byte
            {
                [FieldInfo(Name = "-- Select a mode --")]
                NA,

                [FieldInfo(Name = "SWATCH CONTINUE")]
                SWATCH,

                [FieldInfo(Name = "SWITCH TO DEVELOP")]
                DEVELOPMENT
            }
        }

        /// <summary>
        /// Abstract base shared by style entities; TStyle is the concrete style type handed to
        /// MainDb.Entity.
        /// </summary>
        public abstract class BaseStyle<TStyle> : MainDb.Entity<TStyle> where TStyle : ModelBase, new()
        {
            /// <summary>
            /// Declared virtual so a derived style type can override the identity key.
            /// </summary>
            [FieldIdentity]
            [DataValueField0]
            [Key]
            public virtual int StyleId { get; set; }

            [Field]
            public int PurchaseOrderId { get; set; }

            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int PartnerId { get; set; }

            [PropertyInfo(Name = "Drop")]
            public string DropCode { get; set; }

            [FieldSearch(Name = "SKU#")]
            [ValidatorLength(Max = 200)]
            public string SkuNo { get; set; }

            [FieldSearch(Name = "Style Name")]
            [ValidatorLength(Max = 300)]
            public string StyleName { get; set; }

            [FieldSearch(Name = "Style#")]
            [ValidatorLength(Max = 200)]
            public string StyleNoInternal { get; set; }

            [Field(Name = "Color", TypeRef = typeof(Color))]
            public int ColorId { get; set; }

            [Field(Name = "SizeType", TypeRef = typeof(SizeType))]
            public int SizeTypeId { get; set; }

            [Field]
            public int Stt { get; set; }

            [Field(Name = "Total Qty")]
            public decimal? Total { get; set; }

            [Field]
            public int RandomId { get; set; }

            [Field]
            public int Version { get; set; }

            [FieldDenyUpdate]
            public string Avatars { get; set; }

            [Field(Name = "Product Type", TypeRef = typeof(StyleCategory))]
            public int StyleCategoryId { get; set; }

            [Field(Name = "Process Type", TypeRef = typeof(ProcessType))]
            public int ProcessTypeId { get; set; }

            [PropertyInfo(Name = "Sample Process")]
            public string ProcessTypeName { get; set; }

            [PropertyInfo(Name = "Product Type")]
            public string StyleCategoryName { get; set; }

            [Field(Name = "Target Price")]
            public decimal? TargetPrice { get; set; }

            /// <summary>
            /// Must lie after now and serialises through DateConverter, not the
            /// DateTimeNullConverter used on the order's ShipDate.
            /// </summary>
            [Field(Name = "Ship Date")]
            [ValidatorDateGreaterNow]
            [JsonConverter(typeof(DateConverter))]
            public DateTime? ShipDate { get; set; }

            [FieldDenyUpdate]
            public int OriginalId { get; set; }

            /// <summary>
            /// The Reuse_ id lists are strings and JsonIgnore keeps them out of Newtonsoft.Json
            /// output; all are FieldDenyUpdate.
            /// </summary>
            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_StyleFabricIds { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_StyleTrimIds { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_CmpIds { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_PomIds { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_MockupTreatmentSummaryIds { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public int Reuse_CostingSheetId { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public bool Reuse_CopyRequest { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public bool Reuse_ReuseAll { get; set; }

            /// <summary>
            /// Unlike the other Reuse_ members, this flag and Reuse_LockForRepeatStyleNo lack
            /// JsonIgnore and so appear in JSON.
            /// </summary>
            [FieldDenyUpdate]
            public bool Reuse_ReuseStyleNoInternal { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_StyleFabricIds_Labdip { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_StyleTrimIds_Labdip { get; set; }

            [FieldDenyUpdate]
            public bool Reuse_LockForRepeatStyleNo { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public string Reuse_ForStyleNoInternal { get; set; }

            /// <summary>
            /// Lock-removal time and user are nullable date and plain int, both hidden from JSON
            /// and FieldDenyUpdate.
            /// </summary>
            [FieldDenyUpdate]
            [JsonIgnore]
            public DateTime? RemoveLockDate { get; set; }

            [FieldDenyUpdate]
            [JsonIgnore]
            public int RemoveLockByUserId { get; set; }
        }

        /// <summary>
        /// A technical-pack file attached to one order; NeedValidateDelete is set on the table
        /// info.
        /// </summary>
        [TableInfo(TableName = "[ERP.PurchaseOrders.TechPacks]", Name = "Techpack", NeedValidateDelete = true)]
        public class Techpack : MainDb.EntityAuthor<PurchaseOrder.Techpack>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
        {
            [FieldIdentity]
            public int PurchaseOrderTechpackId { get; set; }

            /// <summary>
            /// ValidatorDenyValue0 rejects 0, so every file must point to an order.
            /// </summary>
            [Field(Name = "Purchase Order")]
            [ValidatorDenyValue0]
            public int PurchaseOrderId { get; set; }

            [FieldSearch(Name = "File Name")]
            [ValidatorLength(Max = 500)]
            public string FileName { get; set; }


            [FieldSearch(Name = "Description")]
            [ValidatorLength(Max = 500)]
            public string Description { get; set; }

            [Field(Name = "File", Description = "Max file size: 2GB")]
            [ValidatorRequire]
            [ValidatorLength(Max = 500)]
            public string FilePath { get; set; }

            /// <summary>
            /// Not a stored Field; filled through the DataSource join, which selects the order's
            /// Code as PurchaseOrderCode.
            /// </summary>
            [PropertyInfo(Name = "Purchase Order")]
            public string PurchaseOrderCode { get; set; }


            [Field]
            public int CompanyId { get; set; }

            [Field]
            public int Version { get; set; }

            /// <summary>
            /// Exposes the identity column as the int Key; reads and writes go straight to
            /// PurchaseOrderTechpackId.
            /// </summary>
            public int Key
            {
                get { return PurchaseOrderTechpackId; }
                set { PurchaseOrderTechpackId = value; }
            }

            /// <summary>
            /// Read-only; returns FileName, so a row without a file name yields null here.
            /// </summary>
            public string Name { get { return FileName; } }

            /// <summary>
            /// Left join on PurchaseOrderId keeps technical packs whose order row is missing, with
            /// PurchaseOrderCode left empty.
            /// </summary>
            [Join(JoinType = JoinType.Left, Table = "[ERP.PurchaseOrders]", KeyJoin = "PurchaseOrderId", FieldSelect = "Code PurchaseOrderCode")]
            public class DataSource : DataSourceAuto<Techpack>.ForCompany
            {
                [Where.Equal]
                public int PurchaseOrderId { get; set; }
                /// <summary>
                /// nameof yields "PurchaseOrderId", so the list filter targets the same column as
                /// the single-id filter above.
                /// </summary>
                [Where.In(Field = nameof(PurchaseOrder.Techpack.PurchaseOrderId))]
                public List<int> PurchaseOrderIds { get; set; }
            }
        }

        /// <summary>
        /// Save through Approved number 0 to 3, while Rejected and BackToDraft are pinned to 64 and
        /// 65, so members added before Rejected take values from 4 up without clashing.
        /// </summary>
        public enum FlowAction : byte
        {
            [FlowAction(Name = "Lưu phiếu", ChangeToState = POStatus.Draft)]
            Save,

            [FlowAction(Name = "Tạo phiếu", ChangeToState = POStatus.Draft)]
            CreateOrder,

            /// <summary>
            /// CanChooseUserTo is set only on this action; the ConfirmMessage keys carry a {0} slot
            /// for a format argument.
            /// </summary>
            [FlowAction(Name = "Gửi duyệt", ChangeToState = POStatus.Waiting, CanChooseUserTo = true, ConfirmMessage = "PO_1_{0}")]
            SendToFinancial,

            [FlowAction(Name = "Duyệt", ChangeToState = POStatus.Approved, ConfirmMessage = "PO_3_{0}")]
            Approved,

            /// <summary>
            /// Save, CreateOrder and BackToDraft all move the order to Draft, so target state alone
            /// does not tell them apart.
            /// </summary>
            [FlowAction(Name = "Từ chối", ChangeToState = POStatus.Reject, ConfirmMessage = "PO_2_{0}")]
            Rejected = 64,

            [FlowAction(Name = "Quay lại lưu tạm", ChangeToState = POStatus.Draft, ConfirmMessage = "PO_7_{0}")]
            BackToDraft = 65
        }
    }
}
