namespace Core.Web.Api
{
    /// <summary>
    /// Base of the API responses: Ok tells whether the call succeeded and Msg carries the message
    /// (the error when Ok is false).
    /// </summary>
    public class ResponseBase
    {
        public bool Ok { get; set; }

        public string Msg { get; set; }
    }
}
