/*
 * Holds the ERP enums whose members carry display data through attributes derived from
 * FieldInfoAttribute, and the attribute classes they use. Each attribute gives a member a display
 * Name and, by attribute type, extra data: a target PurchaseOrder.Style.Status and confirm message
 * for flow actions, an order for colour counts, a prefix for printing prices, and colours for
 * price requests. Code that reads these enums reflects over the member attributes, as EnumMapper
 * does, so values and attribute settings must change together. Every enum is byte-backed, so each
 * value must fit in 0 to 255.
 */
using Core.Attributes;
using Core.Business.Entities.ERP.PO;

namespace Core.Business.Enums.ERP
{
    public class ErpCommonEnum
    {
        /// <summary>
        /// ChangeToState is the style status an action leads to; ConfirmMessage is a format string
        /// with a {0} slot, left null on Save.
        /// </summary>
        public class FabricFlowActionAttribute : FieldInfoAttribute
        {
            public PurchaseOrder.Style.Status ChangeToState { get; set; }

            public string ConfirmMessage { get; set; }
        }

        /// <summary>
        /// Adds no members, so trim actions carry the same ChangeToState and ConfirmMessage data as
        /// fabric actions.
        /// </summary>
        public class TrimFlowActionAttribute : FabricFlowActionAttribute
        {
        }

        /// <summary>
        /// DisplayOrder gives an ordering apart from the stored byte; members that don't set it
        /// keep the int default 0.
        /// </summary>
        public class NumberOfColorInfoAttribute : FieldInfoAttribute
        {
            public int DisplayOrder { get; set; }
        }

        public class PrintingPriceTypeInfoAttribute : FieldInfoAttribute
        {
            public string Prefix { get; set; }
        }

        /// <summary>
        /// BgColor holds a CSS class name and BgColorHex the matching literal colour for the same
        /// status.
        /// </summary>
        public class PriceRequestInfoAttribute : FieldInfoAttribute
        {
            public string BgColor { get; set; }

            public string BgColorHex { get; set; }
        }

        /// <summary>
        /// Save through BackToDraft use 0 or a single bit (0, 2, 8, 16, 32), while SendToQA is
        /// 0b0010_0110, which is 38. Approved and SendToQA both lead to Finished, and Waiting and
        /// Accepted share one ConfirmMessage format.
        /// </summary>
        public enum FabricFlowAction : byte
        {
            [FabricFlowAction(Name = "Lưu phiếu", ChangeToState = PurchaseOrder.Style.Status.None)]
            Save = 0b0000_0000,
            [FabricFlowAction(Name = "Đợi xác nhận", ChangeToState = PurchaseOrder.Style.Status.Waiting, ConfirmMessage = "SW_1_{0}")]
            Waiting = 0b0000_0010,
            [FabricFlowAction(Name = "Đã nhận", ChangeToState = PurchaseOrder.Style.Status.Accepted, ConfirmMessage = "SW_1_{0}")]
            Accepted = 0b0000_1000,
            [FabricFlowAction(Name = "Đã duyệt", ChangeToState = PurchaseOrder.Style.Status.Finished, ConfirmMessage = "SW_3_{0}")]
            Approved = 0b001_0000,
            [FabricFlowAction(Name = "Bản nháp", ChangeToState = PurchaseOrder.Style.Status.Rejected, ConfirmMessage = "SW_2_{0}")]
            BackToDraft = 0b010_0000,
            [FabricFlowAction(Name = "Gửi cho QA", ChangeToState = PurchaseOrder.Style.Status.Finished, ConfirmMessage = "SW_4_{0}")]
            SendToQA = 0b0010_0110
        }

        /// <summary>
        /// Unknown at 0 matches an unset byte and carries a dashed placeholder name, a pattern
        /// KindOfPrintEnum and WastageTypes repeat.
        /// </summary>
        public enum FeatureTypes : byte
        {
            [FieldInfoAttribute(Name = "-- Feature Type --")]
            Unknown = 0,

            [FieldInfoAttribute(Name = "POM")]
            IsPOM = 1,

            [FieldInfoAttribute(Name = "Cut Panel")]
            IsCutPanel = 2,
        }

        public enum KindOfPrintEnum : byte
        {
            [FieldInfoAttribute(Name = "-- Kind Of Print --")]
            Unknown = 0,

            [FieldInfoAttribute(Name = "WATERBASE")]
            WATERBASE = 1,

            [FieldInfoAttribute(Name = "DISCHARGE")]
            DISCHARGE = 2,

            [FieldInfoAttribute(Name = "RUBBER")]
            RUBBER = 3
        }

        /// <summary>
        /// Counts 1 to 15 are stored as their own number, so a stored byte maps straight to the
        /// count.
        /// </summary>
        public enum NumberOfColorEnum : byte
        {
            [NumberOfColorInfoAttribute(Name = "-- Number Of Color --")]
            Unknown = 0,

            /// <summary>
            /// Zero is stored as 255 because 0 already belongs to Unknown; its DisplayOrder 0 still
            /// puts it before One. Unknown sets no DisplayOrder, so it also has 0.
            /// </summary>
            [NumberOfColorInfoAttribute(Name = "0", DisplayOrder = 0)]
            Zero = 255,

            [NumberOfColorInfoAttribute(Name = "1", DisplayOrder = 1)]
            One = 1,

            [NumberOfColorInfoAttribute(Name = "2", DisplayOrder = 2)]
            Two = 2,

            [NumberOfColorInfoAttribute(Name = "3", DisplayOrder = 3)]
            Three = 3,

            [NumberOfColorInfoAttribute(Name = "4", DisplayOrder = 4)]
            Four = 4,

            [NumberOfColorInfoAttribute(Name = "5", DisplayOrder = 5)]
            Five = 5,

            [NumberOfColorInfoAttribute(Name = "6", DisplayOrder = 6)]
            Six = 6,

            [NumberOfColorInfoAttribute(Name = "7", DisplayOrder = 7)]
            Seven = 7,

            [NumberOfColorInfoAttribute(Name = "8", DisplayOrder = 8)]
            Eight = 8,

            [NumberOfColorInfoAttribute(Name = "9", DisplayOrder = 9)]
            Nine = 9,

            [NumberOfColorInfoAttribute(Name = "10", DisplayOrder = 10)]
            Ten = 10,

            [NumberOfColorInfoAttribute(Name = "11", DisplayOrder = 11)]
            Eleven = 11,

            [NumberOfColorInfoAttribute(Name = "12", DisplayOrder = 12)]
            Twelve = 12,

            [NumberOfColorInfoAttribute(Name = "13", DisplayOrder = 13)]
            Thirteen = 13,

            [NumberOfColorInfoAttribute(Name = "14", DisplayOrder = 14)]
            Fourteen = 14,

            [NumberOfColorInfoAttribute(Name = "15", DisplayOrder = 15)]
            Fifteen = 15
        }

        /// <summary>
        /// Each member has two attributes: a FieldInfoAttribute with the list name and a
        /// PriceRequestInfoAttribute with label and colours. Only None has differing names ("--
        /// State --" and "N/A"). Waiting, Accepted and Approved reuse the numbers from
        /// FabricFlowAction.
        /// </summary>
        public enum PriceRequestStatus : byte
        {
            [FieldInfoAttribute(Name = "-- State --")]
            [PriceRequestInfoAttribute(Name = "N/A", BgColor = "bg-gray", BgColorHex = "#6c757d")]
            None = 0b0000_0000,

            [FieldInfoAttribute(Name = "Waiting")]
            [PriceRequestInfoAttribute(Name = "Waiting", BgColor = "bg-yellow", BgColorHex = "#f39c12")]
            Waiting = 0b0000_0010,

            [FieldInfoAttribute(Name = "Accepted")]
            [PriceRequestInfoAttribute(Name = "Accepted", BgColor = "bg-blue", BgColorHex = "#0073b7")]
            Accepted = 0b0000_1000,

            [FieldInfoAttribute(Name = "Approved")]
            [PriceRequestInfoAttribute(Name = "Approved", BgColor = "bg-green", BgColorHex = "#00a65a")]
            Approved = 0b00_0001_0000,

            [FieldInfoAttribute(Name = "Rejected")]
            [PriceRequestInfoAttribute(Name = "Rejected", BgColor = "bg-red", BgColorHex = "#dd4b39")]
            Rejected = 0b00_0010_0000,

            [FieldInfoAttribute(Name = "Cancelled")]
            [PriceRequestInfoAttribute(Name = "Cancelled", BgColor = "bg-purple", BgColorHex = "#605ca8")]
            Cancelled = 0b0000_0100_0000
        }



        /// <summary>
        /// None sets no Prefix; values 1 to 3 carry prefixes "3", "4" and "5" in that order.
        /// </summary>
        public enum PrintingPriceTypes : byte
        {
            [PrintingPriceTypeInfoAttribute(Name = "None")]
            None = 0,

            [PrintingPriceTypeInfoAttribute(Name = "Printing Price", Prefix = "3")]
            PrintInhouse = 1,

            [PrintingPriceTypeInfoAttribute(Name = "Printing Price Outsource", Prefix = "4")]
            PrintOuthouse = 2,

            [PrintingPriceTypeInfoAttribute(Name = "Dyewash Price", Prefix = "5")]
            Dyewash = 3,
        }

        /// <summary>
        /// Matches FabricFlowAction value for value and setting for setting, so the two stay equal
        /// only if edited together.
        /// </summary>
        public enum TrimFlowAction : byte
        {
            [TrimFlowAction(Name = "Lưu phiếu", ChangeToState = PurchaseOrder.Style.Status.None)]
            Save = 0b0000_0000,
            [TrimFlowAction(Name = "Đợi xác nhận", ChangeToState = PurchaseOrder.Style.Status.Waiting, ConfirmMessage = "SW_1_{0}")]
            Waiting = 0b0000_0010,
            [TrimFlowAction(Name = "Đã nhận", ChangeToState = PurchaseOrder.Style.Status.Accepted, ConfirmMessage = "SW_1_{0}")]
            Accepted = 0b0000_1000,
            [TrimFlowAction(Name = "Đã duyệt", ChangeToState = PurchaseOrder.Style.Status.Finished, ConfirmMessage = "SW_3_{0}")]
            Approved = 0b001_0000,
            [TrimFlowAction(Name = "Bản nháp", ChangeToState = PurchaseOrder.Style.Status.Rejected, ConfirmMessage = "SW_2_{0}")]
            BackToDraft = 0b010_0000,
            [TrimFlowAction(Name = "Gửi cho QA", ChangeToState = PurchaseOrder.Style.Status.Finished, ConfirmMessage = "SW_4_{0}")]
            SendToQA = 0b0010_0110
        }

        /// <summary>
        /// Values start at 2; no member uses 1, so a stored 1 matches no member and has no name.
        /// </summary>
        public enum WastageTypes : byte
        {
            [FieldInfoAttribute(Name = "-- Wastage Type --")]
            Unknown = 0,

            [FieldInfoAttribute(Name = "FABRIC TREATMENT")]
            FABRIC_TREATMENT = 2,

            [FieldInfoAttribute(Name = "TRIMS")]
            TRIMS = 3,

            [FieldInfoAttribute(Name = "TREATMENT INHOUSE")]
            TREATMENT_INHOUSE = 4,

            [FieldInfoAttribute(Name = "TREATMENT OUTSOURCE ON GARMENT")]
            TREATMENT_OUTSOURCE_ON_GARMENT = 5,

            [FieldInfoAttribute(Name = "TREATMENT OUTSOURCE ON PANEL")]
            TREATMENT_OUTSOURCE_ON_PANEL = 6
        }
    }
}
