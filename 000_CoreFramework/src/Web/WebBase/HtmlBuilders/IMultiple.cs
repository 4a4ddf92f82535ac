namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// An input that can take one value or several.
    /// </summary>
    public interface IMultiple
    {
        void Multiple(bool multiple);
    }
}
