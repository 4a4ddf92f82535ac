// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. A Range is a rectangle of cells of an EPPlus sheet; Find/FindNext
// search the cells' text, Left/Top/Width/Height come from the sheet's column widths and row heights.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel's Range: the members the project calls.</summary>
    public interface Range
    {
        /// <summary>
        /// The value without currency or date types: a string, a double (dates as serial numbers), a
        /// bool, or null for an empty cell; object[,] (1-based) for several cells. Setting it replaces the
        /// whole value of every cell of the range; setting "" or null empties them, as in Excel.
        /// </summary>
        object Value2 { get; set; }
        /// <summary>Distance in points (a double) from column A's left edge to the range's left edge.</summary>
        object Left { get; }
        /// <summary>Distance in points (a double) from row 1's top edge to the range's top edge.</summary>
        object Top { get; }
        /// <summary>Width in points (a double): the range's columns, hidden ones counting 0.</summary>
        object Width { get; }
        /// <summary>Height in points (a double): the range's rows, hidden ones counting 0.</summary>
        object Height { get; }

        /// <summary>
        /// The first cell of this range, after After (default: the range's top-left cell, which is then
        /// searched last) in the search order and wrapping round, whose text contains What (LookAt
        /// xlPart = 2, Excel's default) or equals it (xlWhole = 1); null when no cell matches. Case is
        /// ignored unless MatchCase is true. SearchOrder xlByRows = 1 (default) or xlByColumns = 2.
        /// As in Excel, LookAt, SearchOrder and MatchCase left out keep the values of the last search;
        /// LookIn, MatchByte and SearchFormat are accepted and ignored.
        /// </summary>
        Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt, [Optional] object SearchOrder,
            [Optional, DefaultParameterValue(XlSearchDirection.xlNext)] XlSearchDirection SearchDirection, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat);

        /// <summary>
        /// Goes on with the last Find: the next matching cell of this range after After (wrapping round,
        /// so After itself comes last), or null when no cell matches any more.
        /// </summary>
        Range FindNext([Optional] object After);
    }

    /// <summary>What a Find asked for, kept for FindNext and for the next Find.</summary>
    internal sealed class SearchSettings
    {
        internal string What = string.Empty;
        internal bool Whole;
        internal bool MatchCase;
        internal bool ByColumns;
    }

    internal sealed class RangeImpl : Range
    {
        private const int xlWhole = 1, xlPart = 2, xlByRows = 1, xlByColumns = 2;

        internal RangeImpl(WorksheetImpl sheet, int fromRow, int fromColumn, int toRow, int toColumn)
        {
            Owner = sheet;
            FromRow = fromRow;
            FromColumn = fromColumn;
            ToRow = toRow;
            ToColumn = toColumn;
        }

        internal WorksheetImpl Owner { get; }
        internal int FromRow { get; }
        internal int FromColumn { get; }
        internal int ToRow { get; }
        internal int ToColumn { get; }

        private bool IsSingleCell => FromRow == ToRow && FromColumn == ToColumn;

        // ---- values ----

        public object Value2
        {
            get
            {
                var sheet = Owner.Sheet;
                if (IsSingleCell) return ToValue2(sheet.Cells[FromRow, FromColumn].Value);
                var values = Array.CreateInstance(typeof(object), new[] { ToRow - FromRow + 1, ToColumn - FromColumn + 1 }, new[] { 1, 1 });
                for (var row = FromRow; row <= ToRow; row++)
                    for (var column = FromColumn; column <= ToColumn; column++)
                        values.SetValue(ToValue2(sheet.Cells[row, column].Value), row - FromRow + 1, column - FromColumn + 1);
                return values;
            }
            set
            {
                if (value is Array) throw new NotSupportedException("The Excel stand-in sets Value2 from a single value only.");
                var sheet = Owner.Sheet;
                object stored = value switch
                {
                    null => null,
                    string text when text.Length == 0 => null,
                    DateTime date => date.ToOADate(),
                    _ => value,
                };
                // The new value replaces the whole cell, formula included.
                var cells = sheet.Cells[FromRow, FromColumn, ToRow, ToColumn];
                var withFormula = new List<string>();
                foreach (var cell in cells)
                    if (!string.IsNullOrEmpty(cell.Formula)) withFormula.Add(cell.Address);
                foreach (var address in withFormula) sheet.Cells[address].Formula = null;
                cells.Value = stored;
            }
        }

        private static object ToValue2(object value)
        {
            switch (value)
            {
                case null: return null;
                case string _: return value;
                case bool _: return value;
                case DateTime date: return date.ToOADate();
                case TimeSpan time: return time.TotalDays;
                case ExcelErrorValue error: return error.ToString();
                case IConvertible number when !(value is char): return Convert.ToDouble(number, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        // ---- position and size, in points ----

        public object Left
        {
            get { var sheet = Owner.Sheet; var sum = 0.0; for (var column = 1; column < FromColumn; column++) sum += ColumnWidthPoints(sheet, column); return sum; }
        }

        public object Top
        {
            get { var sheet = Owner.Sheet; var sum = 0.0; for (var row = 1; row < FromRow; row++) sum += RowHeightPoints(sheet, row); return sum; }
        }

        public object Width
        {
            get { var sheet = Owner.Sheet; var sum = 0.0; for (var column = FromColumn; column <= ToColumn; column++) sum += ColumnWidthPoints(sheet, column); return sum; }
        }

        public object Height
        {
            get { var sheet = Owner.Sheet; var sum = 0.0; for (var row = FromRow; row <= ToRow; row++) sum += RowHeightPoints(sheet, row); return sum; }
        }

        /// <summary>
        /// A column's width in points as Excel draws it: the width in characters (the sheet's default
        /// when the column has none) turned into whole pixels with the Normal style font's maximum digit
        /// width (EPPlus's table: 7 px for Calibri 11), at 96 pixels to 72 points. Hidden: 0.
        /// EPPlus gives a column its own entry when it is read this way; the width stays the same.
        /// </summary>
        internal static double ColumnWidthPoints(ExcelWorksheet sheet, int column)
        {
            var entry = sheet.Column(column);
            if (entry.Hidden) return 0;
            var digit = sheet.Workbook.MaxFontWidth;
            if (digit <= 0) digit = 7;
            var characters = (decimal)entry.Width;
            var pixels = (int)decimal.Truncate((256m * characters + decimal.Truncate(128m / digit)) / 256m * digit);
            return pixels * 0.75;
        }

        /// <summary>A row's height in points: its own height, else the sheet's default one. Hidden: 0.</summary>
        internal static double RowHeightPoints(ExcelWorksheet sheet, int row)
        {
            var entry = sheet.Row(row);
            return entry.Hidden ? 0 : entry.Height;
        }

        // ---- search ----

        public Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt, [Optional] object SearchOrder,
            [Optional, DefaultParameterValue(XlSearchDirection.xlNext)] XlSearchDirection SearchDirection, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat)
        {
            if (What == null || What is Missing) throw new ArgumentNullException(nameof(What));
            var application = Owner.Workbook.Application;
            var last = application.LastSearch ?? new SearchSettings();
            var settings = new SearchSettings
            {
                What = Convert.ToString(What, CultureInfo.CurrentCulture) ?? string.Empty,
                Whole = IsGiven(LookAt) ? Convert.ToInt32(LookAt, CultureInfo.InvariantCulture) == xlWhole : last.Whole,
                ByColumns = IsGiven(SearchOrder) ? Convert.ToInt32(SearchOrder, CultureInfo.InvariantCulture) == xlByColumns : last.ByColumns,
                MatchCase = IsGiven(MatchCase) ? Convert.ToBoolean(MatchCase, CultureInfo.InvariantCulture) : last.MatchCase,
            };
            application.LastSearch = settings;
            return Search(settings, After, SearchDirection != XlSearchDirection.xlPrevious);
        }

        public Range FindNext([Optional] object After)
        {
            var settings = Owner.Workbook.Application.LastSearch;
            return settings == null ? null : Search(settings, After, forward: true);
        }

        private static bool IsGiven(object argument) => argument != null && !(argument is Missing);

        private Range Search(SearchSettings settings, object after, bool forward)
        {
            var sheet = Owner.Sheet;
            var start = after as RangeImpl;
            if (after != null && !(after is Missing) && start == null)
                throw new ArgumentException("After must be a Range of the stand-in.", nameof(after));
            // The search starts after After's top-left cell, by default after the range's own.
            var afterKey = start != null ? Key(start.FromRow, start.FromColumn, settings.ByColumns) : Key(FromRow, FromColumn, settings.ByColumns);

            var used = sheet.Dimension;
            if (used == null) return null;
            int fromRow = Math.Max(FromRow, used.Start.Row), toRow = Math.Min(ToRow, used.End.Row);
            int fromColumn = Math.Max(FromColumn, used.Start.Column), toColumn = Math.Min(ToColumn, used.End.Column);
            if (fromRow > toRow || fromColumn > toColumn) return null;

            var comparison = settings.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var matches = new List<long>();
            // EPPlus enumerates only the cells it holds, so a whole-sheet range costs no more than its
            // used cells.
            foreach (var cell in sheet.Cells[fromRow, fromColumn, toRow, toColumn])
            {
                int row = cell.Start.Row, column = cell.Start.Column;
                var text = TextOf(cell.Value);
                if (text == null) continue;
                var hit = settings.Whole ? string.Equals(text, settings.What, comparison) : text.IndexOf(settings.What, comparison) >= 0;
                if (hit) matches.Add(Key(row, column, settings.ByColumns));
            }
            if (matches.Count == 0) return null;
            matches.Sort();

            long found;
            if (forward)
            {
                found = matches[0];
                foreach (var key in matches) if (key > afterKey) { found = key; break; }
            }
            else
            {
                found = matches[matches.Count - 1];
                for (var i = matches.Count - 1; i >= 0; i--) if (matches[i] < afterKey) { found = matches[i]; break; }
            }
            var (foundRow, foundColumn) = FromKey(found, settings.ByColumns);
            return new RangeImpl(Owner, foundRow, foundColumn, foundRow, foundColumn);
        }

        /// <summary>The text Find looks at: the cell's value as Excel shows it in the formula bar.</summary>
        private static string TextOf(object value)
        {
            switch (value)
            {
                case null: return null;
                case string text: return text;
                case bool flag: return flag ? "TRUE" : "FALSE";
                default: return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        // Cells in search order: by rows, (row, column); by columns, (column, row).
        private static long Key(int row, int column, bool byColumns) =>
            byColumns ? ((long)column << 21) | (uint)row : ((long)row << 21) | (uint)column;

        private static (int row, int column) FromKey(long key, bool byColumns)
        {
            int high = (int)(key >> 21), low = (int)(key & ((1 << 21) - 1));
            return byColumns ? (low, high) : (high, low);
        }
    }
}
