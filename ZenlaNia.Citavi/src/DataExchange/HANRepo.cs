/*
 * Resolves a reference's DOI to a full-text URL through a HAN server that the user is logged into.
 * BeforeLookupStarts derives the HAN host from the domain of the HHAUTHID login cookie and adds a
 * copy of that cookie for the host itself. GetAsync sends all authentication cookies to the hanapi
 * getHANID call and requests the full-text path that comes back. It reports the final response URI
 * and passes the response cookies to the helper's session. The host is kept in a static field, so
 * the first domain found stays in use for the whole process.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public class HANRepo : IFullTextRepository
	{
		private const string HAN_API_ID = "<HAN_API_ID>";

		private const string HAN_LOGIN_COOKIE = "HHAUTHID";
		/// <summary>
		/// HANUri builds its address from this field, so GetAsync depends on BeforeLookupStarts
		/// having set it first.
		/// </summary>
		private static string HANDomain = "";

		public string Name => "HAN";

		public int MaxDegreeOfParallelism => -1;

		public bool IgnoreOpenAccessResults { get; set; }

		private Uri HANUri => new Uri("http://" + HANDomain);

		public void BeforeLookupStarts()
		{
			if (OpenUrlManager.AuthenticationCookies == null)
			{
				return;
			}
			Cookie cookie = OpenUrlManager.AuthenticationCookies.FirstOrDefault((Cookie c) => c.Name == HAN_LOGIN_COOKIE);
			if (cookie == null)
			{
				return;
			}
			// For example, "login.han.example.org" becomes "han.example.org". Replace removes
			// every "login." in the domain, not only a leading one.
			string domain = cookie.Domain.ToLowerInvariant().Replace("login.", string.Empty);
			if (string.IsNullOrEmpty(HANDomain))
			{
				HANDomain = domain;
			}
			// The cookie is copied with path "/" and the bare HAN host as its domain, so that
			// requests to HANUri carry it. The check keeps the copy from being added twice.
			if (OpenUrlManager.AuthenticationCookies.FirstOrDefault((Cookie c) => c.Name == HAN_LOGIN_COOKIE && c.Domain == HANUri.Host) == null)
			{
				OpenUrlManager.AuthenticationCookies.Add(new Cookie(HAN_LOGIN_COOKIE, cookie.Value, "/", HANUri.Host));
			}
		}

		public async Task<OpenUrlResolveResultInfo> GetAsync(Reference reference, OpenUrlFullTextHelper helper, bool downloadPdf, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
		{
			// The flag is reset before the early returns, so it is cleared even when no lookup is
			// made.
			helper.IsEZProxy = false;
			if (OpenUrlManager.AuthenticationCookies == null)
			{
				return null;
			}
			if (string.IsNullOrEmpty(reference.Doi))
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder(HANUri.ToString() + "hanapi/?method=getHANID&return=1&id=" + HAN_API_ID);
			stringBuilder.Append("&doi=" + reference.Doi);
			CookieContainer cookies = new CookieContainer();
			OpenUrlManager.AuthenticationCookies.ForEach(delegate(Cookie c)
			{
				cookies.Add(c);
			});
			using HttpClientHandler handler = new HttpClientHandler
			{
				CookieContainer = cookies
			};
			using HttpClient httpClient = new HttpClient(handler);
			string url = stringBuilder.ToString();
			Telemetry.TrackTrace(url);
			JObject json = JObject.Parse(await httpClient.GetStringAsync(url));
			// A missing "count" or a count of "0" means the DOI is unknown to the HAN server.
			if (json["count"] == null || json["count"].ToString() == "0")
			{
				Telemetry.TrackTrace("nothing found");
				return null;
			}
			// Only the first script's full-text path is used, joined to the HAN base URL.
			string fullTextPath = json["scripts"][0]["fulltext"].ToString();
			Telemetry.TrackTrace(json.ToString());
			url = UrlBuilder.Combine(HANUri.ToString(), fullTextPath);
			HttpWebRequestEx request = HttpWebRequestEx.Create(UrlBuilder.Combine(HANUri.ToString(), fullTextPath), true);
			// The request shares the same container, so cookies set by the HAN responses land in
			// it and can be copied to the helper's session below.
			request.CookieContainer = cookies;
			using (WebResponse response = request.GetResponse())
			{
				using StreamReader streamReader = new StreamReader(response.GetResponseStream());
				OpenUrlResolveResultInfo openUrlResolveResultInfo = new OpenUrlResolveResultInfo();
				foreach (Cookie cookie in request.CookieContainer.GetCookies(response.ResponseUri))
				{
					helper.SessionCookies.Add(cookie);
				}
				string uriString = response.ResponseUri.ToString();
				Telemetry.TrackTrace(uriString);
				// Only the URL is filled in, and the other result fields keep their defaults.
				openUrlResolveResultInfo.URL = uriString;
				return openUrlResolveResultInfo;
			}
		}
	}
}
