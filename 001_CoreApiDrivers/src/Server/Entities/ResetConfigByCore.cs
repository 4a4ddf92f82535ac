/*
 * Company-scoped reset request for the core configuration; the reply has only the base fields.
 */
namespace Core.Api.Drivers.Server.Entities
{
    using Core.Web.Api;

    public class ResetConfigByCore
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
