/*
 * Runs each unit of work on a new connection of TDataBase, opened before the work and closed by
 * the using blocks after it, also when work throws.
 */
using System;
using System.Data.Common;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// Opens a connection of TDataBase for every call.
    /// </summary>
    public class DataBaseService<TDataBase> : IDataBaseService where TDataBase : MainDBBase, new()
    {
        /// <summary>
        /// One instance serves every call, so its provider lookup happens on its first connection
        /// only.
        /// </summary>
        private readonly TDataBase dataBase = new TDataBase();

        public TResult Execute<TResult>(Func<DbCommand, TResult> work)
        {
            using (var connection = dataBase.CreateConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    return work(command);
                }
            }
        }
    }
}
