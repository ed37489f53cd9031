/*
 * Keeps a project's series titles, and everything that points at them, in step as titles are
 * added, matched and removed. Incoming titles pass through MatchToProject, which defers to the
 * base match and, for a title new to the project, moves unbound editors into the project's person
 * list first. After an insert, each editor's back-list and the person-to-series-title cache gain
 * the title. After a removal, entity links, references, the references cache and editor back-lists
 * all drop it. Cleanup removes unprotected titles that no reference uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectSeriesTitleCollection : ProjectKeyedCitaviEntityCollection<SeriesTitle>
    {
        #region Constructors

        internal ProjectSeriesTitleCollection(Project parent)
            : base(false, false, true, false, parent)
        {
        }

        #endregion Constructors

        #region Methods

        public SeriesTitle Add(string name)
        {
            return Add(new SeriesTitle(Project, name));
        }


        #region Cleanup

        public void Cleanup()
        {
            // Sweeps the whole collection; a title survives if it is Protected or still has at
            // least one reference.
            this.RemoveAll(item => !item.Protected && !item.References.Any());
        }

        public void Cleanup(IEnumerable<SeriesTitle> checkIfOrphaned)
        {
            // Candidates not held by this collection are ignored. The query is lazy and is only
            // evaluated when RemoveRange enumerates it.
            var removables = checkIfOrphaned.Where(item => Contains(item) && !item.Protected && !item.References.Any());
            RemoveRange(removables);
        }

        #endregion

        internal override SeriesTitle MatchToProject(SeriesTitle item, out bool existsAlready)
        {
            item = base.MatchToProject(item, out existsAlready);

            // Editors are only rebound for a title new to the project; a title that matched an
            // existing one is returned as the project already holds it.
            if (!existsAlready)
            {
                if (item.Editors.Any(person => !person.IsBound))
                {
                    // All editors go through Project.Persons.AddRange and the returned persons
                    // replace the editor list. The title then points at project-owned persons even
                    // though only one unbound editor triggered it.
                    var newItems = Project.Persons.AddRange(item.Editors);
                    item.Editors.ReplaceByItemRange(newItems);
                }
            }

            return item;
        }

        internal override IEnumerable<SeriesTitle> MatchToProject(IEnumerable<SeriesTitle> collection, ref List<SeriesTitle> newItems)
        {
            try
            {
                // Each matched title may add persons, so person notifications are held for the
                // whole batch; the finally block resumes them even if matching throws.
                Project.Persons.SuspendNotification();
                return base.MatchToProject(collection, ref newItems);
            }
            finally
            {
                Project.Persons.ResumeNotification();
            }
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, SeriesTitle item)
        {
            // The filtered editors are copied with ToList before AddItem changes the lists being
            // queried. Editors whose _seriesTitles list has not been created are skipped.
            foreach (var person in item._editors.Where(person => person._seriesTitles != null && !person._seriesTitles.Contains(item)).ToList())
            {
                person._seriesTitles.AddItem(item);
            }

            // Update PersonSeriesTitlesCache
            if (Project._personSeriesTitlesCache != null)
            {
                // The cache is only maintained once it exists. A person with no entry gets a new
                // list, and the Contains check keeps the title from being listed twice.
                foreach (var person in item._editors)
                {
                    if (!Project.PersonSeriesTitlesCache.TryGetValue(person, out var seriesTitles))
                    {
                        seriesTitles = new List<SeriesTitle>();
                        Project.PersonSeriesTitlesCache[person] = seriesTitles;
                    }
                    if (!seriesTitles.Contains(item))
                    {
                        seriesTitles.Add(item);
                    }
                }
            }

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(SeriesTitle item)
        {
            // Links with the title as source and as target are both removed, so no entity link is
            // left pointing at the removed title.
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

            // The references are copied first, since clearing a reference's SeriesTitle may change
            // the list being iterated.
            foreach (var reference in item.References.ToList())
            {
                reference.SeriesTitle = null;
            }

            // Update SeriesTitleReferencesCache
            if (Project._seriesTitleReferencesCache != null)
            {
                Project.SeriesTitleReferencesCache.Remove(item);
            }

            // Break circular reference
            if (item._references != null)
                item._references.ReleaseEvents();
            item._references = null;

            // Each editor loses the title from its back-list and from its cache entry; absent
            // lists or entries are simply skipped.
            foreach (var person in item._editors)
            {
                if (person._seriesTitles != null)
                {
                    person._seriesTitles.RemoveItemInternal(item);
                }

                if (Project._personSeriesTitlesCache != null && Project.PersonSeriesTitlesCache.TryGetValue(person, out var seriesTitles))
                {
                    seriesTitles.Remove(item);
                }
            }

            base.OnAfterRemove(item);
        }

        #endregion Methods

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<SeriesTitle> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption)
        {
            // Only the first record's trigger is used; with no records the trigger is null.
            var trigger = e.Records.Any()
                ? CitaviPropertyChangedEventArgs.FromLegacy<SeriesTitle>(e.Records.First().Trigger)
                : null;

            // New items are cloned into this project keeping their original ids, and items already
            // present have their content replaced from the edited copy.
            ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e, reproduceCollectionChangeOption,
                items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
                (existingItem, editItem, replaceContentOption) =>
                {
                    existingItem.ReplaceContentByEditItem(editItem, replaceContentOption, trigger);
                }
            );
        }
    }
}
