using System;
using System.Collections.Concurrent;

namespace Core.DataBase.ADOProvider.ShSqlCommand
{
    /// <summary>
    /// The mapping of each model type, read once.
    /// </summary>
    public class TSqlBuilderCache
    {
        public static TSqlBuilderCache Inst { get; } = new TSqlBuilderCache();

        private readonly ConcurrentDictionary<Type, TSqlBuilder> builders = new ConcurrentDictionary<Type, TSqlBuilder>();

        public TSqlBuilder this[Type type] => builders.GetOrAdd(type, t => new TSqlBuilder(t));
    }
}
