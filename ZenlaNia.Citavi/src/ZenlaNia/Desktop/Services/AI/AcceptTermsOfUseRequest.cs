using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Body of the request that records a user's acceptance of a terms-of-use version.
	/// </summary>
	public class AcceptTermsOfUseRequest
	{
		[JsonProperty("version")]
		public int Version { get; set; }
	}
}
