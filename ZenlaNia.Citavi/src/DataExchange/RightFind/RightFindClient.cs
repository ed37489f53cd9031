/*
 * Looks up full-text PDF links for a Citavi reference through the RightFind REST service, and can
 * also list sources, holdings and rights aliases and place orders. Authenticate must run first: it
 * fetches a bearer token once and stores it in the shared HttpClient's default headers, and each
 * API method checks that token before sending anything. GetPdf picks an identifier, one of the
 * three search methods turns it into a content id, and GetPdfLinks asks for that content's sources
 * and picks a link. Each step can report a trace through LogMessage, which adds the client's
 * settings when logging is on.
 */
using System.Net.Http;
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    public class RightFindClient
    {
        #region Constants
        public const string OpenUrlSid = "cydavio";

        private const string ApiUrl = "https://www.rightfind.com/restapi/v1/";
        private const string TelemetryMessageGetPdfLinks = "RightFindClient.GetPdfLinks";
        private const string TelemetryKeyDescription = "Description";
        private const string TelemetryKeySourceId = "SourceId";
        private const string TelemetryKeyContentId = "ContentId";

        #endregion

        #region Fields

        /// <summary>
        /// Shared by every request; its default headers carry the Accept type and, after
        /// Authenticate, the bearer token, so one client instance holds one login.
        /// </summary>
        private HttpClient _httpClient;
        /// <summary>
        /// Null until Authenticate stores a token; ThrowIfAuthenticationRequired tests only this
        /// field to decide whether the client is logged in.
        /// </summary>
        private JsonWebToken _token;

        #endregion
        /// <summary>
        /// Sent as the use id in PlaceOrder's order body and added to each logged trace; stays -1
        /// unless a caller sets it.
        /// </summary>
        public int UseId { get; set; } = -1;

        public RightFindClient()
        {
            // Relative request paths such as "Search/citation?..." are resolved against
            // BaseAddress, which keeps its last path segment only when it ends in a slash, as
            // ApiUrl does; a configured value needs the same trailing slash.
            _httpClient = new HttpClient();
            // The service address can be pointed elsewhere with the RightFindApiUrl application setting.
            _httpClient.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["RightFindApiUrl"] ?? ApiUrl);
            // Asks for JSON on every request, matching the JsonConvert deserialization in
            // GetRequestAsync and PostRequestAsync.
            _httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        }

        #region Properties
        public int ClientId { get; set; }
        public string ApiEmail { get; set; }
        public string ApiPassword { get; set; }
        public string CurrentUserEmail { get; set; }
        internal bool IgnoreOpenAccessResults { get; set; }
        /// <summary>
        /// Id of the preferred source in GetPdfLinks; other sources are tried only when this one
        /// yields no link.
        /// </summary>
        public int SourceId { get; set; }
        public bool LoggingEnabled { get; set; } = false;

        /// <summary>
        /// Set only by GetRightsAliases when its request throws; nothing in this class clears it,
        /// and RightFindRepo copies it after each lookup.
        /// </summary>
        public bool HasException { get; set; } = false;
        #endregion


        #region Public Methods
        /// <summary>
        /// Runs the token request synchronously by blocking on its Task, then keeps the token and
        /// adds it as a bearer Authorization header. Once a token is held, a second call does
        /// nothing, so the header is added only once.
        /// </summary>
        public void Authenticate()
        {
            if (_token == null)
            {
                _token = GetToken(ApiEmail, ApiPassword).Result;
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _token.Access_token);
            }
        }

        /// <summary>
        /// Given a reference with a valid PubMedId, PmcId, or DOI, retrieve a PDF link from RightFind. Throws exception if no uthentication was made
        /// Will return null if no pdf link can be found
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public async Task<string> GetPdf(Reference reference)
        {
            ThrowIfAuthenticationRequired();

            // Prefer Pmid or PmcId before doi


            if (string.IsNullOrEmpty(reference.PubMedId) == true && string.IsNullOrEmpty(reference.PmcId) == false)
            {
                // We have a PmcId, we can use it to get pmid while using ncbi entrez
                var pmid = PubMedClient.GetPubmedIdFromPMCId(reference.PmcId);
                // A PmcId that maps to a PubMed id is searched by that id; if the mapping returns
                // nothing, PubMedId is still empty, so the method falls through to the DOI and
                // title-data steps.
                if (string.IsNullOrEmpty(pmid) == false)
                {
                    return await GetPdfByPubmedId(pmid);
                }
            }

            if (string.IsNullOrEmpty(reference.PubMedId) == false)
            {
                // Whatever a PubMed-id search returns, null included, is the result; the DOI and
                // title-data searches are not tried afterwards. The same holds for the DOI search
                // below.
                return await GetPdfByPubmedId(reference.PubMedId);
            }

            if (string.IsNullOrEmpty(reference.Doi) == false)
            {
                return await GetPdfByDoi(reference.Doi);
            }

            // With no identifier, the reference is described by its citation fields; empty strings
            // mark missing values so TitleObj leaves those parameters out.
            string Isbn = "";
            string JournalOrParentReferenceTitle = "";
            string Year = reference.YearResolved;
            string Title = reference.Title;
            string Volume = reference.Volume;
            string Issue = reference.Number;
            string Pages = reference.PageRange.PrettyString;

            if (string.IsNullOrEmpty((string)reference.Isbn) == false)
            {
                Isbn = (string)reference.Isbn;
            }

            // A parent reference supplies the container title, replaces the issue number and, if
            // it has one, replaces the ISBN. A periodical is used only when there is no parent:
            // its ISSN, or else its EISSN, replaces any ISBN, so an article with both an Isbn and
            // an Issn sends the ISSN as StdNum.
            if (reference.ParentReference != null)
            {
                JournalOrParentReferenceTitle = reference.ParentReference.Title;
                Issue = reference.ParentReference.Number;

                if (string.IsNullOrEmpty((string)reference.ParentReference.Isbn) == false)
                {
                    Isbn = (string)reference.ParentReference.Isbn;
                }
            }
            else if (reference.Periodical != null)
            {
                JournalOrParentReferenceTitle = reference.Periodical.Name;
                if (string.IsNullOrEmpty(reference.Periodical.Issn) == false)
                {
                    Isbn = reference.Periodical.Issn;
                }
                else if (string.IsNullOrEmpty(reference.Periodical.Eissn) == false)
                {
                    Isbn = reference.Periodical.Eissn;
                }
            }

            var titleObj = new TitleObj(Isbn, JournalOrParentReferenceTitle, Year, Title, Volume, Issue, Pages);
            return await GetPdfByTitledata(titleObj);

        }

        /// <summary>
        /// Searches citations by DOI and returns the link for the first match, or null when the
        /// search reports zero records.
        /// </summary>
        public async Task<string> GetPdfByDoi(string doi)
        {
            ThrowIfAuthenticationRequired();

            // The DOI is percent-escaped so characters such as '&' or '?' in it cannot end the
            // query parameter.
            var doiResult = await GetRequestAsync<SearchMatchIEnumerableSuccessPagedInfoResponse>("Search/citation?doi=" + Uri.EscapeDataString(doi));
            var resultInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetPdfByDoi",
                SeverityLevel = SeverityLevel.Information
            };
            resultInfo.Properties.Add("Doi", doi);
            resultInfo.Properties.Add("TotalRecordCount", doiResult.Pagination.TotalRecordCount.ToString());
            LogMessage(resultInfo);

            // Only the reported total decides; when it is above zero, the first entry of Result is
            // taken as the match.
            if (doiResult.Pagination.TotalRecordCount == 0)
            {
                return null;
            }

            int contentId = doiResult.Result.First().ContentId;

            return await GetPdfLinks(contentId);
        }

        /// <summary>
        /// Same flow as GetPdfByDoi, but the id goes to the AltId parameter.
        /// </summary>
        public async Task<string> GetPdfByPubmedId(string pubmedId)
        {
            ThrowIfAuthenticationRequired();

            var pubMedResult = await GetRequestAsync<SearchMatchIEnumerableSuccessPagedInfoResponse>("Search/citation?AltId=" + Uri.EscapeDataString(pubmedId));
            var resultInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetPdfByPubmedId",
                SeverityLevel = SeverityLevel.Information
            };
            resultInfo.Properties.Add("PubmedId", pubmedId);
            resultInfo.Properties.Add("TotalRecordCount", pubMedResult.Pagination.TotalRecordCount.ToString());
            LogMessage(resultInfo);

            if (pubMedResult.Pagination.TotalRecordCount == 0)
            {
                return null;
            }

            int contentId = pubMedResult.Result.First().ContentId;
            return await GetPdfLinks(contentId);
        }

        /// <summary>
        /// Searches by citation fields and returns a link for the top-ordered match, or null.
        /// </summary>
        public async Task<string> GetPdfByTitledata(TitleObj titleObj)
        {
            ThrowIfAuthenticationRequired();

            StringBuilder queryBuilder = new();
            string soughtQuery = titleObj.ToString();
            queryBuilder.Append("Search/citation?");
            queryBuilder.Append(soughtQuery);
            // TitleObj.ToString starts with '&' whenever the ISBN/ISSN is empty, e.g.
            // "&Title=abc&Volume=3", so "Search/citation?&Title=abc&Volume=3" is trimmed to
            // "Search/citation?Title=abc&Volume=3".
            var titleResult = await GetRequestAsync<SearchMatchIEnumerableSuccessPagedInfoResponse>(queryBuilder.ToString().Replace("?&", "?"));
            var resultInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetPdfByTitledata",
                SeverityLevel = SeverityLevel.Information
            };
            resultInfo.Properties.Add("Query", soughtQuery);
            // Pagination is null-checked here, unlike in the DOI and PubMed searches; a missing
            // Pagination records a null count.
            resultInfo.Properties.Add("TotalRecordCount", titleResult.Pagination?.TotalRecordCount.ToString());
            LogMessage(resultInfo);

            // With no Pagination, the comparison is false, so the code goes on to pick from
            // Result.
            if (titleResult.Pagination?.TotalRecordCount == 0)
            {
                return null;
            }

            // Matches are ordered by OrderUrl in descending string order and the first is taken;
            // with the default comparer, matches whose OrderUrl is null sort last.
            int contentId = titleResult.Result.OrderByDescending(x => x.OrderUrl).First().ContentId;

            return await GetPdfLinks(contentId);
        }

        /// <summary>
        /// Picks one link for a content id in three steps: the first link of the configured
        /// SourceId, else the first link of the first other source that has any, else null. Each
        /// outcome is traced. An absent configured source is logged as a warning before the
        /// alternates are tried, while a configured source that exists without links goes to the
        /// alternates with no warning.
        /// </summary>
        public async Task<string> GetPdfLinks(int contentId)
        {
            ThrowIfAuthenticationRequired();

            var sources = await GetSources(contentId);
            // Invariant culture keeps the ids free of culture-specific formatting in the trace
            // properties.
            string contentIdString = contentId.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string sourceIdString = SourceId.ToString(System.Globalization.CultureInfo.InvariantCulture);

            var source = sources.FirstOrDefault(source => source.Id == SourceId);
            if (source != null && source.Links != null && source.Links.Any())
            {
                var resultOfMyChoice = new GarretraTraceTelemetry
                {
                    Message = TelemetryMessageGetPdfLinks,
                    SeverityLevel = SeverityLevel.Information
                };
                resultOfMyChoice.Properties.Add(TelemetryKeyDescription, "Using direct access link from configured source");
                resultOfMyChoice.Properties.Add(TelemetryKeySourceId, sourceIdString);
                resultOfMyChoice.Properties.Add(TelemetryKeyContentId, contentIdString);
                LogMessage(resultOfMyChoice);
                return source.Links.First();
            }
            else if (source == null)
            {
                var resultNotFound = new GarretraTraceTelemetry
                {
                    Message = TelemetryMessageGetPdfLinks,
                    SeverityLevel = SeverityLevel.Warning
                };
                resultNotFound.Properties.Add(TelemetryKeyDescription, "Configured SourceId not found in available sources - possible misconfiguration");
                resultNotFound.Properties.Add(TelemetryKeySourceId, sourceIdString);
                resultNotFound.Properties.Add(TelemetryKeyContentId, contentIdString);
                LogMessage(resultNotFound);
            }

            // Sources is enumerated again here; GetSources returns a lazy Select, so the
            // projection runs again over the same response data.
            var otherOption = sources.FirstOrDefault(source => source.Id != SourceId && source.Links != null && source.Links.Any());
            if (otherOption != null)
            {
                var resultOfOtherChoice = new GarretraTraceTelemetry
                {
                    Message = TelemetryMessageGetPdfLinks,
                    SeverityLevel = SeverityLevel.Information
                };
                resultOfOtherChoice.Properties.Add(TelemetryKeyDescription, "Using direct access link from alternate source");
                // The alternate source's own id is recorded under SourceId, and LogMessage then
                // keeps it instead of adding the configured one.
                resultOfOtherChoice.Properties.Add(TelemetryKeySourceId, otherOption.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                resultOfOtherChoice.Properties.Add(TelemetryKeyContentId, contentIdString);
                LogMessage(resultOfOtherChoice);
                return otherOption.Links.First();
            }

            var resultNoLink = new GarretraTraceTelemetry
            {
                Message = TelemetryMessageGetPdfLinks,
                SeverityLevel = SeverityLevel.Warning
            };
            resultNoLink.Properties.Add(TelemetryKeyDescription, "No direct access link available from any source");
            resultNoLink.Properties.Add(TelemetryKeySourceId, sourceIdString);
            resultNoLink.Properties.Add(TelemetryKeyContentId, contentIdString);
            LogMessage(resultNoLink);
            return null;
        }

        /// <summary>
        /// Lists the order sources for a content id, each with its links; a response whose Status
        /// is not Success yields an empty sequence rather than null.
        /// </summary>
        public async Task<IEnumerable<RFSource>> GetSources(int contentId)
        {
            ThrowIfAuthenticationRequired();

            var result = await GetRequestAsync<ExtOrderSourceIEnumerableSuccessResponse>($"Orders/sources?ContentId={contentId}");
            var telemetryInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetSources",
                SeverityLevel = SeverityLevel.Information
            };
            telemetryInfo.Properties.Add(TelemetryKeyContentId, contentId.ToString());
            telemetryInfo.Properties.Add("Status", result.Status.ToString());
            LogMessage(telemetryInfo);

            if (result.Status != APIResponseStatus.Success)
            {
                return Enumerable.Empty<RFSource>();
            }

            return result.Result.Select(r => new RFSource() { Name = r.Name, Id = r.Id, Links = r.Links });
        }

        public async Task<IEnumerable<RFHolding>> GetHoldings()
        {
            ThrowIfAuthenticationRequired();

            // Read without a typed model because the collections arrive as an object keyed by id,
            // which is handled as a JObject below.
            dynamic result = await GetRequestAsync<dynamic>("Search/collections?clientAccess=true");

            // The status is compared as text against the enum member's name, since the dynamic
            // result has no typed Status.
            if ((string)((Newtonsoft.Json.Linq.JObject)result)["status"] != APIResponseStatus.Success.ToString())
            {
                return Enumerable.Empty<RFHolding>();
            }

            // Each child of "result" is a property: its value becomes Name, and its path with the
            // "result." prefix removed becomes Id, so {"result":{"abc":"Main"}} gives Id "abc" and
            // Name "Main".
            return ((Newtonsoft.Json.Linq.JObject)result)["result"].ToList().Select(r => new RFHolding() { Name = (string)r.First, Id = r.First.Path.Replace("result.", "") });
        }

        /// <summary>
        /// Unlike the other methods, this one catches any exception from the request: it sets
        /// HasException and returns null, while a non-Success status returns an empty sequence.
        /// </summary>
        public async Task<IEnumerable<RFRightsAlias>> GetRightsAliases()
        {
            ThrowIfAuthenticationRequired();

            try
            {
                var result = await GetRequestAsync<RightsAliasModelIEnumerableSuccessResponse>("Rights/aliases");

                if (result.Status != APIResponseStatus.Success)
                {
                    return Enumerable.Empty<RFRightsAlias>();
                }

                // AliasId is turned into a string Id; Description, DisplayOptions and DisplayOrder
                // of RFRightsAlias stay unset.
                return result.Result.Select(r => new RFRightsAlias() { Name = r.Name, Id = r.AliasId.ToString(), AliasCopyright = r.AliasCopyright });

            }
            catch (Exception)
            {
                HasException = true;
                return null;
            }
        }



        /// <summary>
        /// Reads an existing order and returns its link, or null when the status is not Success.
        /// </summary>
        public async Task<string> GetPdfLinkFromOrderDetail(int orderId)
        {
            ThrowIfAuthenticationRequired();

            var result = await GetRequestAsync<OrderSuccessResponse>($"Orders/{orderId}");
            var telemetryInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetPdfLinkFromOrderDetail",
                SeverityLevel = SeverityLevel.Information
            };
            telemetryInfo.Properties.Add("OrderId", orderId.ToString());
            telemetryInfo.Properties.Add("Status", result.Status.ToString());
            LogMessage(telemetryInfo);

            if (result.Status != APIResponseStatus.Success)
            {
                return null;
            }

            return result.Result.OrderInfo.Link;
        }

        /// <summary>
        /// Posts a new order for the content id under UseId and returns its OrderId, or null when
        /// the status is not Success.
        /// </summary>
        public async Task<RFOrderResult> PlaceOrder(int contentId)
        {
            ThrowIfAuthenticationRequired();

            // AllowSpecialOrder and QuoteOnly are fixed, as are the three enum values, which are
            // passed through as named.
            var order = new NewOrder()
            {
                UseId = UseId,
                ContentId = contentId,
                AllowSpecialOrder = true,
                QuoteOnly = false,
                OrderItemType = OrderItemTypes.__1,
                SpecInstruct = SpecialInstructions._65536,
                Possession = OrderOriginalPossession._1,
                Source = "Citavi"
            };

            string orderUrl = $"Orders/placeOrder";
            if (string.IsNullOrEmpty(CurrentUserEmail) == false)
            {
                // The e-mail is URL-encoded so characters such as '+' and '@' survive in the query
                // string.
                orderUrl += $"?user=" + WebUtility.UrlEncode(CurrentUserEmail);
            }

            var result = await PostRequestAsync<NewOrderResultSuccessResponse>(orderUrl, order);
            var telemetryInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.PlaceOrder",
                SeverityLevel = SeverityLevel.Information
            };
            telemetryInfo.Properties.Add(TelemetryKeyContentId, contentId.ToString());
            telemetryInfo.Properties.Add("Status", result.Status.ToString());
            LogMessage(telemetryInfo);

            if (result.Status != APIResponseStatus.Success)
            {
                return null;
            }
            else
            {
                // Only OrderId is filled; ResultCode and EstimatedCostInUSD keep their defaults.
                return new RFOrderResult()
                {
                    OrderId = result.Result.OrderId
                };
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Guard used by each API method, so a call made before Authenticate fails at once with
        /// this message instead of sending a request without a token.
        /// </summary>
        private void ThrowIfAuthenticationRequired()
        {
            if (_token == null)
            {
                throw new InvalidOperationException("Authentication is required. Call Authenticate() before making API requests.");
            }
        }

        /// <summary>
        /// Requests a token with the credentials in the query string, treating null credentials as
        /// empty strings, and returns null when the response has no Access_token.
        /// </summary>
        private async Task<JsonWebToken> GetToken(string username, string password)
        {
            JsonWebToken token = null;
            token = await GetRequestAsync<JsonWebToken>("token?username=" + Uri.EscapeDataString(username ?? string.Empty) + "&password=" + Uri.EscapeDataString(password ?? string.Empty) + "&grant_type=0");
            var telemetryInfo = new GarretraTraceTelemetry
            {
                Message = "RightFindClient.GetToken",
                SeverityLevel = SeverityLevel.Information
            };
            telemetryInfo.Properties.Add("Result", token.Access_token != null ? "Success" : "Failure");
            LogMessage(telemetryInfo);
            return token.Access_token != null ? token : null;
        }

        /// <summary>
        /// The HTTP status code is not checked: whatever body comes back is deserialized into T, so
        /// callers read fields such as Status or Pagination to tell success from failure.
        /// </summary>
        private async Task<T> GetRequestAsync<T>(string url) where T : class, new()
        {
            var res = await _httpClient.GetAsync(url);
            return JsonConvert.DeserializeObject<T>(await res.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Serializes the body with Json.NET and sends it as UTF-8 JSON; the response is handled as
        /// in GetRequestAsync.
        /// </summary>
        private async Task<T> PostRequestAsync<T>(string url, object data) where T : class, new()
        {
            var jsonRequest = JsonConvert.SerializeObject(data);
            var res = await _httpClient.PostAsync(url, new StringContent(jsonRequest, Encoding.UTF8, "application/json"));
            return JsonConvert.DeserializeObject<T>(await res.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Does nothing unless LoggingEnabled is set; otherwise it appends the client's identity
        /// and settings to the trace and sends it.
        /// </summary>
        private void LogMessage(GarretraTraceTelemetry telemetry)
        {
            if (LoggingEnabled == false)
            {
                return;
            }
            telemetry.Properties.Add("ClientId", ClientId.ToString());
            telemetry.Properties.Add("ApiEmail", ApiEmail);
            telemetry.Properties.Add("UseId", UseId.ToString());
            // A SourceId already set by the caller, such as the alternate source's id in
            // GetPdfLinks, is kept; the configured one is added only when none is present.
            if (telemetry.Properties.ContainsKey("SourceId") == false)
            {
                telemetry.Properties.Add("SourceId", SourceId.ToString());
            }
            telemetry.Properties.Add("CurrentUserEmail", CurrentUserEmail);
            Telemetry.TrackTrace(telemetry);
        }
        #endregion
    }

    /// <summary>
    /// Collection entry from GetHoldings; Id is the key under which the service listed it.
    /// </summary>
    public class RFHolding
    {
        public string Name;
        public string Id;
        /// <summary>
        /// Formats as "Id: Name", e.g. "abc: Main".
        /// </summary>
        public override string ToString()
        {
            return $"{Id}: {Name}";
        }
    }

    public class RFRightsAlias
    {
        public string Description;
        public string AliasCopyright;
        public string DisplayOptions;
        public string Name;
        public string DisplayOrder;
        public string Id;

        public override string ToString()
        {
            return $"{Id}: {AliasCopyright} ({Name})";
        }
    }

    /// <summary>
    /// One order source from GetSources; Links holds the direct-access URLs that GetPdfLinks
    /// chooses from.
    /// </summary>
    public class RFSource
    {
        public int Id;
        public string Name;
        public IEnumerable<string> Links;

        public override string ToString()
        {
            // Joins all links after the name and id, e.g. "Lib (7) :a,b"; Links must be non-null
            // here.
            return Name + " (" + Id + ") :" + string.Join(",", Links.ToArray());
        }
    }

    public class RFOrderResult
    {
        public RFResultCodes ResultCode;
        public double EstimatedCostInUSD;
        public int OrderId;
    }

    /// <summary>
    /// Citation fields for a title-data search; ToString turns them into query parameters.
    /// </summary>
    public class TitleObj
    {
        string isbnOrIssn;
        string journalOrParentReferenceTitle;
        string year;
        string title;
        string volume;
        string issue;
        string pages;

        public TitleObj(string isbnOrIssn, string journalOrParentReferenceTitle, string year, string title, string volume, string issue, string pages)
        {
            this.isbnOrIssn = isbnOrIssn;
            this.journalOrParentReferenceTitle = journalOrParentReferenceTitle;
            this.year = year;
            this.title = title;
            this.volume = volume;
            this.issue = issue;
            this.pages = pages;
        }

        /// <summary>
        /// Each field adds its parameter name only when the value is not the empty string, followed
        /// by the escaped value. The first parameter has no leading '&amp;', so an empty ISBN/ISSN
        /// leaves the string starting with '&amp;', which GetPdfByTitledata removes. A null field
        /// is not skipped, and Uri.EscapeDataString throws on null, so every field must be a
        /// string, empty when absent.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new();

            sb.Append(isbnOrIssn == string.Empty ? "" : "StdNum=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(isbnOrIssn)));
            sb.Append(journalOrParentReferenceTitle == string.Empty ? "" : "&PubName=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(journalOrParentReferenceTitle)));
            sb.Append(year == string.Empty ? "" : "&Date=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(year)));
            sb.Append(title == string.Empty ? "" : "&Title=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(title)));
            sb.Append(volume == string.Empty ? "" : "&Volume=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(volume)));
            sb.Append(issue == string.Empty ? "" : "&Issue=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(issue)));
            sb.Append(pages == string.Empty ? "" : "&Pages=").Append(HttpUtility.HtmlEncode(Uri.EscapeDataString(pages)));

            return sb.ToString();
        }
    }
}
