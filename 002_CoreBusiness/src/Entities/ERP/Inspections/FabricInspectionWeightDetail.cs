/*
 * Declares the generic base shared by the shrinkage, skewing, twisting and weight detail entities
 * in this folder, then maps one weight reading row under a FabricInspectionWeight header. The base
 * adds the receiving id, inspection request detail id and RollRequest columns. Each subclass
 * passes itself as T, so Entity<T> works with the concrete type.
 */
using static Core.Business.MainDb;
using System.Linq.Expressions;
using Core.Attributes;
using Core.Business.Entities.CRM;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;

namespace Core.Business.Entities.ERP.Inspections
{
    /// <summary>
    /// T must derive from ModelBase and have a public parameterless constructor. The class has no
    /// TableInfo or Key of its own and is used here only as a base.
    /// </summary>
    public class FabricInspectionCheckPassFailDetail_Base<T> : Entity<T> where T : ModelBase, new()
    {
        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestDetailId { get; set; }

        /// <summary>
        /// A string, unlike the two integer ids above, so it can be null.
        /// </summary>
        [Field]
        public string RollRequest { get; set; }
    }

    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Weights.Details]", Name = "Fabric Inspection LOT Weight Detail")]
    public class FabricInspectionWeightDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionWeightDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightDetailId { get; set; }
        /// <summary>
        /// Matches FabricInspectionWeight's identity name; the dynamic detail and dynamic result
        /// rows use the same link.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        [Field]
        public decimal? Weight { get; set; }
        [Field]
        public bool? Input { get; set; }
        /// <summary>
        /// Plain int, so a row built without setting it holds 0.
        /// </summary>
        [Field]
        public int RandomId { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionWeightDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_WeightId { get; set; }
        }
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_WeightDetailId; set => IPOFabricMasterGroupInspectionRequestLOT_WeightDetailId = value; }
    }
}
