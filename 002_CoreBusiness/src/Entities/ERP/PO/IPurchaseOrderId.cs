/*
 * Contract for any type that carries an integer purchase order id.
 */
namespace Core.Business.Entities.ERP.PO
{
    public interface IPurchaseOrderId
    {
        int PurchaseOrderId { get; set; }
    }
}
