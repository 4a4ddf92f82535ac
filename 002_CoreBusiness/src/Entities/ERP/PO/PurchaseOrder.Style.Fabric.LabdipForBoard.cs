/*
 * Maps the lab-dip table into a board item built on BaseForBoard, adding its identity key. The
 * nested DataSource loads the lab-dip rows whose StyleId equals the value set on it.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.Merchandising;
//using Core.Business.Entities.ModelDb;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
using System.Web;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.LabDips]")]
                public class LabdipForBoard : BaseForBoard<LabdipForBoard>
                {
                    #region Field
                    /// <summary>
                    /// Identity key of the lab-dip row, separate from the StyleId used for
                    /// filtering.
                    /// </summary>
                    [FieldIdentity]
                    public int StyleFabricLabDipId { get; set; }
                    #endregion

                    #region DataSource
                    public class DataSource : DataSourceAuto<LabdipForBoard>
                    {
                        /// <summary>
                        /// Becomes an equality filter on the table's StyleId, returning that
                        /// style's lab dips.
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
