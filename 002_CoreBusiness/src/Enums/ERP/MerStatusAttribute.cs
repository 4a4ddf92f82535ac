/*
 * Attribute adding a permission number, a display order and a WorkTypes value to a status member.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.PO;

namespace Core.Business.Enums.ERP
{
    public class MerStatusAttribute : FieldInfoAttribute
    {
        public int Permission { get; set; }

        public int DisplayOrder { get; set; }

        public WorkTypes WorkType { get; set; }
    }
}
