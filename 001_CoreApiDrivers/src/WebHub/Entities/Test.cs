/*
 * Request with one string field for the hub's test route; the reply has only the base fields.
 */
namespace Core.Api.Drivers.WebHub.Entities
{
    using Core.Web.Api;

    public class Test
    {
        public class Request
        {
            public string Abc { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
