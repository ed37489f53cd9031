/*
 * Keeps one category's direct children and keeps the project-wide AllCategories list in step with
 * them. A hash set and an Id dictionary mirror the list's contents for the base class. An insert
 * into a bound parent adds the item and its descendants to AllCategories. A remove takes the
 * descendants and the item back out of AllCategories. Both are skipped while AllCategories reports
 * a repositioning. A bulk initialization rebuilds both lookups from the list in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class CategoryCategoryCollection : CategoryHierarchyCollection
    {
        #region Variables

        /// <summary>
        /// Mirrors the list's members for membership tests; the base class reads it through the
        /// EntityHashSet override.
        /// </summary>
        HashSet<Category> _entityHashSet = new HashSet<Category>();
        /// <summary>
        /// Maps each child's Id to the child; it is updated together with the hash set in every
        /// hook below.
        /// </summary>
        Dictionary<Guid, Category> _idDictionary = new Dictionary<Guid, Category>();

        #endregion

        #region Constructors

        internal CategoryCategoryCollection(Category parent) : base(parent)
        {
            Parent = parent;
        }
        #endregion

        #region Properties

        internal override HashSet<Category> EntityHashSet => _entityHashSet;

        internal override Dictionary<Guid, Category> IdDictionary => _idDictionary;

        /// <summary>Gets the parent entity.</summary>
        public Category Parent { get; private set; }

        #endregion

        #region Methods

        #region Collection changes

        /// <summary>Is called after <see cref="CitaviEntityCollection"/> is initialized with multiple entities.</summary>
        protected override void OnAfterInitializeBulk()
        {
            // Replaces both lookups with fresh ones built from the current contents, so stale
            // entries from before the bulk load are dropped.
            _entityHashSet = new HashSet<Category>(this);

            // Add throws if two children share an Id, so a bulk load with duplicate Ids fails
            // here.
            _idDictionary = new Dictionary<Guid, Category>(Count);
            foreach (var item in this)
                _idDictionary.Add(item.Id, item);

            base.OnAfterInitializeBulk();
        }

        protected override void OnAfterInsertBeforeChangeNotification(int index, Category item)
        {
            _entityHashSet.Add(item);
            // The indexer overwrites an existing entry with the same Id instead of throwing,
            // unlike the bulk path.
            _idDictionary[item.Id] = item;

            if (Parent.IsBound && !this.Project.AllCategories.IsRepositioningCategory) // only when parent is already added to collection, else all children are added when parent is added
            {
                var list = new List<Category>
                               {
                                   item
                               };
                // The list starts with the inserted item and then receives its descendants, so the
                // whole subtree reaches AllCategories in one AddItemRange call.
                ProjectCategoryCollection.CollectChildren(item, list);
                Project.AllCategories.AddItemRange(list);
            }

            base.OnAfterInsertBeforeChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Category item)
        {
            // The Contains check keeps items that never reached AllCategories from triggering a
            // range removal.
            if (Project.AllCategories.Contains(item) && !this.Project.AllCategories.IsRepositioningCategory)
            {
                var list = new List<Category>();
                ProjectCategoryCollection.CollectChildren(item, list);
                // The item is appended after its collected children, so the range removal handles
                // the descendants before the item itself.
                list.Add(item);

                Project.AllCategories.RemoveItemRange(list);
            }

            // The lookups are cleared only after the project-wide removal, so they still hold the
            // item while AllCategories is updated.
            _entityHashSet.Remove(item);
            _idDictionary.Remove(item.Id);

            base.OnAfterRemove(item);

        }

        #endregion

        #endregion
    }
}
