/*
 * Loads every setting of the citation style held in _citationStyle into the controls of the style
 * settings dialog, one tab region after another: citation system, bibliography, ambiguity
 * resolving, in-text citations, footnotes, additional options, quotation rules and the "About"
 * data. While it runs, Initialize raises _eventsSuspended and _initializing, and it puts back the
 * caller's suspension state in a finally block, even when it fails. It is mostly one-way, from
 * style to controls, but it does write two defaults back into the style: a missing Culture and the
 * Other citation system. Radio-button groups for sorting are followed by UpdateSortTree calls, and
 * the replacement string is split into ReplacementProxy objects before UpdateReplacements runs.
 * Failures are sent to telemetry and rethrown, and focus moves to the main tab control only after
 * a load that did not throw.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using StyleEditorResources = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Shell.StyleEditor;

public partial class CitationStyleSettingsDialog : FormBase
{
    /// <summary>
    /// Copies the style into the dialog's controls; the style itself changes only where Culture is
    /// missing or the citation system is Other, and both defaults are set below. Culture-dependent
    /// display names come from UICulture, read once at the start, so every localized enum name in
    /// one load uses the same culture.
    /// </summary>
    private void Initialize()
    {
        // The caller's suspension state is kept so that the finally block restores it rather than
        // forcing it to false. If a caller had already suspended events before calling Initialize,
        // they stay suspended after it returns.
        var suspended = _eventsSuspended;

        try
        {
            // Both flags stay raised for the whole load and are lowered or restored in finally,
            // even when an exception is rethrown.
            _eventsSuspended = true;
            _initializing = true;
            // Captured once and passed to every ResourceHelper.GetEnumName call and to some list
            // builders below.
            var culture = UICulture;

            #region Citation

            // Only InTextReferenceNumber selects the number-references navigation button and its
            // title texts. Every other value selects the author-year/key variant, including any
            // value not listed, because default shares that branch. One button is set true and the
            // other false explicitly, so both never show as checked at once.
            switch (_citationStyle.CitationSystem)
            {
                case CitationSystem.InTextReferenceNumber:
                    citationClassNumberReferencesNavigationButton.Checked = true;
                    citationClassTextReferencesNavigationButton.Checked = false;
                    titleLabel.Text = StyleEditorResources.CitationStyleSettingsDialog_titleLabelReferenceNumbers;
                    titleInformationLabel.Text = StyleEditorResources.CitationStyleSettingsDialog_titleInformationLabelReferenceNumbers;
                    break;
                case CitationSystem.InTextCitation:
                case CitationSystem.InTextCitationKey:
                case CitationSystem.FootnoteCitation:
                default:
                    citationClassTextReferencesNavigationButton.Checked = true;
                    citationClassNumberReferencesNavigationButton.Checked = false;
                    titleLabel.Text = StyleEditorResources.CitationStyleSettingsDialog_titleLabelAuthorYearKey;
                    titleInformationLabel.Text = StyleEditorResources.CitationStyleSettingsDialog_titleInformationLabelAuthorYearKey;
                    break;
            }

            // The help text may be stored either as RTF or as plain text. RtfUtility.IsRtf picks
            // which editor property receives it, so plain text is not parsed as RTF. An empty or
            // null value leaves the editor untouched and only logs a verbose trace.
            if (!string.IsNullOrEmpty(_citationStyle.HelpContext))
            {
                if (RtfUtility.IsRtf(_citationStyle.HelpContext))
                {
                    helpContextEditor.Rtf = _citationStyle.HelpContext;
                }
                else
                {
                    helpContextEditor.Text = _citationStyle.HelpContext;
                }

                // Logs the RTF the editor now holds next to the raw stored value, so the two can
                // be compared. When plain text was loaded, the first entry shows the editor's RTF
                // rendering of that text.
                Telemetry.TrackTrace("CitationStyleSettingsDialog.Initialize", SeverityLevel.Information, ("helpContextEditor.Rtf", helpContextEditor.Rtf));
                Telemetry.TrackTrace("CitationStyleSettingsDialog.Initialize", SeverityLevel.Information, ("_citationStyle.HelpContext", _citationStyle.HelpContext));
            }
            else
            {
                // Only a verbose trace is written here; the help editor keeps whatever content it
                // had.
                Telemetry.TrackTrace("CitationStyleSettingsDialog.Initialize: _citationStyle.HelpContext is empty", SeverityLevel.Verbose);
            }

            // CULTURE
            if (_citationStyle.Culture == null) _citationStyle.Culture = Program.Engine.Settings.General.UICulture;
            var languageHelper = GetLanguageHelpers();
            cultureEditor.ListItems = languageHelper.ToArray();
            cultureEditor.SelectedItem = _citationStyle.Culture;

            // Logs both the style's culture and the editor's selection, which shows whether the
            // selection found a matching list item.
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Initialize", SeverityLevel.Verbose, ("_citationStyle.Culture", _citationStyle.Culture.Name));
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Initialize", SeverityLevel.Verbose, ("cultureEditor.SelectedItem", cultureEditor.SelectedItem));

            // CITATION SYSTEM
            citationSystemEditor.SetListItemsFromEnum(typeof(CitationSystem), false, CitationSystem.None, CitationSystem.Other);
            // The list built just above leaves out None and Other, so a stored Other would match
            // no entry. It is rewritten to InTextCitation in the style itself before being
            // selected. Example: a style loaded with Other shows, and from then on holds,
            // InTextCitation.
            if (_citationStyle.CitationSystem == CitationSystem.Other)
            {
                _citationStyle.CitationSystem = CitationSystem.InTextCitation;
            }
            citationSystemEditor.SelectedItem = _citationStyle.CitationSystem;
            #endregion

            #region Content

            #region 1. Bibliography
            // Each tuple pairs a concentration area with its display name in the captured culture;
            // Other and None are skipped.
            var list = new List<Tuple<ConcentrationArea, string>>();
            var excludedEnums = new Enum[] { ConcentrationArea.Other, ConcentrationArea.None };
            foreach (var value in Enum.GetValues(typeof(ConcentrationArea)))
            {
                // The check compares boxed enum values with Equals, so only exact matches with
                // Other or None are skipped.
                if (excludedEnums is not null && excludedEnums.Any(item => item.Equals(value))) continue;
                list.Add(new Tuple<ConcentrationArea, string>((ConcentrationArea)value, ResourceHelper.GetEnumName((Enum)(ConcentrationArea)value, culture)));
            }

            // Nodes are ordered by localized display name, not by enum value, so the tree order
            // can differ from one UI culture to another.
            var sortedConcentrationAreas = from c in list
                                           orderby c.Item2
                                           select c;

            foreach (var concentrationAreaInformation in sortedConcentrationAreas)
            {
                // The node key is the enum member's name, which does not depend on the culture,
                // while the visible text is the localized name.
                var node = concentrationAreaTree.Nodes.Add(concentrationAreaInformation.Item1.ToString(), concentrationAreaInformation.Item2);
                // A node is checked only when every bit of that area is set in the style's
                // ConcentrationArea. Example: with a style value of A|B, the node for A passes
                // because (A|B)&A equals A, but a node for C fails because (A|B)&C is not C.
                if ((_citationStyle.ConcentrationArea & concentrationAreaInformation.Item1) == concentrationAreaInformation.Item1)
                {
                    node.CheckedState = CheckState.Checked;
                }
            }

            // The checkbox is inverted relative to the stored flag: it is checked when the
            // bibliography is not suppressed, and unchecked when SuppressBibliography is true.
            suppressBibliographyCheckBox.Checked = !_citationStyle.BibliographyRuleSet.SuppressBibliography;
            finalCharacterEditor.Text = _citationStyle.BibliographyRuleSet.FinalCharacter;
            // MakeReadable is called by hand with the editor as sender, after Text is set, so it
            // works on the freshly loaded value. The same pattern follows each separator and affix
            // text below.
            MakeReadable(finalCharacterEditor, new EventArgs());

            insertBibliographyHeadingCheckBox.Checked = _citationStyle.BibliographyRuleSet.InsertBibliographyHeading;

            bibliographyHeadingEditor.Text = _citationStyle.BibliographyRuleSet.BibliographyHeading;

            autoIncludeParentReferencesCheckBox.Checked = _citationStyle.BibliographyRuleSet.AutoIncludeParentReferences;

            autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox.Checked = _citationStyle.BibliographyRuleSet.AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren;

            // Both spacing values are handed over in twips and go into the editor's TwipsValue
            // property without conversion here.
            hangingIndentationEditor.TwipsValue = _citationStyle.BibliographyRuleSet.HangingIndentation;

            spacingAfterEditor.TwipsValue = _citationStyle.BibliographyRuleSet.SpacingAfter;

            mainIndexLeadingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexLeadingText;
            MakeReadable(mainIndexLeadingTextEditor, new EventArgs());

            // For each font-style editor, SelectedItem is set first and Text afterwards. The
            // displayed text therefore ends up as the enum name localized for the captured
            // culture.
            mainIndexLeadingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle;
            mainIndexLeadingTextFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle, culture);

            mainIndexNumberNumeralSystemEditor.SetListItemsFromEnum(typeof(NumeralSystem), false, culture);
            mainIndexNumberNumeralSystemEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexNumeralSystem;
            mainIndexNumberNumeralSystemEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.MainIndexNumeralSystem, culture);

            mainIndexNumberFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexFontStyle;
            mainIndexNumberFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.MainIndexFontStyle, culture);

            mainIndexTrailingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexTrailingText;
            MakeReadable(mainIndexTrailingTextEditor, new EventArgs());

            mainIndexTrailingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle;
            mainIndexTrailingTextFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle, culture);

            // The numeric value, the fallback value and the text all start from the same stored
            // minimum length, so the editor begins with its fallback equal to the loaded number.
            mainIndexMinimumLengthEditor.NumericValue = _citationStyle.BibliographyRuleSet.MainIndexMinimumLength;
            mainIndexMinimumLengthEditor.FallbackValue = _citationStyle.BibliographyRuleSet.MainIndexMinimumLength;
            mainIndexMinimumLengthEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexMinimumLength.ToString();

            // The fill text is assigned as is, without a MakeReadable pass, unlike the leading and
            // trailing texts around it.
            mainIndexFillMinimumLengthWithEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith;

            mainIndexSegregatingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexSegregatingText;
            MakeReadable(mainIndexSegregatingTextEditor, new EventArgs());

            // The customize button is enabled only for ordered and unordered lists. Any other
            // value, including one with no case here, selects "none" and disables it.
            switch (_citationStyle.BibliographyRuleSet.ListFormat)
            {
                case CitationStyleListFormat.OrderedList:
                    listFormatOrderedListRadioButton.Checked = true;
                    customizeListFormatButton.Enabled = true;
                    break;
                case CitationStyleListFormat.UnorderedList:
                    listFormatUnorderedListRadioButton.Checked = true;
                    customizeListFormatButton.Enabled = true;
                    break;
                default:
                    listFormatNoneRadioButton.Checked = true;
                    customizeListFormatButton.Enabled = false;
                    break;
            }

            // These two flags come from the in-text rule set, even though they are shown in the
            // bibliography section. The master checkbox is the OR of the two. Example: mergeAll
            // false and mergeNonRecurring true gives a checked master, an unchecked "all" option
            // and a checked "non-recurring" option. With both false, all three are unchecked.
            var mergeAll = _citationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            var mergeNonRecurring = _citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            var mergeReferencesFromMultipleCitationsInCompositeCitation = mergeAll || mergeNonRecurring;
            mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked = mergeReferencesFromMultipleCitationsInCompositeCitation;
            optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked = mergeAll;
            optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked = mergeNonRecurring;

            // The sub-index controls follow the same pattern as the main index ones: text plus
            // MakeReadable, then a font style with a localized Text.
            subIndexLeadingTextEditor.Text = _citationStyle.BibliographyRuleSet.SubIndexLeadingText;
            MakeReadable(subIndexLeadingTextEditor, new EventArgs());

            subIndexLeadingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexLeadingTextFontStyle;
            subIndexLeadingTextFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexLeadingTextFontStyle, culture);

            // Only a checkbox for repeating the main index is loaded here; its font style and
            // following text are loaded just below.
            subIndexHasRepeatedMainIndexCheckBox.Checked = _citationStyle.BibliographyRuleSet.SubIndexHasRepeatedMainIndex;

            subIndexRepeatedMainIndexFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexRepeatedMainIndexFontStyle;
            subIndexRepeatedMainIndexFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexRepeatedMainIndexFontStyle, culture);

            subIndexTextAfterRepeatedMainIndexEditor.Text = _citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndex;
            MakeReadable(subIndexTextAfterRepeatedMainIndexEditor, new EventArgs());

            subIndexTextAfterRepeatedMainIndexFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndexFontStyle;
            subIndexTextAfterRepeatedMainIndexFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndexFontStyle, culture);

            subIndexNumeralSystemEditor.SetListItemsFromEnum(typeof(NumeralSystem), false);
            subIndexNumeralSystemEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexNumeralSystem;
            subIndexNumeralSystemEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexNumeralSystem, culture);

            subIndexNumeralFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexFontStyle;
            subIndexNumeralFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexFontStyle, culture);

            subIndexTrailingTextEditor.Text = _citationStyle.BibliographyRuleSet.SubIndexTrailingText;
            MakeReadable(subIndexTrailingTextEditor, new EventArgs());

            subIndexTrailingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.SubIndexTrailingTextFontStyle;
            subIndexTrailingTextFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.SubIndexTrailingTextFontStyle, culture);

            // The bibliography's own multiple-entry separator, which is separate from the in-text
            // and footnote separators loaded in regions 3 and 4.
            multipleEntrySeparatorEditor.Text = _citationStyle.BibliographyRuleSet.MultipleEntrySeparator;
            MakeReadable(multipleEntrySeparatorEditor, new EventArgs());

            multipleEntrySeparatorFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MultipleEntrySeparatorFontStyle;
            multipleEntrySeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.BibliographyRuleSet.MultipleEntrySeparatorFontStyle, culture);

            multipleEntrySeparatorReplacesFinalCharacterCheckBox.Checked = _citationStyle.BibliographyRuleSet.MultipleEntrySeparatorReplacesFinalCharacter;

            // Sort order inside composite citations in the bibliography. Values without a case of
            // their own here, such as APA or IndexInBibliography, fall to order of appearance.
            switch (_citationStyle.BibliographyRuleSet.CompositeCitationSortOption)
            {
                case CitationStyleSortOption.Custom:
                    compositeCitationSortOptionCustomRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.CustomSortMacro:
                    compositeCitationSortOptionCustomSortMacroRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.AuthorYearTitle:
                    compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.OrderOfAppearance:
                default:
                    compositeCitationSortOptionOrderOfAppearanceRadioButton.Checked = true;
                    break;
            }
            // The sort tree is refreshed right after the composite sort radio group is set, and
            // again after the main bibliography group below. Both calls pass the Bibliography
            // domain.
            UpdateSortTree(ReferenceSortingDomain.Bibliography);

            // Main bibliography sort order. Values without a case here, such as
            // IndexInBibliography, select the author/year ascending/title button, which is also
            // the default.
            switch (_citationStyle.BibliographyRuleSet.SortOption)
            {
                case CitationStyleSortOption.Custom:
                    bibliographySortOptionCustomRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.CustomSortMacro:
                    bibliographySortOptionCustomSortMacroRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.OrderOfAppearance:
                    bibliographySortOptionOrderOfAppearanceRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                    bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                    bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.APA:
                    bibliographySortOptionAPARadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                    bibliographySortOptionAuthorYearDescendingTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                default:
                    bibliographySortOptionAuthorYearAscendingTitleRadioButton.Checked = true;
                    break;
            }
            UpdateSortTree(ReferenceSortingDomain.Bibliography);
            #endregion

            #region 2. Ambiguity resolving
            // AmbiguityResolving is a flag set. Each of the three checkboxes in this region reads
            // one flag with HasFlag, so any combination of them can be checked at once.
            addFirstNamesCheckBox.Checked = _citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddFirstNames);

            // The name order list is built by hand, rather than with SetListItemsFromEnum, so that
            // PersonNameOrder.SortOrder can be left out. Every other member is added with its
            // localized name as the display text.
            var personNameOrders = new ComboBoxHelperCollection();
            foreach (Enum item in Enum.GetValues(typeof(PersonNameOrder)))
            {
                var value = (PersonNameOrder)item;
                if (value == PersonNameOrder.SortOrder) continue;
                personNameOrders.Add(item, ResourceHelper.GetEnumName(item, culture));
            }
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.ListItems = personNameOrders;
            // The list is assigned before SelectedItem, so the stored order can be matched. A
            // stored SortOrder has no entry in this list.
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SelectedItem = _citationStyle.AmbiguityResolvingAddFirstNamesNameOrder;

            // First and middle name formats use the same NameFormat list, built separately for
            // each editor.
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false);
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SelectedItem = _citationStyle.AmbiguityResolvingAddFirstNamesFirstNameFormat;

            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false);
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SelectedItem = _citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameFormat;

            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage), false);
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SelectedItem = _citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameUsage;

            ambiguityResolvingAddFirstNamesFontStyleEditor.SelectedItem = _citationStyle.AmbiguityResolvingAddFirstNamesFontStyle;
            ambiguityResolvingAddFirstNamesFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.AmbiguityResolvingAddFirstNamesFontStyle, culture);


            // Each of these two flags has its own checkbox and is independent of AddFirstNames
            // above.
            addPersonsUntilCitationIsUniqueCheckBox.Checked = _citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddPersonsUntilCitationIsUnique);

            addLetterAfterYearCheckBox.Checked = _citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddLetterAfterYear);

            // Tells where the identifying letter from AddLetterAfterYear is appended.
            appendIdentifyingLetterToEditor.SetListItemsFromEnum(typeof(AppendIdentifyingLetterTo), false);
            appendIdentifyingLetterToEditor.SelectedItem = _citationStyle.AppendIdentifyingLetterTo;

            showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Checked = _citationStyle.AmbiguityResolvingShowAdditionalTemplateOptions;
            #endregion

            #region 3. In-text citations
            // In-text separators between entries of a multiple citation, and between consecutive
            // entries by the same authors, each with its own font style.
            inTextCitationsMultipleEntrySeparatorEditor.Text = _citationStyle.InTextCitationRuleSet.MultipleEntrySeparator;
            MakeReadable(inTextCitationsMultipleEntrySeparatorEditor, new EventArgs());
            inTextCitationsMultipleEntrySeparatorFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle;
            inTextCitationsMultipleEntrySeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle, culture);

            inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor.Text = _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
            MakeReadable(inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor, new EventArgs());
            inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle;
            inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle, culture);

            // Names the choice to leave out the author name for consecutive entries by the same
            // authors.
            inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked = _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsOmitName;

            // The stored value is still loaded into the checkbox even though the next line hides
            // it, so the control keeps the style's value.
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked = _citationStyle.InTextCitationRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations;
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Visible = false; // Hide this for now.

            // In-text multiple-citation sort order. Unlike the bibliography groups,
            // IndexInBibliography has its own button here. APA and any other value without a case
            // select author/year ascending/title.
            switch (_citationStyle.InTextCitationRuleSet.SortOption)
            {
                case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                    inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.Custom:
                    inTextSortOptionCustomRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.CustomSortMacro:
                    inTextSortOptionCustomSortMacroRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                    inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                    inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.OrderOfAppearance:
                    inTextSortOptionOrderOfAppearanceRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.IndexInBibliography:
                    inTextSortOptionIndexInBibliographyRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                default:
                    inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked = true;
                    break;
            }

            // Refreshes the sort tree for in-text multiple citations only after its radio group
            // has been set.
            UpdateSortTree(ReferenceSortingDomain.InTextMultipleCitation);
            #endregion

            #region 4. Footnotes
            // The footnote rule set uses the same controls pattern as the in-text region, but
            // reads FootnoteRuleSet.
            footnotesMultipleEntrySeparatorEditor.Text = _citationStyle.FootnoteRuleSet.MultipleEntrySeparator;
            MakeReadable(footnotesMultipleEntrySeparatorEditor, new EventArgs());
            footnotesMultipleEntrySeparatorFontStyleEditor.SelectedItem = _citationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle;
            footnotesMultipleEntrySeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle, culture);

            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Text = _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
            MakeReadable(footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor, new EventArgs());
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.SelectedItem = _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle, culture);

            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked = _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsOmitName;

            // As in the in-text region, the value is loaded into a checkbox that is then hidden.
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked = _citationStyle.FootnoteRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations;
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Visible = false; // Hide this for now.


            // Footnote multiple-citation sort order, with the same fallback as the in-text group:
            // APA and unlisted values select author/year ascending/title.
            switch (_citationStyle.FootnoteRuleSet.SortOption)
            {
                case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                    footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.Custom:
                    footnoteSortOptionCustomRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.CustomSortMacro:
                    footnoteSortOptionCustomSortMacroRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.IndexInBibliography:
                    footnoteSortOptionIndexInBibliographyRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.OrderOfAppearance:
                    footnoteSortOptionOrderOfAppearanceRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                    footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                    footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Checked = true;
                    break;
                case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                default:
                    footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked = true;
                    break;
            }
            // Refreshes the sort tree for footnote multiple citations after its radio group is
            // set.
            UpdateSortTree(ReferenceSortingDomain.FootnoteMultipleCitation);
            #endregion

            #region A. Show additional options
            // The additional options all read InTextCitationRuleSet: separators and ranging rules
            // for main and sub-index numbers in multiple citations.
            multipleEntryMainIndexSeparatorEditor.Text = _citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator;
            MakeReadable(multipleEntryMainIndexSeparatorEditor, new EventArgs());
            multipleEntryMainIndexSeparatorFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle;
            multipleEntryMainIndexSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle, culture);

            rangifyMainIndexNumbersInMultipleCitationCheckBox.Checked = _citationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations;

            // Minimum count of consecutive numbers before they are joined into a range. The
            // numeric value, fallback and text are all set from it, as with the bibliography
            // minimum length.
            rangifyMainIndexNumbersMinConsecutiveNumbersEditor.NumericValue = _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers;
            rangifyMainIndexNumbersMinConsecutiveNumbersEditor.FallbackValue = _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers;
            rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Text = _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers.ToString();

            rangifyMainIndexNumbersRangeCharactersEditor.Text = _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters;
            MakeReadable(rangifyMainIndexNumbersRangeCharactersEditor, new EventArgs());
            rangifyMainIndexNumbersRangeCharactersFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle;
            rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle, culture);

            // Runs after the main index separator, ranging switch, minimum count and range
            // characters have been loaded. The example is refreshed only for main index numbers;
            // the sub-index controls set below get no such call here.
            UpdateExampleRangifyMainIndexNumbers();

            multipleEntrySubIndexSeparatorEditor.Text = _citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator;
            MakeReadable(multipleEntrySubIndexSeparatorEditor, new EventArgs());
            multipleEntrySubIndexSeparatorFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle;
            multipleEntrySubIndexSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle, culture);

            rangifySubIndexNumbersInMultipleCitationCheckBox.Checked = _citationStyle.InTextCitationRuleSet.RangifySubIndexInMultipleCitations;

            // Same three-part setup as the main index minimum count, fed from the sub-index value.
            rangifySubIndexNumbersMinConsecutiveNumbersEditor.NumericValue = _citationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers;
            rangifySubIndexNumbersMinConsecutiveNumbersEditor.FallbackValue = _citationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers;
            rangifySubIndexNumbersMinConsecutiveNumbersEditor.Text = _citationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers.ToString();

            rangifySubIndexNumbersRangeCharactersEditor.Text = _citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters;
            MakeReadable(rangifySubIndexNumbersRangeCharactersEditor, new EventArgs());
            rangifySubIndexNumbersRangeCharactersFontStyleEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle;
            rangifySubIndexNumbersRangeCharactersFontStyleEditor.Text = ResourceHelper.GetEnumName((Enum)_citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle, culture);

            // The list is filled from the ShowMainIndexNumbersInMultipleCitation enum before the
            // stored member is selected.
            showMainIndexNumbersOptionsEditor.SetListItemsFromEnum(typeof(ShowMainIndexNumbersInMultipleCitation), false);
            showMainIndexNumbersOptionsEditor.SelectedItem = _citationStyle.InTextCitationRuleSet.ShowMainIndexNumbersInMultipleCitation;

            suppressSubIndexNumbersOnFullRangeCheckBox.Checked = _citationStyle.InTextCitationRuleSet.SuppressSubIndexNumbersOnFullRange;
            #endregion

            #region B. Rules for quotations

            #region 1. Prefix and Suffixes
            // Each prefix and suffix editor is filled only when its dictionary has that quotation
            // type as a key. When a key is missing, the editor is not assigned and keeps its
            // current content. The same five quotation types are checked for in-text prefixes,
            // in-text suffixes, footnote prefixes and footnote suffixes.
            if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.DirectQuotation))
            {
                standardPrefixInTextDirectQuotationEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.IndirectQuotation))
            {
                standardPrefixInTextIndirectQuotationEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.IndirectQuotation];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Summary))
            {
                standardPrefixInTextSummaryEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Summary];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Comment))
            {
                standardPrefixInTextCommentEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Comment];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.QuickReference))
            {
                standardPrefixInTextQuickReferenceEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.QuickReference];
            }

            // In-text suffixes, keyed by the same five quotation types as the prefixes above.
            if (_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.DirectQuotation))
            {
                standardSuffixInTextDirectQuotationEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.DirectQuotation];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.IndirectQuotation))
            {
                standardSuffixInTextIndirectQuotationEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.IndirectQuotation];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.Summary))
            {
                standardSuffixInTextSummaryEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.Summary];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.Comment))
            {
                standardSuffixInTextCommentEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.Comment];
            }

            if (_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.QuickReference))
            {
                standardSuffixInTextQuickReferenceEditor.TaggedText = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.QuickReference];
            }




            // Footnote prefixes come from FootnoteRuleSet and go to the footnote editors; the
            // lookup pattern matches the in-text block.
            if (_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.DirectQuotation))
            {
                standardPrefixFootnoteDirectQuotationEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation];
            }

            if (_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.IndirectQuotation))
            {
                standardPrefixFootnoteIndirectQuotationEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.IndirectQuotation];
            }

            if (_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Summary))
            {
                standardPrefixFootnoteSummaryEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Summary];
            }

            if (_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Comment))
            {
                standardPrefixFootnoteCommentEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Comment];
            }

            if (_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.QuickReference))
            {
                standardPrefixFootnoteQuickReferenceEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.QuickReference];
            }

            // Footnote suffixes; this is the last of the four prefix/suffix groups.
            if (_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.DirectQuotation))
            {
                standardSuffixFootnoteDirectQuotationEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.DirectQuotation];
            }

            if (_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.IndirectQuotation))
            {
                standardSuffixFootnoteIndirectQuotationEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.IndirectQuotation];
            }

            if (_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.Summary))
            {
                standardSuffixFootnoteSummaryEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.Summary];
            }

            if (_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.Comment))
            {
                standardSuffixFootnoteCommentEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.Comment];
            }

            if (_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType.QuickReference))
            {
                standardSuffixFootnoteQuickReferenceEditor.TaggedText = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.QuickReference];
            }
            #endregion

            // Each built-in replacement checkbox carries its BuiltInReplacement value in Tag, so
            // code handling the checkbox can find the replacement from the control alone.
            ellipsisDotByEllipsisCheckBox.Tag = ReplacementProxy.BuiltInReplacement.EllipsisDotByEllipsis;
            emptyBracketsCheckBox.Tag = ReplacementProxy.BuiltInReplacement.EmptyBrackets;
            emptyParenthesesCheckBox.Tag = ReplacementProxy.BuiltInReplacement.EmptyParentheses;
            exlamationMarkDotByExclamationMarkCheckBox.Tag = ReplacementProxy.BuiltInReplacement.ExclamationMarkDotByExclamationMark;
            manyDotsByDotCheckBox.Tag = ReplacementProxy.BuiltInReplacement.ManyDotsByDot;
            manySpacesBySpaceCheckBox.Tag = ReplacementProxy.BuiltInReplacement.ManySpacesBySpace;
            questionMarkDotByQuestionMarkCheckBox.Tag = ReplacementProxy.BuiltInReplacement.QuestionMarkDotByQuestionMark;
            threeDotsByEllipsisCheckBox.Tag = ReplacementProxy.BuiltInReplacement.ThreeDotsByEllipsis;

            // A new collection replaces any earlier one on each call, so calling Initialize again
            // does not add duplicate proxies.
            _replacementProxies = new ReplacementProxyCollection();
            // Replacements is a flat list split on '|' and read as pairs of adjacent items.
            // Example: "a|b|c|d" yields the proxies (a,b) and (c,d). An odd count such as "a|b|c"
            // yields only (a,b): after the first pair i reaches 2, and 2 < 2 fails. An empty
            // string splits into one item, so no proxy is created.
            var replacementItems = _citationStyle.Replacements.Split('|');
            // i advances by two per pass: once in the body after the pair is added, and once by
            // the loop header.
            for (var i = 0; i < replacementItems.Length - 1; i++)
            {
                _replacementProxies.Add(new ReplacementProxy(replacementItems[i], replacementItems[i + 1], culture));
                i++;
            }
            // Called only after the whole proxy collection has been built from the stored string.
            UpdateReplacements();

            // This is the one SetListItemsFromEnum call in the method that passes only the enum
            // type.
            autoFirstLetterCapitalizationEditor.SetListItemsFromEnum(typeof(AutoFirstLetterCapitalization));
            autoFirstLetterCapitalizationEditor.SelectedItem = _citationStyle.AutoFirstLetterCapitalization;

            // Stored on the footnote rule set but shown among the general quotation rules.
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Checked = _citationStyle.FootnoteRuleSet.AutoDotAfterReferencesAtEndOfFootnotes;
            #endregion

            #region C. About Style

            // The "About" region shows metadata; most editors here receive plain ToString or
            // property values.
            abbreviationsEditor.Text = _citationStyle.Abbreviations;

            basedOnStyleNameEditor.Text = _citationStyle.BasedOnStyleName;

            // Built-in and derived flags can be changed only when the GarretraInternal command line
            // switch is set; everyone else sees them read-only.
            builtInCheckBox.Enabled = CommandLineArgs.GarretraInternal;
            // Whether or not the checkbox can be edited, it always shows the stored BuiltIn value.
            builtInCheckBox.Checked = _citationStyle.BuiltIn;

            // The derived checkbox is checked exactly when MasterId has a value. It is editable
            // only when a MasterId exists and the internal switch is set, so a style without a
            // master can never be marked derived here.
            derivedCheckBox.Enabled = _citationStyle.MasterId.HasValue && CommandLineArgs.GarretraInternal;
            derivedCheckBox.Checked = _citationStyle.MasterId.HasValue;

            // The version the style was last saved with is shown next to the version currently
            // running.
            lastSavedWithCitaviVersionEditor.Text = _citationStyle.CitaviVersion.ToString();

            currentCitaviVersionEditor.Text = ZenlaNia.Environment.InformationalVersion.ToString();

            contentVersionEditor.Text = _citationStyle.ContentVersion.ToString();

            createdByOnEditor.Text = GetCreationOrModificationText(_citationStyle.CreatedBy, _citationStyle.CreatedOn);

            idEditor.Text = _citationStyle.Id.ToString();
            // The ID label switches to the Active style only when the internal command line switch
            // is set.
            citationStyleIdLabel.Style = CommandLineArgs.GarretraInternal ? LabelStyle.Active : LabelStyle.Normal;

            // The master ID editor and label are filled only when MasterId has a value. Otherwise
            // the editor keeps whatever text it held before.
            if (_citationStyle.MasterId.HasValue)
            {
                masterIdEditor.Text = _citationStyle.MasterId.ToString();
                citationStyleMasterIdLabel.Style = CommandLineArgs.GarretraInternal ? LabelStyle.Active : LabelStyle.Normal;
            }

            internalNameEditor.Text = _citationStyle.Name;

            keywordsEditor.Text = _citationStyle.Keywords;

            modifiedByOnEditor.Text = GetCreationOrModificationText(_citationStyle.ModifiedBy, _citationStyle.ModifiedOn);

            // Compares the schema version saved in the file with the schema version of the
            // CitationStyle type currently loaded.
            savedSchemaVersionEditor.Text = _citationStyle.SavedSchemaVersion.ToStringSafe();

            uptodateSchemaVersionEditor.Text = CitationStyle.SchemaVersion.ToStringSafe();

            // Shows the file name as stored on the style.
            filePathEditor.Text = _citationStyle.FileName;
            #endregion
            #endregion
        }
        catch (Exception exception)
        {
            // Any failure during the load is logged as an error marked for rethrow, and then
            // rethrown with "throw;", which keeps the original stack trace.
            Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Rethrow);
            throw;
        }
        finally
        {
            // _initializing is always cleared, while _eventsSuspended returns to the value saved
            // at the start, so an outer suspension survives this call.
            _initializing = false;
            _eventsSuspended = suspended;
        }

        // Placed after the try block, so focus moves only when the load has finished without an
        // exception.
        mainTabControl.Focus();
    }
}
