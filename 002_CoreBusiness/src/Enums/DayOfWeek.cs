/*
 * Days of the week with Vietnamese labels; Sunday is 0 through Saturday 6, the same numbers as
 * System.DayOfWeek, so a cast between the two keeps the day.
 */
using Core.Attributes;
using System;

namespace Core.Business.Enums
{
    public enum DayOfWeek : byte
    {
        [FieldInfo(Name = "Chủ nhật")]
        Sunday = 0,
        [FieldInfo(Name = "Thứ 2")]
        Monday = 1,
        [FieldInfo(Name = "Thứ 3")]
        Tuesday = 2,
        [FieldInfo(Name = "Thứ 4")]
        Wednesday = 3,
        [FieldInfo(Name = "Thứ 5")]
        Thursday = 4,
        [FieldInfo(Name = "Thứ 6")]
        Friday = 5,
        [FieldInfo(Name = "Thứ 7")]
        Saturday = 6,
    }
}
