using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Body of a paper search through the AI service's Semantic Scholar endpoint.
	/// </summary>
	public class SearchPaperRequest
	{
		[JsonProperty("queryText")]
		public string QueryText { get; set; }

		[JsonProperty("fields")]
		public string Fields { get; set; }

		[JsonProperty("limit")]
		public int Limit { get; set; }

		[JsonProperty("publicationTypes")]
		public string PublicationTypes { get; set; }

		[JsonProperty("year")]
		public string Year { get; set; }

		[JsonProperty("offset")]
		public int Offset { get; set; }

		[JsonProperty("includePapersWithPdfOnly")]
		public bool IncludePapersWithPdfOnly { get; set; }
	}
}
