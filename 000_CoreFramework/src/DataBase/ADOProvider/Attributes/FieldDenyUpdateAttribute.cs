namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column written when the row is inserted but left out when the whole row is updated.
    /// </summary>
    public class FieldDenyUpdateAttribute : FieldAttribute
    {
    }
}
