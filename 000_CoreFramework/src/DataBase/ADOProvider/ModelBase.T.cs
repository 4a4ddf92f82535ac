using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.DataBase.ADOProvider.Querys;
using Core.DataBase.ADOProvider.SqlExpression;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A model of type T: Inst is one shared T, New a fresh one.
    /// </summary>
    public abstract class ModelBase<T> : ModelBase where T : ModelBase, new()
    {
        private static readonly Lazy<T> inst = new Lazy<T>(() => new T());

        public static T Inst => inst.Value;

        public static T New => new T();

        /// <summary>
        /// This model, running its commands through service.
        /// </summary>
        public T InService(IDataBaseService service)
        {
            SetDataBaseService(service);
            return (T)(ModelBase)this;
        }

        /// <summary>
        /// Loads this model by its key (see GetByKey); null when there is no such row.
        /// </summary>
        public T GetOneByKey()
        {
            return GetByKey() ? (T)(ModelBase)this : null;
        }

        /// <summary>
        /// Gives field the value and starts an update that writes the fields set this way, and only them.
        /// </summary>
        public ModelUpdate<T> Set<TValue>(Expression<Func<T, TValue>> field, TValue value)
        {
            return new ModelUpdate<T>((T)(ModelBase)this).Set(field, value);
        }

        /// <summary>
        /// Runs the stored procedure and gives its rows as T.
        /// </summary>
        public List<T> ExeStoreToList(string store, params object[] args)
        {
            return ExeStoreToList<T>(store, args);
        }

        /// <summary>
        /// The rows of T's table that meet the condition, such as c => c.PartnerId == partnerId.
        /// </summary>
        public List<T> SelectToList(Expression<Func<T, bool>> condition)
        {
            var where = new SqlWhere(condition);
            return SelectSql<T>($"SELECT * FROM {GetTableName()} WHERE {where.Text}", where.Parameters);
        }
    }
}
