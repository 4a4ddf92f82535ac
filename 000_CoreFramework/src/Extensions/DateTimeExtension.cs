using System;

namespace Core.Extensions
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// The first and the last day of month in year, e.g. 2024 and 2 give 01/02/2024 to 29/02/2024.
        /// </summary>
        public static FromTo<DateTime> GetRangeDateInMonth(this int year, int month)
        {
            var from = new DateTime(year, month, 1);
            return new FromTo<DateTime>(from, from.AddMonths(1).AddDays(-1));
        }

        /// <summary>
        /// The first and the last day of quarter (1 to 4) in year, e.g. 2024 and 2 give 01/04/2024 to 30/06/2024.
        /// </summary>
        public static FromTo<DateTime> GetRangeDateInQuarter(this int year, int quarter)
        {
            var from = new DateTime(year, (quarter - 1) * 3 + 1, 1);
            return new FromTo<DateTime>(from, from.AddMonths(3).AddDays(-1));
        }

        /// <summary>
        /// date as a number: its ticks (100-nanosecond steps since 01/01/0001).
        /// </summary>
        public static long GetLongFromDateTime(this DateTime date)
        {
            return date.Ticks;
        }
    }
}
