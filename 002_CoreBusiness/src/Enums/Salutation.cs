/*
 * Salutations with Mr at 0, making it the default value.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public enum Salutation : byte
    {
        [FieldInfo(Name = "Mr")]
        Mr = 0,
        [FieldInfo(Name = "Mrs")]
        Mrs = 1,
        [FieldInfo(Name = "Mss")]
        Mss = 2,
    }
}
