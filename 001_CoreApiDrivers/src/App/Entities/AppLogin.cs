/*
 * Request and reply shapes for the app login call. Request inherits Token from the app
 * RequestBase, and the reply carries the current version, an update flag and user details.
 */
namespace Core.Api.Drivers.App.Entities
{
    public class AppLogin
    {
        public class Request: RequestBase
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public string TokenFirebase { get; set; }
            public string Version { get; set; }
        }

        public class Response: ResponseBase
        {
            public string CurrentVersion { get; set; }
            public bool IsUpdateApp { get; set; }
            public string TokenRequest { get; set; }
            public string FullName { get; set; }
            public string Avatar { get; set; }
            public string Mobile { get; set; }
        }

    }
}
