/*
 * Maps one skewing measurement row under a FabricInspectionSkewing header. It combines its own
 * SkewingLength and SkewingWidth with the receiving, request-detail and RollRequest columns
 * inherited from the shared detail base. The nested DataSource selects the rows belonging to one
 * header id.
 */
using System.Web;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.ERP.Items;
//using Core.Business.Entities.ERP.Masters;
//using Core.Business.Entities.ERP.Masters.ColorCards;
//using Core.Business.Entities.ERP.Receivings;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using Core.Utility;
using static Core.Business.MainDb;
using System.Linq.Expressions;
using Core.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Skewings.Details]", Name = "Fabric Inspection LOT Skewing Detail")]
    public class FabricInspectionSkewingDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionSkewingDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_SkewingDetailId { get; set; }
        /// <summary>
        /// Holds the owning header's FabricInspectionSkewing identity value, and is the column the
        /// nested DataSource filters on.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_SkewingId { get; set; }
        /// <summary>
        /// Same names as the header's totals; both are nullable here too, so a row can be saved
        /// with either measurement blank.
        /// </summary>
        [Field]
        public decimal? SkewingLength { get; set; }
        [Field]
        public decimal? SkewingWidth { get; set; }
        public class DataSource : DataSourceAuto<FabricInspectionSkewingDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_SkewingId { get; set; }
        }
        /// <summary>
        /// Forwards to the identity property, as on the other inspection entities.
        /// </summary>
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_SkewingDetailId; set => IPOFabricMasterGroupInspectionRequestLOT_SkewingDetailId = value; }
    }
}
