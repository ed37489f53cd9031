/*
 * Merges incoming multi-user changes into the local project: one method reconciles
 * keyword-to-knowledge-item links, the other applies property values to knowledge items. Both
 * compare remote values with pending local edits, using each entity's change record, whose
 * OriginalValuesMap holds the stored value under the property name. A property is only overwritten
 * where the local side has no pending change of its own. The keyword pass rewrites the "Keywords"
 * entries of modified knowledge items, merges the keyword's remote knowledge-item list with local
 * links, and then drops "Keywords" entries that no longer differ from the current keywords.
 */
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence;

internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
{
    protected override void UpdateKeywordKnowledgeItemsWithConflictHandling()
    {
        // Nothing to reconcile unless keyword property values were collected beforehand.
        if (_keywordKnowledgeItemsPropertyValuesMap is null)
            return;

        // Snapshot of modified knowledge items that have keywords and a stored "Keywords" value,
        // paired with the keyword IDs parsed from that stored value.
        var knowledgeItemsWithAddedKeywords = Project.PersistenceManager.ChangeMap
            .OfKeyType<KnowledgeItem>(EntityState.Modified)
            .Where(pair => pair.Entity.Keywords.Any() && pair.EntityChange.OriginalValuesMap.ContainsKey("Keywords"))
            .Select(pair => (knowledgeItem: pair.Entity, addedKeywords: pair.EntityChange.OriginalValuesMap["Keywords"].ToGuids()))
            .ToList();

        foreach (var propertyValues in KeywordKnowledgeItemsPropertyValuesMap)
        {
            // First throws if a property-value list has no Id pair.
            var keywordId = propertyValues
                .Where(pair => pair.Property == KeywordPropertyDescriptor.Id)
                .Select(pair => pair.Value.ToGuid())
                .First();

            var keyword = Project.Keywords.FindId(keywordId);

            if (keyword is null)
            {
                // A missing keyword is expected when it was deleted locally; any other case is
                // traced as an error, and the keyword is skipped.
                if (Project.PersistenceManager.GetEntityState(keywordId) != EntityState.Deleted)
                    Telemetry.TrackTrace("Keyword in \"KeywordKnowledgeItemsPropertyValuesMap\" could not be found in Project and does not have EntityState.Deleted.", SeverityLevel.Error);

                continue;
            }

            // The value may already be a List<Guid> or a string to parse; an empty list is used
            // when neither yields IDs, so later Add and Remove calls have a list to work on.
            var remoteKnowledgeItemIds = propertyValues
                .Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems)
                .Select(pair => pair.Value as List<Guid> ?? pair.Value.ToGuids() ?? new List<Guid>())
                .First();

            // For snapshot items whose stored keywords lack this keyword, re-reads the current
            // stored string, removes the ID from it and writes it back joined with ";".
            foreach (var item in knowledgeItemsWithAddedKeywords.Where(item => !item.addedKeywords.Contains(keywordId)))
            {
                var entityChange = Project.PersistenceManager.GetEntityChange(item.knowledgeItem);
                var keywordIds = entityChange.OriginalValuesMap["Keywords"].ToGuids();
                _ = keywordIds.Remove(keywordId);
                entityChange.OriginalValuesMap["Keywords"] = keywordIds.ToString(";");
            }

            var localKnowledgeItemIds = keyword.KnowledgeItems
                .Select(knowledgeItem => knowledgeItem.Id)
                .ToList();

            // Left outer join: every remote ID is paired with the matching local ID, or with
            // Guid.Empty when it is not linked locally. Remote {A,B} and local {B,C} give
            // (A,Empty) and (B,B).
            var added = remoteKnowledgeItemIds
                .GroupJoin(localKnowledgeItemIds,
                remoteId => remoteId,
                localId => localId,
                (remoteId, localIds) => new { remoteId, localIds })
                .SelectMany(
                    item => item.localIds.DefaultIfEmpty(),
                    (item, localId) => (item.remoteId, localId))
                .ToList();

            foreach (var (remoteId, localId) in added)
            {
                var knowledgeItem = Project.AllKnowledgeItems.FindId(remoteId);

                if (knowledgeItem is null)
                {
                    // As with keywords, only a missing item that was not deleted locally is
                    // reported.
                    if (Project.PersistenceManager.GetEntityState(remoteId) != EntityState.Deleted)
                        Telemetry.TrackTrace("KnowledgeItem in \"addedRemote\" ID list could not be found in Project and does not have EntityState.Deleted.", SeverityLevel.Error);

                    continue;
                }
                else
                {
                    var entityChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);

                    // Only items with a pending local edit of their keywords need reconciling; for
                    // other items the remote list is kept as it is.
                    if (entityChange is not null && entityChange.EntityState.HasFlag(EntityState.Modified) && entityChange.OriginalValuesMap.TryGetValue("Keywords", out var o))
                    {
                        var knowledgeItemKeywordIds = o.ToGuids();
                        // Remote link that is not local, while the item's stored keywords already
                        // contain this keyword: the local side dropped the link, so it is taken
                        // out of the remote list. Otherwise the keyword ID is appended to the
                        // stored keywords.
                        if (localId == default && knowledgeItemKeywordIds.Contains(keyword.Id))
                        {
                            _ = remoteKnowledgeItemIds.Remove(remoteId);
                        }
                        else
                        {
                            knowledgeItemKeywordIds.Add(keyword.Id);
                            entityChange.OriginalValuesMap["Keywords"] = knowledgeItemKeywordIds.ToString(";");
                        }
                    }
                }
            }

            // Left anti-join: local IDs that do not appear in the remote list as trimmed above.
            // Local {B,C} against remote {A,B} gives {C}.
            var removed = localKnowledgeItemIds
                .GroupJoin(remoteKnowledgeItemIds,
                localId => localId,
                localId => localId,
                (localId, remoteId) => new { localId, remoteId })
                .SelectMany(
                    item => item.remoteId.DefaultIfEmpty(),
                    (item, remoteId) => new { item.localId, remoteId })
                .Where(item => item.remoteId == default)
                .Select(item => item.localId)
                .ToList();

            foreach (var localId in removed)
            {
                var knowledgeItem = Project.AllKnowledgeItems.FindId(localId);

                if (knowledgeItem is null)
                {
                    Telemetry.TrackTrace("KnowledgeItem in \"addedLocal\" ID list could not be found in Project.", SeverityLevel.Error);
                    continue;
                }

                var entityChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);

                // A locally added link, on an item whose stored keywords lack this keyword, is
                // kept by adding it to the remote list.
                if (entityChange is not null && entityChange.EntityState.HasFlag(EntityState.Modified) && entityChange.OriginalValuesMap.TryGetValue("Keywords", out var o))
                {
                    var remoteKeywordIds = o.ToGuids();
                    if (remoteKeywordIds?.Contains(keyword.Id) == false)
                        remoteKnowledgeItemIds.Add(localId);
                }
            }

            // Removes the link entities of this keyword from the live map under its lock. The
            // query is materialised with ToList so the map is not changed while it is being
            // enumerated.
            lock (Project.PersistenceManager.LiveMapLockingObj)
                foreach (var knowledgeItemKeyword in Project.PersistenceManager.LiveMap.OfKeyType<KnowledgeItemKeyword>().Where(pair => pair.Entity.KeywordId == keyword.Id).Select(pair => pair.Entity).ToList())
                    Project.PersistenceManager.LiveMap.Remove(knowledgeItemKeyword);

            // The same removal in the change map, with no lock taken.
            foreach (var knowledgeItemKeyword in Project.PersistenceManager.ChangeMap.OfKeyType<KnowledgeItemKeyword>().Where(pair => pair.Entity.KeywordId == keyword.Id).Select(pair => pair.Entity).ToList())
                _ = Project.PersistenceManager.ChangeMap.Remove(knowledgeItemKeyword);

            // The merged list replaces the incoming one before the keyword applies the values.
            propertyValues.Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems).First().Value = remoteKnowledgeItemIds;
            keyword.UpdateMultiUserChanges(propertyValues);
        }

        // Final pass: where an item's stored "Keywords" equals its current keyword IDs under
        // SimpleCollectionComparer, the entry is removed, since no keyword difference is left.
        foreach (var changePair in Project.PersistenceManager.ChangeMap.OfKeyType<KnowledgeItem>(EntityState.Modified).Where(pair => pair.EntityChange.OriginalValuesMap.ContainsKey("Keywords")))
        {
            var remoteKeywordIds = changePair.EntityChange.OriginalValuesMap["Keywords"].ToGuids();
            IEnumerable<Guid> localKeywordIds = changePair.Entity.Keywords.Select(keyword => keyword.Id);

            if (SimpleCollectionComparer<Guid>.Default.Equals(remoteKeywordIds, localKeywordIds))
                _ = changePair.EntityChange.OriginalValuesMap.Remove("Keywords");
        }
    }

    protected override void UpdateKnowledgeItems(List<List<PropertyValuePair<KnowledgeItem>>> propertyValuesMap)
    {
        foreach (var propertyValues in propertyValuesMap)
        {
            // Like the keyword pass, First throws if a list has no Id pair.
            var knowledgeItemId = propertyValues
                .Where(pair => pair.Property == KnowledgeItemPropertyDescriptor.Id)
                .Select(pair => pair.Value.ToGuid())
                .First();

            // Values for knowledge items not found in the project are ignored.
            var knowledgeItem = Project.AllKnowledgeItems.FindId(knowledgeItemId);

            if (knowledgeItem is not null)
            {
                var existingKnowledgeItemEntityChange = Project.PersistenceManager.GetEntityChange(knowledgeItem);
                // Yields each incoming pair together with a flag; pairs whose flag is false are
                // handled specially in both branches below.
                var knowledgeItemPropertiesWithFinalValues = knowledgeItem.WillUpdateMultiUserChanges(propertyValues);

                // A missing change record counts as Unchanged. The switch compares exact values,
                // so Added, Deleted or combined flag states fall to default and nothing is
                // applied.
                switch (existingKnowledgeItemEntityChange?.EntityState ?? EntityState.Unchanged)
                {
                    case EntityState.Unchanged:
                        var syncEqualsLocalValue = knowledgeItemPropertiesWithFinalValues.Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();

                        // Drops the pairs flagged false, so only the remaining values are applied.
                        _ = propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

                        // Values are applied only when more than one pair is left.
                        if (propertyValues.Count > 1)
                            knowledgeItem.UpdateMultiUserChanges(propertyValues);

                        break;

                    // existingKnowledgeItemEntityChange is non-null here, because a null record
                    // maps to Unchanged.
                    case EntityState.Modified:
                        var localFinalPropertiesWithDifferentSyncValues = knowledgeItemPropertiesWithFinalValues
                            .Where(item => !item.Item2)
                            .Select(item => item.Item1.Property.ToString())
                            .ToList();

                        // Locally edited properties keep their local value: incoming pairs whose
                        // property name is a key of the stored values are dropped.
                        _ = propertyValues.RemoveAll(pair => existingKnowledgeItemEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

                        // Stored values for properties flagged false are removed from the change
                        // record.
                        foreach (var propertyName in localFinalPropertiesWithDifferentSyncValues)
                            _ = existingKnowledgeItemEntityChange.OriginalValuesMap.Remove(propertyName);

                        // If only Id and TextComplexity entries remain, the whole map is cleared.
                        if (!existingKnowledgeItemEntityChange.OriginalValuesMap.Where(pair => !pair.Key.Equals("Id")
                            && !pair.Key.Equals("TextComplexity")).Any())
                        {
                            existingKnowledgeItemEntityChange.OriginalValuesMap.Clear();
                        }

                        if (propertyValues.Count > 1)
                        {
                            knowledgeItem.UpdateMultiUserChanges(propertyValues);
                        }

                        break;

                    default:
                        break;
                }

                // Checked after the filtering above, so only a QuotationIndex value that is still
                // pending application marks the reference. In the default case the list is not
                // filtered.
                if (knowledgeItem.Reference is not null)
                {
                    if (propertyValues.Where(pair => pair.Property == KnowledgeItemPropertyDescriptor.QuotationIndex).Any())
                        _referencesWithQuotationIndexChange.Add(knowledgeItem.Reference);
                }
            }
        }
    }
}
