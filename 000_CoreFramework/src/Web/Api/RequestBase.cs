namespace Core.Web.Api
{
    /// <summary>
    /// Base of the request bodies posted to the application's APIs.
    /// </summary>
    public class RequestBase
    {
    }
}
