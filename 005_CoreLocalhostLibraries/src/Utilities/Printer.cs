/*
 * Fills a sheet of an Excel template and prints it through Excel automation. Print checks Template
 * and SheetName, has PrinterHelper open a new workbook from the template in a hidden Excel
 * instance, then calls the overridable FillSheet and prints one copy of the first page. Failures
 * are raised through Error and rethrown only when ThrowEx is set; PrinterHelper closes the
 * workbook unsaved and quits Excel whether or not the action succeeds.
 */
using Core.Extensions;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;

namespace Core.Localhost.Libraries.Utilities
{
    public class Printer
    {
        public string Template { get; set; }
        public string SheetName { get; set; } = "Sheet1";

        public string PrintDevice { get; set; }

        public bool ThrowEx { get; set; }

        public void Print()
        {
            try
            {
                if (Template.IsNull()) throw new Exception("Template File Excel For Print Is Null");
                if (SheetName.IsNull()) throw new Exception("Sheet Name Of Template File Excel For Print Is Null");

                PrinterHelper.OnLoadSheet(Template, SheetName, (Worksheet sheet, string printerActive) =>
                {
                    try
                    {
                        FillSheet(sheet);
                        // The arguments ask for pages 1 to 1, one copy, no preview, on PrintDevice
                        // or else on Excel's active printer.
                        sheet.PrintOut(1, 1, 1, false, PrintDevice.IsNull() ? printerActive : PrintDevice);
                    }
                    catch (Exception ex)
                    {
                        Error?.Invoke(ex);
                        // With ThrowEx set, this rethrow is caught again below, so Error is raised
                        // twice for one failure.
                        if (ThrowEx) throw ex;
                    }
                });
            }
            catch (Exception ex)
            {
                Error?.Invoke(ex);
                if (ThrowEx) throw ex;
            }
        }

        protected virtual void FillSheet(Worksheet sheet)
        {

        }

        public event Action<Exception> Error;
    }
    public class PrinterHelper
    {
        public static void OnLoadSheet(string fileName, string sheetName, Action<Worksheet, string> action)
        {
            Application excel = Interaction.CreateObject("Excel.Application") as Application;
            excel.Visible = false;
            excel.DisplayAlerts = false;
            _Workbook workbook = null;
            try
            {
                // Workbooks.Add opens a new workbook based on the file, so the template file
                // itself is not written to.
                workbook = excel.Workbooks.Add(fileName);
                Worksheet sheet = (Worksheet)workbook.Sheets[sheetName];
                action.Invoke(sheet, excel.ActivePrinter);
            }
            finally
            {
                workbook?.Close(false);
                excel.Quit();
            }
        }
    }
}
