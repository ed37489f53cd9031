using System;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Searches a PICA OPAC: the search terms come as PICA's numbered search parameters
	/// (ACT0=SRCH&amp;IKT0=…&amp;TRM0=…, see SearchTerm.ToPICAQueryString), and the full records are
	/// requested in PICA+ (PRS=PP).
	/// </summary>
	public class PICAFetcher : HttpCatalogFetcher
	{
		protected override string CreateRequestUrl(string query)
		{
			var database = Transformer.OnlineImportSettings.DatabaseName;
			var url = GetServerUrl();
			if (!string.IsNullOrEmpty(database))
				url += "/DB=" + database.Trim('/');

			return url + "/CMD?ACT=SRCHM&" + query.TrimStart('&') + "&SHRTST=" + MaximumRecords + "&PRS=PP%7F";
		}
	}
}
