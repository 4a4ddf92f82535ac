/*
 * Attribute that adds a Css string to an enum member's field info.
 */
using Core.Attributes;

namespace Core.Business.Enums
{
    public class ColorSystemAttribute : FieldInfoAttribute
    {
        public string Css { get; set; }
    }
}
