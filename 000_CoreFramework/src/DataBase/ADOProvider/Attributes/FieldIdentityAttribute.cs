namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// The key column whose value the database generates.
    /// </summary>
    public class FieldIdentityAttribute : FieldAttribute
    {
        public FieldIdentityAttribute()
        {
            IsKey = true;
            IsIdentity = true;
        }
    }
}
