using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
  public partial class DesktopTransformerManager
  {
    // The desktop's online import names the transformer by its id string, without a cancellation token.
    public Task<Transformer> GetByIdAsync(string id)
    {
      return GetByIdAsync(id, CancellationToken.None);
    }
  }
}
