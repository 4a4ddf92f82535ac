namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A row that can tell it holds nothing worth saving.
    /// </summary>
    public interface IEmpty
    {
        bool IsEmpty { get; }
    }
}
