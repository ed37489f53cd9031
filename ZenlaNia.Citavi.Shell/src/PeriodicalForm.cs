using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Editor for one periodical. The fields edit a working copy; OK writes it back to the
	/// periodical, or adds it to the project when the periodical is new.
	/// </summary>
	public class PeriodicalForm : EntityEditorForm<Periodical, PeriodicalPropertyId, Pagination>
	{
		// The text fields in display order, each with the property it edits.
		static readonly (PeriodicalPropertyId Id, Func<Periodical, string> Get, Action<Periodical, string> Set)[] TextFields =
		{
			(PeriodicalPropertyId.Name, p => p.Name, (p, v) => p.Name = v),
			(PeriodicalPropertyId.StandardAbbreviation, p => p.StandardAbbreviation, (p, v) => p.StandardAbbreviation = v),
			(PeriodicalPropertyId.UserAbbreviation1, p => p.UserAbbreviation1, (p, v) => p.UserAbbreviation1 = v),
			(PeriodicalPropertyId.UserAbbreviation2, p => p.UserAbbreviation2, (p, v) => p.UserAbbreviation2 = v),
			(PeriodicalPropertyId.Issn, p => p.Issn, (p, v) => p.Issn = v),
			(PeriodicalPropertyId.Eissn, p => p.Eissn, (p, v) => p.Eissn = v),
			(PeriodicalPropertyId.Notes, p => p.Notes, (p, v) => p.Notes = v),
		};

		#region Constructors

		public PeriodicalForm(Periodical periodical, ProjectShell projectShell)
			: base(periodical, projectShell, TextFields, PeriodicalPropertyId.Notes, (PeriodicalPropertyId.Pagination, p => p.Pagination, (p, v) => p.Pagination = v))
		{
		}

		#endregion

		///<inheritdoc/>
		protected override bool RequiredFieldsEmpty => IsEmpty(PeriodicalPropertyId.Name) && IsEmpty(PeriodicalPropertyId.StandardAbbreviation);

		///<inheritdoc/>
		protected override ProjectKeyedCitaviEntityCollection<Periodical> ProjectCollection => Project?.Periodicals;

		///<inheritdoc/>
		protected override string ChoiceLabelText => Entities.Periodical_Pagination;

		///<inheritdoc/>
		protected override string DuplicateInfo => Strings.DuplicatePeriodicalInfo;

		///<inheritdoc/>
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PeriodicalForm;

		/// <summary>The control that edits the property, or null when the form shows none for it.</summary>
		public Control GetControlForProperty(PeriodicalPropertyDescriptor property) => property is null ? null : GetControlForPropertyId(property.PropertyId);
	}
}
