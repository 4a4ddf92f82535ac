// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. A picture becomes an EPPlus drawing anchored at the given place.

using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Worksheet.Shapes: the members the project calls.</summary>
    public interface Shapes
    {
        /// <summary>
        /// Puts the picture file into the sheet (it is always embedded: the file may be deleted after),
        /// with its top-left corner Left/Top points from the top-left of cell A1 and Width x Height points
        /// in size (-1: the picture's own size). LinkToFile and SaveWithDocument both msoFalse is refused,
        /// as in Excel.
        /// </summary>
        void AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1f, float Height = -1f);
    }

    internal sealed class ShapesImpl : Shapes
    {
        private const int EmuPerPoint = 12700;
        private readonly WorksheetImpl _owner;

        internal ShapesImpl(WorksheetImpl owner)
        {
            _owner = owner;
        }

        public void AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1f, float Height = -1f)
        {
            var sheet = _owner.Sheet;
            if (LinkToFile == MsoTriState.msoFalse && SaveWithDocument == MsoTriState.msoFalse)
                throw new COMException("The specified value is out of range.", unchecked((int)0x80070057));
            if (string.IsNullOrEmpty(Filename) || !File.Exists(Filename))
                throw new COMException("The specified file wasn't found.", unchecked((int)0x800A03EC));

            var picture = sheet.Drawings.AddPicture(NewName(sheet), new FileInfo(Filename));

            double width = Width, height = Height;
            if (width < 0 || height < 0)
            {
                // The picture's own size, from its pixels and resolution (96 dpi when it has none).
                var image = picture.Image;
                double dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96;
                if (width < 0) width = image.Width * 72.0 / dpiX;
                if (height < 0) height = image.Height * 72.0 / dpiY;
            }

            // Anchored like Excel: from the cell holding the top-left corner (plus an offset in EMU) to
            // the cell holding the bottom-right corner, with the same column widths and row heights that
            // Range.Left/Top/Width/Height use.
            var (fromColumn, fromColumnOffset) = Locate(column => RangeImpl.ColumnWidthPoints(sheet, column), Left, ExcelPackage.MaxColumns);
            var (toColumn, toColumnOffset) = Locate(column => RangeImpl.ColumnWidthPoints(sheet, column), Left + width, ExcelPackage.MaxColumns);
            var (fromRow, fromRowOffset) = Locate(row => RangeImpl.RowHeightPoints(sheet, row), Top, ExcelPackage.MaxRows);
            var (toRow, toRowOffset) = Locate(row => RangeImpl.RowHeightPoints(sheet, row), Top + height, ExcelPackage.MaxRows);
            picture.From.Column = fromColumn;
            picture.From.ColumnOff = fromColumnOffset;
            picture.From.Row = fromRow;
            picture.From.RowOff = fromRowOffset;
            picture.To.Column = toColumn;
            picture.To.ColumnOff = toColumnOffset;
            picture.To.Row = toRow;
            picture.To.RowOff = toRowOffset;
        }

        /// <summary>
        /// The 0-based column (or row) that holds the point so many points from the sheet's edge, and
        /// the point's offset into it in EMU.
        /// </summary>
        private static (int index, int offset) Locate(Func<int, double> size, double points, int count)
        {
            if (points < 0) points = 0;
            var start = 0.0;
            var index = 1;
            for (; index < count; index++)
            {
                var next = start + size(index);
                if (next > points) break;
                start = next;
            }
            return (index - 1, (int)Math.Round((points - start) * EmuPerPoint));
        }

        /// <summary>"Picture N", as Excel names pictures, with N not yet used on the sheet.</summary>
        private static string NewName(ExcelWorksheet sheet)
        {
            var names = sheet.Drawings.Select(drawing => drawing.Name).ToList();
            var number = names.Count + 1;
            while (names.Contains("Picture " + number, StringComparer.OrdinalIgnoreCase)) number++;
            return "Picture " + number;
        }
    }
}
