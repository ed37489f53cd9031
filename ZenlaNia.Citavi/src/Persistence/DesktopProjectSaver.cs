using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	internal abstract class DesktopProjectSaver : ProjectSaver
	{
		#region Fields

		private int _saveRetryCounter;

		#endregion Fields

		#region Constructors

		public DesktopProjectSaver(Project project) : base(project)
		{
		}

		#endregion Constructors

		#region Properties 

		public bool CanSaveProjectSettings => Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

		public bool CanSaveProjectUserSettings
		{
			get
			{
				switch (Project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						return Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write;
					case ProjectType.DesktopSqlServer:
						// On SQL Server, Read permission is enough to save user settings. SQLite
						// needs Write.
						return (Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write) ||
							   (Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Read);
					default:
						return true;
				}
			}
		}

		public DesktopDatabaseSaveOptions SaveOptions { get; set; } = new DesktopDatabaseSaveOptions();

		protected int LiveMapCheckCount { get; private set; }

		public SaveActionType PerformedSaveActions { get; protected set; }

		#endregion Properties 

		#region Abstract Properties 

		protected abstract DesktopMultiUserManager MultiUserManager { get; }

		#endregion Abstract Properties 

		#region Methods 

		protected abstract void FillChangeMapFromLiveMap();

		/// <summary>
		/// Replaces edits to category parent and index with whole CategoryCategory rows. A Deleted
		/// row comes first, then an Added row for each child. With
		/// IsCategoryHierarchyUpdateRequired set, the whole tree is rewritten. Otherwise only the
		/// children of parents touched by an add, a delete or a move are rewritten.
		/// </summary>
		protected void ConsolidateCategories()
		{
			if (!ChangeMapUtility.IsCategoryHierarchyDirty(SaveMap))
				return;
			var categories = ChangeMapUtility.OfKeyType<Category>(SaveMap).ToList();
			var modifiedCategories = categories.Where(item => item.EntityChange.EntityState == EntityState.Modified).ToList();
			if (Project.PersistenceManager.IsCategoryHierarchyUpdateRequired)
			{
				foreach (var modifiedCategory in modifiedCategories)
				{
					// If this is a root category, the parent was already written during initialization.
					// It can not be removed from the change map at that stage.
					if (modifiedCategory.EntityChange.OriginalValuesMap.ContainsKey(CategoryPropertyId.Name.ToString()))
					{
						modifiedCategory.EntityChange.OriginalValuesMap.Remove(CategoryPropertyId.ParentCategory.ToString());
						modifiedCategory.EntityChange.OriginalValuesMap.Remove(CategoryPropertyId.Index.ToString());
						modifiedCategory.EntityChange.OriginalValuesMap.Remove("OriginalCategoryParent");
					}
					else
						SaveMap.Remove(modifiedCategory.Entity);
				}
				foreach (var item in ChangeMapUtility.OfKeyType<Category>(ChangesetMap).ToList())
					ChangesetMap.Remove(item.Entity);
				// Every Category entry in ChangesetMap is replaced by one new placeholder Added
				// category, which marks the hierarchy change in the changeset.
				ChangesetMap.Add(new Category(Project, Guid.NewGuid(), false), new EntityChange(EntityState.Added));
				var dummyChange = new EntityChange(EntityState.Deleted);
				// The "*" key on a Deleted CategoryCategory stands for the whole table. The
				// partial branch below keys the delete by ParentCategoryID instead.
				dummyChange.OriginalValuesMap.Add("*", null);
				SaveMap.Add(new CategoryCategory(), dummyChange);
				// The Project itself is included as a parent, so root categories get rows with
				// ParentCategoryID Guid.Empty.
				var categoryCategories = ((ICategoryHierarchyParent[])[.. Project.AllCategories.Where(category => category.HasChildren), Project])
					.SelectMany(parent => parent.Categories, (parent, child) => new { parent, child });
				foreach (var item in categoryCategories)
				{
					var categoryCategory = new CategoryCategory
					{
						ParentCategoryID = (item.parent is Project) ? Guid.Empty : ((Category)item.parent).Id,
						SubcategoryID = item.child.Id,
						Index = item.child.Index
					};
					SaveMap.Add(categoryCategory, new EntityChange(EntityState.Added));
				}
			}
			else
			{
				// Distinct keeps a parent from being deleted and re-added twice. For example,
				// moving a category from A to B adds both A (the original parent) and B (the new
				// one). Unbound parents are skipped.
				var dirtyParents =
					categories.Where(item => item.EntityChange.EntityState == EntityState.Added).Select(item => item.Entity.Parent)
						.Concat(categories.Where(item => item.EntityChange.EntityState == EntityState.Deleted && item.Entity.Parent.IsBound).Select(item => item.Entity.Parent))
						.Concat(modifiedCategories.Where(category => category.EntityChange.OriginalValuesMap.ContainsKey("OriginalCategoryParent")).Select(item => new { item, originalParent = (ICategoryHierarchyParent)item.EntityChange.OriginalValuesMap["OriginalCategoryParent"] }).Where(a => a.originalParent.IsBound).Select(a => a.originalParent))
						.Concat(modifiedCategories.Where(item => item.EntityChange.OriginalValuesMap.ContainsKey(CategoryPropertyId.ParentCategory.ToString()) && item.Entity.Parent.IsBound).Select(item => item.Entity.Parent))
						.Concat(modifiedCategories.Where(item => item.EntityChange.OriginalValuesMap.ContainsKey(CategoryPropertyId.Index.ToString()) && item.Entity.Parent.IsBound).Select(item => item.Entity.Parent))
					.Distinct().ToList();
				foreach (var modifiedCategory in modifiedCategories)
				{
					// If this is a root category, the parent was already written during initialization.
					// It can not be removed from the change map at that stage.
					if (modifiedCategory.EntityChange.OriginalValuesMap.ContainsKey(CategoryPropertyId.Name.ToString()))
					{
						modifiedCategory.EntityChange.OriginalValuesMap.Remove(CategoryPropertyId.ParentCategory.ToString());
						modifiedCategory.EntityChange.OriginalValuesMap.Remove(CategoryPropertyId.Index.ToString());
						modifiedCategory.EntityChange.OriginalValuesMap.Remove("OriginalCategoryParent");
					}
					else
						SaveMap.Remove(modifiedCategory.Entity);
					// The indexer throws KeyNotFoundException if a modified category from SaveMap
					// has no entry in ChangesetMap.
					ChangesetMap[modifiedCategory.Entity].OriginalValuesMap.Remove("OriginalCategoryParent");
				}
				foreach (var dirtyParent in dirtyParents)
				{
					var categoryCategory = new CategoryCategory { ParentCategoryID = dirtyParent == dirtyParent.Project ? Guid.Empty : ((Category)dirtyParent).Id };
					var dummyChange = new EntityChange(EntityState.Deleted);
					dummyChange.OriginalValuesMap.Add(CategoryCategoryTableFieldId.ParentCategoryID.ToString(), null);
					SaveMap.Add(categoryCategory, dummyChange);
				}
				var dictChildParent = dirtyParents.SelectMany(parent => parent.Categories, (parent, category) => new {parent, category});
				foreach (var item in dictChildParent)
				{
					var categoryCategory = new CategoryCategory
					{
						ParentCategoryID = item.category.IsRootCategory ? Guid.Empty : item.category.ParentCategory.Id,
						SubcategoryID = item.category.Id,
						Index = item.category.Index
					};
					SaveMap.Add(categoryCategory, new EntityChange(EntityState.Added));
				}
			}
		}

		public async Task SaveAsync(CancellationToken cancellationToken)
		{
			var retry = true;
			while (retry)
			{
				// ChangeMapSemaphore is held for the whole attempt. Every exit path must release
				// it exactly once. The ProjectLockedException path releases it before breaking out.
				await Project.PersistenceManager.ChangeMapSemaphore.WaitAsync();

				var changesetMismatchExceptionOccurred = false;
				try
				{
					cancellationToken.ThrowIfCancellationRequested();

					if (SaveOptions == null)
						SaveOptions = new DesktopDatabaseSaveOptions();

					lock (Project.PersistenceManager.LiveMapLockingObj)
					{
						// Reset is a special signal to reset "established" values for other relevant fields.
						// We need to reset some values here (such as ReferencesOrderedList3), otherwise the reference
						// might end up in the right sub locations without the user getting that the reference changed.
						// The ChangeMap will consolidate these changes and remove duplicates.
						foreach (var pair in Project.PersistenceManager.LiveMap.Where(pair => pair.Value.EntityState == EntityState.Modified && pair.Value.OriginalValuesMap.ContainsKey("Reset")))
						{
							pair.Value.OriginalValuesMap.Clear();

							foreach (var descriptor in CitaviPropertyDescriptor.GetPropertyDescriptorsInternal(pair.Key.GetType()).Where(item => item.SetModifiedOnReset))
								EntityChangeUtility.SetDirty(pair.Value, descriptor.PropertyEnum);
						}

						// Remove duplicate FilteredReference instances.
						Project.PersistenceManager.ConsolidateFilteredReferences();
						// The priorities might clash with existing entities
						// and should be consolidated to avoid exceptions during importing.
						Project.PersistenceManager.ConsolidateQuotationIndices();
						// The priorities might clash with existing entities
						// and should be consolidated to avoid exceptions during importing.
						Project.PersistenceManager.ConsolidateLibraryPriorities();
						// The ImportGroup might clash with existing entities
						// and should be consolidated to avoid exceptions during importing.
						Project.PersistenceManager.ConsolidateImportGroups();
						// Keyed entities have a Key in Name, Surname and possibly Surname later on.
						// In order to use the existing ones instead of adding duplicates,
						// we need to consolidate them in live map.
						Project.PersistenceManager.ConsolidateKeyedEntities<Library>();
						Project.PersistenceManager.ConsolidateKeyedEntities<Periodical>();
						Project.PersistenceManager.ConsolidateKeyedEntities<Person>();
						Project.PersistenceManager.ConsolidateKeyedEntities<SeriesTitle>();

						// Modified entries without any changed values need not be saved.
						foreach (var key in Project.PersistenceManager.LiveMap.Where(item => item.Value.EntityState == EntityState.Modified && !item.Value.OriginalValuesMap.Any()).Select(item => item.Key).ToList())
							Project.PersistenceManager.LiveMap.Remove(key);

						// Check if any Added+... instances of an entity have been added to LiveMap at the same time (while displaying the save dialog)
						// EF/Breeze will throw during ContextProvider.SaveChangesAsync when a detached EF object has multiple instances with the same Guid.
						// Replacing instances during save also replaces the Reference of query results, etc. which can cause lost changed property values.
						// Hence, after saving all current changes (above) we need to fetch new Detached instances
						// that have been added to LiveMap.
						Project.PersistenceManager.UpdateDetachedEntities();

						// KIs are first committed without any reference to categories or subjects. This has to be done in a second run.
						Project.PersistenceManager.ConsolidateKnowledgeItemCategories();

						FillChangeMapFromLiveMap();

						foreach (var pair in Project.PersistenceManager.ChangeMap)
							Project.PersistenceManager.LiveMap.Remove(pair.Key);

						// Throw an exception, if LiveMap has been modified.
						// These new changes will remain in the LiveMap and will be saved in the next save iteration.
						// Right now, there might be a saving conflict because entities have changed while preparing the ChangeMap.
						LiveMapCheckCount = Project.PersistenceManager.LiveMap.Count();
					}

					// IsSaveRetry forces SaveChangesAsync even with an empty ChangeMap, because a
					// failed attempt may have left work on the server that still needs to finish.
					if (Project.PersistenceManager.ChangeMap.Any() || Project.PersistenceManager.IsSaveRetry)
					{
						// Throw if this project exceeds the free edition limits.
						if (Project.DesktopProjectConfiguration.LicensingType == ProjectLicensingType.Free && Project.References.Count > 100)
							throw new FreeLicenseLimitationExceededException(Project.ProjectType);

						Project.OnSaving(Project.PersistenceManager.ChangeMap);
						await SaveChangesAsync(cancellationToken);
						Project.PersistenceManager.IsCategoryHierarchyUpdateRequired = false;
						PerformedSaveActions |= SaveActionType.SavedChanges;
					}
					else if (SaveOptions.ForceMultiUserUpdate)
					{
						await UpdateMultiUserChangesAsync(cancellationToken);
						Project.PersistenceManager.IsCategoryHierarchyUpdateRequired = false;
						PerformedSaveActions |= SaveActionType.MultiUserUpdate;
					}

					// OnSaved runs only when SaveChangesAsync left entries in ChangeMap. Clearing
					// it afterwards keeps a later ResetChangeMapToLiveMap from re-adding saved
					// changes.
					if (Project.PersistenceManager.ChangeMap.Any())
					{
						Project.OnSaved(Project.PersistenceManager.ChangeMap);
						Project.PersistenceManager.ChangeMap.Clear();
					}

					await SaveSettingsAsync(cancellationToken);

					retry = false;
					Project.PersistenceManager.ChangeMapSemaphore.Release();
				}
				catch (Exception x) when (x is OperationCanceledException || x is TaskCanceledException || x is FreeLicenseLimitationExceededException)
				{
					try
					{
						ResetChangeMapToLiveMap();
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}
					// Throw the exception to indicate to the caller that the save operation was aborted.
					throw;
				}
				catch (LiveMapModifiedWhileSavingException)
				{
					try
					{
						ResetChangeMapToLiveMap();
						continue;
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}
				}
				catch (ProjectLockedException)
				{
					try
					{
						ResetChangeMapToLiveMap();
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}
					// The method called before this has asked the user whether to force a takeover. The user has chosen not to do that so we cancel any further save.
					break;
				}
				catch (ChangesetMismatchException)
				{
					changesetMismatchExceptionOccurred = true;
				}
				catch (ZenlaNia.Azure.CitaviWebApiException x)
				{
					try
					{
						ResetChangeMapToLiveMap();
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}
					// OnSaveException decides whether to retry, using the attempt count so far.
					// _saveRetryCounter is never reset, so it counts every retry across this
					// saver's lifetime.
					OnSaveException(x, _saveRetryCounter, out retry);
					if (retry)
					{
						Project.PersistenceManager.IsSaveRetry = true;
						_saveRetryCounter++;
						continue;
					}
					else
						throw;
				}
				catch (Exception x)
				{
					try
					{
						ResetChangeMapToLiveMap();
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}
					// IsSaveRetry is cleared first, so it stays false unless OnSaveException asks
					// for another attempt.
					Project.PersistenceManager.IsSaveRetry = false;
					OnSaveException(x, _saveRetryCounter, out retry);
					if (retry)
					{
						Project.PersistenceManager.IsSaveRetry = true;
						_saveRetryCounter++;
						continue;
					}
					else
						throw;
				}

				// Handle exceptions that require to wait for a short moment and try again.
				if (changesetMismatchExceptionOccurred)
				{
					// Here we made a call to the db, that caused a ChangesetMismatchException.

					// We need to release the change map semaphore, otherwise LiveMap can not be updated from another running Citavi.
					// Also, we need to wait to make sure the other instance has updated its LiveMap too. This is necessary because there could
					// be multiple instances and one of them could potentially be slow updating its LiveMap.
					// If we don't do that, the new change that was pending when changesetID mismatch occured is put in LiveMap again.
					// If another instance is faster and then saves some changes, NEXT time when we try to save we will cause ANOTHER
					// changesetID mismatch. In order to solve this we wait before re-acquiring the semaphore.
					// Thus we can make sure that LiveMap indeed contains all changes and we don't cause a loop of mismatch exceptions.

					try
					{
						// The wait happens before the reset and release, so other instances have
						// time to update their LiveMap before this one re-reads it. Retrying
						// straight away could cause another changeset mismatch, and so a loop.
						await Task.Delay(5000);
						ResetChangeMapToLiveMap();
					}
					finally
					{
						Project.PersistenceManager.ChangeMapSemaphore.Release();
					}

					Project.PersistenceManager.IsSaveRetry = true;

					continue;
				}

				return;
			}
		}

		protected virtual async Task SaveSettingsAsync(CancellationToken cancellationToken)
		{
			// A null SaveOptions counts as Always. Project settings need the resolved Write
			// permission. User settings use the DbPermission rules in CanSaveProjectUserSettings.
			if ((SaveOptions?.UserSettingsHandling ?? UserSettingsSaveHandling.Always) == UserSettingsSaveHandling.Always)
			{
				if (this.CanSaveProjectSettings)
				{
					await this.Project.ProjectSettings.SaveAsync(cancellationToken);
					this.PerformedSaveActions |= SaveActionType.SavedProjectSettings;
				}
				if (this.CanSaveProjectUserSettings)
				{
					await this.Project.ProjectUserSettings.SaveAsync(cancellationToken);
					this.PerformedSaveActions |= SaveActionType.SavedProjectUserSettings;
				}
			}

		}

		protected abstract Task SaveChangesAsync(CancellationToken cancellationToken);

		protected abstract Task UpdateMultiUserChangesAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Merges ChangeMap back into LiveMap without overwriting newer edits. Newer Added,
		/// Deleted, Unchanged or Detached entries in LiveMap win. A Modified entry only takes
		/// original values for keys it does not already have, so the oldest original value is kept.
		/// A pending Added turns it back into Added.
		/// </summary>
		protected void ResetChangeMapToLiveMap()
		{
			if (Project.PersistenceManager.ChangeMap.Any())
			{
				lock (Project.PersistenceManager.LiveMapLockingObj)
				{
					var changeMap = Project.PersistenceManager.ChangeMap;
					var liveMap = Project.PersistenceManager.LiveMap;
					foreach (var pair in changeMap)
					{
						if (liveMap.TryGetValue(pair.Key, out var ec))
						{
							switch (ec.EntityState)
							{
								case EntityState.Unchanged:
								case EntityState.Detached:
								case EntityState.Added:
								case EntityState.Deleted:
									continue;
								case EntityState.Modified:
									switch (pair.Value.EntityState)
									{
										case EntityState.Deleted:
											continue;
										case EntityState.Added:
											ec.EntityState = EntityState.Added;
											continue;
										case EntityState.Modified:
											foreach (var originalValue in pair.Value.OriginalValuesMap)
											{
												if (!ec.OriginalValuesMap.ContainsKey(originalValue.Key))
													ec.OriginalValuesMap[originalValue.Key] = originalValue.Value;
											}
											continue;
										default:
											continue;
									}
								default:
									continue;
							}
						}
						// This is reached only when the key is not in LiveMap, because every
						// branch of the switch continues. So Add cannot hit a duplicate key.
						liveMap.TryAdd(pair.Key, pair.Value);
					}
				}
				Project.PersistenceManager.ChangeMap.Clear();
			}
		}

		internal abstract void OnSaveException(Exception x, int retryCounter, out bool retrySave);

		#endregion Methods 
	}
}
