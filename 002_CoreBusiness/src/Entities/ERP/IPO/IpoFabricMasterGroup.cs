using System;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// A group of combined fabric PO lines under one master PO: one fabric of one supplier, with the
    /// lab-dip choice, the shipping-sample and receiving dates and the order quantity of the group.
    /// Requests, receivings and shipping-sample requests hang off IPOFabricMasterGroupId.
    /// </summary>
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups]", Name = "PO Fabric Master Group")]
    public class IpoFabricMasterGroup : MainDb.EntityAuthor<IpoFabricMasterGroup>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupId { get; set; }

        [Field]
        public int IPOFabricMasterId { get; set; }

        [FieldSearch(Name = "PO Combined")]
        public string IPOFabricItemCodeCombined { get; set; }

        [Field(Name = "Customer")]
        public int CustomerPartnerId { get; set; }

        [Field(Name = "Supplier")]
        public int SupplierPartnerId { get; set; }

        [Field]
        public int FabricSupplierId { get; set; }

        [FieldSearch(Name = "Fabric Code")]
        public string FabricSupplierCode { get; set; }

        [FieldSearch(Name = "Fabric Name")]
        public string FabricSupplierName { get; set; }

        [Field]
        public int FabricColorId { get; set; }

        [Field(Name = "Fabric Type")]
        public string GroupFabricTypes { get; set; }

        [Field]
        public string GroupFabricTypeIds { get; set; }

        [Field(Name = "Treatment")]
        public string TreatmentTypes { get; set; }

        [Field(Name = "Cut Width")]
        public decimal? CutWidth { get; set; }

        [Field(Name = "Unit")]
        public int UnitId { get; set; }

        [FieldSearch(Name = "L/D Code")]
        public string LDCode { get; set; }

        [FieldSearch(Name = "L/D Option")]
        public string LDShadeband { get; set; }

        [Field(Name = "Actual L/D Code_Option")]
        public string LDCode_OptionActual { get; set; }

        /// <summary>
        /// The lab-dip code and option joined with an underscore, e.g. L1 and B give "L1_B"; like the
        /// SQL concatenation of the two columns it is null when either part is missing.
        /// </summary>
        [PropertyInfo(Name = "L/D Code_Option")]
        public string LDCodeOption => LDCode.IsNull() || LDShadeband.IsNull() ? null : LDCode + "_" + LDShadeband;

        [Field(Name = "Shipping Sample")]
        public bool ShippingSample { get; set; }

        [Field(Name = "ETA Fabric Receive")]
        public DateTime? ETAFabricReceivedDate { get; set; }

        [Field(Name = "ETA Shipping Sample")]
        public DateTime? ETAShippingSampleReceivedDate { get; set; }

        [Field(Name = "Act Received Date")]
        public DateTime? ActShippingSampleReceivedDate { get; set; }

        [Field(Name = "Revised Stock-in Date")]
        public DateTime? RevisedStockInDate { get; set; }

        [Field(Name = "Start QA Fabric Checked Date")]
        public DateTime? StartQAFabricCheckedDate { get; set; }

        [Field(Name = "Actual Order Qty")]
        public decimal? ActualOrderQty { get; set; }

        [Field(Name = "Balance")]
        public decimal? Balance { get; set; }

        [Field(Name = "Total LOT")]
        public int? TotalLOT { get; set; }

        [Field(Name = "LOT Received")]
        public int? LOTReceive { get; set; }

        [Field(Name = "F-R Remark")]
        public string FabricReceivingRemark { get; set; }

        [JsonIgnore]
        public int Key { get => IPOFabricMasterGroupId; set => IPOFabricMasterGroupId = value; }
    }
}
