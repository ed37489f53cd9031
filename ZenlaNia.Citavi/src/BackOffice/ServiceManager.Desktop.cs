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

		/// <summary>Calls <paramref name="method"/> of the controller, with <paramref name="args"/> as its query string.</summary>
		public Task<T> GetAsync<T>(string method, string args = null)
		{
			return GetAsync<T>(method, CancellationToken.None, args);
		}

		public Task<IEnumerable<T>> RunQueryAsync<T>(ServiceInfoQuery query)
		{
			return RunQueryAsync<T>(query, CancellationToken.None);
		}
	}
}
