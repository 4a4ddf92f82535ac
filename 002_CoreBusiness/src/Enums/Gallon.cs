/*
 * Single-member enum whose only value, Px (0), displays as px.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public enum Gallon : byte
    {
        [FieldInfo(Name = "px")]
        Px = 0
    }
}
