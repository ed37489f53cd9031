/*
 * Holds the references assigned to one group. After the base notification has run, it passes each
 * change other than a Clear to the group's References_CollectionChanged.
 */
using System;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class GroupReferenceCollection : CitaviEntityCollection<Reference>
    {
        #region Constructors

        internal GroupReferenceCollection(Group parent) : base(true, false, true, true, parent.Project) =>
            Parent = parent;

        #endregion

        #region CollectionChange

        protected override void OnCollectionChanged(CollectionChangedEventArgs<Reference> e)
        {
            base.OnCollectionChanged(e);

            if (e.ChangeType != CollectionChangeType.Clear)
                Parent.References_CollectionChanged(this, e);
        }

        #endregion

        #region Properties

        public Group Parent { get; private set; }

        /// <summary>
        /// This is read through the group on each access, so it tracks the group's project rather
        /// than the one captured at construction.
        /// </summary>
        public override Project Project => Parent.Project;

        #endregion
    }
}
