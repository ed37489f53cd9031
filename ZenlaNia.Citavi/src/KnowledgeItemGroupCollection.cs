/*
 * Keeps the groups assigned to one knowledge item and mirrors each assignment into three
 * project-level indexes: the group's backlink list of knowledge items, the project's set of
 * knowledge items with no group, and the group-to-knowledge-items cache. Each index is updated
 * only if it has already been built. Inserts update them only while the knowledge item is bound.
 * Removals update the backlink and the cache without that check, and they put the item back in the
 * no-group set once its last group is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class KnowledgeItemGroupCollection : ParentedKeyedCitaviEntityCollection<Group, KnowledgeItem>
    {
        #region Constructors

        internal KnowledgeItemGroupCollection(KnowledgeItem parent) : base(false, true, parent,
            KnowledgeItemPropertyDescriptor.Groups)
        {
        }

        #endregion

        protected override void OnCollectionChanged(CollectionChangedEventArgs<Group> e)
        {
            // A Clear reaches the knowledge item only when it comes from a reset or a group
            // rename; every other change type is always passed on. The decision is made before the
            // base notification runs.
            var updateContainer = true;
            if (e.ChangeType == CollectionChangeType.Clear)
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
            return Add(new Group(Parent.Project, name));
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, Group item)
        {
            if (Parent.IsBound)
            {
                if (!(item._knowledgeItems is null) && !item._knowledgeItems.Contains(Parent))
                    item._knowledgeItems.AddItem(Parent);

                if (Project._knowledgeItemsWithNoGroup != null && !Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended)
                    Project._knowledgeItemsWithNoGroup.RemoveItemInternal(Parent);

                if (Project._groupKnowledgeItemsCache != null)
                {
                    // Only a cache that already exists is extended. A group seen for the first
                    // time gets a new list, and the Contains check keeps each knowledge item
                    // listed once per group.
                    if (!Project.GroupKnowledgeItemsCache.TryGetValue(item, out var items))
                    {
                        items = new List<KnowledgeItem>();
                        Project.GroupKnowledgeItemsCache[item] = items;
                    }
                    if(!items.Contains(Parent))
                        items.Add(Parent);
                }
            }

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Group item)
        {
            if (item._knowledgeItems != null)
                item._knowledgeItems.RemoveItemInternal(Parent);

            // Groups is read after the removal, so it holds only the remaining groups. For
            // example, a bound item in groups {A} that loses A has none left and re-enters the
            // no-group set.
            if (Project._knowledgeItemsWithNoGroup != null && !Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended
                && Parent.IsBound && !Parent.Groups.Any())
                Project._knowledgeItemsWithNoGroup.AddItem(Parent);

            if (Project._groupKnowledgeItemsCache != null && Project.GroupKnowledgeItemsCache.TryGetValue(item, out var items))
            {
                items.Remove(Parent);
            }

            base.OnAfterRemove(item);
        }

        #endregion
    }
}
