/*
 * Merges property changes received from other users into local keywords, KnowledgeItems, locations
 * and libraries. Each method walks groups of property/value pairs, reads the group's Id pair,
 * finds the local entity by that Id and skips groups whose entity does not exist locally. For a
 * locally Modified entity, incoming pairs for properties already in its OriginalValuesMap are
 * dropped so local edits are kept. For an Unchanged entity, pairs flagged false by
 * WillUpdateMultiUserChanges are dropped and the rest are applied. Library key clashes are
 * resolved by merging the conflicting library into the existing one and deleting it.
 */
#pragma warning disable // disabling all compiler warnings
using Aspose.Words;
using Breeze.ContextProvider;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{

	internal abstract partial class DesktopMultiUserManager : MultiUserManager
	{
		#region Methods

		/// <summary>
		/// Rebuilds each incoming keyword's KnowledgeItems id list so that links added or removed
		/// locally on pending KnowledgeItems survive, then applies the adjusted group to the local
		/// keyword.
		/// </summary>
		protected virtual void UpdateKeywordKnowledgeItemsWithConflictHandling()
		{
			// Without a pending keyword map there is nothing to reconcile.
			if (_keywordKnowledgeItemsPropertyValuesMap == null)
				return;

			List<KnowledgeItem> knowledgeItemsWithChanges; // Contains KnowledgeItem entities that have been Added, or Modified with keywords in the OriginalValuesMap
			// The ChangeMap and LiveMap entries are combined and materialised with ToList inside
			// the lock, so enumeration finishes before the lock is released; an item counts only
			// if it was Added or had its Keywords changed.
			lock (Project.PersistenceManager.LiveMapLockingObj)
				knowledgeItemsWithChanges = Project.PersistenceManager.ChangeMap.Concat(Project.PersistenceManager.LiveMap)
					.Where(pair => pair.Key is KnowledgeItem && pair.Value != null && (pair.Value.EntityState.HasFlag(EntityState.Added) || (pair.Value.EntityState.HasFlag(EntityState.Modified) && pair.Value.OriginalValuesMap != null && pair.Value.OriginalValuesMap.ContainsKey(KnowledgeItemPropertyDescriptor.Keywords.ToString()))))
					.Select(pair => (KnowledgeItem)pair.Key).ToList();

			foreach (var keywordKnowledgeItemsPropertyValuePairs in KeywordKnowledgeItemsPropertyValuesMap)
			{
				// First throws if a group has no Id pair.
				var keword__ItemsId = keywordKnowledgeItemsPropertyValuePairs.Where(pair => pair.Property == KeywordPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var localKeyword = Project.Keywords.FindId(keword__ItemsId);
				if (localKeyword != null)
				{
					var localKnowledgeItems = keywordKnowledgeItemsPropertyValuePairs.Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems).Select(pair => pair.Value.ToGuids()).First();

					foreach (var knowledgeItem in knowledgeItemsWithChanges)
					{
						// Local link missing from the incoming list: the id is inserted at the
						// item's position in the local keyword's list, clamped to the incoming
						// count, e.g. local index 5 with 3 incoming ids inserts at 3, the end.
						if (knowledgeItem.Keywords.Contains(localKeyword) && !localKnowledgeItems.Contains(knowledgeItem.Id))
						{
							int indexOfKnowledgeItem = localKeyword._knowledgeItems.IndexOf(knowledgeItem);
							indexOfKnowledgeItem = indexOfKnowledgeItem > localKnowledgeItems.Count ? localKnowledgeItems.Count : indexOfKnowledgeItem;
							localKnowledgeItems.Insert(indexOfKnowledgeItem, knowledgeItem.Id);
						}
						else if (!knowledgeItem.Keywords.Contains(localKeyword) && localKnowledgeItems.Contains(knowledgeItem.Id))
						{
							// Link removed locally but still listed by the other user, so the
							// local removal wins.
							localKnowledgeItems.Remove(knowledgeItem.Id);
						}
					}

					// The adjusted list is written back into the group's own KnowledgeItems pair
					// before the group is applied.
					keywordKnowledgeItemsPropertyValuePairs.Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems).First().Value = localKnowledgeItems;

					localKeyword.UpdateMultiUserChanges(keywordKnowledgeItemsPropertyValuePairs);
				}
			}
		}

		/// <summary>
		/// Applies incoming KnowledgeItem groups. Local entities found in states other than
		/// Modified or Unchanged get no values applied, yet still take part in the QuotationIndex
		/// check below.
		/// </summary>
		protected virtual void UpdateKnowledgeItems(List<List<PropertyValuePair<KnowledgeItem>>> propertyValuesMap)
		{
			foreach (var propertyValuePairs in propertyValuesMap)
			{
				var id = propertyValuePairs.Where(pair => pair.Property == KnowledgeItemPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var existingKnowledgeItem = Project.AllKnowledgeItems.FindId(id);
				if (existingKnowledgeItem != null)
				{
					var existingKnowledgeItemEntityChange = Project.PersistenceManager.GetEntityChange(existingKnowledgeItem);
					// An entity with no tracked change is handled as Unchanged.
					switch (existingKnowledgeItemEntityChange?.EntityState ?? EntityState.Unchanged)
					{
						case EntityState.Modified:
							// The Categories and Keywords pairs are captured before RemoveAll can
							// take them out of the group.
							var categoiesValuePair = propertyValuePairs.FirstOrDefault(pair => pair.Property == KnowledgeItemPropertyDescriptor.Categories);
							var keywordsValuePair = propertyValuePairs.FirstOrDefault(pair => pair.Property == KnowledgeItemPropertyDescriptor.Keywords);
							// Must run before RemoveAll, because the flagged pairs are looked up
							// in the unfiltered group.
							var propertyKeysToBeRemovedFromChanges = existingKnowledgeItem.WillUpdateMultiUserChanges(propertyValuePairs).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
							propertyValuePairs.RemoveAll(pair => existingKnowledgeItemEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
							foreach (var propertyKey in propertyKeysToBeRemovedFromChanges)
								existingKnowledgeItemEntityChange.OriginalValuesMap.Remove(propertyKey);
							// A group reduced to a single pair, such as the lone Id, has nothing
							// further to apply.
							if (propertyValuePairs.Count > 1) existingKnowledgeItem.UpdateMultiUserChanges(propertyValuePairs);

							if (categoiesValuePair != null)
							{
								// Incoming category ids that do not resolve locally are ignored.
								// The loop covers the symmetric difference, e.g. current {A,B} and
								// incoming {B,C} gives A and C, so each affected category has its
								// KnowledgeItems link marked dirty.
								var localCategories = from a in categoiesValuePair.Value.ToGuids().Select(catgegoryId => new { catgegoryId, category = Project.AllCategories.FindId(catgegoryId) }) where a.category != null select a.category;
								foreach (var localCategory in existingKnowledgeItem.Categories.Except(localCategories).Concat(localCategories.Except(existingKnowledgeItem.Categories)))
								{
									var localCategoryEntityChange = GetOrCreateEntityChange(localCategory, EntityState.Modified);
									// Only Modified changes are marked; a category whose change is
									// in another state is left as it is.
									if (localCategoryEntityChange.EntityState == EntityState.Modified)
										EntityChangeUtility.SetDirty(localCategoryEntityChange, CategoryPropertyId.KnowledgeItems, null);
								}
							}

							if (keywordsValuePair != null)
							{
								// Same symmetric-difference handling as for categories, applied to
								// keywords.
								var localKeywords = from a in keywordsValuePair.Value.ToGuids().Select(keywordId => new { keywordId, keyword = Project.Keywords.FindId(keywordId) }) where a.keyword != null select a.keyword;
								foreach (var localKeyword in existingKnowledgeItem.Keywords.Except(localKeywords).Concat(localKeywords.Except(existingKnowledgeItem.Keywords)))
								{
									var localKeywordEntityChange = GetOrCreateEntityChange(localKeyword, EntityState.Modified);
									if (localKeywordEntityChange.EntityState == EntityState.Modified)
										EntityChangeUtility.SetDirty(localKeywordEntityChange, KeywordPropertyId.KnowledgeItems, null);
								}
							}
							break;
						case EntityState.Unchanged:
							// For an untouched entity, flagged pairs are dropped and the remaining
							// incoming values are applied directly.
							var propertyKeysThatAreEqual = existingKnowledgeItem.WillUpdateMultiUserChanges(propertyValuePairs).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
							propertyValuePairs.RemoveAll(pv => propertyKeysThatAreEqual.Contains(pv.Property));
							if (propertyValuePairs.Count > 1) existingKnowledgeItem.UpdateMultiUserChanges(propertyValuePairs);
							break;
					}

					// Add references with QuotationIndex changes
					if (existingKnowledgeItem.Reference != null)
					{
						// Checked after filtering, so a QuotationIndex pair dropped above does not
						// queue the reference.
						if (propertyValuePairs.Where(pair => pair.Property == KnowledgeItemPropertyDescriptor.QuotationIndex).Any())
							_referencesWithQuotationIndexChange.Add(existingKnowledgeItem.Reference);
					}
				}
			}
		}

		/// <summary>
		/// Applies incoming location groups with the same Modified/Unchanged handling as
		/// KnowledgeItems, without any link bookkeeping.
		/// </summary>
		protected void UpdateLocations(List<List<PropertyValuePair<Location>>> propertyValuesMap)
		{
			foreach (var changeGroup in propertyValuesMap)
			{
				var id = changeGroup.Where(pair => pair.Property == LocationPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var existingLocation = Project.AllLocations.FindId(id);
				if (existingLocation != null)
				{
					var existingLocationEntityChange = Project.PersistenceManager.GetEntityChange(existingLocation);
					switch (existingLocationEntityChange?.EntityState ?? EntityState.Unchanged)
					{
						case EntityState.Modified:
							var propertyKeysToBeRemovedFromChanges = existingLocation.WillUpdateMultiUserChanges(changeGroup).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
							changeGroup.RemoveAll(pair => existingLocationEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
							foreach (var propertyKey in propertyKeysToBeRemovedFromChanges)
								existingLocationEntityChange.OriginalValuesMap.Remove(propertyKey);
							if (changeGroup.Count > 1) existingLocation.UpdateMultiUserChanges(changeGroup);
							break;
						case EntityState.Unchanged:
							var propertyKeysThatAreEqual = existingLocation.WillUpdateMultiUserChanges(changeGroup).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
							changeGroup.RemoveAll(pv => propertyKeysThatAreEqual.Contains(pv.Property));
							if (changeGroup.Count > 1) existingLocation.UpdateMultiUserChanges(changeGroup);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Applies incoming library groups, merging libraries when the incoming values would give
		/// an existing library the key of another library.
		/// </summary>
		protected void UpdateLibrariesWithConflictHandling(List<List<PropertyValuePair<Library>>> propertyValuesMap)
		{
			foreach (var changeGroup in propertyValuesMap)
			{
				var id = changeGroup.Where(pair => pair.Property == LibraryPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var existingLibrary = Project.Libraries.FindId(id);
				if (existingLibrary != null)
				{
					// The priority flag is set for any matched library whose group carries
					// Priority, even when the group is later filtered or merged.
					if (changeGroup.Where(pair => pair.Property == LibraryPropertyDescriptor.Priority).Any())
						_hasLibraryPriorityChange = true;
					// GetKeyPreview yields the key the library would have with the group's values
					// applied; FindKey returns the library already holding that key.
					var conflictingLibrary = Project.Libraries.FindKey(GetKeyPreview(existingLibrary, changeGroup));
					// No clash, or the key resolves to the library itself, so the normal per-state
					// update applies.
					if (conflictingLibrary == null || conflictingLibrary == existingLibrary)
					{
						var existingLibraryEntityChange = Project.PersistenceManager.GetEntityChange(existingLibrary);
						switch (existingLibraryEntityChange?.EntityState ?? EntityState.Unchanged)
						{
							case EntityState.Modified:
								var propertyKeysToBeRemovedFromChanges = existingLibrary.WillUpdateMultiUserChanges(changeGroup).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
								changeGroup.RemoveAll(pair => existingLibraryEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
								foreach (var propertyKey in propertyKeysToBeRemovedFromChanges)
									existingLibraryEntityChange.OriginalValuesMap.Remove(propertyKey);
								if (changeGroup.Count > 1) existingLibrary.UpdateMultiUserChanges(changeGroup);
								break;
							case EntityState.Unchanged:
								var propertyKeysThatAreEqual = existingLibrary.WillUpdateMultiUserChanges(changeGroup).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
								changeGroup.RemoveAll(pv => propertyKeysThatAreEqual.Contains(pv.Property));
								if (changeGroup.Count > 1) existingLibrary.UpdateMultiUserChanges(changeGroup);
								break;
						}
					}
					else
					{
						// Locations returned by MergeLocations get their Library property marked
						// dirty when their change is Modified; ToList creates every entity change
						// before the filter runs.
						foreach (var locationEntityChange in existingLibrary.MergeLocations(conflictingLibrary).Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) })
							.Select(a => a.entityChange)
							.ToList()
							.Where(entityChange => entityChange.EntityState == EntityState.Modified))
							EntityChangeUtility.SetDirty(locationEntityChange, LocationPropertyId.Library, null);
						// The conflicting library leaves the collection before its change is
						// switched to Deleted.
						Project.Libraries.Remove(conflictingLibrary);
						var(entityChange, entityChangeSource) = GetOrCreateEntityChangeWithSource(conflictingLibrary, EntityState.Deleted);
						switch (entityChange.EntityState)
						{
							// An Added library has never been stored, so its change entry is
							// removed from whichever map it came from instead of being marked
							// Deleted.
							case EntityState.Added:
								switch (entityChangeSource)
								{
									case EntityChangeSource.ChangeMap:
										Project.PersistenceManager.ChangeMap.Remove(conflictingLibrary);
										break;
									case EntityChangeSource.LiveMap:
										Project.PersistenceManager.LiveMap.TryRemove(conflictingLibrary, out entityChange);
										break;
								}
								break;
							case EntityState.Unchanged:
							case EntityState.Modified:
								// A stored library becomes Deleted; clearing OriginalValuesMap
								// discards its pending property edits.
								entityChange.EntityState = EntityState.Deleted;
								entityChange.OriginalValuesMap.Clear();
								break;
						}
						EntityChange mergedEntityChange = null;
						// Key values taken over from the conflicting library are marked dirty on
						// the surviving library's change, created only when something was copied.
						var copiedKeyProperties = existingLibrary.CopyKeyPropertyValuesFrom(conflictingLibrary).ToList();
						if (copiedKeyProperties.Any())
						{
							if (mergedEntityChange == null)
								mergedEntityChange = GetOrCreateEntityChange(existingLibrary, EntityState.Modified);
							if (mergedEntityChange.EntityState == EntityState.Modified)
								EntityChangeUtility.SetDirty(mergedEntityChange, copiedKeyProperties);
						}
						// Every settable non-key property is offered to MergePropertyValues; those
						// it reports as merged are collected as property enums for marking dirty.
						var copiedNonKeyProperties = (from p in (from propertyDescriptor in LibraryPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey).ToList() where existingLibrary.MergePropertyValues(conflictingLibrary, propertyDescriptor) select propertyDescriptor).ToList() select p.PropertyEnum).ToList();
						if (copiedNonKeyProperties.Any())
						{
							if (mergedEntityChange == null)
								mergedEntityChange = GetOrCreateEntityChange(existingLibrary, EntityState.Modified);
							if (mergedEntityChange.EntityState == EntityState.Modified)
								EntityChangeUtility.SetDirty(mergedEntityChange, copiedNonKeyProperties);
						}
						// In the merge path the whole incoming group is applied without the
						// per-state filtering used above.
						existingLibrary.UpdateMultiUserChanges(changeGroup);
					}
				}
			}
		}
		#endregion
	}
}
