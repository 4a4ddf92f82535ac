/*
 * Declares the fabric inspection stations plus an unset zero value; captions, matrix column and
 * ordering are read from each member's InspectionTypes attribute, not from the member name.
 */
namespace Core.Business.Entities.ERP.Inspections
{
    /// <summary>
    /// Fabric inspection stations. Name is the short caption, Name2 the full name shown as a request
    /// type, and Column the matching flag of IpoFabricQATestingMatrix; DisplayOrder orders the stations.
    /// </summary>
    public enum InspectionTypes : byte
    {
        /// <summary>
        /// Unknown has an empty Name2 and Column and sets neither UseForFabric nor DisplayOrder, so
        /// it matches no matrix flag.
        /// </summary>
        [InspectionTypes(Name = "-- Station --", Name2 = "", Column = "")]
        Unknown = 0,
        /// <summary>
        /// Each DisplayOrder equals the member's numeric value (1 to 8), so sorting by either gives
        /// the same order.
        /// </summary>
        [InspectionTypes(Name = "Basic Insp", Name2 = "Basic Inspection", Column = "BasicInsp", UseForFabric = true, DisplayOrder = 1)]
        BASIC_INSPECTION = 1,
        [InspectionTypes(Name = "Appearance Insp", Name2 = "Appearance Inspection", Column = "AppearanceInsp", UseForFabric = true, DisplayOrder = 2)]
        APPEARANCE_INSPECTION = 2,
        [InspectionTypes(Name = "ColorShade", Name2 = "Color Shade", Column = "ColorShade", UseForFabric = true, DisplayOrder = 3)]
        COLOR_SHADE = 3,
        /// <summary>
        /// Where a station has no short form, Name and Name2 are the same text, as for Blanket.
        /// </summary>
        [InspectionTypes(Name = "Blanket", Name2 = "Blanket", Column = "Blanket", UseForFabric = true, DisplayOrder = 4)]
        BLANKET = 4,
        [InspectionTypes(Name = "Shipping Sample", Name2 = "Shipping Sample", Column = "ShippingSample", UseForFabric = true, DisplayOrder = 5)]
        SHIPPINGSAMPLE = 5,
        [InspectionTypes(Name = "Twisting Test", Name2 = "Twisting Test", Column = "TwistingTest", UseForFabric = true, DisplayOrder = 6)]
        TWISTINGTEST = 6,
        [InspectionTypes(Name = "Printing Test", Name2 = "Printing Test", Column = "PrintingTest", UseForFabric = true, DisplayOrder = 7)]
        PRINTING_TEST = 7,
        [InspectionTypes(Name = "ColorFastness", Name2 = "Color Fastness", Column = "ColorFastness", UseForFabric = true, DisplayOrder = 8)]
        COLORFASTNESS = 8,
    }
}
