/*
 * Maps the crocking record of one inspection LOT. The record holds a standard detail id, separate
 * nullable dry and wet gray scale ids, a nullable final result, an update time and an LDType. Its
 * nested DataSource selects crockings by LOT id. No join is declared there, so it supplies no data
 * for the Dry_/Wet_ name and display-order properties.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Attributes.Validators;
using Core.Web.WebBase.HtmlBuilders;
using System;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Crockings]", Name = "Fabric Inspection LOT Crocking")]
    public class FabricInspectionCrocking : MainDb.Entity<FabricInspectionCrocking>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_CrockingId { get; set; }

        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }

        [Field]
        public int QualityAgreementStandardDetailId { get; set; }

        [Field]
        public int? Dry_GrayScaleId { get; set; }

        [Field]
        public int? Wet_GrayScaleId { get; set; }

        /// <summary>
        /// FinalResult is nullable: pass, fail, or not yet decided.
        /// </summary>
        [Field]
        public bool? FinalResult { get; set; }

        [Field]
        public DateTime? UpdatedDate { get; set; }

        [Field]
        public LDType LDType { get; set; }

        #region Extend

        /// <summary>
        /// These properties carry PropertyInfo and not Field, so they are not table columns and the
        /// DataSource declares no join to fill them.
        /// </summary>
        [PropertyInfo]
        public string Dry_GrayScaleName { get; set; }

        [PropertyInfo]
        public int Dry_GrayScaleDisplayOrder { get; set; }

        [PropertyInfo]
        public string Wet_GrayScaleName { get; set; }

        [PropertyInfo]
        public int Wet_GrayScaleDisplayOrder { get; set; }

        #endregion

        public int Key { get { return IPOFabricMasterGroupInspectionRequestLOT_CrockingId; } set { IPOFabricMasterGroupInspectionRequestLOT_CrockingId = value; } }

        public class DataSource : DataSourceAuto<FabricInspectionCrocking>
        {
            /// <summary>
            /// This filter keeps only crockings whose LOT id equals this value.
            /// </summary>
            [Where.Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        }
    }
}
