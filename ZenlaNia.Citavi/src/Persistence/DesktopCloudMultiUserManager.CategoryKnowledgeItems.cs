using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Comparers;
using static ZenlaNia.Citavi.Persistence.ChangeMapUtility;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// The <see cref="DesktopCloudMultiUserManager"/> class merges data between the cloud database and the desktop database.
    /// </summary>
    partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
    {
        protected override void UpdateCategoryKnowledgeItemsWithConflictHandling()
        {
            // Nothing to reconcile when no category brought remote item lists.
            if (_categoryKnowledgeItemsPropertyValuesMap is null)
                return;

            // Snapshot of the modified items whose categories changed, taken before the loop
            // rewrites their original values. Only the item part is used below.
            var knowledgeItems = Project.PersistenceManager.ChangeMap.OfKeyType<KnowledgeItem>(EntityState.Modified)
                .Where(x => x.EntityChange.PropertyNames.Contains("Categories"))
                .Select(x => (knowledgeItem: x.Entity, remoteCategories: x.EntityChange.OriginalValuesMap["Categories"].ToGuids()))
                .ToList();
            foreach (var knowledgeItemCategoriesPropertyValuePair in CategoryKnowledgeItemsPropertyValuesMap)
            {
                // First throws when an entry has no CategoryId value, so every entry must carry
                // one.
                var categoryId = knowledgeItemCategoriesPropertyValuePair.Where(x => x.Property == CategoryPropertyDescriptor.Id).Select(x => x.Value.ToGuid()).First();
                var category = Project.AllCategories.FindId(categoryId);

                if (category is null)
                {
                    // "Category" may be undefined, because it has been deleted while the <see cref="KnowledgeItem"/> is still there.

                    switch (Project.PersistenceManager.GetEntityState(categoryId))
                    {
                        // A category deleted in this sync leaves stale links behind, which are
                        // skipped without logging.
                        case EntityState.Deleted: // Nothing to do.
                            break;
                        default: // Track when things go wild.
                            Telemetry.TrackTrace($"Category in \"{nameof(CategoryKnowledgeItemsPropertyValuesMap)}\" could not be found in Project and does not have EntityState.Deleted.", SeverityLevel.Error);
                            break;
                    }
                    continue;
                }

                // Get the old remote knowledge item IDs from the categories "CategoryKnowledgeItemsPropertyValuesMap".
                // The ids arrive as a ';'-joined string (UpdateCategoryHierarchy) or as a list.
                var remoteKnowledgeItemIds = knowledgeItemCategoriesPropertyValuePair
                    .Where(x => x.Property == CategoryPropertyDescriptor.KnowledgeItems)
                    .Select(x => x.Value as List<Guid> ?? x.Value.ToGuids() ?? new List<Guid>())
                    .First();

                // BEGIN HANDLING THE THINGS THAT COULD NOT BE HANDLED BY NORMAL MERGE-----------------------------------

                // 1. Find relations with contradicting adds and deletes.
                foreach (var knowledgeItem in knowledgeItems.Where(x => x.knowledgeItem.Categories.Contains(category)).Select(x => x.knowledgeItem))
                {
                    // Step 1 takes this category out of the original categories of every modified
                    // item that holds it now, so step 2 decides each relation again from the
                    // category's side.
                    var knowledgeItemChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);
                    var categories = knowledgeItemChange.OriginalValuesMap["Categories"].ToGuids();
                    categories.Remove(categoryId);
                    // Now that we removed the relation, mirror this change to the item by updating "OriginalValuesMap".
                    knowledgeItemChange.OriginalValuesMap["Categories"] = string.Join(";", categories);
                }

                // 2. Compare the remote knowledge items of the category with the local ones.
                var localKnowledgeItemIds = category.KnowledgeItems.Select(x => x.Id).ToList();
                // Left outer join of remote IDs against local IDs: each remote ID yields one atom,
                // with isDeletedLocal true when the category no longer holds that item locally. A
                // duplicate ID in the local list would yield that remote ID twice. The comparison
                // with default relies on a real ID never being Guid.Empty.
                var addedAtoms = remoteKnowledgeItemIds
                    .GroupJoin(localKnowledgeItemIds, x => x, x => x, (x, y) => new { addedRemote = x, isAlsoAddedLocal = y })
                    .SelectMany(x => x.isAlsoAddedLocal.DefaultIfEmpty(), (x, y) => new { x.addedRemote, isDeletedLocal = y == default })
                    .ToList();

                foreach (var atom in addedAtoms)
                {
                    var systemId = atom.addedRemote;
                    var knowledgeItem = Project.AllKnowledgeItems.FindId(systemId);
                    if (knowledgeItem is null)
                    {
                        var knowledgeItemEntityState = Project.PersistenceManager.GetEntityState(systemId);
                        switch (knowledgeItemEntityState)
                        {
                            // A deleted item is skipped, and its ID stays in the remote list.
                            case EntityState.Deleted:
                                break;
                            default: // Track when things go wild.
                                Telemetry.TrackTrace($"KnowledgeItem in \"addedRemote\" ID list could not be found in Project and does not have EntityState.Deleted.", SeverityLevel.Error);
                                break;
                        }
                        continue;
                    }

                    var knowledgeItemChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);
                    // Only modified items with a recorded categories value take part, because no
                    // conflict can exist without one.
                    if (knowledgeItemChange is not null && knowledgeItemChange.EntityState.HasFlag(EntityState.Modified) && knowledgeItemChange.OriginalValuesMap.TryGetValue("Categories", out var categories))
                    {
                        var categoryGuids = categories.ToGuids();
                        // Axiom for local "add" versus remote "delete" contradiction.
                        if (atom.isDeletedLocal && categoryGuids.Contains(category.Id))
                            remoteKnowledgeItemIds.Remove(systemId);
                        else
                        {
                            // Otherwise the category is recorded in the item's original
                            // categories, so that side agrees with the category's remote list. The
                            // same string.Join(";") form used in step 1 is kept.
                            categoryGuids.Add(category.Id);
                            knowledgeItemChange.OriginalValuesMap["Categories"] = string.Join(";", categoryGuids);
                        }
                    }
                }

                // 3. Find removed remote knowledge items that have been added locally.
                var removedAtoms = localKnowledgeItemIds
                    .GroupJoin(remoteKnowledgeItemIds, x => x, x => x, (x, y) => new { addedLocal = x, isAlsoAddedRemote = y })
                    .SelectMany(x => x.isAlsoAddedRemote.DefaultIfEmpty(), (x, y) => new { x.addedLocal, isDeletedRemote = y == default })
                    .Where(x => x.isDeletedRemote)
                    .Select(x => x.addedLocal)
                    .ToList();

                // Add atoms to "remoteKnowledgeItemIds"
                foreach (var systemId in removedAtoms)
                {
                    // A local relation should always point to a loaded item, so a missing one is
                    // logged and skipped.
                    var knowledgeItem = Project.AllKnowledgeItems.FindId(systemId);
                    if (knowledgeItem is null)
                    {
                        Telemetry.TrackTrace($"KnowledgeItem in \"addedLocal\" ID list could not be found in Project.", SeverityLevel.Error);
                        continue;
                    }

                    var knowledgeItemChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);

                    // Axiom for local "delete" versus remote "add" contradiction.
                    if (knowledgeItemChange is not null && knowledgeItemChange.EntityState.HasFlag(EntityState.Modified) && knowledgeItemChange.OriginalValuesMap.TryGetValue("Categories", out var categories))
                    {
                        // The item's original categories lack this category, so the local removal
                        // wins over the remote add and the item is put back into the remote list.
                        // When ToGuids returns null, the comparison with false fails and nothing
                        // is added.
                        if (categories.ToGuids()?.Contains(category.Id) == false)
                            remoteKnowledgeItemIds.Add(systemId);
                    }
                }

                // 4. Remove all category <-> knowledge item relations that are not part of "remoteKnowledgeItemIds".
                lock (Project.PersistenceManager.LiveMapLockingObj)
                {
                    // Both maps are filtered into a list before removing, so the enumeration is
                    // never changed while it runs. Any relation of this category whose item is not
                    // in the reconciled remote list is dropped.
                    foreach (var knowledgeItemCategory in Project.PersistenceManager.LiveMap.OfKeyType<KnowledgeItemCategory>(null).Where(x => x.Entity.CategoryId == categoryId && remoteKnowledgeItemIds.Contains(x.Entity.KnowledgeItemId) == false).Select(x => x.Entity).ToList())
                        Project.PersistenceManager.LiveMap.Remove(knowledgeItemCategory);
                }

                // Relations found in the change map are also removed from the change map, so they
                // are not saved.
                foreach (var knowledgeItemCategory in Project.PersistenceManager.ChangeMap.OfKeyType<KnowledgeItemCategory>(null).Where(x => x.Entity.CategoryId == categoryId && remoteKnowledgeItemIds.Contains(x.Entity.KnowledgeItemId) == false).Select(x => x.Entity).ToList())
                    Project.PersistenceManager.ChangeMap.Remove(knowledgeItemCategory);

                // Update "_categoryKnowledgeItemsPropertyValuesMap" with "remoteKnowledgeItemIds".
                knowledgeItemCategoriesPropertyValuePair.First(x => x.Property == CategoryPropertyDescriptor.KnowledgeItems).Value = remoteKnowledgeItemIds;

                // Now we can actually update the "CategoryKnowledgeItems" of the category.
                category.UpdateMultiUserChanges(knowledgeItemCategoriesPropertyValuePair);
            }

            // Update "_knowledgeItemsCategoriesMap".
            foreach (var knowledgeItemChange in Project.PersistenceManager.ChangeMap.OfKeyType<KnowledgeItem>(EntityState.Modified).Where(x => x.EntityChange.PropertyNames.Contains("Categories")))
            {
                var remoteCategories = knowledgeItemChange.EntityChange.OriginalValuesMap["Categories"].ToGuids();
                var knowledgeItemCategories = knowledgeItemChange.Entity.Categories.Select(x => x.Id);
                // When the original categories equal the current ones, the entry has no effect and
                // is removed, so the item no longer counts as a category change.
                if (SimpleCollectionComparer<Guid>.Default.Equals(remoteCategories, knowledgeItemCategories))
                    knowledgeItemChange.EntityChange.OriginalValuesMap.Remove("Categories"); // The change effectivly changes nothing relative to "_knowledgeItemsCategoriesMap".
            }
        }
    }
}
