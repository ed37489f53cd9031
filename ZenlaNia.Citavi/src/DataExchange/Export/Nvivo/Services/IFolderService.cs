/*
 * Declares asynchronous creation of folders for a project key: a single folder, a single category
 * folder, or a whole list returned as folders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public interface IFolderService
    {
        Task<Models.Folder> CreateFolderAsync(Models.Folder folder, string projectKey);
        Task<Models.Folder> CreateCategoryFolderAsync(Models.Folder folder, string projectKey);
        Task<List<Models.Folder>> CreateFolderRangeAsync(List<Models.Folder> folders, string projectKey);
    }
}
