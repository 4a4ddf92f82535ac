/*
 * Edit mode for a field: Percent (0, the default) or Money.
 */
namespace Core.Business.Enums
{
    public enum FieldEdit : byte
    {
        Percent = 0,
        Money = 1
    }
}
