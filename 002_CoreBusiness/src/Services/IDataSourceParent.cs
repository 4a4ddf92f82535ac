/*
 * Two interfaces: the non-generic one exposes hooks named BeforeBuilding and AfterBuilding, and
 * the generic one exposes a Sql helper typed to a ModelBase entity.
 */
using Core.DataBase.ADOProvider;

namespace Core.Business.Services
{
    public interface IDataSourceParent
    {
        void BeforeBuilding();
        void AfterBuilding();
    }

    /// <summary>
    /// The new() constraint requires the entity to have a public parameterless constructor.
    /// </summary>
    public interface IDataSourceParent<TEntity> where TEntity : ModelBase, new()
    {
        DataSourceHelper<TEntity> Sql { get; }
    }
}
