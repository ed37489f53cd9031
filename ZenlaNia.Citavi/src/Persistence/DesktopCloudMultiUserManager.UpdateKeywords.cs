/*
 * Applies keyword property values received from cloud sync to the project's local keywords. Each
 * incoming list is matched to a local keyword by its Id, and lists without a matching local
 * keyword are ignored. If the key computed by GetKeyPreview hits no other keyword, knowledge item
 * values are split off into KeywordKnowledgeItemsPropertyValuesMap and the remaining values are
 * applied according to the keyword's local entity state. If the key hits a different keyword, that
 * keyword is merged into the existing one and removed. Affected references, knowledge items and
 * the kept keyword are then marked dirty through their entity changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Breeze.ContextProvider;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Shared;

namespace ZenlaNia.Citavi.Persistence
{
    internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
    {
        /// <summary>
        /// Each inner list holds one keyword's incoming property/value pairs and is expected to
        /// contain an Id pair; the lists may be shortened in place as pairs are filtered out.
        /// </summary>
        protected override void UpdateKeywordsWithConflictHandling(List<List<PropertyValuePair<Keyword>>> propertyValuesMap)
        {
            foreach (List<PropertyValuePair<Keyword>> propertyValues in propertyValuesMap)
            {
                var keywordIdGuid = propertyValues.GetValue(Metadata.KeywordPropertyDescriptor.Id).ToGuid();
                // There is no else branch, so values for keywords that do not exist locally are
                // dropped here.
                var existingKeyword = Project.Keywords.FindId(keywordIdGuid);
                if (existingKeyword != null)
                {
                    // Add keyword sync case without conflict
                    var conflictingKeyword = Project.Keywords.FindKey(GetKeyPreview(existingKeyword, propertyValues));
                    // Finding no keyword for the previewed key, or finding the keyword itself,
                    // means applying the values cannot create a duplicate key.
                    if (conflictingKeyword is null || conflictingKeyword == existingKeyword)
                    {
                        // remove knowledge items from map so only sync caused changes are being applied
                        var knowledgeItemsPV = propertyValues.Where(pair => pair.Property == Metadata.KeywordPropertyDescriptor.KnowledgeItems).FirstOrDefault();
                        // The Id pair is stored together with the knowledge items pair so that the
                        // merge branch can later find this entry by keyword Id. First() relies on
                        // the Id pair that was already read above.
                        if (knowledgeItemsPV != null)
                        {
                            KeywordKnowledgeItemsPropertyValuesMap.Add(new List<PropertyValuePair<Keyword>>() { propertyValues.Where(pair => pair.Property == Metadata.KeywordPropertyDescriptor.Id).First(), knowledgeItemsPV });
                            propertyValues.Remove(knowledgeItemsPV);
                        }
                        var existingKeywordEntityChange = this.Project.PersistenceManager.GetEntityChange(existingKeyword);
                        // A missing entity change counts as Unchanged. Added and Deleted keywords
                        // match no case, so no values are applied to them.
                        switch (existingKeywordEntityChange?.EntityState ?? EntityState.Unchanged)
                        {
                            case EntityState.Modified:
                                // removes all synced properties from multi user changes where changes do not collide with local unsaved changes (so local changes will overrule cloud changes)
                                var changeConflictFreePV = existingKeyword.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
                                // Pairs whose property already has an original value, meaning the
                                // user changed it locally, are dropped so the local value is kept.
                                propertyValues.RemoveAll(pair => existingKeywordEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
                                foreach (var property in changeConflictFreePV)
                                {
                                    // The names collected above are removed from
                                    // OriginalValuesMap, so those properties no longer count as
                                    // locally changed.
                                    existingKeywordEntityChange.OriginalValuesMap.Remove(property);
                                }
                                // filter property values to only collide if local change exists
                                if (propertyValues.Count > 1)
                                {
                                    existingKeyword.UpdateMultiUserChanges(propertyValues);
                                }
                                break;
                            case EntityState.Unchanged:
                                // update remote changed keyword without local changes: 
                                // create a user change and remove local dirty state
                                // removes all PV from map where sync values equals local values
                                List<Metadata.CitaviPropertyDescriptor<Keyword>> syncEqualsLocalValue = existingKeyword.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
                                // Pairs flagged false by WillUpdateMultiUserChanges are removed
                                // before anything is applied.
                                propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));
                                // filter property values to only collide if local change exists
                                if (propertyValues.Count > 1)
                                {
                                    // Knowledge items are excluded here as well, even when no such
                                    // pair was split off above.
                                    existingKeyword.UpdateMultiUserChanges(propertyValues.Except(propertyValues.Where(pair => pair.Property == Metadata.KeywordPropertyDescriptor.KnowledgeItems)));
                                }
                                break;
                        }
                    }
                    else // use conflicting keyword to merge with existing keyword
                    {
                        // Change current keywords first, because the removeable old keywords should not raise an EntityChange event
                        EntityChange existingKeywordKeyEntityChange = default;
                        // set Referencen keywords dirty
                        foreach (var entityChange in existingKeyword
                            .MergeReferences(conflictingKeyword)
                            .ToList()
                            .Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) })
                            .Select(a => a.entityChange)
                            .ToList()
                            .Where(entityChange => entityChange.EntityState == EntityState.Modified))
                        {
                            EntityChangeUtility.SetDirty(entityChange, Metadata.ReferencePropertyId.Keywords);
                        }
                        // Merge related KnowledgeItems
                        IEnumerable<KnowledgeItem> newKnowledgeItems;
                        try
                        {
                            // ToList runs the merge while this flag is set. The finally block
                            // clears the flag even when the merge throws, so later changes are not
                            // treated as part of a sync merge.
                            Project.PersistenceManager.IsMultiUserSyncMerge = true;
                            newKnowledgeItems = existingKeyword.MergeKnowledgeItems(conflictingKeyword).ToList();
                        }
                        finally
                        {
                            Project.PersistenceManager.IsMultiUserSyncMerge = false;
                        }
                        // connect kept keyword to added knowledge item
                        if (_keywordKnowledgeItemsPropertyValuesMap != null)
                        {
                            // This selects the first stored list that contains an Id pair equal to
                            // the kept keyword's Id.
                            var matchingPV = KeywordKnowledgeItemsPropertyValuesMap.SelectMany((pV) => pV, (pV, pair) => new { pV, pair }).Where(a => a.pair.Property == Metadata.KeywordPropertyDescriptor.Id && a.pair.Value.ToGuid() == existingKeyword.Id).Select(a => a.pV).FirstOrDefault();
                            if (matchingPV != null)
                            {
                                PropertyValuePair<Keyword> knowledgeItemIdsPropertyValuePair = matchingPV.Where(p => p.Property == Metadata.KeywordPropertyDescriptor.KnowledgeItems).FirstOrDefault();
                                if (knowledgeItemIdsPropertyValuePair != null)
                                {
                                    List<Guid> knowledgeItemIds = knowledgeItemIdsPropertyValuePair.Value as List<Guid>;
                                    if (knowledgeItemIds != null)
                                    {
                                        // The conflicting keyword's knowledge item ids are
                                        // appended in place, so the stored entry for the kept
                                        // keyword also covers them.
                                        knowledgeItemIds.AddRange(conflictingKeyword.KnowledgeItems.Select(k => k.Id));
                                    }
                                }
                            }
                        }
                        // Set changed KnowledgeItems dirty
                        foreach (var entityChange in newKnowledgeItems
                            .Select(knowledgeItem => new { knowledgeItem, entityChange = GetOrCreateEntityChange(knowledgeItem, EntityState.Modified) })
                            .Select(a => a.entityChange)
                            .ToList()
                            .Where(entityChange => entityChange.EntityState == EntityState.Modified))
                        {
                            // Same pattern as for references: only knowledge items whose entity
                            // change is Modified get their Keywords property marked dirty.
                            EntityChangeUtility.SetDirty(entityChange, Metadata.KnowledgeItemPropertyId.Keywords);
                        }
                        // Mark EntityChange of current Keyword as dirty if there are new KnowledgeItems
                        if (newKnowledgeItems.Any())
                        {
                            // If references already triggered nothing, the entity change for the
                            // kept keyword is created here.
                            if (existingKeywordKeyEntityChange == null)
                            {
                                existingKeywordKeyEntityChange = GetOrCreateEntityChange(existingKeyword, EntityState.Modified);
                            }
                            if (existingKeywordKeyEntityChange.EntityState == EntityState.Modified)
                            {
                                EntityChangeUtility.SetDirty(existingKeywordKeyEntityChange, Metadata.KeywordPropertyId.KnowledgeItems);
                            }
                        }
                        // Remove old keywords
                        Project.Keywords.Remove(conflictingKeyword);
                        // Delete EntityChange for removed keyword if any
                        var (keywordEntityChange, changeSource) = GetOrCreateEntityChangeWithSource(conflictingKeyword, EntityState.Deleted);
                        // A keyword that was only Added has its entity change discarded from the
                        // map that supplied it, so nothing is sent for it. A Modified or Unchanged
                        // keyword becomes Deleted with no original values. A keyword that is
                        // already Deleted is left as it is.
                        switch (keywordEntityChange.EntityState)
                        {
                            case EntityState.Added:
                                switch (changeSource)
                                {
                                    case EntityChangeSource.ChangeMap:
                                        Project.PersistenceManager.ChangeMap.Remove(conflictingKeyword); // remove unnecessary EntityChange
                                        break;
                                    case EntityChangeSource.LiveMap:
                                        Project.PersistenceManager.LiveMap.TryRemove(conflictingKeyword, out _); // remove unnecessary LiveMap EntityChange
                                        break;
                                }
                                break;
                            case EntityState.Modified:
                            case EntityState.Unchanged:
                                keywordEntityChange.EntityState = EntityState.Deleted; // Set removed keyword entity change to Deleted state
                                keywordEntityChange.OriginalValuesMap.Clear();
                                break;
                        }
                        // Mark keyword as dirty if sync properties are different from local properties
                        var permanentlyDirtyProperties = existingKeyword.CopyKeyPropertyValuesFrom(conflictingKeyword).ToList();
                        if (permanentlyDirtyProperties.Any())
                        {
                            // Created only if neither earlier step needed it.
                            if (existingKeywordKeyEntityChange == null)
                            {
                                existingKeywordKeyEntityChange = GetOrCreateEntityChange(existingKeyword, EntityState.Modified);
                            }
                            if (existingKeywordKeyEntityChange.EntityState == EntityState.Modified)
                            {
                                EntityChangeUtility.SetDirty(existingKeywordKeyEntityChange, permanentlyDirtyProperties);
                            }
                        }
                        // Mark properties of existing keyword as dirty if they have been updated by merging
                        var updatedPropertyDescriptors = Metadata.KeywordPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).ToList().Where(property => existingKeyword.MergePropertyValues(conflictingKeyword, property)).Select(property => property.PropertyEnum).ToList();
                        if (updatedPropertyDescriptors.Any())
                        {
                            if (existingKeywordKeyEntityChange == null)
                            {
                                existingKeywordKeyEntityChange = GetOrCreateEntityChange(existingKeyword, EntityState.Modified);
                            }
                            if (existingKeywordKeyEntityChange.EntityState == EntityState.Modified)
                            {
                                EntityChangeUtility.SetDirty(existingKeywordKeyEntityChange, updatedPropertyDescriptors);
                            }
                        }
                        // update multi user changes on current entity
                        existingKeyword.UpdateMultiUserChanges(propertyValues);
                    }
                }
            }
        }
    }
}
