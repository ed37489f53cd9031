using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// One paper found by the AI paper search, with the service's rating of how well it fits the
	/// topic.
	/// </summary>
	public class AiPaperSearchPaper
	{
		[JsonProperty("paperId")]
		public string PaperId { get; set; }

		[JsonProperty("title")]
		public string Title { get; set; }

		/// <summary>
		/// Display names of the authors, e.g. "Ada B. Lovelace".
		/// </summary>
		[JsonProperty("authors")]
		public List<string> Authors { get; set; }

		/// <summary>
		/// 0 when the year is not known.
		/// </summary>
		[JsonProperty("year")]
		public int Year { get; set; }

		[JsonProperty("abstract")]
		public string Abstract { get; set; }

		[JsonProperty("journal")]
		public string Journal { get; set; }

		[JsonProperty("doi")]
		public string Doi { get; set; }

		[JsonProperty("pubMedId")]
		public string PubMedId { get; set; }

		[JsonProperty("arxivId")]
		public string ArxivId { get; set; }

		/// <summary>
		/// Address of a freely available PDF, or empty.
		/// </summary>
		[JsonProperty("openAccessUrl")]
		public string OpenAccessUrl { get; set; }

		/// <summary>
		/// Relevance to the topic as a fraction from 0 to 1.
		/// </summary>
		[JsonProperty("relevanceScore")]
		public double RelevanceScore { get; set; }

		[JsonProperty("relevanceReason")]
		public string RelevanceReason { get; set; }

		/// <summary>
		/// True when the service is less sure about the paper's relevance.
		/// </summary>
		[JsonProperty("lowerConfidence")]
		public bool LowerConfidence { get; set; }
	}
}
