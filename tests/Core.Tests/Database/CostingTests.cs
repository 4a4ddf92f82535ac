using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Xunit;
using ConfigFabric = Core.Business.Entities.ERP.Configs.Fabric;
using Status = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status;
using StyleFabric = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Fabric;
using Technical = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Technical;

namespace Core.Tests.Database
{
    /// <summary>Job 48: BOM and costing, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CostingTests
    {
        [Fact]
        public void Fabric_BOM_and_costing_sheet_read_the_fabrics_sent_to_BOM_with_a_finished_rating()
        {
            const int company = 500;
            var unit = Insert(new Unit { CompanyId = company, Code = "YD", Name = "Yard", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            var fabric = Insert(new ConfigFabric { CompanyId = company, Code = "F500", UnitId = unit.UnitId, KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, Weight = 180, WeaveParameterId = 1, FabricColorId = 1 });
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 500", Code = "M5", WastagePercent = 3 });
            var quote = Insert(new ConfigFabric.FabricSupplier { CompanyId = company, FabricId = fabric.FabricId, PartnerId = mill.PartnerId, Name = "Twill 500", NationalityId = 1, CutWidth = 150, MOC = 300, Shrinkage = 2, PriceQuotedDate = new DateTime(2025, 1, 1), Surcharge = 12, SurchargeCurrencyId = 2, BankFeePrice = 4, BankFeeCurrencyId = 3 });
            var type = Insert(new ConfigFabric.FabricType { CompanyId = company, Name = "Body" });
            var style = Insert(new PurchaseOrder.Style { CompanyId = company, SkuNo = "SKU-500" });
            var finished = Insert(new Technical { StyleId = style.StyleId, State = Status.Finished, SentMerDate = new DateTime(2025, 3, 4) });
            var waiting = Insert(new Technical { StyleId = style.StyleId, State = Status.Waiting });
            StyleFabric Line(string name, Technical technical, decimal rating, bool sent)
            {
                var r = Insert(new Technical.Rating { CompanyId = company, StyleId = style.StyleId, StyleTechnicalId = technical.StyleTechnicalId, RatingValue = rating, Temporary = true });
                return Insert(new StyleFabric { CompanyId = company, StyleId = style.StyleId, Name = name, FabricId = fabric.FabricId, FabricSupplierId = quote.FabricSupplierId, PartnerId = mill.PartnerId, FabricTypeId = type.FabricTypeId, SentToBOM = sent, StyleTechnicalRatingId = r.StyleTechnicalRatingId });
            }

            var shell = Line("Shell", finished, 1.5m, true);
            var lining = Line("Lining", waiting, 0.8m, true);
            Line("Pocket", finished, 0.2m, false);

            var bom = StyleFabric.ForBOM.Get(style.StyleId);
            var sheetSource = new StyleFabric.ForCostingSheet.DataSource { StyleId = style.StyleId };
            var sheet = sheetSource.PrepairAndGet();
            var docket = new StyleFabric.ForCuttingDocket.Query { StyleId = style.StyleId }.PrepairAndGet();

            var b = Assert.Single(bom);
            Assert.Equal((shell.StyleFabricId, 1.5m, true, "F500", "YD", "Mill 500", "Body", "Twill 500", "F500-M5"),
                (b.StyleFabricId, b.RatingValue.Value, b.Temporary.Value, b.FabricCode, b.UnitCode, b.PartnerName, b.FabricTypeName, b.FabricNameOfSupplier, b.FabricCodeBySupplier));
            Assert.Equal(new DateTime(2025, 3, 4), b.TechnicalSentMerDate);
            Assert.Null(b.TotalRating);
            var s = Assert.Single(sheet);
            Assert.Contains("tch.State = 16", sheetSource.SqlQuery);
            Assert.Equal((1.5m, 3m, 12m, 2, 4m, 3), (s.RatingOfFabric, s.WastageOfSupplier.Value, s.Surcharge.Value, s.SurchargeCurrencyId, s.BankFeePrice.Value, s.BankFeeCurrencyId));
            Assert.Equal(new[] { (lining.StyleFabricId, 0.8m, "YD", "F500-M5"), (shell.StyleFabricId, 1.5m, "YD", "F500-M5") },
                docket.Select(d => (d.StyleFabricId, d.RatingValue.Value, d.UnitCode, d.FabricCodeBySupplier)));
        }

        private static T Insert<T>(T entity) where T : Core.DataBase.ADOProvider.ModelBase
        {
            entity.Insert();
            return entity;
        }
    }
}
