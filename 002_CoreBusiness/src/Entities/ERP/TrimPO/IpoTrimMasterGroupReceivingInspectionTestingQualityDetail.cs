/*
 * Testing-quality result row for a receiving. It reuses every column of
 * InspectionPhysicalDetailBase, including the check flags and the inspection type. It adds its own
 * identity key and table mapping. Its DataSource filters by receiving and performs no joins.
 */
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
//using Core.Web.Helpers;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Entities.ERP.TrimPO.Inspections;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The TableName constant below feeds this TableInfo attribute.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionTestingQualityDetail")]
    public class IpoTrimMasterGroupReceivingInspectionTestingQualityDetail : InspectionPhysicalDetailBase<IpoTrimMasterGroupReceivingInspectionTestingQualityDetail>, IModel<int>
    {
        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Testings.Qualities.Details]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId { get; set; }
        /// <summary>
        /// Key aliases the identity column for IModel&lt;int&gt; and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId; }
            set { this.IPOTrimMasterGroupReceivingInspectionTestingQualityDetailId = value; }
        }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionTestingQualityDetail>
        {
            /// <summary>
            /// Equality filter selecting the testing-quality rows of one receiving.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            /// <summary>
            /// Left empty, so results contain only stored columns plus the computed
            /// TrimInspectionTypeName.
            /// </summary>
            protected override void OnBuilding()
            {

            }

        }

    }
}
