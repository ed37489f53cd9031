/*
 * Holds an OAuth 2.0 token response: the access and refresh tokens, token type, scope and
 * expires_in, which in OAuth 2.0 is the token lifetime in seconds.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyOAuthDto
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("token_type")]
		public string TokenType { get; set; }

		/// <summary>
		/// ExpiresIn is a non-nullable int, so a response without expires_in reads as 0.
		/// </summary>
		[JsonProperty("expires_in")]
		public int ExpiresIn { get; set; }

		[JsonProperty("refresh_token")]
		public string RefreshToken { get; set; }

		[JsonProperty("scope")]
		public string Scope { get; set; }
	}
}
