/*
 * Picks a report date range: ViewByMonth uses month, any other view uses quarter, and the unused
 * argument is ignored.
 */
using Core.Extensions;
using System;

namespace Core.Business.Enums
{
    public static class DateViewReportExtension
    {
        public static FromTo<DateTime> GetRangeDate(this DateViewReport view, int month, int quarter, int year)
        {
            return view == DateViewReport.ViewByMonth ? year.GetRangeDateInMonth(month) : year.GetRangeDateInQuarter(quarter);
        }
    }
}
