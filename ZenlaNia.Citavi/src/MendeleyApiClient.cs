/*
 * Wraps the Mendeley web API in stateless static async helpers. They build the OAuth authorization
 * URL, trade an authorization code or refresh token at the token endpoint for a MendeleyOAuthDto,
 * probe whether an access token still works, and read documents, folders, per-document files and
 * annotations, and download file bytes. The OAuth calls supply the access token that every later
 * call takes as an argument. Each call builds its own HttpClient with a bearer header and a
 * versioned Accept media type, then disposes it. Documents are read page by page:
 * GetDocumentsAsync loops over GetPagedDocumentsAsync, following a cursor taken from the Link
 * header and pausing between pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	public static class MendeleyApiClient
	{
		#region Constants

		/// <summary>
		/// Sent both in the authorization URL and in the code exchange; under OAuth the two values
		/// must match for the token endpoint to accept the code.
		/// </summary>
		private const string RedirectUri          = "http://localhost:8080/callback";
		private const string AuthorizationEndpoint = "https://api.mendeley.com/oauth/authorize";
		private const string TokenEndpoint        = "https://api.mendeley.com/oauth/token";
		private const string ApiBaseUrl           = "https://api.mendeley.com";

		/// <summary>
		/// 24 seconds, waited between document pages and used when a 429 reply carries no
		/// Retry-After delta; a library of 350 documents is read as 4 pages with 3 waits, about 72
		/// seconds of delay.
		/// </summary>
		private const int RateLimitDelayMs        = 24000;
		private const int MaxRetries              = 3;
		/// <summary>
		/// Passed as the limit parameter of each documents request, so one page holds at most this
		/// many entries.
		/// </summary>
		private const int PageSize                = 100;
		/// <summary>
		/// Minutes; DownloadFileAsync puts this on HttpClient.Timeout in place of the 30-second
		/// timeout that CreateHttpClient sets.
		/// </summary>
		private const int DOWNLOAD_TASK_TIMEOUT_MINS = 5;

		#endregion

		#region Public methods

		/// <summary>Generates the Mendeley OAuth authorization URL for the web browser.</summary>
		public static string GetAuthorizationUrl(string clientId, string state = null)
		{
			if (string.IsNullOrWhiteSpace(clientId))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_ClientIdRequired, nameof(clientId));
			}

			// A null state becomes a new GUID in "N" format (32 hex digits, no hyphens); that
			// value is only available to the caller inside the returned URL.
			state ??= Guid.NewGuid().ToString("N");
			string scope = Uri.EscapeDataString("all");

			// Only the redirect URI and the scope are escaped here; clientId and state are
			// inserted into the query as given.
			return $"{AuthorizationEndpoint}?client_id={clientId}&redirect_uri={Uri.EscapeDataString(RedirectUri)}&response_type=code&scope={scope}&state={state}";
		}

		/// <summary>Exchanges the authorization code for an access token and refresh token.</summary>
		public static async Task<MendeleyOAuthDto> ExchangeCodeForTokenAsync(
			string authorizationCode,
			string clientId,
			string clientSecret,
			CancellationToken cancellationToken)
		{
			if (string.IsNullOrWhiteSpace(authorizationCode))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_AuthorizationCodeRequired, nameof(authorizationCode));
			}

			if (string.IsNullOrWhiteSpace(clientId))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_ClientIdRequired, nameof(clientId));
			}

			if (string.IsNullOrWhiteSpace(clientSecret))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_ClientSecretRequired, nameof(clientSecret));
			}

			using (var httpClient = new HttpClient())
			{
				// Client credentials travel in the form body together with the code, and the
				// redirect URI must be the one used when the authorization URL was built.
				var requestContent = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("grant_type",    "authorization_code"),
					new KeyValuePair<string, string>("code",          authorizationCode),
					new KeyValuePair<string, string>("redirect_uri",  RedirectUri),
					new KeyValuePair<string, string>("client_id",     clientId),
					new KeyValuePair<string, string>("client_secret", clientSecret)
				});

				var response = await httpClient.PostAsync(TokenEndpoint, requestContent, cancellationToken);

				if (!response.IsSuccessStatusCode)
				{
					string errorContent = await response.Content.ReadAsStringAsync();
					// The resulting message depends on the status code alone, so the body read
					// above does not reach the exception text.
					string errorMessage = ParseMendeleyError(errorContent, response.StatusCode);
					throw new HttpRequestException(errorMessage);
				}

				string content = await response.Content.ReadAsStringAsync();
				// A successful response body is deserialized with Newtonsoft.Json straight into
				// the DTO; a body of JSON null yields a null result.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<MendeleyOAuthDto>(content);
			}
		}

		/// <summary>Refreshes access token using refresh token.</summary>
		public static async Task<MendeleyOAuthDto> RefreshAccessTokenAsync(
			string refreshToken,
			string clientId,
			string clientSecret,
			CancellationToken cancellationToken)
		{
			if (string.IsNullOrWhiteSpace(refreshToken))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_RefreshTokenRequired, nameof(refreshToken));
			}

			if (string.IsNullOrWhiteSpace(clientId))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_ClientIdRequired, nameof(clientId));
			}

			if (string.IsNullOrWhiteSpace(clientSecret))
			{
				throw new ArgumentException(Strings.MendeleyApiClient_Error_ClientSecretRequired, nameof(clientSecret));
			}

			using (var httpClient = new HttpClient())
			{
				var requestContent = new FormUrlEncodedContent(new[]
				{
					new KeyValuePair<string, string>("grant_type",    "refresh_token"),
					new KeyValuePair<string, string>("refresh_token", refreshToken),
					new KeyValuePair<string, string>("client_id",     clientId),
					new KeyValuePair<string, string>("client_secret", clientSecret)
				});

				var response = await httpClient.PostAsync(TokenEndpoint, requestContent, cancellationToken);

				if (!response.IsSuccessStatusCode)
				{
					string errorContent = await response.Content.ReadAsStringAsync();
					// Unlike the code exchange, this message includes both the status code and the
					// raw response body.
					throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_RefreshTokenFailedFormat, response.StatusCode, errorContent));
				}

				string content = await response.Content.ReadAsStringAsync();
				return Newtonsoft.Json.JsonConvert.DeserializeObject<MendeleyOAuthDto>(content);
			}
		}

		/// <summary>Validates if access token is still valid.</summary>
		public static async Task<(bool IsValid, string ErrorMessage)> ValidateTokenAsync(
			string accessToken,
			CancellationToken cancellationToken)
		{
			// Every outcome becomes a tuple rather than an exception: a 2xx reply means valid, 401
			// means invalid or expired, another status gives a formatted message, and any thrown
			// exception, including cancellation or timeout, is turned into (false, message).
			try
			{
				using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-document.1+json"))
				{
					// Asking for a single document is the smallest request that still needs a
					// working token.
					string url = $"{ApiBaseUrl}/documents?limit=1";
					var response = await httpClient.GetAsync(url, cancellationToken);

					if (response.IsSuccessStatusCode)
					{
						return (true, null);
					}

					if (response.StatusCode == HttpStatusCode.Unauthorized)
					{
						return (false, Strings.MendeleyApiClient_Error_TokenInvalidOrExpired);
					}

					return (false, string.Format(Strings.MendeleyApiClient_Error_ValidationFailedFormat, response.StatusCode));
				}
			}
			catch (Exception ex)
			{
				return (false, string.Format(Strings.MendeleyApiClient_Error_ValidationErrorFormat, ex.Message));
			}
		}

		/// <summary>Fetches all documents from library with pagination and rate limiting.</summary>
		public static async Task<List<MendeleyDocumentDto>> GetDocumentsAsync(
			string accessToken,
			CancellationToken cancellationToken,
			Action<int, int> progressCallback = null)
		{
			try
			{
				var allDocuments = new List<MendeleyDocumentDto>();
				string marker = null; // cursor-based pagination token — never a numeric page number
				bool hasMore = true;
				int pageNumber = 0;

				// Cancellation noticed here ends the loop quietly and returns the documents
				// gathered so far, whereas cancellation during a request or a delay throws and is
				// wrapped below.
				while (hasMore && !cancellationToken.IsCancellationRequested)
				{
					pageNumber++;
					var (documents, nextMarker) = await GetPagedDocumentsAsync(accessToken, marker, cancellationToken);

					if (documents != null && documents.Count > 0)
					{
						allDocuments.AddRange(documents);
						progressCallback?.Invoke(allDocuments.Count, -1); // Total count unknown until all pages are fetched
					}

					// Paging ends as soon as a response has no next marker, so an empty page with
					// a marker still leads to another request.
					hasMore = !string.IsNullOrEmpty(nextMarker);
					marker = nextMarker;

					if (hasMore)
					{
						// The wait happens only when another page follows, so a single-page
						// library returns without delay.
						await Task.Delay(RateLimitDelayMs, cancellationToken);
					}
				}

				return allDocuments;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Rethrow);
				// Every failure, including a TaskCanceledException from the delay and HTTP errors
				// from GetPagedDocumentsAsync, reaches the caller as an HttpRequestException with
				// the original exception as its inner exception.
				throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_FetchDocumentsFailedFormat, ex.Message), ex);
			}
		}

		/// <summary>Fetches all folders.</summary>
		public static async Task<List<MendeleyFolderDto>> GetFoldersAsync(
			string accessToken,
			CancellationToken cancellationToken)
		{
			try
			{
				using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-folder.1+json"))
				{
					string url = $"{ApiBaseUrl}/folders";
					var response = await httpClient.GetAsync(url, cancellationToken);

					if (!response.IsSuccessStatusCode)
					{
						string error = await response.Content.ReadAsStringAsync();
						throw new HttpRequestException($"Failed to fetch folders: {response.StatusCode} - {error}");
					}

					string content = await response.Content.ReadAsStringAsync();
					return Newtonsoft.Json.JsonConvert.DeserializeObject<List<MendeleyFolderDto>>(content) ?? new List<MendeleyFolderDto>();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Rethrow);
				throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_FetchFoldersFailedFormat, ex.Message), ex);
			}
		}

		/// <summary>Fetches files for a specific document.</summary>
		public static async Task<List<MendeleyFileDto>> GetDocumentFilesAsync(
			string documentId,
			string accessToken,
			CancellationToken cancellationToken)
		{
			try
			{
				using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-file.1+json"))
				{
					string url = $"{ApiBaseUrl}/files?document_id={documentId}";
					var response = await httpClient.GetAsync(url, cancellationToken);

					if (!response.IsSuccessStatusCode)
					{
						// A 404 is read as "this document has no files" and yields an empty list
						// instead of an error.
						if (response.StatusCode == HttpStatusCode.NotFound)
						{
							return new List<MendeleyFileDto>(); // No files for this document
						}

						string error = await response.Content.ReadAsStringAsync();
						throw new HttpRequestException($"Failed to fetch files for document {documentId}: {response.StatusCode} - {error}");
					}

					string content = await response.Content.ReadAsStringAsync();
					// The null-coalescing fallback turns a JSON null body into an empty list, so
					// callers never receive null.
					return Newtonsoft.Json.JsonConvert.DeserializeObject<List<MendeleyFileDto>>(content) ?? new List<MendeleyFileDto>();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Rethrow, ("DocumentId", documentId ?? "unknown"));
				throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_FetchFilesFailedFormat, documentId, ex.Message), ex);
			}
		}

		/// <summary>Downloads a file from Mendeley.</summary>
		public static async Task<byte[]> DownloadFileAsync(
			string fileId,
			string accessToken,
			CancellationToken cancellationToken)
		{
			try
			{
				using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-file.1+json"))
				{
					// Set longer timeout for file downloads
					httpClient.Timeout = TimeSpan.FromMinutes(DOWNLOAD_TASK_TIMEOUT_MINS);

					string url = $"{ApiBaseUrl}/files/{fileId}";
					var response = await httpClient.GetAsync(url, cancellationToken);

					if (!response.IsSuccessStatusCode)
					{
						string error = await response.Content.ReadAsStringAsync();
						throw new HttpRequestException($"Failed to download file {fileId}: {response.StatusCode} - {error}");
					}

					// The whole file is buffered in memory as one byte array before it is
					// returned.
					return await response.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Rethrow, ("FileId", fileId ?? "unknown"));
				throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_DownloadFileFailedFormat, fileId, ex.Message), ex);
			}
		}

		/// <summary>Fetches annotations for a document.</summary>
		public static async Task<List<MendeleyAnnotationDto>> GetAnnotationsAsync(
			string documentId,
			string accessToken,
			CancellationToken cancellationToken)
		{
			try
			{
				using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-annotation.1+json"))
				{
					string url = $"{ApiBaseUrl}/annotations?document_id={documentId}";
					var response = await httpClient.GetAsync(url, cancellationToken);

					if (!response.IsSuccessStatusCode)
					{
						if (response.StatusCode == HttpStatusCode.NotFound)
						{
							// As with files, 404 here means no annotations and returns an empty
							// list.
							return new List<MendeleyAnnotationDto>(); // No annotations for this document
						}

						string error = await response.Content.ReadAsStringAsync();
						throw new HttpRequestException($"Failed to fetch annotations for document {documentId}: {response.StatusCode} - {error}");
					}

					string content = await response.Content.ReadAsStringAsync();
					return Newtonsoft.Json.JsonConvert.DeserializeObject<List<MendeleyAnnotationDto>>(content) ?? new List<MendeleyAnnotationDto>();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Rethrow, ("DocumentId", documentId ?? "unknown"));
				throw new HttpRequestException(string.Format(Strings.MendeleyApiClient_Error_FetchAnnotationsFailedFormat, documentId, ex.Message), ex);
			}
		}

		#endregion

		#region Private methods

		private static async Task<(List<MendeleyDocumentDto> Documents, string NextMarker)> GetPagedDocumentsAsync(
			string accessToken,
			string marker,
			CancellationToken cancellationToken)
		{
			using (var httpClient = CreateHttpClient(accessToken, acceptHeader: "application/vnd.mendeley-document.1+json"))
			{
				// view=all asks for the full document representation; the first request has no
				// marker, and later ones append the cursor escaped.
				string url = $"{ApiBaseUrl}/documents?limit={PageSize}&view=all";

				if (!string.IsNullOrEmpty(marker))
				{
					url += $"&marker={Uri.EscapeDataString(marker)}";
				}

				var response = await httpClient.GetAsync(url, cancellationToken);

				// Handle rate limiting
				if (response.StatusCode == (HttpStatusCode)429)
				{
					// Only a delta-style Retry-After is used; "Retry-After: 5" gives 5000 ms,
					// while a date form leaves Delta null and falls back to 24000 ms.
					var retryAfter = response.Headers.RetryAfter?.Delta?.TotalMilliseconds ?? RateLimitDelayMs;
					await Task.Delay((int)retryAfter, cancellationToken);
					return await GetPagedDocumentsAsync(accessToken, marker, cancellationToken);
				}

				if (!response.IsSuccessStatusCode)
				{
					string error = await response.Content.ReadAsStringAsync();
					throw new HttpRequestException($"Failed to fetch documents: {response.StatusCode} - {error}");
				}

				string content = await response.Content.ReadAsStringAsync();
				var documents = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MendeleyDocumentDto>>(content) ?? new List<MendeleyDocumentDto>();
				string nextMarker = ExtractNextMarkerFromLinkHeader(response.Headers);

				return (documents, nextMarker);
			}
		}

		/// <summary>Extracts the next page marker from the Link header per RFC 5988.</summary>
		private static string ExtractNextMarkerFromLinkHeader(HttpResponseHeaders headers)
		{
			// Scans Link values for the entry marked rel="next" and returns the decoded marker
			// query value from its URL, or null when no header, no next entry or no marker is
			// present, which GetDocumentsAsync reads as the last page.
			if (headers.TryGetValues("Link", out var linkHeaders))
			{
				// Link may arrive as one combined header or as multiple separate headers depending
				// on how the HTTP client coalesces them; join all values and parse them together
				string header = string.Join(",", linkHeaders);

				if (!string.IsNullOrEmpty(header))
				{
					// RFC 5988 multi-value format: <url1>;rel="next",<url2>;rel="prev"
					// Split on comma to get individual link entries
					foreach (string part in header.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					{
						// The match is on the literal text rel="next" with double quotes, so
						// entries for other relations such as prev are skipped.
						if (part.Contains("rel=\"next\""))
						{
							// Extract the URI from angle brackets
							var urlMatch = Regex.Match(part, @"<([^>]+)>");
							if (urlMatch.Success)
							{
								// Parse the marker cursor from the query string rather than using the raw URL
								var markerMatch = Regex.Match(urlMatch.Groups[1].Value, @"marker=([^&]+)");
								if (markerMatch.Success)
								{
									// Unescaping here turns "a%2Bb" into "a+b", and
									// GetPagedDocumentsAsync escapes it again when building the
									// next URL; without this step the cursor would be encoded
									// twice.
									return Uri.UnescapeDataString(markerMatch.Groups[1].Value);
								}
							}
						}
					}
				}
			}
			return null;
		}

		private static HttpClient CreateHttpClient(string accessToken, string acceptHeader = "application/json")
		{
			// The token and Accept type are set as default headers, so every request through this
			// client carries them; each caller disposes the client through its using block.
			var client = new HttpClient
			{
				DefaultRequestHeaders =
				{
					{ "Authorization", $"Bearer {accessToken}" },
					{ "Accept", acceptHeader }
				},
				Timeout = TimeSpan.FromSeconds(30)
			};

			return client;
		}

		/// <summary>
		/// Picks a localized message by status code alone: 401, 403 and 400 map to fixed texts, and
		/// any other code is formatted into a general message; errorContent does not affect the
		/// result.
		/// </summary>
		private static string ParseMendeleyError(string errorContent, HttpStatusCode statusCode)
		{
			// Parse Mendeley-specific error responses
			switch (statusCode)
			{
				case HttpStatusCode.Unauthorized:
					return Strings.MendeleyImportDialog_Error_InvalidCredentials;
				case HttpStatusCode.Forbidden:
					return Strings.MendeleyImportDialog_Error_AccessDenied;
				case HttpStatusCode.BadRequest:
					return Strings.MendeleyImportDialog_Error_BadRequest;
				default:
					return string.Format(Strings.MendeleyImportDialog_Error_UnknownFormat, statusCode);
			}
		}

		#endregion
	}
}
