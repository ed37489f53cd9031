/*
 * Holds the knowledge items assigned to one group. After the base notification, it passes every
 * change except a Clear to the group's KnowledgeItems_CollectionChanged.
 */
using System;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class GroupKnowledgeItemCollection : CitaviEntityCollection<KnowledgeItem>
    {
        #region Constructors

        internal GroupKnowledgeItemCollection(Group parent) : base(true, false, true, true, parent.Project) =>
            Parent = parent;

        #endregion

        protected override void OnCollectionChanged(CollectionChangedEventArgs<KnowledgeItem> e)
        {
            base.OnCollectionChanged(e);

            if (e.ChangeType != CollectionChangeType.Clear)
                Parent.KnowledgeItems_CollectionChanged(this, e);
        }

        #region Properties

        public Group Parent { get; private set; }

        /// <summary>
        /// This is read through the group each time, so it follows the group's current project
        /// rather than the value given to the base constructor.
        /// </summary>
        public override Project Project => Parent.Project;

        #endregion
    }
}
