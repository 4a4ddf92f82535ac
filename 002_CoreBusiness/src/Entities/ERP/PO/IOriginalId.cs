/*
 * Contract for any type that carries an integer OriginalId.
 */
namespace Core.Business.Entities.ERP.PO
{
    public interface IOriginalId
    {
        int OriginalId { get; set; }
    }
}
