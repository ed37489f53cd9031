/*
 * Collects every annotation of a project and keeps two lookups in step with its contents: a hash
 * set for membership and a dictionary keyed by Id. Both are rebuilt after a bulk load and updated
 * on each single insert or removal. Removing an annotation also records the deletion with the
 * persistence manager and deletes the entity links that start or end at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    public class ProjectAllAnnotationsCollection : CitaviEntityCollection<Annotation>
    {
        private HashSet<Annotation> _entityHashSet = new HashSet<Annotation>();
        private Dictionary<Guid, Annotation> _idDictionary = new Dictionary<Guid, Annotation>();

        #region Constructors

        internal ProjectAllAnnotationsCollection(Project project) : base(true, false, true, false, project)
        {
        }

        #endregion

        #region Properties

        internal override HashSet<Annotation> EntityHashSet => _entityHashSet;

        internal override Dictionary<Guid, Annotation> IdDictionary => _idDictionary;

        #endregion

        #region MyRegion

        protected override void OnAfterInitializeBulk()
        {
            _entityHashSet = new HashSet<Annotation>(this);
            _idDictionary = new Dictionary<Guid, Annotation>(Count);

            foreach (var item in this)
            {
                _idDictionary.AddHealingDuplicateId(item);
            }

            base.OnAfterInitializeBulk();
        }


        protected override void OnAfterInsertAfterChangeNotification(int index, Annotation item)
        {
            _entityHashSet.Add(item);

            // The indexer overwrites any entry with the same Id, so the annotation inserted last
            // with a given Id is the one the dictionary returns.
            _idDictionary[item.Id] = item;

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Annotation item)
        {
            _entityHashSet.Remove(item);

            _idDictionary.Remove(item.Id);

            // The links are copied to a list before RemoveRange, so the removal does not modify
            // the sequence being read.
            var links = Project.EntityLinks.FindLinksForSource(item).ToList();
            if (links.Any())
                Project.EntityLinks.RemoveRange(links);

            links = Project.EntityLinks.FindLinksForTarget(item).ToList();
            if (links.Any())
            {
                // If a target link has the indication "SourceAnnotLink" and its source is an
                // annotation, that source becomes visible again. For example, removing annotation
                // T, which has such a link from S, sets S.Visible to true before the link is
                // deleted.
                foreach (var entity in (from link in links
                                        where link.Indication.Equals("SourceAnnotLink", StringComparison.Ordinal)
                                        select new { Link = link, Annotation = link.Source as Annotation }
                                        into A where A.Annotation != null
                                        select A.Annotation).ToList())
                {
                    entity.Visible = true;
                }

                Project.EntityLinks.RemoveRange(links);
            }

            base.OnAfterRemove(item);
        }

        protected override void OnBeforeRemove(Annotation item)
        {
            if (item.IsBound && Project.PersistenceManager != null)
            {
                // If the annotation's location is already flagged Deleted, the annotation is
                // tracked as unchanged instead of deleted; an unbound annotation is also tracked
                // as unchanged.
                var entityState = Project.PersistenceManager.GetEntityState(item.Location);
                if (entityState is null || !entityState.Value.HasFlag(Breeze.ContextProvider.EntityState.Deleted))
                    Project.PersistenceManager.TrackDeleted(item);
                else
                    Project?.PersistenceManager?.TrackAsUnchanged(item);
            }
            else
                Project?.PersistenceManager?.TrackAsUnchanged(item);

            base.OnBeforeRemove(item);
        }

        #endregion
    }
}
