/*
 * Defines attribute types placed on status enum members. Each extends FieldInfoAttribute and keeps
 * the inherited Name. Status attributes add colors for display. Flow attributes describe a
 * transition with its target state, in one case also its source state, plus a confirmation
 * message.
 */
namespace Core.Business.Entities.ERP.IPO
{
    using Core.Attributes;

    /// <summary>
    /// Used on IpoStatus members, where BgColor holds a CSS class name such as bg-gray.
    /// </summary>
    public class IpoStatusAttribute : FieldInfoAttribute
    {
        public string BgColor{ get; set; }
    }
    public class IpoMasterStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }
    /// <summary>
    /// Describes a move from StatusOlder to StatusNew, with the message shown to confirm it.
    /// </summary>
    public class IpoMasterStatusFlowAttribute : FieldInfoAttribute
    {
        public IpoMasterStatus StatusOlder { get; set; }
        public IpoMasterStatus StatusNew { get; set; }
        public string ConfirmMessage { get; set; }
    }

    public class IpoGreigeStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
    }

    /// <summary>
    /// Flow action attributes name only the state an action leads to, not the state it starts from.
    /// </summary>
    public class IpoGreigeFlowActionAttribute : FieldInfoAttribute
    {
        public IpoGreigeStatus ChangeToState { get; set; }
        public string ConfirmMessage { get; set; }
    }

    /// <summary>
    /// Unlike the PO status attributes, these carry a text color and a second background value
    /// besides BgColor.
    /// </summary>
    public class ShippingSampleStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
        public string TextColor { get; set; }
        public string BgColorHex { get; set; }
    }

    public class ShippingSampleFlowActionAttribute : FieldInfoAttribute
    {
        public ShippingSampleStatus ChangeToState { get; set; }
        public string ConfirmMessage { get; set; }
    }

    public class CutTestStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
        public string TextColor { get; set; }
        public string BgColorHex { get; set; }
    }

    public class CutTestFlowActionAttribute : FieldInfoAttribute
    {
        public CutTestStatus ChangeToState { get; set; }
        public string ConfirmMessage { get; set; }
    }

    public class FabricInspectionLotStatusAttribute : FieldInfoAttribute
    {
        public string BgColor { get; set; }
        public string TextColor { get; set; }
        public string BgColorHex { get; set; }
    }

    public class FabricInspectionLotFlowActionAttribute : FieldInfoAttribute
    {
        public FabricInspectionLotStatus ChangeToState { get; set; }
        public string ConfirmMessage { get; set; }
    }
}
