/*
 * Attribute that gives an inspection-type member column names for value and result, a popup name
 * and a report name.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public class FabricInspectionTypeAttribute : FieldInfoAttribute
    {
        public string Column { get; set; }

        public string Column_Result { get; set; }

        public string PopupName { get; set; }

        public string NameReport { get; set; }
    }
}
