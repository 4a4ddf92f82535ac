// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. A workbook is an EPPlus package held in memory.

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Application.Workbooks: the members the project calls.</summary>
    public interface Workbooks
    {
        /// <summary>
        /// Opens a new workbook based on the template file (read into memory, so the template itself is
        /// never written); with no template, a new workbook with one empty sheet "Sheet1".
        /// </summary>
        Workbook Add([Optional] object Template);
    }

    /// <summary>Excel's _Workbook: the members the project calls.</summary>
    public interface _Workbook
    {
        Sheets Sheets { get; }
        /// <summary>Closes the workbook. Only Close(false), closing without saving, is supported.</summary>
        void Close([Optional] object SaveChanges);
    }

    /// <summary>Excel's Workbook (what Workbooks.Add returns).</summary>
    public interface Workbook : _Workbook
    {
    }

    /// <summary>Workbook.Sheets: the members the project calls.</summary>
    public interface Sheets
    {
        /// <summary>A sheet by name (case-insensitive, as in Excel) or by 1-based index; a Worksheet.</summary>
        object this[object Index] { get; }
    }

    internal sealed class WorkbooksCollection : Workbooks
    {
        private readonly ApplicationClass _application;
        private readonly List<WorkbookImpl> _open = new List<WorkbookImpl>();

        internal WorkbooksCollection(ApplicationClass application)
        {
            _application = application;
        }

        public Workbook Add([Optional] object Template)
        {
            _application.CheckRunning();
            ExcelPackage package;
            if (Template == null || Template is Missing)
            {
                package = new ExcelPackage { DoAdjustDrawings = false };
                package.Workbook.Worksheets.Add("Sheet1");
            }
            else
            {
                var path = Template as string ?? throw new ArgumentException("Template must be a file name.", nameof(Template));
                if (!File.Exists(path))
                    throw new COMException($"Sorry, we couldn't find {path}. Is it possible it was moved, renamed or deleted?", unchecked((int)0x800A03EC));
                // The template is read whole and closed at once: the package only knows the copy in
                // memory, so nothing can ever be saved back onto the template.
                byte[] bytes;
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    bytes = copy.ToArray();
                }
                package = WorkbookImpl.Open(bytes);
            }
            var workbook = new WorkbookImpl(_application, this, package);
            _open.Add(workbook);
            return workbook;
        }

        internal void Remove(WorkbookImpl workbook) => _open.Remove(workbook);

        internal void CloseAll()
        {
            foreach (var workbook in _open.ToArray()) workbook.Close(false);
        }
    }

    internal sealed class WorkbookImpl : Workbook, Sheets
    {
        private readonly WorkbooksCollection _owner;
        private readonly Dictionary<string, WorksheetImpl> _sheets = new Dictionary<string, WorksheetImpl>(StringComparer.OrdinalIgnoreCase);
        private ExcelPackage _package;

        internal WorkbookImpl(ApplicationClass application, WorkbooksCollection owner, ExcelPackage package)
        {
            Application = application;
            _owner = owner;
            _package = package;
        }

        internal ApplicationClass Application { get; }

        internal ExcelPackage Package
        {
            get
            {
                Application.CheckRunning();
                if (_package == null) throw new COMException("Object required: the workbook is closed.", unchecked((int)0x800A01A8));
                return _package;
            }
        }

        /// <summary>The workbook as .xlsx bytes; the workbook then goes on in a package read from them.</summary>
        internal byte[] SaveAndReload()
        {
            var bytes = Package.GetAsByteArray();
            _package.Dispose();
            _package = Open(bytes);
            return bytes;
        }

        /// <summary>
        /// A package read from .xlsx bytes. EPPlus would otherwise move every drawing to whole pixels of
        /// its own reckoning when it saves: the anchors stay as the template and AddPicture set them.
        /// </summary>
        internal static ExcelPackage Open(byte[] bytes)
        {
            return new ExcelPackage(new MemoryStream(bytes)) { DoAdjustDrawings = false };
        }

        public Sheets Sheets
        {
            get { _ = Package; return this; }
        }

        object Sheets.this[object Index]
        {
            get
            {
                var sheets = Package.Workbook.Worksheets;
                ExcelWorksheet found = null;
                if (Index is string name)
                {
                    foreach (var sheet in sheets)
                        if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase)) { found = sheet; break; }
                }
                else if (Index is int || Index is short || Index is long || Index is double)
                {
                    var position = Convert.ToInt32(Index);
                    var i = 0;
                    foreach (var sheet in sheets)
                        if (++i == position) { found = sheet; break; }
                }
                // Excel's answer to an unknown sheet: DISP_E_BADINDEX.
                if (found == null) throw new COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", unchecked((int)0x8002000B));
                if (!_sheets.TryGetValue(found.Name, out var wrapper))
                    _sheets[found.Name] = wrapper = new WorksheetImpl(this, found);
                return wrapper;
            }
        }

        public void Close([Optional] object SaveChanges)
        {
            if (_package == null) return;
            if (SaveChanges is bool save && save)
                throw new NotSupportedException("The Excel stand-in closes workbooks without saving only: call Close(false).");
            _package.Dispose();
            _package = null;
            _sheets.Clear();
            _owner.Remove(this);
        }
    }
}
