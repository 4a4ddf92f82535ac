namespace Core.Business.Entities
{
    /// <summary>
    /// Config set by the administrator for one company (CompanySetting.ConfigByAdmin).
    /// </summary>
    public class CompanyConfig
    {
        public int CompanyId { get; set; }
    }
}
