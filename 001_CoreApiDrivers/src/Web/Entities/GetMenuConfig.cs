/*
 * Requests the app menu configuration for one company.
 */
namespace Core.Api.Drivers.Web.Entities
{
    using Business.Mappers;
    using Core.Web.Api;

    public class GetMenuConfig
    {
        public class Request: RequestBase
        {
            public int CompanyId { get; set; }
        }

        public class Response: ResponseBase
        {
            public MenuInfoResponse MenuInfo { get; set; }
            /// <summary>
            /// Stays 1 when the reply JSON omits the field, because the initializer value is kept.
            /// </summary>
            public int MaxPerInLine { get; set; } = 1;
        }
    }
}
