/*
 * Extends the mockup section attribute with the treatment section it belongs to.
 */
using Core.Business.Entities.ERP.Mockups;
using Core.Business.Enums.ERP;

namespace Core.Business.Entities.ERP.Mockups;

public class MockupSectionForTreatmentAttribute : MockupSectionAttribute
{
    public Core.Business.Enums.ERP.TreatmentSection TreatmentSection { get; set; }
}
