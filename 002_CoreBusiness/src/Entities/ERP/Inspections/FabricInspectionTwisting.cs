/*
 * Maps the per-LOT twisting header: the entered input text, a measured value, a standard string,
 * the FinalResult and the update time, plus a link to a quality-agreement standard detail. Its
 * Query reads rows by LOT id or by twisting id. It also left-joins QualityAgreementStandardDetail
 * to fill three non-column properties with tolerance bounds and a result. Detail rows are
 * FabricInspectionTwistingDetail.
 */
using System;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.ERP.Items;
//using Core.Business.Entities.ERP.Masters;
//using Core.Business.Entities.ERP.Masters.ColorCards;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Settings;
using static Core.Business.MainDb;
using System.Linq.Expressions;
using Core.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Inspections
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.LOTs.Twistings]", Name = "Fabric Inspection LOT Twisting")]
    public class FabricInspectionTwisting : Entity<FabricInspectionTwisting>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupInspectionRequestLOT_TwistingId { get; set; }
        [Field]
        public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
        [Field]
        public string Twisting_Input { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is held as 0, unlike the nullable Twisting_Value on the
        /// detail rows.
        /// </summary>
        [Field]
        public decimal Twisting_Value { get; set; }
        [Field]
        public bool? FinalResult { get; set; }
        [Field]
        public DateTime? UpdatedDate { get; set; }
        [Field]
        public string Twisting_Standard { get; set; }
        [Field]
        public int QualityAgreementStandardDetailId { get; set; }

        public class Query : DataSourceAuto<FabricInspectionTwisting>
        {
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOTId { get; set; }
            [Equal]
            public int IPOFabricMasterGroupInspectionRequestLOT_TwistingId { get; set; }

            /// <summary>
            /// A left join under alias "qasd", so a twisting row with no matching standard detail
            /// is still returned; FromToleranceInch, ToToleranceInch and Result then get no joined
            /// value.
            /// </summary>
            protected override void OnBuilding()
            {
                JoinLeft<QualityAgreementStandardDetail>("qasd").Gets(e => e.FromToleranceInch, e => e.ToToleranceInch, e => e.Result);
            }
        }
        /// <summary>
        /// [JsonIgnore] keeps Key out of Newtonsoft JSON output, so serialized rows show the
        /// identity only under its own property name.
        /// </summary>
        [JsonIgnore]
        public int Key { get => IPOFabricMasterGroupInspectionRequestLOT_TwistingId; set => IPOFabricMasterGroupInspectionRequestLOT_TwistingId = value; }

        /// <summary>
        /// Marked [PropertyInfo] rather than [Field]. It is filled from the joined standard detail
        /// by the Query and is not one of this table's [Field] columns.
        /// </summary>
        [PropertyInfo]
        public string FromToleranceInch { get; set; }

        [PropertyInfo]
        public string ToToleranceInch { get; set; }

        /// <summary>
        /// Nullable, so it can stay null when the left join finds no standard detail.
        /// </summary>
        [PropertyInfo]
        public bool? Result { get; set; }
    }
}
