// Stand-in of SqlCommand: keeps the T-SQL it is given and hands MariaDB the same command with TSql.Rewrite's forms.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly MySqlCommand inner;
        private StandInConnection connection;

        public StandInCommand(MySqlCommand inner)
        {
            this.inner = inner;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get => inner.CommandTimeout;
            set => inner.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => inner.CommandType;
            set => inner.CommandType = value;
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get => inner.UpdatedRowSource;
            set => inner.UpdatedRowSource = value;
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set
            {
                connection = (StandInConnection)value;
                inner.Connection = connection?.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get => inner.Transaction;
            set => inner.Transaction = (MySqlTransaction)value;
        }

        public override void Cancel() => inner.Cancel();

        /// <summary>
        /// Prepare does nothing in this stub, unlike SqlCommand, which creates a prepared version
        /// of the command on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();

        public override object ExecuteScalar() => Ready().ExecuteScalar();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);

        /// <summary>
        /// Parameters are MySqlConnector parameters here, unlike SqlCommand, which gives
        /// SqlParameter objects.
        /// </summary>
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        private MySqlCommand Ready()
        {
            inner.CommandText = CommandType == CommandType.Text ? TSql.Rewrite(CommandText) : CommandText;
            return inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
