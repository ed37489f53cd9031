/*
 * Runs a two-step X-Server search: a find request builds a result set on the server, and the set
 * number and hit count read from its reply by regex drive a present request for up to
 * MaximumRecords MARC records.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Searches an Ex Libris Aleph catalogue through its X-Server: "op=find" makes a result set
	/// (set number and hit count), "op=present" returns its first records in MARC.
	/// </summary>
	public class AlephFetcher : HttpCatalogFetcher
	{
		static readonly Regex _setNumberRegex = new Regex(@"<set_number>\s*(?<n>\d+)\s*</set_number>", RegexOptions.IgnoreCase);
		static readonly Regex _recordCountRegex = new Regex(@"<no_records>\s*(?<n>\d+)\s*</no_records>", RegexOptions.IgnoreCase);
		/// <summary>
		/// Singleline lets the error text span line breaks, and the lazy match stops at the first
		/// closing tag.
		/// </summary>
		static readonly Regex _errorRegex = new Regex(@"<error>(?<text>.*?)</error>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		string XServerUrl => GetServerUrl() + "/X";

		protected override string CreateRequestUrl(string query)
		{
			return XServerUrl + "?op=find&base=" + Uri.EscapeDataString(Transformer.OnlineImportSettings.DatabaseName ?? string.Empty) + "&request=" + Uri.EscapeDataString(query.Trim());
		}

		protected override async Task<string> LoadRecordsAsync(HttpClient client, string requestUrl, CancellationToken token)
		{
			var findResult = await GetStringAsync(client, requestUrl, token).ConfigureAwait(false);

			var setNumber = _setNumberRegex.Match(findResult);
			var recordCount = _recordCountRegex.Match(findResult);
			if (!setNumber.Success || !recordCount.Success)
			{
				// "empty set" and the like: no hits.
				var error = _errorRegex.Match(findResult);
				// Any other error text is raised as an exception; a reply with neither set data
				// nor an error also yields no records.
				if (error.Success && error.Groups["text"].Value.IndexOf("empty set", StringComparison.OrdinalIgnoreCase) < 0)
					throw new InvalidOperationException(error.Groups["text"].Value.Trim());
				return string.Empty;
			}

			// Capping keeps the entry range within MaximumRecords: 250 hits with a MaximumRecords
			// of 50 request set_entry=1-50.
			var count = Math.Min(int.Parse(recordCount.Groups["n"].Value), MaximumRecords);
			if (count <= 0)
				return string.Empty;

			var presentUrl = XServerUrl + "?op=present&set_number=" + setNumber.Groups["n"].Value + "&set_entry=1-" + count + "&format=marc";
			return await GetStringAsync(client, presentUrl, token).ConfigureAwait(false);
		}
	}
}
