/*
 * Declares a disposable fetcher with settable Transformer, DataExchangeProperty and Query
 * properties, plus a cancellable FetchAsync that returns an IFetchResultSet.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
    public interface IFetcher : IDisposable
    {
        Transformer Transformer { get; set; }
        DataExchangeProperty DataExchangeProperty { get; set; }
        string Query { get; set; }
        Task<IFetchResultSet> FetchAsync(CancellationToken token);
    }
}
