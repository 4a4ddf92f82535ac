/*
 * Asks the server to reload one user's permissions within a company; the reply has only the base
 * fields.
 */
using Core.Web.Api;

namespace Core.Api.Drivers.Server.Entities
{
    public class ReloadPermissionOfUser
    {
        public class Request
        {
            public int CompanyId { get; set; }
            public int UserId { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
