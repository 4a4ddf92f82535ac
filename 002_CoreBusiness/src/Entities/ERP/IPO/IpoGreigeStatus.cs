using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// State of a greige fabric PO. The zero value means no status was set, and IpoFabricGreige
    /// shows it as an empty name.
    /// </summary>
    public enum IpoGreigeStatus : byte
    {
        [IpoGreigeStatus(Name = "-- PO Greige Status --")]
        Unknown = 0,
    }
}
