/*
 * Sections of a mockup, each with a display name, a text colour class (set through BgColor), a
 * dialog size class and a module name; the four treatment sections use a derived attribute that
 * also names their TreatmentSection.
 */
using Core.Attributes;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.Mockups
{
    public enum MockupSection : byte
    {
        [MockupSection(Name = "-- Mockup Section --")]
        Unknown = 0,

        [MockupSection(Name = "Order Quantity", BgColor = "text-green", DialogSize = "modal-lg-super", Module = "OrderQuantity")]
        OrderQuantity = 1,
        [MockupSection(Name = "Fabric Information", BgColor = "text-red", DialogSize = "modal-lg-super", Module = "Fabric")]
        Fabric = 2,
        [MockupSection(Name = "Trim Information", BgColor = "text-blue", DialogSize = "modal-lg-super", Module = "Trim")]
        Trim = 3,
        /// <summary>
        /// Printing, OutSource, EMB and Dyewash all share the Treatment module and differ by
        /// TreatmentSection; Dyewash gets the smaller modal-lg-3 dialog.
        /// </summary>
        [MockupSectionForTreatment(Name = "Print In-House", BgColor = "text-maroon", DialogSize = "modal-lg-6", Module = "Treatment", TreatmentSection = TreatmentSection.PRINT)]
        Printing = 4,
        /// <summary>
        /// OutSource is declared here but valued 11, so Enum.GetValues, which sorts by value, lists
        /// it after POM (8) rather than after Printing (4).
        /// </summary>
        [MockupSectionForTreatment(Name = "Print Outsource", BgColor = "text-purple", DialogSize = "modal-lg-6", Module = "Treatment", TreatmentSection = TreatmentSection.OUTSOURCE)]
        OutSource = 11,
        [MockupSectionForTreatment(Name = "Embellishment", BgColor = "text-yellow", DialogSize = "modal-lg-6", Module = "Treatment", TreatmentSection = TreatmentSection.EMB)]
        EMB = 5,
        [MockupSectionForTreatment(Name = "Dye/Wash", BgColor = "text-navy", DialogSize = "modal-lg-3", Module = "Treatment", TreatmentSection = TreatmentSection.DYEWASH)]
        Dyewash = 6,

        [MockupSection(Name = "Sewing Operation Process", BgColor = "text-teal", DialogSize = "modal-lg-6", Module = "CMP")]
        CMP = 7,
        [MockupSection(Name = "Point Of Measurement", BgColor = "text-aqua", DialogSize = "modal-lg-6", Module = "POM")]
        POM = 8,
    }
}
