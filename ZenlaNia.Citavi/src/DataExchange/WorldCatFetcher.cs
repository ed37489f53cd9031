/*
 * Runs a WorldCat search in two steps. GetAccessTokenAsync posts the client credentials from
 * ResourceOCLC to the token URL and returns the access token. FetchAsync then builds the search
 * URL with the query and hands the URL and token to WorldCatFetchResultSet, whose LoadAsync runs
 * once before the result set is returned.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Properties;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Searches WorldCat through OCLC's search API: an access token is requested with the client
	/// credentials (ResourceOCLC), the search terms become the API's "q" query, and
	/// <see cref="WorldCatFetchResultSet"/> pages through the bibliographic records.
	/// </summary>
	public class WorldCatFetcher : Fetcher
	{
		#region Methods

		/// <summary>
		/// The OAuth access token for the search API (client credentials grant).
		/// </summary>
		static async Task<string> GetAccessTokenAsync(HttpClient client, CancellationToken token)
		{
			// Without a configured grant type, the client credentials grant is used; a null scope
			// is sent as an empty value.
			var form = new Dictionary<string, string>
			{
				{ "grant_type", string.IsNullOrEmpty(ResourceOCLC.grant_type) ? "client_credentials" : ResourceOCLC.grant_type },
				{ "scope", ResourceOCLC.scope ?? string.Empty }
			};

			using (var request = new HttpRequestMessage(HttpMethod.Post, ResourceOCLC.UrlToken) { Content = new FormUrlEncodedContent(form) })
			{
				// Basic authentication: the client id and secret are joined by a colon, encoded as
				// UTF-8 and then Base64-encoded.
				var credentials = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ResourceOCLC.clientId + ":" + ResourceOCLC.clientSecret));
				request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", credentials);

				using (var response = await client.SendAsync(request, token).ConfigureAwait(false))
				{
					response.EnsureSuccessStatusCode();
					var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					// A missing access_token field casts to null and, like an empty one, leads to
					// the exception below.
					var accessToken = (string)JObject.Parse(content)["access_token"];
					if (string.IsNullOrEmpty(accessToken))
						throw new InvalidOperationException("The WorldCat token service returned no access token.");
					return accessToken;
				}
			}
		}

		public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
		{
			// Checked before any request is sent.
			if (string.IsNullOrEmpty(ResourceOCLC.UrlApi) || string.IsNullOrEmpty(ResourceOCLC.UrlToken))
				throw new InvalidOperationException("The WorldCat search API is not configured (ResourceOCLC UrlApi/UrlToken).");

			var query = Query;
			// An empty Query falls back to the search terms of the online import property.
			if (string.IsNullOrWhiteSpace(query) && DataExchangeProperty is OnlineImportDataExchangeProperty onlineProperty)
				query = onlineProperty.SearchTerms.ToQueryString(Transformer);

			string accessToken;
			// The timeout is at least 1000 ms, so a configured 0 becomes one second. This client
			// serves only the token request.
			using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(Math.Max(1000, Transformer.OnlineImportSettings.Timeout)) })
			{
				accessToken = await GetAccessTokenAsync(client, token).ConfigureAwait(false);
			}

			// When UrlApi already has a query string, q is joined with "&", otherwise with "?". A
			// null query gives an empty q.
			var requestUrl = ResourceOCLC.UrlApi + (ResourceOCLC.UrlApi.Contains("?") ? "&" : "?") + "q=" + Uri.EscapeDataString(query ?? string.Empty);
			var resultSet = new WorldCatFetchResultSet(requestUrl, accessToken);
			await resultSet.LoadAsync(token).ConfigureAwait(false);
			return resultSet;
		}

		#endregion
	}
}
