/*
 * Extends the field-info attribute with a background colour string.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.CuttingDockets
{
    public class StatusInfoAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }
}
