/*
 * Holds the editors of one series title, with Project.Persons as its project-side collection.
 * Insert and remove hooks keep two reverse links from each person to this series title in step.
 * One is the person's own series-title list and the other is the project's person-to-series-titles
 * cache. Each link is only touched when it exists.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class SeriesTitleEditorCollection : ParentedKeyedCitaviEntityCollection<Person, SeriesTitle>
	{
		/// <summary>
		/// The base handler always runs; the parent series title hears every change type except
		/// Added.
		/// </summary>
		protected override void OnCollectionChanged(CollectionChangedEventArgs<Person> e)
		{
			base.OnCollectionChanged(e);

			if (e.ChangeType != CollectionChangeType.Added)
				this.Parent.Editors_CollectionChanged(this, e);
		}

		#region Constructors
		internal SeriesTitleEditorCollection(SeriesTitle parent)
			: base(true, true, parent, SeriesTitlePropertyDescriptor.Editors)
		{ }
		#endregion

		#region Properties
		internal override ProjectKeyedCitaviEntityCollection<Person> ProjectCollection => Project.Persons;
		#endregion

		#region Methods

		public Person Add(string lastName)
		{
			return Add(new Person(this.Project, lastName));
		}

		public Person Add(string lastName, string firstName)
		{
			return Add(new Person(this.Project, lastName, firstName));
		}

		public Person Add(string lastName, string firstName, string middleName, string prefix, string suffix)
		{
			return Add(new Person(this.Project, lastName, firstName, middleName, prefix, suffix));
		}

		public Person Add(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
		{
			return Add(new Person(this.Project, lastName, firstName, middleName, abbreviation, prefix, suffix));
		}

		/// <summary>
		/// Only for a bound parent. A person missing from the cache gets a new list, and both
		/// Contains checks keep the series title from being listed twice.
		/// </summary>
		protected override void OnAfterInsertAfterChangeNotification(int index, Person item)
		{
			if (Parent.IsBound)
			{
				if (item._seriesTitles != null && item._seriesTitles.Contains(Parent) == false)
					item._seriesTitles.AddItem(Parent);

				if (Project._personSeriesTitlesCache != null)
				{
					if (!Project._personSeriesTitlesCache.TryGetValue(item, out var seriesTitles))
					{
						seriesTitles = new List<SeriesTitle>();

						Project.PersonSeriesTitlesCache[item] = seriesTitles;
					}

					if (!seriesTitles.Contains(Parent))
					{
						seriesTitles.Add(Parent);
					}
				}
			}
			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Removal runs regardless of IsBound, and a person that is absent from the cache is left
		/// alone.
		/// </summary>
		protected override void OnAfterRemove(Person item)
		{
			if (item._seriesTitles != null)
				item._seriesTitles.RemoveItemInternal(Parent);

			if (Project._personSeriesTitlesCache != null && Project.PersonSeriesTitlesCache.TryGetValue(item, out var seriesTitles))
			{
				seriesTitles.Remove(Parent);
			}

			base.OnAfterRemove(item);
		}
		#endregion
	}
}
