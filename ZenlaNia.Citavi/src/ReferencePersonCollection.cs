/*
 * Person list for one role of a reference. The same class serves authors, collaborators, editors,
 * organizations, others involved and translators, told apart by the property descriptor passed to
 * its constructor. It forwards touch notifications to the matching role handler on the reference
 * and keeps each person's back-list of references and the project's person cache in step.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System.Linq;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public class ReferencePersonCollection : ParentedKeyedCitaviEntityCollection<Person, Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(CollectionChangedEventArgs<Person> e)
		{
			// Inserts triggered by a person's Notes, Protected, SeriesTitles or Title property are
			// not touches; all other changes are.
			bool trackAsTouch = true;
			if (e.ChangeType == CollectionChangeType.Insert
				&& e.FirstRecordTriggerProperty is PersonPropertyDescriptor personPropertyDescriptor)
			{
				var personPropertyId = personPropertyDescriptor.PropertyId;
				if (personPropertyId == PersonPropertyId.Notes
					|| personPropertyId == PersonPropertyId.Protected
					|| personPropertyId == PersonPropertyId.SeriesTitles
					|| personPropertyId == PersonPropertyId.Title)
					trackAsTouch = false;
			}

			base.OnCollectionChanged(e);

			if (trackAsTouch)
			{
				// Dispatches on the descriptor given at construction; a descriptor other than
				// these six notifies nothing.
				if (PropertyDescriptor == ReferencePropertyDescriptor.Authors)
					Parent.Authors_CollectionChanged(this, e);
				else if (PropertyDescriptor == ReferencePropertyDescriptor.Collaborators)
					Parent.Collaborators_CollectionChanged(this, e);
				else if (PropertyDescriptor == ReferencePropertyDescriptor.Editors)
					Parent.Editors_CollectionChanged(this, e);
				else if (PropertyDescriptor == ReferencePropertyDescriptor.Organizations)
					Parent.Organizations_CollectionChanged(this, e);
				else if (PropertyDescriptor == ReferencePropertyDescriptor.OthersInvolved)
					Parent.OthersInvolved_CollectionChanged(this, e);
				else if (PropertyDescriptor == ReferencePropertyDescriptor.Translators)
					Parent.Translators_CollectionChanged(this, e);
			}
		}

		#endregion

		#region Constructors

		internal ReferencePersonCollection(Reference parent, ReferencePropertyDescriptor propertyDescriptor)
			: base(true, true, parent, propertyDescriptor)
		{ }

		#endregion

		#region Properties

		internal override ProjectKeyedCitaviEntityCollection<Person> ProjectCollection
		{
			get { return Project.Persons; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Each Add overload builds a Person in the project and passes it through the base Add.
		/// </summary>
		public Person Add(string lastName)
		{
			return Add(new Person(Project, lastName));
		}
		public Person Add(string lastName, string firstName)
		{
			return Add(new Person(Project, lastName, firstName));
		}
		public Person Add(string lastName, string firstName, string middleName, string prefix, string suffix)
		{
			return Add(new Person(Project, lastName, firstName, middleName, prefix, suffix));
		}
		public Person Add(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
		{
			return Add(new Person(Project, lastName, firstName, middleName, abbreviation, prefix, suffix));
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Person item)
		{
			// prevent unnecessary initialization when discarding all changes on project load & save:
			if (Parent.IsBound)
			{
				// The parent is added to the back-list once, and a list that is not loaded is
				// skipped.
				if (item._references != null && !item._references.Contains(Parent))
					item._references.AddItem(Parent);

				// The cache is updated only if it is already built; a person's first use creates
				// that person's list.
				if (Project._personReferencesCache != null)
				{
					if (!Project.PersonReferencesCache.TryGetValue(item, out var personReferences))
					{
						personReferences = new System.Collections.Generic.List<Reference>();
						Project.PersonReferencesCache[item] = personReferences;
					}
					if (!personReferences.Contains(Parent))
						personReferences.Add(Parent);
				}
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Unlinking runs only when the person no longer appears in any role of the parent, checked
		/// through GetPersons. So removing someone who is both author and editor from one role
		/// keeps their back-list and cache entries.
		/// </summary>
		protected override void OnAfterRemove(Person item)
		{
			// eliminate side effect for unique persons (i.e. persons assigned with multiple roles)
			// This can occur when a unique person is assigned to a role that has reference caches and calls OnAfterRemove first.
			if (!Parent.GetPersons().Any((person) => person == item))

			{
				// update cross-reference lookup caches:
				if (item._references != null)
					item._references.RemoveItemInternal(Parent);

				// prevent unnecessary initialization when discarding all changes on project load & save:
				if (Parent.IsBound)
				{
					if (Project._personReferencesCache != null && Project.PersonReferencesCache.TryGetValue(item, out var personReferences))
						personReferences.Remove(Parent);
				}
			}

			// The base runs in every case, even when the person stays linked through another role.
			base.OnAfterRemove(item);
		}

		#endregion
	}
}
