 /*
  * Extends FieldInfoAttribute with three strings that name columns for the AQL detail, the sample
  * size detail and the standard.
  */
 using Core.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;

namespace Core.Business.Entities.ERP.TrimPO.Inspections
{
    public class StationTypeAttribute : FieldInfoAttribute
    { 

        public string ColumnAQLDetail { set; get; } 
        public string ColumnSampleSizeDetail { set; get; } 
        public string ColumnStandard { set; get; } 
    }
}
