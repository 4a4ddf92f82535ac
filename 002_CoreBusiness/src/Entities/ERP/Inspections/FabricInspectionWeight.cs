/*
 * Maps the per-LOT weight header: the standard weight, average and percent figures, two result
 * flags, the update time and the quality-agreement standard detail used.
 * FabricInspectionWeightDetail, FabricInspectionWeightDynamicDetail and
 * FabricInspectionWeightDynamicResult each link back to it through a property named after this
 * class's identity. Its DataSource lists headers by LOT id.
 */
using System;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.ERP.Masters;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using static Core.Business.MainDb;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Weights]", Name = "Fabric Inspection LOT Weight")]
    public class FabricInspectionWeight : Entity<FabricInspectionWeight>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        [Field]
        public int QualityAgreementStandardDetailId { get; set; }
        /// <summary>
        /// Non-nullable, unlike the average and percent, so a header always carries a standard
        /// value, 0 when none was set.
        /// </summary>
        [Field]
        public decimal WeightStandard { get; set; }
        [Field]
        public decimal? WeightAverage { get; set; }
        [Field]
        public decimal? WeightPercent { get; set; }
        /// <summary>
        /// Result and FinalResult are separate nullable columns, so each can independently be null,
        /// true or false.
        /// </summary>
        [Field]
        public bool? FinalResult { get; set; }
        [Field]
        public bool? Result { get; set; }
        [Field]
        public DateTime? UpdatedDate { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionWeight>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        }
        /// <summary>
        /// Forwards to the identity property, so Key and the identity never differ.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_WeightId; set => IPOFabricMasterGroupInspectionRequestLOT_WeightId = value; }
    }
}
