/*
 * Pushes one purchase order style item to the listed users of a company through the web hub; the
 * reply has only the base fields.
 */
namespace Core.Api.Drivers.WebHub.Entities
{
    using System.Collections.Generic;
    using static Core.Business.Entities.ERP.PO.PurchaseOrder.Style;
    using Core.Web.Api;

    public class PushPurchaseOrderStyleToBoardOnline
    {
        public class Request
        {
            public int CompanyId { get; set; }
            public List<int> UserIds { get; set; }
            public ItemOnline ItemOnline { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
