/*
 * Sends AI requests for text summaries, key findings, paper search, recommendations and
 * terms-of-use checks to a regional HTTP API, choosing the region from a data center short name.
 * Every call goes through SendRequestAsync, which uses a bearer token from the logged-in account
 * or, failing that, a token obtained by posting local license XML to an authority endpoint.
 * GetConfiguredBaseUrlAsync resolves the base URL once and keeps it in a static field under one
 * semaphore. The license token is cached for 55 minutes under a second semaphore. The token call
 * also stores the data center short name, which base-URL resolution reads. Failed AI responses
 * become a localized message box, and the caller gets null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using ZenlaNia.Desktop.Services.AI;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Data.SqlClient;



namespace ZenlaNia.Desktop.Services
{
    /// <summary>
    /// Single shared client for the AI endpoints, reached through Instance. All request methods
    /// need GetConfiguredBaseUrlAsync to succeed first, because every endpoint path is appended to
    /// the URL it returns.
    /// </summary>
    public class AiApiService
    {
        public const string NO_ENTITLEMENT = "NoEntitlement";
        public const string EXCEED_INCLUDED_TIER = "ExceedIncludedTier";
        public const string EXCEED_PAID_TIER = "ExceedPaidTier";

        /// <summary>
        /// Relative paths that are appended to the base URL; they work because that URL always ends
        /// with "/".
        /// </summary>
        private const string TermsOfUseEndpoint = "citavi/termsofuse";
        private const string TermsOfUseAcceptanceEndpoint = "citavi/termsofuse/acceptance";

        /// <summary>
        /// Created on first read of Instance and then reused; the constructor is private, so
        /// Instance is the only way in.
        /// </summary>
        private static AiApiService _instance = null;
        /// <summary>
        /// One HttpClient for all instances and requests; the default headers and timeout set in
        /// the constructor apply to every AI call sent through it, while credentials are attached
        /// per request.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Maps a two-letter ISO language code to a language name, built from the installed UI
        /// cultures in the constructor.
        /// </summary>
        private Dictionary<string, string> _languageMap;
        /// <summary>
        /// Maps a data center short name ("sea", "usc", "euw") to its API URL; keys are matched
        /// with the default case-sensitive comparer.
        /// </summary>
        private Dictionary<string, string> _regionMap;
        /// <summary>
        /// Holds the last license token and its UTC expiry; null until the first successful token
        /// request, and replaced on each later successful one.
        /// </summary>
        private static DBServerAccessTokenCache _dbServerTokenCache = null;
        /// <summary>
        /// Written only when the token endpoint returns a non-empty data center name; read as a
        /// fallback when resolving the base URL.
        /// </summary>
        private static string _licenseDataCenterShortName = null;
        // Cached after the first successful DataCenterShortName resolution.
        private static string _cachedBaseUrl = null;
        /// <summary>
        /// Count-1 semaphore used as an async lock around the token cache and token request.
        /// GetConfiguredBaseUrlAsync may take it while already holding _baseUrlSemaphore, but never
        /// the other way round, so the two locks are always taken in the same order.
        /// </summary>
        private static readonly SemaphoreSlim _dbServerTokenSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Count-1 semaphore that serializes base-URL resolution, so concurrent first calls do not
        /// each fetch a license token.
        /// </summary>
        private static readonly SemaphoreSlim _baseUrlSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Timeout for the separate HttpClient used only for the token request; it is much shorter
        /// than the 30-minute timeout on the shared client.
        /// </summary>
        private const int DBServerTokenRequestTimeoutSeconds = 30;

        /// <summary>
        /// Cached data for DBServer access token
        /// </summary>
        private class DBServerAccessTokenCache
        {
            /// <summary>
            /// Bearer token returned by the authority endpoint.
            /// </summary>
            public string Token { get; set; }
            /// <summary>
            /// UTC time set to 55 minutes after the token was received; it is compared against
            /// UtcNow plus a 5-minute buffer.
            /// </summary>
            public DateTime ExpiresAt { get; set; }
        }

        /// <summary>
        /// Determines whether an HTTP error response body is user-friendly (safe to display directly)
        /// rather than a technical/internal detail that masks a more useful fallback message.
        /// </summary>
        private static readonly string[] TechnicalIndicators =
        {
            "exception", "stack", "trace", "null", "error:", "failed:", "{"
        };

        /// <summary>
        /// Returns false for null or empty text, and for any text whose lowercase form contains one
        /// of the indicators. For example, "Monthly quota reached" passes, while "Value was null"
        /// and "{\"x\":1}" fail because of "null" and "{".
        /// </summary>
        private bool IsUserFriendlyMessage(string message)
        {
            if (string.IsNullOrEmpty(message)) return false;
            return !TechnicalIndicators.Any(indicator => message.ToLowerInvariant().Contains(indicator));
        }

        /// <summary>
        /// Returns a localized error message for a given HTTP status code.
        /// Used as fallback when the error response text is not user-friendly.
        /// </summary>
        private string GetStatusCodeErrorMessage(HttpStatusCode statusCode)
        {
            // Falls back to the generic unknown-error text for any status code not listed, for
            // example 502 or 504. Code 429 is matched by casting the integer to HttpStatusCode.
            switch (statusCode)
            {
                case HttpStatusCode.BadRequest:           return Strings.AiBadRequestMessage;
                case HttpStatusCode.Unauthorized:         return Strings.AiUnauthorizedMessage;
                case HttpStatusCode.Forbidden:            return Strings.AiForbiddenMessage;
                case HttpStatusCode.NotFound:             return Strings.AiNotFoundMessage;
                case (HttpStatusCode)429:                return Strings.AiRateLimitMessage;
                case HttpStatusCode.InternalServerError:  return Strings.AiServerErrorMessage;
                case HttpStatusCode.ServiceUnavailable:   return Strings.AiServiceUnavailableMessage;
                default:                                  return Strings.AiUnknownErrorMessage;
            }
        }

        /// <summary>
        /// Sets up the shared HttpClient, which must be configured before its first request because
        /// HttpClient rejects changes to these settings after it has started sending. Instance
        /// ensures this normally runs once.
        /// </summary>
        private AiApiService(string subscriptionKey = null)
        {

            _httpClient.DefaultRequestHeaders.Accept.Clear();
            // Identifies the calling application and its version on every request sent through the
            // shared client.
            _httpClient.DefaultRequestHeaders.Add("X-SourceOrigin",$"Citavi {Environment.InformationalVersion?.ToString()}");

            // The subscription header is added only when a key was supplied; the header value
            // comes from the string transform at the end of this class.
            if (!string.IsNullOrEmpty(subscriptionKey))
            {
                _httpClient.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", subscriptionKey);
            }

            // Thirty minutes allows long summarization requests. SendRequestAsync turns a timeout
            // into the "service unavailable" message.
            _httpClient.Timeout = TimeSpan.FromMinutes(30);

            _languageMap = new Dictionary<string, string>();
            // English is written with the indexer rather than Add, so it replaces a value that the
            // default branch stored earlier. With cultures ja-JP then en, "en" first holds "ja-JP"
            // and then "English". With en then ja-JP, it stays "English" because the default
            // branch sees the key already present.
            foreach (CultureInfo cultureInfo in CitaviEngine.InstalledUICultures)
            {
                switch (cultureInfo.TwoLetterISOLanguageName)
                {
                    case "de":
                        _languageMap.Add("de", "German");
                        break;
                    case "en":
                        _languageMap["en"] = "English";
                        break;
                    case "fr":
                        _languageMap.Add("fr", "French");
                        break;
                    case "it":
                        _languageMap.Add("it", "Italian");
                        break;
                    case "es":
                        _languageMap.Add("es", "Spanish");
                        break;
                    case "pt":
                        _languageMap.Add("pt", "Portuguese");
                        break;
                    case "pl":
                        _languageMap.Add("pl", "Polish");
                        break;
                    default:
                        // Cultures outside the listed languages are stored under the "en" key with
                        // their culture name as the value, unless that key is already taken.
                        if (!_languageMap.ContainsKey("en"))
                            _languageMap.Add("en", cultureInfo.Name);
                        break;
                }
            }

            // These three regions are the only short names that GetConfiguredBaseUrlAsync can
            // resolve; any other name throws KeyNotFoundException.
            _regionMap = new Dictionary<string, string>();
            _regionMap.Add("sea", UrlConstants.AiApiUrl_sea);
            _regionMap.Add("usc", UrlConstants.AiApiUrl_usc);
            _regionMap.Add("euw", UrlConstants.AiApiUrl_euw);
        }

        /// <summary>
        /// Lazily creates the service on first access; every later read returns the same object.
        /// </summary>
        public static AiApiService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GetService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Turns the stored subscription key into its header value, then builds the only instance.
        /// </summary>
        private static AiApiService GetService()
        {
            string decodedKey = DeobfuscateSubscriptionKey(UrlConstants.OcpApimSubscriptionKey);
            return new AiApiService(decodedKey);
        }

        /// <summary>
        /// Tries three sources in order: the account's DataCenterShortName, the name saved from an
        /// earlier token call, and a fresh token request when a license is present. Only a
        /// successful result is cached; a failure throws and the next call tries again. Example:
        /// short name "euw" maps to UrlConstants.AiApiUrl_euw, and a "/" is appended if it is
        /// missing.
        /// </summary>
        private async Task<string> GetConfiguredBaseUrlAsync()
        {
            // Return cached URL without holding the lock (fast path).
            if (_cachedBaseUrl != null) return _cachedBaseUrl;

            await _baseUrlSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Double-check inside the lock.
                if (_cachedBaseUrl != null) return _cachedBaseUrl;

                // The "as" cast yields null when UserInfo is not a CloudUserInfo, so that case
                // falls through to the license-based sources.
                string dataCenterShortName = (CitaviAccount.UserInfo as CloudUserInfo)?.DataCenterShortName;

                if (string.IsNullOrEmpty(dataCenterShortName))
                {
                    // CitaviAccount not enriched yet — fall back to the value from the license.
                    dataCenterShortName = _licenseDataCenterShortName;
                }

                // If still unknown, fetch the value from the server.
                if (string.IsNullOrEmpty(dataCenterShortName) && HasValidBatchLicense())
                {
                    try
                    {
                        // The token is discarded here; the call is made for its side effect of
                        // setting _licenseDataCenterShortName. This also fills the token cache for
                        // the next SendRequestAsync.
                        await GetDBServerLicenseAccessTokenAsync().ConfigureAwait(false);
                        dataCenterShortName = _licenseDataCenterShortName;
                    }
                    catch { }
                }

                if (string.IsNullOrEmpty(dataCenterShortName))
                {
                    // Throws a more specific message when the user is not signed in or is offline.
                    // When both checks pass, the generic access-token error below is thrown
                    // instead.
                    EnsureUserIsLoggedInAndOnline();
                    throw new InvalidOperationException(Strings.AiAccessTokenError);
                }

                // The lookup is exact and case-sensitive. For example, "EUW" would not match the
                // "euw" key and would produce the not-found message.
                if (!_regionMap.TryGetValue(dataCenterShortName, out string url))
                {
                    throw new KeyNotFoundException(string.Format(ControlTexts.MainForm_AiAssistant_BaseUrlNotFoundMessage, dataCenterShortName));
                }

                // The slash is needed because endpoint paths are appended by plain string
                // concatenation.
                if (!url.EndsWith("/"))
                {
                    url += "/";
                }

                // Cache after the first successful resolution (whether from CitaviAccount or server token).
                _cachedBaseUrl = url;
                return url;
            }
            finally
            {
                _baseUrlSemaphore.Release();
            }
        }

        /// <summary>
        /// Requests a summary of 206 characters in the language stored in the
        /// AiAssistantSummaryLanguage setting. On success it returns the raw response body; on an
        /// HTTP error it shows a message box and returns null. Offline or missing-token failures
        /// from SendRequestAsync are thrown to the caller.
        /// </summary>
        public async Task<string> GetSummaryAsync(string text, string currentUIlanguage, CancellationToken cancellationToken = default)
        {
            var language = AiAssistantSummaryLanguage.ValueString;

            var aiRequest = new AiRequest
            {
                Text = text,
                Language = language,
                Length = 206,
                LengthUnit = "Characters",
            };

            // Base-URL resolution can throw InvalidOperationException or KeyNotFoundException
            // before any request is built.
            var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
            var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + "summarize/text");
            request.Content = new StringContent(JsonConvert.SerializeObject(aiRequest), Encoding.UTF8, "application/json");

            var response = await SendRequestAsync(request, cancellationToken);
            // The body is read even on failure, because the error text in it feeds the message
            // box. Null is returned to the caller after the box is shown.
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                HandleErrorResponse(response.StatusCode, responseContent);
                return null;
            }

            return responseContent;
        }

        /// <summary>
        /// Posts the serialized search request and returns the raw JSON body on success. On a
        /// non-success status the error body is read, shown in a message box, and null is returned.
        /// Exceptions from SendRequestAsync reach the caller.
        /// </summary>
        public async Task<string> GetSemanticPapersAsync(SearchPaperRequest aRequest, CancellationToken cancellationToken = default)
        {
            var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
            var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + "semanticscholar/searchpapers")
            {
                Content = new StringContent(JsonConvert.SerializeObject(aRequest), Encoding.UTF8, "application/json")
            };

            try
            {
                var response = await SendRequestAsync(request, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    HandleErrorResponse(response.StatusCode, errorContent);
                    return null;
                }
                return await response.Content.ReadAsStringAsync();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as the paper search, sent to the recommendations endpoint. It returns the raw
        /// body on success and null after a message box on a non-success status.
        /// </summary>
        public async Task<string> GetSemanticRecommendationsAsync(RecommendationsPaperRequest aRequest, CancellationToken cancellationToken = default)
        {
            var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
            var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + "semanticscholar/recommendations")
            {
                Content = new StringContent(JsonConvert.SerializeObject(aRequest), Encoding.UTF8, "application/json")
            };
            try
            {
                var response = await SendRequestAsync(request, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    HandleErrorResponse(response.StatusCode, errorContent);
                    return null;
                }
                return await response.Content.ReadAsStringAsync();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Shows a modal error box, so the calling async method continues only after the user
        /// closes it.
        /// </summary>
        private void HandleErrorResponse(HttpStatusCode statusCode, string content)
        {
            var errorMessage = GetErrorMessageFromResponse(statusCode, content);
            MessageBox.Show(errorMessage, Strings.DataErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Picks the text to show. For {"Code":"E1","Message":"Quota exceeded"} it returns "Quota
        /// exceeded". If that Message contained "null" or "exception", it returns the status-code
        /// text. Plain non-JSON text such as "Service down" makes the parse throw, so the
        /// status-code text is used. Text from the response is shown only when it passes
        /// IsUserFriendlyMessage.
        /// </summary>
        private string GetErrorMessageFromResponse(HttpStatusCode statusCode, string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                try
                {
                    // Parse the error response to extract structured error information
                    dynamic errorResponse = JsonConvert.DeserializeObject(content);

                    // With a Code present, the result is decided here: either the friendly Message
                    // or the status text. Without a Code, only a friendly Message returns here;
                    // otherwise the typed ApiError parse runs next.
                    if (errorResponse?.Code != null || errorResponse?.Message != null)
                    {
                        string errorCode = errorResponse.Code?.ToString();
                        string errorMessage = errorResponse.Message?.ToString();

                        // Structured error response with an error code
                        if (!string.IsNullOrEmpty(errorCode))
                        {
                            return !string.IsNullOrEmpty(errorMessage) && IsUserFriendlyMessage(errorMessage)
                                ? errorMessage
                                : GetStatusCodeErrorMessage(statusCode);
                        }

                        // Check if there's a user-friendly message in the response
                        if (!string.IsNullOrEmpty(errorMessage) && IsUserFriendlyMessage(errorMessage))
                        {
                            return errorMessage;
                        }
                    }

                    // Try to parse as ApiError
                    var apiError = JsonConvert.DeserializeObject<ApiError>(content);
                    // Any JSON object deserializes to a non-null ApiError, so for object bodies
                    // the method returns in this block. A body that is the JSON literal null skips
                    // it and falls through to the final fallback.
                    if (apiError != null)
                    {
                        // Check if the API error has a user-friendly message
                        if (!string.IsNullOrEmpty(apiError.Message) && IsUserFriendlyMessage(apiError.Message))
                        {
                            return apiError.Message;
                        }
                        else
                        {
                            return GetStatusCodeErrorMessage(statusCode);
                        }
                    }
                }
                catch
                {
                    // If parsing fails, fall through to default handling
                }
            }

            // Fallback for status codes when no proper error info is available
            return GetStatusCodeErrorMessage(statusCode);
        }


        /// <summary>
        /// Same request flow as GetSummaryAsync, but it asks for key findings of 200 words and sets
        /// SplitLongContent. It returns the raw body on success, or null after showing the error
        /// box.
        /// </summary>
        public async Task<string> GetKeyFindingsAsync(string text, string currentUIlanguage, CancellationToken cancellationToken = default)
        {
            var language = AiAssistantSummaryLanguage.ValueString;

            var aiRequest = new AiRequest
            {
                Text = text,
                Language = language,
                Length = 200,
                LengthUnit = "Words",
                SplitLongContent = true
            };

            var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
            var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + "summarize/keyfindings");
            request.Content = new StringContent(JsonConvert.SerializeObject(aiRequest), Encoding.UTF8, "application/json");

            var response = await SendRequestAsync(request, cancellationToken);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                HandleErrorResponse(response.StatusCode, responseContent);
                return null;
            }

            return responseContent;
        }

        /// <summary>
        /// Checks the network first, then picks a token: the account's core token first, then the
        /// license token. It throws when neither is available. Non-success HTTP statuses are
        /// returned, not thrown, so each caller checks IsSuccessStatusCode itself. The token goes
        /// on the request, not on the shared client's default headers.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequestAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!NetworkInformation.IsNetworkAvailable)
            {
                throw new InvalidOperationException(
                    ControlTexts.MainForm_AiAssistant_OfflineModeAndLoginMessage + " " +
                    "\n\n " + ControlTexts.MainForm_AiAssistant_CauseNetworkUnavailable);
            }
            
            // Determine which token to use: Core account or DBServer batch license
            string accessToken = null;

            // A failure to get the core token is swallowed so that the license token can still be
            // tried.
            if (CitaviAccount.IsLoggedIn)
            {
                try
                {
                    accessToken = await CitaviAccount.GetValidCoreAccessToken().ConfigureAwait(false);
                }
                catch
                {
                    accessToken = null;
                }
            }

            // HasValidBatchLicense also counts DBServer licenses, as long as their license XML can
            // be found.
            if (string.IsNullOrEmpty(accessToken) && HasValidBatchLicense())
            {
                accessToken = await GetDBServerLicenseAccessTokenAsync().ConfigureAwait(false);
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                throw new InvalidOperationException(Strings.AiAccessTokenError);
            }

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            try
            {
                // A request message can be sent only once, so every caller builds a new
                // HttpRequestMessage for each call.
                var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);

                return response;
            }
            catch (HttpRequestException ex)
            {
                throw new InvalidOperationException(Strings.AiUnknownErrorMessage, ex);
            }
            catch (TaskCanceledException ex) when (ex.InnerException is TimeoutException)
            {
                throw new InvalidOperationException(Strings.AiServiceUnavailableMessage, ex);
            }
            catch
            {
                // Replaces the error with a login or network message when one of those checks
                // fails. Otherwise the original exception, for example an
                // OperationCanceledException, is rethrown unchanged.
                EnsureUserIsLoggedInAndOnline();
                throw;
            }
        }

        /// <summary>
        /// Returns normally only when the user counts as logged in (account or usable license) and
        /// the network is up. Otherwise it throws, naming the cause: not logged in, offline, or
        /// both.
        /// </summary>
        public void EnsureUserIsLoggedInAndOnline()
        {
            bool isLoggedIn = CitaviAccount.IsLoggedIn || HasValidBatchLicense();
            bool isNetworkAvailable = NetworkInformation.IsNetworkAvailable;

            if (!isLoggedIn || !isNetworkAvailable)
            {
                string cause = (!isLoggedIn && !isNetworkAvailable)
                    ? ControlTexts.MainForm_AiAssistant_CauseUserNotLoggedInAndNetworkUnavailable
                    : !isLoggedIn
                        ? ControlTexts.MainForm_AiAssistant_CauseUserNotLoggedIn
                        : ControlTexts.MainForm_AiAssistant_CauseNetworkUnavailable;

                throw new InvalidOperationException(
                    ControlTexts.MainForm_AiAssistant_OfflineModeAndLoginMessage + " " +
                    "\n\n " + cause);
            }
        }

        /// <summary>
        /// Gets valid batch license information from CitaviEngine
        /// </summary>
        private (CitaviLicense License, string XmlString) GetValidLicenseInfo()
        {
            // A batch license is preferred over a DBServer license. A result is returned only when
            // a license and its XML text are both found; otherwise the result is (null, null).
            // Nothing is cached, so every call scans the license manager again and reads a file or
            // database. Any exception is tracked and also gives (null, null).
            try
            {
                CitaviLicense validLicense = null;
                string cachedXmlString = null;

                // 1. Check for valid batch license first (from dat6/dat7 files)
                var batchLicense = CitaviEngine.LicenseManager.Licenses
                    .OfType<BatchLicense>()
                    .FirstOrDefault(l => !l.ExpiryDate.HasValue || l.ExpiryDate.Value > DateTime.UtcNow);

                // A license with no expiry date counts as valid; otherwise its expiry is compared
                // with the current UTC time.
                if (batchLicense != null)
                {
                    validLicense = batchLicense;
                    // Get the XML string from the cached file
                    string batchLicensePath = GetBatchLicenseFilePath();
                    // If a batch license exists but no license file is found, the XML stays null.
                    // The DBServer branch is then skipped because validLicense is already set, so
                    // the method returns (null, null).
                    if (!string.IsNullOrEmpty(batchLicensePath) && File.Exists(batchLicensePath))
                    {
                        cachedXmlString = File.ReadAllText(batchLicensePath);
                    }
                }

                // 2. If no valid batch license found, check for DBServer license (extracted from .cdb6lic/.cdb7lic files)
                if (validLicense == null)
                {
                    var dbServerLicenses = CitaviEngine.LicenseManager.Licenses
                        .OfType<DbServerLicense>()
                        .Where(l => !l.ExpiryDate.HasValue || l.ExpiryDate.Value > DateTime.UtcNow)
                        .ToList();

                    if (dbServerLicenses.Any())
                    {
                        // When several DBServer licenses are unexpired, the first in
                        // license-manager order is used.
                        var dbServerLicense = dbServerLicenses.First(); // Take the first valid one
                        validLicense = dbServerLicense;
                        
                        // Try to get the XML string from DBServer database first
                        cachedXmlString = TryGetDbServerLicenseXmlFromDatabase(dbServerLicense as DbServerLicense);
                        
                        // If database fails, try .cdb6lic/.cdb7lic files as fallback
                        if (string.IsNullOrEmpty(cachedXmlString))
                        {
                            cachedXmlString = TryGetDbServerLicenseXmlFromFile(dbServerLicense as DbServerLicense);
                        }
                    }
                }

                // Both parts are required because the token request sends the XML text.
                if (validLicense != null && !string.IsNullOrEmpty(cachedXmlString))
                {
                    return (validLicense, cachedXmlString);
                }

                return default;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                return default;
            }
        }

        /// <summary>
        /// Gets the file path for the batch license from the assembly location
        /// </summary>
        private string GetBatchLicenseFilePath()
        {
            // Searches only the directory of the executing assembly. A .dat7 file wins over a
            // .dat6 file, and within one extension the first entry returned by Directory.GetFiles
            // is taken. Any I/O or path error returns null.
            try
            {
                // Get the assembly location (works with both dat6 and dat7)
                string assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
                // Look for license files in the assembly directory
                var licenseExtensions = new[] { "*.dat7", "*.dat6" }; // Both dat6 and dat7
                
                foreach (var extension in licenseExtensions)
                {
                    var licenseFiles = Directory.GetFiles(assemblyLocation, extension);
                    
                    if (licenseFiles.Length > 0)
                    {
                        return licenseFiles[0]; // Return the first valid license file
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null; // Fail silently
            }
        }
        
        /// <summary>
        /// Attempts to retrieve DBServer license XML from the DBServer database
        /// </summary>
        /// <param name="license">DBServer license to match against</param>
        /// <returns>License XML string if found, null otherwise</returns>
        private string TryGetDbServerLicenseXmlFromDatabase(DbServerLicense license)
        {
            // A null license is reported to telemetry as an ArgumentNullException, but the method
            // does not throw it; it returns null.
            if (license == null)
            {
                var errorMessage = "TryGetDbServerLicenseXmlFromDatabase called with null license";
                
                // Track as exception to have proper stack trace and method info
                Telemetry.TrackException(
                    new ArgumentNullException(nameof(license), errorMessage)
                );
                
                return null;
            }

            try
            {
                // With no DBServer connection string configured, the database is not contacted and
                // the caller falls back to license files.
                string dbServerConnectionString = DbServerSettings.DbServerConnectionString;
                if (string.IsNullOrEmpty(dbServerConnectionString))
                {
                    return null;
                }
                
                // Convert connection string for SQL Server
                dbServerConnectionString = new CitaviSqlConnectionStringBuilder(dbServerConnectionString)
                    .ToString(false, PasswordHandling.SecurePassword);

                // Reads every row of the License table and returns the first XML whose License id
                // matches. A NULL cell makes GetString throw; the general catch then logs it and
                // ends the whole search with null.
                using (GarretraSqlConnection connection = GarretraSqlConnection.CreateAndOpen(dbServerConnectionString))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT License FROM Citavi6.[License]";
                        
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string xmlString = reader.GetString(0);

                                // Validate that this XML belongs to this DBServer license
                                if (ValidateDbServerLicenseXmlMatchesLicense(xmlString, license))
                                {
                                    return xmlString;
                                }
                            }
                        }
                    }
                }
                
                return null;
            }
            catch (SqlException)
            {
                // DBServer database not accessible, this is expected in many cases
                return null;
            }
            catch (Exception ex)
            {
                // Log unexpected errors
                Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Handled);
                return null;
            }
        }

        /// <summary>
        /// Gets the XML string from .cdb6lic/.cdb7lic files in the assembly directory
        /// </summary>
        /// <param name="license">DBServer license to match against</param>
        /// <returns>License XML string if found, null otherwise</returns>
        private string TryGetDbServerLicenseXmlFromFile(DbServerLicense license)
        {
            // A null license is logged and gives null, the same as in the database lookup.
            if (license == null)
            {
                var errorMessage = "TryGetDbServerLicenseXmlFromFile called with null license";
                
                // Track as exception to have proper stack trace and method info
                Telemetry.TrackException(
                    new ArgumentNullException(nameof(license), errorMessage)
                );
                
                return null;
            }

            try
            {
                // Get the assembly location
                string assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
                // Look for .cdb6lic and .cdb7lic files
                var licenseExtensions = new[] { "*.cdb7lic", "*.cdb6lic" };
                
                // All .cdb7lic files are checked before any .cdb6lic file. A file that cannot be
                // read or parsed is skipped, and the first matching file wins.
                foreach (var extension in licenseExtensions)
                {
                    var licenseFiles = Directory.GetFiles(assemblyLocation, extension);
                    
                    foreach (string licenseFile in licenseFiles)
                    {
                        try
                        {
                            string fileContent = File.ReadAllText(licenseFile);

                            // Validate that this XML belongs to this DBServer license
                            if (ValidateDbServerLicenseXmlMatchesLicense(fileContent, license))
                            {
                                return fileContent;
                            }
                        }
                        catch (Exception)
                        {
                            // Continue with next file if any error occurs
                        }
                    }
                }
                
                return null;
            }
            catch (Exception ex)
            {
                // Log unexpected errors
                Telemetry.TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Validates that the XML string contains license data that matches the given DBServer license
        /// </summary>
        /// <param name="xmlString">License XML string</param>
        /// <param name="license">DBServer license to match against</param>
        /// <returns>True if XML matches the license, false otherwise</returns>
        private bool ValidateDbServerLicenseXmlMatchesLicense(string xmlString, DbServerLicense license)
        {
            // Loads the XML with DTD processing prohibited and no resolver, then takes the id
            // attribute of the first License element anywhere in the document. The comparison with
            // license.Id.ToString() is exact and case-sensitive. For example, <License id="42"/>
            // matches only when the Id prints as "42". Malformed XML returns false.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlString), readerSettings))
                {
                    xmlDoc.Load(reader);
                }

                // Check if the license ID matches
                string xmlLicenseId = xmlDoc.SelectSingleNode("//License/@id")?.Value;
                if (string.IsNullOrEmpty(xmlLicenseId))
                {
                    return false;
                }

                // Compare license ID (should match)
                if (xmlLicenseId != license.Id.ToString())
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                // Invalid XML or other parsing error
                return false;
            }
        }

        /// <summary>
        /// Checks if there's a valid batch license available
        /// </summary>
        private bool HasValidBatchLicense()
        {
            // True for a batch license or a DBServer license, but only when its XML text was also
            // found. Each call repeats the full license search.
            return GetValidLicenseInfo().License != null;
        }

        /// <summary>
        /// Builds the userId for DBServer tokens:
        /// &lt;windowsUsername&gt;.&lt;machineName&gt;.&lt;licenseKey&gt;
        /// </summary>
        private static string BuildDbServerUserId(CitaviLicense license)
        {
            string userName = (WindowsIdentity.GetCurrent()?.Name ?? string.Empty)
                .Replace('\\', '.')
                .ToLowerInvariant();
            string machineName = System.Environment.MachineName.ToLowerInvariant();
            string licenseKey = GetLicenseAccountKey(license);

            return $"{userName}.{machineName}.{licenseKey}";
        }

        /// <summary>
        /// Batch licenses use their AccountKey and DBServer licenses use their Id. Any other
        /// license type gives an empty key, which leaves a trailing dot in the user id.
        /// </summary>
        private static string GetLicenseAccountKey(CitaviLicense license)
        {
            if (license is BatchLicense batchLicense)
                return batchLicense.AccountKey;

            if (license is DbServerLicense dbServerLicense)
                return dbServerLicense.Id.ToString();

            return string.Empty;
        }

        /// <summary>
        /// Gets the DBServer access token and data center from the API.
        /// Returns (null, null) if no valid license is available or the request fails.
        /// </summary>
        public async Task<(string LicenseKey, string DataCenter)> GetDBServerLicenseAccessAsync()
        {
            // The first tuple element, LicenseKey, carries the access token. DataCenter can be
            // null even when a token is returned, if the server never sent a data center name.
            if (!HasValidBatchLicense())
            {
                return (null, null);
            }

            var token = await GetDBServerLicenseAccessTokenAsync().ConfigureAwait(false);
            if (string.IsNullOrEmpty(token))
            {
                return (null, null);
            }

            return (token, _licenseDataCenterShortName);
        }

        /// <summary>
        /// Gets a DBServer access token from the server using the local batch license XML.
        /// userId format: &lt;windowsUsername&gt;.&lt;machineName&gt;.&lt;licenseKey&gt;
        /// </summary>
        private async Task<string> GetDBServerLicenseAccessTokenAsync()
        {
            // Returns null when offline, before taking the lock, so no network call is made.
            if (!NetworkInformation.IsNetworkAvailable)
                return null;

            await _dbServerTokenSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Return cached token if still valid (with a 5-minute buffer before expiry)
                if (_dbServerTokenCache != null &&
                    _dbServerTokenCache.ExpiresAt > DateTime.UtcNow.AddMinutes(5))
                {
                    return _dbServerTokenCache.Token;
                }

                // A license without its XML text cannot be exchanged for a token, so null is
                // returned.
                var licenseInfo = GetValidLicenseInfo();
                if (licenseInfo.License == null || string.IsNullOrEmpty(licenseInfo.XmlString))
                    return null;

                var userId = BuildDbServerUserId(licenseInfo.License);
                // Serialized with exactly these camelCase property names; licenseChecksum carries
                // the full license XML text.
                var requestBody = new
                {
                    licenseChecksum = licenseInfo.XmlString,
                    userId = userId,
                };
                var jsonContent = JsonConvert.SerializeObject(requestBody);

                // Uses the authority endpoint, not the regional base URL, so it works before any
                // data center is known. That is why GetConfiguredBaseUrlAsync can call this
                // method.
                var apiUrl = UrlConstants.Authority + "/api/GetDBServerAccessToken";
                try
                {
                    // A separate client with its own 30-second timeout. It carries no subscription
                    // or origin headers from the shared client.
                    using (var client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(DBServerTokenRequestTimeoutSeconds);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                        var response = await client.PostAsync(apiUrl, content).ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // A body that is not a JSON object makes Parse throw; the outer catch
                            // logs it and returns null.
                            var jsonResponse = JObject.Parse(responseContent);

                            var accessToken = jsonResponse["accessToken"]?.ToString();
                            var dataCenterShortName = jsonResponse["dataCenterShortName"]?.ToString();

                            // An empty token is logged and null is returned; the cache and data
                            // center name are left unchanged.
                            if (string.IsNullOrEmpty(accessToken))
                            {
                                Telemetry.TrackTrace("GetDBServerAccessToken succeeded but returned an empty token",
                                    SeverityLevel.Warning,
                                    ("url", apiUrl),
                                    ("statusCode", (int)response.StatusCode));
                                return null;
                            }

                            // Only non-empty names overwrite the stored data center, so an earlier
                            // value survives a reply that leaves it out.
                            if (!string.IsNullOrEmpty(dataCenterShortName))
                            {
                                _licenseDataCenterShortName = dataCenterShortName;
                            }

                            // Cache the token with 55-minute expiry
                            _dbServerTokenCache = new DBServerAccessTokenCache
                            {
                                Token = accessToken,
                                ExpiresAt = DateTime.UtcNow.AddMinutes(55)
                            };

                            return accessToken;
                        }
                        else
                        {
                            // Log non-success responses for debugging
                            var errorContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // Logs the status, reason and body. Nothing is cached, so the next
                            // call tries the request again.
                            Telemetry.TrackTrace(
                                $"GetDBServerAccessToken failed: HTTP {(int)response.StatusCode} {response.ReasonPhrase}. Content: {errorContent}",
                                SeverityLevel.Warning,
                                ("url", apiUrl),
                                ("statusCode", (int)response.StatusCode),
                                ("reasonPhrase", response.ReasonPhrase));
                            return null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Log API errors comprehensively
                    Telemetry.TrackException(ex,
                        SeverityLevel.Warning,
                        ExceptionFlow.Handled,
                        ("operation", "GetDBServerAccessToken"),
                        ("url", apiUrl));
                    // Any failure, including the 30-second timeout or a JSON parse error, is
                    // logged and turned into null rather than thrown.
                    return null;
                }
            }
            finally
            {
                // Runs on every return path inside the try, so the lock is always released.
                _dbServerTokenSemaphore.Release();
            }
        }

        /// <summary>
        /// Gets terms of use information from the API (always in English)
        /// </summary>
        public async Task<TermsOfUseResponse> GetTermsOfUseInfoAsync()
        {
            // Unlike the summary calls, a non-success status returns null without showing a
            // message box. Every exception, including offline, token and base-URL errors, is
            // wrapped in an InvalidOperationException with the original as the inner exception.
            try
            {
                var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
                
                var request = new HttpRequestMessage(HttpMethod.Get, baseUrl + TermsOfUseEndpoint);
                
                var response = await SendRequestAsync(request, CancellationToken.None).ConfigureAwait(false);
                
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<TermsOfUseResponse>(json);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to get terms of use info", ex);
            }
        }

        /// <summary>
        /// Checks if the current user has accepted the current terms version
        /// </summary>
        public async Task<TermsOfUseAcceptanceResponse> CheckTermsAcceptanceAsync(string licenseKey, string userId)
        {
            // The license and user identifiers go in per-request headers, leaving the shared
            // client's defaults unchanged. A non-success status returns null, and exceptions are
            // wrapped the same way as in GetTermsOfUseInfoAsync.
            try
            {
                var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
                
                var request = new HttpRequestMessage(HttpMethod.Get, baseUrl + TermsOfUseAcceptanceEndpoint);
                
                // Add LicenseId and UserId headers
                request.Headers.Add("X-LicenseId", licenseKey);
                request.Headers.Add("X-SourceUserId", userId);
                
                var response = await SendRequestAsync(request, CancellationToken.None).ConfigureAwait(false);
                
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<TermsOfUseAcceptanceResponse>(json);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to check terms acceptance", ex);
            }
        }

        /// <summary>
        /// Records that the current user has accepted the current terms version
        /// </summary>
        public async Task<bool> RecordTermsAcceptanceAsync(string licenseKey, string userId, int version)
        {
            // Returns whether the server accepted the POST; the response body is not read.
            // Exceptions are wrapped in an InvalidOperationException.
            try
            {
                var baseUrl = await GetConfiguredBaseUrlAsync().ConfigureAwait(false);
                
                var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + TermsOfUseAcceptanceEndpoint);
                
                // Add LicenseId and UserId headers
                request.Headers.Add("X-LicenseId", licenseKey);
                request.Headers.Add("X-SourceUserId", userId);
                
                var requestData = new AcceptTermsOfUseRequest { Version = version };
                var json = JsonConvert.SerializeObject(requestData);
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                
                var response = await SendRequestAsync(request, CancellationToken.None).ConfigureAwait(false);
                
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to record terms acceptance", ex);
            }
        }

        /// <summary>
        /// Reverses the characters, decodes the result as Base64, and reads the bytes as UTF-8. For
        /// example, the reversal step turns "cba" into "abc". Input that is not valid Base64 after
        /// reversal makes Convert.FromBase64String throw FormatException, and that propagates out
        /// of Instance.
        /// </summary>
        private static string DeobfuscateSubscriptionKey(string obfuscatedKey)
        {
            char[] chars = obfuscatedKey.Reverse().ToArray();
            string base64EncodedString = new string(chars);
            byte[] decodedBytes = Convert.FromBase64String(base64EncodedString);
            return Encoding.UTF8.GetString(decodedBytes);
        }
    }
}
