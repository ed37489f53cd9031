/*
 * Inserts incoming keywords, libraries, periodicals, persons, publishers, locations and knowledge
 * items into the open project, resolving entities whose key already exists in the project. The
 * keyed-entity methods hand type-specific lookups, add/remove actions and merge callbacks to one
 * generic routine. That routine adds non-conflicting entities in bulk, then handles each
 * conflicting one: it adds the newcomer with existing keys allowed, moves related items onto it,
 * removes the old entity and records change states. Knowledge items and locations skip key checks
 * and attach straight to their reference or to the project's thoughts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Breeze.ContextProvider;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    abstract internal partial class DesktopMultiUserManager : MultiUserManager
    {
        #region Methods

        /// <summary>
        /// Keywords merge both references and knowledge items; passing a non-null
        /// findIndexOfKnowledgeItem also marks the keyword's own KnowledgeItems property dirty. The
        /// Id values given for series titles and locations go unused because their merge callbacks
        /// are null.
        /// </summary>
        protected virtual void InsertKeywordsWithConflictHandling(IEnumerable<Keyword> newKeywords)
        {
            // Empty input returns before any lookup; the generic routine would also return early,
            // with false.
            if (!newKeywords.Any())
            {
                return;
            }

            // The property merge keeps only settable, non-key descriptors, keeps those for which
            // MergePropertyValues reports a change, and yields their enum ids to be flagged dirty.
            InsertKeyedEntitiesWithConflictHandling(
                newKeywords,
                key => Project.Keywords.FindKey(key),
                entities => Project.Keywords.AddItemRange(entities),
                (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                ReferencePropertyId.Keywords,
                null,
                mergeKnowledgeItems: (conflictingEntity, existingEntity) => conflictingEntity.MergeKnowledgeItems(existingEntity),
                affectedKnowledgeItemPropertyId: KnowledgeItemPropertyId.Keywords,
                findIndexOfKnowledgeItem: (conflictingEntity, knowledgeItem) => conflictingEntity._knowledgeItems.IndexOf(knowledgeItem),
                mergeSeriesTitles: null,
                affectedSeriesTitlePropertyId: SeriesTitlePropertyId.Id,
                mergeLocations: null,
                affectedLocationPropertyId: LocationPropertyId.Id,
                copyKeyPropertyValuesFrom: (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                mergePropertyValues: (conflictingEntity, existingEntity) => KeywordPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).Where(property => conflictingEntity.MergePropertyValues(existingEntity, property)).Select(property => property.PropertyEnum),
                removeFromCollection: (entity) => Project.Keywords.Remove(entity));
        }

        /// <summary>
        /// Returns false only when newEntities is empty, otherwise true. A null merge callback
        /// skips that step. copyKeyPropertyValuesFrom, mergePropertyValues and removeFromCollection
        /// are called without null checks, so they must be supplied. newEntities is enumerated
        /// several times, so a lazy sequence is re-evaluated on each pass.
        /// </summary>
        protected bool InsertKeyedEntitiesWithConflictHandling<T>(
            IEnumerable<T> newEntities,
            Func<string, T> findEntityByKey,
            Action<IEnumerable<T>> addToCollection,
            Func<T, T, IEnumerable<ZenlaNia.Citavi.Reference>> mergeReferences,
            ReferencePropertyId affectedReferencePropertyId,
            Func<T, T, Dictionary<ZenlaNia.Citavi.Reference, List<Enum>>> mergeReferencesWithChangedProperties,
            Func<T, T, IEnumerable<ZenlaNia.Citavi.KnowledgeItem>> mergeKnowledgeItems,
            KnowledgeItemPropertyId affectedKnowledgeItemPropertyId,
            Func<T, ZenlaNia.Citavi.KnowledgeItem, int> findIndexOfKnowledgeItem,
            Func<T, T, IEnumerable<ZenlaNia.Citavi.SeriesTitle>> mergeSeriesTitles,
            SeriesTitlePropertyId affectedSeriesTitlePropertyId,
            Func<T, T, IEnumerable<ZenlaNia.Citavi.Location>> mergeLocations,
            LocationPropertyId affectedLocationPropertyId,
            Func<T, T, IEnumerable<Enum>> copyKeyPropertyValuesFrom,
            Func<T, T, IEnumerable<Enum>> mergePropertyValues,
            Action<T> removeFromCollection)
            where T : ZenlaNia.Citavi.CitaviKeyedEntity
        {
            if (!newEntities.Any())
            {
                return false;
            }
            var entitiesWithKeyConflict = Enumerable.Empty<T>();
            var entitiesWithoutKeyConflict = Enumerable.Empty<T>();
            // A conflict is any new entity whose key already resolves in the project. ToList fixes
            // the set before anything is added, so later additions cannot change which entities
            // count as conflicting.
            entitiesWithKeyConflict = newEntities.Where(entity => findEntityByKey(entity.Key) != null).ToList();
            if (!entitiesWithKeyConflict.Any())
            {
                // With no conflicts the whole batch goes in with one add call and no change
                // tracking here.
                addToCollection(newEntities);
                return true;
            }

            // Except keeps the order of newEntities, drops anything equal to a conflicting entity
            // and yields distinct elements only.
            entitiesWithoutKeyConflict = newEntities.Except(entitiesWithKeyConflict).ToList();
            if (entitiesWithoutKeyConflict.Any())
            {
                addToCollection(entitiesWithoutKeyConflict);
            }
            foreach (var conflictingEntity in entitiesWithKeyConflict)
            {
                // Looked up again per entity, so existingEntity is whatever currently holds that
                // key in the collection.
                var existingEntity = findEntityByKey(conflictingEntity.Key);
                // Set only after the add succeeds. The finally block uses it, so if the add
                // throws, the old entity stays in place and the exception propagates after the
                // flag is reset.
                var hasUpdatedExistingEntity = false;
                try
                {
                    // Lets the collection accept an entity whose key is already present. It is
                    // reset in finally so a failure cannot leave it switched on.
                    Project.PersistenceManager.AllowExistingKeys = true;
                    addToCollection(new[] { conflictingEntity });
                    hasUpdatedExistingEntity = true;
                    if (mergeReferences != null)
                    {
                        // The merge result is materialized first so all references are moved
                        // before change entries are fetched. A missing change is created as
                        // Modified. Only entries that end up Modified get the property flagged, so
                        // Added or Deleted references are not touched.
                        foreach (var entityChange in mergeReferences(conflictingEntity, existingEntity).ToList().Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) }).Select(a => a.entityChange).Where(entityChange => entityChange.EntityState == EntityState.Modified).ToList())
                        {
                            EntityChangeUtility.SetDirty(entityChange, affectedReferencePropertyId);
                        }
                    }
                    if (mergeReferencesWithChangedProperties != null)
                    {
                        // This variant returns, per reference, the list of property ids that
                        // changed. Those are flagged whatever state the change entry has.
                        foreach (KeyValuePair<Reference, List<Enum>> kvp in mergeReferencesWithChangedProperties(conflictingEntity, existingEntity))
                        {
                            EntityChangeUtility.SetDirty(GetOrCreateEntityChange(kvp.Key, EntityState.Modified), kvp.Value);
                        }
                    }
                    if (mergeKnowledgeItems != null)
                    {
                        foreach (var entityChange in mergeKnowledgeItems(conflictingEntity, existingEntity).ToList().Select(knowledgeItem => new { knowledgeItem, entityChange = GetOrCreateEntityChange(knowledgeItem, EntityState.Modified) }).Select(a => a.entityChange).Where(entityChange => entityChange.EntityState == EntityState.Modified).ToList())
                        {
                            EntityChangeUtility.SetDirty(entityChange, affectedKnowledgeItemPropertyId);
                        }
                        // Only keyword merges reach this: the keyword's own change, if Modified,
                        // gets KnowledgeItems flagged. findIndexOfKnowledgeItem is only tested for
                        // null here, never invoked.
                        if (affectedKnowledgeItemPropertyId == KnowledgeItemPropertyId.Keywords && findIndexOfKnowledgeItem != null)
                        {
                            var keywordChange = GetOrCreateEntityChange(conflictingEntity, EntityState.Modified);
                            if (keywordChange.EntityState == EntityState.Modified)
                            {
                                EntityChangeUtility.SetDirty(keywordChange, KeywordPropertyId.KnowledgeItems);
                            }
                        }
                    }
                    if (mergeSeriesTitles != null)
                    {
                        // Unlike the reference and knowledge item steps, the merge result is not
                        // materialized before Select. The trailing ToList runs the merge and the
                        // lookups together before the loop starts.
                        foreach (var entityChange in mergeSeriesTitles(conflictingEntity, existingEntity).Select(seriesTitle => new { seriesTitle, entityChange = GetOrCreateEntityChange(seriesTitle, EntityState.Modified) }).Select(a => a.entityChange).Where(entityChange => entityChange.EntityState == EntityState.Modified).ToList())
                        {
                            EntityChangeUtility.SetDirty(entityChange, affectedSeriesTitlePropertyId);
                        }
                    }
                    if (mergeLocations != null)
                    {
                        foreach (var entityChange in mergeLocations(conflictingEntity, existingEntity).Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) }).Select(a => a.entityChange).Where(entityChange => entityChange.EntityState == EntityState.Modified).ToList())
                        {
                            EntityChangeUtility.SetDirty(entityChange, affectedLocationPropertyId);
                        }
                    }
                }
                finally
                {
                    Project.PersistenceManager.AllowExistingKeys = false;
                    if (hasUpdatedExistingEntity)
                    {
                        removeFromCollection(existingEntity);
                        // source tells which map supplied the change entry: ChangeMap or LiveMap.
                        var (entityChange, source) = GetOrCreateEntityChangeWithSource(existingEntity, EntityState.Deleted);
                        switch (entityChange.EntityState)
                        {
                            // An existing entity that is still Added has never been stored. Its
                            // pending change is dropped from the map that held it instead of being
                            // turned into a delete. For example, a keyword created earlier in this
                            // session and not yet saved simply disappears.
                            case EntityState.Added:
                            {
                                switch (source)
                                {
                                    case EntityChangeSource.ChangeMap:
                                        Project.PersistenceManager.ChangeMap.Remove(existingEntity);
                                        break;
                                    case EntityChangeSource.LiveMap:
                                        // The out argument overwrites entityChange, but the value
                                        // is not read afterwards.
                                        Project.PersistenceManager.LiveMap.TryRemove(existingEntity, out entityChange);
                                        break;
                                }

                                break;
                            }
                            // A stored entity becomes Deleted. Clearing OriginalValuesMap discards
                            // edits recorded against it, since only the delete matters now. Other
                            // states are left as they are.
                            case EntityState.Unchanged:
                            case EntityState.Modified:
                                entityChange.EntityState = EntityState.Deleted;
                                entityChange.OriginalValuesMap.Clear();
                                break;
                        }
                    }
                }
                // Shared by the key-copy and property-merge steps, so the conflicting entity's
                // change entry is fetched at most once per iteration.
                EntityChange keyPropertyChange = null;
                // Runs after the old entity has been removed. It returns the ids of key properties
                // that took values from it; ToList forces the copy to happen now.
                var dirtyKeyProperties = copyKeyPropertyValuesFrom(conflictingEntity, existingEntity).ToList();
                if (dirtyKeyProperties.Any())
                {
                    if (keyPropertyChange == null)
                    {
                        keyPropertyChange = GetOrCreateEntityChange(conflictingEntity, EntityState.Modified);
                    }

                    if (keyPropertyChange.EntityState == EntityState.Modified)
                    {
                        EntityChangeUtility.SetDirty(keyPropertyChange, dirtyKeyProperties);
                    }
                }

                // Merges the remaining settable non-key values. The ids it returns are flagged on
                // the same change entry when that entry is Modified.
                var dirtyProperties = mergePropertyValues(conflictingEntity, existingEntity).ToList();

                if (dirtyProperties.Any())
                {
                    if (keyPropertyChange == null)
                    {
                        keyPropertyChange = GetOrCreateEntityChange(conflictingEntity, EntityState.Modified);
                    }

                    if (keyPropertyChange.EntityState == EntityState.Modified)
                    {
                        EntityChangeUtility.SetDirty(keyPropertyChange, dirtyProperties);
                    }
                }
            }

            // True even when every entity conflicted, because new entities were still added to the
            // collection.
            return true;
        }

        /// <summary>
        /// Knowledge items need no key conflict handling. Each one gets its text format repaired,
        /// then items are grouped by reference: items without a reference become project thoughts,
        /// and the rest go into their reference's quotations at their stored index.
        /// </summary>
        protected void InsertKnowledgeItems(IEnumerable<KnowledgeItem> newKnowledgeItems)
        {
            // Reuses the input when it is already a list, so the two passes below do not enumerate
            // a lazy source twice.
            var knowledgeItems = newKnowledgeItems as IList<KnowledgeItem> ?? newKnowledgeItems.ToList();
            foreach (var knowledgeItem in knowledgeItems)
            {
                knowledgeItem.RepairMultiUserTextFormat();
            }

            // Grouping by _reference means each reference's quotation list is touched once, with
            // AutoSort toggled once per group.
            foreach (var group in knowledgeItems.GroupBy(knowledgeItem => knowledgeItem._reference).Select(g => g))
            {
                if (group.Key == null)
                {
                    Project.Thoughts.AddItemRange(group.ToList());
                }
                else
                {
                    // The prior AutoSort value is saved so the finally block restores it only if
                    // it was on.
                    var autoSort = group.Key._quotations.AutoSort;
                    try
                    {
                        if (autoSort)
                        {
                            // Turned off so the collection does not re-sort and move items away
                            // from their stored positions while they are inserted.
                            group.Key._quotations.AutoSort = false;
                        }
                        // Inserting in ascending index order keeps earlier positions fixed:
                        // indices 1 then 3 land at 1 and 3, whereas inserting 3 first would leave
                        // it at 4 after 1 goes in. Every item with a reference needs a quotation
                        // index, because .Value on a null index throws.
                        foreach (var knowledgeItem in group.OrderBy(quotation => quotation._dataContractQuotationIndex))
                        {
                            group.Key._quotations.InsertItem(knowledgeItem._dataContractQuotationIndex.Value, knowledgeItem);
                        }
                    }
                    finally
                    {
                        if (autoSort)
                        {
                            group.Key._quotations.AutoSort = true;
                        }
                    }
                }
            }
        }

        protected void InsertLibrariesWithConflictHandling(IEnumerable<Library> newLibraries)
        {
            // Libraries are passed ordered by priority, so bulk adds keep that order. With no
            // early empty check, the routine returns true whenever at least one library is given.
            // Their locations are merged and flagged with LocationPropertyId.Library.
            if (InsertKeyedEntitiesWithConflictHandling(
                newLibraries.OrderBy(library => library._dataContractPriority),
                key => Project.Libraries.FindKey(key),
                entities => Project.Libraries.AddItemRange(entities),
                null,
                ReferencePropertyId.Id,
                null,
                null,
                KnowledgeItemPropertyId.Id,
                null,
                null,
                SeriesTitlePropertyId.Id,
                (conflictingEntity, existingEntity) => conflictingEntity.MergeLocations(existingEntity),
                LocationPropertyId.Library,
                copyKeyPropertyValuesFrom: (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                mergePropertyValues: (conflictingEntity, existingEntity) => LibraryPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).Where(property => conflictingEntity.MergePropertyValues(existingEntity, property)).Select(property => property.PropertyEnum),
                removeFromCollection: (entity) => Project.Libraries.Remove(entity)))
            {
                // Recorded whenever any library was inserted, conflicting or not.
                _hasLibraryPriorityChange = true;
            }
        }

        protected void InsertLocations(IEnumerable<Location> newLocations)
        {
            if (!newLocations.Any())
            {
                return;
            }

            // Each location must have a _reference; a null group key would fail on the member
            // access below.
            foreach (var group in newLocations.GroupBy(location => location._reference).Select(g => g))
            {
                // Appends each group in one call to its reference's own location list; there is no
                // key conflict check for locations.
                group.Key._locations.AddItemRange(group);
            }
        }

        /// <summary>
        /// Periodicals merge the references that point to them, and those references get their
        /// Periodical property flagged dirty.
        /// </summary>
        protected void InsertPeriodicalsWithConflictHandling(IEnumerable<Periodical> newPeriodicals)
        {
            if (!newPeriodicals.Any())
            {
                return;
            }

            // Only references, key properties and settable values are merged; knowledge items,
            // series titles and locations are skipped through their null callbacks.
            InsertKeyedEntitiesWithConflictHandling(
                newPeriodicals,
                key => Project.Periodicals.FindKey(key),
                entities => Project.Periodicals.AddItemRange(entities),
                (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                ReferencePropertyId.Periodical,
                null,
                null,
                KnowledgeItemPropertyId.Id,
                null,
                null,
                SeriesTitlePropertyId.Id,
                null,
                LocationPropertyId.Id,
                copyKeyPropertyValuesFrom: (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                mergePropertyValues: (conflictingEntity, existingEntity) => PeriodicalPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).Where(property => conflictingEntity.MergePropertyValues(existingEntity, property)).Select(property => property.PropertyEnum),
                removeFromCollection: (entity) => Project.Periodicals.Remove(entity));
        }

        /// <summary>
        /// Persons use the dictionary form of reference merging, so each reference gets its own
        /// list of changed properties flagged. Series titles that move to the surviving person get
        /// Editors flagged.
        /// </summary>
        protected void InsertPersonsWithConflictHandling(IEnumerable<Person> newPersons)
        {
            if (!newPersons.Any())
            {
                return;
            }

            InsertKeyedEntitiesWithConflictHandling(
                newPersons,
                key => Project.Persons.FindKey(key),
                entities => Project.Persons.AddItemRange(entities),
                null,
                ReferencePropertyId.Id,
                (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                null,
                KnowledgeItemPropertyId.Id,
                null,
                (conflictingEntity, existingEntity) => conflictingEntity.MergeSeriesTitles(existingEntity),
                SeriesTitlePropertyId.Editors,
                null,
                LocationPropertyId.Id,
                copyKeyPropertyValuesFrom: (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                mergePropertyValues: (conflictingEntity, existingEntity) => PersonPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).Where(property => conflictingEntity.MergePropertyValues(existingEntity, property)).Select(property => property.PropertyEnum),
                removeFromCollection: (entity) => Project.Persons.Remove(entity));
        }

        /// <summary>
        /// Publishers merge the references that point to them, and those references get their
        /// Publishers property flagged dirty.
        /// </summary>
        protected void InsertPublishersWithConflictHandling(IEnumerable<Publisher> newPublishers)
        {
            if (!newPublishers.Any())
            {
                return;
            }

            InsertKeyedEntitiesWithConflictHandling(
                newPublishers,
                key => Project.Publishers.FindKey(key),
                entities => Project.Publishers.AddItemRange(entities),
                (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                ReferencePropertyId.Publishers,
                null,
                null,
                KnowledgeItemPropertyId.Id,
                null,
                null,
                SeriesTitlePropertyId.Id,
                null,
                LocationPropertyId.Id,
                copyKeyPropertyValuesFrom: (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                mergePropertyValues: (conflictingEntity, existingEntity) => PublisherPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).Where(property => conflictingEntity.MergePropertyValues(existingEntity, property)).Select(property => property.PropertyEnum),
                removeFromCollection: (entity) => Project.Publishers.Remove(entity));
        }

        #endregion
    }
}
