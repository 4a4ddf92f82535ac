/*
 * Byte-backed join kinds; each member's attribute carries its SQL keyword text, for example Left
 * gives "LEFT OUTER JOIN".
 */
namespace Core.Business.Services
{
    public enum JoinType : byte
    {
        [JoinTypeAttribute(SynTax = "INNER JOIN")]
        Inner = 0,

        [JoinTypeAttribute(SynTax = "LEFT OUTER JOIN")]
        Left = 1,

        [JoinTypeAttribute(SynTax = "RIGHT OUTER JOIN")]
        Right = 2,
    }
}
