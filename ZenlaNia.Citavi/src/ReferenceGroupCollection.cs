/*
 * Keeps the groups assigned to one reference and mirrors each assignment into three indexes: the
 * group's backlink list of references, the project's set of references with no group, and the
 * group-to-references cache. Each index is touched only once it exists. Inserts update them only
 * while the reference is bound. Removals update the backlink and the cache without that check, and
 * they put the reference back in the no-group set when its last group is gone.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ReferenceGroupCollection : ParentedKeyedCitaviEntityCollection<Group, Reference>
    {
        #region Constructors

        internal ReferenceGroupCollection(Reference parent) : base(false, true, parent,
            ReferencePropertyDescriptor.Groups)
        {
        }

        #endregion

        protected override void OnCollectionChanged(CollectionChangedEventArgs<Group> e)
        {
            // Changes of any other type, and Inserts with no trigger property, always reach the
            // reference.
            var updateContainer = true;
            // A property-triggered Insert reaches the reference only for a reset or a group rename.
            if (e.ChangeType == CollectionChangeType.Insert && e.FirstRecordTriggerProperty != null)
                updateContainer = e.Records[0].Trigger.IsReset ||
                                  e.FirstRecordTriggerProperty == GroupPropertyDescriptor.Name;

            base.OnCollectionChanged(e);

            if (updateContainer)
                Parent.Groups_CollectionChanged(this, e);
        }

        #region Properties

        internal override ProjectKeyedCitaviEntityCollection<Group> ProjectCollection => Project.Groups;

        #endregion

        #region Methods

        public Group Add(string name)
        {
            // The group is created in the reference's project before the base Add inserts it.
            return Add(new Group(Parent.Project, name));
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, Group item)
        {
            if (Parent.IsBound)
            {
                if (!(item._references is null) && !item._references.Contains(Parent))
                    item._references.AddItem(Parent);

                if (Project._referencesWithNoGroup != null && !Project.IsTrackingOfReferencesWithNoGroupSuspended)
                    Project._referencesWithNoGroup.RemoveItemInternal(Parent);

                if (Project._groupReferencesCache != null)
                {
                    // Only a cache that already exists is extended. A group's list is created on
                    // first use, and Contains keeps each reference listed once.
                    if (!Project.GroupReferencesCache.TryGetValue(item, out var references))
                    {
                        references = [];
                        Project.GroupReferencesCache[item] = references;
                    }
                    if (!references.Contains(Parent))
                        references.Add(Parent);
                }
            }

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Group item)
        {
            if (item._references != null)
                item._references.RemoveItemInternal(Parent);

            // Groups is checked after the removal, so losing the only group re-adds a bound
            // reference to the no-group set.
            if (Project._referencesWithNoGroup != null && !Project.IsTrackingOfReferencesWithNoGroupSuspended
                && !Parent.Groups.Any() && Parent.IsBound)
                Project._referencesWithNoGroup.AddItem(Parent);

            if (Project._groupReferencesCache != null && Project.GroupReferencesCache.TryGetValue(item, out var references))
            {
                references.Remove(Parent);
            }

            base.OnAfterRemove(item);
        }

        #endregion
    }
}
