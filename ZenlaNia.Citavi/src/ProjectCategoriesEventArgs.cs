/*
 * Carries the details of one change to a project's categories as event arguments. It holds a
 * change kind plus whichever of parent, moved category, new parent and collection-change arguments
 * fit that kind. The three static factories fill only the values their kind uses and leave the
 * rest null, so a handler should switch on ChangeType before reading the other properties.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectCategoriesEventArgs : EventArgs
    {
        #region Constructors

        public ProjectCategoriesEventArgs(object originalSender, ProjectCategoriesChangeType changeType, ICategoryHierarchyParent parent, Category repositionedCategory, ICategoryHierarchyParent repositionNewParent, CollectionChangedEventArgs<Category> collectionChangedEventArgs)
        {
            OriginalSender = originalSender;
            ChangeType = changeType;
            Parent = parent;
            RepositionedCategory = repositionedCategory;
            RepositionNewParent = repositionNewParent;
            CollectionChangedEventArgs = collectionChangedEventArgs;
        }

        #endregion Constructors

        #region Properties

        public ProjectCategoriesChangeType ChangeType { get; private set; }
        public CollectionChangedEventArgs<Category> CollectionChangedEventArgs { get; private set; }
        public object OriginalSender { get; private set; }
        public ICategoryHierarchyParent Parent { get; private set; }
        public Category RepositionedCategory { get; private set; }
        public ICategoryHierarchyParent RepositionNewParent { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// A change to the whole category collection: the collection is the sender, and no parent
        /// or move data is set.
        /// </summary>
        public static ProjectCategoriesEventArgs AllCategoriesCollectionChanged(ProjectAllCategoriesCollection sender, CollectionChangedEventArgs<Category> e) => new ProjectCategoriesEventArgs(sender, ProjectCategoriesChangeType.AllCategoriesCollectionChanged, null, null, null, e);
        /// <summary>
        /// For a move, the moved category is also the original sender. Parent holds the old parent
        /// and RepositionNewParent the new one, while CollectionChangedEventArgs stays null.
        /// </summary>
        public static ProjectCategoriesEventArgs CategoryRepositioned(Category repositionedCategory, ICategoryHierarchyParent oldParent, ICategoryHierarchyParent newParent) => new ProjectCategoriesEventArgs(repositionedCategory, ProjectCategoriesChangeType.CategoryRepositioned, oldParent, repositionedCategory, newParent, null);
        /// <summary>
        /// A collection change inside the hierarchy: Parent names the owner whose child collection
        /// changed.
        /// </summary>
        public static ProjectCategoriesEventArgs CollectionInHierarchyChanged(CategoryHierarchyCollection sender, ICategoryHierarchyParent parent, CollectionChangedEventArgs<Category> e) => new ProjectCategoriesEventArgs(sender, ProjectCategoriesChangeType.CollectionInHierarchyChanged, parent, null, null, e);

        #endregion Methods
    }
}
