using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Whether a user has accepted the current terms of use of the AI service.
	/// </summary>
	public class TermsOfUseAcceptanceResponse
	{
		[JsonProperty("accepted")]
		public bool Accepted { get; set; }
	}
}
