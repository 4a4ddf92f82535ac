using System.Data.Common;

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
        /// A new, still closed connection made by the provider's factory.
        /// </summary>
        public DbConnection CreateConnection()
        {
            var connection = DbProviderFactories.GetFactory(Provider).CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }
    }
}
