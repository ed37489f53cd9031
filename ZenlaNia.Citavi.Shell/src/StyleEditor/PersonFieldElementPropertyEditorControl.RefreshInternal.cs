/*
 * Fills the editor controls of this property panel from the current PersonFieldElement so the
 * panel shows that element's state, without writing anything back to the element. RefreshInternal
 * returns at once when no element is set. Otherwise it turns _eventsEnabled off and writes the
 * controls section by section: first group, second group, last person, abbreviation, name prefixes
 * and suffixes, group prefix and suffix, organizations, and subsequent repetition. It then
 * restores the earlier flag value in a finally block. Collapsible group boxes open or close from
 * boolean flags or from whether related text is present, numeric editors fall back to defaults
 * when the stored value is unusable, and font style editors show localized enum names for one
 * captured UI culture.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Methods

        /// <summary>
        /// Reads the element and, for the two abbreviation count editors, the text already in them.
        /// It writes only control state, the table row of one group box, and _eventsEnabled.
        /// Editors inside collapsed boxes are filled too, so their values are already current when
        /// a box is expanded.
        /// </summary>
        private void RefreshInternal()
        {
            // With no element there is nothing to show. The controls keep whatever values they
            // had, and _eventsEnabled is left untouched because the try block is never entered.
            if (PersonFieldElement == null)
                return;

            // The culture is read once, so all localized font style names written in this pass use
            // the same culture, even if UICulture changes while the refresh runs.
            var uiCulture = UICulture;
            // The previous value is saved rather than assuming true, so a refresh that starts
            // while events are already off still leaves them off when it ends.
            var previousEventsEnabled = _eventsEnabled;
            try
            {
                // Setting control values below can raise their change events. While the flag is
                // false, any code that reads _eventsEnabled during the refresh sees false and can
                // tell these programmatic changes apart from user edits.
                _eventsEnabled = false;
                requiredCheckBox.Checked = PersonFieldElement.Required;

                // Only a positive length that also fits within the editor's MaxLength counts as a
                // limited first group. Example: FirstGroupLength 3 with a MaxLength of 10 selects
                // "Range", shows "3" and expands the second group box. A value of 0, -1, or
                // anything above MaxLength selects "All" and collapses the box.
                if (PersonFieldElement.FirstGroupLength != -1 && PersonFieldElement.FirstGroupLength > 0 && PersonFieldElement.FirstGroupLength <= firstGroupLengthEditor.MaxLength)
                {
                    firstGroupLengthOptionSet.Value = "Range";
                    firstGroupLengthEditor.Text = PersonFieldElement.FirstGroupLength.ToString();
                    // Expansion of the second group box is tied to the first group mode: it opens
                    // only in the "Range" case.
                    secondGroupGroupBoxCheckBox.Expanded = true;
                }
                else
                {
                    // In the "All" case the length editor's text is not touched, so the number it
                    // held before stays in the editor.
                    firstGroupLengthOptionSet.Value = "All";
                    secondGroupGroupBoxCheckBox.Expanded = false;
                }

                // Each enum-backed editor has its list filled from the enum type before its
                // SelectedItem is set, so the stored value can be matched to an item in that list.
                // The same two steps repeat for each name order, name format and middle name usage
                // editor below.
                firstGroupPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder));
                firstGroupPersonNameOrderEditor.SelectedItem = PersonFieldElement.FirstGroupPersonNameOrder;
                // Font style editors get the enum value as SelectedItem and then have their Text
                // replaced with the enum name that ResourceHelper gives for uiCulture. The
                // displayed text therefore follows the captured culture. This pairing repeats for
                // each font style editor in the method.
                firstGroupLastNameFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupLastNameFontStyle;
                firstGroupLastNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupLastNameFontStyle, uiCulture);
                firstGroupFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                firstGroupFirstNameFormatEditor.SelectedItem = PersonFieldElement.FirstGroupFirstNameFormat;
                firstGroupFirstAndMiddleNameFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupFirstAndMiddleNameFontStyle;
                firstGroupFirstAndMiddleNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupFirstAndMiddleNameFontStyle, uiCulture);
                firstGroupMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                firstGroupMiddleNameFormatEditor.SelectedItem = PersonFieldElement.FirstGroupMiddleNameFormat;
                firstGroupMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage));
                firstGroupMiddleNameUsageEditor.SelectedItem = PersonFieldElement.FirstGroupMiddleNameUsage;
                // Separators carry both a text and a font style. The text goes to one editor, and
                // the font style goes to a companion editor using the
                // SelectedItem-then-localized-Text pattern.
                firstGroupPersonSeparatorEditor.Text = PersonFieldElement.FirstGroupPersonSeparator.Text;
                firstGroupPersonSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupPersonSeparator.FontStyle;
                firstGroupPersonSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupPersonSeparator.FontStyle, uiCulture);
                firstGroupLastPersonSeparatorEditor.Text = PersonFieldElement.FirstGroupLastPersonSeparator.Text;
                firstGroupLastPersonSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupLastPersonSeparator.FontStyle;
                firstGroupLastPersonSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupLastPersonSeparator.FontStyle, uiCulture);
                // The second group fields mirror the first group one to one, reading the
                // SecondGroup properties into the secondGroup editors. They are filled whether or
                // not the second group box is expanded.
                secondGroupPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder));
                secondGroupPersonNameOrderEditor.SelectedItem = PersonFieldElement.SecondGroupPersonNameOrder;
                secondGroupLastNameFontStyleEditor.SelectedItem = PersonFieldElement.SecondGroupLastNameFontStyle;
                secondGroupLastNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SecondGroupLastNameFontStyle, uiCulture);
                secondGroupFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                secondGroupFirstNameFormatEditor.SelectedItem = PersonFieldElement.SecondGroupFirstNameFormat;
                secondGroupFirstAndMiddleNameFontStyleEditor.SelectedItem = PersonFieldElement.SecondGroupFirstAndMiddleNameFontStyle;
                secondGroupFirstAndMiddleNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SecondGroupFirstAndMiddleNameFontStyle, uiCulture);
                secondGroupMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                secondGroupMiddleNameFormatEditor.SelectedItem = PersonFieldElement.SecondGroupMiddleNameFormat;
                secondGroupMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage));
                secondGroupMiddleNameUsageEditor.SelectedItem = PersonFieldElement.SecondGroupMiddleNameUsage;
                // The separator placed between the first and second group is written together with
                // the second group settings.
                firstGroupToSecondGroupSeparatorEditor.Text = PersonFieldElement.FirstGroupToSecondGroupSeparator.Text;
                firstGroupToSecondGroupSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupToSecondGroupSeparator.FontStyle;
                firstGroupToSecondGroupSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupToSecondGroupSeparator.FontStyle, uiCulture);
                secondGroupPersonSeparatorEditor.Text = PersonFieldElement.SecondGroupPersonSeparator.Text;
                secondGroupPersonSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.SecondGroupPersonSeparator.FontStyle;
                secondGroupPersonSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SecondGroupPersonSeparator.FontStyle, uiCulture);
                secondGroupLastPersonSeparatorEditor.Text = PersonFieldElement.SecondGroupLastPersonSeparator.Text;
                secondGroupLastPersonSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.SecondGroupLastPersonSeparator.FontStyle;
                secondGroupLastPersonSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SecondGroupLastPersonSeparator.FontStyle, uiCulture);

                // Expansion of the last person box follows UseDifferentFormatForLastPerson. The
                // editors inside it are filled below in both cases.
                if (PersonFieldElement.UseDifferentFormatForLastPerson)
                {
                    lastPersonGroupBoxCheckBox.Expanded = true;
                }
                else
                {
                    lastPersonGroupBoxCheckBox.Expanded = false;
                }

                // Same enum-list-then-selection order as the group editors, applied to the last
                // person format.
                lastPersonPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder));
                lastPersonPersonNameOrderEditor.SelectedItem = PersonFieldElement.LastPersonPersonNameOrder;
                lastPersonLastNameFontStyleEditor.SelectedItem = PersonFieldElement.LastPersonLastNameFontStyle;
                lastPersonLastNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.LastPersonLastNameFontStyle, uiCulture);
                lastPersonFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                lastPersonFirstNameFormatEditor.SelectedItem = PersonFieldElement.LastPersonFirstNameFormat;
                lastPersonFirstAndMiddleNameFontStyleEditor.SelectedItem = PersonFieldElement.LastPersonFirstAndMiddleNameFontStyle;
                lastPersonFirstAndMiddleNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.LastPersonFirstAndMiddleNameFontStyle, uiCulture);
                lastPersonMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat));
                lastPersonMiddleNameFormatEditor.SelectedItem = PersonFieldElement.LastPersonMiddleNameFormat;
                lastPersonMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage));
                lastPersonMiddleNameUsageEditor.SelectedItem = PersonFieldElement.LastPersonMiddleNameUsage;

                // The two-person separator box follows the same pattern: its flag decides
                // expansion, and its editors are filled either way.
                if (PersonFieldElement.UseDifferentLastPersonSeparatorIfExactlyTwoPersons)
                {
                    differentLastPersonSeparatorIfExactlyTwoPersonsGroupBoxCheckBox.Expanded = true;
                }
                else
                {
                    differentLastPersonSeparatorIfExactlyTwoPersonsGroupBoxCheckBox.Expanded = false;
                }

                lastPersonSeparatorIfExactlyTwoPersonsEditor.Text = PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.Text;
                lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.SelectedItem = PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.FontStyle;
                lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.FontStyle, uiCulture);
                // Abbreviate only decides whether the abbreviation box is expanded. The count and
                // text editors inside it are filled regardless.
                var abbreviate = PersonFieldElement.Abbreviate;
                abbreviateGroupBoxCheckBox.Expanded = abbreviate;

                // Zero, negative values and -1 mean there is no usable count. In that case the
                // editor keeps any text it already has and gets "5" only if it is blank. A
                // positive count inside the editor's MinValue to MaxValue range is shown as it is;
                // a count outside that range is replaced by "5". Example: with a range of 1 to 99,
                // a count of 3 shows "3", 150 shows "5", and 0 with editor text "7" keeps "7".
                var abbreviateIfMoreThanPersons = PersonFieldElement.AbbreviateIfMoreThanPersons;
                if (abbreviateIfMoreThanPersons == -1 || abbreviateIfMoreThanPersons <= 0)
                {
                    if (String.IsNullOrWhiteSpace(abbreviateIfMoreThanPersonsEditor.Text))
                        abbreviateIfMoreThanPersonsEditor.Text = "5";
                }
                else
                {
                    if (abbreviateIfMoreThanPersons >= abbreviateIfMoreThanPersonsEditor.MinValue && abbreviateIfMoreThanPersons <= abbreviateIfMoreThanPersonsEditor.MaxValue)
                    {
                        abbreviateIfMoreThanPersonsEditor.Text = abbreviateIfMoreThanPersons.ToString();
                    }
                    else
                    {
                        abbreviateIfMoreThanPersonsEditor.Text = "5";
                    }
                }

                // Same rule as the count above, with "4" as the default. Example:
                // AbbreviateUpToPerson -1 with a blank editor shows "4". A value of 2 inside the
                // editor range shows "2", and a value above MaxValue also shows "4".
                var abbreviateUpToPerson = PersonFieldElement.AbbreviateUpToPerson;
                if (abbreviateUpToPerson == -1 || abbreviateUpToPerson <= 0)
                {
                    if (String.IsNullOrWhiteSpace(abbreviateUpToPersonEditor.Text))
                        abbreviateUpToPersonEditor.Text = "4";
                }
                else
                {
                    if (abbreviateUpToPerson >= abbreviateUpToPersonEditor.MinValue && abbreviateUpToPerson <= abbreviateUpToPersonEditor.MaxValue)
                    {
                        abbreviateUpToPersonEditor.Text = abbreviateUpToPerson.ToString();
                    }
                    else
                    {
                        abbreviateUpToPersonEditor.Text = "4";
                    }
                }

                // The abbreviation text and its font style are written here, followed by plain
                // boolean options that map straight onto check boxes.
                abbreviationEditor.Text = PersonFieldElement.Abbreviation.Text;
                abbreviationFontStyleEditor.SelectedItem = PersonFieldElement.Abbreviation.FontStyle;
                abbreviationFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.Abbreviation.FontStyle, uiCulture);
                addLastPersonIfAbbreviatedCheckBox.Checked = PersonFieldElement.AddLastPersonIfAbbreviated;
                ignoreLastPersonSeparatorIfAbbreviatedCheckBox.Checked = PersonFieldElement.IgnoreLastPersonSeparatorIfAbbreviated;
                abbreviateNamePrefixesCheckBox.Checked = PersonFieldElement.AbbreviateNamePrefixes;
                namePrefixesFontStyleEditor.SelectedItem = PersonFieldElement.NamePrefixesFontStyle;
                namePrefixesFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.NamePrefixesFontStyle, uiCulture);
                // NamePrefixAbbreviations is a plain string and is shown exactly as stored.
                namePrefixAbbreviationsEditor.Text = PersonFieldElement.NamePrefixAbbreviations;
                // The suffix box is expanded when suffixes are not suppressed, which is the
                // inverse of the stored flag. SuppressNameSuffixes true collapses the box, but its
                // editors are still filled.
                suppressNameSuffixesGroupBoxCheckBox.Expanded = !PersonFieldElement.SuppressNameSuffixes;
                nameSuffixesFontStyleEditor.SelectedItem = PersonFieldElement.NameSuffixesFontStyle;
                nameSuffixesFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.NameSuffixesFontStyle, uiCulture);
                nameSuffixesSeparatorEditor.Text = PersonFieldElement.NameSuffixesSeparator.Text;
                nameSuffixesSeparatorFontStyleEditor.SelectedItem = PersonFieldElement.NameSuffixesSeparator.FontStyle;
                nameSuffixesSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.NameSuffixesSeparator.FontStyle, uiCulture);

                // Both texts are read into locals, so the expansion test and the editors below
                // work from the same values.
                var groupPrefixSingular = PersonFieldElement.GroupPrefixSingular.Text;
                var groupPrefixPlural = PersonFieldElement.GroupPrefixPlural.Text;

                // The group prefix box opens when either text has non-whitespace content. Example:
                // singular "" and plural "eds." expands the box, while both null, empty or
                // whitespace collapses it.
                groupPrefixGroupBoxCheckBox.Expanded = !string.IsNullOrWhiteSpace(groupPrefixSingular) || !string.IsNullOrWhiteSpace(groupPrefixPlural);
                groupPrefixSingularEditor.Text = groupPrefixSingular;
                groupPrefixSingularFontStyleEditor.SelectedItem = PersonFieldElement.GroupPrefixSingular.FontStyle;
                groupPrefixSingularFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.GroupPrefixSingular.FontStyle, uiCulture);
                groupPrefixPluralEditor.Text = groupPrefixPlural;
                groupPrefixPluralFontStyleEditor.SelectedItem = PersonFieldElement.GroupPrefixPlural.FontStyle;
                groupPrefixPluralFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.GroupPrefixPlural.FontStyle, uiCulture);

                var groupSuffixSingular = PersonFieldElement.GroupSuffixSingular.Text;
                var groupSuffixPlural = PersonFieldElement.GroupSuffixPlural.Text;

                // Same rule for the suffix texts: any non-whitespace singular or plural suffix
                // expands the box.
                groupSuffixGroupBoxCheckBox.Expanded = !string.IsNullOrWhiteSpace(groupSuffixSingular) || !string.IsNullOrWhiteSpace(groupSuffixPlural);

                groupSuffixSingularEditor.Text = PersonFieldElement.GroupSuffixSingular.Text;
                groupSuffixSingularFontStyleEditor.SelectedItem = PersonFieldElement.GroupSuffixSingular.FontStyle;
                groupSuffixSingularFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.GroupSuffixSingular.FontStyle, uiCulture);
                groupSuffixPluralEditor.Text = groupSuffixPlural;
                groupSuffixPluralFontStyleEditor.SelectedItem = PersonFieldElement.GroupSuffixPlural.FontStyle;
                groupSuffixPluralFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.GroupSuffixPlural.FontStyle, uiCulture);
                // The organization name order editor gets the enum list and then the selection.
                // The text before and after the name and the abbreviation, and their font styles,
                // follow.
                organizationNameOrderEditor.SetListItemsFromEnum(typeof(OrganizationNameOrder));
                organizationNameOrderEditor.SelectedItem = PersonFieldElement.OrganizationNameOrder;
                organizationTextBeforeNameEditor.Text = PersonFieldElement.OrganizationTextBeforeName.Text;
                organizationTextBeforeNameFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationTextBeforeName.FontStyle;
                organizationTextBeforeNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationTextBeforeName.FontStyle, uiCulture);
                organizationNameFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationNameFontStyle;
                organizationNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationNameFontStyle, uiCulture);
                organizationTextAfterNameEditor.Text = PersonFieldElement.OrganizationTextAfterName.Text;
                organizationTextAfterNameFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationTextAfterName.FontStyle;
                organizationTextAfterNameFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationTextAfterName.FontStyle, uiCulture);
                organizationTextBeforeAbbreviationEditor.Text = PersonFieldElement.OrganizationTextBeforeAbbreviation.Text;
                organizationTextBeforeAbbreviationFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationTextBeforeAbbreviation.FontStyle;
                organizationTextBeforeAbbreviationFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationTextBeforeAbbreviation.FontStyle, uiCulture);
                organizationAbbreviationFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationAbbreviationFontStyle;
                organizationAbbreviationFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationAbbreviationFontStyle, uiCulture);
                organizationTextAfterAbbreviationEditor.Text = PersonFieldElement.OrganizationTextAfterAbbreviation.Text;
                organizationTextAfterAbbreviationFontStyleEditor.SelectedItem = PersonFieldElement.OrganizationTextAfterAbbreviation.FontStyle;
                organizationTextAfterAbbreviationFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.OrganizationTextAfterAbbreviation.FontStyle, uiCulture);

                // The organization name format group box is moved within mainTableLayoutPanel. It
                // goes to row 1 when the element's PropertyId cast to int is 152, and to row 11
                // otherwise. The position of other controls in the table is not changed here.
                if ((int)PersonFieldElement.PropertyId == 152)
                {
                    mainTableLayoutPanel.SetRow(organizationNameFormatGroupBox, 1);
                }
                else
                {
                    mainTableLayoutPanel.SetRow(organizationNameFormatGroupBox, 11);
                }

                // SubsequentRepetitionOutputActivated only decides whether the repetition box is
                // expanded. All ten repetition outputs below are filled either way.
                if (PersonFieldElement.SubsequentRepetitionOutputActivated)
                {
                    subsequentRepetitionBehaviorGroupBoxCheckBox.Expanded = true;
                }
                else
                {
                    subsequentRepetitionBehaviorGroupBoxCheckBox.Expanded = false;
                }

                // There are ten repetition outputs: three for single persons and seven for teams
                // of different makeup. Each has a text editor and a font style editor, filled with
                // the same pattern as the separators.
                subsequentRepetitionOutputForSingleMaleTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForSingleMale.Text;
                subsequentRepetitionOutputForSingleMaleFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForSingleMale.FontStyle;
                subsequentRepetitionOutputForSingleMaleFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForSingleMale.FontStyle, uiCulture);
                subsequentRepetitionOutputForSingleFemaleTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.Text;
                subsequentRepetitionOutputForSingleFemaleFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.FontStyle;
                subsequentRepetitionOutputForSingleFemaleFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.FontStyle, uiCulture);
                subsequentRepetitionOutputForSingleNeuterTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.Text;
                subsequentRepetitionOutputForSingleNeuterFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.FontStyle;
                subsequentRepetitionOutputForSingleNeuterFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.Text;
                subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.FontStyle;
                subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.Text;
                subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.FontStyle;
                subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.Text;
                subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.FontStyle;
                subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.Text;
                subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.FontStyle;
                subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.Text;
                subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.FontStyle;
                subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.Text;
                subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.FontStyle;
                subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.FontStyle, uiCulture);
                subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Text;
                subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.FontStyle;
                subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.FontStyle, uiCulture);
                // The ten font styles are collected in the same order as the editors above. This
                // is used to decide whether one general font style can represent all of them.
                var fontStyles = new[]
                {
                    PersonFieldElement.SubsequentRepetitionOutputForSingleMale.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForSingleFemale.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForSingleNeuter.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesOnly.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesOnly.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfNeutersOnly.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndFemales.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.FontStyle,
                    PersonFieldElement.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.FontStyle
                };

                // The array always has ten entries, so FirstOrDefault returns its first one. All
                // checks that the remaining nine equal it. Example: if all ten share the same
                // style S, the individual check box is cleared and the general editor shows S. If
                // even one differs, the else branch runs.
                var firstFontStyle = fontStyles.FirstOrDefault();
                if (fontStyles.Skip(1).All(fontStyle => fontStyle == firstFontStyle))
                {
                    subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked = false;
                    subsequentRepetitionOutputGeneralFontStyleEditor.SelectedItem = firstFontStyle;
                    subsequentRepetitionOutputGeneralFontStyleEditor.Text = ResourceHelper.GetEnumName(firstFontStyle, uiCulture);
                }
                else
                {
                    // When the styles differ, the individual font style option is checked, and
                    // each output keeps its own style in its own editor.
                    subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked = true;

                    // In this case the general editor shows the first group's last-name font style
                    // rather than any of the ten repetition styles.
                    subsequentRepetitionOutputGeneralFontStyleEditor.SelectedItem = PersonFieldElement.FirstGroupLastNameFontStyle;
                    subsequentRepetitionOutputGeneralFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.FirstGroupLastNameFontStyle, uiCulture);
                }

                // The suppression rules for repetition output are plain booleans copied onto check
                // boxes one to one.
                subsequentRepetitionOutputSuppressGroupPrefixCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressGroupPrefix;
                subsequentRepetitionOutputSuppressGroupSuffixCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressGroupSuffix;
                subsequentRepetitionOutputSuppressedWithFormatOption1CheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption1;
                subsequentRepetitionOutputSuppressedWithFormatOption2CheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption2;
                subsequentRepetitionOutputSuppressedWithFormatOption3CheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedWithFormatOption3;
                subsequentRepetitionOutputSuppressedInIbidemIdemSequenceCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedInIbidemIdemSequence;
                subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedInsideMultipleCitation;
                subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation;
                subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitationCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation;
                subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotes;
                subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo;
                subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox.Checked = PersonFieldElement.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair;
                // The bibliography omission handling editor is filled from its enum before the
                // stored value is selected. The omission output text and font style follow.
                subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SetListItemsFromEnum(typeof(BibliographyRepeatedPersonsOmissionHandling));
                subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionHandling;
                subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.Text = PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionOutput.Text;
                subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.SelectedItem = PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionOutput.FontStyle;
                subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor.Text = ResourceHelper.GetEnumName(PersonFieldElement.SubsequentRepetitionInBibliographyPersonsOmissionOutput.FontStyle, uiCulture);
                // This check box and the one after it are hidden, but their Checked state is still
                // set from the element.
                subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Visible = false;
                subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Checked = PersonFieldElement.SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons;

                subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Visible = false;
                subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Checked = PersonFieldElement.SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce;

                // Refresh layout
                RefreshLayoutOrganziationNameOrder();

                // Localize runs inside the try block, so it is called while _eventsEnabled is
                // still false, after all values and the organization row have been set.
                Localize();
            }
            finally
            {
                // Because this runs in finally, the saved flag is restored even if any setter
                // above throws. An exception therefore does not leave events switched off.
                _eventsEnabled = previousEventsEnabled;
            }
        }

        #endregion
    }
}
