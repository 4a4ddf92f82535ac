/*
 * Inspection station groups numbered 1 to 3 (AQL, sample size, standard), with Unknown (0) as the
 * placeholder entry.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
    public enum StationGroup: byte
    {
        [FieldInfo(Name = "-- Station Group --")]
        Unknown = 0,
        [FieldInfo(Name = "AQL")]
        AQL = 1,
        [FieldInfo(Name = "Sample Size")]
        SAMPLE_SIZE =2,
        [FieldInfo(Name = "Standard")]
        STANDARD = 3,
    }
}
