using System.Globalization;

namespace Core.Extensions
{
    public static class NumberExtension
    {
        /// <summary>
        /// True when value has no value or holds zero.
        /// </summary>
        public static bool NullOrZero<T>(this T? value) where T : struct
        {
            return !value.HasValue || value.Value.Equals(default(T));
        }

        /// <summary>
        /// True when value is zero.
        /// </summary>
        public static bool IsZero(this int value)
        {
            return value == 0;
        }

        /// <summary>
        /// null for zero, value otherwise.
        /// </summary>
        public static decimal? ZeroToNull(this decimal value)
        {
            return value == 0 ? (decimal?)null : value;
        }

        /// <summary>
        /// value with thousands separators and at most three decimals, e.g. 1234.5 gives "1,234.5"; null gives an
        /// empty text.
        /// </summary>
        public static string FormatNumber3(this decimal? value)
        {
            return value.HasValue ? value.Value.ToString("#,##0.###", CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
