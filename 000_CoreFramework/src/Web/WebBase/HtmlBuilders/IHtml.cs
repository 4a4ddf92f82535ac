namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// A piece of HTML built in code.
    /// </summary>
    public interface IHtml
    {
        /// <summary>
        /// The markup.
        /// </summary>
        string ToHtml();
    }
}
