using System.Collections.Generic;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A detail row: KeyForeign is the key of the row it belongs to.
    /// </summary>
    public interface IModelForeign<TKey>
    {
        TKey KeyForeign { get; set; }
    }

    /// <summary>
    /// A detail row that can read all the details of one owner.
    /// </summary>
    public interface IModelForeign<TKey, TDetail>
    {
        List<TDetail> GetDetails(TKey key);
    }
}
