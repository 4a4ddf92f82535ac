using System;
using Core.Attributes;
using Core.Business.Entities.ERP.PO;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// Shared columns of a group inside a trim master PO: the lines of one trim supplier item
    /// (same trim, size, unit and colour) combined into one quantity to buy, with the dates and
    /// the inspection settings used when the goods are received. The table type and its edit and
    /// receiving views pass themselves as T so all map to the same table.
    /// </summary>
    public class IpoTrimMasterGroup<T> : MainDb.Entity<T> where T : ModelBase, new()
    {
        [FieldIdentity]
        public int IPOTrimMasterGroupId { get; set; }

        [FieldSearch(Name = "Group PO#")]
        public string IPOTrimMasterGroupCode { get; set; }

        [Field]
        public int IPOTrimMasterId { get; set; }

        /// <summary>
        /// The codes of the trim PO lines combined into this group.
        /// </summary>
        [FieldSearch(Name = "PO#")]
        public string IPOTrimItemCodeCombined { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public WorkTypes WorkType { get; set; }

        [Field(Name = "Customer")]
        public int CustomerPartnerId { get; set; }

        [Field(Name = "Supplier")]
        public int SupplierPartnerId { get; set; }

        [Field]
        public int TrimSupplierId { get; set; }

        [FieldSearch(Name = "Trim Code")]
        public string TrimSupplierCode { get; set; }

        [FieldSearch(Name = "Trim Name")]
        public string TrimSupplierName { get; set; }

        [Field(Name = "Pantone")]
        public string Pantone { get; set; }

        [Field(Name = "Item Code")]
        public string ItemCode { get; set; }

        [Field(Name = "Size")]
        public int SizeId { get; set; }

        [Field(Name = "Unit")]
        public int UnitId { get; set; }

        [Field(Name = "Dimension (Technical)")]
        public string DimensionOfTechnical { get; set; }

        [Field(Name = "Dimension")]
        public string DimensionOfTrim { get; set; }

        [Field(Name = "Logo")]
        public bool Logo { get; set; }

        [Field(Name = "Remark Of Pur")]
        public string PurRemark { get; set; }

        [Field(Name = "Remark Of Mer")]
        public string MerRemark { get; set; }

        [Field(Name = "Total Order Qty")]
        public decimal? TotalOrderQty { get; set; }

        [Field(Name = "Buy Qty")]
        public decimal? BuyQty { get; set; }

        /// <summary>
        /// Earliest expected stock-in date and earliest ship date among the combined lines.
        /// </summary>
        [Field(Name = "Expect Stockin Date")]
        public DateTime? MinExpectStockInDate { get; set; }

        [Field(Name = "Ship Date")]
        public DateTime? MinShipDate { get; set; }

        /// <summary>
        /// Virtual so an edit view can shut the column out of its updates.
        /// </summary>
        [Field(Name = "Confirm Expect Stockin Date")]
        public virtual DateTime? ConfirmExpectStockInDate { get; set; }

        [Field(Name = "ETA Trim Received Date")]
        public virtual DateTime? ETATrimReceivedDate { get; set; }

        [Field(Name = "Received")]
        public bool Received { get; set; }

        /// <summary>
        /// 1 while at least one file is attached to the group's lines; recomputed from the
        /// attachment rows by IpoTrimMasterGroup.UpdateInfo.UpdateHasFileAttachmentOf.
        /// </summary>
        [Field]
        public bool Has_FileAttachment { get; set; }

        /// <summary>
        /// The inspection matrix chosen for the group and, per inspection (physical, metal
        /// detection, testing), the AQL level, the sample size and the standard taken from it.
        /// </summary>
        [Field(Name = "Inspection Matrix")]
        public int TrimInspectionMatrixId { get; set; }

        [Field]
        public int? Physical_AQLDetailId { get; set; }

        [Field]
        public int? Physical_SampleSizeDetailId { get; set; }

        [Field]
        public decimal? Physical_Standard { get; set; }

        [Field]
        public int? Metal_AQLDetailId { get; set; }

        [Field]
        public int? Metal_SampleSizeDetailId { get; set; }

        [Field]
        public decimal? Metal_Standard { get; set; }

        [Field]
        public int? Testing_AQLDetailId { get; set; }

        [Field]
        public int? Testing_SampleSizeDetailId { get; set; }

        [Field]
        public decimal? Testing_Standard { get; set; }
    }
}
