/*
 * Int-backed trim inspection criteria; Unknown = 0 shows the placeholder label "-- Criteria --".
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP {
    public enum TrimInspectionType {
        [FieldInfo(Name = "-- Criteria --")] Unknown = 0,

        /// <summary>
        /// Criteria sit in groups separated by blank lines, but the values run without gaps from 1
        /// to 14 across all the groups.
        /// </summary>
        [FieldInfo(Name = "Color Change")] ColorChange = 1,
        [FieldInfo(Name =  "Staining")]  Staining = 2,
        [FieldInfo(Name = "Printing")] Printing = 3,
        [FieldInfo(Name = "Readability")] Readability = 4,
        [FieldInfo(Name = "Material Quality")] MaterialQuality = 5,
        [FieldInfo(Name = "Color")] Color = 6,
        [FieldInfo(Name = "Measurement")] Measurement = 7,
        [FieldInfo(Name = "Layout")] Layout = 8,

        [FieldInfo(Name = "Gauge")] Gauge = 9,
        [FieldInfo(Name = "Thickness")] Thickness = 10,
        [FieldInfo(Name = "Cecure & Good Shaping")] CecureGoodShaping = 11,

        [FieldInfo(Name = "Corrosion")] Corrosion = 12,

        [FieldInfo(Name = "Sticking Level/Glue")] StickingLevelGlue = 13,
        [FieldInfo(Name = "Metal Detection Inspection")] MetalDetectionInspection = 14
    }
}
