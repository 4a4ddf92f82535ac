/*
 * Wraps one notification payload as a string for the web hub; the reply has only the base fields.
 */
namespace Core.Api.Drivers.WebHub.Entities
{
    using Core.Web.Api;

    public class PushNotification
    {
        public class Request
        {
            public string Data { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
