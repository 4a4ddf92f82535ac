/*
 * Maps the swatch table into a board item built on BaseForBoard, adding its identity key. The
 * nested DataSource loads the swatch rows whose StyleId equals the value set on it.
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
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics.Swatchs]")]
                public class SwatchForBoard : BaseForBoard<SwatchForBoard>
                {
                    #region Field
                    /// <summary>
                    /// Identity key of the swatch row, separate from the StyleId used for
                    /// filtering.
                    /// </summary>
                    [FieldIdentity]
                    public int StyleFabricSwatchId { get; set; }
                    #endregion

                    #region DataSource
                    public class DataSource : DataSourceAuto<SwatchForBoard>
                    {
                        /// <summary>
                        /// Becomes an equality filter on the table's StyleId, returning that
                        /// style's swatches.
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
