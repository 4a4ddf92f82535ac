/*
 * Presets the table-info attribute with the styles table name and the display name "Style", so a
 * class can carry this mapping without repeating both values.
 */
namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        /// <summary>
        /// Style summary
        /// </summary>
        public partial class Style
        {
            /// <summary>
            /// Style info
            /// </summary>
            public class TableAttribute : Core.DataBase.ADOProvider.Attributes.TableInfoAttribute
            {
                #region Constructors
                public TableAttribute() : base()
                {
                    this.TableName = "[ERP.PurchaseOrders.Styles]";
                    this.Name = "Style";
                }
                #endregion
            }
        }
    }
}
