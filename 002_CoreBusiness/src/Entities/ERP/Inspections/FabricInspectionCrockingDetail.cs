/*
 * Maps one detail row under a LOT crocking record. Each row holds its own nullable dry and wet
 * gray scale ids and builds on the shared pass/fail detail base. Its nested DataSource returns the
 * details of one crocking by its id, with no joins.
 */
using Core.Attributes;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;
using System.ComponentModel.DataAnnotations;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Crockings.Details]", Name = "Fabric Inspection LOT Crocking Detail")]
    public class FabricInspectionCrockingDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionCrockingDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_CrockingDetailId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_CrockingId { get; set; }

        /// <summary>
        /// Dry and wet are separate nullable ids, so either reading can be recorded without the
        /// other.
        /// </summary>
        [Field]
        public int? Dry_GrayScaleId { get; set; }

        [Field]
        public int? Wet_GrayScaleId { get; set; }

        /// <summary>
        /// This maps the IModel&lt;int&gt; key onto the identity column.
        /// </summary>
        public int Key { get { return IPOFabricMasterGroupInspectionRequestLOT_CrockingDetailId; } set { IPOFabricMasterGroupInspectionRequestLOT_CrockingDetailId = value; } }

        public class DataSource : DataSourceAuto<FabricInspectionCrockingDetail>
        {
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_CrockingId { get; set; }
        }
    }
}
