/*
 * Holds a project's persons, creates them from name parts and removes orphans, meaning unprotected
 * persons with no references and no series titles. OnAfterRemove clears a removed person out of
 * entity links in both directions, out of every role list of each reference, out of series-title
 * editors and out of both person caches, releasing its back-lists before the base hook runs.
 * ReproduceCollectionChange replays a recorded change with the caller's option, cloning incoming
 * items with their original Ids.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	///<summary>
	///Represents a list of Persons within a Citavi.Project.
	///</summary>
	[Serializable]
	public class ProjectPersonCollection : ProjectKeyedCitaviEntityCollection<Person>
	{
		internal ProjectPersonCollection(Project parent) : base(false, false, true, false, parent) { }
		public Person Add(string lastName) => base.Add(new Person(Project, lastName));
		public Person Add(string lastName, string firstName) => base.Add(new Person(Project, lastName, firstName));
		public Person Add(string lastName, string firstName, string middleName, string prefix, string suffix) => base.Add(new Person(Project, lastName, firstName, middleName, prefix, suffix));
		public Person Add(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix) => base.Add(new Person(Project, lastName, firstName, middleName, abbreviation, prefix, suffix));

		public void Cleanup() => this.RemoveAll(item => !item.Protected && !item.References.Any() && !item.SeriesTitles.Any());

		public void Cleanup(IEnumerable<Person> checkIfOrphaned)
		{
			// Only persons contained in this collection are removed; the rest of the input is
			// ignored.
			var checkedItems = checkIfOrphaned.Where(item => Contains(item) && !item.Protected && !item.References.Any() && !item.SeriesTitles.Any());

			RemoveRange(checkedItems);
		}
		protected override void OnAfterRemove(Person item)
		{
			//Remove links to/from the Person
			var links = Project.EntityLinks.FindLinksForSource(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			links = Project.EntityLinks.FindLinksForTarget(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			// Remove Person from References
			foreach (var reference in item.References.ToList())
			{
				// The person is removed from all six role lists, whatever role it held in this
				// reference.
				reference._authors.RemoveItemInternal(item);
				reference._collaborators.RemoveItemInternal(item);
				reference._editors.RemoveItemInternal(item);
				reference._organizations.RemoveItemInternal(item);
				reference._othersInvolved.RemoveItemInternal(item);
				reference._translators.RemoveItemInternal(item);
			}

			// Remove Person from the references cache
			if (Project._personReferencesCache != null)
				Project.PersonReferencesCache.Remove(item);

			// The references back-list is released only after the loop above has used it.
			if (item._references != null)
			{
				item._references.ReleaseEvents();
				item._references = null;
			}

			// Remove Persons from editors property in SeriesTitle
			var seriesTitles = item._seriesTitles ?? Project.SeriesTitles.Where(seriesTitle => seriesTitle._editors?.Contains(item) == true);
			foreach (var seriesTitle in seriesTitles.ToList())
				seriesTitle.Editors.RemoveItemInternal(item);

			// Remove Person from the series titles cache
			if (Project._personSeriesTitlesCache != null)
				Project._personSeriesTitlesCache.Remove(item);

			if (item._seriesTitles != null)
			{
				item._seriesTitles.ReleaseEvents();
				item._seriesTitles = null;
			}

			// The base hook runs last, after every link and list has been cleared.
			base.OnAfterRemove(item);
		}

		// This Method used by PersistenceManager
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<Person> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption) => this.ReproduceCollectionChange(e, reproduceCollectionChangeOption,
			items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
			(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, out _)
		);
	}
}
