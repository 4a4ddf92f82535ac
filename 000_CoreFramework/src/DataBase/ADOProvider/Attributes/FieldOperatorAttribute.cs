namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column aggregated in the summary row of a data source with the SQL function Operator.
    /// </summary>
    public abstract class FieldOperatorAttribute : FieldAttribute
    {
        public abstract string Operator { get; }
    }
}
