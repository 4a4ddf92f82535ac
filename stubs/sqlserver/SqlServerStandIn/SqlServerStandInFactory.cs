// Stand-in of SQL Server's ADO.NET provider (System.Data.SqlClient) for the ERP database's replacement: a provider
// factory that hands on to MySqlConnector and MariaDB. A caller chooses it by the providerName of its connection
// string and registers it under <system.data><DbProviderFactories> (see ../README.md).
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();

        public override DbCommand CreateCommand() => new StandInCommand(new MySqlCommand());

        public override DbParameter CreateParameter() => new MySqlParameter();
    }
}
