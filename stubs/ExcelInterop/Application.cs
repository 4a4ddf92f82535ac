// Stand-in of Excel's automation interface (Microsoft.Office.Interop.Excel) for runs and tests under
// Mono, handing on to EPPlus. Mono has no COM: Microsoft.VisualBasic's Interaction.CreateObject
// ("Excel.Application") looks through the program's folder for a class whose [ProgId] (or full name)
// is the one asked for, and makes an instance of it: that class is ApplicationClass below.

using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel.Application: the members the project calls.</summary>
    public interface Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        Workbooks Workbooks { get; }
        /// <summary>
        /// The printer PrintOut uses when it is given none: the environment variable
        /// EXCEL_STUB_PRINTER, else "Default Printer".
        /// </summary>
        string ActivePrinter { get; }
        /// <summary>Closes every open workbook without saving; the application can't be used after.</summary>
        void Quit();
    }

    /// <summary>
    /// The class Interaction.CreateObject("Excel.Application") makes under Mono. No Excel runs: workbooks
    /// are EPPlus packages in memory.
    /// </summary>
    [ProgId("Excel.Application")]
    public class ApplicationClass : Application
    {
        /// <summary>Environment variable naming ActivePrinter.</summary>
        public const string PrinterVariable = "EXCEL_STUB_PRINTER";
        /// <summary>Environment variable naming the folder PrintOut writes to (default: the current folder).</summary>
        public const string PrintDirectoryVariable = "EXCEL_STUB_PRINT_DIR";
        /// <summary>ActivePrinter when EXCEL_STUB_PRINTER is unset or empty.</summary>
        public const string DefaultPrinterName = "Default Printer";

        private readonly WorkbooksCollection _workbooks;
        private bool _quit;

        public ApplicationClass()
        {
            _workbooks = new WorkbooksCollection(this);
        }

        // Excel started through automation is hidden and shows its alerts until told otherwise.
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;

        public Workbooks Workbooks
        {
            get { CheckRunning(); return _workbooks; }
        }

        public string ActivePrinter
        {
            get
            {
                CheckRunning();
                var name = Environment.GetEnvironmentVariable(PrinterVariable);
                return string.IsNullOrEmpty(name) ? DefaultPrinterName : name;
            }
        }

        public void Quit()
        {
            if (_quit) return;
            _workbooks.CloseAll();
            _quit = true;
        }

        /// <summary>The search that Range.FindNext continues: like Excel, it is kept by the application.</summary>
        internal SearchSettings LastSearch { get; set; }

        internal void CheckRunning()
        {
            // What a call on a quit Excel gets through COM: "The RPC server is unavailable."
            if (_quit) throw new COMException("The RPC server is unavailable. (Excel has quit.)", unchecked((int)0x800706BA));
        }
    }
}
