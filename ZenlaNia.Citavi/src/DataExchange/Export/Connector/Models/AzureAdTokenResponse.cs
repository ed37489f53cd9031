/*
 * Maps the access_token field of a JSON token reply to AccessToken.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.DataExchange.Export.Connector.Models
{
    public class AzureAdTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }
}
