using System;
using Core.Business;
using Core.Business.Enums;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// Message texts by code (job 11) and report periods (job 16).
    /// </summary>
    public class DisplayTests
    {
        [Fact]
        public void ConstData_IsKeyedByTheCodeValue_NamesTheField_AndLeavesOutConstantsWithoutALabel()
        {
            Assert.Equal("Mật khẩu không chính xác. Vui lòng thử lại!!!", Const.Data[Const.MS142].Value);
            Assert.Equal("MS142", Const.Data["MS142"].Code);

            Assert.Equal("Bạn không có quyền truy cập vào chức năng {0}", Const.Data["CORE_17_{0}"].Value);
            Assert.False(Const.Data.ContainsKey("CORE_17"));

            Assert.Equal("PO_WH_1", Const.Data["PO_WH1_{0}_{1}"].Code);
            Assert.NotSame(Const.Data[Const.MS115], Const.Data[Const.MS115_1]);

            Assert.False(Const.Data.ContainsKey(Const.CONFIRM_SELECT));
            Assert.False(Const.Data.ContainsKey(Const.Admin));
        }

        [Fact]
        public void GetRangeDate_GivesTheFirstAndLastDayOfTheMonthOrQuarter()
        {
            var february = DateViewReport.ViewByMonth.GetRangeDate(2, 4, 2024);
            Assert.Equal(new DateTime(2024, 2, 1), february.From);
            Assert.Equal(new DateTime(2024, 2, 29), february.To);

            var fourth = DateViewReport.ViewByQuarter.GetRangeDate(2, 4, 2023);
            Assert.Equal(new DateTime(2023, 10, 1), fourth.From);
            Assert.Equal(new DateTime(2023, 12, 31), fourth.To);

            var first = DateViewReport.ViewByQuarter.GetRangeDate(12, 1, 2024);
            Assert.Equal(new DateTime(2024, 1, 1), first.From);
            Assert.Equal(new DateTime(2024, 3, 31), first.To);
        }
    }
}
