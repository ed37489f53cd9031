/*
 * Declares two operations: building all project categories under a given folder id, which returns
 * the created items, and creating a category layout under a classification folder id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public interface ICategoryService
    {
        Task<List<Models.Item>> CreateAllCategoriesAsync(ProjectAllCategoriesCollection categories, Guid citaviFolderId, Project project);
        Task CreateCategoryLayoutAsync(Guid referenceFileClassificationFolderId, Models.CategoryLayout categoryLayout, string projectKey);
    }
}
