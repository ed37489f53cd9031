/*
 * Drives the visible behaviour of the citation style favourite dialog: wait indicators, the two
 * result trees, control enabling, and the handlers that react to typing, checking, selecting and
 * adding. Criteria edits in textEditor_TextChanged start simple or advanced queries.
 * ShowSimpleSearchResults or ShowAdvancedSearchResults then rebuild the matching tree from
 * SimpleSearchResults or AdvancedSearchResults. Each tree node's Tag holds a KnownCitationStyle
 * taken from the shared KnownCitationStyleCache. Selecting or checking a node refreshes its
 * details and preview. The add button fetches every checked style through
 * Engine.CitationStyleManager and then closes the dialog with a DialogResult.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

namespace ZenlaNia.Citavi.Shell
{
    public partial class CitationStyleFavoriteDialog : ProjectShellForm
    {
        #region Methods

        #region Show Search Results

        /// <summary>
        /// Shows the preview for the simple-search selection. A preview already held by cachedStyle
        /// is reused without a round trip. Otherwise it is fetched for
        /// SimpleSearchSelectedKnownCitationStyle, not for cachedStyle. Either way, the title and
        /// the end of the wait state both use SimpleSearchSelectedKnownCitationStyle.
        /// </summary>
        private async Task RefreshSimpleSearchCitationStylePreview(KnownCitationStyle cachedStyle)
        {
            if (cachedStyle != null && cachedStyle.Preview != null)
            {
                // The control is not made visible in this branch; the call to the wait-state
                // method at the end does that.
                simpleSearchCitationStylePreviewControl.RefreshPreview(cachedStyle.Preview);
            }
            else
            {
                // Awaited on the UI context, so the control updates after the await run on the UI
                // thread. CancellationToken.None means a slow fetch cannot be aborted from here.
                CitationStylePreview preview = await Engine.CitationStyleManager.GetCitationStylePreviewAsync(SimpleSearchSelectedKnownCitationStyle, CancellationToken.None);
                if (!simpleSearchCitationStylePreviewControl.Visible) simpleSearchCitationStylePreviewControl.Visible = true;
                simpleSearchCitationStylePreviewControl.RefreshPreview(preview);
            }

            simpleSearchPreviewTitleLabel.Text = SimpleSearchSelectedKnownCitationStyle.Name;
            // Hiding the wait state shows the preview control again, so this must follow the
            // refresh or the old preview would flash.
            ShowSimpleSearchCitationStylePreviewWaitState(false);
        }

        /// <summary>
        /// Disables the add and close buttons while styles are downloading, so the dialog cannot be
        /// closed or a second add started mid-download. Passing false restores both buttons and
        /// hides the wait image.
        /// </summary>
        private void ShowAddCitationStyleWaitState(bool show)
        {
            if (show)
            {
                addCitationStyleWaitPictureBox.Visible = true;
                addCitationStyleButton.Enabled = false;
                closeButton.Enabled = false;
            }
            else
            {
                closeButton.Enabled = true;
                addCitationStyleButton.Enabled = true;
                addCitationStyleWaitPictureBox.Visible = false;
            }
        }

        /// <summary>
        /// Passing true puts back the default preview title and swaps the preview control for the
        /// wait image. BringToFront makes the image draw above anything overlapping it. Passing
        /// false only swaps them back; the title is left for the caller to set.
        /// </summary>
        private void ShowAdvancedSearchCitationStylePreviewWaitState(bool show)
        {
            if (show)
            {
                advancedSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
                advancedSearchCitationStylePreviewControl.Visible = false;
                advancedSearchCitationStylePreviewWaitPictureBox.BringToFront();
                advancedSearchCitationStylePreviewWaitPictureBox.Visible = true;
            }
            else
            {
                advancedSearchCitationStylePreviewWaitPictureBox.Visible = false;
                advancedSearchCitationStylePreviewControl.Visible = true;
            }
        }
        private void ShowAdvancedSearchQueryResultsWaitState(bool show)
        {
            if (show)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Same swap as the advanced variant, for the simple-search preview pane;
        /// RefreshSimpleSearchCitationStylePreview ends by calling it with false.
        /// </summary>
        private void ShowSimpleSearchCitationStylePreviewWaitState(bool show)
        {
            if (show)
            {
                simpleSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
                simpleSearchCitationStylePreviewControl.Visible = false;
                simpleSearchCitationStylePreviewWaitPictureBox.BringToFront();
                simpleSearchCitationStylePreviewWaitPictureBox.Visible = true;
            }
            else
            {
                simpleSearchCitationStylePreviewWaitPictureBox.Visible = false;
                simpleSearchCitationStylePreviewControl.Visible = true;
            }
        }

        private void ShowSimpleSearchQueryResultsWaitState(bool show)
        {

            if (show)
            {
            }
            else
            {
            }
        }

        

        /// <summary>
        /// The wait image is brought to the front before it is shown, so it is not hidden behind
        /// neighbouring controls.
        /// </summary>
        private void ShowCountOnlineCitationStylesWaitState(bool show)
        {
            if (show)
            {
                countOnlineCitationStylesWaitPictureBox.BringToFront();
                countOnlineCitationStylesWaitPictureBox.Visible = true;
            }
            else
            {
                countOnlineCitationStylesWaitPictureBox.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the simple-search tree from SimpleSearchResults. Returns at once on a disposing
        /// form, because touching disposed controls would throw.
        /// </summary>
        private void ShowSimpleSearchResults()
        {
            if (Disposing || IsDisposed) return;
            try
            {
                // BeginUpdate here is paired with EndUpdate in the finally block, so the tree is
                // not left frozen when population throws.
                simpleSearchResultingCitationStylesTree.BeginUpdate();
                simpleSearchResultingCitationStylesTree.Nodes.Clear();
                simpleSearchResultingCitationStylesTree.Override.Sort = Infragistics.Win.UltraWinTree.SortType.None; // this will result to a faster population of the tree (sorted once) than adding an already sorted list
                // With no results, the title, message label, help box and preview are all reset,
                // so nothing from an earlier search stays on screen.
                if (SimpleSearchResults == null || !SimpleSearchResults.Any())
                {
                    simpleSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;
                    simpleSearchMessageLabel.Visible = true;
                    simpleSearchMessageLabel.BringToFront();
                    helpBox.ShowHelp(HelpContext.CitationStyleFavoriteDialog);
                    simpleSearchCitationStylePreviewControl.Reset();
                    simpleSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
                }
                else
                {
                    // The title shows the result count, e.g. 12 matches yield the count-title text
                    // formatted with 12.
                    simpleSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsCountTitleLabel_Smart.FormatSmart(SimpleSearchResults.Count());
                    simpleSearchMessageLabel.Visible = false;
                    var knownCitationStyles = SimpleSearchResults;
                    foreach (KnownCitationStyle knownCitationStyle in knownCitationStyles)
                    {
                        // The node key is the style Id as text, and the visible text is the style
                        // name.
                        var newNode = simpleSearchResultingCitationStylesTree.Nodes.Add(knownCitationStyle.Id.ToString(), knownCitationStyle.Name);
                        // Nodes reuse the instance already in KnownCitationStyleCache when the Id
                        // matches. Any preview loaded earlier for that style therefore stays
                        // attached, and later searches do not add duplicates. Each lookup scans
                        // the whole cache.
                        var existingItem = KnownCitationStyleCache.FirstOrDefault(item => item.Id == knownCitationStyle.Id);
                        if (existingItem != null)
                        {
                            newNode.Tag = existingItem;
                        }
                        else
                        {
                            KnownCitationStyleCache.Add(knownCitationStyle);
                            newNode.Tag = knownCitationStyle;
                        }

                        // Styles the CitationStyleManager already contains are shown disabled,
                        // which keeps them out of the add-button check in UpdateGui.
                        newNode.Enabled = !Engine.CitationStyleManager.Contains(knownCitationStyle.Id);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are only tracked; the finally block still restores sorting and ends the
                // update.
                exception.Track(SeverityLevel.Error);
            }
            finally
            {
                // Sorting is switched back to ascending only after all nodes are in, so the tree
                // sorts once rather than on each Add.
                if (!Disposing && !IsDisposed)
                {
                    simpleSearchResultingCitationStylesTree.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending; // re-enable sorting again
                    simpleSearchResultingCitationStylesTree.EndUpdate();
                    simpleSearchResultsTitleLabel.Refresh();
                }
            }
        }

        /// <summary>
        /// Advanced-search counterpart of ShowSimpleSearchResults. It reads AdvancedSearchResults
        /// and fills the advanced tree and labels, with the same cache sharing and disabling of
        /// owned styles.
        /// </summary>
        private void ShowAdvancedSearchResults()
        {
            if (Disposing || IsDisposed) return;
            try
            {
                advancedSearchResultingCitationStylesTree.BeginUpdate();
                advancedSearchResultingCitationStylesTree.Nodes.Clear();
                advancedSearchResultingCitationStylesTree.Override.Sort = Infragistics.Win.UltraWinTree.SortType.None; // this will result to a faster population of the tree (sorted once) than adding an already sorted list
                if (AdvancedSearchResults == null || !AdvancedSearchResults.Any())
                {
                    advancedSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;
                    advancedSearchMessageLabel.Visible = true;
                    advancedSearchMessageLabel.BringToFront();
                    helpBox.ShowHelp(HelpContext.CitationStyleFavoriteDialog);
                    advancedSearchCitationStylePreviewControl.Reset();
                    advancedSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
                }
                else
                {
                    advancedSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsCountTitleLabel_Smart.FormatSmart(AdvancedSearchResults.Count());
                    advancedSearchMessageLabel.Visible = false;
                    var knownCitationStyles = AdvancedSearchResults;
                    foreach (KnownCitationStyle knownCitationStyle in knownCitationStyles)
                    {
                        var newNode = advancedSearchResultingCitationStylesTree.Nodes.Add(knownCitationStyle.Id.ToString(), knownCitationStyle.Name);
                        // Shares the same KnownCitationStyleCache as the simple search, so a style
                        // found by both searches is one object in both trees.
                        var existingItem = KnownCitationStyleCache.FirstOrDefault(item => item.Id == knownCitationStyle.Id);
                        if (existingItem != null)
                        {
                            newNode.Tag = existingItem;
                        }
                        else
                        {
                            KnownCitationStyleCache.Add(knownCitationStyle);
                            newNode.Tag = knownCitationStyle;
                        }

                        newNode.Enabled = !Engine.CitationStyleManager.Contains(knownCitationStyle.Id);
                    }
                }
            }
            catch (Exception exception)
            {
                exception.Track(SeverityLevel.Error);
            }
            finally
            {
                if (!Disposing && !IsDisposed)
                {
                    advancedSearchResultingCitationStylesTree.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending; // re-enable sorting again
                    advancedSearchResultingCitationStylesTree.EndUpdate();
                    advancedSearchResultsTitleLabel.Refresh();
                }
            }
        }
        #endregion

        /// <summary>
        /// Recomputes control states. The add button follows the tree of the active mode. The
        /// advanced short-reference-type and order-of-reference-numbers editors are enabled, greyed
        /// and reset according to the choices they depend on.
        /// </summary>
        protected override void UpdateGui()
        {
            bool enabled = true;
            Color enabledColor = Color.FromArgb(75, 75, 75);
            Color disabledColor = Color.DarkGray;

            if (IsInAdvancedSearchMode)
            {
                // Nodes.All is read as an object array and cast per item. The add button is
                // enabled only if at least one node is both checked and enabled, so a checked
                // style the user already owns does not count.
                var checkedItemAdvanced = ((object[])advancedSearchResultingCitationStylesTree.Nodes.All).FirstOrDefault(item => ((Infragistics.Win.UltraWinTree.UltraTreeNode)item).CheckedState == CheckState.Checked && ((Infragistics.Win.UltraWinTree.UltraTreeNode)item).Enabled);
                addCitationStyleButton.Enabled = checkedItemAdvanced != null;
            }

            if (IsInSimpleSearchMode)
            {
                var checkedItemSimple = ((object[])simpleSearchResultingCitationStylesTree.Nodes.All).FirstOrDefault(item => ((Infragistics.Win.UltraWinTree.UltraTreeNode)item).CheckedState == CheckState.Checked && ((Infragistics.Win.UltraWinTree.UltraTreeNode)item).Enabled);
                addCitationStyleButton.Enabled = checkedItemSimple != null;
            }


            // The dependent-editor logic runs only once both editors exist and have a selection,
            // which protects early UpdateGui calls before the lists are filled.
            if (advancedSearchOrderOfReferenceNumbersEditor != null &&
                advancedSearchOrderOfReferenceNumbersEditor.SelectedItem != null &&
                advancedSearchShortReferenceTypeEditor != null &&
                advancedSearchShortReferenceTypeEditor.SelectedItem != null)
            {
                StyleFinderPlaceOfReferences placeOfReferences = (StyleFinderPlaceOfReferences)advancedSearchPlaceOfReferencesEditor.SelectedItem;
                StyleFinderShortReferenceType shortReferenceType = (StyleFinderShortReferenceType)advancedSearchShortReferenceTypeEditor.SelectedItem;
                // Short reference type is only meaningful when references are not only in
                // footnotes. With OnlyInFootnotes the editor is greyed and forced back to
                // Indifferent.
                enabled = placeOfReferences != StyleFinderPlaceOfReferences.OnlyInFootnotes;
                advancedSearchShortReferenceTypeLabel.ForeColor = enabled ? enabledColor : disabledColor;
                advancedSearchShortReferenceTypeEditor.Enabled = enabled;
                advancedSearchShortReferenceTypeEditor.ForeColor = enabled ? enabledColor : disabledColor;
                if (!enabled && shortReferenceType != StyleFinderShortReferenceType.Indifferent)
                    advancedSearchShortReferenceTypeEditor.SelectedItem = StyleFinderShortReferenceType.Indifferent;

                StyleFinderOrderOfReferenceNumbers orderOfReferenceNumbers = (StyleFinderOrderOfReferenceNumbers)advancedSearchOrderOfReferenceNumbersEditor.SelectedItem;
                // Order of reference numbers only applies when the short reference type is
                // ReferenceNumbers. For example, with Indifferent the editor is greyed, and any
                // value other than Indifferent is reset to Indifferent.
                enabled = shortReferenceType == StyleFinderShortReferenceType.ReferenceNumbers;
                advancedSearchOrderOfReferenceNumbersLabel.ForeColor = enabled ? enabledColor : disabledColor;
                advancedSearchOrderOfReferenceNumbersEditor.Enabled = enabled;
                advancedSearchOrderOfReferenceNumbersEditor.ForeColor = enabled ? enabledColor : disabledColor;
                if (!enabled && orderOfReferenceNumbers != StyleFinderOrderOfReferenceNumbers.Indifferent)
                    advancedSearchOrderOfReferenceNumbersEditor.SelectedItem = StyleFinderOrderOfReferenceNumbers.Indifferent;
            }

            base.UpdateGui();
        }

        #region Event Handlers

        /// <summary>
        /// Fetches every checked style through Engine.CitationStyleManager, one after another, then
        /// closes the dialog with OK. An exception closes it with Cancel instead.
        /// </summary>
        private async void addCitationStyleButton_Click(object sender, EventArgs e)
        {
            // This check is needed to properly work with the 'Enter' key in the help text editor
            if (_isDownloading) return;
            // The _isDownloading flag blocks re-entry while the awaited downloads run, since this
            // async void handler can be raised again before the first call finishes.
            try
            {
                _isDownloading = true;
                ShowAddCitationStyleWaitState(true);
                Tree citationStyleTree = null;
                if (IsInSimpleSearchMode)
                {
                    citationStyleTree = simpleSearchResultingCitationStylesTree;
                }
                else if (IsInAdvancedSearchMode)
                {
                    citationStyleTree = advancedSearchResultingCitationStylesTree;
                }

                // Returning here still runs the finally block, so the wait state and flag are
                // restored and DialogResult is left unchanged.
                if (citationStyleTree == null) return;
                // Disabled nodes are not filtered here; every checked node in the active tree is
                // fetched.
                IEnumerable<Infragistics.Win.UltraWinTree.UltraTreeNode> checkedNodes = ((object[])citationStyleTree.Nodes.All).Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Where(item => item.CheckedState == CheckState.Checked);
                foreach (var item in checkedNodes.Select(item => item.Tag as KnownCitationStyle))
                {
                    // A null result is only logged with the style name and Id, and the loop
                    // continues with the remaining styles.
                    CitationStyle citationStyle = await Engine.CitationStyleManager.GetAsync(item, CancellationToken.None);
                    if (citationStyle == null)
                    {
                        Telemetry.TrackTrace($"AddCitationStyle: CitationStyle is null",SeverityLevel.Error, ("Name", item.Name), ("id", item.Id));
                    }
                }

                // Setting DialogResult on a modally shown form closes it, so this is the normal
                // exit after all downloads.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ignored)
            {
                ignored.Track(SeverityLevel.Critical);
                DialogResult = DialogResult.Cancel;
            }
            finally
            {
                // Restored in finally so the buttons come back after both success and failure.
                ShowAddCitationStyleWaitState(false);
                _isDownloading = false;
            }
        }

        /// <summary>
        /// Checking a node also selects it, which leads to the select handler below refreshing the
        /// details. Unchecking leaves the selection alone.
        /// </summary>
        private void simpleSearchResultingCitationStyleTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            //ignore when loading control
            if (_isLoading) return;

            // Ignore unchecking
            if (e.TreeNode.CheckedState == CheckState.Unchecked) return;

            // Set selected node when checking
            e.TreeNode.Selected = true;
        }

        /// <summary>
        /// Selecting a node checks it and reloads the details, so a click on a row has the same
        /// effect as ticking it. Only the first newly selected node is used.
        /// </summary>
        private async void simpleSearchResultingCitationStyleTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            //ignore when loading control
            if (_isLoading) return;

            // Ignore empty selection
            if (e.NewSelections.Count == 0) return;

            // Checking here raises AfterCheck again. That handler only sets Selected on the node
            // that is already selected.
            e.NewSelections[0].CheckedState = CheckState.Checked;
            await RefreshSimpleSearchCitationStyleDetails();
        }

        /// <summary>
        /// Advanced-tree counterpart of the simple AfterCheck handler, with the same loading and
        /// unchecking guards.
        /// </summary>
        private void advancedSearchResultingCitationStyleTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            //ignore when loading control
            if (_isLoading) return;

            // Ignore unchecking
            if (e.TreeNode.CheckedState == CheckState.Unchecked) return;

            // Set selected node when checking
            e.TreeNode.Selected = true;
        }

        /// <summary>
        /// Advanced-tree counterpart of the simple AfterSelect handler. It checks the first newly
        /// selected node and refreshes the advanced details.
        /// </summary>
        private async void advancedSearchResultingCitationStyleTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            //ignore when loading control
            if (_isLoading) return;

            // Ignore empty selection
            if (e.NewSelections.Count == 0) return;

            e.NewSelections[0].CheckedState = CheckState.Checked;
            await RefreshAdvancedSearchCitationStyleDetails();
        }
        /// <summary>
        /// Moves keyboard focus to the first criterion of the tab just opened, so typing can start
        /// without a click.
        /// </summary>
        private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (mainTabControl == null) return;
            if (mainTabControl.ActiveTab == null) return;
            if (mainTabControl.ActiveTab == SimpleSearchTab)
            {
                simpleCriteriaEditor.Focus();
            }
            else if (mainTabControl.ActiveTab == AdvancedSearchTab)
            {
                advancedSearchLanguageEditor.Focus();
            }
        }
        /// <summary>
        /// Shared change handler for the criteria editors. Simple mode runs an awaited query,
        /// coalescing changes that arrive meanwhile. Advanced mode first adjusts the
        /// short-reference-type list when the place-of-references editor changed, then searches or
        /// clears.
        /// </summary>
        private async void textEditor_TextChanged(object sender, EventArgs e)
        {
            // ignore when loading control
            if (_isLoading) return;

            // ignore when disposing form
            if(Disposing||IsDisposed) return;

            // Overlapping searches for performance improvement using await
            if (_searching)
            {
                // A change during a running query only marks it pending. The do-while loop below
                // reruns the query once the current one ends, so a burst of keystrokes yields one
                // extra query rather than one per key.
                _searchPending = true;
                return;
            }

            bool hasCriteria = false;
            try
            {
                if (IsInSimpleSearchMode)
                {
                    // No criteria means empty text, no culture, and concentration area and
                    // citation system both at their zero enum value. In that case no query runs.
                    hasCriteria = !(String.IsNullOrWhiteSpace(SimpleSearchEnteredFreeTextCriteria) && String.IsNullOrWhiteSpace(SimpleSearchSelectedCulture) && (int)SimpleSearchSelectedConcentrationArea == 0 && (int)SimpleSearchSelectedCitationSystem == 0);
                    if (! hasCriteria) return;
                    // Overlapping searches for performance improvement using await
                    do
                    {
                      // The flag is cleared before each query, so only changes made during that
                      // query trigger another pass.
                      _searchPending = false;
                      await ExecuteSimpleSearchQueryAsync(CancellationToken.None) ;
                    } while (_searchPending);
                }
                else if (IsInAdvancedSearchMode)
                {
                    TextEditor editor = sender as TextEditor;
                    // Only a change of the place-of-references editor rebuilds the
                    // short-reference-type list; other editors skip straight to the criteria
                    // check.
                    if (editor != null && editor == advancedSearchPlaceOfReferencesEditor)
                    {
                        if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.InFootnotesAndBibliography)
                        {
                            var selectedValue = advancedSearchShortReferenceTypeEditor.SelectedItem;
                            var omitValues = new Enum[] { StyleFinderShortReferenceType.ReferenceNumbers };
                            // With references in footnotes and bibliography, ReferenceNumbers is
                            // removed from the choices. The previous selection is kept when it is
                            // still listed, otherwise Indifferent is chosen.
                            advancedSearchShortReferenceTypeEditor.SetListItemsFromEnum(typeof(StyleFinderShortReferenceType), false, omitValues);
                            if (!omitValues.Contains(selectedValue))
                            {
                                advancedSearchShortReferenceTypeEditor.SelectedItem = selectedValue;
                            }
                            else
                            {
                                advancedSearchShortReferenceTypeEditor.SelectedItem = StyleFinderShortReferenceType.Indifferent;
                            }
                        }
                        else
                        {
                            // Any other place of references restores the full list and always
                            // resets the choice to Indifferent.
                            advancedSearchShortReferenceTypeEditor.SetListItemsFromEnum(typeof(StyleFinderShortReferenceType), false);
                            advancedSearchShortReferenceTypeEditor.SelectedItem = StyleFinderShortReferenceType.Indifferent;
                        }
                    }

                    // The advanced search counts as empty only when the culture is blank and all
                    // twelve enum criteria sit at zero.
                    hasCriteria = !(String.IsNullOrWhiteSpace(AdvancedSearchSelectedCulture) && (int)AdvancedSearchSelectedPlaceOfReferences == 0 && (int)AdvancedSearchSelectedShortReferenceType == 0 && (int)AdvancedSearchSelectedOrderOfReferenceNumbers == 0 && (int)AdvancedSearchSelectedFullReferenceAuthorsNameOrder == 0 && (int)AdvancedSearchSelectedFullReferenceAuthorsNameSeparator == 0 && (int)AdvancedSearchSelectedFullReferenceAuthorsLastNameFontStyle == 0 && (int)AdvancedSearchSelectedFullReferenceAuthorsFirstNameFormat == 0 && (int)AdvancedSearchSelectedFullReferenceBookTitleFormat == 0 && (int)AdvancedSearchSelectedFullReferenceBookUsesPublisher == 0 && (int)AdvancedSearchSelectedFullReferenceBookUsesEdition == 0 && (int)AdvancedSearchSelectedFullReferenceJournalArticleTitleFormat == 0 && (int)AdvancedSearchSelectedFullReferenceJournalArticleJournalNameFormat == 0);
                    if (!hasCriteria)
                    {
                        ClearAdvancedSearchResults();
                    }
                    else
                    {
                        // This call is not awaited, so the handler returns while the advanced
                        // query runs.
                        ExecuteAdvancedSearchQuery();
                    }
                }
            }  
            catch (Exception ignored)
            {
                // Exceptions are tracked and swallowed, since an async void handler would
                // otherwise let them escape to the message loop.
                ignored.Track(SeverityLevel.Critical);
            }
        }
        #endregion

        /// <summary>
        /// Clicking the empty panel area sends focus to the simple criteria editor.
        /// </summary>
        private void splitContainerEx1_Panel1_Click(object sender, EventArgs e)
        {
            simpleCriteriaEditor.Focus();
        }

        /// <summary>
        /// Moving the splitter resizes the preview pane, so CenterPreviewWaitStateGif is rerun
        /// after each move.
        /// </summary>
        private void simpleSearchVerticalSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            CenterPreviewWaitStateGif();
        }

        /// <summary>
        /// Same as the simple-search splitter handler, for the advanced-search layout.
        /// </summary>
        private void advancedSearchVerticalSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            CenterPreviewWaitStateGif();
        }

        /// <summary>
        /// Shared handler that scrolls the advanced criteria panel to the sending editor. Editors
        /// placed anywhere else, and senders that are not TextEditors, are ignored.
        /// </summary>
        private void ScrollIntoView(object sender, EventArgs e)
        {
            var control = sender as TextEditor;
            if (control == null) return;
            if (control.Parent == null) return;
            if (control.Parent != advancedSearchCriteriaPanel) return;
            advancedSearchCriteriaPanel.ScrollControlIntoView(control);
        }

        #endregion

        /// <summary>
        /// Disposes the designer's components container when called from Dispose, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
