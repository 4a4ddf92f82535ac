/*
 * Link row between a stock-in label list and a receiving. Each record pairs a ListNumberId with an
 * IPOTrimMasterGroupReceivingId under its own identity Id. Query and DataSource declare the same
 * two equality filters and no joins, so they select the same rows. One receiving may be listed
 * under several label lists, since the stored code applies no uniqueness rule.
 */
using Core.Attributes;
using Newtonsoft.Json;
using Core.DataBase.ADOProvider.Attributes;
using Core.Business.Services;
//using Core.Web.Helpers;
using static Core.Business.MainDb;
using Core.Business.Entities.CRM.TrimPO;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
using Core.Business.Enums.ERP;
//using Core.Business.Entities.ERP.TrimPO.StockIns;
//using Core.Business.Entities.ERP.TrimPO.Receivings.masters.Groups.Receivings;
//using Core.Business.Entities.ERP.TrimPO.Receivings.Masters;
//using Core.Business.Entities.ERP.TrimPO.Receivings;

namespace Core.Business.Entities.ERP.TrimPO
{
    /// <summary>
    /// TableInfo gives only the table name, taken from the constant below.
    /// </summary>
    [TableInfo(TableName = TableName)]
    public class IpoTrimMasterGroupReceivingListNumberItem : Entity<IpoTrimMasterGroupReceivingListNumberItem>
    {
        /// <summary>
        /// Db table name
        /// </summary>
        public const string TableName = "[ERP.IPO.Trims.Masters.Groups.Receivings.ListNumbers.Items]";
        /// <summary>
        /// Khóa chính
        /// </summary>
        [FieldIdentity()]
        public int Id { get; set; }

        /// <summary>
        /// Matches the ListNumberId identity of the label list entity.
        /// </summary>
        [Field()]
        public int ListNumberId { get; set; }

        /// <summary>
        /// The receiving placed on the label list.
        /// </summary>
        [Field()]
        public int IPOTrimMasterGroupReceivingId { get; set; }
         

        /// <summary>
        /// Filters by list, by receiving, or both.
        /// </summary>
        public class Query : DataSourceAuto<IpoTrimMasterGroupReceivingListNumberItem>
        { 

            [Core.Business.Services.Where.Equal()]
            public int ListNumberId { get; set; }

            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

        }

        /// <summary>
        /// Same two filters as Query, declared in the opposite order.
        /// </summary>
        public class DataSource : DataSourceAuto<IpoTrimMasterGroupReceivingListNumberItem>
        {
            [Core.Business.Services.Where.Equal()]
            public int IPOTrimMasterGroupReceivingId { get; set; }

            [Core.Business.Services.Where.Equal()]
            public int ListNumberId { get; set; }
        }
    } 
}
