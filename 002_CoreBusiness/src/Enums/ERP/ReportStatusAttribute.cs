/*
 * Attribute that adds a Color string to a report status member.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public class ReportStatusAttribute : FieldInfoAttribute
    {
        public string Color { get; set; }
    }
}
