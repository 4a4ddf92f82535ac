using System.Collections.Generic;
using Xunit;
using Query = Core.Business.Entities.ERP.IPO.IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll.Query;

namespace Core.Tests.Erp
{
    public class PrintRollQueryTests
    {
        private const string NotPrinted = "(e.Printed IS NULL OR e.Printed = 0)";

        /// <summary>
        /// Job 61: the roll labels of a request, with each roll's LOT from its receiving; PrintContinue keeps the
        /// rolls not printed yet, unless rolls are named by id: then those rolls come whether printed or not.
        /// </summary>
        [Fact]
        public void ForPrintRoll_query_named_rolls_override_print_continue()
        {
            var named = new Query { IPOFabricMasterGroupInspectionRequestId = 5, AppearanceTestingIds = new List<int> { 3, 4 }, PrintContinue = true };
            named.Prepair();
            Assert.Null(named.PrintContinue);
            Assert.Contains("e.IPOFabricMasterGroupInspectionRequestId = 5", named.Sql.Where);
            Assert.Contains("e.IPOFabricMasterGroupInspectionRequestAppearanceTestingId IN (3,4)", named.Sql.Where);
            Assert.DoesNotContain("Printed", named.Sql.Where);
            Assert.Matches(@"JOIN \[ERP\.IPO\.Fabrics\.Masters\.Groups\.Receivings\] (\w+) ON \1\.IPOFabricMasterGroupReceivingId = e\.IPOFabricMasterGroupReceivingId", named.Sql.JoinString);
            Assert.EndsWith(".LOT", named.Sql.ExtendFieldSelect);

            var rest = new Query { IPOFabricMasterGroupInspectionRequestId = 5, AppearanceTestingIds = new List<int>(), PrintContinue = true };
            rest.Prepair();
            Assert.True(rest.PrintContinue);
            Assert.Contains(NotPrinted, rest.Sql.Where);
            Assert.DoesNotContain("AppearanceTestingId", rest.Sql.Where);

            var all = new Query { IPOFabricMasterGroupInspectionRequestId = 5, PrintContinue = false };
            all.Prepair();
            Assert.DoesNotContain("Printed", all.Sql.Where);
        }
    }
}
