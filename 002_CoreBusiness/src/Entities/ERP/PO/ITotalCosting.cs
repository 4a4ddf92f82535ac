namespace Core.Business.Entities.ERP.PO
{
    /// <summary>
    /// The cost totals of a style per category (in $), as a pre-costing row carries them. A blank
    /// category stays null instead of zero.
    /// </summary>
    public interface ITotalCosting
    {
        decimal? TotalOfCMP { get; set; }
        decimal? TotalOfFabric { get; set; }
        decimal? TotalOfTrim { get; set; }
        decimal? TotalOfTreatmentInhouse { get; set; }
        decimal? TotalOfTreatmentOutsource { get; set; }
        decimal? TotalTesting { get; set; }
        decimal? TotalGA { get; set; }
        decimal? TotalOfEMB { get; set; }
        decimal? TotalOfAOP { get; set; }
        decimal? TotalOfDyeWash { get; set; }
    }
}
