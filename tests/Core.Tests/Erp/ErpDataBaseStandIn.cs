using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Core.DataBase.ADOProvider;

namespace Core.Tests.Erp
{
    /// <summary>
    /// Stands in for the ERP database while a data source that opens its own connection (through
    /// ModelBase&lt;User.Db&gt;.Inst) is read: every reader gives Rows, every scalar its row count, and each
    /// command's SQL is kept in Commands. Dispose gives Inst back its own service.
    /// </summary>
    public sealed class ErpDataBaseStandIn : IDataBaseService, IDisposable
    {
        private static readonly object Gate = new object();

        public ErpDataBaseStandIn(DataTable rows)
        {
            System.Threading.Monitor.Enter(Gate);
            Rows = rows;
            ModelBase<Core.Business.Entities.User.Db>.Inst.SetDataBaseService(this);
        }

        public DataTable Rows { get; }

        public List<string> Commands { get; } = new List<string>();

        public TResult Execute<TResult>(Func<DbCommand, TResult> work)
        {
            return work(new Command(this));
        }

        public void Dispose()
        {
            ModelBase<Core.Business.Entities.User.Db>.Inst.SetDataBaseService(null);
            System.Threading.Monitor.Exit(Gate);
        }

        private sealed class Command : DbCommand
        {
            private readonly ErpDataBaseStandIn owner;
            private readonly SqlParameterCollection parameters = new SqlCommand().Parameters;

            public Command(ErpDataBaseStandIn owner)
            {
                this.owner = owner;
            }

            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override bool DesignTimeVisible { get; set; }

            public override void Cancel()
            {
            }

            public override void Prepare()
            {
            }

            protected override DbParameter CreateDbParameter()
            {
                return new SqlParameter();
            }

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                owner.Commands.Add(CommandText);
                return owner.Rows.CreateDataReader();
            }

            public override object ExecuteScalar()
            {
                owner.Commands.Add(CommandText);
                return owner.Rows.Rows.Count;
            }

            public override int ExecuteNonQuery()
            {
                throw new NotSupportedException("The ERP tests only read.");
            }
        }
    }
}
