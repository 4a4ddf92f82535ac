/*
 * Table names as string constants for writing SQL.
 */
namespace Core.Business
{
    public class MainDbTable
    {
        public const string Companies = "Companies";
        public const string CompanyConfigs = "CompanyConfigs";
        /// <summary>
        /// The square brackets make SQL Server read the dot as part of the table name instead of as
        /// a schema separator.
        /// </summary>
        public const string Languages_Labels = "[Languages.Labels]";
        public const string Languages_LabelLanguages = "[Languages.LabelLanguages]";
        public const string Languages = "Languages";
        public const string MapTypes = "MapTypes";
        public const string PackageServices = "PackageServices";
        public const string PackageServiceModules = "PackageServiceModules";
        public const string PackageServiceBallotTypes = "PackageServices.BallotTypes";
        public const string Users = "Users";
        public const string UserConfigs = "UserConfigs";
    }
}
