/*
 * Requests an app access token with the OAuth client-credentials grant and returns the parsed JSON
 * reply. The client id, API client id, secret and tenant are read from app configuration on every
 * call. They are posted as form data to a token path built from the tenant and policy, and the
 * body is deserialized only on HTTP 200.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.Export.Connector.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace ZenlaNia.Citavi.DataExchange.Export.Identity
{
    public class AzureAdClient : IAzureAdClient
    {
        private readonly HttpClient _client;

        private const string GetTokenApiEndpoint = "/oauth2/v2.0/token";

        public AzureAdClient(HttpClient client)
        {
            _client = client;
        }

        public async Task<AzureAdTokenResponse> GetAccessTokenAsync()
        {
            try
            {
                var clientId = System.Configuration.ConfigurationManager.AppSettings["AzureB2C:CitaviClientId"];
                var apiClientId = System.Configuration.ConfigurationManager.AppSettings["AzureB2C:AccessUserApiClientId"];
                var clientSecret = System.Configuration.ConfigurationManager.AppSettings["AzureB2C:CitaviClientSecret"];
                var tenantId = System.Configuration.ConfigurationManager.AppSettings["AzureB2C:TenantId"];

                // The scope names the API's client id under the tenant with the .default suffix,
                // which asks for the permissions already granted to the app.
                var scope = $"https://{tenantId}/{apiClientId}/.default";
                var formData = new List<KeyValuePair<string, string>>();
                formData.Add(new KeyValuePair<string, string>("client_id", clientId));
                formData.Add(new KeyValuePair<string, string>("scope", scope));
                formData.Add(new KeyValuePair<string, string>("client_secret", clientSecret));
                formData.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

                // This is a relative path, so the HttpClient needs a BaseAddress. The segments are
                // the tenant id, the policy name, then the token endpoint.
                var tokenUrl = $"/{tenantId}/{UrlConstants.B2CSignUpOrSignInPolicy}{GetTokenApiEndpoint}";

                var response = await _client.PostAsync(tokenUrl, new FormUrlEncodedContent(formData));

                // Any status other than 200, including other success codes, yields null rather
                // than an exception.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return await GetContentDataAsync<AzureAdTokenResponse>(response.Content);
                }

                return null;
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown, so callers still see the failure.
                Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Rethrow);
                throw;
            }
        }

        private async Task<T> GetContentDataAsync<T>(HttpContent content)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(await content.ReadAsStringAsync());
        }
    }
}
