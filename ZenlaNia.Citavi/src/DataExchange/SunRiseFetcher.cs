using System;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Searches a SISIS-SunRise web OPAC: a quick search with the query, answered with the
	/// records in the catalogue's export (tagged text) format.
	/// </summary>
	public class SunRiseFetcher : HttpCatalogFetcher
	{
		/// <summary>
		/// Whether the transformer is for a SunRise catalogue (database type "SunRise" or "SISIS").
		/// </summary>
		public static bool MatchDbType(Transformer transformer)
		{
			var databaseType = transformer?.OnlineImportSettings?.DatabaseType;
			return !string.IsNullOrEmpty(databaseType)
				&& (databaseType.StartsWith("SunRise", StringComparison.OrdinalIgnoreCase) || databaseType.StartsWith("SISIS", StringComparison.OrdinalIgnoreCase));
		}

		protected override string CreateRequestUrl(string query)
		{
			var url = GetServerUrl();
			var database = Transformer.OnlineImportSettings.DatabaseName;
			if (!string.IsNullOrEmpty(database))
				url += "/" + database.Trim('/');

			return url + "/search.do?methodToCall=quickSearch&Kateg=0&Content=" + Uri.EscapeDataString(query.Trim()) + "&maxHits=" + MaximumRecords + "&exportFormat=text";
		}
	}
}
