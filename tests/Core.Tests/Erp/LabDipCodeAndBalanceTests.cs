using Core.Business.Entities.ERP.Inspections;
using Core.Business.Entities.ERP.IPO;
using Core.Business.Entities.ERP.TrimPO;
using Xunit;

namespace Core.Tests.Erp
{
    /// <summary>The lab-dip code shown for a fabric or trim line, and the balance columns.</summary>
    public class LabDipCodeAndBalanceTests
    {
        /// <summary>
        /// The master group, the trim list line and the stock-in roll show the code_option only when both parts are
        /// there (null, null and empty otherwise); the lot and request views always join the two with "_".
        /// </summary>
        [Fact]
        public void LDCodeOption_joins_code_and_shadeband_per_view()
        {
            Assert.Equal("L1_B", new IpoFabricMasterGroup { LDCode = "L1", LDShadeband = "B" }.LDCodeOption);
            Assert.Null(new IpoFabricMasterGroup { LDCode = "L1" }.LDCodeOption);
            Assert.Null(new IpoFabricMasterGroup { LDCode = "", LDShadeband = "B" }.LDCodeOption);

            Assert.Equal("A12_B", new IpoTrimItemForList { LDCode = "A12", LDShadeband = "B" }.LDCodeOption);
            Assert.Null(new IpoTrimItemForList { LDShadeband = "B" }.LDCodeOption);

            Assert.Equal("L1_B", new ForUpdateFabricStockin { LDCode = "L1", LDShadeband = "B" }.LDCodeOption);
            Assert.Equal(string.Empty, new ForUpdateFabricStockin { LDCode = "L1" }.LDCodeOption);

            Assert.Equal("A1_", new FabricInspectionLot { LDCode = "A1" }.LDCodeOption);
            Assert.Equal("A1_", new FabricInspectionLot.ForFabricInspectionReport { LDCode = "A1" }.LDCodeOption);
            Assert.Equal("_B", new FabricInspectionLot.ForColorShadeEvaluationRequest { LDShadeband = "B" }.LDCodeOption);
            Assert.Equal("A1_B", new IpoFabricMasterGroupInspectionRequest { LDCode = "A1", LDShadeband = "B" }.LDCodeOption);
            Assert.Equal("_", new IpoFabricMasterGroupInspectionRequest.ForPrintRoll().LDCodeOption);
        }

        /// <summary>
        /// Balance is checked minus arrived; a negative balance shows in parentheses without its sign, zero and
        /// positive as they are, an unknown one as empty.
        /// </summary>
        [Fact]
        public void Balance_is_checked_minus_arrived_and_shows_shortfall_in_parentheses()
        {
            var shortfall = new FabricInspectionLot.ForColorShadeEvaluationRequest { ActualQtyChecked = 95, TotalQtyArrived = 100 };
            Assert.Equal(-5, shortfall.Balance);
            Assert.Equal("(5)", shortfall.DisplayBalance);
            Assert.Equal("3", new FabricInspectionLot.ForColorShadeEvaluationRequest { ActualQtyChecked = 103, TotalQtyArrived = 100 }.DisplayBalance);
            var unknown = new FabricInspectionLot.ForColorShadeEvaluationRequest { ActualQtyChecked = 95 };
            Assert.Null(unknown.Balance);
            Assert.Equal(string.Empty, unknown.DisplayBalance);

            var request = new IpoFabricMasterGroupInspectionRequest { ActualQtyChecked = 95, TotalQtyArrived = 100, Balance = 0 };
            Assert.Equal(-5, request.BalanceForAppearanceTesting);
            Assert.Equal("(5)", request.DisplayBalanceForAppearanceTesting);
            Assert.Equal("0", request.DisplayBalance);
            request.Balance = -2;
            Assert.Equal("(2)", request.DisplayBalance);

            Assert.Equal("(12)", new IpoTrimMasterGroupReceiving.ForStockIn { Balance = -12 }.BalanceDisplay);
            Assert.Equal("0", new IpoTrimMasterGroupReceiving.ForStockIn { Balance = 0 }.BalanceDisplay);
            Assert.Equal(string.Empty, new IpoTrimMasterGroupReceiving.ForStockIn().BalanceDisplay);
        }
    }
}
