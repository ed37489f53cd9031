/*
 * Turns ScienceDirect and Elsevier retrieve URLs into PDF links for the full-text lookup. The PII
 * is taken from the URL. If the Elsevier API URL answers with a PDF content type, that API URL is
 * used. Otherwise the ScienceDirect article page is fetched, and its citation_pdf_url value is
 * used. GetAsync tries each electronic location of a reference in order and returns the first link
 * it finds. Network exceptions are sent to telemetry and treated as no result.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public class ElsevierRepo : IFullTextRepository
	{
		public static bool Matches(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return false;
			}
			// The URL is lowercased first, so a mixed-case host or path still matches.
			return Regex.IsMatch(url.ToLowerInvariant(), "sciencedirect.com/science/article/pii/|elsevier.com/retrieve/pii/");
		}

		public async Task<(string Url, string PII)> GetPdfLink(string url)
		{
			if (!Matches(url))
			{
				return (Url: null, PII: null);
			}
			// The PII starts with "S" and ends at "&", "?" or the end of the URL, e.g.
			// ".../pii/S0123&x=1" gives "S0123".
			string pii = Regex.Match(url, "/pii/(?<PII>S.+?)(&|\\?|$)").Groups["PII"].Value;
			if (await IsOpenAccessPdf(pii))
			{
				return (Url: BuildApiUrl(pii), PII: pii);
			}
			// An empty string from the page scrape counts as not found, the same as null.
			string pdfUrl = await FetchViaWebsitePII(pii);
			if (!string.IsNullOrEmpty(pdfUrl))
			{
				return (Url: pdfUrl, PII: pii);
			}
			return (Url: null, PII: null);
		}

		public static string BuildApiUrl(string pii)
		{
			return "https://api.elsevier.com/content/article/PII:" + pii + "?httpAccept=application/pdf";
		}

		public string Name => "Elsevier";

		public bool IgnoreOpenAccessResults => false;

		public int MaxDegreeOfParallelism => -1;

		public void BeforeLookupStarts()
		{
		}

		public async Task<OpenUrlResolveResultInfo> GetAsync(Reference reference, OpenUrlFullTextHelper helper, bool downloadPdf, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
		{
			foreach (Location location in reference.Locations)
			{
				if (location.LocationType == LocationType.ElectronicAddress && location.Address != null)
				{
					string originalString = location.Address.OriginalString;
					if (Matches(originalString))
					{
						var tuple = await GetPdfLink(originalString);
						// GetAsync keeps only the URL, and the PII is dropped.
						var (pdfUrl, _) = tuple;
						if (!string.IsNullOrEmpty(pdfUrl))
						{
							return new OpenUrlResolveResultInfo
							{
								URL = pdfUrl,
								Source = FullTextProvider.ScienceDirect,
								IsDirectPDFLink = true
							};
						}
					}
				}
			}
			return null;
		}

		private async Task<bool> IsOpenAccessPdf(string pii)
		{
			try
			{
				using HttpClient httpClient = new HttpClient();
				// Only the content type of the response is checked, not its status code.
				HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(BuildApiUrl(pii));
				// A response without a content type counts as not open.
				return httpResponseMessage.Content.Headers.ContentType?.MediaType?.Contains("pdf") == true;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
			return false;
		}

		private async Task<string> FetchViaWebsitePII(string pii)
		{
			try
			{
				using HttpClient httpClient = new HttpClient();
				HttpResponseMessage response = await httpClient.GetAsync("https://www.sciencedirect.com/science/article/pii/" + pii);
				// The lazy ".+?" consumes at least one character before the quote. For <meta
				// name="citation_pdf_url" content="X">, it passes over the quote that closes the
				// name and captures X. With no match, the value is an empty string.
				Match match = Regex.Match(await response.Content.ReadAsStringAsync(), "citation_pdf_url.+?\"(?<URL>.+?)\"");
				string pdfUrl = match.Groups["URL"].Value;
				// The extra parameters start with "&", so they are appended as though the URL
				// already has a query.
				if (pdfUrl.EndsWith("pdf"))
				{
					pdfUrl += "&download=true&isDTMRedir=true";
				}
				return pdfUrl;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
			return null;
		}
	}
}
