using Core.Business.Entities.ERP.TrimPO;
using Xunit;
using State = Core.Business.Entities.ERP.TrimPO.IpoTrimMasterGroupReceiving.InspectionState;
using Report = Core.Business.Entities.ERP.TrimPO.IpoTrimMasterGroupReceiving.ForTrimInspectionReport;

namespace Core.Tests.Erp
{
    /// <summary>Job 66: what a trim receiving shows for each inspection station (physical, metal detection, testing).</summary>
    public class TrimReceivingStationTests
    {
        /// <summary>
        /// Done gives PASS only for a passed result; Doing and Waiting give Waiting; a station not started shows
        /// Waiting only if it is the first one switched on; Close shows nothing.
        /// </summary>
        [Fact]
        public void Report_result_per_station_follows_state_and_first_enabled_station()
        {
            var done = new Report
            {
                PhysicalInspection = true, PhysicalInspection_State = State.Done, PhysicalInspection_Result = true,
                MetaDetection = true, MetaDetection_State = State.Done,
                TestingForStockin = true, TestingForStockin_State = State.Doing, TestingForStockin_Result = true,
            };
            Assert.Equal("PASS", done.PhysicalResultForReport);
            Assert.Equal("FAIL", done.MetaDetectionResultForReport);
            Assert.Equal("Waiting", done.TestingForStockinResultForReport);

            // Physical is off, so metal detection is the first station.
            var notStarted = new Report { PhysicalInspection = false, PhysicalInspection_State = State.Close, MetaDetection = true, TestingForStockin = true };
            Assert.Equal(string.Empty, notStarted.PhysicalResultForReport);
            Assert.Equal("Waiting", notStarted.MetaDetectionResultForReport);
            Assert.Equal(string.Empty, notStarted.TestingForStockinResultForReport);

            // No station switched on: none is first.
            var none = new Report { TestingForStockin_State = State.Waiting };
            Assert.Equal(string.Empty, none.PhysicalResultForReport);
            Assert.Equal("Waiting", none.TestingForStockinResultForReport);
        }

        /// <summary>
        /// While a station is Doing or Waiting its status is Waiting whatever result is stored; after that a pass
        /// sends the trim on, a fail returns it, and no result still waits. The state name hides Waiting.
        /// </summary>
        [Fact]
        public void Station_status_waits_while_doing_then_follows_the_result()
        {
            var inProgress = new IpoTrimMasterGroupReceiving
            {
                PhysicalInspection_State = State.Doing, PhysicalInspection_Result = true,
                MetaDetection_State = State.Waiting, MetaDetection_Result = false,
                TestingForStockin_State = State.Done,
            };
            Assert.Equal("Waiting", inProgress.PhysicalInspection_Status);
            Assert.Equal("Waiting", inProgress.MetaDetection_Status);
            Assert.Equal("Waiting", inProgress.TestingForStockin_Status);

            var finished = new IpoTrimMasterGroupReceiving
            {
                PhysicalInspection_State = State.Done, PhysicalInspection_Result = true,
                MetaDetection_State = State.Close, MetaDetection_Result = false,
            };
            Assert.Equal("Sent to next step", finished.PhysicalInspection_Status);
            Assert.Equal("Return to Supplier", finished.MetaDetection_Status);

            Assert.Equal("Done", finished.PhysicalInspection_StateName);
            Assert.Equal(string.Empty, inProgress.MetaDetection_StateName);
        }
    }
}
