using System;
using Core.Business.Entities.ERP.IPO;
using Xunit;

namespace Core.Tests.Erp
{
    /// <summary>A fabric lot's pass/fail and the decision to return a lot or roll to the supplier.</summary>
    public class FabricLotVerdictTests
    {
        /// <summary>
        /// The review verdict wins; otherwise the lot is undecided while a required test has no result, and passes
        /// only when every required test passed (a test not required counts as passed). The stock-in view of a lot (the
        /// report view is read from the database in ReceivingInspectionTests).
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
                var stockin = new ForFabricStockin { ReviewPhycicalTest = c.review, ForApperance = c.forApp, AppearanceInps = c.app, ForPhysical = c.forPhy, PhysicalInps = c.phy };
                Assert.True(c.final == stockin.FinalInpsDisplay, "stock-in " + c);
            }
        }

        /// <summary>
        /// A commercial pass decision overrides the inspection; the lot goes back only on an explicit fail. The
        /// stock-in view answers only for an approved lot.
        /// </summary>
        [Fact]
        public void Lot_returns_to_supplier_on_a_failed_commercial_or_final_result()
        {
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
        /// In the stock-in view a roll goes back when its final result failed and stays undecided without one, only
        /// once its lot is approved.
        /// </summary>
        [Fact]
        public void Roll_returns_to_supplier_on_a_failed_final_result()
        {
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
    }
}
