/*
 * Declares an exporter that takes a project, a blob container and knowledge items, and
 * asynchronously returns a bool.
 */
using Azure.Storage.Blobs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo
{
    public interface INvivoExporter
    {
        Task<bool> RunAsync(Project project, BlobContainerClient projectContainer, IEnumerable<KnowledgeItem> knowledgeItems);
    }
}
