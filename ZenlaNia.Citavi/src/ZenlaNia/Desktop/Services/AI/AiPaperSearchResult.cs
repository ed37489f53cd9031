using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Answer of the AI paper search: the papers found and the queries the service derived from
	/// the topic to find them.
	/// </summary>
	public class AiPaperSearchResult
	{
		[JsonProperty("papers")]
		public IReadOnlyList<AiPaperSearchPaper> Papers { get; set; }

		[JsonProperty("generatedQueries")]
		public IReadOnlyList<string> GeneratedQueries { get; set; }
	}
}
