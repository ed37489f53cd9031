/*
 * Keeps the citation style settings dialog's controls in step with the chosen citation system,
 * merge options and sort choices, and renders live examples of how index numbers collapse into
 * ranges. A change in the citation system editor flows through citationSystemEditor_TextChanged
 * into UpdateReferencingTypeForCitationSystem and then UpdateGuiForCitationSystem. UpdateGui
 * separately re-derives enabled and visible states from the current check boxes and radio buttons.
 * Methods that set controls from code share the _eventsSuspended flag: they raise it around their
 * writes, and handlers return early while it is set. The sort buttons map the clicked button to a
 * sorting domain and hand off to customization methods, and UpdateSortTree redraws the matching
 * tree.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : ZenlaNia.Controls.FormBase
    {
        /// <summary>
        /// Handles the two tab-cycling commands; any other key falls through the switch and does
        /// nothing here.
        /// </summary>
        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            switch (key)
            {
                case "SelectNextTab":
                    // PerformAction returns false when there is no next tab, so the selection
                    // wraps round: with tabs A, B, C and C selected, NextTabItem fails and
                    // FirstTabItem selects A.
                    if (!mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.NextTabItem))
                        mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.FirstTabItem);
                    break;
                case "SelectPreviousTab":
                    // Mirror of the case above: from the first tab, PreviousTabItem fails and
                    // LastTabItem wraps the selection round to the end.
                    if (!mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.PreviousTabItem))
                        mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.LastTabItem);
                    break;
            }
        }

        /// <summary>
        /// Adds no key handling of its own; every key goes straight to the base form.
        /// </summary>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Aligns the citation system editor and the list format radio buttons with a citation
        /// class. The flag is saved and raised first, so handlers that check _eventsSuspended
        /// ignore the writes below. The saved value is put back in finally, so a caller that had
        /// already suspended events stays suspended.
        /// </summary>
        private void UpdateCitationSystem(BackOffice.CitationClass citationClass)
        {
            var lastEventsSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;

                switch (citationClass)
                {
                    // Number references force the reference-number system and an ordered list; the
                    // Checked test avoids rewriting a radio button that is already set.
                    case BackOffice.CitationClass.NumberReferences:
                        citationSystemEditor.SelectedItem = BackOffice.CitationSystem.InTextReferenceNumber;
                        if (listFormatOrderedListRadioButton.Checked is false)
                            listFormatOrderedListRadioButton.Checked = true;

                        break;
                    // The default label shares this block with TextReferences, so any other class
                    // value is handled as text references.
                    case BackOffice.CitationClass.TextReferences:
                    default:

                        // Only the reference-number system is replaced here; any other text-based
                        // system the user picked is kept as it is.
                        var selectedCitationSystem = (BackOffice.CitationSystem)citationSystemEditor.SelectedItem;
                        if (selectedCitationSystem == BackOffice.CitationSystem.InTextReferenceNumber)
                        {
                            citationSystemEditor.SelectedItem = BackOffice.CitationSystem.InTextCitation;
                        }

                        // An ordered list goes with number references, so it is swapped for the
                        // None format; other list formats stay unchanged.
                        if (listFormatOrderedListRadioButton.Checked)
                            listFormatNoneRadioButton.Checked = true;

                        break;
                }
            }

            finally
            {
                _eventsSuspended = lastEventsSuspended;
            }
        }

        /// <summary>
        /// Renders a sample of main index numbers into the example label using the current rangify
        /// settings, framed by the style's main index leading and trailing text.
        /// </summary>
        private void UpdateExampleRangifyMainIndexNumbers()
        {
            // Fourteen main numbers, all with sub-index 0, forming consecutive runs of length 2
            // (1–2), 3 (5–7), 4 (9–12) and 5 (14–18).
            var mainIndexes = new[]
            {
                new Citavi.Citations.IndexInBibliography(1, 0),
                new Citavi.Citations.IndexInBibliography(2, 0),
                new Citavi.Citations.IndexInBibliography(5, 0),
                new Citavi.Citations.IndexInBibliography(6, 0),
                new Citavi.Citations.IndexInBibliography(7, 0),
                new Citavi.Citations.IndexInBibliography(9, 0),
                new Citavi.Citations.IndexInBibliography(10, 0),
                new Citavi.Citations.IndexInBibliography(11, 0),
                new Citavi.Citations.IndexInBibliography(12, 0),
                new Citavi.Citations.IndexInBibliography(14, 0),
                new Citavi.Citations.IndexInBibliography(15, 0),
                new Citavi.Citations.IndexInBibliography(16, 0),
                new Citavi.Citations.IndexInBibliography(17, 0),
                new Citavi.Citations.IndexInBibliography(18, 0),
            };

            var rangifyMainIndexNumbersInMultipleCitation = rangifyMainIndexNumbersInMultipleCitationCheckBox.Checked;
            var leadingText = _citationStyle.BibliographyRuleSet.MainIndexLeadingText;
            var trailingText = _citationStyle.BibliographyRuleSet.MainIndexTrailingText;

            // The editor's number is passed to Rangify reduced by one, so an editor value of 3
            // passes 2. With the check box cleared, a fixed 99 is passed instead, larger than the
            // longest run in the sample, which is 5.
            var minConsecutiveNumbers = rangifyMainIndexNumbersInMultipleCitation ?
                (int)rangifyMainIndexNumbersMinConsecutiveNumbersEditor.NumericValue - 1 :
                99;

            var separator = multipleEntryMainIndexSeparatorEditor.Text;
            var rangeCharacters = rangifyMainIndexNumbersRangeCharactersEditor.Text;

            // Each range returned by Rangify is formatted with the range characters, the pieces
            // are joined with the separator text, and the result is wrapped in the leading and
            // trailing text.
            rangifyMainIndexNumbersExampleLabel.Text = leadingText +
                                                       string.Join(separator, Citations.IndexInBibliographyRange.Rangify(mainIndexes,
                                                           minConsecutiveNumbers)
                                                           .Select(r => r.ToString(rangeCharacters))
                                                           ) +
                                                       trailingText;
        }

        /// <summary>
        /// Builds the sub-index counterpart of the main index example. It returns without touching
        /// the label while the form is disposing or disposed, or when the style or its bibliography
        /// rule set is missing.
        /// </summary>
        private void UpdateExampleRangifySubIndexNumbers()
        {
            if (IsDisposed || Disposing)
                return;

            if (_citationStyle is null)
                return;

            if (_citationStyle.BibliographyRuleSet is null)
                return;

            // Pairs under main numbers 1 to 4 with sub-index runs of length 2, 3, 4 and 5 in turn;
            // for example, main 3 holds sub-indexes 1 to 4.
            var subIndexes = new[]
            {
                new Citavi.Citations.IndexInBibliography(1, 1),
                new Citavi.Citations.IndexInBibliography(1, 2),
                new Citavi.Citations.IndexInBibliography(2, 1),
                new Citavi.Citations.IndexInBibliography(2, 2),
                new Citavi.Citations.IndexInBibliography(2, 3),
                new Citavi.Citations.IndexInBibliography(3, 1),
                new Citavi.Citations.IndexInBibliography(3, 2),
                new Citavi.Citations.IndexInBibliography(3, 3),
                new Citavi.Citations.IndexInBibliography(3, 4),
                new Citavi.Citations.IndexInBibliography(4, 1),
                new Citavi.Citations.IndexInBibliography(4, 2),
                new Citavi.Citations.IndexInBibliography(4, 3),
                new Citavi.Citations.IndexInBibliography(4, 4),
                new Citavi.Citations.IndexInBibliography(4, 5),
            };

            var rangifyMainIndexNumbersInMultipleCitation = rangifySubIndexNumbersInMultipleCitationCheckBox.Checked;
            // The sub-index example is framed with the main index leading and trailing text, just
            // as the main example is.
            var leadingText = _citationStyle.BibliographyRuleSet.MainIndexLeadingText;
            var trailingText = _citationStyle.BibliographyRuleSet.MainIndexTrailingText;

            // Same threshold rule as the main example, read from the sub-index editor: the editor
            // value minus one, or 99 when the check box is cleared.
            var minConsecutiveNumbers = rangifyMainIndexNumbersInMultipleCitation ?
                (int)rangifySubIndexNumbersMinConsecutiveNumbersEditor.NumericValue - 1 :
                99;

            var separator = multipleEntrySubIndexSeparatorEditor.Text;
            var rangeCharacters = rangifySubIndexNumbersRangeCharactersEditor.Text;

            rangifySubIndexNumbersExampleLabel.Text = leadingText +
                                                      string.Join(separator, Citations.IndexInBibliographyRange.Rangify(subIndexes,
                                                          minConsecutiveNumbers)
                                                          .Select(r => r.ToString(rangeCharacters))
                                                          ) +
                                                      trailingText;
        }

        /// <summary>
        /// Mirrors _replacementProxies in the replacements controls with events suspended, so
        /// setting the check boxes is not taken as a user toggle.
        /// </summary>
        private void UpdateReplacements()
        {
            var lastEventsSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;

                // Each check box is ticked exactly when the proxy list holds an entry for that
                // built-in replacement; a null from Find leaves it unticked.
                manySpacesBySpaceCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ManySpacesBySpace) != null;
                threeDotsByEllipsisCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ThreeDotsByEllipsis) != null;
                manyDotsByDotCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ManyDotsByDot) != null;
                ellipsisDotByEllipsisCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EllipsisDotByEllipsis) != null;
                exlamationMarkDotByExclamationMarkCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ExclamationMarkDotByExclamationMark) != null;
                questionMarkDotByQuestionMarkCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.QuestionMarkDotByQuestionMark) != null;
                emptyParenthesesCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EmptyParentheses) != null;
                emptyBracketsCheckBox.Checked = _replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EmptyBrackets) != null;


                // Proxies that match none of the built-in kinds are only counted here, not listed.
                var unknownCount = _replacementProxies.GetNumberOfUnknownProxies();

                // Picks the wording by count: 0 and 1 have fixed texts, and any other value is
                // inserted into the many format. For example, 3 yields the many text with 3 filled
                // in.
                switch (unknownCount)
                {
                    case 0:
                        unknownReplacementsInfoLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleReplacements_None;
                        break;
                    case 1:
                        unknownReplacementsInfoLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleReplacements_One;
                        break;
                    default:
                        unknownReplacementsInfoLabel.Text = string.Format(ZenlaNia.Resources.StyleEditor.CitationStyleReplacements_Many, unknownCount);
                        break;
                }

            }

            finally
            {
                _eventsSuspended = lastEventsSuspended;
            }

        }

        /// <summary>
        /// Rebuilds one sort tree from the style's custom sort descriptors for the given domain.
        /// </summary>
        private void UpdateSortTree(Citations.ReferenceSortingDomain domain)
        {
            System.Collections.Generic.List<ZenlaNia.Collections.PropertySortDescriptor<Reference>> sorting = null;

            Infragistics.Win.UltraWinTree.UltraTree control = null;
            switch (domain)
            {
                // Bibliography shares its block with default, so an unlisted domain redraws the
                // bibliography tree.
                case Citations.ReferenceSortingDomain.Bibliography:
                default:
                    // The composite citation list is read from the bibliography rule set, while
                    // the in-text and footnote lists come from their own rule sets.
                    sorting = _citationStyle.BibliographyRuleSet.SortCustomProperties;
                    control = bibliographySortTree;
                    break;
                case Citations.ReferenceSortingDomain.CompositeBibliographyCitation:
                    sorting = _citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties;
                    control = compositeCitationSortTree;
                    break;
                case Citations.ReferenceSortingDomain.InTextMultipleCitation:
                    sorting = _citationStyle.InTextCitationRuleSet.SortCustomProperties;
                    control = inTextCitationsMultipleEntrySortTree;
                    break;
                case Citations.ReferenceSortingDomain.FootnoteMultipleCitation:
                    sorting = _citationStyle.FootnoteRuleSet.SortCustomProperties;
                    control = footnotesMultipleEntrySortTree;
                    break;
            }

            // With no descriptor list, the tree keeps its current nodes rather than being cleared.
            if (sorting != null && control != null)
            {
                try
                {
                    // BeginUpdate holds redrawing while nodes are cleared and re-added. EndUpdate
                    // sits in finally, so drawing resumes even when building a node throws.
                    control.BeginUpdate();
                    control.Nodes.Clear();
                    foreach (var item in sorting)
                    {
                        var node = new Infragistics.Win.UltraWinTree.UltraTreeNode();
                        // Node text is the property's name localized for UICulture, a space, then
                        // the sort direction's ToString.
                        node.Text = item.PropertyDescriptor.GetNameLocalized(culture: UICulture) + " " + item.SortDirection;
                        control.Nodes.Add(node);
                    }
                }
                finally
                {
                    control.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Re-derives enabled and visible states from the current check boxes and radio buttons,
        /// and calls the base UpdateGui only after all of them are set.
        /// </summary>
        protected override void UpdateGui()
        {
            var isMergeAllReferencesFromMultipleCitationsEnabled = optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked;

            // The repeated-main-index formatting editors are usable only when all references from
            // multiple citations are merged.
            subIndexRepeatedMainIndexFontStyleEditor.Enabled = isMergeAllReferencesFromMultipleCitationsEnabled;
            subIndexTextAfterRepeatedMainIndexEditor.Enabled = isMergeAllReferencesFromMultipleCitationsEnabled;
            subIndexTextAfterRepeatedMainIndexFontStyleEditor.Enabled = isMergeAllReferencesFromMultipleCitationsEnabled;

            var citationSystem = (BackOffice.CitationSystem)citationSystemEditor.SelectedItem;

            var mergeAll = optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked;
            var mergeNonRecurring = optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked;
            // The group boxes below matter only when references from multiple citations are merged,
            // whether all of them or only the non-recurring ones.
            var subIndexSettingsEnabled = mergeAll || mergeNonRecurring;
            // The three group boxes show only for the reference-number system with either merge
            // option on. For example, reference numbers with only non-recurring merging shows the
            // boxes but hides the sub-index panels below.
            var visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && subIndexSettingsEnabled;
            // Visible is written only when it differs, so controls already in the right state are
            // left alone on each refresh.
            if (formatSubIndexAsFollowsGroupBox.Visible != visible) formatSubIndexAsFollowsGroupBox.Visible = visible;
            if (compositeCitationSeparatingTextGroupBox.Visible != visible) compositeCitationSeparatingTextGroupBox.Visible = visible;
            if (compositeCitationSortingGroupBox.Visible != visible) compositeCitationSortingGroupBox.Visible = visible;

            // The sub-index panels show only when all references are merged.
            visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeAll;
            // UpdateGuiForCitationSystem sets these same five controls with the same
            // reference-number-and-merge-all test, so the two places have to agree.
            if (subIndexNumbersInMultipleCitationsPanel.Visible != visible) subIndexNumbersInMultipleCitationsPanel.Visible = visible;
            if (subIndexNumbersInMultipleCitationsSeparatorPanel.Visible != visible) subIndexNumbersInMultipleCitationsSeparatorPanel.Visible = visible;
            if (rangifySubIndexNumbersInMultipleCitationPanel.Visible != visible) rangifySubIndexNumbersInMultipleCitationPanel.Visible = visible;
            if (showMainIndexNumbersOptionsPanel.Visible != visible) showMainIndexNumbersOptionsPanel.Visible = visible;
            if (suppressSubIndexNumbersOnFullRangeCheckBox.Visible != visible) suppressSubIndexNumbersOnFullRangeCheckBox.Visible = visible;

            // Each customize button is enabled only while its Custom radio button is checked.
            var enabled = bibliographySortOptionCustomRadioButton.Checked;
            bibliographyCustomizeSortButton.Enabled = enabled;

            // Both bibliography macro buttons, including the back office one, follow the
            // custom-macro radio button.
            enabled = bibliographySortOptionCustomSortMacroRadioButton.Checked;
            bibliographyCustomizeSortMacroButton.Enabled = enabled;
            bibliographyCustomizeSortMacroBackOfficeButton.Enabled = enabled;
            if (enabled)
            {
                // The radio label shows the plain custom macro text when no custom sorting exists.
                // Otherwise a prefix is appended: the user prefix when the sorting's Version is
                // null, and the other prefix when it has one.
                if (CitationStyle.BibliographyRuleSet.CustomSorting is null)
                    bibliographySortOptionCustomSortMacroRadioButton.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
                else
                    bibliographySortOptionCustomSortMacroRadioButton.Text = CitationStyle.BibliographyRuleSet.CustomSorting.Version is null
                        ? ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro + $": {ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_User}"
                        : ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro + $": {ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_Citavi}";
            }

            enabled = compositeCitationSortOptionCustomRadioButton.Checked;
            compositeCitationCustomizeSortButton.Enabled = enabled;

            enabled = compositeCitationSortOptionCustomSortMacroRadioButton.Checked;
            compositeCitationCustomizeSortMacroButton.Enabled = enabled;
            compositeCitationCustomizeSortMacroBackOfficeButton.Enabled = enabled;
            if (enabled)
            {
                // The composite macro label reads CustomCompositeCitationSorting from the
                // bibliography rule set and follows the same Version rule as the bibliography
                // label.
                if (CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting is null)
                    compositeCitationSortOptionCustomSortMacroRadioButton.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro;
                else
                    compositeCitationSortOptionCustomSortMacroRadioButton.Text = CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Version is null
                        ? ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro + $": {ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_User}"
                        : ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_SortOptions_CustomMacro + $": {ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_Citavi}";
            }

            // The in-text and footnote sections only get their buttons enabled; their macro radio
            // labels are not rewritten here.
            enabled = inTextSortOptionCustomRadioButton.Checked;
            inTextCitationsMultipleEntryCustomizeSortButton.Enabled = enabled;

            enabled = inTextSortOptionCustomSortMacroRadioButton.Checked;
            inTextCitationsMultipleEntryCustomizeSortMacroButton.Enabled = enabled;

            enabled = footnoteSortOptionCustomRadioButton.Checked;
            footnotesMultipleEntryCustomizeSortButton.Enabled = enabled;

            enabled = footnoteSortOptionCustomSortMacroRadioButton.Checked;
            footnotesMultipleEntryCustomizeSortMacroButton.Enabled = enabled;

            base.UpdateGui();
        }

        /// <summary>
        /// Shows and hides tabs, navigation buttons and panels for a citation system inside one
        /// BeginUpdate/EndUpdate bracket per layout panel. The EndUpdate calls sit in finally and
        /// run in reverse order.
        /// </summary>
        private void UpdateGuiForCitationSystem(BackOffice.CitationSystem citationSystem)
        {
            try
            {
                bibliographyTableLayoutPanel.BeginUpdate();

                multipleCitationsTableLayoutPanel.BeginUpdate();

                // Before the ambiguous references tab is hidden for the reference-number system, a
                // selection on it moves to the multiple references tab. The matching navigation
                // button is checked so the two stay in agreement.
                if (mainTabControl.SelectedTab == TabAmbiguousReferences && citationSystem == BackOffice.CitationSystem.InTextReferenceNumber)
                {
                    mainTabControl.SelectedTab = TabMultipleReferences;
                    multipleReferencesNavigationButton.Checked = true;
                }

                // The tab and its navigation button are set from the same test, so they show and
                // hide together.
                TabAmbiguousReferences.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;
                ambiguousReferencesNavigationButton.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;

                // In the same way, the technical information tab is left for the help text tab
                // when CommandLineArgs.GarretraInternal is off. That tab is then shown or hidden
                // by the same flag, whatever the citation system.
                if (mainTabControl.SelectedTab == TabTechnicalInformation && !CommandLineArgs.GarretraInternal)
                {
                    mainTabControl.SelectedTab = TabHelpText;
                    helpTextNavigationButton.Checked = true;
                }

                TabTechnicalInformation.Visible = CommandLineArgs.GarretraInternal;
                technicalInformationNavigationButton.Visible = CommandLineArgs.GarretraInternal;

                // From here on, the reference-number system shows the reference-number and
                // index-number panels and hides the list format and multiple-entry panels; any
                // other system gets the reverse.
                bibliographyReferenceNumbersTitlePanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                bibliographyReferenceNumbersPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;

                bibliographyTabListFormatTitlePanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;
                bibliographyTabListFormatPanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;

                bibliographyReferenceNumbersTabMultipleCitationsTitlePanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                bibliographyTabReferenceNumbersCompositeCitationsPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;

                inTextCitationsMultipleEntryLinePanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;
                inTextCitationsMultipleEntrySeparatorPanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;

                footnotesMultipleEntryLinePanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;
                footnotesMultipleEntryPanel.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;
                footnotesMultipleEntrySortGroupBox.Visible = citationSystem != BackOffice.CitationSystem.InTextReferenceNumber;

                indexNumberDefinitionInTextLabel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                mainIndexNumbersInMultipleCitationsPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                mainIndexNumbersInMultipleCitationsSeparatorPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                rangifyMainIndexNumbersInMultipleCitationPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;

                // The sub-index panels need both the reference-number system and merging of all
                // references; merging only non-recurring references is not enough here.
                var mergeSubIndexSettingsVisible = optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked;
                subIndexNumbersInMultipleCitationsPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeSubIndexSettingsVisible;
                subIndexNumbersInMultipleCitationsSeparatorPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeSubIndexSettingsVisible;
                rangifySubIndexNumbersInMultipleCitationPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeSubIndexSettingsVisible;
                showMainIndexNumbersOptionsPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeSubIndexSettingsVisible;
                suppressSubIndexNumbersOnFullRangeCheckBox.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber && mergeSubIndexSettingsVisible;

                rangifyIndexNumbersDisclaimerLabel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;
                multipleReferencesIndexNumbersMiscellaneousPanel.Visible = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber;

                // The in-text sort group box is placed in one row of the multiple citations layout
                // for the reference-number system and in another row for every other system.
                if (citationSystem == BackOffice.CitationSystem.InTextReferenceNumber)
                {
                    multipleCitationsTableLayoutPanel.SetRow(inTextCitationsMultipleEntrySortGroupBox, 21);
                }
                else
                {
                    multipleCitationsTableLayoutPanel.SetRow(inTextCitationsMultipleEntrySortGroupBox, 4);
                }

            }
            finally
            {
                multipleCitationsTableLayoutPanel.EndUpdate();
                bibliographyTableLayoutPanel.EndUpdate();
            }
        }

        /// <summary>
        /// Sets the number and text referencing navigation buttons to opposite states according to
        /// the citation system, with events suspended around the writes.
        /// </summary>
        private void UpdateReferencingTypeForCitationSystem(BackOffice.CitationSystem citationSystem)
        {
            var lastEventsSuspended = _eventsSuspended;
            try
            {

                _eventsSuspended = true;

                try
                {
                    // Exactly one button ends up checked: reference numbers check the number
                    // button, and any other system checks the text button.
                    citationClassNumberReferencesNavigationButton.Checked = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber ? true : false;
                    citationClassTextReferencesNavigationButton.Checked = citationSystem == BackOffice.CitationSystem.InTextReferenceNumber ? false : true;
                }

                catch (System.Exception ex)
                {
                    // A failure is reported to telemetry and rethrown unchanged; the outer finally
                    // still restores the flag.
                    ApplicationInsights.Telemetry.TrackException(ex);
                    throw;
                }

            }
            finally
            {
                _eventsSuspended = lastEventsSuspended;
            }
        }

        /// <summary>
        /// Enables the only-if-quoting-multiple-children option only while parent references are
        /// auto-included; while events are suspended, its state is left unchanged.
        /// </summary>
        private void autoIncludeParentReferencesCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_eventsSuspended)
                return;

            autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox.Enabled = autoIncludeParentReferencesCheckBox.Checked;
        }

        /// <summary>
        /// Returns while events are suspended and otherwise takes no action.
        /// </summary>
        private void autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_eventsSuspended)
                return;
        }

        private void bibliographyHeadingEditor_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Reacts to a change of the citation system: the navigation buttons are updated first,
        /// then the layout for the new system.
        /// </summary>
        private void citationSystemEditor_TextChanged(object sender, System.EventArgs e)
        {
            if (_eventsSuspended)
                return;

            var citationSystem = (BackOffice.CitationSystem)citationSystemEditor.SelectedItem;
            UpdateReferencingTypeForCitationSystem(citationSystem);
            UpdateGuiForCitationSystem(citationSystem);
        }

        /// <summary>
        /// Normalizes a comma- or semicolon-separated list in the text editor that raised the
        /// event.
        /// </summary>
        private void CleanMultipleEntryTextBoxes(object sender, System.EventArgs e)
        {
            if (sender == null)
                return;

            var entryBox = (ZenlaNia.Controls.TextEditor)sender;

            if (entryBox == null)
                return;

            // Entries are split on both ',' and ';', trimmed, blank ones dropped and duplicates
            // removed with default string equality, which is case-sensitive. For example, " a,
            // b;;a , A" becomes "a; b; A".
            var cleanedEntries = entryBox.Text
                                         .Split(',', ';')
                                         .Select(entry => new
                                         {
                                             originalEntry = entry,
                                             trimmedEntry = entry.Trim()
                                         })
                                         .Where(a => !String.IsNullOrEmpty(a.trimmedEntry))
                                         .Select(a => a.trimmedEntry)
                                         .Distinct();

            // When nothing is left, for example when the text holds only separators and spaces,
            // the text is left as typed instead of being emptied.
            if (cleanedEntries == null || cleanedEntries.Count() == 0)
                return;

            // Entries are rejoined with "; ", so the separators end up uniform whatever was typed.
            entryBox.Text = string.Join("; ", cleanedEntries);

            return;
        }

        /// <summary>
        /// Opens the sort property customization for the domain of the clicked button, with events
        /// suspended meanwhile.
        /// </summary>
        private void customizeSortButton_Click(object sender, System.EventArgs e)
        {
            // Re-entry is refused while events are suspended. Because of this check the flag was
            // false on entry, so clearing it in finally restores its prior value.
            if (_eventsSuspended)
                return;

            try
            {
                _eventsSuspended = true;
                Citations.ReferenceSortingDomain domain;

                // The sender's identity picks the domain. A sender matching none of the four
                // buttons returns without customizing, and the finally block still clears the
                // flag.
                if (sender == bibliographyCustomizeSortButton)
                {
                    domain = Citations.ReferenceSortingDomain.Bibliography;
                }
                else if (sender == compositeCitationCustomizeSortButton)
                {
                    domain = Citations.ReferenceSortingDomain.CompositeBibliographyCitation;
                }
                else if (sender == inTextCitationsMultipleEntryCustomizeSortButton)
                {
                    domain = Citations.ReferenceSortingDomain.InTextMultipleCitation;
                }
                else if (sender == footnotesMultipleEntryCustomizeSortButton)
                    domain = Citations.ReferenceSortingDomain.FootnoteMultipleCitation;
                else
                    return;

                CustomizeReferencePropertiesForSorting(domain);
            }

            finally
            {
                _eventsSuspended = false;
            }
        }

        /// <summary>
        /// Uses the same sender-to-domain mapping for the macro buttons and opens the sort macro
        /// code editing for the chosen domain under a wait cursor.
        /// </summary>
        private void customizeSortMacroButton_Click(object sender, System.EventArgs e)
        {
            if (_eventsSuspended)
                return;

            try
            {
                _eventsSuspended = true;
                // The wait cursor is set before the domain is chosen, and finally restores the
                // default cursor on every exit, including an unknown sender.
                Cursor = Cursors.WaitCursor;

                Citations.ReferenceSortingDomain domain;

                if (sender == bibliographyCustomizeSortMacroButton)
                {
                    domain = Citations.ReferenceSortingDomain.Bibliography;
                }
                else if (sender == compositeCitationCustomizeSortMacroButton)
                {
                    domain = Citations.ReferenceSortingDomain.CompositeBibliographyCitation;
                }
                else if (sender == inTextCitationsMultipleEntryCustomizeSortMacroButton)
                {
                    domain = Citations.ReferenceSortingDomain.InTextMultipleCitation;
                }
                else if (sender == footnotesMultipleEntryCustomizeSortMacroButton)
                {
                    domain = Citations.ReferenceSortingDomain.FootnoteMultipleCitation;
                }
                else
                    return;

                CustomizeSortMacroCode(domain);
            }

            finally
            {
                Cursor = Cursors.Default;
                _eventsSuspended = false;
            }
        }
    }
}
