/*
 * Fabric inspection criteria, each naming a display name, a report name, a popup form name and two
 * column names, one for the value and one for its result.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum FabricInspectionType : byte
    {
        /// <summary>
        /// Unknown, Blanket, ColorShadeband and Swatch leave the popup and both columns empty, so
        /// only Weight through Twisting (1 to 7) carry a popup form and columns.
        /// </summary>
        [FabricInspectionType(Name = "-- Criteria --", NameReport = "-- Criteria --", PopupName = "", Column_Result = "", Column = "")]
        Unknown = 0,
        /// <summary>
        /// For each criterion with columns, Column equals the member name and Column_Result adds
        /// _Result, so Weight gives Weight and Weight_Result.
        /// </summary>
        [FabricInspectionType(Name = "Weight", NameReport = "Weight", PopupName = "FormCheckPassFailPhysicalTestingRequest_Weight", Column_Result = "Weight_Result", Column = "Weight")]
        Weight = 1,
        [FabricInspectionType(Name = "Shrinkage", NameReport = "Shrinkage", PopupName = "FormCheckPassFailPhysicalTestingRequest_Shrinkage", Column_Result = "Shrinkage_Result", Column = "Shrinkage")]
        Shrinkage = 2,
        [FabricInspectionType(Name = "Skewing", NameReport = "Skewing", PopupName = "FormCheckPassFailPhysicalTestingRequest_Skewing", Column_Result = "Skewing_Result", Column = "Skewing")]
        Skewing = 3,
        [FabricInspectionType(Name = "Crocking", NameReport = "Crocking", PopupName = "FormCheckPassFailPhysicalTestingRequest_Crocking", Column_Result = "Crocking_Result", Column = "Crocking")]
        Crocking = 4,
        /// <summary>
        /// Colorfastness and Printingtest are the only members whose report name differs from Name:
        /// Colorfastness To Washing and Test In Discharge.
        /// </summary>
        [FabricInspectionType(Name = "Colorfastness", NameReport = "Colorfastness To Washing", PopupName = "FormCheckPassFailPhysicalTestingRequest_ColorFastness", Column_Result = "Colorfastness_Result", Column = "Colorfastness")]
        Colorfastness = 5,
        [FabricInspectionType(Name = "Printingtest", NameReport = "Test In Discharge", PopupName = "FormCheckPassFailPhysicalTestingRequest_PrintingTest", Column_Result = "Printingtest_Result", Column = "Printingtest")]
        Printingtest = 6,
        [FabricInspectionType(Name = "Twisting", NameReport = "Twisting", PopupName = "FormCheckPassFailPhysicalTestingRequest_Twisting", Column_Result = "Twisting_Result", Column = "Twisting")]
        Twisting = 7,
        [FabricInspectionType(Name = "Blanket", NameReport = "Blanket", PopupName = "", Column_Result = "", Column = "")]
        Blanket = 8,
        [FabricInspectionType(Name = "ColorShadeband", NameReport = "ColorShadeband", PopupName = "", Column_Result = "", Column = "")]
        ColorShadeband = 9,
        [FabricInspectionType(Name = "Swatch", NameReport = "Swatch", PopupName = "", Column_Result = "", Column = "")]
        Swatch = 10
    }
}
