namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// The column holding the key of the parent row in a tree.
    /// </summary>
    public class FieldParentAttribute : FieldAttribute
    {
    }
}
