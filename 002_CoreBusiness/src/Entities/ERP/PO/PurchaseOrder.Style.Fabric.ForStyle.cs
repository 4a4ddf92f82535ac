/*
 * Serves a style's fabric list, linked to its parent style through KeyForeign. The DataSource uses
 * attribute joins to add type, fabric, partner, supplier and nomination names. It also adds the
 * internal style number of a referenced style. Equality and list filters come from attributes. The
 * three nullable flags add raw SQL conditions only when they are set. GetDetails runs the
 * DataSource for one style key.
 */
using Core.Attributes;
using Core.Business.Entities.CRM;
//using Core.Business.Entities.Currencies;
using Core.Business.Entities.ERP.Configs;
//using Core.Business.Entities.Locations;
//using Core.Business.Entities.Merchandising;
//using Core.Business.Entities.ModelDb;
using Core.Business.Services;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using MainDb = Core.Business.Entities.ModelDb.MainFactoryDbContext;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.PO
{
    public partial class PurchaseOrder
    {
        public partial class Style
        {
            public partial class Fabric
            {
                public class ForStyle : Fabric, IModelForeign<int, ForStyle>
                {
                    /// <summary>
                    /// Read-only mirror of SentToBOM, exposed as a separate property.
                    /// </summary>
                    [PropertyInfo]
                    public bool ChangeSentToBOM => SentToBOM;
                    /// <summary>
                    /// Maps the foreign key onto StyleId; JsonIgnore keeps it out of the JSON, so
                    /// the style link is serialized only as StyleId.
                    /// </summary>
                    [JsonIgnore]
                    public override int KeyForeign { get => StyleId; set => StyleId = value; }
                    [PropertyInfo]
                    public string StyleNoInternal_Ref { get; set; }

                    /// <summary>
                    /// The last join links Ref_StyleId to a style's StyleId and brings that style's
                    /// StyleNoInternal in as StyleNoInternal_Ref.
                    /// </summary>
                    [Join(Table = "[ERP.Configs.FabricTypes]", JoinType = JoinType.Left, KeyJoin = "FabricTypeId", FieldSelect = "Name FabricTypeName")]
                    [Join(Table = "[ERP.Configs.Fabrics]", JoinType = JoinType.Left, KeyJoin = "FabricId", FieldSelect = "Code FabricCode")]
                    [Join(Table = "[CRM.Partners]", JoinType = JoinType.Left, KeyJoin = "PartnerId", FieldSelect = "Name PartnerName, Code PartnerCode")]
                    [Join(Table = "[ERP.Configs.Fabrics.Suppliers]", JoinType = JoinType.Left, KeyJoin = "FabricSupplierId", FieldSelect = "Name FabricNameOfSupplier")]
                    [Join(Table = "[ERP.Configs.FabricNominations]", JoinType = JoinType.Left, KeyJoin = "FabricNominationId", FieldSelect = "Name FabricNominationName")]
                    [Join(Table = "[ERP.PurchaseOrders.Styles]", JoinType = JoinType.Left, KeyJoin = "Ref_StyleId", KeyJoinRight = "StyleId", FieldSelect = "StyleNoInternal StyleNoInternal_Ref")]
                    public class DataSource : DataSourceAuto<ForStyle>
                    {
                        [Where.Equal]
                        public int Ref_StyleFabricLabDipId { get; set; }
                        [Where.Equal]
                        public int StyleFabricId { get; set; }
                        [Where.Equal]
                        public int StyleId { get; set; }
                        /// <summary>
                        /// Filters StyleId with IN over the list, so fabrics of several styles come
                        /// back in one query.
                        /// </summary>
                        [Where.In(Field = "StyleId")]
                        public List<int> StyleIds { get; set; }
                        [Where.Equal]
                        public int FabricTypeId { get; set; }
                        /// <summary>
                        /// These nullable flags have no Where attribute. OnBuilding turns each one
                        /// into a condition, and null means no filter on that column.
                        /// </summary>
                        public bool? SentToBOM { get; set; }
                        public bool? HasSubstitute { get; set; }
                        public bool? ApprovedLabDip { get; set; }
                        protected override void OnBuilding()
                        {
                            if (SentToBOM.HasValue)
                            {
                                // Each bool becomes a literal 1 or 0, so SentToBOM = false adds
                                // "e.SentToBOM = 0". The same pattern is used for the two flags
                                // below.
                                Sql.Wheres.Add("e.SentToBOM = " + (SentToBOM.Value ? 1 : 0));
                            }

                            if (ApprovedLabDip.HasValue)
                            {
                                Sql.Wheres.Add("e.ApprovedLabDip = " + (ApprovedLabDip.Value ? 1 : 0));
                            }

                            if (HasSubstitute.HasValue)
                            {
                                Sql.Wheres.Add("e.HasSubstitute = " + (HasSubstitute.Value ? 1 : 0));
                            }
                        }
                    }

                    /// <summary>
                    /// Builds a DataSource with only StyleId set to the key, and returns that
                    /// style's fabrics with their joined names.
                    /// </summary>
                    public List<ForStyle> GetDetails(int key)
                    {
                        return new DataSource { StyleId = key }.PrepairAndGet();
                    }
                }
            }
        }
    }
}
