using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Core.Business;
using Core.DataBase.ADOProvider;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The ERP database's replacement (stubs/sqlserver: MariaDB behind the SQL Server stand-in provider), started
    /// afresh for the tests of the "Database" collection on the port of App.config's MainDb, in a folder beside the
    /// tests, and stopped after them.
    /// </summary>
    public sealed class SqlServerReplacement : IDisposable
    {
        private static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver");

        private static readonly string Stubs = Path.Combine(ErpServer.RepoRoot, "stubs", "sqlserver");

        public SqlServerReplacement()
        {
            Run("start.sh", "--port", "3317", "--dir", Folder);
        }

        public void Dispose()
        {
            Run("stop.sh", "--dir", Folder);
        }

        /// <summary>
        /// The entity, added as a new row by its own Insert (which sets its identity).
        /// </summary>
        public static T Insert<T>(T entity) where T : ModelBase
        {
            entity.Insert();
            return entity;
        }

        /// <summary>
        /// What work gives under the Vietnamese culture of the ERP's users, whose decimal separator is a comma.
        /// </summary>
        public static T Vietnamese<T>(Func<T> work)
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
                return work();
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        public static void Vietnamese(Action work) => Vietnamese(() => { work(); return 0; });

        /// <summary>
        /// The rows of a query, sent as the program sends its own: MainDb's service, through the configured provider.
        /// </summary>
        public static DataTable Rows(string sql, params object[] values)
        {
            return new MainDb.Service().Execute(command =>
            {
                command.CommandText = sql;
                for (var i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }

                var table = new DataTable();
                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }

                return table;
            });
        }

        private static void Run(string script, params string[] args)
        {
            var start = new ProcessStartInfo("bash", $"\"{Path.Combine(Stubs, script)}\" {string.Join(" ", args)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{script} failed: {output}{error.Result}");
                }
            }
        }
    }

    [CollectionDefinition("Database")]
    public sealed class DatabaseCollection : ICollectionFixture<SqlServerReplacement>
    {
    }
}
