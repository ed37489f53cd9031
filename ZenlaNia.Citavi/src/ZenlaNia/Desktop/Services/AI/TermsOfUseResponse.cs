using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// The current terms of use of the AI service; Version is what an acceptance records.
	/// </summary>
	public class TermsOfUseResponse
	{
		[JsonProperty("version")]
		public int Version { get; set; }
	}
}
