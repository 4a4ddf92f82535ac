namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// Summed in the summary row.
    /// </summary>
    public class FieldSumAttribute : FieldOperatorAttribute
    {
        public override string Operator => "SUM";
    }
}
