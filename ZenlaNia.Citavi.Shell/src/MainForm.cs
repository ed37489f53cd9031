/*
 * Declares the state of the MainForm shell window, a ProjectShellForm that also implements
 * ISupportReferenceSelection, as fields and constants only. Most fields are UI parts: main tab
 * pages, Infragistics grids, toolbar managers with one dock area per edge, split containers,
 * editors, labels, binding sources and timers. The rest is plain state that the form's methods
 * share: lazy-initialization flags, pending-refresh flags, drag-drop guards, AI Paper-Search query
 * and result state, splitter geometry, and string keys for desktop alerts and status panels.
 * Fields without an initializer start at their C# default (false, 0 or null), so code that reads
 * them must expect a null control or a false flag. The aliases at the top make a bare TabControl
 * mean the ZenlaNia control, and a bare TabPage mean the WinForms one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web.Routing;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Constants;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Epub;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using TabControl = ZenlaNia.Controls.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using UltraTabPageControl = Infragistics.Win.UltraWinTabControl.UltraTabPageControl;
using UltraTabSharedControlsPage = Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region private fields

        /// <summary>
        /// Display collection for the AI assistant results; it has no initializer, so it stays null
        /// until assigned and must be checked before use.
        /// </summary>
        private AIAssistantGridDisplayCollection _aiAssistantSearchResultsDisplayCollection;
        /// <summary>
        /// Reference-identifier helper; null until assigned, like every reference field here
        /// without an initializer.
        /// </summary>
        private ReferenceIdentifierSupport _referenceIdentifierSupport;

        #endregion

        #region AI Paper-Search state

        /// <summary>
        /// True once the AI Paper-Search page content has been built.
        /// </summary>
        private bool _aiPaperSearchInitialized;

        /// <summary>
        /// The main content panel for the AI Paper-Search page.
        /// </summary>
        private System.Windows.Forms.Panel _aiPaperSearchContentPanel;

        /// <summary>
        /// The centered column inside <see cref="_aiPaperSearchContentPanel"/>
        /// that hosts the input and results panels.
        /// </summary>
        private System.Windows.Forms.Panel _aiPaperSearchCenterPanel;

        /// <summary>
        /// Cached base height (in pixels) of <see cref="_aiPaperSearchQueryEditor"/>; -1 until measured.
        /// </summary>
        private int _aiPaperSearchInputPanelBaseHeightPx = -1;

        /// <summary>
        /// The query editor of the AI Paper-Search page.
        /// </summary>
        private ZenlaNia.Controls.TextEditor _aiPaperSearchQueryEditor;

        /// <summary>
        /// Maximum length of the search query.
        /// </summary>
        private const int AiPaperSearchMaxQueryLength = 1500;

        /// <summary>
        /// Button that starts the AI paper search.
        /// </summary>
        private ZenlaNia.Controls.Button _aiPaperSearchSearchButton;

        /// <summary>
        /// Live character counter under the query editor.
        /// </summary>
        private ZenlaNia.Controls.Label _aiPaperSearchCharCountLabel;

        /// <summary>
        /// Search-results list rendered below the input card.
        /// </summary>
        private System.Windows.Forms.Panel _aiPaperSearchResultsPanel;

        /// <summary>
        /// Bulk add action below the results list.
        /// </summary>
        private ZenlaNia.Controls.Button _aiPaperSearchAddButton;

        /// <summary>
        /// Key of the status panel used by the AI Paper-Search page.
        /// </summary>
        private const string AiPaperSearchStatusPanelKey = "BibliographyGroupingPanel";

        /// <summary>
        /// True once a search has produced results.
        /// </summary>
        private bool _aiPaperSearchHasResults;

        /// <summary>
        /// Number of result cards actually rendered.
        /// </summary>
        private int _aiPaperSearchDisplayedCount;

        /// <summary>
        /// Number of rendered results that are already in the project.
        /// </summary>
        private int _aiPaperSearchAlreadyInProjectCount;

        /// <summary>
        /// Generated queries from the most recent search.
        /// </summary>
        private IReadOnlyList<string> _aiPaperSearchGeneratedQueries;

        /// <summary>
        /// Status panel visibility saved before the AI Paper-Search page hides the status panels, keyed by panel name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> _aiPaperSearchSavedStatusPanelVisibility;

        /// <summary>
        /// The <see cref="Reference"/> currently shown in the detail panel.
        /// </summary>
        private Reference _aiPaperSearchActiveReference;

        /// <summary>
        /// The currently selected result card, or null when no card is selected.
        /// </summary>
        private System.Windows.Forms.Panel _aiPaperSearchSelectedCard;

        /// <summary>
        /// Original back color of <see cref="_aiPaperSearchSelectedCard"/>.
        /// </summary>
        private System.Drawing.Color _aiPaperSearchSelectedCardOriginalColor;

        #endregion

        #region Update observer state

        /// <summary>
        /// These five observer flags all start false as bool fields. The last name is spelled as it
        /// stands and must be matched exactly wherever the field is used.
        /// </summary>
        private bool _observingProjectAllCategories;
        private bool _observingProjectKnowledgeItems;
        private bool _observingProjectAllTaskItems;
        private bool _observingProjectReferences;
        private bool _observingProjectReferencesWithNoCatgoryOrKeyword;

        #endregion

        #region reference editor state

        /// <summary>
        /// Last label/editor pair recorded by the reference editor; null until the first
        /// assignment.
        /// </summary>
        private ReferencePropertyLabelEditorPair _lastCoreFieldPair;
        /// <summary>
        /// Holds a reference type between assignments, so it can be compared with a newer value; it
        /// starts as the type's default.
        /// </summary>
        private ReferenceType _previousReferenceType;
        /// <summary>
        /// Pending-refresh flag for the reference editor; false at start, like the other *Pending
        /// flags in this form.
        /// </summary>
        private bool _refreshReferencePending;
        /// <summary>
        /// Temporary Location slot; null until set, so reading it needs a null check.
        /// </summary>
        private Location _tempDefaultLocation;
        /// <summary>
        /// Temporary preview-behaviour slot that starts at its type's default value.
        /// </summary>
        private PreviewBehaviour _tempPreviewBehaviour;
        /// <summary>
        /// Navigation display collection for the reference editor; null until created.
        /// </summary>
        private ReferenceNavigationGridDisplayCollection _referenceEditorDisplayCollection;
        /// <summary>
        /// Filter set for the reference editor; null until created.
        /// </summary>
        private ReferenceFilterSet _referenceEditorFilterSet;

        // DragDrop field
        private bool _referenceEditorCategoryEditor_DragDrop_GridIsUpdating;
        /// <summary>
        /// The three reference-editor drag-drop guards start false. They parallel the three
        /// knowledge-organizer guards further down, so changes to one set usually need matching
        /// changes to the other.
        /// </summary>
        private bool _referenceEditorCategoryEditor_DragDrop_GridEventsEnabled;
        /// <summary>
        /// Suspension flag for preview events during a reference-editor drag-drop; false until set.
        /// </summary>
        private bool _referenceEditorCategoryEditor_DragDrop_PreviewEventsSuspended;

        #endregion

        #region Task Planner Filter Fields

        /// <summary>
        /// Master list of TaskItem RadioButtons.
        /// </summary>
        private List<ZenlaNia.Controls.RadioButton> _taskPlannerCustomFilterRadioButtons;

        #endregion

        #region knowledge organizer fields

        /// <summary>
        /// Panel used as the knowledge organizer's drag-drop line; null until one is created and
        /// assigned.
        /// </summary>
        private System.Windows.Forms.Panel _knowledgeOrganizerDragDropLine;
        /// <summary>
        /// Filter set for the knowledge organizer; null until assigned.
        /// </summary>
        private KnowledgeItemFilterSet _knowledgeOrganizerFilterSet;

        // DragDrop fields
        private bool _knowledgeOrganizerCategoryEditor_DragDrop_GridIsUpdating;
        /// <summary>
        /// Knowledge-organizer counterpart of the reference-editor drag-drop grid-events flag;
        /// starts false.
        /// </summary>
        private bool _knowledgeOrganizerCategoryEditor_DragDrop_GridEventsEnabled;
        /// <summary>
        /// Knowledge-organizer counterpart of the preview-suspension flag; starts false.
        /// </summary>
        private bool _knowledgeOrganizerCategoryEditor_DragDrop_PreviewEventsSuspended;

        #endregion

        #region reference editor / preview synchronisation

        /// <summary>
        /// The explicit null initializer only repeats the default for a reference field. The field
        /// starts empty either way, so any code that reads it needs a null check.
        /// </summary>
        private UltraGridRow _mouseOverRow = null;
        /// <summary>
        /// Pending-refresh flag for the preview; false at start.
        /// </summary>
        private bool _refreshPreviewPending;

        #endregion

        #region context editing

        /// <summary>
        /// Pending-refresh flag for context editing; false at start.
        /// </summary>
        private bool _refreshContextPending;

        #endregion

        #region quotations

        /// <summary>
        /// Lazy-initialization flag for the quotations area; the name is spelled as it stands.
        /// </summary>
        private bool _referenceQuotationsInitalized;
        /// <summary>
        /// Separate KnowledgeItemFilterSet for reference-editor quotations, distinct from
        /// _knowledgeOrganizerFilterSet; null until assigned.
        /// </summary>
        private KnowledgeItemFilterSet _referenceEditorQuotationsFilterSet;

        /// <summary>
        /// Pending-refresh flag for quotations; false at start.
        /// </summary>
        private bool _refreshQuotationsPending;
        /// <summary>
        /// Tracks whether the quotation data source is currently filtered; false at start.
        /// </summary>
        private bool _quotationDataSourceIsFiltered;
        /// <summary>
        /// Predicate over KnowledgeItem. A null delegate throws NullReferenceException if it is
        /// invoked, so it must be assigned, or checked for null, before any call.
        /// </summary>
        private System.Func<KnowledgeItem, bool> _quotationFilter;

        #endregion

        #region tasks and locations

        /// <summary>
        /// Task collection for the task planner; null until created.
        /// </summary>
        private ZenlaNia.Collections.NotificationCollection<TaskItem> _taskPlannerTaskItems;
        /// <summary>
        /// Pending-refresh flag for the tasks and locations area; false at start.
        /// </summary>
        private bool _refreshTasksAndLocationsPending;

        #endregion

        /// <summary>
        /// Delete-mode flag that stays false unless set.
        /// </summary>
        private bool _forcedDelete;

        #region overview

        /// <summary>
        /// Pending-refresh flag for the overview; false at start.
        /// </summary>
        private bool _refreshOverviewPending;
        /// <summary>
        /// Lazy-initialization flag for the overview tab page; false until the page content is set
        /// up.
        /// </summary>
        private bool _overviewTabPageInitialized;

        #endregion

        #region Reference Mouse Over Quick Edit

        /// <summary>
        /// Timer that is started when pressing Ctrl or Alt on a mouse over reference and fires quick edit of title in smart repeaters
        /// </summary>
        private System.Windows.Forms.Timer _quickEditTimer;
        /// <summary>
        /// Quick-edit form instance; null until one is created, so callers must check it before
        /// showing or closing it.
        /// </summary>
        private ReferenceSmartRepeaterQuickEditForm _quickEditForm;

        #endregion

        /// <summary>
        /// WinForms container for components. IContainer extends IDisposable, so disposing it
        /// disposes every component added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Internal, not private, so other code in the same assembly can reach this toolbar manager
        /// directly.
        /// </summary>
        internal ZenlaNia.Controls.ToolbarsManager MainTBM;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler may touch
        /// controls without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer filterTimer;
        /// <summary>
        /// Declared with the full type name, which is the same type the TabControl alias at the top
        /// resolves to.
        /// </summary>
        private ZenlaNia.Controls.TabControl mainTabControl;
        /// <summary>
        /// Shared-controls page of the main tab control; controls placed here belong to the tab
        /// control as a whole rather than to one page.
        /// </summary>
        private UltraTabSharedControlsPage mainTabControlSharedControlsPage;
        /// <summary>
        /// Main tab pages. UltraTabPageControl and UltraTabSharedControlsPage are alias names for
        /// the Infragistics tab types.
        /// </summary>
        private UltraTabPageControl mainTabControlReferenceEditorPage;
        private UltraTabPageControl mainTabControlTaskPlannerPage;
        private UltraTabPageControl mainTabControlAiAssistantPage;
        /// <summary>
        /// Page that hosts the AI Paper-Search content, whose state is kept in the AI Paper-Search
        /// region above.
        /// </summary>
        private UltraTabPageControl mainTabControlAiPaperSearchPage;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorNavigationTBM;
        private ZenlaNia.Controls.ToolbarsManager KnowledgeOrganizerExplorerBarTBM;
        private ZenlaNia.Controls.ExplorerBar mainExplorerBar;
        private UltraExplorerBarContainerControl explorerBarKnowledgeContainer;
        private UltraExplorerBarContainerControl explorerBarTaskPlannerContainer;
        private UltraExplorerBarContainerControl explorerBarAiAssistantContainer;
        /// <summary>
        /// Explorer-bar container for AI Paper-Search, alongside the knowledge, task planner and AI
        /// assistant containers.
        /// </summary>
        private UltraExplorerBarContainerControl explorerBarAiPaperSearchContainer;
        private ZenlaNia.Controls.Label headingLabel;
        /// <summary>
        /// Banner label; its reset timer, nvivoTrialBannerTimer, is declared further down.
        /// </summary>
        private ZenlaNia.Controls.Label nvivoTrialBannerLabel;
        private ZenlaNia.Controls.ToolbarsManager RightPaneTBM;
        private UltraTabSharedControlsPage referenceEditorTabSharedControlsPage;
        private UltraTabPageControl referenceTabPageControl;
        private UltraTabPageControl contentTabPageControl;
        private UltraTabPageControl quotationsTabPageControl;
        private UltraTabPageControl tasksAndLocationsTabPageControl;
        private UltraTabPageControl overviewTabPageControl;
        private System.Windows.Forms.Panel mainPanel;
        private ZenlaNia.Controls.TextEditor referenceEditorNavigationGoToEditor;
        /// <summary>
        /// Internal status bar, reachable from the rest of the assembly.
        /// </summary>
        internal ZenlaNia.Controls.StatusBar statusBar;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SourceEntityLinkSmartRepeater sourceEntityLinksSmartRepeater;
        private ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor categoriesEditor;
        private ZenlaNia.Controls.TextEditor keywordsEditor;
        private ZenlaNia.Controls.Label keywordsLabel;
        private ZenlaNia.Controls.Label categoriesLabel;
        private ZenlaNia.Controls.Label evaluationLabel;
        private ZenlaNia.Controls.Label abstractLabel;
        private ZenlaNia.Controls.Label tableOfContentsLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControlEx abstractEditor;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControlEx tableOfContentsEditor;
        private ZenlaNia.Controls.SplitContainerEx contentSplitContainer;
        private ZenlaNia.Controls.SplitContainerEx tableOfContentsEvaluationSplitContainer;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorSourceEntityLinksTBM;
        private System.Windows.Forms.Panel quotationSmartRepeaterPanel;
        /// <summary>
        /// Internal quotation repeater, so assembly code outside the form can reach it.
        /// </summary>
        internal ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.QuotationSmartRepeater quotationSmartRepeater;
        /// <summary>
        /// In Infragistics toolbars, a manager's toolbars dock into UltraToolbarsDockArea controls,
        /// one per edge. Each group of four _..._Toolbars_Dock_Area_Left/Right/Top/Bottom fields
        /// therefore belongs to the ToolbarsManager declared among them.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormQuotations_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorQuotationsTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormQuotations_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormQuotations_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormQuotations_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.SplitContainerEx tasksAndLocationsSplitContainer;
        private ZenlaNia.Controls.Label tasksLabel;
        private System.Windows.Forms.Panel tasksSmartRepeaterPanel;
        /// <summary>
        /// Internal task repeater, reachable from the rest of the assembly.
        /// </summary>
        internal ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.TaskItemSmartRepeater tasksSmartRepeater;
        private ZenlaNia.Controls.Label locationsLabel;
        private System.Windows.Forms.Panel locationsSmartRepeaterPanel;
        /// <summary>
        /// Location repeater for the tasks and locations page, distinct from
        /// uriLocationsSmartRepeater and parentReferenceLocationsSmartRepeater.
        /// </summary>
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater locationsSmartRepeater;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormLocations_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorLocationsTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormLocations_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormLocations_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormLocations_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormTasks_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorTasksTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormTasks_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormTasks_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainFormTasks_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl externalLinksTabPageControl;
        /// <summary>
        /// Internal nested tab control inside the reference editor; it is the ZenlaNia TabControl
        /// type.
        /// </summary>
        internal ZenlaNia.Controls.TabControl referenceEditorTabControl;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.ReferenceSmartRepeater overviewSmartRepeater;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mainTabControlKnowledgeOrganizerPage;
        /// <summary>
        /// Plain WinForms SplitContainer, unlike the SplitContainerEx fields around it.
        /// </summary>
        private System.Windows.Forms.SplitContainer referenceTabSplitContainer;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorUriLocationsTBM;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater uriLocationsSmartRepeater;
        /// <summary>
        /// Dock areas with the _Panel2 prefix. The second set with the same prefix carries an _1
        /// suffix, so the two sets must not be confused.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.SplitContainerEx contextSplitContainer;
        private ZenlaNia.Controls.SplitContainerEx keywordsCategoriesSplitContainer;
        private ZenlaNia.Controls.Label entityLinksTitleLabel;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.TargetEntityLinkSmartRepeater targetEntityLinksSmartRepeater;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorTargetEntityLinksTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanePanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanePanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanePanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanePanel_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Collapsible right pane. Its splitter, rightSplitter, uses RightSplitterMinWidth as its
        /// width floor.
        /// </summary>
        private ZenlaNia.Controls.CollapsiblePanel rightPanePanel;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        /// <summary>
        /// Internal inner panel of the right pane.
        /// </summary>
        internal ZenlaNia.Controls.PanelWithBorder rightPanelInnerPanel;
        private System.Windows.Forms.Panel outsourcedReferenceNavigationPanel;
        private UltraExplorerBarContainerControl explorerBarReferencesContainer;
        private System.Windows.Forms.Panel overviewBottomPanel;
        private ZenlaNia.Controls.Label customizeOverviewLabel;
        private System.Windows.Forms.Panel keywordsCategoriesBottomSpacerPanel;
        /// <summary>
        /// Splitters on either side of centerPanel. Their drag state lives in the _splitter* fields
        /// near the end.
        /// </summary>
        private ZenlaNia.Controls.CollapsibleSplitter rightSplitter;
        private ZenlaNia.Controls.CollapsibleSplitter leftSplitter;
        private ZenlaNia.Controls.CollapsiblePanel centerPanel;
        /// <summary>
        /// Evaluation editor; its modified state is tracked by _evaluationEditorModified.
        /// </summary>
        private ZenlaNia.Controls.WordProcessor.WordProcessorControlEx evaluationEditor;
        private ZenlaNia.Controls.RatingEditor ratingEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarKnowledgeContainer_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarKnowledgeContainer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarKnowledgeContainer_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarKnowledgeContainer_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.ToolbarsManager QuickHelpTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanelInnerPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanelInnerPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanelInnerPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanelInnerPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.SplitContainerEx entityLinksSplitContainer;
        /// <summary>
        /// Dock areas with the _Panel1 prefix, the counterpart of the _Panel2 sets.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel1_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel1_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel1_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel1_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_1_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_1_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_1_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Panel2_Toolbars_Dock_Area_1_Bottom;
        private ZenlaNia.Controls.Label sourceEntityLinksTitleLabel;
        private ZenlaNia.Controls.Label targetEntityLinksTitleLabel;
        private ZenlaNia.Controls.Label textLinksLabel;
        private ZenlaNia.Controls.TextEditor textLinksEditor;
        /// <summary>
        /// Reference navigation grid; referenceEditorNavigationGridBindingSource is the binding
        /// source declared with the same name stem.
        /// </summary>
        private ZenlaNia.Controls.UltraGrid referenceEditorNavigationGrid;
        private System.Windows.Forms.Panel activeReferencePanel;
        /// <summary>
        /// Two picture boxes for the active-reference area, named label1 and label2 as they stand.
        /// </summary>
        private System.Windows.Forms.PictureBox label1PictureBox;
        private System.Windows.Forms.PictureBox label2PictureBox;
        private ZenlaNia.Controls.TextEditor activeReferenceEditor;
        private System.Windows.Forms.Panel referenceEditorActiveReferenceDistancePanel;
        private System.Windows.Forms.Panel parentReferenceLocationsPanel;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater parentReferenceLocationsSmartRepeater;
        private ZenlaNia.Controls.Label parentReferenceLocationsLabel;
        /// <summary>
        /// Internal category editor for the knowledge organizer, reachable from the rest of the
        /// assembly.
        /// </summary>
        internal ZenlaNia.Citavi.Shell.Controls.Editors.CategoryEditor knowledgeOrganizerCategoriesEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarAiAssistantContainer_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager AiAssistantExplorerBarTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarAiAssistantContainer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarAiAssistantContainer_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarAiAssistantContainer_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel AiAssistantContentPanel;
        private ZenlaNia.Controls.Label AiAssistant_FindPapersLabel;
        private ZenlaNia.Controls.Label AiAssistant_NoResultsLabel;
        private ZenlaNia.Controls.Label AiAssistant_RecordsCountTextLabel;
        private ZenlaNia.Controls.Label AiAssistant_FindPapersAttributionLabel;
        private ZenlaNia.Controls.TextEditor AiAssistant_FindPapersTextEditor;
        private ZenlaNia.Controls.Button AiAssistant_FindSearchButton;
        private ZenlaNia.Controls.Button AiAssistant_MoreResultsButton;
        private ZenlaNia.Controls.Button AiAssistant_SaveReferencesButton;
        private ZenlaNia.Controls.CheckBox AiAssistant_FindSearchCheckBox;
        private ZenlaNia.Controls.UltraGrid AiAssistantSearchResultsGrid;
        /// <summary>
        /// A BindingSource sits between a data source and the bound control and tracks the current
        /// item; this one is for the AI assistant results grid.
        /// </summary>
        private System.Windows.Forms.BindingSource AiAssistantSearchResultsGridBindingSource;
        private ZenlaNia.Controls.UltraGrid taskPlannerGrid;
        /// <summary>
        /// Container editor for task-state cells, with two separate TaskStateGridEditor instances,
        /// one named for rendering and one for editing.
        /// </summary>
        private ZenlaNia.Controls.ControlContainerEditor taskPlanningTaskStateControlContainer;
        private ZenlaNia.Citavi.Shell.Controls.TaskStateGridEditor taskPlanningTaskStateRenderingEditor;
        private ZenlaNia.Citavi.Shell.Controls.TaskStateGridEditor taskPlanningTaskStateEditingEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager TaskPlannerExplorerBarTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel taskPlannerQuickSelectionPanel;
        private System.Windows.Forms.Panel taskPlannerAdvancedSelectionPanel;
        private ZenlaNia.Controls.CheckBox taskPlannerQuickSelectionHideDoneTasksCheckBox;
        private ZenlaNia.Controls.Label taskPlannerSavedSearchesTitleLabel;
        private ZenlaNia.Controls.Label taskPlannerStandardSearchesTitleLabel;
        /// <summary>
        /// Standard task-planner radio buttons; saved searches are kept separately in
        /// _taskPlannerCustomFilterRadioButtons.
        /// </summary>
        private ZenlaNia.Controls.RadioButton taskPlannerAllRadioButton;
        private ZenlaNia.Controls.RadioButton taskPlannerProjectTasksRadioButton;
        private ZenlaNia.Controls.RadioButton taskPlannerCurrentRadioButton;
        private ZenlaNia.Controls.RadioButton taskPlannerImportantRadioButton;
        private ZenlaNia.Controls.Label taskPlannerModifiedOnLabel;
        private ZenlaNia.Controls.Label taskPlannerCreatedOnLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerModifiedOnEditor;
        private ZenlaNia.Controls.TextEditor taskPlannerCreatedOnEditor;
        private ZenlaNia.Controls.Label taskPlannerModifiedByLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerModifiedByEditor;
        private ZenlaNia.Controls.Label taskPlannerCreatedByLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerCreatedByEditor;
        private ZenlaNia.Controls.Label taskPlannerLibraryLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerLibraryEditor;
        private ZenlaNia.Controls.Label taskPlannerTaskNameLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerTaskNameEditor;
        private ZenlaNia.Controls.Label taskPlannerDueDateLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerDueDateEditor;
        private ZenlaNia.Controls.Label taskPlannerImportanceLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerImportanceEditor;
        private ZenlaNia.Controls.Label taskPlannerStateLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerStateEditor;
        private ZenlaNia.Controls.CheckBox taskPlannerAdvancedSelectionHideDoneTasksCheckBox;
        private ZenlaNia.Controls.Label taskPlannerSaveSearchLinkLabel;
        /// <summary>
        /// Infragistics component that shows tooltips for the controls registered with it.
        /// </summary>
        private UltraToolTipManager toolTipManager;
        private ZenlaNia.Controls.TextEditor taskPlannerSavedSearchesRenameOrDeleteEditor;
        /// <summary>
        /// Main knowledge organizer grid, with knowledgeOrganizerDisplayCollectionBindingSource and
        /// _knowledgeOrganizerDisplayCollection declared further down.
        /// </summary>
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerGrid;
        private System.Windows.Forms.Panel knowledgeOrganizerCategoriesPanel;
        private ZenlaNia.Controls.TextEditor knowledgeOrganizerGoToEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager KnowledgeOrganizerKnowledgeItemsTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel knowledgeOrganizerKeywordsPanel;
        /// <summary>
        /// The knowledge organizer keywords panel has a main grid plus a separate top grid in its
        /// own panel. The categories panel follows the same pattern with a top tree.
        /// </summary>
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerKeywordsGrid;
        private ZenlaNia.Controls.Tree knowledgeOrganizerCategoriesTopTree;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager KnowledgeOrganizerCategoriesTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.BindingSource knowledgeOrganizerKeywordsBindingSource;
        private System.Windows.Forms.Panel knowledgeOrganizerKeywordsTopGridPanel;
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerKeywordsTopGrid;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager KnowledgeOrganizerKeywordsTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.TextEditor knowledgeOrganizerKeywordsGoToEditor;
        private ZenlaNia.Controls.TextEditor knowledgeOrganizerCategoriesGoToEditor;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorFilterTBM;
        private System.Windows.Forms.Panel explorerBarReferencesContainerInnerPanel;
        private ZenlaNia.Controls.SplitContainerEx entityLinksTextLinksSplitContainer;
        private ZenlaNia.Controls.SplitContainerEx referenceEditorNavigationSplitContainer;
        /// <summary>
        /// Internal reference-editor category editor, the counterpart of
        /// knowledgeOrganizerCategoriesEditor.
        /// </summary>
        internal ZenlaNia.Citavi.Shell.Controls.Editors.CategoryEditor referenceEditorCategoriesEditor;
        private ZenlaNia.Controls.Tree referenceEditorCategoriesTopTree;
        private System.Windows.Forms.Panel referenceEditorCategoriesPanel;
        private System.Windows.Forms.Panel explorerBarReferencesContainerOuterPanel;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorExplorerBarTBM;
        private ZenlaNia.Controls.UltraGrid referenceEditorKeywordsGrid;
        private System.Windows.Forms.Panel referenceEditorKeywordsPanel;
        private System.Windows.Forms.BindingSource referenceEditorKeywordsBindingSource;
        private System.Windows.Forms.BindingSource referenceEditorNavigationGridBindingSource;
        private System.Windows.Forms.Panel referenceEditorKeywordsTopGridPanel;
        private ZenlaNia.Controls.UltraGrid referenceEditorKeywordsTopGrid;
        private ZenlaNia.Controls.TextEditor referenceEditorFilterTabGoToEditor;
        /// <summary>
        /// Internal outer panel of the form.
        /// </summary>
        internal System.Windows.Forms.Panel mainFormPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel referenceEditorExplorerBarPanel;
        private System.Windows.Forms.Panel workspacePanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _workspacePanel_Toolbars_Dock_Area_Left;
        /// <summary>
        /// The only ToolbarsManagerSimple here; every other toolbar manager field is a ZenlaNia
        /// ToolbarsManager.
        /// </summary>
        private ZenlaNia.Controls.ToolbarsManagerSimple workspaceTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _workspacePanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _workspacePanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _workspacePanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label showMoreFieldsLabel;
        private ZenlaNia.Controls.Label parentReferenceLabel;
        private ZenlaNia.Controls.Label childReferencesLabel;
        private ZenlaNia.Controls.Label addChildReferenceLabel;
        private ZenlaNia.Controls.Label referenceTypeLabelLabel;
        private ZenlaNia.Controls.Label referenceTypeLabel;
        /// <summary>
        /// WinForms timer, so its Tick runs on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer referenceChangedTimer;
        /// <summary>
        /// Desktop alert component. Alerts are told apart by the string key constants declared
        /// below.
        /// </summary>
        private ZenlaNia.Controls.DesktopAlert desktopAlert;
        /// <summary>
        /// Another UI-thread WinForms timer.
        /// </summary>
        private System.Windows.Forms.Timer cipTimer;
        private ZenlaNia.Controls.Label taskPlannerModifiedByOnGroupLabel;
        private ZenlaNia.Controls.Label taskPlannerCreatedByOnGroupLabel;
        private ZenlaNia.Controls.Label taskPlannerAdvancedSelectionRefreshLabel;
        private ZenlaNia.Controls.Label taskPlannerQuickSelectionRefreshLabel;
        /// <summary>
        /// Chain buttons for the abstract and table-of-contents editors.
        /// </summary>
        private ZenlaNia.Controls.MenuButton3 abstractChainButton;
        private ZenlaNia.Controls.MenuButton3 tableOfContentsChainButton;
        private System.Windows.Forms.BindingSource knowledgeOrganizerDisplayCollectionBindingSource;
        private System.Windows.Forms.BindingSource taskPlannerDisplayCollectionBindingSource;
        private ZenlaNia.Controls.ToolbarsManager ReferenceEditorNavigationTopTBM;
        private System.Windows.Forms.Panel explorerBarReferenceNavigationContainerOuterPanel;
        private System.Windows.Forms.Panel explorerBarReferenceNavigationContainerInnerPanel;
        /// <summary>
        /// Toolbar dock areas for the reference container panels. Here the Bottom field is declared
        /// before Top, which has no effect on behaviour.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Top;
        /// <summary>
        /// Groups panel for the knowledge organizer. Like the keyword and category panels, it pairs
        /// a main grid with a top grid.
        /// </summary>
        private System.Windows.Forms.Panel knowledgeOrganizerGroupsPanel;
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerGroupsGrid;
        private System.Windows.Forms.Panel knowledgeOrganizerGroupsTopGridPanel;
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerGroupsTopGrid;
        private ZenlaNia.Controls.ToolbarsManager KnowledgeOrganizerGroupsTBM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.Panel referenceEditorGroupsPanel;
        private ZenlaNia.Controls.UltraGrid referenceEditorGroupsGrid;
        private System.Windows.Forms.Panel referenceEditorGroupsTopPanel;
        private ZenlaNia.Controls.UltraGrid referenceEditorGroupsTopGrid;
        private System.Windows.Forms.BindingSource knowledgeOrganizerGroupsBindingSource;
        private System.Windows.Forms.BindingSource referenceEditorGroupsBindingSource;
        /// <summary>
        /// Separate import-groups panel, grid, binding source and top grid, distinct from the
        /// regular groups set.
        /// </summary>
        private System.Windows.Forms.Panel referenceEditorImportGroupsPanel;
        private ZenlaNia.Controls.UltraGrid referenceEditorImportGroupsGrid;
        private System.Windows.Forms.BindingSource referenceEditorImportGroupsBindingSource;
        private System.Windows.Forms.Panel referenceEditorImportGroupsTopGridPanel;
        private ZenlaNia.Controls.UltraGrid referenceEditorImportGroupsTopGrid;
        private ZenlaNia.Controls.TextEditor knowledgeOrganizerGroupsGoToEditor;
        private ZenlaNia.Controls.TextEditor groupsEditor;
        private ZenlaNia.Controls.Label groupsLabel;
        private System.Windows.Forms.SplitContainer categoriesGroupsSplitContainer;
        private ZenlaNia.Controls.Label taskPlannerAssignedToGroupLabel;
        private ZenlaNia.Controls.Label taskPlannerAssignedOnLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerAssignedOnEditor;
        private ZenlaNia.Controls.Label taskPlannerAssignedToLabel;
        private ZenlaNia.Controls.TextEditor taskPlannerAssignedToEditor;
        private ZenlaNia.Controls.RadioButton taskPlannerMyTasksRadioButton;
        /// <summary>
        /// Busy animation; busyAnimationDelayTimer below holds off creating it when callbacks are
        /// slow.
        /// </summary>
        private ZenlaNia.Controls.BackgroundTaskRunningAnimation busyIndicatorAnimation;

        /// <summary>
        /// Timer used to add a delay to the creation of the loading animation if callbacks don't happen fast enough.
        /// </summary>
        private System.Windows.Forms.Timer busyAnimationDelayTimer;

        /// <summary>
        /// Timer used to reset Nvivo trial notification banner
        /// </summary>
        private System.Windows.Forms.Timer nvivoTrialBannerTimer;
        /// <summary>
        /// Controls for the AI result detail area: abstract and summary labels and text boxes, a
        /// separator label, and resultDetailPanel as the bordered container.
        /// </summary>
        private ZenlaNia.Controls.Label abstractLabel2;
        private System.Windows.Forms.TextBox abstractTextBox;
        private ZenlaNia.Controls.Label summaryLabel;
        private System.Windows.Forms.TextBox summaryTextBox;
        private ZenlaNia.Controls.Label lineLabel;
        private ZenlaNia.Controls.PanelWithBorder resultDetailPanel;
        /// <summary>
        /// Content panel for the find-papers attribution label.
        /// </summary>
        private System.Windows.Forms.Panel AiAssistant_FindPapersAttributionContentPanel;
        /// <summary>
        /// Two WinForms timers for updating background-task status icons, one named for collection
        /// changes and one for cleanup.
        /// </summary>
        private System.Windows.Forms.Timer _updateBackgroundTaskStatusIconsCollectionChangedTimer;
        private System.Windows.Forms.Timer _updateBackgroundTaskStatusIconsCleanupTimer;
        /// <summary>
        /// Delay in seconds. System.Threading.Timer takes due times in milliseconds or as a
        /// TimeSpan, so 30 seconds is 30000 milliseconds.
        /// </summary>
        private const int CONNECTIVITY_DELAY_SECONDS = 30;
        /// <summary>
        /// A System.Threading.Timer calls back on a thread-pool thread, not the UI thread, so
        /// controls must be reached through Invoke or BeginInvoke. It is IDisposable and stays
        /// alive only while something references it, such as this field.
        /// </summary>
        private System.Threading.Timer _disconnectionTimer;
        /// <summary>
        /// Static, so a single value is shared by every MainForm instance for the whole process.
        /// Volatile makes each read and write visible across threads, but it does not make a read
        /// followed by a write atomic.
        /// </summary>
        private static volatile bool _reconnectAlertShownForCurrentReconnect;

        #region fields

        /// <summary>
        /// DesktopAlert key for new chat messages. Keys are matched as exact strings, so each must
        /// stay unique among the alert keys below.
        /// </summary>
        private const string NewChatMessageAlertKey = "NewChatMessage";

        /// <summary>
        /// The key identifying the DesktopAlert for cloud connectivity problems.
        /// </summary>
        private const string CloudConnectivityAlertKey = "CloudConnectivityAlert";

        /// <summary>
        /// The key identifying the DesktopAlert we show when a PDF export has finished.
        /// </summary>
        private const string PdfExportFinishedAlertKey = "PdfExportFinishedAlertKey ";

        /// <summary>
        /// The key used to identify the <see cref="DesktopAlert" /> that is shown when downloading attachments for all references in the current project.
        /// </summary>
        private const string AttachmentCachingStartedAlertKey = "AttachmentCachingStarted";

        /// <summary>
        /// The key used to identify the DesktopAlert that shows a warning when the citaviDocument has been saved faulted.
        /// </summary>
        private const string SaveFaultedAlertKey = "SaveFaulted";

        /// <summary>
        /// The key used to identify the cloud alert desktop alerts.
        /// </summary>
        private const string DesktopAlertCloudAlertKey = "CloudAlert";
        /// <summary>
        /// Range-removal flags for categories, groups, import groups and keywords; each starts
        /// false.
        /// </summary>
        private bool _removingCategoryRange;
        private bool _removingGroupRange;
        private bool _removingImportGroupRange;
        private bool _removingKeywordRange;
        /// <summary>
        /// Lazy-initialization flags for the content, context and tasks-and-locations tab pages;
        /// each starts false until its page is set up.
        /// </summary>
        private bool _contentTabPageInitialized;
        private bool _contextTabPageInitialized;
        private bool _tasksAndLocationsTabPageInitialized;
        /// <summary>
        /// Internal flag, so other assembly code can set it; false at start.
        /// </summary>
        internal bool _changeActiveWorkspace;

        /// <summary>
        /// The key is used to show Cutted Message in the bottom of MainForm.
        /// </summary>
        private const string ElementCutMessageKey = "ElementCut";
        /// <summary>
        /// Static, so the value outlives any single form and is shared across instances; it starts
        /// at the type's default.
        /// </summary>
        private static CopyCitationType _copyCitationType;

        /// <summary>
        /// The key used to identify the cloud space exceeded alert.
        /// </summary>
        private const string CloudSpaceExceededKey = "CloudSpaceExceeded";

        /// <summary>
        /// The key used to identify the alert that is shown while the cloud export is in progress.
        /// </summary>
        private const string ExportCommonRunningAlertKey = "ExportCommonRunning";

        /// <summary>
        /// The key used to identify the alert that is shown when the cloud export has finished.
        /// </summary>
        private const string ExportCommonSuccessAlertKey = "ExportCommonSuccess";
        /// <summary>
        /// Slot for a new reference; null until assigned.
        /// </summary>
        private Reference _newReference;

        #endregion

        /// <summary>
        /// Internal flag that other assembly code can read or set; false at start.
        /// </summary>
        internal bool _initializing;
        /// <summary>
        /// Tracks whether the form is disposing; false at start.
        /// </summary>
        private bool _disposing;
        /// <summary>
        /// Internal static flag, shared across all MainForm instances for the process lifetime;
        /// false until set.
        /// </summary>
        internal static bool _licensesValidated;
        /// <summary>
        /// Display collection for the knowledge organizer; null until created.
        /// </summary>
        private KnowledgeOrganizerDisplayCollection _knowledgeOrganizerDisplayCollection;
        /// <summary>
        /// Internal flag for selection on filter change; false at start.
        /// </summary>
        internal bool _suppressSelectionOnFilterChange;
        /// <summary>
        /// Grid row slot for a programmatic anchor; null until assigned.
        /// </summary>
        private UltraGridRow _programmaticAnchorRow;

        /// <summary>
        /// General event-suspension flag; false at start.
        /// </summary>
        private bool _eventsSuspended;
        /// <summary>
        /// Lazy-initialization flags for the knowledge organizer, reference-editor filter tabs,
        /// task planner and AI assistant; each starts false.
        /// </summary>
        private bool _knowledgeOrganizerInitialized;
        private bool _referenceEditorFilterTabsInitialized;
        private bool _taskPlannerInitialized;
        private bool _aiAssistantInitialized;
        /// <summary>
        /// Two separate reference slots, one for the active reference and one for the active AI
        /// reference; both are null at start.
        /// </summary>
        private Reference _activeReference;
        private Reference _activeAIReference;

        /// <summary>
        /// Internal preview control, reachable from the rest of the assembly; null until created.
        /// </summary>
        internal ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl _previewControl;
        /// <summary>
        /// Left splitter floor of 206 and right splitter floor of 200. Together the two minimums
        /// reserve 406 units of width for the side panes.
        /// </summary>
        private const int LeftSplitterMinWidth = 206;
        /// <summary>
        /// Flyout limits for the navigation pane: at most 400 wide and at least 200 high.
        /// </summary>
        private const int NavigationPaneFlyoutMaxWidth = 400;
        private const int NavigationPaneFlyoutMinimumHeight = 200;
        private const int RightSplitterMinWidth = 200;
        /// <summary>
        /// Drag forms for the left and right splitters, of the nested MainForm.DragForm type; null
        /// until created.
        /// </summary>
        private MainForm.DragForm _splitterLeftDragForm;
        private MainForm.DragForm _splitterRightDragForm;
        /// <summary>
        /// Point and Rectangle are structs, so these are never null. They start as (0,0) and an
        /// empty rectangle until assigned.
        /// </summary>
        private System.Drawing.Point _splitterLeftScreenLocation;
        private System.Drawing.Point _splitterRightScreenLocation;
        private System.Drawing.Rectangle _splitterParentScreenRect;
        /// <summary>
        /// Splitter width values; as ints they start at 0 until measured or assigned.
        /// </summary>
        private int _splitterLeftExpandedMinimum;
        private int _splitterRightExpandedMinimum;
        private int _splitterLeftCollapsed;
        private int _splitterRightCollapsed;
        /// <summary>
        /// Starting x coordinate of a splitter drag; 0 until set.
        /// </summary>
        private int _splitterInitialX;
        /// <summary>
        /// Static, so one minimum expanded width is shared by every MainForm; 0 until assigned.
        /// </summary>
        private static int _leftPaneMinExpandedWidth;

        #region content editing

        /// <summary>
        /// Pending-refresh flag for content editing; false at start.
        /// </summary>
        private bool _refreshContentPending;
        /// <summary>
        /// Modified flags for the three content editors (abstract, evaluation and table of
        /// contents); each starts false.
        /// </summary>
        private bool _abstractEditorModified;
        private bool _evaluationEditorModified;
        private bool _tableOfContentsEditorModified;

        #endregion
    }
}
