namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// Counted in the summary row.
    /// </summary>
    public class FieldCountAttribute : FieldOperatorAttribute
    {
        public override string Operator => "COUNT";
    }
}
