/*
 * Holds a project's groups. When a group is removed, it unhooks that group from everything that
 * points to it: entity links in both directions, the knowledge items and references assigned to
 * it, the group-to-references cache, and the group's own backlink collections, which are released
 * and set to null. ReproduceCollectionChange replays a recorded change onto this collection and
 * clones added groups with their original ids.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectGroupCollection : ProjectKeyedCitaviEntityCollection<Group>
    {
        #region Constructors

        internal ProjectGroupCollection(Project parent) : base(false, false, true, false, parent)
        {
        }

        #endregion

        #region Methods

        public Group Add(string name)
        {
            return Add(new Group(Project, name));
        }

        protected override void OnAfterRemove(Group item)
        {
            // remove all group to group links
            var links = Project.EntityLinks.FindLinksForSource(item);
            if (links.Any())
                Project.EntityLinks.RemoveRange(links);

            links = Project.EntityLinks.FindLinksForTarget(item);
            if (links.Any())
                Project.EntityLinks.RemoveRange(links);

            // remove knowledge item to group links
            var knowledgeItems = item._knowledgeItems ??
                Project.AllKnowledgeItems.Where(knowledgeItem =>
                knowledgeItem._groups != null && knowledgeItem._groups.Contains(item));
            // The sequence is copied first because removing the group from a knowledge item can
            // alter the backlink list being enumerated.
            foreach (var knowledgeItem in knowledgeItems.ToList())
            {
                knowledgeItem.Groups.RemoveItemInternal(item);
            }

            // release backlinks
            if (!(item._knowledgeItems is null))
            {
                item._knowledgeItems.ReleaseEvents();
                item._knowledgeItems = null;
            }

            // remove all reference to group links
            foreach (var reference in item.References.ToList())
            {
                reference._groups.RemoveItemInternal(item);
            }

            if (Project._groupReferencesCache != null)
                Project.GroupReferencesCache.Remove(item);

            // release backlinks
            if (item._references != null)
            {
                item._references.ReleaseEvents();
                item._references = null;
            }

            base.OnAfterRemove(item);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<Group> e)
        {
            // The first record's trigger, converted from its legacy form, is applied to every
            // edited group; with no records, edits get a null trigger.
            var trigger = e.Records.Any() ?
                CitaviPropertyChangedEventArgs.FromLegacy(e.Records.First().Trigger) :
                null;

            ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e,
                ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
                (items) => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
                (existingItem, editItem, replaceContentOption) =>
                    existingItem.ReplaceContentByEditItem(editItem, replaceContentOption, trigger));
        }

        #endregion
    }
}
