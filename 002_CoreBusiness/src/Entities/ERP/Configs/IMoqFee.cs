namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// One price tier of a supplier quotation: the minimum order quantity range it applies to and
    /// the sample and bulk prices, each with its currency.
    /// </summary>
    public interface IMoqFee
    {
        decimal? MOQFrom { get; set; }

        decimal? MOQTo { get; set; }

        decimal? SamplePrice { get; set; }

        int SampleCurrencyId { get; set; }

        decimal? BulkPrice { get; set; }

        int BulkCurrencyId { get; set; }
    }
}
