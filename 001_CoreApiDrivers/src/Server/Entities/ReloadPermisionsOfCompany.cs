/*
 * Asks the server to reload permissions for one company; the reply has only the base fields.
 */
using Core.Web.Api;

namespace Core.Api.Drivers.Server.Entities
{
    public class ReloadPermisionsOfCompany
    {
        public class Request
        {
            public int CompanyId { get; set; }
        }

        public class Response : ResponseBase
        {
        }
    }
}
