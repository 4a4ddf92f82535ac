/*
 * Field info attribute with an extra background colour string for status display.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.PO
{
    public class StatusInfoAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }
}
