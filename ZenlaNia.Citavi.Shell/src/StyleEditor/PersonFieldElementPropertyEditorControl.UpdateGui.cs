/*
 * Part of a property editor that sets how person names and organization names are formatted, and
 * how a repeated person is written in citations and in the bibliography. UpdateGui reads the
 * current selections and checkboxes and enables, greys out or hides the dependent editors. The
 * organization name rows are reordered by RefreshLayoutOrganziationNameOrder, which reuses six row
 * positions that StoreInitialLayoutOrganizationNameOrder records once from the designer layout.
 * Both UpdateGui and the reordering check the shared _eventsEnabled flag, and the reordering
 * clears it while it moves controls. Three link handlers overwrite the ten repetition output texts
 * with a fixed set after an optional confirmation.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
		#region Methods

		/// <summary>
		/// Moves the three name rows (text before, name, text after) and the three abbreviation
		/// rows into visual order for the selected OrganizationNameOrder. It also renumbers tab
		/// stops 2 to 11 so that keyboard focus follows the new top-to-bottom order. It only swaps
		/// the two three-row blocks between the stored row positions, so
		/// StoreInitialLayoutOrganizationNameOrder must have run first.
		/// </summary>
		private void RefreshLayoutOrganziationNameOrder()
		{
			// Returns at once when events are already off, so a change handler fired by this
			// method, or by a load in progress, cannot re-enter it.
			if (!_eventsEnabled) return;
			// Without a selection there is no order to lay out, and the cast below would fail on
			// null.
			if (organizationNameOrderEditor.SelectedItem == null) return;
			try
			{
				// Events stay off while controls move. The finally block turns them back on and
				// resumes layout even if an assignment throws.
				_eventsEnabled = false;
				this.SuspendLayout();
				var organizationNameOrder = (OrganizationNameOrder)organizationNameOrderEditor.SelectedItem;

				switch (organizationNameOrder)
				{
					case OrganizationNameOrder.NameAbbreviation:
					case OrganizationNameOrder.NameOnly:
					// NameAbbreviation, NameOnly and any unlisted value all take the name-first
					// layout, which matches the designer positions the row fields were captured
					// from.
					default:
						// Each row's label uses the stored label top. Its text editor and font
						// style editor share the stored editor top, so the row stays aligned when
						// it moves.
						organizationTextBeforeNameLabel.Top = _organizationRow1LabelTop;
						organizationTextBeforeNameEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeNameFontStyleEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeNameEditor.TabIndex = 2;
						organizationTextBeforeNameFontStyleEditor.TabIndex = 3;
						// The name row has no text editor. Its preview label sits on the label
						// line next to the font style label, and it takes only one tab stop.
						organizationNameFontStyleLabel.Top = _organizationRow2LabelTop;
						organizationNamePreviewLabel.Top = _organizationRow2LabelTop;
						organizationNameFontStyleEditor.Top = _organizationRow2EditorTop;
						organizationNameFontStyleEditor.TabIndex = 4;
						organizationTextAfterNameLabel.Top = _organizationRow3LabelTop;
						organizationTextAfterNameEditor.Top = _organizationRow3EditorTop;
						organizationTextAfterNameFontStyleEditor.Top = _organizationRow3EditorTop;
						organizationTextAfterNameEditor.TabIndex = 5;
						organizationTextAfterNameFontStyleEditor.TabIndex = 6;
						organizationTextBeforeAbbreviationLabel.Top = _organizationRow4LabelTop;
						organizationTextBeforeAbbreviationEditor.Top = _organizationRow4EditorTop;
						organizationTextBeforeAbbreviationFontStyleEditor.Top = _organizationRow4EditorTop;
						organizationTextBeforeAbbreviationEditor.TabIndex = 7;
						organizationTextBeforeAbbreviationFontStyleEditor.TabIndex = 8;
						organizationAbbreviationFontStyleLabel.Top = _organizationRow5LabelTop;
						organizationAbbreviationPreviewLabel.Top = _organizationRow5LabelTop;
						organizationAbbreviationFontStyleEditor.Top = _organizationRow5EditorTop;
						organizationAbbreviationFontStyleEditor.TabIndex = 9;
						organizationTextAfterAbbreviationLabel.Top = _organizationRow6LabelTop;
						organizationTextAfterAbbreviationEditor.Top = _organizationRow6EditorTop;
						organizationTextAfterAbbreviationFontStyleEditor.Top = _organizationRow6EditorTop;
						organizationTextAfterAbbreviationEditor.TabIndex = 10;
						organizationTextAfterAbbreviationFontStyleEditor.TabIndex = 11;
						break;
					// Both abbreviation-first orders move the abbreviation block into rows 1 to 3
					// and the name block into rows 4 to 6. Tab indices go with the rows, not with
					// the controls.
					case OrganizationNameOrder.AbbreviationName:
					case OrganizationNameOrder.AbbreviationOnly:
						organizationTextBeforeAbbreviationLabel.Top = _organizationRow1LabelTop;
						organizationTextBeforeAbbreviationEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeAbbreviationFontStyleEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeAbbreviationEditor.TabIndex = 2;
						organizationTextBeforeAbbreviationFontStyleEditor.TabIndex = 3;
						organizationAbbreviationFontStyleLabel.Top = _organizationRow2LabelTop;
						organizationAbbreviationPreviewLabel.Top = _organizationRow2LabelTop;
						organizationAbbreviationFontStyleEditor.Top = _organizationRow2EditorTop;
						organizationAbbreviationFontStyleEditor.TabIndex = 4;
						organizationTextAfterAbbreviationLabel.Top = _organizationRow3LabelTop;
						organizationTextAfterAbbreviationEditor.Top = _organizationRow3EditorTop;
						organizationTextAfterAbbreviationFontStyleEditor.Top = _organizationRow3EditorTop;
						organizationTextAfterAbbreviationEditor.TabIndex = 5;
						organizationTextAfterAbbreviationFontStyleEditor.TabIndex = 6;
						organizationTextBeforeNameLabel.Top = _organizationRow4LabelTop;
						organizationTextBeforeNameEditor.Top = _organizationRow4EditorTop;
						organizationTextBeforeNameFontStyleEditor.Top = _organizationRow4EditorTop;
						organizationTextBeforeNameEditor.TabIndex = 7;
						organizationTextBeforeNameFontStyleEditor.TabIndex = 8;
						organizationNameFontStyleLabel.Top = _organizationRow5LabelTop;
						organizationNamePreviewLabel.Top = _organizationRow5LabelTop;
						organizationNameFontStyleEditor.Top = _organizationRow5EditorTop;
						organizationNameFontStyleEditor.TabIndex = 9;
						organizationTextAfterNameLabel.Top = _organizationRow6LabelTop;
						organizationTextAfterNameEditor.Top = _organizationRow6EditorTop;
						organizationTextAfterNameFontStyleEditor.Top = _organizationRow6EditorTop;
						organizationTextAfterNameEditor.TabIndex = 10;
						organizationTextAfterNameFontStyleEditor.TabIndex = 11;
						break;
				}
			}
			finally
			{
				// ResumeLayout pairs with the SuspendLayout above, so all the Top changes are
				// applied in one layout pass.
				this.ResumeLayout();
				_eventsEnabled = true;
			}
		}

		/// <summary>
		/// Records the vertical positions of the six organization rows as the designer placed them,
		/// name block first and abbreviation block second. It must run before the first reordering.
		/// If it ran after an abbreviation-first layout, the row fields would capture swapped
		/// positions and every later layout would be inverted.
		/// </summary>
		private void StoreInitialLayoutOrganizationNameOrder()
		{
			// Store initial control positions
			_organizationRow1LabelTop = organizationTextBeforeNameLabel.Top;
			// Only one label top and one editor top are kept per row. The font style editor and
			// the preview label of each row reuse these two values when it is moved.
			_organizationRow1EditorTop = organizationTextBeforeNameEditor.Top;
			_organizationRow2LabelTop = organizationNameFontStyleLabel.Top;
			_organizationRow2EditorTop = organizationNameFontStyleEditor.Top;
			_organizationRow3LabelTop = organizationTextAfterNameLabel.Top;
			_organizationRow3EditorTop = organizationTextAfterNameEditor.Top;
			_organizationRow4LabelTop = organizationTextBeforeAbbreviationLabel.Top;
			_organizationRow4EditorTop = organizationTextBeforeAbbreviationEditor.Top;
			_organizationRow5LabelTop = organizationAbbreviationFontStyleLabel.Top;
			_organizationRow5EditorTop = organizationAbbreviationFontStyleEditor.Top;
			_organizationRow6LabelTop = organizationTextAfterAbbreviationLabel.Top;
			_organizationRow6EditorTop = organizationTextAfterAbbreviationEditor.Top;
		}

		private void UpdateExampleRepetitionInBibliography()
		{
			var subsequentRepetitionInBibliographyPersonsOmissionHandling = BibliographyRepeatedPersonsOmissionHandling.None;
			if (subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem != null)
				subsequentRepetitionInBibliographyPersonsOmissionHandling = (BibliographyRepeatedPersonsOmissionHandling)subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem;

			switch (subsequentRepetitionInBibliographyPersonsOmissionHandling)
			{
				case BibliographyRepeatedPersonsOmissionHandling.Special:
					break;
				case BibliographyRepeatedPersonsOmissionHandling.Standard:
					break;
				case BibliographyRepeatedPersonsOmissionHandling.None:
					break;
			}
		}

		/// <summary>
		/// Refreshes the enabled state and colours of the dependent editors from the current
		/// choices. It does nothing while the control is hidden or while _eventsEnabled is off, so
		/// a caller that changes values in those states needs to call it again afterwards.
		/// </summary>
		public void UpdateGui()
		{
			if (!Visible) return;
			if (!_eventsEnabled) return;
			bool enabled, exitLookupEnabled, subOptionEnabled;
			// Editors switch between a white back colour and the scheme's read-only colour. Labels
			// switch their fore colour between dark grey (75, 75, 75) for active and DarkGray for
			// inactive.
			var colorReadOnly = ColorScheme.ReadOnly;
			var colorWhite = KnownColors.White;
			var colorEnabled = Color.FromArgb(75, 75, 75);
			var colorDisabled = Color.DarkGray;
			// With no option chosen yet, the group length mode falls back to "All", so the string
			// comparisons below never run on null.
			if (firstGroupLengthOptionSet.Value == null)
			{
				firstGroupLengthOptionSet.Value = "All";
			}

			// "Range" makes the count editable, and "All" keeps it but disables it. Both fill an
			// empty count with 3, so switching back to Range shows a value. Any other option text
			// leaves the count editor untouched.
			if (firstGroupLengthOptionSet.Value.ToString().Equals("Range", StringComparison.OrdinalIgnoreCase))
			{
				if (firstGroupLengthEditor.Value == null) firstGroupLengthEditor.Value = 3;
				firstGroupLengthEditor.Enabled = true;
			}
			else if (firstGroupLengthOptionSet.Value.ToString().Equals("All", StringComparison.OrdinalIgnoreCase))
			{
				if (firstGroupLengthEditor.Value == null) firstGroupLengthEditor.Value = 3;
				firstGroupLengthEditor.Enabled = false;
			}
			#region First Group

			// LastNameOnly disables every first-name and middle-name setting for this group. The
			// middle-name format further needs a middle-name usage other than None. For example,
			// LastNameOnly with any usage leaves the middle-name format disabled, while another
			// order with usage None disables only the middle-name format.
			enabled = !((PersonNameOrder)firstGroupPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			subOptionEnabled = ((MiddleNameUsage)firstGroupMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			firstGroupFirstNameFormatLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			firstGroupFirstNameFormatEditor.Enabled = enabled;
			firstGroupFirstNameFormatEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			// The shared font style editor for first and middle names has no label of its own
			// here, so only its enabled state and back colour follow the flag.
			firstGroupFirstAndMiddleNameFontStyleEditor.Enabled = enabled;
			firstGroupFirstAndMiddleNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			firstGroupMiddleNameFormatLabel.ForeColor = (enabled && subOptionEnabled) ? colorEnabled : colorDisabled;
			firstGroupMiddleNameFormatEditor.Enabled = enabled && subOptionEnabled;
			firstGroupMiddleNameFormatEditor.BackColor = (enabled && subOptionEnabled) ? colorWhite : colorReadOnly;
			firstGroupMiddleNameUsageLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			firstGroupMiddleNameUsageEditor.Enabled = enabled;
			firstGroupMiddleNameUsageEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			#endregion First Group

			#region Second Group

			// Same rule as the first group, applied to the second group's controls.
			enabled = !((PersonNameOrder)secondGroupPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			subOptionEnabled = ((MiddleNameUsage)secondGroupMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			secondGroupFirstNameFormatLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			secondGroupFirstNameFormatEditor.Enabled = enabled;
			secondGroupFirstNameFormatEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			secondGroupFirstAndMiddleNameFontStyleEditor.Enabled = enabled;
			secondGroupFirstAndMiddleNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			secondGroupMiddleNameFormatLabel.ForeColor = (enabled && subOptionEnabled) ? colorEnabled : colorDisabled;
			secondGroupMiddleNameFormatEditor.Enabled = enabled && subOptionEnabled;
			secondGroupMiddleNameFormatEditor.BackColor = (enabled && subOptionEnabled) ? colorWhite : colorReadOnly;
			secondGroupMiddleNameUsageLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			secondGroupMiddleNameUsageEditor.Enabled = enabled;
			secondGroupMiddleNameUsageEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			#endregion Second Group

			#region Last

			// Same rule again, for the controls that format the last person.
			enabled = !((PersonNameOrder)lastPersonPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			subOptionEnabled = ((MiddleNameUsage)lastPersonMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			lastPersonFirstNameFormatLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			lastPersonFirstNameFormatEditor.Enabled = enabled;
			lastPersonFirstNameFormatEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			lastPersonFirstAndMiddleNameFontStyleEditor.Enabled = enabled;
			lastPersonFirstAndMiddleNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			lastPersonMiddleNameFormatLabel.ForeColor = (enabled && subOptionEnabled) ? colorEnabled : colorDisabled;
			lastPersonMiddleNameFormatEditor.Enabled = enabled && subOptionEnabled;
			lastPersonMiddleNameFormatEditor.BackColor = (enabled && subOptionEnabled) ? colorWhite : colorReadOnly;
			lastPersonMiddleNameUsageLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
			lastPersonMiddleNameUsageEditor.Enabled = enabled;
			lastPersonMiddleNameUsageEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			#endregion Last

			#region Abbreviate

			// Every abbreviation setting depends on the group box checkbox. The two count editors
			// are coloured through Appearance.BackColor rather than BackColor.
			enabled = abbreviateGroupBoxCheckBox.Checked;
			abbreviateIfMoreThanPersonsEditor.Enabled = enabled;
			abbreviateIfMoreThanPersonsEditor.Appearance.BackColor = enabled ? colorWhite : colorReadOnly;
			abbreviateUpToPersonEditor.Enabled = enabled;
			abbreviateUpToPersonEditor.Appearance.BackColor = enabled ? colorWhite : colorReadOnly;
			abbreviationEditor.Enabled = enabled;
			abbreviationEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			abbreviationFontStyleEditor.Enabled = enabled;
			abbreviationFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			addLastPersonIfAbbreviatedCheckBox.Enabled = enabled;
			ignoreLastPersonSeparatorIfAbbreviatedCheckBox.Enabled = enabled;

			// The list of name prefix abbreviations can be edited only while abbreviating name
			// prefixes is ticked.
			enabled = abbreviateNamePrefixesCheckBox.Checked;
			namePrefixAbbreviationsEditor.Enabled = enabled;
			namePrefixAbbreviationsEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			// Inverted: ticking suppression disables the suffix font style, separator and
			// separator font style editors.
			enabled = !suppressNameSuffixesGroupBoxCheckBox.Checked;
			nameSuffixesFontStyleEditor.Enabled = enabled;
			nameSuffixesFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			nameSuffixesSeparatorEditor.Enabled = enabled;
			nameSuffixesSeparatorEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			nameSuffixesSeparatorFontStyleEditor.Enabled = enabled;
			nameSuffixesSeparatorFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			#endregion Abbreviate

			#region Organization Name

			// Skipped when no order is selected, so the organization controls keep their previous
			// state.
			if (organizationNameOrderEditor.SelectedItem != null)
			{
				var value = (OrganizationNameOrder)organizationNameOrderEditor.SelectedItem;
				// AbbreviationOnly turns off the three name rows. For these rows the text editors
				// and preview label are hidden rather than disabled, while the font style editors
				// stay visible but disabled and the labels are greyed.
				enabled = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationTextBeforeNameLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationTextBeforeNameEditor.Visible = enabled;
				organizationTextBeforeNameFontStyleEditor.Enabled = enabled;
				organizationTextBeforeNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
				enabled = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationNameFontStyleLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationNamePreviewLabel.Visible = enabled;
				organizationNameFontStyleEditor.Enabled = enabled;
				organizationNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
				enabled = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationTextAfterNameLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationTextAfterNameEditor.Visible = enabled;
				organizationTextAfterNameFontStyleEditor.Enabled = enabled;
				organizationTextAfterNameFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
				// NameOnly turns off the three abbreviation rows in the same way. NameAbbreviation
				// and AbbreviationName leave all six rows active.
				enabled = !(value == OrganizationNameOrder.NameOnly);
				organizationTextBeforeAbbreviationLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationTextBeforeAbbreviationEditor.Visible = enabled;
				organizationTextBeforeAbbreviationFontStyleEditor.Enabled = enabled;
				organizationTextBeforeAbbreviationFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
				enabled = !(value == OrganizationNameOrder.NameOnly);
				organizationAbbreviationFontStyleLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationAbbreviationPreviewLabel.Visible = enabled;
				organizationAbbreviationFontStyleEditor.Enabled = enabled;
				organizationAbbreviationFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
				enabled = !(value == OrganizationNameOrder.NameOnly);
				organizationTextAfterAbbreviationLabel.ForeColor = enabled ? colorEnabled : colorDisabled;
				organizationTextAfterAbbreviationEditor.Visible = enabled;
				organizationTextAfterAbbreviationFontStyleEditor.Enabled = enabled;
				organizationTextAfterAbbreviationFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			}

			#endregion Organization Name
			#region Subsequent Repetition

			// Suppressing repeated output inside a multiple citation makes the first-citation
			// exception checkbox unavailable.
			enabled = !subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox.Checked;
			subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox.Enabled = enabled;

			// Likewise, suppressing across footnotes disables both of its narrowing conditions.
			enabled = !subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox.Checked;
			subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox.Enabled = enabled;
			subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox.Enabled = enabled;

			// Individual font styles and the general font style exclude each other. Ticking the
			// checkbox disables the general editor and enables the ten per-case editors below, and
			// clearing it does the reverse.
			enabled = subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked;
			subsequentRepetitionOutputGeneralFontStyleEditor.Enabled = !enabled;
			subsequentRepetitionOutputGeneralFontStyleEditor.BackColor = (enabled ? colorReadOnly : colorWhite);

			// Covers the font style editors for the three single-person cases and the seven team
			// combinations, so they can be switched together in the loop.
			var subsequentRepetitionOutputTextEditors = new TextEditor[]{
				subsequentRepetitionOutputForSingleFemaleFontStyleEditor,
				subsequentRepetitionOutputForSingleMaleFontStyleEditor,
				subsequentRepetitionOutputForSingleNeuterFontStyleEditor,
				subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor,
				subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor,
				subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor,
				subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor,
				subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor,
				subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor,
				subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor
				};

			foreach (var textBoxEditor in subsequentRepetitionOutputTextEditors)
			{
				textBoxEditor.Enabled = enabled;
				textBoxEditor.BackColor = (enabled ? colorWhite : colorReadOnly);
			}
			#endregion
			#region Subsequent Repetition in Bibliography

			// Only the Standard handling enables the omission output text and its font style. The
			// cast assumes a selection is present.
			enabled = (BibliographyRepeatedPersonsOmissionHandling)subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem == BibliographyRepeatedPersonsOmissionHandling.Standard;
			subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.Enabled = enabled;
			subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.BackColor = enabled ? colorWhite : colorReadOnly;
			subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.Enabled = enabled;
			subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.BackColor = enabled ? colorWhite : colorReadOnly;

			// Checking individual persons is offered under the same condition as the output
			// editors.
			subOptionEnabled = enabled;
			subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Enabled = subOptionEnabled;
			// The stop-after-first-failure option needs both Standard handling and the individual
			// check to be ticked. For example, Standard with the individual check cleared leaves
			// it disabled, and so does any other handling with the individual check ticked.
			exitLookupEnabled = (enabled && subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Checked);
			subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Enabled = exitLookupEnabled;

			#endregion
		}

		/// <summary>
		/// Fills all ten repetition output texts (three single cases and seven team combinations)
		/// with a fixed set of words. It asks for confirmation only when
		/// IsSubsequentRepetitionOutputSpecifiedForStandardSituations reports existing entries.
		/// </summary>
		private void fillWithDerselbeDieselbeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
				// Answering No leaves every existing text unchanged.
				if (dialogResult == DialogResult.No) return;
			}
			// Only the text editors are written. The matching font style editors keep their
			// current values.
			subsequentRepetitionOutputForSingleMaleTextEditor.Text = "derselbe";
			subsequentRepetitionOutputForSingleFemaleTextEditor.Text = "dieselbe";
			subsequentRepetitionOutputForSingleNeuterTextEditor.Text = "dasselbe";
			subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = "dieselben";
			subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = "dieselben";
		}

		/// <summary>
		/// Same flow as the handler above, with shortened forms: one text for each single case and
		/// one shared text for all seven team cases.
		/// </summary>
		private void fillWithDerselbeDieselbeAbbreviatedLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
				// Answering No leaves every existing text unchanged.
				if (dialogResult == DialogResult.No) return;
			}
			subsequentRepetitionOutputForSingleMaleTextEditor.Text = "ders.";
			subsequentRepetitionOutputForSingleFemaleTextEditor.Text = "dies.";
			subsequentRepetitionOutputForSingleNeuterTextEditor.Text = "dass.";
			subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = "dies.";
			subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = "dies.";
		}

		/// <summary>
		/// Same confirmation and overwrite flow, with a third fixed set. In this set the single
		/// male and single neuter cases get the same text, and several team cases share texts.
		/// </summary>
		private void fillWithIdemEademLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
				// Answering No leaves every existing text unchanged.
				if (dialogResult == DialogResult.No) return;
			}
			subsequentRepetitionOutputForSingleMaleTextEditor.Text = "idem";
			subsequentRepetitionOutputForSingleFemaleTextEditor.Text = "eadem";
			subsequentRepetitionOutputForSingleNeuterTextEditor.Text = "idem";
			subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = "eaedem";
			subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = "iidem";
			subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = "eadem";
			subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = "eidem";
			subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = "eidem";
			subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = "eaedem";
			subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = "eidem";
		}

		#endregion Methods
	}
}
