/*
 * Defines the cutting docket header stored in [ERP.CuttingDocket], the parent that the fabric,
 * trim, treatment, size and packing types in this partial class refer to by CuttingDocketId. The
 * FlowAction enum lists the workflow steps. Each step's FlowActionAttribute names the
 * CuttingDocketStatus it moves the docket to, plus an optional confirmation key and whether a
 * target user can be picked. The header also keeps send, receive and reject data, totals and
 * several read-only display values, and ForProcess gives a narrow view of the same table filtered
 * by style.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    [CuttingDocket.Table]
    public partial class CuttingDocket : EntityAuthor<CuttingDocket>,
        IModel<int>, ICompanyValidate, IVersion, IOriginalId, IEntityForLogShowName
    {
        /// <summary>
        /// Applied as [CuttingDocket.Table] on the class. Nested types such as ForProcess and
        /// ForState use [Table], which resolves to this enclosing attribute and so to the same
        /// table name.
        /// </summary>
        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.CuttingDocket]";
                Name = "Cutting Docket";
            }
        }
        /// <summary>
        /// Backed by byte, so values must stay within 0-255. Rejected and BackToDraft use 64 and
        /// 65, apart from the forward steps 0-4.
        /// </summary>
        public enum FlowAction : byte
        {
            /// <summary>
            /// Save and Create both move the docket to Draft.
            /// </summary>
            [FlowAction(Name = "Lưu phiếu", ChangeToState = CuttingDocketStatus.Draft)]
            Save = 0,
            [FlowAction(Name = "Tạo phiếu", ChangeToState = CuttingDocketStatus.Draft)]
            Create = 1,
            /// <summary>
            /// The only step that sets CanChooseUserTo. Its ConfirmMessage is a format key with
            /// three placeholders, filled wherever the attribute is read.
            /// </summary>
            [FlowAction(Name = "Gửi duyệt", ChangeToState = CuttingDocketStatus.Waiting, CanChooseUserTo = true, ConfirmMessage = "FA_1_{0}_{1}_{2}")]
            SendToTech = 2,
            [FlowAction(Name = "Nhận", ChangeToState = CuttingDocketStatus.Accepted)]
            Accepted = 3,
            [FlowAction(Name = "Duyệt", ChangeToState = CuttingDocketStatus.Approved, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
            Approved = 4,
            /// <summary>
            /// Rejected and BackToDraft both change the state to Reject, so the resulting state
            /// alone does not tell which of the two ran. Approved shares their confirmation key.
            /// </summary>
            [FlowAction(Name = "Từ chối", ChangeToState = CuttingDocketStatus.Reject, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
            Rejected = 64,
            [FlowAction(Name = "Gửi lại", ChangeToState = CuttingDocketStatus.Reject, ConfirmMessage = "FA_2_{0}_{1}_{2}")]
            BackToDraft = 65,
        }

        public class FlowActionAttribute : FieldInfoAttribute
        {
            public CuttingDocketStatus ChangeToState { get; set; }
            public string ConfirmMessage { get; set; }
            public bool CanChooseUserTo { get; set; }
        }

        [FieldIdentity]
        [DataValueField0]
        public int CuttingDocketId { get; set; }

        /// <summary>
        /// Code is a search field but is not marked Field, unlike most stored columns here.
        /// </summary>
        [ValidatorLength(Max = 50)]
        [FieldSearch(Name = "Cutting Docket#")]
        public string Code { get; set; }

        [Field(Name = "Drop", TypeRef = typeof(Drop))]
        public int DropId { get; set; }

        [Field(Name = "Style", TypeRef = typeof(PO.PurchaseOrder.Style))]
        public int StyleId { get; set; }

        [Field(Name = "Season", TypeRef = typeof(Season))]
        public int SeasonId { get; set; }

        [Field(Name = "Purchase Order", TypeRef = typeof(PO.PurchaseOrder))]
        public int PurchaseOrderId { get; set; }

        [PropertyInfo(Name = "Order# (Internal)")]
        public string OrderCode { get; set; }

        [PropertyInfo(Name = "Order# (External)")]
        public string CFC { get; set; }

        [Field(Name = "Customer", TypeRef = typeof(Business.Entities.CRM.Partner))]
        public int PartnerId { get; set; }

        [Field(Name = "Color", TypeRef = typeof(Color))]
        public int ColorId { get; set; }

        [Field(Name = "Product Type", TypeRef = typeof(StyleCategory))]
        public int StyleCategoryId { get; set; }

        [PropertyInfo(Name = "Style Name")]
        public string StyleName { get; set; }

        [PropertyInfo(Name = "Style#")]
        public string StyleNoInternal { get; set; }

        [PropertyInfo(Name = "Photo")]
        public string Avatars { get; set; }

        /// <summary>
        /// Marked FieldDenyUpdate instead of Field, as are ExpectedReceiveDate and SentAgain.
        /// </summary>
        [FieldDenyUpdate(Name = "Sent Technical Date")]
        public DateTime? SentTechnicalDate { get; set; }

        [Field(Name = "Sent Technical By")]
        public int SentTechnicalBy { get; set; }

        [FieldDenyUpdate(Name = "Expected Receive Date")]
        public DateTime? ExpectedReceiveDate { get; set; }

        [Field(Name = "Received Date")]
        public DateTime? TechnicalReceivedDate { get; set; }

        [Field(Name = "Received By")]
        public int TechnicalReceivedBy { get; set; }

        [PropertyInfo(Name = "Received By")]
        public string TechnicalReceivedName { get; set; }

        [Field]
        public CuttingDocketStatus State { get; set; }

        [PropertyInfo(Name = "State")]
        public string StateName => Utility.EnumHelper<CuttingDocketStatus, StatusInfoAttribute>.Inst.GetAttribute(State).Name;

        [Field(Name = "Remark")]
        [ValidatorLength(Max = 500)]
        public string Remark { get; set; }

        [Field]
        public int Stt { get; set; }

        [Field(Name = "Sent Mer Date")]
        public DateTime? SentMerDate { get; set; }

        [Field(Name = "Sent Mer By")]
        public int SentMerBy { get; set; }

        [Field(Name = "Reject Reason")]
        [ValidatorLength(Max = 500)]
        public string RejectedReason { get; set; }

        [Field(Name = "CMP")]
        public int StyleTechnicalCmpId { get; set; }

        [Field(Name = "POM")]
        public int StyleTechnicalPomId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [FieldDenyUpdate]
        public bool? SentAgain { get; set; }

        /// <summary>
        /// Backs IOriginalId.
        /// </summary>
        [Field]
        public int OriginalId { get; set; }

        [Field]
        public decimal? Total { get; set; }

        [Field]
        public decimal? TotalExtra { get; set; }

        /// <summary>
        /// Nulls count as zero, and the result always has a value: Total 1000 with TotalExtra null
        /// gives 1000, and both null give 0.
        /// </summary>
        public decimal? TotalFinal { get => Total.GetValueOrDefault() + TotalExtra.GetValueOrDefault(); }

        [FieldSearch(Name = "Request#")]
        public string RequestCode { get; set; }
        [PropertyInfo(Name = "Work Type")]
        public PO.WorkTypes WorkType { get; set; }

        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName
        {
            get
            {
                // The default WorkTypes value yields an empty string; any other value returns the
                // Name of its FieldInfoAttribute.
                return WorkType != default(PO.WorkTypes)
                    ? Utility.EnumHelper<PO.WorkTypes, FieldInfoAttribute>.Inst.GetAttribute(WorkType).Name
                    : string.Empty;
            }
        }
        /// <summary>
        /// The only property here marked ValidatorRequire: ContactTo must be present and at most
        /// 150 characters.
        /// </summary>
        [Field(Name = "Contact To")]
        [ValidatorRequire]
        [ValidatorLength(Max = 150)]
        public string ContactTo { get; set; }

        [PropertyInfo(Name = "Job Number")]
        public string JobNumber { get; set; }

        /// <summary>
        /// Reuses the header table through the nested TableAttribute and exposes only the id, sent
        /// date, style and state. Its DataSource filters by StyleId.
        /// </summary>
        [Table]
        public class ForProcess : Entity<ForProcess>
        {
            public class DataSource : Business.Services.DataSourceAuto<ForProcess>
            {
                [Business.Services.Where.Equal]
                public int StyleId { get; set; }
            }
            [FieldIdentity]
            public int CuttingDocketId { get; set; }
            [Field]
            public DateTime? SentMerDate { get; set; }

            [Field]
            public int StyleId { get; set; }

            [Field]
            public CuttingDocketStatus State { get; set; }
        }

        #region IModel
        [JsonIgnore]
        public int Key { get => CuttingDocketId; set => CuttingDocketId = value; }
        #endregion

        /// <summary>
        /// Code also serves as the name shown in log entries through IEntityForLogShowName.
        /// </summary>
        public string Name => Code;
    }
}
