/*
 * Extension methods that search every cell of an Excel worksheet for a placeholder and overwrite
 * each match, either with text or with an embedded picture. The image variant anchors a square
 * picture at each matching cell and then blanks that cell. The QR variant renders the text to a
 * temporary PNG, hands that file to the image variant, then deletes it.
 */
using Core.Extensions;
using Core.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;

namespace Core.Localhost.Libraries.Utilities.Extensions
{
    public static class WorksheetExtension
    {
        public static void ReplaceText(this Worksheet sheet, string placeholder, string replacement)
        {
            Range searchRange = sheet.Cells;
            Range foundRange = searchRange.Find(placeholder,
            Type.Missing, Type.Missing, Type.Missing,
            Type.Missing, XlSearchDirection.xlNext,
            Type.Missing, Type.Missing, Type.Missing);
            // Each match is overwritten before FindNext runs, so the loop ends once Find reports
            // no cell that still holds the placeholder.
            while (foundRange != null)
            {
                // The whole cell value becomes the replacement, not only the placeholder part of
                // it.
                foundRange.Value2 = replacement;
                foundRange = searchRange.FindNext(foundRange);
            }
        }

        public static void ReplaceTextWithImage(this Worksheet sheet, string placeholder, string imagePath)
        {
            Range searchRange = sheet.Cells;
            Range foundRange = searchRange.Find(placeholder,
            Type.Missing, Type.Missing, Type.Missing,
            Type.Missing, XlSearchDirection.xlNext,
            Type.Missing, Type.Missing, Type.Missing);
            while (foundRange != null)
            {
                // COM returns these positions as boxed doubles, hence the unboxing to double
                // before narrowing to float.
                var left = (float)(double)foundRange.Left;
                var top = (float)(double)foundRange.Top;
                var width = (float)(double)foundRange.Width;
                // Width is passed as both width and height, so the picture is a square as wide as
                // the cell; it is embedded in the workbook, not linked to the file.
                sheet.Shapes.AddPicture(imagePath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, left, top, width, width);
                foundRange.Value2 = string.Empty;
                foundRange = searchRange.FindNext(foundRange);
            }
        }

        public static void ReplaceTextQRCode(this Worksheet sheet, string placeholder, string text, int pixel)
        {
            // The file name is the current time as a long, inside a temp folder under the
            // application base directory.
            var tempPath = Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "temp"), string.Format("{0}.png", System.DateTime.Now.GetLongFromDateTime()));

            QR.GenImage(text, tempPath, pixel);
            sheet.ReplaceTextWithImage(placeholder, tempPath);
            // The file can be deleted right after insertion because the picture was saved into the
            // sheet.
            File.Delete(tempPath);
        }
    }
}
