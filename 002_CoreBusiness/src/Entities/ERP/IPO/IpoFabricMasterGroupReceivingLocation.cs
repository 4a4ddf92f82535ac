/*
 * Maps a warehouse location and bin code assigned to a received fabric lot. Each row stores both
 * the lot id and the group id, so DataSource can list locations by lot, by group, or by both
 * without needing a join.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
//using Core.Helper;
using Core.Utility;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.Receivings.Locations]")]
    public class IpoFabricMasterGroupReceivingLocation : MainDb.Entity<IpoFabricMasterGroupReceivingLocation>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupReceivingLocationId { get; set; }
        [Field]
        public int IPOFabricMasterGroupReceivingId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        [Field]
        public int WarehouseLocationId { get; set; }
        [Field]
        public string BinCode { get; set; }
        /// <summary>
        /// Key maps to the identity column; unlike the neighbouring entities it carries no
        /// [JsonIgnore], so it is serialized alongside the id.
        /// </summary>
        public int Key
        {
            get { return this.IPOFabricMasterGroupReceivingLocationId; }
            set { this.IPOFabricMasterGroupReceivingLocationId = value; }
        }

        #region DataSource
        public class DataSource : Services.DataSourceAuto<IpoFabricMasterGroupReceivingLocation>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupReceivingId { get; set; }

            [Services.Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }
        }
        #endregion
    }
}
