/*
 * Runs the purchase-order style entities' data sources, queries and updates against the SQL Server
 * replacement and checks what they join, filter, order and write. Each test inserts its rows with
 * Insert, giving them a company number no other test here shares, then reads them back by calling
 * PrepairAndGet or GetDetails on DataSource, Query or ForStyle objects and compares fields. Order,
 * ConfigFabric and Supplied build the orders and fabric master data that several tests need, and
 * Trims builds the trim graph that the four trim tests start from. Where an Update is checked,
 * Rows reads the stored columns with raw SQL, so the expectation rests on the table rather than on
 * the entity in memory. The Database collection stops xUnit from running these tests in parallel
 * with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Business.Entities;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.CMP;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.POM;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Enums.ERP;
using Core.DataBase.ADOProvider;
using Xunit;
using ConfigSize = Core.Business.Entities.ERP.Configs.Size;
using Status = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status;
using Style = Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
using Technical = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Technical;
using static Core.Tests.SqlServerReplacement;

namespace Core.Tests.Database
{
    /// <summary>Styles, their fabrics, technical work and trims, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class StylesTests
    {
        /// <summary>
        /// Builds a purchase order with partner and season ids fixed at 1, a bulk work type and a
        /// receive date two months ahead. The CFC is the code with a CFC- prefix, so code PO-473
        /// gives CFC-PO-473, which the trim-list report test searches on. CreatedDate stays null
        /// unless a date is passed, and the MCR test passes dates to check its range filter.
        /// </summary>
        private static PurchaseOrder Order(int company, string code, POStatus state = POStatus.Draft, DateTime? created = null)
        {
            return Insert(new PurchaseOrder
            {
                CompanyId = company, Code = code, CFC = "CFC-" + code, PartnerId = 1, SeasonId = 1, WorkType = WorkTypes.Bulk, State = state,
                ReceiveDate = DateTime.Today.AddMonths(2), CreatedDate = created,
            });
        }

        /// <summary>
        /// Inserts a master fabric with the given code and every lookup id set to 1. The code comes
        /// back as FabricCode and, joined with a partner code, as FabricCodeBySupplier values such
        /// as FAB-01-SUP.
        /// </summary>
        private static Fabric ConfigFabric(int company, string code)
        {
            return Insert(new Fabric
            {
                CompanyId = company, Code = code, Name = "Fabric " + code, KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, Weight = 180,
                UnitId = 1, WeaveParameterId = 1, FabricColorId = 1,
            });
        }

        /// <summary>A supplier's fabric whose last approved request gives the name and cut width the style rows show.</summary>
        private static Fabric.FabricSupplier Supplied(int company, Fabric fabric, Partner partner, string code, decimal cutWidth)
        {
            // The request gets the caller's cut width, shrinkage 3 and the name Approved plus the
            // code. The supplier row below gets cut width 1, shrinkage 5 and the name Supplier row
            // plus the code. Because the two rows differ, each expected value shows which row a
            // view read: the rating test expects cut width 150 and the Approved name from the
            // request but shrinkage 5 from the supplier row, while the style fabric lists expect
            // the Supplier row name.
            var request = Insert(new Fabric.FabricSupplierRequest
            {
                CompanyId = company, FabricSupplierRequestCode = "REQ-" + code, Name = "Approved " + code, FabricId = fabric.FabricId, PartnerId = partner.PartnerId,
                NationalityId = 1, CutWidth = cutWidth, MOC = 100, PriceQuotedDate = DateTime.Today, Shrinkage = 3,
            });
            // The request is inserted first because the supplier row stores its generated id in
            // LastApprovedRequestId.
            return Insert(new Fabric.FabricSupplier
            {
                CompanyId = company, FabricSupplierCode = code, Name = "Supplier row " + code, FabricId = fabric.FabricId, PartnerId = partner.PartnerId, NationalityId = 1,
                CutWidth = 1, MOC = 100, PriceQuotedDate = DateTime.Today, Shrinkage = 5, LastApprovedRequestId = request.FabricSupplierRequestId,
            });
        }

        /// <summary>A style's trims and the master data they point at.</summary>
        private sealed class Trims
        {
            /// <summary>
            /// Public fields let the tests reach the ids of the rows the constructor made, above
            /// all Order, Style, Zip and Label.
            /// </summary>
            public Partner Partner;
            public Unit Unit;
            public Trim Trim;
            public Trim.TrimSupplier Supplier;
            public PurchaseOrder Order;
            public Style Style;
            public Style.Trim Zip;
            public Style.Trim Label;

            /// <summary>
            /// Builds the lookups, then the trim, its approved request and its supplier row, then
            /// an order with a reference style and a working style, and last the two style trims.
            /// Each insert takes ids from an earlier one, so the steps must stay in this order.
            /// Codes carry the company number, so Trims(470) gives TR-470, ZIPCO-470 and PO-470,
            /// and the expected strings in the trim tests are built from them.
            /// </summary>
            public Trims(int company)
            {
                Partner = Insert(new Partner { CompanyId = company, Code = "ZIPCO", Name = "Zipper Co" });
                var group = Insert(new Trim.Group { CompanyId = company, Name = "Zips" });
                var nomination = Insert(new Trim.Nomination { CompanyId = company, Name = "By buyer" });
                var composition = Insert(new Trim.TrimComposition { CompanyId = company, Code = "MET", Name = "Metal" });
                // The IsTrimList flag set on this kind is what the trim-list report row is
                // expected to show as IsTrimList true.
                var kind = Insert(new Trim.KindOfTrim { CompanyId = company, Name = "Closure", IsTrimList = true });
                var type = Insert(new Trim.TypeOfTrim { CompanyId = company, KindOfTrimId = kind.KindOfTrimId, Name = "Zip" });
                // PCS is the unit code that the trim, rating and rating-detail views are expected
                // to show for the zip.
                Unit = Insert(new Unit { CompanyId = company, Code = "PCS", Name = "Pieces", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
                var fabricType = Insert(new Fabric.FabricType { CompanyId = company, Name = "Body" });
                Trim = Insert(new Trim
                {
                    CompanyId = company, Code = "TR-" + company, KindOfTrimId = kind.KindOfTrimId, TypeOfTrimId = type.TypeOfTrimId, TrimCompositionId = composition.TrimCompositionId,
                    UnitId = Unit.UnitId, ColorId = 1, Dimension = "5 mm", Length = 20,
                });
                var request = Insert(new Trim.TrimSupplierRequest
                {
                    CompanyId = company, TrimSupplierRequestCode = "TSR-" + company, Name = "Approved zip", TrimId = Trim.TrimId, PartnerId = Partner.PartnerId, NationalityId = 1,
                    PriceQuotedDate = DateTime.Today,
                });
                Supplier = Insert(new Trim.TrimSupplier
                {
                    CompanyId = company, Name = "Supplier row", TrimCodeBySupplier = "ZIPCO-" + company, TrimId = Trim.TrimId, PartnerId = Partner.PartnerId, NationalityId = 1,
                    PriceQuotedDate = DateTime.Today, LastApprovedRequestId = request.TrimSupplierRequestId,
                });
                Order = Order(company, "PO-" + company);
                // This second style on the same order serves only as the zip's StyleReferenceId,
                // which the views show as StyleNoInternal_Ref, for example REF-470.
                var reference = Insert(new Style { CompanyId = company, PurchaseOrderId = Order.PurchaseOrderId, StyleNoInternal = "REF-" + company });
                Style = Insert(new Style { CompanyId = company, PurchaseOrderId = Order.PurchaseOrderId, StyleNoInternal = "ST-" + company, StyleName = "Parka", SkuNo = "SKU-" + company });
                // Zip fills every link the trim views join on, and it also sets
                // TrimTechnicalRatingId 5 and SentToBOM. So it shows the joined names, counts as
                // rated and is picked up by the sent-to-BOM filters.
                Zip = Insert(new Style.Trim
                {
                    CompanyId = company, StyleId = Style.StyleId, PurchaseOrderId = Order.PurchaseOrderId, Name = "Zip ext", ColorExt = "Black", DimensionExt = "No. 5", Dimension = "5 mm",
                    TrimGroupId = group.TrimGroupId, NominationId = nomination.TrimNominationId, TrimId = Trim.TrimId, TrimSupplierId = Supplier.TrimSupplierId, PartnerId = Partner.PartnerId,
                    StyleReferenceId = reference.StyleId, FabricTypeId = fabricType.FabricTypeId, TrimTechnicalRatingId = 5, SentToBOM = true, ItemCode = "IC-1",
                });
                // Label has only a name and AllowResentRating, which gives the views a row with
                // nothing to join. Its TrimCodeBySupplier is expected as an empty string and its
                // trim unit code as null.
                Label = Insert(new Style.Trim { CompanyId = company, StyleId = Style.StyleId, PurchaseOrderId = Order.PurchaseOrderId, Name = "Label", AllowResentRating = true });
            }
        }

        [Fact]
        public void Styles_are_listed_with_their_order_season_drop_and_lookups()
        {
            var color = Insert(new Color { CompanyId = 440, Code = "NVY", Name = "Navy", NameCode = "NVY - Navy", ColorRGB = "#000080" });
            var sizeType = Insert(new SizeType { CompanyId = 440, Code = "ALPHA", Name = "Alpha", NameCode = "ALPHA - Alpha" });
            var category = Insert(new StyleCategory { CompanyId = 440, Code = "JKT", Name = "Jacket" });
            var process = Insert(new ProcessType { Name = "Proto" });
            var drop = Insert(new Drop { CompanyId = 440, Code = "D1" });
            var season = Insert(new Season { CompanyId = 440, Code = "SS25", Name = "Spring 25" });
            var partner = Insert(new Partner { CompanyId = 440, Code = "NK", Name = "Nike" });
            var first = Order(440, "PO-440-A");
            var second = Order(440, "PO-440-B");
            // The dressed style fills every lookup that the listing joins, plain fills none, and
            // the third style sits on the second order with a partner. The created dates of 2024
            // and 2025 feed the Year filter below.
            var dressed = Insert(new Style
            {
                CompanyId = 440, PurchaseOrderId = first.PurchaseOrderId, SkuNo = "SKU-1", ColorId = color.ColorId, SizeTypeId = sizeType.SizeTypeId,
                StyleCategoryId = category.StyleCategoryId, ProcessTypeId = process.ProcessTypeId, DropId = drop.DropId, SeasonId = season.SeasonId,
                PartnerId = partner.PartnerId, CreatedDate = new DateTime(2024, 5, 1),
            });
            var plain = Insert(new Style { CompanyId = 440, PurchaseOrderId = first.PurchaseOrderId, SkuNo = "SKU-2", CreatedDate = new DateTime(2025, 1, 1) });
            Insert(new Style { CompanyId = 440, PurchaseOrderId = second.PurchaseOrderId, SkuNo = "SKU-3", PartnerId = partner.PartnerId });

            // The order filter leaves SKU-3 out, and the SkuNo ordering fixes the row order so the
            // rows can be indexed.
            var ofFirst = new Style.DataSource { CompanyId = 440, PurchaseOrderId = first.PurchaseOrderId, FieldOrder = "SkuNo" }.PrepairAndGet();

            Assert.Equal(new[] { "SKU-1", "SKU-2" }, ofFirst.Select(s => s.SkuNo));
            var s1 = ofFirst[0];
            Assert.Equal(new[] { "Navy", "NVY", "#000080", "NVY - Navy", "Alpha", "ALPHA - Alpha", "Jacket", "Proto", "D1", "PO-440-A", "SS25" },
                new[] { s1.ColorName, s1.ColorCode, s1.ColorRGB, s1.ColorNameCode, s1.SizeTypeName, s1.SizeTypeNameCode, s1.StyleCategoryName, s1.ProcessTypeName, s1.DropCode, s1.POCode, s1.SeasonCode });
            // With the order filter the dressed style's row carries no partner name even though it
            // has a partner. The ExcludeStyleId listing below is expected to fill the same name as
            // Nike.
            Assert.Null(s1.PartnerName);
            // The plain style has no lookups, so its joined names are null, yet POCode still comes
            // from its order.
            Assert.Equal(new string[] { null, null, "PO-440-A" }, new[] { ofFirst[1].ColorName, ofFirst[1].DropCode, ofFirst[1].POCode });

            // ExcludeStyleId drops plain across both orders, which leaves SKU-1 from the first
            // order and SKU-3 from the second.
            var others = new Style.DataSource { CompanyId = 440, ExcludeStyleId = plain.StyleId, FieldOrder = "SkuNo" }.PrepairAndGet();
            Assert.Equal(new[] { "SKU-1", "SKU-3" }, others.Select(s => s.SkuNo));
            Assert.Equal("Nike", others[0].PartnerName);

            // Year 2024 matches only the style created on 1 May 2024: plain was created in 2025
            // and SKU-3 sets no created date.
            Assert.Equal(new[] { dressed.StyleId }, new Style.DataSource { CompanyId = 440, Year = 2024 }.PrepairAndGet().Select(s => s.StyleId));
            // KeySearch matches the order code PO-440-B and so finds the style on the second
            // order. Total is read after PrepairAndGet has run and reports that single match.
            var searched = new Style.DataSource { CompanyId = 440, KeySearch = "PO-440-B" };
            Assert.Equal(new[] { "SKU-3" }, searched.PrepairAndGet().Select(s => s.SkuNo));
            Assert.Equal(1, searched.Total);
        }

        [Fact]
        public void The_mcr_report_lists_styles_of_existing_orders_by_the_order_filters()
        {
            var partner = Insert(new Partner { CompanyId = 441, Code = "AD", Name = "Adidas" });
            var march = Order(441, "PO-441-MAR", POStatus.Approved, new DateTime(2025, 3, 10));
            var april = Order(441, "PO-441-APR", POStatus.Draft, new DateTime(2025, 4, 10));
            var rejected = Order(441, "PO-441-REJ", POStatus.Reject, new DateTime(2025, 3, 20));
            // Company 441 spreads its styles over orders with different states, created dates,
            // work types and partners, so each filter below keeps a different subset.
            Insert(new Style { CompanyId = 441, PurchaseOrderId = march.PurchaseOrderId, SkuNo = "MAR", PartnerId = partner.PartnerId, WorkType = WorkTypes.Bulk });
            Insert(new Style { CompanyId = 441, PurchaseOrderId = april.PurchaseOrderId, SkuNo = "APR", PartnerId = partner.PartnerId, WorkType = WorkTypes.Sample });
            Insert(new Style { CompanyId = 441, PurchaseOrderId = rejected.PurchaseOrderId, SkuNo = "REJ", WorkType = WorkTypes.Bulk });
            // PurchaseOrderId 999999 points at no inserted order, and none of the report results
            // below is expected to contain NO-ORDER.
            Insert(new Style { CompanyId = 441, PurchaseOrderId = 999999, SkuNo = "NO-ORDER", WorkType = WorkTypes.Bulk });
            var oneil = Order(441, "PO-441-ON", POStatus.Approved, new DateTime(2025, 5, 1));
            // The CFC is rewritten after the insert and saved with Update, so the external-number
            // filter below has an apostrophe to match.
            oneil.CFC = "O'NEIL_BULK";
            oneil.Update();
            Insert(new Style { CompanyId = 441, PurchaseOrderId = oneil.PurchaseOrderId, SkuNo = "ON", WorkType = WorkTypes.Bulk });

            // Sets company 441 and SkuNo ordering on each report and returns the SKUs, so each
            // assert compares a sorted list.
            Func<Style.McrReportDataSource, IEnumerable<string>> skus = report =>
            {
                report.CompanyId = 441;
                report.FieldOrder = "SkuNo";
                return report.PrepairAndGet().Select(s => s.SkuNo);
            };

            // With no filters the report gives the four styles whose orders exist, sorted as APR,
            // MAR, ON, REJ.
            Assert.Equal(new[] { "APR", "MAR", "ON", "REJ" }, skus(new Style.McrReportDataSource()));
            // The range from 1 to 31 March keeps the orders created on 10 March and 20 March,
            // whatever their state, which gives MAR and REJ.
            Assert.Equal(new[] { "MAR", "REJ" }, skus(new Style.McrReportDataSource { FromDate = new DateTime(2025, 3, 1), ToDate = new DateTime(2025, 3, 31) }));
            // Excluding Reject and Draft removes REJ and APR, leaving the styles of the two
            // approved orders.
            Assert.Equal(new[] { "MAR", "ON" }, skus(new Style.McrReportDataSource { ExcludeStatus = new List<POStatus> { POStatus.Reject, POStatus.Draft } }));
            Assert.Equal(new[] { "APR" }, skus(new Style.McrReportDataSource { WorkType = WorkTypes.Sample }));
            // The padded, lower-case text with an apostrophe is expected to match the order whose
            // CFC is O'NEIL_BULK and nothing else.
            Assert.Equal(new[] { "ON" }, skus(new Style.McrReportDataSource { PurchaseOrderExternal = " o'neil " }));
            // The partner filter keeps the two styles given the partner Adidas; REJ and ON have
            // none.
            Assert.Equal(new[] { "APR", "MAR" }, skus(new Style.McrReportDataSource { PartnerId = partner.PartnerId }));
            // PurchaseOrderIdInternal narrows the report to the March order's single style, whose
            // PartnerName is joined from its partner.
            var one = new Style.McrReportDataSource { CompanyId = 441, PurchaseOrderIdInternal = march.PurchaseOrderId }.PrepairAndGet().Single();
            Assert.Equal(("MAR", "Adidas"), (one.SkuNo, one.PartnerName));
        }

        [Fact]
        public void Sizes_of_an_order_or_a_style_come_in_the_configured_size_order_with_their_totals()
        {
            // Small has Stt 2 and Medium has Stt 1, the reverse of insert order. The expected M
            // before S therefore shows that sizes follow Stt rather than id.
            var small = Insert(new ConfigSize { CompanyId = 442, Code = "S", Name = "Small", SizeTypeId = 1, Stt = 2 });
            var medium = Insert(new ConfigSize { CompanyId = 442, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 1 });
            var order = Order(442, "PO-442");
            var first = Insert(new Style { CompanyId = 442, PurchaseOrderId = order.PurchaseOrderId, SkuNo = "SKU-1" });
            var second = Insert(new Style { CompanyId = 442, PurchaseOrderId = order.PurchaseOrderId, SkuNo = "SKU-2" });
            // Worked totals for these rows: Small on the first style is 10 plus extra 2, expected
            // 12. Medium on the second style has only extra 5, expected 5. Medium on the first
            // style has neither, expected null rather than zero.
            Insert(new Style.Size { PurchaseOrderId = order.PurchaseOrderId, StyleId = first.StyleId, SizeId = small.SizeId, Quantity = 10, Extra = 2 });
            Insert(new Style.Size { PurchaseOrderId = order.PurchaseOrderId, StyleId = first.StyleId, SizeId = medium.SizeId });
            Insert(new Style.Size { PurchaseOrderId = order.PurchaseOrderId, StyleId = second.StyleId, SizeId = medium.SizeId, Extra = 5 });

            var ofOrder = new Style.Size().GetDetails(order.PurchaseOrderId);

            Assert.Equal(new[] { "M", "M", "S" }, ofOrder.Select(s => s.SizeCode));
            Assert.Equal("Small", ofOrder[2].SizeName);
            // Sorting by Total, with null taken as 0, fixes the order of the three totals, so the
            // assert does not depend on how the two M rows come back.
            Assert.Equal(new decimal?[] { null, 5m, 12m }, ofOrder.OrderBy(s => s.Total ?? 0).Select(s => s.Total));

            var ofFirst = new Style.Size.ForStyle().GetDetails(first.StyleId);
            // For one style, OrderIndexSize numbers the sizes from 1 in Stt order: Medium is 1 and
            // Small is 2.
            Assert.Equal(new[] { (1, "M"), (2, "S") }, ofFirst.Select(s => (s.OrderIndexSize, s.SizeCode)));
            // The StyleIds list reads the sizes of both styles, two plus one, which gives 3.
            Assert.Equal(3, new Style.Size.ForStyle.DataSource { StyleIds = new List<int> { first.StyleId, second.StyleId } }.PrepairAndGet().Count);
        }

        [Fact]
        public void Styles_and_boards_online_leave_out_uninspected_rows_until_the_order_is_inspected_again()
        {
            var partner = Insert(new Partner { CompanyId = 443, Code = "PU", Name = "Puma" });
            var season = Insert(new Season { CompanyId = 443, Code = "AW25", Name = "Autumn 25" });
            var approver = Insert(new User { CompanyId = 443, UserName = "ann", FullName = "Ann Approver" });
            var order = Order(443, "PO-443");
            // Each online style links a partner, a season and an approving user. The NO-PARTNER
            // style gets PartnerId 0 and is expected in none of the online lists below.
            Func<string, bool, Style.Online> online = (sku, unInspect) => Insert(new Style.Online
            {
                CompanyId = 443, PurchaseOrderId = order.PurchaseOrderId, SkuNo = sku, PartnerId = sku == "NO-PARTNER" ? 0 : partner.PartnerId, SeasonId = season.SeasonId,
                ApprovedUserId = approver.UserId, WorkType = WorkTypes.Bulk, UnInspect = unInspect,
            });
            var inspected = online("INSPECTED", false);
            var uninspected = online("UNINSPECTED", true);
            online("NO-PARTNER", false);
            // Board rows are made for the inspected and uninspected styles only, and each copies
            // its style's UnInspect flag.
            foreach (var style in new[] { inspected, uninspected })
            {
                Insert(new Style.BoardOnline { StyleId = style.StyleId, CompanyId = 443, PurchaseOrderId = order.PurchaseOrderId, UnInspect = style.UnInspect });
            }

            // Both helpers set company 443 and a fixed ordering before reading, and return SKUs or
            // style ids.
            Func<Style.Online.DataSource, IEnumerable<string>> skus = source =>
            {
                source.CompanyId = 443;
                source.FieldOrder = "SkuNo";
                return source.PrepairAndGet().Select(s => s.SkuNo);
            };
            Func<Style.BoardOnline.DataSource, IEnumerable<int>> boards = source =>
            {
                source.CompanyId = 443;
                source.FieldOrder = "StyleId";
                return source.PrepairAndGet().Select(b => b.StyleId);
            };

            // Without an order filter only INSPECTED comes back: UNINSPECTED is flagged and
            // NO-PARTNER has no partner.
            Assert.Equal(new[] { "INSPECTED" }, skus(new Style.Online.DataSource()));
            // With the order given, the uninspected style is listed too, while NO-PARTNER still is
            // not.
            Assert.Equal(new[] { "INSPECTED", "UNINSPECTED" }, skus(new Style.Online.DataSource { PurchaseOrderId = order.PurchaseOrderId }));
            var shown = new Style.Online.DataSource { CompanyId = 443, StyleIds = new List<int> { inspected.StyleId } }.PrepairAndGet().Single();
            // The joined fields hold names rather than ids, and WorkTypeName is the name of the
            // Bulk work type.
            Assert.Equal(("Puma", "Autumn 25", "Ann Approver", "Bulk"), (shown.PartnerName, shown.SeasonName, shown.ApprovedFullName, shown.WorkTypeName));
            // Filtering boards by order ids leaves out the uninspected board row, yet asking by
            // that style's id returns it.
            Assert.Equal(new[] { inspected.StyleId }, boards(new Style.BoardOnline.DataSource { OrderIds = new List<int> { order.PurchaseOrderId } }));
            Assert.Equal(new[] { uninspected.StyleId }, boards(new Style.BoardOnline.DataSource { StyleId = uninspected.StyleId }));

            var db = new Style.Online.Db();
            // Flagging every style of the order as uninspected empties the online list. The board
            // list is unchanged, which shows that this call leaves board rows alone.
            db.UpdateUnInspectByPurchaseOrderId(order.PurchaseOrderId, true);
            Assert.Empty(skus(new Style.Online.DataSource()));
            Assert.Equal(new[] { inspected.StyleId }, boards(new Style.BoardOnline.DataSource()));

            // This call is expected to clear the flag on both the styles and the boards and to
            // stamp each board's ReceivedDate. NO-PARTNER still stays out of the online list.
            db.UpdateUnInspectAndReceivedDateOfBoardByPurchaseOrderId(order.PurchaseOrderId, false);
            Assert.Equal(new[] { "INSPECTED", "UNINSPECTED" }, skus(new Style.Online.DataSource()));
            var received = new Style.BoardOnline.DataSource { CompanyId = 443 }.PrepairAndGet();
            Assert.Equal(new[] { inspected.StyleId, uninspected.StyleId }, received.Select(b => b.StyleId).OrderBy(id => id));
            // ReceivedDate is checked against a window of one minute either side of now, so a
            // stamp taken from the clock passes without an exact time.
            Assert.All(received, b => Assert.InRange(b.ReceivedDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)));
        }

        [Fact]
        public void Styles_for_reference_show_the_fabrics_whose_latest_lab_dip_is_finished()
        {
            var partner = Insert(new Partner { CompanyId = 444, Code = "UA", Name = "Under Armour" });
            var fabricType = Insert(new Fabric.FabricType { CompanyId = 444, Name = "Shell" });
            var shadeband = Insert(new Shadeband { Name = "Option B" });
            var order = Order(444, "PO-444");
            var first = Insert(new Style { CompanyId = 444, PurchaseOrderId = order.PurchaseOrderId, SkuNo = "SKU-1", PartnerId = partner.PartnerId });
            var second = Insert(new Style { CompanyId = 444, PurchaseOrderId = order.PurchaseOrderId, SkuNo = "SKU-2", PartnerId = partner.PartnerId });
            // Makes three style fabrics, all of type Shell: P-1 and P-2 on the first style and P-3
            // on the second.
            Func<Style, string, Style.Fabric> fabric = (style, pantone) => Insert(new Style.Fabric
            {
                CompanyId = 444, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, Name = "Fabric " + pantone, Pantone = pantone, FabricTypeId = fabricType.FabricTypeId,
            });
            var redone = fabric(first, "P-1");
            var finished = fabric(first, "P-2");
            var other = fabric(second, "P-3");
            // Inserts a lab dip for a fabric with the given purchasing state and customer status,
            // then sets its supplier pantone and sent date, and returns the dip id.
            Func<Style.Fabric, Status, Style.CustomerState, int, string, int> labDip = (f, state, customer, month, code) =>
            {
                var dip = Insert(new Style.Fabric.LabdipForBoard
                {
                    CompanyId = 444, StyleFabricId = f.StyleFabricId, StyleId = f.StyleId, PurchaseOrderId = order.PurchaseOrderId, State = state, CustomerStatus = customer,
                });
                // The raw UPDATE binds arguments by position: @p0 is the dip id, @p1 the code and
                // @p2 the first day of the given month in 2025, so the dips of one fabric differ
                // in date.
                SqlServerReplacement.Rows("UPDATE [ERP.PurchaseOrders.Styles.Fabrics.LabDips] SET PantoneOfSupplier = @p1, SentPurDate = @p2 WHERE StyleFabricLabDipId = @p0",
                    dip.StyleFabricLabDipId, code, new DateTime(2025, month, 1));
                return dip.StyleFabricLabDipId;
            };
            // P-1 gets a finished dip in January and a waiting one in February, and it is expected
            // to be absent from the rows.
            labDip(redone, Status.Finished, Style.CustomerState.None, 1, "LD-1A");
            labDip(redone, Status.Waiting, Style.CustomerState.None, 2, "LD-1B");
            // P-2's February dip is finished. Its March dip is still waiting but carries a
            // customer approval, and P-2's row is still expected to show LD-2 rather than LD-2X.
            var shown = labDip(finished, Status.Finished, Style.CustomerState.None, 2, "LD-2");
            labDip(finished, Status.Waiting, Style.CustomerState.Approve, 3, "LD-2X");
            // P-3 has a single finished dip, so it is listed.
            labDip(other, Status.Finished, Style.CustomerState.None, 1, "LD-3");
            // The shadeband is saved on the shown dip through Style.LabDip, and the row is
            // expected to show it as ShadeBandName.
            new Style.LabDip { StyleFabricLabDipId = shown, ShadebandId = shadeband.ShadebandId }.Update();

            var rows = new Style.ForReference.Query { CompanyId = 444, FieldOrder = "SkuNo" }.PrepairAndGet();

            // Ordered by SKU, P-2 of SKU-1 comes before P-3 of SKU-2.
            Assert.Equal(new[] { finished.StyleFabricId, other.StyleFabricId }, rows.Select(r => r.StyleFabricId));
            var row = rows[0];
            // The row joins style, order, partner, fabric type, dip and shadeband at once.
            // PurStatusName is the name of the Finished state.
            Assert.Equal(new object[] { "SKU-1", "PO-444", "Under Armour", "P-2", "Shell", "LD-2", "Option B", shown, Status.Finished, "Finished" },
                new object[] { row.SkuNo, row.POCode, row.PartnerName, row.Pantone, row.FabricTypeName, row.PantoneOfSupplier, row.ShadeBandName, row.StyleFabricLabDipId, row.PurStatus, row.PurStatusName });
            Assert.Equal(new[] { "SKU-2" }, new Style.ForReference.Query { CompanyId = 444, StyleId = second.StyleId }.PrepairAndGet().Select(r => r.SkuNo));
            // The order, fabric type and Finished filters together still keep both listed fabrics.
            Assert.Equal(2, new Style.ForReference.Query { CompanyId = 444, PurchaseOrderId = order.PurchaseOrderId, FabricTypeId = fabricType.FabricTypeId, PurStatus = Status.Finished }.PrepairAndGet().Count);
        }

        [Fact]
        public void Fabrics_of_a_style_are_listed_with_their_supplier_and_filters_and_request_counts_by_kind()
        {
            var fabricType = Insert(new Fabric.FabricType { CompanyId = 450, Name = "Shell" });
            var partner = Insert(new Partner { CompanyId = 450, Code = "SUP", Name = "Supplier A" });
            var nomination = Insert(new Fabric.FabricNomination { CompanyId = 450, Name = "Nominated" });
            var fabric = ConfigFabric(450, "FAB-01");
            var supplied = Supplied(450, fabric, partner, "FS-1", 148);
            var order = Order(450, "PO-450");
            var reference = Insert(new Style { CompanyId = 450, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "REF-1" });
            var style = Insert(new Style { CompanyId = 450, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "ST-1" });
            // Shell fills every link the fabric views join on, together with rating id 7,
            // SentToBOM and ApprovedLabDip. Lining fills none of them but sets HasSubstitute and
            // AllowResentRating.
            var shell = Insert(new Style.Fabric
            {
                CompanyId = 450, PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, Name = "Shell twill", FabricTypeId = fabricType.FabricTypeId, FabricId = fabric.FabricId,
                PartnerId = partner.PartnerId, FabricSupplierId = supplied.FabricSupplierId, FabricNominationId = nomination.FabricNominationId, Ref_StyleId = reference.StyleId,
                SentToBOM = true, ApprovedLabDip = true, StyleTechnicalRatingId = 7,
            });
            var lining = Insert(new Style.Fabric { CompanyId = 450, PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, Name = "Lining", HasSubstitute = true, AllowResentRating = true });
            // A third fabric sits on the reference style, so counts by order include it while
            // lists by style leave it out.
            Insert(new Style.Fabric { CompanyId = 450, PurchaseOrderId = order.PurchaseOrderId, StyleId = reference.StyleId, Name = "Other", FabricTypeId = fabricType.FabricTypeId });

            // GetDetails by order counts the fabrics of every style on it: shell, lining and the
            // reference style's fabric.
            Assert.Equal(3, new Style.Fabric().GetDetails(order.PurchaseOrderId).Count);
            // Lining has no fabric type, so the type filter leaves only shell.
            Assert.Equal(new[] { shell.StyleFabricId }, new Style.Fabric.DataSource { StyleId = style.StyleId, FabricTypeId = fabricType.FabricTypeId }.PrepairAndGet().Select(f => f.StyleFabricId));

            var listed = new Style.Fabric.ForStyle().GetDetails(style.StyleId).OrderBy(f => f.StyleFabricId).ToList();
            Assert.Equal(new[] { "Shell twill", "Lining" }, listed.Select(f => f.Name));
            var first = listed[0];
            // FabricNameOfSupplier here is the supplier row's name, not the approved request's.
            // FabricCodeBySupplier joins the fabric code and partner code with a hyphen, so FAB-01
            // and SUP give FAB-01-SUP.
            Assert.Equal(new[] { "Shell", "FAB-01", "Supplier A", "SUP", "Supplier row FS-1", "Nominated", "REF-1", "FAB-01-SUP" },
                new[] { first.FabricTypeName, first.FabricCode, first.PartnerName, first.PartnerCode, first.FabricNameOfSupplier, first.FabricNominationName, first.StyleNoInternal_Ref, first.FabricCodeBySupplier });
            // Without a fabric and partner, the code by supplier is an empty string rather than
            // null.
            Assert.Equal(string.Empty, listed[1].FabricCodeBySupplier);
            // ChangeSentToBOM is expected true for shell, which was inserted with SentToBOM.
            Assert.True(first.ChangeSentToBOM);
            // A fabric has a rating when one was made and it may not be sent again, as a trim has.
            Assert.Equal(new[] { true, false }, listed.Select(f => f.HasRating));

            // Sets the working style on each filter object, so the three filters below are checked
            // against shell and lining only.
            Func<Style.Fabric.ForStyle.DataSource, IEnumerable<string>> names = source =>
            {
                source.StyleId = style.StyleId;
                return source.PrepairAndGet().Select(f => f.Name);
            };
            Assert.Equal(new[] { "Shell twill" }, names(new Style.Fabric.ForStyle.DataSource { SentToBOM = true }));
            Assert.Equal(new[] { "Lining" }, names(new Style.Fabric.ForStyle.DataSource { HasSubstitute = true }));
            // ApprovedLabDip false matches lining, whose flag was never set, so an unset flag
            // counts as false.
            Assert.Equal(new[] { "Lining" }, names(new Style.Fabric.ForStyle.DataSource { ApprovedLabDip = false }));

            // Summary rows are inserted directly with their totals: two swatch rows in different
            // states and one development row.
            foreach (var (kind, state, total) in new[] { (KindOfRequest.SW, Status.Waiting, 3), (KindOfRequest.SW, Status.Finished, 2), (KindOfRequest.DE, Status.Waiting, 1) })
            {
                Insert(new Style.Fabric.Summary { CompanyId = 450, RequestKind = kind, State = state, Total = total });
            }

            // Only the SW rows come back, ordered by Total, each with its state name and
            // background colour; the DE row is left out.
            var swatches = new Style.Fabric.Summary.Query { CompanyId = 450, RequestKind = KindOfRequest.SW, FieldOrder = "Total" }.PrepairAndGet();
            Assert.Equal(new[] { ("Finished", "#00a65a", 2), ("Waiting", "#f39c12", 3) }, swatches.Select(x => (x.StateName, x.BgColor, x.Total)));
        }

        [Fact]
        public void Swatch_and_development_requests_of_a_fabric_are_listed_and_seen_on_the_board()
        {
            var fabricType = Insert(new Fabric.FabricType { CompanyId = 451, Name = "Lining" });
            var partner = Insert(new Partner { CompanyId = 451, Code = "MILL", Name = "Mill" });
            var fabric = ConfigFabric(451, "FAB-02");
            // These are two supplier rows of one fabric. Chosen, with cut width 152, is the
            // swatches' supplier. Recommended, with cut width 140, is the recommended supplier on
            // every swatch and development.
            var chosen = Supplied(451, fabric, partner, "FS-2", 152);
            var recommended = Supplied(451, fabric, partner, "FS-REC", 140);
            var sender = Insert(new User { CompanyId = 451, UserName = "mer", FullName = "Mia Merch" });
            // The order's partner is the mill, which the development list shows as POPartnerName.
            var order = Insert(new PurchaseOrder
            {
                CompanyId = 451, Code = "PO-451", CFC = "CFC-451", PartnerId = partner.PartnerId, SeasonId = 1, WorkType = WorkTypes.Sample, ReceiveDate = DateTime.Today.AddMonths(1),
            });
            var style = Insert(new Style { CompanyId = 451, PurchaseOrderId = order.PurchaseOrderId, StyleName = "Parka", StyleNoInternal = "ST-451" });
            // Each style fabric is named after its request type, which gives one Development
            // fabric and one Swatch fabric.
            Func<Style.Fabric.RequestTypes, Style.Fabric> styleFabric = type => Insert(new Style.Fabric
            {
                CompanyId = 451, PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, Name = type.ToString(), FabricTypeId = fabricType.FabricTypeId, RequestType = type,
            });
            var developed = styleFabric(Style.Fabric.RequestTypes.Development);
            var swatched = styleFabric(Style.Fabric.RequestTypes.Swatch);
            // Three swatches of the swatch fabric, in the states Waiting, Rejected and Finished.
            foreach (var (code, state) in new[] { ("SW-1", Status.Waiting), ("SW-2", Status.Rejected), ("SW-3", Status.Finished) })
            {
                Insert(new Style.Fabric.Swatch
                {
                    CompanyId = 451, StyleFabricId = swatched.StyleFabricId, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = code, State = state,
                    FabricId = fabric.FabricId, PartnerId = partner.PartnerId, FabricSupplierId = chosen.FabricSupplierId, RecommendFabricSupplierId = recommended.FabricSupplierId,
                });
            }

            // DEV-1 and DEV-2 belong to the development fabric and DEV-3 to the swatch fabric.
            // Only the rejected row gets a RejectedDate, today.
            foreach (var (fabricId, code, state) in new[] { (developed.StyleFabricId, "DEV-1", Status.Waiting), (developed.StyleFabricId, "DEV-2", Status.Rejected), (swatched.StyleFabricId, "DEV-3", Status.Waiting) })
            {
                Insert(new Style.Fabric.Development
                {
                    CompanyId = 451, StyleFabricId = fabricId, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = code, State = state, FabricTypeId = fabricType.FabricTypeId,
                    FabricId = fabric.FabricId, SentToPurByUserId = sender.UserId, RecommendFabricSupplierId = recommended.FabricSupplierId,
                    RejectedDate = state == Status.Rejected ? DateTime.Today : (DateTime?)null,
                });
            }

            // NotState Rejected leaves SW-1 and SW-3.
            Assert.Equal(new[] { "SW-1", "SW-3" }, new Style.Fabric.Swatch.Query { StyleFabricId = swatched.StyleFabricId, NotState = Status.Rejected }.PrepairAndGet().Select(w => w.RequestCode).OrderBy(c => c));
            var swatch = new Style.Fabric.Swatch.ForStyle().GetDetails(style.StyleId).OrderBy(w => w.RequestCode).First();
            // The first swatch by code shows the chosen supplier row's name and the recommended
            // supplier's code FS-REC. FabricCodeBySupplier joins FAB-02 and MILL.
            Assert.Equal(new[] { "FAB-02", "Mill", "Supplier row FS-2", "FAB-02-MILL", "FS-REC", "Waiting" },
                new[] { swatch.FabricCode, swatch.PartnerName, swatch.FabricNameOfSupplier, swatch.FabricCodeBySupplier, swatch.FabricSupplierCode, swatch.StateName });
            // CutWidth is a string on this row, so it is parsed with the invariant culture. Its
            // value is the 152 from the chosen supplier's approved request, not the 1 on the
            // supplier row.
            Assert.Equal(152m, decimal.Parse(swatch.CutWidth, System.Globalization.CultureInfo.InvariantCulture));

            // The development list holds development requests only, of the fabrics asked for development.
            var developments = new Style.Fabric.Development.DataSource { CompanyId = 451, FieldOrder = "RequestCode" }.PrepairAndGet();
            Assert.Equal(new[] { "DEV-1", "DEV-2" }, developments.Select(d => d.RequestCode));
            var dev = developments[0];
            Assert.Equal(new object[] { "Lining", "FAB-02", "Parka", "ST-451", "PO-451", "Mia Merch", "Mill", "Waiting" },
                new object[] { dev.FabricTypeName, dev.FabricCode, dev.StyleName, dev.StyleNoInternal, dev.PurchaseOrderCode, dev.SentToPurByUserName, dev.POPartnerName, dev.StateName });
            // The state filter on the development list keeps only the rejected DEV-2.
            Assert.Equal(new[] { "DEV-2" }, new Style.Fabric.Development.DataSource { CompanyId = 451, State = Status.Rejected }.PrepairAndGet().Select(d => d.RequestCode));
            // The query by development fabric with NotState Rejected leaves DEV-1.
            Assert.Equal(new[] { "DEV-1" }, new Style.Fabric.Development.Query { StyleFabricId = developed.StyleFabricId, NotState = Status.Rejected }.PrepairAndGet().Select(d => d.RequestCode));
            // The processing view and the ForStyle view take all three development rows of the
            // style, DEV-3 included. Each shows the fabric type and the recommended supplier's
            // code.
            Assert.Equal(3, new Style.Fabric.Development.ForProcess.DataSource { StyleId = style.StyleId }.PrepairAndGet().Count);
            var forStyle = new Style.Fabric.Development.ForStyle().GetDetails(style.StyleId);
            Assert.Equal(3, forStyle.Count);
            Assert.All(forStyle, d => Assert.Equal(("Lining", "FS-REC"), (d.FabricTypeName, d.FabricSupplierCode)));

            // Swatch board rows ordered by id come back in insert order with their states.
            var swatchBoard = new Style.Fabric.SwatchForBoard.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            Assert.Equal(new List<Status> { Status.Waiting, Status.Rejected, Status.Finished }, swatchBoard.OrderBy(b => b.StyleFabricSwatchId).Select(b => b.State).ToList());
            var developmentBoard = new Style.Fabric.DevelopmentForBoard.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            // Of the development board rows, only DEV-2 keeps a RejectedDate.
            Assert.Equal(new DateTime?[] { null, DateTime.Today, null }, developmentBoard.OrderBy(b => b.StyleFabricDevelopmentId).Select(b => b.RejectedDate));
            // One lab dip is added on the development fabric, so the lab dip board query returns a
            // single row.
            Insert(new Style.Fabric.LabdipForBoard { CompanyId = 451, StyleFabricId = developed.StyleFabricId, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, State = Status.Waiting });
            var labdip = new Style.Fabric.LabdipForBoard.DataSource { StyleId = style.StyleId }.PrepairAndGet().Single();

            // The customer's approval is written on a board row; the state only while it is still Waiting.
            labdip.CustomerStatus = Style.CustomerState.Approve;
            labdip.CustomerApprovedDate = DateTime.Today;
            Assert.Equal(1, labdip.Update());
            // The Finished board row gets a rejected customer status and the Rejected state. The
            // raw read below expects the state to stay Finished while the customer status is
            // stored.
            var board = swatchBoard.First(b => b.State == Status.Finished);
            board.CustomerStatus = Style.CustomerState.Reject;
            board.State = Status.Rejected;
            board.Update();
            // The stored row is read with raw SQL, so the check sees the table rather than the
            // entity in memory.
            var stored = SqlServerReplacement.Rows("SELECT State, CustomerStatus FROM [ERP.PurchaseOrders.Styles.Fabrics.Swatchs] WHERE StyleFabricSwatchId = @p0", board.StyleFabricSwatchId).Rows[0];
            Assert.Equal(((int)Status.Finished, (int)Style.CustomerState.Reject), (Convert.ToInt32(stored[0]), Convert.ToInt32(stored[1])));
            // Reading the lab dip back shows that both the approval and its date were stored.
            var approved = new Style.Fabric.LabdipForBoard.DataSource { StyleId = style.StyleId }.PrepairAndGet().Single();
            Assert.Equal((Style.CustomerState.Approve, DateTime.Today), (approved.CustomerStatus, approved.CustomerApprovedDate));
        }

        [Fact]
        public void Technical_requests_of_a_style_are_listed_with_their_ratings_and_moved_on_by_their_state()
        {
            var shell = Insert(new Fabric.FabricType { CompanyId = 460, Name = "Shell" });
            var partner = Insert(new Partner { CompanyId = 460, Code = "WV", Name = "Weaver" });
            var fabric = ConfigFabric(460, "FAB-46");
            var supplied = Supplied(460, fabric, partner, "FS-46", 150);
            var sender = Insert(new User { CompanyId = 460, UserName = "sam" });
            var merch = Insert(new User { CompanyId = 460, UserName = "meg" });
            // One artwork position is enough here; a panel below ties it to the first technical
            // request.
            var position = Insert(new ArtworkPosition { CompanyId = 460, Code = "FRT", Name = "Thân trước", NameEng = "Front", PomFeatureId = 1 });
            var order = Order(460, "PO-460");
            var style = Insert(new Style { CompanyId = 460, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "ST-460" });
            var other = Insert(new Style { CompanyId = 460, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "ST-461" });
            Func<Style, string, Style.Fabric> styleFabric = (s, name) => Insert(new Style.Fabric
            {
                CompanyId = 460, PurchaseOrderId = order.PurchaseOrderId, StyleId = s.StyleId, Name = name, Pantone = "P-" + name, FabricTypeId = shell.FabricTypeId,
            });
            var rated = styleFabric(style, "Rated");
            var unrated = styleFabric(style, "Unrated");
            // Each technical request records who sent it to technical and who sent it to
            // merchandising, and the listing shows those user names.
            Func<Style, Style.Fabric, string, Status, Technical> technical = (s, f, code, state) => Insert(new Technical
            {
                CompanyId = 460, StyleId = s.StyleId, PurchaseOrderId = order.PurchaseOrderId, StyleFabricId = f.StyleFabricId, RequestCode = code, State = state,
                SentToTechnicalByUserId = sender.UserId, SentToMerByUserId = merch.UserId,
            });
            // TR-1 waits on the rated fabric, TR-2 is accepted on the unrated one, and TR-3 is
            // finished on a fabric of the other style.
            var waiting = technical(style, rated, "TR-1", Status.Waiting);
            var accepted = technical(style, unrated, "TR-2", Status.Accepted);
            technical(other, styleFabric(other, "Other"), "TR-3", Status.Finished);
            // The rating belongs to TR-1 and links the fabric, the supplier row and the partner.
            var rating = Insert(new Technical.Rating
            {
                CompanyId = 460, StyleTechnicalId = waiting.StyleTechnicalId, StyleFabricId = rated.StyleFabricId, StyleId = style.StyleId, FabricTypeId = shell.FabricTypeId,
                FabricId = fabric.FabricId, FabricSupplierId = supplied.FabricSupplierId, PartnerId = partner.PartnerId, RatingValue = 1.25m,
            });
            rated.StyleTechnicalRatingId = rating.StyleTechnicalRatingId;
            // The rating id is saved on the rated fabric, and only that property's name is passed
            // to Update.
            rated.Update(nameof(Style.Fabric.StyleTechnicalRatingId));
            // One panel has a position and the other has none; only the one with a position is
            // expected from the artwork position list.
            Insert(new Technical.Panel { CompanyId = 460, StyleTechnicalId = waiting.StyleTechnicalId, ArtworkPositionId = position.ArtworkPositionId });
            Insert(new Technical.Panel { CompanyId = 460, StyleTechnicalId = waiting.StyleTechnicalId });

            // Sets the company and sorts the codes, so each assert compares a fixed list.
            Func<Technical.Query, IEnumerable<string>> codes = query =>
            {
                query.CompanyId = 460;
                return query.PrepairAndGet().Select(t => t.RequestCode).OrderBy(c => c);
            };
            Assert.Equal(new[] { "TR-1", "TR-2" }, codes(new Technical.Query { StyleId = style.StyleId, Statuses = new List<Status> { Status.Waiting, Status.Accepted, Status.Rejected } }));
            Assert.Equal(new[] { "TR-1" }, codes(new Technical.Query { StyleFabricId = rated.StyleFabricId }));
            // A status list holding only Finished, with no style given, finds TR-3 of the other
            // style.
            Assert.Equal(new[] { "TR-3" }, codes(new Technical.Query { Statuses = new List<Status> { Status.Finished } }));

            var listed = new Technical.ForStyle.DataSource { StyleId = style.StyleId, FieldOrder = "RequestCode" }.PrepairAndGet();
            Assert.Equal(new[] { "TR-1", "TR-2" }, listed.Select(t => t.RequestCode));
            // TR-1 shows the user names of both senders, the rating id, the fabric type, the
            // supplier row's name, IsActive true and the name of the Waiting state.
            Assert.Equal(new object[] { "sam", "meg", rating.StyleTechnicalRatingId, "Shell", "Supplier row FS-46", true, "Waiting" },
                new object[] { listed[0].SentToTechnicalByUserName, listed[0].SentToMerByUserName, listed[0].StyleTechnicalRatingId, listed[0].FabricTypeName, listed[0].FabricNameOfSupplier, listed[0].IsActive, listed[0].StateName });
            // TR-2's fabric is also of type Shell, yet with no rating its type name is null, its
            // rating id 0 and IsActive false, so these fields follow the rating rather than the
            // fabric.
            Assert.Equal((0, null, false), (listed[1].StyleTechnicalRatingId, listed[1].FabricTypeName, listed[1].IsActive));

            var positions = new Technical.ForArtworkPosition.DataSource { StyleId = style.StyleId, FabricTypeId = shell.FabricTypeId }.PrepairAndGet();
            Assert.Equal(new[] { (position.ArtworkPositionId, waiting.StyleTechnicalId, shell.FabricTypeId) }, positions.Select(p => (p.ArtworkPositionId, p.StyleTechnicalId, p.FabricTypeId)));
            // No fabric of the style has a substitute, so the HasSubstitute filter gives nothing.
            Assert.Empty(new Technical.ForArtworkPosition.DataSource { StyleId = style.StyleId, HasSubstitute = true }.PrepairAndGet());

            var ratings = new Technical.Rating.DataSource { CompanyId = 460, StyleTechnicalId = waiting.StyleTechnicalId }.PrepairAndGet();
            var r = ratings.Single();
            // The rating row takes shrinkage 5 from the supplier row but the name and cut width
            // 150 from its approved request. It also shows the code FAB-46-WV, the style fabric's
            // pantone and name, and the rating value 1.25.
            Assert.Equal(new object[] { "Weaver", "WV", "Shell", "FAB-46", "FAB-46-WV", 5m, "Approved FS-46", 150m, "P-Rated", "Rated", 1.25m },
                new object[] { r.PartnerName, r.PartnerCode, r.FabricTypeName, r.FabricCode, r.FabricCodeBySupplier, r.Shrinkage, r.FabricNameOfSupplier, r.CutWidth, r.Pantone, r.FabricNameExternal, r.RatingValue });
            // The style-level rating view repeats the request code and supplier data. The other
            // style has no rating, so its list is empty.
            var forStyle = new RatingForStyle.DataSource { StyleId = style.StyleId }.PrepairAndGet().Single();
            Assert.Equal(new object[] { "TR-1", "Weaver", "Approved FS-46", 150m, "Rated" }, new object[] { forStyle.RequestCode, forStyle.PartnerName, forStyle.FabricNameOfSupplier, forStyle.CutWidth, forStyle.FabricNameExternal });
            Assert.Empty(new RatingForStyle.DataSource { StyleId = other.StyleId }.PrepairAndGet());

            // A state is written back only while it is Waiting; the sent date always.
            var process = new Technical.ForProcess.Query { StyleId = style.StyleId }.PrepairAndGet().OrderBy(t => t.StyleTechnicalId).ToList();
            // The Waiting request gets a sent date, and the Accepted one is moved to Finished, a
            // state the stored row is expected not to take.
            process[0].SentMerDate = DateTime.Today;
            process[1].State = Status.Finished;
            process.ForEach(t => t.Update());
            // Reads the state, sent date and remark straight from the table in StyleTechnicalId
            // order, so row 0 is TR-1 and row 1 is TR-2.
            Func<DataRowCollection> stored = () => SqlServerReplacement.Rows("SELECT State, SentMerDate, Remark FROM [ERP.PurchaseOrders.Styles.Technicals] WHERE StyleId = @p0 ORDER BY StyleTechnicalId", style.StyleId).Rows;
            Assert.Equal(new object[] { (int)Status.Waiting, DateTime.Today, DBNull.Value }, stored()[0].ItemArray);
            Assert.Equal(new object[] { (int)Status.Accepted, DBNull.Value, DBNull.Value }, stored()[1].ItemArray);
            // The ForStyle row of TR-2 is expected to write its Waiting state and its remark over
            // the stored Accepted, while its date stays null.
            var row = listed[1];
            row.State = Status.Waiting;
            row.Remark = "Back to waiting";
            row.Update();
            Assert.Equal(new object[] { (int)Status.Waiting, DBNull.Value, "Back to waiting" }, stored()[1].ItemArray);
        }

        [Fact]
        public void Markers_and_panels_of_technical_requests_are_listed_by_request_and_by_style()
        {
            var feature = Insert(new Feature { CompanyId = 461, Code = "BODY", Name = "Body" });
            // Both positions share the feature Body, which the panel list by requests shows as
            // PomFeatureName.
            Func<string, string, ArtworkPosition> position = (code, name) => Insert(new ArtworkPosition { CompanyId = 461, Code = code, Name = name, NameEng = name + " (en)", PomFeatureId = feature.PomFeatureId });
            var front = position("FRT", "Front");
            var back = position("BCK", "Back");
            var order = Order(461, "PO-461");
            var style = Insert(new Style { CompanyId = 461, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "ST-461" });
            var first = Insert(new Technical { CompanyId = 461, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "TR-M1" });
            var second = Insert(new Technical { CompanyId = 461, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "TR-M2" });
            // The first request gets a marker with a file and a marker with only a description;
            // the second request gets one marker with a file.
            Insert(new Technical.Marker { CompanyId = 461, StyleTechnicalId = first.StyleTechnicalId, FilePath = "/markers/a.plt", FileName = "a.plt", DisplayOrder = 1 });
            Insert(new Technical.Marker { CompanyId = 461, StyleTechnicalId = first.StyleTechnicalId, Description = "No file yet" });
            Insert(new Technical.Marker { CompanyId = 461, StyleTechnicalId = second.StyleTechnicalId, FilePath = "/markers/c.plt", FileName = "c.plt" });
            // Panels of the first request: front with quantity 2, back with quantity 1, and one
            // with no position.
            Insert(new Technical.Panel { CompanyId = 461, StyleTechnicalId = first.StyleTechnicalId, ArtworkPositionId = front.ArtworkPositionId, PanelQty = 2 });
            Insert(new Technical.Panel { CompanyId = 461, StyleTechnicalId = first.StyleTechnicalId, ArtworkPositionId = back.ArtworkPositionId, PanelQty = 1 });
            Insert(new Technical.Panel { CompanyId = 461, StyleTechnicalId = first.StyleTechnicalId, PanelRemark = "No position" });

            var markers = new Technical.Marker().GetDetails(first.StyleTechnicalId).OrderBy(m => m.TechnicalMarkerId).ToList();
            Assert.Equal(new[] { "a.plt", null }, markers.Select(m => m.FileName));
            // A marker without a file is empty, whatever else it holds.
            Assert.Equal(new[] { false, true }, markers.Select(m => m.IsEmpty));
            var ofStyle = new MarkerForStyle.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            // Listed by style, all three markers come back, two of them with TR-M1.
            Assert.Equal(new[] { "TR-M1", "TR-M1", "TR-M2" }, ofStyle.Select(m => m.RequestCode).OrderBy(c => c));
            Assert.Equal(new[] { "c.plt" }, new MarkerForStyle.DataSource { StyleTechnicalId = second.StyleTechnicalId }.PrepairAndGet().Select(m => m.FileName));
            // Giving the style and only the first request's id returns that request's two markers.
            Assert.Equal(2, new MarkerForStyle.GetByListStyleTechnicalId { StyleId = style.StyleId, StyleTechnicalId = new List<int> { first.StyleTechnicalId } }.PrepairAndGet().Count);

            // Panels without an artwork position are not listed.
            var panels = new Technical.Panel().GetDetails(first.StyleTechnicalId).OrderBy(p => p.CutPanelCode).ToList();
            Assert.Equal(new[] { ("BCK", "Back", "Back (en)"), ("FRT", "Front", "Front (en)") }, panels.Select(p => (p.CutPanelCode, p.Name, p.NameEng)));
            // NotTakenCutPanelId leaves out the front panel, so the single row is the back panel
            // of TR-M1 with quantity 1.
            var forStyle = new PanelForStyle.DataSource { StyleId = style.StyleId, NotTakenCutPanelId = front.ArtworkPositionId }.PrepairAndGet().Single();
            Assert.Equal(("BCK", "TR-M1", 1m), (forStyle.CutPanelCode, forStyle.RequestCode, forStyle.PanelQty));
            // By request id list, the two positioned panels of the first request come back, each
            // with its position's feature name; the second request has no panels.
            var byList = new PanelForStyle.GetByListStyleTechnicalId { StyleTechnicalId = new List<int> { first.StyleTechnicalId, second.StyleTechnicalId } }.PrepairAndGet();
            Assert.Equal(new[] { "Body", "Body" }, byList.Select(p => p.PomFeatureName));
        }

        [Fact]
        public void Pom_and_cmp_sheets_of_a_style_are_listed_with_their_lines_in_entry_order()
        {
            var sizeType = Insert(new SizeType { CompanyId = 462, Code = "NUM", Name = "Numeric" });
            // Small has Stt 2 and Medium has Stt 1, so the docket rows number Medium before Small.
            var small = Insert(new ConfigSize { CompanyId = 462, Code = "S", Name = "Small", SizeTypeId = sizeType.SizeTypeId, Stt = 2 });
            var medium = Insert(new ConfigSize { CompanyId = 462, Code = "M", Name = "Medium", SizeTypeId = sizeType.SizeTypeId, Stt = 1 });
            var feature = Insert(new Feature { CompanyId = 462, Code = "SLV", Name = "Sleeve" });
            var kind = Insert(new GarmentKind { CompanyId = 462, Code = "TOP", Name = "Tops" });
            // The measuring point ties a feature to a garment kind, and the POM lines show their
            // codes and names.
            var point = Insert(new Feature.Detail { CompanyId = 462, PomFeatureId = feature.PomFeatureId, GarmentKindId = kind.GarmentKindId, Code = "A1", Description = "Sleeve length", MeasureDescription = "Shoulder to cuff" });
            var order = Order(462, "PO-462");
            // The style's size type is what the POM row reports as SizeTypeId.
            var style = Insert(new Style { CompanyId = 462, PurchaseOrderId = order.PurchaseOrderId, SizeTypeId = sizeType.SizeTypeId });
            var sent = Insert(new Technical.POM { CompanyId = 462, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "POM-1", SentToBOM = true, State = Status.Accepted });
            Insert(new Technical.POM { CompanyId = 462, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "POM-2", State = Status.Waiting });
            // The sent POM gets its lines out of Stt order, plus a third line whose
            // PomFeatureDetailId 999999 matches no inserted point.
            var second = Insert(new Technical.POM.Detail { StyleTechnicalPomId = sent.StyleTechnicalPomId, PomFeatureDetailId = point.PomFeatureDetailId, Stt = 2, Tolerance = "0.5" });
            var firstLine = Insert(new Technical.POM.Detail { StyleTechnicalPomId = sent.StyleTechnicalPomId, PomFeatureDetailId = point.PomFeatureDetailId, Stt = 1, Tolerance = "1" });
            Insert(new Technical.POM.Detail { StyleTechnicalPomId = sent.StyleTechnicalPomId, PomFeatureDetailId = 999999, Stt = 3 });
            // Size values: the Stt 1 line holds 60 for Small and 58 for Medium, and the Stt 2 line
            // holds 20 for Medium.
            foreach (var (detail, size, value) in new[] { (firstLine, small, "60"), (firstLine, medium, "58"), (second, medium, "20") })
            {
                Insert(new Technical.POM.Detail.Size { StyleTechnicalPomId = sent.StyleTechnicalPomId, StyleTechnicalPomDetailId = detail.StyleTechnicalPomDetailId, SizeId = size.SizeId, ValueRoot = value });
            }

            Assert.Equal(new[] { "POM-1", "POM-2" }, new Technical.POM().GetDetails(style.StyleId).Select(p => p.RequestCode).OrderBy(c => c));
            var toBom = new Technical.POM.DataSource { StyleId = style.StyleId, SentToBOM = true }.PrepairAndGet().Single();
            Assert.Equal(("POM-1", sizeType.SizeTypeId, "Accepted"), (toBom.RequestCode, toBom.SizeTypeId, toBom.StateName));
            Assert.Equal(new[] { "POM-2" }, new Technical.POM.DataSource { StyleId = style.StyleId, SentToBOM = false }.PrepairAndGet().Select(p => p.RequestCode));

            // Lines whose measuring point is missing are left out.
            var lines = new Technical.POM.Detail().GetDetails(sent.StyleTechnicalPomId);
            // Lines come in Stt order, so the Stt 1 line with tolerance 1 precedes the Stt 2 line
            // with 0.5 even though it was inserted second.
            Assert.Equal(new[] { "1", "0.5" }, lines.Select(l => l.Tolerance));
            Assert.Equal(("A1", "Sleeve length", "SLV", "Sleeve", "TOP", "Tops"), (lines[0].POMCode, lines[0].Description, lines[0].PomFeatureCode, lines[0].PomFeatureName, lines[0].GarmentKindCode, lines[0].GarmentKindName));
            Assert.Equal(3, new Technical.POM.Detail.Size().GetDetails(sent.StyleTechnicalPomId).Count);
            var forDocket = new Technical.POM.Detail.Size.DataSourceForCuttingDocket { StyleTechnicalPomId = sent.StyleTechnicalPomId }.PrepairAndGet();
            // Docket rows carry each size's Stt as SttSize. Sorting by SttSize and then by line id
            // gives 20 (Medium, on the line inserted first), then 58 (Medium, on the Stt 1 line),
            // then 60 (Small, whose Stt is 2).
            Assert.Equal(new[] { ("20", 1), ("58", 1), ("60", 2) }, forDocket.OrderBy(z => z.SttSize).ThenBy(z => z.StyleTechnicalPomDetailId).Select(z => (z.ValueRoot, z.SttSize)));

            var machine = Insert(new Machine { CompanyId = 462, Code = "SN", Name = "Single needle", MachineAreaId = 1 });
            var cmpFeature = Insert(new CmpFeature { CompanyId = 462, Code = "HEM", Name = "Hem" });
            // The operation timing ties a machine to a CMP feature, and the first CMP line shows
            // their names.
            var timing = Insert(new CmpOperationTiming { CompanyId = 462, Code = "T1", Name = "Hem sleeve", CmpOperationId = 1, CmpFeatureId = cmpFeature.CmpFeatureId, MachineId = machine.MachineId, CmpProductGroupId = 1 });
            // CMP-1 is waiting, has a total of 12.5 and is not sent to BOM; CMP-2 is finished and
            // sent.
            var cmp = Insert(new Technical.CMP { CompanyId = 462, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "CMP-1", State = Status.Waiting, TotalCMP = 12.5m });
            Insert(new Technical.CMP { CompanyId = 462, StyleId = style.StyleId, PurchaseOrderId = order.PurchaseOrderId, RequestCode = "CMP-2", State = Status.Finished, SentToBOM = true });
            // The line with only a remark has Stt 2 and the full line has Stt 1, so the full line
            // is expected first, with the remark-only line's names null.
            Insert(new Technical.CMP.Detail { StyleTechnicalCmpId = cmp.StyleTechnicalCmpId, Stt = 2, Remark = "Only a remark" });
            Insert(new Technical.CMP.Detail { StyleTechnicalCmpId = cmp.StyleTechnicalCmpId, Stt = 1, MachineId = machine.MachineId, CmpFeatureId = cmpFeature.CmpFeatureId, OperationTimingId = timing.OperationTimingId, QtyOfTiming = 0.4m });

            Assert.Equal(new[] { "CMP-1" }, new Technical.CMP.ForStyle.DataSource { StyleId = style.StyleId, SentToBOM = false }.PrepairAndGet().Select(c => c.RequestCode));
            var sheets = new Technical.CMP.ForStyle.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            Assert.Equal(2, sheets.Count);
            Assert.Equal(12.5m, sheets.Single(c => c.RequestCode == "CMP-1").TotalCMP);
            var cmpLines = new Technical.CMP.Detail().GetDetails(cmp.StyleTechnicalCmpId);
            Assert.Equal(new[] { ("Single needle", "Hem", "Hem sleeve"), (null, null, null) }, cmpLines.Select(l => (l.CmpMachineName, l.CmpFeatureName, l.OperationTimingName)));
            // A line with only a remark counts as empty.
            Assert.Equal(new[] { false, true }, cmpLines.Select(l => l.IsEmpty));
            // The processing view is expected to list CMP-2's Finished state before CMP-1's
            // Waiting one.
            Assert.Equal(new List<Status> { Status.Finished, Status.Waiting }, new Technical.CMP.ForProcess.DataSource { StyleId = style.StyleId }.PrepairAndGet().Select(c => c.State).ToList());
        }

        [Fact]
        public void Trims_of_a_style_are_listed_with_their_supplier_and_master_data()
        {
            // Builds company 470's trim graph: a zip with every link and a bare label.
            var t = new Trims(470);

            var trims = new Style.Trim().GetDetails(t.Style.StyleId).OrderBy(x => x.StyleTrimId).ToList();
            Assert.Equal(new[] { "Zip ext", "Label" }, trims.Select(x => x.Name));
            var zip = trims[0];
            // Each expected value comes from a different row that Trims built: the approved
            // request's name, the trim code, the group, nomination, partner, reference style,
            // composition, kind and type. TR-470-ZIPCO joins the trim and partner codes.
            Assert.Equal(new[] { "Approved zip", "TR-470", "Zips", "By buyer", "ZIPCO", "Zipper Co", "REF-470", "Metal", "Closure", "Zip", "TR-470-ZIPCO" },
                new[] { zip.TrimNameOfSupplier, zip.TrimCode, zip.TrimGroupName, zip.NominationName, zip.PartnerCode, zip.PartnerName, zip.StyleNoInternal_Ref,
                    zip.TrimCompositionName, zip.KindOfTrimName, zip.TypeOfTrimName, zip.TrimCodeBySupplier });
            Assert.Equal(string.Empty, trims[1].TrimCodeBySupplier);
            // A trim has a rating when one was made and it may not be sent again.
            Assert.Equal(new[] { true, false }, trims.Select(x => x.HasRating));
            // The order and trim filters together return only the zip.
            Assert.Equal(new[] { "Zip ext" }, new Style.Trim.DataSource { PurchaseOrderId = t.Order.PurchaseOrderId, StyleTrimId = t.Zip.StyleTrimId }.PrepairAndGet().Select(x => x.Name));

            var forStyle = new Style.Trim.ForStyle().GetDetails(t.Style.StyleId).OrderBy(x => x.StyleTrimId).ToList();
            // The ForStyle view adds the trim's unit code PCS and the fabric type Body.
            Assert.Equal(new[] { "Approved zip", "TR-470", "PCS", "Body", "Metal", "Closure", "Zip", "REF-470" },
                new[] { forStyle[0].TrimNameOfSupplier, forStyle[0].TrimCode, forStyle[0].TrimUnitCode, forStyle[0].FabricTypeName, forStyle[0].TrimCompositionName,
                    forStyle[0].KindOfTrimName, forStyle[0].TypeOfTrimName, forStyle[0].StyleNoInternal_Ref });
            // ChangeSentToBOM is true for the zip, which was inserted with SentToBOM.
            Assert.True(forStyle[0].ChangeSentToBOM);
            Assert.Null(forStyle[1].TrimUnitCode);
        }

        [Fact]
        public void Swatch_development_and_lab_dip_requests_of_a_trim_are_listed_and_moved_on()
        {
            var t = new Trims(471);
            // Swatches of the zip name the same supplier row as both the supplier and the
            // recommendation.
            Func<Status, string, Style.Trim.Swatch> swatch = (state, code) => Insert(new Style.Trim.Swatch
            {
                CompanyId = 471, StyleTrimId = t.Zip.StyleTrimId, StyleId = t.Style.StyleId, PurchaseOrderId = t.Order.PurchaseOrderId, RequestCode = code, State = state,
                TrimId = t.Trim.TrimId, PartnerId = t.Partner.PartnerId, TrimSupplierId = t.Supplier.TrimSupplierId, RecommendationTrimSupplierId = t.Supplier.TrimSupplierId,
            });
            swatch(Status.Waiting, "TSW-1");
            swatch(Status.Rejected, "TSW-2");
            Func<Status, string, Style.Trim.Development> development = (state, code) => Insert(new Style.Trim.Development
            {
                CompanyId = 471, StyleTrimId = t.Zip.StyleTrimId, StyleId = t.Style.StyleId, PurchaseOrderId = t.Order.PurchaseOrderId, RequestCode = code, State = state,
                RecommendationTrimSupplierId = t.Supplier.TrimSupplierId,
            });
            development(Status.Waiting, "TDV-1");
            development(Status.Rejected, "TDV-2");
            // Lab dips carry a QA state and a purchasing state separately: TLD-1 is waiting on
            // both, while TLD-2 failed QA and is finished by purchasing.
            Func<Style.QAStatus, Status, string, Style.Trim.LabDip> labDip = (state, purState, code) => Insert(new Style.Trim.LabDip
            {
                CompanyId = 471, StyleTrimId = t.Zip.StyleTrimId, StyleId = t.Style.StyleId, PurchaseOrderId = t.Order.PurchaseOrderId, RequestCode = code, State = state, PurState = purState,
            });
            labDip(Style.QAStatus.Waiting, Status.Waiting, "TLD-1");
            labDip(Style.QAStatus.Fail, Status.Finished, "TLD-2");

            Assert.Equal(new[] { "TSW-1" }, new Style.Trim.Swatch.Query { StyleTrimId = t.Zip.StyleTrimId, NotState = Status.Rejected }.PrepairAndGet().Select(x => x.RequestCode));
            var swatches = new Style.Trim.Swatch.ForStyle().GetDetails(t.Style.StyleId).OrderBy(x => x.RequestCode).ToList();
            // RecommendationTrimOfSupplier is the supplier row's code by supplier, ZIPCO-471, and
            // Dimension comes from the trim master, 5 mm.
            Assert.Equal(new[] { "TR-471", "Zipper Co", "Approved zip", "ZIPCO-471", "5 mm", "Metal", "Closure", "Zip", "TR-471-ZIPCO", "Waiting" },
                new[] { swatches[0].TrimCode, swatches[0].PartnerName, swatches[0].TrimNameOfSupplier, swatches[0].RecommendationTrimOfSupplier, swatches[0].Dimension,
                    swatches[0].TrimCompositionName, swatches[0].KindOfTrimName, swatches[0].TypeOfTrimName, swatches[0].TrimCodeBySupplier, swatches[0].StateName });

            var developments = new Style.Trim.Development.DataSource { CompanyId = 471, StyleTrimId = t.Zip.StyleTrimId, FieldOrder = "RequestCode" }.PrepairAndGet();
            // Both developments show the zip's external name, colour and dimension.
            Assert.Equal(new[] { ("TDV-1", "Zip ext", "Black", "No. 5"), ("TDV-2", "Zip ext", "Black", "No. 5") }, developments.Select(d => (d.RequestCode, d.TrimNameExternal, d.ColorExt, d.DimensionExt)));
            Assert.Equal(new[] { "TDV-1" }, new Style.Trim.Development.Query { StyleTrimId = t.Zip.StyleTrimId, NotState = Status.Rejected }.PrepairAndGet().Select(d => d.RequestCode));
            var developmentsOfStyle = new Style.Trim.Development.ForStyle().GetDetails(t.Style.StyleId);
            // The style view lists both developments with the zip's name and the recommended
            // supplier's code.
            Assert.Equal(new[] { ("Zip ext", "ZIPCO-471"), ("Zip ext", "ZIPCO-471") }, developmentsOfStyle.Select(d => (d.Name, d.RecommendationTrimOfSupplier)));

            var labDips = new Style.Trim.LabDip.Query { StyleTrimId = t.Zip.StyleTrimId }.PrepairAndGet().OrderBy(x => x.RequestCode).ToList();
            // A lab dip still waiting shows no QA or purchasing state.
            Assert.Equal(new[] { (string.Empty, string.Empty), ("Failed", "Finished") }, labDips.Select(x => (x.StateName, x.PurStateName)));

            // The processing views write a state back only while it is Waiting, and their other columns always.
            foreach (var process in new Style.Trim.Swatch.ForProcess.Query { StyleId = t.Style.StyleId }.PrepairAndGet())
            {
                process.CustomerStatus = Style.CustomerState.Approve;
                // Waiting rows keep Waiting and the others are asked to become Finished, so the
                // stored state shows whether a state other than Waiting is written.
                process.State = process.State == Status.Waiting ? Status.Waiting : Status.Finished;
                process.Update();
            }

            foreach (var process in new Style.Trim.Development.ForProcess.Query { StyleId = t.Style.StyleId }.PrepairAndGet())
            {
                // Every development and every lab dip gets today's sent date, which the stored
                // rows show as today.
                process.PurSentMerDate = DateTime.Today;
                process.State = Status.Accepted;
                process.Update();
            }

            foreach (var process in new Style.Trim.LabDip.ForProcess.Query { StyleId = t.Style.StyleId }.PrepairAndGet())
            {
                process.SentMerDate = DateTime.Today;
                process.Update();
            }

            // Reads each trim request table ordered by code and joins the columns with a bar.
            // Dates become the word today and nulls become empty strings. The lab dip table's date
            // column is SentMerDate, while the other two tables use PurSentMerDate.
            Func<string, IEnumerable<string>> stored = table => SqlServerReplacement.Rows($"SELECT RequestCode, State, CustomerStatus, {(table == "LabDips" ? "SentMerDate" : "PurSentMerDate")} FROM [ERP.PurchaseOrders.Styles.Trims.{table}] WHERE StyleId = @p0 ORDER BY RequestCode", t.Style.StyleId)
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v is DateTime ? "today" : Convert.ToString(v))));
            // Swatch rows were given no sent date, hence the empty last field, and their customer
            // status differs from the development and lab dip rows, which never set one.
            Assert.Equal(new[] { "TSW-1|2|2|", "TSW-2|32|2|" }, stored("Swatch"));
            Assert.Equal(new[] { "TDV-1|2|0|today", "TDV-2|32|0|today" }, stored("Development"));
            Assert.Equal(new[] { "TLD-1|2|0|today", "TLD-2|32|0|today" }, stored("LabDips"));
        }

        [Fact]
        public void Trim_ratings_of_a_request_come_one_row_a_size_with_their_units_and_trim_data()
        {
            var t = new Trims(472);
            // Here Small has Stt 1 and Medium has Stt 2, so OrderIndexSize sorts S before M.
            var small = Insert(new ConfigSize { CompanyId = 472, Code = "S", Name = "Small", SizeTypeId = 1, Stt = 1 });
            var medium = Insert(new ConfigSize { CompanyId = 472, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 2 });
            var request = Insert(new TrimTechnical { RequestCode = "TT-472", StyleId = t.Style.StyleId });
            // Each rating copies the group, trim, supplier and partner ids from the style trim;
            // for Label these are unset.
            Func<Style.Trim, TrimTechnical, TrimTechnicalRating> rating = (trim, onRequest) => Insert(new TrimTechnicalRating
            {
                CompanyId = 472, TrimTechnicalId = onRequest.TrimTechnicalId, StyleTrimId = trim.StyleTrimId, StyleId = onRequest.StyleId, PurchaseOrderId = t.Order.PurchaseOrderId,
                TrimGroupId = trim.TrimGroupId, TrimId = trim.TrimId, TrimSupplierId = trim.TrimSupplierId, PartnerId = trim.PartnerId,
            });
            var zip = rating(t.Zip, request);
            rating(t.Label, request);
            // Only the zip rating gets details, one per size, each with a unit and a remark.
            foreach (var (size, value) in new[] { (small, 1.5m), (medium, 2m) })
            {
                Insert(new TrimTechnicalRating.Detail
                {
                    TrimTechnicalId = request.TrimTechnicalId, TrimTechnicalRatingId = zip.TrimTechnicalRatingId, SizeId = size.SizeId, RatingValue = value, UnitId = t.Unit.UnitId,
                    RemarkByTechnical = "Checked " + size.Code,
                });
            }

            // A rating on another style's request lets the request and style filters show that
            // they leave it out.
            var otherStyle = Insert(new Style { CompanyId = 472, PurchaseOrderId = t.Order.PurchaseOrderId, StyleNoInternal = "ST-OTHER" });
            rating(t.Zip, Insert(new TrimTechnical { RequestCode = "TT-OTHER", StyleId = otherStyle.StyleId }));

            var rows = new TrimTechnicalRating.DataSource { CompanyId = 472, TrimTechnicalId = request.TrimTechnicalId }.PrepairAndGet()
                .OrderBy(r => r.TrimTechnicalRatingId).ThenBy(r => r.OrderIndexSize).ToList();
            // Three rows are expected: one for each detail of the zip rating and one for the label
            // rating, which has no detail, so its size, value and unit are null.
            Assert.Equal(new (string, decimal?, string)[] { ("S", 1.5m, "PCS"), ("M", 2m, "PCS"), (null, null, null) }, rows.Select(r => (r.SizeCode, r.RatingValue, r.UnitCode)));
            var r1 = rows[0];
            // The first row joins the trim master, its approved request, the style trim's external
            // fields, the nomination, group, kind, type, composition and partner, plus the
            // detail's remark. TR-472-ZIPCO joins the trim and partner codes.
            Assert.Equal(new object[] { "TR-472", "5 mm", 20m, "Approved zip", "PCS", "Zip ext", "Black", "By buyer", "Zips", "Closure", false, "Zip", "Metal", "Zipper Co", "TR-472-ZIPCO", "Checked S" },
                new object[] { r1.TrimCode, r1.Dimension, r1.Length, r1.TrimNameOfSupplier, r1.TrimUnitCode, r1.Name, r1.ColorExt, r1.NominationName, r1.TrimGroupName, r1.KindOfTrimName,
                    r1.IsComsumption, r1.TypeOfTrimName, r1.TrimCompositionName, r1.PartnerName, r1.TrimCodeBySupplier, r1.RemarkByTechnical });
            // GetDetails by request id gives the same three rows.
            Assert.Equal(3, new TrimTechnicalRating().GetDetails(request.TrimTechnicalId).Count);
            // The supplier's name can be searched.
            var searched = new TrimTechnicalRating.DataSource { CompanyId = 472, TrimTechnicalId = request.TrimTechnicalId, KeySearch = "Zipper" }.PrepairAndGet();
            // The search keeps both detail rows of the zip rating. The label rating, which names
            // no partner, has no supplier name to match.
            Assert.Equal(new[] { zip.TrimTechnicalRatingId, zip.TrimTechnicalRatingId }, searched.Select(r => r.TrimTechnicalRatingId));
            Assert.Equal(new[] { "PCS", "PCS" }, new TrimTechnicalRating.Detail.DataSource { TrimTechnicalRatingId = zip.TrimTechnicalRatingId }.PrepairAndGet().Select(d => d.UnitCode));

            var forStyle = new TrimTechnicalRatingForStyle.DataSource { StyleId = t.Style.StyleId }.PrepairAndGet().OrderBy(r => r.TrimTechnicalRatingId).ThenBy(r => r.OrderIndexSize).ToList();
            Assert.Equal(new[] { ("TT-472", "S", "Zip ext"), ("TT-472", "M", "Zip ext"), ("TT-472", null, "Label") }, forStyle.Select(r => (r.RequestCode, r.SizeCode, r.Name)));
            // UnitCode is the detail's unit and TrimUnitCode is the trim's; both are PCS here.
            Assert.Equal(new[] { "TR-472", "Closure", "PCS", "PCS", "TR-472-ZIPCO" }, new[] { forStyle[0].TrimCode, forStyle[0].KindOfTrimName, forStyle[0].UnitCode, forStyle[0].TrimUnitCode, forStyle[0].TrimCodeBySupplier });
        }

        [Fact]
        public void The_trim_list_report_gives_a_row_per_size_and_rating_of_trims_sent_to_bom_and_formats_them()
        {
            var t = new Trims(473);
            var season = Insert(new Season { CompanyId = 473, Code = "SS26", Name = "Spring 26" });
            var black = Insert(new Color { CompanyId = 473, Code = "BLK", Name = "Black" });
            var merch = Insert(new User { CompanyId = 473, UserName = "mer473" });
            var small = Insert(new ConfigSize { CompanyId = 473, Code = "S", Name = "Small", SizeTypeId = 1, Stt = 1 });
            var medium = Insert(new ConfigSize { CompanyId = 473, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 2 });
            // The job number and approving user are saved on the order with an Update naming those
            // two properties, and they reach the report as JobNumber and MerUserName.
            t.Order.JobNumber = "JOB-473";
            t.Order.ApprovedUserId = merch.UserId;
            t.Order.Update(nameof(PurchaseOrder.JobNumber), nameof(PurchaseOrder.ApprovedUserId));
            t.Style.SeasonId = season.SeasonId;
            t.Style.ColorId = black.ColorId;
            t.Style.WorkType = WorkTypes.Bulk;
            t.Style.Update(nameof(Style.SeasonId), nameof(Style.ColorId), nameof(Style.WorkType));
            // Sizes of the style: Small with 100 and extra 5, and Medium with 50.
            Insert(new Style.Size { PurchaseOrderId = t.Order.PurchaseOrderId, StyleId = t.Style.StyleId, SizeId = small.SizeId, Quantity = 100, Extra = 5 });
            Insert(new Style.Size { PurchaseOrderId = t.Order.PurchaseOrderId, StyleId = t.Style.StyleId, SizeId = medium.SizeId, Quantity = 50 });
            var request = Insert(new TrimTechnical { RequestCode = "TT-473", StyleId = t.Style.StyleId });
            // The rating gets two details, 1 for Small and 1.2 for Medium, and its id is then
            // saved on the zip.
            var rating = Insert(new TrimTechnicalRating { CompanyId = 473, TrimTechnicalId = request.TrimTechnicalId, StyleTrimId = t.Zip.StyleTrimId, StyleId = t.Style.StyleId });
            foreach (var (size, value) in new[] { (small, 1m), (medium, 1.2m) })
            {
                Insert(new TrimTechnicalRating.Detail { TrimTechnicalId = request.TrimTechnicalId, TrimTechnicalRatingId = rating.TrimTechnicalRatingId, SizeId = size.SizeId, RatingValue = value });
            }

            t.Zip.TrimTechnicalRatingId = rating.TrimTechnicalRatingId;
            t.Zip.Update(nameof(Style.Trim.TrimTechnicalRatingId));
            // The rejected order's style has one size and a trim sent to BOM with no rating.
            var rejected = Order(473, "PO-473-REJ", POStatus.Reject);
            var rejectedStyle = Insert(new Style { CompanyId = 473, PurchaseOrderId = rejected.PurchaseOrderId, SeasonId = season.SeasonId });
            Insert(new Style.Size { PurchaseOrderId = rejected.PurchaseOrderId, StyleId = rejectedStyle.StyleId, SizeId = small.SizeId, Quantity = 10 });
            Insert(new Style.Trim { CompanyId = 473, StyleId = rejectedStyle.StyleId, PurchaseOrderId = rejected.PurchaseOrderId, Name = "Zip", TrimId = t.Trim.TrimId, SentToBOM = true });

            // Without filters, company 473 gives five rows: two sizes times two rating details for
            // the zip, plus one row for the rejected order's trim.
            Assert.Equal(5, new ReportTrimList.Item.DataSource { CompanyId = 473 }.PrepairAndGet().Count);
            // Filtering by season and Bulk and excluding Reject leaves the zip's four rows.
            var items = new ReportTrimList.Item.DataSource { CompanyId = 473, SeasonId = season.SeasonId, WorkType = WorkTypes.Bulk, ExcludeStatus = new List<POStatus> { POStatus.Reject } }.PrepairAndGet();

            // The label is not sent to BOM; the zip gives each size once per rating detail.
            Assert.Equal(new[] { ("S", 1m), ("S", 1.2m), ("M", 1m), ("M", 1.2m) },
                items.OrderBy(i => i.SizeId).ThenBy(i => i.RatingValue).Select(i => (i.SizeCode, i.RatingValue.Value)));
            var item = items.First(i => i.SizeId == small.SizeId);
            // SizeQuantity and SizeExtra come from the style's Small row, 100 and 5. StyleColor is
            // the colour code BLK.
            Assert.Equal(new object[] { t.Zip.StyleTrimId, "TR-473", "Closure", "Zip", true, "IC-1", "SKU-473", "SS26", "BLK", "JOB-473", "mer473", 100m, 5m },
                new object[] { item.StyleTrimId, item.TrimCode, item.KindOfTrimName, item.TypeOfTrimName, item.IsTrimList, item.ItemCode, item.SkuNo, item.SeasonCode, item.StyleColor,
                    item.JobNumber, item.MerUserName, item.SizeQuantity, item.SizeExtra });
            // Searching by the internal order id together with its external number CFC-PO-473
            // keeps the same rows.
            Assert.Equal(items.Count, new ReportTrimList.Item.DataSource { CompanyId = 473, PurchaseOrderIdInternal = t.Order.PurchaseOrderId, PurchaseOrderExternal = "CFC-PO-473" }.PrepairAndGet().Count);

            // Format groups the rows into one style holding both sizes, the season, job number and
            // user taken from the rows, and one supplier entry whose rating value is expected as
            // 1.2 and whose colours are keyed by colour id.
            var data = ReportTrimList.Data.Format(items);
            Assert.Equal(new[] { small.SizeId, medium.SizeId }, data.Styles.Single().Sizes.Select(z => z.SizeId).OrderBy(id => id));
            Assert.Equal(("SS26", "JOB-473", "mer473"), (data.Season, data.JobNumber, data.MerUserName));
            var supplier = data.TrimSuppliers.Single();
            Assert.Equal((t.Supplier.TrimSupplierId, 1.2m, "IC-1"), (supplier.Item.TrimSupplierId, supplier.Rating.RatingValue.Value, supplier.Colors[black.ColorId].ItemCode));
        }
    }
}
