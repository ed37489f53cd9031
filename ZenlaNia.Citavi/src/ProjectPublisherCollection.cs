/*
 * Holds a project's publishers, creates them by name and removes unprotected ones that no
 * reference uses. On removal, the publisher is taken out of entity links in both directions, out
 * of each reference's publisher list and out of the publisher-references cache, and its references
 * back-list is released before the base hook runs. ReproduceCollectionChange replays a recorded
 * change with the caller's option, cloning new items with their original Ids.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	///<summary>
	///Represents a list of Publishers within a Citavi.Project.
	///</summary>
	[Serializable]
	public class ProjectPublisherCollection : ProjectKeyedCitaviEntityCollection<Publisher>
	{
		internal ProjectPublisherCollection(Project parent) : base(false, false, true, false, parent) { }
		public Publisher Add(string name) => base.Add(new Publisher(Project, name));

		public void Cleanup() => this.RemoveAll(item => !item.Protected && !item.References.Any());

		public void Cleanup(IEnumerable<Publisher> checkIfOrphaned)
		{
			// Input items not in this collection are ignored.
			var checkedItems = checkIfOrphaned.Where(item => Contains(item) && !item.Protected && !item.References.Any());
			RemoveRange(checkedItems);
		}

		protected override void OnAfterRemove(Publisher item)
		{
			//Remove links to/from the Publisher
			var links = Project.EntityLinks.FindLinksForSource(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			links = Project.EntityLinks.FindLinksForTarget(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			// Remove Publisher from References
			foreach (var reference in item.References.ToList())
				reference._publishers.RemoveItemInternal(item);

			// Remove Publisher from the cache
			if (Project._publisherReferencesCache != null)
				Project.PublisherReferencesCache.Remove(item);

			// Released only after the loop above has detached every reference.
			if (item._references != null)
			{
				item._references.ReleaseEvents();
				item._references = null;
			}

			base.OnAfterRemove(item);
		}

		// This Method used by PersistenceManager
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<Publisher> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption) => this.ReproduceCollectionChange(e, reproduceCollectionChangeOption,
			items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
			(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, out _)
		);
	}
}
