// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. PrintOut prints nothing: it writes the filled workbook to
// "<printer name>.xlsx" in the folder EXCEL_STUB_PRINT_DIR names (default: the current folder).

using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel's Worksheet: the members the project calls.</summary>
    public interface Worksheet
    {
        /// <summary>All the cells of the sheet.</summary>
        Range Cells { get; }
        Shapes Shapes { get; }
        /// <summary>
        /// Writes the workbook, as it is now, to "&lt;printer&gt;.xlsx" (the printer name made safe for a file
        /// name) in the folder EXCEL_STUB_PRINT_DIR names, else the current folder; a file already there
        /// is replaced. With no printer given, Application.ActivePrinter is used. From, To, Copies and
        /// Preview are accepted and have no effect.
        /// </summary>
        void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview, [Optional] object ActivePrinter);
    }

    internal sealed class WorksheetImpl : Worksheet
    {
        // The sheet is found again by name whenever the workbook's package has changed (PrintOut
        // reloads it); the stand-in has no way to rename sheets.
        private readonly string _name;
        private ExcelPackage _package;
        private ExcelWorksheet _sheet;
        private ShapesImpl _shapes;

        internal WorksheetImpl(WorkbookImpl workbook, ExcelWorksheet sheet)
        {
            Workbook = workbook;
            _name = sheet.Name;
            _package = workbook.Package;
            _sheet = sheet;
        }

        internal WorkbookImpl Workbook { get; }

        /// <summary>The EPPlus sheet, once the workbook is known to be still open.</summary>
        internal ExcelWorksheet Sheet
        {
            get
            {
                var package = Workbook.Package;
                if (!ReferenceEquals(package, _package))
                {
                    _sheet = package.Workbook.Worksheets[_name];
                    _package = package;
                }
                return _sheet;
            }
        }

        public Range Cells
        {
            get { _ = Sheet; return new RangeImpl(this, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns); }
        }

        public Shapes Shapes
        {
            get { _ = Sheet; return _shapes ??= new ShapesImpl(this); }
        }

        public void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview, [Optional] object ActivePrinter)
        {
            var printer = ActivePrinter as string;
            if (string.IsNullOrEmpty(printer)) printer = Workbook.Application.ActivePrinter;

            var folder = Environment.GetEnvironmentVariable(ApplicationClass.PrintDirectoryVariable);
            if (string.IsNullOrEmpty(folder)) folder = Environment.CurrentDirectory;
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, FileNameOf(printer) + ".xlsx");

            // EPPlus closes a package that it has saved, so the workbook goes on from a package read
            // back from the same bytes: the sheet can be changed and printed again. The file is written
            // beside and then moved, so a reader never sees half of it.
            var bytes = Workbook.SaveAndReload();
            var part = path + ".part";
            File.WriteAllBytes(part, bytes);
            if (File.Exists(path)) File.Delete(path);
            File.Move(part, path);
        }

        /// <summary>
        /// The printer name with every character that Windows or Unix refuses in a file name (and
        /// control characters) replaced by '_', e.g. "\\srv\Zebra" gives "__srv_Zebra".
        /// </summary>
        internal static string FileNameOf(string printer)
        {
            var name = new StringBuilder(printer.Length);
            foreach (var c in printer)
                name.Append(c < 32 || "\\/:*?\"<>|".IndexOf(c) >= 0 || Array.IndexOf(Path.GetInvalidFileNameChars(), c) >= 0 ? '_' : c);
            // Windows drops trailing dots and spaces; "." and ".." are no file names.
            var result = name.ToString().Trim().TrimEnd('.');
            return result.Length == 0 ? "printer" : result;
        }
    }
}
