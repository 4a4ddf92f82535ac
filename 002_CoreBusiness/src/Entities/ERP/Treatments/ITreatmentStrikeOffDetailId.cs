/*
 * Contract for a type carrying a StyleTreatmentStrikeOffDetailId integer.
 */
namespace Core.Business.Entities.ERP.Treatments
{
    public interface ITreatmentStrikeOffDetailId
    {
        int StyleTreatmentStrikeOffDetailId { get; set; }
    }
}
