/*
 * Fills the roll label template: FillSheet replaces placeholder texts in the sheet with fields of
 * Roll and Request, and puts a QR code image built from the roll's IdQRCode at {ImageQRCode}. Roll
 * and Request both have to be set before Printer.Print calls it.
 */
using Core.Business.Entities.ERP.IPO;
using Core.Localhost.Libraries.Utilities.Extensions;
using Microsoft.Office.Interop.Excel;

namespace Core.Localhost.Libraries.Utilities
{
    public class PrinterRoll : Printer
    {
        public IpoFabricMasterGroupInspectionRequestAppearanceTesting.ForPrintRoll Roll { get; set; }
        public IpoFabricMasterGroupInspectionRequest.ForPrintRoll Request { get; set; }

        protected override void FillSheet(Worksheet sheet)
        {
            sheet.ReplaceText("IdQRCode", Roll.IdQRCode);
            sheet.ReplaceText("RollNo", Roll.RollNo);
            sheet.ReplaceText("IPOFabricMasterCode", Request.IPOFabricMasterCode);
            sheet.ReplaceText("CustomerPartnerName", Request.CustomerPartnerName);
            sheet.ReplaceText("LDCodeOption", Request.LDCodeOption);
            sheet.ReplaceText("FabricSupplierCode", Request.FabricSupplierCode);
            sheet.ReplaceText("FabricSupplierName", Request.FabricSupplierName);
            // The ColorType placeholder takes the request's Pantones value.
            sheet.ReplaceText("ColorType", Request.Pantones);
            sheet.ReplaceText(".LOT.", Roll.LOT);

            sheet.ReplaceTextQRCode("{ImageQRCode}", Roll.IdQRCode, 5);

        }
    }
}
