/*
 * Trim inspection station types; each real type names three columns, one for an AQL detail id, one
 * for a sample size detail id and one for a standard, matching the three StationGroup names.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
    public enum StationType : byte
    {
        [StationType(Name = "-- Station Type --")]
        Unknown = 0,
        /// <summary>
        /// Column names share a per-type prefix, such as Testing_, Physical_ or Metal_.
        /// </summary>
        [StationType(Name = "Testing for trims", ColumnAQLDetail = "Testing_AQLDetailId", ColumnSampleSizeDetail = "Testing_SampleSizeDetailId", ColumnStandard = "Testing_Standard")]
        TESTING_FOR_TRIM = 1,
        [StationType(Name = "Physical inspection", ColumnAQLDetail = "Physical_AQLDetailId", ColumnSampleSizeDetail = "Physical_SampleSizeDetailId", ColumnStandard = "Physical_Standard")]
        PHYSICAL_INSPECTION = 2,
        [StationType(Name = "Metal detection inspection", ColumnAQLDetail = "Metal_AQLDetailId", ColumnSampleSizeDetail = "Metal_SampleSizeDetailId", ColumnStandard = "Metal_Standard")]
        METAL_DETECTION_INSPECTION = 3,
    }
}
