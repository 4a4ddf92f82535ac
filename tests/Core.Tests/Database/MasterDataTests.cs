using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ST.Configs;
using Core.DataBase.ADOProvider;
using Core.Exceptions;
using Xunit;
using ConfigFabric = Core.Business.Entities.ERP.Configs.Fabric;
using ShippingTypes = Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail.ShippingTypes;

namespace Core.Tests.Database
{
    /// <summary>Jobs 49–51: master data, packing, timeline and worker queue, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class MasterDataTests
    {
        [Fact]
        public void Fabric_relations_find_the_fabrics_and_the_quotes_related_from_either_side()
        {
            const int company = 550;
            var cotton = FabricOf(company, "F550A");
            var linen = FabricOf(company, "F550B");
            var silk = FabricOf(company, "F550C");
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 550", Code = "M50" });
            var a = Quote(company, cotton.FabricId, mill.PartnerId, "Cotton twill");
            var b = Quote(company, linen.FabricId, mill.PartnerId, "Linen plain");
            var c = Quote(company, silk.FabricId, mill.PartnerId, "Silk satin");
            var ab = Insert(new ConfigFabric.Relation { FabricSupplierId = a.FabricSupplierId, FabricSupplierIdRelation = b.FabricSupplierId });
            var ca = Insert(new ConfigFabric.Relation { FabricSupplierId = c.FabricSupplierId, FabricSupplierIdRelation = a.FabricSupplierId });
            Insert(new ConfigFabric.Relation { FabricSupplierId = b.FabricSupplierId, FabricSupplierIdRelation = c.FabricSupplierId });
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Fabrics.Relations] SET FabricId = @p0, FabricRelationId = @p1 WHERE FabricSupplierRelationId = @p2", cotton.FabricId, linen.FabricId, ab.FabricSupplierRelationId);
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Fabrics.Relations] SET FabricId = @p0, FabricRelationId = @p1 WHERE FabricSupplierRelationId = @p2", silk.FabricId, cotton.FabricId, ca.FabricSupplierRelationId);

            var ofA = new ConfigFabric.Relation.DataSource { FabricSupplierIds = new List<int> { a.FabricSupplierId } }.PrepairAndGet();
            var fabrics = new ConfigFabric.DataSourceForRelation { CompanyId = company, Ids = new List<int> { cotton.FabricId, silk.FabricId }, FieldOrder = "FabricId" }.PrepairAndGet();
            var ofSupplier = new ConfigFabric.DataSourceForRelation { CompanyId = company, FabricSupplierId = c.FabricSupplierId }.PrepairAndGet();

            Assert.Equal(new[] { ab.FabricSupplierRelationId, ca.FabricSupplierRelationId }, ofA.Select(r => r.FabricSupplierRelationId).OrderBy(i => i));
            Assert.Equal(new[] { "F550A", "F550C" }, fabrics.Select(f => f.Code));
            Assert.Equal(silk.FabricId, Assert.Single(ofSupplier).FabricId);
        }

        private static ConfigFabric FabricOf(int company, string code)
        {
            return Insert(new ConfigFabric { CompanyId = company, Code = code, Name = code, UnitId = 1, KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, Weight = 160, WeaveParameterId = 1, FabricColorId = 1 });
        }

        /// <summary>A supplier's quote of a fabric, with the fields its validation requires.</summary>
        private static ConfigFabric.FabricSupplier Quote(int company, int fabricId, int partnerId, string name)
        {
            return Insert(new ConfigFabric.FabricSupplier { CompanyId = company, FabricId = fabricId, PartnerId = partnerId, Name = name, NationalityId = 1, CutWidth = 150, MOC = 300, Shrinkage = 2, PriceQuotedDate = new DateTime(2025, 1, 1) });
        }

        private static T Insert<T>(T entity) where T : ModelBase
        {
            entity.Insert();
            return entity;
        }
    }
}
