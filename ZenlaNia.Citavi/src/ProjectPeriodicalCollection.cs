/*
 * Holds a project's periodicals. It can create one from a name and prune those that are
 * unprotected and unused by any reference. Before key matching, a periodical known only by its
 * ISSN gets that ISSN as its Name. On removal it drops entity links, clears the periodical from
 * its references, and releases cached and reference data.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Represents a collection of periodicals in a project.
    /// </summary>
    [Serializable]
    public class ProjectPeriodicalCollection : ProjectKeyedCitaviEntityCollection<Periodical>
    {
        #region Constructors

        /// <summary>
        /// Flags in base order: not read-only, no duplicates, item change notifications on, moves
        /// off.
        /// </summary>
        internal ProjectPeriodicalCollection(Project parent) : base(false, false, true, false, parent) { }

        #endregion Constructors
        #region Methods

        /// <summary>
        /// Creates a new periodical with the specified name and adds it to this collection.
        /// </summary>
        /// <param name="name">The name of the periodical.</param>
        /// <returns>The newly created periodical.</returns>
        public Periodical Add(string name)
        {
            return Add(new Periodical(Project, name));
        }

        /// <summary>
        /// Cleans up this collection by removing all periodicals not currently used by any reference.
        /// </summary>
        public void Cleanup()
        {
            // Removes every periodical that is not Protected and has no references.
            this.RemoveAll(item => !item.Protected && !item.References.Any());
        }

        /// <summary>
        /// Considers only the given periodicals that belong to this collection; the lazy filter is
        /// evaluated by RemoveRange.
        /// </summary>
        public void Cleanup(IEnumerable<Periodical> checkIfOrphaned)
        {
            var items = checkIfOrphaned.Where(item => Contains(item) && !item.Protected && !item.References.Any());
            RemoveRange(items);
        }

        internal override Periodical MatchToProject(Periodical item, out bool existsAlready)
        {
            // With both Name and StandardAbbreviation empty but Issn set, the Issn is copied into
            // Name before base matching runs CheckRequiredProperties and the key lookup.
            if (string.IsNullOrEmpty(item.Name) && string.IsNullOrEmpty(item.StandardAbbreviation) && !string.IsNullOrEmpty(item.Issn))
                item.Name = item.Issn;
            return base.MatchToProject(item, out existsAlready);
        }

        protected override void OnAfterRemove(Periodical item)
        {
            // Links with the periodical as source, and then as target, are removed.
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

            // Iterates a ToList copy of the references while each one has its Periodical cleared.
            foreach (var reference in item.References.ToList())
            {
                reference.Periodical = null;
            }

            // Drops the periodical's entry from the project's reference cache when that cache
            // exists.
            if (Project._periodicalReferencesCache != null)
            {
                Project.PeriodicalReferencesCache.Remove(item);
            }

            if (item._references != null)
            {
                // Releases events on the reference list before discarding it.
                item._references.ReleaseEvents();

                item._references = null;
            }

            base.OnAfterRemove(item);
        }

        #endregion Methods

        /// <summary>
        /// Replays a change event onto this collection: added items are cloned into the project
        /// with their original Ids, and edits go through ReplaceContentByEditItem, whose change
        /// output is discarded.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<Periodical> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption)
        {
            ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e, reproduceCollectionChangeOption,
                    items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
                    replaceContentFunc: (existingItem, editItem, replaceContentOption) =>
                            existingItem.ReplaceContentByEditItem(editItem, out var change));
        }
    }
}
