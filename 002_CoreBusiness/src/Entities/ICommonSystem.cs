namespace Core.Business.Entities
{
    /// <summary>
    /// Marks a record of the system's common data, such as a Link.
    /// </summary>
    public interface ICommonSystem
    {
    }
}
