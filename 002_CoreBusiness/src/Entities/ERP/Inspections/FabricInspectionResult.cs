/*
 * Stores one result row per inspected property of a fabric inspection LOT. Each row holds the
 * first evaluation, a retest evaluation and a final result, plus links to a quality agreement
 * standard detail and to the LOT used for the retest. The nested DataSource filters rows by LOT
 * and by one or several inspection types. It fills the display-only properties from left joins.
 */
using Core.Business.Enums.ERP;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Results]", Name = "Fabric Inspection LOT Result")]
    public class FabricInspectionResult : MainDb.Entity<FabricInspectionResult>, IModel<int>
    {
        /// <summary>
        /// Identity column; Key below reads and writes it.
        /// </summary>
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_PhysicalResultId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        [Field]
        public int FabricInspectionId { get; set; }
        [Field]
        public string Property { get; set; }
        [Field]
        public string Evaluation { get; set; }
        [Field]
        public bool? Result { get; set; }
        [Field]
        public bool? SentAgain { get; set; }
        [Field]
        public string RetestRequestCode { get; set; }
        [Field]
        public string RetestEvaluation { get; set; }
        [Field]
        public bool? RetestResult { get; set; }
        [Field]
        public bool? FinalResult { get; set; }
        /// <summary>
        /// Prefers the retest outcome: RetestResult false with FinalResult true gives false, and
        /// FinalResult shows only when RetestResult is null.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public bool? OverallResult => RetestResult ?? FinalResult;
        [Field]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? ReceivedResultDate { get; set; }

        [Field]
        public int QualityAgreementStandardDetailId { get; set; }
        [Field]
        public FabricInspectionType FabricInspectionType { get; set; }
        [Field]
        public ShrinkageDetailType ShrinkageDetailType { get; set; }
        [Field]
        public string WeightStandard { get; set; }
        /// <summary>
        /// The _Again ids point to the request and the LOT a retest was sent to; the fil join below
        /// reads the LOT one.
        /// </summary>
        [Field]
        public int IPOFabricMasterGroupInspectionRequestId_Again { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId_Again { get; set; }
        /// <summary>
        /// Not mapped as a column. The DataSource fills this field and FabricInspectionDetailName
        /// from the fidt join.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public int FabricInspectionDetailId { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Detail")]
        public string FabricInspectionDetailName { get; set; }
        [Core.Attributes.PropertyInfo(Name = "Criteria")]
        public string FabricInspectionNameReport { get; set; }
        /// <summary>
        /// Read from the retest LOT through the fil join, not from this row's own LOT, so it stays
        /// unset when no retest LOT matches.
        /// </summary>
        [Core.Attributes.PropertyInfo]
        public bool? Physical_SentToQALab { get; set; }


        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_PhysicalResultId; set => IPOFabricMasterGroupInspectionRequestLOT_PhysicalResultId = value; }

        public class DataSource : DataSourceAuto<FabricInspectionResult>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
            [Equal]
            public FabricInspectionType FabricInspectionType { get; set; }
            /// <summary>
            /// Filters on the same FabricInspectionType column as the Equal property above, but
            /// against a list of byte values.
            /// </summary>
            [In(Field = "FabricInspectionType")]
            public List<byte> FabricInspectionTypes { get; set; }
            protected override void OnBuilding()
            {
                this.JoinLeft<Core.Business.Entities.CRM.QualityAgreementStandardDetail>("qasdt");

                // Reaches the inspection detail through the standard detail's
                // FabricInspectionDetailId. A left join means a standard detail without a matching
                // detail leaves the name unset instead of dropping the result row.
                this.JoinLeft<FabricInspectionDetail, Core.Business.Entities.CRM.QualityAgreementStandardDetail>("fidt"
                    , qasdt => qasdt.FabricInspectionDetailId)
                    .KeyE(fidt => fidt.FabricInspectionDetailId)
                    .Get(fidt => fidt.Name, e => e.FabricInspectionDetailName, false)
                    .Get(fidt => fidt.FabricInspectionDetailId, e => e.FabricInspectionDetailId, false)
                    ;

                // Joined on IPOFabricMasterGroupInspectionRequestLOTId_Again rather than on the
                // row's own LOT id.
                this.JoinLeft<FabricInspectionLot>("fil", e => e.IPOFabricMasterGroupInspectionRequestLOTId_Again)
                    .KeyE(fil => fil.IPOFabricMasterGroupInspectionRequestLOTId)
                    .Get(fil => fil.Physical_SentToQALab, false)
                    ;
            }
        }
    }
}
