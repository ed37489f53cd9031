using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    /// <summary>
    /// Creates the node references that link quotations to one source.
    /// </summary>
    public interface INodeReferenceService
    {
        Task<List<Models.NodeReference>> CreateNodeReferencesAsync(List<Models.QuotationMetaData> quotationMetaDataList, Guid sourceId, string projectKey);
    }
}
