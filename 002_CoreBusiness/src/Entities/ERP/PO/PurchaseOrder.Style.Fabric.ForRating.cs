/*
 * Reads style fabric rows with their version and rating approval flags, selected through an inner
 * join to the technical rating. That join admits only fabrics that have a rating row, and its
 * StyleTechnicalId filters them to one technical.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.ModelDb;
//using Core.Business.Entities.System.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Initializes;
using System;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Fabrics]", Name = "Fabric")]
                public class ForRating : MainDb.Entity<ForRating>
                {
                    #region Field
                    [FieldIdentity]
                    public int StyleFabricId { get; set; }
                    [Field]
                    public int Version { get; set; }
                    [Field]
                    public bool ApprovedRating { get; set; }
                    /// <summary>
                    /// Marked FieldDenyUpdate, unlike Version and ApprovedRating, so it is read
                    /// with the row but is not meant to be written when the entity is updated.
                    /// </summary>
                    [FieldDenyUpdate]
                    public bool AllowResentRating { get; set; }
                    #endregion

                    #region DataSource
                    public class Query : DataSourceAuto<ForRating>
                    {
                        /// <summary>
                        /// The "r" prefix applies this filter to the rating join's
                        /// StyleTechnicalId, so it must match the alias used in OnBuilding.
                        /// </summary>
                        [Where.Equal("r")]
                        public int StyleTechnicalId { get; set; }

                        protected override void OnBuilding()
                        {
                            // An inner join, not a left join, so fabrics with no rating row drop
                            // out; the rating's StyleFabricId links it to the fabric.
                            Join<Technical.Rating>("r").KeyE((Technical.Rating e) => e.StyleFabricId);
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
