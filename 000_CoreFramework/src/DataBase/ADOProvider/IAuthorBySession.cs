namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// An author row that also records the kind of session that created and changed it.
    /// </summary>
    public interface IAuthorBySession : IAuthor
    {
    }
}
