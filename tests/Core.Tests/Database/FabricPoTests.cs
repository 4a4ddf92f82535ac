/*
 * Exercises fabric PO lines, master POs with their groups and details, greiges, QA matrices,
 * defect catalogues, and shipping-sample requests and lots against the test database. Each fact
 * works in its own company id and builds rows with the factory helpers at the end. It then lists
 * them through nested DataSource and Query types and checks joined names, flags, ordering and some
 * SQL text. Bulk updates run with Exe and are read back column by column through Read, whose
 * results line up with the ids passed in. The static order counter gives each new line and request
 * its own code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using Core.Exceptions;
using Xunit;
using static Core.Business.Entities.ERP.Configs.Fabric.FabricSupplier.Detail;

namespace Core.Tests.Database
{
    /// <summary>Fabric PO lines, their draft-line updates, master POs and shipping samples, through MainDb.</summary>
    [Collection("Database")]
    public class FabricPoTests
    {
        /// <summary>
        /// Shared by Line and Request and bumped before use, so the PO-n and SS-n codes keep rising
        /// across facts within a run; no fact asserts a code.
        /// </summary>
        private static int order;

        /// <summary>The line lists join style, order, partners, reason and user; ForCombine needs a customer.</summary>
        [Fact]
        public void Fabric_po_lines_are_listed_with_style_order_and_partner_names()
        {
            const int company = 652;
            var po = Order(company, "ORD-52");
            var styleA = Style(company, po, "SKU-52A");
            var styleB = Style(company, po, "SKU-52B");
            // A third style with no PO line; it is the single result of DataSourceForSku below.
            Style(company, po, "SKU-52C");
            var supplier = Partner(company, "Supplier 52");
            var customer = Partner(company, "Customer 52");
            var reason = new IpoReason { CompanyId = company, ReasonCode = "R52", ReasonName = "Add more 52", ReasonType = IpoReasonType.AddMore };
            reason.Insert();
            var user = new User { CompanyId = company, UserName = "pur52" };
            user.Insert();

            // The only line with a supplier and a sending user; its status is Waiting.
            var waiting = Line(company, styleA, IpoStatus.Waiting, l => { l.LDCode = "L1"; l.Pantone = "P1"; l.SupplierPartnerId = supplier; l.CustomerPartnerId = customer; l.SentPurByUserId = user.UserId; }, po);
            // LDCode is empty but Pantone is set, so the list shows the Pantone as LDCodeFinal.
            var draft = Line(company, styleA, IpoStatus.Draft, l => { l.LDCode = ""; l.Pantone = "P2"; l.CustomerPartnerId = customer; }, po);
            // A Combined line with a reason and a master code but neither LDCode nor Pantone, so
            // its LDCodeFinal is null.
            var added = Line(company, styleB, IpoStatus.Combined, l => { l.IPOReasonId = reason.IPOReasonId; l.IPOFabricMasterCode = "M52"; }, po);
            // The validator refuses a negative Test on insert and names the property; the line is
            // not listed, as Total 3 below shows.
            Assert.Equal("Test", Assert.Throws<ValidatorException>(() => Line(company, styleB, IpoStatus.Draft, l => l.Test = -1, po)).PropertyName);

            var lines = new IpoFabricItemForList.DataSource { CompanyId = company, PurchaseOrderId = po, FieldOrder = "IPOFabricItemId", Dir = "asc" };
            var all = lines.PrepairAndGet();
            // Ascending by id follows insertion order: waiting, draft, added.
            Assert.Equal(new[] { waiting, draft, added }, all.Select(l => l.IPOFabricItemId));
            Assert.Equal(3, lines.Total);
            Assert.Equal(new[] { "SKU-52A", "SKU-52A", "SKU-52B" }, all.Select(l => l.SkuNo));
            Assert.All(all, l => Assert.Equal("ORD-52", l.OrderInternalCode));
            // Partner names come through joins that yield null where the line has no partner id.
            Assert.Equal(new[] { "Supplier 52", null, null }, all.Select(l => l.SupplierPartnerName));
            Assert.Equal(new[] { "Customer 52", "Customer 52", null }, all.Select(l => l.CustomerPartnerName));
            Assert.Equal(new[] { null, null, "Add more 52" }, all.Select(l => l.IPOReasonName));
            Assert.Equal(new[] { "L1", "P2", null }, all.Select(l => l.LDCodeFinal));
            Assert.Equal(new[] { "Waiting", "Draft", "Combined" }, all.Select(l => l.IPOFabricStatusName));
            Assert.Equal(new[] { true, false, true }, all.Select(l => l.Selected));
            // Of these three lines, only the Waiting one enables cancel by purchasing, while both
            // Waiting and Draft enable cancel by merchandiser.
            Assert.Equal(new[] { true, false, false }, all.Select(l => l.EnableCancelPOByPurButton));
            Assert.Equal(new[] { true, true, false }, all.Select(l => l.EnableCancelPOButtonByMer));

            // StyleId keeps the two style A lines, and NotIpoStatuses then drops the Draft one.
            var filtered = new IpoFabricItemForList.DataSource { CompanyId = company, StyleId = styleA, NotIpoStatuses = new List<IpoStatus> { IpoStatus.Draft, IpoStatus.Combined } };
            Assert.Equal(new[] { waiting }, filtered.PrepairAndGet().Select(l => l.IPOFabricItemId));
            // The statuses are written into the SQL as their numeric values, not as parameters.
            Assert.Contains("e.IPOFabricStatus NOT IN (1,4)", filtered.SqlQuery);
            // IsPOTypeNew leaves out the Combined line and lists draft before waiting, the reverse
            // of id order.
            Assert.Equal(new[] { draft, waiting }, new IpoFabricItemForList.DataSource { CompanyId = company, PurchaseOrderId = po, IsPOTypeNew = true }.PrepairAndGet().Select(l => l.IPOFabricItemId));

            var combine = new IpoFabricItemForList.ForCombine.DataSource { CompanyId = company };
            // ForCombine has no customer yet, so it builds no query and returns nothing.
            Assert.Empty(combine.PrepairAndGet());
            Assert.Null(combine.SqlQuery);
            combine.CustomerPartnerId = customer;
            // With the customer set it finds the two lines carrying that customer, the Draft and
            // Waiting ones, and none comes back Selected, unlike in the main list.
            var forCombine = combine.PrepairAndGet();
            Assert.Equal(new[] { draft, waiting }, forCombine.Select(l => l.IPOFabricItemId));
            Assert.All(forCombine, l => Assert.False(l.Selected));

            // Styles of the order with no line yet, or only lines of no status.
            var skus = new IpoFabricItemForList.DataSourceForSku { CompanyId = company, PurchaseOrderId = po };
            // Only SKU-52C qualifies; styles A and B already have lines with a status.
            Assert.Single(skus.PrepairAndGet());
            Assert.Equal(1, skus.Total);

            var query = new IpoFabricItem.Query { IPOFabricItemIds = new List<int> { waiting, added }, OnlyRoot = true };
            // Of the two ids given, OnlyRoot keeps only the Waiting line.
            var root = Assert.Single(query.PrepairAndGet());
            Assert.Equal(waiting, root.IPOFabricItemId);
            // The external code is the CFC built by Order, and the user name comes through
            // SentPurByUserId.
            Assert.Equal(("ORD-52", "CFC-ORD-52", "pur52"), (root.OrderInternalCode, root.OrderExternalCode, root.SentPurByUserName));
            // Without OnlyRoot both lines return, with the later-inserted one first.
            Assert.Equal(new[] { added, waiting }, new IpoFabricItem.Query { IPOFabricItemIds = new List<int> { waiting, added } }.PrepairAndGet().Select(l => l.IPOFabricItemId));
        }

        /// <summary>A master's grid shows its lines with their style and the status of the PO line each came from.</summary>
        [Fact]
        public void Master_grid_lists_group_lines_with_the_status_of_their_po_line()
        {
            const int company = 653;
            var po = Order(company, "ORD-53G");
            var style = Style(company, po, "SKU-53G");
            // The PO line that the first detail points to; its status name shows on that grid row.
            var combined = Line(company, style, IpoStatus.Combined, null, po);
            var master = Master(company, "M-53G", IpoMasterStatus.Draft);
            var group = Group(master, "SF-53G");
            // A second master with its own group, whose detail must not appear in the first
            // master's grid.
            var other = Group(Master(company, "M-53H", IpoMasterStatus.Draft), "SF-53H");
            Detail(company, group, style, combined, "P1");
            // Line id 0 gives a detail with no PO line behind it.
            Detail(company, group, style, 0, "P2");
            Detail(company, other, style, combined, "P3");

            // Filtered by master id alone, with no company, and sorted by Pantone.
            var grid = new IpoFabricMasterGroupDetail.GridItem.DataSource { IPOFabricMasterId = master, FieldOrder = "Pantone" };
            var items = grid.PrepairAndGet();
            // P3 sits under the other master and is left out.
            Assert.Equal(new[] { "P1", "P2" }, items.Select(i => i.Pantone));
            Assert.Equal(2, grid.Total);
            Assert.All(items, i => Assert.Equal("SKU-53G", i.SkuNo));
            // The detail with no PO line gets an empty status name, not null.
            Assert.Equal(new[] { "Combined", string.Empty }, items.Select(i => i.IPOFabricStatusNameOfFabricItem));
            // GetDetails returns the same two details for the master; the test sorts them before
            // comparing.
            Assert.Equal(new[] { "P1", "P2" }, new IpoFabricMasterGroupDetail().GetDetails(master).OrderBy(d => d.Pantone).Select(d => d.Pantone));
        }

        /// <summary>
        /// A style fabric's lab dip, treatments and costing reach only its Draft lines; a status update only the
        /// lines named; the actual lab-dip option only lines under a Draft master.
        /// </summary>
        [Fact]
        public void Style_fabric_changes_reach_only_its_draft_lines()
        {
            const int company = 654;
            // Shared by the first three lines; the fourth line uses the next id, so updates keyed
            // on this one must miss it.
            const int styleFabric = 65401;
            // StyleId 0 and no PO; these lines serve only the style-fabric updates. draft1 already
            // has a unit price and a ship mode, which UpdateCosting must keep.
            var draft1 = Line(company, 0, IpoStatus.Draft, l => { l.StyleFabricId = styleFabric; l.UnitPrice = 4.5m; l.ActualShipMode = ShippingTypes.SEA; });
            // A Draft line that follows lab dip 65477; UpdateLabdipRef clears that reference.
            var draft2 = Line(company, 0, IpoStatus.Draft, l => { l.StyleFabricId = styleFabric; l.Ref_StyleFabricLabDipId = 65477; });
            // A Waiting line of the same fabric with its own LDCode and the same reference; the
            // Draft-only updates skip it, but the reference push does not.
            var sent = Line(company, 0, IpoStatus.Waiting, l => { l.StyleFabricId = styleFabric; l.LDCode = "OLD"; l.Ref_StyleFabricLabDipId = 65477; });
            var otherFabric = Line(company, 0, IpoStatus.Draft, l => l.StyleFabricId = styleFabric + 1);
            // Listed in id order, which matches Read's ORDER BY, so each expected array lines up
            // with these four.
            var mine = new[] { draft1, draft2, sent, otherFabric };

            // The arguments land as StyleFabricLabDipId 9, LDCode LD9, ShadebandId 3 and
            // LDShadeband B, and are read back as
            // LDCode/LDShadeband/ShadebandId/StyleFabricLabDipId. Only the two Draft lines of the
            // fabric change; the Waiting line keeps OLD, and the other fabric stays empty.
            IpoFabricItem.Query.UpdateLabdip(styleFabric, 9, "LD9", 3, "B").Exe();
            Assert.Equal(new[] { "LD9/B/3/9", "LD9/B/3/9", "OLD//0/0", "//0/0" }, Read(mine, "CONCAT(IFNULL(LDCode, ''), '/', IFNULL(LDShadeband, ''), '/', IFNULL(ShadebandId, ''), '/', StyleFabricLabDipId)"));

            // On the Draft lines this clears LDCode and LDShadeband again and sets the reference
            // to 0, so draft2 stops following 65477; the Waiting line keeps OLD and 65477.
            IpoFabricItem.Query.UpdateLabdipRef(styleFabric).Exe();
            Assert.Equal(new[] { "//0", "//0", "OLD//65477", "//0" }, Read(mine, "CONCAT(IFNULL(LDCode, ''), '/', IFNULL(LDShadeband, ''), '/', Ref_StyleFabricLabDipId)"));

            // A referenced lab dip is pushed to every line that follows it and has no lab dip of its own, whatever its status.
            IpoFabricItem.Query.ForRefLabdip.UpdateLabdipRef(65477, "REF", 5, "C").Exe();
            // CONCAT_WS skips nulls. The Draft lines give a lone slash because the clear left
            // empty strings in both columns. The other fabric gives nothing because both columns
            // are still null. Only the Waiting line, the one still referencing 65477, took REF and
            // C.
            Assert.Equal(new[] { "/", "/", "REF/C", "" }, Read(mine, "CONCAT_WS('/', LDCode, LDShadeband)"));

            // The Draft lines of the fabric get BlanketTest 1 and both lists; the Waiting line and
            // the other fabric keep 0 and nulls.
            IpoFabricItem.Query.UpdateTreatments(styleFabric, true, "Wash,Print", "1,2").Exe();
            Assert.Equal(new[] { "1/Wash,Print/1,2", "1/Wash,Print/1,2", "0//", "0//" }, Read(mine, "CONCAT(BlanketTest, '/', IFNULL(TreatmentTypes, ''), '/', IFNULL(TreatmentTypeIds, ''))"));
            // A style fabric with no treatment sent to BOM: no blanket test and empty lists.
            IpoFabricItem.Query.UpdateTreatments(styleFabric + 1, null);
            // The other fabric's Draft line now holds an empty TreatmentTypes where it held null,
            // while the Waiting line stays null.
            Assert.Equal(new[] { "Wash,Print", "Wash,Print", null, string.Empty }, Read(mine, "TreatmentTypes"));

            // Both Draft lines take costing sheet 31, fabric sheet 32, CSShipMode 2 from AIR and
            // CSPrice 2.25. draft1 keeps its ActualShipMode 1 and UnitPrice 4.5, while draft2 had
            // neither and takes 2 and 2.25. The other two lines keep zeros and nulls.
            IpoFabricItem.Query.UpdateCosting(new Costing { StyleFabricId = styleFabric, CostingSheetId = 31, FabricCostingSheetId = 32, ShippingType = ShippingTypes.AIR, BulkPriceToUSD = 2.25m }).Exe();
            // The actual ship mode and unit price are filled only where a line has none yet.
            Assert.Equal(new[] { "31/32/2/2.250000/1/4.500000", "31/32/2/2.250000/2/2.250000", "0/0/0//0/", "0/0/0//0/" },
                Read(mine, "CONCAT(CostingSheetId, '/', FabricCostingSheetId, '/', CSShipMode, '/', IFNULL(CSPrice, ''), '/', ActualShipMode, '/', IFNULL(UnitPrice, ''))"));

            // Goes by the ids given, whatever their fabric: draft2 and the other fabric's line
            // become status 4 with master code M-54, while draft1 stays 1 and the Waiting line
            // stays 2.
            IpoFabricItem.Query.UpdateStatus(new List<int> { draft2, otherFabric }, IpoStatus.Combined, "M-54").Exe();
            Assert.Equal(new[] { "1/", "4/M-54", "2/", "4/M-54" }, Read(mine, "CONCAT(IPOFabricStatus, '/', IFNULL(IPOFabricMasterCode, ''))"));

            // Two masters, one Draft and one Received, each with one group.
            var draftMaster = Group(Master(company, "M-54D", IpoMasterStatus.Draft), "SF-54D");
            var receivedMaster = Group(Master(company, "M-54R", IpoMasterStatus.Received), "SF-54R");
            // draft1 sits under the Draft master and the Waiting line under the Received one;
            // draft2 and the other fabric have no detail.
            var d1 = Detail(company, draftMaster, 0, draft1, "D1", styleFabric);
            var d2 = Detail(company, receivedMaster, 0, sent, "D2", styleFabric);
            // Only draft1, whose detail lies under a Draft master, gets the option; the Waiting
            // line's master is Received.
            IpoFabricItem.QueryUpdateLDActual.With(styleFabric, "LD9_B").Exe();
            Assert.Equal(new[] { "LD9_B", "", "", "" }, Read(mine, "IFNULL(LDCode_OptionActual, '')"));
            // The same rule applies to the details themselves: d1 is updated, while d2, under the
            // Received master, is not.
            IpoFabricMasterGroupDetail.QueryUpdateLDActual.With(styleFabric, "LD9_B").Exe();
            Assert.Equal(new[] { "LD9_B", "" }, SqlServerReplacement.Rows("SELECT IFNULL(LDCode_OptionActual, '') FROM [ERP.IPO.Fabrics.Masters.Groups.Details] WHERE IPOFabricMasterGroupDetailId IN (@p0, @p1) ORDER BY IPOFabricMasterGroupDetailId", d1, d2).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        /// <summary>
        /// The master list hides unreceived and cloned masters (reject-and-resend shows just those), joins the
        /// customer, the combining user and the currency, and names the suppliers of the id list that exist.
        /// </summary>
        [Fact]
        public void Master_pos_are_listed_by_status_with_customer_and_supplier_names()
        {
            const int company = 655;
            var customer = Partner(company, "Customer 55");
            var supA = Partner(company, "Sup A 55");
            var supB = Partner(company, "Sup B 55");
            var user = new User { CompanyId = company, UserName = "comb55" };
            user.Insert();
            // A currency with no company, used only by M1.
            var currency = new Core.Business.Entities.Acc.Currency { Name = "Dong", Code = "VND" };
            currency.Insert();
            // Inserts one master of this company with the combining user set; CurrencyId is the
            // new currency only for code M1 and 0 otherwise.
            int Add(string code, IpoMasterStatus status, bool? cloned, string suppliers, int customerId)
            {
                var master = new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = code, IPOFabricMasterStatus = status, CloneOk = cloned, SupplierPartnerIds = suppliers, CustomerPartnerId = customerId, CombinedByUserId = user.UserId, CurrencyId = code == "M1" ? currency.CurrencyId : 0 };
                master.Insert();
                return master.IPOFabricMasterId;
            }

            // The supplier list mixes two real partners with an id that has no row; the names come
            // back in list order, with the unknown id left out.
            var draft = Add("M1", IpoMasterStatus.Draft, null, $"{supB},999999,{supA}", customer);
            // Received and cloned: hidden from the plain list, shown by ForRejectAndResend.
            var cloned = Add("M2", IpoMasterStatus.Received, true, $"{supA}", customer);
            // UnReceived: hidden from the plain list, shown by ForRejectAndResend.
            var unreceived = Add("M3", IpoMasterStatus.UnReceived, null, null, customer);
            // Received, not cloned, with an empty supplier list: listed with empty
            // SupplierPartnerNames.
            var received = Add("M4", IpoMasterStatus.Received, false, string.Empty, customer);
            // A Draft master with customer 0; it shows in none of the lists below, not even the
            // Draft-status one.
            Add("M5", IpoMasterStatus.Draft, null, $"{supA}", 0);

            var masters = new IpoFabricMaster.ForList.DataSource { CompanyId = company, FieldOrder = "IPOFabricMasterCode" };
            var list = masters.PrepairAndGet();
            // Sorted by code, M1 comes before M4; M2 and M3 are hidden by status and cloning, and
            // M5 does not appear either.
            Assert.Equal(new[] { draft, received }, list.Select(m => m.IPOFabricMasterId));
            Assert.Equal(2, masters.Total);
            Assert.Equal(new[] { $"Sup B 55,Sup A 55", string.Empty }, list.Select(m => m.SupplierPartnerNames));
            Assert.All(list, m => Assert.Equal(("Customer 55", "comb55"), (m.CustomerPartnerName, m.CombinedByUserName)));
            // The currency code is null where CurrencyId is 0.
            Assert.Equal(new[] { "VND", null }, list.Select(m => m.CurrencyCode));
            Assert.Equal(new[] { "Draft", "Received" }, list.Select(m => m.IPOFabricMasterStatusName));

            var resend = new IpoFabricMaster.ForList.DataSource { CompanyId = company, ForRejectAndResend = true, FieldOrder = "IPOFabricMasterCode" };
            // The resend list shows just the cloned and the unreceived masters.
            Assert.Equal(new[] { cloned, unreceived }, resend.PrepairAndGet().Select(m => m.IPOFabricMasterId));
            var drafts = new IpoFabricMaster.ForList.DataSource { CompanyId = company, IPOFabricMasterStatuses = new List<IpoMasterStatus> { IpoMasterStatus.Draft } };
            Assert.Equal(new[] { draft }, drafts.PrepairAndGet().Select(m => m.IPOFabricMasterId));
            // The status filter is written as its number.
            Assert.Contains("e.IPOFabricMasterStatus = 1", drafts.SqlQuery);
        }

        /// <summary>
        /// Greige POs join their fabric supplier, last approved request, supplier and composition; a QA testing
        /// matrix gets its station flags from its detail rows.
        /// </summary>
        [Fact]
        public void Greiges_and_qa_matrices_are_listed_with_their_joined_names_and_flags()
        {
            const int company = 656;
            var supplier = Partner(company, "Mill 56");
            var composition = new Fabric.FabricComposition { CompanyId = company, Name = "Cotton 100%" };
            composition.Insert();
            var fabric = new Fabric { CompanyId = company, Code = "F56", KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = composition.FabricCompositionId, FabricYarnId = 1, Weight = 120, UnitId = 1, WeaveParameterId = 1, FabricColorId = 1 };
            fabric.Insert();
            // The quote has cut width 150, while its request below carries 145.
            var quote = new Fabric.FabricSupplier { CompanyId = company, FabricId = fabric.FabricId, PartnerId = supplier, NationalityId = 1, Name = "Poplin 56", FabricSupplierCode = "FS56", CutWidth = 150, MOC = 100, PriceQuotedDate = DateTime.Today, Shrinkage = 3 };
            quote.Insert();
            var request = new Fabric.FabricSupplierRequest { CompanyId = company, FabricSupplierId = quote.FabricSupplierId, FabricSupplierRequestCode = "RQ56", FabricId = fabric.FabricId, PartnerId = supplier, NationalityId = 1, CutWidth = 145, MOC = 100, PriceQuotedDate = DateTime.Today, Shrinkage = 3 };
            request.Insert();
            // Marks the request as the quote's last approved one; Update names the single column
            // to write.
            quote.LastApprovedRequestId = request.FabricSupplierRequestId;
            quote.Update(nameof(quote.LastApprovedRequestId));
            // Only this greige has a fabric supplier, so only it reaches a partner.
            var greige = new IpoFabricGreige { CompanyId = company, IPOFabricGreigeCode = "G56", FabricSupplierId = quote.FabricSupplierId, ShippingType = ShippingTypes.SEA, Qty = 10 };
            greige.Insert();
            // Qty 0 is accepted here because a ShippingType is set; the next insert is refused for
            // its missing ShippingType despite Qty 1.
            new IpoFabricGreige { CompanyId = company, IPOFabricGreigeCode = "G56-2", ShippingType = ShippingTypes.AIR, Qty = 0 }.Insert();
            Assert.Equal("ShippingType", Assert.Throws<ValidatorException>(() => new IpoFabricGreige { CompanyId = company, Qty = 1 }.Insert()).PropertyName);

            // PartnerId filters through the fabric supplier's partner, so the greige with no
            // supplier drops out.
            var greiges = new IpoFabricGreige.DataSource { CompanyId = company, PartnerId = supplier };
            var g = Assert.Single(greiges.PrepairAndGet());
            // CutWidth 145 comes from the last approved request, not from the quote's 150; the
            // supplier and composition names come through the quote and the fabric.
            Assert.Equal(("G56", "Poplin 56", "FS56", 145m, "Mill 56", "Cotton 100%"), (g.IPOFabricGreigeCode, g.FabricSupplierName, g.FabricSupplierCode, g.CutWidth, g.SupplierName, g.FabricCompositionName));
            // Without PartnerId, both greiges of the company are listed.
            Assert.Equal(2, new IpoFabricGreige.DataSource { CompanyId = company }.PrepairAndGet().Count);

            var color = new Fabric.FabricColor { CompanyId = company, Code = "C56", Name = "Navy 56" };
            color.Insert();
            var type = new Core.Business.Entities.ERP.Configs.GroupFabricType { CompanyId = company, Name = "Knit 56" };
            type.Insert();
            var matrix = new IpoFabricQATestingMatrix { CompanyId = company, QATestingMatrixCode = "QA56", GroupFabricTypeId = type.GroupFabricTypeId, FabricColorId = color.FabricColorId, Activated = true };
            matrix.Insert();
            // A color id with no row is accepted on insert; the list then shows a null color name.
            new IpoFabricQATestingMatrix { CompanyId = company, QATestingMatrixCode = "QA56-2", GroupFabricTypeId = type.GroupFabricTypeId, FabricColorId = 999999 }.Insert();
            // Leaving the color id unset is refused, naming FabricColorId.
            Assert.Equal("FabricColorId", Assert.Throws<ValidatorException>(() => new IpoFabricQATestingMatrix { CompanyId = company, QATestingMatrixCode = "QA56-3", GroupFabricTypeId = type.GroupFabricTypeId }.Insert()).PropertyName);
            // One detail per station; each flag comes from IsChecked, with both false and null
            // reading as false.
            foreach (var (station, check) in new[] { (InspectionTypes.APPEARANCE_INSPECTION, (bool?)true), (InspectionTypes.BLANKET, false), (InspectionTypes.SHIPPINGSAMPLE, true), (InspectionTypes.COLORFASTNESS, null) })
            {
                new IpoFabricQATestingMatrixDetail { QATestingMatrixId = matrix.QATestingMatrixId, InspectionStation = station, IsChecked = check }.Insert();
            }

            var matrices = new IpoFabricQATestingMatrix.DataSource { CompanyId = company, FieldOrder = "QATestingMatrixCode" }.PrepairAndGet();
            Assert.Equal(new[] { "QA56", "QA56-2" }, matrices.Select(m => m.QATestingMatrixCode));
            Assert.Equal(new[] { "Navy 56", null }, matrices.Select(m => m.FabricColorName));
            Assert.All(matrices, m => Assert.Equal("Knit 56", m.GroupFabricTypeName));
            var flags = matrices[0];
            // Basic inspection has no detail row and reads false.
            Assert.Equal((true, false, true, false, false), (flags.AppearanceInsp, flags.Blanket, flags.ShippingSample, flags.ColorFastness, flags.BasicInsp));
            // The second matrix has no details, so its flags read false.
            Assert.False(matrices[1].AppearanceInsp || matrices[1].ShippingSample);
            // Only the first matrix was inserted with Activated set.
            Assert.Single(new IpoFabricQATestingMatrix.DataSource { CompanyId = company, Activated = true }.PrepairAndGet());
        }

        /// <summary>
        /// Defect types, their details, positions and densities, PO reasons and the state history of a PO line,
        /// each by company and filter.
        /// </summary>
        [Fact]
        public void Defect_catalogues_reasons_and_state_histories_are_listed_by_their_filters()
        {
            const int company = 657;
            var active = new IpoFabricDefectType { CompanyId = company, FabricDefectTypeCode = "A", FabricDefectTypeName = "Weaving", Activated = true };
            active.Insert();
            var inactive = new IpoFabricDefectType { CompanyId = company, FabricDefectTypeCode = "B", FabricDefectTypeName = "Dyeing", Activated = false };
            inactive.Insert();
            // A two-letter code is refused, while the one-letter codes above pass.
            Assert.Equal("FabricDefectTypeCode", Assert.Throws<ValidatorException>(() => new IpoFabricDefectType { CompanyId = company, FabricDefectTypeCode = "AB", FabricDefectTypeName = "Two letters" }.Insert()).PropertyName);
            // Inserts a detail of the given type with its code, a Defect-prefixed description and
            // its activation.
            void AddDetail(IpoFabricDefectType t, string code, bool on) => new IpoFabricDefectDetail { CompanyId = company, FabricDefectTypeId = t.FabricDefectTypeId, Code = code, Description = "Defect " + code, Activated = on }.Insert();
            AddDetail(active, "A1", true);
            AddDetail(active, "A2", false);
            AddDetail(inactive, "B1", true);

            // Details of one type, by type id, both active and inactive, sorted by code.
            var details = new IpoFabricDefectDetail.DataSource { FabricDefectTypeId = active.FabricDefectTypeId, FieldOrder = "Code" }.PrepairAndGet();
            Assert.Equal(new[] { "A1", "A2" }, details.Select(d => d.Code));
            // Each detail carries its type's name and activation, and CanEdit is true while the
            // type is active.
            Assert.All(details, d => Assert.True(d.FabricDefectTypeName == "Weaving" && d.FabricDefectTypeActivated && d.CanEdit));
            // A detail of an inactive type cannot be edited, even though the detail itself is
            // active.
            Assert.False(new IpoFabricDefectDetail().GetDetails(inactive.FabricDefectTypeId).Single().CanEdit);
            // Lists only active details of active types: A2 is off and B1's type is off, leaving
            // A1 with its type's name and code.
            var items = new IpoFabricDefectDetail.Item.Query { CompanyId = company }.PrepairAndGet();
            Assert.Equal(("A1", "Weaving", "A"), (items.Single().Code, items.Single().FabricDefectTypeName, items.Single().FabricDefectTypeCode));
            // Deactivates the details of the type; the type itself stays active, since the
            // inactive type list below holds only Dyeing.
            IpoFabricDefectDetail.DataSource.UpdateDeactivated(active).Exe();
            Assert.Empty(new IpoFabricDefectDetail.Item.Query { CompanyId = company }.PrepairAndGet());
            // Both of type A's details now answer Activated = false, while B1, still active, does
            // not.
            Assert.Equal(new[] { "A1", "A2" }, new IpoFabricDefectDetail.Item.Query { CompanyId = company, Activated = false }.PrepairAndGet().Select(d => d.Code).OrderBy(c => c));
            Assert.Equal(new[] { "Dyeing" }, new IpoFabricDefectType.DataSource { CompanyId = company, Activated = false }.PrepairAndGet().Select(t => t.Name));

            new IpoFabricDefectPosition { CompanyId = company, KindOfDefect = IpoKindOfDefect.Position, Name = "Selvedge", Activated = true }.Insert();
            new IpoFabricDefectDensity { CompanyId = company, KindOfDefect = IpoKindOfDefect.Density, Name = "Heavy", Activated = true }.Insert();
            // Positions and densities are listed by company and kind, and KindOfDefectName is the
            // kind's enum name.
            var positions = new IpoFabricDefectPosition.Query { CompanyId = company, KindOfDefect = IpoKindOfDefect.Position }.PrepairAndGet();
            Assert.Equal(("Selvedge", "Position"), (positions.Single().Name, positions.Single().KindOfDefectName));
            Assert.Equal(new[] { "Heavy" }, new IpoFabricDefectDensity.Query { CompanyId = company, KindOfDefect = IpoKindOfDefect.Density }.PrepairAndGet().Select(d => d.Name));

            new IpoReason { CompanyId = company, ReasonCode = "R1", ReasonName = "Add more", ReasonType = IpoReasonType.AddMore, Activated = true }.Insert();
            // A reason without a ReasonType is refused.
            Assert.Equal("ReasonType", Assert.Throws<ValidatorException>(() => new IpoReason { CompanyId = company, ReasonCode = "R2", ReasonName = "No type" }.Insert()).PropertyName);
            var reasons = new IpoReason.DataSource { CompanyId = company }.PrepairAndGet();
            // The type name comes out with a space: Add More.
            Assert.Equal(("Add more", "Add More"), (reasons.Single().ReasonName, reasons.Single().ReasonTypeName));

            var user = new User { CompanyId = company, UserName = "mer57" };
            user.Insert();
            // Inserts one state change of the given object, made by the fact's user and timed now.
            void State(Core.Business.Entities.Acc.Enum.ObjectType type, int id, byte from, byte to) => new IpoStateHistory { CompanyId = company, ObjectTypeId = type, ObjectId = id, DateTime = DateTime.Now, OldState = from, NewState = to, UserId = user.UserId }.Insert();
            State(Core.Business.Entities.Acc.Enum.ObjectType.IPO_Fabric, 57, 0, (byte)IpoStatus.Draft);
            State(Core.Business.Entities.Acc.Enum.ObjectType.IPO_Fabric, 57, (byte)IpoStatus.Draft, (byte)IpoStatus.Waiting);
            // The same object id under the trim type, which the fabric filter leaves out.
            State(Core.Business.Entities.Acc.Enum.ObjectType.IPO_Trim, 57, 0, 1);
            // Filtered by object type and id, ascending by history id.
            var history = new IpoStateHistory.DataSource { CompanyId = company, ObjectTypeId = Core.Business.Entities.Acc.Enum.ObjectType.IPO_Fabric, ObjectId = 57, FieldOrder = "IPOStateHistoryId", Dir = "asc" }.PrepairAndGet();
            // The first change starts from 0, which has no status name and shows empty.
            Assert.Equal(new[] { "/Draft", "Draft/Waiting" }, history.Select(h => h.OldStatus + "/" + h.NewStatus));
            Assert.All(history, h => Assert.Equal(("mer57", "Fabric PO"), (h.UserName, h.ObjectName)));
        }

        /// <summary>
        /// A group's shipping-sample requests are listed with the group, master, partners, unit and QA sender;
        /// UpdateTotalLOT counts a request's lots without copies, its top-level lots apart.
        /// </summary>
        [Fact]
        public void Shipping_sample_requests_are_listed_and_count_their_lots()
        {
            const int company = 658;
            // Two groups of one Bulk master that differ only by LDCode.
            var (group, other, supplier) = SampleGroups(company);
            var sender = new User { CompanyId = company, UserName = "pur58" };
            sender.Insert();
            // Only this request names a sending QA user.
            var waiting = Request(company, group, ShippingSampleStatus.Waiting, sender.UserId);
            var approved = Request(company, group, ShippingSampleStatus.Approved, 0);
            var rejected = Request(company, other, ShippingSampleStatus.Rejected, 0);

            // LDCode L58 matches the first group but not L58X, so the rejected request of the
            // other group is not listed.
            var requests = new ShippingSampleRequest.DataSource { CompanyId = company, LDCode = "L58", FieldOrder = "ShippingSampleRequestId", Dir = "asc" };
            var list = requests.PrepairAndGet();
            Assert.Equal(new[] { waiting, approved }, list.Select(r => r.ShippingSampleRequestId));
            Assert.Equal(2, requests.Total);
            var first = list[0];
            // WorkTypeName comes from the master, UnitName is the unit's Name, and LDShadeband
            // comes from the group.
            Assert.Equal(("M58", "Bulk", "Mill 58", "Buyer 58", "Meter", "pur58", "B"), (first.IPOFabricMasterCode, first.WorkTypeName, first.SupplierPartnerName, first.CustomerPartnerName, first.UnitName, first.SentQAByUserName, first.LDShadeband));
            // CanEdit is false for both the Waiting and the Approved request.
            Assert.All(list, r => Assert.False(r.CanEdit));
            // By supplier across both groups, skipping Approved: the rejected and the waiting
            // request, later id first.
            Assert.Equal(new[] { rejected, waiting }, new ShippingSampleRequest.DataSource { CompanyId = company, PartnerId = supplier, SkipQAStatus = ShippingSampleStatus.Approved }.PrepairAndGet().Select(r => r.ShippingSampleRequestId));
            // By group and a status list: both requests of the group, later id first.
            Assert.Equal(new[] { approved, waiting }, new ShippingSampleRequest.Query { IPOFabricMasterGroupId = group, QAStatus = new List<ShippingSampleStatus> { ShippingSampleStatus.Waiting, ShippingSampleStatus.Approved } }.PrepairAndGet().Select(r => r.ShippingSampleRequestId));

            // LOT1 is top-level with 10.
            var lot1 = Lot(waiting, group, "LOT1", 10m, null);
            // No quantity, so it counts as a lot but adds nothing.
            Lot(waiting, group, "LOT2", null, null);
            // A child of LOT1 with 5; it counts in the totals but not in the top-level ones.
            Lot(waiting, group, "LOT1-1", 5m, l => l.ShippingSampleRequestDetailParentId = lot1);
            // A copy, which is left out of all four totals.
            Lot(waiting, group, "LOT1-copy", 100m, l => l.Copy = true);
            // The OnlyLOT insert refuses a zero quantity, though the full detail above took a null
            // one.
            Assert.Equal("QtyLOT", Assert.Throws<ValidatorException>(() => new ShippingSampleRequestDetail.OnlyLOT { ShippingSampleRequestId = waiting, LOT = "LOT3", QtyLOT = 0 }.Insert()).PropertyName);
            // For the Waiting request: TotalLOT 3 (LOT1, LOT2, LOT1-1) and TotalQtyByLOT 10 + 5 =
            // 15. Counting top-level lots only, TotalLOTForGroup is 2 (LOT1, LOT2) and
            // TotalQtyByLOTForGroup is 10.
            ShippingSampleRequest.UpdateTotalLOT.With(waiting).Exe();
            // The Approved request has no lots, and all four of its totals end up null rather than
            // 0.
            ShippingSampleRequest.UpdateTotalLOT.With(approved).Exe();
            // Sorted by id, so the Waiting request, inserted first, comes first.
            var totals = new ShippingSampleRequest.Query { IPOFabricMasterGroupId = group }.PrepairAndGet().OrderBy(r => r.ShippingSampleRequestId).ToList();
            Assert.Equal((3, 15m, 2, 10m), (totals[0].TotalLOT, totals[0].TotalQtyByLOT, totals[0].TotalLOTForGroup, totals[0].TotalQtyByLOTForGroup));
            Assert.Equal((null, null, null, null), (totals[1].TotalLOT, totals[1].TotalQtyByLOT, totals[1].TotalLOTForGroup, (decimal?)totals[1].TotalQtyByLOTForGroup));

            // Summary rows are inserted directly with their totals.
            new ShippingSampleRequest.Summary { CompanyId = company, QAStatus = ShippingSampleStatus.Waiting, Total = 4 }.Insert();
            new ShippingSampleRequest.Summary { CompanyId = company, QAStatus = ShippingSampleStatus.Draft, Total = 1 }.Insert();
            // SkipQAStatus drops the Draft row; the Waiting row brings its state name and a color
            // tied to the status.
            var summary = new ShippingSampleRequest.Summary.Query { CompanyId = company, SkipQAStatus = ShippingSampleStatus.Draft }.PrepairAndGet();
            Assert.Equal(("Waiting", "#f39c12", 4), (summary.Single().StateName, summary.Single().BgColor, summary.Single().Total));
        }

        /// <summary>
        /// A group's lots: the quick view without copies and with their request, the lots still to send to
        /// receiving, the failed leaf lots of approved requests, and the skip requests with their group's names.
        /// </summary>
        [Fact]
        public void Shipping_sample_lots_are_listed_for_view_receiving_and_skipping()
        {
            const int company = 659;
            // The same two groups as in the fact before; the supplier is not used here.
            var (group, other, _) = SampleGroups(company);
            var approved = Request(company, group, ShippingSampleStatus.Approved, 0);
            var waiting = Request(company, group, ShippingSampleStatus.Waiting, 0);
            // The passed lot of the approved request.
            var passed = Lot(approved, group, "P1", 10m, l => l.FinalResult = true);
            // Failed, with child 0: no retest lot.
            var failed = Lot(approved, group, "F1", 10m, l => { l.FinalResult = false; l.ShippingSampleRequestDetailIdChild = 0; });
            // Failed, with a child id set: a retest exists.
            var retested = Lot(approved, group, "F2", 10m, l => { l.FinalResult = false; l.ShippingSampleRequestDetailIdChild = 99; });
            // A copy of the failed lot, pointing at it as its parent.
            var copy = Lot(approved, group, "F1-copy", 10m, l => { l.FinalResult = false; l.Copy = true; l.ShippingSampleRequestDetailParentId = failed; });
            // Passed, but already sent to receiving.
            var sent = Lot(approved, group, "P2", 10m, l => { l.FinalResult = true; l.SendReceiving = true; });
            // The lot of the Waiting request.
            var pending = Lot(waiting, group, "W1", 10m, null);
            // A lot of the other group, which each query filtered by group leaves out.
            Lot(Request(company, other, ShippingSampleStatus.Approved, 0), other, "O1", 10m, l => l.FinalResult = true);

            var user = new User { CompanyId = company, UserName = "qa59" };
            user.Insert();
            // A rejected skip request for the failed lot, with a reason.
            var skip = new SkipShippingSampleRequest { CompanyId = company, SkipShippingSampleRequestCode = "SK59", IPOFabricMasterGroupId = group, ShippingSampleRequestId = approved, ShippingSampleRequestDetailId = failed, Status = SkipShippingSampleRequestStatus.Rejected, RejectedReason = "Too light", RejectedByUserId = user.UserId };
            skip.Insert();
            var failedLot = new ShippingSampleRequestDetail { ShippingSampleRequestDetailId = failed };
            // Reloads the failed lot by key; Update then names the two last-skip columns to write.
            failedLot.GetByKey();
            failedLot.LastSkipShippingSampleRequestId = skip.SkipShippingSampleRequestId;
            failedLot.LastSkipShippingSampleRequestStatus = SkipShippingSampleRequestStatus.Rejected;
            failedLot.Update(nameof(failedLot.LastSkipShippingSampleRequestId), nameof(failedLot.LastSkipShippingSampleRequestStatus));

            // The group's quick view in id order, with copies and the other group left out.
            var view = new ShippingSampleRequestDetail.ForQuickViewAll.Query { IPOFabricMasterGroupId = group, FieldOrder = "ShippingSampleRequestDetailId", Dir = "asc" }.PrepairAndGet();
            Assert.Equal(new[] { passed, failed, retested, sent, pending }, view.Select(l => l.ShippingSampleRequestDetailId));
            // Lots of the approved request show Finished, and the Waiting request's lot shows
            // Waiting.
            Assert.Equal(new[] { "Finished", "Finished", "Finished", "Finished", "Waiting" }, view.Select(l => l.QAStatusName));
            // The reason comes from the failed lot's last skip request.
            Assert.Equal(new[] { null, "Too light", null, null, null }, view.Select(l => l.RejectedReason));
            // Failed, non-copy lots of the approved request, later id first; the copy is excluded.
            var lots = new ShippingSampleRequestDetail.Query { ShippingSampleRequestId = approved, FinalResult = false, IsNotCopy = true }.PrepairAndGet();
            Assert.Equal(new[] { retested, failed }, lots.Select(l => l.ShippingSampleRequestDetailId));
            // StatusName follows the lot's last skip status.
            Assert.Equal("Rejected", lots.Single(l => l.ShippingSampleRequestDetailId == failed).StatusName);
            // The copy is found through its parent id.
            Assert.Equal(new[] { copy }, new ShippingSampleRequestDetail.Query { ShippingSampleRequestDetailParentId = failed }.PrepairAndGet().Select(l => l.ShippingSampleRequestDetailId));

            var toReceiving = new ShippingSampleRequestDetail.ForSendToReceiving.Query { IPOFabricMasterGroupId = group, QAStatus = ShippingSampleStatus.Approved, NotSendReceiving = true, CanCountLot = true };
            // Approved, not yet sent and countable: the failed lot without a retest and the passed
            // lot, later id first. The retested lot, the copy and the sent lot are left out.
            Assert.Equal(new[] { failed, passed }, toReceiving.PrepairAndGet().Select(l => l.ShippingSampleRequestDetailId));
            // Failed = true keeps only the failed lot that has no retest.
            Assert.Equal(new[] { failed }, new ShippingSampleRequestDetail.QueryTotalPassFail { IPOFabricMasterGroupId = group, FinalResult = false, Failed = true }.PrepairAndGet().Select(l => l.ShippingSampleRequestDetailId));
            // FinalResult false alone matches all three failed lots: failed, retested and the
            // copy.
            Assert.Equal(3, new ShippingSampleRequestDetail.QueryTotalPassFail { IPOFabricMasterGroupId = group, FinalResult = false }.PrepairAndGet().Count);

            // Found by id and joined through lot, group, master, unit and partners; WorkType must
            // match the master's Bulk.
            var skips = new SkipShippingSampleRequest.DataSource { WorkType = WorkTypes.Bulk, SkipShippingSampleRequestId = skip.SkipShippingSampleRequestId }.PrepairAndGet();
            var s = Assert.Single(skips);
            // Here UnitName is the unit's Code, while the request list shows its Name; there is no
            // approver, so that name is null.
            Assert.Equal(("M58", "F1", "Meter 58", "Buyer 58", "Mill 58", "qa59", null, "Rejected"), (s.IPOFabricMasterCode, s.LOT, s.UnitName, s.CustomerName, s.SupplierName, s.RejectedByUserName, s.ApprovedByUserName, s.StatusName));
            // The same id with WorkType Sample finds nothing.
            Assert.Empty(new SkipShippingSampleRequest.DataSource { WorkType = WorkTypes.Sample, SkipShippingSampleRequestId = skip.SkipShippingSampleRequestId }.PrepairAndGet());
        }

        /// <summary>
        /// Builds one Bulk master coded M58 with a supplier, a customer and a unit whose names do
        /// not depend on the company, so both shipping-sample facts expect the same strings. Its
        /// two groups share shadeband, partners and unit and differ only by LDCode, L58 and L58X.
        /// Returns the first group, the second group and the supplier.
        /// </summary>
        private static (int Group, int Other, int Supplier) SampleGroups(int company)
        {
            var supplier = Partner(company, "Mill 58");
            var customer = Partner(company, "Buyer 58");
            var unit = new Unit { CompanyId = company, Code = "Meter 58", Name = "Meter", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric };
            unit.Insert();
            var master = new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = "M58", WorkType = WorkTypes.Bulk };
            master.Insert();
            int Add(string ldCode)
            {
                var group = new IpoFabricMasterGroup { IPOFabricMasterId = master.IPOFabricMasterId, LDCode = ldCode, LDShadeband = "B", SupplierPartnerId = supplier, CustomerPartnerId = customer, UnitId = unit.UnitId };
                group.Insert();
                return group.IPOFabricMasterGroupId;
            }

            return (Add("L58"), Add("L58X"), supplier);
        }

        private static int Request(int company, int group, ShippingSampleStatus status, int sender)
        {
            // The code is SS plus the next counter value; a sender of 0 means no QA user.
            var request = new ShippingSampleRequest { CompanyId = company, IPOFabricMasterGroupId = group, ShippingSampleRequestCode = "SS-" + ++order, QAStatus = status, SentQAByUserId = sender };
            request.Insert();
            return request.ShippingSampleRequestId;
        }

        private static int Lot(int request, int group, string lot, decimal? qty, Action<ShippingSampleRequestDetail> set)
        {
            // The callback, if any, runs before Insert, so it can set results, parent, child, copy
            // or send flags.
            var detail = new ShippingSampleRequestDetail { ShippingSampleRequestId = request, IPOFabricMasterGroupId = group, LOT = lot, QtyLOT = qty };
            set?.Invoke(detail);
            detail.Insert();
            return detail.ShippingSampleRequestDetailId;
        }

        /// <summary>
        /// Carries the five values the interface asks for, which UpdateCosting takes.
        /// </summary>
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
            // Binds four ids as @p0 to @p3 and orders by id, so results follow the order in which
            // the lines were inserted. A database null becomes null and anything else its string
            // form, so each expected array is compared as strings.
            return SqlServerReplacement.Rows($"SELECT {value} FROM [ERP.IPO.Fabrics.Items] WHERE IPOFabricItemId IN (@p0, @p1, @p2, @p3) ORDER BY IPOFabricItemId", lines.Cast<object>().ToArray())
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0] is DBNull ? null : Convert.ToString(r[0]));
        }

        private static int Order(int company, string code)
        {
            // A PO with its code, CFC- plus the code, Bulk work type, partner and season 1, and a
            // ReceiveDate one year ahead.
            var po = new PurchaseOrder { CompanyId = company, Code = code, CFC = "CFC-" + code, PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, ReceiveDate = DateTime.Now.AddYears(1) };
            po.Insert();
            return po.PurchaseOrderId;
        }

        private static int Style(int company, int po, string sku)
        {
            // A style of the PO named after its SKU; returns its id.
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
            // Status and a counter-based code are set first, then the callback may change any
            // field before Insert; a po of 0 leaves the line without a PO.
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
            // The second argument is stored as the group's FabricSupplierCode.
            var group = new IpoFabricMasterGroup { IPOFabricMasterId = master, FabricSupplierCode = fabric };
            group.Insert();
            return group.IPOFabricMasterGroupId;
        }

        private static int Detail(int company, int group, int style, int line, string pantone, int styleFabric = 0)
        {
            // A line of 0 leaves the detail without a PO line; styleFabric defaults to 0 and is
            // set only where the actual lab-dip updates need it.
            var detail = new IpoFabricMasterGroupDetail { CompanyId = company, IPOFabricMasterGroupId = group, StyleId = style, IPOFabricItemId = line, Pantone = pantone, StyleFabricId = styleFabric };
            detail.Insert();
            return detail.IPOFabricMasterGroupDetailId;
        }
    }
}
