/*
 * Shared base for board records that hang off one style fabric, style and purchase order, holding
 * the swatch state, customer decision dates and status, and the company. Derived entities pass
 * themselves as T, so the MainDb.Entity<T> base works with the concrete type.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;

namespace Core.Business.Entities.ERP.PO
{
    public class BaseForBoard<T> : MainDb.Entity<T>, ICompanyNeedDefault, ICompanyValidate where T : ModelBase, new()
    {
        [Field]
        public int StyleFabricId { get; set; }

        [Field]
        public int StyleId { get; set; }

        [Field]
        public int PurchaseOrderId { get; set; }

        /// <summary>
        /// State carries the swatch status attribute rather than plain Field, unlike the other
        /// columns.
        /// </summary>
        [PurchaseOrder.Style.Fabric.Swatch.FieldStatus]
        public PurchaseOrder.Style.Status State { get; set; }

        [Field]
        public DateTime? CustomerApprovedDate { get; set; }

        [Field]
        public DateTime? CustomerRejectedDate { get; set; }

        [Field]
        public DateTime? CustomerCanceledDate { get; set; }

        [Field]
        public PurchaseOrder.Style.CustomerState CustomerStatus { get; set; }

        [Field]
        public DateTime? PurSentMerDate { get; set; }

        [Field]
        public int CompanyId { get; set; }
    }
}
