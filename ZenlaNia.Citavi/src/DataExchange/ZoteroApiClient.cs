using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using ZenlaNia.ApplicationInsights;
using Newtonsoft.Json;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Client for Zotero Web API v3 integration
	/// </summary>
	public static class ZoteroApiClient
	{
		#region Constants

		private const string BaseUrl = "https://api.zotero.org";
		private const int DefaultPageSize = 100; // Zotero API max
		/// <summary>
		/// This delay is applied only between pages and never after the last one.
		/// </summary>
		private const int RateLimitDelayMs = 200; // ~5 requests/second
		private const int MaxRetries = 3;

		#endregion

		#region Public Methods

		/// <summary>
		/// Fetches all top-level items from a Zotero library with pagination
		/// </summary>
		/// <param name="userId">Zotero user ID</param>
		/// <param name="apiKey">API key with read access</param>
		/// <param name="cancellationToken">Cancellation token</param>
		/// <param name="progressCallback">Optional callback for progress reporting (currentItems, totalItems)</param>
		public static async Task<List<ZoteroItemResponseDto>> GetUserItemsAsync(
			string userId,
			string apiKey,
			CancellationToken cancellationToken,
			Action<int, int> progressCallback = null)
		{
			// Both arguments are checked before the try block, so these ArgumentExceptions reach
			// the caller without being logged to telemetry.
			if (string.IsNullOrWhiteSpace(userId))
				throw new ArgumentException("User ID is required", nameof(userId));

			if (string.IsNullOrWhiteSpace(apiKey))
				throw new ArgumentException("API key is required", nameof(apiKey));

			var allItems = new List<ZoteroItemResponseDto>();
			var start = 0;
			var hasMore = true;

			try
			{
				// On cancellation the loop just stops, and the items gathered so far are returned
				// as a complete result. Cancellation during the delay or the request throws
				// instead.
				while (hasMore && !cancellationToken.IsCancellationRequested)
				{
					var url = $"{BaseUrl}/users/{userId}/items?limit={DefaultPageSize}&start={start}&format=json";

					var (items, totalItems) = await GetPagedItemsAsync(url, apiKey, cancellationToken);

					// An empty or null page ends the loop even if Total-Results reports more
					// items. This avoids looping forever on a server that keeps returning nothing.
					if (items == null || items.Count == 0)
					{
						hasMore = false;
						break;
					}

					allItems.AddRange(items);
					// Advance the offset by the number of items actually returned rather than by
					// the page size, so a short page does not skip items when the next offset is
					// formed.
					start += items.Count;

					// Report progress
					progressCallback?.Invoke(start, totalItems);

					// Check if we've retrieved all items
					if (start >= totalItems || items.Count < DefaultPageSize)
						hasMore = false;

					// Rate limiting: wait between requests
					if (hasMore)
						await Task.Delay(RateLimitDelayMs, cancellationToken);
				}

				Telemetry.TrackTrace("Zotero items fetched successfully",
					SeverityLevel.Verbose,
					("UserId", userId),
					("TotalItems", allItems.Count.ToString()));

				return allItems;
			}
			catch (Exception ex)
			{
				// Unlike the other fetch methods, this one rethrows. A failure here reaches the
				// caller instead of producing an empty list.
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unhandled);
				throw;
			}
		}

		/// <summary>
		/// Makes paginated API request
		/// </summary>
		private static async Task<(List<ZoteroItemResponseDto> items, int totalResults)> GetPagedItemsAsync(
			string url,
			string apiKey,
			CancellationToken cancellationToken)
		{
			// Each call creates and disposes its own client, and headers are set per instance, so
			// nothing carries over between requests.
			using (var client = new HttpClient())
			{
				client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
				client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
				client.Timeout = TimeSpan.FromSeconds(30);

				var response = await client.GetAsync(url, cancellationToken);

				// Handle rate limiting (HTTP 429 Too Many Requests)
				if (response.StatusCode == (System.Net.HttpStatusCode)429)
				{
					// Retry-After is used only when it is given as a delay; if it is absent or
					// given as a date, the wait falls back to 5000 ms.
					var retryAfter = response.Headers.RetryAfter?.Delta?.TotalMilliseconds ?? 5000;
					Telemetry.TrackTrace("Zotero rate limit hit, waiting",
						SeverityLevel.Verbose,
						("RetryAfterMs", retryAfter.ToString()));
					// Only one retry is made after a 429. A second 429 makes the
					// EnsureSuccessStatusCode call below throw, and that ends the whole paged
					// fetch.
					await Task.Delay((int)retryAfter, cancellationToken);

					// Retry request
					response = await client.GetAsync(url, cancellationToken);
				}

				// If the status is still not successful, this throws. GetUserItemsAsync logs the
				// exception and rethrows it, so any items fetched from earlier pages are lost.
				response.EnsureSuccessStatusCode();

				// Get total results from headers
				var totalResults = 0;
				// A missing or unparsable Total-Results header leaves totalResults at 0. The
				// caller then stops after the first page, because start >= 0 always holds.
				if (response.Headers.TryGetValues("Total-Results", out var totalHeaders))
				{
					int.TryParse(totalHeaders.FirstOrDefault(), out totalResults);
				}

				var content = await response.Content.ReadAsStringAsync();
				// The JSON null literal deserializes to null here. The caller treats that the same
				// as an empty page.
				var items = JsonConvert.DeserializeObject<List<ZoteroItemResponseDto>>(content);

				return (items, totalResults);
			}
		}

		/// <summary>
		/// Requests every page of a list endpoint and returns the combined results
		/// </summary>
		private static async Task<List<T>> GetAllPagesAsync<T>(
			HttpClient client,
			string url,
			CancellationToken cancellationToken)
		{
			var all = new List<T>();
			var start = 0;
			while (true)
			{
				var response = await client.GetAsync($"{url}&limit={DefaultPageSize}&start={start}", cancellationToken);
				response.EnsureSuccessStatusCode();

				var content = await response.Content.ReadAsStringAsync();
				var page = JsonConvert.DeserializeObject<List<T>>(content);
				all.AddRange(page);

				if (page.Count < DefaultPageSize)
					return all;

				start += page.Count;
				await Task.Delay(RateLimitDelayMs, cancellationToken);
			}
		}

		/// <summary>
		/// Gets collections from a Zotero library
		/// </summary>
		/// <param name="userId">Zotero user ID</param>
		/// <param name="apiKey">API key with read access</param>
		/// <param name="cancellationToken">Cancellation token</param>
		public static async Task<List<ZoteroCollectionDto>> GetUserCollectionsAsync(
			string userId,
			string apiKey,
			CancellationToken cancellationToken)
		{
			if (string.IsNullOrWhiteSpace(userId))
				throw new ArgumentException("User ID is required", nameof(userId));

			if (string.IsNullOrWhiteSpace(apiKey))
				throw new ArgumentException("API key is required", nameof(apiKey));

			try
			{
				// Pages are requested until a short page is returned, so the list holds every
				// collection in the library.
				var url = $"https://api.zotero.org/users/{userId}/collections?format=json";

				using (var client = new System.Net.Http.HttpClient())
				{
					client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
					client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
					client.Timeout = TimeSpan.FromSeconds(30);

					// If a response body is the JSON null literal, the paging helper throws. That
					// exception is caught and turns into an empty list.
					var collections = await GetAllPagesAsync<ZoteroCollectionDto>(client, url, cancellationToken);

					Telemetry.TrackTrace("Zotero collections fetched",
						SeverityLevel.Verbose,
						("UserId", userId),
						("CollectionCount", collections.Count.ToString()));

					return collections;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled);
				return new List<ZoteroCollectionDto>();
			}
		}

		/// <summary>
		/// Gets annotations from a Zotero library
		/// </summary>
		public static async Task<List<ZoteroAnnotationDto>> GetAnnotationsAsync(
			string userId,
			string apiKey,
			CancellationToken cancellationToken,
			string itemKey = null)
		{
			if (string.IsNullOrWhiteSpace(userId))
				throw new ArgumentException("User ID is required", nameof(userId));

			if (string.IsNullOrWhiteSpace(apiKey))
				throw new ArgumentException("API key is required", nameof(apiKey));

			try
			{
				// If itemKey is provided, get annotations for specific item
				// Otherwise, get all annotations in the library
				var url = string.IsNullOrEmpty(itemKey)
					? $"https://api.zotero.org/users/{userId}/items?itemType=annotation&format=json"
					: $"https://api.zotero.org/users/{userId}/items?itemType=annotation&parentItem={itemKey}&format=json";

				using (var client = new System.Net.Http.HttpClient())
				{
					client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
					client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
					client.Timeout = TimeSpan.FromSeconds(30);

					// A null body makes the paging helper throw, and the method then returns an
					// empty list.
					var annotations = await GetAllPagesAsync<ZoteroAnnotationDto>(client, url, cancellationToken);

					Telemetry.TrackTrace("Zotero annotations fetched",
						SeverityLevel.Verbose,
						("UserId", userId),
						("AnnotationCount", annotations.Count.ToString()));

					return annotations;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled);
				return new List<ZoteroAnnotationDto>();
			}
		}

		/// <summary>
		/// Gets child attachments for a specific parent item
		/// </summary>
		public static async Task<List<ZoteroItemResponseDto>> GetItemAttachmentsAsync(
			string userId,
			string parentItemKey,
			string apiKey,
			CancellationToken cancellationToken)
		{
			// There is no argument validation here, unlike the fetch methods above. Empty values
			// still go into the URL, and a failure only shows up as an empty list.
			try
			{
				var url = $"https://api.zotero.org/users/{userId}/items/{parentItemKey}/children?format=json";

				using (var client = new System.Net.Http.HttpClient())
				{
					client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
					client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
					client.Timeout = TimeSpan.FromSeconds(30);

					var response = await client.GetAsync(url, cancellationToken);
					// A non-success status returns an empty list without logging, so a failed call
					// looks the same as an item with no attachments.
					if (!response.IsSuccessStatusCode)
						return new List<ZoteroItemResponseDto>();

					var content = await response.Content.ReadAsStringAsync();
					var children = JsonConvert.DeserializeObject<List<ZoteroItemResponseDto>>(content);

					// Filter to only attachments
					return children.Where(c => c.Data?.ItemType == "attachment").ToList();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled);
				return new List<ZoteroItemResponseDto>();
			}
		}

		/// <summary>
		/// Downloads attachment file bytes from Zotero
		/// </summary>
		/// <param name="userId">Zotero user ID</param>
		/// <param name="itemKey">Attachment item key</param>
		/// <param name="apiKey">API key</param>
		/// <param name="cancellationToken">Cancellation token</param>
		/// <returns>File bytes, or null if download fails or the file is empty</returns>
		public static async Task<byte[]> DownloadAttachmentAsync(
			string userId,
			string itemKey,
			string apiKey,
			CancellationToken cancellationToken)
		{
			try
			{
				// The file endpoint can redirect to the storage location. HttpClient follows such
				// redirects by default.
				var url = $"https://api.zotero.org/users/{userId}/items/{itemKey}/file";

				using (var client = new System.Net.Http.HttpClient())
				{
					client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
					client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
					client.Timeout = TimeSpan.FromMinutes(5); // Longer timeout for file downloads

					var response = await client.GetAsync(url, cancellationToken);
					if (!response.IsSuccessStatusCode)
					{
						Telemetry.TrackTrace("Attachment download failed",
							SeverityLevel.Verbose,
							("ItemKey", itemKey),
							("StatusCode", response.StatusCode.ToString()));
						return null;
					}

					var bytes = await response.Content.ReadAsByteArrayAsync();

					// An empty body is treated as a failed download, so callers get null for both
					// outcomes.
					if (bytes != null && bytes.Length != 0)
					{
						Telemetry.TrackTrace("Attachment downloaded successfully",
							SeverityLevel.Verbose,
							("ItemKey", itemKey),
							("Bytes", bytes.Length.ToString()));

						return bytes;
					}

					// A zero-length file is not traced, so it leaves no trace of its own in
					// telemetry.
					return null;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled, ("ItemKey", itemKey));
				return null;
			}
		}

		/// <summary>
		/// Validates Zotero API credentials by making a lightweight test request
		/// </summary>
		/// <param name="userId">Zotero user ID</param>
		/// <param name="apiKey">API key with read access</param>
		/// <param name="cancellationToken">Cancellation token</param>
		/// <returns>Tuple of (isValid, errorMessage)</returns>
		public static async Task<(bool isValid, string errorMessage)> ValidateCredentialsAsync(
			string userId,
			string apiKey,
			CancellationToken cancellationToken)
		{
			try
			{
				// Use a single-item request to test credentials (limit=1 is fast)
				var url = $"{BaseUrl}/users/{userId}/items?limit=1";

				using (var client = new HttpClient())
				{
					client.DefaultRequestHeaders.Add("Zotero-API-Key", apiKey);
					client.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
					// The shorter 10-second timeout keeps validation responsive. When the timeout
					// fires, it surfaces as a cancellation exception that the general catch
					// reports.
					client.Timeout = TimeSpan.FromSeconds(10);

					var response = await client.GetAsync(url, cancellationToken);

					// The error body is read but only the status code is used to choose the
					// message. Status codes outside the mapped set fall to the unknown-format
					// message.
					if (!response.IsSuccessStatusCode)
					{
						var errorContent = await response.Content.ReadAsStringAsync();
						var errorMessage = ParseZoteroError(errorContent, response.StatusCode);
						return (false, errorMessage);
					}

					return (true, null);
				}
			}
			catch (HttpRequestException httpEx)
			{
				Telemetry.TrackException(httpEx, SeverityLevel.Warning, ExceptionFlow.Unhandled);
				return (false, $"Network error: {httpEx.Message}");
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled);
				return (false, $"Validation error: {ex.Message}");
			}
		}

		/// <summary>
		/// Parses Zotero API error responses and returns user-friendly error messages
		/// </summary>
		private static string ParseZoteroError(string errorContent, System.Net.HttpStatusCode statusCode)
		{
			// Zotero API returns specific error codes
			// 401 = Invalid credentials, 404 = User not found, etc.
			switch (statusCode)
			{
				case System.Net.HttpStatusCode.Unauthorized:
				case System.Net.HttpStatusCode.Forbidden:
					// Unauthorized and Forbidden both mean the key was rejected or lacks access to
					// the library, so they share one message.
					return Strings.ZoteroImportDialog_Error_InvalidCredentials;

				case System.Net.HttpStatusCode.NotFound:
					return Strings.ZoteroImportDialog_Error_UserNotFound;

				case System.Net.HttpStatusCode.BadRequest:
					return Strings.ZoteroImportDialog_Error_BadRequest;

				default:
					return string.Format(Strings.ZoteroImportDialog_Error_UnknownFormat, statusCode);
			}
		}

		#endregion
	}
}
