/*
 * Lists of SQL text fragments collected for one query; Where attributes append their conditions to
 * Wheres.
 */
using System.Collections.Generic;

namespace Core.Business.Services
{
    public interface IDataSource
    {
        List<string> Wheres { get; }
        List<string> Joins { get; }
        List<string> ExtendFieldSelects { get; }
        List<string> ExtendFieldSearchs { get; }
    }
}
