namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column of a per-language table, holding text translated into the row's language.
    /// </summary>
    public class LanguageAttribute : FieldAttribute
    {
    }
}
