using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Web.Hosting;
using Core.DataBase.ADOProvider;

namespace Core.Tests.Business
{
    /// <summary>
    /// The database service a data source is given in place of a connection: every command it hands out returns
    /// no rows, and is kept so a test can read the SQL and parameters that were sent.
    /// </summary>
    public sealed class NoDatabase : IDataBaseService
    {
        public List<DbCommand> Commands { get; } = new List<DbCommand>();

        public TResult Execute<TResult>(Func<DbCommand, TResult> work)
        {
            var command = new EmptyCommand();
            Commands.Add(command);
            return work(command);
        }

        private sealed class EmptyCommand : DbCommand
        {
            private readonly SqlCommand parameters = new SqlCommand();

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
            public override object ExecuteScalar() => 0;
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new DataTable().CreateDataReader();
        }
    }

    /// <summary>
    /// A request as the web server hands it to ASP.NET, coming from the given IP address.
    /// </summary>
    public sealed class WebRequestFrom : SimpleWorkerRequest
    {
        private readonly string ip;

        public WebRequestFrom(string ip) : base("/", Path.GetTempPath(), "default.aspx", string.Empty, new StringWriter())
        {
            this.ip = ip;
        }

        public override string GetRemoteAddress() => ip;
    }

    /// <summary>
    /// Runs work in an app domain of its own, which reads the test run's configuration afresh. Under Mono, once
    /// System.Web is used (a request's browser, HttpUtility.UrlEncode), the domain's configuration is read as a web
    /// site's and its appSettings are gone: work that uses System.Web runs here so as not to take them from the
    /// tests after it, and work that reads appSettings runs here so as not to lose them to the tests before it.
    /// </summary>
    public static class OwnDomain
    {
        public static T Run<T>(Func<T> work)
        {
            var domain = AppDomain.CreateDomain("own", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(new Job<T> { Work = work }.Run);
                return (T)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Serializable]
        private sealed class Job<T>
        {
            public Func<T> Work;

            public void Run() => AppDomain.CurrentDomain.SetData("result", Work());
        }
    }
}
