/*
 * Supplies an access token, reusing one held in the memory cache and fetching a new one through
 * the client on a miss.
 */
using Microsoft.Extensions.Caching.Memory;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Identity
{
    public class AppTokenProvider : ITokenProvider
    {
        const string _azureAdB2CTokenMemoryCacheKey = "azure_b2c_access_token_key";

        private readonly IAzureAdClient _azureAdClient;
        private readonly IMemoryCache _memoryCache;

        public AppTokenProvider(IAzureAdClient azureAdClient, IMemoryCache memoryCache)
        {
            _azureAdClient = azureAdClient;
            _memoryCache = memoryCache;
        }

        public async Task<string> GetTokenAsync()
        {
            var token = _memoryCache.Get(_azureAdB2CTokenMemoryCacheKey)?.ToString();

            // A missing or empty cached value counts as a miss.
            if (string.IsNullOrEmpty(token))
            {
                var response = await _azureAdClient.GetAccessTokenAsync();

                // A null response leaves the token null and caches nothing, so the next call asks
                // again.
                if (response != null)
                {
                    token = response.AccessToken;
                    // Absolute expiry: the entry drops thirty minutes after it is set, whatever
                    // the token's own lifetime.
                    _memoryCache.Set(_azureAdB2CTokenMemoryCacheKey, token, TimeSpan.FromMinutes(30));
                }
            }

            return token;
        }
    }
}
