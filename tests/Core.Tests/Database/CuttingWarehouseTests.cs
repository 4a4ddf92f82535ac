/*
 * The tests insert cutting dockets and their child rows, warehouse masters, stock documents, roll
 * and trim stock items, and QA-lab standards through each entity's Insert or Update. They read the
 * rows back through GetDetails, DataSource.PrepairAndGet, GetOneByKey or ForState.Get and compare
 * them with tuples built from the inserted values. The private helpers at the end create
 * warehouses, artwork positions and dockets and return their keys; NewOrder is internal, so other
 * classes in the assembly can reuse it. Tests that count or list every row of a company use their
 * own company number, while tests filtered by a docket or document key share company 800.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.CuttingDockets;
using Core.Business.Entities.ERP.PO;
using Core.Business.Entities.ERP.WH;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Entities.ERP.WH.Pallets;
using Core.Exceptions;
using Core.Utility;
using Xunit;
using QALab = Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;

namespace Core.Tests.Database
{
    /// <summary>Cutting dockets, warehouse masters and stock documents, QA-lab standards, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class CuttingWarehouseTests
    {
        /// <summary>
        /// Every docket here shares one style and creator 8731, so the counts differ only by order
        /// work type, company and the sender or receiver written by the flow action.
        /// </summary>
        [Fact]
        public void Cutting_dockets_are_counted_by_state_for_a_work_type_and_a_user()
        {
            // Company 873 is this test's own: the counts take every docket of a company.
            var bulk = NewOrder(873, WorkTypes.Bulk);
            // The sample order's docket shows up only when the count is taken for
            // WorkTypes.Unknown, which the assertions below treat as every work type.
            var sample = NewOrder(873, WorkTypes.Sample);
            // The style hangs on the bulk order, yet every docket below points at it, including
            // the sample-order one and the company 874 one; that is why the process view finds
            // seven.
            var style = new PurchaseOrder.Style { CompanyId = 873, PurchaseOrderId = bulk.PurchaseOrderId, StyleNoInternal = "ST-873" };
            style.Insert();
            // Creates a docket in its initial state, then sets the state the action's
            // FlowActionAttribute maps to; the creator is always 8731 and the contact is always
            // filled, so the insert passes validation.
            CuttingDocket Docket(PurchaseOrder order, CuttingDocket.FlowAction action, int user, int company = 873)
            {
                var docket = new CuttingDocket
                {
                    CompanyId = company, Code = "CD-" + action, PurchaseOrderId = order.PurchaseOrderId, StyleId = style.StyleId, ContactTo = "Cutting room", CreatedByUserId = 8731,
                };
                // The insert comes first so the docket has its key before the Update below writes
                // to that row.
                docket.Insert();
                // The flow action moves the docket to its state; who acted is written with it.
                docket.State = EnumHelper<CuttingDocket.FlowAction, CuttingDocket.FlowActionAttribute>.Inst.GetAttribute(action).ChangeToState;
                // Only SendToTech records a sender, and only Approved records a receiver and the
                // date sent back; every other action writes zero or null, so those dockets belong
                // to no user except the creator.
                docket.SentTechnicalBy = action == CuttingDocket.FlowAction.SendToTech ? user : 0;
                docket.TechnicalReceivedBy = action == CuttingDocket.FlowAction.Approved ? user : 0;
                docket.SentMerDate = action == CuttingDocket.FlowAction.Approved ? new DateTime(2025, 5, 2) : (DateTime?)null;
                // Only the four named columns are written; the remaining fields keep the values
                // from the insert.
                docket.Update("State", "SentTechnicalBy", "TechnicalReceivedBy", "SentMerDate");
                return docket;
            }

            // For company 873 and bulk work: Create gives one Draft, the two SendToTech give two
            // Waiting, Approved gives one Approved and Rejected one Reject; the sample docket and
            // the company 874 docket fall outside.
            Docket(bulk, CuttingDocket.FlowAction.Create, 0);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8732);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8733);
            var approved = Docket(bulk, CuttingDocket.FlowAction.Approved, 8734);
            Docket(sample, CuttingDocket.FlowAction.SendToTech, 8732);
            Docket(bulk, CuttingDocket.FlowAction.Rejected, 0);
            Docket(bulk, CuttingDocket.FlowAction.SendToTech, 8732, company: 874);

            // Arrays are compared in order, so ForState.Get is expected to return the states as
            // Draft, Waiting, Approved, Reject; the per-user checks below show that states with no
            // dockets are left out rather than returned with zero.
            Assert.Equal(new[] { (CuttingDocketStatus.Draft, 1), (CuttingDocketStatus.Waiting, 2), (CuttingDocketStatus.Approved, 1), (CuttingDocketStatus.Reject, 1) },
                Counts(WorkTypes.Bulk, 0));
            // The same four bulk counts, except Waiting rises from 2 to 3 because the sample
            // order's SendToTech docket now counts; the company 874 docket is still excluded.
            Assert.Equal(new[] { (CuttingDocketStatus.Draft, 1), (CuttingDocketStatus.Waiting, 3), (CuttingDocketStatus.Approved, 1), (CuttingDocketStatus.Reject, 1) },
                Counts(WorkTypes.Unknown, 0));
            // A user's dockets: those they sent or received; the creator of all counts all.
            Assert.Equal(new[] { (CuttingDocketStatus.Waiting, 1) }, Counts(WorkTypes.Bulk, 8732));
            // User 8732 sent two dockets of company 873, but one is on the sample order, leaving
            // one bulk Waiting; user 8734 only received the approved docket.
            Assert.Equal(new[] { (CuttingDocketStatus.Approved, 1) }, Counts(WorkTypes.Bulk, 8734));
            // 1 Draft + 2 Waiting + 1 Approved + 1 Reject = 5, every bulk docket of company 873,
            // since 8731 created them all.
            Assert.Equal(5, Counts(WorkTypes.Bulk, 8731).Sum(c => c.Item2));

            // The style's dockets for the process view, with their states and the date sent back.
            var forProcess = new CuttingDocket.ForProcess.DataSource { StyleId = style.StyleId }.PrepairAndGet();
            // Seven dockets were made through Docket, all on this style; the process view is
            // filtered by style only, not by company or order.
            Assert.Equal(7, forProcess.Count);
            Assert.Equal((CuttingDocketStatus.Approved, new DateTime(2025, 5, 2)),
                forProcess.Where(d => d.CuttingDocketId == approved.CuttingDocketId).Select(d => (d.State, d.SentMerDate.Value)).Single());

            // A docket without whom to contact is refused.
            Assert.Throws<ValidatorException>(() => new CuttingDocket { CompanyId = 873, Code = "CD-X", StyleId = style.StyleId }.Insert());

            (CuttingDocketStatus, int)[] Counts(WorkTypes workType, int user) =>
                CuttingDocket.ForState.Get(873, workType, user).Select(c => (c.State, c.Total)).ToArray();
        }

        [Fact]
        public void Fabrics_of_a_docket_carry_the_names_of_their_style_fabrics()
        {
            // Supplier, fabric, supplier fabric, type and nomination are the masters whose names
            // GetDetails is expected to join onto each docket fabric.
            var supplier = new Partner { CompanyId = 800, Code = "S873", Name = "Supplier 873" };
            supplier.Insert();
            var fabric = MockupTests.NewFabric("FB-73", MockupTests.NewUnit("KG").UnitId);
            var fabricSupplier = MockupTests.NewFabricSupplier(fabric.FabricId, supplier.PartnerId, "Twill of S873");
            // The type name holds digits so the test can show FabricTypeNameNonDigit: "Twill 2x1"
            // is expected back as "Twill x".
            var twill = new Fabric.FabricType { CompanyId = 800, Code = "TW", Name = "Twill 2x1" };
            twill.Insert();
            var nominated = new Fabric.FabricNomination { CompanyId = 800, Code = "N73", Name = "Nominated 73" };
            nominated.Insert();
            var styleFabric = new PurchaseOrder.Style.Fabric
            {
                CompanyId = 800, Name = "Shell", FabricTypeId = twill.FabricTypeId, PartnerId = supplier.PartnerId, FabricId = fabric.FabricId, FabricSupplierId = fabricSupplier.FabricSupplierId,
                CutWidth = 145, ShadeBandName = "SB-1", ColorExt = "Black", HasSubstitute = true,
            };
            // This style fabric carries CutWidth 145 while the docket fabrics below carry 140; the
            // detail read is expected to return 145, so that column comes from the style fabric.
            styleFabric.Insert();
            var docket = NewDocket();
            var other = NewDocket();
            // Three rows: the shell on the docket, a row on the docket whose style fabric key
            // 999999 has no row, and the shell on the other docket, which the docket filter must
            // leave out.
            foreach (var (docketId, styleFabricId, net) in new[] { (docket, styleFabric.StyleFabricId, 120m), (docket, 999999, 30m), (other, styleFabric.StyleFabricId, 50m) })
            {
                new CuttingDocket.Fabric { CompanyId = 800, CuttingDocketId = docketId, StyleFabricId = styleFabricId, FabricNominationId = nominated.FabricNominationId, NET = net, CutWidth = 140 }.Insert();
            }

            // A style fabric no longer there leaves its names empty.
            var fabrics = new CuttingDocket.Fabric().GetDetails(docket).OrderByDescending(f => f.NET).ToList();
            // Ordering by NET descending gives 120 for the shell and 30 for the orphan row; the
            // other docket's 50 is absent.
            Assert.Equal(new[] { 120m, 30m }, fabrics.Select(f => f.NET.Value));
            var shell = fabrics[0];
            // FabricCodeBySupplier joins the fabric code and the supplier code with a hyphen,
            // "FB-73" and "S873" giving "FB-73-S873"; the unit comes from the fabric and the
            // nomination from the docket row.
            Assert.Equal(("Twill 2x1", "Twill x", "FB-73-S873", "Twill of S873", "KG", "Nominated 73", 145m, "SB-1", "Black", true),
                (shell.FabricTypeName, shell.FabricTypeNameNonDigit, shell.FabricCodeBySupplier, shell.FabricNameOfSupplier, shell.UnitCode, shell.FabricNominationName, shell.CutWidth.Value,
                    shell.ShadeBandName, shell.ColorExt, shell.HasSubstitute));
            // The orphan row gets an empty string for the supplier code but null for the type
            // name, yet keeps its nomination, which hangs on the docket row itself. The fabric
            // card below runs the supplier code and supplier fabric name together with no
            // separator, and is empty for this row.
            Assert.Equal(("", null, "Nominated 73"), (fabrics[1].FabricCodeBySupplier, fabrics[1].FabricTypeName, fabrics[1].FabricNominationName));

            // The fabric card names the fabric by its supplier's code and name.
            Assert.Equal(new[] { "FB-73-S873Twill of S873", "" },
                new CuttingDocket.Fabric.FabricCard().GetDetails(docket).OrderBy(f => f.CuttingDocketFabricId).Select(f => f.FabricCardName));

            // The lots of the docket's fabrics.
            foreach (var (lot, net) in new[] { ("LOT-1", 70m), ("LOT-2", 50m) })
            {
                // Both lots hang on the shell fabric row; the data source filters by docket and
                // orders by the column named in FieldOrder.
                new CuttingDocket.Fabric.Detail { CompanyId = 800, CuttingDocketId = docket, CuttingDocketFabricId = fabrics[0].CuttingDocketFabricId, Lot = lot, NET = net }.Insert();
            }

            Assert.Equal(new[] { "LOT-1", "LOT-2" }, new CuttingDocket.Fabric.Detail.DataSource { CompanyId = 800, CuttingDocketId = docket, FieldOrder = "Lot" }.PrepairAndGet().Select(d => d.Lot));
        }

        [Fact]
        public void Trims_of_a_docket_carry_their_trim_supplier_and_style_size()
        {
            var supplier = new Partner { CompanyId = 800, Code = "T873", Name = "Trim supplier 873" };
            supplier.Insert();
            // BreakPrint is set on the kind so the detail read can be checked to carry it onto
            // every trim.
            var kind = new Trim.KindOfTrim { CompanyId = 800, Code = "BTN", Name = "Button", BreakPrint = true };
            kind.Insert();
            var type = new Trim.TypeOfTrim { CompanyId = 800, KindOfTrimId = kind.KindOfTrimId, Code = "4H", Name = "4 holes" };
            type.Insert();
            var composition = new Trim.TrimComposition { CompanyId = 800, Code = "PL", Name = "Plastic" };
            composition.Insert();
            // DisplayOrder is stored as the string "3" and is expected back as the integer 3 in
            // TrimGroupDisplayOrder.
            var group = new Trim.Group { CompanyId = 800, Code = "G73", Name = "Closures 73", DisplayOrder = "3" };
            group.Insert();
            var trim = new Trim
            {
                CompanyId = 800, Code = "TR-73", KindOfTrimId = kind.KindOfTrimId, TypeOfTrimId = type.TypeOfTrimId, TrimCompositionId = composition.TrimCompositionId,
                UnitId = MockupTests.NewUnit("GR").UnitId, ColorId = 1, PartnerId = supplier.PartnerId, PhotoFirst = "btn.png",
            };
            trim.Insert();
            var style = new PurchaseOrder.Style { CompanyId = 800, StyleNoInternal = "ST-873T" };
            style.Insert();
            var large = new Size { CompanyId = 800, Code = "L73", Name = "Large 73", SizeTypeId = 1, Stt = 1 };
            large.Insert();
            // Linking the size to the style is what lets a docket trim carrying that size id read
            // back its size code.
            new PurchaseOrder.Style.Size { StyleId = style.StyleId, SizeId = large.SizeId }.Insert();
            var docket = NewDocket();
            // Three rows: a trim with a size, a trim with size 0, and a row pointing at trim
            // 999999, which has no master.
            foreach (var (sizeId, trimId, dimension) in new[] { (large.SizeId, trim.TrimId, "18L"), (0, trim.TrimId, "20L"), (large.SizeId, 999999, "lost") })
            {
                new CuttingDocket.Trim
                {
                    CuttingDocketId = docket, StyleId = style.StyleId, TrimId = trimId, SizeId = sizeId, PartnerId = supplier.PartnerId, TrimGroupId = group.TrimGroupId, Dimension = dimension, Net = 100,
                }.Insert();
            }

            // A trim whose master is gone drops out of the inner join; a trim without a size has no size code.
            var trims = new CuttingDocket.Trim().GetDetails(docket).OrderBy(t => t.Dimension).ToList();
            // Ordered by dimension, "18L" gets "L73" and "20L" gets a null size code; the "lost"
            // row is not returned at all.
            Assert.Equal(new[] { ("18L", "L73"), ("20L", null) }, trims.Select(t => (t.Dimension, t.SizeCode)));
            // The trim master, supplier, kind, type, composition, unit and group are joined onto
            // each row; TrimCodeBySupplier is the trim code and supplier code with a hyphen. The
            // trim card runs that code, type name, composition name and dimension together, e.g.
            // "TR-73-T873" + "4 holes" + "Plastic" + "18L".
            Assert.All(trims, t => Assert.Equal(("TR-73-T873", "Trim supplier 873", "Button", true, "4 holes", "Plastic", "GR", "Closures 73", 3, "btn.png"),
                (t.TrimCodeBySupplier, t.PartnerName, t.KindOfTrimName, t.BreakPrint, t.TypeOfTrimName, t.TrimCompositionName, t.UnitCode, t.TrimGroupName, t.TrimGroupDisplayOrder, t.PhotoFirst)));

            // The trim card names the trim by its supplier's code, type, composition and dimension.
            Assert.Equal(new[] { "TR-73-T8734 holesPlastic18L", "TR-73-T8734 holesPlastic20L" },
                new CuttingDocket.Trim.TrimCard().GetDetails(docket).Select(t => t.TrimCardName).OrderBy(n => n));
        }

        [Fact]
        public void Treatments_packing_and_sizes_of_a_docket_are_read_by_the_docket()
        {
            var docket = NewDocket();
            var other = NewDocket();
            var cm = MockupTests.NewUnit("CM73");
            // Each docket gets a treatment and a print position; the other docket's "Sleeve" rows
            // check that GetDetails filters by the docket key passed in.
            foreach (var (docketId, merch) in new[] { (docket, "Front"), (docket, "Back"), (other, "Sleeve") })
            {
                new CuttingDocket.Treatment { CuttingDocketId = docketId, ArtworkPositionMerch = merch, StyleTreatmentStrikeOffDetailId = 1 }.Insert();
                new CuttingDocket.Treatment.PrintPosition { CuttingDocketId = docketId, PrintPositionDescription = merch + " centre", UnitId = cm.UnitId }.Insert();
            }

            Assert.Equal(new[] { "Back", "Front" }, new CuttingDocket.Treatment().GetDetails(docket).Select(t => t.ArtworkPositionMerch).OrderBy(m => m));
            // UnitCode comes from the unit that the print position points at.
            Assert.Equal(new[] { ("Back centre", "CM73"), ("Front centre", "CM73") },
                new CuttingDocket.Treatment.PrintPosition().GetDetails(docket).Select(p => (p.PrintPositionDescription, p.UnitCode)).OrderBy(p => p.Item1));

            // Packing by country, named in the language asked; a country without that language keeps no name.
            var vietnam = new Core.Business.Entities.ST.Configs.Nationality.Language { LanguageId = 2, NationalityId = 8731, NationName = "Việt Nam", NationalityName = "Vietnamese" };
            // This row is in language 2; only the language 1 row inserted next is read below,
            // where LanguageId is 1.
            vietnam.Insert();
            new Core.Business.Entities.ST.Configs.Nationality.Language { LanguageId = 1, NationalityId = 8731, NationName = "Vietnam", NationalityName = "Vietnamese" }.Insert();
            // NationalityId is a string on the packing row; "8732" has no language row at all.
            foreach (var (nationality, total) in new[] { ("8731", 300m), ("8732", 200m) })
            {
                var packing = new CuttingDocket.PackingStyle { CompanyId = 800, CuttingDocketId = docket, NationalityId = nationality, Total = total };
                packing.Insert();
                // Each packing gets one size line holding half its total: 300 gives 150 and 200
                // gives 100.
                new CuttingDocket.PackingStyle.Size { CuttingDocketId = docket, CuttingDocketPackingStyleId = packing.CuttingDocketPackingStyleId, SizeId = 1, Quantity = total / 2 }.Insert();
            }

            // Ordered by NationalityId, "8731" gets its language 1 name and "8732" gets null; the
            // packing rows themselves are still returned.
            Assert.Equal(new[] { ("8731", "Vietnam"), ("8732", null) },
                new CuttingDocket.PackingStyle.DataSource { CuttingDocketId = docket, LanguageId = 1, FieldOrder = "NationalityId" }.PrepairAndGet().Select(p => (p.NationalityId, p.NationName)));
            // Both size lines come back for the docket; ordered by quantity they read 100 then
            // 150.
            Assert.Equal(new[] { 100m, 150m }, new CuttingDocket.PackingStyle.Size().GetDetails(docket).Select(z => z.Quantity.Value).OrderBy(q => q));

            // A size's total is its quantity and extra; none at all is no total.
            foreach (var (quantity, extra) in new[] { (100m, (decimal?)5m), (0m, null) })
            {
                // The first size has quantity 100 and extra 5; the second has quantity 0 and no
                // extra.
                new CuttingDocket.StyleSize { CuttingDocketId = docket, SizeId = 1, Quantity = quantity, Extra = extra }.Insert();
            }

            // Ordered by key, the first size totals 100 + 5 = 105 and the second gives null rather
            // than 0.
            Assert.Equal(new decimal?[] { 105m, null }, new CuttingDocket.StyleSize().GetDetails(docket).OrderBy(z => z.CuttingDocketSizeId).Select(z => z.Total));
        }

        [Fact]
        public void Notes_markers_and_panels_of_a_docket_are_read_by_the_docket()
        {
            var docket = NewDocket();
            var category = new CuttingDocketNoteCategory { CompanyId = 800, Code = "QC", Name = "Quality 873" };
            category.Insert();
            // A category is read back by its key.
            Assert.Equal("Quality 873", new CuttingDocketNoteCategory { NoteCategoryId = category.NoteCategoryId }.GetOneByKey().Name);
            // A category with a code but no name is refused.
            Assert.Throws<ValidatorException>(() => new CuttingDocketNoteCategory { CompanyId = 800, Code = "NN" }.Insert());
            // The second note points at category 999999, which has no row, to show the note is
            // still listed without a category name.
            foreach (var (categoryId, text) in new[] { (category.NoteCategoryId, "Check shading"), (999999, "Keep bundles by size") })
            {
                new CuttingDocketNote { CuttingDocketId = docket, NoteCategoryId = categoryId, Description = text }.Insert();
            }

            // Sorted by description, the shading note carries its category name and the bundle
            // note carries null.
            Assert.Equal(new[] { ("Check shading", "Quality 873"), ("Keep bundles by size", null) },
                new CuttingDocketNote().GetDetails(docket).Select(n => (n.Description, n.NoteCategoryName)).OrderBy(n => n.Item1));

            // Three markers, each for a different technical sheet key, all on the same docket.
            foreach (var (technical, file) in new[] { (8731, "marker-a.plt"), (8732, "marker-b.plt"), (8733, "marker-c.plt") })
            {
                new CuttingDocketMarker { CuttingDocketId = docket, StyleTechnicalId = technical, FileName = file, FilePath = "/markers/" + file }.Insert();
            }

            Assert.Equal(3, new CuttingDocketMarker().GetDetails(docket).Count);
            // Only markers whose StyleTechnicalId is in the list are returned, so 8732's file is
            // left out.
            Assert.Equal(new[] { "marker-a.plt", "marker-c.plt" },
                new CuttingDocketMarker.GetByListStyleTechnicalId { CuttingDocketId = docket, StyleTechnicalId = new List<int> { 8731, 8733 } }.PrepairAndGet().Select(m => m.FileName).OrderBy(f => f));

            var supplier = new Partner { CompanyId = 800, Code = "P873", Name = "Panel supplier 873" };
            supplier.Insert();
            // The fabric uses unit 1, and the supplier fabric name is what the panel read is
            // expected to return as FabricNameOfSupplier.
            var fabricSupplier = MockupTests.NewFabricSupplier(MockupTests.NewFabric("FB-P73", 1).FabricId, supplier.PartnerId, "Rib of P873");
            var rib = new Fabric.FabricType { CompanyId = 800, Code = "RB", Name = "Rib 73" };
            rib.Insert();
            var styleFabric = new PurchaseOrder.Style.Fabric { CompanyId = 800, Name = "Collar", FabricTypeId = rib.FabricTypeId, FabricSupplierId = fabricSupplier.FabricSupplierId, PartnerId = supplier.PartnerId };
            styleFabric.Insert();
            // NewPosition returns the artwork position key; the cuff key doubles as the cut panel
            // to leave out below.
            var collar = NewPosition("CL73", "Cổ", "Collar");
            var cuff = NewPosition("CF73", "Cửa tay", "Cuff");
            // Collar, cuff and a position key with no row, all on technical sheet 8731 and the
            // same style fabric.
            foreach (var (position, qty) in new[] { (collar, 2m), (cuff, 4m), (999999, 1m) })
            {
                new CuttingDocketPanel { CuttingDocketId = docket, ArtworkPositionId = position, StyleTechnicalId = 8731, StyleFabricId = styleFabric.StyleFabricId, PanelQty = qty }.Insert();
            }

            // The plain detail read keeps all three panels, including the one whose position is
            // missing.
            Assert.Equal(3, new CuttingDocketPanel().GetDetails(docket).Count);
            // For the technical sheets, the panels with their cut panel (one without is dropped), less the panel not taken.
            var panels = new CuttingDocketPanel.GetByListStyleTechnicalId { CuttingDocketId = docket, StyleTechnicalId = new List<int> { 8731 }, NotTakenCutPanelId = cuff }.PrepairAndGet();
            // Of three panels, the cuff is excluded by NotTakenCutPanelId and the 999999 one has
            // no cut panel, leaving only the collar with its position names, fabric type and
            // supplier fabric name.
            Assert.Equal(new[] { ("CL73", "Cổ", "Collar", "Rib 73", "Rib of P873", 2m) },
                panels.Select(p => (p.CutPanelCode, p.Name, p.NameEng, p.FabricTypeName, p.FabricNameOfSupplier, p.PanelQty.Value)));
        }

        [Fact]
        public void Warehouse_locations_and_their_pallets_are_listed_for_the_company()
        {
            // Company 874 is this test's own: the lists take every location and pallet of a company.
            var warehouse = NewWarehouse(874, "WH-874");
            // Inserts a location of warehouse WH-874 with bin number 1 and rack R1 unless a rack
            // is given.
            WarehouseLocation Location(string bin, int shelf, string rack = "R1")
            {
                var location = new WarehouseLocation { CompanyId = 874, WarehouseId = warehouse, BinCode = bin, BinNumber = 1, Shelf = shelf, Rack = rack };
                location.Insert();
                return location;
            }

            var first = Location("A-01", 2);
            var second = Location("A-02", 3);
            // The company filter returns both bins, ordered by the column named in FieldOrder.
            Assert.Equal(new[] { "A-01", "A-02" }, new WarehouseLocation.DataSource { CompanyId = 874, FieldOrder = "BinCode" }.PrepairAndGet().Select(l => l.BinCode));
            // Filtering by the location key narrows the list to that one bin.
            Assert.Equal(new[] { "A-02" }, new WarehouseLocation.DataSource { CompanyId = 874, WarehouseLocationId = second.WarehouseLocationId }.PrepairAndGet().Select(l => l.BinCode));
            // A shelf past 1000 or a location without its rack is refused.
            Assert.Throws<ValidatorException>(() => Location("A-03", 1001));
            // Passing rack: null through the helper leaves the location without its rack.
            Assert.Throws<ValidatorException>(() => Location("A-04", 1, rack: null));

            // Two pallets on the first location and one on the second, all marked empty.
            foreach (var (name, location) in new[] { ("P-1", first), ("P-2", first), ("P-3", second) })
            {
                new Pallet { CompanyId = 874, PalletName = name, WarehouseLocationId = location.WarehouseLocationId, IsEmpty = true }.Insert();
            }

            // The location filter leaves out P-3, which sits on the second location.
            Assert.Equal(new[] { "P-1", "P-2" },
                new Pallet.DataSource { CompanyId = 874, WarehouseLocationId = first.WarehouseLocationId, FieldOrder = "PalletName" }.PrepairAndGet().Select(p => p.PalletName));
            // A pallet with no name is refused.
            Assert.Throws<ValidatorException>(() => new Pallet { CompanyId = 874, WarehouseLocationId = first.WarehouseLocationId }.Insert());
        }

        [Fact]
        public void Stock_documents_are_listed_by_their_object_warehouse_and_dates()
        {
            var main = NewWarehouse(800, "WH-MAIN");
            var spare = NewWarehouse(800, "WH-SPARE");
            // The keeper's full name is what the export list is expected to return as
            // ExportedByUserName.
            var keeper = new Core.Business.Entities.User { CompanyId = 800, UserName = "keeper874", FullName = "Store keeper" };
            keeper.Insert();
            // Two imports differ only in code, date and object id, so the object filter below must
            // pick by ObjectId and ObjectType.
            var imported = new ImportItem { CompanyId = 800, WarehouseId = main, ImportCode = "IM-1", ImportedDate = new DateTime(2025, 4, 1), ObjectId = 8741, ObjectType = ObjectType.IPO_Fabric };
            imported.Insert();
            new ImportItem { CompanyId = 800, WarehouseId = main, ImportCode = "IM-2", ImportedDate = new DateTime(2025, 4, 2), ObjectId = 8742, ObjectType = ObjectType.IPO_Fabric }.Insert();
            Assert.Equal(new[] { "IM-1" }, new ImportItem.DataSource { CompanyId = 800, ObjectId = 8741, ObjectType = ObjectType.IPO_Fabric }.PrepairAndGet().Select(i => i.ImportCode));
            // An import with only warehouse and code, no date and no object, is refused.
            Assert.Throws<ValidatorException>(() => new ImportItem { CompanyId = 800, WarehouseId = main, ImportCode = "IM-3" }.Insert());
            // Two detail lines on IM-1 with units 1 and 2; the unit filter below keeps only the 20
            // line.
            foreach (var (unit, quantity) in new[] { (1, 10m), (2, 20m) })
            {
                new ImportItemDetail { CompanyId = 800, ImportItemId = imported.ImportItemId, UnitId = unit, Quantity = quantity, ObjectDetaiId = 8741, ObjectDetailType = ObjectType.UA_RollItem }.Insert();
            }

            Assert.Equal(new[] { 20m }, new ImportItemDetail.DataSource { CompanyId = 800, ImportItemId = imported.ImportItemId, UnitId = 2 }.PrepairAndGet().Select(d => d.Quantity));

            // Inserts an export by the keeper for object 8743 plus one detail line of 5 for the
            // same roll item, and returns the export.
            ExportItem Export(string code, int warehouse, DateTime date)
            {
                var export = new ExportItem { CompanyId = 800, ExportCode = code, WarehouseId = warehouse, ExportedDate = date, ExportedByUserId = keeper.UserId, ObjectId = 8743, ObjectType = ObjectType.IPO_Fabric };
                export.Insert();
                new ExportItemDetail { CompanyId = 800, ExportItemId = export.ExportItemId, Quantity = 5, ObjectDetaiId = 8743, ObjectDetailType = ObjectType.UA_RollItem }.Insert();
                return export;
            }

            // EX-1 and EX-2 are in the main warehouse, EX-2 dated after the window queried below;
            // EX-3 falls inside the window but in the spare warehouse.
            Export("EX-1", main, new DateTime(2025, 4, 10));
            Export("EX-2", main, new DateTime(2025, 5, 20));
            Export("EX-3", spare, new DateTime(2025, 4, 15));
            // Warehouse, user and date range are all applied: only EX-1 is in the main warehouse
            // and between FromDate and ToDate.
            var exports = new ExportItem.DataSource { CompanyId = 800, WarehouseId = main, ExportedByUserId = keeper.UserId, FromDate = new DateTime(2025, 4, 1), ToDate = new DateTime(2025, 4, 30) }.PrepairAndGet();
            // The warehouse and user names are joined onto the export. In the detail check below,
            // the warehouse filter keeps the lines of EX-1 and EX-2, giving 2, and takes no date.
            Assert.Equal(new[] { ("EX-1", "WH-MAIN", "Store keeper") }, exports.Select(e => (e.ExportCode, e.WarehouseName, e.ExportedByUserName)));
            // The details exported from a warehouse.
            Assert.Equal(2, new ExportItemDetail.DataSource { CompanyId = 800, ObjectDetaiId = 8743, ObjectDetailType = ObjectType.UA_RollItem, WarehouseId = main }.PrepairAndGet().Count);
        }

        [Fact]
        public void Fabric_supplier_documents_list_their_lines_with_the_supplier_fabric()
        {
            var supplier = new Partner { CompanyId = 800, Code = "S874", Name = "Supplier 874" };
            supplier.Insert();
            var fabricSupplier = MockupTests.NewFabricSupplier(MockupTests.NewFabric("FB-74", 1).FabricId, supplier.PartnerId, "Poplin of S874");
            // The supplier fabric gets a code after it is made, so that the line read below has a
            // FabricSupplierCode to join.
            fabricSupplier.FabricSupplierCode = "FS-74";
            fabricSupplier.Update("FabricSupplierCode");
            var warehouse = NewWarehouse(800, "WH-FS");

            var import = new ImportItemFabricSupplier { CompanyId = 800, WarehouseId = warehouse, ImportCode = "IMF-1", ImportedDate = new DateTime(2025, 6, 1) };
            import.Insert();
            // Reading by key with only the key set returns the inserted code.
            Assert.Equal("IMF-1", new ImportItemFabricSupplier { ImportItemFabricSupplierId = import.ImportItemFabricSupplierId }.GetOneByKey().ImportCode);
            // A document without its date is refused.
            Assert.Throws<ValidatorException>(() => new ImportItemFabricSupplier { CompanyId = 800, WarehouseId = warehouse, ImportCode = "IMF-2" }.Insert());
            // A tuple with 0 as its third item becomes supplier fabric key 999999, which has no
            // row, so LD-1 reads back null code and name. The data source given the key of LD-1
            // returns the document's other unit-1 lines, here LD-2 only.
            var lines = new[] { ("LD-1", 1, 0), ("LD-2", 2, fabricSupplier.FabricSupplierId) }.Select(l =>
            {
                var line = new ImportItemFabricSupplierDetail
                {
                    CompanyId = 800, ImportItemFabricSupplierId = import.ImportItemFabricSupplierId, FabricSupplierId = l.Item3 == 0 ? 999999 : l.Item3, LDCode = l.Item1, UnitId1 = 1, Quantity1 = l.Item2,
                };
                line.Insert();
                return line;
            }).ToList();

            // A line whose supplier fabric is gone keeps no code and name.
            Assert.Equal(new[] { ("LD-1", null, null), ("LD-2", "FS-74", "Poplin of S874") },
                new ImportItemFabricSupplierDetail().GetDetails(import.ImportItemFabricSupplierId).OrderBy(l => l.LDCode).Select(l => (l.LDCode, l.FabricSupplierCode, l.Name)));
            // The other lines of the document, for a check against the one being edited.
            Assert.Equal(new[] { "LD-2" }, new ImportItemFabricSupplierDetail.DataSource
            {
                ImportItemFabricSupplierId = import.ImportItemFabricSupplierId, UnitId1 = 1, ImportItemFabricSupplierDetailId = lines[0].ImportItemFabricSupplierDetailId,
            }.PrepairAndGet().Select(l => l.LDCode));

            // The export document is read back by its key as the import was.
            var export = new ExportItemFabricSupplier { CompanyId = 800, WarehouseId = warehouse, ExportCode = "EXF-1", ExportedDate = new DateTime(2025, 6, 5) };
            export.Insert();
            Assert.Equal("EXF-1", new ExportItemFabricSupplier { ExportItemFabricSupplierId = export.ExportItemFabricSupplierId }.GetOneByKey().ExportCode);
            // Two lines for the same supplier fabric, one with quantity 2.5 and one with no
            // quantity.
            foreach (var quantity in new decimal?[] { 2.5m, null })
            {
                new ExportItemFabricSupplierDetail { CompanyId = 800, ExportItemFabricSupplierId = export.ExportItemFabricSupplierId, FabricSupplierId = fabricSupplier.FabricSupplierId, LDCode = "LD-2", Quantity1 = quantity }.Insert();
            }

            var exported = new ExportItemFabricSupplierDetail().GetDetails(export.ExportItemFabricSupplierId).OrderBy(l => l.ExportItemFabricSupplierDetailId).ToList();
            // Both lines carry the supplier fabric's code and name; IsEmpty is false for the 2.5
            // line and true for the line with no quantity.
            Assert.Equal(new[] { ("FS-74", "Poplin of S874", false), ("FS-74", "Poplin of S874", true) }, exported.Select(l => (l.FabricSupplierCode, l.Name, l.IsEmpty)));
        }

        [Fact]
        public void Rolls_and_trims_in_stock_find_the_item_of_their_kind()
        {
            // Company 875 is this test's own.
            ItemRoll Roll(string rollNo)
            {
                // Every roll shares supplier fabric 8751, LD code and option, so the first list
                // below differs only by roll number.
                var roll = new ItemRoll { CompanyId = 875, FabricSupplierId = 8751, LDCode = "LD-75", LDOption = "A", RollNo = rollNo };
                roll.Insert();
                return roll;
            }

            // Creates a stock item pointing at an object key and kind, and returns the item key
            // the roll or trim list is expected to find.
            int Item(int objectId, ObjectType type)
            {
                var item = new Item { CompanyId = 875, ItemName = "Item " + objectId, ObjectId = objectId, ObjectType = type };
                item.Insert();
                return item.ItemId;
            }

            var first = Roll("R-1");
            var second = Roll("R-2");
            // Only the first roll gets an item of the roll kind.
            var firstItem = Item(first.ItemRollId, ObjectType.UA_RollItem);
            // An item of another kind with the second roll's number is not the roll's.
            Item(second.ItemRollId, ObjectType.UA_TrimItem);
            // R-1 finds its roll item; R-2 has only a trim-kind item on its key and so reads
            // ItemId 0.
            Assert.Equal(new[] { ("R-1", firstItem), ("R-2", 0) },
                new ItemRoll.DataSource { CompanyId = 875, FabricSupplierId = 8751, LDCode = "LD-75", LDOption = "A", FieldOrder = "RollNo" }.PrepairAndGet().Select(r => (r.RollNo, r.ItemId)));
            // With only company and roll number, the list narrows to R-2.
            Assert.Equal(new[] { "R-2" }, new ItemRoll.DataSource { CompanyId = 875, RollNo = "R-2" }.PrepairAndGet().Select(r => r.RollNo));

            // Trims share supplier, colour and size, and differ only by logo and technical
            // dimension.
            ItemTrim Trim(bool logo, decimal dimension)
            {
                var trim = new ItemTrim { CompanyId = 875, TrimSupplierId = 8752, Pantone = "19-4052", SizeId = 3, Logo = logo, DimensionUnitIdOfTechnical = 1, DimensionValueOfTechnical = dimension };
                trim.Insert();
                return trim;
            }

            // Of three trims, the other two differ from this one only in logo or in dimension.
            var withLogo = Trim(true, 2.5m);
            Trim(false, 2.5m);
            Trim(true, 3m);
            var trimItem = Item(withLogo.ItemTrimId, ObjectType.UA_TrimItem);
            // A roll-kind item on the same key is inserted too; the trim list is expected to
            // ignore it and return the trim-kind item.
            Item(withLogo.ItemTrimId, ObjectType.UA_RollItem);
            // Every filter given must match, so only the logo trim with dimension 2.5 is returned,
            // with its trim-kind item key.
            Assert.Equal(new[] { (withLogo.ItemTrimId, trimItem) },
                new ItemTrim.DataSource { CompanyId = 875, TrimSupplierId = 8752, Pantone = "19-4052", SizeId = 3, Logo = true, DimensionUnitIdOfTechnical = 1, DimensionValueOfTechnical = 2.5m }
                    .PrepairAndGet().Select(t => (t.ItemTrimId, t.ItemId)));
        }

        [Fact]
        public void Color_shade_standards_and_their_grades_are_listed_with_their_gray_scales()
        {
            // Company 876 is this test's own: the list takes every standard of a company.
            QALab.ColorShadeStandard Standard(string code, bool activated)
            {
                // Standards of company 876 with a code, a name derived from it and an active flag.
                var standard = new QALab.ColorShadeStandard { CompanyId = 876, StandardCode = code, StandardName = "Standard " + code, Activated = activated };
                standard.Insert();
                return standard;
            }

            var first = Standard("CS-1", true);
            Standard("CS-2", false);
            Standard("CS-3", true);
            // The active filter drops CS-2; FieldOrder sorts the rest by code.
            Assert.Equal(new[] { "CS-1", "CS-3" }, new QALab.ColorShadeStandard.DataSource { CompanyId = 876, Activated = true, FieldOrder = "StandardCode" }.PrepairAndGet().Select(c => c.StandardCode));
            // The other standards than the one given.
            Assert.Equal(new[] { "CS-2", "CS-3" },
                new QALab.ColorShadeStandard.DataSource { CompanyId = 876, ColorShadeStandardId = first.ColorShadeStandardId, FieldOrder = "StandardCode" }.PrepairAndGet().Select(c => c.StandardCode));
            // A standard with a code but no name is refused.
            Assert.Throws<ValidatorException>(() => new QALab.ColorShadeStandard { CompanyId = 876, StandardCode = "CS-4" }.Insert());

            int Scale(string name, int order, bool activated)
            {
                // A gray scale's name and display order are what the standard detail read joins
                // on.
                var scale = new QALab.GrayScale { CompanyId = 876, GrayScaleName = name, DisplayOrder = order, Activated = activated };
                scale.Insert();
                return scale.GrayScaleId;
            }

            int Agreement(string code, bool activated)
            {
                var agreement = new QualityAgreement { CompanyId = 876, QualityAgreementCode = code, QualityAgreementName = code, Activated = activated };
                agreement.Insert();
                return agreement.QualityAgreementId;
            }

            // The good scale and current agreement are active; the retired scale and old agreement
            // are not.
            var good = Scale("4-5", 2, true);
            var retired = Scale("3", 1, false);
            var current = Agreement("QA-76", true);
            var old = Agreement("QA-75", false);
            // Three details on the first standard: good scale with current agreement, retired
            // scale with current agreement and no result, good scale with old agreement.
            foreach (var (scale, agreement, passed) in new[] { (good, current, (bool?)true), (retired, current, null), (good, old, false) })
            {
                new QALab.ColorShadeStandardDetail { ColorShadeStandardId = first.ColorShadeStandardId, GrayScaleId = scale, QualityAgreementId = agreement, Passed = passed }.Insert();
            }

            // Ordering by key and then, stably, by display order puts the retired scale (order 1)
            // first, then the two good-scale rows in insert order. With ActivatedForJoin, the read
            // below keeps only details whose scale and agreement are both active, here the first
            // row alone.
            Assert.Equal(new[] { ("3", 1, (bool?)null), ("4-5", 2, true), ("4-5", 2, false) },
                new QALab.ColorShadeStandardDetail().GetDetails(first.ColorShadeStandardId).OrderBy(d => d.ColorShadeStandardDetailId).Select(d => (d.GrayScaleName, d.DisplayOrder, d.Passed))
                    .OrderBy(d => d.Item2));
            // With the active gray scales and quality agreements only.
            Assert.Equal(new[] { ("4-5", (bool?)true) },
                new QALab.ColorShadeStandardDetail.Datasource { ColorShadeStandardId = first.ColorShadeStandardId, ActivatedForJoin = true }.PrepairAndGet().Select(d => (d.GrayScaleName, d.Passed)));
        }

        private static int NewWarehouse(int company, string code)
        {
            // Code and name are the same string, so the export list's WarehuseName check reads
            // back the code.
            var warehouse = new Warehouse { CompanyId = company, WarehouseCode = code, WarehouseName = code };
            warehouse.Insert();
            return warehouse.WarehouseId;
        }

        private static int NewPosition(string code, string name, string nameEng)
        {
            // Positions are made in company 800 with feature 1; the name and English name are what
            // the panel read returns.
            var position = new Core.Business.Entities.ERP.Treatments.Artworks.ArtworkPosition { CompanyId = 800, Code = code, Name = name, NameEng = nameEng, PomFeatureId = 1 };
            position.Insert();
            return position.ArtworkPositionId;
        }

        private static int NewDocket()
        {
            // Every docket from this helper shares company 800, code "CD-800" and a contact, and
            // has no order or style; tests tell them apart by the returned key.
            var docket = new CuttingDocket { CompanyId = 800, Code = "CD-800", ContactTo = "Cutting room" };
            docket.Insert();
            return docket.CuttingDocketId;
        }

        internal static PurchaseOrder NewOrder(int company, WorkTypes workType)
        {
            var customer = new Partner { CompanyId = company, Code = "C" + company, Name = "Customer " + company };
            customer.Insert();
            var order = new PurchaseOrder
            {
                CompanyId = company, Code = "PO-" + company, CFC = "EXT-" + company, PartnerId = customer.PartnerId, SeasonId = 1, WorkType = workType, ReceiveDate = DateTime.Today.AddDays(30),
            };
            // Each order gets its own customer in the same company and a receive date thirty days
            // after the day the test runs.
            order.Insert();
            return order;
        }
    }
}
