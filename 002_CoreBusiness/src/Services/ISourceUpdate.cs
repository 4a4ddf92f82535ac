/*
 * Update contracts: the Set methods return ISourceUpdate<TEntity>, and Exe runs the update.
 */
using Core.DataBase.ADOProvider;
using System;
using System.Linq.Expressions;

namespace Core.Business.Services {
    public interface ISourceUpdate {
        /// <summary>
        /// The service parameter defaults to null, so callers may omit it.
        /// </summary>
        void Exe(IDataBaseService service = null);
    }

    public interface ISourceUpdateSet<TEntity> where TEntity : ModelBase, new() {
        /// <summary>
        /// Set takes a typed value, SetE takes a string, and the last overload takes another entity
        /// member expression as the value.
        /// </summary>
        ISourceUpdate<TEntity> Set<TValue>(Expression<Func<TEntity, TValue>> ex, TValue value);
        ISourceUpdate<TEntity> SetE(Expression<Func<TEntity, object>> ex, string value);
        ISourceUpdate<TEntity> Set<TEntityJoin>(Expression<Func<TEntity, object>> ex, Expression<Func<TEntity, object>> value);
    }
}
