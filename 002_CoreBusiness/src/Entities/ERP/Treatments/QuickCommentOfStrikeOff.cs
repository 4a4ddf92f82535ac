/*
 * Represents one quick comment on a strike-off request as a persisted record. Alongside its stored
 * columns it carries purchase order, partner, style, state and date values. Two computed
 * properties turn enum values into display names through a shared EnumHelper singleton, and Key
 * exposes the identity column for the generic IModel contract.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Web.WebBase.HtmlBuilders;
using Core.Attributes;
using Newtonsoft.Json;
using System;
using Core.Attributes.Validators;
using Core.Utility;
using Core.Business.Enums.ERP;
using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;

namespace Core.Business.Entities.ERP.Treatments
{
    [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Treatments.StrikeOffs.QuickComments]", Name = "Quick Comment")]
    public class QuickCommentOfStrikeOff : MainDb.EntityAuthor<QuickCommentOfStrikeOff>, IModel<int>, ICompanyValidate, IVersion
    {
        [FieldIdentity]
        [DataValueField0]
        public int TreatmentQuickCommentId { get; set; }
        [Field(Name = "Strike Off Request#")]
        [ValidatorDenyValue0]
        public int StyleTreatmentStrikeOffDetailId { get; set; }
        [Field(Name = "Treatment Section")]
        public TreatmentSection TreatmentSection { get; set; }
        [PropertyInfo(Name = "Treatment Section")]
        public string TreatmentSectionName
        {
            get
            {
                // Unknown yields an empty string without a lookup. Any other section returns its
                // attribute Name, or null when the helper finds no attribute for it.
                return TreatmentSection == TreatmentSection.Unknown
                    ? string.Empty
                    : Singleton<EnumHelper<TreatmentSection, TreatmentSectionAttribute>>.Inst.GetAttribute(TreatmentSection)?.Name;
            }
        }
        [FieldSearch(Name = "Request#")]
        public string RequestCode { get; set; }
        [FieldSearch]
        [ValidatorRequire]
        [ValidatorLength(Max = 100)]
        public string Subject { get; set; }
        [Field]
        [ValidatorRequire]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }
        [PropertyInfo]
        public int PurchaseOrderId { get; set; }
        [PropertyInfo]
        public int PartnerId { get; set; }
        [PropertyInfo]
        public int StyleId { get; set; }
        [PropertyInfo]
        public TreatmentStrikeOff.Status State { get; set; }
        [PropertyInfo(Name = "Status")]
        public string StateName
        {
            // Unlike TreatmentSectionName there is no Unknown guard here, so every state goes
            // through the lookup, and a state without an attribute gives null.
            get => Singleton<EnumHelper<TreatmentStrikeOff.Status, StatusAttribute>>.Inst.GetAttribute(State)?.Name;
        }
        [PropertyInfo(Name = "From Date")]
        public DateTime? FromDate { get; set; }
        [PropertyInfo(Name = "To Date")]
        [ValidatorDateGreater("FromDate")]
        public DateTime? ToDate { get; set; }
        [PropertyInfo(Name = "Sent Customer Date")]
        public DateTime? SentCustomerDate { get; set; }
        [Field]
        public int Version { get; set; }
        [Field]
        public int CompanyId { get; set; }
        /// <summary>
        /// Key reads and writes the identity column directly; JsonIgnore keeps it out of serialized
        /// output, which already carries TreatmentQuickCommentId.
        /// </summary>
        [JsonIgnore]
        public int Key { get => TreatmentQuickCommentId; set => TreatmentQuickCommentId = value; }
    }
}
