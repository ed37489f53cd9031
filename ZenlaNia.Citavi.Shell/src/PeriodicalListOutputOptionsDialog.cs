/*
 * Shows output options for a periodical list and then starts the output. OnLoad picks which
 * periodicals to offer and reads each field checkbox from the shared PeriodicalComposition in
 * Program.Settings. The OK handler writes the checkbox states back into those shared settings and
 * collects either all project periodicals or only the selected ones. It then passes both to a
 * PeriodicalCollectionComposer and runs OutputHelper with the option given to the constructor.
 */
using System;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PeriodicalListOutputOptionsDialog : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Set once in the constructor and passed unchanged to OutputHelper.Output when OK is
		/// clicked.
		/// </summary>
		private OutputOption _outputOption;

		#endregion Fields

		#region Constructors

		internal PeriodicalListOutputOptionsDialog(PeriodicalList dialogOwner, OutputOption outputOption) : base(dialogOwner)
		{
			InitializeComponent();
			_outputOption = outputOption;
		}

		#endregion Constructors

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			var periodicalList = DialogOwner as PeriodicalList;
			//Daten laden.

			if (periodicalList.GetSelectedPeriodicals().Count == 0)
			{
				// With nothing selected, only the whole list can be output, so the selected-items
				// option is disabled.
				allItemsRadioButton.Checked = true;
				selectedItemsRadioButton.Enabled = false;
			}
			else
				selectedItemsRadioButton.Checked = true;

			// These settings override the designer's all-checked defaults, so the choices from the
			// last OK reappear.
			includeNotesCheckBox.Checked = Program.Settings.Output.PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.Notes);
			includeUserAbbreviation1CheckBox.Checked = Program.Settings.Output.PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation1);
			includeUserAbbreviation2CheckBox.Checked = Program.Settings.Output.PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation2);
			includeReferencesCheckBox.Checked = Program.Settings.Output.PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.References);
			base.OnLoad(e);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);

			includeFieldsLabel.Text = Resources.Strings.ListOutputOptions_includeFieldsGroupBox;
			includeItemsLabel.Text = Resources.Strings.ListOutputOptions_includeItemsGroupBox;
			selectedItemsRadioButton.Text = Resources.Strings.ListOutputOptions_selectedItemsRadioButton;
			allItemsRadioButton.Text = Resources.Strings.ListOutputOptions_allItemsRadioButton;
			includeUserAbbreviation1CheckBox.Text = Entities.Periodical_UserAbbreviation1;
			includeUserAbbreviation2CheckBox.Text = Entities.Periodical_UserAbbreviation2;
			includeNotesCheckBox.Text = Entities.Periodical_Notes;
			includeReferencesCheckBox.Text = Entities.Periodical_References;

			base.Localize();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// ISSN has no checkbox and is always shown; these writes change the shared settings
			// that the next OnLoad reads back.
			Program.Settings.Output.PeriodicalComposition.Rows[PeriodicalPropertyDescriptor.Issn].Visible = true;
			Program.Settings.Output.PeriodicalComposition.Rows[PeriodicalPropertyDescriptor.Notes].Visible = includeNotesCheckBox.Checked;
			Program.Settings.Output.PeriodicalComposition.Rows[PeriodicalPropertyDescriptor.UserAbbreviation1].Visible = includeUserAbbreviation1CheckBox.Checked;
			Program.Settings.Output.PeriodicalComposition.Rows[PeriodicalPropertyDescriptor.UserAbbreviation2].Visible = includeUserAbbreviation2CheckBox.Checked;
			Program.Settings.Output.PeriodicalComposition.Rows[PeriodicalPropertyDescriptor.References].Visible = includeReferencesCheckBox.Checked;

			var periodicalList = DialogOwner as PeriodicalList;
			// The cast gives both branches of the conditional the same IList<Periodical> type.
			var periodicals = allItemsRadioButton.Checked ? (System.Collections.Generic.IList<Periodical>)Project.Periodicals : periodicalList.GetSelectedPeriodicals();
			var pcc = new PeriodicalCollectionComposer(Program.Engine, periodicals);

			// The composer gets a clone, not the shared settings object.
			pcc.PeriodicalComposition = Program.Settings.Output.PeriodicalComposition.Clone();
			// The helper is disposed as soon as Output returns.
			using (var outputHelper = new OutputHelper(this, pcc))
				outputHelper.Output(_outputOption);
		}
		#endregion Methods
	}
}
