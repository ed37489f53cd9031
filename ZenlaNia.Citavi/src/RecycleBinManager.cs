/*
 * Manages a project's recycle bin: it puts deleted entities into an in-memory bin, lists and
 * deletes stored bin items, and restores them into a project. Each storage operation branches on
 * the project type. SQLite and SQL Server projects go through DbRecycleBinStorage on an opened
 * connection, while cloud projects call the web API instead. RestoreAsync removes items from
 * storage and rebuilds entities from their stored data, and RestoreAndAddToProjectAsync calls it
 * before reattaching those entities to parent references or to placeholder references. The
 * storage's RecycleBinVersion is shared across these calls: cloud loads refresh it, cloud restores
 * send it, every successful restore updates it, and a version conflict is reported as
 * RecycleBinVersionConstraintException.
 */
using Breeze.ContextProvider;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// One instance serves the project given at construction. Its two events let a subscriber
    /// decide whether an oversized batch, or a cloud batch holding unsaved entities, goes ahead.
    /// </summary>
    public class RecycleBinManager
    {
        #region Constants
        /// <summary>
        /// Batch size at which both add methods raise MaxRecycleBinCapacityExceeded instead of
        /// adding anything. The same value is passed to the event args as the limit.
        /// </summary>
        internal const int MaximumRangeAllowed = 250;
        /// <summary>
        /// Title given to the placeholder references that RestoreAndAddToProjectAsync creates when
        /// a restored location, knowledge item or task cannot find its parent reference.
        /// </summary>
        private const string DummyReferenceTitle = "Could not find Reference!!";
        #endregion

        #region Events

        /// <summary>
        /// Raised by OnMaxRecycleBinCapacityExceeded. The handler's Ignore value becomes the add
        /// method's return value.
        /// </summary>
        public event EventHandler<MaxRecycleBinCapacityExceededEventArgs> MaxRecycleBinCapacityExceeded;
        /// <summary>
        /// Raised for cloud projects when an entity in the batch is still tracked as Added. Setting
        /// Ignore to true lets the add call report success; leaving it false makes the call return
        /// false.
        /// </summary>
        public event EventHandler<ContainsUnsavedEntititesEventArgs> ContainsUnsavedEntities;
        #endregion

        #region Fields
        private Project _project;
        /// <summary>
        /// Performs the database reads, deletes and constraint writes for SQLite and SQL Server
        /// projects. It also holds the RecycleBinVersion that the cloud calls read and update.
        /// </summary>
        internal DbRecycleBinStorage _storage;
        /// <summary>
        /// In-memory bin that the add methods fill and that GetUncommitedItemById, Remove and
        /// RemoveRange read and change. It is separate from the stored items returned by
        /// LoadRecycleBinInfosAsync.
        /// </summary>
        internal RecycleBin _recycleBin;
        #endregion

        #region Properties
        /// <summary>
        /// When true, batches of any size skip the capacity check.
        /// </summary>
        internal bool IgnoreCapacity { get; set; }
        #endregion

        #region Constructors
        internal RecycleBinManager(Project project)
        {
            // A null project throws here, so every other member uses _project without checking it.
            _project = project ?? throw new ArgumentNullException(nameof(project));
            // If project is loaded from cloud we don't need to specifiy database schema
            _storage = new DbRecycleBinStorage(_project.ProjectType == ProjectType.DesktopCloud ? null : _project.PersistenceManager.Schema);
            _recycleBin = new RecycleBin();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the batch is accepted. For cloud projects it only runs the
        /// unsaved-entity check and then returns without touching the in-memory bin. SQLite and SQL
        /// Server projects route each entity into the bin by type. Any type other than Reference,
        /// KnowledgeItem, Location or TaskItem throws NotSupportedException, and entities earlier
        /// in the sequence stay added.
        /// </summary>
        public bool AddEntitiesToRecycleBin(IEnumerable<CitaviEntity> entities, object owner = null)
        {
            var anyAlreadyTrackedAsModified = false;
            // Unless IgnoreCapacity is set, the limit applies at 250 items: 249 pass and 250 raise
            // the event. When the event is raised, the return value is the handler's Ignore flag,
            // and nothing is added to the bin in that path.
            if (!IgnoreCapacity && entities.Count() >= MaximumRangeAllowed)
            {
                return OnMaxRecycleBinCapacityExceeded(entities.Count(), owner);
            }
            // The scan holds LiveMapLockingObj while it reads LiveMap and ChangeMap. The first
            // entity found in Added state in either map ends the scan.
            if (_project.ProjectType == ProjectType.DesktopCloud)
            {
                lock (_project.PersistenceManager.LiveMapLockingObj)
                {
                    foreach (var item in entities)
                    {
                        if (_project.PersistenceManager.LiveMap.TryGetValue(item, out var liveMapEntityChange) && liveMapEntityChange.EntityState == EntityState.Added)
                        {
                            anyAlreadyTrackedAsModified = true;
                            break;
                        }

                        // ChangeMap may be null, so it is checked before the lookup. LiveMap is
                        // looked up without such a check.
                        if (_project.PersistenceManager.ChangeMap != null && _project.PersistenceManager.ChangeMap.TryGetValue(item, out var changeMapEntityChange) && changeMapEntityChange.EntityState == EntityState.Added)
                        {
                            anyAlreadyTrackedAsModified = true;
                            break;
                        }
                    }
                }

                // The event is raised at most once per call, after the lock is released.
                if (anyAlreadyTrackedAsModified && !OnContainsUnsavedEntities(owner))
                {
                    return false;
                }
            }

            // Cloud projects end here with true. No local bin entries are built for them.
            if (_project.ProjectType == ProjectType.DesktopCloud)
            {
                return true;
            }

            ClonePool.Reset();
            foreach (var entity in entities)
            {
                switch (entity)
                {
                    case Reference reference:
                    {
                        AddProjectEntityToRecycleBin(reference);
                        break;
                    }

                    // Each guarded case must stay above its unguarded twin. A knowledge item
                    // without a reference is a project-level entity, while one with a reference is
                    // stored as a sub-entity of that reference. TaskItem follows the same split
                    // below, and Location is always a sub-entity.
                    case KnowledgeItem knowledgeItem when knowledgeItem.Reference == null:
                    {
                        AddProjectEntityToRecycleBin(knowledgeItem);
                        break;
                    }

                    case KnowledgeItem knowledgeItem:
                    {
                        AddReferenceSubEntityToRecycleBin(knowledgeItem);
                        break;
                    }
                    case Location location:
                    {
                        AddReferenceSubEntityToRecycleBin(location);
                        break;
                    }

                    case TaskItem taskItem when taskItem.Reference == null:
                    {
                        AddProjectEntityToRecycleBin(taskItem);
                        break;
                    }

                    case TaskItem taskItem:
                        {
                            AddReferenceSubEntityToRecycleBin(taskItem);
                            break;
                        }

                    default:
                    {
                        throw new NotSupportedException($"Type {entity.GetType()} not supported");
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same checks and routing as AddEntitiesToRecycleBin. The difference is that each
        /// add is started as a task and all of them are awaited together, so the adds for one batch
        /// may overlap and finish in any order.
        /// </summary>
        public async Task<bool> AddEntitiesToRecycleBinAsync(IEnumerable<CitaviEntity> entities, object owner = null)
        {
            var anyAlreadyTrackedAsModified = false;
            if (!IgnoreCapacity && entities.Count() >= MaximumRangeAllowed)
            {
                return OnMaxRecycleBinCapacityExceeded(entities.Count(), owner);
            }
            if (_project.ProjectType == ProjectType.DesktopCloud)
            {
                lock (_project.PersistenceManager.LiveMapLockingObj)
                {
                    foreach (var item in entities)
                    {
                        if (_project.PersistenceManager.LiveMap.TryGetValue(item, out var liveMapEntityChange) && liveMapEntityChange.EntityState == EntityState.Added)
                        {
                            anyAlreadyTrackedAsModified = true;
                            break;
                        }

                        if (_project.PersistenceManager.ChangeMap != null && _project.PersistenceManager.ChangeMap.TryGetValue(item, out var changeMapEntityChange) && changeMapEntityChange.EntityState == EntityState.Added)
                        {
                            anyAlreadyTrackedAsModified = true;
                            break;
                        }
                    }
                }

                if (anyAlreadyTrackedAsModified && !OnContainsUnsavedEntities(owner))
                {
                    return false;
                }
            }

            if (_project.ProjectType == ProjectType.DesktopCloud) return true;

            var tasks = new List<Task>();

            ClonePool.Reset();
            foreach (var entity in entities)
            {
                switch (entity)
                {
                    case Reference reference:
                    {
                        tasks.Add(AddProjectEntityToRecycleBinAsync(reference));
                        break;
                    }

                    case KnowledgeItem knowledgeItem when knowledgeItem.Reference == null:
                    {
                        tasks.Add(AddProjectEntityToRecycleBinAsync(knowledgeItem));
                        break;
                    }

                    case KnowledgeItem knowledgeItem:
                    {
                        tasks.Add(AddReferenceSubEntityToRecycleBinAsync(knowledgeItem));
                        break;
                    }
                    case Location location:
                    {
                        tasks.Add(AddReferenceSubEntityToRecycleBinAsync(location));
                        break;
                    }

                    case TaskItem taskItem when taskItem.Reference == null:
                    {
                        tasks.Add(AddProjectEntityToRecycleBinAsync(taskItem));
                        break;
                    }

                    case TaskItem taskItem:
                        {
                            tasks.Add(AddReferenceSubEntityToRecycleBinAsync(taskItem));
                            break;
                        }

                    default:
                    {
                        throw new NotSupportedException($"Type {entity.GetType()} not supported");
                    }
                }
            }

            // If an add fails, WhenAll still waits for every task to finish before the await
            // rethrows.
            await Task.WhenAll(tasks);

            return true;
        }

        /// <summary>
        /// These thin wrappers pass entities to RecycleBin under the matching generic constraint:
        /// project-level (IProjectEntity) or reference-owned (IReferenceSubEntity).
        /// </summary>
        private void AddProjectEntityToRecycleBin<T>(T entity) where T : CitaviEntity, IProjectEntity<T>
        {
            _recycleBin.AddProjectEntity(entity);
        }

        private Task AddProjectEntityToRecycleBinAsync<T>(T entity) where T : CitaviEntity, IProjectEntity<T>
        {
            return _recycleBin.AddProjectEntityAsync(entity);
        }

        private void AddProjectEntityRangeToRecycleBin<T>(IEnumerable<T> entities) where T : CitaviEntity, IProjectEntity<T>
        {
            _recycleBin.AddProjectEntityRange(entities);
        }

        private Task AddProjectEntitityRangeToRecycleBinAsync<T>(IEnumerable<T> entities) where T : CitaviEntity, IProjectEntity<T>
        {
            return _recycleBin.AddProjectEntityRangeAsync(entities);
        }

        private void AddReferenceSubEntityToRecycleBin<T>(T entity) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            _recycleBin.AddReferenceSubEntity(entity);
        }

        private Task AddReferenceSubEntityToRecycleBinAsync<T>(T entity) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return _recycleBin.AddReferenceSubEntityAsync(entity);
        }

        private void AddReferenceSubEntityRangeToRecycleBin<T>(IEnumerable<T> entities) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            _recycleBin.AddReferenceSubEntityRange(entities);
        }

        private Task AddReferenceSubEntityRangeToRecycleBinAsync<T>(IEnumerable<T> entities) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return _recycleBin.AddReferenceSubEntityRangeAsync(entities);
        }

        /// <summary>
        /// Overload that deletes the items by their ids.
        /// </summary>
        public Task DeleteRecycleBinItemsAsync(IEnumerable<RecycleBinItem> items, CancellationToken cancellationToken = default)
        {
            return DeleteRecycleBinItemsAsync(items.Select(i => i.Id), cancellationToken);
        }

        /// <summary>
        /// Requires read-write permission; otherwise it throws InvalidOperationException. Desktop
        /// databases delete the ids one at a time on a single connection from the persistence
        /// manager. Cloud projects send the whole id list in one DeleteRecycleBinItems call. Any
        /// other project type falls through and nothing happens. The in-memory bin is never touched
        /// here.
        /// </summary>
        public async Task DeleteRecycleBinItemsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken = default)
        {
            if (_project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
            {
                throw new InvalidOperationException("Not allowed");
            }

            switch (_project.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                    {
                        using DbConnection connection = await _project.PersistenceManager.CreateAndOpenConnectionAsync(cancellationToken);
                        // This method opens no transaction around the loop. If a deletion fails
                        // midway, the ids deleted before it stay deleted.
                        foreach (var id in ids)
                        {
                            await _storage.DeleteRecycleBinItemByIdAsync(id, connection, cancellationToken);
                        }
                        break;
                    }
                case ProjectType.DesktopCloud:
                    {
                        await _project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.PostToCitaviApiAsJsonAsync("DeleteRecycleBinItems", ids);
                        break;
                    }
            }
        }

        /// <summary>
        /// Searches only the in-memory bin, not storage. It returns null when no item has the id,
        /// and SingleOrDefault throws if more than one does.
        /// </summary>
        public RecycleBinItem GetUncommitedItemById(Guid id)
        {
            return _recycleBin.SingleOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// Returns the stored items of one entity type. SQLite uses the project connection string.
        /// SQL Server builds its connection string from SqlServerProjectInfo, using
        /// PasswordHandling.VerificationToken for the password. Cloud projects fetch JSON from
        /// GetRecycleBinInfos.
        /// </summary>
        public async Task<IEnumerable<RecycleBinItem>> LoadRecycleBinInfosAsync(RecycleBinEntityType entityType, CancellationToken cancellationToken)
        {
            switch (_project.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                    {
                        using var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(_project.DesktopProjectConfiguration.ConnectionString, cancellationToken);
                        return await _storage.LoadInfoAsync(connection, entityType, cancellationToken);
                    }

                case ProjectType.DesktopSqlServer:
                    {
                        var sqlServerConnectionSB = new CitaviSqlConnectionStringBuilder(_project.DesktopProjectConfiguration.SqlServerProjectInfo.ConnectionString);
                        using var connection = await GarretraSqlConnection.CreateAndOpenAsync(sqlServerConnectionSB.ToString(false, PasswordHandling.VerificationToken), cancellationToken);
                        return await _storage.LoadInfoAsync(connection, entityType, cancellationToken);
                    }

                case ProjectType.DesktopCloud:
                    {
                        var response = await _project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.GetFromCitaviApiAsync($"GetRecycleBinInfos?entityType={entityType}", cancellationToken);
                        var json = await response.Content.ReadAsStringAsync();
                        // An empty response body means no items. RecycleBinVersion is left
                        // unchanged in that case.
                        if (string.IsNullOrEmpty(json))
                        {
                            return Enumerable.Empty<RecycleBinItem>();
                        }
                        var json_object = JObject.Parse(json);
                        // The cloud response is an object with RecycleBinVersion and Items. The
                        // stored version is sent back by a later cloud RestoreAsync, and the
                        // server answers VersionConstraint when it no longer matches.
                        _storage.RecycleBinVersion = ((JToken)json_object).SelectToken("RecycleBinVersion").Value<int>();
                        return JsonConvert.DeserializeObject<IEnumerable<RecycleBinItem>>(((JToken)json_object).SelectToken("Items").ToString());
                    }
            }

            // Reached only for project types not handled above.
            throw new InvalidOperationException("Recyclebin not supported");
        }

        /// <summary>
        /// Handlers receive the batch size and the limit. If no handler is attached, the result is
        /// whatever Ignore holds on a freshly built args object.
        /// </summary>
        protected virtual bool OnMaxRecycleBinCapacityExceeded(int itemsCount, object owner)
        {
            var e = new MaxRecycleBinCapacityExceededEventArgs(itemsCount, MaximumRangeAllowed, owner);
            MaxRecycleBinCapacityExceeded?.Invoke(this, e);
            return e.Ignore;
        }

        /// <summary>
        /// Same pattern as the capacity event: the caller continues only if Ignore is true after
        /// the handlers run.
        /// </summary>
        protected virtual bool OnContainsUnsavedEntities(object owner)
        {
            var e = new ContainsUnsavedEntititesEventArgs(owner);
            ContainsUnsavedEntities?.Invoke(this, e);
            return e.Ignore;
        }

        /// <summary>
        /// Removes the item from the in-memory bin only. Stored items are deleted through
        /// DeleteRecycleBinItemsAsync.
        /// </summary>
        public void Remove(RecycleBinItem item)
        {
            _recycleBin.RemoveInternal(item);
        }

        public void RemoveRange(IEnumerable<RecycleBinItem> items)
        {
            _recycleBin.RemoveRangeInternal(items);
        }

        /// <summary>
        /// Removes the given items from storage and returns entities rebuilt from their stored
        /// data, using the project argument to rebuild them. Requires read-write permission. A null
        /// or empty list returns null, not an empty list. Cloud projects restore on the server, so
        /// for them the returned list is empty and callers must look the entities up in the project
        /// afterwards.
        /// </summary>
        public async Task<IEnumerable<CitaviEntity>> RestoreAsync(IEnumerable<RecycleBinItem> recycleBinItems, Project project = null, CancellationToken cancellationToken = default)
        {
            if (_project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
            {
                throw new InvalidOperationException("Not allowed");
            }

            if (recycleBinItems == null || !recycleBinItems.Any())
            {
                return null;
            }

            var _restoredEntities = new List<CitaviEntity>();
            // Stays null on the cloud path. On the desktop paths it maps each restored item id to
            // its serialized entity and entity type.
            Dictionary<Guid, (string entity, RecycleBinEntityType entityType)> compressedData = null;
            switch (_project.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                    {
                        try
                        {
                            // The Serializable scope makes the constraint write, the read and the
                            // deletes commit together or not at all.
                            using (var ts = GarretraTransaction.CreateTransactionScope(DatabaseType.Sqlite, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Serializable))
                            {

                                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(_project.DesktopProjectConfiguration.ConnectionString, cancellationToken))
                                {
                                    // The constraint row is written first. The catch below maps
                                    // any SQLiteException whose message names
                                    // RecycleBinConstraint.Version, from any step in the try, to
                                    // RecycleBinVersionConstraintException.
                                    await _storage.WriteConstraintAsync(connection, cancellationToken);
                                    // Only ids returned here are deleted and rebuilt, so a
                                    // requested item with no stored data is skipped rather than
                                    // raising an error.
                                    compressedData = await _storage.GetCompressedEntityDataAsync(connection, recycleBinItems.Select(i => (i.Id, i.ParentId)), cancellationToken);
                                    foreach (var entity in compressedData)
                                    {
                                        await _storage.DeleteRecycleBinItemByIdAsync(entity.Key, connection, cancellationToken);
                                    }
                                }

                                ts.Complete();
                            }

                            // Incremented only after the scope has been completed and disposed, so
                            // a restore that throws before this point leaves the local version
                            // unchanged.
                            _storage.RecycleBinVersion++;
                        }
                        catch (SQLiteException e) when (e.Message.Contains("RecycleBinConstraint.Version"))
                        {
                            throw new RecycleBinVersionConstraintException();
                        }
                        break;
                    }
                case ProjectType.DesktopSqlServer:
                    {
                        try
                        {
                            // Same steps as SQLite, but under Snapshot isolation. The connection
                            // string comes from DesktopProjectConfiguration.ConnectionString, and
                            // a SqlException naming PK_RecycleBinConstraint becomes the version
                            // exception.
                            using (var ts = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLServer, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Snapshot))
                            {
                                var sqlServerConnectionSB = new CitaviSqlConnectionStringBuilder(_project.DesktopProjectConfiguration.ConnectionString);
                                using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(sqlServerConnectionSB.ToString(false, PasswordHandling.VerificationToken), cancellationToken))
                                {
                                    await _storage.WriteConstraintAsync(connection, cancellationToken);
                                    compressedData = await _storage.GetCompressedEntityDataAsync(connection, recycleBinItems.Select(i => (i.Id, i.ParentId)), cancellationToken);
                                    foreach (var entity in compressedData)
                                    {
                                        await _storage.DeleteRecycleBinItemByIdAsync(entity.Key, connection, cancellationToken);
                                    }
                                }

                                ts.Complete();
                            }
                            _storage.RecycleBinVersion++;
                        }
                        catch (SqlException e) when (e.Message.Contains("PK_RecycleBinConstraint"))
                        {
                            throw new RecycleBinVersionConstraintException();
                        }
                        break;
                    }
                case ProjectType.DesktopCloud:
                    {
                        // The server receives the item id and parent id pairs together with the
                        // current RecycleBinVersion. The VersionConstraint and ItemNotFound result
                        // states throw, and any other state is treated as success.
                        var webJob = new CitaviWebJob(_project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "RestoreRecycleBinItems");
                        var result = await webJob.RunAsync(new Dictionary<string, string>
                        {
                            { "RecycleBinInfoIds", JsonConvert.SerializeObject(recycleBinItems.Select(i => (i.Id, i.ParentId))) },
                            { nameof(_storage.RecycleBinVersion), _storage.RecycleBinVersion.ToString() }
                        }, cancellationToken);
                        switch (result["RecycleBinRestoreResultState"].ParseEnum<RecycleBinRestoreResultCode>())
                        {
                            case RecycleBinRestoreResultCode.VersionConstraint:
                                {
                                    throw new RecycleBinVersionConstraintException();
                                }
                            case RecycleBinRestoreResultCode.ItemNotFound:
                                {
                                    throw new RecycleBinItemNotFoundException();
                                }
                        }
                        // Adopts the server's version, then waits 500 ms before the forced
                        // multi-user save below.
                        _storage.RecycleBinVersion = Convert.ToInt64(result["RecycleBinVersion"]);
                        await Task.Delay(500);

                        // Force sync project after retstore
                        await _project.SaveAsync(new DesktopDatabaseSaveOptions { ForceMultiUserUpdate = true }, cancellationToken);

                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException("Recyclebin not supported");
                    }
            }

            // Each entity is rebuilt from its serialized form. The dictionary's enumeration order
            // sets the order of the returned list.
            if (compressedData != null && compressedData.Any())
            {
                foreach (var entity in compressedData)
                {
                    _restoredEntities.Add(RecycleBinItem.GetEntity(project, entity.Value.entity, entity.Value.entityType));
                }
            }

            return _restoredEntities;
        }

        /// <summary>
        /// Checks for existing Reference to restore relation to
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public async Task<IEnumerable<ICitaviEntity>> RestoreAndAddToProjectAsync(IEnumerable<RecycleBinItem> recycleBinItems, Project project, CancellationToken cancellationToken = default)
        {
            // A null project throws before anything is restored. RestoreAsync runs first and
            // removes the items from storage, so any failure after this point does not put them
            // back.
            if (project == null) throw new ArgumentNullException(nameof(project));
            var entities = new List<ICitaviEntity>();
            var restoredItems = await RestoreAsync(recycleBinItems, project, cancellationToken);
            // After RestoreAsync's forced save, cloud entities already exist in the project. They
            // are found by item id, and ids that are not found are skipped.
            if (project.ProjectType == ProjectType.DesktopCloud)
            {
                var restoredEntities = new List<ICitaviEntity>();
                foreach (var recycleBinItem in recycleBinItems)
                {
                    var restoredEntity = project.FindId(recycleBinItem.Id);
                    if (restoredEntity != null)
                    {
                        restoredEntities.Add(restoredEntity);
                    }
                }
                return restoredEntities;
            }

            // Reached on the desktop paths. An empty input, which RestoreAsync answers with null,
            // also ends here with an empty list.
            if (restoredItems == null || !restoredItems.Any())
            {
                return entities;
            }

            // Snapshot of the project's data-contract links. It is assigned back to _project
            // before each add and narrowed after each add.
            var _dataContractEntityLinks = _project.DataContractEntityLinks;
            // Only the first restored entity decides which collections are suspended. Entities of
            // other types in the same batch are added without suspension.
            var recycleBinEntityType = restoredItems.First().GetRecycleBinEntityType();
            var quotationCollections = new List<ReferenceQuotationCollection>();
            var locationCollections = new List<ReferenceLocationCollection>();
            var taskCollections = new List<ReferenceReferenceTaskCollection>();

            switch (recycleBinEntityType)
            {
                case RecycleBinEntityType.Reference:
                    project.References.SuspendNotification();
                    break;
                case RecycleBinEntityType.KnowledgeItem:
                    project.Thoughts.SuspendNotification();
                    project.AllKnowledgeItems.SuspendNotification();
                    break;
                case RecycleBinEntityType.Location:
                    project.AllLocations.SuspendNotification();
                    break;
                case RecycleBinEntityType.TaskItem:
                    project.Tasks.SuspendNotification();
                    break;
            }

            try
            {
                // Make sure References are first
                foreach (var entity in restoredItems.OrderByDescending(i => i is Reference))
                {
                    // Restore EntityLinks (StandardField relations, etc.)

                    var recycleBinInfo = recycleBinItems.SingleOrDefault(i => i.Id == entity.Id);

                    // Each add sees the links left by earlier iterations, so a link drops out once
                    // both of its ends have been restored.
                    _project.DataContractEntityLinks = _dataContractEntityLinks;

                    switch (entity)
                    {
                        case Reference reference:
                        {
                            // Descending order on a bool puts true first, so every Reference is
                            // added before any sub-entity. That lets a sub-entity restored in the
                            // same batch as its reference find it through FindId below.
                            entities.Add(_project.References.Add(reference));
                            break;
                        }
                        case Location location:
                            {
                                Reference parent = null;
                                if (recycleBinInfo != null)
                                {
                                    // ParentId.Value throws InvalidOperationException when the
                                    // item has no parent id. The lookup goes through this
                                    // manager's project, while unparented items and placeholders
                                    // are added to the project argument.
                                    parent = _project.References.FindId(recycleBinInfo.ParentId.Value);
                                }

                                // With no parent found, the location is placed under a new
                                // placeholder reference titled DummyReferenceTitle. The
                                // placeholder, not the location, is what enters the returned list.
                                if (parent == null)
                                {
                                    var dummyReference = new Reference(project);
                                    dummyReference.Title = DummyReferenceTitle;
                                    dummyReference.Locations.Add(location);
                                    entities.Add(project.References.Add(dummyReference));
                                }
                                else
                                {
                                    // The back-reference is set before the add. The parent's
                                    // collection is suspended and recorded so the finally block
                                    // can resume it.
                                    location._reference = parent;
                                    locationCollections.Add(parent.Locations);
                                    parent.Locations.SuspendNotification();
                                    entities.Add(parent.Locations.Add(location));
                                }
                                break;
                            }
                        case KnowledgeItem knowledgeItem when knowledgeItem.Reference == null:
                        {
                            // Knowledge items without a reference are added to Thoughts.
                            entities.Add(project.Thoughts.Add(knowledgeItem));
                            break;
                        }

                        case KnowledgeItem knowledgeItem:
                        {
                            Reference parent = null;
                            if (recycleBinInfo != null)
                            {
                                parent = _project.References.FindId(recycleBinInfo.ParentId.Value);
                            }

                            if (parent == null)
                            {
                                // Create a new dummy reference
                                var dummyReference = new Reference(project);
                                dummyReference.Title = DummyReferenceTitle;
                                dummyReference.Quotations.Add(knowledgeItem);
                                entities.Add(project.References.Add(dummyReference));
                            }
                            else
                            {
                                // Relation exsists
                                knowledgeItem._reference = parent;
                                // Same pattern as locations, using the parent's Quotations
                                // collection.
                                quotationCollections.Add(parent.Quotations);
                                parent.Quotations.SuspendNotification();
                                entities.Add(parent.Quotations.Add(knowledgeItem));
                            }
                            break;
                        }

                        case TaskItem taskItem when taskItem.Reference == null:
                        {
                            // Tasks without a reference are added to project.Tasks.
                            entities.Add(project.Tasks.Add(taskItem));
                            break;
                        }

                        case TaskItem taskItem:
                            {
                                // Find relation
                                Reference parent = null;
                                if (recycleBinInfo != null)
                                {
                                    parent = _project.References.FindId(recycleBinInfo.ParentId.Value);
                                }

                                // If not found create a new dummy reference
                                if (parent == null)
                                {
                                    var dummyReference = new Reference(project);
                                    dummyReference.Title = DummyReferenceTitle;
                                    dummyReference.Tasks.Add(taskItem);
                                    entities.Add(project.References.Add(dummyReference));
                                }
                                else
                                {
                                    // Relation exsists
                                    taskItem._reference = parent;
                                    // Same pattern as locations, using the parent's Tasks
                                    // collection.
                                    taskCollections.Add(parent.Tasks);
                                    parent.Tasks.SuspendNotification();
                                    entities.Add(parent.Tasks.Add(taskItem));
                                }
                                break;
                            }
                    }

                    // A link is removed once both its source and its target id resolve in the
                    // project. Links missing either id, or pointing at an entity not yet present,
                    // are kept for later iterations.
                    if (_dataContractEntityLinks != null)
                    {
                        // Remove data contract entities that are restored
                        _dataContractEntityLinks = _dataContractEntityLinks
                            .Where(i => !i._dataContractSourceId.HasValue || project.FindId(i._dataContractSourceId.Value) == null || !i._dataContractTargetId.HasValue || project.FindId(i._dataContractTargetId.Value) == null)
                            .ToList();
                    }
                }
            }
            finally
            {
                // Resumes the collections suspended before the loop and every parent collection
                // recorded during it, even when an add threw.
                switch (recycleBinEntityType)
                {
                    case RecycleBinEntityType.Reference:
                        project.References.ResumeNotification(true);
                        break;
                    case RecycleBinEntityType.KnowledgeItem:
                        project.Thoughts.ResumeNotification(true);
                        project.AllKnowledgeItems.ResumeNotification(true);
                        quotationCollections.ForEach(i => i.ResumeNotification(true));
                        break;
                    case RecycleBinEntityType.Location:
                        project.AllLocations.ResumeNotification(true);
                        locationCollections.ForEach(i => i.ResumeNotification(true));
                        break;
                    case RecycleBinEntityType.TaskItem:
                        project.Tasks.ResumeNotification(true);
                        taskCollections.ForEach(i => i.ResumeNotification(true));
                        break;
                }
            }

            // After reattaching, change-map entries for loaded persons, keywords, groups,
            // libraries and publishers are marked unchanged.
            CleanChangemap<Person>(project, project.LoadBucket.Persons);
            CleanChangemap<Keyword>(project, project.LoadBucket.Keywords);
            CleanChangemap<Group>(project, project.LoadBucket.Groups);
            CleanChangemap<Library>(project, project.LoadBucket.Libraries);
            CleanChangemap<Publisher>(project, project.LoadBucket.Publishers);

            return entities;
        }

        /// <summary>
        /// Marks as unchanged every change-map entry of type T whose Id appears in
        /// collectionToCheck. The entries are first copied to a list, so TrackAsUnchanged runs
        /// while the loop walks that copy rather than the change map. The Any check scans
        /// collectionToCheck once per entry, so the cost grows with the size of both.
        /// </summary>
        private void CleanChangemap<T>(Project project, IEnumerable<CitaviEntity> collectionToCheck) where T : CitaviEntity
        {
            var persistenceManagerEntities = project.PersistenceManager.ChangeMap.Where(i => i.Key is T).ToList();
            foreach (var personEntity in persistenceManagerEntities)
            {
                var personEntityCasted = personEntity.Key as CitaviEntity;
                if (collectionToCheck.Any(i => i.Id == personEntityCasted.Id))
                {
                    project.PersistenceManager.TrackAsUnchanged(personEntityCasted);
                }
            }
        }
        #endregion
    }
}
