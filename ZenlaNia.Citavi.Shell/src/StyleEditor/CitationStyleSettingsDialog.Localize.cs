/*
 * Sets the culture-specific captions of the citation style settings dialog. The navigation buttons
 * come first, then each page in turn: its tab, title label, field labels and drop-down editors.
 * The method ends by calling the base form's Localize. Page title labels copy the navigation
 * button text that has just been assigned, so the navigation block has to stay ahead of them. Most
 * drop-down editors are rebuilt from an enum in the dialog culture; their current selection is
 * read into the shared local value first and written back afterwards, with a fixed default when
 * nothing was selected. The concentration area tree is cleared and rebuilt in localized
 * alphabetical order, and its check marks come from the style held in _citationStyle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// Represents the settings dialog for editing citation styles, containing all the controls and event handlers
    /// needed to modify style properties.
    /// </summary>
    public partial class CitationStyleSettingsDialog : FormBase
    {
        /// <summary>
        /// Localizes all text elements in the dialog.
        /// </summary>
        public override void Localize()
        {
            // This is one scratch slot reused by the editor blocks below. Each block reads an
            // editor's SelectedItem into it, rebuilds or localizes that editor, and then tests the
            // slot for null to choose between the earlier choice and a fixed default. Every block
            // assigns it before reading it, so no selection carries over from one editor to the
            // next.
            object value;
            // UICulture is read once here, and this same culture object is passed to most enum
            // lookups, resource helpers and editor localization calls below. That keeps them
            // resolving against one culture for the whole pass.
            var culture = UICulture;
            // This is the caption fallback for the thirteen font style editors below whenever one
            // of them has no selection. Reading it once keeps all those overrides in step.
            var defaultFontStyle = Citations.CitationStyle.DefaultFontStyle;

            #region Navigation

            // These captions are read back further down as the title label text of the help text,
            // classification, bibliography, ambiguous references, multiple references, quotation
            // affixes, replacements and technical information pages. They must therefore be
            // assigned before any of those pages is handled. Moving this block lower would leave
            // those title labels with stale text.
            citationClassNumberReferencesNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_citationClassNumberReferencesNavigationButton;
            citationClassTextReferencesNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_citationClassTextReferencesNavigationButton;
            helpTextNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_helpTextNavigationButton;
            classificationNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_classificationNavigationButton;
            bibliographyNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyNavigationButton;
            ambiguousReferencesNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguousReferencesNavigationButton;
            multipleReferencesNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_multipleReferencesNavigationButton;
            quotationAffixesNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_quotationAffixesNavigationButton;
            replacementsNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_replacementsNavigationButton;
            technicalInformationNavigationButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_technicalInformationNavigationButton;

            #endregion

            // The dialog, the active culture and the OK and cancel buttons are handed to the
            // shared LocalizationSupport helper. Those two buttons are the only controls passed
            // explicitly; the tab and label captions around them are set one by one in this
            // method.
            LocalizationSupport.LocalizeControls(this, culture, new Control[]
            {
                okButton,
                cancelledButton
            });

            #region Help text

            // The tab caption takes the navigation button's resource string directly, while the
            // title label below copies the button's Text assigned above. Both therefore end up
            // showing the same string.
            TabHelpText.Text = Resources.StyleEditor.CitationStyleSettingsDialog_helpTextNavigationButton;
            helpTextTitleLabel.Text = helpTextNavigationButton.Text;

            #endregion

            #region Classification

            // This follows the same pattern as the help text page: the tab caption comes straight
            // from the resource, and the title label copies the navigation button text localized
            // at the top.
            TabClassification.Text = Resources.StyleEditor.CitationStyleSettingsDialog_classificationNavigationButton;
            classificationTitleLabel.Text = classificationNavigationButton.Text;

            #region Culture

            cultureLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_cultureLabel;

            // The culture editor's current selection is kept if it is a CultureInfo. When nothing
            // is selected, or the item is of another type, the 'as' cast yields null and the UI
            // culture from the engine's general settings is preselected instead.
            var selectedCulture = cultureEditor.SelectedItem as CultureInfo ?? Program.Engine.Settings.General.UICulture;
            // The language list is rebuilt from GetLanguageHelpers and assigned as an array,
            // replacing the previous items. That is why the selection was saved first and is
            // reassigned immediately after.
            List<ComboBoxHelper> languageHelpers = GetLanguageHelpers();
            cultureEditor.ListItems = languageHelpers.ToArray();
            cultureEditor.SelectedItem = selectedCulture;

            #endregion

            #region Citation system

            citationSystemLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_citationSystemLabel;

            // Casting through CitationSystem? unboxes a selected enum value, or gives null when
            // nothing is selected or the item is of another type. In the null case the editor
            // falls back to InTextCitation.
            var citationSystemSelectedItem = citationSystemEditor.SelectedItem as CitationSystem? ?? CitationSystem.InTextCitation;

            // The list is regenerated from the CitationSystem enum in the dialog culture, with
            // CitationSystem.None and CitationSystem.Other passed as trailing arguments. The value
            // read above is then selected again so the user's choice survives the rebuild.
            citationSystemEditor.SetListItemsFromEnum(typeof(CitationSystem), false, culture, CitationSystem.None, CitationSystem.Other);
            citationSystemEditor.SelectedItem = citationSystemSelectedItem;

            #endregion

            #region Concentration area

            concentrationAreaLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_concentrationAreaLabel;

            // The mask starts from None, and each checked node's value is merged in with a bitwise
            // OR.
            var concentrationArea = ConcentrationArea.None;

            // This walks the tree as it stood before the rebuild below. Each node key is an enum
            // member name (see the Add call further down), so ParseEnum turns it back into a
            // ConcentrationArea value. For example, two checked nodes whose values are the flags 1
            // and 4 leave the mask at 5.
            foreach (UltraTreeNode ultraTreeNode in concentrationAreaTree.Nodes)
            {
                if (ultraTreeNode.CheckedState == CheckState.Checked)
                {
                    // Find all designated concentration areas
                    var concentrationAreaValue = StringUtility.ParseEnum<ConcentrationArea>(ultraTreeNode.Key);
                    concentrationArea |= concentrationAreaValue;
                }
            }

            // Each entry pairs an enum value with its localized display name from
            // ResourceHelper.GetEnumName. This lets the list be sorted by what the user reads
            // while the tree still keys each node by the value.
            var localizedConcentrationAreas = new List<Tuple<ConcentrationArea, string>>();
            // Law and None are skipped, so neither gets a tree node. Every other member returned
            // by Enum.GetValues, including any combined member the enum declares, becomes its own
            // node.
            var ignoredConcentrationAreas = new Enum[] {ConcentrationArea.Law, ConcentrationArea.None};
            foreach (Enum enumValue in Enum.GetValues(typeof(ConcentrationArea)))
            {
                // Enum.Equals compares both type and value, so a ConcentrationArea member matches
                // only the identical member in the ignore array.
                if (ignoredConcentrationAreas != null && ignoredConcentrationAreas.Any(item => item.Equals(enumValue)))
                    continue;

                // The boxed Enum from GetValues is cast back to ConcentrationArea for the tuple.
                // The display name is resolved in the dialog culture, so the same value can
                // produce different text in different languages.
                localizedConcentrationAreas.Add(new Tuple<ConcentrationArea, string>((ConcentrationArea)enumValue, ResourceHelper.GetEnumName(enumValue, culture)));
            }

            // Sorting uses the localized name in Item2 with the default string comparer, so node
            // order follows the dialog language rather than enum declaration order. The query is
            // deferred and only runs when the foreach below enumerates it.
            var sortedLocalizedConcentrationAreas = from c in localizedConcentrationAreas
                                                    orderby c.Item2
                                                    select c;

            // Clearing first lets this method run more than once without adding a second copy of
            // each node. Check states are not carried across the clear; they are recomputed from
            // the style below.
            concentrationAreaTree.Nodes.Clear();
            foreach (Tuple<ConcentrationArea, string> localizedConcentrationArea in sortedLocalizedConcentrationAreas)
            {
                // The key is the member name produced by ToString, and the visible text is the
                // localized name. ParseEnum reads the key back in the loop above on a later call,
                // so key format and parsing must stay in step.
                UltraTreeNode node = concentrationAreaTree.Nodes.Add(localizedConcentrationArea.Item1.ToString(), localizedConcentrationArea.Item2);

                // A node is checked only when every bit of its value is present in the style's
                // mask. For a style mask of 5, nodes with values 1, 4 or 5 are checked, while a
                // node with 2 stays clear, and so does a combined value 3, because 5 AND 3 gives
                // 1, not 3.
                if ((_citationStyle.ConcentrationArea & localizedConcentrationArea.Item1) == localizedConcentrationArea.Item1)
                {
                    node.CheckedState = CheckState.Checked;
                }
            }

            #endregion

            #endregion

            #region Bibliography

            #region Bibliography general

            // The bibliography page opens the same way as the earlier pages: the tab caption comes
            // from the navigation resource, and the title label copies the button text. The
            // general section's checkbox and label captions follow.
            TabBibliography.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyNavigationButton;
            bibliographyTextTitleLabel.Text = bibliographyNavigationButton.Text;
            bibliographyGeneralTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyGeneralTitleLabel;
            suppressBibliographyCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_suppressBibliographyCheckBox;
            finalCharacterLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_finalCharacterLabel;
            insertBibliographyHeadingCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_insertBibliographyHeadingCheckBox;
            bibliographyHeadingLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyHeadingLabel;
            autoIncludeParentReferencesCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_autoIncludeParentReferencesCheckBox;
            autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox;
            hangingIndentationLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_hangingIndentationLabel;
            spacingAfterLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_spacingAfterLabel;

            #endregion

            #region Bibliography reference numbers

            // This heading sits above the main index settings. Those settings pair plain text
            // labels with font style editors and a numeral system drop-down, each localized in
            // turn below.
            bibliographyReferenceNumbersTabReferenceNumbersLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyReferenceNumbersTabReferenceNumbersLabel;

            #region Main index

            mainIndexLeadingTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexLeadingTextLabel;

            // Localize the input fields of the font style editor
            mainIndexLeadingTextFontStyleEditor.Localize(culture);

            // Override the localized text because we want to use the default font style, not the regular font style
            value = mainIndexLeadingTextFontStyleEditor.SelectedItem;
            // With no selection, the caption shows the name of CitationStyle.DefaultFontStyle.
            // Otherwise the selected item is cast to FontStyle, so a non-null item of another type
            // would throw InvalidCastException here. The same null-or-cast rule repeats for each
            // font style editor further down.
            mainIndexLeadingTextFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            mainIndexNumberFontStyleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexNumberFontStyleLabel;

            // The numeral system choice is read before SetListItemsFromEnum rebuilds the list and
            // is then written back, falling back to NumeralSystem.Arabic when empty. Text is
            // derived from the same choice in the dialog culture, so caption and selection agree.
            value = mainIndexNumberNumeralSystemEditor.SelectedItem;
            mainIndexNumberNumeralSystemEditor.SetListItemsFromEnum(typeof(NumeralSystem), false, culture);
            mainIndexNumberNumeralSystemEditor.SelectedItem = value == null ? NumeralSystem.Arabic : value;
            mainIndexNumberNumeralSystemEditor.Text = value == null ? ResourceHelper.GetEnumName(NumeralSystem.Arabic, culture) : ResourceHelper.GetEnumName((NumeralSystem)value, culture);

            // Localize the input fields of the font style editor
            mainIndexNumberFontStyleEditor.Localize(culture);

            // Override the localized text because we want to use the default font style, not the regular font style
            value = mainIndexNumberFontStyleEditor.SelectedItem;
            // This is the font style of the main index number itself, handled with the same null
            // fallback to the default font style as the leading text editor above.
            mainIndexNumberFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            mainIndexTrailingTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexTrailingTextLabel;

            // Localize the input fields of the font style editor
            mainIndexTrailingTextFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = mainIndexTrailingTextFontStyleEditor.SelectedItem;
            // This is the trailing text editor, with the same read-then-override sequence. Its
            // caption shows either the selected FontStyle name or the default font style name.
            mainIndexTrailingTextFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            // These captions cover the separating text, the minimum length and the fill character
            // used for the main index. They are plain resource strings with no editor state to
            // restore.
            mainIndexSegregatingTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexSegregatingTextLabel;
            mainIndexMinimumLengthLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexMinimumLengthLabel;
            mainIndexFillMinimumLengthWithLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexFillMinimumLengthWithLabel;

            #endregion

            #endregion

            #region Bibliography tab list format

            // These are the list format page captions: the three radio buttons for none, unordered
            // and ordered list, plus the customize button.
            bibliographyTabListFormatTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyTabListFormatTitleLabel;
            listFormatNoneRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_listFormatNoneRadioButton;
            listFormatUnorderedListRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_listFormatUnorderedListRadioButton;
            listFormatOrderedListRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_listFormatOrderedListRadioButton;
            customizeListFormatButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_customizeListFormatButton;

            #endregion

            #region Bibliography reference numbers tab multiple citations

            // Captions for merging references from multiple citations into one composite citation
            // come in checkbox and explanatory label pairs. The sub index formatting group then
            // follows with its own font style editors.
            bibliographyReferenceNumbersTabMultipleCitationsTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyReferenceNumbersTabMultipleCitationsTitleLabel;
            mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox;
            mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mergeReferencesFromMultipleCitationsInCompositeCitationLabel;
            optionMergeAllReferencesFromMultipleCitationsCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_optionMergeAllReferencesFromMultipleCitationsCheckBox;
            optionMergeAllReferencesFromMultipleCitationsLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_optionMergeAllReferencesFromMultipleCitationsLabel;
            optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox;
            optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_optionMergeNonRecurringReferencesFromMultipleCitationsLabel;
            formatSubIndexAsFollowsGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_formatSubIndexAsFollowsGroupBox;
            subIndexLeadingTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexLeadingTextLabel;

            // Localize the input fields of the font style editor
            subIndexLeadingTextFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = subIndexLeadingTextFontStyleEditor.SelectedItem;
            // This is the sub index leading text. Like the main index editors, a missing selection
            // shows the default font style name rather than whatever the editor's own Localize
            // wrote.
            subIndexLeadingTextFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            // The resource key ends in RepeatMainIndexCheckBox even though the control is named
            // subIndexHasRepeatedMainIndexCheckBox. Search by the key name when changing this
            // string.
            subIndexHasRepeatedMainIndexCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexRepeatMainIndexCheckBox;

            // Localize the input fields of the font style editor
            subIndexRepeatedMainIndexFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = subIndexRepeatedMainIndexFontStyleEditor.SelectedItem;
            // This is the font style for the repeated main index inside a sub index entry, with
            // the same null-to-default caption rule.
            subIndexRepeatedMainIndexFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            subIndexTextAfterRepeatedMainIndexLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexTextAfterRepeatedMainIndexLabel;

            // Localize the input fields of the font style editor
            subIndexTextAfterRepeatedMainIndexFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = subIndexTextAfterRepeatedMainIndexFontStyleEditor.SelectedItem;
            // This is the font style for text that follows the repeated main index, handled like
            // the other font style editors.
            subIndexTextAfterRepeatedMainIndexFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            subIndexNumeralTypeLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexNumeralTypeLabel;

            // The sub index numeral system falls back to NumeralSystem.Citavi, not to Arabic as
            // the main index does. Both SelectedItem and Text are derived from the same
            // conditional expression, so the caption always names the selected value.
            value = subIndexNumeralSystemEditor.SelectedItem;
            subIndexNumeralSystemEditor.SetListItemsFromEnum(typeof(NumeralSystem), false);
            subIndexNumeralSystemEditor.SelectedItem = value != null ? (NumeralSystem)value : NumeralSystem.Citavi;
            subIndexNumeralSystemEditor.Text = ResourceHelper.GetEnumName(value != null ? (NumeralSystem)value : NumeralSystem.Citavi, culture);

            // Localize the input fields of the font style editor
            subIndexNumeralFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = subIndexNumeralFontStyleEditor.SelectedItem;
            // This is the font style of the sub index numeral, with a null selection again shown
            // as the default font style name.
            subIndexNumeralFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            subIndexTrailingTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexTrailingTextLabel;

            // Localize the input fields of the font style editor
            subIndexTrailingTextFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = subIndexTrailingTextFontStyleEditor.SelectedItem;
            // This is the last sub index font style editor, for the trailing text, with the same
            // read-then-override sequence.
            subIndexTrailingTextFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            // These are the composite citation separator and sorting captions. The separator
            // checkbox caption describes whether the multiple entry separator takes the place of
            // the final character.
            compositeCitationSeparatingTextGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_compositeCitationSeparatingTextGroupBox;
            multipleEntrySeparatorReplacesFinalCharacterCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_multipleEntrySeparatorReplacesFinalCharacterCheckBox;
            compositeCitationSortingGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_compositeCitationSortingGroupBox;
            bibliographyTabSortTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyTabSortTitleLabel;
            // The sort option resource strings are shared: the bibliography, composite citation,
            // in-text and footnote radio button groups all read the same keys. Editing one string
            // therefore changes that option's caption in every group that uses it.
            bibliographySortOptionAuthorYearAscendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearAscendingTitle;
            bibliographySortOptionAuthorYearDescendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearDescendingTitle;
            bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearAscendingTitle;
            bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearDescendingTitle;
            bibliographySortOptionAPARadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_APA;
            bibliographySortOptionOrderOfAppearanceRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_OrderOfAppearance;
            bibliographySortOptionCustomRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_Custom;
            bibliographyCustomizeSortButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortButton;
            bibliographySortOptionCustomSortMacroRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
            bibliographyCustomizeSortMacroButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortMacroButton;
            compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearAscendingTitle;
            compositeCitationSortOptionAuthorYearDescendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearDescendingTitle;
            compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearAscendingTitle;
            compositeCitationSortOptionFirstAuthorYearDescendingTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearDescendingTitle;
            compositeCitationSortOptionOrderOfAppearanceRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_OrderOfAppearance;
            compositeCitationSortOptionCustomRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_Custom;
            // The composite citation customize buttons reuse the bibliography button resources, so
            // both pages show identical button text.
            compositeCitationCustomizeSortButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortButton;
            compositeCitationSortOptionCustomSortMacroRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
            compositeCitationCustomizeSortMacroButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortMacroButton;
            // Both sort macro buttons, for composite citations and for the bibliography, take
            // their caption from one shared resource string.
            compositeCitationCustomizeSortMacroBackOfficeButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_sortMacroFromCitaviServerButton;
            bibliographyCustomizeSortMacroBackOfficeButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_sortMacroFromCitaviServerButton;

            #endregion

            #region Ambiguous references

            // The ambiguous references page starts with the usual tab and title pair. Its title
            // label copies the navigation button text assigned at the top.
            TabAmbiguousReferences.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguousReferencesNavigationButton;
            ambiguousReferencesTitleLabel.Text = ambiguousReferencesNavigationButton.Text;
            ambiguityInformationLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityInformationLabel;
            addFirstNamesCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_addFirstNamesCheckBox;
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityResolvingAddFirstNamesPersonNameOrderLabel;

            // The person name order list is rebuilt with PersonNameOrder.Any passed as a trailing
            // argument, in the same way None and Other were passed for the citation system. An
            // empty selection falls back to FirstNameLastName for both the selection and the
            // caption.
            value = ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SelectedItem;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder), false, culture, PersonNameOrder.Any);
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SelectedItem = value == null ? PersonNameOrder.FirstNameLastName : (PersonNameOrder)value;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Text = value == null ? ResourceHelper.GetEnumName(PersonNameOrder.FirstNameLastName, culture) : ResourceHelper.GetEnumName((PersonNameOrder)value, culture);

            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityResolvingAddFirstNamesFirstNameFormatLabel;

            // The first name format is restored from its own earlier selection, or defaults to
            // NameFormat.Full. The middle name format editor below repeats this with its own read,
            // so neither editor's value affects the other.
            value = ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SelectedItem;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, culture);
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SelectedItem = value == null ? NameFormat.Full : (NameFormat)value;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Text = value == null ? ResourceHelper.GetEnumName(NameFormat.Full, culture) : ResourceHelper.GetEnumName((NameFormat)value, culture);

            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityResolvingAddFirstNamesMiddleNameFormatLabel;

            // The middle name format uses the same NameFormat enum and the same Full default as
            // the first name format. It is read and restored separately.
            value = ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SelectedItem;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, culture);
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SelectedItem = value == null ? NameFormat.Full : (NameFormat)value;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Text = value == null ? ResourceHelper.GetEnumName(NameFormat.Full, culture) : ResourceHelper.GetEnumName((NameFormat)value, culture);

            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityResolvingAddFirstNamesMiddleNameUsageLabel;

            // Middle name usage falls back to MiddleNameUsage.All when nothing was selected before
            // the list was rebuilt.
            value = ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SelectedItem;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage), false, culture);
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SelectedItem = value == null ? MiddleNameUsage.All : (MiddleNameUsage)value;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Text = value == null ? ResourceHelper.GetEnumName(MiddleNameUsage.All, culture) : ResourceHelper.GetEnumName((MiddleNameUsage)value, culture);

            ambiguityResolvingAddFirstNamesFontStyleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ambiguityResolvingAddFirstNamesFontStyleLabel;

            // Localize the input fields of the font style editor
            ambiguityResolvingAddFirstNamesFontStyleEditor.Localize(culture);

            // Override the localized text because we want to use the default font style, not the regular font style
            value = ambiguityResolvingAddFirstNamesFontStyleEditor.SelectedItem;
            // This is the font style applied to first names added to resolve ambiguity. A missing
            // selection shows the default font style name.
            ambiguityResolvingAddFirstNamesFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            addPersonsUntilCitationIsUniqueCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_addPersonsUntilCitationIsUniqueCheckBox;
            addLetterAfterYearCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_addLetterAfterYearCheckBox;
            appendIdentifyingLetterToLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_appendIdentifyingLetterToLabel;
            // The identifying letter target falls back to AppendIdentifyingLetterTo.Year. Here the
            // earlier selection is reassigned as the stored object, while the caption casts it to
            // the enum type to look up its name.
            value = appendIdentifyingLetterToEditor.SelectedItem;
            appendIdentifyingLetterToEditor.SetListItemsFromEnum(typeof(AppendIdentifyingLetterTo), false, culture);
            appendIdentifyingLetterToEditor.SelectedItem = value == null ? AppendIdentifyingLetterTo.Year : value;
            appendIdentifyingLetterToEditor.Text = value == null ? ResourceHelper.GetEnumName(AppendIdentifyingLetterTo.Year, culture) : ResourceHelper.GetEnumName((AppendIdentifyingLetterTo)value, culture);
            showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_showAdditionalOptionsForAmbiguityResolving;

            #endregion

            #region Multiple references

            // On this page the title label is assigned before the tab caption. The order does not
            // matter here, because both read values that are already final.
            multipleReferencesTitleLabel.Text = multipleReferencesNavigationButton.Text;
            TabMultipleReferences.Text = Resources.StyleEditor.CitationStyleSettingsDialog_multipleReferencesNavigationButton;
            // The in-text captions cover the separator, consecutive authors handling and sort
            // options for several references in one citation. The footnote captions further down
            // mirror this structure.
            inTextCitationsMultipleEntryTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntryTitleLabel;
            inTextCitationsMultipleEntrySeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntrySeparatorLabel;
            inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox;
            inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorLabel;
            inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox;
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox;
            inTextCitationsMultipleEntrySortGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntrySortGroupBox;
            inTextSortOptionOrderOfAppearanceRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_OrderOfAppearance;
            inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearAscendingTitle;
            inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearDescendingTitle;
            inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearAscendingTitle;
            inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearDescendingTitle;
            // Index in bibliography is offered as a sort option for in-text and footnote multiple
            // entries. It is not offered in the bibliography or composite citation sort groups
            // above.
            inTextSortOptionIndexInBibliographyRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_IndexInBibliography;
            inTextSortOptionCustomRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_Custom;
            inTextSortOptionCustomSortMacroRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
            inTextCitationsMultipleEntryCustomizeSortMacroButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortMacroButton;
            inTextCitationsMultipleEntryCustomizeSortButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortButton;
            // This footnote block repeats the in-text block's structure with footnote-specific
            // resources for titles, separators and the consecutive authors group. The sort radio
            // buttons use the shared sort option keys.
            footnotesMultipleEntryTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntryTitleLabel;
            footnotesMultipleEntrySeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntrySeparatorLabel;
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntryConsecutiveAuthorsGroupBox;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel;
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox;
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox;
            footnotesMultipleEntrySortGroupBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntrySortGroupBox;
            footnoteSortOptionOrderOfAppearanceRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_OrderOfAppearance;
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearAscendingTitle;
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_AuthorYearDescendingTitle;
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearAscendingTitle;
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_FirstAuthorYearDescendingTitle;
            footnoteSortOptionIndexInBibliographyRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_IndexInBibliography;
            footnoteSortOptionCustomRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_Custom;
            footnoteSortOptionCustomSortMacroRadioButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
            footnotesMultipleEntryCustomizeSortMacroButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortMacroButton;
            footnotesMultipleEntryCustomizeSortButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_bibliographyCustomizeSortButton;
            // These captions cover how index numbers appear in citations that hold several
            // references: separators, rangifying and display options for main and sub indexes.
            indexNumberDefinitionInTextLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_indexNumberDefinitionInTextLabel;
            mainIndexNumbersInMultipleCitationsLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexNumbersInMultipleCitationsLabel;
            inTextMultipleCitationsMainIndexSeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextMultipleCitationsMainIndexSeparatorLabel;

            // Localize the input fields of the font style editor
            multipleEntryMainIndexSeparatorFontStyleEditor.Localize(culture);

            // Override the localized text because we want to use the default font style, not the regular font style
            value = multipleEntryMainIndexSeparatorFontStyleEditor.SelectedItem;
            // This is the font style for the separator between main index numbers, with a null
            // selection shown as the default font style name.
            multipleEntryMainIndexSeparatorFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            // Rangify captions describe collapsing consecutive main index numbers, with a label
            // for the minimum count of consecutive numbers and one for the range characters.
            rangifyMainIndexNumbersInMultipleCitationCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifyMainIndexNumbersInMultipleCitationCheckBox;
            rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifyMainIndexNumbersMinConsecutiveNumbersLabel;
            rangifyMainIndexNunbersRangeCharactersLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifyMainIndexNunbersRangeCharactersLabel;

            // Localize the input fields of the font style editor
            rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Localize(culture);

            // Override the localized text because we want to use the default font style, not the regular font style
            value = rangifyMainIndexNumbersRangeCharactersFontStyleEditor.SelectedItem;
            // This is the font style for the range characters placed between main index numbers,
            // under the same null fallback rule.
            rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            subIndexNumbersInMultipleCitationsLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_subIndexNumbersInMultipleCitationsLabel;
            inTextMultipleCitationsSubIndexSeparatorLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextMultipleCitationsSubIndexSeparatorLabel;

            // Localize the input fields of the font style editor
            multipleEntrySubIndexSeparatorFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = multipleEntrySubIndexSeparatorFontStyleEditor.SelectedItem;
            // This is the separator font style between sub index numbers, handled like its main
            // index counterpart.
            multipleEntrySubIndexSeparatorFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            rangifySubIndexNumbersInMultipleCitationCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifySubIndexNumbersInMultipleCitationCheckBox;
            rangifySubIndexNumbersMinConsecutiveNumbersLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifySubIndexNumbersMinConsecutiveNumbersLabel;
            rangifySubIndexNunbersRangeCharactersLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifySubIndexNunbersRangeCharactersLabel;

            // Localize the input fields of the font style editor
            rangifySubIndexNumbersRangeCharactersFontStyleEditor.Localize();

            // Override the localized text because we want to use the default font style, not the regular font style
            value = rangifySubIndexNumbersRangeCharactersFontStyleEditor.SelectedItem;
            // This is the font style of the range characters for sub index numbers, with the same
            // read-then-override sequence.
            rangifySubIndexNumbersRangeCharactersFontStyleEditor.Text = value == null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)value, culture);

            // The main index display option list is rebuilt in the dialog culture and falls back
            // to ShowMainIndexNumbersInMultipleCitation.AllEntries when empty.
            showMainIndexNumbersOptionsLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_showMainIndexNumbersOptionsLabel;
            value = showMainIndexNumbersOptionsEditor.SelectedItem;
            showMainIndexNumbersOptionsEditor.SetListItemsFromEnum(typeof(ShowMainIndexNumbersInMultipleCitation), false, culture);
            showMainIndexNumbersOptionsEditor.SelectedItem = value == null ? ShowMainIndexNumbersInMultipleCitation.AllEntries : (ShowMainIndexNumbersInMultipleCitation)value;
            showMainIndexNumbersOptionsEditor.Text = value == null ? ResourceHelper.GetEnumName(ShowMainIndexNumbersInMultipleCitation.AllEntries, culture) : ResourceHelper.GetEnumName((ShowMainIndexNumbersInMultipleCitation)value, culture);
            suppressSubIndexNumbersOnFullRangeCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_suppressSubIndexNumbersOnFullRangeCheckBox;
            rangifyIndexNumbersDisclaimerLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_rangifyIndexNumbersDisclaimerLabel;
            multipleReferencesIndexNumbersMiscellaneousLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_multipleReferencesIndexNumbersMiscellaneousLabel;

            #endregion

            #region Quotation affixes

            // The quotation affixes page copies its title from the navigation button and takes its
            // tab caption from the navigation resource.
            quotationAffixesTitleLabel.Text = quotationAffixesNavigationButton.Text;
            TabQuotationAffixes.Text = Resources.StyleEditor.CitationStyleSettingsDialog_quotationAffixesNavigationButton;
            // The in-text and footnote section labels on this page reuse the multiple entry title
            // resources from the multiple references page.
            inTextQuotationAffixesLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_inTextCitationsMultipleEntryTitleLabel;

            // Quotation type labels are looked up in the Enums resource manager under a key built
            // from the enum type name and member name. For QuotationType.DirectQuotation the key
            // becomes "QuotationType_DirectQuotation". Each looked-up text is then passed through
            // AppendColon with a null culture argument.
            var quotationTypeEnumName = typeof(QuotationType).Name;
            var inTextDirectQuotationLabelText = ResourceHelper.AppendColon(Enums.ResourceManager.GetString(string.Format("{0}_{1}", quotationTypeEnumName, QuotationType.DirectQuotation), culture), null);
            var inTextIndirectQuotationLabelText = ResourceHelper.AppendColon(Enums.ResourceManager.GetString(string.Format("{0}_{1}", quotationTypeEnumName, QuotationType.IndirectQuotation), culture), null);
            var inTextSummaryLabelText = ResourceHelper.AppendColon(Enums.ResourceManager.GetString(string.Format("{0}_{1}", quotationTypeEnumName, QuotationType.Summary), culture), null);
            var inTextCommentLabelText = ResourceHelper.AppendColon(Enums.ResourceManager.GetString(string.Format("{0}_{1}", quotationTypeEnumName, QuotationType.Comment), culture), null);
            var inTextQuickReferenceLabelText = ResourceHelper.AppendColon(Enums.ResourceManager.GetString(string.Format("{0}_{1}", quotationTypeEnumName, QuotationType.QuickReference), culture), null);

            // The five texts computed above are spread over twenty labels: prefix and suffix
            // columns, each for in-text citations and for footnotes. Computing them once keeps all
            // four columns identical.
            standardPrefixInTextTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_standardPrefixInTextTitleLabel;
            standardPrefixInTextDirectQuotationLabel.Text = inTextDirectQuotationLabelText;
            standardPrefixInTextIndirectQuotationLabel.Text = inTextIndirectQuotationLabelText;
            standardPrefixInTextSummaryLabel.Text = inTextSummaryLabelText;
            standardPrefixInTextCommentLabel.Text = inTextCommentLabelText;
            standardPrefixInTextQuickReferenceLabel.Text = inTextQuickReferenceLabelText;

            standardSuffixInTextTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_standardSuffixInTextTitleLabel;
            standardSuffixInTextDirectQuotationLabel.Text = inTextDirectQuotationLabelText;
            standardSuffixInTextIndirectQuotationLabel.Text = inTextIndirectQuotationLabelText;
            standardSuffixInTextSummaryLabel.Text = inTextSummaryLabelText;
            standardSuffixInTextCommentLabel.Text = inTextCommentLabelText;
            standardSuffixInTextQuickReferenceLabel.Text = inTextQuickReferenceLabelText;

            // The footnote column headings reuse the in-text prefix and suffix title resources
            // together with the same five quotation type texts.
            footnotesQuotationAffixesLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_footnotesMultipleEntryTitleLabel;

            // Prefix
            standardPrefixFootnoteTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_standardPrefixInTextTitleLabel;
            standardPrefixFootnoteDirectQuotationLabel.Text = inTextDirectQuotationLabelText;
            standardPrefixFootnoteIndirectQuotationLabel.Text = inTextIndirectQuotationLabelText;
            standardPrefixFootnoteSummaryLabel.Text = inTextSummaryLabelText;
            standardPrefixFootnoteCommentLabel.Text = inTextCommentLabelText;
            standardPrefixFootnoteQuickReferenceLabel.Text = inTextQuickReferenceLabelText;

            // Suffix
            standardSuffixFootnoteTitleLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_standardSuffixInTextTitleLabel;
            standardSuffixFootnoteDirectQuotationLabel.Text = inTextDirectQuotationLabelText;
            standardSuffixFootnoteIndirectQuotationLabel.Text = inTextIndirectQuotationLabelText;
            standardSuffixFootnoteSummaryLabel.Text = inTextSummaryLabelText;
            standardSuffixFootnoteCommentLabel.Text = inTextCommentLabelText;
            standardSuffixFootnoteQuickReferenceLabel.Text = inTextQuickReferenceLabelText;

            #endregion

            #region Replacements

            // The replacements page takes its title from the navigation button. Its checkboxes
            // list the fixed text replacements that can be switched on one by one.
            replacementsTitleLabel.Text = replacementsNavigationButton.Text;
            TabReplacements.Text = Resources.StyleEditor.CitationStyleSettingsDialog_mainTabControl_AmbiguousReferences;

            manySpacesBySpaceCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_manySpacesBySpaceCheckBox;
            threeDotsByEllipsisCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_threeDotsByEllipsisCheckBox;
            manyDotsByDotCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_manyDotsByDotCheckBox;
            ellipsisDotByEllipsisCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_ellipsisDotByEllipsisCheckBox;
            exlamationMarkDotByExclamationMarkCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_exlamationMarkDotByExclamationMarkCheckBox;
            questionMarkDotByQuestionMarkCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_questionMarkDotByQuestionMarkCheckBox;
            emptyParenthesesCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_emptyParenthesesCheckBox;
            emptyBracketsCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_emptyBracketsCheckBox;
            replacementsButton.Text = Resources.StyleEditor.CitationStyleSettingsDialog_replacementsButton;
            // The count of unknown replacement proxies comes from _replacementProxies and selects
            // which of three resource strings the info label shows.
            var noOfUnknownProxies = _replacementProxies.GetNumberOfUnknownProxies();
            // A count of 0 selects the None string and 1 selects the One string. Any other count,
            // including a negative one, goes to the default branch and is passed to string.Format
            // as the first argument of the Many string. For 3 proxies, the formatted text receives
            // 3.
            switch (noOfUnknownProxies)
            {
                case 0:
                    unknownReplacementsInfoLabel.Text = Resources.StyleEditor.CitationStyleReplacements_None;
                    break;

                case 1:
                    unknownReplacementsInfoLabel.Text = Resources.StyleEditor.CitationStyleReplacements_One;
                    break;

                default:
                    unknownReplacementsInfoLabel.Text = string.Format(Resources.StyleEditor.CitationStyleReplacements_Many, noOfUnknownProxies);
                    break;
            }

            #endregion

            #region Misc

            // Capitalization options are rebuilt through the SetListItemsFromEnum overload that
            // takes only the enum type and the culture. An empty selection falls back to
            // OnlyOnReferencesAndFootnotes.
            autoFirstLetterCapitalizationLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_autoFirstLetterCapitalizationLabel;
            value = autoFirstLetterCapitalizationEditor.SelectedItem;
            autoFirstLetterCapitalizationEditor.SetListItemsFromEnum(typeof(AutoFirstLetterCapitalization), culture);
            autoFirstLetterCapitalizationEditor.SelectedItem = value == null ? AutoFirstLetterCapitalization.OnlyOnReferencesAndFootnotes : (AutoFirstLetterCapitalization)value;
            autoFirstLetterCapitalizationEditor.Text = value == null ? ResourceHelper.GetEnumName(AutoFirstLetterCapitalization.OnlyOnReferencesAndFootnotes, culture) : ResourceHelper.GetEnumName((AutoFirstLetterCapitalization)value, culture);
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_autoDotAfterReferencesAtEndOfFootnotesCheckBox;

            #endregion

            #region Technical information

            // This is the technical information page, with the usual tab and title pair followed
            // by the labels of the style's file and version details.
            TabTechnicalInformation.Text = Resources.StyleEditor.CitationStyleSettingsDialog_technicalInformationNavigationButton;
            technicalInformationTitleLabel.Text = technicalInformationNavigationButton.Text;
            // Field labels get a trailing colon through AppendColon in the dialog culture. The
            // built-in and derived checkboxes and the show in explorer caption are used exactly as
            // stored.
            fileLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_fileLabel, culture);
            builtInCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_builtInCheckBox;
            derivedCheckBox.Text = Resources.StyleEditor.CitationStyleSettingsDialog_derivedCheckBox;
            internalNameLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_internalNameLabel, culture);
            contentVersionLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_contentVersionLabel, culture);
            basedOnStyleNameLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_basedOnStyleNameLabel, culture);
            abbreviationsLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_abbreviationsLabel, culture);
            keywordsLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_keywordsLabel, culture);
            citationStyleIdLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_citationStyleIdLabel, culture);
            citationStyleMasterIdLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_citationStyleMasterIdLabel, culture);
            createdByOnLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_createdByOnLabel, culture);
            modifiedByOnLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_modifiedByOnLabel, culture);
            savedSchemaVersionLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_schemaVersionLabel, culture);
            lastSavedWithCitaviVersionLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_lastSavedWithCitaviVersionLabel, culture);
            uptodateSchemaVersionLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_uptodateSchemaVersionLabel, culture);
            currentCitaviVersionLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_currentCitaviVersionLabel, culture);
            filePathLabel.Text = ResourceHelper.AppendColon(Resources.StyleEditor.CitationStyleSettingsDialog_filePathLabel, culture);
            showInExplorerLabel.Text = Resources.StyleEditor.CitationStyleSettingsDialog_showInExplorerLabel;

            #endregion

            #endregion

            // The base form's Localize runs last with the same culture, after every caption in
            // this method has been set.
            base.Localize(culture);
        }
    }
}
