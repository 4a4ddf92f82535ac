// Part of the SQL Server stand-in: prints the CREATE TABLE statements of the ERP database, read from Core.Business's
// own mappings: the [TableInfo] table names, the [Field] columns, keys and identities, column types from the
// properties' types. Every model class of a table adds its columns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Business;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider.ShSqlCommand;

namespace SqlServerStandIn.Schema
{
    public static class Program
    {
        public static void Main()
        {
            Type[] types;
            try
            {
                types = typeof(MainDb).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            var tables = types.Where(t => typeof(ModelBase).IsAssignableFrom(t) && !t.ContainsGenericParameters).OrderBy(t => t.FullName)
                .Select(t => TSqlBuilderCache.Inst[t])
                .Where(m => !string.IsNullOrWhiteSpace(m.TableInfo.TableName) && m.Fields.Count > 0)
                .GroupBy(m => m.TableInfo.TableName.StartsWith("[") ? m.TableInfo.TableName : "[" + m.TableInfo.TableName + "]", StringComparer.OrdinalIgnoreCase)
                .OrderBy(g => g.Key, StringComparer.OrdinalIgnoreCase);

            Console.WriteLine("SET sql_mode = 'MSSQL';");
            foreach (var table in tables)
            {
                // The keys are those that most of the table's classes name (the first such class's on a tie).
                var keys = table.Where(m => m.FieldPKs.Count > 0)
                    .GroupBy(m => string.Join(",", m.FieldPKs.Select(k => k.FieldName.ToLowerInvariant())))
                    .OrderByDescending(g => g.Count()).Select(g => g.First().FieldPKs).FirstOrDefault() ?? new List<FieldAttribute>();
                var fields = table.SelectMany(m => m.Fields).GroupBy(f => f.FieldName, StringComparer.OrdinalIgnoreCase)
                    .Select(g => keys.FirstOrDefault(k => string.Equals(k.FieldName, g.Key, StringComparison.OrdinalIgnoreCase)) ?? g.First());
                var columns = fields.Select(f => keys.Any(k => ReferenceEquals(k, f))
                    ? $"[{f.FieldName}] {ColumnType(f.Property.PropertyType, true)} NOT NULL" + (f.IsIdentity && keys.Count == 1 ? " AUTO_INCREMENT" : string.Empty)
                    : $"[{f.FieldName}] {ColumnType(f.Property.PropertyType, false)} NULL").ToList();
                if (keys.Count > 0)
                {
                    columns.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(k => $"[{k.FieldName}]")) + ")");
                }

                Console.WriteLine(TSql.Rewrite($"CREATE TABLE {table.Key} (\n  {string.Join(",\n  ", columns)}\n)") + ";");
            }
        }

        private static string ColumnType(Type type, bool isKey)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                return "INT";
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "TINYINT(1)";
                case TypeCode.Byte: return "TINYINT UNSIGNED";
                case TypeCode.Int16: return "SMALLINT";
                case TypeCode.Int32: return "INT";
                case TypeCode.Int64: return "BIGINT";
                case TypeCode.Decimal: return "DECIMAL(24, 6)";
                case TypeCode.Single:
                case TypeCode.Double: return "DOUBLE";
                case TypeCode.DateTime: return "DATETIME(3)";
                case TypeCode.String: return isKey ? "NVARCHAR(255)" : "LONGTEXT";
            }

            return type == typeof(Guid) ? "CHAR(36)" : type == typeof(TimeSpan) ? "TIME" : type == typeof(byte[]) ? "LONGBLOB" : "LONGTEXT";
        }
    }
}
