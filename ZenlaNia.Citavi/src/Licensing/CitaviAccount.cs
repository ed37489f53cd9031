/*
 * Holds the desktop app's signed-in account state in static properties and wraps the account web
 * API calls. A session starts in one of two ways. Login builds it from an authorize response.
 * CreatePrincipalFromCacheAsync rebuilds it from a protected token in the current user's registry,
 * checks that token with the server and reads userinfo. RunPostLoginTasksAsync then loads user
 * lookups, fetches the core access token, starts account license collection and connects realtime
 * messaging. WebApiClient is rebuilt whenever AccessToken changes, so most calls share one client
 * tied to the current token and data center. Reset clears the session and, through SaveToCache,
 * the registry cache; LogoutAsync adds server revocation, license removal and the logged-out
 * event.
 */
using IdentityModel.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices.AccountManagement;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi.Licensing
{
	public static partial class CitaviAccount
    {
        #region Internal Variables

        /// <summary>
        /// Bearer token of the current session; null or empty means logged out. It is assigned only
        /// by Login, CreatePrincipalFromCacheAsync, SetClaims and Reset.
        /// </summary>
        internal static string AccessToken { get; private set; }
        /// <summary>
        /// Guards only the swap of _webApiClient and _lastAccessToken inside the WebApiClient
        /// getter.
        /// </summary>
        private static object _webApiClientLock = new object();

        #endregion

        /// <summary>
        /// Returns null without any request when no access token is present. Otherwise it calls
        /// SetCoreAccessToken when the cached core token is missing, cannot be parsed as a JWT, or
        /// is within five minutes of expiry. Failures are logged, not thrown, so the caller may get
        /// null or a token that SetCoreAccessToken decided to keep after a failed request.
        /// </summary>
        public async static Task<string> GetValidCoreAccessToken()
        {
            try
            {
                if (!IsAccessTokenValid())
                {
                    Telemetry.TrackTrace("GetValidCoreAccessToken: AccessToken is invalid or user not logged in, cannot obtain CoreAccessToken");
                    return null;
                }

                if (string.IsNullOrEmpty(CoreAccessToken))
                {
                    await SetCoreAccessToken();
                }
                else
                {
                    try
                    {
                        var token = new JwtSecurityToken(CoreAccessToken);
                        // Example: with ValidTo at 12:00 UTC, any call from 11:55:00 on refreshes;
                        // tokens that have already expired also take this branch.
                        if (DateTime.UtcNow > token.ValidTo.AddMinutes(-5)) // Refresh 5 min before expiry
                        {
                            var timeUntilExpiry = token.ValidTo - DateTime.UtcNow;
                            Telemetry.TrackTrace($"GetValidCoreAccessToken: CoreAccessToken is expiring, refreshing token. Time remaining: {timeUntilExpiry.TotalMinutes:F2} minutes");
                            await SetCoreAccessToken();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The JwtSecurityToken constructor throws on a string that is not a
                        // well-formed JWT, so an unreadable cached value leads to a forced fetch.
                        Telemetry.TrackException(new ApplicationException($"CoreAccessToken validation failed: {ex.Message}", ex), SeverityLevel.Verbose);
                        await SetCoreAccessToken(); // Force refresh
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(new ApplicationException($"GetValidCoreAccessToken failed: {ex.Message}", ex), SeverityLevel.Warning);
            }

            // This can still be the old value if SetCoreAccessToken kept it after a failed
            // request, or null if every path cleared it.
            return CoreAccessToken;
        }

        /// <summary>
        /// Cache of the core access token; in this class it is written only by SetCoreAccessToken.
        /// </summary>
        private static string CoreAccessToken { get; set; }

        /// <summary>
        /// Three-state answer. It returns null when no core token could be obtained or the token
        /// cannot be parsed. It returns true when a claim of type "email" (case-insensitive) has a
        /// non-blank value, and false otherwise.
        /// </summary>
        public async static Task<bool?> CoreAccessTokenHasEmailClaim()
        {
            string accessToken = await GetValidCoreAccessToken();
            if (string.IsNullOrEmpty(accessToken))
                return null;

            try
            {
                var jwtToken = new JwtSecurityToken(accessToken);
                var emailClaim = jwtToken.Claims.FirstOrDefault(claim => string.Equals(claim.Type, "email", StringComparison.OrdinalIgnoreCase))?.Value;
                return !string.IsNullOrWhiteSpace(emailClaim);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(new ApplicationException($"CoreAccessTokenHasEmailClaim failed: {ex.Message}", ex), SeverityLevel.Verbose);
                return null;
            }
        }

        /// <summary>
        /// Subject ("sub") of the signed-in user, taken from the identity token, userinfo or claims
        /// depending on how the session started.
        /// </summary>
        public static string ContactKey { get; private set; }

        /// <summary>
        /// Fallback that SaveDataCenterShortName substitutes when asked to store an empty name.
        /// </summary>
        private const string DefaultDataCenterShortName = "euw";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER holding "AccessToken" (Base64 of bytes protected for the
        /// current user) and "DataCenter".
        /// </summary>
        private const string AccountRegistryKey = @"Software\ZenlaNia Software\Account";
        /// <summary>
        /// Asks the authorize endpoint for both an identity token and an access token, which Login
        /// reads from the AuthorizeResponse.
        /// </summary>
        public const string ResponseType = "id_token token";
        public const string Scopes = "openid webapi profile";

        /// <summary>
        /// Session choice used only when the admin setting is neither Always nor Never; Login sets
        /// it to true when rememberMe is false.
        /// </summary>
        private static bool _deleteUserSettingsOnShutdown;
        /// <summary>
        /// Access token the current _webApiClient was built for; the WebApiClient getter compares
        /// against it to decide whether to rebuild.
        /// </summary>
        private static string _lastAccessToken;

        #region Azure

        /// <summary>
        /// Shared API client. It is replaced by the WebApiClient getter on a token change and by
        /// SaveDataCenterShortName on a data center change.
        /// </summary>
        private static HttpClient _webApiClient;

        #endregion

        /// <summary>
        /// Keys read from identity token claims, userinfo JSON and claim collections in Login,
        /// SetClaims and CreatePrincipalFromCacheAsync.
        /// </summary>
        private const string Claims_ContactKey = "sub";
        private const string Claims_FirstDesktopLogin = "http://schemas.citavi.com/identity/claims/firstdesktoplogin";
        private const string Claims_DataCenter = "datacenter";
        private const string Claims_DataCenterShortName = "datacentershortname";

        /// <summary>
        /// Defines whether user settings should be deleted on shutdown
        /// </summary>
        public static bool DeleteUserSettingsOnShutdown
        {
            get
            {
                // The admin setting wins over the per-session flag; only the remaining value falls
                // back to _deleteUserSettingsOnShutdown.
                switch (AdminSettings.DeleteUserSettingsOnShutdown)
                {
                    case Settings.DeleteUserSettingsOnShutdown.Always: return true;
                    case Settings.DeleteUserSettingsOnShutdown.Never: return false;
                    default: return _deleteUserSettingsOnShutdown;
                }
            }
            set => _deleteUserSettingsOnShutdown = value;
        }
        /// <summary>
        /// Selects the data center passed to the CitaviWebApiClient factories. It is null after
        /// Reset and kept in step with the registry by SaveDataCenterShortName.
        /// </summary>
        public static string DataCenterShortName { get; set; }
	    public static bool IsFirstDesktopLogin { get; private set; }
        /// <summary>
        /// Presence check only; an expired but non-empty token still counts as logged in.
        /// </summary>
        public static bool IsLoggedIn => !string.IsNullOrEmpty(AccessToken);
        public static bool LogoutOnShutdown { get; set; }
        public static bool? AiTermsAccepted { get; set; }
        public static List<CloudProjectEntry> Projects { get; set; }
        public static DesktopCloudUserInfo UserInfo { get; internal set; }
        /// <summary>
        /// Returns the shared client and rebuilds it when AccessToken differs (ordinal) from the
        /// token it was built for. An empty _lastAccessToken also forces a rebuild, so while logged
        /// out every access creates a new client. Example: after Login sets token A, the first
        /// access builds a client and records A, and later accesses reuse it until the token
        /// changes.
        /// </summary>
        public static HttpClient WebApiClient
        {
            get
            {
                lock (_webApiClientLock)
                {
                    var accessToken = AccessToken;
                    if (string.IsNullOrEmpty(_lastAccessToken) || !_lastAccessToken.Equals(accessToken, StringComparison.Ordinal))
                    {
                        _lastAccessToken = accessToken;
                        // The previous client is disposed before being replaced, so a reference
                        // obtained from an earlier get must not be used after a token change.
                        _webApiClient?.Dispose();
                        _webApiClient = CitaviWebApiClient.CreateApiClient(DataCenterShortName);
                        Telemetry.TrackTrace("UserInfoDataCenter: " + DataCenterShortName);
                    }
                    return _webApiClient;
                }
            }
        }

        /// <summary>
        /// True exactly when AccessToken is non-empty; both checks test presence, and neither
        /// checks expiry.
        /// </summary>
        private static bool IsAccessTokenValid()
        {
            if (string.IsNullOrEmpty(AccessToken))
                return false;

            if (!IsLoggedIn)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the server flag and, when it is true, posts false so later logins see false. The
        /// local IsFirstDesktopLogin stays true for this session even when that post fails. If the
        /// read itself fails, the flag is set to false and the call returns normally.
        /// </summary>
        private static async Task CheckFirstDesktopLogin(CancellationToken cancellationToken)
	    {
		    try
		    {
				var response = await WebApiClient.GetFromCitaviApiAsync("GetIsFirstDesktopLogin");
				// The response body is deserialized as a JSON boolean.
				IsFirstDesktopLogin = await response.Content.ReadAsAsync<bool>(cancellationToken);

				// Update value on server if it was true
				if (IsFirstDesktopLogin)
				{
					try
					{
						await WebApiClient.PostToCitaviApiAsJsonAsync("SetIsFirstDesktopLogin", false, cancellationToken);
						Telemetry.TrackTrace("CheckFirstDesktopLogin: Successfully marked user as not first desktop login", SeverityLevel.Information);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(new ApplicationException("CheckFirstDesktopLogin: Failed to update IsFirstDesktopLogin flag on server. User can continue normally.", ex), SeverityLevel.Warning);
					}
				}
		    }
		    catch (Exception ex)
		    {
			    // Assume not first login rather than blocking user access
			    IsFirstDesktopLogin = false;
			    Telemetry.TrackException(new ApplicationException("CheckFirstDesktopLogin: Failed to retrieve IsFirstDesktopLogin flag from server. Assuming not first login.", ex), SeverityLevel.Warning);
		    }
	    }

        /// <summary>
        /// Restores a session from the registry cache and returns true only when every step
        /// succeeds. It returns false without clearing the cache when accounts are disabled, the
        /// key or token is missing, or the cloud is unreachable. It calls Reset and returns false
        /// when the token is near expiry, when either API call raises CitaviWebApiException, or on
        /// any other exception.
        /// </summary>
        public static async Task<bool> CreatePrincipalFromCacheAsync(CancellationToken cancellationToken)
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount) return false;

                string accessToken;
                using (var wrapper = Registry.CurrentUser.OpenSubKey(AccountRegistryKey, true))
                {
                    if (wrapper == null) return false;
                    // DataCenter is read before the empty-token check, so DataCenterShortName is
                    // assigned even when this method then returns false.
                    accessToken = (string)wrapper.GetValue("AccessToken", string.Empty);
                    DataCenterShortName = (string)wrapper.GetValue("DataCenter", string.Empty);
                    if (string.IsNullOrEmpty(accessToken)) return false;
                }
                // Reverses SaveToCache: the Base64 text is decoded and unprotected for the current
                // user. Invalid Base64 throws, which reaches the outer catch and resets the cache.
                accessToken = Environment.ServiceProvider.GetService<IDataProtectionService>().UnprotectForCurrentUser(Convert.FromBase64String(accessToken));

                using (var client = CitaviWebApiClient.CreateOidcClient(DataCenterShortName))
                {
                    try
                    {
                        // A separate client is used with the cached token, because AccessToken is
                        // still unset here and WebApiClient would not carry it.
                        using (var validationClient = CitaviWebApiClient.CreateApiClient(DataCenterShortName))
                        {
                            validationClient.SetBearerAuthentication(accessToken);
                            var validationJson = await (await validationClient.GetFromCitaviApiAsync("ValidateAccessToken")).Content.ReadAsStringAsync();
                            var validation = JToken.Parse(validationJson);
                            // "exp" is read as Unix seconds and added to the 1970 UTC epoch; for
                            // example, exp 86400 gives one day after the epoch.
                            var expiry = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(validation["exp"].Value<int>());
                            // A cached token with less than two days left is discarded and the
                            // user must sign in again. Example: if expiry is one day away, the
                            // method resets and returns false; if three days away, it continues.
                            if (expiry < DateTime.Now.AddDays(2))
                            {
                                Reset();
                                return false;
                            }
                        }
                    }
                    catch (NotConnectedToCloudException)
                    {
                        // Offline: the cache is kept so a later start can try again.
                        return false;
                    }
                    catch (CitaviWebApiException)
                    {
                        Reset();
                        return false;
                    }

                    // AccessToken is only assigned after validation passed; from here IsLoggedIn
                    // is true, and the next WebApiClient access rebuilds the shared client.
                    AccessToken = accessToken;
                    client.SetBearerAuthentication(accessToken);
                    string userInfoJson = null;
                    try
                    {
                        // Calls the OpenID Connect userinfo endpoint on the separate OIDC client
                        // using the same bearer token.
                        userInfoJson = await ((await client.GetAsync("userinfo")).Content.ReadAsStringAsync());
                    }
                    catch (NotConnectedToCloudException)
                    {
                        return false;
                    }
                    catch (CitaviWebApiException)
                    {
                        Reset();
                        return false;
                    }
                    var userInfo = JToken.Parse(userInfoJson);
                    ContactKey = userInfo[Claims_ContactKey]?.Value<string>();

                    if (userInfo[Claims_DataCenterShortName] != null)
                    {
                        var dataCenterShortName = userInfo[Claims_DataCenterShortName]?.Value<string>();
                        // Stores the server's data center only when it is non-empty and differs
                        // from the cached one; SaveDataCenterShortName also replaces the shared
                        // client.
                        if (!string.IsNullOrEmpty(dataCenterShortName) && DataCenterShortName != dataCenterShortName) SaveDataCenterShortName(dataCenterShortName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything not handled above, such as Base64, unprotect or JSON parse
                // failures, and leaves the user logged out with the cache cleared.
                Telemetry.TrackException(ex, SeverityLevel.Error);
                Reset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does not obtain a new token; it asks the server whether the current one is still
        /// accepted. It returns true on success, on 404, and on connectivity or
        /// HttpRequestException failures, so an offline user stays signed in. It returns false
        /// after Reset for any other status or exception.
        /// </summary>
        internal static async Task<bool> RefreshAccessTokenAsync()
        {
            if (!IsLoggedIn || string.IsNullOrEmpty(AccessToken))
            {
                Telemetry.TrackTrace("RefreshAccessTokenAsync: User not logged in or AccessToken is empty", SeverityLevel.Information);
                return false;
            }

            try
            {
                Telemetry.TrackTrace("RefreshAccessTokenAsync: Validating AccessToken with server...", SeverityLevel.Information);
                using (var client = CitaviWebApiClient.CreateApiClient(DataCenterShortName))
                {
                    client.SetBearerAuthentication(AccessToken);
                    // Uri(base, relative) keeps the base path only when it ends in a slash;
                    // without one, the last base segment is replaced by "validateAccessToken".
                    var requestMessage = new HttpRequestMessage(HttpMethod.Get, new Uri(client.BaseAddress, "validateAccessToken"));
                    Telemetry.TrackTrace($"RefreshAccessTokenAsync: Calling {requestMessage.RequestUri}");
                    var response = await client.SendAsync(requestMessage);
                    if (response.IsSuccessStatusCode)
                    {
                        Telemetry.TrackTrace("RefreshAccessTokenAsync: AccessToken is still valid", SeverityLevel.Information);
                        return true;
                    }

                    var responseContent = await response.Content.ReadAsStringAsync();
                    Telemetry.TrackTrace("RefreshAccessTokenAsync: AccessToken validation failed. " + $"Status: {response.StatusCode}, " + $"URL: {requestMessage.RequestUri}, " + "DataCenter: " + DataCenterShortName + ", Response: " + responseContent, SeverityLevel.Warning);

                    // A 404 keeps the session instead of resetting it.
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        Telemetry.TrackTrace("RefreshAccessTokenAsync: ValidateAccessToken endpoint not found (404), assuming token is still valid", SeverityLevel.Warning);
                        return true;
                    }

                    Reset();
                    return false;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(new ApplicationException("RefreshAccessTokenAsync failed: " + ex.Message, ex), SeverityLevel.Warning);
                // Connectivity failures return true without Reset; every other exception clears
                // the session.
                if (ex is NotConnectedToCloudException || ex is HttpRequestException)
                    return true;

                Reset();
                return false;
            }
        }

        /// <summary>
        /// One request supplies the required "User" object and optional "ProjectRoles". Projects is
        /// left unchanged when ProjectRoles is absent. The data center is then synced, the core
        /// token fetched, and OnLoggedIn raised last. Exceptions propagate to the caller, so a
        /// missing "User" stops everything after the request.
        /// </summary>
        private static async Task LoadUserLookupsAsync(CancellationToken cancellationToken)
        {
            var accessToken = AccessToken;
            var response = await WebApiClient.GetFromCitaviApiAsync("DesktopCloudUserLookups");
            var json = await response.Content.ReadAsStringAsync();
            var lookups = JToken.Parse(json);
            UserInfo = JsonConvert.DeserializeObject<DesktopCloudUserInfo>(lookups["User"].ToString());
            if (lookups["ProjectRoles"] != null)
            {
                Projects = JsonConvert.DeserializeObject<IEnumerable<CloudProjectRole>>(lookups["ProjectRoles"].ToString()).Select(role => role.ProjectEntry).ToList();
            }
            // The server's data center overrides the local one; SaveDataCenterShortName updates
            // the registry and builds a client for it.
            if (DataCenterShortName != UserInfo.DataCenterShortName)
            {
                SaveDataCenterShortName(UserInfo.DataCenterShortName);
            }
            // Records the client as built for this token, so the next WebApiClient access keeps
            // the client that SaveDataCenterShortName may have just created instead of rebuilding
            // it.
            _lastAccessToken = accessToken;
            // The core token is fetched (or its failure logged) before OnLoggedIn, so handlers
            // find the cache already filled when a token was returned.
            await SetCoreAccessToken();
            // Static event, so the sender is null.
            OnLoggedIn?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Fetches the user lookups again and returns the shared access signature for user
        /// settings. It throws InvalidOperationException when none is returned. It throws
        /// OperationCanceledException when cancellation is requested or when AccessToken changed
        /// during the request. UserInfo is only replaced when the session is still the same.
        /// </summary>
        internal static async Task<string> RefreshUserSettingsAccessAsync(CancellationToken cancellationToken)
        {
            // Capture the current session before awaiting.
            var accessTokenOnStart = AccessToken;
            cancellationToken.ThrowIfCancellationRequested();

            // Unlike LoadUserLookupsAsync, this passes the cancellation token through to the
            // request.
            var response = await WebApiClient.GetFromCitaviApiAsync("DesktopCloudUserLookups", cancellationToken);
            var json = await response.Content.ReadAsStringAsync();
            var lookups = JToken.Parse(json);
            var userInfo = JsonConvert.DeserializeObject<DesktopCloudUserInfo>(lookups["User"].ToString());
            var accessToken = userInfo?.UserSettingsAccess?.SharedAccessSignature;
            if (string.IsNullOrEmpty(accessToken))
                throw new InvalidOperationException("DesktopCloudUserLookups did not return a user-settings access token.");

            // The lookup may have finished while the user was starting to logout. Do not resurrect
            // UserInfo after Reset() or expose a token returned for an account that is no longer active.
            cancellationToken.ThrowIfCancellationRequested();
            // Ordinal comparison; for example, logging out during the request turns a token into
            // null, which fails this check and discards the result.
            if (!string.Equals(accessTokenOnStart, AccessToken, StringComparison.Ordinal))
                throw new OperationCanceledException("The Citavi account session changed during the user-settings access refresh.");

            UserInfo = userInfo;
            return accessToken;
        }

        /// <summary>
        /// Fetches and caches the core token. A successful non-empty string is stored; an empty
        /// body or an empty string clears it. A 401 or 403 clears it. Other failed statuses and
        /// offline errors keep an existing token until its ValidTo passes, and clear it if it has
        /// expired or cannot be parsed. CitaviWebApiException and any other exception clear it.
        /// </summary>
        public async static Task SetCoreAccessToken()
        {
            try
            {
                var response = await WebApiClient.GetFromCitaviApiAsync("GetCoreAccessToken");

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // The body is parsed as JSON and read as a single string value, such as a
                    // quoted JWT.
                    var result = JToken.Parse(json);
                    if (result != null && !string.IsNullOrEmpty(result.Value<string>()))
                    {
                        CoreAccessToken = result.Value<string>();
                    }
                    else
                    {
                        CoreAccessToken = null;
                        Telemetry.TrackTrace("SetCoreAccessToken: Server returned empty or invalid CoreAccessToken", SeverityLevel.Warning);
                    }
                }
                else
                {
                    var statusCode = response.StatusCode;
                    var responseContent = await response.Content.ReadAsStringAsync();

                    // The credentials themselves were rejected, so the old core token is not kept
                    // even if it has not expired.
                    if (statusCode == HttpStatusCode.Unauthorized || statusCode == HttpStatusCode.Forbidden)
                    {
                        // Auth failure - credentials are stale/invalid, clear token
                        CoreAccessToken = null;
                        Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken authentication failed with status {statusCode}: {responseContent}"), SeverityLevel.Warning);
                    }
                    else if (!string.IsNullOrEmpty(CoreAccessToken))
                    {
                        try
                        {
                            var existingToken = new JwtSecurityToken(CoreAccessToken);

                            // Example: with ValidTo 30 minutes away and a 500 response, the token
                            // is kept and the log says "still valid for 30 minutes". No
                            // five-minute margin applies here, unlike GetValidCoreAccessToken.
                            if (DateTime.UtcNow > existingToken.ValidTo)
                            {
                                CoreAccessToken = null;
                                Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken failed with status {statusCode} and existing token is expired: {responseContent}"), SeverityLevel.Warning);
                            }
                            else
                            {
                                Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken failed with status {statusCode}, but existing token still valid for {(existingToken.ValidTo - DateTime.UtcNow).TotalMinutes:F0} minutes: {responseContent}"), SeverityLevel.Warning);
                            }
                        }
                        catch
                        {
                            CoreAccessToken = null;
                            Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken failed with status {statusCode} and cannot validate existing token: {responseContent}"), SeverityLevel.Warning);
                        }
                    }
                    else
                    {
                        Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken failed with status {statusCode} and no existing token: {responseContent}"), SeverityLevel.Warning);
                    }
                }
            }
            catch (NotConnectedToCloudException ncEx)
            {
                // Offline uses the same rule as a failed status: keep an unexpired parsable token,
                // clear it otherwise.
                if (!string.IsNullOrEmpty(CoreAccessToken))
                {
                    try
                    {
                        var existingToken = new JwtSecurityToken(CoreAccessToken);

                        if (DateTime.UtcNow > existingToken.ValidTo)
                        {
                            CoreAccessToken = null;
                            Telemetry.TrackException(new ApplicationException("GetCoreAccessToken failed: Not connected to cloud and existing token is expired", ncEx), SeverityLevel.Warning);
                        }
                        else
                        {
                            Telemetry.TrackException(new ApplicationException($"GetCoreAccessToken failed: Not connected to cloud, but existing token still valid for {(existingToken.ValidTo - DateTime.UtcNow).TotalMinutes:F0} minutes", ncEx), severityLevel: SeverityLevel.Verbose);
                        }
                    }
                    catch
                    {
                        CoreAccessToken = null;
                        Telemetry.TrackException(new ApplicationException("GetCoreAccessToken failed: Not connected to cloud and cannot validate existing token", ncEx), SeverityLevel.Warning);
                    }
                }
                else
                {
                    Telemetry.TrackException(new ApplicationException("GetCoreAccessToken failed: Not connected to cloud and no existing token", ncEx), severityLevel: SeverityLevel.Verbose);
                }
            }
            catch (CitaviWebApiException ex)
            {
                CoreAccessToken = null;
                // The failed response body is read into the telemetry message.
                string content = await ex.Response.Content.ReadAsStringAsync();
                Telemetry.TrackException(new ApplicationException("GetCoreAccessToken failed: " + content, ex), SeverityLevel.Warning);
            }
            catch (Exception ex)
            {
                CoreAccessToken = null;
                Telemetry.TrackException(new ApplicationException("GetCoreAccessToken failed with unexpected error: " + ex.Message, ex), SeverityLevel.Error);
            }

            return;
        }

        /// <summary>
        /// Reset runs first, so any previous session and its registry cache are cleared even when
        /// accounts turn out to be disabled. The identity token must carry a "sub" claim; without
        /// it, the FirstOrDefault result is null and reading Value throws. With rememberMe, the
        /// session is written to the registry; without it, user settings are marked for deletion on
        /// shutdown.
        /// </summary>
        public static void Login(AuthorizeResponse response, bool rememberMe)
        {
            Reset();
            if (AdminSettings.DisableCitaviAccount) return;

            LogoutOnShutdown = !rememberMe;
            AiTermsAccepted = null;
            var jwtToken = new JwtSecurityTokenHandler().ReadToken(response.IdentityToken) as JwtSecurityToken;
            AccessToken = response.AccessToken;
            ContactKey = jwtToken.Claims.FirstOrDefault(i => i.Type == Claims_ContactKey).Value;

            // The data center claim is optional; without it DataCenterShortName stays null from
            // Reset. With rememberMe, SaveToCache then passes null to SaveDataCenterShortName,
            // which stores "euw".
            var dataCenterClaim = jwtToken.Claims.FirstOrDefault(i => i.Type == Claims_DataCenterShortName);
            if (dataCenterClaim != null)
            {
                SaveDataCenterShortName(dataCenterClaim.Value);
            }
            if (rememberMe)
				SaveToCache();
            else
                _deleteUserSettingsOnShutdown = true;
            _lastSignInResult = CitaviAccountSignInState.Connected;
        }

		/// <summary>
		/// The order matters: realtime closes first, and the token is revoked while AccessToken is
		/// still set. Then local state, account licenses and the user cache are cleared, and
		/// OnLoggedOut is raised. An exception at any step skips the remaining steps and is only
		/// logged.
		/// </summary>
		public async static Task LogoutAsync()
		{
			try
			{
				await CitaviEngine.AblyClient.CloseAndLogoutAsync();

				// Must precede Reset because RevokeCachedTokenAsync skips the request when
				// AccessToken is empty.
				await RevokeCachedTokenAsync(default);

				Reset(); //resets ContactKey and AccessToken
				// Clearing the marker forces the next WebApiClient access to build a fresh client.
				_lastAccessToken = null;
				UserInfo = null;

				CitaviEngine.LicenseManager.RemoveOfflineExpiryDate(OfflineDateOrigin.Account);
				CitaviEngine.LicenseManager.Licenses.RemoveAllLicensesOfType<AccountLicense>();
				CitaviEngine.LicenseManager.UnverifiedCampusLicenses.RemoveAllLicensesOfType<AccountLicense>();
				CitaviEngine.LicenseManager.OlderVersionLicenses.RemoveAllLicensesOfType<AccountLicense>();
				LocalCacheInfo.Instance.RemoveUserCache();

				OnLoggedOut?.Invoke(null, EventArgs.Empty);
			}
			catch(Exception exc)
            {
                Telemetry.TrackException(exc, SeverityLevel.Warning);
            }
        }

		/// <summary>
		/// Asks the server to revoke the current access token. When accounts are disabled it resets
		/// instead, and it sends nothing when no token is present. All exceptions are logged and
		/// swallowed, with connectivity and API errors at Verbose level only.
		/// </summary>
		public static async Task RevokeCachedTokenAsync(CancellationToken cancellationToken)
		{
			try
			{
				if (AdminSettings.DisableCitaviAccount)
				{
					Reset();
					return;
				}

				if (string.IsNullOrEmpty(AccessToken))
				{
					//Aborts quickly without triggering exception-based error handling.
                    return;
				}

				// The response is not inspected; only exceptions from the call are handled.
				await WebApiClient.GetFromCitaviApiAsync("RevokeAccessToken?clientId=CitaviDesktopClient", cancellationToken);
            }
			catch (NotConnectedToCloudException e)
			{
				Telemetry.TrackException(e, SeverityLevel.Verbose);
			}
			catch (CitaviWebApiException e)
			{
				Telemetry.TrackException(e, SeverityLevel.Verbose);
			}
			catch(Exception exc)
			{
				Telemetry.TrackException(exc, severityLevel: SeverityLevel.Error);
			}
		}

		/// <summary>
		/// Runs after a session exists. If LoadUserLookupsAsync throws, license collection, cache
		/// cleanup, the realtime connection and the first-login check are all skipped and the
		/// exception reaches the caller.
		/// </summary>
		public static async Task RunPostLoginTasksAsync(bool checkFirstDesktopLogin, CancellationToken cancellationToken)
		{
		    if (AdminSettings.DisableCitaviAccount)
		    {
		        Reset();
		        return;
            }

		    await LoadUserLookupsAsync(cancellationToken);
		    CitaviEngine.LicenseManager.StartCollectingLicenses(LicenseCollectionType.Account);
            // Remove the user cache if no token is cached.
            if (!HasCachedToken())
                LocalCacheInfo.Instance.RemoveUserCache();
		    // Connects only after lookups and license collection have started.
		    CitaviEngine.AblyClient.Connect();
		    if (checkFirstDesktopLogin)
		    {
			    // Runs last and never throws, because CheckFirstDesktopLogin handles its own
			    // failures.
			    await CheckFirstDesktopLogin(cancellationToken);
		    }
		}

        /// <summary>
        /// Only NotConnectedToCloudException is rethrown, so callers can tell "offline" apart from
        /// other failures, which all return null. Disabled accounts also return null after Reset.
        /// </summary>
        public static async Task<AccountLicensesWithExpiry> GetLicensesWithExpiryDateAsync()
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount)
                {
                    Reset();
                    return null;
                }

                var response = await WebApiClient.GetFromCitaviApiAsync("GetLicensesWithExpiryDate");
                string content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AccountLicensesWithExpiry>(content);
            }
            catch(NotConnectedToCloudException)
            {
                throw;
            }
            catch
            {
                return null;
            }
        }
         
        /// <summary>
        /// Returns null on any failure, including offline, unlike GetLicensesWithExpiryDateAsync.
        /// The key is appended to the query string as given.
        /// </summary>
        public async static Task<OfflineLicenseExpiry> GetDbServerOfflineDateAsync(string key)
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount)
                {
                    Reset();
                    return null;
                }

                var response = await WebApiClient.GetFromCitaviApiAsync("GetDbServerOfflineDate?key=" + key);
                string content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OfflineLicenseExpiry>(content);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when accounts are disabled, when not logged in, or on any failure.
        /// EnsureSuccessStatusCode turns a non-2xx response into HttpRequestException, which is
        /// logged at Error level.
        /// </summary>
        public async static Task<IEnumerable<OrganizationSetting>> GetOrganizationSettingsAsync(CancellationToken token)
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount)
                {
                    Reset();
                    return null;
                }

                if (!IsLoggedIn) return null;

                // Passes an absolute URL built from the authority instead of a bare endpoint name
                // as the other calls do.
                var url = UrlBuilder.Combine(UrlConstants.Authority, "api", "GetOrganizationSettings");
                var response = await WebApiClient.GetFromCitaviApiAsync(url, token);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsAsync<IEnumerable<OrganizationSetting>>(token);

            }
            catch (NotConnectedToCloudException exc)
			{
				Telemetry.TrackException(exc, SeverityLevel.Verbose);
			}
			catch (Exception ex)
            {
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
            return null;
        }

		/// <summary>
		/// Returns false on any failure, so false can mean either no benefit or a failed request.
		/// </summary>
		public static async Task<bool> HasCampusBenifit()
		{
			try
			{
				var response = await WebApiClient.GetFromCitaviApiAsync("HasCampusBenifit");
				return await response.Content.ReadAsAsync<bool>();
			}
			catch { return false; }
		}

		/// <summary>
		/// Sends the addresses as a JSON body, with the key in the query string; failures are only
		/// logged.
		/// </summary>
		public static async Task SendMailMaxConcurrentUsersExceededAsync(string key, IEnumerable<string> addresses)
		{
			try
			{
				await WebApiClient.PostToCitaviApiAsJsonAsync($"SendMailConcurrentUsersExceeded?key={key}", addresses);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Mirrors AccessToken into the registry. With no token, the two values are deleted and the
		/// key is kept; a missing key is ignored. With a token, it writes the protected Base64
		/// token and passes the current data center to SaveDataCenterShortName. Reset calls this
		/// after clearing AccessToken, so every Reset wipes the cached token.
		/// </summary>
		internal static void SaveToCache()
        {
            if (string.IsNullOrEmpty(AccessToken))
            {
                using (var wrapper = Registry.CurrentUser.OpenSubKey(AccountRegistryKey, true))
                {
                    if (wrapper != null)
                    {
                        wrapper.DeleteValue("AccessToken", false);
                        wrapper.DeleteValue("DataCenter", false);
                    }
                }
            }
            else
            {
                using (var wrapper = Registry.CurrentUser.CreateSubKey(AccountRegistryKey))
                {
                    // ProtectForCurrentUser returns bytes; Base64 lets them be stored as a
                    // registry string, and CreatePrincipalFromCacheAsync decodes it in reverse.
                    wrapper.SetValue("AccessToken", Convert.ToBase64String(Environment.ServiceProvider.GetService<IDataProtectionService>().ProtectForCurrentUser(AccessToken)));
                    // Always persist the data center so it can be restored on next app startup
                    SaveDataCenterShortName(DataCenterShortName);
                }
            }
        }

        /// <summary>
        /// An empty name becomes "euw". A name equal to the current one returns at once, with no
        /// registry write and no new client. Example: current null with input null becomes "euw",
        /// which differs, so "euw" is written, a client is built for it, and the property is set.
        /// </summary>
        private static void SaveDataCenterShortName(string dataCenterShortName)
        {
            if (string.IsNullOrEmpty(dataCenterShortName))
            {
                dataCenterShortName = DefaultDataCenterShortName;
            }

            if (DataCenterShortName == dataCenterShortName)
                return;

            // OpenSubKey returns null when the key does not exist, in which case only the
            // in-memory value and the client change.
            using (var wrapper = Registry.CurrentUser.OpenSubKey(AccountRegistryKey, true))
            {
                if (wrapper != null)
                {
                    wrapper.SetValue("DataCenter", dataCenterShortName);
                }
            }
            // Builds a client for the new data center; the WebApiClient getter may still replace
            // it later when the access token changes.
            if (DataCenterShortName != dataCenterShortName)
            {
                Telemetry.TrackTrace("Create WebApiClient: " + dataCenterShortName);
                _webApiClient = CitaviWebApiClient.CreateApiClient(dataCenterShortName);
            }
            DataCenterShortName = dataCenterShortName;
        }

        /// <summary>
        /// Rebuilds the session from a claim collection without touching the registry. The
        /// access-token and "sub" claims must both be present, or reading Value on a null result
        /// throws. The data center is optional and becomes null when absent.
        /// </summary>
        internal static void SetClaims(IEnumerable<System.Security.Claims.Claim> claims)
        {
            AccessToken = claims.FirstOrDefault(i => i.Type == "http://schemas.citavi.com/identity/claims/accesstoken").Value;
            ContactKey = claims.FirstOrDefault(i => i.Type == Claims_ContactKey).Value;
            DataCenterShortName = claims.FirstOrDefault(i => i.Type == Claims_DataCenterShortName)?.Value;
        }

        /// <summary>
        /// Clears the in-memory session and, through SaveToCache with a now-null token, the
        /// registry cache. UserInfo, Projects and _lastAccessToken are left for callers such as
        /// LogoutAsync to clear.
        /// </summary>
        internal static void Reset()
        {
            AccessToken = null;
            ContactKey = null;
            DataCenterShortName = null;
            AiTermsAccepted = null;

            SaveToCache();
        }

        /// <summary>
        /// Sends the request unless accounts are disabled; every exception is swallowed.
        /// </summary>
        public async static Task ResetProfileCache()
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount)
                    return;
                await WebApiClient.GetFromCitaviApiAsync("ResetProfileCache");
            }
            catch { }
        }

		#region Events

		/// <summary>
		/// Both events are raised with a null sender: OnLoggedIn at the end of
		/// LoadUserLookupsAsync, OnLoggedOut at the end of a successful LogoutAsync.
		/// </summary>
		public static event EventHandler OnLoggedIn;
		public static event EventHandler OnLoggedOut;

		#endregion

        /// <summary>
        /// Checks only that a non-empty token value exists in the registry; it is not decoded or
        /// validated. The key is opened read-only. Disabled accounts reset the session and return
        /// false, and errors are logged and return false.
        /// </summary>
        public static bool HasCachedToken()
        {
            try
            {
                if (AdminSettings.DisableCitaviAccount)
                {
                    Reset();
                    return false;
                }

                using (var wrapper = Registry.CurrentUser.OpenSubKey(AccountRegistryKey))
                {
                    if (wrapper == null) return false;
                    return !string.IsNullOrEmpty((string)wrapper.GetValue("AccessToken", string.Empty));
                }
            }
            catch (Exception exc)
            {
                Telemetry.TrackException(exc, severityLevel: SeverityLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// The login check runs first, so a logged-out caller fails with
        /// NotConnectedToCloudException before the network and realtime checks run.
        /// </summary>
        public static void EnsureIsLoggedInAndConnected()
        {
            if (!IsLoggedIn) throw new NotConnectedToCloudException();
            NetworkInformation.EnsureNetworkIsAvailable();
            AblyConnectivity.EnsureIsConnected();
        }

        /// <summary>
        /// Appends " (2)", " (3)" and so on to the proposed name until no project matches, ignoring
        /// case. Example: with "Thesis" and "thesis (2)" present, "Thesis" yields "Thesis (3)".
        /// Each suffix is applied to the original name, never to a previous candidate.
        /// </summary>
        public async static Task<string> GetUniqueCloudProjectName(string proposedCloudProjectName)
        {
            var name = proposedCloudProjectName;
            var i = 2;
            var projectRoles = await (await WebApiClient.GetFromCitaviApiAsync("GetProjectRoles")).Content.ReadAsAsync<IEnumerable<CloudProjectRole>>();
            while (projectRoles.Any(role => string.Equals(role.ProjectEntry.Name, name, StringComparison.InvariantCultureIgnoreCase)))
            {
                name = $"{proposedCloudProjectName} ({i})";
                i++;
            }
            return name;
        }
    }
}
