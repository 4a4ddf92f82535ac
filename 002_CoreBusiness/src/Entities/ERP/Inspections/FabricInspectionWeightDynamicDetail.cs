/*
 * Maps a weight reading row that, like FabricInspectionWeightDetail, hangs off a
 * FabricInspectionWeight header and is listed by that header id. Unlike
 * FabricInspectionWeightDetail, it also records a FabricInspectionDetailId and uses DetailRandomId
 * in place of RandomId. The receiving, request-detail and RollRequest columns come from the shared
 * base.
 */
using static Core.Business.MainDb;
using System.Linq.Expressions;
using Core.Attributes;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Weights.Dynamics.Details]", Name = "Fabric Inspection LOT Weight Dynamic Detail")]
    public class FabricInspectionWeightDynamicDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionWeightDynamicDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicDetailId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        /// <summary>
        /// FabricInspectionWeightDynamicResult carries this same id alongside the same weight
        /// header id; that pair of columns is what these readings share with a result row.
        /// </summary>
        [Field]
        public int FabricInspectionDetailId { get; set; }
        [Field]
        public decimal? Weight { get; set; }
        /// <summary>
        /// Nullable flag: null when unset, otherwise true or false.
        /// </summary>
        [Field]
        public bool? Input { get; set; }
        /// <summary>
        /// Plain int, so it holds 0 unless set.
        /// </summary>
        [Field]
        public int DetailRandomId { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionWeightDynamicDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        }
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicDetailId; set => IPOFabricMasterGroupInspectionRequestLOT_WeightDynamicDetailId = value; }
    }
}
