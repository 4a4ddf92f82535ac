namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A model shown in change logs by its Name.
    /// </summary>
    public interface IEntityForLogShowName
    {
        string Name { get; }
    }
}
