/*
 * Asks the server to reset configuration for one company; the reply has only the base fields.
 */
namespace Core.Api.Drivers.Server.Entities
{
    using Core.Web.Api;

    public class ResetConfigByCompany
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
