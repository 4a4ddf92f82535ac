// Part of the SQL Server stand-in: prints the CREATE TABLE statements of the ERP database, read from Core.Business's
// own mappings: the [TableInfo] table names, the [Field] columns, keys and identities, column types from the
// properties' types. Every model class of a table adds its columns; the first class that names keys gives them.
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

            var tables = new SortedDictionary<string, List<FieldAttribute>>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in types.Where(t => typeof(ModelBase).IsAssignableFrom(t) && !t.ContainsGenericParameters).OrderBy(t => t.FullName))
            {
                var mapping = TSqlBuilderCache.Inst[type];
                var name = mapping.TableInfo.TableName;
                if (string.IsNullOrWhiteSpace(name) || mapping.Fields.Count == 0)
                {
                    continue;
                }

                name = name.StartsWith("[") ? name : "[" + name + "]";
                if (!tables.TryGetValue(name, out var fields))
                {
                    tables[name] = fields = new List<FieldAttribute>();
                }

                var hasKeys = fields.Any(f => f.IsKey);
                foreach (var field in mapping.Fields.Where(f => !fields.Any(g => string.Equals(g.FieldName, f.FieldName, StringComparison.OrdinalIgnoreCase))))
                {
                    fields.Add(field);
                }

                if (!hasKeys)
                {
                    fields.RemoveAll(f => f.IsKey && !mapping.FieldPKs.Contains(f));
                    fields.AddRange(mapping.FieldPKs.Where(k => !fields.Contains(k)));
                }
            }

            Console.WriteLine("SET sql_mode = 'MSSQL';");
            foreach (var table in tables)
            {
                var keys = table.Value.Where(f => f.IsKey).ToList();
                var columns = table.Value.Select(f => $"[{f.FieldName}] {ColumnType(f.Property.PropertyType, f.IsKey)}"
                    + (f.IsKey ? " NOT NULL" : " NULL") + (f.IsKey && f.IsIdentity && keys.Count == 1 ? " AUTO_INCREMENT" : string.Empty)).ToList();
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
