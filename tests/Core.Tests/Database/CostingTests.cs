/*
 * Integration tests for the ERP costing reads. Each test inserts a small set of rows through the
 * SqlServerReplacement Insert helper: configuration rows, partners, purchase orders, styles,
 * technical ratings and costing sheets. It then runs the BOM, costing-sheet, cutting-docket,
 * report, quotation and configuration queries and asserts the rows, derived totals and generated
 * SQL they return. Every test works under its own company id, and the queries filter by that id or
 * by ids the test just created, so rows from other tests in the shared database stay out. The
 * Quote and FabricLine helpers at the end build the fabric quotes and rated style fabrics that
 * several tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Costings;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.Treatments.Artworks;
using Core.Business.Enums.ERP;
using Xunit;
using ConfigFabric = Core.Business.Entities.ERP.Configs.Fabric;
using ConfigTrim = Core.Business.Entities.ERP.Configs.Trim;
using Status = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Status;
using StyleFabric = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Fabric;
using Technical = Core.Business.Entities.ERP.PO.PurchaseOrder.Style.Technical;
using static Core.Tests.SqlServerReplacement;

namespace Core.Tests.Database
{
    /// <summary>BOM and costing, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CostingTests
    {
        /// <summary>
        /// Three style fabrics differ in one way each. The shell is sent to BOM under a finished
        /// technical, the lining is sent under a waiting technical, and the pocket is not sent. The
        /// BOM and costing sheet must return only the shell, while the cutting docket returns both
        /// sent lines.
        /// </summary>
        [Fact]
        public void Fabric_BOM_and_costing_sheet_read_the_fabrics_sent_to_BOM_with_a_finished_rating()
        {
            const int company = 500;
            var unit = Insert(new Unit { CompanyId = company, Code = "YD", Name = "Yard", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric });
            var fabric = Insert(new ConfigFabric { CompanyId = company, Code = "F500", UnitId = unit.UnitId, KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, Weight = 180, WeaveParameterId = 1, FabricColorId = 1 });
            var mill = Insert(new Partner { CompanyId = company, Name = "Mill 500", Code = "M5", WastagePercent = 3 });
            var quote = Quote(company, fabric.FabricId, mill.PartnerId, "Twill 500");
            // The surcharge and bank fee are set after the insert and saved with Update, so the
            // costing sheet must read them from the stored quote.
            quote.Surcharge = 12;
            quote.SurchargeCurrencyId = 2;
            quote.BankFeePrice = 4;
            quote.BankFeeCurrencyId = 3;
            quote.Update();
            var type = Insert(new ConfigFabric.FabricType { CompanyId = company, Name = "Body" });
            var style = Insert(new PurchaseOrder.Style { CompanyId = company, SkuNo = "SKU-500" });
            // Only this technical has a sent date, and the BOM row must echo it as
            // TechnicalSentMerDate.
            var finished = Insert(new Technical { StyleId = style.StyleId, State = Status.Finished, SentMerDate = new DateTime(2025, 3, 4) });
            var waiting = Insert(new Technical { StyleId = style.StyleId, State = Status.Waiting });
            // Each line gets its own temporary rating tied to the given technical, so that
            // technical's state decides whether the line reaches the BOM.
            StyleFabric Line(string name, Technical technical, decimal rating, bool sent)
            {
                var r = Insert(new Technical.Rating { CompanyId = company, StyleId = style.StyleId, StyleTechnicalId = technical.StyleTechnicalId, RatingValue = rating, Temporary = true });
                return Insert(new StyleFabric { CompanyId = company, StyleId = style.StyleId, Name = name, FabricId = fabric.FabricId, FabricSupplierId = quote.FabricSupplierId, PartnerId = mill.PartnerId, FabricTypeId = type.FabricTypeId, SentToBOM = sent, StyleTechnicalRatingId = r.StyleTechnicalRatingId });
            }

            var shell = Line("Shell", finished, 1.5m, true);
            var lining = Line("Lining", waiting, 0.8m, true);
            Line("Pocket", finished, 0.2m, false);

            // The costing sheet keeps its DataSource in a variable so its generated SqlQuery can
            // be inspected after PrepairAndGet.
            var bom = StyleFabric.ForBOM.Get(style.StyleId);
            var sheetSource = new StyleFabric.ForCostingSheet.DataSource { StyleId = style.StyleId };
            var sheet = sheetSource.PrepairAndGet();
            var docket = new StyleFabric.ForCuttingDocket.Query { StyleId = style.StyleId }.PrepairAndGet();

            var b = Assert.Single(bom);
            // FabricCodeBySupplier is the fabric code and the mill code joined by a dash: F500 and
            // M5 give F500-M5.
            Assert.Equal((shell.StyleFabricId, 1.5m, true, "F500", "YD", "Mill 500", "Body", "Twill 500", "F500-M5"),
                (b.StyleFabricId, b.RatingValue.Value, b.Temporary.Value, b.FabricCode, b.UnitCode, b.PartnerName, b.FabricTypeName, b.FabricNameOfSupplier, b.FabricCodeBySupplier));
            Assert.Equal(new DateTime(2025, 3, 4), b.TechnicalSentMerDate);
            // The style has no Total, so there is no quantity to rate and TotalRating stays null.
            Assert.Null(b.TotalRating);
            var s = Assert.Single(sheet);
            // The sheet SQL filters on the technical state with this literal, and the assertion
            // pins that filter text.
            Assert.Contains("tch.State = 16", sheetSource.SqlQuery);
            // The wastage of 3 comes from the mill partner's WastagePercent, and the surcharge and
            // bank fee pairs come from the updated quote.
            Assert.Equal((1.5m, 3m, 12m, 2, 4m, 3), (s.RatingOfFabric, s.WastageOfSupplier.Value, s.Surcharge.Value, s.SurchargeCurrencyId, s.BankFeePrice.Value, s.BankFeeCurrencyId));
            // The cutting docket does not filter on technical state, so the lining under the
            // waiting technical appears, listed before the shell.
            Assert.Equal(new[] { (lining.StyleFabricId, 0.8m, "YD", "F500-M5"), (shell.StyleFabricId, 1.5m, "YD", "F500-M5") },
                docket.Select(d => (d.StyleFabricId, d.RatingValue.Value, d.UnitCode, d.FabricCodeBySupplier)));
        }

        /// <summary>
        /// Style a has a rated shell sent to BOM, an unrated Rib line and an unsent pocket. Style b
        /// belongs to a rejected order created one day later. Three data sources then filter by
        /// buyer and excluded status, by customer code text, and by creation day.
        /// </summary>
        [Fact]
        public void Fabric_list_report_filters_orders_and_totals_each_style_fabric()
        {
            const int company = 501;
            var buyer = Insert(new Partner { CompanyId = company, Name = "Buyer 501", Code = "B1" });
            var season = Insert(new Season { CompanyId = company, Code = "SS25", Name = "Summer" });
            var navy = Insert(new Color { CompanyId = company, Code = "NV", Name = "Navy", ColorRGB = "#000080" });
            // Each call creates its own purchase order with a single navy style, so order state
            // and creation date are set per style.
            PurchaseOrder.Style Order(string code, string cfc, POStatus state, DateTime created, decimal total, decimal? extra)
            {
                var po = Insert(new PurchaseOrder { CompanyId = company, Code = code, CFC = cfc, PartnerId = buyer.PartnerId, SeasonId = season.SeasonId, WorkType = WorkTypes.Bulk, State = state, CreatedDate = created, ReceiveDate = DateTime.Now.AddDays(30) });
                return Insert(new PurchaseOrder.Style { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, SkuNo = code + "-S", Total = total, TotalExtra = extra, SeasonId = season.SeasonId, ColorId = navy.ColorId });
            }

            // The CFC contains an apostrophe, which the CFC search below must still match.
            var a = Order("PO-A", "CUST_O'NEIL_01", POStatus.Approved, new DateTime(2025, 2, 10), 120, 6);
            var b = Order("PO-B", "CUST_B_02", POStatus.Reject, new DateTime(2025, 2, 11), 50, null);
            var quote = Quote(company, 1, buyer.PartnerId, "Jersey 501");
            var shell = FabricLine(company, a, quote, "Shell", Status.Finished, 1.5m, true);
            // This line has no technical rating, so its report row keeps the style totals but no
            // TotalRating.
            var trim = Insert(new StyleFabric { CompanyId = company, StyleId = a.StyleId, Name = "Rib", SentToBOM = true, FabricSupplierId = quote.FabricSupplierId });
            FabricLine(company, a, quote, "Pocket", Status.Finished, 0.2m, false);
            var other = FabricLine(company, b, quote, "Shell B", Status.Finished, 2m, true);

            // Excluding the rejected status drops style b, and the pocket is dropped because it
            // was not sent to BOM. That leaves two rows, ordered by StyleFabricId.
            var open = new StyleFabric.ForReportFabricList.DataSource { CompanyId = company, PartnerId = buyer.PartnerId, ExcludeStatus = new List<POStatus> { POStatus.Reject }, FieldOrder = "StyleFabricId" };
            var rows = open.PrepairAndGet();
            // The search text is padded and lower-case, so the match must trim it and ignore case
            // against CUST_O'NEIL_01.
            var byCfc = new StyleFabric.ForReportFabricList.DataSource { CompanyId = company, PurchaseOrderExternal = " o'neil " }.PrepairAndGet();
            // A from and to date on the same day still return the order created that day. With no
            // ExcludeStatus, the rejected order is included.
            var fromDay = new StyleFabric.ForReportFabricList.DataSource { CompanyId = company, FromDate = new DateTime(2025, 2, 11), ToDate = new DateTime(2025, 2, 11) }.PrepairAndGet();

            Assert.Equal(new[] { shell.StyleFabricId, trim.StyleFabricId }, rows.Select(r => r.StyleFabricId));
            // Total counts the rows left after the filters, here two.
            Assert.Equal(2, open.Total);
            // The excluded status appears in the built SQL as a literal inequality on the order
            // state.
            Assert.Contains("po.State <> 64", open.SqlQuery);
            var r0 = rows[0];
            // TotalFinal adds the style's Total and TotalExtra, 120 + 6 = 126, and TotalRating
            // multiplies that by the shell rating: 126 × 1.5 = 189.
            Assert.Equal(("PO-A", "PO-A-S", "SS25", "Navy", 126m, 189m), (r0.PurchaseOrderCode, r0.SkuNo, r0.SeasonCode, r0.StyleColor, r0.TotalFinal.Value, r0.TotalRating.Value));
            Assert.Equal((126m, (decimal?)null), (rows[1].TotalFinal.Value, rows[1].TotalRating));
            Assert.Equal(new[] { shell.StyleFabricId, trim.StyleFabricId }, byCfc.Select(r => r.StyleFabricId).OrderBy(i => i));
            // Style b has no extra, so TotalFinal is its Total of 50, and its rating of 2 gives 50
            // × 2 = 100.
            Assert.Equal((other.StyleFabricId, 50m, 100m), (Assert.Single(fromDay).StyleFabricId, fromDay[0].TotalFinal.Value, fromDay[0].TotalRating.Value));
        }

        /// <summary>
        /// The button is rated per size, the label once with size 0, and the hangtag is not sent to
        /// BOM. The style orders 100 small plus 5 extra, and 200 medium.
        /// </summary>
        [Fact]
        public void Trim_BOM_and_costing_sheet_give_a_row_per_size_rated_by_the_technical()
        {
            const int company = 502;
            var pcs = Insert(new Unit { CompanyId = company, Code = "PCS", Name = "Piece", UnitType = Unit.Type.Volume, NumberType = Unit.Number.Numeric });
            var kind = Insert(new ConfigTrim.KindOfTrim { CompanyId = company, Name = "Button" });
            var trim = Insert(new ConfigTrim { CompanyId = company, Code = "BT502", KindOfTrimId = kind.KindOfTrimId, TypeOfTrimId = 1, TrimCompositionId = 1, UnitId = pcs.UnitId, ColorId = 1 });
            var group = Insert(new ConfigTrim.Group { CompanyId = company, Name = "Closures", DisplayOrder = "3" });
            var mill = Insert(new Partner { CompanyId = company, Name = "Trim Mill", Code = "TM", WastagePercent = 2 });
            var quote = Insert(new ConfigTrim.TrimSupplier { CompanyId = company, TrimId = trim.TrimId, PartnerId = mill.PartnerId, NationalityId = 1, PriceQuotedDate = new DateTime(2025, 1, 1), Name = "Horn button" });
            var request = Insert(new ConfigTrim.TrimSupplierRequest { CompanyId = company, TrimId = trim.TrimId, TrimSupplierId = quote.TrimSupplierId, PartnerId = mill.PartnerId, NationalityId = 1, PriceQuotedDate = new DateTime(2025, 1, 1), Name = "Horn button 18L", TrimSupplierRequestCode = "TSR-502", MoldFeePrice = 40, MoldFeeCurrencyId = 2 });
            // Raw SQL links the supplier quote to the request as its last approved one. The
            // costing sheet is then expected to carry that request's code and mold fee.
            SqlServerReplacement.Rows("UPDATE [ERP.Configs.Trims.Suppliers] SET LastApprovedRequestId = @p0 WHERE TrimSupplierId = @p1", request.TrimSupplierRequestId, quote.TrimSupplierId);
            var style = Insert(new PurchaseOrder.Style { CompanyId = company, SkuNo = "SKU-502" });
            // Stt orders the sizes: small is 1 and medium 2. BOM rows therefore come out small
            // first, although the medium quantity was inserted first.
            var small = Insert(new Size { CompanyId = company, Code = "S", Name = "Small", SizeTypeId = 1, Stt = 1 });
            var medium = Insert(new Size { CompanyId = company, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 2 });
            Insert(new PurchaseOrder.Style.Size { StyleId = style.StyleId, SizeId = medium.SizeId, Quantity = 200 });
            Insert(new PurchaseOrder.Style.Size { StyleId = style.StyleId, SizeId = small.SizeId, Quantity = 100, Extra = 5 });
            // Each call makes one trim technical rating with a detail for each size-and-value
            // pair, then a style trim that points at it.
            PurchaseOrder.Style.Trim Line(string name, bool sentToBom, params (int size, decimal rating)[] details)
            {
                var rating = Insert(new TrimTechnicalRating { CompanyId = company, StyleId = style.StyleId });
                foreach (var (size, value) in details)
                {
                    Insert(new TrimTechnicalRating.Detail { TrimTechnicalRatingId = rating.TrimTechnicalRatingId, SizeId = size, RatingValue = value, UnitId = pcs.UnitId });
                }

                return Insert(new PurchaseOrder.Style.Trim { CompanyId = company, StyleId = style.StyleId, Name = name, TrimId = trim.TrimId, TrimGroupId = group.TrimGroupId, PartnerId = mill.PartnerId, TrimSupplierId = quote.TrimSupplierId, TrimSupplierRequestId = request.TrimSupplierRequestId, SentToBOM = sentToBom, TrimTechnicalRatingId = rating.TrimTechnicalRatingId });
            }

            var button = Line("Button", true, (medium.SizeId, 0.3m), (small.SizeId, 0.25m));
            // Size 0 marks a rating that is not bound to any one size.
            var label = Line("Label", true, (0, 2m));
            Line("Hangtag", false, (0, 1m));

            var bom = new PurchaseOrder.Style.Trim.ForBOM().GetDetails(style.StyleId);
            var sheet = new PurchaseOrder.Style.Trim.ForCostingSheet.DataSource { StyleId = style.StyleId, FieldOrder = "StyleTrimId" }.PrepairAndGet();

            // The BOM splits the button into one row per rated size and keeps the size-0 label as
            // a single row without a size code. The unsent hangtag is absent.
            Assert.Equal(new[] { (button.StyleTrimId, "S"), (button.StyleTrimId, "M"), (label.StyleTrimId, null) }, bom.Select(b => (b.StyleTrimId, b.SizeCode)));
            // TotalFinal is size quantity plus extra: 100 + 5 = 105 for small and 200 for medium.
            // The label row has no size and so no quantity.
            Assert.Equal(new decimal?[] { 105, 200, null }, bom.Select(b => b.TotalFinal));
            // TotalRating is TotalFinal times the size's rating: 105 × 0.25 = 26.25 and 200 × 0.3
            // = 60. The label, with no quantity, gets 0 rather than null.
            Assert.Equal(new decimal?[] { 26.25m, 60m, 0m }, bom.Select(b => b.TotalRating));
            var b0 = bom[0];
            // The supplier name comes from the request, not the quote. The group DisplayOrder,
            // stored as the string 3, is read back as the number 3.
            Assert.Equal(("BT502", "Button", "Closures", 3, "Horn button 18L", "BT502-TM", "PCS", "PCS"), (b0.TrimCode, b0.KindOfTrimName, b0.TrimGroupName, b0.TrimGroupDisplayOrder, b0.TrimNameOfSupplier, b0.TrimCodeBySupplier, b0.UnitCode, b0.UnitCodeByTechnical));
            // On the costing sheet the size-0 label is spread over every style size, and
            // quantities leave out the extra. Button S is 100 × 0.25 = 25, button M is 200 × 0.3 =
            // 60, label M is 200 × 2 = 400 and label S is 100 × 2 = 200.
            Assert.Equal(new[] { (button.StyleTrimId, "M", 60m), (button.StyleTrimId, "S", 25m), (label.StyleTrimId, "M", 400m), (label.StyleTrimId, "S", 200m) },
                sheet.OrderBy(t => t.StyleTrimId).ThenBy(t => t.SizeCode).Select(t => (t.StyleTrimId, t.SizeCode, t.TotalRating.Value)));
            // Every sheet row carries the linked request's code and mold fee and the mill's
            // wastage of 2.
            Assert.All(sheet, t => Assert.Equal(("TSR-502", 40m, 2, 2m), (t.TrimSupplierRequestCode, t.MoldFeePrice.Value, t.MoldFeeCurrencyId, t.WastageOfSupplier.Value)));
        }

        /// <summary>
        /// Sheet First holds a real trim line and one with TrimId -1. Sheet Second, with status 4
        /// and a finance approval date, holds another line for the same StyleTrimId 77. Print and
        /// embroidery treatments are spread across both sheets.
        /// </summary>
        [Fact]
        public void Costing_sheet_lines_read_their_trims_treatments_and_the_other_sheets_of_a_trim()
        {
            const int company = 503;
            var pcs = Insert(new Unit { CompanyId = company, Code = "PC", Name = "Piece", UnitType = Unit.Type.Volume, NumberType = Unit.Number.Numeric });
            var trim = Insert(new ConfigTrim { CompanyId = company, Code = "ZP503", KindOfTrimId = 1, TypeOfTrimId = 1, TrimCompositionId = 1, UnitId = pcs.UnitId, ColorId = 1 });
            var request = Insert(new ConfigTrim.TrimSupplierRequest { CompanyId = company, TrimId = trim.TrimId, PartnerId = 1, NationalityId = 1, PriceQuotedDate = new DateTime(2025, 1, 1), Name = "Zipper 20cm", TrimSupplierRequestCode = "TSR-503", Surcharge = 7, SurchargeCurrencyId = 2 });
            var trimWaste = Insert(new Wastage { CompanyId = company, Type = ErpCommonEnum.WastageTypes.TRIMS, Name = "Trims 3%" });
            var front = Insert(new ArtworkPosition { CompanyId = company, Code = "FR", Name = "Thân trước", NameEng = "Front", PomFeatureId = 1 });
            var style = Insert(new PurchaseOrder.Style { CompanyId = company, SkuNo = "SKU-503" });
            var approved = new DateTime(2025, 4, 1);
            var first = Insert(new CostingSheet { StyleId = style.StyleId, Name = "First" });
            var second = Insert(new CostingSheet { StyleId = style.StyleId, Name = "Second", Status = (CostingStatuses)4, FinanceApprovedDate = approved });
            // The line's own Surcharge of 1 differs from the request's 7, which shows which value
            // the detail query returns.
            var line = Insert(new TrimCostingSheet { CostingSheetId = first.CostingSheetId, TrimId = trim.TrimId, StyleTrimId = 77, TrimSupplierRequestId = request.TrimSupplierRequestId, WastageId = trimWaste.WastageId, WastageOfSupplier = 3, WastagePercentage = 2, Surcharge = 1 });
            // A line with TrimId -1 has no matching trim, and the first sheet's details leave it
            // out.
            Insert(new TrimCostingSheet { CostingSheetId = first.CostingSheetId, TrimId = -1, StyleTrimId = 78 });
            var again = Insert(new TrimCostingSheet { CostingSheetId = second.CostingSheetId, TrimId = trim.TrimId, StyleTrimId = 77, BulkPriceToUSD = 0.4m });
            // Each treatment takes its code from its length and has width 4, the front artwork
            // position and the trims wastage.
            TreatmentCosting Treatment(CostingSheet sheet, TreatmentSection section, decimal length) =>
                Insert(new TreatmentCosting { CostingSheetId = sheet.CostingSheetId, Code = "AW-" + length, TreatmentSection = section, Length = length, Width = 4, ArtworkPositionId = front.ArtworkPositionId, WastageId = trimWaste.WastageId });
            var print = Treatment(first, TreatmentSection.PRINT, 10);
            Treatment(first, TreatmentSection.EMB, 6);
            var printAgain = Treatment(second, TreatmentSection.PRINT, 12);

            var lines = new TrimCostingSheet().GetDetails(first.CostingSheetId);
            // The query asks for lines of StyleTrimId 77 other than those of the given sheet, with
            // status 4. Only the second sheet's line comes back.
            var others = new TrimCostingSheet.ForPOItem.Query { StyleTrimId = 77, CostingSheetId = first.CostingSheetId, Status = (CostingStatuses)4 }.PrepairAndGet();
            var prints = new TreatmentCosting.DataSource { CostingSheetIds = new List<int> { first.CostingSheetId, second.CostingSheetId }, TreatmentSection = TreatmentSection.PRINT, FieldOrder = "TreatmentCostingSheetId" }.PrepairAndGet();

            var l = Assert.Single(lines);
            // Surcharge and its currency come from the request, not the line's own 1.
            // TotalOfWastagePercentage adds the line's WastageOfSupplier and WastagePercentage: 3
            // + 2 = 5.
            Assert.Equal((line.TrimCostingSheetId, "ZP503", "PC", "Zipper 20cm", "TSR-503", 7m, 2, "Trims 3%", 5m),
                (l.TrimCostingSheetId, l.TrimCode, l.UnitCode, l.TrimNameOfSupplier, l.TrimSupplierRequestCode, l.Surcharge.Value, l.SurchargeCurrencyId.Value, l.WastageName, l.TotalOfWastagePercentage));
            var o = Assert.Single(others);
            // The returned line carries its own sheet's finance approval date and status.
            Assert.Equal((again.TrimCostingSheetId, 0.4m, approved, (CostingStatuses)4), (o.TrimCostingSheetId, o.BulkPriceToUSD.Value, o.FinanceApprovedDate.Value, o.Status));
            // Only print treatments of the two sheets are returned. Area is length times width: 10
            // × 4 = 40 and 12 × 4 = 48.
            Assert.Equal(new[] { (print.TreatmentCostingSheetId, 40m), (printAgain.TreatmentCostingSheetId, 48m) }, prints.Select(t => (t.TreatmentCostingSheetId, t.Area.Value)));
            // The cut panel names are the artwork position's Name and NameEng, and the wastage
            // name comes from the linked wastage.
            Assert.All(prints, t => Assert.Equal(("Thân trước", "Front", "Trims 3%"), (t.CutPanelName, t.CutPanelNameEng, t.WastageName)));
        }

        /// <summary>
        /// One order has a coloured style with two costing sheets and an uncoloured style with one.
        /// The quotation must list only the coloured style's sheets.
        /// </summary>
        [Fact]
        public void Quotation_lists_each_costing_sheet_of_the_coloured_styles_with_its_priced_quantity_and_exchange_rates()
        {
            const int company = 504;
            var buyer = Insert(new Partner { CompanyId = company, Name = "Buyer 504", Code = "B4" });
            var red = Insert(new Color { CompanyId = company, Code = "RD", Name = "Red" });
            var po = Insert(new PurchaseOrder { CompanyId = company, Code = "PO-504", CFC = "C504", PartnerId = buyer.PartnerId, SeasonId = 1, WorkType = WorkTypes.Sample, ReceiveDate = DateTime.Now.AddDays(30) });
            var coloured = Insert(new PurchaseOrder.Style { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, SkuNo = "SKU-504", ColorId = red.ColorId, Total = 300 });
            var plain = Insert(new PurchaseOrder.Style { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, SkuNo = "SKU-504B" });
            var byOrder = Insert(new CostingSheet { StyleId = coloured.StyleId, Name = "By order", FOB = 5.5m });
            // This sheet is priced on StandardQty, so its quantity should be 500 rather than the
            // style Total.
            var byStandard = Insert(new CostingSheet { StyleId = coloured.StyleId, Name = "By standard", ByStandardQty = true, StandardQty = 500, Status = (CostingStatuses)4 });
            Insert(new CostingSheet { StyleId = plain.StyleId, Name = "No colour" });
            // The first sheet gets two rates and the second one, so the rates of a single sheet
            // can be told apart.
            foreach (var (sheet, currency, rate) in new[] { (byOrder, 2, 25000m), (byOrder, 3, 27000m), (byStandard, 2, 24000m) })
            {
                Insert(new CostingSheetExchangeRate { CompanyId = company, CostingSheetId = sheet.CostingSheetId, CurrencyId = currency, Rate = rate });
            }

            var all = new PurchaseOrder.Style.QuotationCosting.DataSourceQuotation { CompanyId = company, PurchaseOrderId = po.PurchaseOrderId, FieldOrder = "StyleId" };
            var rows = all.PrepairAndGet();
            // Filtering on status 4 alone keeps only the sheet inserted with that status.
            var approved = new PurchaseOrder.Style.QuotationCosting.DataSourceQuotation { CompanyId = company, Status = (CostingStatuses)4 }.PrepairAndGet();
            // CostingSheetIds narrows the quotation to the listed sheets.
            var picked = new PurchaseOrder.Style.QuotationCosting.DataSourceQuotation { CompanyId = company, CostingSheetIds = new List<int> { byOrder.CostingSheetId } }.PrepairAndGet();
            var rates = new CostingSheetExchangeRate.DataSource { CompanyId = company, CostingSheetId = byOrder.CostingSheetId }.PrepairAndGet();
            // A zero rate fails validation on Rate, so no third rate is stored for the sheet.
            var zero = Assert.Throws<Core.Exceptions.ValidatorException>(() => new CostingSheetExchangeRate { CompanyId = company, CostingSheetId = byOrder.CostingSheetId, CurrencyId = 4, Rate = 0 }.Insert());

            // Quantity follows the pricing choice: the order-based sheet takes the style Total of
            // 300, and the standard one its StandardQty of 500. The uncoloured style's sheet is
            // not listed.
            Assert.Equal(new[] { ("By order", 300m), ("By standard", 500m) }, rows.OrderBy(r => r.CostingSheetId).Select(r => (r.CostingName, r.Quantity.Value)));
            Assert.Equal(2, all.Total);
            Assert.All(rows, r => Assert.Equal(("PO-504", "Buyer 504", "RD", coloured.StyleId), (r.PurchaseOrderCode, r.CustomerName, r.ColorCode, r.StyleId)));
            Assert.Equal(5.5m, rows.Single(r => r.CostingSheetId == byOrder.CostingSheetId).FOB);
            Assert.Equal(byStandard.CostingSheetId, Assert.Single(approved).CostingSheetId);
            Assert.Equal(byOrder.CostingSheetId, Assert.Single(picked).CostingSheetId);
            Assert.Equal(new[] { 25000m, 27000m }, rates.Select(r => r.Rate).OrderBy(r => r));
            Assert.Equal(nameof(CostingSheetExchangeRate.Rate), zero.PropertyName);
            // GetDetails for the order-based sheet still finds two rates, so the rejected zero
            // rate was not written.
            Assert.Equal(2, new CostingSheetExchangeRate().GetDetails(byOrder.CostingSheetId).Count);
        }

        /// <summary>
        /// A configuration needs a Name and a non-zero FabricTypeRibId, and a wastage needs a Type.
        /// The listings filter wastages by a single type or by a comma list of types.
        /// </summary>
        [Fact]
        public void Costing_configurations_and_wastages_are_listed_for_the_company_and_checked_on_insert()
        {
            const int company = 505;
            // Each call builds a valid configuration that is not inserted until the caller asks.
            // Callers change one field to trigger a rule.
            CostingConfiguration Configuration(string name) => new CostingConfiguration { CompanyId = company, Name = name, CurrencyId = 2, CmpFactor = 1.2m, TestingPercent = 1, SgaFactor = 8, AllPartPositionId = 1, FabricTypeMainId = 1, FabricTypeRibId = 2, StandardQty = 1000 };
            Insert(Configuration("Knit"));
            Insert(Configuration("Woven"));
            var nameless = Assert.Throws<Core.Exceptions.ValidatorException>(() => Configuration(null).Insert());
            var noRib = Configuration("No rib");
            // With the rib fabric type cleared to 0, the insert fails on FabricTypeRibId.
            noRib.FabricTypeRibId = 0;
            var ribless = Assert.Throws<Core.Exceptions.ValidatorException>(() => noRib.Insert());
            Wastage Waste(ErpCommonEnum.WastageTypes type, string name, bool aop) => Insert(new Wastage { CompanyId = company, Type = type, Name = name, WastagePercentage = 3, IsAOP = aop });
            var fabricWaste = Waste(ErpCommonEnum.WastageTypes.FABRIC_TREATMENT, "Fabric", false);
            var aopWaste = Waste(ErpCommonEnum.WastageTypes.FABRIC_TREATMENT, "AOP", true);
            var trimWaste = Waste(ErpCommonEnum.WastageTypes.TRIMS, "Trims", false);
            Waste(ErpCommonEnum.WastageTypes.TREATMENT_INHOUSE, "Inhouse", false);
            // A wastage with no Type fails validation on the Type property.
            var untyped = Assert.Throws<Core.Exceptions.ValidatorException>(() => new Wastage { CompanyId = company, Name = "No type" }.Insert());
            // The AOP wastage gets two quantity bands, each with its own defect rate.
            foreach (var (from, to, rate) in new[] { (1, 100, 5m), (101, 500, 3m) })
            {
                Insert(new Wastage.Detail { WastageId = aopWaste.WastageId, FromNumber = from, ToNumber = to, WastageDefect = rate });
            }

            var configurations = new CostingConfiguration.DataSource { CompanyId = company, FieldOrder = "Name" }.PrepairAndGet();
            var fabricOnes = new Wastage.DataSource { CompanyId = company, Type = ErpCommonEnum.WastageTypes.FABRIC_TREATMENT }.PrepairAndGet();
            // Types is a comma list. The non-numeric entry is dropped and the rest go into an IN
            // clause in the given order.
            var listed = new Wastage.DataSource { CompanyId = company, Types = "3, x,2" };
            var listedRows = listed.PrepairAndGet();
            // With no usable number in Types, the result is empty rather than unfiltered.
            var none = new Wastage.DataSource { CompanyId = company, Types = "x" }.PrepairAndGet();
            var details = new Wastage.Detail().GetDetails(aopWaste.WastageId);

            Assert.Equal(new[] { "Knit", "Woven" }, configurations.Select(c => c.Name));
            // A listed configuration comes back with RequestType Create.
            Assert.Equal((RequestType.Create, "Name", "FabricTypeRibId"), (configurations[0].RequestType, nameless.PropertyName, ribless.PropertyName));
            Assert.Equal(new[] { fabricWaste.WastageId, aopWaste.WastageId }, fabricOnes.Select(w => w.WastageId).OrderBy(i => i));
            Assert.Equal(new[] { fabricWaste.WastageId, aopWaste.WastageId, trimWaste.WastageId }, listedRows.Select(w => w.WastageId).OrderBy(i => i));
            Assert.Contains("e.Type IN (3,2)", listed.SqlQuery);
            Assert.Empty(none);
            Assert.Equal("Type", untyped.PropertyName);
            // WastageToDisplay is the wastage percentage of 3 for a plain wastage but null for an
            // AOP one, whose rates are in its bands. TypeName is the type in capitals with a
            // space.
            Assert.Equal((3m, (decimal?)null, "FABRIC TREATMENT"), (fabricOnes.Single(w => !w.IsAOP).WastageToDisplay.Value, fabricOnes.Single(w => w.IsAOP).WastageToDisplay, fabricOnes[0].TypeName));
            // Band details read back in range order: 1 to 100 gives 5, and 101 to 500 gives 3.
            Assert.Equal(new decimal?[] { 5m, 3m }, details.OrderBy(d => d.FromNumber).Select(d => d.WastageDefect));
        }

        /// <summary>A supplier's quote of a fabric, with the fields its validation requires.</summary>
        private static ConfigFabric.FabricSupplier Quote(int company, int fabricId, int partnerId, string name)
        {
            return Insert(new ConfigFabric.FabricSupplier { CompanyId = company, FabricId = fabricId, PartnerId = partnerId, Name = name, NationalityId = 1, CutWidth = 150, MOC = 300, Shrinkage = 2, PriceQuotedDate = new DateTime(2025, 1, 1) });
        }

        /// <summary>A style fabric of a supplier's quote, with a rating of a technical in the given state.</summary>
        private static StyleFabric FabricLine(int company, PurchaseOrder.Style style, ConfigFabric.FabricSupplier quote, string name, Status state, decimal rating, bool sentToBom)
        {
            // A fresh technical is made for every line, so each line's technical state is
            // independent.
            var technical = Insert(new Technical { StyleId = style.StyleId, State = state });
            var r = Insert(new Technical.Rating { CompanyId = company, StyleId = style.StyleId, StyleTechnicalId = technical.StyleTechnicalId, RatingValue = rating });
            // The line copies the style's PurchaseOrderId, so it is tied to the same order as its
            // style.
            return Insert(new StyleFabric { CompanyId = company, StyleId = style.StyleId, PurchaseOrderId = style.PurchaseOrderId, Name = name, SentToBOM = sentToBom, StyleTechnicalRatingId = r.StyleTechnicalRatingId, FabricSupplierId = quote.FabricSupplierId });
        }
    }
}
