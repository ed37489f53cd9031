using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.BackOffice
{
	public partial class ServiceManager
	{
		// The desktop's dialogs ask without a cancellation token.
		public Task<T> GetByIdAsync<T>(string id)
		{
			return GetByIdAsync<T>(id, CancellationToken.None);
		}

		public Task<IEnumerable<T>> RunQueryAsync<T>(ServiceInfoQuery query)
		{
			return RunQueryAsync<T>(query, CancellationToken.None);
		}
	}
}
