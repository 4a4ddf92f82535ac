namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// A row that carries a version number.
    /// </summary>
    public interface IVersion
    {
        int Version { get; set; }
    }
}
