/*
 * Finds the editor control that shows a given reference property, optionally bringing its
 * workspace, tab page or the additional fields form into view. It also collapses the reference
 * editor's filter navigation pane and gives its width back to the left pane. It routes the print,
 * print-special, print-to-file and print-to-file-special commands by active workspace and
 * knowledge organizer tab. Those commands either build a composer and hand it to OutputHelper, or
 * open a bibliography or compilation dialog. The remaining methods insert placeholders, follow
 * entity links, close every project shell on quit and render the active reference preview. The
 * methods share form state such as ActiveWorkspace, _activeReference and Program.Settings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Code

        /// <summary>
        /// Returns the control that edits the property on the current reference, and reports
        /// through isOnAdditionalFieldsForm where that control lives. The flag is false for a
        /// control on the main form, true when the property belongs on the additional fields form,
        /// and null when there is nothing to show. It is null for a null property, and for a core
        /// field the reference type lacks whose value is empty. With switchToCorrespondingTabPage
        /// false, nothing on screen changes and the additional fields case returns null.
        /// </summary>
        private Control GetControlForProperty(ReferencePropertyDescriptor property, out bool? isOnAdditionalFieldsForm, bool switchToCorrespondingTabPage = true)
        {
            // A null property has no control and no location, so both results are null.
            if (property is null)
            {
                isOnAdditionalFieldsForm = null;
                return null;
            }

            // Returns early when the caller only asks where a field lives, which lets
            // IsFieldOnAdditionalFieldsForm query the location without moving the user to another
            // workspace or tab.
            void ShowReferenceEditorTabPage(MainFormReferencesTabPage tabPage)
            {
                if (!switchToCorrespondingTabPage)
                    return;

                ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                ActiveReferenceEditorTabPage = tabPage;
            }

            // Properties with a dedicated editor map to a fixed control and tab page, and each of
            // these reports false for the additional fields form.
            switch (property.PropertyId)
            {
                case ReferencePropertyId.ChildReferences:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Overview);
                    return overviewSmartRepeater;

                case ReferencePropertyId.Evaluation:
                case ReferencePropertyId.EvaluationRtf:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Content);
                    return evaluationEditor;

                case ReferencePropertyId.Authors:
                case ReferencePropertyId.Editors:
                case ReferencePropertyId.ReferenceType:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Reference);
                    // Authors, editors and the reference type all lead to the first core field
                    // pair's text editor, so this needs _coreFieldsLabelAndEditorPairs to hold at
                    // least one entry or the indexer throws.
                    return _coreFieldsLabelAndEditorPairs[0].TextEditor;

                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.AbstractRtf:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Content);
                    return abstractEditor;

                case ReferencePropertyId.TableOfContents:
                case ReferencePropertyId.TableOfContentsRtf:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Content);
                    return tableOfContentsEditor;

                case ReferencePropertyId.Rating:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Content);
                    return ratingEditor;

                case ReferencePropertyId.Keywords:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Context);
                    return keywordsEditor;

                case ReferencePropertyId.Groups:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Context);
                    return groupsEditor;

                case ReferencePropertyId.Categories:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Context);
                    return categoriesEditor;

                case ReferencePropertyId.Quotations:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Quotations);
                    return quotationSmartRepeater;

                case ReferencePropertyId.Tasks:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.TasksAndLocations);
                    return tasksSmartRepeater;

                case ReferencePropertyId.Locations:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.TasksAndLocations);
                    return locationsSmartRepeater;

                case ReferencePropertyId.ShortTitle:
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Reference);
                    // The short title has no pair of its own here and is reached through the Title
                    // pair; if no pair holds Title, Find returns null and so does the whole
                    // expression.
                    return _coreFieldsLabelAndEditorPairs.Find(item => ReferenceEquals(item.Property, ReferencePropertyDescriptor.Title))?.TextEditor;
            }

            // A core field that the active reference's type carries is edited inline on the
            // Reference tab. A core field the type lacks but that still holds text falls through
            // to the additional fields lookup below.
            if (property.IsCoreField)
            {
                if (_activeReference.HasCoreField(property.CoreFieldId))
                {
                    isOnAdditionalFieldsForm = false;
                    ShowReferenceEditorTabPage(MainFormReferencesTabPage.Reference);
                    // Find compares by reference identity, so the descriptor passed in must be the
                    // same instance stored in the pair, not an equal copy.
                    return _coreFieldsLabelAndEditorPairs.Find(item => ReferenceEquals(item.Property, property))?.TextEditor;
                }

                // The cast requires the descriptor to be a PropertyDescriptor<Reference>. A null
                // or empty string value means the hidden core field has nothing worth showing, so
                // no control is returned.
                if (string.IsNullOrEmpty(((PropertyDescriptor<Reference>)property).GetValueAsString(_activeReference)))
                {
                    isOnAdditionalFieldsForm = null;
                    return null;
                }
            }

            // A pending refresh is carried out before the additional pairs are searched, so the
            // pair list and each pair's IsRefreshed flag reflect the current reference; this runs
            // even when only the location is queried.
            if (_refreshReferencePending)
                RefreshReference();

            var pair = _additionalFieldsLabelAndEditorPairs.Find(item => ReferenceEquals(item.Property, property));
            // A pair that exists and has been refreshed is shown inline on the Reference tab, so
            // the field counts as being on the main form.
            if (pair != null && pair.IsRefreshed)
            {
                isOnAdditionalFieldsForm = false;
                ShowReferenceEditorTabPage(MainFormReferencesTabPage.Reference);
                return pair.TextEditor;
            }

            // Every other property is reported as living on the additional fields form; when
            // switching is off the form is not opened and no control is returned.
            isOnAdditionalFieldsForm = true;
            if (!switchToCorrespondingTabPage)
                return null;

            // Opens the additional fields form for the active reference and lets that form resolve
            // the control for the property.
            var additionalFieldsForm = ProjectShell.ShowAdditionalFieldsForm(_activeReference);
            return additionalFieldsForm.GetControlForProperty(property);
        }

        /// <summary>
        /// Reads the active item of the target links list and navigates to its Source; nothing
        /// happens when no item is active or it has no source.
        /// </summary>
        private void GoToSourceEntityLink()
        {
            if (targetEntityLinksSmartRepeater.ActiveListItem == null || targetEntityLinksSmartRepeater.ActiveListItem.Source == null)
                return;

            ProjectShell.ShowCitaviEntity(targetEntityLinksSmartRepeater.ActiveListItem.Source);
        }
        /// <summary>
        /// Mirrors GoToSourceEntityLink: reads the active item of the source links list and
        /// navigates to its Target, doing nothing if either is missing.
        /// </summary>
        private void GoToTargetEntityLink()
        {
            if (sourceEntityLinksSmartRepeater.ActiveListItem == null || sourceEntityLinksSmartRepeater.ActiveListItem.Target == null)
                return;

            ProjectShell.ShowCitaviEntity(sourceEntityLinksSmartRepeater.ActiveListItem.Target);
        }
        /// <summary>
        /// A focused preview whose placeholder command is enabled takes priority. Otherwise the
        /// content to insert depends on the workspace, and workspaces other than the two handled
        /// below insert nothing.
        /// </summary>
        private void InsertPlaceholder(bool asFootnote = false)
        {
            if (PreviewControl.ContainsFocus && PreviewControl.IsCommandEnabled(PreviewCommand.InsertPlaceholder))
            {
                PreviewControl.InsertPlaceholder(asFootnote);
                return;
            }
            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    // On the Quotations tab with at least one quotation selected, those quotations
                    // are inserted; otherwise the selected references are used, except while the
                    // active reference is the one held in _newReference.
                    if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations && quotationSmartRepeater.SelectedItems.Any())
                        quotationSmartRepeater.SelectedItems.InsertIntoPreferredTextEditor(this, asFootnote);
                    else if (_activeReference != _newReference)
                        GetSelectedReferences().InsertIntoPreferredTextEditor(this, null, asFootnote);
                    break;
                case MainFormWorkspace.KnowledgeOrganizer:
                    // In the knowledge organizer the selected knowledge items are inserted
                    // regardless of the active tab.
                    GetSelectedKnowledgeItems().InsertIntoPreferredTextEditor(this, asFootnote);
                    break;
            }
        }
        /// <summary>
        /// Runs the full lookup with switching turned off, so no tab changes and no additional
        /// fields form opens. A pending reference refresh can still run as a side effect, and only
        /// the location flag is returned.
        /// </summary>
        internal bool? IsFieldOnAdditionalFieldsForm(ReferencePropertyDescriptor property)
        {
            bool? isOnAdditionalFieldsForm;
            GetControlForProperty(property, out isOnAdditionalFieldsForm, false);
            return isOnAdditionalFieldsForm;
        }
        /// <summary>
        /// Collapses the reference editor's navigation pane, swaps which filter toolbar buttons are
        /// visible, and stores the pane's width relative to its container for later restoring. It
        /// then shrinks the left pane by the freed width and stops observing the project reference
        /// collections.
        /// </summary>
        private void HideReferenceEditorFilterTabs()
        {
            UpdateReferenceEditorFilterBar(false);

            // Remembers whether the toolbar manager was already in an update, so that only the
            // level that began the batch ends it and an outer caller's batch is not closed early.
            var isUpdating = ReferenceEditorFilterTBM.IsUpdating;

            try
            {
                if (!isUpdating)
                    ReferenceEditorFilterTBM.BeginUpdate();

                // With no active filter the four filter tab buttons come back and the explorer bar
                // button is hidden; with a filter in place the visibility is reversed.
                if (_referenceEditorFilterSet.IsEmpty)
                {
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = true;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = true;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = true;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = true;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = false;
                }
                else
                {
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = false;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = false;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = false;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = false;
                    ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = true;
                }
            }
            finally
            {
                if (!isUpdating)
                    ReferenceEditorFilterTBM.EndUpdate();
            }

            _referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally = false;

            // The width is read before Panel1 is collapsed below; it feeds both the saved ratio
            // and the left pane shrink.
            var referenceEditorNavigationPanelWidth = referenceEditorNavigationSplitContainer.SplitterDistance;

            // Convert.ToSingle avoids integer division: a splitter distance of 300 in a 1200-wide
            // container stores 0.25 instead of 0. The ratio is only stored while the reference
            // editor is the active workspace.
            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
                Program.Settings.MainForm.ReferenceEditorNavigationSplitterRelativeDistance =
                    Convert.ToSingle(referenceEditorNavigationPanelWidth) / referenceEditorNavigationSplitContainer.Width;
            UpdateReferenceEditorNavigationSplitContainerMinSize(true);

            referenceEditorNavigationSplitContainer.Panel1Collapsed = true;

            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
            {
                ChangeLeftPaneMinExpandedWidth(Control2.ScaleX(200));

                if (!IsLeftPaneCollapsed)
                    mainExplorerBar.Width = Math.Max(mainExplorerBar.Width - referenceEditorNavigationPanelWidth, LeftPaneMinExpandedWidth);

                AdjustSplittersAfterResize();

                // Moves focus to the navigation grid when it sat inside the collapsed panel, so
                // keyboard focus does not stay on a hidden control.
                if (referenceEditorNavigationSplitContainer.Panel1.ContainsFocus)
                    referenceEditorNavigationGrid.Focus();
            }

            // With the filter pane closed, the project reference lists no longer need to be
            // observed, so both observers are switched off.
            ObserveProjectReferences(false);
            ObserveProjectReferencesWithNoCatgoryOrKeywordOrGroup(false);
        }
        /// <summary>
        /// Lets preview commands go through the same pre-command handling as the form's own
        /// commands.
        /// </summary>
        internal void OnBeforePerformingPreviewCommand(BeforePerformingCommandEventArgs e)
        {
            OnBeforePerformingCommand(e);
        }
        /// <summary>
        /// When scaling is needed, both entity link title labels are nudged up by two scaled units
        /// before the base class finishes its scaling pass.
        /// </summary>
        protected override void PolishScaling()
        {
            if (Control2.NeedsScaling)
            {
                sourceEntityLinksTitleLabel.Top -= Control2.ScaleY(2);
                targetEntityLinksTitleLabel.Top -= Control2.ScaleY(2);
            }

            base.PolishScaling();
        }
        /// <summary>
        /// Prints immediately without an options dialog, choosing the content from the active
        /// workspace. Validate runs first so pending edits in the focused control are validated
        /// before output is composed.
        /// </summary>
        private void Print()
        {
            Validate();

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    // Only the references that pass the current filter go into the bibliography
                    // sent to the printer.
                    var references = GetFilteredReferences();

                    var bibliographyComposer =
                        new BibliographyComposer(Program.Engine, references);

                    using (var outputHelper = new OutputHelper(this, bibliographyComposer))
                    {
                        outputHelper.CloseOutputOptionsFormOnFinish = false;
                        outputHelper.Output(OutputOption.Printer);
                    }
                    break;

                case MainFormWorkspace.KnowledgeOrganizer:
                    switch (ActiveKnowledgeOrganizerFilterTab)
                    {
                        case KnowledgeOrganizerFilterTab.Categories:
                            // Category compilations include subcategories and take the
                            // empty-category choice from settings. The image flags below are set
                            // on the result of Clone() rather than on the settings object itself.
                            var compilationComposer = new CompilationComposer(Project)
                            {
                                IncludeSubcategories = true,
                                IncludeEmptyCategories = Program.Settings.Output.Compilation.IncludeEmptyCategories,
                                KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                            };
                            compilationComposer.KnowledgeItemComposition.EmbedImage = true;
                            compilationComposer.KnowledgeItemComposition.ResampleImage = true;

                            using (var outputHelper = new OutputHelper(this, compilationComposer))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.Printer);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Keywords:
                            var compilationByKeywordComposer =
                                new CompilationByKeywordComposer(Project)
                                {
                                    KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                                };
                            compilationByKeywordComposer.KnowledgeItemComposition.EmbedImage = true;
                            compilationByKeywordComposer.KnowledgeItemComposition.ResampleImage = true;

                            using (var outputHelper = new OutputHelper(this, compilationByKeywordComposer))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.Printer);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Groups:
                            // The Groups tab compiles all project knowledge items except those of
                            // type ReferenceProperty, using the plain compilation composer without
                            // category options.
                            var compilationComposerForGroups = new CompilationComposer(Project)
                            {
                                Collection = Project.AllKnowledgeItems.Where(item => item.KnowledgeItemType != KnowledgeItemType.ReferenceProperty),
                                KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                            };
                            compilationComposerForGroups.KnowledgeItemComposition.EmbedImage = true;
                            compilationComposerForGroups.KnowledgeItemComposition.ResampleImage = true;

                            using (var outputHelper = new OutputHelper(this, compilationComposerForGroups))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.Printer);
                            }
                            break;
                    }
                    break;

                case MainFormWorkspace.TaskPlanner:
                    try
                    {
                        // The wait cursor is restored in finally, so it returns to default even if
                        // task output throws.
                        Cursor = Cursors.WaitCursor;
                        OutputTaskItems(OutputOption.Printer, false, false);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
            }
        }
        /// <summary>
        /// Same workspace and tab routing as Print, but it opens the matching option dialog instead
        /// of printing directly. The Keywords and Groups tabs share the keyword compilation dialog.
        /// </summary>
        private void PrintSpecial()
        {
            Validate();

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    using (var createBibliographyDialog = new CreateBibliographyDialog(this, OutputOption.Printer))
                    {
                        createBibliographyDialog.ShowDialog(this);
                    }
                    break;

                case MainFormWorkspace.KnowledgeOrganizer:
                    switch (ActiveKnowledgeOrganizerFilterTab)
                    {
                        case KnowledgeOrganizerFilterTab.Categories:
                            using (var createCompilationDialog = new CreateCompilationDialog(this, OutputOption.Printer))
                            {
                                createCompilationDialog.ShowDialog(this);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Keywords:
                        case KnowledgeOrganizerFilterTab.Groups:
                            using (var createCompilationByKeywordDialog = new CreateCompilationByKeywordDialog(this, OutputOption.Printer))
                            {
                                createCompilationByKeywordDialog.ShowDialog(this);
                            }
                            break;
                    }
                    break;

                case MainFormWorkspace.TaskPlanner:
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        OutputTaskItems(OutputOption.Printer, true, false);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
            }
        }
        /// <summary>
        /// Mirrors Print but writes to a file. For the Categories and Keywords tabs, the image
        /// flags come from the publication assistant settings, while the Groups tab still forces
        /// both flags to true.
        /// </summary>
        private void PrintToFile()
        {
            Validate();

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    var references = GetFilteredReferences();

                    var bibliographyComposer =
                        new BibliographyComposer(Program.Engine, references);

                    using (var outputHelper = new OutputHelper(this, bibliographyComposer))
                    {
                        outputHelper.CloseOutputOptionsFormOnFinish = false;
                        outputHelper.Output(OutputOption.File);
                    }
                    break;

                case MainFormWorkspace.KnowledgeOrganizer:
                    switch (ActiveKnowledgeOrganizerFilterTab)
                    {
                        case KnowledgeOrganizerFilterTab.Categories:
                            var compilationComposer =
                                new CompilationComposer(Project)
                                {
                                    IncludeSubcategories = true,
                                    IncludeEmptyCategories = Program.Settings.Output.Compilation.IncludeEmptyCategories,
                                    KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                                };
                            compilationComposer.KnowledgeItemComposition.EmbedImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
                            compilationComposer.KnowledgeItemComposition.ResampleImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;

                            using (var outputHelper = new OutputHelper(this, compilationComposer))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.File);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Keywords:
                            var compilationByKeywordComposer =
                                new CompilationByKeywordComposer(Project)
                                {
                                    KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                                };
                            compilationByKeywordComposer.KnowledgeItemComposition.EmbedImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
                            compilationByKeywordComposer.KnowledgeItemComposition.ResampleImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;

                            using (var outputHelper = new OutputHelper(this, compilationByKeywordComposer))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.File);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Groups:
                            var compilationComposerForGroups = new CompilationComposer(Project)
                            {
                                Collection = Project.AllKnowledgeItems.Where(item => item.KnowledgeItemType != KnowledgeItemType.ReferenceProperty),
                                KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone(),
                            };
                            compilationComposerForGroups.KnowledgeItemComposition.EmbedImage = true;
                            compilationComposerForGroups.KnowledgeItemComposition.ResampleImage = true;

                            using (var outputHelper = new OutputHelper(this, compilationComposerForGroups))
                            {
                                outputHelper.CloseOutputOptionsFormOnFinish = false;
                                outputHelper.Output(OutputOption.File);
                            }
                            break;
                    }
                    break;

                case MainFormWorkspace.TaskPlanner:
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        OutputTaskItems(OutputOption.File, false, false);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
            }
        }

        /// <summary>
        /// File counterpart of PrintSpecial: the same dialogs are opened with OutputOption.File,
        /// and the task planner output passes true as in PrintSpecial.
        /// </summary>
        private void PrintToFileSpecial()
        {
            Validate();

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    using (var createBibliographyDialog = new CreateBibliographyDialog(this, OutputOption.File))
                    {
                        createBibliographyDialog.ShowDialog(this);
                    }
                    break;

                case MainFormWorkspace.KnowledgeOrganizer:
                    switch (ActiveKnowledgeOrganizerFilterTab)
                    {
                        case KnowledgeOrganizerFilterTab.Categories:
                            using (var createCompilationDialog = new CreateCompilationDialog(this, OutputOption.File))
                            {
                                createCompilationDialog.ShowDialog(this);
                            }
                            break;

                        case KnowledgeOrganizerFilterTab.Keywords:
                        case KnowledgeOrganizerFilterTab.Groups:
                            using (var createCompilationByKeywordDialog = new CreateCompilationByKeywordDialog(this, OutputOption.File))
                            {
                                createCompilationByKeywordDialog.ShowDialog(this);
                            }
                            break;
                    }
                    break;

                case MainFormWorkspace.TaskPlanner:
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        OutputTaskItems(OutputOption.File, true, false);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes project shells one at a time and stops at the first one that refuses to close,
        /// leaving the rest open. The loop always closes index 0, so it relies on each successful
        /// CloseAsync removing that shell from Program.ProjectShells.
        /// </summary>
        private async Task QuitApplicationAsync()
        {
            var success = true;

            // Without backups, AskForQuit is cleared while the shells close. It is set back to
            // true only when a close fails, so after a full quit it stays false.
            if (!Program.Settings.Backup.CreateBackup)
            {
                Program.AskForQuit = false;
                while (Program.ProjectShells.Any())
                {
                    success = await Program.ProjectShells[0].CloseAsync(false);
                    if (!success)
                    {
                        break;
                    }
                }
                if (!success)
                    Program.AskForQuit = true;
            }
            else
            {
                while (Program.ProjectShells.Any())
                {
                    success = await Program.ProjectShells[0].CloseAsync(false);
                    if (!success)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Composes a simple preview of the active reference alone and loads it straight into the
        /// active reference editor.
        /// </summary>
        private void RefreshActiveReferenceEditor()
        {
            var document =
                CitationManager.ComposePreviewDocument(new[] { _activeReference }, PreviewCompositionOptions.CreateSimplePreviewOptions());

            // The deep search reaches every paragraph in the document, including nested ones, and
            // gives each a right indent of 5 points.
            foreach (Aspose.Words.Paragraph paragraph in document.GetChildNodes(Aspose.Words.NodeType.Paragraph, true))
                paragraph.ParagraphFormat.RightIndent = 5;

            // Paragraph formatting is applied from the first paragraph of the document's first
            // section.
            var settings = new SetDocumentTextDirectSettings
            {
                ApplyParagraphFormatType = ApplyParagraphFormatType.DocumentFirstSectionFirstParagraph
            };

            activeReferenceEditor.SetDocumentTextDirect(document, settings);
        }

        #endregion
    }
}
