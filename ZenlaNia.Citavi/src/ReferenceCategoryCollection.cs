/*
 * Holds the categories of one reference, Parent, and keeps project-side indexes in step with it.
 * For a bound Parent, MatchToParent adds the category's root tree to the project and resolves the
 * category to the project's instance by path, then by id. It then reuses any entry in this
 * collection with the same path. Inserting or removing updates each category's reference
 * back-list, the project's list of references with no category and the category-to-references
 * cache. Change events are forwarded to Parent, except for two change types that are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ReferenceCategoryCollection : CitaviEntityCollection<Category>
    {
        #region Constructors
        protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<Category> e)
        {
            var changeType = e.ChangeType;

            // These two change types return early, so they reach neither the base handlers nor
            // Parent.
            if (changeType == CollectionChangeType.ItemsRemovedByChangeOfPersistentKey ||
                changeType == CollectionChangeType.OnObjectLoadCompleted)
            {
                return;
            }

            base.OnCollectionChanged(e);
            // For bidirectional calls on collection changes.
            Parent.Categories_CollectionChanged(this, e);
        }

        /// <summary>
        /// The base receives parent.Project, but the Project property reads Parent.Project, so it
        /// always follows the current parent.
        /// </summary>
        internal ReferenceCategoryCollection(Reference parent)
            : base(false, false, false, false, parent.Project)
        {
            Parent = parent;
        }

        public Reference Parent { get; private set; }

        public override Project Project
        {
            get
            {
                return Parent.Project;
            }
        }

        #endregion Constructors

        internal override Category InsertWithChecks(int index, Category item)
        {
            bool existsAlready;

            item = MatchToParent(item, out existsAlready);

            // A null match means the category could not be resolved; nothing is inserted and null
            // is returned.
            if (item != null)
            {
                if (!existsAlready)
                {
                    InsertItem(index, item);
                }
            }

            return item;
        }

        internal override IEnumerable<Category> InsertWithChecks(int index, IEnumerable<Category> collection)
        {
            var newItems = new List<Category>();

            // Only categories new to this collection are collected in newItems and inserted. The
            // returned sequence holds every non-null match, including existing entries.
            collection = MatchToParent(collection, ref newItems);

            InsertItemRange(index, newItems, false);
            return collection;
        }

        internal virtual Category MatchToParent(Category item, out bool existsAlready)
        {
            existsAlready = false;

            // A null category throws instead of being skipped.
            if (item == null)
                throw new ArgumentNullException();

            // Bind item to project
            if (Parent.IsBound)
            {
                // Rebinding happens only for a category from another project or one not yet bound.
                // Its id and path are read before the variable is replaced by the project's
                // instance.
                if (item.Project != Project || !item.IsBound)
                {
                    var id = item.Id;
                    var path = item.GetPath(false);

                    // Insert category into AllCategories

                    Project.Categories.Add(item.RootCategory);

                    // First try to find the category by path, then by id.

                    item = Project.AllCategories.FindPath(path) ?? Project.AllCategories.FindId(id);
                    if (item == null)
                    {
                        // When neither path nor id finds a project category, a warning is logged.
                        // Null is returned with existsAlready set, so callers insert nothing.
                        ApplicationInsights.Telemetry.TrackTrace($"ReferenceCategoryCollection.MatchToParent: category not found — path='{path}' id='{id}'", ApplicationInsights.SeverityLevel.Warning);
                        existsAlready = true;
                        return null;
                    }
                }
            }

            // Categories are compared by path. If this collection already holds one with the same
            // path, that entry is returned with existsAlready set, so it is never inserted twice.
            // For an unbound Parent, the given category goes straight to this check.
            var existingItem = this.FindPath(item.GetPath(false));
            if (existingItem != null)
            {
                existsAlready = true;
                item = existingItem;
            }

            return item;
        }

        internal virtual IEnumerable<Category> MatchToParent(IEnumerable<Category> collection, ref List<Category> newItems)
        {
            if (!collection.Any())
                return collection;

            // Matching one category at a time can add to Project.Categories, so its notifications
            // are held for the whole loop and resumed in finally. Unresolved (null) matches are
            // left out of both lists.
            var result = new List<Category>(collection.Count());

            try
            {
                Project.Categories.SuspendNotification();

                foreach (var item in collection)
                {
                    var match = MatchToParent(item, out var existsAlready);
                    if (match != null)
                    {
                        result.Add(match);

                        if (!existsAlready)
                        {
                            newItems.Add(match);
                        }
                    }
                }
            }
            finally
            {
                Project.Categories.ResumeNotification();
            }

            return result;
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, Category item)
        {
            if (Parent.IsBound)
            {
                // Parent is added to the category's back-list only when that list exists and does
                // not already contain it.
                if (item._references != null && !item._references.Contains(Parent))
                {
                    item._references.AddItem(Parent);
                }

                // Parent now has a category, so it leaves the no-category list, unless that
                // tracking is suspended or the list does not exist.
                if (Project._referencesWithNoCategory != null && !Project.IsTrackingOfReferencesWithNoCategorySuspended)
                {
                    Project._referencesWithNoCategory.RemoveItemInternal(Parent);
                }

                // Update CategoryReferencesCache

                if (Project._categoryReferencesCache != null)
                {
                    // A category with no cache entry gets a new list, and the Contains check keeps
                    // Parent from appearing twice.
                    if (!Project.CategoryReferencesCache.TryGetValue(item, out var references))
                    {
                        references = new List<Reference>();
                        Project.CategoryReferencesCache[item] = references;
                    }

                    if (!references.Contains(Parent))
                    {
                        references.Add(Parent);
                    }
                }
            }
            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Category item)
        {
            // The back-list entry is removed even when Parent is unbound; the index updates below
            // require a bound Parent.
            if (item._references != null)
            {
                item._references.RemoveItemInternal(Parent);
            }

            if (Parent.IsBound)
            {
                // Parent returns to the no-category list only when its last category has been
                // removed.
                if (Project._referencesWithNoCategory != null && !Project.IsTrackingOfReferencesWithNoCategorySuspended && !Parent.Categories.Any())
                {
                    Project._referencesWithNoCategory.AddItem(Parent);
                }

                // Update CategoryReferencesCache

                if (Project._categoryReferencesCache != null && Project.CategoryReferencesCache.TryGetValue(item, out var references))
                {
                    references.Remove(Parent);
                }
            }

            base.OnAfterRemove(item);
        }

        public override string ToString()
        {
            // An empty collection falls back to the base ToString.
            if (Count == 0)
                return base.ToString();

            // The copy is sorted, so the collection's own order is untouched, and it is formatted
            // with "; " between categories.
            var list = this.ToList();
            list.Sort();

            return list.ToString("; ");
        }

        protected override void TrackSpecialProperty(Category item)
        {
            // A category change is recorded as a modification of Parent's Categories property,
            // only for a bound Parent with a persistence manager.
            if (Parent.IsBound && Project.PersistenceManager != null)
            {
                Project.PersistenceManager.TrackModified(Parent, ReferencePropertyId.Categories);
            }

            base.TrackSpecialProperty(item);
        }
    }
}
