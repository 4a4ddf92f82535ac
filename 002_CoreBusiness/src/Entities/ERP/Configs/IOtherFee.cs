namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// A row that carries one "other fee": its type, the amount and the currency of the amount.
    /// Supplier quotations, price requests and costing lines all hold these three columns.
    /// </summary>
    public interface IOtherFee
    {
        int OtherFeeTypeId { get; set; }

        decimal? OtherFeePrice { get; set; }

        int OtherFeeCurrencyId { get; set; }
    }
}
