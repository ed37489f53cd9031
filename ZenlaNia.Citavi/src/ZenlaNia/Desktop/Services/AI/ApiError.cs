using Newtonsoft.Json;

namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Error body the AI service sends with a failed request.
	/// </summary>
	public class ApiError
	{
		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
