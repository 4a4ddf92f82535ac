using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Core.DataBase.ADOProvider;

namespace Core.Tests
{
    /// <summary>
    /// The database service a data source or model is given in place of a connection: every reader it hands out
    /// gives Rows (none by default), every scalar their count, and each command is kept so a test can read the SQL
    /// and parameters that were sent.
    /// </summary>
    public sealed class DataBaseStandIn : IDataBaseService
    {
        public DataBaseStandIn(DataTable rows = null)
        {
            Rows = rows ?? new DataTable();
        }

        public DataTable Rows { get; }

        public List<DbCommand> Commands { get; } = new List<DbCommand>();

        public TResult Execute<TResult>(Func<DbCommand, TResult> work)
        {
            var command = new Command(this);
            Commands.Add(command);
            return work(command);
        }

        private sealed class Command : DbCommand
        {
            private readonly DataBaseStandIn owner;
            private readonly SqlCommand parameters = new SqlCommand();

            public Command(DataBaseStandIn owner)
            {
                this.owner = owner;
            }

            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => parameters.Parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            public override int ExecuteNonQuery() => 0;
            public override object ExecuteScalar() => owner.Rows.Rows.Count;
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => owner.Rows.CreateDataReader();
        }
    }
}
