using System;
using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// Shared columns of a trim master purchase order, the order that combines several trim PO
    /// lines of one customer, trim kind and trim type. The table type and its list view pass
    /// themselves as T so both map to the same table.
    /// </summary>
    public class IpoTrimMaster<T> : MainDb.Entity<T> where T : ModelBase, new()
    {
        [FieldIdentity]
        public int IPOTrimMasterId { get; set; }

        [FieldSearch(Name = "Master PO#")]
        public string IPOTrimMasterCode { get; set; }

        /// <summary>
        /// The master this one was cloned from when a rejected master is sent again; 0 for an
        /// original master.
        /// </summary>
        [Field]
        public int IPOTrimMasterIdParent { get; set; }

        [Field(Name = "Status")]
        public IpoTrimMasterStatus IPOTrimMasterStatus { get; set; }

        /// <summary>
        /// Set once the master has been cloned for a resend; null counts as not cloned.
        /// </summary>
        [Field]
        public bool? CloneOk { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public WorkTypes WorkType { get; set; }

        [Field(Name = "Customer")]
        public int CustomerPartnerId { get; set; }

        /// <summary>
        /// The suppliers of the combined lines as one comma separated list of partner ids.
        /// </summary>
        [Field(Name = "Supplier")]
        public string SupplierPartnerIds { get; set; }

        [Field(Name = "Combined By")]
        public int CombinedByUserId { get; set; }

        [Field(Name = "Trim Kind")]
        public int KindOfTrimId { get; set; }

        [Field(Name = "Trim Type")]
        public int TypeOfTrimId { get; set; }

        [Field(Name = "PO Created Date")]
        public DateTime? PurchaseOrderCreatedDate { get; set; }
    }
}
