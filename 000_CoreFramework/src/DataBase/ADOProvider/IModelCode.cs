namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A keyed model that also carries a code.
    /// </summary>
    public interface IModelCode<TKey> : IModel<TKey>
    {
        string Code { get; set; }
    }
}
