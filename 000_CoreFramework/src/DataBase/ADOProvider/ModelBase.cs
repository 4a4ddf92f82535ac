using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Core.DataBase.ADOProvider.Attributes;
using Core.DataBase.ADOProvider.ShSqlCommand;
using Core.DataBase.ADOProvider.Types;
using Core.Utility;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A model mapped to a table by its [TableInfo] and [Field...] attributes, read and written through ADO.NET.
    /// Every value goes to the database as a parameter.
    /// </summary>
    public abstract class ModelBase
    {
        private const string SqlOutput = "@SqlOutput";

        private static readonly Regex Identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        private IDataBaseService dataBaseService;

        /// <summary>
        /// The service used when none was set with SetDataBaseService.
        /// </summary>
        protected abstract IDataBaseService CreateDataBaseService();

        protected IDataBaseService DataBaseService => dataBaseService ?? (dataBaseService = CreateDataBaseService());

        /// <summary>
        /// Runs this model's commands through service; null goes back to the model's own service.
        /// </summary>
        public void SetDataBaseService(IDataBaseService service)
        {
            dataBaseService = service;
        }

        private TSqlBuilder Mapping => TSqlBuilderCache.Inst[GetType()];

        public string GetTableName()
        {
            return Mapping.TableInfo.TableName;
        }

        /// <summary>
        /// The [FieldSearch] columns.
        /// </summary>
        public List<FieldSearchAttribute> GetFieldByFieldSearchs()
        {
            return Mapping.FieldSearchs;
        }

        /// <summary>
        /// The select list of the summary row: "SUM(e.X) X,COUNT(e.Y) Y" for the [FieldSum] and [FieldCount] columns.
        /// </summary>
        public string GetFieldByFieldOperatorAttribute()
        {
            return string.Join(",", Mapping.FieldOperators.Select(f => $"{f.Operator}(e.[{f.FieldName}]) [{f.FieldName}]"));
        }

        #region Entity
        /// <summary>
        /// Loads this model's columns from its row (found by ExeByKey); false when there is no such row.
        /// </summary>
        public bool GetByKey()
        {
            var table = ExeByKey();
            if (table.Rows.Count == 0)
            {
                return false;
            }

            DbMapper.Fill(this, table.Rows[0]);
            return true;
        }

        /// <summary>
        /// Reads the row whose key columns hold this model's key values.
        /// </summary>
        protected virtual DataTable ExeByKey()
        {
            var mapping = Mapping;
            var keys = KeyParameters(mapping);
            var sql = $"SELECT * FROM {mapping.TableInfo.TableName} WHERE {KeyCondition(mapping)}";
            return Execute(sql, keys, ReadTable);
        }

        /// <summary>
        /// Writes the named columns of this model to its row; with no names, every column that is neither a key
        /// nor marked [FieldDenyUpdate], a [FieldUpdateByCondition] column only when its condition holds. Gives the
        /// number of rows changed. A column whose validator attributes fail is not written: the ValidatorException
        /// says which property and rule.
        /// </summary>
        public int Update(params string[] fields)
        {
            var mapping = Mapping;
            var sets = fields.Length == 0
                ? mapping.Fields.Where(f => !f.IsKey && !f.IsIdentity && !mapping.FieldDenyUpdates.Contains(f)
                    && (!(f is FieldUpdateByConditionAttribute byCondition) || byCondition.Condition(this))).ToList()
                : fields.Distinct(StringComparer.OrdinalIgnoreCase).Select(mapping.GetField).Where(f => !f.IsKey).ToList();
            if (sets.Count == 0)
            {
                return 0;
            }

            Validate(sets);
            var parameters = KeyParameters(mapping);
            parameters.AddRange(sets.Select(f => new KeyValuePair<string, object>("@" + f.FieldName, f.Property.GetValue(this))));
            var sql = $"UPDATE {mapping.TableInfo.TableName} SET {string.Join(", ", sets.Select(f => $"[{f.FieldName}] = @{f.FieldName}"))} WHERE {KeyCondition(mapping)}";
            return Execute(sql, parameters, c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// Adds this model as a new row of its table, every mapped column but the identity; the identity the database
        /// gives is set on the model. Validated as Update is; gives the number of rows added.
        /// </summary>
        public int Insert()
        {
            var mapping = Mapping;
            var columns = mapping.Fields.Where(f => !f.IsIdentity).ToList();
            Validate(columns);
            var parameters = columns.Select(f => new KeyValuePair<string, object>("@" + f.FieldName, f.Property.GetValue(this))).ToList();
            var sql = $"INSERT INTO {mapping.TableInfo.TableName} ({string.Join(", ", columns.Select(f => $"[{f.FieldName}]"))}) VALUES ({string.Join(", ", columns.Select(f => "@" + f.FieldName))})";
            var identity = mapping.Fields.FirstOrDefault(f => f.IsIdentity);
            if (identity == null)
            {
                return Execute(sql, parameters, c => c.ExecuteNonQuery());
            }

            var id = Execute(sql + "; SELECT SCOPE_IDENTITY()", parameters, c => c.ExecuteScalar());
            identity.Property.SetValue(this, DbMapper.ConvertTo(id, identity.Property.PropertyType));
            return 1;
        }

        /// <summary>
        /// Deletes this model's row (found by its key values); gives the number of rows deleted.
        /// </summary>
        public int Delete()
        {
            var mapping = Mapping;
            return Execute($"DELETE FROM {mapping.TableInfo.TableName} WHERE {KeyCondition(mapping)}", KeyParameters(mapping), c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// The validator attributes of the columns written are checked first; the first rule broken is thrown.
        /// </summary>
        private void Validate(List<FieldAttribute> columns)
        {
            var error = Core.Attributes.Validators.EntityValidator.GetErrors(this).FirstOrDefault(e => columns.Any(f => f.Property.Name == e.PropertyName));
            if (error != null)
            {
                throw error;
            }
        }

        private List<KeyValuePair<string, object>> KeyParameters(TSqlBuilder mapping)
        {
            if (mapping.FieldPKs.Count == 0)
            {
                throw new InvalidOperationException($"{GetType().Name} has no key field.");
            }

            return mapping.FieldPKs.Select(f => new KeyValuePair<string, object>("@" + f.FieldName, f.Property.GetValue(this))).ToList();
        }

        private static string KeyCondition(TSqlBuilder mapping)
        {
            return string.Join(" AND ", mapping.FieldPKs.Select(f => $"[{f.FieldName}] = @{f.FieldName}"));
        }
        #endregion

        #region Stored procedures
        /// <summary>
        /// Runs the stored procedure with args as its parameters, in order, and gives the rows it returns.
        /// </summary>
        public DataTable ExeStore(string store, params object[] args)
        {
            return Execute(StoreCall(store, args), StoreParameters(args), ReadTable);
        }

        /// <summary>
        /// Runs the stored procedure and gives its rows as T, column by property.
        /// </summary>
        public List<T> ExeStoreToList<T>(string store, params object[] args) where T : new()
        {
            return Execute(StoreCall(store, args), StoreParameters(args), ReadList<T>);
        }

        /// <summary>
        /// The first row of the stored procedure as T, or null when it returns none.
        /// </summary>
        public T ExeStoreToFirst<T>(string store, params object[] args) where T : new()
        {
            return ExeStoreToList<T>(store, args).FirstOrDefault();
        }

        /// <summary>
        /// The first column of the first row the stored procedure returns, as T (default when there is none).
        /// </summary>
        public T SelectFirstValue<T>(string store, params object[] args)
        {
            return (T)DbMapper.ConvertTo(Execute(StoreCall(store, args), StoreParameters(args), c => c.ExecuteScalar()), typeof(T));
        }

        /// <summary>
        /// Runs the stored procedure for its effect; gives the number of rows it changed.
        /// </summary>
        public int ExeStoreNoneQuery(string store, params object[] args)
        {
            return Execute(StoreCall(store, args), StoreParameters(args), c => c.ExecuteNonQuery());
        }

        private static string StoreCall(string store, object[] args)
        {
            return "EXEC " + store + (args.Length == 0 ? string.Empty : " " + string.Join(", ", args.Select((a, i) => "@p" + i)));
        }

        private static List<KeyValuePair<string, object>> StoreParameters(object[] args)
        {
            return args.Select((a, i) => new KeyValuePair<string, object>("@p" + i, a)).ToList();
        }
        #endregion

        #region Module
        /// <summary>
        /// One page of the rows a data source selects: the columns of tableName (alias e), the row number as Row when
        /// isAuthor, and extendFieldSelect; joined by joinString, filtered by companyId, keySearch (looked for in
        /// fieldSearches) and where, sorted by fieldOrder (of the table aliasOrder, e by default) in the direction dir,
        /// start rows skipped and at most length rows read. T2 holds the parameters and the SQL as "SqlOutput".
        /// </summary>
        public Pair<List<TEntity>, DbParameters> ModuleGetData<TEntity>(string keySearch, string tableName, string fieldSearches, int companyId, bool isAuthor, int start, int length, string fieldOrder, string dir, string aliasOrder, string joinString, string where, string extendFieldSelect) where TEntity : new()
        {
            var query = new ModuleQuery(tableName, joinString, keySearch, fieldSearches, companyId, where);
            var order = OrderBy(typeof(TEntity), fieldOrder, dir, aliasOrder);
            var select = "e.*";
            if (isAuthor)
            {
                select += $", ROW_NUMBER() OVER (ORDER BY {order}) AS [Row]";
            }

            if (!string.IsNullOrWhiteSpace(extendFieldSelect))
            {
                select += ", " + extendFieldSelect;
            }

            var sql = $"SELECT {select} {query.FromWhere} ORDER BY {order}";
            if (length > 0)
            {
                sql += " OFFSET @Start ROWS FETCH NEXT @Length ROWS ONLY";
                query.Parameters.Add(new KeyValuePair<string, object>("@Start", Math.Max(start, 0)));
                query.Parameters.Add(new KeyValuePair<string, object>("@Length", length));
            }

            return ExecuteModule(sql, query.Parameters, ReadList<TEntity>);
        }

        /// <summary>
        /// How many rows the data source selects in all.
        /// </summary>
        public int ModuleGetDataCount(string keySearch, string tableName, string fieldSearches, int companyId, string joinString, string where)
        {
            var query = new ModuleQuery(tableName, joinString, keySearch, fieldSearches, companyId, where);
            return Convert.ToInt32(Execute("SELECT COUNT(1) " + query.FromWhere, query.Parameters, c => c.ExecuteScalar()));
        }

        /// <summary>
        /// The summary row (sumFields, from GetFieldByFieldOperatorAttribute) over every row the data source
        /// selects; an empty TEntity when nothing is summed.
        /// </summary>
        public TEntity ModuleGetDataSummary<TEntity>(string keySearch, string tableName, string fieldSearches, string sumFields, int companyId, string joinString, string where) where TEntity : new()
        {
            if (string.IsNullOrWhiteSpace(sumFields))
            {
                return new TEntity();
            }

            var query = new ModuleQuery(tableName, joinString, keySearch, fieldSearches, companyId, where);
            return Execute($"SELECT {sumFields} {query.FromWhere}", query.Parameters, ReadList<TEntity>).FirstOrDefault() ?? new TEntity();
        }

        /// <summary>
        /// Deletes the rows of tableName the data source selects; T1 is how many.
        /// </summary>
        public Pair<int, DbParameters> ModuleDelete(string keySearch, string tableName, string fieldSearches, int companyId, string joinString, string where)
        {
            var query = new ModuleQuery(tableName, joinString, keySearch, fieldSearches, companyId, where);
            return ExecuteModule("DELETE e " + query.FromWhere, query.Parameters, c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// Sets the columns given in sets ("e.X = ..." joined by commas) on the rows of tableName the data source
        /// selects; T1 is how many.
        /// </summary>
        public Pair<int, DbParameters> ModuleUpdate(string keySearch, string tableName, string fieldSearches, int companyId, string joinString, string where, string sets)
        {
            var query = new ModuleQuery(tableName, joinString, keySearch, fieldSearches, companyId, where);
            return ExecuteModule($"UPDATE e SET {sets} {query.FromWhere}", query.Parameters, c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// The rows of "SELECT select FROM tableName e WHERE ... GROUP BY groupBy", filtered by companyId and where.
        /// </summary>
        public Pair<List<TSummary>, DbParameters> ModuleSummary<TSummary>(int companyId, string where, string select, string tableName, string groupBy) where TSummary : new()
        {
            var query = new ModuleQuery(tableName, string.Empty, string.Empty, string.Empty, companyId, where);
            return ExecuteModule($"SELECT {select} {query.FromWhere} GROUP BY {groupBy}", query.Parameters, ReadList<TSummary>);
        }

        private static string OrderBy(Type entity, string fieldOrder, string dir, string aliasOrder)
        {
            // Column and alias names cannot be parameters; only plain identifiers are put into the SQL.
            if (!string.IsNullOrEmpty(fieldOrder) && Identifier.IsMatch(fieldOrder))
            {
                var alias = !string.IsNullOrEmpty(aliasOrder) && Identifier.IsMatch(aliasOrder) ? aliasOrder : "e";
                var direction = string.Equals(dir?.Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                return $"{alias}.[{fieldOrder}] {direction}";
            }

            var keys = TSqlBuilderCache.Inst[entity].FieldPKs;
            return keys.Count > 0 ? $"e.[{keys[0].FieldName}] DESC" : "(SELECT NULL)";
        }

        /// <summary>
        /// "FROM table e joins WHERE ..." of a data source with its parameters.
        /// </summary>
        private class ModuleQuery
        {
            public ModuleQuery(string tableName, string joinString, string keySearch, string fieldSearches, int companyId, string where)
            {
                var sql = $"FROM {tableName} e {joinString} WHERE 1 = 1";
                if (companyId > 0)
                {
                    sql += " AND e.CompanyId = @CompanyId";
                    Parameters.Add(new KeyValuePair<string, object>("@CompanyId", companyId));
                }

                var fields = (fieldSearches ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => f.Trim())
                    .Where(f => f.Length > 0)
                    .ToList();
                if (!string.IsNullOrWhiteSpace(keySearch) && fields.Count > 0)
                {
                    sql += " AND (" + string.Join(" OR ", fields.Select(f => f + " LIKE @KeySearch")) + ")";
                    Parameters.Add(new KeyValuePair<string, object>("@KeySearch", "%" + keySearch.Trim() + "%"));
                }

                if (!string.IsNullOrWhiteSpace(where))
                {
                    // The data source's conditions each start with AND.
                    sql += " " + where.Trim();
                }

                FromWhere = sql;
            }

            public string FromWhere { get; }

            public List<KeyValuePair<string, object>> Parameters { get; } = new List<KeyValuePair<string, object>>();
        }
        #endregion

        #region ADO.NET
        internal List<TRow> SelectSql<TRow>(string sql, IEnumerable<KeyValuePair<string, object>> parameters) where TRow : new()
        {
            return Execute(sql, parameters, ReadList<TRow>);
        }

        private TResult Execute<TResult>(string sql, IEnumerable<KeyValuePair<string, object>> parameters, Func<DbCommand, TResult> run)
        {
            return DataBaseService.Execute(command =>
            {
                Prepare(command, sql, parameters);
                return run(command);
            });
        }

        /// <summary>
        /// Runs the SQL and hands back, besides the result, the command's parameters and the SQL text as "SqlOutput".
        /// </summary>
        private Pair<TResult, DbParameters> ExecuteModule<TResult>(string sql, IEnumerable<KeyValuePair<string, object>> parameters, Func<DbCommand, TResult> run)
        {
            return DataBaseService.Execute(command =>
            {
                Prepare(command, sql, parameters);
                var result = new Pair<TResult, DbParameters>(run(command), new DbParameters());
                result.T2.AddRange(command.Parameters.Cast<IDbDataParameter>());
                var output = command.CreateParameter();
                output.ParameterName = SqlOutput;
                output.DbType = DbType.String;
                output.Direction = ParameterDirection.Output;
                output.Value = sql;
                result.T2.Add(output);
                return result;
            });
        }

        private static void Prepare(DbCommand command, string sql, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            foreach (var pair in parameters)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = pair.Key;
                parameter.Value = DbMapper.ToDbValue(pair.Value);
                command.Parameters.Add(parameter);
            }
        }

        private static DataTable ReadTable(DbCommand command)
        {
            var table = new DataTable();
            using (var reader = command.ExecuteReader())
            {
                table.Load(reader);
            }

            return table;
        }

        private static List<T> ReadList<T>(DbCommand command) where T : new()
        {
            using (var reader = command.ExecuteReader())
            {
                return DbMapper.ReadList<T>(reader);
            }
        }
        #endregion
    }
}
