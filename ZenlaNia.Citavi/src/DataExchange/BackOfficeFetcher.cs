/*
 * Runs an online search through a back-office web service. FetchAsync builds a query from the
 * search terms of the data exchange property, with the transformer's substitutions applied and the
 * credentials from SetAuthentification added. It posts the query as JSON and wraps the returned
 * count, token and cookie container in a result set. The token it stores is what CloseSessionAsync
 * sends to end the server-side session, and Dispose triggers that close. If the request fails or
 * runs past its timeout, FetchAsync returns null instead of throwing.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;
using ZenlaNia.Citavi.BackOffice;
using Newtonsoft.Json;
using System.Configuration;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
    public sealed class BackOfficeFetcher : Fetcher, IDisposable
    {
        #region Fields

        /// <summary>
        /// Plain credentials as set by SetAuthentification; FetchAsync reads them again on each
        /// call.
        /// </summary>
        private string _username;
        private string _password;
        private string _group;
        /// <summary>
        /// Once true, CloseSessionAsync does nothing, so the session is closed at most once per
        /// instance.
        /// </summary>
        private bool _sessionClosed;
        /// <summary>
        /// Token from the last successful fetch, sent in the close URL; it stays unset if no fetch
        /// succeeded.
        /// </summary>
        private string _token;

        #endregion Fields

        #region Constructors

        public BackOfficeFetcher(Transformer transformer)
        {
            Transformer = transformer;
        }

        #endregion Constructors

        #region Properties 

        private CitaviEngine Engine { get; set; }

        #endregion Properties

        #region Methods

        private async Task CloseSessionAsync(CancellationToken cancellationToken)
        {
            if (_sessionClosed) return;

            try
            {
                // The flag is set before the request, so a close that fails or times out is not
                // tried again.
                _sessionClosed = true;
                var boUrl = ConfigurationManager.AppSettings["BackOfficeUrl"];
                var closeUrl = $"{boUrl}/api/OnlineSearch/Close?token={_token}";
                using var closeClient = new HttpClient();
                // The five-second limit bounds how long a close can take; a timeout is tracked in
                // the catch below.
                closeClient.Timeout = TimeSpan.FromSeconds(5);
                await closeClient.GetAsync(closeUrl, HttpCompletionOption.ResponseContentRead, cancellationToken);
            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            try
            {
                // The returned task is not awaited, so base.Dispose runs while the close request
                // may still be in flight; errors inside the request are tracked by
                // CloseSessionAsync itself.
                CloseSessionAsync(CancellationToken.None);
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Warning);
            }

            base.Dispose(disposing);
        }

        public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
        {
            // Local copies hold the values that are actually sent, so encryption below never
            // overwrites the fields.
            string username = _username, password = _password, group = _group;
            if (Transformer != null)
            {
                // The credentials are sent in their encrypted form, and only when a transformer is
                // set; the fields keep the plain values, so a later search encrypts them afresh.
                if (!string.IsNullOrEmpty(password))
                    password = CryptographyHelper.EncryptWithoutPadding(password);

                if (!string.IsNullOrEmpty(username))
                    username = CryptographyHelper.EncryptWithoutPadding(username);

                if (!string.IsNullOrEmpty(group))
                    group = CryptographyHelper.EncryptWithoutPadding(group);
            }

            try
            {
                var termInfo = new OnlineSearchTermQueryInfo();

                termInfo.TransformerId = Transformer.Id.ToString();
                termInfo.Username = username;
                termInfo.Password = password;
                termInfo.Group = group;

                // The cast requires DataExchangeProperty to be an
                // OnlineImportDataExchangeProperty; each term becomes one OnlineSearchTermInfo in
                // the same order.
                foreach (SearchTerm term in ((OnlineImportDataExchangeProperty) DataExchangeProperty).SearchTerms)
                {
                    var info = new OnlineSearchTermInfo();
                    info.BeginGroup = term.BeginGroup;
                    info.EndGroup = term.EndGroup;
                    info.Operator = (int) term.Operator;
                    info.SearchAttribute = (int) term.SearchAttributeType;

                    var searchString = term.Text;

                    // Substitutions run in sequence, each on the output of the one before, so
                    // their order can change the final text.
                    foreach (var substitution in Transformer.OnlineImportSettings.QuerySettings.Substitutions)
                        substitution.DoReplace(ref searchString);

                    info.Text = searchString;

                    termInfo.SearchTerms.Add(info);
                }

                var boUrl = ConfigurationManager.AppSettings["BackOfficeUrl"];
                var searchUrl = $"{boUrl}/api/OnlineSearch/Fetch";

                // The container is handed to the result set, so cookies set by this response stay
                // available to it.
                var cookieContainer = new System.Net.CookieContainer();
                using var httpClientHandler = new HttpClientHandler()
                {
                    CookieContainer = cookieContainer,
                };

                using var client = new HttpClient(httpClientHandler);
                // A request that runs past 20 seconds ends in the TaskCanceledException catch
                // below, and null is returned.
                client.Timeout = TimeSpan.FromSeconds(20);

                // The identity headers are sent only for a logged-in account; if building them
                // fails the error is tracked and the search goes on, keeping any header already
                // added.
                if (CitaviAccount.IsLoggedIn)
                {
                    try
                    {
                        client.DefaultRequestHeaders.Add("ContactKey", CitaviAccount.ContactKey);
                        // Only verified, valid licenses with a non-empty key count; duplicate keys
                        // are removed and the rest are combined with ';' as separator.
                        var accountKeys = System.Collections.Generic.CollectionUtility.ToString(CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(lic =>
                        {
                            return !string.IsNullOrEmpty(lic.AccountKey) && lic.IsVerified && lic.IsValid;
                        }).Select(lic => lic.AccountKey).Distinct(), ";");
                        client.DefaultRequestHeaders.Add("AccountKey", accountKeys);
                    }
                    catch (Exception ex)
                    {
                        ex.Track();
                    }
                }

                var response = await client.PostAsync(searchUrl, new StringContent(JsonConvert.SerializeObject(termInfo), Encoding.UTF8, "application/json"));

                // A non-success status throws here; the general catch tracks it as a warning and
                // the method returns null.
                response.EnsureSuccessStatusCode();

                var resultInfo = JsonConvert.DeserializeObject<OnlineSearchResultSetInfo>(await response.Content.ReadAsStringAsync());

                // The token is kept so that Dispose can close this search session on the server.
                _token = resultInfo.Token;

                return new BackOfficeFetchResultSet(resultInfo.Count, resultInfo.Token, cookieContainer);
            }
            catch (TaskCanceledException)
            {
                //hat wohl 20 sekunden gebraucht..
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Warning);
            }

            // Reached only after one of the catches, so callers must handle a null result set.
            return null;
        }

        /// <summary>
        /// Only stores the values; they take effect at the next FetchAsync.
        /// </summary>
        public void SetAuthentification(string user, string pass, string group)
        {
            _group = group;
            _username = user;
            _password = pass;
        }

        #endregion Methods
    }
}
