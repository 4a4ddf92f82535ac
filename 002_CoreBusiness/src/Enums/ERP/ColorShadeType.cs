/*
 * Colour shade grades A to E valued 1 to 5, with Unknown (0) as the placeholder option.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum ColorShadeType : byte
    {
        [FieldInfo(Name = "-- Color Shade --")]
        Unknown = 0,
        [FieldInfo(Name = "A")]
        A = 1,
        [FieldInfo(Name = "B")]
        B = 2,
        [FieldInfo(Name = "C")]
        C = 3,
        [FieldInfo(Name = "D")]
        D = 4,
        [FieldInfo(Name = "E")]
        E = 5,
    }
}
