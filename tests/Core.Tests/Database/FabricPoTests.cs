using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using Core.Exceptions;
using Xunit;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;

namespace Core.Tests.Database
{
    /// <summary>Jobs 52–55: fabric PO lines, their draft-line updates, master POs and shipping samples, through MainDb.</summary>
    [Collection("Database")]
    public class FabricPoTests
    {
        private static int order;

        /// <summary>Job 52: the line lists join style, order, partners, reason and user; ForCombine needs a customer.</summary>
        [Fact]
        public void Fabric_po_lines_are_listed_with_style_order_and_partner_names()
        {
            const int company = 652;
            var po = Order(company, "ORD-52");
            var styleA = Style(company, po, "SKU-52A");
            var styleB = Style(company, po, "SKU-52B");
            Style(company, po, "SKU-52C");
            var supplier = Partner(company, "Supplier 52");
            var customer = Partner(company, "Customer 52");
            var reason = new IpoReason { CompanyId = company, ReasonCode = "R52", ReasonName = "Add more 52", ReasonType = IpoReasonType.AddMore };
            reason.Insert();
            var user = new User { CompanyId = company, UserName = "pur52" };
            user.Insert();

            var waiting = Line(company, styleA, IpoStatus.Waiting, l => { l.LDCode = "L1"; l.Pantone = "P1"; l.SupplierPartnerId = supplier; l.CustomerPartnerId = customer; l.SentPurByUserId = user.UserId; }, po);
            var draft = Line(company, styleA, IpoStatus.Draft, l => { l.LDCode = ""; l.Pantone = "P2"; l.CustomerPartnerId = customer; }, po);
            var added = Line(company, styleB, IpoStatus.Combined, l => { l.IPOReasonId = reason.IPOReasonId; l.IPOFabricMasterCode = "M52"; }, po);
            Assert.Equal("Test", Assert.Throws<ValidatorException>(() => Line(company, styleB, IpoStatus.Draft, l => l.Test = -1, po)).PropertyName);

            var lines = new IpoFabricItemForList.DataSource { CompanyId = company, PurchaseOrderId = po, FieldOrder = "IPOFabricItemId", Dir = "asc" };
            var all = lines.PrepairAndGet();
            Assert.Equal(new[] { waiting, draft, added }, all.Select(l => l.IPOFabricItemId));
            Assert.Equal(3, lines.Total);
            Assert.Equal(new[] { "SKU-52A", "SKU-52A", "SKU-52B" }, all.Select(l => l.SkuNo));
            Assert.All(all, l => Assert.Equal("ORD-52", l.OrderInternalCode));
            Assert.Equal(new[] { "Supplier 52", null, null }, all.Select(l => l.SupplierPartnerName));
            Assert.Equal(new[] { "Customer 52", "Customer 52", null }, all.Select(l => l.CustomerPartnerName));
            Assert.Equal(new[] { null, null, "Add more 52" }, all.Select(l => l.IPOReasonName));
            Assert.Equal(new[] { "L1", "P2", null }, all.Select(l => l.LDCodeFinal));
            Assert.Equal(new[] { "Waiting", "Draft", "Combined" }, all.Select(l => l.IPOFabricStatusName));
            Assert.Equal(new[] { true, false, true }, all.Select(l => l.Selected));
            Assert.Equal(new[] { true, false, false }, all.Select(l => l.EnableCancelPOByPurButton));
            Assert.Equal(new[] { true, true, false }, all.Select(l => l.EnableCancelPOButtonByMer));

            var filtered = new IpoFabricItemForList.DataSource { CompanyId = company, StyleId = styleA, NotIpoStatuses = new List<IpoStatus> { IpoStatus.Draft, IpoStatus.Combined } };
            Assert.Equal(new[] { waiting }, filtered.PrepairAndGet().Select(l => l.IPOFabricItemId));
            Assert.Contains("e.IPOFabricStatus NOT IN (1,4)", filtered.SqlQuery);
            Assert.Equal(new[] { draft, waiting }, new IpoFabricItemForList.DataSource { CompanyId = company, PurchaseOrderId = po, IsPOTypeNew = true }.PrepairAndGet().Select(l => l.IPOFabricItemId));

            var combine = new IpoFabricItemForList.ForCombine.DataSource { CompanyId = company };
            Assert.Empty(combine.PrepairAndGet());
            Assert.Null(combine.SqlQuery);
            combine.CustomerPartnerId = customer;
            var forCombine = combine.PrepairAndGet();
            Assert.Equal(new[] { draft, waiting }, forCombine.Select(l => l.IPOFabricItemId));
            Assert.All(forCombine, l => Assert.False(l.Selected));

            // Styles of the order with no line yet, or only lines of no status.
            var skus = new IpoFabricItemForList.DataSourceForSku { CompanyId = company, PurchaseOrderId = po };
            Assert.Single(skus.PrepairAndGet());
            Assert.Equal(1, skus.Total);

            var query = new IpoFabricItem.Query { IPOFabricItemIds = new List<int> { waiting, added }, OnlyRoot = true };
            var root = Assert.Single(query.PrepairAndGet());
            Assert.Equal(waiting, root.IPOFabricItemId);
            Assert.Equal(("ORD-52", "CFC-ORD-52", "pur52"), (root.OrderInternalCode, root.OrderExternalCode, root.SentPurByUserName));
            Assert.Equal(new[] { added, waiting }, new IpoFabricItem.Query { IPOFabricItemIds = new List<int> { waiting, added } }.PrepairAndGet().Select(l => l.IPOFabricItemId));
        }

        /// <summary>Job 52: a master's grid shows its lines with their style and the status of the PO line each came from.</summary>
        [Fact]
        public void Master_grid_lists_group_lines_with_the_status_of_their_po_line()
        {
            const int company = 653;
            var po = Order(company, "ORD-53G");
            var style = Style(company, po, "SKU-53G");
            var combined = Line(company, style, IpoStatus.Combined, null, po);
            var master = Master(company, "M-53G", IpoMasterStatus.Draft);
            var group = Group(master, "SF-53G");
            var other = Group(Master(company, "M-53H", IpoMasterStatus.Draft), "SF-53H");
            Detail(company, group, style, combined, "P1");
            Detail(company, group, style, 0, "P2");
            Detail(company, other, style, combined, "P3");

            var grid = new IpoFabricMasterGroupDetail.GridItem.DataSource { IPOFabricMasterId = master, FieldOrder = "Pantone" };
            var items = grid.PrepairAndGet();
            Assert.Equal(new[] { "P1", "P2" }, items.Select(i => i.Pantone));
            Assert.Equal(2, grid.Total);
            Assert.All(items, i => Assert.Equal("SKU-53G", i.SkuNo));
            Assert.Equal(new[] { "Combined", string.Empty }, items.Select(i => i.IPOFabricStatusNameOfFabricItem));
            Assert.Equal(new[] { "P1", "P2" }, new IpoFabricMasterGroupDetail().GetDetails(master).OrderBy(d => d.Pantone).Select(d => d.Pantone));
        }

        /// <summary>
        /// Job 53: a style fabric's lab dip, treatments and costing reach only its Draft lines; a status update only the
        /// lines named; the actual lab-dip option only lines under a Draft master.
        /// </summary>
        [Fact]
        public void Style_fabric_changes_reach_only_its_draft_lines()
        {
            const int company = 654;
            const int styleFabric = 65401;
            var draft1 = Line(company, 0, IpoStatus.Draft, l => { l.StyleFabricId = styleFabric; l.UnitPrice = 4.5m; l.ActualShipMode = ShippingTypes.SEA; });
            var draft2 = Line(company, 0, IpoStatus.Draft, l => { l.StyleFabricId = styleFabric; l.Ref_StyleFabricLabDipId = 77; });
            var sent = Line(company, 0, IpoStatus.Waiting, l => { l.StyleFabricId = styleFabric; l.LDCode = "OLD"; l.Ref_StyleFabricLabDipId = 77; });
            var otherFabric = Line(company, 0, IpoStatus.Draft, l => l.StyleFabricId = styleFabric + 1);
            var mine = new[] { draft1, draft2, sent, otherFabric };

            IpoFabricItem.Query.UpdateLabdip(styleFabric, 9, "LD9", 3, "B").Exe();
            Assert.Equal(new[] { "LD9/B/3/9", "LD9/B/3/9", "OLD//0/0", "//0/0" }, Read(mine, "CONCAT(IFNULL(LDCode, ''), '/', IFNULL(LDShadeband, ''), '/', IFNULL(ShadebandId, ''), '/', StyleFabricLabDipId)"));

            IpoFabricItem.Query.UpdateLabdipRef(styleFabric).Exe();
            Assert.Equal(new[] { "//0", "//0", "OLD//77", "//0" }, Read(mine, "CONCAT(IFNULL(LDCode, ''), '/', IFNULL(LDShadeband, ''), '/', Ref_StyleFabricLabDipId)"));

            // A referenced lab dip is pushed to every line that follows it and has no lab dip of its own, whatever its status.
            IpoFabricItem.Query.ForRefLabdip.UpdateLabdipRef(77, "REF", 5, "C").Exe();
            Assert.Equal(new[] { "/", "/", "REF/C", "" }, Read(mine, "CONCAT_WS('/', LDCode, LDShadeband)"));

            IpoFabricItem.Query.UpdateTreatments(styleFabric, true, "Wash,Print", "1,2").Exe();
            Assert.Equal(new[] { "1/Wash,Print/1,2", "1/Wash,Print/1,2", "0//", "0//" }, Read(mine, "CONCAT(BlanketTest, '/', IFNULL(TreatmentTypes, ''), '/', IFNULL(TreatmentTypeIds, ''))"));

            IpoFabricItem.Query.UpdateCosting(new Costing { StyleFabricId = styleFabric, CostingSheetId = 31, FabricCostingSheetId = 32, ShippingType = ShippingTypes.AIR, BulkPriceToUSD = 2.25m }).Exe();
            // The actual ship mode and unit price are filled only where a line has none yet.
            Assert.Equal(new[] { "31/32/2/2.250000/1/4.500000", "31/32/2/2.250000/2/2.250000", "0/0/0//0/", "0/0/0//0/" },
                Read(mine, "CONCAT(CostingSheetId, '/', FabricCostingSheetId, '/', CSShipMode, '/', IFNULL(CSPrice, ''), '/', ActualShipMode, '/', IFNULL(UnitPrice, ''))"));
            Assert.Throws<NullReferenceException>(() => IpoFabricItem.Query.UpdateCosting(null));

            IpoFabricItem.Query.UpdateStatus(new List<int> { draft2, otherFabric }, IpoStatus.Combined, "M-54").Exe();
            Assert.Equal(new[] { "1/", "4/M-54", "2/", "4/M-54" }, Read(mine, "CONCAT(IPOFabricStatus, '/', IFNULL(IPOFabricMasterCode, ''))"));

            var draftMaster = Group(Master(company, "M-54D", IpoMasterStatus.Draft), "SF-54D");
            var receivedMaster = Group(Master(company, "M-54R", IpoMasterStatus.Received), "SF-54R");
            var d1 = Detail(company, draftMaster, 0, draft1, "D1", styleFabric);
            var d2 = Detail(company, receivedMaster, 0, sent, "D2", styleFabric);
            IpoFabricItem.QueryUpdateLDActual.With(styleFabric, "LD9_B").Exe();
            Assert.Equal(new[] { "LD9_B", "", "", "" }, Read(mine, "IFNULL(LDCode_OptionActual, '')"));
            IpoFabricMasterGroupDetail.QueryUpdateLDActual.With(styleFabric, "LD9_B").Exe();
            Assert.Equal(new[] { "LD9_B", "" }, SqlServerReplacement.Rows("SELECT IFNULL(LDCode_OptionActual, '') FROM [ERP.IPO.Fabrics.Masters.Groups.Details] WHERE IPOFabricMasterGroupDetailId IN (@p0, @p1) ORDER BY IPOFabricMasterGroupDetailId", d1, d2).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        private class Costing : IFabricCostingSheetForPoItem
        {
            public int StyleFabricId { get; set; }
            public int CostingSheetId { get; set; }
            public int FabricCostingSheetId { get; set; }
            public ShippingTypes ShippingType { get; set; }
            public decimal? BulkPriceToUSD { get; set; }
        }

        private static IEnumerable<object> Read(int[] lines, string value)
        {
            return SqlServerReplacement.Rows($"SELECT {value} FROM [ERP.IPO.Fabrics.Items] WHERE IPOFabricItemId IN (@p0, @p1, @p2, @p3) ORDER BY IPOFabricItemId", lines.Cast<object>().ToArray())
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0] is DBNull ? null : Convert.ToString(r[0]));
        }

        private static int Order(int company, string code)
        {
            var po = new PurchaseOrder { CompanyId = company, Code = code, CFC = "CFC-" + code, PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = DateTime.Now.AddYears(1) };
            po.Insert();
            return po.PurchaseOrderId;
        }

        private static int Style(int company, int po, string sku)
        {
            var style = new PurchaseOrder.Style { CompanyId = company, PurchaseOrderId = po, SkuNo = sku, StyleName = "Style " + sku };
            style.Insert();
            return style.StyleId;
        }

        private static int Partner(int company, string name)
        {
            var partner = new Partner { CompanyId = company, Name = name };
            partner.Insert();
            return partner.PartnerId;
        }

        private static int Line(int company, int style, IpoStatus status, Action<IpoFabricItem> set, int po = 0)
        {
            var line = new IpoFabricItem { CompanyId = company, StyleId = style, PurchaseOrderId = po, IPOFabricStatus = status, IPOFabricItemCode = "PO-" + ++order };
            set?.Invoke(line);
            line.Insert();
            return line.IPOFabricItemId;
        }

        private static int Master(int company, string code, IpoMasterStatus status)
        {
            var master = new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = code, IPOFabricMasterStatus = status };
            master.Insert();
            return master.IPOFabricMasterId;
        }

        private static int Group(int master, string fabric)
        {
            var group = new IpoFabricMasterGroup { IPOFabricMasterId = master, FabricSupplierCode = fabric };
            group.Insert();
            return group.IPOFabricMasterGroupId;
        }

        private static int Detail(int company, int group, int style, int line, string pantone, int styleFabric = 0)
        {
            var detail = new IpoFabricMasterGroupDetail { CompanyId = company, IPOFabricMasterGroupId = group, StyleId = style, IPOFabricItemId = line, Pantone = pantone, StyleFabricId = styleFabric };
            detail.Insert();
            return detail.IPOFabricMasterGroupDetailId;
        }
    }
}
