/*
 * Concrete metal detection result row for a receiving, built on
 * InspectionMetalDetectionDetailBase. It is mapped to its own table and has its own identity key.
 * Its DataSource loads the rows of one receiving. It fills the inherited Name by left-joining the
 * quality-agreement standard detail and then the inspection detail that one points to.
 */
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
//using Core.Web.Helpers;
using Core.Business.Entities.CRM.TrimPO;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
using Core.Business.Enums.ERP;
//using Core.Business.Entities.ERP.TrimPO.StockIns;
//using Core.Business.Entities.ERP.TrimPO.Receivings.masters.Groups.Receivings;
//using Core.Business.Entities.ERP.TrimPO.Receivings.Masters;
//using Core.Business.Entities.ERP.TrimPO.Receivings;
using Core.Business.Entities.ERP.TrimPO.Inspections;
using Core.Business.Entities.ERP.WH.Locations;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The TableName constant declared below feeds this TableInfo attribute.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail")]
    public class IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail : InspectionMetalDetectionDetailBase<IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail>, IModel<int>
    {
        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.MetaDetections.Details]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionMetaDetectionDetailId { get; set; }
        /// <summary>
        /// Key aliases the identity column for IModel&lt;int&gt; and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionMetaDetectionDetailId; }
            set { this.IPOTrimMasterGroupReceivingInspectionMetaDetectionDetailId = value; }
        }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionMetalDetectionDetail>
        {
            /// <summary>
            /// Equality filter on the receiving, so a query returns the detail rows of one
            /// receiving.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            protected override void OnBuilding()
            {
                // Alias "qasd" is the join the next statement chains from; because it is a left
                // join, rows without a matching standard detail are still returned.
                this.JoinLeft<TrimQualityAgreementStandardDetail>("qasd");

                // Joins TrimInspectionDetail as "dt", matching the standard detail's DetailId to
                // TrimInspectionDetailId, and copies the inspection detail's Name into this row's
                // Name.
                this.JoinLeft<TrimInspectionDetail, TrimQualityAgreementStandardDetail>("dt", qasd => qasd.DetailId)
                    .KeyE(s => s.TrimInspectionDetailId)
                    .Get(l => l.Name, e => e.Name, false);


            }
        }
    }
}
