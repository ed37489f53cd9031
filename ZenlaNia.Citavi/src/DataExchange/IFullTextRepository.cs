/*
 * Declares a named full-text source with a parallelism limit, a hook that runs before lookups
 * start, and a flag for ignoring open-access results. Its asynchronous per-reference lookup takes
 * a PDF download switch, a cancellation token and a progress sink.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace ZenlaNia.Citavi.DataExchange
{
    public interface IFullTextRepository
    {
        string Name { get; }
        int MaxDegreeOfParallelism { get; }
        void BeforeLookupStarts();
        Task<OpenUrlResolveResultInfo> GetAsync(Reference reference, OpenUrlFullTextHelper helper, bool downloadPdf, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress);
        bool IgnoreOpenAccessResults { get; }
    }

}
