/*
 * Maps a weight result row recorded per FabricInspectionDetailId under a FabricInspectionWeight
 * header. It holds a standard, an average, a percent, a result flag and the standard detail used.
 * Its columns mirror the header's weight figures, except that all three decimals here are
 * nullable. The DataSource lists every result of one header.
 */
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
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Weights.Dynamics.Results]", Name = "Fabric Inspection LOT Weight Dynamic Result")]
    public class FabricInspectionWeightDynamicResult : Entity<FabricInspectionWeightDynamicResult>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicResultId { get; set; }
        /// <summary>
        /// Identity value of the owning FabricInspectionWeight row, and the DataSource's only
        /// filter.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        [Field]
        public int FabricInspectionDetailId { get; set; }
        [Field]
        public bool? Result { get; set; }
        [Field]
        public decimal? WeightAverage { get; set; }
        [Field]
        public decimal? WeightPercent { get; set; }
        /// <summary>
        /// Nullable here, whereas the header's WeightStandard is not, so a result row can be held
        /// with no standard.
        /// </summary>
        [Field]
        public decimal? WeightStandard { get; set; }
        /// <summary>
        /// Non-nullable, so it is 0 when no standard detail was set.
        /// </summary>
        [Field]
        public int QualityAgreementStandardDetailId { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionWeightDynamicResult>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        }
        /// <summary>
        /// Forwards to the identity property, as on the other weight entities.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicResultId; set => IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicResultId = value; }
    }
}
