/*
 * Keeps Project.AllCategories in step with this collection. Inserting a category adds it and all
 * its descendants there, and removing one removes them. Both are skipped while AllCategories
 * reports it is repositioning a category. Every inserted category also gets RootIndex 0.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectCategoryCollection : CategoryHierarchyCollection
    {
        #region Constructors

        internal ProjectCategoryCollection(Project parent) : base(parent)
        {
        }

        #endregion Constructors
        #region Methods

        protected override void OnAfterInsertBeforeChangeNotification(int index, Category item)
        {
            if (!Project.AllCategories.IsRepositioningCategory)
            {
                var categories = new List<Category> { item };

                CollectChildren(item, categories);

                Project.AllCategories.AddItemRange(categories);
            }

            // Set on every insert, including during repositioning.
            item.RootIndex = 0;

            base.OnAfterInsertBeforeChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Category item)
        {
            if (!Project.AllCategories.IsRepositioningCategory)
            {
                var categories = new List<Category>();

                CollectChildren(item, categories);
                // The removed category is appended after its descendants, so the range is ordered
                // deepest first, whereas the insert list above starts with the category itself.
                categories.Add(item);

                Project.AllCategories.RemoveItemRange(categories);
            }

            base.OnAfterRemove(item);
        }

        #endregion Methods
        #region Protected Methods

        /// <summary>
        /// Recursive: each level's descendants are added before its direct children. For A with
        /// child B, which has child C, the call on A yields [C, B]; an insert of A then passes [A,
        /// C, B] and a removal passes [C, B, A].
        /// </summary>
        internal static void CollectChildren(Category category, List<Category> collection)
        {
            if (category.HasChildren)
            {
                foreach (var child in category.Categories)
                {
                    CollectChildren(child, collection);
                }

                collection.AddRange(category.Categories);
            }
        }

        #endregion Protected Methods
    }
}
