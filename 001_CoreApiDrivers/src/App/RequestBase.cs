/*
 * Adds a Token string to every app request type derived from it.
 */
using Core.Web.Api;

namespace Core.Api.Drivers.App
{
    public class RequestBase: Core.Web.Api.RequestBase
    {
        public string Token { get; set; }
    }
}
