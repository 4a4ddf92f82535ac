/*
 * Stores the shrinkage measurement of one fabric inspection LOT: the standard, the length and
 * width percentages, a final result and an update date. The nested DataSource only filters rows by
 * LOT id and adds no joins or computed columns.
 */
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Shrinkages]", Name = "Fabric Inspection LOT Shrinkage")]
    public class FabricInspectionShrinkage : MainDb.Entity<FabricInspectionShrinkage>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_ShrinkageId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        [Field]
        public decimal? ShrinkageStandard { get; set; }
        [Field]
        public decimal? LengthPercent { get; set; }
        [Field]
        public decimal? WidthPercent { get; set; }
        [Field]
        public bool? FinalResult { get; set; }
        [Field]
        public DateTime? UpdatedDate { get; set; }
        /// <summary>
        /// Maps Key onto the identity column, so generic code working through IModel can address
        /// the row.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_ShrinkageId; set => IPOFabricMasterGroupInspectionRequestLOT_ShrinkageId = value; }

        public class DataSource : DataSourceAuto<FabricInspectionShrinkage>
        {
            /// <summary>
            /// Zero is the default value here; no other filter narrows the rows.
            /// </summary>
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        }
    }
}
