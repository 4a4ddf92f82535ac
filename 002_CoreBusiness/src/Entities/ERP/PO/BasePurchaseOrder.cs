/*
 * Generic base for purchase-order entities, holding the header columns, validation rules and
 * display names of one order. Both the PurchaseOrder model and the Entity Framework class derive
 * from it with T set to PurchaseOrder, so they share one column set. Approval, rejection,
 * technical-pack flag and total columns carry FieldDenyUpdate, unlike editable fields such as Code
 * or State.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase.HtmlBuilders;
using System;
using System.ComponentModel.DataAnnotations;
using Core.Attributes.Validators;
using Core.Utility.Json;
using Newtonsoft.Json;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.CRM;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.PO
{
    public class BasePurchaseOrder<T> : MainDb.EntityAuthor<T> where T : ModelBase, new()
    {
        [FieldIdentity]
        [DataValueField0]
        [Key]
        public int PurchaseOrderId { get; set; }


        /// <summary>
        /// nameof(PurchaseOrder) gives the plain string "PurchaseOrder", so Code is the text shown
        /// for the order, with PurchaseOrderId as its value.
        /// </summary>
        [FieldSearch(Name = "Order# (Internal)")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField(nameof(PurchaseOrder))]
        public string Code { get; set; }

        [FieldSearch(Name = "Order# (External)", Description = "Customer_WorkType_Season_Drop_Text")]
        [ValidatorLength(Max = 50)]
        [ValidatorRequire]
        public string CFC { get; set; }

        /// <summary>
        /// ValidatorDenyValue0 makes 0, the int default, fail, so a customer must be picked;
        /// SeasonId and WorkType follow the same rule.
        /// </summary>
        [Field(Name = "Customer", TypeRef = typeof(Partner))]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int PartnerId { get; set; }

        [Field(Name = "Season", TypeRef = typeof(Season))]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public int SeasonId { get; set; }

        /// <summary>
        /// DropId has no validators, so 0 passes and an order can be saved without a drop.
        /// </summary>
        [Field(Name = "Drop", TypeRef = typeof(Drop))]
        public int DropId { get; set; }



        [Field(Name = "Work Type")]
        [ValidatorRequire]
        [ValidatorDenyValue0]
        public WorkTypes WorkType { get; set; }


        [Field(Name = "State")]
        public POStatus State { get; set; }

        /// <summary>
        /// The approval and rejection columns all carry FieldDenyUpdate; RejectedByUserId is
        /// nullable while ApprovedUserId is a plain int.
        /// </summary>
        [FieldDenyUpdate(Name = "Approved By")]
        public int ApprovedUserId { get; set; }

        [Field(Name = "Product Type")]
        public int StyleCategoryId { get; set; }

        [Field(Name = "Assignee")]
        public int AssignUserId { get; set; }

        [FieldDenyUpdate(Name = "Accepted Date")]
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ApprovedDate { get; set; }

        [FieldDenyUpdate(Name = "Rejected Reason")]
        public string RejectedReason { get; set; }


        [FieldDenyUpdate(Name = "Rejected Date")]
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? RejectedDate { get; set; }


        [FieldDenyUpdate(Name = "Rejected By")]
        public int? RejectedByUserId { get; set; }

        /// <summary>
        /// Required and checked to lie after the current time; unlike the other dates it has no
        /// DateTimeNullConverter.
        /// </summary>
        [Field(Name = "Expect Ex-Factory")]
        [ValidatorRequire]
        [ValidatorDateGreaterNow]
        public DateTime? ReceiveDate { get; set; }


        [Field(Name = "Ship Date")]
        [JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ShipDate { get; set; }



        [Field]
        public string Collection { get; set; }

        [FieldSearch(Name = "Note")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        [Field(Name = "Tech-pack")]
        public string TechpackFile { get; set; }

        /// <summary>
        /// Kept apart from TechpackFile although both share the "Tech-pack" label; only this one is
        /// FieldDenyUpdate.
        /// </summary>
        [FieldDenyUpdate(Name = "Tech-pack")]
        public bool HasTechpackFile { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [FieldDenyUpdate]
        public DateTime? SentShippingDate { get; set; }

        [Field]
        public int Version { get; set; }

        [Field(Name = "Merch Status")]
        public MerStatus MerStatus { get; set; }

        /// <summary>
        /// Aggregate quantity and amount columns are nullable decimals, so null stays distinct from
        /// zero.
        /// </summary>
        [FieldDenyUpdate(Name = "Total Qty")]
        public decimal? TotalOrderQty { get; set; }
        [Field(Name = "Job Number")]
        [ValidatorLength(Max = 200)]
        public string JobNumber { get; set; }

        [FieldDenyUpdate(Name = "Total Amount")]
        public decimal? TotalOrderAmount { get; set; }

        [FieldDenyUpdate(Name = "Extra Qty")]
        public decimal? TotalOrderExtra { get; set; }

        [FieldDenyUpdate(Name = "Total Original Qty")]
        public decimal? TotalOriginalOrderQty { get; set; }
    }
}
