namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// The first part (Index 0) of an option's value in a list (select box), usually the key.
    /// </summary>
    public class DataValueField0Attribute : DataValueFieldAttribute
    {
        public DataValueField0Attribute() : base(0)
        {
        }
    }
}
