/*
 * Creates folder items and, for each one, a type 0 role linking it to its parent, writing the item
 * and the role concurrently. CreateFolderAsync and CreateCategoryFolderAsync differ only in the
 * item TypeId they hard-code (0 and 51). CreateFolderRangeAsync takes each folder's own TypeId and
 * writes all items and all roles as two batches. Each method returns its input unchanged once both
 * writes finish.
 */
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public class FolderService : IFolderService
    {
        private readonly IRepository<Item> _itemRepository;
        private readonly IRepository<Role> _roleRepository;

        private const string OWNER_ITEM_ID = "CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD";

        public FolderService(IRepository<Item> itemRepository, IRepository<Role> roleRepository)
        {
            _itemRepository = itemRepository;
            _roleRepository = roleRepository;
        }

        /// <summary>
        /// The folder is returned exactly as passed in; its Id and ParentId become the item Id and
        /// the role's two ends.
        /// </summary>
        public async Task<Folder> CreateFolderAsync(Folder folder, string projectKey)
        {
            // Create the folder item
            var item = new Item
            {
                Id = folder.Id,
                TypeId = 0,
                Name = folder.Name,
                Description = folder.Description,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid(OWNER_ITEM_ID),
                ModifiedBy = new Guid(OWNER_ITEM_ID),
                InheritPermissions = true
            };

            // Not awaited here, so the role write below starts while this one is still running.
            var createItem = _itemRepository.CreateAsync(item, projectKey);

            // Create the relation between folder and parent folder
            var role = new Role
            {
                Item1_Id = folder.ParentId,
                TypeId = 0,
                Item2_Id = folder.Id
            };

            var createRole = _roleRepository.CreateAsync(role, projectKey);

            // Wait for both to complete
            await Task.WhenAll(createItem, createRole);

            return folder;
        }

        /// <summary>
        /// Same steps as CreateFolderAsync; only the item TypeId differs (51 instead of 0).
        /// </summary>
        public async Task<Folder> CreateCategoryFolderAsync(Folder folder, string projectKey)
        {
            // Create the folder item
            var item = new Item
            {
                Id = folder.Id,
                TypeId = 51,
                Name = folder.Name,
                Description = folder.Description,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid(OWNER_ITEM_ID),
                ModifiedBy = new Guid(OWNER_ITEM_ID),
                InheritPermissions = true
            };

            var createItem = _itemRepository.CreateAsync(item, projectKey);

            // Create the relation between folder and parent folder
            var role = new Role
            {
                Item1_Id = folder.ParentId,
                TypeId = 0,
                Item2_Id = folder.Id
            };

            var createRole = _roleRepository.CreateAsync(role, projectKey);

            // Wait for both to complete
            await Task.WhenAll(createItem, createRole);

            return folder;
        }

        /// <summary>
        /// Unlike the single-folder methods, TypeId comes from each folder. Items and roles are
        /// built in list order, one role per folder, and an empty list leads to two empty batches.
        /// </summary>
        public async Task<List<Folder>> CreateFolderRangeAsync(List<Folder> folders, string projectKey)
        {
            // ToList runs the projection now, so UtcNow is read for each folder while building
            // rather than whenever the repository enumerates.
            var itemRange = folders.Select(folder => new Item()
            {
                Id = folder.Id,
                TypeId = folder.TypeId,
                Name = folder.Name,
                Description = folder.Description,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid(OWNER_ITEM_ID),
                ModifiedBy = new Guid(OWNER_ITEM_ID),
                InheritPermissions = true
            })
            .ToList();

            var batchItem = _itemRepository.CreateRangeAsync(itemRange, projectKey);

            var roleRage = folders.Select(folder => new Role()
            {
                Item1_Id = folder.ParentId,
                TypeId = 0,
                Item2_Id = folder.Id
            }).ToList();

            var roleItem = _roleRepository.CreateRangeAsync(roleRage, projectKey);

            await Task.WhenAll(batchItem, roleItem);

            return folders;
        }

    }
}
