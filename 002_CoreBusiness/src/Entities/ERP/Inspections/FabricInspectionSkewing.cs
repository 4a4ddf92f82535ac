/*
 * Maps the per-LOT skewing header row, which holds overall skewing length and width, a FinalResult
 * and the last update time. It links to the LOT and to a quality-agreement standard detail. Detail
 * rows are FabricInspectionSkewingDetail, whose parent-id property carries this class's identity
 * name, and the nested DataSource lists headers by LOT id.
 */
using System;
using Core.Business.Entities.CRM;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using static Core.Business.MainDb;
using Newtonsoft.Json;
using System.Linq.Expressions;
using Core.Attributes;
//using Core.Business.Entities.ERP.Masters;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Skewings]", Name = "Fabric Inspection LOT Skewing")]
    public class FabricInspectionSkewing : Entity<FabricInspectionSkewing>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_SkewingId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        /// <summary>
        /// Non-nullable, so a header saved without a standard detail holds 0 here rather than null.
        /// </summary>
        [Field]
        public int QualityAgreementStandardDetailId { get; set; }
        [Field]
        public decimal? SkewingLength { get; set; }
        [Field]
        public decimal? SkewingWidth { get; set; }
        /// <summary>
        /// Three states: null when no result is set, otherwise true or false.
        /// </summary>
        [Field]
        public bool? FinalResult { get; set; }
        [Field]
        public DateTime? UpdatedDate { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionSkewing>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        }
        /// <summary>
        /// Key only forwards to the identity property, so the two can never differ.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_SkewingId; set => IPOFabricMasterGroupInspectionRequestLOT_SkewingId = value; }
    }
}
