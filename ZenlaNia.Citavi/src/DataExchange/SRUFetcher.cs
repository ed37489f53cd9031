using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Searches a catalogue through SRU (Search/Retrieve via URL): the transformer's server and
	/// database give the endpoint, the search terms the CQL query, and the records come back as
	/// MARCXML, which <see cref="SRUFetchResultSet"/> pages through.
	/// </summary>
	public class SRUFetcher : Fetcher
	{
		#region Fields

		const int MaximumRecords = 10;

		string _user;
		string _password;
		string _group;

		#endregion

		#region Methods

		/// <summary>
		/// Credentials for catalogues that ask for them; they are sent as HTTP basic
		/// authentication. The group, when given, goes with the user name ("group/user").
		/// </summary>
		public void SetAuthentification(string username, string password, string group)
		{
			_user = username;
			_password = password;
			_group = group;
		}

		/// <summary>
		/// The searchRetrieve request for the current query without paging parameters; the
		/// result set adds startRecord and maximumRecords for further pages.
		/// </summary>
		string CreateRequestString()
		{
			var settings = Transformer.OnlineImportSettings;

			var query = Query;
			if (string.IsNullOrWhiteSpace(query) && DataExchangeProperty is OnlineImportDataExchangeProperty onlineProperty)
				query = onlineProperty.SearchTerms.ToQueryString(Transformer);

			query = settings.QuerySettings.CleanUpQuery(query ?? string.Empty);

			var address = settings.ServerAddress ?? string.Empty;
			if (!address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				address = (settings.Port == 443 ? "https://" : "http://") + address;

			var uri = new UriBuilder(address);
			if (settings.Port > 0 && settings.Port != 80 && settings.Port != 443)
				uri.Port = settings.Port;
			if (!string.IsNullOrEmpty(settings.DatabaseName))
				uri.Path = uri.Path.TrimEnd('/') + "/" + settings.DatabaseName.TrimStart('/');

			return uri.Uri.ToString().TrimEnd('/')
				+ "?version=1.1&operation=searchRetrieve&recordSchema=marcxml"
				+ "&query=" + Uri.EscapeDataString(query);
		}

		public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
		{
			var requestString = CreateRequestString();

			using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(Math.Max(1000, Transformer.OnlineImportSettings.Timeout)) })
			{
				if (!string.IsNullOrEmpty(_user) && _user != "?")
				{
					var user = string.IsNullOrEmpty(_group) || _group == "?" ? _user : _group + "/" + _user;
					client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + _password)));
				}

				using (var response = await client.GetAsync(requestString + "&startRecord=1&maximumRecords=" + MaximumRecords, token).ConfigureAwait(false))
				{
					response.EnsureSuccessStatusCode();
					var resultString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return new SRUFetchResultSet(resultString, requestString);
				}
			}
		}

		#endregion
	}
}
