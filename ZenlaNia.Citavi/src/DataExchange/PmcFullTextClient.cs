using Newtonsoft.Json.Linq;

using ZenlaNia.ApplicationInsights;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Downloads PubMed central full text through the AWS Open Access dataset,
	/// with Europe PMC as a fallback.
	/// </summary>
	/// <remarks>
	/// The open-access dataset mirrors bucket <c>pmc-oa-opendata</c>
	/// and is addressable anonymously over HTTPS:<br/>
	/// <c>https://pmc-oa-opendata.s3.amazonaws.com/?list-type=2&amp;delimiter=/&amp;prefix={pmcId}.</c>
	/// <br/>
	/// A PMC id can be listed as multiple versioned directories (<c>PMC111.1/</c>
	/// and <c>PMC111.2/</c>); only the highest version is the current article, so
	/// every listed prefix is matched exactly and the maximum version wins.<br/>
	/// Where no PDF can be obtained a plain null is returned.
	/// </remarks>
	public static class PmcFullTextClient
	{
		#region Constants

		private const string BucketBaseUrl = "https://pmc-oa-opendata.s3.amazonaws.com/";
		private static readonly XNamespace S3Namespace = (XNamespace)"http://s3.amazonaws.com/doc/2006-03-01/";

		/// <summary>
		/// Number of AWS attempts before giving up.
		/// </summary>
		private const int AwsMaxAttempts = 3;

		/// <summary>
		/// Initial AWS backoff in milliseconds, doubled after every transient failure
		/// (1s, then 2s, giving a total of 3s across three attempts).
		/// </summary>
		private const int AwsInitialBackoffMs = 1000;

		private const string EuropePmcPdfUrlFormat = "https://europepmc.org/api/getPdf?pmcid={0}";

		/// <summary>
		/// Number of Europe PMC attempts before giving up.
		/// </summary>
		private const int EuropePmcMaxAttempts = 3;

		/// <summary>
		/// Initial Europe PMC backoff in milliseconds, doubled after every transient
		/// failure (5s, then 10s, giving a total of 15s across three attempts).
		/// </summary>
		private const int EuropePmcInitialBackoffMs = 5000;

		/// <summary>
		/// Minimum spacing between Europe PMC requests across all workers.
		/// </summary>
		private const int EuropePmcRequestSpacingMs = 2000;

		/// <summary>
		/// Diagnostic property carrying the transient failure reason.
		/// </summary>
		private const string ReasonProperty = "Reason";

		/// <summary>
		/// Matches the prefixes that carry a version suffix. Prefixes without a
		/// version (a plain <c>PMC111/</c>) do not match.
		/// </summary>
		private static readonly Regex VersionedPrefixRegex = new Regex(@"^PMC(?<Id>\d+)\.(?<Version>\d+)/$", RegexOptions.CultureInvariant, TimeSpan.FromSeconds(1));

		/// <summary>
		/// Guards the Europe PMC request spacing across all worker threads.
		/// </summary>
		private static readonly object EuropePmcThrottleLock = new object();

		/// <summary>
		/// UTC time of the last Europe PMC request. Reserved before the request is
		/// made, so workers that queue behind the previous slot do not stack up.
		/// </summary>
		private static DateTime _europePmcLastRequestUtc = DateTime.MinValue;

		#endregion

		#region Methods

		#region NormalizePmcId()

		/// <summary>
		/// Normalizes a PMC identifier into the canonical <c>PMC#######</c> form used
		/// by the open-access bucket prefixes.
		/// </summary>
		/// <param name="pmcId">Raw value from the <c>PMCID</c> field, e.g. <c>PMC11698427</c>.</param>
		/// <returns>The canonical id, or null when the value carries no PMC digits.</returns>
		public static string NormalizePmcId(string pmcId)
		{
			if (string.IsNullOrWhiteSpace(pmcId))
				return null;

			// Only the first run of digits is kept, so "PMC11698427" and "11698427" both give
			// "PMC11698427". With "PMC12a34" the result is "PMC12". Leading zeros are kept as they
			// stand.
			string digits = Regex.Match(pmcId, @"\d+", RegexOptions.CultureInvariant, TimeSpan.FromSeconds(1)).Value;

			if (string.IsNullOrEmpty(digits))
				return null;

			return "PMC" + digits;
		}
		#endregion

		#region GetLatestOpenAccessVersion()

		/// <summary>
		/// Determines the highest version of a PMC article in the open-access
		/// dataset by listing its versioned prefixes and matching them exactly.
		/// </summary>
		/// <remarks>
		/// The listing is a prefix match, so each listed prefix is parsed and its id
		/// is compared ordinally with the requested id.
		/// </remarks>
		/// <param name="pmcId">The PMC id (e.g. <c>PMC111</c>).</param>
		/// <param name="token">Cancellation token.</param>
		/// <returns>The latest version number, or <c>0</c> when the id is not part of the dataset or the listing failed.</returns>
		public static int GetLatestOpenAccessVersion(string pmcId, CancellationToken token)
		{
			string id = NormalizePmcId(pmcId);

			if (id == null)
				return 0;

			try
			{
				token.ThrowIfCancellationRequested();

				// The trailing "." restricts the listing to versioned directories of this id.
				// Without it, "PMC111" would also list "PMC1110.1/". The delimiter makes S3 return
				// directory prefixes as CommonPrefixes rather than individual objects.
				string url = "https://pmc-oa-opendata.s3.amazonaws.com/?list-type=2&delimiter=/&prefix=" + Uri.EscapeDataString(id + ".");

				return RunWithAwsRetry(() =>
				{
					using (WebResponse response = HttpWebRequestEx.Create(url, false).GetResponse())
					using (Stream stream = response.GetResponseStream())
					{
						// A response without a body counts as version 0, meaning not present.
						if (stream == null)
							return 0;

						XDocument document = XDocument.Load(stream);

						IEnumerable<Match> matches = document.Descendants(S3Namespace + "CommonPrefixes")
							.Elements(S3Namespace + "Prefix")
							.Select(element => VersionedPrefixRegex.Match(element.Value));

						// Every listed prefix is re-parsed and its id compared with the requested
						// id. A prefix such as "PMC1115.1/" also starts with "PMC111." only when
						// the digits agree, so this comparison is what rejects any other id the
						// prefix listing returns. A version that overflows int counts as 0, and an
						// empty listing yields 0 through DefaultIfEmpty instead of Max throwing.
						return matches
							.Where(match => match.Success && string.Equals("PMC" + match.Groups["Id"].Value, id, StringComparison.Ordinal))
							.Select(match =>
							{
								int version;
								return int.TryParse(match.Groups["Version"].Value, out version) ? version : 0;
							})
							.DefaultIfEmpty(0)
							.Max();
					}
				}, id, token);
			}
			catch (OperationCanceledException) { throw; }
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			return 0;
		}
		#endregion

		#region DownloadFromOpenAccessDataset()

		/// <summary>
		/// Downloads a PMC PDF from the AWS <c>pmc-oa-opendata</c> dataset.
		/// </summary>
		/// <remarks>
		/// Resolves the latest version from the prefix index, checks the
		/// article metadata for retraction, then fetches the PDF member. The
		/// payload is sniffed to make sure it is a PDF.
		/// </remarks>
		/// <param name="pmcId">The PMC id (e.g. <c>PMC111</c>).</param>
		/// <param name="token">Cancellation token.</param>
		/// <returns>The PDF bytes, or null when the article has no PDF or the download could not be verified.</returns>
		public static byte[] DownloadFromOpenAccessDataset(string pmcId, CancellationToken token)
		{
			string id = NormalizePmcId(pmcId);

			if (id == null)
				return null;

			try
			{
				// GetLatestOpenAccessVersion swallows failures and returns 0. A listing error is
				// therefore reported here the same way as an id that is absent from the dataset.
				int version = GetLatestOpenAccessVersion(id, token);

				// 0 means the id was not found in the open-access dataset.
				if (version == 0)
				{
					Telemetry.TrackTrace(
						"PMC not in AWS Open Access dataset",
						SeverityLevel.Verbose,
						("PMC", id));
					return null;
				}

				// The retraction check runs before the PDF download, so a retracted article costs
				// no PDF transfer. A missing or unreadable metadata file counts as not retracted.
				if (IsRetracted(id, version, token))
				{
					Telemetry.TrackTrace(
						"Article is retracted",
						SeverityLevel.Verbose,
						("PMC", id));
					return null;
				}

				// Example: id PMC111 at version 2 gives ".../PMC111.2/PMC111.2.pdf". The metadata
				// file follows the same layout with a .json extension.
				string pdfUrl = string.Format("{0}{1}.{2}/{1}.{2}.pdf", BucketBaseUrl, id, version);

				byte[] pdf = RunWithAwsRetry(() => DownloadBytes(pdfUrl, token), id, token);

				if (pdf == null || pdf.Length == 0)
				{
					Telemetry.TrackTrace(
						"AWS Open Access dataset returned no content",
						SeverityLevel.Verbose,
						("PMC", id), ("Version", version.ToString(CultureInfo.InvariantCulture)));
					return null;
				}

				// A body that is not recognized as a PDF (for example an XML error or
				// an HTML page) must not be written out as one.
				if (!FileSniffer.IsProbablyPdf(pdf))
				{
					Telemetry.TrackTrace(
						"AWS Open Access dataset returned non-PDF content",
						SeverityLevel.Verbose,
						("PMC", id), ("BytesReceived", pdf.Length.ToString(CultureInfo.InvariantCulture)));
					return null;
				}

				Telemetry.TrackTrace(
					"PMC PDF downloaded via AWS Open Access dataset",
					SeverityLevel.Verbose,
					("PMC", id), ("Version", version.ToString(CultureInfo.InvariantCulture)), ("Bytes", pdf.Length.ToString(CultureInfo.InvariantCulture)));
				return pdf;
			}
			catch (OperationCanceledException) { throw; }
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			return null;
		}
		#endregion

		#region IsRetracted()

		/// <summary>
		/// Checks the article metadata object in the dataset for the
		/// <c>is_retracted</c> flag.
		/// </summary>
		/// <returns>True when the article is flagged as retracted; false otherwise or on any failure.</returns>
		private static bool IsRetracted(string id, int version, CancellationToken token)
		{
			try
			{
				string jsonUrl = string.Format("{0}{1}.{2}/{1}.{2}.json", BucketBaseUrl, id, version);

				byte[] jsonBytes = RunWithAwsRetry(() => DownloadBytes(jsonUrl, token), id, token);

				if (jsonBytes == null || jsonBytes.Length == 0)
					return false;

				JObject metadata = JObject.Parse(Encoding.UTF8.GetString(jsonBytes));

				// A missing, null or non-true flag all read as false. Only an explicit true blocks
				// the download.
				return metadata.Value<bool?>("is_retracted") == true;
			}
			catch (OperationCanceledException) { throw; }
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			return false;
		}
		#endregion

		#region DownloadBytes()

		/// <summary>
		/// Downloads a resource as raw bytes using the <see cref="HttpWebRequestEx"/>
		/// factory.
		/// </summary>
		private static byte[] DownloadBytes(string url, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			using (WebResponse response = HttpWebRequestEx.Create(url, false).GetResponse())
			using (Stream stream = response.GetResponseStream())
			{
				if (stream == null)
					return null;

				using (MemoryStream memory = new MemoryStream())
				{
					byte[] buffer = new byte[81920];
					int read;
					while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						// Cancellation is checked after each 80 KB chunk, so a large body can be
						// abandoned mid-transfer. The buffer size stays below the large object
						// heap threshold.
						token.ThrowIfCancellationRequested();
						memory.Write(buffer, 0, read);
					}
					return memory.ToArray();
				}
			}
		}
		#endregion

		#region DownloadFromEuropePmc()

		/// <summary>
		/// Downloads a PMC PDF from Europe PMC's getPdf endpoint. The body is
		/// sniffed: content that is not a PDF (an HTML page, an error text) is
		/// dropped rather than saved as a ".pdf". Requests are spaced apart process
		/// wide and transient rate limit and transport failures are retried a
		/// bounded number of times.
		/// </summary>
		/// <returns>The PDF bytes, or null when none could be produced.</returns>
		public static byte[] DownloadFromEuropePmc(string pmcId, CancellationToken token)
		{
			string id = NormalizePmcId(pmcId);

			if (id == null)
				return null;

			string url = string.Format(CultureInfo.InvariantCulture, EuropePmcPdfUrlFormat, id);

			int backoffMs = EuropePmcInitialBackoffMs;

			for (int attempt = 1; attempt <= EuropePmcMaxAttempts; attempt++)
			{
				token.ThrowIfCancellationRequested();

				// Throttling runs before every attempt, retries included. A retry therefore waits
				// for both its backoff and a free slot.
				ThrottleEuropePmc(token);

				try
				{
					// Bytes that arrive successfully but are not a PDF return null at once and are
					// not retried. Only a WebException can cause another attempt.
					return ClassifyEuropePmcResponse(DownloadBytes(url, token), id, attempt);
				}
				catch (WebException webException)
				{
					string reason;
					bool transient = IsTransientEuropePmcFailure(webException, out reason);
					webException.Response?.Dispose();

					// On the last attempt even a transient failure is terminal. The loop therefore
					// never reaches the trailing return null after sleeping.
					if (!transient || attempt == EuropePmcMaxAttempts)
					{
						Telemetry.TrackTrace(
							"Europe PMC download failed",
							SeverityLevel.Verbose,
							("PMC", id), (ReasonProperty, reason), ("Attempt", attempt.ToString(CultureInfo.InvariantCulture)));
						return null;
					}

					Telemetry.TrackTrace(
						"Europe PMC retrying after transient failure",
						SeverityLevel.Verbose,
						("PMC", id), (ReasonProperty, reason), ("BackoffMs", backoffMs.ToString(CultureInfo.InvariantCulture)));

					// Interruptible back off, then double: 5s, then 10s across attempts.
					if (token.WaitHandle.WaitOne(backoffMs))
						throw new OperationCanceledException(token);

					backoffMs *= 2;
				}
			}

			return null;
		}

		/// <summary>
		/// Decides what to keep from an otherwise successful Europe PMC response.
		/// A body that is not recognized as a PDF (an HTML page, unknown content)
		/// is dropped rather than saved as a ".pdf".
		/// </summary>
		private static byte[] ClassifyEuropePmcResponse(byte[] bytes, string id, int attempt)
		{
			if (bytes != null && FileSniffer.IsProbablyPdf(bytes))
			{
				Telemetry.TrackTrace(
					"PMC PDF downloaded via Europe PMC",
					SeverityLevel.Verbose,
					("PMC", id), ("Bytes", bytes.Length.ToString(CultureInfo.InvariantCulture)), ("Attempt", attempt.ToString(CultureInfo.InvariantCulture)));
				return bytes;
			}

			if (bytes != null && FileSniffer.IsProbablyHtml(bytes))
			{
				Telemetry.TrackTrace(
					"Europe PMC returned HTML instead of PDF",
					SeverityLevel.Verbose,
					("PMC", id), ("BytesReceived", bytes.Length.ToString(CultureInfo.InvariantCulture)));
				return null;
			}

			Telemetry.TrackTrace(
				"Europe PMC returned unknown content type",
				SeverityLevel.Verbose,
				("PMC", id), ("BytesReceived", (bytes == null ? 0 : bytes.Length).ToString(CultureInfo.InvariantCulture)));
			return null;
		}

		/// <summary>
		/// Keeps Europe PMC requests at least <see cref="EuropePmcRequestSpacingMs"/>
		/// apart across every worker thread. The slot is reserved while holding the
		/// lock, so each request waits for its own slot instead of bursting.
		/// </summary>
		private static void ThrottleEuropePmc(CancellationToken token)
		{
			int waitMs;

			lock (EuropePmcThrottleLock)
			{
				double elapsedMs = (DateTime.UtcNow - _europePmcLastRequestUtc).TotalMilliseconds;
				// Example: the last request was 500 ms ago, so elapsed is 500 and the wait is 1500
				// ms. The cast truncates, so a fraction of a millisecond of spacing can be lost.
				waitMs = elapsedMs >= EuropePmcRequestSpacingMs ? 0 : (int)(EuropePmcRequestSpacingMs - elapsedMs);

				// Reserving the future slot (now plus the wait), not the current time, makes the
				// next caller queue behind this one. Three callers arriving together at time 0 get
				// waits of 0, 2000 and 4000 ms rather than all waiting 2000 ms and firing
				// together.
				_europePmcLastRequestUtc = DateTime.UtcNow.AddMilliseconds(waitMs);
			}

			// The wait happens outside the lock, so other workers can reserve their own slots
			// meanwhile. A cancelled wait still leaves its slot reserved, which only delays later
			// callers.
			if (waitMs > 0 && token.WaitHandle.WaitOne(waitMs))
				throw new OperationCanceledException(token);
		}
		#endregion

		#region RunWithAwsRetry()

		/// <summary>
		/// Runs an AWS request and retries transient transport failures (timeouts,
		/// closed connections, throttling) a bounded number of times with
		/// exponential backoff. <see cref="OperationCanceledException"/> is never
		/// retried and aborts the wait at once.
		/// </summary>
		private static T RunWithAwsRetry<T>(Func<T> request, string pmcId, CancellationToken token)
		{
			int backoffMs = AwsInitialBackoffMs;

			for (int attempt = 1; attempt <= AwsMaxAttempts; attempt++)
			{
				token.ThrowIfCancellationRequested();

				try
				{
					return request();
				}
				catch (WebException webException)
				{
					string reason;
					bool transient = IsTransientTransportFailure(webException, out reason);
					webException.Response?.Dispose();

					// Unlike the Europe PMC loop, a final failure is rethrown. The caller's catch
					// then records it as an exception and returns its own fallback value.
					if (!transient || attempt == AwsMaxAttempts)
					{
						Telemetry.TrackTrace(
							"AWS Open Access dataset request failed",
							SeverityLevel.Verbose,
							("PMC", pmcId), (ReasonProperty, reason), ("Attempt", attempt.ToString(CultureInfo.InvariantCulture)));
						throw;
					}

					Telemetry.TrackTrace(
						"AWS Open Access dataset retrying after transient failure",
						SeverityLevel.Verbose,
						("PMC", pmcId), (ReasonProperty, reason), ("BackoffMs", backoffMs.ToString(CultureInfo.InvariantCulture)));

					// Interruptible back off, then double: 1s, then 2s across attempts.
					if (token.WaitHandle.WaitOne(backoffMs))
						throw new OperationCanceledException(token);

					backoffMs *= 2;
				}
			}

			// This line is reached only when AwsMaxAttempts is below 1, because every attempt
			// either returns or throws.
			return default(T);
		}

		/// <summary>
		/// Decides whether a failed attempt is worth retrying. Timeouts, closed
		/// connections and the 429/503 throttle responses are transient; any other
		/// failure is not.
		/// </summary>
		private static bool IsTransientTransportFailure(WebException webException, out string reason)
		{
			reason = webException.Status.ToString();

			if (webException.Status == WebExceptionStatus.Timeout ||
				webException.Status == WebExceptionStatus.ConnectionClosed ||
				webException.Status == WebExceptionStatus.KeepAliveFailure)
			{
				return true;
			}

			HttpWebResponse response = webException.Response as HttpWebResponse;

			if (response == null)
				return false;

			int statusCode = (int)response.StatusCode;
			// The reason is overwritten with the numeric HTTP code. Protocol errors then log as
			// "503" instead of "ProtocolError".
			reason = statusCode.ToString(CultureInfo.InvariantCulture);

			// 429 Too Many Requests and 503 Service Unavailable are throttles.
			return statusCode == 429 || statusCode == 503;
		}

		/// <summary>
		/// Extends <see cref="IsTransientTransportFailure(WebException, out string)"/>
		/// with the one Europe PMC case worth retrying: a
		/// <c>500 Internal Server Error</c> whose body mentions "Rate limit".
		/// A plain 500 remains terminal.
		/// </summary>
		private static bool IsTransientEuropePmcFailure(WebException webException, out string reason)
		{
			// When the base check returns false, reason still holds its status or code text. The
			// telemetry therefore still carries it if this method also ends up returning false.
			if (IsTransientTransportFailure(webException, out reason))
				return true;

			HttpWebResponse response = webException.Response as HttpWebResponse;

			if (response == null || response.StatusCode != HttpStatusCode.InternalServerError)
				return false;

			try
			{
				using (Stream stream = response.GetResponseStream())
				{
					if (stream == null)
						return false;

					using (StreamReader reader = new StreamReader(stream))
					{
						// The body is read only for a 500 error. It is the only way to tell the
						// rate-limit variant of a 500 from a genuine server error, which is never
						// retried.
						if (reader.ReadToEnd().IndexOf("Rate limit", StringComparison.OrdinalIgnoreCase) != -1)
						{
							reason = "500 Rate limit exceeded";
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Reading the error body failed; the failure is treated as terminal.
				Telemetry.TrackException(ex);
			}

			return false;
		}
		#endregion

		#endregion
	}
}
