using System;
using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Xunit;
using Report = Core.Business.Entities.ERP.Inspections.FabricInspectionLot.ForFabricInspectionReport;

namespace Core.Tests.Erp
{
    /// <summary>Job 58: a fabric lot's pass/fail and the decision to return a lot or roll to the supplier.</summary>
    public class FabricLotVerdictTests
    {
        /// <summary>
        /// The review verdict wins; otherwise the lot is undecided while a required test has no result, and passes
        /// only when every required test passed (a test not required counts as passed). Both views of a lot.
        /// </summary>
        [Fact]
        public void Final_inspection_is_the_review_verdict_else_all_required_tests()
        {
            // review, forAppearance, appearance, forPhysical, physical => final
            var cases = new (bool? review, bool forApp, bool? app, bool forPhy, bool? phy, bool? final)[]
            {
                (false, true, true, true, true, false),
                (null, true, null, false, true, null),
                (null, false, true, true, null, null),
                (null, true, true, false, false, true),
                (null, false, null, true, true, true),
                (null, true, true, true, false, false),
                (null, true, false, false, null, false),
                (null, false, null, false, null, true),
            };
            foreach (var c in cases)
            {
                var report = new Report { ReviewPhycicalTest = c.review, ForApperance = c.forApp, AppearanceInps = c.app, ForPhysical = c.forPhy, PhysicalInps = c.phy };
                var stockin = new ForFabricStockin { ReviewPhycicalTest = c.review, ForApperance = c.forApp, AppearanceInps = c.app, ForPhysical = c.forPhy, PhysicalInps = c.phy };
                Assert.True(c.final == report.FinalInpsDisplay, "report " + c);
                Assert.True(c.final == stockin.FinalInpsDisplay, "stock-in " + c);
            }

            Assert.Equal("FAIL", new Report { ForPhysical = true, PhysicalInps = false }.FinalInpsDisplay_PassFail);
            Assert.Equal(string.Empty, new Report { ForPhysical = true }.FinalInpsDisplay_PassFail);
        }

        /// <summary>
        /// A commercial pass decision overrides the inspection; the lot goes back only on an explicit fail. The
        /// stock-in view answers only for an approved lot.
        /// </summary>
        [Fact]
        public void Lot_returns_to_supplier_on_a_failed_commercial_or_final_result()
        {
            var failed = new Report { ForPhysical = true, PhysicalInps = false };
            Assert.True(failed.ReturnToSupplier);
            failed.CommercialPass = true;
            Assert.False(failed.ReturnToSupplier);
            Assert.True(new Report { ForPhysical = true, PhysicalInps = true, CommercialPass = false }.ReturnToSupplier);
            Assert.False(new Report { ForPhysical = true }.ReturnToSupplier);

            var stockin = new ForFabricStockin { ForPhysical = true, PhysicalInps = false };
            Assert.Null(stockin.ReturnToSupplier);
            stockin.State = FabricInspectionLotStatus.Approved;
            Assert.True(stockin.ReturnToSupplier);
            stockin.CommercialPass = true;
            Assert.False(stockin.ReturnToSupplier);
            Assert.True(new ForFabricStockin { State = FabricInspectionLotStatus.Approved, ForPhysical = true, PhysicalInps = true, CommercialPass = false }.ReturnToSupplier);
            Assert.False(new ForFabricStockin { State = FabricInspectionLotStatus.Approved, ForPhysical = true }.ReturnToSupplier);
        }

        /// <summary>
        /// A roll goes back when its final result failed and stays undecided without one; in the stock-in view only
        /// once its lot is approved.
        /// </summary>
        [Fact]
        public void Roll_returns_to_supplier_on_a_failed_final_result()
        {
            Assert.True(new IpoFabricMasterGroupInspectionRequestAppearanceTesting { FinalResult = false }.ReturnToSupplier);
            Assert.False(new IpoFabricMasterGroupInspectionRequestAppearanceTesting { FinalResult = true }.ReturnToSupplier);
            Assert.Null(new IpoFabricMasterGroupInspectionRequestAppearanceTesting().ReturnToSupplier);

            Assert.True(new ForFabricStockin { State = FabricInspectionLotStatus.Approved, FinalResult = false }.ReturnRollToSupplier);
            Assert.False(new ForFabricStockin { State = FabricInspectionLotStatus.Approved, FinalResult = true }.ReturnRollToSupplier);
            Assert.Null(new ForFabricStockin { State = FabricInspectionLotStatus.Approved }.ReturnRollToSupplier);
            Assert.Null(new ForFabricStockin { FinalResult = false }.ReturnRollToSupplier);
        }

        /// <summary>A return of the lot or the roll wins over a stock-in date; otherwise the date decides.</summary>
        [Fact]
        public void Stockin_status_puts_a_return_before_the_stockin_date()
        {
            var date = new DateTime(2026, 3, 1);
            var approved = FabricInspectionLotStatus.Approved;
            Assert.Equal("Return to Supplier", new ForFabricStockin { State = approved, ForPhysical = true, PhysicalInps = false, StockInDate = date }.Status);
            Assert.Equal("Return to Supplier", new ForFabricStockin { State = approved, FinalResult = false, StockInDate = date }.Status);
            Assert.Equal("Waiting Stock In", new ForFabricStockin { State = approved }.Status);
            // Not yet approved: no return decision, so a failed roll with a date counts as stocked in.
            Assert.Equal("Stock In", new ForFabricStockin { FinalResult = false, StockInDate = date }.Status);
        }

        /// <summary>Job 63: a physical test's retest result, when there is one, replaces its first result.</summary>
        [Fact]
        public void Physical_result_overall_is_the_retest_when_set()
        {
            Assert.False(new FabricInspectionResult { FinalResult = true, RetestResult = false }.OverallResult);
            Assert.True(new FabricInspectionResult { FinalResult = false, RetestResult = true }.OverallResult);
            Assert.False(new FabricInspectionResult { FinalResult = false }.OverallResult);
            Assert.Null(new FabricInspectionResult().OverallResult);
        }
    }
}
