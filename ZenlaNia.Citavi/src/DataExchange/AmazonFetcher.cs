/*
 * Builds product-search requests and hands them to AmazonFetchResultSet. A request is signed
 * locally with credentials stored by SetAuthentification, or, without a user, is resolved through
 * the back-office service. FetchAsync creates the request, wraps it in a result set and loads the
 * first page before returning; CreateRequestUrl only produces the URL. InitAmazonRequest chooses
 * the server host from the transformer id and copies the remaining settings onto the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public sealed class AmazonFetcher : Fetcher
	{
		#region Variables

		/// <summary>
		/// An empty or null _user, which is the state until SetAuthentification is called, makes
		/// FetchAsync go through the back-office service.
		/// </summary>
		private string _user;
		private string _pass;
		private string _group; 
		#endregion

		#region Constructors

		public AmazonFetcher()
		{
		} 
		#endregion

		#region Methods

		public string CreateRequestUrl(string username, string password, string transformerId, string databaseName, List<OnlineSearchTermInfo> searchTerms, int pageCount)
		{
			try
			{
				// Any exception while building or signing returns null instead of propagating.
				// With pageCount 0 the URL asks for ItemPage 1, because signing increments the
				// page count before using it.
				var request = InitAmazonRequest(username, password, transformerId, databaseName, new SearchTermCollection(searchTerms), pageCount);
				return request.CreateSignedRequestUrl();
			}
			catch
			{
				return null;
			}
		}

		public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
		{
			AmazonFetchResultSet results = null;
			// The cast throws InvalidCastException when the exchange property is of another type.
			var searchTerms = ((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms;
			if (!string.IsNullOrEmpty(_user))
			{
				// Page count 0 makes the first download in LoadAsync request page 1.
				results = new AmazonFetchResultSet(InitAmazonRequest(_user, _pass, Transformer.Id.ToString(), Transformer.OnlineImportSettings.DatabaseName, searchTerms, 0));
			}
			else
			{
				// Hyphens are removed from the ISBN term before the service request, so
				// "978-3-16-148410-0" becomes "9783161484100".
				if (searchTerms[SearchAttributeType.ISBN] != null)
					searchTerms[SearchAttributeType.ISBN].Text = searchTerms[SearchAttributeType.ISBN].Text.Replace("-", string.Empty);

				results = new AmazonFetchResultSet(new AmazonRequest()
				{
					UseCitaviWebService = true,
					TransformerId = Transformer.Id.ToString(),
					PageCount = 0,
					DatabaseName = Transformer.OnlineImportSettings.DatabaseName,
					ServerAddress = Transformer.OnlineImportSettings.ServerAddress,
					SearchTerms = searchTerms,

				});
			}

			// Downloads and parses the first page; download or parse errors reach the caller.
			await results.LoadAsync();
			return results;
		}

		/// <summary>
		/// Initializes the amazon request.
		/// </summary>
		/// <param name="databaseName">Name of the database.</param>
		/// <param name="searchTerms">The search terms.</param>
		private AmazonRequest InitAmazonRequest(string username, string password, string transformerId, string databaseName, SearchTermCollection searchTerms, int pageCount)
		{
			var request = new AmazonRequest();
			// Upper-casing lets lower-case id strings match the listed cases; any id that is not
			// listed falls back to ecs.amazonaws.com.
			switch (transformerId.ToUpper())
			{
				case "488832DF-2425-42D3-4000-F4D329150D05":
				case "488832DF-2425-6325-9E6C-F4D329150D05":
				case "488832DF-2425-42D3-9E6C-F4D329150D05":
				case "488832DF-2425-42D3-3000-F4D329150D05":
				case "488832DF-2425-42D3-2000-F4D329150D05":
				case "488832DF-2425-42D3-1000-F4D329150D05":
				case "488832DF-2425-6325-9635-F4D329150D05":
					request.ServerAddress = "ecs.amazonaws.de";
					break;
				case "488832DF-2425-42D3-3002-F4D329150D05":
				case "488832DF-2425-42D3-0004-F4D329150D05":
				case "488832DF-2425-42D3-4002-F4D329150D05":
				case "488832DF-2425-42D3-1002-F4D329150D05":
				case "488832DF-2425-42D3-2002-F4D329150D05":
					request.ServerAddress = "ecs.amazonaws.fr";
					break;
				case "488832DF-2425-42D3-0003-F4D329150D05":
				case "488832DF-2425-42D3-4003-F4D329150D05":
				case "488832DF-2425-42D3-1003-F4D329150D05":
				case "488832DF-2425-42D3-2003-F4D329150D05":
				case "488832DF-2425-42D3-3003-F4D329150D05":
					request.ServerAddress = "ecs.amazonaws.co.uk";
					break;
				case "488832DF-2425-42D3-0005-F4D329150D05":
				case "488832DF-2425-42D3-1004-F4D329150D05":
				case "488832DF-2425-42D3-2004-F4D329150D05":
				case "488832DF-2425-42D3-3004-F4D329150D05":
				case "488832DF-2425-42D3-4004-F4D329150D05":
					request.ServerAddress = "ecs.amazonaws.jp";
					break;
				default:
					request.ServerAddress = "ecs.amazonaws.com";
					break;
			}

			request.DatabaseName = databaseName;
			request.Password = password;
			request.Username = username;
			request.SearchTerms = searchTerms;
			request.PageCount = pageCount;
			return request;
		}

		/// <summary>
		/// Setting a non-empty user switches FetchAsync to locally signed requests.
		/// </summary>
		public void SetAuthentification(string user, string pass, string group)
		{
			_group = group;
			_user = user;
			_pass = pass;
		}
		#endregion
	}
}
