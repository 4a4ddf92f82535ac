/*
 * Loads one style's fabrics for a cutting docket, limited to fabrics sent to BOM. Fields marked
 * [Field] map to table columns. The name and code properties are filled by left joins to fabric
 * type, partner, fabric, unit, supplier, technical rating and nomination. FabricCodeBySupplier
 * then combines the joined fabric and partner codes into one label.
 */
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
using static Core.Business.Entities.ERP.Configs.Fabric;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.ModelDb;
//using Core.Business.Entities.System.Configs;
using Core.Business.Services;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.Initializes;
using Core.Extensions;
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
                public class ForCuttingDocket : MainDb.Entity<ForCuttingDocket>
                {
                    #region Field
                    [FieldIdentity]
                    public int StyleFabricId { get; set; }
                    [Field]
                    public bool HasSubstitute { get; set; }
                    [Field]
                    public string ShadeBandName { get; set; }
                    [Field]
                    public decimal? CutWidth { get; set; }
                    [Field]
                    public string ColorExt { get; set; }
                    [Field]
                    public int FabricTypeId { get; set; }
                    /// <summary>
                    /// Not a mapped field: Query fills this and the other unmarked name and code
                    /// properties from its joins.
                    /// </summary>
                    public string FabricTypeName { get; set; }
                    [Field]
                    public int PartnerId { get; set; }
                    public string PartnerCode { get; set; }
                    [Field]
                    public int FabricId { get; set; }
                    public string FabricCode { get; set; }
                    [Field]
                    public int FabricSupplierId { get; set; }
                    public string FabricNameOfSupplier { get; set; }

                    /// <summary>
                    /// Joins the two codes with a dash, for example FabricCode "F01" and
                    /// PartnerCode "P02" give "F01-P02". If either check fails, the result is an
                    /// empty string rather than a partial code.
                    /// </summary>
                    public string FabricCodeBySupplier
                    {
                        get
                        {
                            if (FabricCode.IsNotNull() && PartnerCode.IsNotNull())
                                return FabricCode + "-" + PartnerCode;
                            return string.Empty;
                        }
                    }

                    [Field]
                    public int StyleTechnicalRatingId { get; set; }
                    /// <summary>
                    /// Not mapped; read from the Technical.Rating join together with RatingValue.
                    /// </summary>
                    public int StyleTechnicalId { get; set; }

                    public decimal? RatingValue { get; set; }
                    /// <summary>
                    /// Filled from the Unit joined through the fabric's UnitId.
                    /// </summary>
                    public string UnitCode { get; set; }
                    [Field]
                    public int FabricNominationId { get; set; }
                    public string FabricNominationName { get; set; }
                    [Field]
                    public FabricColorOption FabricColorOption { get; set; }
                    #endregion

                    #region DataSource
                    public class Query : DataSourceAuto<ForCuttingDocket>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }
                        /// <summary>
                        /// The private setter with a default of true means every Query run is
                        /// limited to fabrics sent to BOM, and callers cannot turn this off.
                        /// </summary>
                        [Where.Equal]
                        public bool SentToBOM { get; private set; } = true;

                        protected override void OnBuilding()
                        {
                            JoinLeft<FabricType>().Get(f => f.Name, e => e.FabricTypeName);
                            JoinLeft<Partner>().Get(f => f.Code, e => e.PartnerCode);
                            JoinLeft<ERP.Configs.Fabric>("fb").Get(f => f.Code, e => e.FabricCode);
                            // Unit is joined through the Fabric join's UnitId, so it relies on the
                            // "fb" join above it.
                            JoinLeft<Unit, ERP.Configs.Fabric>(fb => fb.UnitId).Get(f => f.Code, e => e.UnitCode, false);
                            JoinLeft<ERP.Configs.Fabric.FabricSupplier>().Get(f => f.Name, e => e.FabricNameOfSupplier);
                            // The rating join supplies both RatingValue and StyleTechnicalId in
                            // one selection.
                            JoinLeft<Technical.Rating>().Gets(f => f.RatingValue, f => f.StyleTechnicalId);
                            JoinLeft<FabricNomination>().Get(f => f.Name, e => e.FabricNominationName);
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
