/*
 * Maps one twisting reading under a FabricInspectionTwisting header. It pairs a text input with an
 * optional numeric value, on top of the base class's receiving, request-detail and RollRequest
 * columns. Its Query lists the readings of one header, and Key is hidden from JSON as on the
 * header.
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
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Twistings.Details]", Name = "Fabric Inspection LOT Twisting detail")]
    public class FabricInspectionTwistingDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionTwistingDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_TwistingDetailId { get; set; }
        /// <summary>
        /// Identity value of the owning FabricInspectionTwisting row; the Query's only filter.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_TwistingId { get; set; }
        [Field]
        public string Twisting_Input { get; set; }
        /// <summary>
        /// Nullable here though the header's Twisting_Value is not, so a detail row can be kept
        /// with no number at all.
        /// </summary>
        [Field]
        public decimal? Twisting_Value { get; set; }
        public class Query : DataSourceAuto<FabricInspectionTwistingDetail>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_TwistingId { get; set; }
        }
        [JsonIgnore]
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_TwistingDetailId; set => IPOFabricMasterGroupInspectionRequestLOT_TwistingDetailId = value; }

    }
}
