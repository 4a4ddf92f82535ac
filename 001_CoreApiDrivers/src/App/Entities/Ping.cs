/*
 * Empty ping request; its reply carries a nullable date, which stays null when the server sends
 * none.
 */
namespace Core.Api.Drivers.App.Entities
{
    public class Ping
    {
        public class Request : RequestBase
        {
        }

        public class Response : ResponseBase
        {
            public System.DateTime? Date { get; set; }
        }
    }
}
