/*
 * Tests fabric receiving for fabric master groups, from arrival through inspection to a lot's
 * verdict and its return to the supplier. Each test builds a chain of rows under its own company
 * (660, 661, 662): a master and a group, receiving lots, the rolls of those lots, inspection
 * requests with their details, rolls and stations, inspection lots, and finally test results. The
 * Group, Receiving, Lot and Roll helpers insert one row each and return its id, which the next
 * step links to. Queries are read back through PrepairAndGet, filtered by group, request or lot,
 * and compared against a second group or request that must stay out of the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Business.Entities.Acc.Enum;
using Core.Business.Entities.ERP.Configs;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.PO;
using Core.Exceptions;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Fabric receiving, inspection requests and lots, and a lot's verdict, through MainDb.</summary>
    [Collection("Database")]
    public class ReceivingInspectionTests
    {
        /// <summary>
        /// A group's receiving lots with their unit and shipping-sample request, the warehouse receipt of the
        /// pending lots, a lot's weight from its rolls, roll selection and the rolls ready for inspection; locations and
        /// revised stock-in dates by lot and group.
        /// </summary>
        [Fact]
        public void Receiving_lots_are_received_weighed_and_their_rolls_selected()
        {
            // Company 660 keeps this test's units, requests and lots apart from the other tests.
            const int company = 660;
            var group = Group(company, "M60");
            // A second group under the same company, used to check that group-scoped queries and
            // updates leave it alone.
            var other = Group(company, "M60X");
            var unit = new Unit { CompanyId = company, Code = "ROLL60", Name = "Roll", UnitType = Unit.Type.Length, NumberType = Unit.Number.Numeric };
            unit.Insert();
            // A DARK shipping-sample request with a detail for LOT L1; a receiving lot whose
            // ObjectId is that detail id gets the request's LDType and id in QueryForInspection.
            var request = new ShippingSampleRequest { CompanyId = company, IPOFabricMasterGroupId = group, ShippingSampleRequestCode = "SS60", LDType = LDType.DARK };
            request.Insert();
            var sample = new ShippingSampleRequestDetail { ShippingSampleRequestId = request.ShippingSampleRequestId, IPOFabricMasterGroupId = group, LOT = "L1" };
            sample.Insert();
            // fromSample is tied to the sample detail, received is already marked as
            // warehouse-received, and elsewhere is in the other group.
            var fromSample = Receiving(company, group, "L1", r => { r.ObjectId = sample.ShippingSampleRequestDetailId; r.UnitIdReceived = unit.UnitId; });
            var received = Receiving(company, group, "L2", r => { r.WHReceived = true; r.UnitIdReceived = unit.UnitId; });
            var elsewhere = Receiving(company, other, "L3", null);
            // A lot with a null LOT fails validation on LOT.
            Assert.Equal("LOT", Assert.Throws<ValidatorException>(() => Receiving(company, group, null, null)).PropertyName);

            // Query by group returns the group's lots newest first and leaves out elsewhere;
            // UnitNameReceived shows the unit's Code "ROLL60", not its Name.
            var lots = new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupId = group }.PrepairAndGet();
            Assert.Equal(new[] { received, fromSample }, lots.Select(l => l.IPOFabricMasterGroupReceivingId));
            Assert.All(lots, l => Assert.Equal("ROLL60", l.UnitNameReceived));
            var forInspection = new IpoFabricMasterGroupReceiving.QueryForInspection { IPOFabricMasterGroupId = group }.PrepairAndGet();
            // A lot with no sample link reads LDType Unknown and request id 0.
            Assert.Equal(new[] { (LDType.Unknown, 0), (LDType.DARK, request.ShippingSampleRequestId) }, forInspection.Select(l => (l.LDType, l.ShippingSampleRequestId)));

            // After UpdateReceiving, every lot of the group is WHReceived, and only fromSample,
            // which was still pending, gets a ReceivedDate; elsewhere is untouched.
            IpoFabricMasterGroupReceiving.UpdateReceiving.With(group).Exe();
            var after = new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupReceivingIds = new List<int> { fromSample, received, elsewhere } }.PrepairAndGet();
            // Sorting by LOT gives L1 fromSample, L2 received, L3 elsewhere.
            Assert.Equal(new[] { true, true, false }, after.OrderBy(l => l.LOT).Select(l => l.WHReceived));
            Assert.Equal(new[] { true, false, false }, after.OrderBy(l => l.LOT).Select(l => l.ReceivedDate.HasValue));

            // roll1 (10.5) and roll2 (4.5, already sent to QA) belong to fromSample; roll3 on the
            // received lot has no weight.
            var roll1 = Roll(fromSample, 1, 10.5m, null);
            var roll2 = Roll(fromSample, 2, 4.5m, r => r.SentQA = true);
            var roll3 = Roll(received, 1, null, null);
            // A negative Width fails validation on Width.
            Assert.Equal("Width", Assert.Throws<ValidatorException>(() => Roll(received, 2, 1m, r => r.Width = -1)).PropertyName);
            // SetSumWeight stores the sum of the lot's roll weights, 10.5 + 4.5 = 15; the received
            // lot's only roll has no weight, so its Weight stays null.
            IpoFabricMasterGroupReceiving.UpdateInfo.SetSumWeight(fromSample).Exe();
            IpoFabricMasterGroupReceiving.UpdateInfo.SetSumWeight(received).Exe();
            Assert.Equal(new decimal?[] { 15m, null }, new IpoFabricMasterGroupReceiving.Query { IPOFabricMasterGroupId = group }.PrepairAndGet().OrderBy(l => l.LOT).Select(l => l.Weight));

            // Marking rolls selected by lot skips roll2, which was already sent to QA, so by
            // ascending id roll1, roll2 and roll3 read true, false, true.
            IpoFabricMasterGroupReceivingDetail.UpdateSelected.With(fromSample, true).Exe();
            IpoFabricMasterGroupReceivingDetail.UpdateSelected.With(received, true).Exe();
            Assert.Equal(new[] { true, false, true }, new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, FieldOrder = "IPOFabricMasterGroupReceivingDetailId", Dir = "asc" }.PrepairAndGet().Select(r => r.Selected));
            // CanSendInspection lists rolls of warehouse-received lots that are not sent to QA,
            // roll3 then roll1, and the SQL carries the WHReceived filter.
            var ready = new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, CanSendInspection = true };
            Assert.Equal(new[] { roll3, roll1 }, ready.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));
            Assert.Contains("r.WHReceived = 1", ready.SqlQuery);
            // ExcludeIPOFabricMasterGroupReceivingDetailId drops that one roll from the ready
            // list.
            Assert.Equal(new[] { roll1 }, new IpoFabricMasterGroupReceivingDetail.DataSource { IPOFabricMasterGroupId = group, CanSendInspection = true, ExcludeIPOFabricMasterGroupReceivingDetailId = roll3 }.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));
            // A query by lot lists all its rolls, newest first, including the one sent to QA.
            Assert.Equal(new[] { roll2, roll1 }, new IpoFabricMasterGroupReceivingDetail.Query { IPOFabricMasterGroupReceivingId = fromSample }.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));

            // Two bins for fromSample and one for received.
            foreach (var (lot, bin) in new[] { (fromSample, "A-01"), (fromSample, "A-02"), (received, "B-01") })
            {
                new IpoFabricMasterGroupReceivingLocation { IPOFabricMasterGroupReceivingId = lot, IPOFabricMasterGroupId = group, WarehouseLocationId = 1, BinCode = bin }.Insert();
            }

            // The bins are sorted here because this query's order is not checked.
            Assert.Equal(new[] { "A-01", "A-02" }, new IpoFabricMasterGroupReceivingLocation.DataSource { IPOFabricMasterGroupReceivingId = fromSample }.PrepairAndGet().Select(l => l.BinCode).OrderBy(b => b));
            Assert.Equal(3, new IpoFabricMasterGroupReceivingLocation.DataSource { IPOFabricMasterGroupId = group }.PrepairAndGet().Count);
            // Stock-in date revisions for both groups; reading by group returns only this group's
            // two, the later one first.
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = group, RevisedStockinDate = new DateTime(2026, 5, 1), RevisedDate = DateTime.Now }.Insert();
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = group, RevisedStockinDate = new DateTime(2026, 6, 1), RevisedDate = DateTime.Now }.Insert();
            new IpoFabricMasterGroupRevisedStockinDateHistory { IPOFabricMasterGroupId = other, RevisedStockinDate = new DateTime(2026, 7, 1), RevisedDate = DateTime.Now }.Insert();
            Assert.Equal(new DateTime?[] { new DateTime(2026, 6, 1), new DateTime(2026, 5, 1) }, new IpoFabricMasterGroupRevisedStockinDateHistory.DataSource { IPOFabricMasterGroupId = group }.PrepairAndGet().Select(h => h.RevisedStockinDate));
        }

        /// <summary>
        /// An inspection request keeps its arrived quantity and writes its roll and cut totals only when asked;
        /// its details, rolls, stations and quick view join the receiving; its lots are listed with request, group,
        /// master and supplier, the top-level ones, those sent to the QA lab and those checked by the physical lab.
        /// </summary>
        [Fact]
        public void Inspection_requests_and_their_lots_are_listed_with_receiving_and_group()
        {
            // Company 661 keeps this test's requests and lots apart from the other tests.
            const int company = 661;
            // The supplier's Name comes back as SupplierPartnerName on the lot listings.
            var supplier = new Core.Business.Entities.CRM.Partner { CompanyId = company, Name = "Mill 61" };
            supplier.Insert();
            var group = Group(company, "M61", supplier.PartnerId);
            var other = Group(company, "M61X", supplier.PartnerId);
            // rc1 has 100 received, two rolls and a location name; rc2 has one roll and no
            // location.
            var rc1 = Receiving(company, group, "L1", r => { r.ReceivedQty = 100; r.TotalRoll = 2; r.LocationNames = "A-01"; });
            var rc2 = Receiving(company, group, "L2", r => r.TotalRoll = 1);
            var rd1 = Roll(rc1, 1, 10m, null);
            var rd2 = Roll(rc1, 2, 12m, null);
            var rd3 = Roll(rc2, 1, 9m, null);

            // The main request asks for both physical and appearance tests, with starting roll,
            // cut, arrived and stock-in totals that the later updates are checked against.
            var request = new IpoFabricMasterGroupInspectionRequest { CompanyId = company, IPOFabricMasterGroupId = group, RequestCode = "REQ61", RequestType = InspectionTypes.APPEARANCE_INSPECTION, ForPhysical = true, ForApperance = true, TotalRollsPerRequest = 3, TotalCutQty = 6, TotalQtyArrived = 100, StockInQty = 90 };
            request.Insert();
            // A BASIC request whose parent is the main request; lots on it list with RequestType
            // "RE-TEST".
            var retest = new IpoFabricMasterGroupInspectionRequest { CompanyId = company, IPOFabricMasterGroupId = group, RequestCode = "REQ61-R", RequestType = InspectionTypes.BASIC_INSPECTION, IPOFabricMasterGroupInspectionRequestIdParent = request.IPOFabricMasterGroupInspectionRequestId };
            retest.Insert();
            // A request on the other group, whose lot must stay out of this group's lists.
            var elsewhere = new IpoFabricMasterGroupInspectionRequest { CompanyId = company, IPOFabricMasterGroupId = other, RequestCode = "REQ61-X" };
            elsewhere.Insert();
            var id = request.IPOFabricMasterGroupInspectionRequestId;

            // A plain Update stores the Remark but not the new roll total or arrived quantity, so
            // 3 and 100 read back.
            request.TotalRollsPerRequest = 5;
            request.TotalQtyArrived = 1;
            request.Remark = "first";
            request.Update();
            var read = new IpoFabricMasterGroupInspectionRequest { IPOFabricMasterGroupInspectionRequestId = id };
            read.GetByKey();
            Assert.Equal((3, 100m, "first"), (read.TotalRollsPerRequest, read.TotalQtyArrived, read.Remark));
            // With NeedUpdateField set, the roll total 5 is written, yet TotalQtyArrived stays
            // 100.
            request.NeedUpdateField = true;
            request.Update();
            // ForSendQA writes the QA-lab flags on the same row without changing the totals or the
            // Remark.
            new IpoFabricMasterGroupInspectionRequest.ForSendQA { IPOFabricMasterGroupInspectionRequestId = id, SentToQALab_All = true, SentToQALabDate_Last = new DateTime(2026, 4, 2) }.Update();
            read.GetByKey();
            Assert.Equal((5, 100m, "first", true, new DateTime(2026, 4, 2)), (read.TotalRollsPerRequest, read.TotalQtyArrived, read.Remark, read.SentToQALab_All, read.SentToQALabDate_Last));
            // The request type's display name is "Appearance Inspection".
            Assert.Equal("Appearance Inspection", read.RequestTypeName);

            // One detail per receiving lot, with cut quantities of 2 and 1.
            new IpoFabricMasterGroupInspectionRequestDetail { IPOFabricMasterGroupInspectionRequestId = id, IPOFabricMasterGroupReceivingId = rc1, CutTestQty = 2 }.Insert();
            new IpoFabricMasterGroupInspectionRequestDetail { IPOFabricMasterGroupInspectionRequestId = id, IPOFabricMasterGroupReceivingId = rc2, CutTestQty = 1 }.Insert();
            var details = new IpoFabricMasterGroupInspectionRequestDetail().GetDetails(id);
            // GetDetails lists the details newest first, with LOT and LocationNames joined from
            // the receiving; rc2 has no location, so null.
            Assert.Equal(new[] { ("L2", null), ("L1", "A-01") }, details.Select(d => (d.LOT, d.LocationNames)));
            // The quick view takes ReceivedQty from each receiving lot and repeats the request's
            // TotalCutQty of 6 and StockInQty of 90 on every row.
            var quick = new IpoFabricMasterGroupInspectionRequestDetail.QueryQuickView { IPOFabricMasterGroupInspectionRequestId = id }.PrepairAndGet();
            Assert.Equal(new decimal?[] { null, 100m }, quick.Select(d => d.ReceivedQty));
            Assert.All(quick, d => Assert.Equal((6m, 90m), (d.TotalCutQty, d.StockInQty.Value)));

            // Links each roll of rc1 and rc2 to the request.
            foreach (var (roll, receiving) in new[] { (rd1, rc1), (rd2, rc1), (rd3, rc2) })
            {
                new IpoFabricMasterGroupInspectionRequestRoll { IPOFabricMasterGroupInspectionRequestId = id, IPOFabricMasterGroupReceivingDetailId = roll, IPOFabricMasterGroupReceivingId = receiving, CutTestQty = 1 }.Insert();
            }

            // Rolls come back newest first, each with its lot's LOT and TotalRoll.
            Assert.Equal(new[] { ("L2", 1), ("L1", 2), ("L1", 2) }, new IpoFabricMasterGroupInspectionRequestRoll().GetDetails(id).Select(r => (r.LOT, r.TotalRoll)));
            // Query2 narrows the request's rolls to one receiving lot, here rc2's single roll.
            Assert.Equal(new[] { rd3 }, new IpoFabricMasterGroupInspectionRequestRoll.Query2 { IPOFabricMasterGroupInspectionRequestId = id, IPOFabricMasterGroupReceivingId = rc2 }.PrepairAndGet().Select(r => r.IPOFabricMasterGroupReceivingDetailId));
            new IpoFabricMasterGroupInspectionRequestStation { IPOFabricMasterGroupInspectionRequestId = id, Station = InspectionTypes.APPEARANCE_INSPECTION, StationPercent = 10 }.Insert();
            new IpoFabricMasterGroupInspectionRequestStation { IPOFabricMasterGroupInspectionRequestId = id, Station = InspectionTypes.BLANKET, StationPercent = 5 }.Insert();
            // The station query by Station returns only the Blanket row, with its display name and
            // percent.
            var station = Assert.Single(new IpoFabricMasterGroupInspectionRequestStation.Query { IPOFabricMasterGroupInspectionRequestId = id, Station = InspectionTypes.BLANKET }.PrepairAndGet());
            Assert.Equal(("Blanket", 4, 5m), (station.StationName, station.StationDisPlay, station.StationPercent.Value));
            // One row per request roll in the group; the retest request has no rolls, so only
            // REQ61 appears.
            var view = new IpoFabricMasterGroupInspectionRequest.ForQuickView.Query { IPOFabricMasterGroupId = group }.PrepairAndGet();
            Assert.Equal(new[] { "REQ61" }, view.Select(v => v.RequestCode).Distinct());
            // RollCode follows the Roll helper's "R{receiving}-{stt}" pattern; Weight, LOT and
            // TotalRoll come from the roll and its lot.
            Assert.Equal(new[] { ($"R{rc1}-1", 10m, "L1", 2), ($"R{rc1}-2", 12m, "L1", 2), ($"R{rc2}-1", 9m, "L2", 1) }, view.Select(v => (v.RollCode, v.Weight.Value, v.LOT, v.TotalRoll)).OrderBy(v => v.Item1));

            // lot1 is sent to both labs; lot2 is a child of lot1; lot3 is on the retest request
            // and not sent; the fourth lot is on the other group's request.
            var lot1 = Lot(company, id, rc1, l => { l.SentToQALab = true; l.Physical_SentToQALab = true; });
            var lot2 = Lot(company, id, rc2, l => { l.IPOFabricMasterGroupInspectionRequestLOTIdParent = lot1; l.Physical_SentToQALab = true; });
            var lot3 = Lot(company, retest.IPOFabricMasterGroupInspectionRequestId, rc1, l => l.SentToQALab = false);
            Lot(company, elsewhere.IPOFabricMasterGroupInspectionRequestId, rc1, l => l.SentToQALab = true);
            // A RemarkOfQA of 501 characters fails validation on that property.
            Assert.Equal("RemarkOfQA", Assert.Throws<ValidatorException>(() => Lot(company, id, rc1, l => l.RemarkOfQA = new string('x', 501))).PropertyName);

            // Listing by request gives lot2 then lot1, newest first, with Total 2.
            var lots = new FabricInspectionLot.DataSource { CompanyId = company, IPOFabricMasterGroupInspectionRequestId = id };
            var list = lots.PrepairAndGet();
            Assert.Equal(new[] { lot2, lot1 }, list.Select(l => l.IPOFabricMasterGroupInspectionRequestLOTId));
            Assert.Equal(2, lots.Total);
            Assert.Equal(new[] { "L2", "L1" }, list.Select(l => l.LOT));
            // Each row carries joined fields: LDCodeOption joins the group's LDCode and
            // LDShadeband ("LD-M61" and "A"), RequestType is "NEW" for a request with no parent,
            // and WorkTypeName comes from the master.
            Assert.All(list, l => Assert.Equal(("REQ61", "M61", "Mill 61", "LD-M61_A", "NEW", "Bulk"), (l.RequestCode, l.IPOFabricMasterCode, l.SupplierPartnerName, l.LDCodeOption, l.RequestType, l.WorkTypeName)));
            // Filtering by supplier and APPEARANCE request type gives the same two lots; lot3's
            // request is BASIC and the fourth lot's request has no request type.
            Assert.Equal(new[] { lot2, lot1 }, new FabricInspectionLot.DataSource { CompanyId = company, SupplierPartnerId = supplier.PartnerId, RequestType = InspectionTypes.APPEARANCE_INSPECTION }.PrepairAndGet().Select(l => l.IPOFabricMasterGroupInspectionRequestLOTId));

            // IsLOTIdParent keeps lots with no parent lot, lot3 then lot1, so lot2 under lot1 is
            // left out; the group filter drops the other group's lot.
            var top = new DataSource_Base<FabricInspectionLot> { CompanyId = company, IPOFabricMasterGroupId = group, IsLOTIdParent = true }.PrepairAndGet();
            Assert.Equal(new[] { (lot3, "RE-TEST", "L1"), (lot1, "NEW", "L1") }, top.Select(l => (l.IPOFabricMasterGroupInspectionRequestLOTId, l.RequestType, l.LOT)));
            Assert.All(top, l => Assert.Equal(("M61", "Mill 61"), (l.IPOFabricMasterCode, l.SupplierPartnerName)));
            // Only lot1 is listed as sent to the QA lab; the other group's lot is sent too, but it
            // is outside the group.
            Assert.Equal(new[] { lot1 }, new FabricInspectionLot.ForLotSend.DataSource { IPOFabricMasterGroupId = group }.PrepairAndGet().Select(l => l.IPOFabricMasterGroupInspectionRequestLOTId));
            // lot2 is also flagged Physical_SentToQALab, yet only lot1 is listed.
            Assert.Equal(new[] { lot1 }, new FabricInspectionLot.ForLotCheckedByPhysical.Query { IPOFabricMasterGroupId = group }.PrepairAndGet().Select(l => l.IPOFabricMasterGroupInspectionRequestLOTId));
        }

        /// <summary>
        /// A lot's final inspection is the review verdict, else undecided while a test its request requires has
        /// no result, else passed only when every required test passed; a commercial decision overrides it for the
        /// return of the lot. A roll goes back on a failed final result; a physical result's retest replaces it.
        /// </summary>
        [Fact]
        public void A_lots_verdict_and_return_follow_its_required_tests_and_decisions()
        {
            // Company 662 keeps this test's requests and lots apart from the other tests.
            const int company = 662;
            var group = Group(company, "M62");
            // Makes a request for the group with the chosen required tests; the code joins the two
            // flags, so (true, true) gives "REQ62-TrueTrue".
            int Request(bool physical, bool appearance)
            {
                var request = new IpoFabricMasterGroupInspectionRequest { CompanyId = company, IPOFabricMasterGroupId = group, RequestCode = "REQ62-" + physical + appearance, ForPhysical = physical, ForApperance = appearance };
                request.Insert();
                return request.IPOFabricMasterGroupInspectionRequestId;
            }

            var both = Request(true, true);
            var appearanceOnly = Request(false, true);
            // Each verdict lot gets its own new receiving lot and starts Approved; set applies the
            // test outcomes before Insert, so validation sees them.
            int Verdict(int request, string lot, Action<FabricInspectionLot.ForFabricInspectionReport> set)
            {
                var report = new FabricInspectionLot.ForFabricInspectionReport { CompanyId = company, IPOFabricMasterGroupInspectionRequestId = request, IPOFabricMasterGroupReceivingId = Receiving(company, group, lot, null), State = FabricInspectionLotStatus.Approved };
                set(report);
                report.Insert();
                return report.IPOFabricMasterGroupInspectionRequestLOTId;
            }

            // Both tests are required and physical failed, so the lot is FAIL and goes back to the
            // supplier.
            var physicalFailed = Verdict(both, "L1", l => { l.AppearanceInps = true; l.PhysicalInps = false; });
            // The physical result is still missing, so the final result is null with empty text,
            // and the lot is not returned.
            var physicalPending = Verdict(both, "L2", l => l.AppearanceInps = true);
            // The appearance-only request passes, but CommercialPass false still sends the lot
            // back.
            var commercialFail = Verdict(appearanceOnly, "L3", l => { l.AppearanceInps = true; l.CommercialPass = false; });
            // The physical test failed, but the review verdict makes it PASS and the lot is not
            // returned.
            var reviewed = Verdict(both, "L4", l => { l.AppearanceInps = true; l.PhysicalInps = false; l.ReviewPhycicalTest = true; });
            // A Remark of 501 characters fails validation on Remark.
            Assert.Equal("Remark", Assert.Throws<ValidatorException>(() => Verdict(both, "L5", l => l.Remark = new string('x', 501))).PropertyName);

            // Sorted by ascending lot id, so the rows follow insertion order L1 to L4.
            var reports = new DataSource_Base<FabricInspectionLot.ForFabricInspectionReport> { CompanyId = company, IPOFabricMasterGroupId = group, FieldOrder = "IPOFabricMasterGroupInspectionRequestLOTId", Dir = "asc" }.PrepairAndGet();
            Assert.Equal(new[] { physicalFailed, physicalPending, commercialFail, reviewed }, reports.Select(r => r.IPOFabricMasterGroupInspectionRequestLOTId));
            Assert.Equal(new bool?[] { false, null, true, true }, reports.Select(r => r.FinalInpsDisplay));
            Assert.Equal(new[] { "FAIL", string.Empty, "PASS", "PASS" }, reports.Select(r => r.FinalInpsDisplay_PassFail));
            Assert.Equal(new bool?[] { true, false, true, false }, reports.Select(r => r.ReturnToSupplier));
            Assert.Equal(new[] { "L1", "L2", "L3", "L4" }, reports.Select(r => r.LOT));

            // All three appearance results below go to L1's receiving lot.
            var receiving = reports[0].IPOFabricMasterGroupReceivingId;
            // Final results of false, true and null, in insertion order.
            foreach (var result in new bool?[] { false, true, null })
            {
                new IpoFabricMasterGroupInspectionRequestAppearanceTesting { CompanyId = company, IPOFabricMasterGroupInspectionRequestId = both, IPOFabricMasterGroupReceivingId = receiving, FinalResult = result }.Insert();
            }

            var rolls = new IpoFabricMasterGroupInspectionRequestAppearanceTesting.Query { CompanyId = company, IPOFabricMasterGroupInspectionRequestId = both, IPOFabricMasterGroupReceivingId = receiving, FieldOrder = "IPOFabricMasterGroupInspectionRequestAppearanceTestingId", Dir = "asc" }.PrepairAndGet();
            // ReturnToSupplier is the reverse of the final result, and null stays null: false
            // gives true, true gives false.
            Assert.Equal(new bool?[] { true, false, null }, rolls.Select(r => r.ReturnToSupplier));

            // A retest replaces the first result when there is one, so (true, false) gives false
            // and (false, true) gives true; with no retest the first result stands, so (false,
            // null) gives false and (null, null) gives null.
            foreach (var (first, retest) in new (bool?, bool?)[] { (true, false), (false, true), (false, null), (null, null) })
            {
                new FabricInspectionResult { IPOFabricMasterGroupInspectionRequestLOTId = physicalFailed, FinalResult = first, RetestResult = retest }.Insert();
            }

            var results = new FabricInspectionResult.DataSource { IPOFabricMasterGroupInspectionRequestLOTId = physicalFailed, FieldOrder = "IPOFabricMasterGroupInspectionRequestLOT_PhysicalResultId", Dir = "asc" }.PrepairAndGet();
            Assert.Equal(new bool?[] { false, true, false, null }, results.Select(r => r.OverallResult));
        }

        /// <summary>
        /// Makes a Bulk master and one group under it with codes built from masterCode and
        /// shadeband "A"; supplier defaults to 0 for tests that do not read it.
        /// </summary>
        private static int Group(int company, string masterCode, int supplier = 0)
        {
            var master = new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = masterCode, WorkType = WorkTypes.Bulk };
            master.Insert();
            var group = new IpoFabricMasterGroup { IPOFabricMasterId = master.IPOFabricMasterId, FabricSupplierCode = "FS-" + masterCode, LDCode = "LD-" + masterCode, LDShadeband = "A", SupplierPartnerId = supplier };
            group.Insert();
            return group.IPOFabricMasterGroupId;
        }

        /// <summary>
        /// set may be null; it runs before Insert, so the fields it sets are validated and saved.
        /// </summary>
        private static int Receiving(int company, int group, string lot, Action<IpoFabricMasterGroupReceiving> set)
        {
            var receiving = new IpoFabricMasterGroupReceiving { CompanyId = company, IPOFabricMasterGroupId = group, LOT = lot };
            set?.Invoke(receiving);
            receiving.Insert();
            return receiving.IPOFabricMasterGroupReceivingId;
        }

        /// <summary>
        /// Builds an inspection lot that links a request to a receiving lot; set may be null and
        /// runs before Insert.
        /// </summary>
        private static int Lot(int company, int request, int receiving, Action<FabricInspectionLot> set)
        {
            var lot = new FabricInspectionLot { CompanyId = company, IPOFabricMasterGroupInspectionRequestId = request, IPOFabricMasterGroupReceivingId = receiving };
            set?.Invoke(lot);
            lot.Insert();
            return lot.IPOFabricMasterGroupInspectionRequestLOTId;
        }

        /// <summary>
        /// RollCode combines the lot id and the roll number, so roll 2 of lot 12 is "R12-2"; the
        /// quick-view test relies on this pattern.
        /// </summary>
        private static int Roll(int receiving, int stt, decimal? weight, Action<IpoFabricMasterGroupReceivingDetail> set)
        {
            var roll = new IpoFabricMasterGroupReceivingDetail { IPOFabricMasterGroupReceivingId = receiving, RollStt = stt, RollCode = $"R{receiving}-{stt}", Weight = weight };
            set?.Invoke(roll);
            roll.Insert();
            return roll.IPOFabricMasterGroupReceivingDetailId;
        }
    }
}
