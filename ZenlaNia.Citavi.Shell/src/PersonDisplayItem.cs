using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// An editable row of the persons dialog: the name parts of a person of the list (or of a new row). The
	/// person behind the row is only taken from the project when the list is applied (<see cref="GetPerson"/>).
	/// </summary>
	internal class PersonDisplayItem
	{
		#region Constructors

		public PersonDisplayItem()
		{
		}

		public PersonDisplayItem(Person person, int index)
		{
			Person = person;
			Index = index;
			FirstName = person.FirstName;
			MiddleName = person.MiddleName;
			LastName = person.LastName;
			Abbreviation = person.Abbreviation;
			Prefix = person.Prefix;
			Suffix = person.Suffix;
		}

		#endregion

		#region Properties

		public string Abbreviation { get; set; }

		public string FirstName { get; set; }

		/// <summary>The position in the list the row came from, counted from 1; 0 for a new row.</summary>
		[Browsable(false)]
		public int Index { get; }

		public string LastName { get; set; }

		public string MiddleName { get; set; }

		/// <summary>The person the row was made from, or null for a new row.</summary>
		[Browsable(false)]
		public Person Person { get; }

		public string Prefix { get; set; }

		public string Suffix { get; set; }

		#endregion

		#region Methods

		static bool AreEqual(string a, string b) => string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal);

		/// <summary>
		/// The person the row stands for: its own person while the names are unchanged, else a person of the
		/// project with exactly these names, else a new person. A row without any name stands for none.
		/// </summary>
		public Person GetPerson(Project project)
		{
			if (string.IsNullOrWhiteSpace(LastName) && string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(MiddleName)) return null;
			if (Person != null && HasNamesOf(Person)) return Person;

			return project.Persons.FirstOrDefault(HasNamesOf)
				?? new Person(project, LastName ?? string.Empty, FirstName ?? string.Empty, MiddleName ?? string.Empty, Abbreviation ?? string.Empty, Prefix ?? string.Empty, Suffix ?? string.Empty);
		}

		bool HasNamesOf(Person person) =>
			AreEqual(person.LastName, LastName) && AreEqual(person.FirstName, FirstName) && AreEqual(person.MiddleName, MiddleName) &&
			AreEqual(person.Abbreviation, Abbreviation) && AreEqual(person.Prefix, Prefix) && AreEqual(person.Suffix, Suffix);

		#endregion
	}

	/// <summary>The rows of the persons dialog; the grid may add rows and sort them by a column.</summary>
	internal class PersonDisplayCollection : BindingList<PersonDisplayItem>
	{
		public PersonDisplayCollection(IList<PersonDisplayItem> items) : base(items.ToList())
		{
			AllowNew = true;
		}

		/// <summary>Orders the rows by the values of the property, the way a person list is ordered by name.</summary>
		public void Sort(PropertyDescriptor property, ListSortDirection direction)
		{
			var comparer = StringComparer.CurrentCultureIgnoreCase;
			var sorted = direction == ListSortDirection.Ascending
				? this.OrderBy(item => Convert.ToString(property.GetValue(item)), comparer).ToList()
				: this.OrderByDescending(item => Convert.ToString(property.GetValue(item)), comparer).ToList();

			var raiseListChangedEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			try
			{
				ClearItems();
				foreach (var item in sorted) Add(item);
			}
			finally
			{
				RaiseListChangedEvents = raiseListChangedEvents;
			}
			ResetBindings();
		}
	}
}
