/*
 * Merges incoming multi-user sync data into the open project: it inserts new references, series
 * titles and task items, restores parent-child links between references, reorders libraries and
 * quotations to their remote positions, and applies remote property values to annotations and
 * categories. Local edits still pending in the persistence manager's ChangeMap or LiveMap
 * generally win over remote values. Some steps share state across calls. SetParentReferences
 * consumes the pairs collected through ParentReferenceTuples. UpdateCategories diverts each
 * category's knowledge-item list into CategoryKnowledgeItemsPropertyValuesMap, and
 * UpdateCategoryKnowledgeItemsWithConflictHandling later merges those lists with local changes, so
 * UpdateCategories has to run first.
 */
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ZenlaNia.Citavi.Persistence
{
    abstract partial class DesktopMultiUserManager : MultiUserManager
    {
        /// <summary>
        /// Adds remote references to the project. When TeX citation keys are enabled, an existing
        /// local reference whose BibTeX key equals an incoming one gives up its key and gets a
        /// newly generated key after the insert. The incoming reference keeps its key.
        /// </summary>
        protected void InsertReferences(IEnumerable<Reference> newReferences)
        {
            if (!newReferences.Any())
                return;

            List<Reference> conflictingReferences = null;

            // Key collisions are only resolved when TeX support is on. Otherwise
            // conflictingReferences stays null and the regeneration step at the end is skipped.
            if (Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
            {
                // Only existing references are searched, because the incoming ones are not added
                // yet. The join yields the local side of each match. Example: local key
                // "Smith2020" and incoming key "Smith2020" put the local reference in the list. If
                // two incoming references share that key, the local reference appears twice.
                conflictingReferences = Project.References.Where(rLocal => !string.IsNullOrEmpty(rLocal.BibTeXKey))
                                                          .Join(newReferences, rLocal => rLocal.BibTeXKey, rRemote => rRemote.BibTeXKey, (rLocal, rRemote) => rLocal)
                                                          .ToList();

                foreach (Reference conflictingReference in conflictingReferences)
                {
                    // The key is dropped from the assistant's dictionary and cleared on the
                    // backing value data before the insert, so the incoming reference can hold
                    // that key without a duplicate entry.
                    Project.BibTeXKeyAssistant.BibTeXKeyDictionary.Remove(conflictingReference._valueData.BibTeXKey);
                    conflictingReference._valueData.BibTeXKey = null;
                }
            }

            Project.References.AddItemRange(newReferences);

            foreach (Reference newReference in newReferences)
            {
                // Short titles that were not set manually are cleared on the incoming references.
                // Manual short titles are kept as received.
                if (newReference.ShortTitleUpdateType != UpdateType.Manual)
                {
                    newReference._valueData.ShortTitle = null;
                }
            }

            // Regeneration runs after the insert, so the keys of the new references are already in
            // the project when the displaced local references get new keys.
            if (conflictingReferences != null)
            {
                foreach (Reference conflictingReference in conflictingReferences)
                    conflictingReference.GenerateBibTeXKey(false);
            }
        }
        /// <summary>
        /// Hands series-title insertion to the shared keyed-entity conflict routine, together with
        /// lambdas for lookup by key, adding, merging references, copying key properties, merging
        /// values and removing. The value-merge lambda merges only settable properties that are not
        /// part of the key. It returns the properties whose merge reported a change.
        /// </summary>
        protected void InsertSeriesTitlesWithConflictHandling(IEnumerable<SeriesTitle> newSeriesTitles)
        {
            if (!newSeriesTitles.Any())
                return;

            // The merge lambda's Where calls MergePropertyValues lazily, so the merge only happens
            // when the returned sequence is enumerated, and again on each enumeration.
            InsertKeyedEntitiesWithConflictHandling(newSeriesTitles,
                                                    key => Project.SeriesTitles.FindKey(key),
                                                    entities => Project.SeriesTitles.AddItemRange(entities),
                                                    (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                                                    ReferencePropertyId.SeriesTitle,
                                                    null,
                                                    null,
                                                    KnowledgeItemPropertyId.Id,
                                                    null,
                                                    null,
                                                    SeriesTitlePropertyId.Id,
                                                    null,
                                                    LocationPropertyId.Id,
                                                    (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                                                    (conflictingEntity, existingEntity) => SeriesTitlePropertyDescriptor.GetPropertyDescriptors()
                                                                                                                        .Where(propertyDescriptor => propertyDescriptor.CanSetValue &&
                                                                                                                                                     !propertyDescriptor.IsPartOfKey)
                                                                                                                        .Where(property => conflictingEntity.MergePropertyValues(existingEntity, property))
                                                                                                                        .Select(property => property.PropertyEnum),
                                                    entity => Project.SeriesTitles.Remove(entity));
        }
        /// <summary>
        /// Groups new task items by their owning reference so each owner receives its items in one
        /// AddItemRange call. Items with no reference go to the project-level task list, and the
        /// rest go to their reference's own task list.
        /// </summary>
        protected void InsertTaskItems(IEnumerable<TaskItem> newTaskItems)
        {
            if (!newTaskItems.Any())
                return;

            foreach (IGrouping<Reference, TaskItem> taskItemGroup in newTaskItems.GroupBy(taskItem => taskItem.Reference)
                                                                                 .Select(g => g))
            {
                if (taskItemGroup.Key == null)
                    Project.Tasks.AddItemRange(taskItemGroup.ToList());
                else
                    taskItemGroup.Key._tasks.AddItemRange(taskItemGroup.ToList());
            }
        }
        /// <summary>
        /// Holds pairs of (reference id, parent id) for SetParentReferences. EnsureInitialized
        /// creates the list on first access, so callers can add to it without a null check.
        /// </summary>
        internal List<(Guid reference, Guid parentReference)> ParentReferenceTuples => LazyInitializer.EnsureInitialized(ref _parentReferenceTuples);
        /// <summary>
        /// Applies the collected parent links. If ParentReferenceTuples was never accessed, the
        /// field is still null and nothing happens.
        /// </summary>
        internal void SetParentReferences()
        {
            if (_parentReferenceTuples == null)
                return;

            foreach ((Guid reference, Guid parentReference) parentReferenceTuple in _parentReferenceTuples)
            {
                var reference = Project.References.FindId(parentReferenceTuple.reference);

                // A missing child is skipped silently when the persistence manager marks it
                // Deleted. Any other missing child is reported to telemetry as a database
                // inconsistency and skipped.
                if (reference == null)
                {
                    if (Project.PersistenceManager.GetEntityState(parentReferenceTuple.reference) is EntityState entityState && entityState.HasFlag(EntityState.Deleted))
                        continue;

                    Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found setting the parent-child relationship between references. Reference with ID {parentReferenceTuple.reference} was not found in project."), SeverityLevel.Error, ExceptionFlow.Eat);
                    continue;
                }

                var entityChange = Project.PersistenceManager.GetEntityChange(reference);

                // A pending local change to ParentReference on this reference wins, so the remote
                // parent is not applied.
                if (entityChange != null &&
                    entityChange.EntityState == EntityState.Modified &&
                    entityChange.OriginalValuesMap.ContainsKey(nameof(Reference.ParentReference)))
                {
                    continue;
                }

                Reference newParentReference = null;

                // Guid.Empty means the reference has no parent. newParentReference then stays
                // null, and the update at the end clears the parent.
                if (parentReferenceTuple.parentReference != Guid.Empty)
                {
                    newParentReference = Project.References.FindId(parentReferenceTuple.parentReference);

                    // A missing parent gets the same Deleted-or-report handling as a missing
                    // child.
                    if (newParentReference == null)
                    {
                        if (Project.PersistenceManager.GetEntityState(parentReferenceTuple.parentReference) is EntityState entityState && entityState.HasFlag(EntityState.Deleted))
                            continue;

                        Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found setting the parent-child relationship between references. Reference with ID {parentReferenceTuple.parentReference} was not found in project."), SeverityLevel.Error, ExceptionFlow.Eat);
                        continue;
                    }

                    // When the parent's type does not allow this child's type, the remote link is
                    // not applied. Instead the child reference is marked Modified, with
                    // ParentReference recorded in its original values, so it looks like a local
                    // change. The variable holds the child's entry, not the parent's. An existing
                    // entry in a state other than Modified gets no ParentReference record.
                    if (!newParentReference.ReferenceType.AllowedChildren.Contains(reference.ReferenceType))
                    {
                        var parentReferenceEntityChange = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, reference);

                        if (parentReferenceEntityChange == null)
                        {
                            parentReferenceEntityChange = new EntityChange(EntityState.Modified);
                            Project.PersistenceManager.ChangeMap[reference] = parentReferenceEntityChange;
                        }

                        if (parentReferenceEntityChange.EntityState == EntityState.Modified)
                        {
                            parentReferenceEntityChange.OriginalValuesMap[nameof(Reference.ParentReference)] = null;
                        }
                        continue;
                    }
                }

                // Reached only when the child exists, has no pending local parent change, and the
                // parent is empty or valid.
                reference.UpdateMultiUserParentReference(newParentReference);
            }
        }
        /// <summary>
        /// Moves libraries to the 1-based positions given by their remote priority, where zero
        /// means no remote position. It runs only when a priority change was flagged.
        /// </summary>
        protected void SortLibraries()
        {
            if (!_hasLibraryPriorityChange)
                return;

            // Handles libraries in ascending priority, so each move targets positions that earlier
            // moves already set. A library whose Priority already matches is left in place.
            foreach (var library in Project.Libraries
                                           .Where(library => library._dataContractPriority != 0)
                                           .OrderBy(library => library._dataContractPriority))
            {
                if (library.Priority != library._dataContractPriority)
                {
                    // previousLibrary is the library now at 1-based position priority−1, or null
                    // for priority 1. Example: priority 3 gives Libraries[1], the second library,
                    // as the one to move behind.
                    Library previousLibrary = library._dataContractPriority == 1 ? null : Project.Libraries[library._dataContractPriority - 2];
                    Project.Libraries.Move(library, previousLibrary);
                }
            }

            // Resetting every remote priority to zero keeps a later call from applying the same
            // positions again.
            foreach (var library in Project.Libraries)
                library._dataContractPriority = 0;
        }
        /// <summary>
        /// Reorders the quotations of references that received remote quotation-index changes, so
        /// each quotation sits at its remote index.
        /// </summary>
        protected void SortReferenceQuotations()
        {
            // The filter runs under the LiveMap lock, as the LiveMap is read inside it. It keeps
            // bound references once each and drops any reference with pending local
            // quotation-index changes in ChangeMap or LiveMap, so local order wins for those. The
            // filtered list replaces the field.
            lock (Project.PersistenceManager.LiveMapLockingObj)
            {
                _referencesWithQuotationIndexChange = _referencesWithQuotationIndexChange.Where(reference => reference.IsBound)
                                                                                         .Distinct()
                                                                                         .Except(ChangeMapUtility.GetReferencesWithQuotationIndexChange(Project.PersistenceManager.ChangeMap)
                                                                                                                 .Concat(ChangeMapUtility.GetReferencesWithQuotationIndexChange(Project.PersistenceManager.LiveMap)))
                                                                                         .ToList();
            }

            foreach (Reference reference in _referencesWithQuotationIndexChange)
            {
                // Walks target indexes in ascending order, so positions 0 to i−1 are already
                // settled when index i is placed. A quotation whose remote index is i but which
                // sits elsewhere is moved behind the quotation now at i−1, or to the front for
                // index 0. Example: remote index 2 found at position 4 is moved behind
                // Quotations[1].
                for (int i = 0; i < reference.Quotations.Count; i++)
                {
                    var remoteIndexedQuotation = reference.Quotations.Where(q => q._dataContractQuotationIndex == i)
                                                                      .FirstOrDefault();

                    // If no quotation carries index i, a verbose trace is written and that
                    // position is skipped.
                    if (remoteIndexedQuotation == null)
                    {
                        Telemetry.TrackTrace("Quotation._dataContractQuotationIndex cannot be found.", SeverityLevel.Verbose);
                        continue;
                    }

                    if (remoteIndexedQuotation.QuotationIndex != remoteIndexedQuotation._dataContractQuotationIndex)
                    {
                        var previousQuotation = remoteIndexedQuotation._dataContractQuotationIndex != 0 ? reference.Quotations[remoteIndexedQuotation._dataContractQuotationIndex.Value - 1] : null;
                        reference.Quotations.Move(remoteIndexedQuotation, previousQuotation);
                    }
                }
            }
        }
        /// <summary>
        /// Applies remote property values to existing annotations. Each inner list is one
        /// annotation and must contain its Id pair, otherwise First throws. Unknown ids are
        /// ignored, and only the Unchanged and Modified states are handled.
        /// </summary>
        protected void UpdateAnnotations(List<List<PropertyValuePair<Annotation>>> propertyValuesMap)
        {
            foreach (var propertyValues in propertyValuesMap)
            {
                var annotationId = propertyValues.Where(pair => pair.Property == AnnotationPropertyDescriptor.Id)
                                                 .Select(pair => pair.Value.ToGuid())
                                                 .First();

                var existingAnnotation = Project.AllAnnotations.FindId(annotationId);

                if (existingAnnotation != null)
                {
                    var existingAnnotationEntityChange = Project.PersistenceManager.GetEntityChange(existingAnnotation);

                    switch (existingAnnotationEntityChange?.EntityState ?? EntityState.Unchanged)
                    {
                        case EntityState.Unchanged:
                            {
                                // Item2 false marks a property whose remote value equals the local
                                // one. Those pairs are dropped. The update runs only if something
                                // beyond the Id pair remains, that is, Count greater than 1.
                                var syncEqualsLocalValue = existingAnnotation.WillUpdateMultiUserChanges(propertyValues)
                                                                             .Where(item => !item.Item2)
                                                                             .Select(item => item.Item1.Property)
                                                                             .ToList();

                                propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

                                if (propertyValues.Count > 1)
                                    existingAnnotation.UpdateMultiUserChanges(propertyValues);
                            }
                            break;
                        case EntityState.Modified:
                            {
                                // Example: the remote list holds Id, P1 and P2, and P1 is locally
                                // modified. P1 is dropped, so local wins, and Id plus P2 (count 2)
                                // are applied. If P1's remote value already equals the local
                                // value, P1 also leaves OriginalValuesMap and no longer counts as
                                // a pending local change. The ids are collected before RemoveAll
                                // trims the list.
                                var willBeUpdatedPropertyIds = existingAnnotation.WillUpdateMultiUserChanges(propertyValues)
                                                                                 .Where(item => !item.Item2)
                                                                                 .Select(item => item.Item1.Property.ToString())
                                                                                 .ToList();

                                propertyValues.RemoveAll(pair => existingAnnotationEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

                                foreach (var willBeUpdatedPropertyId in willBeUpdatedPropertyIds)
                                    existingAnnotationEntityChange.OriginalValuesMap.Remove(willBeUpdatedPropertyId);

                                if (propertyValues.Count > 1)
                                    existingAnnotation.UpdateMultiUserChanges(propertyValues);
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Works like UpdateAnnotations for categories. It also sets aside each category's
        /// KnowledgeItems pair, together with its Id pair, for
        /// UpdateCategoryKnowledgeItemsWithConflictHandling, and removes it here. As a result, the
        /// Count greater than 1 check and the updates below only cover the other properties.
        /// </summary>
        protected void UpdateCategories(List<List<PropertyValuePair<Category>>> propertyValuesMap)
        {
            foreach (var propertyValues in propertyValuesMap)
            {
                var categoryId = propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.Id)
                                               .Select(pair => pair.Value.ToGuid())
                                               .First();

                var existingCategory = Project.AllCategories.FindId(categoryId);

                if (existingCategory != null)
                {
                    var knowledgeItemsPair = propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.KnowledgeItems)
                                                           .FirstOrDefault();

                    if (knowledgeItemsPair != null)
                    {
                        CategoryKnowledgeItemsPropertyValuesMap.Add(new List<PropertyValuePair<Category>>
                        {
                            propertyValues.Where(p => p.Property == CategoryPropertyDescriptor.Id).First(),
                            knowledgeItemsPair
                        });

                        propertyValues.Remove(knowledgeItemsPair);
                    }

                    var existingCategoryEntityChange = Project.PersistenceManager.GetEntityChange(existingCategory);

                    switch (existingCategoryEntityChange?.EntityState ?? EntityState.Unchanged)
                    {
                        case EntityState.Unchanged:
                            {
                                var syncEqualsLocalValue = existingCategory.WillUpdateMultiUserChanges(propertyValues)
                                                                           .Where(item => !item.willUpdate)
                                                                           .Select(item => item.Item1.Property)
                                                                           .ToList();

                                propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

                                if (propertyValues.Count > 1)
                                    existingCategory.UpdateMultiUserChanges(propertyValues.Except(propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.KnowledgeItems)));
                            }
                            break;
                        case EntityState.Modified:
                            {
                                var willBeUpdatedPropertyIds = existingCategory.WillUpdateMultiUserChanges(propertyValues)
                                                                                .Where(item => !item.willUpdate)
                                                                                .Select(item => item.Item1.Property.ToString())
                                                                                .ToList();

                                propertyValues.RemoveAll(pair => existingCategoryEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

                                foreach (var willBeUpdatedPropertyId in willBeUpdatedPropertyIds)
                                    existingCategoryEntityChange.OriginalValuesMap.Remove(willBeUpdatedPropertyId);

                                if (propertyValues.Count > 1)
                                    existingCategory.UpdateMultiUserChanges(propertyValues.Except(propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.KnowledgeItems)));
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Merges each set-aside remote knowledge-item list of a category with local pending
        /// changes, then applies the merged list. It returns early when UpdateCategories set
        /// nothing aside.
        /// </summary>
        protected virtual void UpdateCategoryKnowledgeItemsWithConflictHandling()
        {
            if (_categoryKnowledgeItemsPropertyValuesMap == null)
                return;

            List<KnowledgeItem> modifiedKnowledgeItems;

            lock (Project.PersistenceManager.LiveMapLockingObj)
            {
                // Locally changed knowledge items are those Added, or Modified with Categories in
                // their original values, taken from both ChangeMap and LiveMap under the lock. An
                // item listed in both maps shows up twice. The Contains checks below make the
                // second pass a no-op.
                modifiedKnowledgeItems = Project.PersistenceManager.ChangeMap
                                                                   .Concat(Project.PersistenceManager.LiveMap)
                                                                   .Where(pair => pair.Key is KnowledgeItem &&
                                                                                  pair.Value != null &&
                                                                                  (pair.Value.EntityState.HasFlag(EntityState.Added) ||
                                                                                   (pair.Value.EntityState.HasFlag(EntityState.Modified) &&
                                                                                    pair.Value.OriginalValuesMap != null &&
                                                                                    pair.Value.OriginalValuesMap.ContainsKey(KnowledgeItemPropertyDescriptor.Categories.ToString()))))
                                                                   .Select(pair => (KnowledgeItem)pair.Key)
                                                                   .ToList();
            }

            foreach (var propertyValues in CategoryKnowledgeItemsPropertyValuesMap)
            {
                var categoryId     = propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.Id)
                                                   .Select(pair => pair.Value.ToGuid())
                                                   .First();

                var existingCategory = Project.AllCategories.FindId(categoryId);

                if (existingCategory != null)
                {
                    var categoryKnowledgeItemIds = propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.KnowledgeItems)
                                                                 .Select(pair => pair.Value.ToGuids())
                                                                 .First();

                    foreach (var modifiedKnowledgeItem in modifiedKnowledgeItems)
                    {
                        // An item locally assigned to the category but missing from the remote
                        // list is inserted at its local index, clamped to the list length.
                        // Example: remote [a, b] and local index 5 give [a, b, c]. An item removed
                        // locally but still listed remotely is taken out.
                        if (modifiedKnowledgeItem.Categories.Contains(existingCategory) && !categoryKnowledgeItemIds.Contains(modifiedKnowledgeItem.Id))
                        {
                            int localKnowledgeItemIndex = existingCategory._knowledgeItems.IndexOf(modifiedKnowledgeItem);
                            localKnowledgeItemIndex = localKnowledgeItemIndex > categoryKnowledgeItemIds.Count ? categoryKnowledgeItemIds.Count : localKnowledgeItemIndex;
                            categoryKnowledgeItemIds.Insert(localKnowledgeItemIndex, modifiedKnowledgeItem.Id);
                            continue;
                        }

                        if (!modifiedKnowledgeItem.Categories.Contains(existingCategory) && categoryKnowledgeItemIds.Contains(modifiedKnowledgeItem.Id))
                            categoryKnowledgeItemIds.Remove(modifiedKnowledgeItem.Id);
                    }

                    // The merged id list is written back into the KnowledgeItems pair, and the Id
                    // and KnowledgeItems pairs are applied together.
                    propertyValues.Where(pair => pair.Property == CategoryPropertyDescriptor.KnowledgeItems).First().Value = categoryKnowledgeItemIds;

                    existingCategory.UpdateMultiUserChanges(propertyValues);
                }
            }
        }
    }
}
