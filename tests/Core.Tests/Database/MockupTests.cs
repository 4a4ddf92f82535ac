/*
 * Checks the reads of the mockup and treatment modules. Each test inserts entities for company
 * 800, with 801 as the other company where one is needed, and reads them back through the nested
 * DataSource and Query classes, whose PrepairAndGet runs the query and returns the rows. The
 * asserts pin which joins drop a row, which filters apply, and how rows are ordered and named.
 * Builders at the end make the shared fixtures. NewTreatments builds a style with three
 * strike-offs and records the last detail on each; NewPrices builds printing prices with tiers.
 * Small helpers make units, fabrics, fabric suppliers, treatment types, summaries and mockups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Exceptions;
using Core.Business.Entities.CRM;
using Core.Business.Enums.ERP;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Mockups;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.Treatments;
using Core.Business.Entities.ERP.Treatments.Printings;
using Core.Business.Entities.ERP.Treatments.Mockup;
using Core.Business.Entities.ERP.Treatments.Mockups;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Mockups, treatment strike-offs, artwork reuse and printing prices, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class MockupTests
    {
        [Fact]
        public void Mockup_requests_of_a_section_are_listed_with_their_names_in_order()
        {
            // Each lookup row the request names is inserted first, so the list's joins can fill in
            // the kind, type, size, customer, colour and mockup names.
            var kind = new MockupKind { CompanyId = 800, Code = "K1", Name = "Kind 1" };
            kind.Insert();
            var type = new MockupType { CompanyId = 800, Code = "T1", Name = "Type 1" };
            type.Insert();
            var size = new Size { CompanyId = 800, Code = "M", Name = "Medium", SizeTypeId = 1, Stt = 1 };
            size.Insert();
            var partner = new Partner { CompanyId = 800, Code = "C800", Name = "Customer 800" };
            partner.Insert();
            var color = new Color { CompanyId = 800, Code = "RD", Name = "Red" };
            color.Insert();
            var mockup = NewMockup(800, kind.MockupKindId, type.MockupTypeId, "Mockup A");

            // Builds one request in company 800 and the Printing section, using the lookups above
            // unless told otherwise. Only the code, Stt and day of the month vary in the calls
            // below.
            MockupRequest.Printing Request(string code, int stt, int day, int colorId = 0, int kindId = 0, MockupSection section = MockupSection.Printing, int company = 800)
            {
                var request = new MockupRequest.Printing
                {
                    CompanyId = company, RequestCode = code, Stt = stt, Date = new DateTime(2025, 3, day), MockupSection = section,
                    MockupId = mockup.MockupId, MockupKindId = kindId == 0 ? kind.MockupKindId : kindId, MockupTypeId = type.MockupTypeId,
                    SizeId = size.SizeId, PartnerId = partner.PartnerId, ColorId = colorId,
                };
                request.Insert();
                return request;
            }

            // Six requests, all but PR-1 and PR-2 kept out of the list by one thing: PR-3 by its
            // kind, PR-4 by its section, PR-5 by its company and PR-6 by its date, which falls
            // after ToDate.
            Request("PR-1", 1, 2, color.ColorId);
            Request("PR-2", 2, 10);
            Request("PR-3", 3, 11, kindId: 999999);
            Request("PR-4", 4, 12, section: MockupSection.EMB);
            Request("PR-5", 5, 13, company: 801);
            Request("PR-6", 6, 28);

            // The date range covers PR-1 to PR-5, and the rows are ordered by Stt, so the list
            // comes PR-1, PR-2.
            var source = new MockupRequest.Printing.DataSource
            {
                CompanyId = 800, MockupSection = MockupSection.Printing, FromDate = new DateTime(2025, 3, 1), ToDate = new DateTime(2025, 3, 20), FieldOrder = "Stt",
            };
            var list = source.PrepairAndGet();

            // PR-3 names a kind that does not exist and drops out of the inner join; PR-2 has no color (a left join).
            Assert.Equal(new[] { "PR-1", "PR-2" }, list.Select(r => r.RequestCode));
            // Total counts the rows matched, the same two here.
            Assert.Equal(2, source.Total);
            Assert.Equal(("Kind 1", "Type 1", "M", "Customer 800", "Red", "Mockup A"),
                (list[0].MockupKindName, list[0].MockupTypeName, list[0].SizeCode, list[0].PartnerName, list[0].ColorName, list[0].MockupName));
            // PR-2 set no colour, ColorId 0, so its colour name is null and the row itself is
            // kept.
            Assert.Null(list[1].ColorName);

            // Previous and Next step by Stt, the row given never among them.
            Assert.Equal(new[] { "PR-1" }, new MockupRequest.Printing.DataSource.Previous { CompanyId = 800, MockupSection = MockupSection.Printing, Stt = 2 }
                .PrepairAndGet().Select(r => r.RequestCode));
            // Previous gives PR-1, the only row below Stt 2. Next has no date range, so PR-6 comes
            // back with PR-2, the higher Stt first. PR-3 stays out through its missing kind, and
            // PR-4 and PR-5 through their section and company.
            Assert.Equal(new[] { "PR-6", "PR-2" }, new MockupRequest.Printing.DataSource.Next { CompanyId = 800, MockupSection = MockupSection.Printing, Stt = 1 }
                .PrepairAndGet().Select(r => r.RequestCode));

            // A request without its code is refused before it is written.
            Assert.Throws<ValidatorException>(() => new MockupRequest.Printing { CompanyId = 800, RequestCode = "" }.Insert());
        }

        [Fact]
        public void Sections_offered_for_a_mockup_follow_the_details_it_has()
        {
            // The sections offered once a mockup has order quantity, fabric and trim details, in
            // the order the method returns them.
            var open = new[] { MockupSection.Unknown, MockupSection.Printing, MockupSection.OutSource, MockupSection.EMB, MockupSection.Dyewash };
            // Each step adds the detail the step before offered: with no details only order
            // quantity is offered, then fabric, then trim.
            Assert.Equal(new[] { MockupSection.OrderQuantity }, Offered());
            Assert.Equal(new[] { MockupSection.Fabric }, Offered(MockupSection.OrderQuantity));
            Assert.Equal(new[] { MockupSection.Trim }, Offered(MockupSection.OrderQuantity, MockupSection.Fabric));
            // After all three, the open sections are offered with CMP and POM after them.
            Assert.Equal(open.Concat(new[] { MockupSection.CMP, MockupSection.POM }).ToArray(),
                Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim));
            // CMP and POM can each be added once only.
            Assert.Equal(open.Concat(new[] { MockupSection.POM }).ToArray(),
                Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.CMP));
            // With both added only the open sections remain, whichever of the two was added first.
            Assert.Equal(open, Offered(MockupSection.OrderQuantity, MockupSection.Fabric, MockupSection.Trim, MockupSection.POM, MockupSection.CMP));
        }

        [Fact]
        public void Fabrics_and_trims_of_a_mockup_detail_are_read_with_their_style_lines()
        {
            // YD is the unit code the detail lines show.
            var unit = NewUnit("YD");
            var withUnit = NewFabric("FB-1", unit.UnitId);
            // A fabric whose unit is gone.
            var noUnit = NewFabric("FB-2", 999999);
            // Inserts a style fabric for company 800 with StyleId unset, linked to the given
            // fabric.
            PurchaseOrder.Style.Fabric StyleFabric(string name, int fabricId)
            {
                var styleFabric = new PurchaseOrder.Style.Fabric { CompanyId = 800, Name = name, FabricId = fabricId };
                styleFabric.Insert();
                return styleFabric;
            }

            var sf1 = StyleFabric("Shell", withUnit.FabricId);
            var sf2 = StyleFabric("Lining", withUnit.FabricId);
            var sf3 = StyleFabric("Pocket", noUnit.FabricId);
            // Two details on mockup 0, so the rows of one must not show under the other. sf1 sits
            // in both, at 10 under detail and 7 under other.
            var detail = new MockupDetail { MockupId = 0, MockupSection = MockupSection.Fabric };
            detail.Insert();
            var other = new MockupDetail { MockupId = 0, MockupSection = MockupSection.Fabric };
            other.Insert();
            // Each tuple gives the detail, the style fabric and the net quantity. Gross is always
            // net plus one, which the lines read back below.
            foreach (var (detailId, styleFabric, net) in new[] { (detail, sf1, 10m), (detail, sf2, 4m), (detail, sf3, 2m), (other, sf1, 7m) }
                .Select(t => (t.Item1.MockupDetailId, t.Item2.StyleFabricId, t.Item3)))
            {
                new MockupFabric { MockupDetailId = detailId, StyleFabricId = styleFabric, NetQty = net, GrossQty = net + 1 }.Insert();
            }

            // GetDetails reads the detail's mockup fabric rows with no join, so the pocket, whose
            // fabric has no unit, still counts: 10, 4 and 2.
            Assert.Equal(new[] { 10m, 4m, 2m }, new MockupFabric().GetDetails(detail.MockupDetailId).OrderBy(f => f.MockupFabricId).Select(f => f.NetQty.Value));
            // Detail id 0 matches no row.
            Assert.Empty(new MockupFabric().GetDetails(0));

            // The style lines of the detail with the mockup quantities; the pocket's fabric has no unit and drops out.
            var lines = new MockupFabric.DataSourceDetail { MockupDetailId = detail.MockupDetailId, FieldOrder = "StyleFabricId" }.PrepairAndGet();
            // Ordered by style fabric id, Shell comes before Lining, with FB-1 and YD joined from
            // the fabric and its unit. Gross 11 and 5 are net plus one.
            Assert.Equal(new[] { ("Shell", "FB-1", "YD", 10m, 11m), ("Lining", "FB-1", "YD", 4m, 5m) },
                lines.Select(l => (l.Name, l.FabricCode, l.UnitCode, l.NetQty.Value, l.GrossQty.Value)));
            // Ids given are read within the detail.
            Assert.Equal(10m, Assert.Single(new MockupFabric.DataSourceDetail { MockupDetailId = detail.MockupDetailId, StyleFabricIds = new List<int> { sf1.StyleFabricId } }
                .PrepairAndGet()).NetQty.Value);

            // A style, a colour and a trim for the trim lines. The trim's unit is a new PCS unit
            // and its colour is red.
            var style = new PurchaseOrder.Style { CompanyId = 800, StyleNoInternal = "ST-800", StyleName = "Jacket" };
            style.Insert();
            var red = new Color { CompanyId = 800, Code = "RD", Name = "Red" };
            red.Insert();
            var button = new Trim { CompanyId = 800, Code = "TR-1", KindOfTrimId = 1, TypeOfTrimId = 1, TrimCompositionId = 1, UnitId = NewUnit("PCS").UnitId, ColorId = red.ColorId };
            button.Insert();
            var trimDetail = new MockupDetail { MockupId = 0, MockupSection = MockupSection.Trim };
            trimDetail.Insert();
            // Two style trims on the style and one on style 999999, which has no row. Each gets
            // one mockup trim under trimDetail.
            foreach (var (name, styleId, net) in new[] { ("Button", style.StyleId, 12m), ("Snap", style.StyleId, 6m), ("Lost style", 999999, 3m) })
            {
                var styleTrim = new PurchaseOrder.Style.Trim { StyleId = styleId, TrimId = button.TrimId, Name = name };
                styleTrim.Insert();
                new MockupTrim { MockupDetailId = trimDetail.MockupDetailId, StyleTrimId = styleTrim.StyleTrimId, NetQty = net }.Insert();
            }

            // GetDetails counts all three, the lost style included, since it reads the mockup trim
            // rows alone.
            Assert.Equal(3, new MockupTrim().GetDetails(trimDetail.MockupDetailId).Count);
            Assert.Empty(new MockupTrim().GetDetails(0));
            // The trim of a style no longer there drops out of the inner join on the style.
            var trims = new MockupTrim.DataSourceDetail { MockupDetailId = trimDetail.MockupDetailId, FieldOrder = "StyleTrimId" }.PrepairAndGet();
            // Button and Snap come with the trim's code, unit and colour names and the style's
            // internal number, ordered by style trim id.
            Assert.Equal(new[] { ("Button", "TR-1", "PCS", "Red", "ST-800", 12m), ("Snap", "TR-1", "PCS", "Red", "ST-800", 6m) },
                trims.Select(t => (t.Name, t.TrimCode, t.UnitCode, t.ColorName, t.StyleNoInternal_Ref, t.NetQty.Value)));
        }

        [Fact]
        public void Strike_off_artworks_of_a_mockup_detail_carry_the_treatment_artwork_they_name()
        {
            // A screen-print treatment type and a CM unit for the artworks to refer to.
            var screen = NewTreatmentType("SCR", "Screen print", TreatmentSection.PRINT);
            var cm = NewUnit("CM");
            // Inserts a treatment artwork of the screen type, 12 long and 8 wide.
            TreatmentStrikeOffDetailArtWork Artwork(string code)
            {
                var artwork = new TreatmentStrikeOffDetailArtWork { CompanyId = 800, Code = code, TreatmentTypeId = screen.TreatmentTypeId, Length = 12, Width = 8 };
                artwork.Insert();
                return artwork;
            }

            var front = Artwork("AW-FRONT");
            var back = Artwork("AW-BACK");
            var detail = new MockupStrikeOffDetail { Remark = "Front and back" };
            detail.Insert();
            var detailId = detail.MockupStrikeOffDetailId;
            // The front artwork sets a print unit and the by-size print type; the back artwork
            // sets neither.
            new MockupStrikeOffDetailArtwork { MockupStrikeOffDetailId = detailId, StyleTreatmentStrikeOffDetailArtWorkId = front.StyleTreatmentStrikeOffDetailArtWorkId, PrintUnitId = cm.UnitId, ArtworkPrintType = TreatmentStrikeOff.PrintType.BySize }.Insert();
            new MockupStrikeOffDetailArtwork { MockupStrikeOffDetailId = detailId, StyleTreatmentStrikeOffDetailArtWorkId = back.StyleTreatmentStrikeOffDetailArtWorkId }.Insert();
            // An artwork of the mockup whose treatment artwork is gone is not read.
            new MockupStrikeOffDetailArtwork { MockupStrikeOffDetailId = detailId, StyleTreatmentStrikeOffDetailArtWorkId = 999999 }.Insert();

            // Ordered by id, front comes before back. The third, which names id 999999, is gone.
            var artworks = new MockupStrikeOffDetailArtwork().GetDetails(detailId).OrderBy(a => a.MockupStrikeOffDetailArtworkId).ToList();
            // The back's unset print unit reads as null, and its default print type is named Same
            // for All Size. Both rows take their treatment type's code and name through the
            // artwork's type.
            Assert.Equal(new[] { ("AW-FRONT", "SCR", "Screen print", "CM", "Breakdown by Size", 12m), ("AW-BACK", "SCR", "Screen print", (string)null, "Same for All Size", 12m) },
                artworks.Select(a => (a.Code, a.TreatmentTypeCode, a.TreatmentTypeName, a.PrintUnitCode, a.ArtworkPrintTypeName, a.Length.Value)));
        }

        [Fact]
        public void Strike_offs_list_their_details_and_the_history_of_their_latest_details()
        {
            var t = NewTreatments();

            // Of the three strike-offs only the print has the StrikeOff request type. The dye/wash
            // is a Mockup and the third is a TreatmentSummary.
            Assert.Equal(new[] { t.Print.StyleTreatmentStrikeOffId },
                new TreatmentStrikeOff.DataSource { StyleId = t.Style.StyleId, TreatmentRequestType = TreatmentStrikeOff.TreatmentRequestTypes.StrikeOff }
                    .PrepairAndGet().Select(so => so.StyleTreatmentStrikeOffId));

            // Every detail of the print strike-off, with the style fabric's and supplier's names.
            var details = new TreatmentStrikeOff.Detail.DataSource { StyleTreatmentStrikeOffId = t.Print.StyleTreatmentStrikeOffId, FieldOrder = "StyleTreatmentStrikeOffDetailId" }.PrepairAndGet();
            // Both details of the print strike-off, the older PRT-1 and the latest PRT-2, in id
            // order.
            Assert.Equal(new[] { "PRT-1", "PRT-2" }, details.Select(d => d.RequestCode));
            var latest = details[1];
            // The latest detail sets the fabric type, supplier, fabric supplier and style fabric,
            // and the names come from those rows. The pantone comes from the style fabric, the
            // supplier's fabric code joins the fabric code and the supplier code, and RE-MAKE
            // follows from IsRemake.
            Assert.Equal(("Jersey", "Body", "LD-1", "FB-9-S800", "Fabric of S800", "RE-MAKE", "Develop Accepted"),
                (latest.FabricTypeName, latest.StyleFabricName, latest.PantoneOfSupplier, latest.FabricCodeBySupplier, latest.FabricNameOfSupplier, latest.RequestKind, latest.StateName));
            // The older detail set no fabric supplier, so its code is empty rather than null, and
            // without IsRemake its kind is NEW.
            Assert.Equal(("", "NEW"), (details[0].FabricCodeBySupplier, details[0].RequestKind));
            // The rows are answered as JSON, with the customer state's [FieldInfo] name beside its [Status].
            Assert.Contains("\"CustomerStateName\":\"Rejected\"", Newtonsoft.Json.JsonConvert.SerializeObject(details));
            // Filtered by section, the style's only dye/wash detail comes back with its kind's
            // name and the LevelOfEffect set on that type.
            var dyewash = new TreatmentStrikeOff.Detail.DataSource { StyleId = t.Style.StyleId, TreatmentSection = TreatmentSection.DYEWASH }.PrepairAndGet().Single();
            Assert.Equal(("Enzyme wash", "Light"), (dyewash.DyewashKindName, dyewash.DyewashKindLevel));

            // The history holds the latest detail of each strike-off only.
            var history = new TreatmentStrikeOff.Detail.History.DataSource { StyleId = t.Style.StyleId, FieldOrder = "StyleTreatmentStrikeOffDetailId" }.PrepairAndGet();
            // PRT-1 is left out because the print strike-off's latest detail is PRT-2. Ordered by
            // detail id, the three come in the order they were built.
            Assert.Equal(new[] { "PRT-2", "DW-1", "SUM-1" }, history.Select(h => h.RequestCode));
            // The first row carries the sender's user name, the style's internal number, the
            // order's code and work type, and the artwork position's name as its cut panel.
            Assert.Equal(("merch800", "ST-800", "PO-800", WorkTypes.Bulk, "Front"),
                (history[0].SentTo_PRT_ByUserName, history[0].StyleNoInternal, history[0].PurchaseOrderCode, history[0].WorkType, history[0].CutPanelName));
            // Leaving out what goes to the treatment summary drops SUM-1, the detail of the
            // TreatmentSummary strike-off.
            Assert.Equal(new[] { "PRT-2", "DW-1" },
                new TreatmentStrikeOff.Detail.History.DataSource { StyleId = t.Style.StyleId, ExcludeWhenAddToTreatmentSummary = true, FieldOrder = "StyleTreatmentStrikeOffDetailId" }
                    .PrepairAndGet().Select(h => h.RequestCode));

            // The request type of a detail is read from its strike-off.
            Assert.Equal(new[] { t.DyewashDetail.StyleTreatmentStrikeOffDetailId },
                new TreatmentStrikeOff.Detail.ForProcess.DataSource { StyleId = t.Style.StyleId, TreatmentRequestType = TreatmentStrikeOff.TreatmentRequestTypes.Mockup }
                    .PrepairAndGet().Select(d => d.StyleTreatmentStrikeOffDetailId));

            // A reference file without its path is refused.
            Assert.Throws<ValidatorException>(() => new TreatmentStrikeOff.Detail.ArtworkReference { CompanyId = 800, StyleTreatmentStrikeOffDetailId = latest.StyleTreatmentStrikeOffDetailId, FileName = "front.ai" }.Insert());
        }

        [Fact]
        public void Latest_details_sent_to_the_BOM_are_read_for_the_BOM_the_cutting_and_the_fabric_PO()
        {
            var t = NewTreatments();
            // The print's summary is sent to the BOM with Stt 3; the dye/wash's summary is not
            // sent.
            var sent = NewSummary(t, t.Print, true, 3);
            NewSummary(t, t.Dyewash, false, 4);
            var sizeCm = NewUnit("CM2");
            // Both print details get one size and one print position. Each size's Width is set to
            // its detail id, so the asserts can tell whose size came back.
            foreach (var detail in new[] { t.OldPrintDetail, t.PrintDetail })
            {
                new TreatmentStrikeOff.Detail.Size { StyleTreatmentStrikeOffDetailId = detail.StyleTreatmentStrikeOffDetailId, SizeId = 1, Length = 10, Width = detail.StyleTreatmentStrikeOffDetailId }.Insert();
                new TreatmentStrikeOff.Detail.PrintPosition { StyleTreatmentStrikeOffDetailId = detail.StyleTreatmentStrikeOffDetailId, PrintPositionDescription = "2 cm below collar", UnitId = sizeCm.UnitId }.Insert();
            }

            // Only the sent print gives a row: its latest detail PRT-2, with its summary's Stt and
            // the order's work type.
            var bom = new TreatmentStrikeOff.Detail.QueryForBOM { CompanyId = 800, StyleId = t.Style.StyleId, SentToBOM = true }.PrepairAndGet();
            Assert.Equal(new[] { ("PRT-2", 3, WorkTypes.Bulk) }, bom.Select(d => (d.RequestCode, d.SttSummary, d.WorkType)));
            // Not sent: the dye/wash mockup, with its kind.
            var notSent = new TreatmentStrikeOff.Detail.QueryForCutting { CompanyId = 800, StyleId = t.Style.StyleId, SentToBOM = false }.PrepairAndGet().Single();
            Assert.Equal(("DW-1", "Enzyme wash", "Light"), (notSent.RequestCode, notSent.DyewashKindName, notSent.DyewashKindLevel));

            // Sizes, print positions and artworks of the latest detail sent; an older detail's are not read.
            var latestId = t.PrintDetail.StyleTreatmentStrikeOffDetailId;
            // One width comes back, the latest detail's id, so the older detail's size is not
            // read.
            Assert.Equal(new[] { (decimal)latestId }, new TreatmentStrikeOff.Detail.Size.QueryForBOM { StyleId = t.Style.StyleId, SentToBOM = true }.PrepairAndGet().Select(z => z.Width.Value));
            Assert.Equal(new[] { ("2 cm below collar", "CM2") },
                new TreatmentStrikeOff.Detail.PrintPosition.QueryForBOM { StyleId = t.Style.StyleId, SentToBOM = true }.PrepairAndGet().Select(p => (p.PrintPositionDescription, p.UnitCode)));
            // The two artworks of the latest detail, ordered by code.
            Assert.Equal(new[] { ("AW-1", "Screen 800"), ("AW-2", "Foil") },
                new TreatmentStrikeOffDetailArtWork.QueryForBOM { StyleId = t.Style.StyleId, SentToBOM = true, FieldOrder = "Code" }.PrepairAndGet().Select(a => (a.Code, a.TreatmentTypeName)));

            // For cutting the details are named; only the latest of a strike-off is read.
            var both = new List<int> { t.OldPrintDetail.StyleTreatmentStrikeOffDetailId, latestId };
            // Both detail ids are asked for, yet only the latest detail's size, position and
            // artworks come back.
            Assert.Equal(new[] { latestId }, new TreatmentStrikeOff.Detail.Size.QueryForCutting { StyleTreatmentStrikeOffDetailIds = both }.PrepairAndGet().Select(z => z.StyleTreatmentStrikeOffDetailId));
            Assert.Equal(new[] { "CM2" }, new TreatmentStrikeOff.Detail.PrintPosition.QueryForCutting { StyleTreatmentStrikeOffDetailIds = both }.PrepairAndGet().Select(p => p.UnitCode));
            // Sorted by name in the test before comparing: Foil and Screen 800, the two artwork
            // types of the latest detail.
            Assert.Equal(new[] { "Foil", "Screen 800" },
                new TreatmentStrikeOffDetailArtWork.QueryForCutting { StyleTreatmentStrikeOffDetailIds = both }.PrepairAndGet().Select(a => a.TreatmentTypeName).OrderBy(n => n));

            // The fabric PO line takes the treatment types of its style fabric's latest details sent to the BOM; the dye/wash is not sent.
            var forPo = new TreatmentStrikeOff.Detail.ForPoFabricItem.Query { StyleFabricId = t.StyleFabric.StyleFabricId, SentToBOM = true }.PrepairAndGet();
            // BlanketTest true comes from the latest print detail. The unsent dye/wash adds no row
            // yet.
            Assert.Equal(new[] { ("Foil", true), ("Screen 800", true) }, forPo.Select(i => (i.TreatmentTypeName, i.BlanketTest)).OrderBy(i => i.Item1));
            // A second summary of the dye/wash, this one sent with Stt 5, brings it into the
            // query.
            NewSummary(t, t.Dyewash, true, 5);
            var withDyewash = new TreatmentStrikeOff.Detail.ForPoFabricItem.Query { StyleFabricId = t.StyleFabric.StyleFabricId, SentToBOM = true }.PrepairAndGet();
            // The dye/wash row names its kind through DyewashKindId and carries TreatmentTypeId 0.
            Assert.Equal(("Enzyme wash", TreatmentSection.DYEWASH, 0), withDyewash.Where(i => i.DyewashKindId > 0).Select(i => (i.DyewashKindName, i.TreatmentSection, i.TreatmentTypeId)).Single());

            // On these rows: the style fabric's draft fabric PO line takes those treatments, a dye/wash by its kind.
            var line = new Core.Business.Entities.ERP.IPO.IpoFabricItem { CompanyId = 800, StyleFabricId = t.StyleFabric.StyleFabricId, IPOFabricStatus = Core.Business.Entities.ERP.IPO.IpoStatus.Draft };
            // A draft fabric PO line of the style fabric, whose treatment columns UpdateTreatments
            // fills.
            line.Insert();
            Core.Business.Entities.ERP.IPO.IpoFabricItem.Query.UpdateTreatments(t.StyleFabric.StyleFabricId, null);
            var row = SqlServerReplacement.Rows("SELECT BlanketTest, TreatmentTypes, TreatmentTypeIds FROM [ERP.IPO.Fabrics.Items] WHERE IPOFabricItemId = @p0", line.IPOFabricItemId).Rows[0];
            // BlanketTest is True, and TreatmentTypes and TreatmentTypeIds list the same three
            // types in the same order: the dye/wash kind first, then the types of the two print
            // artworks.
            Assert.Equal($"True|Enzyme wash,Screen 800,Foil|{t.Enzyme.TreatmentTypeId},{t.Screen.TreatmentTypeId},{t.Foil.TreatmentTypeId}", $"{row[0]}|{row[1]}|{row[2]}");
        }

        [Fact]
        public void Mockup_treatments_and_summaries_read_the_latest_detail_of_their_strike_off()
        {
            var t = NewTreatments();
            // A mockup whose kind and type ids are 1, rows this test does not insert.
            var mockup = NewMockup(800, 1, 1, "Mockup T");
            // The print and dye/wash strike-offs go on the mockup. The summary strike-off goes on
            // mockup 0, so it stays out of the mockup's reads.
            foreach (var (strikeOff, mockupId) in new[] { (t.Print, mockup.MockupId), (t.Dyewash, mockup.MockupId), (t.Summary, 0) })
            {
                new MockupTreatment { CompanyId = 800, StyleId = t.Style.StyleId, MockupId = mockupId, StyleTreatmentStrikeOffId = strikeOff.StyleTreatmentStrikeOffId }.Insert();
            }

            // Read through the print strike-off's latest detail: PRT-2's code and state, the front
            // position as cut panel, the Jersey fabric type, and the style fabric with its blanket
            // test.
            var print = new MockupTreatment.DataSource { CompanyId = 800, StyleId = t.Style.StyleId, MockupId = mockup.MockupId, TreatmentSection = TreatmentSection.PRINT }.PrepairAndGet().Single();
            Assert.Equal(("PRT-2", "Develop Accepted", "Front", "Jersey", t.StyleFabric.StyleFabricId, true),
                (print.TreatmentRequestCode, print.StateName, print.CutPanelName, print.FabricTypeName, print.StyleFabricId, print.BlanketTest));
            // The request code of the latest detail is searched.
            Assert.Equal(TreatmentSection.DYEWASH,
                new MockupTreatment.DataSource { CompanyId = 800, StyleId = t.Style.StyleId, KeySearch = "DW-" }.PrepairAndGet().Single().TreatmentSection);

            // The print summary is sent to the BOM with Stt 1; the dye/wash summary is not sent
            // and has Stt 2.
            var sent = NewSummary(t, t.Print, true, 1);
            var dyewash = NewSummary(t, t.Dyewash, false, 2);
            var styles = new List<int> { t.Style.StyleId };
            // Only the sent print summary comes back for the style.
            Assert.Equal(new[] { (sent.MockupTreatmentSummaryId, true) },
                new MockupTreatment.Summary.DataSource { CompanyId = 800, StyleIds = styles, SentToBOM = true }.PrepairAndGet().Select(m => (m.MockupTreatmentSummaryId, m.ApprovedRating)));
            // One row an artwork of a print; one a dye/wash, named by its kind.
            Assert.Equal(new[] { "Foil", "Screen 800" },
                new MockupTreatment.Summary.Detail.DataSource { CompanyId = 800, StyleIds = styles }.PrepairAndGet().Select(d => d.TreatmentTypeName).OrderBy(n => n));
            // The dye/wash row takes its kind's name as its treatment type name. With SentToBOM
            // set it gives nothing, since the dye/wash summary is not sent.
            Assert.Equal(new[] { "Enzyme wash" }, new MockupTreatment.Summary.Detail.DataSourceDyewash { CompanyId = 800, StyleIds = styles }.PrepairAndGet().Select(d => d.TreatmentTypeName));
            Assert.Empty(new MockupTreatment.Summary.Detail.DataSourceDyewash { CompanyId = 800, StyleIds = styles, SentToBOM = true }.PrepairAndGet());

            // The sent summary points at the print strike-off's latest detail and its style
            // fabric.
            Assert.Equal((t.PrintDetail.StyleTreatmentStrikeOffDetailId, t.StyleFabric.StyleFabricId, TreatmentSection.PRINT),
                new MockupTreatment.Summary.ForPOFabric.DataSource { MockupTreatmentSummaryId = sent.MockupTreatmentSummaryId }.PrepairAndGet()
                    .Select(f => (f.LastStyleTreatmentStrikeOffDetailId, f.StyleFabricId, f.TreatmentSection)).Single());
            // In ascending summary id the print comes before the dye/wash. The dye/wash detail set
            // no state, so its state is None.
            Assert.Equal(new[] { (TreatmentSection.PRINT, TreatmentStrikeOff.Status.DevelopAccepted), (TreatmentSection.DYEWASH, TreatmentStrikeOff.Status.None) },
                new MockupTreatment.Summary.ForProcess.Query { StyleId = t.Style.StyleId, FieldOrder = "MockupTreatmentSummaryId", Dir = "asc" }.PrepairAndGet().Select(p => (p.TreatmentSection, p.State)));
            // Filtered by strike-off and not sent, only the dye/wash summary comes back.
            Assert.Equal(new[] { dyewash.MockupTreatmentSummaryId },
                new MockupTreatment.Summary.Query { StyleTreatmentStrikeOffId = t.Dyewash.StyleTreatmentStrikeOffId, SentToBOM = false }.PrepairAndGet().Select(m => m.MockupTreatmentSummaryId));
        }

        [Fact]
        public void Costing_rows_are_one_an_artwork_of_a_print_and_one_a_dye_wash()
        {
            var t = NewTreatments();
            NewSummary(t, t.Print, true, 1);
            NewSummary(t, t.Dyewash, true, 2);
            // A group that requires a surcharge input. The screen type is moved into it, while
            // Foil stays outside.
            var group = new Core.Business.Entities.ERP.Treatments.PrintOutsourceGroup.EmbellishmentGroup { CompanyId = 800, Code = "G800", Name = "Group 800", RequireInputSurcharge = true };
            group.Insert();
            t.Screen.PrintOutsourceGroupId = group.PrintOutsourceGroupId;
            t.Screen.Update("PrintOutsourceGroupId");
            // An in-house treatment wastage of 5 percent, named like the screen type.
            new Core.Business.Entities.ERP.Costings.Wastage { CompanyId = 800, Type = ErpCommonEnum.WastageTypes.TREATMENT_INHOUSE, Name = "Screen 800", WastagePercentage = 5 }.Insert();

            // Both summaries are sent, but the costing rows are print artworks only, AW-1 and
            // AW-2, sorted by code in the test.
            var rows = new MockupTreatment.Costing.DataSource { StyleId = t.Style.StyleId, SentToBOM = true, FieldOrder = "MockupTreatmentSummaryId" }.PrepairAndGet().OrderBy(c => c.Code).ToList();
            // AW-1 takes the group's surcharge flag and the wastage. AW-2 has neither, and its
            // nulls read as false and 0.
            Assert.Equal(new[] { ("AW-1", "Screen 800", "Front", true, 5m, "Screen 800"), ("AW-2", "Foil", "Front", false, 0m, null) },
                rows.Select(c => (c.Code, c.TreatmentTypeName, c.CutPanelName, c.RequireInputSurcharge ?? false, c.WastagePercent ?? 0, c.WastageName)));
            Assert.All(rows, c => Assert.Equal(TreatmentSection.PRINT, c.TreatmentSection));

            // The sent dye/wash gives one row: the detail's UA code, with its kind as the
            // treatment type, id included.
            var dyewash = new MockupTreatment.Costing.DataSourceDyeWash { StyleId = t.Style.StyleId }.PrepairAndGet().Single();
            Assert.Equal(("UA-DW", "Enzyme wash", t.Enzyme.TreatmentTypeId, TreatmentSection.DYEWASH), (dyewash.PrtUACode, dyewash.TreatmentTypeName, dyewash.TreatmentTypeId, dyewash.TreatmentSection));
        }

        [Fact]
        public void An_artwork_is_found_again_by_its_customer_position_type_and_measures()
        {
            var customer = new Partner { CompanyId = 800, Code = "C871", Name = "Customer 71" };
            customer.Insert();
            // The group requires a surcharge input, and the search reads that flag through the
            // screen type.
            var group = new Core.Business.Entities.ERP.Treatments.PrintOutsourceGroup.EmbellishmentGroup { CompanyId = 800, Code = "G871", Name = "Group 71", RequireInputSurcharge = true };
            group.Insert();
            var screen = NewTreatmentType("SCR71", "Screen 71", TreatmentSection.PRINT);
            screen.PrintOutsourceGroupId = group.PrintOutsourceGroupId;
            screen.Update("PrintOutsourceGroupId");
            // Inserts a print artwork for the customer, or for the partner given, at position 71
            // with the screen type. It is 10.5 long, 0 high, has two colours and the width given,
            // and may name an artwork it reuses.
            TreatmentStrikeOffDetailArtWork Artwork(string code, decimal width, int partnerId = 0, int reuse = 0)
            {
                var artwork = new TreatmentStrikeOffDetailArtWork
                {
                    CompanyId = 800, Code = code, PartnerId = partnerId == 0 ? customer.PartnerId : partnerId, ArtworkPositionId = 71, TreatmentSection = TreatmentSection.PRINT,
                    TreatmentTypeId = screen.TreatmentTypeId, Length = 10.5m, Width = width, Height = 0, NumberOfColor = 2, StyleTreatmentStrikeOffDetailArtWorkIdReuse = reuse,
                };
                artwork.Insert();
                return artwork;
            }

            // A and E match the search. B reuses A, C is 6 wide, and D belongs to another partner.
            var first = Artwork("AW-71A", 3.5m);
            Artwork("AW-71B", 3.5m, reuse: first.StyleTreatmentStrikeOffDetailArtWorkId);
            Artwork("AW-71C", 6);
            Artwork("AW-71D", 3.5m, partnerId: customer.PartnerId + 100000);
            var second = Artwork("AW-71E", 3.5m);

            // Searches with the customer, position, section, type and measures of A, leaving out
            // the artwork whose id is given; 0 leaves none out.
            TreatmentStrikeOffDetailArtWork.DataSource.SearchExists Search(int ownId) => new TreatmentStrikeOffDetailArtWork.DataSource.SearchExists
            {
                PartnerId = customer.PartnerId, ArtworkPositionId = 71, TreatmentSection = TreatmentSection.PRINT, TreatmentTypeId = screen.TreatmentTypeId,
                AW_Length = 10.5m, AW_Width = 3.5m, AW_Height = 0, NumberOfColor = 2, StyleTreatmentStrikeOffDetailArtWorkId = ownId, FieldOrder = "Code",
            };

            // Reuse copies, other measures and other customers are not offered, under the users' culture too.
            var found = SqlServerReplacement.Vietnamese(() => Search(0).PrepairAndGet());
            // The surcharge flag is true through the group of the screen type.
            Assert.Equal(new[] { ("AW-71A", "Screen 71", "SCR71", true), ("AW-71E", "Screen 71", "SCR71", true) },
                found.Select(a => (a.Code, a.TreatmentTypeName, a.TreatmentTypeCode, a.RequireInputSurcharge)));
            // The artwork being edited does not find itself.
            Assert.Equal(new[] { second.StyleTreatmentStrikeOffDetailArtWorkId }, Search(first.StyleTreatmentStrikeOffDetailArtWorkId).PrepairAndGet().Select(a => a.StyleTreatmentStrikeOffDetailArtWorkId));
            // An artwork code over 50 characters is refused.
            Assert.Throws<ValidatorException>(() => Artwork(new string('A', 51), 5));
        }

        [Fact]
        public void Printing_prices_are_listed_a_row_a_tier_by_quantity_colours_and_expiry()
        {
            var prices = NewPrices();

            // In-house prices of the type NewPrices made, ordered by price id.
            PrintingPriceInhouse.DataSource Source() => new PrintingPriceInhouse.DataSource { CompanyId = 800, TreatmentTypeId = prices.Type.TreatmentTypeId, FieldOrder = "PrintingPriceId" };
            // Ordered by detail id, the rows follow the order in which the tiers were inserted.
            var all = Source().PrepairAndGet().OrderBy(p => p.PrintingPriceDetailId).ToList();
            // In-house prices only, by default: a row a tier, named.
            Assert.Equal(new[] { ("UA-1", 1, 100, 1.5m, "XL72", "Tee 72"), ("UA-1", 101, 500, 1.2m, "XL72", "Tee 72"), ("UA-1", 1, 100, 0.8m, "XL72", "Tee 72"), ("UA-2", 1, 100, 2m, null, null) },
                all.Select(p => (p.Code, p.FromQty.Value, p.ToQty.Value, p.Price.Value, p.SizeCode, p.StyleCategoryName)));
            // Every row takes the type's name. The named tiers of UA-1 carry the size and style
            // category; UA-2's tier carries none.
            Assert.All(all, p => Assert.Equal("Screen 72", p.TreatmentTypeName));
            // The colour count is named by its number: two, two, zero and one for the four tiers.
            Assert.Equal(new[] { "2", "2", "0", "1" }, all.Select(p => p.NumberOfColorName));

            // Tiers inside the quantities asked.
            Assert.Equal(new[] { 1.5m, 0.8m, 2m }, Filtered(s => { s.FromQty = 1; s.ToQty = 100; }));
            // Colours: 0 is no filter, unless the colour condition is asked, when it is the "0 colours" tier.
            Assert.Equal(new[] { 1.5m, 1.2m }, Filtered(s => s.NumberOfColor = 2));
            // NumberOfColor left at 0 filters nothing on its own. With the condition flag set, it
            // keeps only UA-1's zero-colour tier at 0.8.
            Assert.Equal(new[] { 0.8m }, Filtered(s => s.HasNumberOfColorCondition = true));
            // A quick adjustment leaves out prices with a request in progress.
            Assert.Equal(new[] { 1.5m, 1.2m, 0.8m }, Filtered(s => s.AdjustQuickPrice = true));
            // Prices that expire by the date given.
            Assert.Equal(new[] { 1.5m, 1.2m, 0.8m }, Filtered(s => s.ExpirationDate = new DateTime(2025, 7, 1)));
            // The other kinds of price by their own type.
            Assert.Equal(new[] { "UA-3" }, new PrintingPriceOuthouse.DataSource { CompanyId = 800, TreatmentTypeId = prices.Type.TreatmentTypeId, PrintingPriceType = ErpCommonEnum.PrintingPriceTypes.PrintOuthouse }
                .PrepairAndGet().Select(p => p.Code));

            // A price without its kind of print is refused.
            Assert.Throws<ValidatorException>(() => new PrintingPriceInhouse { CompanyId = 800, Code = "UA-X", PrintOutsourceGroupId = 1 }.Insert());

            // Starts from the base source, applies one setting and returns the prices in detail id
            // order. It is declared after its uses, which local functions allow.
            decimal[] Filtered(Action<PrintingPriceInhouse.DataSource> set)
            {
                var source = Source();
                set(source);
                return source.PrepairAndGet().OrderBy(p => p.PrintingPriceDetailId).Select(p => p.Price.Value).ToArray();
            }
        }

        [Fact]
        public void Price_requests_are_listed_by_the_tiers_that_cover_the_quantities_and_counted_by_state()
        {
            var prices = NewPrices();
            // Inserts a waiting in-house request on a price, then one detail per tier, each with
            // two colours and priced at its from quantity.
            PrintingPriceRequest.InHouse Request(PrintingPriceInhouse price, string code, params (int from, int? to)[] tiers)
            {
                var request = new PrintingPriceRequest.InHouse
                {
                    CompanyId = 800, PrintingPriceId = price.PrintingPriceId, PrintingPriceRequestCode = code, Code = price.Code, TreatmentTypeId = prices.Type.TreatmentTypeId,
                    PrintOutsourceGroupId = 1, PrintingPriceType = ErpCommonEnum.PrintingPriceTypes.PrintInhouse, State = ErpCommonEnum.PriceRequestStatus.Waiting,
                };
                request.Insert();
                foreach (var (from, to) in tiers)
                {
                    new PrintingPriceRequestDetail { PrintingPriceRequestId = request.PrintingPriceRequestId, FromQty = from, ToQty = to, NumberOfColor = ErpCommonEnum.NumberOfColorEnum.Two, Price = from }.Insert();
                }

                return request;
            }

            // RQ-1 on the approved price has an open tier from 100 and a 100–200 tier. RQ-2 on the
            // price in progress has a 50–1000 tier.
            Request(prices.Approved, "RQ-1", (100, null), (100, 200));
            Request(prices.InProgress, "RQ-2", (50, 1000));

            // The quantities asked are 150 to 300. A tier covers them when it starts at or below
            // 150 and has no end or ends at or above 300.
            PrintingPriceRequest.InHouse.DataSource Source() => new PrintingPriceRequest.InHouse.DataSource { CompanyId = 800, TreatmentTypeId = prices.Type.TreatmentTypeId, FromQty = 150, ToQty = 300 };
            // An open-ended tier covers any quantity from its start; 100–200 does not reach 300.
            Assert.Equal(new[] { ("RQ-1", 100, (int?)null), ("RQ-2", 50, 1000) },
                Source().PrepairAndGet().Select(r => (r.PrintingPriceRequestCode, r.FromQty.Value, r.ToQty)).OrderBy(r => r.Item1));
            // Keeping only prices with a last approved request keeps RQ-1: UA-1 has
            // LastApprovedRequestId 1 and UA-2 has 0.
            var approvedOnly = Source();
            approvedOnly.OnlyHasLastApprovedRequestId = true;
            Assert.Equal(new[] { "RQ-1" }, approvedOnly.PrepairAndGet().Select(r => r.PrintingPriceRequestCode));
            // No out-house request was made, so the out-house list is empty.
            Assert.Empty(new PrintingPriceRequest.OutHouse.DataSource { CompanyId = 800, TreatmentTypeId = prices.Type.TreatmentTypeId }.PrepairAndGet());

            // Two in-house summaries by state and one of dye/wash, which the price type filter
            // leaves out.
            foreach (var (state, total) in new[] { (ErpCommonEnum.PriceRequestStatus.Waiting, 2), (ErpCommonEnum.PriceRequestStatus.Approved, 7) })
            {
                new PrintingPriceRequest.Summary { CompanyId = 800, PrintingPriceType = ErpCommonEnum.PrintingPriceTypes.PrintInhouse, State = state, Total = total }.Insert();
            }

            new PrintingPriceRequest.Summary { CompanyId = 800, PrintingPriceType = ErpCommonEnum.PrintingPriceTypes.Dyewash, State = ErpCommonEnum.PriceRequestStatus.Waiting, Total = 1 }.Insert();
            // Ordered by state, each row takes its state's name and background colour.
            Assert.Equal(new[] { ("Waiting", "#f39c12", 2), ("Approved", "#00a65a", 7) },
                new PrintingPriceRequest.Summary.Query { CompanyId = 800, PrintingPriceType = ErpCommonEnum.PrintingPriceTypes.PrintInhouse, FieldOrder = "State" }
                    .PrepairAndGet().Select(r => (r.StateName, r.BgColor, r.Total)));

            // A request without its number is refused.
            Assert.Throws<ValidatorException>(() => Request(prices.Approved, ""));
        }

        /// <summary>
        /// The treatment type and the two in-house prices the tests filter by.
        /// </summary>
        private sealed class Prices
        {
            public TreatmentType Type;
            public PrintingPriceInhouse Approved;
            public PrintingPriceInhouse InProgress;
        }

        /// <summary>
        /// In-house prices of a kind of print: UA-1 (approved, expiring 2025-06-30) with three tiers, UA-2 (a request in
        /// progress) with one, and an outsourced price UA-3.
        /// </summary>
        private static Prices NewPrices()
        {
            var prices = new Prices { Type = NewTreatmentType("SCR72", "Screen 72", TreatmentSection.PRINT) };
            var size = new Size { CompanyId = 800, Code = "XL72", Name = "XL 72", SizeTypeId = 1, Stt = 1 };
            size.Insert();
            var area = new SizeArea { CompanyId = 800, SizeId = size.SizeId, Area = "10x10", FromQty = 1, ToQty = 100 };
            area.Insert();
            var tee = new StyleCategory { CompanyId = 800, Code = "TEE72", Name = "Tee 72" };
            tee.Insert();
            // Inserts a price of type T with its expiry and its processing and last approved
            // request ids, then one detail per tier. A named tier takes the size area and the tee
            // style category; an unnamed tier takes 0 for both.
            T Price<T>(string code, DateTime expiry, ErpCommonEnum.PrintingPriceTypes type, int processing, int approved, params (int from, int to, ErpCommonEnum.NumberOfColorEnum colors, decimal price, bool named)[] tiers)
                where T : PrintingPrice<T>, new()
            {
                var price = new T
                {
                    CompanyId = 800, Code = code, TreatmentTypeId = prices.Type.TreatmentTypeId, PrintOutsourceGroupId = 1, PrintingPriceType = type, PriceExpiryDate = expiry,
                    ProcessingRequestId = processing, LastApprovedRequestId = approved,
                };
                price.Insert();
                foreach (var tier in tiers)
                {
                    new PrintingPriceDetail
                    {
                        PrintingPriceId = price.PrintingPriceId, FromQty = tier.from, ToQty = tier.to, NumberOfColor = tier.colors, Price = tier.price,
                        SizeAreaId = tier.named ? area.SizeAreaId : 0, StyleCategoryId = tier.named ? tee.StyleCategoryId : 0,
                    }.Insert();
                }

                return price;
            }

            // UA-1 is approved and not in progress. It has two two-colour tiers, 1–100 at 1.5 and
            // 101–500 at 1.2, and a zero-colour tier, 1–100 at 0.8.
            prices.Approved = Price<PrintingPriceInhouse>("UA-1", new DateTime(2025, 6, 30), ErpCommonEnum.PrintingPriceTypes.PrintInhouse, 0, 1,
                (1, 100, ErpCommonEnum.NumberOfColorEnum.Two, 1.5m, true), (101, 500, ErpCommonEnum.NumberOfColorEnum.Two, 1.2m, true), (1, 100, ErpCommonEnum.NumberOfColorEnum.Zero, 0.8m, true));
            // UA-2 has request 5 in progress and no approved request.
            prices.InProgress = Price<PrintingPriceInhouse>("UA-2", new DateTime(2025, 12, 31), ErpCommonEnum.PrintingPriceTypes.PrintInhouse, 5, 0,
                (1, 100, ErpCommonEnum.NumberOfColorEnum.One, 2m, false));
            // UA-3 is out-house, so the in-house lists never show it.
            Price<PrintingPriceOuthouse>("UA-3", new DateTime(2025, 12, 31), ErpCommonEnum.PrintingPriceTypes.PrintOuthouse, 0, 0, (1, 100, ErpCommonEnum.NumberOfColorEnum.One, 3m, false));
            return prices;
        }

        /// <summary>
        /// The rows NewTreatments makes, kept for the filters and asserts of the tests.
        /// </summary>
        private sealed class Treatments
        {
            public PurchaseOrder.Style Style;
            public PurchaseOrder.Style.Fabric StyleFabric;
            public TreatmentType Screen;
            public TreatmentType Foil;
            public TreatmentType Enzyme;
            public TreatmentStrikeOff Print;
            public TreatmentStrikeOff.Detail OldPrintDetail;
            public TreatmentStrikeOff.Detail PrintDetail;
            public TreatmentStrikeOff Dyewash;
            public TreatmentStrikeOff.Detail DyewashDetail;
            public TreatmentStrikeOff Summary;
        }

        /// <summary>
        /// A style with three strike-offs: a print strike-off (an older and a latest detail, the latest with two artworks), a dye/wash
        /// mockup and a print for the treatment summary.
        /// </summary>
        private static Treatments NewTreatments()
        {
            var t = new Treatments();
            // A bulk order from the cutting warehouse tests, whose work type and code the history
            // shows.
            var order = CuttingWarehouseTests.NewOrder(800, WorkTypes.Bulk);
            t.Style = new PurchaseOrder.Style { CompanyId = 800, PurchaseOrderId = order.PurchaseOrderId, StyleNoInternal = "ST-800", StyleName = "Jacket" };
            t.Style.Insert();
            var supplier = new Partner { CompanyId = 800, Code = "S800", Name = "Supplier 800" };
            supplier.Insert();
            // Fabric FB-9 in unit M, with its supplier S800, gives the supplier's fabric code and
            // name.
            var fabric = NewFabric("FB-9", NewUnit("M").UnitId);
            var fabricSupplier = NewFabricSupplier(fabric.FabricId, supplier.PartnerId, "Fabric of S800");
            var jersey = new Fabric.FabricType { CompanyId = 800, Code = "JS", Name = "Jersey" };
            jersey.Insert();
            // The style fabric Body with pantone LD-1 and ApprovedRating set; the latest print and
            // dye/wash details point at it.
            t.StyleFabric = new PurchaseOrder.Style.Fabric
            {
                CompanyId = 800, StyleId = t.Style.StyleId, Name = "Body", FabricId = fabric.FabricId, PantoneOfSupplier = "LD-1", ApprovedRating = true,
            };
            t.StyleFabric.Insert();
            // The front position, read back as the cut panel name.
            var front = new Core.Business.Entities.ERP.Treatments.Artworks.ArtworkPosition { CompanyId = 800, Code = "FR", Name = "Front", NameEng = "Front", PomFeatureId = 1 };
            front.Insert();
            var merch = new Core.Business.Entities.User { CompanyId = 800, UserName = "merch800", FullName = "Merch 800" };
            merch.Insert();
            t.Screen = NewTreatmentType("SCR", "Screen 800", TreatmentSection.PRINT);
            t.Foil = NewTreatmentType("FOIL", "Foil", TreatmentSection.PRINT);
            t.Enzyme = NewTreatmentType("ENZ", "Enzyme wash", TreatmentSection.DYEWASH);
            // The level the dye/wash kind is read with.
            t.Enzyme.LevelOfEffect = "Light";
            t.Enzyme.Update("LevelOfEffect");

            TreatmentStrikeOff StrikeOff(TreatmentSection section, TreatmentStrikeOff.TreatmentRequestTypes type)
            {
                var strikeOff = new TreatmentStrikeOff { StyleId = t.Style.StyleId, PurchaseOrderId = order.PurchaseOrderId, TreatmentSection = section, TreatmentRequestType = type };
                strikeOff.Insert();
                return strikeOff;
            }

            // Inserts a detail of the strike-off with the strike-off's section and request type
            // copied, applies set before the insert, then records the new detail as the
            // strike-off's last. The latest-detail reads depend on this, so whichever detail is
            // built last for a strike-off is its latest.
            TreatmentStrikeOff.Detail Detail(TreatmentStrikeOff strikeOff, string code, Action<TreatmentStrikeOff.Detail> set = null)
            {
                var detail = new TreatmentStrikeOff.Detail
                {
                    CompanyId = 800, StyleTreatmentStrikeOffId = strikeOff.StyleTreatmentStrikeOffId, StyleId = t.Style.StyleId, PurchaseOrderId = order.PurchaseOrderId,
                    RequestCode = code, TreatmentSection = strikeOff.TreatmentSection, TreatmentRequestType = strikeOff.TreatmentRequestType,
                };
                set?.Invoke(detail);
                detail.Insert();
                strikeOff.LastStyleTreatmentStrikeOffDetailId = detail.StyleTreatmentStrikeOffDetailId;
                strikeOff.Update("LastStyleTreatmentStrikeOffDetailId");
                return detail;
            }

            t.Print = StrikeOff(TreatmentSection.PRINT, TreatmentStrikeOff.TreatmentRequestTypes.StrikeOff);
            // PRT-1 is built before PRT-2, so PRT-2 ends up as the latest detail of the print.
            t.OldPrintDetail = Detail(t.Print, "PRT-1", d => d.State = TreatmentStrikeOff.Status.DevelopRejected);
            t.PrintDetail = Detail(t.Print, "PRT-2", d =>
            {
                d.State = TreatmentStrikeOff.Status.DevelopAccepted;
                d.CustomerStatus = PurchaseOrder.Style.CustomerState.Reject;
                d.IsRemake = true;
                d.FabricTypeId = jersey.FabricTypeId;
                d.PartnerId = supplier.PartnerId;
                d.FabricSupplierId = fabricSupplier.FabricSupplierId;
                d.StyleFabricId = t.StyleFabric.StyleFabricId;
                d.ArtworkPositionId = front.ArtworkPositionId;
                d.SentTo_PRT_ByUserId = merch.UserId;
                d.BlanketTest = true;
            });
            // Both artworks go on the latest print detail only: AW-1 with the screen type and AW-2
            // with foil.
            foreach (var (code, type) in new[] { ("AW-1", t.Screen), ("AW-2", t.Foil) })
            {
                new TreatmentStrikeOffDetailArtWork
                {
                    CompanyId = 800, StyleTreatmentStrikeOffDetailId = t.PrintDetail.StyleTreatmentStrikeOffDetailId, Code = code, TreatmentTypeId = type.TreatmentTypeId,
                    TreatmentSection = TreatmentSection.PRINT, Length = 10, Width = 5, NumberOfColor = 2,
                }.Insert();
            }

            t.Dyewash = StrikeOff(TreatmentSection.DYEWASH, TreatmentStrikeOff.TreatmentRequestTypes.Mockup);
            t.DyewashDetail = Detail(t.Dyewash, "DW-1", d =>
            {
                // The dye/wash kind is the id of the Enzyme type.
                d.DyewashKindId = t.Enzyme.TreatmentTypeId;
                d.DyewashUACode = "UA-DW";
                d.StyleFabricId = t.StyleFabric.StyleFabricId;
            });
            // The third strike-off, of TreatmentSummary type, whose one detail SUM-1 the summary
            // exclusion filters out.
            t.Summary = StrikeOff(TreatmentSection.PRINT, TreatmentStrikeOff.TreatmentRequestTypes.TreatmentSummary);
            Detail(t.Summary, "SUM-1");
            return t;
        }

        /// <summary>
        /// Makes a new mockup with one detail per section given and returns the sections
        /// GetForMockup offers for it, so each call starts from an empty mockup.
        /// </summary>
        private static MockupSection[] Offered(params MockupSection[] details)
        {
            var mockup = NewMockup(800, 1, 1, "Sections");
            foreach (var section in details)
            {
                new MockupDetail { MockupId = mockup.MockupId, MockupSection = section }.Insert();
            }

            return MockupSectionExtension.GetForMockup(mockup.MockupId).ToArray();
        }

        /// <summary>
        /// A treatment summary of the strike-off for the style, with its BOM flag and Stt.
        /// </summary>
        private static MockupTreatment.Summary NewSummary(Treatments t, TreatmentStrikeOff strikeOff, bool sentToBom, int stt)
        {
            var summary = new MockupTreatment.Summary { CompanyId = 800, StyleId = t.Style.StyleId, StyleTreatmentStrikeOffId = strikeOff.StyleTreatmentStrikeOffId, SentToBOM = sentToBom, Stt = stt };
            summary.Insert();
            return summary;
        }

        internal static TreatmentType NewTreatmentType(string code, string name, TreatmentSection section)
        {
            var type = new TreatmentType { CompanyId = 800, Code = code, Name = name, TreatmentSection = section };
            type.Insert();
            return type;
        }

        internal static Fabric.FabricSupplier NewFabricSupplier(int fabricId, int partnerId, string name)
        {
            var fabricSupplier = new Fabric.FabricSupplier
            {
                CompanyId = 800, FabricId = fabricId, PartnerId = partnerId, Name = name, NationalityId = 1, CutWidth = 150, MOC = 100,
                PriceQuotedDate = DateTime.Today, Shrinkage = 3, LeadTimeWithGreigeAvailable = 10, LeadTimeNoGreige = 20,
            };
            fabricSupplier.Insert();
            return fabricSupplier;
        }

        /// <summary>
        /// A numeric length unit in company 800 whose name is its code.
        /// </summary>
        internal static Unit NewUnit(string code)
        {
            var unit = new Unit { CompanyId = 800, Code = code, Name = code, UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric };
            unit.Insert();
            return unit;
        }

        /// <summary>
        /// Lookup ids of 1 fill the fabric's other references; only the code and the unit vary.
        /// </summary>
        internal static Fabric NewFabric(string code, int unitId)
        {
            var fabric = new Fabric
            {
                CompanyId = 800, Code = code, Name = code, UnitId = unitId, Weight = 120,
                KindOfFabricId = 1, FabricStructureId = 1, FabricCompositionId = 1, FabricYarnId = 1, WeaveParameterId = 1, FabricColorId = 1,
            };
            fabric.Insert();
            return fabric;
        }

        private static Mockup NewMockup(int company, int kindId, int typeId, string name)
        {
            var mockup = new Mockup { CompanyId = company, MockupName = name, MockupKindId = kindId, MockupTypeId = typeId };
            mockup.Insert();
            return mockup;
        }
    }
}
