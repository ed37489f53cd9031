/*
 * Copies the current state of the person-field editor's controls back into PersonFieldElement in
 * one pass. Accept reads checkboxes, group-box expansion states, text boxes and combo-box
 * selections and writes each into the matching element property. Blank, non-positive or unparsable
 * numeric entries become -1. Several enable flags are set only when their related text is
 * non-blank, and an invalid abbreviation count turns abbreviation off. All writes happen with
 * _eventsEnabled cleared; the finally block restores the earlier flag value and then calls
 * RefreshInternal, even when a write throws.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Methods

		/// <summary>
		/// Pushes every editor value into the element, section by section, in the order the
		/// sections appear in the control. The method neither validates nor rejects input. Bad
		/// numeric text is normalized to -1 rather than reported, and any exception other than the
		/// caught parse failure leaves the writes made so far in place.
		/// </summary>
		void Accept()
		{
			// When _personFieldElement is null there is nothing to write into, so the method
			// returns before touching _eventsEnabled or calling RefreshInternal.
			if (_personFieldElement == null) return;

			// Captures the flag's current value so that finally restores it exactly. If Accept
			// runs while events are already off, they stay off afterwards instead of being
			// switched on.
			var isEvent = _eventsEnabled;
			// Shared out-variable for the two TryParse calls in the abbreviation section. Each
			// call overwrites it, so its value after the first check is not reused.
			int value;
			
			// The try has no catch of its own. A failure in any cast or property setter propagates
			// to the caller after finally has run.
			try
			{

				// Cleared before the first property write and kept cleared until finally, so the
				// whole batch of writes happens under the disabled flag.
				_eventsEnabled = false;

				PersonFieldElement.Required = requiredCheckBox.Checked;

				// A null option-set value becomes an empty string, which is not "All" and
				// therefore falls through to the numeric text editor below.
				var firstGroupLengthValue = firstGroupLengthOptionSet.Value == null ? string.Empty : firstGroupLengthOptionSet.Value.ToString();

				// The comparison ignores case, so "all" and "ALL" also select -1.
				if (firstGroupLengthValue.Equals("All", StringComparison.OrdinalIgnoreCase))
				{
					PersonFieldElement.FirstGroupLength = -1;
				}
				else
				{
					// An empty text box means no limit was entered, so it is stored as -1, the
					// same value the "All" option produces.
					if (firstGroupLengthEditor.TextLength == 0)
					{
						PersonFieldElement.FirstGroupLength = -1;
					}
					else
					{
						// int.Parse throws on text that is not a number and on values beyond the
						// int range, which is why this block is wrapped in a try. For example,
						// "abc" or "99999999999" both end in the catch below.
						try
						{
							// Worked cases: "3" stores 3, while "0" and "-2" parse but fail the
							// check below and store -1.
							var firstGroupLength = int.Parse(firstGroupLengthEditor.Text);

							// Zero and negative counts are collapsed to -1, so the element only
							// ever holds either a positive count or -1.
							if (firstGroupLength > 0)
								PersonFieldElement.FirstGroupLength = firstGroupLength;
							else
								PersonFieldElement.FirstGroupLength = -1;

						}
						catch (Exception ex)
						{
							// The parse failure is reported to telemetry and then swallowed. The
							// user gets no message, and the field silently falls back to -1.
							ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
							// Same fallback as the blank and non-positive cases.
							PersonFieldElement.FirstGroupLength = -1;
						}
					}
				}

			//First group:
			PersonFieldElement.FirstGroupPersonNameOrder = (PersonNameOrder)firstGroupPersonNameOrderEditor.SelectedItem;
			// Each enum or FontStyle cast unboxes SelectedItem directly, so every combo box in
			// this method must hold a selected item of exactly the matching type when Accept runs.
			PersonFieldElement.FirstGroupLastNameFontStyle = (FontStyle)firstGroupLastNameFontStyleEditor.SelectedItem;
			PersonFieldElement.FirstGroupFirstNameFormat = (NameFormat)firstGroupFirstNameFormatEditor.SelectedItem;
			PersonFieldElement.FirstGroupFirstAndMiddleNameFontStyle = (FontStyle)firstGroupFirstAndMiddleNameFontStyleEditor.SelectedItem;
			PersonFieldElement.FirstGroupMiddleNameFormat = (NameFormat)firstGroupMiddleNameFormatEditor.SelectedItem;
			PersonFieldElement.FirstGroupMiddleNameUsage = (MiddleNameUsage)firstGroupMiddleNameUsageEditor.SelectedItem;
			PersonFieldElement.FirstGroupPersonSeparator.Text = firstGroupPersonSeparatorEditor.Text;
			PersonFieldElement.FirstGroupPersonSeparator.FontStyle = (FontStyle)firstGroupPersonSeparatorFontStyleEditor.SelectedItem;
			PersonFieldElement.FirstGroupLastPersonSeparator.Text = firstGroupLastPersonSeparatorEditor.Text;
			PersonFieldElement.FirstGroupLastPersonSeparator.FontStyle = (FontStyle)firstGroupLastPersonSeparatorFontStyleEditor.SelectedItem;

			//Second group:
			PersonFieldElement.SecondGroupPersonNameOrder = (PersonNameOrder)secondGroupPersonNameOrderEditor.SelectedItem;
			PersonFieldElement.SecondGroupLastNameFontStyle = (FontStyle)secondGroupLastNameFontStyleEditor.SelectedItem;
			PersonFieldElement.SecondGroupFirstNameFormat = (NameFormat)secondGroupFirstNameFormatEditor.SelectedItem;
			PersonFieldElement.SecondGroupFirstAndMiddleNameFontStyle = (FontStyle)secondGroupFirstAndMiddleNameFontStyleEditor.SelectedItem;
			PersonFieldElement.SecondGroupMiddleNameFormat = (NameFormat)secondGroupMiddleNameFormatEditor.SelectedItem;
			PersonFieldElement.SecondGroupMiddleNameUsage = (MiddleNameUsage)secondGroupMiddleNameUsageEditor.SelectedItem;
			PersonFieldElement.FirstGroupToSecondGroupSeparator.Text = firstGroupToSecondGroupSeparatorEditor.Text;
			PersonFieldElement.FirstGroupToSecondGroupSeparator.FontStyle = (FontStyle)firstGroupToSecondGroupSeparatorFontStyleEditor.SelectedItem;
			PersonFieldElement.SecondGroupPersonSeparator.Text = secondGroupPersonSeparatorEditor.Text;
			PersonFieldElement.SecondGroupPersonSeparator.FontStyle = (FontStyle)secondGroupPersonSeparatorFontStyleEditor.SelectedItem;
			PersonFieldElement.SecondGroupLastPersonSeparator.Text = secondGroupLastPersonSeparatorEditor.Text;
			PersonFieldElement.SecondGroupLastPersonSeparator.FontStyle = (FontStyle)secondGroupLastPersonSeparatorFontStyleEditor.SelectedItem;

			//Last person:
			PersonFieldElement.UseDifferentFormatForLastPerson = lastPersonGroupBoxCheckBox.Expanded;
			// The last-person name settings are written whether or not the group box is expanded,
			// so the element holds them even while UseDifferentFormatForLastPerson is false.
			PersonFieldElement.LastPersonPersonNameOrder = (PersonNameOrder)lastPersonPersonNameOrderEditor.SelectedItem;
			PersonFieldElement.LastPersonLastNameFontStyle = (FontStyle)lastPersonLastNameFontStyleEditor.SelectedItem;
			PersonFieldElement.LastPersonFirstNameFormat = (NameFormat)lastPersonFirstNameFormatEditor.SelectedItem;
			PersonFieldElement.LastPersonFirstAndMiddleNameFontStyle = (FontStyle)lastPersonFirstAndMiddleNameFontStyleEditor.SelectedItem;
			PersonFieldElement.LastPersonMiddleNameFormat = (NameFormat)lastPersonMiddleNameFormatEditor.SelectedItem;
			PersonFieldElement.LastPersonMiddleNameUsage = (MiddleNameUsage)lastPersonMiddleNameUsageEditor.SelectedItem;

			//Different last person separator if exactly two persons:
			PersonFieldElement.UseDifferentLastPersonSeparatorIfExactlyTwoPersons = differentLastPersonSeparatorIfExactlyTwoPersonsGroupBoxCheckBox.Expanded && !string.IsNullOrWhiteSpace(lastPersonSeparatorIfExactlyTwoPersonsEditor.Text);
			// The separator text is stored even when the flag above came out false. For example,
			// an expanded box containing "  " yields a false flag, but Text is still saved as "
			// ".
			PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.Text = lastPersonSeparatorIfExactlyTwoPersonsEditor.Text;
			PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.FontStyle = (FontStyle)lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.SelectedItem;

			//Abbreviation:
			PersonFieldElement.Abbreviate = abbreviateGroupBoxCheckBox.Expanded;

			// Both counts are read as raw text first and parsed below with TryParse. TryParse
			// returns false instead of throwing, so no try block is needed here.
			var abbreviateIfMoreThanPersons = abbreviateIfMoreThanPersonsEditor.Text;
			var abbreviateUpToPerson = abbreviateUpToPersonEditor.Text;

			// A count is accepted only if it parses and is greater than zero. Otherwise it is
			// stored as -1, and Abbreviate is forced off, overriding the expanded state written
			// just above.
			if (int.TryParse(abbreviateIfMoreThanPersons, out value) && value > 0)
				PersonFieldElement.AbbreviateIfMoreThanPersons = value;
			else
			{
				PersonFieldElement.AbbreviateIfMoreThanPersons = -1;
				PersonFieldElement.Abbreviate = false;
			}

			// Both counts must be valid for Abbreviate to stay true. For example, an expanded box
			// with "3" and an empty second field stores AbbreviateIfMoreThanPersons = 3 and
			// AbbreviateUpToPerson = -1, and sets Abbreviate to false.
			if (int.TryParse(abbreviateUpToPerson, out value) && value > 0)
				PersonFieldElement.AbbreviateUpToPerson = value;
			else
			{
				PersonFieldElement.AbbreviateUpToPerson = -1;
				PersonFieldElement.Abbreviate = false;
			}
			
			// The abbreviation text and its style are saved regardless of whether abbreviation
			// ended up enabled.
			PersonFieldElement.Abbreviation.Text = abbreviationEditor.Text;
			PersonFieldElement.Abbreviation.FontStyle = (FontStyle)abbreviationFontStyleEditor.SelectedItem;

			// These two checkboxes are copied as they stand; they are not tied to the Abbreviate
			// result.
			PersonFieldElement.AddLastPersonIfAbbreviated = addLastPersonIfAbbreviatedCheckBox.Checked;
			PersonFieldElement.IgnoreLastPersonSeparatorIfAbbreviated = ignoreLastPersonSeparatorIfAbbreviatedCheckBox.Checked;

			//Abbreviate name prefixes:
			PersonFieldElement.AbbreviateNamePrefixes = abbreviateNamePrefixesCheckBox.Checked && !string.IsNullOrWhiteSpace(namePrefixAbbreviationsEditor.Text);
			// The flag above needs both the checkbox and a non-blank abbreviation list. The font
			// style and the list text are stored either way.
			PersonFieldElement.NamePrefixesFontStyle = (FontStyle)namePrefixesFontStyleEditor.SelectedItem;
			PersonFieldElement.NamePrefixAbbreviations = namePrefixAbbreviationsEditor.Text;

			//Suppress name suffixes:
			PersonFieldElement.SuppressNameSuffixes = !suppressNameSuffixesGroupBoxCheckBox.Expanded;
			// The flag above is the inverse of the expansion state: an expanded group box means
			// suffixes are not suppressed. The suffix style and separator are saved in both cases.
			PersonFieldElement.NameSuffixesFontStyle = (FontStyle)nameSuffixesFontStyleEditor.SelectedItem;
			PersonFieldElement.NameSuffixesSeparator.Text = nameSuffixesSeparatorEditor.Text;
			PersonFieldElement.NameSuffixesSeparator.FontStyle = (FontStyle)nameSuffixesSeparatorFontStyleEditor.SelectedItem;

			//Group prefix and suffix:
			if (groupPrefixGroupBoxCheckBox.Expanded && !string.IsNullOrWhiteSpace(groupPrefixSingularEditor.Text))
			{
				// Singular and plural prefixes share one group box, but each is enabled only when
				// its own text is non-blank.
				PersonFieldElement.GroupPrefixSingular.Text = groupPrefixSingularEditor.Text;
				PersonFieldElement.GroupPrefixSingular.FontStyle = (FontStyle)groupPrefixSingularFontStyleEditor.SelectedItem;
			}
			else
			{
				// A collapsed box or blank text clears the stored prefix and resets its style to
				// CitationStyle.DefaultFontStyle. Unlike the separators above, a disabled prefix
				// therefore does not keep its earlier text.
				PersonFieldElement.GroupPrefixSingular.Text = string.Empty;
				PersonFieldElement.GroupPrefixSingular.FontStyle = CitationStyle.DefaultFontStyle;
			}

			// Same rule as the singular prefix: a collapsed box or blank plural text clears the
			// text and resets the style.
			if (groupPrefixGroupBoxCheckBox.Expanded && !string.IsNullOrWhiteSpace(groupPrefixPluralEditor.Text))
			{
				PersonFieldElement.GroupPrefixPlural.Text = groupPrefixPluralEditor.Text;
				PersonFieldElement.GroupPrefixPlural.FontStyle = (FontStyle)groupPrefixPluralFontStyleEditor.SelectedItem;
			}
			else
			{
				PersonFieldElement.GroupPrefixPlural.Text = string.Empty;
				PersonFieldElement.GroupPrefixPlural.FontStyle = CitationStyle.DefaultFontStyle;
			}

			// Suffixes follow the same pattern as prefixes, gated by their own shared group box.
			if (groupSuffixGroupBoxCheckBox.Expanded && !string.IsNullOrWhiteSpace(groupSuffixSingularEditor.Text))
			{
				PersonFieldElement.GroupSuffixSingular.Text = groupSuffixSingularEditor.Text;
				PersonFieldElement.GroupSuffixSingular.FontStyle = (FontStyle)groupSuffixSingularFontStyleEditor.SelectedItem;
			}
			else
			{
				PersonFieldElement.GroupSuffixSingular.Text = string.Empty;
				PersonFieldElement.GroupSuffixSingular.FontStyle = CitationStyle.DefaultFontStyle;
			}

			// A blank plural suffix is cleared even if the singular suffix is set.
			if (groupSuffixGroupBoxCheckBox.Expanded && !string.IsNullOrWhiteSpace(groupSuffixPluralEditor.Text))
			{
				PersonFieldElement.GroupSuffixPlural.Text = groupSuffixPluralEditor.Text;
				PersonFieldElement.GroupSuffixPlural.FontStyle = (FontStyle)groupSuffixPluralFontStyleEditor.SelectedItem;
			}
			else
			{
				PersonFieldElement.GroupSuffixPlural.Text = string.Empty;
				PersonFieldElement.GroupSuffixPlural.FontStyle = CitationStyle.DefaultFontStyle;
			}

			//Organization name order:
			PersonFieldElement.OrganizationNameOrder = (OrganizationNameOrder)organizationNameOrderEditor.SelectedItem;

			//Organization name group:
			PersonFieldElement.OrganizationTextBeforeName.Text = organizationTextBeforeNameEditor.Text;
			// The text and style before and after the organization name are copied
			// unconditionally. An empty text box stores empty text.
			PersonFieldElement.OrganizationTextBeforeName.FontStyle = (FontStyle)organizationTextBeforeNameFontStyleEditor.SelectedItem;
			PersonFieldElement.OrganizationNameFontStyle = (FontStyle)organizationNameFontStyleEditor.SelectedItem;
			PersonFieldElement.OrganizationTextAfterName.Text = organizationTextAfterNameEditor.Text;
			PersonFieldElement.OrganizationTextAfterName.FontStyle = (FontStyle)organizationTextAfterNameFontStyleEditor.SelectedItem;

			//Organization abbreviation group:
			PersonFieldElement.OrganizationTextBeforeAbbreviation.Text = organizationTextBeforeAbbreviationEditor.Text;
			// The abbreviation group mirrors the name group and is also copied without any check.
			PersonFieldElement.OrganizationTextBeforeAbbreviation.FontStyle = (FontStyle)organizationTextBeforeAbbreviationFontStyleEditor.SelectedItem;
			PersonFieldElement.OrganizationAbbreviationFontStyle = (FontStyle)organizationAbbreviationFontStyleEditor.SelectedItem;
			PersonFieldElement.OrganizationTextAfterAbbreviation.Text = organizationTextAfterAbbreviationEditor.Text;
			PersonFieldElement.OrganizationTextAfterAbbreviation.FontStyle = (FontStyle)organizationTextAfterAbbreviationFontStyleEditor.SelectedItem;
			
			//Subsequent Repetition:
			#region Subsequent Repetition
			PersonFieldElement.SubsequentRepetitionOutputActivated = subsequentRepetitionBehaviorGroupBoxCheckBox.Expanded;
			#region Non team situations:
			// Every replacement output below is written whether or not
			// SubsequentRepetitionOutputActivated is true, so the element always carries the
			// current text and style for each case.
			PersonFieldElement.SubsequentRepetitionOutputForSingleMale.Text = subsequentRepetitionOutputForSingleMaleTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForSingleMale.FontStyle = (FontStyle)subsequentRepetitionOutputForSingleMaleFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.Text = subsequentRepetitionOutputForSingleFemaleTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.FontStyle = (FontStyle)subsequentRepetitionOutputForSingleFemaleFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.Text = subsequentRepetitionOutputForSingleNeuterTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.FontStyle = (FontStyle)subsequentRepetitionOutputForSingleNeuterFontStyleEditor.SelectedItem;
			#endregion
			#region Team situations:
			// The team cases cover seven combinations: females only, males only, neuters only, and
			// the three mixed groupings plus all three together. Each gets its own text and style.
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.Text = subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.Text = subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.Text = subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.Text = subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.Text = subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.Text = subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.SelectedItem;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Text = subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.FontStyle = (FontStyle)subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.SelectedItem;
			#endregion

			// These suppression options are plain checkbox copies, with no dependency on the
			// activation flag or on the text fields.
			PersonFieldElement.SubsequentRepetitionOutputSuppressGroupPrefix = subsequentRepetitionOutputSuppressGroupPrefixCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressGroupSuffix = subsequentRepetitionOutputSuppressGroupSuffixCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption1 = subsequentRepetitionOutputSuppressedWithFormatOption1CheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption2 = subsequentRepetitionOutputSuppressedWithFormatOption2CheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption3 = subsequentRepetitionOutputSuppressedWithFormatOption3CheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedInIbidemIdemSequence = subsequentRepetitionOutputSuppressedInIbidemIdemSequenceCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedInsideMultipleCitation = subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation = subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation = subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitationCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotes = subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo = subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair = subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox.Checked;
			#endregion
			//Repeated Personly Handling in Bibliography:
			#region Repeated Personly Handling in Bibliography
			PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionHandling = (BibliographyRepeatedPersonsOmissionHandling)subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem;
			// The omission output text and style are stored regardless of which handling mode was
			// selected above.
			PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionOutput.Text = subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.Text;
			PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionOutput.FontStyle = (FontStyle)subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.SelectedItem;
			// Two independent checkboxes; neither is constrained by the other here.
			PersonFieldElement.SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons = subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Checked;
			PersonFieldElement.SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce = subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Checked;
			#endregion
			}
			finally
			{
				// Restores the value captured before the writes, not a fixed true. This runs
				// before RefreshInternal, so the refresh sees the caller's original flag.
				_eventsEnabled = isEvent;
				// Runs on both success and failure. After an exception, RefreshInternal is called
				// on a partly updated element before the exception continues to the caller.
				RefreshInternal();
			}

		}
		#endregion
	}
}
