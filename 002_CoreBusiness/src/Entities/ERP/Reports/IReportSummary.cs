namespace Core.Business.Entities.ERP.Reports
{
    /// <summary>
    /// A report row that can also carry the report's summary line: the total and its title.
    /// </summary>
    public interface IReportSummary
    {
        int Total { get; set; }

        string TitleSummary { get; set; }
    }
}
