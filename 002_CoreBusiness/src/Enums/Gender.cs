/*
 * Gender with Unknown (0) as the default, then Male and Female.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public enum Gender : byte
    {
        [FieldInfo(Name = "Unknown")]
        Unknown = 0,
        [FieldInfo(Name = "Male")]
        Male = 1,
        [FieldInfo(Name = "Female")]
        Female = 2
    }
}
