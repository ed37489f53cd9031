/*
 * A counted set of records, each fetched by index as a string, asynchronously.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public interface IFetchResultSet
	{
		int Count { get; }
		Task<string> GetRecordAsync(int index, CancellationToken token);
	}
}
