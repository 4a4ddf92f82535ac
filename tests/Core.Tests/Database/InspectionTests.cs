/*
 * Exercises fabric inspection through the business entities against the SqlServerReplacement
 * database. Each test builds its own purchase order chain with NewPo, adds lots with Receiving and
 * rolls with Roll, then reads rows back through the entities' Query and DataSource types to check
 * joins, filters, computed totals and ordering. Every order gets its own code, so tests that share
 * company 701 still see only their own request and receivings. The xUnit "Database" collection
 * keeps this class from running in parallel with other classes in that collection. Most expected
 * lists put the row inserted last first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Business;
using Core.Business.Entities.CRM;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.WH.Locations;
using Core.Business.Entities.ERP.WH.Pallets;
using Core.Business.Enums.ERP;
using Core.Localhost.Libraries.Utilities;
using Newtonsoft.Json;
using OfficeOpenXml;
using Xunit;
using Lot = Core.Business.Entities.ERP.Inspections.FabricInspectionLot.ForFabricInspectionReport;
using Testing = Core.Business.Entities.ERP.IPO.IpoFabricMasterGroupInspectionRequestAppearanceTesting;
using static Core.Tests.SqlServerReplacement;

namespace Core.Tests.Database
{
    /// <summary>Fabric inspection of lots and rolls, through MainDb against the SQL Server replacement.</summary>
    [Collection("Database")]
    public class InspectionTests
    {
        /// <summary>A fabric master PO with one group, one inspection request of the group and its receivings.</summary>
        private sealed class Po
        {
            /// <summary>
            /// Company id stamped on the rows the helpers insert that carry a company; the group
            /// row takes its company from the master instead.
            /// </summary>
            public int Company;
            /// <summary>
            /// Rows as returned by Insert; later rows take their foreign keys from these, so each
            /// must be inserted before the rows that point to it.
            /// </summary>
            public IpoFabricMaster Master;
            public IpoFabricMasterGroup Group;
            public IpoFabricMasterGroupInspectionRequest Request;
            public Partner Customer;
            public Partner Supplier;

            /// <summary>
            /// Key of the order's only inspection request, used as the request filter in nearly
            /// every query below.
            /// </summary>
            public int RequestId => Request.IPOFabricMasterGroupInspectionRequestId;
        }

        /// <summary>
        /// Inserts in dependency order: both partners before the group that references them, the
        /// master before the group, and the group before the request. The code feeds every text
        /// field, so a test can predict joined values, e.g. code "61" gives master code "IPO-61",
        /// customer "Customer 61" and LD code "LD61" with shade band "B", later read as
        /// LDCodeOption "LD61_B".
        /// </summary>
        private static Po NewPo(int company, string code)
        {
            var po = new Po { Company = company };
            po.Customer = Insert(new Partner { CompanyId = company, Name = "Customer " + code });
            po.Supplier = Insert(new Partner { CompanyId = company, Name = "Supplier " + code });
            po.Master = Insert(new IpoFabricMaster { CompanyId = company, IPOFabricMasterCode = "IPO-" + code });
            po.Group = Insert(new IpoFabricMasterGroup
            {
                IPOFabricMasterId = po.Master.IPOFabricMasterId, CustomerPartnerId = po.Customer.PartnerId, SupplierPartnerId = po.Supplier.PartnerId,
                LDCode = "LD" + code, LDShadeband = "B", FabricSupplierCode = "F-" + code, FabricSupplierName = "Fabric " + code,
            });
            po.Request = Insert(new IpoFabricMasterGroupInspectionRequest
            {
                CompanyId = company, IPOFabricMasterGroupId = po.Group.IPOFabricMasterGroupId, RequestCode = "REQ-" + code, ForApperance = true,
            });
            return po;
        }

        /// <summary>A receiving of the PO's group and the request's lot of it.</summary>
        private static Lot Receiving(Po po, string lot, Action<Lot> change = null)
        {
            // Each lot gets its own receiving of the group, so the receiving id tells the lots
            // apart. The lot label is stored only on the receiving, which is where the stock list
            // and the label read LOT from.
            var receiving = Insert(new IpoFabricMasterGroupReceiving { CompanyId = po.Company, IPOFabricMasterGroupId = po.Group.IPOFabricMasterGroupId, LOT = lot });
            var row = new Lot { CompanyId = po.Company, IPOFabricMasterGroupInspectionRequestId = po.RequestId, IPOFabricMasterGroupReceivingId = receiving.IPOFabricMasterGroupReceivingId };
            // The callback runs before the insert, so fields it sets, such as State,
            // AppearanceInps or Physical_SentToQALab, are saved with the row; a null callback
            // saves the defaults.
            change?.Invoke(row);
            return Insert(row);
        }

        /// <summary>An appearance test of a roll (the roll number is kept by the narrower mappings of the table).</summary>
        private static Testing Roll(Po po, Lot lot, string rollNo, int palletId = 0, bool? finalResult = null, bool? printed = null)
        {
            // A palletId of 0 leaves the roll off every pallet, and such a roll lists a null
            // pallet name. The QR code is "QR-" plus the roll number, which the label and print
            // result checks expect.
            var roll = Insert(new Testing
            {
                CompanyId = po.Company, IPOFabricMasterGroupInspectionRequestId = po.RequestId, IPOFabricMasterGroupReceivingId = lot.IPOFabricMasterGroupReceivingId,
                PalletId = palletId, IdQRCode = "QR-" + rollNo, FinalResult = finalResult, Printed = printed,
            });
            // The insert above sets no roll number, so this second write stores RollNo alone
            // through ForSendQA, keyed by the new roll's key. Without it, roll lists and labels
            // would have no roll number to show or sort by.
            new Testing.ForSendQA { IPOFabricMasterGroupInspectionRequestAppearanceTestingId = roll.Key, RollNo = rollNo }.Update("RollNo");
            return roll;
        }

        private static WarehouseLocation Location(int company, string bin)
        {
            // Warehouse, bin number, shelf and rack are fixed; only the bin code varies, and the
            // tests expect it back as WarehouseLocationName, e.g. "B-62".
            return Insert(new WarehouseLocation { CompanyId = company, WarehouseId = 1, BinCode = bin, BinNumber = 1, Shelf = 1, Rack = "R" });
        }

        /// <summary>
        /// Two rolls of one lot get measures, and the summary is recomputed for that lot and for a
        /// lot with no rolls. Most totals are sums over the rolls: weight 10 + 12 = 22, net 90 + 45
        /// = 135, major defects 2 + 1 = 3, major quantity 1.5 + 0.5 = 2 and average defects 0.5 +
        /// 0.25 = 0.75. Only the first roll has FinalResult true, so one roll passes.
        /// </summary>
        [Fact]
        public void A_lots_summary_is_written_from_its_appearance_tests()
        {
            var po = NewPo(701, "59");
            var checkedLot = Receiving(po, "L59-1");
            var emptyLot = Receiving(po, "L59-2");
            var measures = new[]
            {
                // roll (passed or not), weight, net, gross, major defects, major quantity, end meter, average defect
                (Roll(po, checkedLot, "59-1", finalResult: true), 10m, 90m, 100m, 2, 1.5m, 150m, 0.5m),
                (Roll(po, checkedLot, "59-2", finalResult: false), 12m, 45m, 50m, 1, 0.5m, 120m, 0.25m),
            };
            foreach (var (roll, weight, net, gross, defects, quantity, endMeter, average) in measures)
            {
                // The measures are written with a raw UPDATE keyed by the roll's key as @p0, with
                // the other parameters in the tuple's order. The value named gross goes into
                // ActualQuantity, and its sum 100 + 50 = 150 is expected both as TotalGross and as
                // ActualQtyChecked.
                SqlServerReplacement.Rows(
                    "UPDATE [ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings] SET TotalWeight = @p1, NetM = @p2, ActualQuantity = @p3, "
                    + "TotalDefectMajor = @p4, QuantityMajor = @p5, EndMeter = @p6, AvgDefectMajor = @p7 WHERE IPOFabricMasterGroupInspectionRequestAppearanceTestingId = @p0",
                    roll.Key, weight, net, gross, defects, quantity, endMeter, average);
            }

            // Exe recomputes and writes the summary of one request and receiving; it runs once per
            // lot, and the lot without rolls is recomputed too.
            FabricInspectionLot.ItemSummary.Update.With(po.RequestId, checkedLot.IPOFabricMasterGroupReceivingId).Exe();
            FabricInspectionLot.ItemSummary.Update.With(po.RequestId, emptyLot.IPOFabricMasterGroupReceivingId).Exe();
            // A request id of 0 is refused: the lots of the receiving keep their totals.
            FabricInspectionLot.ItemSummary.Update.With(0, checkedLot.IPOFabricMasterGroupReceivingId).Exe();

            // Reads back the row the recompute wrote, through the same request and receiving pair.
            var summary = Summary(checkedLot);
            Assert.Equal(22m, summary.TotalWeight);
            Assert.Equal(135m, summary.TotalNet);
            Assert.Equal(150m, summary.TotalGross);
            Assert.Equal(150m, summary.ActualQtyChecked);
            Assert.Equal(3, summary.TotalErrorMajor);
            Assert.Equal(2m, summary.TotalQuantityMajor);
            Assert.Equal(0.1m, summary.TotalPercentMajor);
            // 3 major defects * 36 * 91.44 over (120 / 100 * 39.37 * 150): the shortest roll's end meter.
            Assert.Equal(1.3935m, Math.Round(summary.AvgDefectMajor.Value, 4));
            Assert.Equal(0.75m, summary.TotalAvgDefectMajor);
            Assert.Equal(1, summary.TotalRollPass);

            // A lot without appearance tests gets null totals rather than zeros, so readers of the
            // summary must handle nulls.
            var empty = Summary(emptyLot);
            Assert.Null(empty.TotalGross);
            Assert.Null(empty.TotalPercentMajor);
            Assert.Null(empty.AvgDefectMajor);
        }

        /// <summary>
        /// Builds two lots of one request, with one roll on a pallet, one without a pallet and a
        /// third roll on the other lot. It then reads rolls, defects, error samples and a roll's
        /// location history through their queries.
        /// </summary>
        [Fact]
        public void Rolls_of_a_lot_are_listed_with_their_pallet_defects_and_moves()
        {
            var po = NewPo(701, "60");
            var lot = Receiving(po, "L60-1");
            var otherLot = Receiving(po, "L60-2");
            var pallet = Insert(new Pallet { CompanyId = 701, PalletName = "P60" });
            var first = Roll(po, lot, "60-1", pallet.PalletId);
            var second = Roll(po, lot, "60-2");
            Roll(po, otherLot, "60-3");

            var query = new Testing.Query { CompanyId = 701, IPOFabricMasterGroupInspectionRequestId = po.RequestId, IPOFabricMasterGroupReceivingId = lot.IPOFabricMasterGroupReceivingId };
            // PrepairAndGet runs the query and fills Total. The receiving filter leaves out the
            // roll of otherLot, and the roll inserted later comes first.
            var rolls = query.PrepairAndGet();
            Assert.Equal(new[] { second.Key, first.Key }, rolls.Select(r => r.Key));
            // The roll inserted with pallet 0 still appears with a null pallet name, so rolls
            // without a pallet are not dropped by the pallet join.
            Assert.Equal(new[] { null, "P60" }, rolls.Select(r => r.PalletName));
            Assert.Equal(2, query.Total);
            // Without the receiving the query does not run at all; the DataSource has no such condition.
            var byRequest = new Testing.Query { CompanyId = 701, IPOFabricMasterGroupInspectionRequestId = po.RequestId };
            Assert.Empty(byRequest.PrepairAndGet());
            Assert.Equal(0, byRequest.Total);
            // The DataSource filters by request only, so it returns all three rolls across both
            // lots.
            Assert.Equal(3, new Testing.DataSource { CompanyId = 701, IPOFabricMasterGroupInspectionRequestId = po.RequestId }.PrepairAndGet().Count);

            var position = Insert(new IpoFabricDefectPosition { CompanyId = 701, KindOfDefect = IpoKindOfDefect.Position, Name = "Edge" });
            var density = Insert(new IpoFabricDefectDensity { CompanyId = 701, KindOfDefect = IpoKindOfDefect.Density, Name = "Dense" });
            var hole = Insert(new IpoFabricDefectDetail { CompanyId = 701, FabricDefectTypeId = 701, Code = "H1", Description = "Hole" });
            var stain = Insert(new IpoFabricDefectDetail { CompanyId = 701, FabricDefectTypeId = 701, Code = "S1", Description = "Stain" });
            // Local helper that fixes company, lot, position and density for every defect. The
            // density row's key is read from its FabricDefectPositionId field.
            IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect Defect(Testing roll, IpoFabricDefectDetail detail, int major, bool sample) => Insert(new IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect
            {
                CompanyId = 701, IPOFabricMasterGroupInspectionRequestAppearanceTestingId = roll.Key, IPOFabricMasterGroupInspectionRequestLOTId = lot.IPOFabricMasterGroupInspectionRequestLOTId,
                FabricDefectDetailId = detail.FabricDefectDetailId, Major = major, FabricDefectPositionId = position.FabricDefectPositionId,
                FabricDefectPositionId_Density = density.FabricDefectPositionId, SampleError = sample,
            });
            var holeDefect = Defect(first, hole, 2, false);
            var stainDefect = Defect(first, stain, 1, true);
            Defect(second, hole, 3, false);

            // GetDetails by roll key returns only the first roll's two defects, the later-inserted
            // stain first. Each row carries the defect code and description, the position and
            // density names, and the request and receiving ids of the roll.
            var defects = new IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect().GetDetails(first.Key);
            Assert.Equal(new[] { "S1 Stain 1", "H1 Hole 2" }, defects.Select(d => $"{d.FabricDefectDetailCode} {d.FabricDefectDetailDescription} {d.Major}"));
            Assert.All(defects, d => Assert.Equal(("Edge", "Dense", po.RequestId, lot.IPOFabricMasterGroupReceivingId),
                (d.FabricDefectPositionName, d.FabricDefectPositionName_Density, d.IPOFabricMasterGroupInspectionRequestId, d.IPOFabricMasterGroupReceivingId)));
            // The hole defects share the receiving but not the flag, so filtering on SampleError
            // leaves only the stain.
            var samples = new IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect.Query { IPOFabricMasterGroupReceivingId = lot.IPOFabricMasterGroupReceivingId, SampleError = true }.PrepairAndGet();
            Assert.Equal(stainDefect.Key, samples.Single().Key);
            // DetailIds is filled with roll keys here, and all three defects of both rolls come
            // back.
            Assert.Equal(3, new IpoFabricMasterGroupInspectionRequestAppearanceTestingDefect.Query { DetailIds = new List<int> { first.Key, second.Key } }.PrepairAndGet().Count);

            // The error sample query by defect key returns one row joining the defect's detail,
            // its position and its request id.
            var sample = new ForErrorSample.Query { IPOFabricMasterGroupInspectionRequestAppearanceTestingDefectId = holeDefect.Key }.PrepairAndGet().Single();
            Assert.Equal(("H1", "Hole", "Edge", po.RequestId), (sample.FabricDefectDetailCode, sample.FabricDefectDetailDescription, sample.FabricDefectPositionName, sample.IPOFabricMasterGroupInspectionRequestId));

            var binA = Location(701, "A-60");
            var binB = Location(701, "B-60");
            var binC = Location(701, "C-60");
            // Local helper that records a move of the first roll between two bins, on the same
            // pallet both sides, stamped with the current time.
            IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory Move(WarehouseLocation from, WarehouseLocation to, string reason) => Insert(new IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory
            {
                IPOFabricMasterGroupInspectionRequestAppearanceTestingId = first.Key, FromWarehouseLocationId = from.WarehouseLocationId, ToWarehouseLocationId = to.WarehouseLocationId,
                TransferReason = reason, CreatedDate = DateTime.Now, FromPalletId = pallet.PalletId, ToPalletId = pallet.PalletId,
            });
            Move(binA, binB, "Full");
            Move(binB, binC, "Inspection");
            // A reason over 500 characters is refused.
            var tooLong = Assert.Throws<Core.Exceptions.ValidatorException>(() => Move(binC, binA, new string('x', 501)));
            // PropertyName names the field that failed validation; 501 characters is one past the
            // limit that the comment above states.
            Assert.Equal("TransferReason", tooLong.PropertyName);

            // History of the first roll, later move first, with each bin's code shown as its
            // location name.
            var moves = new IpoFabricMasterGroupInspectionRequestAppearanceTestingLocationHistory.Query { IPOFabricMasterGroupInspectionRequestAppearanceTestingId = first.Key }.PrepairAndGet();
            Assert.Equal(new[] { "B-60 > C-60 Inspection", "A-60 > B-60 Full" }, moves.Select(m => $"{m.FromWarehouseLocationName} > {m.ToWarehouseLocationName} {m.TransferReason}"));
        }

        /// <summary>
        /// Three rolls of one request differ only in Printed: true, null and false. A roll of a
        /// second order has the same shape, and the request filter keeps it out of every list.
        /// </summary>
        [Fact]
        public void Roll_labels_carry_what_the_shop_floor_client_prints()
        {
            var po = NewPo(701, "61");
            // Three group details, two with pantone P1; the label expects the distinct pantones
            // once each, as "P1, P2".
            foreach (var (item, pantone) in new[] { (70161, "P1"), (70162, "P2"), (70163, "P1") })
            {
                Insert(new IpoFabricMasterGroupDetail { IPOFabricMasterGroupId = po.Group.IPOFabricMasterGroupId, IPOFabricItemId = item, Pantone = pantone });
            }

            var lot = Receiving(po, "L61");
            var printed = Roll(po, lot, "61-1", printed: true);
            var waiting = Roll(po, lot, "61-2");
            var failed = Roll(po, lot, "61-3", printed: false);
            var other = NewPo(701, "61b");
            Roll(other, Receiving(other, "L61b"), "61-9");

            // Local helper listing this request's printable rolls; with no ids the id list is
            // empty, and the unfiltered results below show that this applies no id filter.
            List<Testing.ForPrintRoll> Rolls(bool? printContinue, params int[] ids) => new Testing.ForPrintRoll.Query
            {
                IPOFabricMasterGroupInspectionRequestId = po.RequestId, PrintContinue = printContinue, AppearanceTestingIds = ids.ToList(),
            }.PrepairAndGet();
            // Continuing skips the printed roll; rolls named by id come whether printed or not; without continuing all come.
            Assert.Equal(new[] { "61-3", "61-2" }, Rolls(true).Select(r => r.RollNo));
            // When ids are named, only those rolls come back: 61-3 is unprinted but not named, so
            // it is left out.
            Assert.Equal(new[] { "61-2", "61-1" }, Rolls(true, printed.Key, waiting.Key).Select(r => r.RollNo));
            Assert.Equal(new[] { "61-3", "61-2", "61-1" }, Rolls(false).Select(r => r.RollNo));

            // Print data of the request itself, one row, shared by every label of the order.
            var request = new IpoFabricMasterGroupInspectionRequest.ForPrintRoll.Query { IPOFabricMasterGroupInspectionRequestId = po.RequestId }.PrepairAndGet().Single();
            // The ERP hands the data to the client through its hub, as JSON.
            var data = JsonConvert.DeserializeObject<Testing.ForPrintRoll.Data>(JsonConvert.SerializeObject(new Testing.ForPrintRoll.Data { Rolls = Rolls(true), Request = request }));

            // A GUID gives each run its own temp folder for the template and the printed labels.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "labels-" + Guid.NewGuid().ToString("N"))).FullName;
            var template = Path.Combine(folder, "template.xlsx");
            // Each placeholder text goes into column A of the template, one per row from row 1.
            // After printing, the label must hold the roll's value in the same row.
            var placeholders = new[] { "IdQRCode", "RollNo", "IPOFabricMasterCode", "CustomerPartnerName", "LDCodeOption", "FabricSupplierCode", "FabricSupplierName", "ColorType", "Lot .LOT." };
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Sheet1");
                for (var i = 0; i < placeholders.Length; i++)
                {
                    sheet.Cells[i + 1, 1].Value = placeholders[i];
                }

                package.SaveAs(new FileInfo(template));
            }

            // The previous value is kept so it can be put back after the loop. The variable points
            // at the temp folder, and each roll printed to device "label-<roll>" is then read back
            // as label-<roll>.xlsx from that folder.
            var printDirectory = Environment.GetEnvironmentVariable("EXCEL_STUB_PRINT_DIR");
            Environment.SetEnvironmentVariable("EXCEL_STUB_PRINT_DIR", folder);
            foreach (var roll in data.Rolls)
            {
                new PrinterRoll { Template = template, PrintDevice = "label-" + roll.RollNo, ThrowEx = true, Roll = roll, Request = data.Request }.Print();
                using (var label = new ExcelPackage(new FileInfo(Path.Combine(folder, "label-" + roll.RollNo + ".xlsx"))))
                {
                    // Expected values in placeholder order: QR code, roll number, master code,
                    // customer name, LD code with shade band, supplier code and name, distinct
                    // pantones, and the lot label. Only the first two differ between rolls.
                    Assert.Equal(new[] { "QR-" + roll.RollNo, roll.RollNo, "IPO-61", "Customer 61", "LD61_B", "F-61", "Fabric 61", "P1, P2", "L61" },
                        placeholders.Select((_, i) => label.Workbook.Worksheets["Sheet1"].Cells[i + 1, 1].Text));
                }
            }

            // Puts back the value saved before printing, which may be null.
            Environment.SetEnvironmentVariable("EXCEL_STUB_PRINT_DIR", printDirectory);

            // The client's results: only the print result columns are written.
            new Testing.ForUpdatePrintResult { IPOFabricMasterGroupInspectionRequestAppearanceTestingId = waiting.Key, Printed = true }.Update();
            new Testing.ForUpdatePrintResult { IPOFabricMasterGroupInspectionRequestAppearanceTestingId = failed.Key, Printed = false, ErrorWhenPrint = "Paper out" }.Update();
            // The waiting roll is now printed, so continuing leaves only the failed roll, whose
            // Printed is still false.
            Assert.Equal("61-3", Rolls(true).Single().RollNo);
            // Raw read of both rolls, ordered by RollNo descending. The QR codes and roll numbers
            // are as Roll wrote them, the failed roll carries its error text, and the waiting
            // roll's null error shows as empty text.
            Assert.Equal(new[] { "QR-61-3 61-3 Paper out", "QR-61-2 61-2 " }, SqlServerReplacement.Rows(
                "SELECT IdQRCode, RollNo, ErrorWhenPrint FROM [ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.AppearanceTestings] WHERE IPOFabricMasterGroupInspectionRequestAppearanceTestingId IN (@p0, @p1) ORDER BY RollNo DESC",
                waiting.Key, failed.Key).Rows.Cast<System.Data.DataRow>().Select(r => $"{r[0]} {r[1]} {r[2]}"));
        }

        /// <summary>
        /// One lot is approved with appearance inspection passed and the other approved with it
        /// failed. The rolls are stocked, moved with their pallet, moved alone with a reason, and
        /// counted on their pallets.
        /// </summary>
        [Fact]
        public void Rolls_are_stocked_in_and_moved_with_their_pallet()
        {
            var po = NewPo(701, "62");
            // Approved, appearance passed and a stock-in date: only this lot's passing rolls are
            // expected to be stocked in.
            var passed = Receiving(po, "L62-1", l => { l.State = FabricInspectionLotStatus.Approved; l.AppearanceInps = true; l.StockInDate = new DateTime(2025, 3, 1); });
            // Approved but appearance failed: its roll is returned even though the roll's own
            // FinalResult is true.
            var rejected = Receiving(po, "L62-2", l => { l.State = FabricInspectionLotStatus.Approved; l.AppearanceInps = false; });
            var binA = Location(701, "A-62");
            var binB = Location(701, "B-62");
            var binC = Location(701, "C-62");
            var binD = Location(701, "D-62");
            // The pallet starts in bin A; the second pallet sits in bin D with no rolls, for the
            // empty bin view below.
            var pallet = Insert(new Pallet { CompanyId = 701, PalletName = "P62", WarehouseLocationId = binA.WarehouseLocationId });
            var emptyPallet = Insert(new Pallet { CompanyId = 701, PalletName = "P62-empty", WarehouseLocationId = binD.WarehouseLocationId });
            var good = Roll(po, passed, "62-1", pallet.PalletId, finalResult: true);
            var bad = Roll(po, passed, "62-2", pallet.PalletId, finalResult: false);
            var returned = Roll(po, rejected, "62-3", finalResult: true);

            // All three rolls of the request, later first, each with its receiving's lot label.
            var stock = new ForFabricStockin.Query { CompanyId = 701, IPOFabricMasterGroupInspectionRequestId = po.RequestId }.PrepairAndGet();
            Assert.Equal(new[] { returned.Key, bad.Key, good.Key }, stock.Select(r => r.Key));
            Assert.Equal(new[] { "L62-2", "L62-1", "L62-1" }, stock.Select(r => r.LOT));
            // A roll is "Stock In" only when both its lot's appearance result and its own
            // FinalResult passed. The failed roll of the passed lot and the roll of the failed lot
            // are both "Return to Supplier".
            Assert.Equal(new[] { "Return to Supplier", "Return to Supplier", "Stock In" }, stock.Select(r => r.Status));
            Assert.All(stock, r => Assert.Equal(("REQ-62", "IPO-62", "Customer 62", "Supplier 62", "F-62", "LD62_B"),
                (r.RequestCode, r.IPOFabricMasterCode, r.CustomerPartnerName, r.SupplierPartnerName, r.FabricSupplierCode, r.LDCodeOption)));
            // The returned roll was inserted without a pallet, so its pallet name is null.
            Assert.Equal(new[] { null, "P62", "P62" }, stock.Select(r => r.PalletName));

            // The pallet moves to bin B with its rolls.
            ForFabricStockin.UpdateInfo.UpdateWarehouseLocation(pallet.PalletId, binB.WarehouseLocationId).Exe();
            // Querying bin B returns both rolls of the moved pallet, so a roll's location follows
            // its pallet. The returned roll has no pallet and is not listed.
            var inB = new ForFabricStockin.Query { CompanyId = 701, WarehouseLocationId = binB.WarehouseLocationId }.PrepairAndGet();
            Assert.Equal(new[] { bad.Key, good.Key }, inB.Select(r => r.Key));
            Assert.All(inB, r => Assert.Equal("B-62", r.WarehouseLocationName));

            // A roll moved by hand needs a reason.
            var move = stock.First(r => r.Key == returned.Key);
            // The row from the stock list is changed in place and saved back through its own
            // Update.
            move.WarehouseLocationId = binC.WarehouseLocationId;
            // Changing the location without a TransferReason is refused, and the exception names
            // that field.
            var noReason = Assert.Throws<Core.Exceptions.ValidatorException>(() => move.Update());
            Assert.Equal("TransferReason", noReason.PropertyName);
            move.TransferReason = "Return area";
            move.Update();
            // Once a reason is set the move is saved, and a query by roll key shows bin C.
            Assert.Equal("C-62", new ForFabricStockin.Query { CompanyId = 701, IPOFabricMasterGroupInspectionRequestAppearanceTestingId = returned.Key }.PrepairAndGet().Single().WarehouseLocationName);

            // The pallet view lists the two rolls of P62 with their lot, the pallet's current bin
            // B and the order's LD code.
            var onPallet = new ForUpdateFabricStockin.Datasource { CompanyId = 701, ShowPallet = true, PalletId = pallet.PalletId }.PrepairAndGet();
            Assert.Equal(new[] { "62-2 L62-1 P62 B-62 LD62_B", "62-1 L62-1 P62 B-62 LD62_B" },
                onPallet.Select(r => $"{r.RollNo} {r.LOT} {r.PalletName} {r.WarehouseLocationName} {r.LDCodeOption}"));
            // A bin holding no rolls shows its pallet on a row of its own; a pallet view without a pallet lists nothing.
            Assert.Equal("62-3", new ForUpdateFabricStockin.Datasource { CompanyId = 701, ShowLocation = true, WarehouseLocationId = binC.WarehouseLocationId }.PrepairAndGet().Single().RollNo);
            // Bin D holds only the empty pallet, so the view returns one row numbered 1 with the
            // pallet's id and name and a null roll number.
            var emptyBin = new ForUpdateFabricStockin.Datasource { CompanyId = 701, ShowLocation = true, WarehouseLocationId = binD.WarehouseLocationId }.PrepairAndGet().Single();
            Assert.Equal((1, emptyPallet.PalletId, "P62-empty", null), (emptyBin.Row, emptyBin.PalletId, emptyBin.PalletName, emptyBin.RollNo));
            Assert.Empty(new ForUpdateFabricStockin.Datasource { CompanyId = 701, ShowPallet = true }.PrepairAndGet());

            // Deltas add to the pallet's TotalRolls: 2 + 1 = 3, and the pallet is not empty. The
            // loose pallet goes up by 1 and back down by 1 to 0. The third argument is null in
            // every call.
            PalletItem.UpdateDeltaTotalRolls(pallet.PalletId, 2, null);
            PalletItem.UpdateDeltaTotalRolls(pallet.PalletId, 1, null);
            var loose = Insert(new Pallet { CompanyId = 701, PalletName = "P62-loose" });
            PalletItem.UpdateDeltaTotalRolls(loose.PalletId, 1, null);
            PalletItem.UpdateDeltaTotalRolls(loose.PalletId, -1, null);
            Assert.Equal((3, false), Rolls(pallet.PalletId));
            // A pallet without a location is empty once its last roll is taken off.
            Assert.Equal((0, true), Rolls(loose.PalletId));
        }

        private static (int, bool) Rolls(int palletId)
        {
            // Reads the pallet's status by key. IsEmpty is nullable, and comparing it with true
            // makes null count as not empty.
            var pallet = new PalletStatus { PalletId = palletId }.GetOneByKey();
            return (pallet.TotalRolls, pallet.IsEmpty == true);
        }

        /// <summary>
        /// Two lots get one record of each physical test; the second lot is flagged as sent to the
        /// QA lab. Reads per lot check that each DataSource filters by lot and joins its catalogue
        /// names.
        /// </summary>
        [Fact]
        public void Physical_and_lab_test_records_are_read_per_lot()
        {
            var po = NewPo(701, "63");
            var lot = Receiving(po, "L63-1").Key;
            var retestLot = Receiving(po, "L63-2", l => l.Physical_SentToQALab = true).Key;
            foreach (var id in new[] { lot, retestLot })
            {
                // Values differ between the lots, with FinalResult true only for the first lot and
                // shrinkage -2.5 against 1, so the single rows read back show which lot's record
                // came back.
                Insert(new FabricInspectionChecking { IPOFabricMasterGroupInspectionRequestLOTId = id, FabricInspectionType = FabricInspectionType.Colorfastness, FinalResult = id == lot });
                Insert(new FabricInspectionCrocking { IPOFabricMasterGroupInspectionRequestLOTId = id, FinalResult = true });
                Insert(new FabricInspectionShrinkage { IPOFabricMasterGroupInspectionRequestLOTId = id, LengthPercent = id == lot ? -2.5m : 1m });
                Insert(new FabricInspectionSkewing { IPOFabricMasterGroupInspectionRequestLOTId = id, SkewingLength = 1.5m });
            }

            var printing = Insert(new FabricInspectionChecking { IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionType = FabricInspectionType.Printingtest });
            // The first lot has a colorfastness and a printing checking; the type filter on the
            // next line narrows it to colorfastness.
            Assert.Equal(2, new FabricInspectionChecking.Datasource { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet().Count);
            Assert.True(new FabricInspectionChecking.Datasource { IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionType = FabricInspectionType.Colorfastness }.PrepairAndGet().Single().FinalResult);
            Assert.Single(new FabricInspectionCrocking.DataSource { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet());
            Assert.Equal(-2.5m, new FabricInspectionShrinkage.DataSource { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet().Single().LengthPercent);
            Assert.Single(new FabricInspectionSkewing.DataSource { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet());

            // A gray scale grade with DisplayOrder 2, joined by the checking details and results
            // below.
            var grade4 = Insert(new Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs.GrayScale { CompanyId = 701, GrayScaleName = "4-5", DisplayOrder = 2 });
            Insert(new FabricInspectionCheckingDetail { IPOFabricMasterGroupInspectionRequestLOT_CheckingId = printing.Key, GrayScaleId = grade4.GrayScaleId, RollRequest = "1" });
            Insert(new FabricInspectionCheckingDetail { IPOFabricMasterGroupInspectionRequestLOT_CheckingId = printing.Key, ValueDecimal = 3.5m, RollRequest = "2" });
            // The detail without a grade shows an empty grade name and DisplayOrder 0; the later
            // detail comes first.
            Assert.Equal(new[] { "2  0", "1 4-5 2" }, new FabricInspectionCheckingDetail.DataSource { IPOFabricMasterGroupInspectionRequestLOT_CheckingId = printing.Key }
                .PrepairAndGet().Select(d => $"{d.RollRequest} {d.GrayScaleName} {d.DisplayOrder}"));
            Insert(new FabricInspectionCheckingResult { IPOFabricMasterGroupInspectionRequestLOT_CheckingId = printing.Key, GrayScaleId = grade4.GrayScaleId, Result = true });
            Assert.Equal("4-5", new FabricInspectionCheckingResult.DataSource { IPOFabricMasterGroupInspectionRequestLOT_CheckingId = printing.Key }.PrepairAndGet().Single().GrayScaleName);

            var criterion = Insert(new FabricInspection { CompanyId = 701, FabricInspectionType = FabricInspectionType.Weight, UnitOfMeasurementId = 1 });
            var gsm = Insert(new FabricInspectionDetail { CompanyId = 701, FabricInspectionId = criterion.FabricInspectionId, Name = "GSM" });
            var standard = Insert(new QualityAgreementStandardDetail
            {
                CompanyId = 701, FabricInspectionId = criterion.FabricInspectionId, FabricInspectionDetailId = gsm.FabricInspectionDetailId, FromToleranceInch = "1/4", ToToleranceInch = "1/2", Result = true,
            });
            // The second lot's twisting has no standard, and the lot filter keeps it out of the
            // single row read back.
            var twisting = Insert(new FabricInspectionTwisting { IPOFabricMasterGroupInspectionRequestLOTId = lot, QualityAgreementStandardDetailId = standard.QualityAgreementStandardDetailId, Twisting_Value = 0.3m });
            Insert(new FabricInspectionTwisting { IPOFabricMasterGroupInspectionRequestLOTId = retestLot });
            var twist = new FabricInspectionTwisting.Query { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet().Single();
            // Tolerances and result come from the quality standard the twisting points to.
            Assert.Equal(("1/4", "1/2", true), (twist.FromToleranceInch, twist.ToToleranceInch, twist.Result));
            Insert(new FabricInspectionTwistingDetail { IPOFabricMasterGroupInspectionRequestLOT_TwistingId = twisting.Key, Twisting_Value = 0.2m });
            Insert(new FabricInspectionTwistingDetail { IPOFabricMasterGroupInspectionRequestLOT_TwistingId = twisting.Key, Twisting_Value = 0.4m });
            // Twisting details of the one twisting, later first.
            Assert.Equal(new[] { 0.4m, 0.2m }, new FabricInspectionTwistingDetail.Query { IPOFabricMasterGroupInspectionRequestLOT_TwistingId = twisting.Key }
                .PrepairAndGet().Select(d => d.Twisting_Value.Value));

            // The second lot's weight record has no average, and the lot filter returns only the
            // first lot's 178.
            var weight = Insert(new FabricInspectionWeight { IPOFabricMasterGroupInspectionRequestLOTId = lot, WeightStandard = 180m, WeightAverage = 178m });
            Insert(new FabricInspectionWeight { IPOFabricMasterGroupInspectionRequestLOTId = retestLot, WeightStandard = 180m });
            Assert.Equal(178m, new FabricInspectionWeight.DataSource { IPOFabricMasterGroupInspectionRequestLOTId = lot }.PrepairAndGet().Single().WeightAverage);
            // Each weight is stored both as a plain detail and as a dynamic detail tied to the GSM
            // criterion detail, so each list counts 2.
            foreach (var grams in new[] { 177m, 179m })
            {
                Insert(new FabricInspectionWeightDetail { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key, Weight = grams });
                Insert(new FabricInspectionWeightDynamicDetail { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key, FabricInspectionDetailId = gsm.FabricInspectionDetailId, Weight = grams });
            }

            Insert(new FabricInspectionWeightDynamicResult { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key, FabricInspectionDetailId = gsm.FabricInspectionDetailId, WeightAverage = 178m, Result = true });
            Assert.Equal(2, new FabricInspectionWeightDetail.DataSource { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key }.PrepairAndGet().Count);
            Assert.Equal(2, new FabricInspectionWeightDynamicDetail.DataSource { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key }.PrepairAndGet().Count);
            Assert.True(new FabricInspectionWeightDynamicResult.DataSource { IPOFabricMasterGroupInspectionRequestLOT_WeightId = weight.Key }.PrepairAndGet().Single().Result);

            // The lot's results per criterion: the detail's name through the standard, and whether its retest lot went to the lab.
            Insert(new FabricInspectionResult
            {
                IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionType = FabricInspectionType.Weight, QualityAgreementStandardDetailId = standard.QualityAgreementStandardDetailId,
                Result = false, SentAgain = true, IPOFabricMasterGroupInspectionRequestLOTId_Again = retestLot,
            });
            // The Twisting result is inserted so that the type filter below is seen to leave it
            // out.
            Insert(new FabricInspectionResult { IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionType = FabricInspectionType.Shrinkage, Result = true });
            Insert(new FabricInspectionResult { IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionType = FabricInspectionType.Twisting, Result = true });
            var results = new FabricInspectionResult.DataSource
            {
                IPOFabricMasterGroupInspectionRequestLOTId = lot, FabricInspectionTypes = new List<byte> { (byte)FabricInspectionType.Weight, (byte)FabricInspectionType.Shrinkage },
            }.PrepairAndGet();
            // Shrinkage has no standard, so its detail name and lab flag are empty. Weight gets
            // "GSM" through its standard, and True from the Physical_SentToQALab flag of the lot
            // named in IPOFabricMasterGroupInspectionRequestLOTId_Again. The Shrinkage row,
            // inserted later, comes first.
            Assert.Equal(new[] { "Shrinkage  ", "Weight GSM True" }, results.Select(r => $"{r.FabricInspectionType} {r.FabricInspectionDetailName} {r.Physical_SentToQALab}"));
        }

        /// <summary>
        /// Criteria, their details and inspection stations are inserted for company 703, with one
        /// criterion for 704 to check the company filter.
        /// </summary>
        [Fact]
        public void Inspection_catalogues_are_listed_per_company()
        {
            var grams = Insert(new Core.Business.Entities.ERP.Configs.UnitOfMeasurement { CompanyId = 703, Name = "g/m2", UnitType = Core.Business.Entities.ERP.Configs.UnitOfMeasurement.UnitTypes.Decimal });
            var weight = Insert(new FabricInspection { CompanyId = 703, FabricInspectionType = FabricInspectionType.Weight, UnitOfMeasurementId = grams.UnitOfMeasurementId, Activated = true });
            var shrinkage = Insert(new FabricInspection { CompanyId = 703, FabricInspectionType = FabricInspectionType.Shrinkage, UnitOfMeasurementId = grams.UnitOfMeasurementId, Activated = false });
            // Same kind and unit as the 703 weight criterion, but for company 704: it must not
            // show in any 703 list.
            Insert(new FabricInspection { CompanyId = 704, FabricInspectionType = FabricInspectionType.Weight, UnitOfMeasurementId = grams.UnitOfMeasurementId, Activated = true });
            // A criterion needs its kind.
            var noKind = Assert.Throws<Core.Exceptions.ValidatorException>(() => Insert(new FabricInspection { CompanyId = 703, UnitOfMeasurementId = grams.UnitOfMeasurementId }));
            // The insert without a type is refused, and the exception names FabricInspectionType.
            Assert.Equal("FabricInspectionType", noKind.PropertyName);

            // The Activated filter leaves only the weight criterion; its type name, unit name and
            // unit type are joined in.
            var active = new FabricInspection.DataSource { CompanyId = 703, Activated = true }.PrepairAndGet().Single();
            Assert.Equal((weight.FabricInspectionId, "Weight", "g/m2", Core.Business.Entities.ERP.Configs.UnitOfMeasurement.UnitTypes.Decimal),
                (active.FabricInspectionId, active.FabricInspectionTypeName, active.UnitOfMeasurementName, active.UnitType));
            // Without the Activated filter both 703 criteria come back, and the 704 one does not.
            Assert.Equal(2, new FabricInspection.DataSource { CompanyId = 703 }.PrepairAndGet().Count);

            Insert(new FabricInspectionDetail { CompanyId = 703, FabricInspectionId = weight.FabricInspectionId, Name = "GSM", Activated = true });
            Insert(new FabricInspectionDetail { CompanyId = 703, FabricInspectionId = shrinkage.FabricInspectionId, Name = "Length", Activated = true });
            Insert(new FabricInspectionDetail { CompanyId = 703, FabricInspectionId = shrinkage.FabricInspectionId, Name = "Width", Activated = false });
            // The type filter matches through the detail's criterion: of the shrinkage details
            // only the active "Length" remains, with the criterion's name joined in.
            var details = new FabricInspectionDetail.Query { CompanyId = 703, FabricInspectionType = FabricInspectionType.Shrinkage, Activated = true }.PrepairAndGet();
            Assert.Equal("Length Shrinkage", $"{details.Single().Name} {details.Single().FabricInspectionName}");
            // With only the company filter all three 703 details come back, active or not.
            Assert.Equal(3, new FabricInspectionDetail.Query { CompanyId = 703 }.PrepairAndGet().Count);

            Insert(new FabricInspectionStation { CompanyId = 703, InspectionStation = InspectionTypes.APPEARANCE_INSPECTION, SamplingStandard = 10m, CutTestQty = 1.5m });
            Insert(new FabricInspectionStation { CompanyId = 703, InspectionStation = InspectionTypes.COLOR_SHADE, SamplingStandard = 100m });
            // The "0.##" format drops trailing zeros, so 100m prints "100". Station names come
            // from the InspectionTypes values, and the later station comes first.
            Assert.Equal(new[] { "ColorShade 100", "Appearance Insp 10" }, new FabricInspectionStation.DataSource { CompanyId = 703 }.PrepairAndGet()
                .Select(st => $"{st.InspectionStationName} {st.SamplingStandard:0.##}"));
        }

        /// <summary>
        /// The Update class also serves as the query for the summary row. Single requires exactly
        /// one lot row per request and receiving pair.
        /// </summary>
        private static FabricInspectionLot.ItemSummary Summary(Lot lot)
        {
            return new FabricInspectionLot.ItemSummary.Update
            {
                IPOFabricMasterGroupInspectionRequestId = lot.IPOFabricMasterGroupInspectionRequestId, IPOFabricMasterGroupReceivingId = lot.IPOFabricMasterGroupReceivingId,
            }.PrepairAndGet().Single();
        }
    }
}
