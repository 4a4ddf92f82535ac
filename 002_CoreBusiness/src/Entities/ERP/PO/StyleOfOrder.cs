/*
 * Maps one style row of a purchase order to the table named in its attribute, combining stored
 * fields with read-only order details such as code, customer, season, assignee and approval. Two
 * computed strings turn the POState and POWorkType enum values into display names by reading each
 * value's FieldInfoAttribute through a shared EnumHelper instance. Name and Key expose SkuNo and
 * StyleId to the generic model interface and are left out of JSON output.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System;
using static Core.Business.MainDb;
namespace Core.Business.Entities.ERP.PO
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles]", Name = "Style Of Order")]
    public class StyleOfOrder : Entity<StyleOfOrder>, IModel<int>
    {
        /// <summary>
        /// Identity value of the row; Key reads and writes this same property, so the two always
        /// agree.
        /// </summary>
        [FieldIdentity, DataValueField0]
        public int StyleId { get; set; }
        /// <summary>
        /// Display-only property with no Field attribute, unlike the stored columns around it.
        /// </summary>
        [PropertyInfo(Name = "Stt")]
        public int Row { get; set; }
        [Field(Name = "Created Date")]
        public DateTime? CreatedDate { get; set; }
        [FieldSearch(Name = "SKU#"), ValidatorLength(Max = 200)]
        public string SkuNo { get; set; }
        [FieldSearch(Name = "Style Name"), ValidatorLength(Max = 300)]
        public string StyleName { get; set; }
        [FieldSearch(Name = "Style# (Internal)"), ValidatorLength(Max = 200)]
        public string StyleNoInternal { get; set; }
        [PropertyInfo(Name = "Color")]
        public string ColorName { get; set; }
        [Field(Name = "Target Price")]
        public decimal? TargetPrice { get; set; }
        [Field]
        public int PurchaseOrderId { get; set; }

        [Field]
        public int DropId { get; set; }
        [PropertyInfo(Name = "Product Type")]
        public string StyleCategoryName { get; set; }
        [PropertyInfo(Name = "Process Type")]
        public string ProcessTypeName { get; set; }
        [PropertyInfo(Name = "Order# (Internal)")]
        public string POCode { get; set; }
        [PropertyInfo(Name = "Order# (External)")]
        public string POCFC { get; set; }
        [PropertyInfo]
        public string POPartnerId { get; set; }
        [PropertyInfo(Name = "Customer")]
        public string POPartnerName { get; set; }
        [PropertyInfo(Name = "Season")]
        public string POSeasonCode { get; set; }
        [PropertyInfo]
        public POStatus POState { get; set; }
        /// <summary>
        /// Has no setter, so it is never filled from data; each read looks up the Name of the
        /// attribute on the current POState value.
        /// </summary>
        [PropertyInfo(Name = "Order State")]
        public string StateName { get => Singleton<EnumHelper<POStatus, FieldInfoAttribute>>.Inst.GetAttribute(POState).Name; }
        [PropertyInfo(Name = "Assignee")]
        public string POAssignUserName { get; set; }
        [PropertyInfo(Name = "Approved Reason")]
        public string POApprovedReason { get; set; }
        [PropertyInfo]
        public WorkTypes POWorkType { get; set; }
        /// <summary>
        /// Works like StateName but reads POWorkType, so changing POWorkType changes this text on
        /// the next read.
        /// </summary>
        [PropertyInfo(Name = "Work Type")]
        public string WorkTypeName { get => Singleton<EnumHelper<WorkTypes, FieldInfoAttribute>>.Inst.GetAttribute(POWorkType).Name; }
        [PropertyInfo(Name = "Approved Date")]
        public DateTime? POApprovedDate { get; set; }
        [PropertyInfo(Name = "Approved By")]
        public string POApprovedUserName { get; set; }
        [PropertyInfo(Name = "Order Created Date")]
        public DateTime? POCreatedDate { get; set; }
        [PropertyInfo(Name = "Order Modified Date")]
        public DateTime? OPUpdatedDate { get; set; }
        [PropertyInfo(Name = "Creator")]
        public int POCreatedByUserId { get; set; }
        /// <summary>
        /// Shares the label Creator with POCreatedByUserId above, so two columns carry the same
        /// display name.
        /// </summary>
        [PropertyInfo(Name = "Creator")]
        public string POCreatedByUserName { get; set; }
        [PropertyInfo(Name = "Drop")]
        public string DropCode { get; set; }
        /// <summary>
        /// Returns SkuNo as it stands, so it is null whenever SkuNo is unset.
        /// </summary>
        [JsonIgnore]
        public string Name => SkuNo;
        [JsonIgnore]
        public int Key { get => StyleId; set => StyleId = value; }
        /// <summary>
        /// Both Reuse flags carry FieldDenyUpdate, which none of the other stored fields here have.
        /// </summary>
        [FieldDenyUpdate]
        public bool Reuse_LockForRepeatStyleNo { get; set; }
        [FieldDenyUpdate]
        public bool Reuse_ReuseStyleNoInternal { get; set; }
    }
}
