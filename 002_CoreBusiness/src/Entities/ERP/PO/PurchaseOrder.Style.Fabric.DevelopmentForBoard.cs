/*
 * Maps rows of the fabric developments table into a board item built on BaseForBoard. It adds the
 * row's identity key and a nullable rejection date. The nested DataSource loads the development
 * rows whose StyleId equals the value set on it.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.Merchandising;
//using Core.Business.Entities.ModelDb;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using System;
using System.Web;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Developments]")]
                public class DevelopmentForBoard : BaseForBoard<DevelopmentForBoard>
                {
                    #region Field
                    /// <summary>
                    /// Identity key of the development row, distinct from the StyleId that the
                    /// DataSource filters on.
                    /// </summary>
                    [FieldIdentity]
                    public int StyleFabricDevelopmentId { get; set; }
                    #endregion

                    #region Field

                    /// <summary>
                    /// Nullable, so a development that has not been rejected carries no date
                    /// instead of a default DateTime.
                    /// </summary>
                    [Field]
                    public DateTime? RejectedDate { get; set; }

                    #endregion

                    #region DataSource
                    public class DataSource : DataSourceAuto<DevelopmentForBoard>
                    {
                        /// <summary>
                        /// Becomes an equality filter on the table's StyleId column, limiting
                        /// results to one style's developments.
                        /// </summary>
                        [Where.Equal]
                        public int StyleId { get; set; }
                    }
                    #endregion
                }
            }
        }
    }
}
