/*
 * Request kinds with two-letter members and full display names, such as LD shown as Labdip; NA (0)
 * is the default.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum KindOfRequest : byte
    {
        [FieldInfo(Name = "-- N/A --")]
        NA = 0,
        [FieldInfo(Name = "Swatch")]
        SW = 1,
        [FieldInfo(Name = "Development")]
        DE = 2,
        [FieldInfo(Name = "Labdip")]
        LD = 3,
        [FieldInfo(Name = "QA")]
        QA = 4,
    }
}
