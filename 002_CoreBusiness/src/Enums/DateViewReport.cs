/*
 * Report period choice, by month (0, the default) or by quarter, with Vietnamese labels.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public enum DateViewReport : byte
    {
        [FieldInfo(Name = "Xem theo tháng")]
        ViewByMonth = 0,
        [FieldInfo(Name = "Xem theo quý")]
        ViewByQuarter = 1
    }
}
