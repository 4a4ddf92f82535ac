namespace Core.Business.Entities
{
    /// <summary>
    /// A query whose CompanyId takes the user's company when the request leaves it unset.
    /// </summary>
    public interface ICompanyNeedDefault
    {
        int CompanyId { get; set; }
    }
}
