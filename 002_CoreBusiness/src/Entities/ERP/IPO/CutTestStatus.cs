using Core.Attributes;

namespace Core.Business.Entities.ERP.IPO
{
    /// <summary>
    /// Status of a fabric inspection (cut test) request, kept in the request's Status column and
    /// shown on its lots through CutTestStatusAttribute.
    /// </summary>
    public enum CutTestStatus : byte
    {
        [CutTestStatus(Name = "-- Cut Test Status --")]
        Unknown = 0,
    }
}
