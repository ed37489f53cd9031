using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Body of a summary request to the AI service: the text, the language of the answer and its length.
	/// </summary>
	public class AiRequest
	{
		[JsonProperty("text")]
		public string Text { get; set; }

		[JsonProperty("language")]
		public string Language { get; set; }

		[JsonProperty("length")]
		public int Length { get; set; }

		[JsonProperty("lengthUnit")]
		public string LengthUnit { get; set; }

		[JsonProperty("splitLongContent")]
		public bool SplitLongContent { get; set; }
	}
}
