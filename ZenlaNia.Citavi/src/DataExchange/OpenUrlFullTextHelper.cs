using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AngleSharp.Html.Parser;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Finds and downloads the full text (a PDF) behind a link the full-text search found: it
	/// follows landing pages to their PDF link, tells PDF links from shop or login pages and
	/// downloads the file. Cookies a repository collected (a HAN or EZproxy session) are sent
	/// with every request.
	/// </summary>
	public class OpenUrlFullTextHelper
	{
		#region Fields

		const string PdfContentType = "application/pdf";

		static readonly Regex _arxivIdRegex = new Regex(@"arxiv\.org/(abs|pdf)/(?<ID>[^?#\s]+?)(\.pdf)?(v\d+)?([?#].*)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _jstorIdRegex = new Regex(@"jstor\.org/stable/(?<ID>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		#endregion

		#region Properties

		/// <summary>
		/// Values the caller hands through to the repositories, for example the identifier of the
		/// source project.
		/// </summary>
		public Dictionary<string, object> Bag { get; } = new Dictionary<string, object>();

		/// <summary>
		/// Whether the links pass through an EZproxy; then a page behind the proxy counts as
		/// reachable only with the session cookies.
		/// </summary>
		public bool IsEZProxy { get; set; }

		/// <summary>
		/// Cookies of a proxy or repository session; they go with every request.
		/// </summary>
		public CookieCollection SessionCookies { get; } = new CookieCollection();

		public ITransformerRepository TransformerManager { get; set; }

		#endregion

		#region HTTP

		HttpClient CreateClient(bool allowAutoRedirect = true)
		{
			var cookies = new CookieContainer();
			foreach (Cookie cookie in SessionCookies)
			{
				try
				{
					cookies.Add(cookie);
				}
				catch (CookieException)
				{
					// A cookie without a domain cannot be sent.
				}
			}

			var handler = new HttpClientHandler
			{
				AllowAutoRedirect = allowAutoRedirect,
				CookieContainer = cookies,
				UseCookies = true,
				AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
			};

			var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) };
			client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (Windows NT 10.0; Win64; x64)");
			client.DefaultRequestHeaders.Accept.ParseAdd("application/pdf,text/html;q=0.9,*/*;q=0.8");
			return client;
		}

		static bool IsPdf(HttpResponseMessage response, byte[] head)
		{
			if (head != null && head.Length >= 4 && head[0] == '%' && head[1] == 'P' && head[2] == 'D' && head[3] == 'F')
				return true;

			return string.Equals(response.Content.Headers.ContentType?.MediaType, PdfContentType, StringComparison.OrdinalIgnoreCase) && (head == null || head.Length == 0);
		}

		#endregion

		#region Methods

		/// <summary>
		/// The PDF link of the page at result.URL: the page itself when it is a PDF, else the
		/// citation_pdf_url meta tag, else the first link matching result.DownloadLinkPattern, else
		/// the first link that points to a PDF. Null when there is none or the page cannot be read.
		/// </summary>
		public async Task<string> FindPdfLinkAsync(OpenUrlResolveResultInfo result, CancellationToken token)
		{
			if (string.IsNullOrEmpty(result?.URL))
				return null;

			try
			{
				using (var client = CreateClient())
				using (var response = await client.GetAsync(result.URL, token).ConfigureAwait(false))
				{
					if (!response.IsSuccessStatusCode)
						return null;

					var pageUri = response.RequestMessage?.RequestUri ?? new Uri(result.URL);
					if (string.Equals(response.Content.Headers.ContentType?.MediaType, PdfContentType, StringComparison.OrdinalIgnoreCase))
						return pageUri.ToString();

					var html = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return FindPdfLinkInHtml(html, pageUri, result.DownloadLinkPattern);
				}
			}
			catch (Exception exception) when (!(exception is OperationCanceledException) || !token.IsCancellationRequested)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
				return null;
			}
		}

		static string FindPdfLinkInHtml(string html, Uri pageUri, string downloadLinkPattern)
		{
			var document = new HtmlParser().ParseDocument(html ?? string.Empty);

			var meta = document.QuerySelector("meta[name='citation_pdf_url']")?.GetAttribute("content");
			if (!string.IsNullOrWhiteSpace(meta))
				return MakeAbsolute(pageUri, meta);

			var links = document.QuerySelectorAll("a[href]")
				.Select(anchor => new { Href = anchor.GetAttribute("href"), Text = anchor.TextContent?.Trim() ?? string.Empty })
				.Where(link => !string.IsNullOrWhiteSpace(link.Href) && !link.Href.StartsWith("#", StringComparison.Ordinal) && !link.Href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
				.ToList();

			if (!string.IsNullOrEmpty(downloadLinkPattern))
			{
				var patternLink = links.FirstOrDefault(link => Regex.IsMatch(link.Href, downloadLinkPattern, RegexOptions.IgnoreCase));
				if (patternLink != null)
					return MakeAbsolute(pageUri, patternLink.Href);
			}

			var pdfLink = links.FirstOrDefault(link => Regex.IsMatch(link.Href, @"\.pdf($|[?#])|/pdf(/|$|[?#])", RegexOptions.IgnoreCase))
				?? links.FirstOrDefault(link => Regex.IsMatch(link.Text, @"\bpdf\b", RegexOptions.IgnoreCase));

			return pdfLink == null ? null : MakeAbsolute(pageUri, pdfLink.Href);
		}

		static string MakeAbsolute(Uri baseUri, string link)
		{
			link = WebUtility.HtmlDecode(link.Trim());
			return Uri.TryCreate(baseUri, link, out var absolute) ? absolute.ToString() : link;
		}

		/// <summary>
		/// Whether <paramref name="url"/> leads to a full text. A PDF counts, and
		/// <paramref name="url"/> is set to where it was found after redirects; an HTML page counts
		/// when it links a PDF, and <paramref name="url"/> is set to that link. A page without one
		/// (a shop or login page) does not count.
		/// </summary>
		public bool IsFullTextLink(ref string url, OpenUrlResolveResultInfo result, CancellationToken token)
		{
			if (string.IsNullOrEmpty(url))
				return false;

			try
			{
				using (var client = CreateClient())
				using (var response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token).GetAwaiter().GetResult())
				{
					if (!response.IsSuccessStatusCode)
						return false;

					var finalUri = response.RequestMessage?.RequestUri ?? new Uri(url);

					using (var stream = response.Content.ReadAsStreamAsync().GetAwaiter().GetResult())
					{
						var head = new byte[5];
						var read = stream.Read(head, 0, head.Length);
						if (IsPdf(response, head.Take(read).ToArray()))
						{
							url = finalUri.ToString();
							return true;
						}

						if (!string.Equals(response.Content.Headers.ContentType?.MediaType, "text/html", StringComparison.OrdinalIgnoreCase))
							return false;

						using (var reader = new StreamReader(stream))
						{
							var html = System.Text.Encoding.UTF8.GetString(head, 0, read) + reader.ReadToEnd();
							var pdfLink = FindPdfLinkInHtml(html, finalUri, result?.DownloadLinkPattern);
							if (string.IsNullOrEmpty(pdfLink))
								return false;

							url = pdfLink;
							return true;
						}
					}
				}
			}
			catch (Exception exception) when (!(exception is OperationCanceledException) || !token.IsCancellationRequested)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
				return false;
			}
		}

		/// <summary>
		/// Downloads the PDF at <paramref name="url"/> to <paramref name="fileName"/>. Content that
		/// is no PDF is not kept. Returns whether the file was written.
		/// </summary>
		public bool DownloadPdf(string url, string fileName, CancellationToken token, OpenUrlResolveResultInfo result = null)
		{
			if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(fileName))
				return false;

			try
			{
				using (var client = CreateClient())
				using (var response = client.GetAsync(url, token).GetAwaiter().GetResult())
				{
					if (!response.IsSuccessStatusCode)
						return false;

					var bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!IsPdf(response, bytes.Take(5).ToArray()))
						return false;

					token.ThrowIfCancellationRequested();
					File.WriteAllBytes(fileName, bytes);
					return true;
				}
			}
			catch (Exception exception) when (!(exception is OperationCanceledException) || !token.IsCancellationRequested)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat, ("url", url), ("source", result?.Source.ToString()));
				return false;
			}
		}

		/// <summary>
		/// Tries the links in turn until one gives a PDF.
		/// </summary>
		public bool DownloadPdf(IEnumerable<string> urls, string fileName, CancellationToken token, OpenUrlResolveResultInfo result = null)
		{
			foreach (var url in urls ?? Enumerable.Empty<string>())
			{
				token.ThrowIfCancellationRequested();
				if (DownloadPdf(url, fileName, token, result))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The PDF link of an arXiv abstract or PDF page ("…/abs/2101.01234v2" gives
		/// "https://arxiv.org/pdf/2101.01234v2"); null for other links.
		/// </summary>
		public string GetPdfFromArxiv(string url)
		{
			if (string.IsNullOrEmpty(url))
				return null;

			var match = _arxivIdRegex.Match(url.Trim());
			if (!match.Success)
				return null;

			var id = Regex.Match(url, @"arxiv\.org/(abs|pdf)/(?<ID>[^?#\s]+)", RegexOptions.IgnoreCase).Groups["ID"].Value;
			if (id.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
				id = id.Substring(0, id.Length - 4);

			return "https://arxiv.org/pdf/" + id;
		}

		/// <summary>
		/// The PDF of a JSTOR stable link. With <paramref name="downloadFullText"/> the PDF link is
		/// checked first and null returned when JSTOR does not hand out the PDF.
		/// </summary>
		public OpenUrlResolveResultInfo GetPdfFromJStor(string address, bool downloadFullText, CancellationToken token)
		{
			if (string.IsNullOrEmpty(address))
				return null;

			var match = _jstorIdRegex.Match(address);
			if (!match.Success)
				return null;

			var pdfUrl = "https://www.jstor.org/stable/pdf/" + match.Groups["ID"].Value + ".pdf";
			var result = new OpenUrlResolveResultInfo { URL = pdfUrl, Source = FullTextProvider.JSTOR, IsDirectPDFLink = true };

			if (downloadFullText)
			{
				var url = pdfUrl;
				if (!IsFullTextLink(ref url, result, token))
					return null;
				result.URL = url;
			}

			return result;
		}

		/// <summary>
		/// Downloads the PubMed Central PDF of a PubMed article, from the PMC open access dataset
		/// or, failing that, from Europe PMC. Returns whether the file was written.
		/// </summary>
		public Task<bool> FetchPubmedArticleLinkoutServiceAsync(string pubMedId, string fileName, CancellationToken token)
		{
			return Task.Run(() =>
			{
				var pmcId = PubMedClient.GetPMCIdFromPubMedId(pubMedId);
				if (string.IsNullOrEmpty(pmcId))
					return false;

				var bytes = PmcFullTextClient.DownloadFromOpenAccessDataset(pmcId, token) ?? PmcFullTextClient.DownloadFromEuropePmc(pmcId, token);
				if (bytes == null || bytes.Length == 0)
					return false;

				token.ThrowIfCancellationRequested();
				File.WriteAllBytes(fileName, bytes);
				return true;
			}, token);
		}

		/// <summary>
		/// The PubMed Central PDF page of a PubMed article, or null when the article is not in PMC.
		/// </summary>
		public string GetPMCPdfFromPubMedIdOnlineAddress(string pubMedId, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			var pmcId = PmcFullTextClient.NormalizePmcId(PubMedClient.GetPMCIdFromPubMedId(pubMedId));
			return string.IsNullOrEmpty(pmcId) ? null : "https://www.ncbi.nlm.nih.gov/pmc/articles/" + pmcId + "/pdf/";
		}

		/// <summary>
		/// Where <paramref name="url"/> redirects to, or null when it answers without a redirect.
		/// </summary>
		public Uri GetRedirectUri(string url, CancellationToken token)
		{
			try
			{
				using (var client = CreateClient(false))
				using (var response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token).GetAwaiter().GetResult())
				{
					var status = (int)response.StatusCode;
					if (status < 300 || status >= 400 || response.Headers.Location == null)
						return null;

					var location = response.Headers.Location;
					return location.IsAbsoluteUri ? location : new Uri(new Uri(url), location);
				}
			}
			catch (Exception exception) when (!(exception is OperationCanceledException) || !token.IsCancellationRequested)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
				return null;
			}
		}

		#endregion
	}
}
