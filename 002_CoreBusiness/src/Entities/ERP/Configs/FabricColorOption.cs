namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Colour option of a fabric, stored as a byte on the fabric rows. None (0) means no option was
    /// chosen; the display names read it as empty text.
    /// </summary>
    public enum FabricColorOption : byte
    {
        None = 0,
    }
}
