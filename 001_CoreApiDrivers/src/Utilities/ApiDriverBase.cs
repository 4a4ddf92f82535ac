/*
 * Shared HTTP plumbing for the drivers. BaseUrl holds the service address and swaps in a fresh
 * JSON-accepting HttpClient. Call posts a request as JSON and reads the typed reply, blocking
 * until it arrives.
 */
namespace Core.Api.Drivers.Utilities
{
    using Core.Extensions;
    using System;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Net.Http.Headers;
    using Core.Web.Api;

    public class ApiDriverBase
    {
        private string baseUrl = string.Empty;

        public string BaseUrl
        {
            get
            {
                return baseUrl;
            }

            set
            {
                // Assigning null stores null but keeps the previous Client and its address.
                if((baseUrl = value).IsNotNull())
                {
                    // An HttpClient that has sent a request takes no new BaseAddress: a new address gets a new client.
                    Client = CreateClient();
                    Client.BaseAddress = new Uri(baseUrl);
                }
            }
        }

        /// <summary>
        /// Starts without a BaseAddress, so relative routes cannot be sent until BaseUrl is set.
        /// </summary>
        protected HttpClient Client { get; set; } = CreateClient();

        protected static HttpClient CreateClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }

        protected TResponse Call<TRequest, TResponse>(string api, TRequest request) where TResponse : ResponseBase
        {
            TResponse response = default(TResponse);

            // Blocks on the async POST; GetResult rethrows a network error directly instead of
            // wrapping it in an AggregateException.
            var httpResponse = Client.PostAsJsonAsync(api, request).GetAwaiter().GetResult();
            // A non-success status does not throw; the caller gets default, which is null for
            // these reply classes.
            if (httpResponse.IsSuccessStatusCode)
            {
                response = httpResponse.Content.ReadAsAsync<TResponse>().GetAwaiter().GetResult();
            }

            return response;
        }
    }
}
