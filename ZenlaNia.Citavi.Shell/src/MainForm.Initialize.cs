/*
 * Builds the main form's working state once its designer-created controls exist. It captures the
 * UI synchronization context, applies cursors and scaled sizes, and locks editors and hides
 * toolbar tools when the project is not read-write. It also assigns keyboard shortcuts, sizes the
 * three panes, and creates the filter sets and display collections that bind project references to
 * the navigation grid. It ends by activating a reference or creating one. Later steps depend on
 * earlier ones: the reference filter set exists before the grid display collection uses it, and
 * the grid is bound before its row count is read. The _initializing flag is held true for the
 * whole run and restored in a finally block.
 */
using System;
using System.Drawing;
using System.Threading;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using ZenlaNia.Citavi.Citations;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Shell.Dialogs;
using Infragistics.Win.UltraWinTree;
using System.Collections.Generic;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using Infragistics.Win.UltraWinExplorerBar;
using ZenlaNia.ApplicationInsights;
namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        /// <summary>
        /// Runs as one long sequence with no early return. Each phase assumes the previous ones
        /// finished, so new setup that reads bound data belongs after the Data region, and setup
        /// that only touches controls can go anywhere before it. Telemetry traces split the run
        /// into named phases, so a log shows the last phase reached if an exception escapes.
        /// </summary>
        internal void Initialize()
        {
            // The context is stored only when none has been stored yet, so the first form to
            // initialize sets it and later forms leave it as is. The `as` cast yields null when
            // this runs off the UI thread or under a different context type; the stored value then
            // stays null and the next call tries again.
            if (Environment.WindowsFormsSynchronizationContext == null)
                Environment.WindowsFormsSynchronizationContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            // The first of several trace markers; each names the phase about to run, ending with
            // an "(End)" marker just before the finally block.
            Telemetry.TrackTrace("MainForm.Initialize");

            // Saves the current flag rather than assuming false, so a call made while the flag is
            // already true puts it back to true on exit instead of clearing it early.
            var initializingBackup = _initializing;

            try
            {
                // Any code that reads _initializing while this method runs sees true, including
                // handlers raised by the property and data-source changes below. The finally block
                // restores the saved value whether the body completes or throws.
                _initializing = true;

                // Workspace //
                var hotTrackButtonAppearance = new Infragistics.Win.Appearance { BackColor = Color.FromArgb(205, 232, 255) };
                // A single Appearance instance is shared by every tool on the ReferenceEditor
                // toolbar, so changing its properties later changes the hot-track look of all of
                // them at once. A missing toolbar simply skips the loop.
                var referenceEditorToolbar = MainTBM.Toolbars["ReferenceEditor"];
                if (referenceEditorToolbar != null)
                {
                    // NonInheritedTools limits the loop to tools placed directly on this toolbar;
                    // the appearance goes on InstanceProps, so copies of the same tool on other
                    // toolbars keep their own hot-track look.
                    foreach (var tool in referenceEditorToolbar.NonInheritedTools)
                        tool.InstanceProps.AppearancesSmall.HotTrackAppearance = hotTrackButtonAppearance;
                }

                // The handler is attached only when the lookup returns a tool, so a layout without
                // ExportCommon initializes without it. Calling Initialize a second time would
                // attach the handler again and it would then run twice per activation.
                var exportCommonButton = MainTBM.Tools["ExportCommon"];
                if (exportCommonButton != null)
                    exportCommonButton.AfterToolActivate += buttonTool1289_AfterToolActivate;

                // These controls respond to clicks, and the hand cursor marks them as clickable.
                // The two label picture boxes go back to the default cursor further down when the
                // project is read-only.
                ratingEditor.Cursor = KnownCursors.Hand;
                label1PictureBox.Cursor = KnownCursors.Hand;
                label2PictureBox.Cursor = KnownCursors.Hand;
                busyIndicatorAnimation.Cursor = KnownCursors.Hand;
                // Status bar image size and panel widths go through Control2 helpers instead of
                // raw pixel counts; for example, the busy indicator panel gets Control2.ScaleX(25)
                // rather than 25.
                statusBar.ScaledImageSize = Control2.GetSize(16, false);
                statusBar.Panels["BackgroundTaskFaultedImage"].Width = Control2.ScaleX(20);
                statusBar.Panels["BackgroundTaskSuceededImage"].Width = Control2.ScaleX(20);
                statusBar.Panels["BusyIndicatorAnimation"].Width = Control2.ScaleX(25);

                // Change cursor
                statusBar.Panels["CitationStylePanel"].Appearance.Cursor = KnownCursors.Hand;
                // Status panels are not controls, so the cursor goes on each panel's Appearance.
                // Panels looked up by key here must exist in the designer layout; a missing key
                // fails at this point of initialization.
                statusBar.Panels[AiPaperSearchStatusPanelKey].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["ModificationInfo"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["BackgroundTaskFaultedImage"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["BackgroundTaskSuceededImage"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["CloudUsersInfo"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["ModificationInfo"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["BackgroundTaskFaultedImage"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["BackgroundTaskSuceededImage"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["ChatStateImage"].Appearance.Cursor = KnownCursors.Hand;
                statusBar.Panels["CloudUsersInfo"].Appearance.Cursor = KnownCursors.Hand;

                // The busy indicator panel is made visible and clickable at startup, and the
                // animation control inside it gets the same hand cursor as the panel.
                statusBar.Panels["BusyIndicatorAnimation"].Visible = true;
                statusBar.Panels["BusyIndicatorAnimation"].Appearance.Cursor = KnownCursors.Hand;
                busyIndicatorAnimation.Cursor = KnownCursors.Hand;

                // Control.Cursor is an ambient property, so panels would inherit the split cursor
                // from their container. Setting each panel back to Default limits the split cursor
                // to the splitter bar between them.
                contentSplitContainer.Cursor = KnownCursors.HSplit;
                contentSplitContainer.Panel1.Cursor = Cursors.Default;
                contentSplitContainer.Panel2.Cursor = Cursors.Default;
                contextSplitContainer.Cursor = KnownCursors.HSplit;
                contextSplitContainer.Panel1.Cursor = Cursors.Default;
                contextSplitContainer.Panel2.Cursor = Cursors.Default;
                entityLinksSplitContainer.Cursor = KnownCursors.HSplit;
                entityLinksSplitContainer.Panel1.Cursor = Cursors.Default;
                entityLinksSplitContainer.Panel2.Cursor = Cursors.Default;
                entityLinksTextLinksSplitContainer.Cursor = KnownCursors.HSplit;
                entityLinksTextLinksSplitContainer.Panel1.Cursor = Cursors.Default;
                entityLinksTextLinksSplitContainer.Panel2.Cursor = Cursors.Default;
                keywordsCategoriesSplitContainer.Cursor = KnownCursors.HSplit;
                keywordsCategoriesSplitContainer.Panel1.Cursor = Cursors.Default;
                keywordsCategoriesSplitContainer.Panel2.Cursor = Cursors.Default;
                // This container is the only one given the vertical split cursor; the others all
                // get HSplit. The panels again reset to Default so only the bar shows it.
                referenceEditorNavigationSplitContainer.Cursor = KnownCursors.VSplit;
                referenceEditorNavigationSplitContainer.Panel1.Cursor = Cursors.Default;
                referenceEditorNavigationSplitContainer.Panel2.Cursor = Cursors.Default;
                tableOfContentsEvaluationSplitContainer.Cursor = KnownCursors.HSplit;
                tableOfContentsEvaluationSplitContainer.Panel1.Cursor = Cursors.Default;
                tableOfContentsEvaluationSplitContainer.Panel2.Cursor = Cursors.Default;
                tasksAndLocationsSplitContainer.Cursor = KnownCursors.HSplit;
                tasksAndLocationsSplitContainer.Panel1.Cursor = Cursors.Default;
                tasksAndLocationsSplitContainer.Panel2.Cursor = Cursors.Default;

                // AllowDrop lets items be dragged onto the quotation list. With
                // AutoSelectAfterDataSourceChange off, the repeater does not pick a selection by
                // itself when its data source is replaced.
                quotationSmartRepeater.AllowDrop = true;
                quotationSmartRepeater.AutoSelectAfterDataSourceChange = false;
                // A fresh quotation filter set is built from the current project and observed at
                // once, before any permission check, so it exists in both read-only and read-write
                // projects.
                _referenceEditorQuotationsFilterSet = new KnowledgeItemFilterSet(Project);
                ObserveReferenceEditorQuotationsFilterSet(true);

                // Only ReadWrite counts as write access; every other resolved permission value
                // puts the form in the read-only setup below. The flag is computed once and reused
                // by every toolbar region, so a permission change after startup is not reflected
                // here.
                var hasWriteAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
                // Read-only setup for the reference editor: clickable-looking labels switch to
                // LabelStyle.Normal and each editor is locked. Rich text editors go through
                // Editor.ReadOnlyMode while the list editors use their own ReadOnly property.
                if (!hasWriteAccess)
                {
                    // ReferenceEditor
                    referenceTypeLabel.Style = LabelStyle.Normal;
                    addChildReferenceLabel.Style = LabelStyle.Normal;
                    keywordsLabel.Style = LabelStyle.Normal;
                    keywordsEditor.ReadOnly = true;
                    // Keywords and groups also switch to DropDownStyle.Label, so their values show
                    // as plain text instead of an editable drop-down. The categories editor is
                    // only set ReadOnly.
                    keywordsEditor.DropDownStyle = DropDownStyle.Label;
                    categoriesLabel.Style = LabelStyle.Normal;
                    categoriesEditor.ReadOnly = true;
                    groupsLabel.Style = LabelStyle.Normal;
                    groupsEditor.ReadOnly = true;
                    groupsEditor.DropDownStyle = DropDownStyle.Label;
                    abstractEditor.Editor.ReadOnlyMode = true;
                    tableOfContentsEditor.Editor.ReadOnlyMode = true;
                    ratingEditor.Enabled = false;
                    evaluationEditor.Editor.ReadOnlyMode = true;
                    textLinksEditor.ReadOnly = true;
                    // Row deletion in the navigation grid is turned off through the grid's layout
                    // override, and the overview repeater is disabled as a whole.
                    referenceEditorNavigationGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                    overviewSmartRepeater.Enabled = false;
                }
                // The Observe calls run after the read-only setup and before any toolbar changes,
                // each with true; none of the grid binding exists yet at this point.
                Telemetry.TrackTrace("MainForm.Initialize (Observe)");
                // Observe Project Entities
                ObserveProjectAllCategories(true);
                ObserveProjectEntityLinks(true);
                ObserveProjectGroups(true);
                ObserveProjectImportGroups(true);
                ObserveProjectKeywords(true);
                ObserveProjectPeriodicals(true);
                ObserveProjectPersons(true);
                ObserveProjectPublishers(true);
                ObserveProjectSeriesTitles(true);
                ObserveSystemEvents(true);

                // Location observation runs after the other project entities and system events.
                ObserveLocations(true);

                #region Toolbars

                Telemetry.TrackTrace("MainForm.Initialize (Toolbars)");
                #region KnowledgeOrganizerCategorsTBM

                // For read-only projects, every tool that changes or imports categories is hidden
                // in one batch between BeginUpdate and EndUpdate. When the project is writable,
                // this toolbar manager is not touched at all.
                if (!hasWriteAccess)
                {
                    KnowledgeOrganizerCategoriesTBM.BeginUpdate();
                    KnowledgeOrganizerCategoriesTBM.Tools["CategoriesImportMenu"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["Delete"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["DemoteCategory"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["EditItem"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromConceptDraw"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromFreeMind"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromMindManager"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromWordDocument"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ImportFromWriter"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["Merge"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryDown"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryUp"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["NewCategory"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["NewCategoryMenu"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["NewSubcategory"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["PromoteCategory"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["Rename"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.Tools["ShowClassification"].SharedProps.Visible = false;
                    KnowledgeOrganizerCategoriesTBM.EndUpdate(false);
                }

                #endregion

                #region KnowledgeOrganizerKeywordsTBM

                // Same pattern for keywords: deleting, importing, merging and creating keywords
                // are hidden for read-only projects, and nothing else on this manager changes.
                if (!hasWriteAccess)
                {
                    KnowledgeOrganizerKeywordsTBM.BeginUpdate();
                    KnowledgeOrganizerKeywordsTBM.Tools["Delete"].SharedProps.Visible = false;
                    KnowledgeOrganizerKeywordsTBM.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
                    KnowledgeOrganizerKeywordsTBM.Tools["Merge"].SharedProps.Visible = false;
                    KnowledgeOrganizerKeywordsTBM.Tools["NewKeyword"].SharedProps.Visible = false;
                    KnowledgeOrganizerKeywordsTBM.EndUpdate(false);
                }

                #endregion

                #region KnowledgeOrganizerKnowledgeItemsTBM

                // Unlike the two managers above, this batch opens for every project, because
                // shortcuts and filter drop-downs are set up here regardless of permission.
                KnowledgeOrganizerKnowledgeItemsTBM.BeginUpdate();

                if (!hasWriteAccess)
                {
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["BatchApplyKeywords"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["BatchApplyGroups"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["BatchAssignCategories"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["Cut"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["Delete"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsDown"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsUp"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewCommentOnQuotation"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewKnowledgeItemMenu"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationComment"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationFile"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewSubheading"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewThoughtFile"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewThoughtText"].SharedProps.Visible = false;
                    KnowledgeOrganizerKnowledgeItemsTBM.Tools["Paste"].SharedProps.Visible = false;
                }

                // Enter opens the selected item for editing on the groups and knowledge item
                // toolbars, and Alt+Enter opens it in a separate window.
                KnowledgeOrganizerGroupsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                KnowledgeOrganizerKnowledgeItemsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                KnowledgeOrganizerKnowledgeItemsTBM.Tools["EditItemInWindow"].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.Enter);
                // Shortcut values are Keys combinations, so ORing Keys flags and casting gives
                // valid shortcuts even where the Shortcut enum has no named member for them, such
                // as Ctrl+Alt+Shift+D here.
                KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewQuotationSummary"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D);
                KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewCommentOnQuotation"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.M);
                KnowledgeOrganizerKnowledgeItemsTBM.Tools["ClearFilter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.A);

                // Each filter tool gets its own FilterDropDownControl, scaled by
                // Control2.AutoScaleSize before it is placed. The casts assume these three tools
                // are PopupControlContainerTool; any other tool type throws InvalidCastException.
                var knowledgeItemsCategoryFilterDropDown = new FilterDropDownControl();
                knowledgeItemsCategoryFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByCategory"]).Control = knowledgeItemsCategoryFilterDropDown;

                var knowledgeItemsGroupFilterDropDown = new FilterDropDownControl();
                knowledgeItemsGroupFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByGroup"]).Control = knowledgeItemsGroupFilterDropDown;

                var knowledgeItemsKeywordFilterDropDown = new FilterDropDownControl();
                knowledgeItemsKeywordFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByKeyword"]).Control = knowledgeItemsKeywordFilterDropDown;
                // Closes the knowledge items batch only after the three drop-downs are attached.
                KnowledgeOrganizerKnowledgeItemsTBM.EndUpdate(false);

                #endregion

                #region MainTBM

                // The main manager's batch runs for every project. For read-only projects it hides
                // every tool that creates, edits, deletes, imports, rates or inserts text, undo
                // and redo included.
                MainTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    MainTBM.Tools["AssignCategories"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchAddPrivateCollectionLocation"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchAddTask"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchApplyKeywords"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchAssignCategories"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchApplyGroups"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchModifyMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchRemoveCategories"].SharedProps.Visible = false;
                    MainTBM.Tools["BatchRemoveKeywords"].SharedProps.Visible = false;
                    MainTBM.Tools["CaptureCoverWithOnlineAddress"].SharedProps.Visible = false;
                    MainTBM.Tools["ChangeProjectColor"].SharedProps.Visible = false;
                    MainTBM.Tools["ChangeTaskDueDate"].SharedProps.Visible = false;
                    MainTBM.Tools["ChangeTaskImportanceMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["ChangeTaskStateMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["CreateBackup"].SharedProps.Visible = false;
                    MainTBM.Tools["Delete"].SharedProps.Visible = false;
                    MainTBM.Tools["DeleteReference"].SharedProps.Visible = false;
                    MainTBM.Tools["DownloadCoverWithIsbn"].SharedProps.Visible = false;
                    MainTBM.Tools["DownloadWithIsbn"].SharedProps.Visible = false;
                    MainTBM.Tools["Duplicate"].SharedProps.Visible = false;
                    MainTBM.Tools["EditBibTeXKey"].SharedProps.Visible = false;
                    MainTBM.Tools["EditCitationKey"].SharedProps.Visible = false;
                    MainTBM.Tools["EditPageCountNumeralSystem"].SharedProps.Visible = false;
                    MainTBM.Tools["EditPageRangeNumberingType"].SharedProps.Visible = false;
                    MainTBM.Tools["EditShortTitle"].SharedProps.Visible = false;
                    MainTBM.Tools["Import"].SharedProps.Visible = false;
                    MainTBM.Tools["InsertInPrintPlaceholder"].SharedProps.Visible = false;
                    MainTBM.Tools["InsertOriginalCheckedNow"].SharedProps.Visible = false;
                    MainTBM.Tools["InsertTodaysDate"].SharedProps.Visible = false;
                    MainTBM.Tools["LoadCoverFromFile"].SharedProps.Visible = false;
                    MainTBM.Tools["LookupFullText"].SharedProps.Visible = false;
                    MainTBM.Tools["LookupLocations"].SharedProps.Visible = false;
                    MainTBM.Tools["NewSourceEntityLink"].SharedProps.Visible = false;
                    MainTBM.Tools["NewCategory"].SharedProps.Visible = false;
                    MainTBM.Tools["NewCommentOnQuotation"].SharedProps.Visible = false;
                    MainTBM.Tools["NewKnowledgeItemMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["NewLocationLibrary"].SharedProps.Visible = false;
                    MainTBM.Tools["NewLocationLocalFileUri"].SharedProps.Visible = false;
                    MainTBM.Tools["NewLocationPrivateCollection"].SharedProps.Visible = false;
                    MainTBM.Tools["NewLocationRemoteUri"].SharedProps.Visible = false;
                    MainTBM.Tools["NewTargetEntityLink"].SharedProps.Visible = false;
                    MainTBM.Tools["NewProjectTask"].SharedProps.Visible = false;
                    MainTBM.Tools["NewQuotationComment"].SharedProps.Visible = false;
                    MainTBM.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                    MainTBM.Tools["NewQuotationFile"].SharedProps.Visible = false;
                    MainTBM.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                    MainTBM.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReference"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceAuto"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceBook"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceBookEdited"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceContribution"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceInternetDocument"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceJournalArticle"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["NewReferenceTask"].SharedProps.Visible = false;
                    MainTBM.Tools["NewSubcategory"].SharedProps.Visible = false;
                    MainTBM.Tools["NewSubheading"].SharedProps.Visible = false;
                    MainTBM.Tools["NewTaskMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["NewThoughtFile"].SharedProps.Visible = false;
                    MainTBM.Tools["NewThoughtMenu"].SharedProps.Visible = false;
                    MainTBM.Tools["NewThoughtText"].SharedProps.Visible = false;
                    MainTBM.Tools["PasteCover"].SharedProps.Visible = false;
                    MainTBM.Tools["ProofingTools"].SharedProps.Visible = false;
                    MainTBM.Tools["RatingFiveStars"].SharedProps.Visible = false;
                    MainTBM.Tools["RatingFourStars"].SharedProps.Visible = false;
                    MainTBM.Tools["RatingOneStar"].SharedProps.Visible = false;
                    MainTBM.Tools["RatingThreeStars"].SharedProps.Visible = false;
                    MainTBM.Tools["RatingTwoStars"].SharedProps.Visible = false;
                    MainTBM.Tools["Redo"].SharedProps.Visible = false;
                    MainTBM.Tools["ReferencesAssignCategories"].SharedProps.Visible = false;
                    MainTBM.Tools["RefreshBibTeXCitationKey"].SharedProps.Visible = false;
                    MainTBM.Tools["RemoveCategory"].SharedProps.Visible = false;
                    MainTBM.Tools["RemoveCover"].SharedProps.Visible = false;
                    MainTBM.Tools["RemoveKeyword"].SharedProps.Visible = false;
                    MainTBM.Tools["Rename"].SharedProps.Visible = false;
                    MainTBM.Tools["SearchOnline"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskImportanceHigh"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskImportanceLow"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskImportanceMiddle"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskStateAdvanced"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskStateDone"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskStateNotStarted"].SharedProps.Visible = false;
                    MainTBM.Tools["SetTaskStateStarted"].SharedProps.Visible = false;
                    MainTBM.Tools["ShowClassification"].SharedProps.Visible = false;
                    MainTBM.Tools["ShowReferenceTypeSelectionDialog"].SharedProps.Visible = false;
                    MainTBM.Tools["SortKnowledgeItems"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialChars"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsBrackets"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsBracketsWithEllipsis"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsCharMap"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsDash"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsEllipsis"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsGuillemets"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsGuillemetsGerman"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsGuillemetsSingle"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsGuillemetsSingleGerman"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsHalf"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsLowerUpperQuotes"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsLowerUpperQuotesSingle"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsNonBreakingHyphen"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsOneQuarter"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsOneThird"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsParentheses"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsParenthesesWithEllipsis"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsUpperQuotes"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsUpperQuotesSingle"].SharedProps.Visible = false;
                    MainTBM.Tools["SpecialCharsZeroWidthBreakOpportunity"].SharedProps.Visible = false;
                    MainTBM.Tools["Undo"].SharedProps.Visible = false;
                    MainTBM.Tools["Unrated"].SharedProps.Visible = false;

                    // Setting SharedProps.Visible would hide the field editor tool on every
                    // toolbar and menu that holds it. Removing it from the two context menus takes
                    // it out of only those menus and leaves the tool visible anywhere else it
                    // appears.
                    var toolFieldEditor = MainTBM.Tools["ShowFieldEditorDialog"];
                    ((PopupMenuTool)MainTBM.Tools["KeywordsEditorContextMenu"]).Tools.Remove(toolFieldEditor);
                    ((PopupMenuTool)MainTBM.Tools["CategoriesEditorContextMenu"]).Tools.Remove(toolFieldEditor);
                }

                // Visible and Enabled both follow the same command check, so the citation
                // placeholder menu is either shown and usable or completely absent, with no
                // greyed-out state.
                var showCitationPlaceholderMenu = IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu);
                MainTBM.Tools["CitationPlaceholderMenu"].SharedProps.Visible = showCitationPlaceholderMenu;
                MainTBM.Tools["CitationPlaceholderMenu"].SharedProps.Enabled = showCitationPlaceholderMenu;
                // The AI paper search button stays only when AI features are enabled. This check
                // does not depend on write access.
                if (!Citavi.Shell.HelperClasses.AiConfiguration.AiFeaturesEnabled)
                {
                    workspaceTBM.Tools["ShowAiPaperSearch"].SharedProps.Visible = false;
                }
                // The AI assistant tool is hidden on both the workspace and main managers for
                // every project and permission.
                workspaceTBM.Tools["ShowAiAssistant"].SharedProps.Visible = false;

                var showAiAssistantTool = MainTBM.Tools["ShowAiAssistant"];
                showAiAssistantTool.SharedProps.Visible = false;
                // Clearing the shortcut as well as hiding the tool means no key combination
                // reaches it.
                showAiAssistantTool.SharedProps.Shortcut = Shortcut.None;
                // The shortcuts from here to the end of the batch apply to every project,
                // including tools hidden above for read-only projects.
                MainTBM.Tools["BatchApplyKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.H);
                MainTBM.Tools["BatchRemoveKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.H);
                MainTBM.Tools["CopyPlaceholder"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.C);
                MainTBM.Tools["CopyOrMoveReferencesToProject"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.V);
                MainTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                MainTBM.Tools["EditShortTitle"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.S);
                MainTBM.Tools["LookupFullText"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.L);
                MainTBM.Tools["NewCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.OemMinus);
                MainTBM.Tools["NewSubcategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.OemMinus);
                MainTBM.Tools["NewTargetEntityLink"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.L);
                MainTBM.Tools["NewLocationPrivateCollection"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.Y);
                MainTBM.Tools["NewQuotationSummary"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D);
                MainTBM.Tools["OpenLocationInDefaultProgram"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.O);
                MainTBM.Tools["PreviewLocation"].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.P);
                MainTBM.Tools["PrintGroupedBibliography"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.P);
                MainTBM.Tools["PrintToFileGroupedBibliography"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.F12);
                MainTBM.Tools["PrintTable"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.P);
                // Nine reset tools are bound to Ctrl+Alt+Shift plus digits 1 to 9, in order. For
                // example, ResetFormSettings4 answers to Ctrl+Alt+Shift+4.
                MainTBM.Tools["ResetFormSettings"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D1);
                MainTBM.Tools["ResetFormSettings2"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D2);
                MainTBM.Tools["ResetFormSettings3"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D3);
                MainTBM.Tools["ResetFormSettings4"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D4);
                MainTBM.Tools["ResetFormSettings5"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D5);
                MainTBM.Tools["ResetFormSettings6"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D6);
                MainTBM.Tools["ResetFormSettings7"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D7);
                MainTBM.Tools["ResetFormSettings8"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D8);
                MainTBM.Tools["ResetFormSettings9"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D9);
                MainTBM.Tools["SelectNextTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Tab);
                MainTBM.Tools["SelectPreviousTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Tab);
                MainTBM.Tools["ShowMoreFields"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.F);
                // Keys.Oemcomma is the comma key, so options open with Ctrl+comma.
                MainTBM.Tools["ShowOptions"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Oemcomma);
                MainTBM.Tools["ShowReferenceTable"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.T);
                // Where a named Shortcut member exists, such as AltF8, it is used directly instead
                // of a cast.
                MainTBM.Tools["ShowZoomWindow"].SharedProps.Shortcut = Shortcut.AltF8;
                MainTBM.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.U);
                MainTBM.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Space);
                MainTBM.EndUpdate(false);
                #endregion
                // -1 is left untouched; any other spacing is replaced by its scaled form. For
                // example, a spacing of 2 becomes Control2.ScaleX(2).
                if (statusBar.InterPanelSpacing != -1)
                    statusBar.InterPanelSpacing = Control2.ScaleX(statusBar.InterPanelSpacing);

                #region ReferenceEditorSourceEntityLinksTBM

                // Source entity links: cut, delete, new and paste are hidden for read-only
                // projects. The shortcuts below apply in both cases.
                ReferenceEditorSourceEntityLinksTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    ReferenceEditorSourceEntityLinksTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorSourceEntityLinksTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorSourceEntityLinksTBM.Tools["NewSourceEntityLink"].SharedProps.Visible = false;
                    ReferenceEditorSourceEntityLinksTBM.Tools["Paste"].SharedProps.Visible = false;
                }
                ReferenceEditorSourceEntityLinksTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                // Shift+Enter goes to the link's target. The target entity links toolbar further
                // down mirrors this with Shift+Enter going to the source.
                ReferenceEditorSourceEntityLinksTBM.Tools["GoToTargetEntityLink"].SharedProps.Shortcut = (Shortcut)(Keys.Shift | Keys.Enter);
                ReferenceEditorSourceEntityLinksTBM.EndUpdate(false);

                #endregion

                #region ReferenceEditorExplorerBarTBM

                // The Placeholder tool keeps its place on the toolbar but shows no caption or
                // tooltip.
                ReferenceEditorExplorerBarTBM.BeginUpdate();
                ReferenceEditorExplorerBarTBM.Tools["Placeholder"].SharedProps.Caption = string.Empty;
                ReferenceEditorExplorerBarTBM.Tools["Placeholder"].SharedProps.ToolTipText = string.Empty;
                if (!hasWriteAccess)
                {
                    ReferenceEditorExplorerBarTBM.Tools["CategoriesImportMenu"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["DemoteCategory"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["EditItem"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromConceptDraw"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromFreeMind"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromMindManager"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromWordDocument"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ImportFromWriter"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["Merge"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["MoveCategoryDown"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["MoveCategoryUp"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["NewCategory"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["NewKeyword"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["NewSubcategory"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["PromoteCategory"].SharedProps.Visible = false;
                    ReferenceEditorExplorerBarTBM.Tools["ShowClassification"].SharedProps.Visible = false;
                }
                ReferenceEditorExplorerBarTBM.EndUpdate(false);

                // These shortcuts are set after EndUpdate, so each change applies immediately
                // rather than as part of the batch.
                ReferenceEditorExplorerBarTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                ReferenceEditorExplorerBarTBM.Tools["GoTo"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
                ReferenceEditorExplorerBarTBM.Tools["GoToKeyword"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
                ReferenceEditorExplorerBarTBM.Tools["GoToGroup"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
                ReferenceEditorExplorerBarTBM.Tools["CollapseAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.Left);
                ReferenceEditorExplorerBarTBM.Tools["DemoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Right);
                ReferenceEditorExplorerBarTBM.Tools["ExpandAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.Right);
                ReferenceEditorExplorerBarTBM.Tools["MoveCategoryUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Up);
                ReferenceEditorExplorerBarTBM.Tools["MoveCategoryDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Down);
                ReferenceEditorExplorerBarTBM.Tools["NewCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.OemMinus);
                ReferenceEditorExplorerBarTBM.Tools["NewSubcategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.OemMinus);
                ReferenceEditorExplorerBarTBM.Tools["PromoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Left);

                // The filter toolbar's drawing goes through a dedicated draw filter, and
                // ClearFilter uses the same Ctrl+Alt+A as on the knowledge items toolbar.
                ReferenceEditorFilterTBM.DrawFilter = new ReferencesExplorerBarFilterToolbarDrawFilter();
                ReferenceEditorFilterTBM.Tools["ClearFilter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.A);

                // The reference filter tools get three more separate FilterDropDownControl
                // instances, built and scaled the same way as the knowledge item ones.
                var referencesCategoryFilterDropDown = new FilterDropDownControl();
                referencesCategoryFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)ReferenceEditorFilterTBM.Tools["FilterByCategory"]).Control = referencesCategoryFilterDropDown;

                var referencesGroupFilterDropDown = new FilterDropDownControl();
                referencesGroupFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)ReferenceEditorFilterTBM.Tools["FilterByGroup"]).Control = referencesGroupFilterDropDown;

                var referencesKeywordFilterDropDown = new FilterDropDownControl();
                referencesKeywordFilterDropDown.Scale(Control2.AutoScaleSize);
                ((PopupControlContainerTool)ReferenceEditorFilterTBM.Tools["FilterByKeyword"]).Control = referencesKeywordFilterDropDown;

                #endregion

                #region ReferenceEditorLocationsTBM

                // Locations: for read-only projects, every tool that adds, looks up, cuts, pastes
                // or deletes a location is hidden.
                ReferenceEditorLocationsTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    ReferenceEditorLocationsTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["LookupLocations"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["NewLocationLibrary"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["NewLocationLocalFileUri"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["NewLocationMenu"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["NewLocationPrivateCollection"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["NewLocationRemoteUri"].SharedProps.Visible = false;
                    ReferenceEditorLocationsTBM.Tools["Paste"].SharedProps.Visible = false;
                }

                ReferenceEditorLocationsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                ReferenceEditorLocationsTBM.Tools["NewLocationPrivateCollection"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.Y);
                ReferenceEditorLocationsTBM.EndUpdate(false);

                #endregion

                #region ReferenceEditorNavigationTBM

                // Navigation toolbar: for read-only projects, batch edits, cut, paste, delete and
                // all label and category/group/keyword removal tools are hidden.
                ReferenceEditorNavigationTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    ReferenceEditorNavigationTBM.Tools["BatchAddTask"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["BatchApplyKeywords"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["BatchApplyGroups"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["BatchAssignCategories"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["Paste"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveAllLabels1"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveAllLabels2"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveCategory"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveGroup"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveKeyword"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveLabel1"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["RemoveLabel2"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["SetLabel1"].SharedProps.Visible = false;
                    ReferenceEditorNavigationTBM.Tools["SetLabel2"].SharedProps.Visible = false;
                }

                ReferenceEditorNavigationTBM.Tools["BatchApplyKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.H);
                // Alt+Up and Alt+Down move to the previous or next reference, Alt+Left and
                // Alt+Right walk the navigation history, and Ctrl+Alt+Up or Down jump to the first
                // or last reference.
                ReferenceEditorNavigationTBM.Tools["NavigationGoBack"].SharedProps.Shortcut = Shortcut.AltUpArrow;
                ReferenceEditorNavigationTBM.Tools["NavigationGoForward"].SharedProps.Shortcut = Shortcut.AltDownArrow;
                ReferenceEditorNavigationTBM.Tools["NavigationGoBackInHistory"].SharedProps.Shortcut = Shortcut.AltLeftArrow;
                ReferenceEditorNavigationTBM.Tools["NavigationGoForwardInHistory"].SharedProps.Shortcut = Shortcut.AltRightArrow;
                ReferenceEditorNavigationTBM.Tools["NavigationGoToFirst"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Up);
                ReferenceEditorNavigationTBM.Tools["NavigationGoToLast"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Down);
                // Label removal uses Ctrl+Alt with a digit: 0 for label 1 and 9 for label 2.
                ReferenceEditorNavigationTBM.Tools["RemoveLabel1"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.D0);
                ReferenceEditorNavigationTBM.Tools["RemoveLabel2"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.D9);
                ReferenceEditorNavigationTBM.EndUpdate(false);

                #endregion

                #region ReferenceEditorTargetEntityLinksTBM

                // Target entity links: the same four tools are hidden as on the source links
                // toolbar, and new target links use Ctrl+Alt+Shift+L, the same combination as on
                // the main manager.
                ReferenceEditorTargetEntityLinksTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    ReferenceEditorTargetEntityLinksTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorTargetEntityLinksTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorTargetEntityLinksTBM.Tools["NewTargetEntityLink"].SharedProps.Visible = false;
                    ReferenceEditorTargetEntityLinksTBM.Tools["Paste"].SharedProps.Visible = false;
                }
                ReferenceEditorTargetEntityLinksTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                ReferenceEditorTargetEntityLinksTBM.Tools["GoToSourceEntityLink"].SharedProps.Shortcut = (Shortcut)(Keys.Shift | Keys.Enter);
                ReferenceEditorTargetEntityLinksTBM.Tools["NewTargetEntityLink"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.L);
                ReferenceEditorTargetEntityLinksTBM.EndUpdate(false);

                #endregion

                #region ReferenceEditorQuotationsTBM

                // Quotations: for read-only projects, every tool that adds, reorders, batch-edits,
                // cuts, pastes or deletes a quotation is hidden.
                ReferenceEditorQuotationsTBM.BeginUpdate();
                if (!hasWriteAccess)
                {
                    ReferenceEditorQuotationsTBM.Tools["BatchApplyKeywords"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["BatchApplyGroups"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["BatchAssignCategories"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["BatchRemoveCategories"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["BatchRemoveGroups"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["BatchRemoveKeywords"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["Down"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewCommentOnQuotation"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationComment"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewCommentOnQuotation"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationFile"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationMenu"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["Paste"].SharedProps.Visible = false;
                    ReferenceEditorQuotationsTBM.Tools["Up"].SharedProps.Visible = false;
                }

                ReferenceEditorQuotationsTBM.Tools["BatchApplyKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.H);
                ReferenceEditorQuotationsTBM.Tools["BatchRemoveKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.H);
                ReferenceEditorQuotationsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                ReferenceEditorQuotationsTBM.Tools["EditItemInWindow"].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.Enter);
                ReferenceEditorQuotationsTBM.Tools["NewQuotationSummary"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.D);
                ReferenceEditorQuotationsTBM.Tools["NewCommentOnQuotation"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Shift | Keys.M);
                // The quick tools are refreshed inside the open batch, so they are updated
                // together with the visibility and shortcut changes above.
                RefreshReferenceEditorQuotationsTBMQuickTools();
                ReferenceEditorQuotationsTBM.EndUpdate(false);

                #endregion

                #region ReferenceEditorTasksTBM

                // For writable projects this manager gets no batch at all; only the EditItem
                // shortcut is set.
                if (!hasWriteAccess)
                {
                    ReferenceEditorTasksTBM.BeginUpdate();
                    ReferenceEditorTasksTBM.Tools["ChangeTaskImportanceMenu"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["ChangeTaskStateMenu"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTask"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskBorrow"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskBuyOrOrder"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskDiscuss"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskExcerptQuotations"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskMenu"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskPhotocopy"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskRead"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskReturn"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["NewReferenceTaskVerifyBibliographicInformation"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["Paste"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskImportanceHigh"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskImportanceLow"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskImportanceMiddle"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskStateAdvanced"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskStateDone"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskStateNotStarted"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.Tools["SetTaskStateStarted"].SharedProps.Visible = false;
                    ReferenceEditorTasksTBM.EndUpdate(false);
                }
                // Enter opens the selected task for editing whatever the permission.
                ReferenceEditorTasksTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;

                #endregion

                #region ReferenceEditorUriLocationsTBM

                // Two variants of the new-local-file menu exist, and exactly one is shown
                // depending on the project type.
                ReferenceEditorUriLocationsTBM.BeginUpdate();
                var toolNewLocationLocalFileUri = ReferenceEditorUriLocationsTBM.Tools["NewLocationLocalFileUriMenu"];
                // The cloud variant is cast to PopupMenuTool to set a segmented drop-down arrow;
                // this happens for every project type, even when the tool ends up hidden.
                var toolNewLocationLocalFileUriCloud = (PopupMenuTool)ReferenceEditorUriLocationsTBM.Tools["NewLocationLocalFileUriMenuCloud"];
                toolNewLocationLocalFileUriCloud.DropDownArrowStyle = DropDownArrowStyle.Segmented;

                // Every project type other than DesktopCloud falls to the default case and shows
                // the plain local-file menu; DesktopCloud shows the cloud menu instead.
                switch (Project.ProjectType)
                {
                    default:
                        toolNewLocationLocalFileUri.SharedProps.Visible = true;
                        toolNewLocationLocalFileUriCloud.SharedProps.Visible = false;
                        break;
                    case ProjectType.DesktopCloud:
                        toolNewLocationLocalFileUri.SharedProps.Visible = false;
                        toolNewLocationLocalFileUriCloud.SharedProps.Visible = true;
                        break;
                }

                // For read-only projects both menu variants are hidden after the switch, so the
                // switch's choice only affects writable projects.
                if (!hasWriteAccess)
                {
                    ReferenceEditorUriLocationsTBM.Tools["CopyFileToProject"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["Cut"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["Delete"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["MoveFileToProject"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["NewLocationLocalFileUri"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["NewLocationLocalFileUriMenu"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["NewLocationLocalFileUriMenuCloud"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["NewLocationRemoteUri"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["Paste"].SharedProps.Visible = false;
                    ReferenceEditorUriLocationsTBM.Tools["RenameFile"].SharedProps.Visible = false;
                }
                // Enter edits, Alt+P previews and Ctrl+Alt+O opens the location in its default
                // program, the same combinations as on the main manager.
                ReferenceEditorUriLocationsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
                ReferenceEditorUriLocationsTBM.Tools["PreviewLocation"].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.P);
                ReferenceEditorUriLocationsTBM.Tools["OpenLocationInDefaultProgram"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.O);
                ReferenceEditorUriLocationsTBM.EndUpdate(false);
                #endregion

                // The workspace toolbar's small images are set to a scaled square of 16, and its
                // drawing goes through its own draw filter.
                workspaceTBM.ImageSizeSmall = new Size(Control2.ScaleProportional(16), Control2.ScaleProportional(16));
                workspaceTBM.DrawFilter = new MainFormWorkspaceToolbarDrawFilter();
                #endregion

                Telemetry.TrackTrace("MainForm.Initialize (ExplorerBar)");
                #region ExplorerBar

                // The explorer bar's creation and draw filters and appearance are set in one
                // batch.
                mainExplorerBar.BeginUpdate();
                mainExplorerBar.CreationFilter = new ExplorerBarRemoveSplitterCreationFilter();
                mainExplorerBar.DrawFilter = new MainFormExplorerBarDrawFilter();
                mainExplorerBar.Appearance.BorderColor = KnownColors.DarkLineGray;
                // Group headers take the form's current font name and point size, so they match
                // the rest of the form.
                mainExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.FontData.Name = Font.Name;
                mainExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.FontData.SizeInPoints = Font.SizeInPoints;
                mainExplorerBar.EndUpdate(false);

                #endregion
                Telemetry.TrackTrace("MainForm.Initialize (Content Tab)");
                #region Content Tab

                // Points are converted to twips, 20 per point, and rounded to an int. For example,
                // a 10 pt default RTF font gives 200, then passed as -200 to each editor below.
                var editorDefaultFontSize = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
                // The abstract, table of contents and evaluation editors receive the same default
                // font name, size, black colour and default spell-check culture.
                abstractEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -editorDefaultFontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);
                tableOfContentsEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -editorDefaultFontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);
                evaluationEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -editorDefaultFontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);

                #endregion
                Telemetry.TrackTrace("MainForm.Initialize (RightPane)");
                #region RightPane

                // Right pane toolbars get a solid border when docked, and the spacer tools and the
                // preview info text box show no caption.
                RightPaneTBM.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.Solid;
                RightPaneTBM.Tools["Spacer"].SharedProps.Caption = string.Empty;
                RightPaneTBM.Tools["UriSpacer"].SharedProps.Caption = string.Empty;
                ((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).SharedProps.Caption = string.Empty;
                // The preview info label is drawn in the gray font colour.
                RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.FontGray;
                #endregion
                Telemetry.TrackTrace("MainForm.Initialize (Splitters)");
                #region Splitters

                // The left pane's minimum width depends on whether filter tabs are shown:
                // Control2.ScaleX(420) with tabs, Control2.ScaleX(200) without.
                ChangeLeftPaneMinExpandedWidth(Program.Settings.MainForm.ReferenceEditorFilterTabsVisible ? Control2.ScaleX(420) : Control2.ScaleX(200));
                // Center and right panes get fixed scaled minimums of 450 and 200.
                CenterPaneMinExpandedWidth = Control2.ScaleX(450);
                RightPaneMinExpandedWidth = Control2.ScaleX(200);
                // The collapsed width is taken from the explorer bar itself instead of a fixed
                // value.
                CollapsedWidth = mainExplorerBar.NavigationPaneCollapsedWidth;

                // Both splitters get top padding one pixel taller than the navigation toolbar. For
                // example, a toolbar height of 27 gives a top padding of 28, with zero on the
                // other sides.
                var panelBorders = new Padding(0, ReferenceEditorNavigationTBM.Toolbars["Standard"].Height + 1, 0, 0);
                leftSplitter.Padding = panelBorders;
                rightSplitter.Padding = panelBorders;

                // Uses LeftPaneMinExpandedWidth as it stands after the
                // ChangeLeftPaneMinExpandedWidth call above.
                mainExplorerBar.Width = LeftPaneMinExpandedWidth;
                // The right pane gets whatever space is left after the left pane, both splitters
                // and the center minimum. For example, main panel 1400, left 420, splitters 5 each
                // and center 450 give 1400 - 420 - 5 - 450 - 5 = 520.
                rightPanePanel.Width = mainPanel.Width - mainExplorerBar.Width - leftSplitter.Width - CenterPaneMinExpandedWidth - rightSplitter.Width;

                #endregion

                // Bind controls to DataProvider //
                Telemetry.TrackTrace("MainForm.Initialize (Data)");

                #region Data

                // The reference filter set has to exist before the display collection below, which
                // takes it as an argument; it is observed right away.
                _referenceEditorFilterSet = new ReferenceFilterSet(Project);
                ObserveReferenceEditorFilterSet(true);

                // The display collection connects the navigation grid, the full Project.References
                // collection and the filter set. Its visible-rows event is handled before it
                // becomes the grid's data source.
                _referenceEditorDisplayCollection = new ReferenceNavigationGridDisplayCollection(referenceEditorNavigationGrid, Project.References, _referenceEditorFilterSet);
                _referenceEditorDisplayCollection.AfterVisibleRowsChanged += referenceEditorDisplayCollection_AfterVisibleRowsChanged;
                // The reference grid form is pointed at this form only when a project shell and
                // its grid form exist and this form currently contains focus; otherwise its
                // ParentMainForm is left unchanged.
                if (ProjectShell != null && ProjectShell.ReferenceGridForm != null && ContainsFocus)
                {
                    ProjectShell.ReferenceGridForm.ParentMainForm = this;
                }
                // Binding the display collection here is what fills the grid; the row count and
                // row lookups near the end of this method depend on it.
                referenceEditorNavigationGridBindingSource.DataSource = _referenceEditorDisplayCollection;

                // The AI assistant results collection starts with null for its last two arguments
                // and is bound the same way, with selection changes routed to its handler.
                _aiAssistantSearchResultsDisplayCollection = new AIAssistantGridDisplayCollection(AiAssistantSearchResultsGrid, null, null);
                AiAssistantSearchResultsGridBindingSource.DataSource = _aiAssistantSearchResultsDisplayCollection;
                AiAssistantSearchResultsGrid.AfterSelectChange += AiAssistant_SearchResultsGrid_SelectionChanged;


                // Grid observation starts only after the grid has a data source.
                ObserveReferenceEditorNavigationGrid(true);

                // The knowledge organizer gets its own filter set, separate from the quotations
                // filter set created earlier, before knowledge items and tasks are observed.
                _knowledgeOrganizerFilterSet = new KnowledgeItemFilterSet(Project);
                ObserveProjectKnowledgeItems(true);
                ObserveProjectAllTaskItems(true);

                #endregion
                Telemetry.TrackTrace("MainForm.Initialize (ReferencesLeftPane)");
                // Places Pane
                if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                {
                    // With filter tabs enabled, the tabs are built and the reference filter set is
                    // told that category and keyword events are handled externally. Without them,
                    // the first panel of the navigation split container is collapsed.
                    InitializeReferenceEditorFilterTabs(true);
                    _referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally = true;
                }
                else
                {
                    // Collapsing the first panel hides the filter tab area and leaves the whole
                    // container to the grid side.
                    referenceEditorNavigationSplitContainer.Panel1Collapsed = true;
                }

                // The active-reference panel and its spacing panel are shown or hidden together,
                // from the same setting.
                referenceEditorActiveReferenceDistancePanel.Visible = Program.Settings.MainForm.ShowActiveReferenceInCitationStyle;
                activeReferencePanel.Visible = Program.Settings.MainForm.ShowActiveReferenceInCitationStyle;

                if (!hasWriteAccess)
                {
                    // Reverts the hand cursor given to the label pictures at the start, since a
                    // read-only project gives them nothing to click.
                    label1PictureBox.Cursor = Cursors.Default;
                    label2PictureBox.Cursor = Cursors.Default;
                }
                // When shown, the active-reference panel moves to the back of its parent's
                // z-order.
                if (activeReferencePanel.Visible)
                    activeReferencePanel.SendToBack();

                Telemetry.TrackTrace("MainForm.Initialize (ChangeActiveRightPaneTab)");

                // The right pane opens on the tab stored in the settings, then the current colour
                // scheme is applied.
                ChangeActiveRightPaneTab(Program.Settings.MainForm.ReferencesActiveRightPaneTab);
                Telemetry.TrackTrace("MainForm.Initialize (ChangeColorScheme)");
                ChangeColorScheme(ColorScheme);
                Telemetry.TrackTrace("MainForm.Initialize (Localize)");

                // The last reference id is read and logged before Localize runs; it is used below
                // to pick the reference to activate.
                var lastReferenceId = Project.ProjectUserSettings.LastReferenceId;
                Telemetry.TrackTrace($"LastReferenceId: {lastReferenceId}");
                // Localize runs after all toolbars, panes and bindings exist, so it finds every
                // control in its final state.
                Localize();

                // Zero visible rows covers both an empty project and a filter that hides every
                // reference; in either case a new journal article reference is created instead of
                // activating an existing one.
                if (referenceEditorNavigationGrid.Rows.VisibleRowCount == 0)
                {
                    Telemetry.TrackTrace("referenceEditorNavigationGrid.Rows.VisibleRowCount == 0");
                    // Create a new reference if there are no references
                    NewReference(ReferenceType.JournalArticle, null, true);
                }
                else
                {
                    // Activate Last Used Reference
                    var lastActiveReference = lastReferenceId == Guid.Empty ? UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(referenceEditorNavigationGrid.Rows.GetRowAtVisibleIndex(0)) : Project.References.FindId(lastReferenceId);
                    // Guid.Empty means no reference id was stored, so the first visible grid row
                    // is used. Otherwise the id is looked up in Project.References, the full
                    // collection, so the result is not limited to rows the filter shows, and it is
                    // null when no reference has that id.
                    if (lastActiveReference == null)
                        Telemetry.TrackTrace("ActiveReference is null");
                    else
                        Telemetry.TrackTrace("ActiveReference: " + lastActiveReference.ShortTitle);

                    // A stored id that matched nothing falls back to the first visible row, which
                    // exists because the visible row count is above zero here.
                    if (lastActiveReference == null)
                    {
                        lastActiveReference = UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(referenceEditorNavigationGrid.Rows.GetRowAtVisibleIndex(0));
                    }


                    // Only this one reference is activated, after the grid is bound and the form
                    // localized.
                    ChangeActiveReference(lastActiveReference);
                }

                // Marks a normal run. When an exception escapes, the log instead ends at the phase
                // that was running.
                Telemetry.TrackTrace("MainForm.Initialize (End)");
            }
            finally
            {
                // Restores the flag saved on entry on both normal exit and exception, so code
                // reading it afterwards sees the state from before this call.
                _initializing = initializingBackup;
            }
        }
    }
}
