/*
 * Web client with a single call that posts a menu configuration request.
 */
namespace Core.Api.Drivers.Web
{
    using Core.Api.Drivers.Utilities;
    using Entities;

    public class WebDriver:ApiDriverBase
    {
        public GetMenuConfig.Response GetMenuConfig(GetMenuConfig.Request request)
        {
            // The route name differs from the method name.
            return Call<GetMenuConfig.Request, GetMenuConfig.Response>("api/appmenuconfig", request);
        }
    }
}
