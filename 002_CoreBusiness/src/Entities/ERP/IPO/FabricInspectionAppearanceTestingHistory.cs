/*
 * Read-write mapping for the history table of fabric appearance testings. Each row has its own
 * identity id plus a plain field holding the id of the appearance-testing record it belongs to.
 */
using Core.Business.Entities.ERP.Configs;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings.Histories]")]
    public class FabricInspectionAppearanceTestingHistory : BaseFabricInspectionAppearanceTesting<FabricInspectionAppearanceTestingHistory>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingHistoryId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestAppearanceTestingId { get; set; }
    }
}
