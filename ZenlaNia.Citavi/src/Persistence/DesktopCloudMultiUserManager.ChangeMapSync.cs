/*
 * Applies a remote change map to the local project one entity group at a time, and reconciles a
 * tree of sync categories with the local categories. SynchronizeCitaviEntityChangesAsync<T> is the
 * entry point: it runs the inserted, modified and deleted passes in that order, each gated by the
 * map's HasChanges flags and EntityGroups, and saves the project after each step. Every pass keeps
 * the map entries whose key is a T, finds the remote copy by Id and the local copy from
 * GetCurrentEntityFromServer, and mostly acts only when their EntityVersion values differ. The
 * SampleCategory and TopicAvailableSamples entities get a "DeletedByUser" DataBag marker instead
 * of a plain deletion. The Fix*Categories methods edit the shared allSyncCategories list and root
 * tree, and all of them return at once during a restore change-map sync.
 */
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure;
using ZenlaNia.Cloud;
using ZenlaNia.Cloud.Security;
using ZenlaNia.Cloud.Transaction;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shared.Cache;
using ZenlaNia.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence {
	internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
    {
		/// <summary>
		/// For every Reference key in the map, reads the server copy, the realtime client id and
		/// the remote copy, and logs each. An entry is skipped when the remote copy is missing, the
		/// local copy is null, or both have the same EntityVersion. The loop only reads and logs.
		/// </summary>
		protected async Task ApplyInsertedReferenceChanges(ChangeMap remoteChangeMap, ChangeMapSyncOptions options)
		{
			// Pairs each map entry with its key cast to Reference. The as-cast yields null for
			// keys of other types, and the where clause drops those.
			var q =
				from map in remoteChangeMap.ToList()
				let e = map.Key as Reference
				where e != null
				select new
				{
					pair = map,
					citaviEntity = e
				};

			// Materialised once, so the count check and the loop work on the same snapshot of the
			// map.
			var insertedReferences = q.ToList();
			if (insertedReferences.Count == 0)
			{
				return;
			}

			foreach (var pair in insertedReferences)
			{
				Logger.Debug($"Start applying .../{pair.citaviEntity.Id}");
				// Null when the server has no entity with this Id or the entity found is not a
				// Reference.
				var local = Project.PersistenceManager.GetCurrentEntityFromServer(pair.citaviEntity.Id) as Reference;

				var client = Project.PersistenceManager.GetAblyRealtimeClient();
				if (client is not null)
				{
					Logger.Debug("Has ably client.");
				}
				else
				{
					Logger.Debug("Ably client is null");
				}
				// With no client, the null-conditional leaves clientId null and the log shows an
				// empty name.
				var clientId = client?.whoami().ClientId;
				Logger.Debug($"Entity is from {clientId}");
				// Takes the first remote Reference with a matching Id. If an Id appears more than
				// once, later copies are never used here.
				var remote = remoteChangeMap.ToEntities<Reference>().FirstOrDefault(x => x.Id == pair.citaviEntity.Id);
				if (remote is not null)
				{
					Logger.Debug("Has remote entity");
				}
				else
				{
					Logger.Debug("No remote entity");
					continue;
				}
				if (local is null)
				{
					Logger.Debug($"Local entity is null");
					continue;
				}

				// Equal versions mean the local copy already matches the remote one.
				if (local.EntityVersion == remote.EntityVersion)
				{
					Logger.Debug($"Local version == remote version : {local.EntityVersion}");
					continue;
				}
			}
		}

		/// <summary>
		/// Applies the inserted entity changes.
		/// </summary>
		/// <param name="remoteChangeMap">The remote change map.</param>
		/// <param name="options">The options.</param>
		protected async Task ApplyInsertedEntityGroupChanges<T>(ChangeMap remoteChangeMap, ChangeMapSyncOptions options) where T : CitaviEntity
      {
			// With a debugger attached, yields for 10 ms before working. Otherwise the method runs
			// synchronously up to the first merge await.
			if (Debugger.IsAttached)
			{
				await Task.Delay(10);
			}
			// Keeps only map keys that are a T. The whole entry is kept alongside, so its state
			// flags stay reachable later through pair.pair.Value.Key.
			var q =
              from pair in remoteChangeMap.ToList()
              let citaviEntity = pair.Key as T
              where citaviEntity != null
              select new
              {
                  pair,
                  citaviEntity
              };

            var insertedEntities = q.ToList();
            if(insertedEntities.Count == 0)
            {
                return;
            }
            // Finds Ids listed more than once. For example, Ids A, A, B give one group, and the
            // log reads "Found 1 duplicated entities. A (2)". Duplicates are not removed: each is
            // processed again against the same first remote match.
            var groupedInsertedEntities = insertedEntities.GroupBy(pair => pair.citaviEntity.Id).Where(g => g.Count() > 1);
            if(groupedInsertedEntities.Count() > 0)
            {
                Logger.Warn($"Found {groupedInsertedEntities.Count()} duplicated entities. {string.Join("; ", groupedInsertedEntities.Select(g => $"{g.Key} ({g.Count()})"))}");
            }

            foreach (var pair in insertedEntities)
            {
                // Entries with no T of the same Id in the map are skipped.
                var remote = remoteChangeMap.ToEntities<T>().FirstOrDefault(e => e.Id == pair.citaviEntity.Id);
                if(remote == null)
                {
                    continue;
                }

                // The merge branch needs a server copy of type T whose EntityVersion differs from
                // the remote one. Local v3 with remote v4 merges. With v4 on both sides, control
                // falls to the deletion check below, which acts only if the entry is flagged
                // Deleted.
                if (Project.PersistenceManager.GetCurrentEntityFromServer(pair.citaviEntity.Id) is T local && local.EntityVersion != remote.EntityVersion)
                {
					var client = Project.PersistenceManager.GetAblyRealtimeClient();
					if (client is not null)
					{
						Logger.Debug($"Has ably client, vers is {local.EntityVersion}");
					}
					else
					{
						Logger.Debug($"No Ably client, vers is {local.EntityVersion}");
					}

					try
					{
						// The merge result decides the next step. A merged entity that is still
						// alive is merged into the persistence manager. A deleted one is detached,
						// and the callback disposes both the local and the merged instance.
						var result = await local.GetMergeAsyncResult(remote).ConfigureAwait(false);
						var mergedEntity = result.CastTo<T>().MergedEntity;
						if (!mergedEntity.IsDeleted)
						{
							// References go through only when the persistence manager is the
							// concrete PersistenceManager. After merging, the current entity is
							// fetched again and its IsProvisional flag is cleared. Other types
							// merge through the interface directly.
							if (mergedEntity is Reference)
							{
								if (Project.PersistenceManager is PersistenceManager pm)
								{
									pm.MergeAndProcessEntity(result);
									var m = await Project.PersistenceManager.GetCurrentEntityAsync(mergedEntity.Id);
									if (m is not null)
									{
										m.IsProvisional = false;
										Logger.Debug($"{m} is provisional {m.IsProvisional}");
									}
								}
							}
							else
							{
								Project.PersistenceManager.MergeAndProcessEntity(result);
							}
						}
						else
						{
							Project.PersistenceManager.ActiveEntityManager.DetachEntity(mergedEntity, () => { local.Dispose(); mergedEntity.Dispose(); });
						}
					}
					catch (Exception ex)
					{

						// Any merge failure is logged with the local version and swallowed, so the
						// loop goes on with the next entry.
						Logger.Error($"Error from ably while local {local} vers is {local.EntityVersion}", ex);
					}
                }
                else if (pair.pair.Value.Key.HasFlag(EntityState.Deleted))
                {
                    // The sample category is not removed. Instead, its DataBag gets
                    // "SummaryFieldAvailableSamples" set to "DeletedByUser". The if chain creates
                    // a missing bag, creates a missing list, overwrites the first existing entry
                    // with that key, or appends a new entry.
                    if (pair.citaviEntity.Id == CitaviSampleProject.SampleCategory.Id) // Summary Field available Samples
                    {
                        if (pair.citaviEntity.DataBag == null)
                            pair.citaviEntity.DataBag = new DataBag { KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" } } };
                        else if (pair.citaviEntity.DataBag.KeyValuePairs == null)
                            pair.citaviEntity.DataBag.KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" } };
                        else if (pair.citaviEntity.DataBag.KeyValuePairs.FirstOrDefault(kvp => kvp.Key == "SummaryFieldAvailableSamples") is KeyValuePair kvp)
                            kvp.Value = "DeletedByUser";
                        else
                            pair.citaviEntity.DataBag.KeyValuePairs.Add(new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" });

                        // The marked bag is also assigned to SummaryFieldAvailableSamples, which
                        // is saved before the category itself.
                        CitaviSampleProject.SummaryFieldAvailableSamples.DataBag = pair.citaviEntity.DataBag;

                        Project.PersistenceManager.SaveEntity(CitaviSampleProject.SummaryFieldAvailableSamples);

                        // ModifiedBy holds ClientInformation only for this save. The finally block
                        // puts the old value back even when SaveEntity throws.
                        var oldModifiedBy = pair.citaviEntity.ModifiedBy;
                        try
                        {
                            pair.citaviEntity.ModifiedBy = ClientInformation.ToString();
                            Project.PersistenceManager.SaveEntity(pair.citaviEntity);
                        }
                        finally
                        {
                            pair.citaviEntity.ModifiedBy = oldModifiedBy;
                        }
                    }
                    else if (pair.citaviEntity.Id == CitaviSampleProject.TopicAvailableSamples.Id) // Topics available Samples
                    {
                        // Same marker steps under the key "TopicAvailableSamples". Here the bag is
                        // copied to CitaviSampleProject.TopicAvailableSamples, the very entity
                        // whose Id matched.
                        if (pair.citaviEntity.DataBag == null)
                            pair.citaviEntity.DataBag = new DataBag { KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" } } };
                        else if (pair.citaviEntity.DataBag.KeyValuePairs == null)
                            pair.citaviEntity.DataBag.KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" } };
                        else if (pair.citaviEntity.DataBag.KeyValuePairs.FirstOrDefault(kvp => kvp.Key == "TopicAvailableSamples") is KeyValuePair kvp)
                            kvp.Value = "DeletedByUser";
                        else
                            pair.citaviEntity.DataBag.KeyValuePairs.Add(new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" });

                        CitaviSampleProject.TopicAvailableSamples.DataBag = pair.citaviEntity.DataBag;

                        Project.PersistenceManager.SaveEntity(CitaviSampleProject.TopicAvailableSamples);

                        var oldModifiedBy = pair.citaviEntity.ModifiedBy;
                        try
                        {
                            pair.citaviEntity.ModifiedBy = ClientInformation.ToString();
                            Project.PersistenceManager.SaveEntity(pair.citaviEntity);
                        }
                        finally
                        {
                            pair.citaviEntity.ModifiedBy = oldModifiedBy;
                        }
                    }
                    else
                    {
                        // Any other deleted entry is looked up in the entity provider by resource
                        // name and Id, using the remote copy's EntityType. A hit is merged with an
                        // EntityChange of Deleted, which overrides local edits.
                        if (Project.PersistenceManager.ActiveEntityManager.EntityProvider.getEntityByKey(EntityQuery.getResourceName(remote.EntityType), remote.Id) is CitaviEntity citaviEntity)
                        {
                            Logger.Info($"Applying entity '{pair.citaviEntity.Id}' of type '{typeof(T).Name}'. Bypassing local change and overriding with remote entity.");
                            Project.PersistenceManager.ActiveEntityManager.MergeEntity(citaviEntity, new JObject { { nameof(IntelliMatchResult.EntityChange), EntityChange.FromEntityState(EntityState.Deleted) } });
                        }
                        else
                        {
                            Logger.Warn($"Applying entity '{pair.citaviEntity.Id}' of type '{typeof(T).Name}' failed. No local entity found. Bypassing merge.");
                            // With no local entity to merge into, the local provider's pending
                            // changes are rejected instead.
                            Project.PersistenceManager.ActiveEntityManager.LocalProvider.rejectChanges();                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same selection, remote lookup and version test as the inserted pass, but only the merge
        /// branch. There is no Reference special case and no action when the versions match.
        /// </summary>
        protected async Task ApplyUpdatedEntityGroupChanges<T>(ChangeMap remoteChangeMap, ChangeMapSyncOptions options) where T : CitaviEntity
        {
			// Same debugger-only 10 ms yield as the inserted pass.
			if (Debugger.IsAttached)
			{
				await Task.Delay(10);
			}
			var q =
              from pair in remoteChangeMap.ToList()
              let citaviEntity = pair.Key as T
              where citaviEntity != null
              select new
              {
                  pair,
                  citaviEntity
              };

            var updatedEntities = q.ToList();
            if (updatedEntities.Count == 0)
            {
                return;
            }

            foreach (var pair in updatedEntities)
            {
                
                // Entries without a remote T of the same Id are skipped on the next line.
                var remote = remoteChangeMap.ToEntities<T>().FirstOrDefault(e => e.Id == pair.citaviEntity.Id);

                if(remote == null)
                {
                    continue;
                }

                // Merges only when the server copy is a T and its version differs from the remote
                // one.
                if (Project.PersistenceManager.GetCurrentEntityFromServer(pair.citaviEntity.Id) is T local && local.EntityVersion != remote.EntityVersion)
                {
					var client = Project.PersistenceManager.GetAblyRealtimeClient();
					if (client is not null)
					{
						Logger.Debug($"Has ably client, vers is {local.EntityVersion}");
					}
					else
					{
						Logger.Debug($"No Ably client, vers is {local.EntityVersion}");
					}
					try
					{
						// A live merged entity is processed. A deleted one is detached, and its
						// disposal of both instances runs in the callback.
						var result = await local.GetMergeAsyncResult(remote).ConfigureAwait(false);
						var mergedEntity = result.CastTo<T>().MergedEntity;
						if (!mergedEntity.IsDeleted)
						{
							
							Project.PersistenceManager.MergeAndProcessEntity(result);
						}
						else
						{
							Project.PersistenceManager.ActiveEntityManager.DetachEntity(mergedEntity, () => { local.Dispose(); mergedEntity.Dispose(); });
						}
					}
					catch(Exception ex)
					{
						// Errors are logged and swallowed, so later entries are still applied.
						Logger.Error($"Error from ably while local {local} vers is {local.EntityVersion}", ex);
					}
                }
            }
        }

        /// <summary>
        /// Applies the deleted entity changes.
        /// </summary>
        /// <param name="remoteChangeMap">The remote change map.</param>
        /// <param name="options">The options.</param>
        protected async Task ApplyDeletedEntityGroupChanges<T>(ChangeMap remoteChangeMap, ChangeMapSyncOptions options) where T : CitaviEntity
        {
			// Same debugger-only delay as the other passes.
			if (Debugger.IsAttached)
			{
				await Task.Delay(10);
			}
			// Keeps map keys of type T, each with its entry.
			var q =
              from pair in remoteChangeMap.ToList()
              let citaviEntity = pair.Key as T
              where citaviEntity != null
              select new
              {
                  pair,
                  citaviEntity
              };

            var deletedEntities = q.ToList();
            if (deletedEntities.Count == 0)
            {
                return;
            }

            foreach (var pair in deletedEntities)
            {
                // First remote T with this Id. Entries without one are skipped.
                var remote = remoteChangeMap.ToEntities<T>().FirstOrDefault(e => e.Id == pair.citaviEntity.Id);
                if(remote == null)
                {
                    continue;
                }
				// Acts only when the server copy exists and its version differs. Entries with
				// equal versions are left untouched.
				if (Project.PersistenceManager.GetCurrentEntityFromServer(pair.citaviEntity.Id) is T local && local.EntityVersion != remote.EntityVersion)
                {
					// Deleting the sample category becomes the "SummaryFieldAvailableSamples"
					// marker. The steps match the inserted pass, but they are applied to the
					// server copy rather than the map key.
					if (local is Category c && c.Id == CitaviSampleProject.SampleCategory.Id)
					{
						if (c.DataBag == null)
							c.DataBag = new DataBag { KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" } } };
						else if (c.DataBag.KeyValuePairs == null)
							c.DataBag.KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" } };
						else if (c.DataBag.KeyValuePairs.FirstOrDefault(kvp => kvp.Key == "SummaryFieldAvailableSamples") is KeyValuePair kvp)
							kvp.Value = "DeletedByUser";
						else
							c.DataBag.KeyValuePairs.Add(new KeyValuePair { Key = "SummaryFieldAvailableSamples", Value = "DeletedByUser" });

						CitaviSampleProject.SummaryFieldAvailableSamples.DataBag = c.DataBag;

						Project.PersistenceManager.SaveEntity(CitaviSampleProject.SummaryFieldAvailableSamples);

						var oldModifiedBy = c.ModifiedBy;
						try
						{
							c.ModifiedBy = ClientInformation.ToString();
							Project.PersistenceManager.SaveEntity(c);
						}
						finally
						{
							c.ModifiedBy = oldModifiedBy;
						}
					}
					else if (local is Category cat && cat.Id == CitaviSampleProject.TopicAvailableSamples.Id) // Topics available Samples
					{
						// Topic sample category: same marker steps with the key
						// "TopicAvailableSamples", copied to
						// CitaviSampleProject.TopicAvailableSamples.
						if (cat.DataBag == null)
							cat.DataBag = new DataBag { KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" } } };
						else if (cat.DataBag.KeyValuePairs == null)
							cat.DataBag.KeyValuePairs = new List<KeyValuePair> { new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" } };
						else if (cat.DataBag.KeyValuePairs.FirstOrDefault(kvp => kvp.Key == "TopicAvailableSamples") is KeyValuePair kvp)
							kvp.Value = "DeletedByUser";
						else
							cat.DataBag.KeyValuePairs.Add(new KeyValuePair { Key = "TopicAvailableSamples", Value = "DeletedByUser" });

						CitaviSampleProject.TopicAvailableSamples.DataBag = cat.DataBag;

						Project.PersistenceManager.SaveEntity(CitaviSampleProject.TopicAvailableSamples);

						var oldModifiedBy = cat.ModifiedBy;
						try
						{
							cat.ModifiedBy = ClientInformation.ToString();
							Project.PersistenceManager.SaveEntity(cat);
						}
						finally
						{
							cat.ModifiedBy = oldModifiedBy;
						}
					}
					else
					{
						// Every other entity is merged as Deleted, replacing whatever the local
						// copy holds.
						Logger.Info($"Applying entity '{pair.citaviEntity.Id}' of type '{typeof(T).Name}'. Bypassing local change and overriding with remote entity.");
						Project.PersistenceManager.ActiveEntityManager.MergeEntity(local, new JObject { { nameof(IntelliMatchResult.EntityChange), EntityChange.FromEntityState(EntityState.Deleted) } });
					}
                }

            }
        }

        /// <summary>
        /// Synchronizes the citavi entity changes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="remoteChangeMap">The remote change map.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        protected override async Task SynchronizeCitaviEntityChangesAsync<T>(ChangeMap remoteChangeMap, ChangeMapSyncOptions options)
        {
            // Runs the three passes for one entity type.
            SyncLogger.Debug($"Syncing entity group '{typeof(T).Name}'.");
            try
            {
				// HasChanges is a flag set, so Added|Modified passes this test too. The map must
				// also list typeof(T) among its EntityGroups.
				if ((remoteChangeMap.HasChanges & EntityState.Added) == EntityState.Added && remoteChangeMap.EntityGroups.Contains(typeof(T)))
                {
					
					SyncLogger.Info($"Applying INSERTED changes of '{typeof(T).Name}'.");
					await ApplyInsertedEntityGroupChanges<T>(remoteChangeMap, options).ConfigureAwait(false);
                }

                // SaveProject(true) runs after every pass, whether or not that pass ran. The order
                // is inserted, save, modified, save, deleted, save.
                Project.PersistenceManager.SaveProject(true);

                if ((remoteChangeMap.HasChanges & EntityState.Modified) == EntityState.Modified && remoteChangeMap.EntityGroups.Contains(typeof(T)))
                {
                    SyncLogger.Info($"Applying MODIFIED changes of '{typeof(T).Name}'.");
                    await ApplyUpdatedEntityGroupChanges<T>(remoteChangeMap, options).ConfigureAwait(false);
                }

                Project.PersistenceManager.SaveProject(true);

                if ((remoteChangeMap.HasChanges & EntityState.Deleted) == EntityState.Deleted && remoteChangeMap.EntityGroups.Contains(typeof(T)))
                { 
                    SyncLogger.Info($"Applying DELETED changes of '{typeof(T).Name}'.");
                    await ApplyDeletedEntityGroupChanges<T>(remoteChangeMap, options).ConfigureAwait(false);
                }

                Project.PersistenceManager.SaveProject(true);
            }
            catch(Exception ex)
            {
                // An exception from any pass or save skips the remaining steps for this T. It is
                // logged and not rethrown, and the finish message is still written.
                SyncLogger.Error($"Exception while syncing of entity group '{typeof(T).Name}'", ex);
            }
            SyncLogger.Debug($"Finished syncing entity group '{typeof(T).Name}'.");
        }

        /// <summary>
        /// Fixes the repositioned categories.
        /// </summary>
        protected override void FixRepositionedCategories()
        {
            // During a restore change-map sync the sync tree is left as it is.
            if (Project.PersistenceManager.RestoreManager.IsRestoreChangeMapSync)
                return;

            // Non-root sync categories whose ExistingCategory no longer appears in
            // Project.AllCategories (the left join yields null) and whose Id is locally flagged
            // Deleted. They are ordered by Level, then by IndexDynamic(false).
            var conflictingCategories = (from sc in allSyncCategories
                                           where !sc.IsRoot
                                           join e in Project.AllCategories on sc.ExistingCategory equals e into j
                                           from subCat in j.DefaultIfEmpty()
                                           where subCat == null && Project.PersistenceManager.GetEntityState(sc.Id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) == true
                                           orderby sc.Level, sc.IndexDynamic(false)
                                           select sc).ToList();

            // Each orphan is unlinked from its parent and from allSyncCategories. Its own
            // Categories list is kept, and the next query reads it.
            foreach (var orphan in conflictingCategories)
            {
                orphan.Parent.Categories.Remove(orphan);
                orphan.Parent = null;

                allSyncCategories.Remove(orphan);
            }

            // Find all children of the removed categories that could be repositioned.
            var repostionedCategories = (from sc in conflictingCategories
                                         where sc.HasCategories
                                         from child in sc.Categories
                                         let index = child.ExistingCategory is not null ?  child.ExistingCategory.Index : -1
                                         orderby index
                                         select child).ToList();

            foreach (var child in repostionedCategories)
            {
                // Only children whose Level reads -1 are placed again. Any others are not moved
                // here.
                if (child.Level == -1)
                {
                    if (child.ExistingCategory is null)
                    {
                        // It is a root category.
                        root.Categories.Add(child);
                        child.Parent = root;
                    }
                    else
                    {
                        // It is a child of a subcategory. Find parent!
                        var parent = child.ExistingCategory.Parent == Project ? root : allSyncCategories.Where(sc => sc.Id == child.ExistingCategory.ParentCategory.Id).First();
                        // Math.Min clamps the position. For example, Index 5 under a parent with 3
                        // children inserts at 3, the end.
                        parent.Categories.Insert(Math.Min(child.ExistingCategory.Index, parent.Categories.Count), child);
                        child.Parent = parent;
                    }
                    // Flags the child so later steps can tell it was moved.
                    child.IsRepositioned = true;
                }
            }
        }

        /// <summary>
        /// Fixes the deleted categories.
        /// </summary>
        protected override void FixDeletedCategories()
        {
            // Skipped during a restore change-map sync.
            if (Project.PersistenceManager.RestoreManager.IsRestoreChangeMapSync)
                return;

            // Local categories with no sync counterpart that are not flagged Added locally. A null
            // entity state also counts as not Added, because the test is != true. They are ordered
            // by Level and Index.
            var deletedRemotelyCategories =
                (from s in Project.AllCategories
                 join e in allSyncCategories on s equals e.ExistingCategory into j
                 from c in j.DefaultIfEmpty()
                 where c == null && Project.PersistenceManager.GetEntityState(s)?.HasFlag(Breeze.ContextProvider.EntityState.Added) != true
                 orderby s.Level, s.Index
                 select s).ToList();

            foreach (var category in deletedRemotelyCategories)
            {
                // A placeholder node standing for a category the remote side no longer has. It
                // points at the local category and is named "DeletedRemotely".
                var sync = new SyncCategory
                {
                    ExistingCategory = category,
                    Id = category.Id,
                    IsDeletedRemotely = true,
                    Name = "DeletedRemotely"
                };

                // Root categories go under root. Others go under the sync category with the
                // parent's Id, and First throws if that is missing. Since placeholders are added
                // to allSyncCategories as the loop runs, an earlier one can serve as parent for a
                // later one.
                var parent = category.IsRootCategory ? root : allSyncCategories.Where(sc => sc.Id == category.ParentCategory.Id).First();
                sync.Parent = parent;

                // The insert position is clamped to the parent's current child count.
                parent.Categories.Insert(Math.Min(category.Index, parent.Categories.Count), sync);
                allSyncCategories.Add(sync);
            }
        }

        /// <summary>
        /// Fixes the added categories.
        /// </summary>
        protected override void FixAddedCategories()
        {
            if (Project.PersistenceManager.RestoreManager.IsRestoreChangeMapSync)
                return;

            // The counterpart of the query above: unmatched local categories whose entity state
            // has the Added flag.
            var addedLocallyCategories =
                (from s in Project.AllCategories
                 join e in allSyncCategories on s equals e.ExistingCategory into j
                 from c in j.DefaultIfEmpty()
                 where c == null && Project.PersistenceManager.GetEntityState(s)?.HasFlag(Breeze.ContextProvider.EntityState.Added) == true
                 orderby s.Level, s.Index
                 select s).ToList();

            foreach (var category in addedLocallyCategories)
            {
                // Parent lookup as for remote deletions. First throws when the parent's Id is not
                // among the sync categories.
                var parent = category.IsRootCategory ? root : allSyncCategories.Where(sc => sc.Id == category.ParentCategory.Id).First();

                var sync = new SyncCategory
                {
                    ExistingCategory = category,
                    Id = category.Id,
                    IsAddedLocally = true,
                    Name = category.Name,
                    Parent = parent
                };

                // Inserted at its local Index, clamped to the child count, and registered in
                // allSyncCategories so later categories in the loop can find it as a parent.
                parent.Categories.Insert(Math.Min(category.Index, parent.Categories.Count), sync);
                allSyncCategories.Add(sync);
            }
        }
	}
}
