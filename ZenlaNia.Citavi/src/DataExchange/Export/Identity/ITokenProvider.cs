/*
 * Declares a source that asynchronously supplies a token as a plain string.
 */
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Identity
{
    public interface ITokenProvider
    {
        Task<string> GetTokenAsync();
    }
}
