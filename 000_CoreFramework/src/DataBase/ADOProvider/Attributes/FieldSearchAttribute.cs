namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column that the search text of a data source is looked for in.
    /// </summary>
    public class FieldSearchAttribute : FieldAttribute
    {
        public FieldSearchAttribute()
        {
        }

        public FieldSearchAttribute(string name) : base(name)
        {
        }
    }
}
