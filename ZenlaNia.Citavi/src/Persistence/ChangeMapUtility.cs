using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Breeze.ContextProvider;

namespace ZenlaNia.Citavi.Persistence
{
    static class ChangeMapUtility
    {
        /// <summary>
        /// Each EntityChange is cloned, so editing the copy leaves the source map's entries
        /// untouched; keys are shared.
        /// </summary>
        public static Dictionary<object, EntityChange> Clone(this IEnumerable<KeyValuePair<object, EntityChange>> changeMap)
        {
            var map = new Dictionary<object, EntityChange>();
            foreach (var item in changeMap)
            {
                map[item.Key] = item.Value.Clone();
            }
            return map;
        }

        public static ConcurrentDictionary<object, EntityChange> CloneConcurrent(this IEnumerable<KeyValuePair<object, EntityChange>> changeMap)
        {
            var map = new ConcurrentDictionary<object, EntityChange>();
            foreach (var item in changeMap)
            {
                map[item.Key] = item.Value.Clone();
            }
            return map;
        }

        /// <summary>
        /// Inserts a new change with initialState only when the entity is absent; an existing entry
        /// keeps its state even if it differs.
        /// </summary>
        public static EntityChange GetOrCreate(this IDictionary<object, EntityChange> changeMap, object entity, EntityState initialState = EntityState.Modified)
        {
            if (!changeMap.TryGetValue(entity, out var entityChange))
            {
                entityChange = new EntityChange(initialState);
                changeMap[entity] = entityChange;
            }

            return entityChange;
        }

        /// <summary>
        /// Gets, in an optimized way, those <see cref="Reference"/>s, which have quotations with updated quotation indexes and are not added and/or removed themselves.
        /// </summary>
        /// <param name="changeMap"></param>
        /// <returns></returns>
        internal static IEnumerable<Reference> GetReferencesWithQuotationIndexChange(this IDictionary<object, EntityChange> changeMap)
        {
            // Quick return for null
            if (changeMap == null)
            {
                return Enumerable.Empty<Reference>();
            }

            // Collects references whose quotations were added, deleted, or had QuotationIndex
            // changed; Distinct keeps each reference once.
            var referencesWithAddedQuotations = changeMap
                .Select(pair => new { pair, knowledgeItem = pair.Key as KnowledgeItem })
                .Where(a => a.knowledgeItem?.Reference != null &&
                           (a.pair.Value.EntityState.HasFlag(EntityState.Added) ||
                            a.pair.Value.EntityState.HasFlag(EntityState.Deleted) ||
                           (a.pair.Value.EntityState.HasFlag(EntityState.Modified) && a.pair.Value.OriginalValuesMap.ContainsKey(nameof(KnowledgeItem.QuotationIndex))))
                           )
                .Select(a => a.knowledgeItem.Reference)
                .Distinct();

            // With no Reference keys in the map, no reference can itself be added or removed, so
            // the quotation-derived set is returned as is.
            if (!changeMap.Where(pair => pair.Key is Reference).Any())
            {
                // No reference added or removed. All references which are referenced by added or removed quotations have changed a quotation indexed.
                return referencesWithAddedQuotations;
            }

            // Now return all references which have quotations added or removed, but which are not added or removed themselves.
            var addedReferences = changeMap
            .Select(pair => new { pair, reference = pair.Key as Reference })
            .Where(a => a.reference != null && !a.pair.Value.EntityState.HasFlag(EntityState.Modified))
            .Select(a => a.reference);

            return referencesWithAddedQuotations.Except(addedReferences);
        }

        /// <summary>
        /// Gets, in an optimized way, those <see cref="KnowledgeItem"/> which have updated quotation indexes.
        /// </summary>
        /// <param name="changeMap"></param>
        /// <returns></returns>
        internal static Dictionary<Reference, List<KnowledgeItem>> GetReferencesAndQuotationWithQuotationIndexChange(this IDictionary<object, EntityChange> changeMap)
        {
            var result = new Dictionary<Reference, List<KnowledgeItem>>();

            // Quick return for null
            if (changeMap == null)
            {
                return result;
            }

            // The lazy sequence is enumerated again for each quotation group below.
            var knowledgeItems = changeMap.OfKeyType<KnowledgeItem>();
            var referencesWithQuotationsAndIndexUpdated = knowledgeItems.Where(i => i.Entity.Reference != null).Select(i => i.Entity.Reference).Distinct();

            foreach (var reference in referencesWithQuotationsAndIndexUpdated)
            {
                // Quotations are grouped by start page; if any member of a group is touched, the
                // whole group is returned, since its index order may have shifted.
                var quotationsGroups = reference.Quotations.GroupBy(i => i.PageRange.StartPage, new PageNumberEqualityComparer());
                foreach (var quotations in quotationsGroups)
                {
                    // Matches states exactly here, unlike the HasFlag test in
                    // GetReferencesWithQuotationIndexChange.
                    if (knowledgeItems.Where(i => quotations.Contains(i.Entity)).Any(i => i.EntityChange.EntityState == EntityState.Added || i.EntityChange.EntityState == EntityState.Deleted || (i.EntityChange.EntityState == EntityState.Modified && i.EntityChange.OriginalValuesMap.ContainsKey(nameof(KnowledgeItem.QuotationIndex)))))
                    {
                        if (result.TryGetValue(reference, out var group))
                        {
                            group.AddRange(quotations);
                        }
                        else
                        {
                            result.Add(reference, quotations.ToList());
                        }
                    }
                }
            }

            return result;
        }

        internal static EntityChange GetEntityChange(this IDictionary<object, EntityChange> changeMap, object entity)
        {
            // An empty map returns null without a lookup; a missing entity also returns null.
            if (!changeMap.Any())
            {
                return null;
            }

            return changeMap.TryGetValue(entity, out var change)
                ? change
                : null;
        }

        // Don't compare on type name for performance reasons. Works for Reference.ContributorRelations which only uses Guids.
        // This isn't heavily used anyway - it will group-by for contributors review and normalization.
        internal static EntityChangePair<CitaviEntity> GetEntityChange(this IDictionary<object, EntityChange> changeMap, Guid id) => changeMap
            .OfKeyType<CitaviEntity>()
            .Where(pair => pair.Entity.Id == id)
            .FirstOrDefault();

        internal static EntityState GetEntityState(this IDictionary<object, EntityChange> changeMap, object entity)
        {
            // An entity absent from the map is reported as Unchanged.
            return changeMap.TryGetValue(entity, out var entityChange)
                ? entityChange.EntityState
                : EntityState.Unchanged;
        }

        // Don't compare on type name for performance reasons. Works for Reference.ContributorRelations which only uses Guids.
        // This isn't heavily used anyway - it will group-by for contributors review and normalization.
        internal static EntityState GetEntityState(this IDictionary<object, EntityChange> changeMap, Guid id)
        {
            var change = changeMap.GetEntityChange(id);
            return change == null ? EntityState.Unchanged : change.EntityChange.EntityState;
        }

        public static IEnumerable<T> GetTrackedAs<T>(this IDictionary<object, EntityChange> changeMap, EntityState entityState) where T : CitaviEntity
        {
            if (changeMap == null || !changeMap.Any())
                return Enumerable.Empty<T>();

            // Compares exact runtime types, so subclasses of T are not returned.
            return changeMap
            .Where(kvp => kvp.Key.GetType() == typeof(T) && kvp.Value.EntityState == entityState)
            .Select(kvp => (T)kvp.Key);
        }

        internal static bool HasLibraryPriorityChange(this IDictionary<object, EntityChange> changeMap)
        {
            if (changeMap == null)
            {
                return false;
            }

            var changedLibraries = changeMap.OfKeyType<Library>();

            // Library changes are checked against the key named after Library.Priority.
            return changedLibraries.Any(pair => pair.EntityChange.EntityState == EntityState.Added ||
                                                pair.EntityChange.EntityState == EntityState.Deleted ||
                                                (pair.EntityChange.EntityState == EntityState.Modified && pair.EntityChange.OriginalValuesMap.ContainsKey(nameof(Library.Priority))));
        }

        public static bool IsCategoryHierarchyDirty(this IDictionary<object, EntityChange> changeMap)
        {
            if (changeMap == null || !changeMap.Any())
                return false;

            // Only ParentCategory and Index changes on modified categories count; other category
            // edits leave the hierarchy clean.
            return changeMap
            .OfKeyType<Category>()
            .Any(item => item.EntityChange.EntityState == EntityState.Added || item.EntityChange.EntityState == EntityState.Deleted || (item.EntityChange.EntityState == EntityState.Modified && (item.EntityChange.OriginalValuesMap.ContainsKey(nameof(Category.ParentCategory)) || item.EntityChange.OriginalValuesMap.ContainsKey(nameof(Category.Index)))));
        }

        public static bool IsEntityTrackedAsModified(this IDictionary<object, EntityChange> changeMap, CitaviEntity entity, string propertyName = null)
        {
            if (changeMap == null || !changeMap.Any())
                return false;

            if (!changeMap.TryGetValue(entity, out EntityChange entityChange) || entityChange == null)
                return false;

            // Without a property name, only the Modified state is checked, whatever keys exist.
            if (string.IsNullOrEmpty(propertyName))
                return entityChange.EntityState == EntityState.Modified;

            if (entityChange.OriginalValuesMap == null || !entityChange.OriginalValuesMap.Any())
                return false;

            // Maps serialized member names to map keys, e.g. "DataContractParentCategoryId"
            // becomes "ParentCategory"; "Ids" is tested before "Id" so "GroupIds" becomes "Group",
            // not "GroupI".
            if (propertyName.StartsWith("DataContract", StringComparison.Ordinal))
                propertyName = propertyName.Substring(12);

            if (propertyName.EndsWith("Ids", StringComparison.Ordinal))
                propertyName = propertyName.Substring(0, propertyName.Length - 3);
            else if (propertyName.EndsWith("Id", StringComparison.Ordinal))
                propertyName = propertyName.Substring(0, propertyName.Length - 2);

            return entityChange.OriginalValuesMap.ContainsKey(propertyName);
        }

        /// <summary>
        /// Folds later changes from liveMap into changeMap in place; liveMap entries may be added
        /// by reference, not copied.
        /// </summary>
        public static void MergeLiveMapToChangeMap(this IDictionary<object, EntityChange> changeMap, IDictionary<object, EntityChange> liveMap)
        {
            foreach (var pair in liveMap)
            {
                if (changeMap.TryGetValue(pair.Key, out var existingEntityChange))
                {
                    // Every handled case ends in continue, so only keys missing from changeMap
                    // reach the Add below.
                    switch (existingEntityChange.EntityState)
                    {
                        case EntityState.Added:
                            switch (pair.Value.EntityState)
                            {
                                case EntityState.Added:
                                case EntityState.Modified:
                                    // We shouldn't reach this, because if the entity in the changeMap is added,
                                    // it cannot be modified in the liveMap because it doesn't even exist yet.
                                    continue;
                                case EntityState.Deleted:
                                    // We added it and in the same transaction it was deleted. Finally we can (and want to) forget about it.
                                    changeMap.Remove(pair.Key);
                                    continue;
                                case EntityState.Unchanged:
                                case EntityState.Detached:
                                default:
                                    continue;
                            }
                        case EntityState.Deleted:
                            switch (pair.Value.EntityState)
                            {
                                case EntityState.Added:
                                    // An entity shouldn't be newly created that was formerly deleted in the same transaction.
                                    existingEntityChange.EntityState = EntityState.Added;
                                    continue;
                                case EntityState.Deleted:
                                    // Once is enough.
                                    continue;
                                case EntityState.Modified:
                                    existingEntityChange.EntityState = EntityState.Modified;
                                    continue;
                                case EntityState.Unchanged:
                                case EntityState.Detached:
                                default:
                                    continue;
                            }
                        case EntityState.Modified:
                            switch (pair.Value.EntityState)
                            {
                                case EntityState.Added:
                                    // An entity shouldn't be newly created that was formerly modified in the same transaction.
                                    existingEntityChange.EntityState = EntityState.Added;
                                    continue;
                                case EntityState.Modified:
                                    // Later originals overwrite earlier ones per key; keys only in
                                    // changeMap survive.
                                    foreach (var item in pair.Value.OriginalValuesMap)
                                    {
                                        // Overwrite the values that were changed later on.
                                        existingEntityChange.OriginalValuesMap[item.Key] = item.Value;
                                    }
                                    continue;
                                case EntityState.Deleted:
                                    // Don't update OriginalValuesMap, SaveMap returns Deleted entities only by their EntityState value and doesn't care about OriginalValuesMap.
                                    changeMap[pair.Key] = pair.Value;
                                    continue;
                                case EntityState.Unchanged:
                                case EntityState.Detached:
                                default:
                                    continue;
                            }
                        case EntityState.Detached:
                        case EntityState.Unchanged:
                        default:
                            // An existing Unchanged or Detached entry is left alone and the live
                            // change is dropped.
                            continue;
                    }
                }

                // If we didn't find the entity in the changeMap, we add the whole entityChange.
                changeMap.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Returns IEnumerable of pairs of all entities of a specific type T in a changeMap. If specified, type T also needs to have given entity state.
        /// </summary>
        /// <typeparam name="T">Type of the entities.</typeparam>
        /// <param name="changeMap"></param>
        /// <param name="entityState"></param>
        /// <returns></returns>
        public static IEnumerable<EntityChangePair<T>> OfKeyType<T>(this IDictionary<object, EntityChange> changeMap, EntityState? entityState = null) where T : class
        {
            foreach (var pair in changeMap)
            {
                // A null entityState means no filter; otherwise the state must match exactly, not
                // as a flag.
                if (entityState == null || pair.Value.EntityState == entityState.Value)
                {
                    if (pair.Key is T library)
                    {
                        yield return new EntityChangePair<T>
                        {
                            Entity = library,
                            EntityChange = pair.Value
                        };
                    }
                }
            }
        }

        /// <summary>
        /// ToString methods of components implementing INotifyCollectionChanged must all be called in UI thread.
        /// Before saving, we therefore produce a string representation of our saveMap if need be and report it using Telemetry.
        /// </summary>
        /// <param name="saveMap"></param>
        /// <returns></returns>
        public static string ToOutputString(IDictionary<object, EntityChange> saveMap)
        {
            // Can be reached in non-UI thread.
            return string.Join(";", saveMap.Select(item => $"[{item.Key.GetType().Name} {((CitaviEntity)item.Key).Id} ({item.Key}): {item.Value.EntityState}] "));
        }
    }
}
