/*
 * Asks the server to reload one user of a company; the reply has only the base fields.
 */
namespace Core.Api.Drivers.Server.Entities
{
    using Core.Web.Api;

    public class ReloadUser
    {
        public class Request
        {
            public int CompanyId { get; set; }
            public int UserId { get; set; }
        }

        public class Response: ResponseBase
        {
        }
    }
}
