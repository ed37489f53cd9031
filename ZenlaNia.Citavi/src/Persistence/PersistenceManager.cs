/*
 * Keeps a project's pending entity changes in a live map keyed by entity object, where each entry
 * holds a state made of Added, Modified, Deleted, Unchanged and Detached flags plus a map of
 * per-property original values. The Track methods write that map under LiveMapLockingObj. The
 * Consolidate methods add or rewrite entries in it, and GetEntityChange and GetEntityState read it
 * after the change map. Flags such as IsMultiUserSync live in CallContext2, so they follow the
 * logical call rather than the instance. While multi-user sync is on and no restore sync is
 * running, every Track method does nothing. The class also opens database connections by project
 * type, puts the schema name into SQL text, and compares changeset numbers.
 */
using Breeze.ContextProvider;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Pdf;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.Persistence
{
	internal class PersistenceManager
	{
		#region Constants
		internal const int BulkInsertThreshold = 100;
		#endregion //Constants

		#region Fields
		/// <summary>
		/// Built in the constructor with a back reference to this manager; GetEntityState(Guid) and
		/// every Track method read its restore-sync state.
		/// </summary>
		RestoreManager _restoreManager;
		/// <summary>
		/// Highest changeset number passed to UpdateLocalRepositoryCallback; it only ever
		/// increases.
		/// </summary>
		long _cloudChangeset;
		#endregion

		#region Properties
		/// <summary>
		/// Single-slot semaphore (initial 1, max 1), so at most one holder at a time; unlike a lock
		/// it can be awaited across async calls.
		/// </summary>
		internal SemaphoreSlim ChangeMapSemaphore { get; } = new(initialCount: 1, maxCount: 1);
		/// <summary>
		/// Consulted before the live map by both GetEntityChange and GetEntityState, so an entity's
		/// entry here wins over its live entry.
		/// </summary>
		Dictionary<object, EntityChange> _changeMap = new();

		/// <summary>
		/// Target of all Track methods. Single calls on it are thread-safe, but the
		/// check-then-write sequences in this class still run under LiveMapLockingObj.
		/// </summary>
		ConcurrentDictionary<object, EntityChange> _liveMap = new();
		internal object LiveMapLockingObj = new object();

		internal SemaphoreSlim SaveMapExtractorSemaphore { get; } = new(initialCount: 1, maxCount: 1);
		#endregion //Properties

		#region Constructors
		public PersistenceManager(Project project)
		{
			Project = project;
			_restoreManager = new RestoreManager(this);
		}
		#endregion //Constructors

		#region Properties
		/// <summary>
		/// Setting false stores null rather than false, and the getter tests "is true", so an unset
		/// slot and a cleared slot both read as false.
		/// </summary>
		internal bool AllowExistingKeys
		{
			get
			{
				return CallContext2.GetData("AllowExistingKeys") is true;
			}
			set
			{
				if (value) CallContext2.SetData("AllowExistingKeys", value);
				else CallContext2.SetData("AllowExistingKeys", null);
			}
		}

		/// <summary>
		/// The internal setter swaps the whole dictionary, so callers holding the old instance keep
		/// seeing the old entries.
		/// </summary>
		public Dictionary<object, EntityChange> ChangeMap
		{
			get { return _changeMap; }
			internal set { _changeMap = value; }
		}

		internal ChangesetManager ChangesetManager { get; set; }

		/// <summary>
		/// Local changeset number; UpdateLocalRepository compares it with the cloud number, and
		/// IsCategoryHierarchyInDatabaseDirtyAsync uses it as the lower bound of its query.
		/// </summary>
		public long Changeset { get; set; }

		/// <summary>
		/// The <see cref="DatabaseType"/> of the current project.
		/// </summary>
		internal DatabaseType DatabaseType
		{
			// Only the two desktop project types map to a database; any other type, DesktopCloud
			// included, throws.
			get
			{
				switch (Project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						return DatabaseType.Sqlite;
					case ProjectType.DesktopSqlServer:
						return DatabaseType.SqlServer;
					default:
						throw new ProjectTypeNotImplementedException();
				}
			}
		}

		internal bool IsSaveRetry { get; set; }

		internal bool IsSelectedEntitiesHaveRelationships { get; set; } = default;

		internal bool IsCategoryHierarchyUpdateRequired { get; set; } = default;

		/// <summary>
		/// Read by every Track method: while true, tracking is skipped unless
		/// RestoreManager.IsRestoreChangeMapSync is also true.
		/// </summary>
		internal bool IsMultiUserSync
		{
			get
			{
				return CallContext2.GetData("IsMultiUserSync") is true;
			}
			set
			{
				if (value) CallContext2.SetData("IsMultiUserSync", value);
				else CallContext2.SetData("IsMultiUserSync", null);
			}
		}

		internal bool IsMultiUserSyncMerge
		{
			get
			{
				return CallContext2.GetData("IsMultiUserSyncMerge") is true;
			}
			set
			{
				if (value) CallContext2.SetData("IsMultiUserSyncMerge", value);
				else CallContext2.SetData("IsMultiUserSyncMerge", null);
			}
		}

		public ConcurrentDictionary<object, EntityChange> LiveMap
		{
			get { return _liveMap; }
		}

		public Project Project { get; private set; }

		internal RestoreManager RestoreManager
		{
			get { return _restoreManager; }
		}

		/// <summary>
		/// True only when a newer cloud changeset has been reported, for example Changeset 10 and
		/// cloud 12 gives true, while 12 and 12 gives false.
		/// </summary>
		internal bool UpdateLocalRepository
		{
			get { return _cloudChangeset > Changeset; }
		}

		internal event EventHandler UpdateLocalRepositoryReceived;

		internal Func<IDictionary<object, EntityChange>> SaveMapExtractor { get; set; }

		internal string Schema
		{
			// SQLite returns an empty schema, which makes ReplaceSchema strip the "[Schema]."
			// prefix entirely.
			get
			{
				switch (Project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						return string.Empty;
					case ProjectType.DesktopSqlServer:
						return Project.DesktopProjectConfiguration.SqlServerProjectInfo.Schema;
					default:
						throw new ProjectTypeNotImplementedException();
				}
			}
		}
		#endregion //Properties

		#region Methods
		/// <summary>
		/// Frees filtered quotation collections that no one listens to and recounts the rest. For
		/// example, with 5 references holding an instantiated collection of which 2 have no
		/// handlers, those 2 are released and set to null, and the counter becomes 3. A zero
		/// counter skips the scan of all references.
		/// </summary>
		internal void ConsolidateFilteredReferences()
		{
			if (Project._references != null && Project._referencesWithInstantiatedQuotationsFilteredCount > 0)
			{
				var instantiatedQuotationsFilteredReferences = Project._references
					.Where(r => r._quotationsFiltered != null)
					.ToList();
				var notReferencedInstances = instantiatedQuotationsFilteredReferences
					.Where(item => item._quotationsFiltered.HasEventHandlersAttached is false)
					.ToList();
				foreach (var reference in notReferencedInstances)
				{
					reference._quotationsFiltered.ReleaseEvents();
					reference._quotationsFiltered = null;
				}

				Project._referencesWithInstantiatedQuotationsFilteredCount = instantiatedQuotationsFilteredReferences.Count - notReferencedInstances.Count;
			}
		}

		/// <summary>
		/// If the live map holds any library priority change, marks Priority as modified on every
		/// library, not only the changed ones. The lock is released before the loop because each
		/// TrackModified call takes it again.
		/// </summary>
		internal void ConsolidateLibraryPriorities()
		{
			lock (LiveMapLockingObj)
			{
				//Note: We check whether there are changes beforehand to prevent iterating over the library list.
				if (!ChangeMapUtility.HasLibraryPriorityChange(LiveMap)) return;
			}

			foreach (var library in Project.Libraries)
			{
				TrackModified(library, LibraryPropertyId.Priority);
			}
		}

		/// <summary>
		/// Removes empty import groups, turns on sorting, then trims the list to the
		/// ImportGroupCount setting.
		/// </summary>
		internal void ConsolidateImportGroups()
		{
			if (Project._importGroups is null) return;

			//Remove all empty import groups.
			Project._importGroups.RemoveAll(item => item.References.Any() is false);

			// Sorting must be on before the Skip below, because Skip keeps the first groups in the
			// sorted order. Notifications are suspended while the flag flips.
			if (Project._importGroups.AutoSort is false)
			{
				Project._importGroups.SuspendNotification();
				Project._importGroups.AutoSort = true;
				Project._importGroups.ResumeNotification(false, false);
			}

			//Remove import groups above the maximum import group count setting
			//Clean up the oldest import groups
			Project.ImportGroups.RemoveRange(Project._importGroups.Skip(Project.ProjectSettings.ImportGroupCount.Value));
		}

		/// <summary>
		/// Collects the names of T's key properties. For each modified T whose original values name
		/// any of them, it sets every key property's original value to null, adding entries that
		/// were absent. With key properties A and B and only A recorded, both A and B end up as
		/// null.
		/// </summary>
		internal void ConsolidateKeyedEntities<T>() where T : CitaviKeyedEntity
		{
			var keyedProperyDescriptors = CitaviPropertyDescriptor
				.GetPropertyDescriptors(typeof(T))
				.Where(propertyDescriptor => propertyDescriptor.IsPartOfKey)
				.Select(propertyDescriptor => propertyDescriptor.PropertyEnum.ToString())
				.ToList();

			//Remove keyed property changes if the key has been reset
			lock (LiveMapLockingObj)
			{
				foreach (var entityChange in ChangeMapUtility.OfKeyType<T>(LiveMap, EntityState.Modified))
				{
					if (entityChange.EntityChange.OriginalValuesMap.Keys.Join(
						inner: keyedProperyDescriptors,
						outerKeySelector: value => value,
						innerKeySelector: key => key,
						resultSelector: (value, key) => value).Any())
					{
						foreach (var key in keyedProperyDescriptors) entityChange.EntityChange.OriginalValuesMap[key] = null;
					}
				}
			}
		}

		/// <summary>
		/// For each reference whose knowledge items need a new quotation index, marks
		/// QuotationIndex as modified on those items. Because &amp;&amp; binds tighter than ||, an
		/// item qualifies when it has no entry at all, or when it is Modified without a recorded
		/// QuotationIndex. Added or Deleted items and items with a recorded index are left alone.
		/// </summary>
		internal void ConsolidateQuotationIndices()
		{
			lock (LiveMapLockingObj)
			{
				foreach (var quotationIndicesPair in ChangeMapUtility.GetReferencesAndQuotationWithQuotationIndexChange(LiveMap))
				{
					foreach (var knowledgeItem in quotationIndicesPair.Value)
					{
						var entityChange = ChangeMapUtility.GetEntityChange(LiveMap, knowledgeItem);

						//Only update the quotation index, if it has not been set by the user
						//In the latter case, the quotation index would not be contained in the original values map.
						if (entityChange is null || entityChange.EntityState == EntityState.Modified && entityChange.OriginalValuesMap.ContainsKey(nameof(KnowledgeItem.QuotationIndex)) is false)
						{
							TrackModified(knowledgeItem, KnowledgeItemPropertyId.QuotationIndex);
						}
					}
				}
			}
		}

		/// <summary>
		/// For knowledge items that are Added but not Detached, marks KnowledgeItems as modified on
		/// each of their categories and keywords. Other project types do nothing.
		/// </summary>
		internal void ConsolidateKnowledgeItemCategories()
		{
		    ///This consolidation creates an infinite loop on cloud projects,
		    ///because it triggers a KnowledgeItemCategory change.
			switch (Project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
					//Track knowledge items categories of all added knowledge items that are not detached.
					foreach (var knowledgeItem in ChangeMapUtility.OfKeyType<KnowledgeItem>(LiveMap)
						.Where(pair => pair.EntityChange.EntityState.HasFlag(EntityState.Added) && pair.EntityChange.EntityState.HasFlag(EntityState.Detached) is false)
						.Select(pair => pair.Entity))
					{
						foreach (var category in knowledgeItem.Categories) TrackModified(category, CategoryPropertyId.KnowledgeItems);
						foreach (var keyword in knowledgeItem.Keywords) TrackModified(keyword, KeywordPropertyId.KnowledgeItems);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Picks the connection by project type; the caller owns the opened connection and must
		/// dispose it. SQL Server uses the engine's connection string, not the project
		/// configuration's.
		/// </summary>
		internal async Task<DbConnection> CreateAndOpenConnectionAsync(CancellationToken cancellationToken)
		{
			switch (Project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					return await GarretraSQLiteConnection.CreateAndOpenAsync(Project.DesktopProjectConfiguration.SQLiteProjectInfo.ConnectionString, cancellationToken);

				case ProjectType.DesktopSqlServer:
					return await GarretraSqlConnection.CreateAndOpenAsync(Project.Engine.SqlServerInfo.ConnectionString, cancellationToken);

				default:
					throw new ProjectTypeNotImplementedException();
			}
		}

		/// <summary>
		/// Looks in the change map first and then the live map; a null entity or one in neither map
		/// yields null.
		/// </summary>
		internal EntityChange GetEntityChange(CitaviEntity entity)
		{
			if (entity is null) return null;
			if (ChangeMap.TryGetValue(entity, out var entityChange)) return entityChange;
			if (LiveMap.TryGetValue(entity, out entityChange)) return entityChange;
			return null;
		}

		internal EntityState? GetEntityState(CitaviEntity entity)
		{
			return GetEntityChange(entity)?.EntityState;
		}

		/// <summary>
		/// Same lookup by id: change map, then live map, and the restore map only while a restore
		/// change map sync is active.
		/// </summary>
		internal EntityState? GetEntityState(Guid id)
		{
			EntityChangePair<CitaviEntity> result;

			if ((result = ChangeMapUtility.GetEntityChange(ChangeMap, id)) != null)
				return result.EntityChange.EntityState;

			if ((result = ChangeMapUtility.GetEntityChange(LiveMap, id)) != null)
				return result.EntityChange.EntityState;

			if (RestoreManager.IsRestoreChangeMapSync)
				if (RestoreManager.RestoreMap.TryGetValue(id, out var r))
					return r.EntityState;

			return null;
		}

		/// <summary>
		/// Returns null instead of a task when no permission is resolved, so callers must check for
		/// null before awaiting.
		/// </summary>
		internal Task LoadAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			//Check if user can get access to project.
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved is ProjectPermissionResolved.None)
			{
				return null;
			}

			var loader = new DesktopProjectLoader(Project);
			return loader.LoadAsync(progress, cancellationToken);
		}

		/// <summary>
		/// Counts Category changeset rows newer than Changeset that are inserts, deletes, or
		/// updates whose UpdatedFields text contains "Parent" or "Index" as a substring. One update
		/// row listing Index gives a count of 1 and returns true. Any exception is sent to
		/// telemetry and yields false, the same answer as a clean database.
		/// </summary>
		internal async Task<bool> IsCategoryHierarchyInDatabaseDirtyAsync(CancellationToken cancellationToken)
		{
			try
			{
				using (var connection = await CreateAndOpenConnectionAsync(cancellationToken))
				using (var command = connection.CreateCommand())
				{
					command.CommandText = ReplaceSchema("select count(*) from [Schema].Changeset where [Number] > @ChangesetNumber and EntityName = 'Category' and (ChangeType = @Delete or ChangeType = @Insert or (ChangeType = @Update and (UpdatedFields like '%Parent%' or UpdatedFields like '%Index%')))");
					command.Parameters.Clear();
					command.AddParameterWithValue("@ChangesetNumber", Changeset);
					command.AddParameterWithValue("@Delete", DbOperation.Delete);
					command.AddParameterWithValue("@Insert", DbOperation.Insert);
					command.AddParameterWithValue("@Update", DbOperation.Update);
					var categoryChangesetCount = System.Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
					return categoryChangesetCount != 0;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			return false;
		}

		internal string ReplaceSchema(string commandText)
			=> ReplaceSchema(commandText, Schema);

		/// <summary>
		/// Static cache of quoted schema names shared by all instances, so each name is quoted only
		/// once.
		/// </summary>
		static Dictionary<string, string> SchemasQuoted = new();

		/// <summary>
		/// Replaces [Schema] string with value of <paramref name="schema"/> in the provided SQL script.
		/// </summary>
		/// <param name="commandText"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		internal static string ReplaceSchema(string commandText, string schema)
		{
			// The empty case removes "[Schema]." with its dot, turning "[Schema].Changeset" into
			// "Changeset". The other case replaces only "[Schema]" and keeps the dot.
			if (string.IsNullOrEmpty(schema))
				return commandText.Replace("[Schema].", string.Empty);

			if (SchemasQuoted.TryGetValue(schema, out var quotedSchema) is false)
			{
				quotedSchema = schema.QuoteName();
				SchemasQuoted[schema] = quotedSchema;
			}

			return commandText.Replace("[Schema]", quotedSchema);
		}

		/// <summary>
		/// A new entity gets an Added entry; an existing entry is switched to Added whatever its
		/// state was. A failed TryAdd is only reported to telemetry.
		/// </summary>
		public void TrackAdded(CitaviEntity entity)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			var added = EntityState.Added;
			lock (LiveMapLockingObj)
			{
				if (LiveMap.TryGetValue(entity, out var entityChange))
				{
					//In the restore scenario we must switch over the state completely
					//If we preserve potential modified state, we would lose the original
					//values of the entity which are required in order to delete
					//the new entry during a restore.
					entityChange.EntityState = added;
					return;
				}

				entityChange = new EntityChange(added);

				if (!LiveMap.TryAdd(entity, entityChange))
					Telemetry.TrackTrace("PersistenceManager.TrackAdded: LiveMap.TryAdd failed", SeverityLevel.Warning, ("entity", $"{entity.GetType().Name}: {entity.Id}"));
			}
		}

		/// <summary>
		/// A null or empty sequence returns at once; otherwise each entity goes through the
		/// single-entity overload.
		/// </summary>
		public void TrackAsUnchanged(IEnumerable<CitaviEntity> entities)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			if (entities is null || entities.Any() is false)
				return;

			foreach (var entity in entities)
				TrackAsUnchanged(entity);
		}

		/// <summary>
		/// Unchanged is represented by removing the entity's entry, not by storing an Unchanged
		/// state.
		/// </summary>
		public void TrackAsUnchanged(CitaviEntity entity)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			lock (LiveMapLockingObj)
				LiveMap.Remove(entity);
		}

		public void TrackDeleted(IEnumerable<CitaviEntity> entities)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			if (entities is null || entities.Any() is false)
				return;

			foreach (var entity in entities)
				TrackDeleted(entity);
		}

		/// <summary>
		/// An Added entry is dropped entirely. A Modified or Unchanged entry becomes Deleted on the
		/// same object, so its original values stay. A missing entry gets a fresh Deleted one. Any
		/// other existing entry is left as it is. Afterwards the property change is raised outside
		/// the lock.
		/// </summary>
		public void TrackDeleted(CitaviEntity entity)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			lock (LiveMapLockingObj)
			{
				if (LiveMap.TryGetValue(entity, out var entityChange))
				{
					if (entityChange.EntityState.HasFlag(EntityState.Added)) //Added can only occur in new projects
					{
						LiveMap.TryRemove(entity, out _);
					}
					else if (entityChange.EntityState.HasFlag(EntityState.Modified) || entityChange.EntityState.HasFlag(EntityState.Unchanged))
					{
						entityChange.EntityState = EntityState.Deleted;
					}
				}

				//In C# 9 it doesn't appear to be possible to use a pattern matching variable (the entityChange variable in this case) in a pattern combinator.
				// So it is not possible to write code like so: if (!LiveMap.TryGetValue(entity, out var entityChange) || entityChange.EntityState.HasFlag(EntityState.Deleted))
				// And thus as a well, it is also not possible to declare the entityChange variable above, like so: if (!LiveMap.TryGetValue(entity, out EntityChange entityChange) || entityChange.EntityState.HasFlag(EntityState.Deleted))
				else LiveMap[entity] = new EntityChange(EntityState.Deleted);
			}

			Project.RaiseEntityPropertyChanged(entity);
		}

		/// <summary>
		/// Without a property the change is recorded under the name "_Modified"; the enum overloads
		/// use the enum member's name.
		/// </summary>
		public void TrackModified(object entity) => TrackModified(entity, "_Modified", SetOriginalValueOption.SetToNull, null);
		public void TrackModified(object entity, Enum propertyId) => TrackModified(entity, propertyId.ToString(), SetOriginalValueOption.SetToNull, null);
		public void TrackModified(object entity, Enum propertyId, SetOriginalValueOption setOriginalValueOption, object originalValue) => TrackModified(entity, propertyId.ToString(), setOriginalValueOption, originalValue);
		public void TrackModified(object entity, Enum propertyId, SetOriginalValueOption setOriginalValueOption) => TrackModified(entity, propertyId.ToString(), setOriginalValueOption, null);
		public void TrackModified(object entity, string property) => TrackModified(entity, property, SetOriginalValueOption.SetToNull, null);

		/// <summary>
		/// Marks one property of an entity as modified and records its original value according to
		/// setOriginalValueOption.
		/// </summary>
		public void TrackModified(object entity, string property, SetOriginalValueOption setOriginalValueOption, object originalValue)
		{
			if (IsMultiUserSync && !RestoreManager.IsRestoreChangeMapSync)
				return;

			lock (LiveMapLockingObj)
			{
				EntityChange entityChange;

				// A join entry between a category or keyword and a knowledge item is added only
				// once per id pair. A later call for the same pair returns without recording any
				// property.
				if ((entity is KnowledgeItemCategory knowledgeItemCategory))
				{
					//Special handling is required for many-to-many relationships represented by KnowledgeItemCategory
					//There, the value is only set once, but it is never changed. Thus, it does not make sense to check the property here.
					if (ChangeMapUtility.OfKeyType<KnowledgeItemCategory>(LiveMap).FirstOrDefault(item => item.Entity.CategoryId == knowledgeItemCategory.CategoryId && item.Entity.KnowledgeItemId == knowledgeItemCategory.KnowledgeItemId) is not null)
						return;

					knowledgeItemCategory.Project = Project;
					entityChange = new EntityChange(EntityState.Modified);
					if (!LiveMap.TryAdd(knowledgeItemCategory, entityChange))
						Telemetry.TrackTrace("PersistenceManager.TrackModified: LiveMap.TryAdd failed", SeverityLevel.Warning, ("entity", $"{nameof(KnowledgeItemCategory)}: {nameof(KnowledgeItemCategory.CategoryId)}: {knowledgeItemCategory.CategoryId}, {nameof(KnowledgeItemCategory.KnowledgeItemId)}: {knowledgeItemCategory.KnowledgeItemId}"));
				}
				else if ((entity is KnowledgeItemKeyword knowledgeItemkeyword))
				{
					//Special handling is required for many-to-many relationships represented by KnowledgeItemKeyword
					//There, the value is only set once, but it is never changed. Thus, it does not make sense to check the property here.
					if (ChangeMapUtility.OfKeyType<KnowledgeItemKeyword>(LiveMap).FirstOrDefault(item => item.Entity.KeywordId == knowledgeItemkeyword.KeywordId && item.Entity.KnowledgeItemId == knowledgeItemkeyword.KnowledgeItemId) is not null)
						return;

					knowledgeItemkeyword.Project = Project;
					entityChange = new EntityChange(EntityState.Modified);
					if (!LiveMap.TryAdd(knowledgeItemkeyword, entityChange))
						Telemetry.TrackTrace("PersistenceManager.TrackModified: LiveMap.TryAdd failed", SeverityLevel.Warning, ("entity", $"{nameof(KnowledgeItemKeyword)}: {nameof(KnowledgeItemKeyword.KeywordId)}: {knowledgeItemkeyword.KeywordId}, {nameof(KnowledgeItemKeyword.KnowledgeItemId)}: {knowledgeItemkeyword.KnowledgeItemId}"));
				}
				else if (LiveMap.TryGetValue(entity, out entityChange))
				{
					// An Added entry stays Added, and nothing is recorded while its
					// original-values map is still empty. Deleted entries ignore the call.
					// Unchanged becomes Modified and keeps its Detached flag. A Modified entry
					// stays as it is.
					switch (entityChange.EntityState)
					{
						case EntityState.Added:
						case EntityState.Added | EntityState.Detached:
							if (entityChange._originalValuesMap is null || entityChange._originalValuesMap.Any() is false) return;
							break;

						case EntityState.Deleted:
						case EntityState.Deleted | EntityState.Detached:
							return;

						case EntityState.Unchanged:
							entityChange.EntityState = EntityState.Modified;
							break;

						case EntityState.Unchanged | EntityState.Detached:
							entityChange.EntityState = EntityState.Modified | EntityState.Detached;
							break;
					}
				}
				else
				{
					entityChange = new EntityChange(EntityState.Modified);
					if (!LiveMap.TryAdd(entity, entityChange))
						Telemetry.TrackTrace("PersistenceManager.TrackModified: LiveMap.TryAdd failed", SeverityLevel.Warning, ("entity", $"{entity.GetType().Name}: {(entity as CitaviEntity)?.Id}"));
				}

				// These category rules apply to every project type except cloud.
				if (Project.ProjectType is not ProjectType.DesktopCloud)
				{
					if (entity is Category && property.Equals(nameof(Category.Index), StringComparison.Ordinal) && entityChange.OriginalValuesMap.ContainsKey(nameof(Category.ParentCategory)))
						//In this case, we need to ignore the category change while keeping the parent change because the index change is a consequence of the parent change.
						return;
					else if (entity is Category && property.Equals(nameof(Category.ParentCategory), StringComparison.Ordinal))
						entityChange.OriginalValuesMap.RemoveAll(item => item.Key.Equals(nameof(Category.Index)));
				}

				// SetValueIfNotExistsOrNull keeps the first non-null original value: an edit that
				// records "A" followed by one passing "B" leaves "A". SetToNull, which is also the
				// default, overwrites any recorded value with null.
				switch (setOriginalValueOption)
				{
					case SetOriginalValueOption.SetValueIfNotExistsOrNull:
						if (entityChange.OriginalValuesMap.TryGetValue(property, out var outOriginalValue) && outOriginalValue is not null)
							break;
						entityChange.OriginalValuesMap[property] = originalValue;
						break;

					case SetOriginalValueOption.SetValue:
						entityChange.OriginalValuesMap[property] = originalValue;
						break;

					default:
					case SetOriginalValueOption.SetToNull:
						entityChange.OriginalValuesMap[property] = null;
						break;
				}
			}
		}

		/// <summary>
		/// Clears the live map and then marks every entity in each loaded collection as Added;
		/// collections still null are skipped. Because TrackAdded returns early during multi-user
		/// sync, the map may stay empty in that case.
		/// </summary>
		internal void TrackAllEntitiesAsInserted()
		{
			lock (LiveMap)
			{
				LiveMap.Clear();
			}

			//Inserts also include relations. Unfortunately we have to iterate over all entity enumerations.
			if (Project._allAnnotations is not null)
				foreach (var entity in Project._allAnnotations)
					TrackAdded(entity);

			if (Project._allCategories is not null)
				foreach (var entity in Project._allCategories)
					TrackAdded(entity);

			if (Project._allKnowledgeItems is not null)
				foreach (var entity in Project._allKnowledgeItems)
					TrackAdded(entity);

			if (Project._allLocations is not null)
				foreach (var entity in Project._allLocations)
					TrackAdded(entity);

			if (Project._allTaskItems is not null)
				foreach (var entity in Project._allTaskItems)
					TrackAdded(entity);

			if (Project._entityLinks is not null)
				foreach (var entity in Project._entityLinks)
					TrackAdded(entity);

			if (Project._keywords is not null)
				foreach (var entity in Project._keywords)
					TrackAdded(entity);

			if (Project._groups is not null)
				foreach (var entity in Project._groups)
					TrackAdded(entity);

			if (Project._importGroups is not null)
				foreach (var entity in Project._importGroups)
					TrackAdded(entity);

			if (Project._libraries is not null)
				foreach (var entity in Project._libraries)
					TrackAdded(entity);

			if (Project._periodicals is not null)
				foreach (var entity in Project._periodicals)
					TrackAdded(entity);

			if (Project._persons is not null)
				foreach (var entity in Project._persons)
					TrackAdded(entity);

			if (Project._publishers is not null)
				foreach (var entity in Project._publishers)
					TrackAdded(entity);

			if (Project._seriesTitles is not null)
				foreach (var entity in Project._seriesTitles)
					TrackAdded(entity);

			if (Project._references is not null)
				foreach (var entity in Project._references)
					TrackAdded(entity);
		}

		public static string TranslatePropertyName(ITableFieldDescriptor tableFieldDescriptor)
			=> TranslatePropertyName(tableFieldDescriptor.FieldName.ToString());

		/// <summary>
		/// Maps database field names to property names, for example "AbstractFormatted" to
		/// "AbstractHtml" and "PeriodicalID" to "Periodical"; any other name is returned unchanged.
		/// </summary>
		public static string TranslatePropertyName(string propertyName)
		{
			switch (propertyName)
			{
				//Database fields that are different from ShortProperty Names:
				case "AbstractFormatted":
				case "TableOfContentsFormatted":
				case "EvaluationFormatted":
				case "TextFormatted":
					return propertyName.Replace("Formatted", "Html");

				case "PeriodicalID":
					return nameof(Reference.Periodical);

				case "SeriesTitleID":
					return nameof(Reference.SeriesTitle);

				default:
					return propertyName;
			}
		}

		/// <summary>
		/// Brings each detachable entry's Detached flag in line with the entity. A detached entity
		/// that is Deleted loses the flag, any other detached entity gains it, and an attached
		/// entity loses it. ToList takes a snapshot so the states can be changed while looping.
		/// </summary>
		internal void UpdateDetachedEntities()
		{
			lock (LiveMapLockingObj)
			{
				foreach (var entityChange in ChangeMapUtility.OfKeyType<IDetachable>(LiveMap).Select(entityChange => entityChange).ToList())
				{
					if (entityChange.Entity.IsDetached())
					{
						if (entityChange.EntityChange.EntityState.HasFlag(EntityState.Deleted))
							entityChange.EntityChange.EntityState &= ~EntityState.Detached;
						else entityChange.EntityChange.EntityState |= EntityState.Detached;
					}
					else
					{
						entityChange.EntityChange.EntityState &= ~EntityState.Detached;
					}
				}
			}
		}

		/// <summary>
		/// Numbers not above the stored cloud changeset are ignored. A larger number is stored, and
		/// the event fires only if it is also above the local Changeset. With cloud 12 and local
		/// 14, receiving 15 stores it and fires the event, while receiving 13 stores it and fires
		/// nothing.
		/// </summary>
		internal void UpdateLocalRepositoryCallback(long changeset)
		{
			if (changeset <= _cloudChangeset) return;

			_cloudChangeset = changeset;

			if (UpdateLocalRepository)
				UpdateLocalRepositoryReceived?.Invoke(this, EventArgs.Empty);
		}
		#endregion //Methods
	}
}
