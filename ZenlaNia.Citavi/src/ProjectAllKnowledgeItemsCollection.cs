/*
 * Keeps every knowledge item of a project indexed three ways: as a set, by Id, and by each of its
 * static Ids. It also mirrors each insert and removal into the category, group and keyword
 * membership lists and into the project's lists of items with no category, group or keyword. Bulk
 * initialization rebuilds all three indexes from the loaded contents. A single insert first drops
 * static Ids already taken and makes sure one remains, then registers the item. A removal first
 * records the change with the persistence manager, then clears indexes, entity links, PDF
 * annotations and memberships.
 */
using ZenlaNia.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    public class ProjectAllKnowledgeItemsCollection : CitaviEntityCollection<KnowledgeItem>
    {
        #region Fields

        /// <summary>
        /// Membership set; OnAfterInitializeBulk replaces this instance, so a reference to the old
        /// set goes stale after a bulk load.
        /// </summary>
        HashSet<KnowledgeItem> _entityHashSet = new HashSet<KnowledgeItem>();
        /// <summary>
        /// Maps each item's Id to the item; the insert and remove hooks keep it in step with the
        /// collection.
        /// </summary>
        Dictionary<System.Guid, KnowledgeItem> _idDictionary = new Dictionary<System.Guid, KnowledgeItem>();
        /// <summary>
        /// Maps every static Id to its owner, so one item with several static Ids appears under
        /// several keys.
        /// </summary>
        Dictionary<System.Guid, KnowledgeItem> _staticIdsDictionary = new Dictionary<System.Guid, KnowledgeItem>();
        #endregion Fields
        #region Constructors

        /// <summary>
        /// The flags follow the base order isReadOnly, allowDuplicates, notifyItemChanges,
        /// allowMove: read-only, no duplicates, item change notifications on, moves off.
        /// </summary>
        internal ProjectAllKnowledgeItemsCollection(Project project) : base(true, false, true, false, project)
        {
        }

        #endregion Constructors
        #region Protected Properties

        internal override HashSet<KnowledgeItem> EntityHashSet => _entityHashSet;
        internal override Dictionary<System.Guid, KnowledgeItem> IdDictionary => _idDictionary;
        /// <summary>
        /// Exposes the live dictionary; after a bulk load this property returns the rebuilt
        /// instance.
        /// </summary>
        internal Dictionary<System.Guid, KnowledgeItem> StaticIdsDictionary => _staticIdsDictionary;

        #endregion Protected Properties
        #region Public Methods

        /// <summary>
        /// The primary Id wins: a static Id lookup happens only when FindId finds nothing, and the
        /// result is null when neither matches.
        /// </summary>
        public KnowledgeItem FindIdOrStaticId(System.Guid id)
        {
            var item = FindId(id);

            if (item != null)
                return item;
            return FindStaticId(id);
        }

        public KnowledgeItem FindStaticId(System.Guid staticId)
        {
            // On a miss TryGetValue leaves result at its default, so an unknown static Id yields
            // null.
            _staticIdsDictionary.TryGetValue(staticId, out var result);

            return result;
        }

        #endregion Public Methods
        #region Protected Methods

        protected override void OnAfterInitializeBulk()
        {
            // Indexes are rebuilt from the current contents rather than updated, since a bulk load
            // bypasses the per-item insert hooks.
            _entityHashSet = new HashSet<KnowledgeItem>(this);
            // Presized to Count because every item contributes exactly one Id entry.
            _idDictionary = new Dictionary<System.Guid, KnowledgeItem>(Count);
            _staticIdsDictionary = new Dictionary<System.Guid, KnowledgeItem>();

            using (var enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;

                    // Entries go in through AddHealingDuplicateId and AddHealingDuplicateStaticIds
                    // rather than plain Add; static Ids are read from item._valueData.
                    _idDictionary.AddHealingDuplicateId(item);
                    _staticIdsDictionary.AddHealingDuplicateStaticIds(item, item._valueData.StaticIds);
                }
            }

            // The base hook runs only after all three indexes are complete.
            base.OnAfterInitializeBulk();
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, KnowledgeItem item)
        {
            _entityHashSet.Add(item);
            // Indexer assignment replaces an entry with the same Id instead of throwing.
            _idDictionary[item.Id] = item;

            foreach (var staticId in item.StaticIds)
            {
                // Add throws on a static Id already present; OnBeforeInsert has already removed
                // any that another item holds.
                _staticIdsDictionary.Add(staticId, item);
            }

            // A null category list is skipped entirely. A non-empty list adds the item to each
            // category that lacks it; the filter is snapshotted with ToList before AddItem changes
            // those lists. An empty list puts the item on the project's no-category list, but only
            // when that list exists, tracking is not suspended and the item is not already there.
            if (item._categories != null)
            {
                if (item._categories.Any())
                    foreach (var category in item._categories.Where(category => !category._knowledgeItems.Contains(item)).ToList())
                    {
                        category._knowledgeItems.AddItem(item);
                    }
                else if (Project._knowledgeItemsWithNoCategory != null && !Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended && !Project._knowledgeItemsWithNoCategory.Contains(item))
                {
                    Project._knowledgeItemsWithNoCategory.AddItem(item);
                }
            }
            // Same pattern as categories. In addition, when the project's group cache exists, the
            // item is added to that group's cached list, creating an empty list for a group not
            // yet cached.
            if (item._groups != null)
            {
                if (item._groups.Any())
                {
                    foreach (Group group in item._groups.ToList())
                    {
                        if (group._knowledgeItems != null && !group._knowledgeItems.Contains(item))
                            group._knowledgeItems.AddItem(item);

                        if (Project._groupKnowledgeItemsCache != null)
                        {
                            if (!Project.GroupKnowledgeItemsCache.TryGetValue(group, out var knowledgeItems))
                            {
                                knowledgeItems = new List<KnowledgeItem>();
                                Project.GroupKnowledgeItemsCache[group] = knowledgeItems;
                            }
                            if (!knowledgeItems.Contains(item))
                                knowledgeItems.Add(item);
                        }
                    }
                }
                else if (Project._knowledgeItemsWithNoGroup != null && !Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended  && !Project._knowledgeItemsWithNoGroup.Contains(item))
                {
                    Project._knowledgeItemsWithNoGroup.AddItem(item);
                }
            }
            // Same pattern as categories, using keyword membership lists and the project's
            // no-keyword list.
            if (item._keywords != null)
            {
                if (item._keywords.Any())
                {
                    foreach (var keyword in item._keywords.Where(keyword => !keyword._knowledgeItems.Contains(item)).ToList())
                    {
                        keyword._knowledgeItems.AddItem(item);
                    }
                }
                else if (Project._knowledgeItemsWithNoKeyword != null && !Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended && !Project._knowledgeItemsWithNoKeyword.Contains(item))
                {
                    Project._knowledgeItemsWithNoKeyword.AddItem(item);
                }
            }

            // When a clone pool holds intra-entity link clones for this item, they are added to
            // the project's entity links once the item is registered.
            if (ClonePool.HasInstance && ClonePool.Instance.ContainedIntraEntityLinkClones.TryGetValue(item, out var links))
            {
                Project.EntityLinks.AddItemRange(links);
            }
            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(KnowledgeItem item)
        {
            _entityHashSet.Remove(item);
            _idDictionary.Remove(item.Id);

            foreach (var staticId in item.StaticIds)
            {
                _staticIdsDictionary.Remove(staticId);
            }

            // Only a non-empty linked address is detached.
            if (!LinkedResource.IsNullOrEmpty(item._address))
            {
                item._address.DetachAsync();
            }
            // For items with a Reference, this finds every link from the item indicated
            // "PdfKnowledgeItem" whose target is an Annotation and removes that annotation from
            // its Location. It runs before the source links below are removed, since those links
            // are what locate the annotations.
            if (item.Reference != null)
            {
                foreach (var pdfAnnotation in 
                    Project.EntityLinks.FindLinksForSource(item).Where(entityLink => entityLink.Indication.Equals("PdfKnowledgeItem", System.StringComparison.Ordinal)).Select(entityLink => new { entityLink, annotation = entityLink.Target as Annotation }).Where(a => a.annotation != null)
               .Select(a => a.annotation).ToList())
                {
                    pdfAnnotation.Location.Annotations.Remove(pdfAnnotation);
                }
            }

            // Links where the item is the source, and then the target, are removed; the Any checks
            // skip RemoveRange when nothing matches.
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

            // Mirrors the insert logic: an empty category list removes the item from the
            // no-category list if tracked, otherwise it leaves each category, iterating a
            // snapshot.
            if (item._categories != null)
            {
                if (!item._categories.Any())
                {
                    if (Project._knowledgeItemsWithNoCategory != null && !Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended)
                        Project._knowledgeItemsWithNoCategory.RemoveItemInternal(item);
                }
                else
                {
                    foreach (var category in item._categories.ToList())
                    {
                        category._knowledgeItems.RemoveItemInternal(item);
                    }
                }
            }

            // Besides leaving each group's membership list, the item is taken out of that group's
            // cached list when the cache exists and holds the group.
            if (item._groups != null)
            {
                if (item._groups.Any())
                {
                    foreach (var group in item._groups.ToList())
                    {
                        if (group._knowledgeItems != null)
                            group._knowledgeItems.RemoveItemInternal(item);


                        if (Project._groupKnowledgeItemsCache != null && Project.GroupKnowledgeItemsCache.TryGetValue(group, out var knowledgeItems))
                            knowledgeItems.Remove(item);
                    }
                }
                else if (Project._knowledgeItemsWithNoGroup != null && !Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended)
                {
                    Project._knowledgeItemsWithNoGroup.RemoveItemInternal(item);
                }
            }

            // The keyword loop runs for any non-null list; only an item with no keywords is
            // removed from the no-keyword list.
            if (item._keywords != null)
            {
                foreach (var keyword in item._keywords.ToList())
                {
                    keyword._knowledgeItems.RemoveItemInternal(item);
                }

                if (!item._keywords.Any() && Project._knowledgeItemsWithNoKeyword != null && !Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended)
                {
                    Project._knowledgeItemsWithNoKeyword.RemoveItemInternal(item);
                }
            }

            base.OnAfterRemove(item);
        }

        /// <summary>
        /// Each static Id already mapped in this collection is dropped from the incoming item,
        /// iterating a copy because the list is edited. For example, an item carrying {A, B} where
        /// A belongs to an existing item keeps only {B}, while one carrying just {A} ends up empty
        /// and gets a fresh Guid.
        /// </summary>
        protected override void OnBeforeInsert(int index, KnowledgeItem item)
        {
            foreach (var id in item.StaticIds.ToList())
            {
                if (FindStaticId(id) != null)
                {
                    item._valueData.StaticIds.Remove(id);
                }
            }

            if (!item.StaticIds.Any())
            {
                item._valueData.StaticIds.Add(System.Guid.NewGuid());
            }

            base.OnBeforeInsert(index, item);
        }

        /// <summary>
        /// A bound item whose Reference the persistence manager already marks Deleted is tracked as
        /// unchanged, and any other bound item as deleted. An unbound item is tracked as unchanged
        /// when a persistence manager exists.
        /// </summary>
        protected override void OnBeforeRemove(KnowledgeItem item)
        {
            if (item.IsBound && Project.PersistenceManager != null)
            {
                if (item.Reference != null && Project.PersistenceManager?.GetEntityState(item.Reference)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) == true)
                    Project.PersistenceManager.TrackAsUnchanged(item);
                else Project.PersistenceManager.TrackDeleted(item);
            }
            else
                Project?.PersistenceManager?.TrackAsUnchanged(item);

            base.OnBeforeRemove(item);
        }

        #endregion Protected Methods

        /// <summary>
        /// Hidden from editor browsing.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<KnowledgeItem> e)
        {
            // Replays a change event from another collection. Additions and removals go to
            // Project.Thoughts, restricted to items without a Reference and cloned with their
            // original Ids. Edits are applied to this collection. Any other change type does
            // nothing.
            switch (e.ChangeType)
            {
                case CollectionChangeType.ItemsAdded:
                case CollectionChangeType.ItemsRemoved:
                {
                    if (!e.HasRecords)
                        break;

                        // Lazy query: it is re-evaluated by Any, Count and the rebuilt event args.
                        var records = e.Records.Where(record => record.Item.Reference == null);

                        if (!records.Any())
                            break;

                        // New event args are built only when some records were filtered out;
                        // otherwise the original event passes through unchanged.
                        if (records.Count() != e.Records.Count())
                            e = new CollectionChangedEventArgs<KnowledgeItem>(e.ChangeType, records);

                    ReproduceCollectionChangeUtility.ReproduceCollectionChange(Project.Thoughts, e,
                        ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
                    items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId));

                    break;
                }

                case CollectionChangeType.ItemsChanged:
                {
                    // The trigger comes from the first record, converted with FromLegacy, or is
                    // null when there are no records; that one trigger is passed to every content
                    // replacement.
                    var trigger = e.Records.Any() ? CitaviPropertyChangedEventArgs.FromLegacy(e.Records.First().Trigger) : null;

                    ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e,
                        ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
                        replaceContentFunc: (existingItem, editItem, replaceContentOption) =>
                                {
                                    existingItem.ReplaceContentByEditItem(editItem, replaceContentOption, trigger);
                                });
                    break;
                }
            }
        }
    }
}
