using System.Web;

namespace Core.Web.Extensions
{
    public static class HttpRequestExtension
    {
        /// <summary>
        /// The visitor's IP address. Behind a proxy this is the first address of the
        /// X-Forwarded-For header (the original client); otherwise the address the request came
        /// from.
        /// </summary>
        public static string GetVisitorIPAddress(this HttpRequest request)
        {
            var forwarded = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrWhiteSpace(forwarded))
            {
                var first = forwarded.Split(',')[0].Trim();
                if (first.Length > 0)
                {
                    return first;
                }
            }

            var remote = request.ServerVariables["REMOTE_ADDR"];
            return string.IsNullOrWhiteSpace(remote) ? request.UserHostAddress : remote;
        }
    }
}
