/*
 * Maps the style fabric table to a small record holding each fabric's style and its swatch and
 * lab-dip approval dates. The nested DataSource loads every fabric row of one style.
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
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics]", Name = "Fabric")]
                public class ForProcess : MainDb.Entity<ForProcess>
                {
                    #region Field
                    /// <summary>
                    /// Identity key; the two dates below stay null until the matching approval
                    /// happens.
                    /// </summary>
                    [FieldIdentity]
                    public int StyleFabricId { get; set; }
                    [Field]
                    public int StyleId { get; set; }
                    /// <summary>
                    /// Nullable, so a fabric without an approved swatch carries no date.
                    /// </summary>
                    [Field]
                    public DateTime? SwatchApprovedDate { get; set; }
                    [Field]
                    public DateTime? LabDipApprovedDate { get; set; }
                    #endregion

                    #region DataSource
                    public class DataSource : DataSourceAuto<ForProcess>
                    {
                        /// <summary>
                        /// Equality filter on StyleId, returning all fabric rows of that style.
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
