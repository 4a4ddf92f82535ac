namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// A select whose list the user can add to and edit from the input itself.
    /// </summary>
    public interface ISelectCan
    {
        void Can(bool add, bool edit);
    }
}
