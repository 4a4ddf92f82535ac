using System.Configuration;
using System.Data.Common;
using System.Linq;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A database the program talks to: a subclass names the ADO.NET provider (invariant name, such as
    /// System.Data.SqlClient) and the connection string.
    /// </summary>
    public abstract class MainDBBase
    {
        protected abstract string ConnectionString { get; }

        protected abstract string Provider { get; }

        /// <summary>
        /// The provider chosen on the first connection.
        /// </summary>
        private string provider;

        /// <summary>
        /// A new, still closed connection made by the provider's factory: the providerName of the configuration's
        /// connection-string entry that holds ConnectionString when it names one, else Provider.
        /// </summary>
        public DbConnection CreateConnection()
        {
            if (provider == null)
            {
                var entry = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>().FirstOrDefault(c => c.ConnectionString == ConnectionString);
                provider = string.IsNullOrEmpty(entry?.ProviderName) ? Provider : entry.ProviderName;
            }

            var connection = DbProviderFactories.GetFactory(provider).CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }
    }
}
