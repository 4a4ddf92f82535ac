using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public class ReportTypeAttribute : FieldInfoAttribute
    {
        //Đây là property để đính kèm quyền để tạo hiễn thị menu
        public int Per { get; set; }

        //Ẩn trường lọc thời gian
        public bool HideFilterDateReport { get; set; }
    }
}
