/*
 * Posts costing quotation details and receives the rendered content back as an HTML string.
 */
namespace Core.Api.Drivers.App.Entities
{
    using System.Collections.Generic;
    using static Core.Business.Entities.ERP.Costings.CostingSheet;

    public class QuotationPdfRequest : RequestBase
    {
        /// <summary>
        /// Starts as an empty list, so callers can add details without a null check.
        /// </summary>
        public List<Quotation.Detail> Details { get; set; } = new List<Quotation.Detail>();
    }

    public class QuotationPdfResponsve : ResponseBase
    {
        public string HtmlContent { get; set; }
    }
}
