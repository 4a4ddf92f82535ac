/*
 * Strike-off detail fields: artwork print type, optional print size with its unit id, company id
 * and an optional group-size flag.
 */
using Core.Attributes;

namespace Core.Business.Entities.ERP.Treatments
{
    public interface ITreatmentStrikeOffDetail
    {
        TreatmentStrikeOff.PrintType ArtworkPrintType { get; set; }
        decimal? PrintSize { get; set; }
        int PrintUnitId { get; set; }
        int CompanyId { get; set; }
        [PropertyInfo(Name = "CS Follow By Group Size")]
        bool? CsFollowByGroupSize { get; set; }
    }
}
