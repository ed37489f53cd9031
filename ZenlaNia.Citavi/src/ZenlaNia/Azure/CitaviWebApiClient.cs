/*
 * Builds HttpClient instances for the Citavi web API and sends requests through them, pointing
 * each client at a regional host derived from the configured authority and a data-center short
 * name. Create stamps each client once with default headers: bearer token, session, API and client
 * versions, client type, user agent, JSON accept and an optional project key. Every Get and Post
 * helper goes through SendToCitaviApiAsync, which reapplies the current bearer token, adds
 * per-request telemetry and language headers, times the call and turns failures into typed
 * exceptions. A 401 or 403 triggers one token refresh and, if that succeeds, a single retry with a
 * cloned request.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Net;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Azure
{
    public static class CitaviWebApiClient
    {
        #region Methods
        #region Public

        /// <summary>
        /// Creates a new HttpClient for the current project.
        /// </summary>
        /// <param name="projectKey">The project key.</param>
        /// <returns></returns>
        public static HttpClient CreateProjectClient(string projectKey, string dataCenterShortName)
        {
            // The regional host comes first, then "api" is appended with a trailing slash, so
            // relative request URIs resolve beneath the api segment instead of replacing it.
            string authority    = GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName);
            authority           = (UrlBuilder.Combine(authority, "api") + "/");
            return Create(authority, projectKey);
        }

        /// <summary>
        /// Creates a new HttpClient for the current project's search endpoint.
        /// </summary>
        /// <param name="projectKey">The project key.</param>
        /// <returns></returns>
        public static HttpClient CreateSearchClient(string projectKey, string dataCenterShortName)
        {
            return Create((GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName, "search") + "/v1/"), projectKey);
        }

        /// <summary>
        /// Creates a new HttpClient for the OpenID Provider token endpoint.
        /// </summary>
        /// <returns></returns>
        public static HttpClient CreateOidcClient(string dataCenterShortName)
        {
            string authority = GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName);
            authority = (UrlBuilder.Combine(authority, "identity", "connect", "/"));
            // A null project key means no ProjectKey header, since the token endpoint is not tied
            // to a project.
            return Create(authority, null);
        }


        /// <summary>
        /// Creates a new HttpClient for the web API.
        /// </summary>
        /// <returns></returns>
        public static HttpClient CreateApiClient(string dataCenterShortName)
        {
            string authority = GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName);
            authority = (UrlBuilder.Combine(authority, "api") + "/");
            return Create(authority, null);
        }

        /// <summary>
        /// Builds a client for any path under the regional authority. The path is appended with a
        /// trailing slash, as in CreateApiClient.
        /// </summary>
        public static HttpClient CreateClient(string path, string dataCenterShortName)
        {
            string authority = GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName);
            authority = (UrlBuilder.Combine(authority, path) + "/");
            return Create(authority, null);
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Default headers are fixed when the client is built, except Authorization, which
        /// SendToCitaviApiAsync overwrites before every send. A client built for one project or
        /// data center keeps those values for its whole life.
        /// </summary>
        private static HttpClient Create(string url, string projectKey)
        {
            var httpClient = new HttpClient {BaseAddress = new Uri(url)};
            // Any request that takes longer than one minute is abandoned by HttpClient.
            httpClient.Timeout = TimeSpan.FromMinutes(1);

            if(!string.IsNullOrEmpty(projectKey))
            {
                httpClient.SetProjectKey(projectKey);
            }
            // Uses the access token available at creation. If there is none, no Authorization
            // header is set here.
            httpClient.SetBearerAuthentication();
            httpClient.SetSessionId();
            httpClient.SetApiVersion();
            httpClient.SetClientVersion();
            httpClient.SetClientType();
            httpClient.SetUserAgent();
            httpClient.SetAcceptHeader();
            return httpClient;
        }

        public static async Task<HttpResponseMessage> GetFromCitaviApiAsync(this HttpClient client, string requestUri, bool createNewOperationId = true)
        {
            // Passes CancellationToken.None, so the request can only end by completing, failing or
            // hitting the client timeout.
            return await client.GetFromCitaviApiAsync(requestUri, CancellationToken.None, createNewOperationId);
        }

        public static async Task<HttpResponseMessage> GetFromCitaviApiAsync(this HttpClient client, string requestUri, CancellationToken cancellationToken, bool createNewOperationId = true)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri);
            return await client.SendToCitaviApiAsync(requestMessage, cancellationToken, createNewOperationId);
        }

        public static string GetAblyAuthUrl()
        {
            // The result is the bare regional authority with no path appended, based on the data
            // center of the signed-in account.
            var dataCenterShortName = CitaviAccount.DataCenterShortName;
            return GetAzureRegionAuthority(UrlConstants.Authority, dataCenterShortName);
        }

        private static string GetAzureRegionAuthority(string authority, string dataCenterShortName, string prefix = null)
        {
            if (string.IsNullOrEmpty(dataCenterShortName))
            {
                dataCenterShortName = "euw";
            }

            var uriParts = new Uri(authority).Host.Split('.');
            var regionAuthority = "";

            if (prefix != null)
            {
                // The dash is added only when a prefix exists, so a null prefix adds nothing to
                // the concatenations below.
                prefix += "-";
            }

            if (uriParts.Length == 1 || string.IsNullOrEmpty(dataCenterShortName))
            {
                regionAuthority = authority;
            }
            else if (uriParts.Length == 3)
            {
                regionAuthority = "https://" + prefix + dataCenterShortName + "." + string.Join(".", uriParts);
            }
            else
            {
                regionAuthority = "https://" + prefix + uriParts[0] + "-" + dataCenterShortName + "." + string.Join(".", uriParts.Skip(1));
            }

            return regionAuthority;
        }

        public static async Task<HttpResponseMessage> PostToCitaviApiAsJsonAsync<T>(this HttpClient client, string requestUri, T value, bool createNewOperationId = true)
        {
            return await client.PostToCitaviApiAsJsonAsync(requestUri, value, CancellationToken.None, createNewOperationId);
        }

        public static async Task<HttpResponseMessage> PostToCitaviApiAsJsonAsync<T>(this HttpClient client, string requestUri, T value, CancellationToken cancellationToken, bool createNewOperationId = true)
        {
            var requestMessage      = new HttpRequestMessage(HttpMethod.Post, requestUri);
            // The value is serialized with Newtonsoft's default settings and sent as UTF-8
            // application/json.
            requestMessage.Content  = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            return await client.SendToCitaviApiAsync(requestMessage, cancellationToken, createNewOperationId);
        }

        public static async Task<HttpResponseMessage> SendToCitaviApiAsync(this HttpClient client, HttpRequestMessage requestMessage, bool createNewOperationId = true)
        {
            return await client.SendToCitaviApiAsync(requestMessage, CancellationToken.None, createNewOperationId);
        }

        /// <summary>
        /// The request message is sent at most once. A retry uses a clone, because HttpClient does
        /// not accept the same HttpRequestMessage twice.
        /// </summary>
        public static async Task<HttpResponseMessage> SendToCitaviApiAsync(this HttpClient client, HttpRequestMessage requestMessage, CancellationToken cancellationToken, bool createNewOperationId = true)
        {
            // Checks network availability before any headers are touched or a request is sent.
            NetworkInformation.EnsureNetworkIsAvailable();
            // Refreshes the Authorization header from the current account token before each send,
            // because a long-lived client may still hold an older token.
            client.SetBearerAuthentication();

            var start = DateTime.Now;

            // Creates a unique identifier for the process that is sent to the server and recorded with the telemetry.
            // This is used to link server and client events during development. It has no real meaning outside of that.
            if (createNewOperationId)
            {
                var newGuid = Guid.NewGuid();
                // Replaces the ambient operation id, so this request and its telemetry get a fresh
                // correlation value. Callers can pass false to keep an existing operation
                // grouping.
                Telemetry.SetCurrentOperationId(newGuid.ToString());
            }

            // Telemetry and language headers go on the request rather than the client, because
            // they change per call with the current scope, operation and UI culture.
            requestMessage.Headers.SetTelemetry();
            requestMessage.Headers.SetLanguage();

            try
            {
                var result = await client.SendAsync(requestMessage, cancellationToken);
                var span = DateTime.Now - start;
                // Duration is measured with the local clock from just before the send until the
                // response headers arrive.
                Telemetry.TrackRequest(new GarretraRequestTelemetry() { Duration = span, Url = requestMessage.RequestUri, Success = result.IsSuccessStatusCode, TimeStamp = start});

                if (!result.IsSuccessStatusCode)
                {
                    // Handle authentication failures - these may occur frequently while parallel requests are active
                    // So we try to resolve the issue by submitting the access token for a re-validation process.
                    if (result.StatusCode == HttpStatusCode.Unauthorized || result.StatusCode == HttpStatusCode.Forbidden)
                    {
                        Telemetry.TrackTrace($"{requestMessage.RequestUri}: Authentication failed ({result.StatusCode}), attempting token refresh...", SeverityLevel.Warning);

                        // Only one refresh and one retry are attempted per call. A second
                        // authorization failure is not retried again.
                        if (await CitaviAccount.RefreshAccessTokenAsync())
                        {
                            Telemetry.TrackTrace($"{requestMessage.RequestUri}: Token validated, retrying request...", SeverityLevel.Information);

                            // Rebuild authorization header with new access token
                            client.SetBearerAuthentication();

                            // Clone and resend the request
                            var retryRequest = await CloneHttpRequestMessageAsync(requestMessage);
                            retryRequest.Headers.SetTelemetry();
                            retryRequest.Headers.SetLanguage();

                            var retryStart = DateTime.Now;
                            var retryResult = await client.SendAsync(retryRequest, cancellationToken);
                            var retrySpan = DateTime.Now - retryStart;

                            Telemetry.TrackRequest(new GarretraRequestTelemetry() { Duration = retrySpan, Url = retryRequest.RequestUri, Success = retryResult.IsSuccessStatusCode, TimeStamp = retryStart });

                            if (retryResult.IsSuccessStatusCode)
                            {
                                Telemetry.TrackTrace($"{requestMessage.RequestUri}: Retry succeeded after token refresh", SeverityLevel.Information);
                                return retryResult;
                            }
                            else
                            {
                                Telemetry.TrackTrace($"{requestMessage.RequestUri}: Retry failed with {retryResult.StatusCode}", SeverityLevel.Error);
                                // A failed retry replaces the original result, so the error
                                // handling below reports the retry's status and body.
                                result = retryResult;
                                // Continue with normal error handling for retry failures
                            }
                        }
                        else
                        {
                            Telemetry.TrackTrace($"{requestMessage.RequestUri}: Token refresh failed, user needs to re-authenticate", SeverityLevel.Warning);
                        }
                    }

                    // With no content, the body is treated as an empty string, so the parsing
                    // below still runs.
                    var content = await result.Content?.ReadAsStringAsync() ?? string.Empty;

                    // The server can answer with a quoted enum name such as "ProjectLocked", so
                    // surrounding quotes are trimmed first. Enum.TryParse also accepts numeric
                    // strings. Any parsed value without a case below returns the failed response
                    // to the caller without throwing.
                    if (Enum.TryParse(content.Trim('"'), out SaveErrorCode saveErrorCode))
                    {
                        switch (saveErrorCode)
                        {
                            case SaveErrorCode.ChangesetMismatch:
                                Telemetry.TrackTrace($"{requestMessage.RequestUri}: {nameof(SaveErrorCode.ChangesetMismatch)}", SeverityLevel.Information);
                                throw new ChangesetMismatchException();
                            case SaveErrorCode.ProjectLocked:
                                Telemetry.TrackTrace($"{requestMessage.RequestUri}: {nameof(SaveErrorCode.ProjectLocked)}", SeverityLevel.Information);
                                throw new ProjectLockedException();
                            case SaveErrorCode.Unknown:
                                Telemetry.TrackTrace($"{requestMessage.RequestUri}: {result.StatusCode} - Content: {content}", SeverityLevel.Error);
                                throw new CitaviWebApiException(result, content);
                            default:
                                return result;
                        }
                    }

                    // Include detailed error information
                    string detailedMessage = $"{requestMessage.RequestUri}: {result.StatusCode}";

                    // Try to extract and log the body
                    try
                    {
                        // Check if it looks like JSON
                        if (!string.IsNullOrWhiteSpace(content) && (content.TrimStart().StartsWith("{") || content.TrimStart().StartsWith("[")))
                        {
                            // Deserializing and reserializing JSON normalizes it to a compact form
                            // for the trace. A body that fails to parse falls back to being logged
                            // as raw text.
                            var jsonObject = Newtonsoft.Json.JsonConvert.DeserializeObject(content);
                            detailedMessage += $" - Error: {Newtonsoft.Json.JsonConvert.SerializeObject(jsonObject)}";
                        }
                        else
                        {
                            detailedMessage += $" - Content: {content}";
                        }
                    }
                    catch
                    {
                        // If we can't parse the content, just include it as-is
                        detailedMessage += $" - Content: {content}";
                    }

                    Telemetry.TrackTrace(detailedMessage, SeverityLevel.Error);
                    // Every failure not handled above ends here, so callers can rely on an
                    // exception for any non-success status that the enum switch did not return.
                    throw new CitaviWebApiException(result, content);
                }

                return result;
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is SocketException || exception is WebException)
            {
                Telemetry.TrackException(exception, SeverityLevel.Information, ExceptionFlow.Continuable);
                throw new NotConnectedToCloudException(exception.Message, exception);
            }
        }

        private static async Task<HttpRequestMessage> CloneHttpRequestMessageAsync(HttpRequestMessage request)
        {
            // Copies the method, URI and protocol version. Options and properties of the original
            // request are not carried over.
            var clone = new HttpRequestMessage(request.Method, request.RequestUri)
            {
                Version = request.Version
            };

            // Clone headers
            foreach (var header in request.Headers)
            {
                // TryAddWithoutValidation copies header values as they stand, without reparsing
                // them.
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            // Clone content if present
            if (request.Content != null)
            {
                // The body is buffered into a byte array, so the clone can be sent independently
                // of the original content stream.
                var contentBytes = await request.Content.ReadAsByteArrayAsync();
                clone.Content = new ByteArrayContent(contentBytes);

                // Copy content headers
                foreach (var header in request.Content.Headers)
                {
                    // Content headers such as Content-Type belong to the content object, so they
                    // are copied separately from the request headers.
                    clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return clone;
        }

        private static void SetApiVersion(this HttpClient client)
        {
            // The API version is a fixed value sent on every request from this client.
            client.DefaultRequestHeaders.Add("ApiVersion", "1.0.0.0");
        }
        private static void SetAcceptHeader(this HttpClient client)
        {
            client.DefaultRequestHeaders.Accept.ParseAdd("application/json");
        }

        /// <summary>
        /// An explicit token takes precedence over the account token. If both are null, the
        /// existing Authorization header is left as it is rather than cleared.
        /// </summary>
        public static void SetBearerAuthentication(this HttpClient client, string accessToken = null)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                accessToken = CitaviAccount.AccessToken;
            }

            if (accessToken != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }
        }

        private static void SetClientType(this HttpClient client)
        {
            client.DefaultRequestHeaders.Add("ClientType", "Desktop");
        }

        private static void SetClientVersion(this HttpClient client)
        {
            // The client version is sent both here and in the user agent, both taken from the
            // application's informational version.
            client.DefaultRequestHeaders.Add("ClientVersion", ZenlaNia.Environment.InformationalVersion.ToString());
        }

        private static void SetProjectKey(this HttpClient client, string projectKey)
        {
            // The check repeats the one in Create, so calling this directly with an empty key adds
            // no header.
            if (!string.IsNullOrEmpty(projectKey))
            {
                client.DefaultRequestHeaders.Add("ProjectKey", projectKey);
            }
        }

        private static void SetSessionId(this HttpClient client)
        {
            // The session id is captured once at client creation, so later session changes do not
            // reach an existing client.
            client.DefaultRequestHeaders.Add("SessionId", Telemetry.GetCurrentSessionId());
        }

        /// <summary>
        /// Adds headers indicating the telemetry activity scope of the request and the operation it belongs to.
        /// </summary>
        /// <param name="headers">The request headers.</param>
        private static void SetTelemetry(this HttpRequestHeaders headers)
        {
            headers.Add("TelemetryScope", Telemetry.GetCurrentScope().ToString());
            headers.Add("OperationId", Telemetry.GetCurrentOperationId());

            // OperationName is optional and is sent only when the current telemetry context has
            // one.
            var operationName = Telemetry.GetCurrentOperationName();
            if (!string.IsNullOrEmpty(operationName))
            {
                headers.Add("OperationName", operationName);
            }
        }

        private static void SetUserAgent(this HttpClient client)
        {
            client.DefaultRequestHeaders.UserAgent.ParseAdd("Citavi/" + (ZenlaNia.Environment.InformationalVersion.ToString()));
        }

        private static void SetLanguage(this HttpRequestHeaders headers)
        {
            // The culture name is read from the calling thread, so an async continuation on
            // another thread sends that thread's UI culture.
            headers.Add("Language", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }
        #endregion Private
        #endregion Methods
    }
}
