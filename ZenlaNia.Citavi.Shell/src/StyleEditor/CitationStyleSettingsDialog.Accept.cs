/*
 * Copies every setting shown in the citation style dialog's controls into the style object held in
 * _citationStyle, section by section: general and application area, bibliography, ambiguity
 * resolving, in-text citations, footnotes, the settings shared by both, and finally prefixes,
 * suffixes and replacements. Along the way it normalizes values the style should not keep as
 * entered. An empty help editor clears the help text, a missing culture or citation system gets a
 * default, and an unset spacing gets a fixed twips value. A sort choice whose custom properties or
 * sort macro are absent or failed is replaced by a fallback. The custom sort checks read the
 * style's own rule sets rather than the dialog, so they judge whatever those rule sets hold when
 * Accept runs.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : FormBase
    {
        /// <summary>
        /// Writes the dialog's current control values into _citationStyle and returns true on every
        /// path shown. Each enum field below is read by unboxing a combo's SelectedItem, so every
        /// enum editor needs a selection when this runs; a null item throws NullReferenceException
        /// at its cast.
        /// </summary>
        private bool Accept()
        {
            // Declared here but assigned only in the Bibliography region, where every branch of
            // the radio chain assigns it before the value is read.
            CitationStyleSortOption bibliographySortOption;
            
            // An editor holding no text stores an empty string rather than the RTF markup an empty
            // rich text box still produces; any text at all stores the full RTF, formatting
            // included.
            if (helpContextEditor.TextLength == 0)
            {
                _citationStyle.HelpContext = string.Empty;
            }
            else
            {
                _citationStyle.HelpContext = helpContextEditor.Rtf;
            }
            
            // The stored help context and the editor's raw RTF are both traced at verbose level,
            // so the stored value can be compared with what the editor holds.
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose,
                ("_citationStyle.HelpContext", _citationStyle.HelpContext));
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose,
                ("helpContextEditor.Rtf", helpContextEditor.Rtf));
            // A reference cast, so no selection yields null here instead of throwing, and the
            // fallback below catches it.
            _citationStyle.Culture = (CultureInfo)cultureEditor.SelectedItem;

            // Without a selected culture, the style takes the application's general UI culture
            // from the engine settings.
            if (_citationStyle.Culture == null)
                _citationStyle.Culture = Program.Engine.Settings.General.UICulture;

            #region ApplicationArea

            // Unlike the culture cast, this unboxes an enum, so the citation system editor must
            // have a selection.
            CitationSystem citationSystem = (CitationSystem)citationSystemEditor.SelectedItem;

            // A style is never stored with CitationSystem.None; that choice is saved as
            // InTextCitation.
            if (citationSystem == CitationSystem.None)
            {
                citationSystem = CitationSystem.InTextCitation;
            }

            _citationStyle.CitationSystem = citationSystem;

            // Only InTextReferenceNumber maps to a numbered (ordered) bibliography; every other
            // system, and any value not listed, maps to no list format. The list-format radio
            // buttons in the Bibliography region assign ListFormat again later in this method, and
            // that later assignment is the value the style keeps.
            switch (citationSystem)
            {
                case CitationSystem.None:
                case CitationSystem.FootnoteCitation:
                case CitationSystem.InTextCitation:
                case CitationSystem.InTextCitationKey:
                case CitationSystem.FootnoteCitationKey:
                case CitationSystem.FootnoteFullCitation:
                default:
                    _citationStyle.BibliographyRuleSet.ListFormat = CitationStyleListFormat.None;
                    break;
                case CitationSystem.InTextReferenceNumber:
                    _citationStyle.BibliographyRuleSet.ListFormat = CitationStyleListFormat.OrderedList;
                    break;
            }

            // Traced after the culture fallback, so Culture.Name reads the culture actually stored
            // and not the possibly empty selection.
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose, ("cultureEditor.SelectedItem", cultureEditor.SelectedItem));
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose, ("_citationStyle.Culture", _citationStyle.Culture.Name));
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose, ("layoutEditor.SelectedItem", citationSystemEditor.SelectedItem));
            Telemetry.TrackTrace("CitationStyleSettingsDialog.Accept", SeverityLevel.Verbose, ("_citationStyle.CitationSystem", citationSystemEditor.SelectedItem));

            // Starts with no flags set; each checked area is OR-ed in, so the result is a flag
            // combination rather than a single area.
            ConcentrationArea concentrationArea = new ConcentrationArea();

            // Only the tree's top-level Nodes collection is walked, so checked child nodes, if any
            // exist, add nothing.
            foreach (UltraTreeNode node in concentrationAreaTree.Nodes)
            {
                // Only Unchecked nodes are skipped, so a node in the Indeterminate state counts as
                // selected.
                if (node.CheckedState == CheckState.Unchecked)
                    continue;

                // Each node's Key must be the name of a ConcentrationArea member for ParseEnum to
                // turn it into a flag. For example, checking two nodes whose keys name members A
                // and B yields A | B.
                concentrationArea |= System.StringUtility.ParseEnum<ConcentrationArea>(node.Key);
            }

            // When no node is checked the combination is zero, and the style falls back to
            // ConcentrationArea.Other instead of storing an empty flag set.
            _citationStyle.ConcentrationArea = (int)concentrationArea == 0 ? BackOffice.ConcentrationArea.Other : concentrationArea;

            #endregion

            #region Bibliography

            // The check box is stored inverted: a checked box sets SuppressBibliography to false,
            // an unchecked one sets it to true.
            _citationStyle.BibliographyRuleSet.SuppressBibliography = !suppressBibliographyCheckBox.Checked;
            _citationStyle.BibliographyRuleSet.FinalCharacter = finalCharacterEditor.Text;
            _citationStyle.BibliographyRuleSet.InsertBibliographyHeading = insertBibliographyHeadingCheckBox.Checked;
            _citationStyle.BibliographyRuleSet.BibliographyHeading = bibliographyHeadingEditor.Text;
            _citationStyle.BibliographyRuleSet.AutoIncludeParentReferences = autoIncludeParentReferencesCheckBox.Checked;
            _citationStyle.BibliographyRuleSet.AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren = autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox.Checked;
            _citationStyle.BibliographyRuleSet.HangingIndentation = hangingIndentationEditor.TwipsValue;
            // When the spacing editor shows its indeterminate value, a fixed 120 twips is stored
            // instead of that value.
            _citationStyle.BibliographyRuleSet.SpacingAfter = spacingAfterEditor.TwipsValue == spacingAfterEditor.IndeterminateTwipsValue ? 120 : spacingAfterEditor.TwipsValue;
            _citationStyle.BibliographyRuleSet.MainIndexLeadingText = mainIndexLeadingTextEditor.Text;
            // Font style, numeral system and text pieces for the main index number are taken from
            // their editors without further checks.
            _citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle = (FontStyle)mainIndexLeadingTextFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.MainIndexNumeralSystem = (NumeralSystem)mainIndexNumberNumeralSystemEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.MainIndexFontStyle = (FontStyle)mainIndexNumberFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.MainIndexTrailingText = mainIndexTrailingTextEditor.Text;
            _citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle = (FontStyle)mainIndexTrailingTextFontStyleEditor.SelectedItem;

            // An indeterminate minimum-length editor leaves the style's existing
            // MainIndexMinimumLength unchanged rather than storing a value.
            if (!(mainIndexMinimumLengthEditor.IsIndeterminate))
            {
                _citationStyle.BibliographyRuleSet.MainIndexMinimumLength = (int)mainIndexMinimumLengthEditor.NumericValue;
            }

            // The fill character for padding the main index to its minimum length is never stored
            // empty; a blank editor stores "0".
            if (string.IsNullOrEmpty(mainIndexFillMinimumLengthWithEditor.Text))
            {
                _citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith = "0";
            }
            else
            {
                _citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith = mainIndexFillMinimumLengthWithEditor.Text;
            }
            
            _citationStyle.BibliographyRuleSet.MainIndexSegregatingText = mainIndexSegregatingTextEditor.Text;

            // The first checked radio button wins; when neither ordered nor unordered is checked,
            // the format is None. This replaces the value set from the citation system above.
            if (listFormatOrderedListRadioButton.Checked)
                _citationStyle.BibliographyRuleSet.ListFormat = CitationStyleListFormat.OrderedList;
            else if (listFormatUnorderedListRadioButton.Checked)
                _citationStyle.BibliographyRuleSet.ListFormat = CitationStyleListFormat.UnorderedList;
            else
                _citationStyle.BibliographyRuleSet.ListFormat = CitationStyleListFormat.None;

            // These two merge options are read here but stored on the in-text rule set, not on the
            // bibliography rule set.
            var mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations =
                optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked;
            var mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations =
                optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked;

            // The two merge modes exclude each other, and merging all references takes precedence.
            // Both boxes checked gives all = true, non-recurring = false; any other combination is
            // stored as read.
            if (mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations &
                mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations)
                mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = false;

            _citationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations =
                mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            _citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations =
                mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;

            _citationStyle.BibliographyRuleSet.SubIndexLeadingText = subIndexLeadingTextEditor.Text;
            _citationStyle.BibliographyRuleSet.SubIndexLeadingTextFontStyle = (FontStyle)subIndexLeadingTextFontStyleEditor.SelectedItem;
            // Settings for the repeated main index in sub-index entries are stored whether or not
            // SubIndexHasRepeatedMainIndex is checked.
            _citationStyle.BibliographyRuleSet.SubIndexHasRepeatedMainIndex = subIndexHasRepeatedMainIndexCheckBox.Checked;
            _citationStyle.BibliographyRuleSet.SubIndexRepeatedMainIndexFontStyle = (FontStyle)subIndexRepeatedMainIndexFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndex = subIndexTextAfterRepeatedMainIndexEditor.Text;
            _citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndexFontStyle = (FontStyle)subIndexTextAfterRepeatedMainIndexFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.SubIndexNumeralSystem = (NumeralSystem)subIndexNumeralSystemEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.SubIndexFontStyle = (FontStyle)subIndexNumeralFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.SubIndexTrailingText = subIndexTrailingTextEditor.Text;
            _citationStyle.BibliographyRuleSet.SubIndexTrailingTextFontStyle = (FontStyle)subIndexTrailingTextFontStyleEditor.SelectedItem;

            // The separator, its font style, and whether it replaces the final character are kept
            // as three separate settings on the bibliography rule set.
            _citationStyle.BibliographyRuleSet.MultipleEntrySeparator = multipleEntrySeparatorEditor.Text;
            _citationStyle.BibliographyRuleSet.MultipleEntrySeparatorFontStyle = (FontStyle)multipleEntrySeparatorFontStyleEditor.SelectedItem;
            _citationStyle.BibliographyRuleSet.MultipleEntrySeparatorReplacesFinalCharacter = multipleEntrySeparatorReplacesFinalCharacterCheckBox.Checked;

            // Composite citation sort: the radio chain below picks the first checked option, and
            // OrderOfAppearance is used when none is checked. This chain offers no descending
            // first-author option.
            CitationStyleSortOption compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;

            if (compositeCitationSortOptionOrderOfAppearanceRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;
            }
            else if (compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
            }
            else if (compositeCitationSortOptionAuthorYearDescendingTitleRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.AuthorThenYearDescendingThenTitle;
            }
            else if (compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle;
            }
            else if (compositeCitationSortOptionCustomRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.Custom;
            }
            else if (compositeCitationSortOptionCustomSortMacroRadioButton.Checked)
            {
                compositeCitationSortOption = CitationStyleSortOption.CustomSortMacro;
            }
            else
            {
                compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;
            }

            // A Custom sort is kept only if the bibliography rule set already has at least one
            // composite sort property; a null or empty collection drops back to OrderOfAppearance.
            if (compositeCitationSortOption == CitationStyleSortOption.Custom)
            {
                if (_citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties == null || !_citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties.Any())
                {
                    compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }

            // A macro sort is kept only if a composite sorting macro exists and has not failed to
            // compile. Only an explicit true counts as failure.
            if (compositeCitationSortOption == CitationStyleSortOption.CustomSortMacro)
            {
                if (_citationStyle.BibliographyRuleSet.CustomCompositeCitationSorting == null ||
                    _citationStyle.BibliographyRuleSet.CustomCompositeCitationSorting
                        .CompilationFailed == true)
                {
                    compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }

            // The option is stored after both downgrade checks, so a Custom or CustomSortMacro
            // value reaching the style always has the properties or macro it relies on.
            _citationStyle.BibliographyRuleSet.CompositeCitationSortOption = compositeCitationSortOption;

            // Re-read straight from the editor, so None is not mapped to InTextCitation here. The
            // outcome is the same either way, because only InTextReferenceNumber changes the
            // default below.
            citationSystem = (CitationSystem)citationSystemEditor.SelectedItem;

            // The bibliography default depends on the citation system: numbered in-text citations
            // list references in order of appearance, and every other system sorts by author, then
            // ascending year, then title.
            CitationStyleSortOption defaultSortOption;

            if (citationSystem == CitationSystem.InTextReferenceNumber)
            {
                defaultSortOption = CitationStyleSortOption.OrderOfAppearance;
            }
            else
            {
                defaultSortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
            }

            // Unlike the other three sort chains, this one offers descending first-author and APA
            // options, and it falls back to the citation-system default when nothing is checked.
            if (bibliographySortOptionOrderOfAppearanceRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.OrderOfAppearance;
            }
            else if (bibliographySortOptionCustomRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.Custom;
            }
            else if (bibliographySortOptionCustomSortMacroRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.CustomSortMacro;
            }
            else if (bibliographySortOptionAuthorYearAscendingTitleRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
            }
            else if (bibliographySortOptionAuthorYearDescendingTitleRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.AuthorThenYearDescendingThenTitle;
            }
            else if (bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle;
            }
            else if (bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle;
            }
            else if (bibliographySortOptionAPARadioButton.Checked)
            {
                bibliographySortOption = CitationStyleSortOption.APA;
            }
            else
            {
                bibliographySortOption = defaultSortOption;
            }


            // A Custom bibliography sort needs at least one entry in SortCustomProperties;
            // otherwise it becomes the default. For example, with InTextReferenceNumber and no
            // custom properties, the stored option is OrderOfAppearance.
            if (bibliographySortOption == CitationStyleSortOption.Custom)
            {
                if (_citationStyle.BibliographyRuleSet.SortCustomProperties == null || !_citationStyle.BibliographyRuleSet.SortCustomProperties.Any())
                {
                    bibliographySortOption = defaultSortOption;
                }
            }

            // A macro bibliography sort needs a CustomSorting macro that did not fail to compile;
            // otherwise it also becomes the citation-system default, not OrderOfAppearance.
            if (bibliographySortOption == CitationStyleSortOption.CustomSortMacro)
            {
                if (_citationStyle.BibliographyRuleSet.CustomSorting == null ||
                    _citationStyle.BibliographyRuleSet.CustomSorting.CompilationFailed == true)
                {
                    bibliographySortOption = defaultSortOption;
                }
            }

            // Stored only after both downgrades, so an unusable custom choice never reaches the
            // style.
            _citationStyle.BibliographyRuleSet.SortOption = bibliographySortOption;

            #endregion

            #region AmbiguityResolving

            // default(AmbiguityResolving) is the zero value, so a style with none of the three
            // boxes checked stores no ambiguity-resolving flags.
            var ambiguityResolvingFlags = default(AmbiguityResolving);

            // Each check box adds one flag independently; any combination of the three can be
            // stored.
            if (addFirstNamesCheckBox.Checked)
                ambiguityResolvingFlags = ambiguityResolvingFlags | AmbiguityResolving.AddFirstNames;

            // The first-name format settings are stored even when AddFirstNames is not checked, so
            // they keep their values if the option is switched back on.
            _citationStyle.AmbiguityResolvingAddFirstNamesFirstNameFormat = (NameFormat)ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SelectedItem;
            _citationStyle.AmbiguityResolvingAddFirstNamesFontStyle = (FontStyle)ambiguityResolvingAddFirstNamesFontStyleEditor.SelectedItem;
            _citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameFormat = (NameFormat)ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SelectedItem;
            _citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameUsage = (MiddleNameUsage)ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SelectedItem;
            _citationStyle.AmbiguityResolvingAddFirstNamesNameOrder = (PersonNameOrder)ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SelectedItem;

            if (addPersonsUntilCitationIsUniqueCheckBox.Checked)
                ambiguityResolvingFlags = ambiguityResolvingFlags | AmbiguityResolving.AddPersonsUntilCitationIsUnique;

            if (addLetterAfterYearCheckBox.Checked)
                ambiguityResolvingFlags = ambiguityResolvingFlags | AmbiguityResolving.AddLetterAfterYear;

            // Stored regardless of whether AddLetterAfterYear is checked.
            _citationStyle.AppendIdentifyingLetterTo = (AppendIdentifyingLetterTo)appendIdentifyingLetterToEditor.SelectedItem;

            // The flags are written in one assignment after all three check boxes have been read.
            _citationStyle.AmbiguityResolving = ambiguityResolvingFlags;
            _citationStyle.AmbiguityResolvingShowAdditionalTemplateOptions = showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Checked;

            #endregion

            #region InTextCitation

            // The in-text and footnote rule sets each keep their own separator and
            // consecutive-author settings, filled from separate editors.
            _citationStyle.InTextCitationRuleSet.MultipleEntrySeparator = inTextCitationsMultipleEntrySeparatorEditor.Text;
            _citationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle = (FontStyle)inTextCitationsMultipleEntrySeparatorFontStyleEditor.SelectedItem;
            _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator = inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor.Text;
            _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle = (FontStyle)inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.SelectedItem;
            _citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsOmitName = inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked;
            _citationStyle.InTextCitationRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations = inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked;

            // In-text sort: unlike the bibliography chain, this chain adds IndexInBibliography,
            // and the fallback for nothing checked is always OrderOfAppearance, regardless of
            // citation system.
            CitationStyleSortOption inTextSortOption = CitationStyleSortOption.OrderOfAppearance;

            if (inTextSortOptionOrderOfAppearanceRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.OrderOfAppearance;
            }
            else if (inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
            }
            else if (inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.AuthorThenYearDescendingThenTitle;
            }
            else if (inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle;
            }
            else if (inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle;
            }
            else if (inTextSortOptionIndexInBibliographyRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.IndexInBibliography;
            }
            else if (inTextSortOptionCustomRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.Custom;
            }
            else if (inTextSortOptionCustomSortMacroRadioButton.Checked)
            {
                inTextSortOption = CitationStyleSortOption.CustomSortMacro;
            }
            else
            {
                inTextSortOption = CitationStyleSortOption.OrderOfAppearance;
            }

            // Same rule as for the composite sort, applied to the in-text rule set's own
            // properties: no custom properties means OrderOfAppearance.
            if (inTextSortOption == CitationStyleSortOption.Custom)
            {
                if (_citationStyle.InTextCitationRuleSet.SortCustomProperties == null || !_citationStyle.InTextCitationRuleSet.SortCustomProperties.Any())
                {
                    inTextSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }

            // A missing in-text sort macro, or one that failed to compile, also falls back to
            // OrderOfAppearance.
            if (inTextSortOption == CitationStyleSortOption.CustomSortMacro)
            {
                if (_citationStyle.InTextCitationRuleSet.CustomSorting == null ||
                    _citationStyle.InTextCitationRuleSet.CustomSorting.CompilationFailed == true)
                {
                    inTextSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }

            _citationStyle.InTextCitationRuleSet.SortOption = inTextSortOption;

            #endregion

            #region Footnote

            // Footnote settings mirror the in-text block above but are written to FootnoteRuleSet
            // from their own editors.
            _citationStyle.FootnoteRuleSet.MultipleEntrySeparator = footnotesMultipleEntrySeparatorEditor.Text;
            _citationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle = (FontStyle)footnotesMultipleEntrySeparatorFontStyleEditor.SelectedItem;
            _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator = footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Text;
            _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle = (FontStyle)footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.SelectedItem;
            _citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsOmitName = footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked;
            _citationStyle.FootnoteRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations = footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked;

            // Footnote sort follows the in-text pattern: first checked option, IndexInBibliography
            // allowed, OrderOfAppearance when nothing is checked.
            CitationStyleSortOption footnoteSortOption = CitationStyleSortOption.OrderOfAppearance;

            if (footnoteSortOptionOrderOfAppearanceRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.OrderOfAppearance;
            }
            else if (footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
            }
            else if (footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.AuthorThenYearDescendingThenTitle;
            }
            else if (footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle;
            }
            else if (footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle;
            }
            else if (footnoteSortOptionIndexInBibliographyRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.IndexInBibliography;
            }
            else if (footnoteSortOptionCustomRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.Custom;
            }
            else if (footnoteSortOptionCustomSortMacroRadioButton.Checked)
            {
                footnoteSortOption = CitationStyleSortOption.CustomSortMacro;
            }
            else
            {
                footnoteSortOption = CitationStyleSortOption.OrderOfAppearance;
            }

            // A Custom footnote sort needs entries in the footnote rule set's
            // SortCustomProperties; otherwise it becomes OrderOfAppearance.
            if (footnoteSortOption == CitationStyleSortOption.Custom)
            {
                if (_citationStyle.FootnoteRuleSet.SortCustomProperties == null || !_citationStyle.FootnoteRuleSet.SortCustomProperties.Any())
                {
                    footnoteSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }

            // A footnote macro sort needs a CustomSorting macro that compiled; otherwise it
            // becomes OrderOfAppearance.
            if (footnoteSortOption == CitationStyleSortOption.CustomSortMacro)
            {
                if (_citationStyle.FootnoteRuleSet.CustomSorting == null ||
                    _citationStyle.FootnoteRuleSet.CustomSorting.CompilationFailed == true)
                {
                    footnoteSortOption = CitationStyleSortOption.OrderOfAppearance;
                }
            }


            _citationStyle.FootnoteRuleSet.SortOption = footnoteSortOption;

            #endregion

            #region CommonInTextAndFootnote

            // Although this region is named for in-text citations and footnotes together, every
            // value in it is written only to InTextCitationRuleSet.
            _citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator = multipleEntryMainIndexSeparatorEditor.Text;
            _citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle = (FontStyle)multipleEntryMainIndexSeparatorFontStyleEditor.SelectedItem;
            _citationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations = rangifyMainIndexNumbersInMultipleCitationCheckBox.Checked;

            // As with the main index minimum length, an indeterminate editor leaves the stored
            // minimum run of consecutive numbers for range collapsing unchanged.
            if (!(rangifyMainIndexNumbersMinConsecutiveNumbersEditor.IsIndeterminate))
                _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers = (int)rangifyMainIndexNumbersMinConsecutiveNumbersEditor.NumericValue;

            _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters = rangifyMainIndexNumbersRangeCharactersEditor.Text;
            _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle = (FontStyle)rangifyMainIndexNumbersRangeCharactersFontStyleEditor.SelectedItem;

            _citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator = multipleEntrySubIndexSeparatorEditor.Text;
            _citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle = (FontStyle)multipleEntrySubIndexSeparatorFontStyleEditor.SelectedItem;
            _citationStyle.InTextCitationRuleSet.RangifySubIndexInMultipleCitations = rangifySubIndexNumbersInMultipleCitationCheckBox.Checked;

            // Sub-index ranges follow the same rule: an indeterminate editor keeps the existing
            // minimum.
            if (!(rangifySubIndexNumbersMinConsecutiveNumbersEditor.IsIndeterminate))
                _citationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers = (int)rangifySubIndexNumbersMinConsecutiveNumbersEditor.NumericValue;

            _citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters = rangifySubIndexNumbersRangeCharactersEditor.Text;
            _citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle = (FontStyle)rangifySubIndexNumbersRangeCharactersFontStyleEditor.SelectedItem;
            // Unboxed from the combo like the other enum settings, so this editor needs a
            // selection.
            _citationStyle.InTextCitationRuleSet.ShowMainIndexNumbersInMultipleCitation = (ShowMainIndexNumbersInMultipleCitation)showMainIndexNumbersOptionsEditor.SelectedItem;
            _citationStyle.InTextCitationRuleSet.SuppressSubIndexNumbersOnFullRange = suppressSubIndexNumbersOnFullRangeCheckBox.Checked;

            #endregion

            #region PrefixesSuffixesAndReplacements

            // Each of the five quotation types gets its own prefix through the dictionary indexer,
            // taken as TaggedText so the editor's markup is kept.
            _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation] =
                standardPrefixInTextDirectQuotationEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[
                QuotationType.IndirectQuotation] = standardPrefixInTextIndirectQuotationEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Summary] =
                standardPrefixInTextSummaryEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Comment] =
                standardPrefixInTextCommentEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.QuickReference] =
                standardPrefixInTextQuickReferenceEditor.TaggedText;

            // Suffixes for the same five quotation types, in-text variant.
            _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.DirectQuotation] =
                standardSuffixInTextDirectQuotationEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[
                QuotationType.IndirectQuotation] = standardSuffixInTextIndirectQuotationEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.Summary] =
                standardSuffixInTextSummaryEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.Comment] =
                standardSuffixInTextCommentEditor.TaggedText;
            _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType.QuickReference] =
                standardSuffixInTextQuickReferenceEditor.TaggedText;

            // Footnote prefixes are set separately, so in-text and footnote citations can use
            // different prefixes for the same quotation type.
            _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation] =
                standardPrefixFootnoteDirectQuotationEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[
                QuotationType.IndirectQuotation] = standardPrefixFootnoteIndirectQuotationEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Summary] =
                standardPrefixFootnoteSummaryEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Comment] =
                standardPrefixFootnoteCommentEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.QuickReference] =
                standardPrefixFootnoteQuickReferenceEditor.TaggedText;

            // Footnote suffixes for the same five quotation types.
            _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.DirectQuotation] =
                standardSuffixFootnoteDirectQuotationEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[
                QuotationType.IndirectQuotation] = standardSuffixFootnoteIndirectQuotationEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.Summary] =
                standardSuffixFootnoteSummaryEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.Comment] =
                standardSuffixFootnoteCommentEditor.TaggedText;
            _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType.QuickReference] =
                standardSuffixFootnoteQuickReferenceEditor.TaggedText;

            // No replacement rows stores an empty string, which also keeps the Substring(1) below
            // from running on an empty builder.
            if (!_replacementProxies.Any())
            {
                _citationStyle.Replacements = string.Empty;
            }
            else
            {
                var msg = new StringBuilder();

                foreach (var proxy in _replacementProxies)
                {
                    // Each row adds a leading pipe, then find text, pipe, replacement text, giving
                    // one flat pipe-separated list of alternating find and replace values.
                    msg.Append($"|{proxy.FindText}|{proxy.ReplacementText}");
                }

                // Drops only the first leading pipe. For example, rows (a, b) and (c, d) build
                // "|a|b|c|d", and "a|b|c|d" is stored.
                _citationStyle.Replacements = msg.ToString().Substring(1);
            }


            // Capitalization applies to the whole style; the automatic dot setting applies only to
            // footnotes.
            _citationStyle.AutoFirstLetterCapitalization =
                (AutoFirstLetterCapitalization)autoFirstLetterCapitalizationEditor.SelectedItem;
            _citationStyle.FootnoteRuleSet.AutoDotAfterReferencesAtEndOfFootnotes =
                autoDotAfterReferencesAtEndOfFootnotesCheckBox.Checked;

            #endregion

            // Plain text fields are copied as typed, without trimming or checks for empty values.
            _citationStyle.Abbreviations = abbreviationsEditor.Text;
            _citationStyle.BasedOnStyleName = basedOnStyleNameEditor.Text;
            _citationStyle.BuiltIn = builtInCheckBox.Checked;
            // The style's Name comes from the internal name editor, not from any display-name
            // field.
            _citationStyle.Name = internalNameEditor.Text;

            // Only text that parses as an int updates ContentVersion. For example, "12" stores 12,
            // while an empty or non-numeric entry keeps the previous version.
            if (int.TryParse(contentVersionEditor.Text, out int contentVersion))
            {
                _citationStyle.ContentVersion = contentVersion;
            }

            _citationStyle.Keywords = keywordsEditor.Text;
            // No path shown returns false; every normalization above adjusts a value instead of
            // rejecting the input.
            return true;
        }

    }
}
