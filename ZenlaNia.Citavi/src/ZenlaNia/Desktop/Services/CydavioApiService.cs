using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Desktop.Services.AI;
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Desktop.Services
{
    /// <summary>
    /// Client of the AI paper search service. Its address is the application setting
    /// "CydavioApi:BaseUrl"; without one, the AI service address of the EU region is used.
    /// </summary>
    public class CydavioApiService
    {
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };
        private static CydavioApiService _instance;

        public static CydavioApiService Instance => _instance ?? (_instance = new CydavioApiService());

        private static string BaseUrl
        {
            get
            {
                var url = ConfigurationManager.AppSettings[ConfigurationKeys.CydavioApiBaseUrl] ?? UrlConstants.AiApiUrl_euw;
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        /// <summary>
        /// Finds up to limit papers on the topic. Signed-in users send their account token;
        /// anonymous searches go without one. A refused search throws
        /// <see cref="UnauthorizedAccessException"/>, a service error code (e.g. "NoEntitlement")
        /// comes as the message of an <see cref="InvalidOperationException"/>, and other failures
        /// as <see cref="HttpRequestException"/>.
        /// </summary>
        public async Task<AiPaperSearchResult> SearchPapersAsync(string topic, int limit, CancellationToken cancellationToken = default)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, BaseUrl + "papers/search")
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { topic, limit }), Encoding.UTF8, "application/json")
            };

            if (CitaviAccount.IsLoggedIn)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await CitaviAccount.GetValidCoreAccessToken().ConfigureAwait(false));

            using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
            {
                var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException(content);

                if (!response.IsSuccessStatusCode)
                {
                    var code = TryReadErrorCode(content);
                    if (!string.IsNullOrEmpty(code))
                        throw new InvalidOperationException(code);

                    response.EnsureSuccessStatusCode();
                }

                return JsonConvert.DeserializeObject<AiPaperSearchResult>(content) ?? new AiPaperSearchResult();
            }
        }

        /// <summary>
        /// The "code" of a JSON error body, or null when the body is no JSON object.
        /// </summary>
        private static string TryReadErrorCode(string content)
        {
            try
            {
                return (JToken.Parse(content) as JObject)?.GetValue("code", StringComparison.OrdinalIgnoreCase)?.ToString();
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
