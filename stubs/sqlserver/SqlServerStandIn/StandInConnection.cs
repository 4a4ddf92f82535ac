// Stand-in of SqlConnection: a MySqlConnector connection that runs in MariaDB's sql_mode MSSQL, so that the server
// takes [bracketed] names, N'...' strings and OFFSET ... FETCH.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInConnection : DbConnection
    {
        internal MySqlConnection Inner { get; } = new MySqlConnection();

        public override string ConnectionString
        {
            get => Inner.ConnectionString;
            set => Inner.ConnectionString = value;
        }

        public override string Database => Inner.Database;

        public override string DataSource => Inner.DataSource;

        public override string ServerVersion => Inner.ServerVersion;

        public override ConnectionState State => Inner.State;

        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);

        /// <summary>
        /// Unlike SqlConnection.Open, this also sets sql_mode, on every Open since a SET without
        /// GLOBAL lasts only for that session.
        /// </summary>
        public override void Open()
        {
            Inner.Open();
            using (var command = new MySqlCommand("SET sql_mode = 'MSSQL'", Inner))
            {
                command.ExecuteNonQuery();
            }
        }

        public override void Close() => Inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new StandInCommand(Inner.CreateCommand()) { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
