using Core.Attributes;

namespace Core.Business.Enums.ERP
{
    public class TreatmentSectionAttribute : FieldInfoAttribute
    {
        // React hiển thị
        public string BgColor { get; set; }

        public string Color { get; set; }

        //y dieu cham
        public string Acronym { get; set; }

        //tien to de dem order
        public string Prefix { get; set; }

        //module the hien trong audi log
        public string Module { get; set; }

        //Đánh dấu phần này là của mỹ thuật, để selenium thêm vào NT
        public bool IsArtwork { get; set; }
        /// <summary>
        /// Stt gives the order in which sections are shown.
        /// </summary>
        public int Stt { get; set; }
    }
}
