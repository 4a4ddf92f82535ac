namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// The minimum order per colour (MOC) of a supplier quotation together with the fees quoted
    /// beside it, each fee paired with the currency it is given in.
    /// </summary>
    public interface IMocOtherFee
    {
        decimal? MOC { get; set; }

        decimal? Surcharge { get; set; }

        int SurchargeCurrencyId { get; set; }

        decimal? LocalFeePrice { get; set; }

        int LocalFeeCurrencyId { get; set; }

        decimal? MoldFeePrice { get; set; }

        int MoldFeeCurrencyId { get; set; }

        decimal? VATFeePrice { get; set; }

        int VATFeeCurrencyId { get; set; }

        decimal? BankFeePrice { get; set; }

        int BankFeeCurrencyId { get; set; }
    }
}
