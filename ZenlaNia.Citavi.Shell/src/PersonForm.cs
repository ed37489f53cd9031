using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Editor for one person or organization (an organization has only a last name). The fields edit a working copy; OK writes it back to
	/// the person, or adds it to the project when the person is new.
	/// </summary>
	public class PersonForm : EntityEditorForm<Person, PersonPropertyId, Sex>
	{
		// The text fields in display order, each with the property it edits.
		static readonly (PersonPropertyId Id, Func<Person, string> Get, Action<Person, string> Set)[] TextFields =
		{
			(PersonPropertyId.LastName, p => p.LastName, (p, v) => p.LastName = v),
			(PersonPropertyId.FirstName, p => p.FirstName, (p, v) => p.FirstName = v),
			(PersonPropertyId.MiddleName, p => p.MiddleName, (p, v) => p.MiddleName = v),
			(PersonPropertyId.Prefix, p => p.Prefix, (p, v) => p.Prefix = v),
			(PersonPropertyId.Suffix, p => p.Suffix, (p, v) => p.Suffix = v),
			(PersonPropertyId.Title, p => p.Title, (p, v) => p.Title = v),
			(PersonPropertyId.Abbreviation, p => p.Abbreviation, (p, v) => p.Abbreviation = v),
			(PersonPropertyId.Notes, p => p.Notes, (p, v) => p.Notes = v),
		};

		#region Constructors

		public PersonForm(Person person, ProjectShell projectShell)
			: base(person, projectShell, TextFields, PersonPropertyId.Notes, (PersonPropertyId.Sex, p => p.Sex, (p, v) => p.Sex = v))
		{
		}

		#endregion

		///<inheritdoc/>
		protected override bool RequiredFieldsEmpty => IsEmpty(PersonPropertyId.LastName);

		///<inheritdoc/>
		protected override ProjectKeyedCitaviEntityCollection<Person> ProjectCollection => Project?.Persons;

		///<inheritdoc/>
		protected override string ChoiceLabelText => Entities.Person_Sex;

		///<inheritdoc/>
		protected override string DuplicateInfo => Strings.DuplicatePersonInfo;

		///<inheritdoc/>
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PersonForm;

		/// <summary>The control that edits the property, or null when the form shows none for it.</summary>
		public Control GetControlForProperty(PersonPropertyDescriptor property) => property is null ? null : GetControlForPropertyId(property.PropertyId);
	}
}
