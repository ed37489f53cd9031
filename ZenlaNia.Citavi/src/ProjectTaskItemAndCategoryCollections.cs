/*
 * Keeps every category and every task item of a project in two entity collections. Each collection
 * keeps a hash set and an id dictionary in step with its list: after a bulk load they are rebuilt
 * from the whole list, and after that they are updated item by item in the overridden insert and
 * remove hooks. Categories also index their static ids and build lookup caches by classification
 * and full name on first use. Removing a category or task item detaches its entity links and
 * related objects. Category changes are forwarded to the project and can later be replayed through
 * ReproduceCollectionChange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public sealed class ProjectAllCategoriesCollection : CitaviEntityCollection<Category>
	{
		#region Fields

		/// <summary>
		/// Null until the first FindClassification call, which builds it from the current items; it
		/// is reused for as long as it stays non-null.
		/// </summary>
		internal Dictionary<string, Category> _classificationCacheDictionary;

		/// <summary>
		/// Null until the first FindFullName call builds it; it is reused afterwards in the same
		/// way as the classification cache.
		/// </summary>
		internal Dictionary<string, Category> _fullNameCacheDictionary;

		#endregion

		#region Properties

		/// <summary>
		/// The project is notified before the base class raises its own collection-changed
		/// handling, so project listeners see the change first.
		/// </summary>
		protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<Category> e)
		{
			Project.OnCategoriesChanged(ProjectCategoriesEventArgs.AllCategoriesCollectionChanged(this, e));
			base.OnCollectionChanged(e);
		}

		private HashSet<Category> _entityHashSet = new HashSet<Category>();
		internal override HashSet<Category> EntityHashSet => _entityHashSet;

		private Dictionary<Guid, Category> _idDictionary = new Dictionary<Guid, Category>();
		internal override Dictionary<Guid, Category> IdDictionary => _idDictionary;

		internal bool IsRepositioningCategory { get; set; }
		/// <summary>
		/// A category can carry several static ids, and each id maps to its category here; the
		/// insert and remove hooks below keep this map current.
		/// </summary>
		private Dictionary<Guid, Category> _staticIdsDictionary = new Dictionary<Guid, Category>();
		internal Dictionary<Guid, Category> StaticIdsDictionary => _staticIdsDictionary;

		#endregion

		internal ProjectAllCategoriesCollection(Project parent) : base(true, false, true, false, parent) { }

		public Category FindClassification(string classification)
		{
			if (_classificationCacheDictionary == null)
			{
				// ToDictionary needs distinct classification keys across all categories, unlike
				// the full-name cache, which skips duplicates.
				_classificationCacheDictionary = this.ToDictionary(item => item.Classification, item => item);
			}

			_classificationCacheDictionary.TryGetValue(classification, out var category);
			return category;
		}

		public Category FindIdOrStaticId(Guid id)
		{
			// A guid is looked up first as a regular id and only then as a static id, so an id
			// match takes precedence; null is returned when neither matches.
			var categoryById = FindId(id);
			if (categoryById is not null)
			{
				return categoryById;
			}

			var categoryByStaticId = FindStaticId(id);
			if (categoryByStaticId is not null)
			{
				return categoryByStaticId;
			}
			return null;
		}

		public Category FindFullName(string fullName)
		{
			if (_fullNameCacheDictionary == null)
			{
				_fullNameCacheDictionary = new Dictionary<string, Category>();
				foreach (var item in this)
				{
					// When several categories share a full name, the first one in list order is
					// cached and later ones are skipped.
					if (!_fullNameCacheDictionary.ContainsKey(item.FullName))
					{
						_fullNameCacheDictionary.Add(item.FullName, item);
					}
				}
			}
			_fullNameCacheDictionary.TryGetValue(fullName, out var category);
			return category;
		}

		public Category FindStaticId(Guid staticId)
		{
			// TryGetValue leaves category null when the static id is unknown, so the method
			// returns null.
			_staticIdsDictionary.TryGetValue(staticId, out var category);
			return category;
		}

		/// <summary>
		/// Replaces all indexes with new ones built from the loaded list; duplicate ids and static
		/// ids go through the healing helpers instead of a plain Add.
		/// </summary>
		protected override void OnAfterInitializeBulk()
		{
			// Rebuild Hashsets
			_entityHashSet = [.. this];
			// Sizes the id dictionary to the current count to avoid regrowth while filling it.
			_idDictionary = new(Count);
			_staticIdsDictionary = [];

			foreach (var item in this)
			{
				_idDictionary.AddHealingDuplicateId(item);
				_staticIdsDictionary.AddHealingDuplicateStaticIds(item, item._valueData.StaticIds);
			}

			base.OnAfterInitializeBulk();
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Category item)
		{
			_entityHashSet.Add(item);
			// The indexer overwrites any existing entry for the id instead of throwing.
			_idDictionary[item.Id] = item;
			foreach (var staticId in item.StaticIds)
			{
				// Add throws on a key that is already present; OnBeforeInsert has already removed
				// static ids taken by other categories, so these keys are free.
				_staticIdsDictionary.Add(staticId, item);
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Cleans up in this order: static ids, links where the category is source and then target,
		/// knowledge item and reference connections, the reference collection's events, and finally
		/// the hash set and id entries.
		/// </summary>
		protected override void OnAfterRemove(Category item)
		{
			foreach (var staticId in item.StaticIds)
			{
				_staticIdsDictionary.Remove(staticId);
			}

            // Remove related links
            var links = Project.EntityLinks.FindLinksForSource(item);
            if (links.Any())
            {
                Project.EntityLinks.RemoveRange(links);
            }

            links = Project.EntityLinks.FindLinksForTarget(item);
            if (links.Any())
            {
                Project.EntityLinks.RemoveRange(links);
            }

            // Remove connections to KnowledgeItems
			foreach (var item1 in item.KnowledgeItems.ToList())
			{
				item1.Categories.Remove(item);
			}

            // Remove connections to References
            if (Project._categoryReferencesCache != null)
			{
				if (Project.CategoryReferencesCache.TryGetValue(item, out var categories))
				{
					// The references are copied to a list first, then the category is removed from
					// each reference's internal category list.
					categories.ToList().ForEach(i => i._categories.RemoveItemInternal(item));
				}
				Project.CategoryReferencesCache.Remove(item);
			}

            if (item._references != null)
            {
                item._references.ReleaseEvents();
                item._references = null;
            }

			_entityHashSet.Remove(item);
			_idDictionary.Remove(item.Id);

			base.OnAfterRemove(item);
		}

		protected override void OnBeforeInsert(int index, Category item)
		{
			// Any static id already owned by another category is dropped from the new item. For
			// example, an item with {A, B} where A exists keeps {B}; if every id conflicts, a new
			// guid is added so the item still has one.
			Project.PersistenceManager?.TrackAdded(item);
			// Set StaticIds
			foreach (var staticId in item.StaticIds.ToList())
			{
				if (FindStaticId(staticId) is not null)
				{
					item._valueData.StaticIds.Remove(staticId);
				}
			}

			// Ensure a static id exists
			if (!item.StaticIds.Any())
			{
				item._valueData.StaticIds.Add(Guid.NewGuid());
			}

			base.OnBeforeInsert(index, item);
		}

		protected override void OnBeforeRemove(Category item)
		{
			// Marks the category as deleted for persistence before the base removal runs.
			Project.PersistenceManager?.TrackDeleted(item);
			base.OnBeforeRemove(item);
		}

		#region Reproducing Collection Change

		/// <summary>
		/// Reproduces a collection change of the categories in the all categories collection. WARNING: not thoroughly tested for undone changes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReproduceCollectionChange(ProjectCategoriesEventArgs e)
		{
			// Change types other than these three are ignored.
			switch (e.ChangeType)
			{
				case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
					ReproduceAllCategoriesChanged(e);
					break;
				case ProjectCategoriesChangeType.CategoryRepositioned:
					ReproduceCategoryRepositioned(e);
					break;
				case ProjectCategoriesChangeType.CollectionInHierarchyChanged:
					ReproduceCollectionInHierarchyChanged(e);
					break;
			}
		}

		private void ReproduceAllCategoriesChanged(ProjectCategoriesEventArgs e)
		{
            // Only Undefined change types are replayed here; the records' items are edit copies
            // whose content is written into the matching existing categories.
            if (e.CollectionChangedEventArgs.ChangeType != ZenlaNia.Collections.CollectionChangeType.Undefined)
            {
                return;
            }

			// The trigger of the first record, if any, is used for every record.
			var trigger = e.CollectionChangedEventArgs.Records.Any() ? ZenlaNia.Collections.CitaviPropertyChangedEventArgs.FromLegacy(e.CollectionChangedEventArgs.Records[0].Trigger) : null;
			foreach (var editItem in e.CollectionChangedEventArgs.Records.Select(r => r.Item))
			{
				if (editItem is null)
				{
					continue;
				}

				// Falls back to a path lookup when the id is not found; records that match neither
				// are skipped.
				var existingItem = FindId(editItem.Id) ?? this.FindPath(editItem.GetPath(false));
				existingItem?.ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.RequireAllSubEntitiesExist, trigger);
			}
		}

		private void ReproduceCategoryRepositioned(ProjectCategoriesEventArgs e)
		{
			// Resolves the new parent to the project itself or to this collection's category with
			// the same id.
			var newParent = e.RepositionNewParent is Project ? Project as ICategoryHierarchyParent : FindId(((Category)e.RepositionNewParent).Id);
			// The preceding sibling is read from the parent's current Categories. For example,
			// index 0 gives null, so the category is placed first, while index 3 uses
			// Categories[2].
			var newPrecedingSiblingCategory = e.RepositionedCategory.Index == 0 ? null : newParent.Categories[e.RepositionedCategory.Index - 1];
			FindId(e.RepositionedCategory.Id).Reposition(newParent, newPrecedingSiblingCategory);
		}

		private void ReproduceCollectionInHierarchyChanged(ProjectCategoriesEventArgs e)
		{
            // The opposite of ReproduceAllCategoriesChanged: Undefined changes are skipped here.
            if (e.CollectionChangedEventArgs.ChangeType == ZenlaNia.Collections.CollectionChangeType.Undefined)
            {
                return;
            }

			var existingParent = e.Parent is Project ? Project as ICategoryHierarchyParent : FindId((e.Parent as Category).Id);
			switch (e.CollectionChangedEventArgs.ChangeType)
			{
				case ZenlaNia.Collections.CollectionChangeType.Add:
				case ZenlaNia.Collections.CollectionChangeType.Remove:
				case ZenlaNia.Collections.CollectionChangeType.Move:
					// Additions, deletions and moves are replayed on the parent's child list. New
					// items are cloned with their original ids, and edited items overwrite
					// existing content.
					existingParent.Categories.ReproduceCollectionChange(e.CollectionChangedEventArgs, ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves, items => items.CloneCollection(existingParent, CitaviEntityCloneOptions.RetainOriginalId), (existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, out var change));
					break;
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// Lists the categories separated by CRLF line breaks.
		/// </summary>
		public override string ToString() => this.ToString("\r\n");
	}

	/// <summary>
	/// Contains all the Tasks of the Project and links them with Annotations, if existing
	/// </summary>
	public class ProjectAllTaskItemsCollection : CitaviEntityCollection<TaskItem>
	{
		private HashSet<TaskItem> _entityHashSet = new HashSet<TaskItem>();
		internal override HashSet<TaskItem> EntityHashSet => _entityHashSet;

		private Dictionary<Guid, TaskItem> _idDictionary = new Dictionary<Guid, TaskItem>();
		internal override Dictionary<Guid, TaskItem> IdDictionary => _idDictionary;

		/// <summary>
		/// Passes the same constructor flags as the category collection.
		/// </summary>
		internal ProjectAllTaskItemsCollection(Project project) : base(true, false, true, false, project) { }

		protected override void OnAfterInitializeBulk()
		{
			// Rebuild Hashsets
			_entityHashSet = [.. this];
			_idDictionary = new(Count);

			foreach (var item in this)
			{
				_idDictionary.AddHealingDuplicateId(item);
			}

			base.OnAfterInitializeBulk();
		}

		/// <summary>
		/// Adds the item to the indexes, then registers any intra-entity link clones that ClonePool
		/// holds for it, once the item is in the collection.
		/// </summary>
		protected override void OnAfterInsertAfterChangeNotification(int index, TaskItem item)
		{
			_entityHashSet.Add(item);
			_idDictionary[item.Id] = item;

            if (ClonePool.HasInstance && ClonePool.Instance.ContainedIntraEntityLinkClones.TryGetValue(item, out var taskItemIntraEntityLinkClones))
            {
                Project.EntityLinks.AddItemRange(taskItemIntraEntityLinkClones);
            }

            base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Clears the indexes first, then removes the linked PDF annotations and all links where
		/// the task is the source or the target.
		/// </summary>
		protected override void OnAfterRemove(TaskItem item)
		{
            _entityHashSet.Remove(item);
            _idDictionary.Remove(item.Id);

            // Delete annotations associated with the task item
            if (item.Reference is not null)
            {
                // Takes links from the task with indication "PdfTaskItem" whose target is an
                // Annotation, copying them to a list before each annotation is removed from its
                // location.
                foreach (var annotation in (from entityLink in Project.EntityLinks.FindLinksForSource(item).Where(entityLink => entityLink.Indication.Equals("PdfTaskItem", StringComparison.Ordinal))
                                            select new { entityLink, annotation = entityLink.Target as Annotation } into a
                                            where a.annotation is not null
                                            select a.annotation).ToList())
                {
                    annotation.Location.Annotations.Remove(annotation);
                }
            }

            // Remove Task Links
            var links = Project.EntityLinks.FindLinksForSource(item);
            if (links.Any())
            {
                Project.EntityLinks.RemoveRange(links);
            }

            links = Project.EntityLinks.FindLinksForTarget(item);
            if (links.Any())
            {
                Project.EntityLinks.RemoveRange(links);
            }

            base.OnAfterRemove(item);
		}


		protected override void OnBeforeRemove(TaskItem item)
		{
            // Tracks the task as deleted only if it is bound, a persistence manager exists, and
            // its reference is not already in the Deleted state; otherwise it is marked unchanged.
            // For example, a task whose reference was deleted is tracked as unchanged.
            if (item.IsBound && Project.PersistenceManager is not null && !(item.Reference is not null && (Project.PersistenceManager.GetEntityState(item.Reference)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) ?? false)))
            {
                Project.PersistenceManager.TrackDeleted(item);
            }
            else
            {
                Project?.PersistenceManager?.TrackAsUnchanged(item);
            }

            base.OnBeforeRemove(item);
		}
	}
}
