/*
 * Stores one revision of a fabric group's stock-in date, holding the new date and the time the
 * revision was made; DataSource lists the rows belonging to one group.
 */
using System;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;
//using Core.Helper;
using Core.Utility;
using Core.Utility.Json;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.IPO
{
    [TableInfo(TableName = "[ERP.IPO.Fabrics.Masters.Groups.RevisedStockinDateHistories]", Name = "Revised Stock-in Date History")]
    public class IpoFabricMasterGroupRevisedStockinDateHistory : MainDb.Entity<IpoFabricMasterGroupRevisedStockinDateHistory>, IModel<int>
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupRevisedStockinDateHistotyId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        /// <summary>
        /// The revised stock-in date and the revision time use different JSON converters:
        /// DateNullConverter here, and DateTimeNullConverter for RevisedDate.
        /// </summary>
        [Field, JsonConverter(typeof(DateNullConverter))]
        public DateTime? RevisedStockinDate { get; set; }
        [Field, JsonConverter(typeof(DateTimeNullConverter))]
        public DateTime? RevisedDate { get; set; }
        [JsonIgnore]
        public int Key
        {
            get { return this.IPOFabricMasterGroupRevisedStockinDateHistotyId; }
            set { this.IPOFabricMasterGroupRevisedStockinDateHistotyId = value; }
        }

        #region DataSource
        public class DataSource : Services.DataSourceAuto<IpoFabricMasterGroupRevisedStockinDateHistory>
        {
            [Services.Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }
        }
        #endregion
    }
}
