/*
 * App replies add a Domain field and an optional error code to the shared web reply.
 */
namespace Core.Api.Drivers.App
{
    using Newtonsoft.Json;
    using Core.Web.Api;

    public class ResponseBase: Core.Web.Api.ResponseBase
    {
        public string Domain { get; set; }
        /// <summary>
        /// Left out of the JSON when null, so replies without a code carry no such key.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CodeError { get; set; }
    }
}
