/*
 * Collects SQL SET assignments for one entity, each written against the alias e, and passes them
 * all to the data source's Update in a single call. Callers chain Set, SetE or the
 * column-to-column Set, then call Exe. Source must be assigned before Exe whenever at least one
 * assignment was added.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.DataBase.ADOProvider;
using Core.Extensions;

namespace Core.Business.Services
{
    public class SourceUpdate<TEntity> : ISourceUpdate<TEntity> where TEntity : ModelBase, new()
    {
        public DataSourceAuto<TEntity> Source { get; set; }

        public void Exe(IDataBaseService service = null)
        {
            // Skips the update entirely when no assignment was added, so an empty chain never
            // reaches the data source.
            if (sets.Count > 0)
            {
                Source.Update(sets, service);
            }
        }
        private readonly List<string> sets = new List<string>();
        public ISourceUpdate<TEntity> Set<TValue>(Expression<System.Func<TEntity, TValue>> ex, TValue value)
        {
            var name = ex.GetName();
            if (value == null)
            {
                sets.Add("e." + name + " = NULL");
                return this;
            }
            // The value is written according to its declared type: enums become their Int32 value,
            // and dates use the 'yyyy-MM-dd HH:mm:ss' format.
            var t = typeof(TValue);
            if (t.IsEnum)
            {
                sets.Add($"e.{name} = {Convert.ToInt32(value)}");
            }
            else if (t == typeof(string))
            {
                // Strings become Unicode literals with single quotes doubled, so O'Brien gives
                // e.Name = N'O''Brien'.
                sets.Add("e." + name + " = N'" + value.ToString().Replace("'", "''") + "'");
            }
            else if (t == typeof(System.DateTime))
            {
                sets.Add($"e.{name} = '{value:yyyy-MM-dd HH:mm:ss}'");
            }
            else if (t == typeof(System.DateTime?))
            {
                sets.Add($"e.{name} = '{value:yyyy-MM-dd HH:mm:ss}'");
            }
            else
            {
                // Any other value is formatted with the invariant culture and quoted, so 5 gives
                // e.Count = '5' and 1.5m gives '1.5' under any culture.
                sets.Add(FormattableString.Invariant($"e.{name} = '{value}'"));
            }
            return this;
        }

        public ISourceUpdate<TEntity> Set<TEntityJoin>(Expression<Func<TEntity, object>> ex, Expression<Func<TEntity, object>> value)
        {
            // The right side is the value lambda's variable name from GetVariableName plus the
            // member name, so one column is assigned from another.
            sets.Add("e."+ex.GetName() + " = " + value.GetVariableName() + "." + value.GetName());
            return this;
        }

        public ISourceUpdate<TEntity> SetE(Expression<Func<TEntity, object>> ex, string value)
        {
            // The value is appended verbatim as SQL text.
            sets.Add("e." + ex.GetName() + " = " + value);
            return this;
        }
    }
}
