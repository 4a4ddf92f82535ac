using System;
using System.Data.Common;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// Gives the models a command on an open connection of one database.
    /// </summary>
    public interface IDataBaseService
    {
        /// <summary>
        /// Runs work with a command whose connection is open, and closes the connection after it.
        /// </summary>
        TResult Execute<TResult>(Func<DbCommand, TResult> work);
    }
}
