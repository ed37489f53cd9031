using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    /// <summary>
    /// Creates or drops a schema by name. Dropping is the inverse of CreateSchemaAsync.
    /// </summary>
    public interface INvivoSchemaService
    {
        Task CreateSchemaAsync(string schema);
        Task DropSchemaAsync(string schema);
    }
}
