/*
 * Maps one row of the LOT checking details table: a value recorded under a checking, tied to an
 * inspection detail, held as an optional gray scale id, decimal or mixed-number text. The class
 * builds on the shared pass/fail detail base. Its nested DataSource returns the rows of one
 * checking and left-joins the gray scale table to fill GrayScaleName and DisplayOrder, which are
 * not columns of this table.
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
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Checkings.Details]", Name = "Fabric Inspection LOT Checking")]
    public class FabricInspectionCheckingDetail : FabricInspectionCheckPassFailDetail_Base<FabricInspectionCheckingDetail>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_CheckingDetailId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_CheckingId { get; set; }

        [Field]
        public int FabricInspectionDetailId { get; set; }

        [Field]
        public int? GrayScaleId { get; set; }

        [Field]
        public decimal? ValueDecimal { get; set; }

        [Field]
        public string ValueMixNumber { get; set; }

        /// <summary>
        /// Key aliases the identity column, so code that works through IModel&lt;int&gt; reads and
        /// writes the same id.
        /// </summary>
        public int Key { get { return IPOFabricMasterGroupInspectionRequestLOT_CheckingDetailId; } set { IPOFabricMasterGroupInspectionRequestLOT_CheckingDetailId = value; } }

        #region Extend

        /// <summary>
        /// This has no Field attribute, so it is not stored; the DataSource join fills it from the
        /// gray scale row.
        /// </summary>
        [PropertyInfo(Name = "Tolerance From")]
        public string GrayScaleName { get; set; }

        [PropertyInfo(Name = "Display Order")]
        public int DisplayOrder { get; set; }

        #endregion

        public class DataSource : DataSourceAuto<FabricInspectionCheckingDetail>
        {
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_CheckingId { get; set; }

            protected override void OnBuilding()
            {
                // The left join keeps detail rows whose GrayScaleId is null, and returns them
                // without gray scale values.
                JoinLeft<ShippingSample.QALabs.ShippingSample.QALabs.GrayScale>("gs", e => e.GrayScaleId).KeyE(gs => gs.GrayScaleId)
                    .Gets(gs => gs.GrayScaleName, gs => gs.DisplayOrder);
            }
        }
    }
}
