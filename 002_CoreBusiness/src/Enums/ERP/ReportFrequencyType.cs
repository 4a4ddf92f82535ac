/*
 * Byte-backed report frequency; Unknown = 0 carries the placeholder label "-- Frequency --", and
 * the two real choices are OneTime and Recurring.
 */
using Core.Attributes;


namespace Core.Business.Enums.ERP
{
    public enum ReportFrequencyType : byte
    {
        [FieldInfo(Name = "-- Frequency --")] Unknown = 0,
        [FieldInfo(Name = "OneTime")] OneTime = 1,
        [FieldInfo(Name = "Recurring")] Recurring = 2,
    }
}
