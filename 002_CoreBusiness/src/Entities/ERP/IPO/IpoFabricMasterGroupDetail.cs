/*
 * Maps rows of a fabric master group details table, each linking a group to a fabric item, and
 * adds the queries that read or update them. The entity's identity column doubles as its Key, and
 * the master id serves as its foreign key. Query and GridItem.DataSource both join
 * IpoFabricMasterGroup under alias "g", so they can filter details by the master that owns the
 * group. GridItem is a list projection that left-joins lookup tables for display names.
 * QueryUpdateLDActual sets the actual LD code on details for a style fabric, reaching the master
 * through two joins.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
//using Core.DataBase.ADOProvider.LinqProvider;
using Core.Utility;
using Core.Utility.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// The nested TableAttribute supplies the table name and display name for this entity and for
    /// GridItem.
    /// </summary>
    [IpoFabricMasterGroupDetail.TableAttribute]
    public class IpoFabricMasterGroupDetail : BaseIpoFabricItem<IpoFabricMasterGroupDetail>, IModelForeign<int, IpoFabricMasterGroupDetail>, IModelForeign<int>, IEmpty
    {
        [FieldIdentity]
        public int IPOFabricMasterGroupDetailId { get; set; }
        [Field]
        public int IPOFabricMasterGroupId { get; set; }
        [Field]
        public override int IPOFabricItemId { get => base.IPOFabricItemId; set => base.IPOFabricItemId = value; }
        /// <summary>
        /// Key reads and writes the identity column, so the generic base code addresses rows by the
        /// detail id.
        /// </summary>
        [JsonIgnore]
        public override int Key { get => IPOFabricMasterGroupDetailId; set => IPOFabricMasterGroupDetailId = value; }

        /// <summary>
        /// This property is not marked as a Field. It only carries the master id that KeyForeign
        /// exposes and that the queries filter on.
        /// </summary>
        [JsonIgnore]
        public int IPOFabricMasterId { get; set; }
        [JsonIgnore]
        public int KeyForeign { get => IPOFabricMasterId; set => IPOFabricMasterId = value; }

        [JsonIgnore]
        public int Stt { get; set; }
        public bool Editted { get; set; }

        /// <summary>
        /// A detail is never treated as empty.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => false;

        /// <summary>
        /// This property mirrors the inherited ExpectStockInDate, serialised through
        /// DateNullConverter.
        /// </summary>
        [JsonConverter(typeof(DateNullConverter))]
        public DateTime? ExpectStockInDate_S { get => ExpectStockInDate; set => ExpectStockInDate = value; }
        /// <summary>
        /// Uses no instance state. It builds a Query filtered on the master id passed in and
        /// returns what PrepairAndGet produces.
        /// </summary>
        public List<IpoFabricMasterGroupDetail> GetDetails(int key)
        {
            return new Query() { IPOFabricMasterId = key }.PrepairAndGet();
        }

        public class Query : DataSourceAuto<IpoFabricMasterGroupDetail>
        {
            /// <summary>
            /// Alias "g" points at the group joined in OnBuilding, so this filter matches the
            /// group's master id rather than a column of the detail table.
            /// </summary>
            [Where.Equal(Alias = "g")]
            public int IPOFabricMasterId { get; set; }
            [Where.Equal]
            public int IPOFabricMasterGroupId { get; set; }
            /// <summary>
            /// The list filters the IPOFabricMasterGroupId column, so it can select several groups
            /// at once.
            /// </summary>
            [Where.In(Field = "IPOFabricMasterGroupId")]
            public List<int> IPOFabricMasterGroupIds { get; set; }

            protected override void OnBuilding()
            {
                Join<IpoFabricMasterGroup>("g");
            }
        }

        public class TableAttribute : TableInfoAttribute
        {
            public TableAttribute()
            {
                TableName = "[ERP.IPO.Fabrics.Masters.Groups.Details]";
                Name = "PO Fabric Item";
            }
        }

        [TableAttribute]
        public class GridItem : BaseIpoFabricItem<GridItem>.ForList
        {
            [FieldIdentity]
            public int IPOFabricMasterGroupDetailId { get; set; }
            [Field]
            public int IPOFabricMasterGroupId { get; set; }
            [Field]
            public override int IPOFabricItemId { get => base.IPOFabricItemId; set => base.IPOFabricItemId = value; }
            [JsonIgnore]
            public override int Key { get => IPOFabricMasterGroupDetailId; set => IPOFabricMasterGroupDetailId = value; }

            [PropertyInfo]
            public IpoStatus IPOFabricStatusOfFabricItem { get; set; }

            /// <summary>
            /// A default status gives an empty string. Any other value is shown by the Name of its
            /// FieldInfoAttribute.
            /// </summary>
            [PropertyInfo(Name = "PO Status")]
            public string IPOFabricStatusNameOfFabricItem => IPOFabricStatusOfFabricItem != default(IpoStatus) ? Singleton<EnumHelper<IpoStatus, FieldInfoAttribute>>.Inst.GetAttribute(IPOFabricStatusOfFabricItem).Name : string.Empty;

            [JsonConverter(typeof(DateNullConverter))]
            public DateTime? ExpectStockInDate_S { get => ExpectStockInDate; set => ExpectStockInDate = value; }

            public class DataSource : DataSourceAuto<GridItem>
            {
                [Where.Equal(Alias = "g")]
                public int IPOFabricMasterId { get; set; }

                protected override void OnBuilding()
                {
                    Join<IpoFabricMasterGroup>("g");

                    // The style is joined as "s". Its ColorId and StyleCategoryId are also fetched
                    // because the next two left joins go through them.
                    Join<PO.PurchaseOrder.Style>("s").Get(f => f.SkuNo).Get(f => f.StyleNoInternal).Get(f => f.StyleName).Gets(f => f.ColorId, f => f.StyleCategoryId).Get(f => f.ShipDate);
                    JoinLeft<Color, PO.PurchaseOrder.Style>(s=> s.ColorId).Get(f => f.Code, e => e.ColorCode);
                    JoinLeft<StyleCategory, PO.PurchaseOrder.Style>(s=> s.StyleCategoryId).Get(f => f.Name, e => e.StyleCategoryName);

                    JoinLeft<Drop>().Get(f => f.Code, e => e.DropName);
                    JoinLeft<ProcessType>().Get(f => f.Name, e => e.ProcessTypeName);
                    JoinLeft<Configs.Fabric.FabricType>().Get(f => f.Name, e => e.FabricTypeName);
                    JoinLeft<Configs.Fabric.FabricColor>().Get(f => f.Code, e => e.FabricColorCode);
                    // Partner is joined twice on different keys, once for the supplier name and
                    // once for the customer name.
                    JoinLeft<CRM.Partner>(f => f.SupplierPartnerId).Get(f => f.Name, e => e.SupplierPartnerName);
                    JoinLeft<CRM.Partner>(f => f.CustomerPartnerId).Get(f => f.Name, e => e.CustomerPartnerName);
                    JoinLeft<Unit>().Get(f => f.Name, e => e.UnitName);
                    JoinLeft<IpoReason>().Get(f => f.ReasonName, e => e.IPOReasonName);
                    JoinLeft<Season>(f => f.SeasonId).Get(f => f.Code, e => e.SeasonCode);
                    // The fabric item joined as "ifi" supplies the status behind the PO Status
                    // column.
                    JoinLeft<IpoFabricItem>("ifi").Get(ifi => ifi.IPOFabricStatus, e => e.IPOFabricStatusOfFabricItem);
                }
            }
        }


        public class QueryUpdateLDActual : DataSourceAuto<IpoFabricMasterGroupDetail>
        {
            /// <summary>
            /// Filters on the style fabric id and sets LDCode_OptionActual to the given code.
            /// </summary>
            public static ISourceUpdate With(int styleFabricId, string ldCodeOptionActual)
            {
                return new QueryUpdateLDActual() { StyleFabricId = styleFabricId }.Set(f => f.LDCode_OptionActual, ldCodeOptionActual);
            }

            [Where.Equal]
            public int StyleFabricId { get; set; }
            [Where.In(Field = "IPOFabricMasterGroupId")]
            public List<int> IPOFabricMasterGroupIds { get; set; }
            [Where.Equal(Alias = "m")]
            public IpoMasterStatus IPOFabricMasterStatus { private get; set; } = IpoMasterStatus.Draft;

            protected override void OnBuilding()
            {
                // The join chain runs detail, then group "mg", then master "m". It gives the "m"
                // alias its master row.
                Join<IpoFabricMasterGroup>("mg", f => f.IPOFabricMasterGroupId).KeyE(f => f.IPOFabricMasterGroupId);
                Join<IpoFabricMaster, IpoFabricMasterGroup>("m", mg => mg.IPOFabricMasterId).KeyE(f => f.IPOFabricMasterId);
            }
        }
    }


}
