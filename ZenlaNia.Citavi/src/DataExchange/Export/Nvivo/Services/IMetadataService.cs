/*
 * Declares the metadata steps of an export. They create every attribute under a folder, assign
 * single or list attribute values to sources, and build the category layout columns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public interface IMetadataService
    {
        Task CreateAllAttributesAsync(Guid referenceFolderId, string projectKey);
        Task AssignAttributeValueToSource(Guid sourceId, Guid attributeId, string attributeValue, string projectKey, int order);
        Task AssignListAttributeValueToSourcesAsync(List<Models.MetaData> metaDataList, string projectKey, Dictionary<(Guid, string), Guid> listValueAlreadyExisted, Guid memoId);
        /// <summary>
        /// Despite its Async suffix, this returns the column list directly rather than a Task.
        /// </summary>
        List<Models.CategoryLayoutColumn> CreateCategoryLayoutColumnAttributesAsync();
    }
}
