using System;
using System.Net.Http;
using Refit;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services
{
    /// <summary>
    /// Builds Refit clients for the API at the configured address.
    /// </summary>
    public class RestServiceCaller : IRestServiceCaller
    {
        public T BuildRestClientService<T>(int? timeout = null)
        {
            var client = new HttpClient { BaseAddress = new Uri(GetApiURL()) };
            if (timeout.HasValue)
                client.Timeout = TimeSpan.FromSeconds(timeout.Value);

            return RestService.For<T>(client);
        }

        /// <summary>
        /// The server address kept in preferences ("apiUrl"), or the built-in one.
        /// </summary>
        public string GetApiURL()
        {
            return Preferences.Get("apiUrl", null) ?? Constants.ApiUrl;
        }
    }
}
