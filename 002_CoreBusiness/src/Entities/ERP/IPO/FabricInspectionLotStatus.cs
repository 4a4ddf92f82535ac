using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// State of an inspection lot. None has no display name; a lot's return-to-supplier answers
    /// are given only once it is Approved.
    /// </summary>
    public enum FabricInspectionLotStatus : byte
    {
        [FabricInspectionLotStatus(Name = "-- LOT Status --")]
        None = 0,
        [FabricInspectionLotStatus(Name = "Approved", BgColor = "bg-green", TextColor = "text-green", BgColorHex = "#00a65a")]
        Approved = 1,
    }
}
