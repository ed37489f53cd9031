/*
 * Declares a client with one argument-free asynchronous call that yields an AzureAdTokenResponse.
 */
using ZenlaNia.Citavi.DataExchange.Export.Connector.Models;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Identity
{
    public interface IAzureAdClient
    {
        Task<AzureAdTokenResponse> GetAccessTokenAsync();
    }
}
