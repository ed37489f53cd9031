/*
 * Declares lookup of a Transformer by Guid, both synchronously and asynchronously with optional
 * cancellation, plus read access to data exchange settings.
 */
using ZenlaNia.Citavi.BackOffice;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
    public interface ITransformerRepository
    {
        Task<Transformer> GetByIdAsync(Guid id, CancellationToken cancellationToken = default);
        Transformer GetById(Guid id);
        DataExchangeSettingsInfo Settings { get; }
    }
}
