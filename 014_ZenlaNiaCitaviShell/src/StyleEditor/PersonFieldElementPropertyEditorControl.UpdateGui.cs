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
		/// Rearranges the six organization rows so the part chosen to come first (name or
		/// abbreviation) is on top. The rows reuse the fixed Top values saved by
		/// StoreInitialLayoutOrganizationNameOrder, so that method must run before this one. If it
		/// hasn't, every row gets a Top of 0.
		/// </summary>
		private void RefreshLayoutOrganziationNameOrder()
		{
			// Returns while another update is running, so that setting control properties here
			// cannot re-enter this method or UpdateGui.
			if (!_eventsEnabled) return;
			// With nothing selected there is no order to apply, so the current layout stays as it
			// is.
			if (organizationNameOrderEditor.SelectedItem == null) return;
			try
			{
				// Events are switched off before layout is suspended. The finally block turns them
				// back on even if a cast or assignment throws, so the panel cannot be left with
				// events disabled.
				_eventsEnabled = false;
				this.SuspendLayout();
				var organizationNameOrder = (OrganizationNameOrder)organizationNameOrderEditor.SelectedItem;

				// Each branch fills rows 1 to 6 in a different order. TabIndex 2 to 11 follows the
				// same top-to-bottom order, so the Tab key moves in the order the rows are shown.
				switch (organizationNameOrder)
				{
					case OrganizationNameOrder.NameAbbreviation:
					case OrganizationNameOrder.NameOnly:
					// Any order not listed, including values added later, falls back to
					// name-first. That is also the layout the saved row positions were recorded
					// from.
					default:
						organizationTextBeforeNameLabel.Top = _organizationRow1LabelTop;
						organizationTextBeforeNameEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeNameFontStyleEditor.Top = _organizationRow1EditorTop;
						organizationTextBeforeNameEditor.TabIndex = 2;
						organizationTextBeforeNameFontStyleEditor.TabIndex = 3;
						// The font style label and the preview label share one row and one Top
						// value. The font style editor sits on the editor Top of the same row.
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
					// Both abbreviation-first orders use the same layout. Hiding the name rows for
					// the abbreviation-only order is done in UpdateGui, not here.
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
				this.ResumeLayout();
				_eventsEnabled = true;
			}
		}

		/// <summary>
		/// Records the designer positions of the six rows while they are still in name-first order.
		/// Rows 1 to 3 come from the name controls and rows 4 to 6 from the abbreviation controls.
		/// Call this once, before any reordering. If it runs after a reorder, the saved positions
		/// would be swapped.
		/// </summary>
		private void StoreInitialLayoutOrganizationNameOrder()
		{
			// Store initial control positions
			_organizationRow1LabelTop = organizationTextBeforeNameLabel.Top;
			// The font style editor of each row is not recorded. It is assumed to share its text
			// editor's Top.
			_organizationRow1EditorTop = organizationTextBeforeNameEditor.Top;
			// The name row has no text editor, so its font style editor supplies the editor Top.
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
			// When nothing is selected, this falls back to looking up persons or the original in
			// the bibliography.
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
		/// Sets the enabled state, colors and visibility of every option from the current choices.
		/// It does nothing while the control is hidden or while events are disabled, so it is safe
		/// to call from change handlers during a layout refresh.
		/// </summary>
		public void UpdateGui()
		{
			if (!Visible) return;
			if (!_eventsEnabled) return;
			bool boolValue, boolValue2, boolValue3;
			var colorReadOnly = ColorScheme.ReadOnly;
			var colorWhite = KnownColors.White;
			// Labels show this dark gray when active and DarkGray when inactive. Editors switch
			// between white and the scheme's read-only color.
			var colorEnabled = Color.FromArgb(75, 75, 75);
			var colorDisabled = Color.DarkGray;
			// A missing choice is treated as "All" so the string comparisons below always have a
			// value.
			if (firstGroupLengthOptionSet.Value == null)
			{
				firstGroupLengthOptionSet.Value = "All";
			}

			if (firstGroupLengthOptionSet.Value.ToString().Equals("Range", StringComparison.OrdinalIgnoreCase))
			{
				// A length of 3 is set whenever the field is empty, in both branches. Switching
				// from "All" to "Range" then shows a usable number. Values other than "Range" or
				// "All" leave the editor's enabled state untouched.
				if (firstGroupLengthEditor.Value == null) firstGroupLengthEditor.Value = 3;
				firstGroupLengthEditor.Enabled = true;
			}
			else if (firstGroupLengthOptionSet.Value.ToString().Equals("All", StringComparison.OrdinalIgnoreCase))
			{
				if (firstGroupLengthEditor.Value == null) firstGroupLengthEditor.Value = 3;
				firstGroupLengthEditor.Enabled = false;
			}
			#region First Group

			// First-name options apply only when the order includes first names. With a
			// last-name-only order they are greyed out.
			boolValue = !((PersonNameOrder)firstGroupPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			// Middle-name format is needed only when the usage is not UseDotNameGiven. It is
			// enabled only when both conditions hold.
			boolValue3 = ((MiddleNameUsage)firstGroupMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			firstGroupFirstNameFormatLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			firstGroupFirstNameFormatEditor.Enabled = boolValue;
			firstGroupFirstNameFormatEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			firstGroupFirstAndMiddleNameFontStyleEditor.Enabled = boolValue;
			firstGroupFirstAndMiddleNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			firstGroupMiddleNameFormatLabel.ForeColor = (boolValue && boolValue3) ? colorEnabled : colorDisabled;
			firstGroupMiddleNameFormatEditor.Enabled = boolValue && boolValue3;
			firstGroupMiddleNameFormatEditor.BackColor = (boolValue && boolValue3) ? colorWhite : colorReadOnly;
			firstGroupMiddleNameUsageLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			firstGroupMiddleNameUsageEditor.Enabled = boolValue;
			firstGroupMiddleNameUsageEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			#endregion First Group

			#region Second Group

			// Same rules as the first group, applied to the second group's editors.
			boolValue = !((PersonNameOrder)secondGroupPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			boolValue3 = ((MiddleNameUsage)secondGroupMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			secondGroupFirstNameFormatLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			secondGroupFirstNameFormatEditor.Enabled = boolValue;
			secondGroupFirstNameFormatEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			secondGroupFirstAndMiddleNameFontStyleEditor.Enabled = boolValue;
			secondGroupFirstAndMiddleNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			secondGroupMiddleNameFormatLabel.ForeColor = (boolValue && boolValue3) ? colorEnabled : colorDisabled;
			secondGroupMiddleNameFormatEditor.Enabled = boolValue && boolValue3;
			secondGroupMiddleNameFormatEditor.BackColor = (boolValue && boolValue3) ? colorWhite : colorReadOnly;
			secondGroupMiddleNameUsageLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			secondGroupMiddleNameUsageEditor.Enabled = boolValue;
			secondGroupMiddleNameUsageEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			#endregion Second Group

			#region Last

			// Same rules again, for the last person.
			boolValue = !((PersonNameOrder)lastPersonPersonNameOrderEditor.SelectedItem == PersonNameOrder.LastNameOnly);
			boolValue3 = ((MiddleNameUsage)lastPersonMiddleNameUsageEditor.SelectedItem != MiddleNameUsage.None);
			lastPersonFirstNameFormatLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			lastPersonFirstNameFormatEditor.Enabled = boolValue;
			lastPersonFirstNameFormatEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			lastPersonFirstAndMiddleNameFontStyleEditor.Enabled = boolValue;
			lastPersonFirstAndMiddleNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			lastPersonMiddleNameFormatLabel.ForeColor = (boolValue && boolValue3) ? colorEnabled : colorDisabled;
			lastPersonMiddleNameFormatEditor.Enabled = boolValue && boolValue3;
			lastPersonMiddleNameFormatEditor.BackColor = (boolValue && boolValue3) ? colorWhite : colorReadOnly;
			lastPersonMiddleNameUsageLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
			lastPersonMiddleNameUsageEditor.Enabled = boolValue;
			lastPersonMiddleNameUsageEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			#endregion Last

			#region Abbreviate

			// All abbreviation settings, including the last-person checkboxes, depend on the
			// abbreviate group checkbox.
			boolValue = abbreviateGroupBoxCheckBox.Checked;
			abbreviateIfMoreThanPersonsEditor.Enabled = boolValue;
			abbreviateIfMoreThanPersonsEditor.Appearance.BackColor = boolValue ? colorWhite : colorReadOnly;
			abbreviateUpToPersonEditor.Enabled = boolValue;
			abbreviateUpToPersonEditor.Appearance.BackColor = boolValue ? colorWhite : colorReadOnly;
			abbreviationEditor.Enabled = boolValue;
			abbreviationEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			abbreviationFontStyleEditor.Enabled = boolValue;
			abbreviationFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			addLastPersonIfAbbreviatedCheckBox.Enabled = boolValue;
			ignoreLastPersonSeparatorIfAbbreviatedCheckBox.Enabled = boolValue;

			boolValue = abbreviateNamePrefixesCheckBox.Checked;
			namePrefixAbbreviationsEditor.Enabled = boolValue;
			namePrefixAbbreviationsEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			// This is inverted: the suffix style and separator editors are active only while
			// suffixes are not suppressed.
			boolValue = !suppressNameSuffixesGroupBoxCheckBox.Checked;
			nameSuffixesFontStyleEditor.Enabled = boolValue;
			nameSuffixesFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			nameSuffixesSeparatorEditor.Enabled = boolValue;
			nameSuffixesSeparatorEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			nameSuffixesSeparatorFontStyleEditor.Enabled = boolValue;
			nameSuffixesSeparatorFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			#endregion Abbreviate

			#region Organization Name

			if (organizationNameOrderEditor.SelectedItem != null)
			{
				var value = (OrganizationNameOrder)organizationNameOrderEditor.SelectedItem;
				// The name rows are shown only when the order includes the name. For the
				// abbreviation-only order the text editors are hidden (Visible) while their font
				// style editors are only disabled.
				boolValue = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationTextBeforeNameLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationTextBeforeNameEditor.Visible = boolValue;
				organizationTextBeforeNameFontStyleEditor.Enabled = boolValue;
				organizationTextBeforeNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
				// The condition is recomputed for every row, so each row can be given its own rule
				// on its own.
				boolValue = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationNameFontStyleLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationNamePreviewLabel.Visible = boolValue;
				organizationNameFontStyleEditor.Enabled = boolValue;
				organizationNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
				boolValue = !(value == OrganizationNameOrder.AbbreviationOnly);
				organizationTextAfterNameLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationTextAfterNameEditor.Visible = boolValue;
				organizationTextAfterNameFontStyleEditor.Enabled = boolValue;
				organizationTextAfterNameFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
				// The abbreviation rows are shown only when the order includes the abbreviation.
				// They are hidden for the name-only order.
				boolValue = !(value == OrganizationNameOrder.NameOnly);
				organizationTextBeforeAbbreviationLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationTextBeforeAbbreviationEditor.Visible = boolValue;
				organizationTextBeforeAbbreviationFontStyleEditor.Enabled = boolValue;
				organizationTextBeforeAbbreviationFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
				boolValue = !(value == OrganizationNameOrder.NameOnly);
				organizationAbbreviationFontStyleLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationAbbreviationPreviewLabel.Visible = boolValue;
				organizationAbbreviationFontStyleEditor.Enabled = boolValue;
				organizationAbbreviationFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
				boolValue = !(value == OrganizationNameOrder.NameOnly);
				organizationTextAfterAbbreviationLabel.ForeColor = boolValue ? colorEnabled : colorDisabled;
				organizationTextAfterAbbreviationEditor.Visible = boolValue;
				organizationTextAfterAbbreviationFontStyleEditor.Enabled = boolValue;
				organizationTextAfterAbbreviationFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			}

			#endregion Organization Name
			#region Subsequent Repetition

			// When output is suppressed everywhere inside a multiple citation, the setting for the
			// first citation in it has no effect, so it is disabled.
			boolValue = !subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox.Checked;
			subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox.Enabled = boolValue;

			// Both across-footnote refinements only matter while suppression across footnotes is
			// not already checked.
			boolValue = !subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox.Checked;
			subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox.Enabled = boolValue;
			subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox.Enabled = boolValue;

			// The general font style and the ten individual font styles exclude each other.
			// Exactly one side is enabled at a time.
			boolValue = subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked;
			subsequentRepetitionOutputGeneralFontStyleEditor.Enabled = !boolValue;
			subsequentRepetitionOutputGeneralFontStyleEditor.BackColor = (boolValue ? colorReadOnly : colorWhite);

			// The order matches the ten gender and team cases filled by the preset handlers below.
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
				textBoxEditor.Enabled = boolValue;
				textBoxEditor.BackColor = (boolValue ? colorWhite : colorReadOnly);
			}
			#endregion
			#region Subsequent Repetition in Bibliography

			// Wording and font for omitted persons apply only when the handling is
			// OmitPersonsInNextBibliographyReferences.
			boolValue = (BibliographyRepeatedPersonsOmissionHandling)subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem == BibliographyRepeatedPersonsOmissionHandling.Standard;
			subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.Enabled = boolValue;
			subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.BackColor = boolValue ? colorWhite : colorReadOnly;
			subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.Enabled = boolValue;
			subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.BackColor = boolValue ? colorWhite : colorReadOnly;

			boolValue3 = boolValue;
			subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Enabled = boolValue3;
			// "Exit if failed once" requires both the omit handling and the individual-person
			// lookup. Unchecking the lookup disables it even in omit mode.
			boolValue2 = (boolValue && subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Checked);
			subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Enabled = boolValue2;

			#endregion
		}

		/// <summary>
		/// Fills the ten repetition texts with German full forms. Every team case gets the same
		/// plural "dieselben".
		/// </summary>
		private void fillWithDerselbeDieselbeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// If texts for the standard cases already exist, the user must confirm before they are
			// overwritten. Answering No leaves all ten fields unchanged.
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.No) return;
			}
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
		/// German abbreviated forms. The female singular and all team cases share "dies.", so
		/// gender is only told apart for single males and neuters.
		/// </summary>
		private void fillWithDerselbeDieselbeAbbreviatedLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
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
		/// Latin forms. Male and neuter singular are both "idem". Teams use the masculine plural
		/// "eidem" whenever a male is present, and the feminine "eaedem" when there are only
		/// females, or only females and neuters.
		/// </summary>
		private void fillWithIdemEademLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
			{
				var dialogResult = MessageBox.Show(this, Resources.Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.No) return;
			}
			subsequentRepetitionOutputForSingleMaleTextEditor.Text = "idem";
			subsequentRepetitionOutputForSingleFemaleTextEditor.Text = "eadem";
			subsequentRepetitionOutputForSingleNeuterTextEditor.Text = "idem";
			subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = "eaedem";
			subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = "iidem";
			// A team of neuters only gets "eadem", the same text as the female singular.
			subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = "eadem";
			subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = "eidem";
			subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = "eidem";
			subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = "eaedem";
			subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = "eidem";
		}

		#endregion Methods
	}
}
