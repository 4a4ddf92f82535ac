/*
 * Int-backed shrinkage measurement kinds with no zero member, so a default value of 0 has no name.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum ShrinkageDetailType
    {
        [FieldInfo(Name = "SHRINKAGE LENGTH (%)")] ShrinkageLength = 1,
        [FieldInfo(Name = "SHRINKAGE WIDTH (%)")] ShrinkageWidth = 2,
    }
}
