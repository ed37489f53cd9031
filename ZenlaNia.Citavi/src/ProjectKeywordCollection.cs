/*
 * Holds a project's keywords, creates each one bound to the project and removes orphaned ones. On
 * removal, OnAfterRemove detaches the keyword from entity links in both directions, from knowledge
 * items and references, and from the keyword-references cache, then hands over to the base class.
 * ReproduceCollectionChange replays a recorded change by cloning incoming items with their
 * original Ids and copying edits into existing items.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	///<summary>
	///Represents a list of Keywords within a Citavi.Project.
	///</summary>
	[Serializable]
	public class ProjectKeywordCollection : ProjectKeyedCitaviEntityCollection<Keyword>
	{
		internal ProjectKeywordCollection(Project parent) : base(false, false, true, false, parent) { }
		public Keyword Add(string name) => base.Add(new Keyword(Project, name));

		/// <summary>
		/// A keyword counts as orphaned when it is not protected and has neither references nor
		/// knowledge items.
		/// </summary>
		public void Cleanup() => this.RemoveAll(item => !item.Protected && !item.References.Any() && !item.KnowledgeItems.Any());

		public void Cleanup(IEnumerable<Keyword> checkIfOrphaned)
		{
			if (checkIfOrphaned is null || !checkIfOrphaned.Any() ) return;
			// Keywords not in this collection are skipped, and a null References or KnowledgeItems
			// list counts as empty.
			var checkedItems = checkIfOrphaned.Where(item => Contains(item) && !item.Protected && item.References?.Any() != true && item.KnowledgeItems?.Any() != true);
			RemoveRange(checkedItems);
		}
		protected override void OnAfterRemove(Keyword item)
		{
			//Remove links to/from the Keyword
			var links = Project.EntityLinks.FindLinksForSource(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			links = Project.EntityLinks.FindLinksForTarget(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			// Remove Keyword from KnowledgeItems
			var knowledgeItems = item._knowledgeItems ?? Project.AllKnowledgeItems.Where(knowledgeItem => knowledgeItem._keywords?.Contains(item) == true);
			// ToList takes a snapshot of the knowledge items before their keyword lists are
			// changed.
			foreach(var knowledgeItem in knowledgeItems.ToList())
				knowledgeItem.Keywords.RemoveItemInternal(item);

			if (item._knowledgeItems != null)
			{
				// Released only after the loop above, which reads this list.
				item._knowledgeItems.ReleaseEvents();
				item._knowledgeItems = null;
			}

			// Remove Keyword from References
			foreach (var reference in item.References.ToList())
				reference._keywords.RemoveItemInternal(item);

            // Remove Keyword from the cache
            if (Project._keywordReferencesCache != null)
                Project.KeywordReferencesCache.Remove(item);


            if (item._references != null)
			{
				item._references.ReleaseEvents();
				item._references = null;
			}

			base.OnAfterRemove(item);
		}

		// This Method used by PersistenceManager
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReproduceCollectionChange(CollectionChangedEventArgs<Keyword> e)
		{
			// The first record's trigger is used for every edit; with no records it is null.
			var trigger = e.Records.Any() ? CitaviPropertyChangedEventArgs.FromLegacy(e.Records.First().Trigger) : null;
			this.ReproduceCollectionChange(e, ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
				items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
				(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, replaceContentOption, trigger)
			);
		}
	}
}
