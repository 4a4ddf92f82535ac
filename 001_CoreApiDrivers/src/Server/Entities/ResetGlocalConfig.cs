/*
 * Global configuration reset with an empty request; the reply has only the base fields.
 */
namespace Core.Api.Drivers.Server.Entities
{
    using Core.Web.Api;

    public class ResetGlocalConfig
    {
        public class Request
        {
        }

        public class Response : ResponseBase
        {
        }
    }
}
