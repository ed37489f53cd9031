/*
 * Extension helpers for collections of Citavi entities: lookups by id, key or full name, sequence
 * comparison, duplicate-id repair while filling id dictionaries, and turning id lists into joined
 * strings and back. Lookups by key and full name ignore case. Ids are joined with ";" inside a
 * list and "|" between parent groups. When ids are resolved back to entities through a
 * caller-supplied extractor, unresolved ids are dropped. Those not marked Deleted by the project's
 * persistence manager are reported to telemetry as a database inconsistency.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	public static class CitaviEntityCollectionExtension
	{

		#region Conts

		/// <summary>
		/// Separates the ids of a flat list, and the child ids inside one group; IdsSeparator2
		/// separates the groups.
		/// </summary>
		private const string IdsSeparator = ";";
		private const string IdsSeparator2 = "|";

		#endregion

		#region Methods

		/// <summary>
		/// Binds the collection's items to their project, as CitaviEntity.Bind does; IsBound tells
		/// whether an item already was.
		/// </summary>
		internal static List<(CitaviEntity Entity, bool IsBound)> Bind<T>(this CitaviEntityCollection<T> collection) where T : CitaviEntity, ICitaviEntity<T>
		{
			// The items are cast to CitaviEntity and materialized before the call, so the tuples
			// carry base-typed entities; each result's WasBound becomes IsBound.
			return CitaviEntity.Bind(collection.Cast<CitaviEntity>().ToList()).Select(bound => (bound.Entity, bound.WasBound)).ToList();
		}

		#region Public Methods

		/// <summary>
		/// Every item is appended to the list, duplicates included, but the dictionary keeps only
		/// the first item seen per Id; a null dictionary only skips the map, and null or empty
		/// items do nothing.
		/// </summary>
		public static void AddRangeAndFillDictionary<T>(this IList<T> list, IEnumerable<T> items, IDictionary<System.Guid, CitaviEntity> dictionaryToFill) where T : CitaviEntity
		{
			if (items == null || !items.Any()) return;
			foreach (var item in items)
			{
				list.Add(item);
				if (dictionaryToFill != null && !dictionaryToFill.ContainsKey(item.Id))
					dictionaryToFill.Add(item.Id, item);
			}
		}

		/// <summary>
		/// On an Id clash the incoming item's Id is overwritten with a fresh Guid, so the earlier
		/// entry keeps its Id and the final Add does not hit the same key; callers holding the old
		/// Id lose track of this item.
		/// </summary>
		internal static void AddHealingDuplicateId<T>(this Dictionary<System.Guid, T> idDictionary, T item) where T : CitaviEntity
		{
			if (idDictionary.ContainsKey(item.Id))
			{
				// NOTE: Loading a project must not throw when a duplicate ID is encountered
				var oldId = item.Id;
				item.Id = System.Guid.NewGuid();
				Telemetry.TrackTrace("Duplicate " + typeof(T).Name + " Id encountered during bulk load; assigned a new Id so the item stays visible for manual cleanup.", ApplicationInsights.SeverityLevel.Warning, ("DuplicateId", oldId), ("NewId", item.Id));
			}
			idDictionary.Add(item.Id, item);
		}

		/// <summary>
		/// Removes from the item's own staticIds list every id already claimed by another item, and
		/// maps the rest to the item. If none remain, a fresh id is added, so the item always ends
		/// with at least one. Example: [A, B] with A taken gives [B]; [A] alone gives [new Guid].
		/// </summary>
		internal static void AddHealingDuplicateStaticIds<T>(this Dictionary<System.Guid, T> staticIdsDictionary, T item, List<System.Guid> staticIds) where T : CitaviEntity
		{
			// Iterates over a copy because the loop removes entries from staticIds itself.
			foreach (var staticId in staticIds.ToList())
			{
				if (staticIdsDictionary.ContainsKey(staticId))
					staticIds.Remove(staticId);
				else
					staticIdsDictionary.Add(staticId, item);
			}

			if (staticIds.Count == 0)
			{
				var newStaticId = System.Guid.NewGuid();
				staticIds.Add(newStaticId);
				staticIdsDictionary.Add(newStaticId, item);
			}
		}

		/// <summary>
		/// Uses the collection's own Comparer rather than the items' default order.
		/// </summary>
		public static int CompareTo<T>(this ZenlaNia.Collections.NotificationCollection<T> collection, ZenlaNia.Collections.NotificationCollection<T> other) where T : CitaviEntity, ICitaviEntity<T>
		{
			return System.Collections.Generic.CollectionUtility.CompareTo(collection, other, collection.Comparer);
		}

		/// <summary>
		/// Item-by-item comparison of two sequences (ids, categories…) with the items' default order;
		/// at equal items the shorter sequence comes first.
		/// </summary>
		public static int CompareTo<T>(this IEnumerable<T> collection, IEnumerable<T> other)
		{
			return System.Collections.Generic.CollectionUtility.CompareTo(collection, other, null);
		}

		/// <summary>
		/// As <see cref="CompareTo{T}(IEnumerable{T}, IEnumerable{T})"/> with <paramref name="comparer"/> (null: the items' default
		/// order). Unless <paramref name="orderMatters"/>, both sequences are sorted first, so the same items in another order compare
		/// as equal.
		/// </summary>
		public static int CompareTo<T>(this IEnumerable<T> collection, IEnumerable<T> other, IComparer<T> comparer, bool orderMatters)
		{
			comparer = comparer ?? Comparer<T>.Default;
			// Sorting works on copies, so the caller's sequences are untouched; a null sequence
			// stays null and is passed on as is.
			if (!orderMatters)
			{
				collection = collection?.OrderBy(item => item, comparer).ToList();
				other = other?.OrderBy(item => item, comparer).ToList();
			}
			return System.Collections.Generic.CollectionUtility.CompareTo(collection, other, comparer);
		}

		public static bool ContainsKey<T>(this IEnumerable<T> collection, string key) where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
		{
			return collection.Any(item => item.Key.Equals(key, System.StringComparison.OrdinalIgnoreCase));
		}

		internal static bool Exists<T>(this IEnumerable<T> collection, string fullName) where T : CitaviEntity, ICitaviEntity<T>
		{
			return collection.Any(item => item.FullName.Equals(fullName, System.StringComparison.OrdinalIgnoreCase));
		}

		public static T FindFullName<T>(this IEnumerable<T> collection, string fullName) where T : CitaviEntity, ICitaviEntity<T>
		{
			return collection.FirstOrDefault(item => item.FullName.Equals(fullName, System.StringComparison.OrdinalIgnoreCase));
		}

		public static T FindId<T>(this IEnumerable<T> collection, System.Guid id) where T : CitaviEntity, ICitaviEntity<T>
		{
			return collection.FirstOrDefault(item => item.Id == id);
		}

		public static T FindKey<T>(this IEnumerable<T> collection, string key) where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
		{
			return collection.FirstOrDefault(item => item.Key.Equals(key, System.StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Null or empty ids give an empty sequence without calling the extractor. The Select is
		/// materialized so each id is resolved once. Example: ids [A, B, C] with B unresolved and
		/// not deleted reports B and returns [A, C], in id order.
		/// </summary>
		internal static IEnumerable<T> GetEntitiesFromIds<T>(this IEnumerable<System.Guid> ids, Project project, System.Func<System.Guid, T> entityExtractor) where T : CitaviEntity, ICitaviEntity<T>
		{
			if (ids == null || !ids.Any()) return Enumerable.Empty<T>();

			var entityCarryOutMap = ids.Select(id => new { Id = id, Entity = entityExtractor(id) }).ToList();
			// "?? false" means an id with no persistence manager or no known state counts as not
			// deleted, so it is reported.
			var missingEntityIds = entityCarryOutMap
								  .Where(entity => entity.Entity == null && !(project.PersistenceManager?.GetEntityState(entity.Id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) ?? false))
								  .Select(entity => entity.Id)
								  .ToList();

			if (missingEntityIds.Any())
				Telemetry.TrackException(new ProjectDatabaseInconsistencyException("Inconsistency found when deserializing a parent entity. Sub entities of type '" + typeof(T).Name + "' with ID(s) '" + System.Collections.Generic.CollectionUtility.ToString(missingEntityIds, "; ") + "' not found in project."));

			return entityCarryOutMap
				  .Where(entity => entity.Entity != null)
				  .Select(entity => entity.Entity);
		}

		/// <summary>
		/// An iterator, so ids are read lazily on enumeration; a null collection yields nothing
		/// rather than throwing.
		/// </summary>
		internal static IEnumerable<System.Guid> GetIds(this IEnumerable<ICitaviEntity> collection)
		{
			if (collection == null) yield break;

			foreach (var item in collection)
				yield return item.Id;
		}

		internal static string GetJoinedIds(this IEnumerable<ICitaviEntity> collection)
		{
			// Empty input gives null, not an empty string; ids X and Y give "X;Y".
			if (!collection.Any()) return null;

			return string.Join(IdsSeparator, collection.Select(item => item.Id));
		}

		internal static string GetJoinedIds<T>(this IEnumerable<T> collection, System.Func<T, IEnumerable<ICitaviEntity>> subcollectionExtractor) where T : ICitaviEntity
		{
			if (!collection.Any()) return null;

			// NOTE: Format "itemid1:childitemid1;childitemid2|itemid2:childitemid3;childitemid4"
			return string.Join(IdsSeparator2, collection.Select(item => item.Id + ":" + subcollectionExtractor(item).GetJoinedIds()));
		}

		/// <summary>
		/// One child per item: the extractor's entity supplies the single id after the colon.
		/// </summary>
		internal static string GetJoinedIds<T>(this IEnumerable<T> collection, System.Func<T, ICitaviEntity> propertyExtractor) where T : ICitaviEntity
		{
			if (!collection.Any()) return null;

			// NOTE: Format "itemid1:childitemid1|itemid2:childitemid2"
			return string.Join(IdsSeparator2, collection.Select(item => item.Id + ":" + propertyExtractor(item).Id));
		}

		internal static void InitializeBulkFromJoinedIds<T>(this CitaviEntityCollection<T> collection, string joinedIds, System.Func<System.Guid, T> entityExtractor) where T : CitaviEntity, ICitaviEntity<T>
		{
			if (string.IsNullOrEmpty(joinedIds)) return;

			// Each parsed id is resolved once here; the list is reused for reporting and for the
			// entities to load.
			var entityCarryOutMap = System.GuidUtility.ToGuids(joinedIds)
					.Select(id => new { Id = id, Entity = entityExtractor(id) })
					.ToList();
			
			// Same rule as GetEntitiesFromIds, but the persistence manager comes from the
			// collection's project.
			var missingEntityIds = entityCarryOutMap
			                      .Where(entity => entity.Entity == null && !(collection.Project.PersistenceManager?.GetEntityState(entity.Id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) ?? false))
			                      .Select(entity => entity.Id)
			                      .ToList();

			if (missingEntityIds.Any())
				Telemetry.TrackException(new ProjectDatabaseInconsistencyException("Inconsistency found when deserializing a parent entity. Sub entities of type '" + typeof(T).Name + "' with ID(s) '" + System.Collections.Generic.CollectionUtility.ToString(missingEntityIds, "; ") + "' not found in project."));
			
			var initialEntities = entityCarryOutMap
			                      .Where(entity => entity.Entity != null)
			                      .Select(entity => entity.Entity)
			                      .ToArray();

			// If nothing resolves, the collection is left untouched and notification is never
			// suspended.
			if (initialEntities.Any())
			{
				collection.SuspendNotification();
				collection.InitializeBulk(initialEntities);
				collection.ResumeNotification(false, false);
			}
		}

		internal static void ReplaceEntitiesFromIds<T>(this CitaviEntityCollection<T> collection, IEnumerable<System.Guid> ids, System.Func<System.Guid, T> entityExtractor) where T : CitaviEntity, ICitaviEntity<T>
		{
			// Null or empty ids resolve to an empty sequence, which is handed to ReplaceBy like
			// any other.
			collection.ReplaceBy(GetEntitiesFromIds(ids, collection.Project, entityExtractor));
		}

		#endregion

		#endregion

	}
}
