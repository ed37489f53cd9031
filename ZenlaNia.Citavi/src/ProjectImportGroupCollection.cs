/*
 * Holds a project's import groups, indexed by a hash set and an Id dictionary. Both are rebuilt
 * after a bulk load and updated on each insert and removal. Inserts go through MatchToProject,
 * which brings a group into this project and deduplicates it by Id, so callers get back the
 * instance that ends up in the collection. Inserts and removals are also reported to the
 * persistence manager when one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectImportGroupCollection : CitaviEntityCollection<ImportGroup>
    {
        private HashSet<ImportGroup> _entityHashSet = new HashSet<ImportGroup>();
        private Dictionary<Guid, ImportGroup> _idDictionary = new Dictionary<Guid, ImportGroup>();

        #region Constructors

        internal ProjectImportGroupCollection(Project parent) : base(false, false, true, false, parent)
        {
        }

        #endregion

        #region Properties

        internal override HashSet<ImportGroup> EntityHashSet => _entityHashSet;

        internal override Dictionary<Guid, ImportGroup> IdDictionary => _idDictionary;

        #endregion

        #region Methods

        internal override ImportGroup InsertWithChecks(int index, ImportGroup item)
        {
            // If a group with the same Id already exists, nothing is inserted and the existing
            // instance is returned in place of the argument.
            var match = MatchToProject(item);

            if (!match.Item2)
                InsertItem(index, match.Item1);

            return match.Item1;
        }

        internal override IEnumerable<ImportGroup> InsertWithChecks(int index, IEnumerable<ImportGroup> collection)
        {
            // The matches are computed once, so the returned items are the instances that were
            // inserted or found by id.
            var matches = collection.Select(item => MatchToProject(item)).ToList();
            // For example, inserting [A, B] when B's Id is already present inserts only A at index
            // and returns [A, existing B].
            InsertItemRange(index,
                matches.Where<(ImportGroup, bool)>((match) => !match.Item2)
                    .Select((match) => match.Item1));
            return matches.Select((match) => match.Item1);
        }

        private (ImportGroup, bool) MatchToProject(ImportGroup item)
        {
            // A group from another project is first cloned into this one, and the clone is what
            // gets looked up and inserted.
            if (item.Project != Project)
                item = item.Clone(Project);

            if (IdDictionary.TryGetValue(item.Id, out var existing))
                return (existing, true);

            // CitaviEntity.Bind maps the group's references. If any result carries false as its
            // second value, the whole reference list is replaced with the mapped instances.
            var references = CitaviEntity.Bind(item.References);
            if (references.Any((b) => !b.Item2))
                item.References.ReplaceByItemRange(references.Select((b) => b.Item1).Cast<Reference>());

            return (item, false);
        }

        #endregion

        #region Events

        protected override void OnAfterInitializeBulk()
        {
            _entityHashSet = new HashSet<ImportGroup>(this);
            _idDictionary = new Dictionary<Guid, ImportGroup>(Count);

            foreach (var item in this)
                _idDictionary.Add(item.Id, item);

            base.OnAfterInitializeBulk();
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, ImportGroup item)
        {
            _entityHashSet.Add(item);

            _idDictionary[item.Id] = item;

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(ImportGroup item)
        {
            _entityHashSet.Remove(item);

            _idDictionary.Remove(item.Id);

            base.OnAfterRemove(item);
        }

        protected override void OnBeforeInsert(int index, ImportGroup item)
        {
            if (Project.PersistenceManager != null)
                Project.PersistenceManager.TrackAdded(item);

            base.OnBeforeInsert(index, item);
        }

        protected override void OnBeforeRemove(ImportGroup item)
        {
            if (Project.PersistenceManager != null)
                Project.PersistenceManager.TrackDeleted(item);

            base.OnBeforeRemove(item);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<ImportGroup> e)
        {
            // A Clear is replayed with no clone factory, and edits are applied through
            // ReplaceContentByEditItem. Change and MultiChange are replayed with clones that keep
            // their Ids and no edit step, and they are skipped when there are no records. Other
            // change types are ignored.
            switch (e.ChangeType)
            {
                case CollectionChangeType.Clear:
                    {
                        ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e,
                            ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
                            null,
                            (existingItem, editItem, replaceContentOption) =>
                                existingItem.ReplaceContentByEditItem(editItem, out var change));
                    }
                    break;

                case CollectionChangeType.Change:
                case CollectionChangeType.MultiChange:
                    {
                        if (!e.HasRecords)
                            return;
                        ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e,
                            ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
                            (items) => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId), null);
                    }
                    break;
            }
        }
        #endregion
    }
}
