/*
 * Concrete physical inspection result row for a receiving. It reuses every column of
 * InspectionPhysicalDetailBase and adds only its own identity key and table mapping. Its
 * DataSource filters by receiving and adds no joins.
 */
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
using Core.Business.Entities.CRM.TrimPO;
using Core.Business.Entities.ERP.TrimPO.Inspections;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// The TableName constant below feeds this TableInfo attribute.
    /// </summary>
    [TableInfo(TableName = TableName, Name = "IpoTrimMasterGroupReceivingInspectionPhysicalDetail")]
    public class IpoTrimMasterGroupReceivingInspectionPhysicalDetail : InspectionPhysicalDetailBase<IpoTrimMasterGroupReceivingInspectionPhysicalDetail>, IModel<int>
    {
        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.Inspections.Physicals.Details]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int IPOTrimMasterGroupReceivingInspectionPhysicalDetailId { get; set; }
        /// <summary>
        /// Key aliases the identity column for IModel&lt;int&gt; and is excluded from JSON.
        /// </summary>
        [JsonIgnore()]
        public int Key
        {
            get { return this.IPOTrimMasterGroupReceivingInspectionPhysicalDetailId; }
            set { this.IPOTrimMasterGroupReceivingInspectionPhysicalDetailId = value; }
        }

        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingInspectionPhysicalDetail>
        {
            /// <summary>
            /// Equality filter selecting the physical detail rows of one receiving.
            /// </summary>
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            /// <summary>
            /// No joins are added, so only the stored columns are loaded; TrimInspectionTypeName
            /// still works because it derives from the stored TrimInspectionType.
            /// </summary>
            protected override void OnBuilding()
            {

            }

        } 
    }
}
