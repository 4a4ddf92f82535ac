using Core.DataBase.ADOProvider;

namespace Core.Business.Services
{
    /// <summary>
    /// An update of the rows a data source selects: columns are set one Set after another, and Exe runs it.
    /// </summary>
    public interface ISourceUpdate<TEntity> : ISourceUpdate, ISourceUpdateSet<TEntity> where TEntity : ModelBase, new()
    {
    }
}
