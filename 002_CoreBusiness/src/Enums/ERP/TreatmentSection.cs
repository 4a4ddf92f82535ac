/*
 * Byte-backed treatment sections whose attributes bundle the display name, module name, acronym,
 * background and text color classes, Prefix, an IsArtwork flag and Stt.
 */
using Core.Attributes;

namespace Core.Business.Enums.ERP {
    public enum TreatmentSection : byte {
        [TreatmentSectionAttribute(Name = "-- Treatment Section --")] Unknown = 0,
        /// <summary>
        /// Stt order differs from the numeric values: PRINT is 1, OUTSOURCE 2, EMB 3 and DYEWASH 4.
        /// EMB and OUTSOURCE share Prefix "4", so Prefix alone does not identify a section.
        /// IsArtwork is true for every section except DYEWASH.
        /// </summary>
        [TreatmentSectionAttribute(Name = "Print", Module = "ManagePrintings", Acronym = "PRT", BgColor = "bg-blue", Color = "text-blue", Prefix = "3", IsArtwork = true, Stt = 1)] PRINT = 1,
        [TreatmentSectionAttribute(Name = "Embellishment", Module = "ManageEMPs", Acronym = "Embellishment", BgColor = "bg-green", Color = "text-green", Prefix = "4", IsArtwork = true, Stt = 3)] EMB = 2,
        [TreatmentSectionAttribute(Name = "Print Outsource", Module = "ManagePrintOutsources", Acronym = "Outsource", BgColor = "bg-teal", Color = "text-teal", Prefix = "4", IsArtwork = true, Stt = 2)] OUTSOURCE = 3,
        [TreatmentSectionAttribute(Name = "Dye/wash", Module = "ManageDyewashs", Acronym = "Dye/wash", BgColor = "bg-yellow", Color = "text-yellow", Prefix = "5", IsArtwork = false, Stt = 4)] DYEWASH = 4

    }


}
