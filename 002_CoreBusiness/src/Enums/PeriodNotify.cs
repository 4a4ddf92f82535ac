/*
 * Notification period, weekly (0, the default) or monthly, with Vietnamese labels.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public enum PeriodNotify : byte
    {
        [FieldInfo(Name = "Theo tuần")]
        ByWeek = 0,
        [FieldInfo(Name = "Theo tháng")]
        ByMonth = 1
    }
}
