/*
 * Maps one row of the LOT checking results table. It holds the same optional gray scale id,
 * decimal and mixed-number values as a checking detail, plus a nullable pass/fail Result and a
 * quality agreement standard detail id. It derives straight from MainDb.Entity, not from the
 * pass/fail detail base. Its nested DataSource returns the results of one checking and left-joins
 * the gray scale table for the name and display order.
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
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Checkings.Results]", Name = "Fabric Inspection LOT Checking")]
    public class FabricInspectionCheckingResult : MainDb.Entity<FabricInspectionCheckingResult>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_Checking_ResultId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOT_CheckingId { get; set; }

        [Field]
        public int FabricInspectionDetailId { get; set; }

        /// <summary>
        /// Because it is nullable, the result has three states: passed, failed, or not yet set
        /// (null).
        /// </summary>
        [Field]
        public bool? Result { get; set; }

        [Field]
        public int? GrayScaleId { get; set; }

        [Field]
        public decimal? ValueDecimal { get; set; }

        [Field]
        public string ValueMixNumber { get; set; }

        /// <summary>
        /// It is non-nullable, unlike the gray scale and value columns, so each result row carries
        /// a standard detail id.
        /// </summary>
        [Field]
        public int QualityAgreementStandardDetailId { get; set; }

        public int Key { get { return IPOFabricMasterGroupInspectionRequestLOT_Checking_ResultId; } set { IPOFabricMasterGroupInspectionRequestLOT_Checking_ResultId = value; } }

        #region Extend

        /// <summary>
        /// This property is not stored. It is filled only through the DataSource join below.
        /// </summary>
        [PropertyInfo(Name = "Tolerance From")]
        public string GrayScaleName { get; set; }

        [PropertyInfo(Name = "Display Order")]
        public int DisplayOrder { get; set; }

        #endregion

        public class DataSource : DataSourceAuto<FabricInspectionCheckingResult>
        {
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_CheckingId { get; set; }

            protected override void OnBuilding()
            {
                // The join is left, so results without a gray scale still come back, with no gray
                // scale name or order.
                JoinLeft<ShippingSample.QALabs.ShippingSample.QALabs.GrayScale>("gs", e => e.GrayScaleId).KeyE(gs => gs.GrayScaleId)
                    .Gets(gs => gs.GrayScaleName, gs => gs.DisplayOrder);
            }
        }
    }
}
