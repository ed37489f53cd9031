using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Base of the fetchers for library catalogues that are searched over HTTP with their own URL
	/// syntax (PICA, Aleph, SunRise): the subclass builds the request from the transformer's server,
	/// database and query; the answer is split into records with the transformer's record layout
	/// (record delimiter and record tag layout), as for tagged text files.
	/// </summary>
	public abstract class HttpCatalogFetcher : Fetcher
	{
		#region Properties

		/// <summary>
		/// The most records one search hands on.
		/// </summary>
		protected virtual int MaximumRecords => 50;

		#endregion

		#region Methods

		/// <summary>
		/// "http(s)://server[:port]" of the transformer, without a trailing slash.
		/// </summary>
		protected string GetServerUrl()
		{
			var settings = Transformer.OnlineImportSettings;
			var address = (settings.ServerAddress ?? string.Empty).Trim();
			if (!address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				address = (settings.Port == 443 ? "https://" : "http://") + address;

			var uri = new UriBuilder(address);
			if (settings.Port > 0 && settings.Port != 80 && settings.Port != 443)
				uri.Port = settings.Port;

			return uri.Uri.GetLeftPart(UriPartial.Authority) + uri.Uri.AbsolutePath.TrimEnd('/');
		}

		/// <summary>
		/// The query: the one set by the caller, else built from the search terms.
		/// </summary>
		protected string GetQuery()
		{
			var query = Query;
			if (string.IsNullOrWhiteSpace(query) && DataExchangeProperty is OnlineImportDataExchangeProperty onlineProperty)
				query = onlineProperty.SearchTerms.ToQueryString(Transformer);

			return query ?? string.Empty;
		}

		protected abstract string CreateRequestUrl(string query);

		/// <summary>
		/// Loads the answer to the request; subclasses whose catalogue answers in several steps
		/// (a result set first, the records on request) override it.
		/// </summary>
		protected virtual Task<string> LoadRecordsAsync(HttpClient client, string requestUrl, CancellationToken token)
		{
			return GetStringAsync(client, requestUrl, token);
		}

		protected async Task<string> GetStringAsync(HttpClient client, string url, CancellationToken token)
		{
			using (var response = await client.GetAsync(url, token).ConfigureAwait(false))
			{
				response.EnsureSuccessStatusCode();
				var bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				var charset = response.Content.Headers.ContentType?.CharSet;
				var encoding = Transformer.RecordLayout.EncodingResolved;
				if (!string.IsNullOrEmpty(charset))
				{
					try
					{
						encoding = System.Text.Encoding.GetEncoding(charset.Trim('"'));
					}
					catch (ArgumentException)
					{
					}
				}
				return encoding.GetString(bytes);
			}
		}

		public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
		{
			var requestUrl = CreateRequestUrl(GetQuery());

			string content;
			using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(Math.Max(1000, Transformer.OnlineImportSettings.Timeout)) })
			{
				content = await LoadRecordsAsync(client, requestUrl, token).ConfigureAwait(false);
			}

			return new TextFetchResultSet(SplitRecords(content));
		}

		/// <summary>
		/// The records of the answer: the blocks between record delimiters that match the record
		/// tag layout, at most <see cref="MaximumRecords"/>.
		/// </summary>
		protected virtual List<string> SplitRecords(string content)
		{
			var layout = Transformer.RecordLayout;
			var records = new List<string>();
			if (string.IsNullOrEmpty(content))
				return records;

			var blocks = string.IsNullOrEmpty(layout.RecordDelimiter) ? new[] { content } : Regex.Split(content, layout.RecordDelimiter, RegexOptions.Multiline);
			var tagRegex = string.IsNullOrEmpty(layout.RecordTagLayout) ? null : new Regex(layout.RecordTagLayout, RegexOptions.Multiline);
			foreach (var block in blocks)
			{
				if (records.Count >= MaximumRecords)
					break;

				if (block.Trim().Length == 0)
					continue;

				if (tagRegex == null || tagRegex.IsMatch(block))
					records.Add(block);
			}

			return records;
		}

		#endregion
	}
}
