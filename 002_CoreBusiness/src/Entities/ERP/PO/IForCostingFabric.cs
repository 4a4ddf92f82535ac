using System;

namespace Core.Business.Entities.ERP.PO
{
    /// <summary>
    /// The columns the shared fabric costing query fills on its row type: the fabric's unit code
    /// and the dates of the technical request the rating belongs to.
    /// </summary>
    public interface IForCostingFabric
    {
        string UnitCode { get; set; }
        DateTime? TechnicalSentMerDate { get; set; }
        DateTime? SentTechnicalDate { get; set; }
    }
}
