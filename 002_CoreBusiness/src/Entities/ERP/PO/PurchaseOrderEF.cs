/*
 * Maps purchase-order columns for Entity Framework onto the ERP.PurchaseOrders table.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Business.Entities.ERP.PO
{
    [Table("[ERP.PurchaseOrders]")]
    public class PurchaseOrderEF : BasePurchaseOrder<PurchaseOrder>
    {
    }
}
