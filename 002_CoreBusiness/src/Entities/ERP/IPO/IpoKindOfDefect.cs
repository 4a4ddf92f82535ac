using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Tells the rows of the shared defect positions table apart: 1 - Position, 2 - Density.
    /// </summary>
    public enum IpoKindOfDefect : byte
    {
        [FieldInfo(Name = "-- Kind --")]
        Unknown = 0,
        [FieldInfo(Name = "Position")]
        Position = 1,
        [FieldInfo(Name = "Density")]
        Density = 2,
    }
}
