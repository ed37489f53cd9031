/*
 * Applies incoming multi-user sync data to the local project. SyncCategory is a node in a category
 * tree built for sync, linked upward through Parent and downward through a lazily created child
 * list. Each of the three update methods takes one property-value list per entity. It finds the
 * local entity by its Id pair and skips entities that are not found. It then merges values
 * according to the entity's pending change: an unchanged entity accepts values that differ from
 * its own, and a modified one keeps its locally edited properties and stops tracking properties
 * that now equal the incoming values. When a series title's incoming key collides with another
 * local title, the two are merged, the other title is discarded, and the changes are recorded in
 * the persistence manager's maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Azure;
using Azure.Data.Tables;
using Azure.Storage.Blobs;
using Breeze.ContextProvider;
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Persistence
{
	internal abstract partial class DesktopMultiUserManager : MultiUserManager
	{
		/// <summary>
		/// Node of a category tree used during sync; Parent and Categories link it both ways, and
		/// the flag properties carry per-node sync state.
		/// </summary>
		internal class SyncCategory
		{
			/// <summary>
			/// Created on first access to Categories; HasCategories reads the field directly, so
			/// checking for children never allocates a list.
			/// </summary>
			private List<SyncCategory> _categories;

			public SyncCategory() { }

			public Category ExistingCategory { get; set; }

			public bool HasCategories
			{
				get { return _categories != null && _categories.Any(); }
			}

			public bool Done { get; set; }

			public Guid Id { get; set; }

			public Int32 Index { get; set; }

			public Boolean IsAddedLocally { get; set; }

			public Boolean IsAddedRemotely { get; set; }

			public Boolean IsDeletedRemotely { get; set; }

			public Boolean IsRoot { get; set; }

			public Boolean IsParentDeletedLocally { get; set; }

			public Boolean IsRepositioned { get; set; }

			public Int32 Level
			{
				get
				{
					// Returns -1 when Parent is missing or does not list this node. Otherwise it
					// walks upward from -1, counting each non-root ancestor above the parent; for
					// example, a node whose parent's parent is the root yields 0.
					if (Parent == null || !Parent.Categories.Contains(this)) return -1;

					var level = -1;
					var category = Parent;

					while (!category.IsRoot)
					{
						level++;
						var previousCategory = category;
						category = category.Parent;

						// Each step re-checks that the new ancestor lists the previous one, so an
						// inconsistent tree or a chain that never reaches a root ends with -1
						// instead of a count.
						if (category == null || !category.Categories.Contains(previousCategory)) return -1;
					}

					return level;
				}
			}

			public String Name { get; set; }

			public String CreatedBy { get; set; }

			public DateTime CreatedOn { get; set; }

			public String KnowledgeItemIds { get; set; }

			public String ModifiedBy { get; set; }

			public DateTime ModifiedOn { get; set; }

			public SyncCategory Parent { get; set; }

			public Guid ParentCategoryId { get; set; }

			public String ReservedData { get; set; }

			public List<Guid> StaticIds { get; set; }

			public List<SyncCategory> Categories
			{
				get
				{
					// Because of lazy creation, reading Categories on a leaf allocates an empty
					// list, after which HasCategories still reports false.
					if (_categories == null) _categories = new List<SyncCategory>();
					return _categories;
				}
			}

			/// <summary>
			/// Position among the parent's children, or -1 without a parent. With
			/// omitDeletedRemotely, siblings flagged IsDeletedRemotely are skipped: for children [A
			/// (deleted remotely), B], B yields 1 normally and 0 when omitting.
			/// </summary>
			public Int32 IndexDynamic(Boolean omitDeletedRemotely = false)
			{
				if (Parent == null) return -1;

				return omitDeletedRemotely ? Parent.Categories.Where(c => !c.IsDeletedRemotely).IndexOf(this) : Parent.Categories.IndexOf(this);
			}

			public override string ToString()
			{
				return IsRoot ? "Root" : String.IsNullOrEmpty(Name) ? "Name is missing!" : Name;
			}
		}

		/// <summary>
		/// Tells the caller of GetOrCreateEntityChangeWithSource which map already held the change,
		/// so that an Added change can be removed from that same map.
		/// </summary>
		protected enum EntityChangeSource
		{
			/// <summary>
			/// (No entity change is added)
			/// </summary>
			None = 0,

			/// <summary>
			/// The entity change will be added to the change map.
			/// </summary>
			ChangeMap = 1,

			/// <summary>
			/// The entity change will be added to the live map.
			/// </summary>
			LiveMap = 2
		}

		#region SyncCategory

		#region BreezeResponseHandlers

		/// <summary>
		/// For each incoming title with a local match, previews the key it would have after the
		/// update. If no other title owns that key, values are merged by change state; otherwise
		/// the other title is merged in and deleted.
		/// </summary>
		protected void UpdateSeriesTitlesWithConflictHandling(List<List<PropertyValuePair<SeriesTitle>>> propertyValuesMap)
		{
			foreach (var propertyValues in propertyValuesMap)
			{
				// First throws if a set has no Id pair.
				var seriesTitleId = propertyValues.Where(pair => pair.Property == SeriesTitlePropertyDescriptor.Id).Select(pair => GuidUtility.ToGuid(pair.Value)).First();
				var existingSeriesTitle = Project.SeriesTitles.FindId(seriesTitleId);

				if (existingSeriesTitle != null)
				{
					var conflictingSeriesTitle = Project.SeriesTitles.FindKey(GetKeyPreview(existingSeriesTitle, propertyValues));

					#region No conflict

					if (conflictingSeriesTitle == null || ReferenceEquals(conflictingSeriesTitle, existingSeriesTitle))
					{
						var existingSeriesTitleEntityChange = Project.PersistenceManager.GetEntityChange(existingSeriesTitle);

						// A title with no recorded change counts as Unchanged; Added or Deleted
						// titles match neither case and are left as they are.
						switch (existingSeriesTitleEntityChange?.EntityState ?? EntityState.Unchanged)
						{
							case EntityState.Unchanged:
							{
								// Item2 false marks an incoming value that equals the local one,
								// and dropping those leaves only real differences. Applying needs
								// more than one remaining pair, so a set reduced to a single pair,
								// such as only the Id, changes nothing.
								var syncEqualsLocalValue = existingSeriesTitle.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.propertyValue.Property).ToList();
								propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

								if (propertyValues.Count > 1) existingSeriesTitle.UpdateMultiUserChanges(propertyValues);
								break;
							}


							case EntityState.Modified:
							{
								// Computed before the pruning below, so it also covers locally
								// edited properties: a property edited locally to the same value
								// the sync delivers stops counting as modified.
								var propertyIdsToRemove = existingSeriesTitle.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.propertyValue.Property.ToString()).ToList();
								// Incoming values for properties listed in OriginalValuesMap,
								// which are locally edited, are dropped so that local edits win.
								propertyValues.RemoveAll(pair => existingSeriesTitleEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

								foreach (var propertyIdToRemove in propertyIdsToRemove)
									existingSeriesTitleEntityChange.OriginalValuesMap.Remove(propertyIdToRemove);

								if (propertyValues.Count > 1) existingSeriesTitle.UpdateMultiUserChanges(propertyValues);

								break;
							}
						}
					}

					#endregion

					#region Conflict

					else
					{
						#region Transfer all references of existing SeriesTitle to conflicting SeriesTitle

						// Each reference returned by MergeReferences gets a Modified change if it
						// has none; only changes that are still Modified get the SeriesTitle
						// property marked dirty.
						foreach (var entityChange in existingSeriesTitle.MergeReferences(conflictingSeriesTitle).ToList().Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) }).Select(a => a.entityChange).ToList().Where(entityChange => entityChange.EntityState == EntityState.Modified))
						{
							EntityChangeUtility.SetDirty(entityChange, ReferencePropertyId.SeriesTitle);
						}

						#endregion

						#region Discard conflicting SeriesTitle

						Project.SeriesTitles.Remove(conflictingSeriesTitle);

						// A change is created as Deleted when none exists; the returned source
						// says which map already held one.
						var (conflictingSeriesTitleEntityChange, conflictingSeriesTitleEntityChangeSource) = GetOrCreateEntityChangeWithSource(conflictingSeriesTitle, EntityState.Deleted);

						switch (conflictingSeriesTitleEntityChange.EntityState)
						{
							// An Added title was never stored, so its change is removed from the
							// map it came from instead of being turned into a deletion.
							case EntityState.Added:
								if (conflictingSeriesTitleEntityChangeSource == EntityChangeSource.ChangeMap)
								{
									Project.PersistenceManager.ChangeMap.Remove(conflictingSeriesTitle);
								}
								else if (conflictingSeriesTitleEntityChangeSource == EntityChangeSource.LiveMap)
								{
									Project.PersistenceManager.LiveMap.TryRemove(conflictingSeriesTitle, out conflictingSeriesTitleEntityChange);
								}
								break;

							// Stored titles become deletions, and clearing their original values
							// leaves no property changes pending for them.
							case EntityState.Unchanged:
							case EntityState.Modified:
								conflictingSeriesTitleEntityChange.EntityState = EntityState.Deleted;
								conflictingSeriesTitleEntityChange.OriginalValuesMap.Clear();
								break;
						}

						#endregion

						// Fetched lazily and shared by the key and non-key steps, so at most one
						// change is looked up or created.
						EntityChange existingSeriesTitleEntityChange = null;
						#region Copy key property values from conflicting SeriesTitle to existing SeriesTitle

						var keyCopiedFromConflictingSeries = existingSeriesTitle.CopyKeyPropertyValuesFrom(conflictingSeriesTitle).ToList();

						if (keyCopiedFromConflictingSeries.Any())
						{
							if (existingSeriesTitleEntityChange == null)
							{
								existingSeriesTitleEntityChange = GetOrCreateEntityChange(existingSeriesTitle, EntityState.Modified);
							}

							if (existingSeriesTitleEntityChange.EntityState == EntityState.Modified)
							{
								EntityChangeUtility.SetDirty(existingSeriesTitleEntityChange, keyCopiedFromConflictingSeries);
							}
						}

						#endregion

						#region Update other changed properties and overwrite conflicting incoming property values

						// Only settable non-key properties are merged; MergePropertyValues reports
						// whether it changed a value, and those property ids are collected to be
						// marked dirty.
						var changedPropertyIds = (from property in SeriesTitlePropertyDescriptor.GetPropertyDescriptors()
												  where property.CanSetValue && !property.IsPartOfKey
												  where existingSeriesTitle.MergePropertyValues(conflictingSeriesTitle, property)
												  select property.PropertyEnum)
							.ToList();

						if (changedPropertyIds.Any())
						{
							if (existingSeriesTitleEntityChange == null)
							{
								existingSeriesTitleEntityChange = GetOrCreateEntityChange(existingSeriesTitle, EntityState.Modified);
							}

							if (existingSeriesTitleEntityChange.EntityState == EntityState.Modified)
							{
								EntityChangeUtility.SetDirty(existingSeriesTitleEntityChange, changedPropertyIds);
							}
						}

						#endregion

						// Unlike the no-conflict path, incoming values are applied here without
						// filtering and without the more-than-one-pair check.
						existingSeriesTitle.UpdateMultiUserChanges(propertyValues);
					}

					#endregion
				}
			}
		}

		/// <summary>
		/// Uses the same per-state merge as for series titles, plus two steps before values are
		/// applied: detaching children that the incoming reference type would not allow, and
		/// regenerating a BibTeX key when the incoming one fails validation.
		/// </summary>
		protected void UpdateReferences(List<List<PropertyValuePair<Reference>>> propertyValuesMap)
		{
			// Runs before the update, so parentReference.ReferenceType is still the local type; it
			// acts only when the incoming set carries a reference type and that local type allows
			// children.
			void FixIncompatibleReferenceTypes(Reference parentReference, List<PropertyValuePair<Reference>> propertyValues)
			{
				var referenceTypePropertyValue = propertyValues.Where(pair => pair.Property == ReferencePropertyDescriptor.ReferenceType).FirstOrDefault();

				if (referenceTypePropertyValue == null) return;
				if (!parentReference.ReferenceType.AllowedChildren.Any()) return;

				// Left join of the children against the incoming type's allowed children: a child
				// with no match gets null and counts as incompatible. For example, allowed
				// [Chapter] with children [Chapter, Article] selects only Article, and an empty
				// allowed list selects every child.
				var incompatibleChildReferences = (from childReference
												   in parentReference.ChildReferences
												   join allowedChildReferenceType
													in ReferenceType.GetReferenceType(referenceTypePropertyValue.Value.ToString()).AllowedChildren
													on childReference.ReferenceType equals allowedChildReferenceType
													into j
												   from incompatibleChildReference in j.DefaultIfEmpty()
												   where incompatibleChildReference == null
												   select childReference).ToList();

				foreach (var incompatibleChildReference in incompatibleChildReferences)
				{
					incompatibleChildReference.ParentReference = null;

					// Detached children are recorded in ChangeMap as Modified with ParentReference
					// dirty; a change already in another state is left untouched.
					var entityChange = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, incompatibleChildReference);

					if (entityChange == null)
					{
						entityChange = new EntityChange(EntityState.Modified);
						Project.PersistenceManager.ChangeMap[incompatibleChildReference] = entityChange;
					}

					if (entityChange.EntityState == EntityState.Modified)
						entityChange.OriginalValuesMap[ReferencePropertyId.ParentReference.ToString()] = null;
				}
			}

			// Returns true only when TeX keys are enabled and the incoming key is non-empty but
			// fails ValidateKey. In that case it first frees the old key in the dictionary, clears
			// it and marks BibTeXKey dirty, so the caller knows to generate a new key.
			bool NeedsNewBibTeXKey(Reference reference, List<PropertyValuePair<Reference>> propertyValues)
			{
				if (!Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled) return false;

				var bibTeXKeyPropertyValue = propertyValues.FirstOrDefault(item => item.Property == ReferencePropertyDescriptor.BibTeXKey);
				if (bibTeXKeyPropertyValue == null || string.IsNullOrEmpty(bibTeXKeyPropertyValue.Value?.ToString())) return false;
				if (Project.BibTeXKeyAssistant.ValidateKey(reference, bibTeXKeyPropertyValue.Value.ToString())) return false;

				Project.BibTeXKeyAssistant.BibTeXKeyDictionary.Remove(reference._valueData.BibTeXKey);
				reference._valueData.BibTeXKey = null;

				var entityChange = GetOrCreateEntityChange(reference, EntityState.Modified);
				entityChange.OriginalValuesMap[ReferencePropertyId.BibTeXKey.ToString()] = null;

				return true;
			}

			foreach (var propertyValues in propertyValuesMap)
			{
				var referenceId = propertyValues.Where(pair => pair.Property == ReferencePropertyDescriptor.Id).Select(pair => GuidUtility.ToGuid(pair.Value)).First();
				var existingReferenceItem = Project.References.FindId(referenceId);

				if (existingReferenceItem != null)
				{
					var existingReferenceItemEntityChange = Project.PersistenceManager.GetEntityChange(existingReferenceItem);
					switch (existingReferenceItemEntityChange?.EntityState ?? EntityState.Unchanged)
					{
						case EntityState.Unchanged:
						{
							var syncEqualsLocalValue = existingReferenceItem.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
							propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

							if (propertyValues.Count > 1)
							{
								FixIncompatibleReferenceTypes(existingReferenceItem, propertyValues);
								// The answer is taken before the update, and the key is generated
								// only after UpdateMultiUserChanges, so generation sees the
								// updated values.
								var needsNewBibTeXKey = NeedsNewBibTeXKey(existingReferenceItem, propertyValues);
								existingReferenceItem.UpdateMultiUserChanges(propertyValues);
								if (needsNewBibTeXKey) existingReferenceItem.GenerateBibTeXKey(false);
							}

							break;
						}


						case EntityState.Modified:
						{
							var propertyIdsToRemove = existingReferenceItem.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
							propertyValues.RemoveAll(pair => existingReferenceItemEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

							foreach (var propertyIdToRemove in propertyIdsToRemove)
								existingReferenceItemEntityChange.OriginalValuesMap.Remove(propertyIdToRemove);

							// If every remaining key is one of these five, the map is cleared, so
							// these keys alone leave no pending change. For example,
							// {DateForSorting, Title} is kept, while {DateForSorting, Id} is
							// cleared.
							if (!existingReferenceItemEntityChange.OriginalValuesMap.Where(pair =>
								!pair.Key.Equals("Id") &&
								!pair.Key.Equals("DateForSorting") &&
								!pair.Key.Equals("AbstractComplexity") &&
								!pair.Key.Equals("EvaluationComplexity") &&
								!pair.Key.Equals("TableOfContentsComplexity"))
								.Any()) existingReferenceItemEntityChange.OriginalValuesMap.Clear();

							if (propertyValues.Count > 1)
							{
								FixIncompatibleReferenceTypes(existingReferenceItem, propertyValues);
								var needsNewBibTeXKey = NeedsNewBibTeXKey(existingReferenceItem, propertyValues);
								existingReferenceItem.UpdateMultiUserChanges(propertyValues);
								if (needsNewBibTeXKey) existingReferenceItem.GenerateBibTeXKey(false);
							}

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same per-state merge as the other update methods, searching Project.AllTaskItems, with
		/// no conflict handling or extra steps.
		/// </summary>
		protected void UpdateTaskItems(List<List<PropertyValuePair<TaskItem>>> propertyValuesMap)
		{
			foreach (var propertyValues in propertyValuesMap)
			{
				var taskItemId = propertyValues.Where(pair => pair.Property == TaskItemPropertyDescriptor.Id).Select(pair => GuidUtility.ToGuid(pair.Value)).First();
				var existingTaskItem = Project.AllTaskItems.FindId(taskItemId);

				if (existingTaskItem != null)
				{
					var existingTaskItemEntityChange = Project.PersistenceManager.GetEntityChange(existingTaskItem);

					switch (existingTaskItemEntityChange?.EntityState ?? EntityState.Unchanged)
					{
						case EntityState.Unchanged:
						{
							var syncEqualsLocalValue = existingTaskItem.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property).ToList();
							propertyValues.RemoveAll(pv => syncEqualsLocalValue.Contains(pv.Property));

							if (propertyValues.Count > 1)
							{
								existingTaskItem.UpdateMultiUserChanges(propertyValues);
							}

							break;
						}


						case EntityState.Modified:
						{
							var propertyIdsToRemove = existingTaskItem.WillUpdateMultiUserChanges(propertyValues).Where(item => !item.Item2).Select(item => item.Item1.Property.ToString()).ToList();
							propertyValues.RemoveAll(pair => existingTaskItemEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));

							foreach (var propertyIdToRemove in propertyIdsToRemove)
								existingTaskItemEntityChange.OriginalValuesMap.Remove(propertyIdToRemove);

							if (propertyValues.Count > 1)
							{
								existingTaskItem.UpdateMultiUserChanges(propertyValues);
							}

							break;
						}
					}
				}
			}
		}

		#endregion
	}

	#endregion
}
