using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Base of the fetchers that read records for a transformer: the transformer, the source the
	/// records come from and the query are set by the caller, FetchAsync does the work.
	/// </summary>
	public abstract class Fetcher : IFetcher
	{
		#region Properties

		public virtual Transformer Transformer { get; set; }

		public DataExchangeProperty DataExchangeProperty { get; set; }

		public virtual string Query { get; set; }

		public bool IsDisposed { get; protected set; }

		#endregion

		#region Methods

		public abstract Task<IFetchResultSet> FetchAsync(CancellationToken token);

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			IsDisposed = true;
		}

		#endregion
	}
}
