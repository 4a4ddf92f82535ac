/*
 * Report export format, Excel, PDF or CSV, with Unknown (0) as the placeholder choice.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public enum ReportFileType : byte
    {
        [FieldInfo(Name = "-- Format File --")]
        Unknown = 0,
        [FieldInfo(Name = "Excel")]
        Excel = 1,
        [FieldInfo(Name = "PDF")]
        PDF = 2,
        [FieldInfo(Name = "CSV")]
        CSV = 3,
    }
}
