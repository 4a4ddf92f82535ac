namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A model whose row is found by one key.
    /// </summary>
    public interface IModel<TKey>
    {
        TKey Key { get; set; }
    }
}
