/*
 * Contract for any type that carries an integer style id.
 */
namespace Core.Business.Entities.ERP.PO
{
    public interface IStyleId
    {
        int StyleId { get; set; }
    }
}
