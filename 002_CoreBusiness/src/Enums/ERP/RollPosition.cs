/*
 * Byte-backed position along a roll, running Beginning = 1, Middle = 2, End = 3, with Unknown = 0
 * as the placeholder.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum RollPosition : byte
    {
        [FieldInfo(Name = "-- Roll Position --")] Unknown = 0,
        [FieldInfo(Name = "Beginning")] Beginning = 1,
        [FieldInfo(Name = "Middle")] Middle = 2,
        [FieldInfo(Name = "End")] End = 3
    }
}
