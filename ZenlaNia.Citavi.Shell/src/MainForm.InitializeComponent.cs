using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	partial class MainForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the controls and components of the main window: the toolbars and status bar, the navigation pane
		/// on the left (one explorer bar group per workspace), the centre pane with the workspace pages and the
		/// reference editor tabs, and the right pane that hosts the quick help and, once needed, the preview
		/// (created lazily in <see cref="PreviewControl"/>, as are the AI paper search page and its controls).
		/// Toolbars carry their keys only; their tools are added where the toolbars are set up.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.filterTimer = new System.Windows.Forms.Timer(this.components);
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.mainTabControlAiPaperSearchPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ReferenceEditorNavigationTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.KnowledgeOrganizerExplorerBarTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.mainExplorerBar = new ZenlaNia.Controls.ExplorerBar();
			this.explorerBarKnowledgeContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.explorerBarTaskPlannerContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.explorerBarAiPaperSearchContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.headingLabel = new ZenlaNia.Controls.Label();
			this.nvivoTrialBannerLabel = new ZenlaNia.Controls.Label();
			this.RightPaneTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.referenceTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.referenceEditorNavigationGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.statusBar = new ZenlaNia.Controls.StatusBar();
			this.sourceEntityLinksSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SourceEntityLinkSmartRepeater();
			this.categoriesEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor();
			this.keywordsEditor = new ZenlaNia.Controls.TextEditor();
			this.keywordsLabel = new ZenlaNia.Controls.Label();
			this.categoriesLabel = new ZenlaNia.Controls.Label();
			this.evaluationLabel = new ZenlaNia.Controls.Label();
			this.abstractLabel = new ZenlaNia.Controls.Label();
			this.tableOfContentsLabel = new ZenlaNia.Controls.Label();
			this.abstractEditor = new ZenlaNia.Controls.WordProcessor.WordProcessorControlEx();
			this.tableOfContentsEditor = new ZenlaNia.Controls.WordProcessor.WordProcessorControlEx();
			this.contentSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.tableOfContentsEvaluationSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.ReferenceEditorSourceEntityLinksTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.quotationSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.QuotationSmartRepeater();
			this.ReferenceEditorQuotationsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.tasksAndLocationsSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.tasksLabel = new ZenlaNia.Controls.Label();
			this.tasksSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.TaskItemSmartRepeater();
			this.locationsLabel = new ZenlaNia.Controls.Label();
			this.locationsSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater();
			this.ReferenceEditorLocationsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.ReferenceEditorTasksTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.referenceEditorTabControl = new ZenlaNia.Controls.TabControl();
			this.overviewSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.ReferenceSmartRepeater();
			this.mainTabControlKnowledgeOrganizerPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.referenceTabSplitContainer = new System.Windows.Forms.SplitContainer();
			this.ReferenceEditorUriLocationsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.uriLocationsSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater();
			this.contextSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.keywordsCategoriesSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.entityLinksTitleLabel = new ZenlaNia.Controls.Label();
			this.targetEntityLinksSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.TargetEntityLinkSmartRepeater();
			this.ReferenceEditorTargetEntityLinksTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.rightPanePanel = new ZenlaNia.Controls.CollapsiblePanel();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.rightPanelInnerPanel = new ZenlaNia.Controls.PanelWithBorder();
			this.outsourcedReferenceNavigationPanel = new System.Windows.Forms.Panel();
			this.explorerBarReferencesContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.customizeOverviewLabel = new ZenlaNia.Controls.Label();
			this.rightSplitter = new ZenlaNia.Controls.CollapsibleSplitter();
			this.leftSplitter = new ZenlaNia.Controls.CollapsibleSplitter();
			this.centerPanel = new ZenlaNia.Controls.CollapsiblePanel();
			this.evaluationEditor = new ZenlaNia.Controls.WordProcessor.WordProcessorControlEx();
			this.ratingEditor = new ZenlaNia.Controls.RatingEditor();
			this.QuickHelpTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.entityLinksSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.sourceEntityLinksTitleLabel = new ZenlaNia.Controls.Label();
			this.targetEntityLinksTitleLabel = new ZenlaNia.Controls.Label();
			this.textLinksLabel = new ZenlaNia.Controls.Label();
			this.textLinksEditor = new ZenlaNia.Controls.TextEditor();
			this.referenceEditorNavigationGrid = new ZenlaNia.Controls.UltraGrid();
			this.activeReferencePanel = new System.Windows.Forms.Panel();
			this.label1PictureBox = new System.Windows.Forms.PictureBox();
			this.label2PictureBox = new System.Windows.Forms.PictureBox();
			this.activeReferenceEditor = new ZenlaNia.Controls.TextEditor();
			this.referenceEditorActiveReferenceDistancePanel = new System.Windows.Forms.Panel();
			this.parentReferenceLocationsPanel = new System.Windows.Forms.Panel();
			this.parentReferenceLocationsSmartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater();
			this.parentReferenceLocationsLabel = new ZenlaNia.Controls.Label();
			this.knowledgeOrganizerCategoriesEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.CategoryEditor();
			this.AiAssistant_FindPapersLabel = new ZenlaNia.Controls.Label();
			this.AiAssistant_NoResultsLabel = new ZenlaNia.Controls.Label();
			this.AiAssistant_RecordsCountTextLabel = new ZenlaNia.Controls.Label();
			this.AiAssistant_FindPapersAttributionLabel = new ZenlaNia.Controls.Label();
			this.AiAssistant_FindPapersTextEditor = new ZenlaNia.Controls.TextEditor();
			this.AiAssistant_FindSearchButton = new ZenlaNia.Controls.Button();
			this.AiAssistant_MoreResultsButton = new ZenlaNia.Controls.Button();
			this.AiAssistant_SaveReferencesButton = new ZenlaNia.Controls.Button();
			this.AiAssistant_FindSearchCheckBox = new ZenlaNia.Controls.CheckBox();
			this.AiAssistantSearchResultsGrid = new ZenlaNia.Controls.UltraGrid();
			this.AiAssistantSearchResultsGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.taskPlannerGrid = new ZenlaNia.Controls.UltraGrid();
			this.TaskPlannerExplorerBarTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.taskPlannerQuickSelectionPanel = new System.Windows.Forms.Panel();
			this.taskPlannerAdvancedSelectionPanel = new System.Windows.Forms.Panel();
			this.taskPlannerQuickSelectionHideDoneTasksCheckBox = new ZenlaNia.Controls.CheckBox();
			this.taskPlannerSavedSearchesTitleLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerStandardSearchesTitleLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerAllRadioButton = new ZenlaNia.Controls.RadioButton();
			this.taskPlannerProjectTasksRadioButton = new ZenlaNia.Controls.RadioButton();
			this.taskPlannerCurrentRadioButton = new ZenlaNia.Controls.RadioButton();
			this.taskPlannerImportantRadioButton = new ZenlaNia.Controls.RadioButton();
			this.taskPlannerModifiedOnLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerCreatedOnLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerModifiedOnEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerCreatedOnEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerModifiedByLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerModifiedByEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerCreatedByLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerCreatedByEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerLibraryLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerLibraryEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerTaskNameLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerTaskNameEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerDueDateLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerDueDateEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerImportanceLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerImportanceEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerStateLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerStateEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerAdvancedSelectionHideDoneTasksCheckBox = new ZenlaNia.Controls.CheckBox();
			this.taskPlannerSaveSearchLinkLabel = new ZenlaNia.Controls.Label();
			this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.taskPlannerSavedSearchesRenameOrDeleteEditor = new ZenlaNia.Controls.TextEditor();
			this.knowledgeOrganizerGrid = new ZenlaNia.Controls.UltraGrid();
			this.knowledgeOrganizerCategoriesPanel = new System.Windows.Forms.Panel();
			this.knowledgeOrganizerGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.KnowledgeOrganizerKnowledgeItemsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.knowledgeOrganizerKeywordsPanel = new System.Windows.Forms.Panel();
			this.knowledgeOrganizerKeywordsGrid = new ZenlaNia.Controls.UltraGrid();
			this.knowledgeOrganizerCategoriesTopTree = new ZenlaNia.Controls.Tree();
			this.KnowledgeOrganizerCategoriesTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.knowledgeOrganizerKeywordsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.knowledgeOrganizerKeywordsTopGrid = new ZenlaNia.Controls.UltraGrid();
			this.KnowledgeOrganizerKeywordsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.knowledgeOrganizerKeywordsGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.knowledgeOrganizerCategoriesGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.ReferenceEditorFilterTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.explorerBarReferencesContainerInnerPanel = new System.Windows.Forms.Panel();
			this.entityLinksTextLinksSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.referenceEditorNavigationSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.referenceEditorCategoriesEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.CategoryEditor();
			this.referenceEditorCategoriesTopTree = new ZenlaNia.Controls.Tree();
			this.referenceEditorCategoriesPanel = new System.Windows.Forms.Panel();
			this.ReferenceEditorExplorerBarTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.referenceEditorKeywordsGrid = new ZenlaNia.Controls.UltraGrid();
			this.referenceEditorKeywordsPanel = new System.Windows.Forms.Panel();
			this.referenceEditorKeywordsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referenceEditorNavigationGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referenceEditorKeywordsTopGrid = new ZenlaNia.Controls.UltraGrid();
			this.referenceEditorFilterTabGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.mainFormPanel = new System.Windows.Forms.Panel();
			this.workspacePanel = new System.Windows.Forms.Panel();
			this.workspaceTBM = new ZenlaNia.Controls.ToolbarsManagerSimple(this.components);
			this.showMoreFieldsLabel = new ZenlaNia.Controls.Label();
			this.parentReferenceLabel = new ZenlaNia.Controls.Label();
			this.childReferencesLabel = new ZenlaNia.Controls.Label();
			this.addChildReferenceLabel = new ZenlaNia.Controls.Label();
			this.referenceTypeLabelLabel = new ZenlaNia.Controls.Label();
			this.referenceTypeLabel = new ZenlaNia.Controls.Label();
			this.referenceChangedTimer = new System.Windows.Forms.Timer(this.components);
			this.desktopAlert = new ZenlaNia.Controls.DesktopAlert(this.components);
			this.cipTimer = new System.Windows.Forms.Timer(this.components);
			this.taskPlannerModifiedByOnGroupLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerCreatedByOnGroupLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerAdvancedSelectionRefreshLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerQuickSelectionRefreshLabel = new ZenlaNia.Controls.Label();
			this.abstractChainButton = new ZenlaNia.Controls.MenuButton3();
			this.tableOfContentsChainButton = new ZenlaNia.Controls.MenuButton3();
			this.knowledgeOrganizerDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.taskPlannerDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ReferenceEditorNavigationTopTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.knowledgeOrganizerGroupsPanel = new System.Windows.Forms.Panel();
			this.knowledgeOrganizerGroupsGrid = new ZenlaNia.Controls.UltraGrid();
			this.knowledgeOrganizerGroupsTopGridPanel = new System.Windows.Forms.Panel();
			this.knowledgeOrganizerGroupsTopGrid = new ZenlaNia.Controls.UltraGrid();
			this.KnowledgeOrganizerGroupsTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.referenceEditorGroupsPanel = new System.Windows.Forms.Panel();
			this.referenceEditorGroupsGrid = new ZenlaNia.Controls.UltraGrid();
			this.referenceEditorGroupsTopGrid = new ZenlaNia.Controls.UltraGrid();
			this.knowledgeOrganizerGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referenceEditorGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referenceEditorImportGroupsPanel = new System.Windows.Forms.Panel();
			this.referenceEditorImportGroupsGrid = new ZenlaNia.Controls.UltraGrid();
			this.referenceEditorImportGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referenceEditorImportGroupsTopGrid = new ZenlaNia.Controls.UltraGrid();
			this.knowledgeOrganizerGroupsGoToEditor = new ZenlaNia.Controls.TextEditor();
			this.groupsEditor = new ZenlaNia.Controls.TextEditor();
			this.groupsLabel = new ZenlaNia.Controls.Label();
			this.categoriesGroupsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.taskPlannerAssignedToGroupLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerAssignedOnLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerAssignedOnEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerAssignedToLabel = new ZenlaNia.Controls.Label();
			this.taskPlannerAssignedToEditor = new ZenlaNia.Controls.TextEditor();
			this.taskPlannerMyTasksRadioButton = new ZenlaNia.Controls.RadioButton();
			this.busyIndicatorAnimation = new ZenlaNia.Controls.BackgroundTaskRunningAnimation();
			this.busyAnimationDelayTimer = new System.Windows.Forms.Timer(this.components);
			this.nvivoTrialBannerTimer = new System.Windows.Forms.Timer(this.components);
			this.abstractLabel2 = new ZenlaNia.Controls.Label();
			this.abstractTextBox = new System.Windows.Forms.TextBox();
			this.summaryTextBox = new System.Windows.Forms.TextBox();
			this.mainTabControlReferenceEditorPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.mainTabControlTaskPlannerPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.mainTabControlAiAssistantPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.explorerBarAiAssistantContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.overviewTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.contentTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.externalLinksTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.quotationsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tasksAndLocationsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.quotationSmartRepeaterPanel = new System.Windows.Forms.Panel();
			this.tasksSmartRepeaterPanel = new System.Windows.Forms.Panel();
			this.locationsSmartRepeaterPanel = new System.Windows.Forms.Panel();
			this.overviewBottomPanel = new System.Windows.Forms.Panel();
			this.AiAssistantContentPanel = new System.Windows.Forms.Panel();
			this.AiAssistant_FindPapersAttributionContentPanel = new System.Windows.Forms.Panel();
			this.resultDetailPanel = new ZenlaNia.Controls.PanelWithBorder();
			this.summaryLabel = new ZenlaNia.Controls.Label();
			this.explorerBarReferencesContainerOuterPanel = new System.Windows.Forms.Panel();
			this.explorerBarReferenceNavigationContainerOuterPanel = new System.Windows.Forms.Panel();
			this.explorerBarReferenceNavigationContainerInnerPanel = new System.Windows.Forms.Panel();
			this.referenceEditorKeywordsTopGridPanel = new System.Windows.Forms.Panel();
			this.referenceEditorGroupsTopPanel = new System.Windows.Forms.Panel();
			this.referenceEditorImportGroupsTopGridPanel = new System.Windows.Forms.Panel();
			this.knowledgeOrganizerKeywordsTopGridPanel = new System.Windows.Forms.Panel();
			this.AiAssistantExplorerBarTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._workspacePanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._rightPanePanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._rightPanelInnerPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarKnowledgeContainer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._explorerBarAiAssistantContainer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainFormQuotations_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainFormTasks_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainFormLocations_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Panel2_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Panel2_Toolbars_Dock_Area_1_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.keywordsCategoriesBottomSpacerPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			//
			// toolbars managers: each docks within its pane and shows its toolbars in that pane's top dock area
			//
			this.MainTBM.DockWithinContainer = this;
			this.MainTBM.Toolbars.AddRange(new UltraToolbar[] { new UltraToolbar("Menu") { IsMainMenuBar = true }, new UltraToolbar("ReferenceEditor") { DockedRow = 1 }, new UltraToolbar("KnowledgeOrganizer") { DockedRow = 1, Visible = false }, new UltraToolbar("TaskPlanner") { DockedRow = 1, Visible = false } });
			this.workspaceTBM.DockWithinContainer = this.workspacePanel;
			this.workspaceTBM.Toolbars.AddToolbar("Standard");
			this.RightPaneTBM.DockWithinContainer = this.rightPanePanel;
			this.RightPaneTBM.Toolbars.AddToolbar("Standard");
			this.QuickHelpTBM.DockWithinContainer = this.rightPanelInnerPanel;
			this.QuickHelpTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorExplorerBarTBM.DockWithinContainer = this.explorerBarReferencesContainerOuterPanel;
			this.ReferenceEditorExplorerBarTBM.Toolbars.AddRange(new UltraToolbar[] { new UltraToolbar("Category"), new UltraToolbar("Keyword"), new UltraToolbar("Group"), new UltraToolbar("ImportGroup") });
			this.ReferenceEditorFilterTBM.DockWithinContainer = this.explorerBarReferencesContainerInnerPanel;
			this.ReferenceEditorFilterTBM.Toolbars.AddToolbar("Filter");
			this.ReferenceEditorNavigationTopTBM.DockWithinContainer = this.explorerBarReferenceNavigationContainerOuterPanel;
			this.ReferenceEditorNavigationTopTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorNavigationTBM.DockWithinContainer = this.explorerBarReferenceNavigationContainerInnerPanel;
			this.ReferenceEditorNavigationTBM.Toolbars.AddToolbar("Standard");
			this.KnowledgeOrganizerExplorerBarTBM.DockWithinContainer = this.explorerBarKnowledgeContainer;
			this.KnowledgeOrganizerExplorerBarTBM.Toolbars.AddToolbar("Standard");
			this.KnowledgeOrganizerCategoriesTBM.DockWithinContainer = this.knowledgeOrganizerCategoriesPanel;
			this.KnowledgeOrganizerCategoriesTBM.Toolbars.AddToolbar("Standard");
			this.KnowledgeOrganizerKeywordsTBM.DockWithinContainer = this.knowledgeOrganizerKeywordsPanel;
			this.KnowledgeOrganizerKeywordsTBM.Toolbars.AddToolbar("Standard");
			this.KnowledgeOrganizerGroupsTBM.DockWithinContainer = this.knowledgeOrganizerGroupsPanel;
			this.KnowledgeOrganizerGroupsTBM.Toolbars.AddToolbar("Standard");
			this.KnowledgeOrganizerKnowledgeItemsTBM.DockWithinContainer = this.mainTabControlKnowledgeOrganizerPage;
			this.KnowledgeOrganizerKnowledgeItemsTBM.Toolbars.AddToolbar("Standard");
			this.TaskPlannerExplorerBarTBM.DockWithinContainer = this.explorerBarTaskPlannerContainer;
			this.TaskPlannerExplorerBarTBM.Toolbars.AddToolbar("Standard");
			this.AiAssistantExplorerBarTBM.DockWithinContainer = this.explorerBarAiAssistantContainer;
			this.AiAssistantExplorerBarTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorQuotationsTBM.DockWithinContainer = this.quotationSmartRepeaterPanel;
			this.ReferenceEditorQuotationsTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorTasksTBM.DockWithinContainer = this.tasksAndLocationsSplitContainer.Panel1;
			this.ReferenceEditorTasksTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorLocationsTBM.DockWithinContainer = this.tasksAndLocationsSplitContainer.Panel2;
			this.ReferenceEditorLocationsTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorUriLocationsTBM.DockWithinContainer = this.referenceTabSplitContainer.Panel2;
			this.ReferenceEditorUriLocationsTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorSourceEntityLinksTBM.DockWithinContainer = this.entityLinksSplitContainer.Panel1;
			this.ReferenceEditorSourceEntityLinksTBM.Toolbars.AddToolbar("Standard");
			this.ReferenceEditorTargetEntityLinksTBM.DockWithinContainer = this.entityLinksSplitContainer.Panel2;
			this.ReferenceEditorTargetEntityLinksTBM.Toolbars.AddToolbar("Standard");
			this.InitializeTools();
			this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.MainTBM;
			this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._workspacePanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.workspaceTBM;
			this._workspacePanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._rightPanePanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.RightPaneTBM;
			this._rightPanePanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._rightPanelInnerPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.QuickHelpTBM;
			this._rightPanelInnerPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorExplorerBarTBM;
			this._explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorFilterTBM;
			this._explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorNavigationTopTBM;
			this._explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorNavigationTBM;
			this._explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarKnowledgeContainer_Toolbars_Dock_Area_Top.ToolbarsManager = this.KnowledgeOrganizerExplorerBarTBM;
			this._explorerBarKnowledgeContainer_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.KnowledgeOrganizerCategoriesTBM;
			this._knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.KnowledgeOrganizerKeywordsTBM;
			this._knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.KnowledgeOrganizerGroupsTBM;
			this._knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Top.ToolbarsManager = this.KnowledgeOrganizerKnowledgeItemsTBM;
			this._mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Top.ToolbarsManager = this.TaskPlannerExplorerBarTBM;
			this._explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._explorerBarAiAssistantContainer_Toolbars_Dock_Area_Top.ToolbarsManager = this.AiAssistantExplorerBarTBM;
			this._explorerBarAiAssistantContainer_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._MainFormQuotations_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorQuotationsTBM;
			this._MainFormQuotations_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._MainFormTasks_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorTasksTBM;
			this._MainFormTasks_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._MainFormLocations_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorLocationsTBM;
			this._MainFormLocations_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._Panel2_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorUriLocationsTBM;
			this._Panel2_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._Panel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ReferenceEditorSourceEntityLinksTBM;
			this._Panel1_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._Panel2_Toolbars_Dock_Area_1_Top.ToolbarsManager = this.ReferenceEditorTargetEntityLinksTBM;
			this._Panel2_Toolbars_Dock_Area_1_Top.DockedPosition = DockedPosition.Top;
			//
			// statusBar
			//
			this.statusBar.Dock = DockStyle.Bottom;
			this.statusBar.Panels.AddRange(new UltraStatusPanel[] {
				new UltraStatusPanel("NumberOfReferencesAll"), new UltraStatusPanel("NumberOfReferencesFiltered"), new UltraStatusPanel("NumberOfReferencesSelected"),
				new UltraStatusPanel("NumberOfKnowledgeItemsAll"), new UltraStatusPanel("NumberOfKnowledgeItemsFiltered"), new UltraStatusPanel("NumberOfKnowledgeItemsSelected"),
				new UltraStatusPanel("NumberOfTasksAll"), new UltraStatusPanel("NumberOfTasksFiltered"), new UltraStatusPanel("NumberOfTasksSelected"), new UltraStatusPanel("NumberOfTasksDone"), new UltraStatusPanel("NumberOfTasksNotDone"),
				new UltraStatusPanel("DueTasksPanel"), new UltraStatusPanel("OverdueTasksPanel"), new UltraStatusPanel("ClearFilter") { Style = PanelStyle.Button },
				new UltraStatusPanel("CitationStylePanel"), new UltraStatusPanel(AiPaperSearchStatusPanelKey), new UltraStatusPanel("ModificationInfo"), new UltraStatusPanel("CloudUsersInfo"), new UltraStatusPanel("ChatStateImage"),
				new UltraStatusPanel("BackgroundTaskFaultedImage"), new UltraStatusPanel("BackgroundTaskSuceededImage"),
				new UltraStatusPanel("BusyIndicatorAnimation") { Style = PanelStyle.ControlContainer, Control = this.busyIndicatorAnimation } });
			//
			// mainFormPanel: workspace switcher, reference navigation moved out of the navigation pane, heading
			//
			this.mainFormPanel.Dock = DockStyle.Top;
			this.mainFormPanel.Height = 34;
			this.workspacePanel.Dock = DockStyle.Left;
			this.workspacePanel.Controls.Add(this._workspacePanel_Toolbars_Dock_Area_Top);
			this.outsourcedReferenceNavigationPanel.SetBounds(200, 0, 300, 34);
			this.headingLabel.SetBounds(200, 6, 400, 22);
			this.headingLabel.AutoSize = false;
			this.nvivoTrialBannerLabel.Dock = DockStyle.Right;
			this.nvivoTrialBannerLabel.Visible = false;
			this.mainFormPanel.Controls.AddRange(new Control[] { this.headingLabel, this.outsourcedReferenceNavigationPanel, this.nvivoTrialBannerLabel, this.workspacePanel });
			//
			// mainPanel: navigation pane | centre pane | right pane
			//
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainExplorerBar.Dock = DockStyle.Left;
			this.mainExplorerBar.Width = 300;
			this.mainExplorerBar.Style = UltraExplorerBarStyle.OutlookNavigationPane;
			this.leftSplitter.Dock = DockStyle.Left;
			this.centerPanel.Dock = DockStyle.Fill;
			this.rightSplitter.Dock = DockStyle.Right;
			this.rightPanePanel.Dock = DockStyle.Right;
			this.rightPanePanel.Width = 400;
			this.mainPanel.Controls.AddRange(new Control[] { this.centerPanel, this.rightSplitter, this.rightPanePanel, this.leftSplitter, this.mainExplorerBar });
			//
			// mainExplorerBar: one group per workspace, keyed by MainFormWorkspace
			//
			this.mainExplorerBar.Groups.AddRange(new UltraExplorerBarGroup[] {
				new UltraExplorerBarGroup("ReferenceEditor") { Container = this.explorerBarReferencesContainer },
				new UltraExplorerBarGroup("KnowledgeOrganizer") { Container = this.explorerBarKnowledgeContainer },
				new UltraExplorerBarGroup("TaskPlanner") { Container = this.explorerBarTaskPlannerContainer },
				new UltraExplorerBarGroup("AiAssistant") { Container = this.explorerBarAiAssistantContainer },
				new UltraExplorerBarGroup("AiPaperSearch") { Container = this.explorerBarAiPaperSearchContainer } });
			// references: filter tabs above, reference navigation grid below
			this.referenceEditorNavigationSplitContainer.Dock = DockStyle.Fill;
			this.referenceEditorNavigationSplitContainer.Orientation = Orientation.Horizontal;
			this.explorerBarReferencesContainer.Controls.Add(this.referenceEditorNavigationSplitContainer);
			this.explorerBarReferencesContainerOuterPanel.Dock = DockStyle.Fill;
			this.explorerBarReferencesContainerInnerPanel.Dock = DockStyle.Fill;
			this.referenceEditorNavigationSplitContainer.Panel1.Controls.Add(this.explorerBarReferencesContainerOuterPanel);
			this.explorerBarReferencesContainerOuterPanel.Controls.AddRange(new Control[] { this.explorerBarReferencesContainerInnerPanel, this._explorerBarReferencesContainerOuterPanel_Toolbars_Dock_Area_Top });
			this.referenceEditorFilterTabGoToEditor.Dock = DockStyle.Top;
			this.referenceEditorCategoriesPanel.Dock = DockStyle.Fill;
			this.referenceEditorKeywordsPanel.Dock = DockStyle.Fill;
			this.referenceEditorGroupsPanel.Dock = DockStyle.Fill;
			this.referenceEditorImportGroupsPanel.Dock = DockStyle.Fill;
			this.explorerBarReferencesContainerInnerPanel.Controls.AddRange(new Control[] { this.referenceEditorCategoriesPanel, this.referenceEditorKeywordsPanel, this.referenceEditorGroupsPanel, this.referenceEditorImportGroupsPanel, this.referenceEditorFilterTabGoToEditor, this._explorerBarReferencesContainerInnerPanel_Toolbars_Dock_Area_Top });
			this.referenceEditorCategoriesTopTree.Dock = DockStyle.Top;
			this.referenceEditorCategoriesTopTree.Nodes.AddRange(new UltraTreeNode[] { new UltraTreeNode("All"), new UltraTreeNode("NoCategory") });
			this.referenceEditorCategoriesEditor.Dock = DockStyle.Fill;
			this.referenceEditorCategoriesPanel.Controls.AddRange(new Control[] { this.referenceEditorCategoriesEditor, this.referenceEditorCategoriesTopTree });
			this.referenceEditorKeywordsTopGridPanel.Dock = DockStyle.Top;
			this.referenceEditorKeywordsTopGrid.Dock = DockStyle.Fill;
			this.referenceEditorKeywordsTopGridPanel.Controls.Add(this.referenceEditorKeywordsTopGrid);
			this.referenceEditorKeywordsGrid.Dock = DockStyle.Fill;
			this.referenceEditorKeywordsGrid.DataSource = this.referenceEditorKeywordsBindingSource;
			this.referenceEditorKeywordsPanel.Controls.AddRange(new Control[] { this.referenceEditorKeywordsGrid, this.referenceEditorKeywordsTopGridPanel });
			this.referenceEditorGroupsTopPanel.Dock = DockStyle.Top;
			this.referenceEditorGroupsTopGrid.Dock = DockStyle.Fill;
			this.referenceEditorGroupsTopPanel.Controls.Add(this.referenceEditorGroupsTopGrid);
			this.referenceEditorGroupsGrid.Dock = DockStyle.Fill;
			this.referenceEditorGroupsGrid.DataSource = this.referenceEditorGroupsBindingSource;
			this.referenceEditorGroupsPanel.Controls.AddRange(new Control[] { this.referenceEditorGroupsGrid, this.referenceEditorGroupsTopPanel });
			this.referenceEditorImportGroupsTopGridPanel.Dock = DockStyle.Top;
			this.referenceEditorImportGroupsTopGrid.Dock = DockStyle.Fill;
			this.referenceEditorImportGroupsTopGridPanel.Controls.Add(this.referenceEditorImportGroupsTopGrid);
			this.referenceEditorImportGroupsGrid.Dock = DockStyle.Fill;
			this.referenceEditorImportGroupsGrid.DataSource = this.referenceEditorImportGroupsBindingSource;
			this.referenceEditorImportGroupsPanel.Controls.AddRange(new Control[] { this.referenceEditorImportGroupsGrid, this.referenceEditorImportGroupsTopGridPanel });
			this.explorerBarReferenceNavigationContainerOuterPanel.Dock = DockStyle.Fill;
			this.explorerBarReferenceNavigationContainerInnerPanel.Dock = DockStyle.Fill;
			this.referenceEditorNavigationSplitContainer.Panel2.Controls.Add(this.explorerBarReferenceNavigationContainerOuterPanel);
			this.explorerBarReferenceNavigationContainerOuterPanel.Controls.AddRange(new Control[] { this.explorerBarReferenceNavigationContainerInnerPanel, this._explorerBarReferenceNavigationContainerOuterPanel_Toolbars_Dock_Area_Top });
			this.referenceEditorNavigationGoToEditor.Dock = DockStyle.Top;
			this.referenceEditorNavigationGrid.Dock = DockStyle.Fill;
			this.referenceEditorNavigationGrid.DataSource = this.referenceEditorNavigationGridBindingSource;
			this.explorerBarReferenceNavigationContainerInnerPanel.Controls.AddRange(new Control[] { this.referenceEditorNavigationGrid, this.referenceEditorNavigationGoToEditor, this._explorerBarReferenceNavigationContainerInnerPanel_Toolbars_Dock_Area_Top });
			// knowledge organizer: categories, keywords and groups filter panels
			this.knowledgeOrganizerCategoriesPanel.Dock = DockStyle.Fill;
			this.knowledgeOrganizerKeywordsPanel.Dock = DockStyle.Fill;
			this.knowledgeOrganizerGroupsPanel.Dock = DockStyle.Fill;
			this.explorerBarKnowledgeContainer.Controls.AddRange(new Control[] { this.knowledgeOrganizerCategoriesPanel, this.knowledgeOrganizerKeywordsPanel, this.knowledgeOrganizerGroupsPanel, this._explorerBarKnowledgeContainer_Toolbars_Dock_Area_Top });
			this.knowledgeOrganizerCategoriesGoToEditor.Dock = DockStyle.Top;
			this.knowledgeOrganizerCategoriesTopTree.Dock = DockStyle.Top;
			this.knowledgeOrganizerCategoriesTopTree.Nodes.AddRange(new UltraTreeNode[] { new UltraTreeNode("All"), new UltraTreeNode("NoCategory") });
			this.knowledgeOrganizerCategoriesEditor.Dock = DockStyle.Fill;
			this.knowledgeOrganizerCategoriesPanel.Controls.AddRange(new Control[] { this.knowledgeOrganizerCategoriesEditor, this.knowledgeOrganizerCategoriesTopTree, this.knowledgeOrganizerCategoriesGoToEditor, this._knowledgeOrganizerCategoriesPanel_Toolbars_Dock_Area_Top });
			this.knowledgeOrganizerKeywordsGoToEditor.Dock = DockStyle.Top;
			this.knowledgeOrganizerKeywordsTopGridPanel.Dock = DockStyle.Top;
			this.knowledgeOrganizerKeywordsTopGrid.Dock = DockStyle.Fill;
			this.knowledgeOrganizerKeywordsTopGridPanel.Controls.Add(this.knowledgeOrganizerKeywordsTopGrid);
			this.knowledgeOrganizerKeywordsGrid.Dock = DockStyle.Fill;
			this.knowledgeOrganizerKeywordsGrid.DataSource = this.knowledgeOrganizerKeywordsBindingSource;
			this.knowledgeOrganizerKeywordsPanel.Controls.AddRange(new Control[] { this.knowledgeOrganizerKeywordsGrid, this.knowledgeOrganizerKeywordsTopGridPanel, this.knowledgeOrganizerKeywordsGoToEditor, this._knowledgeOrganizerKeywordsPanel_Toolbars_Dock_Area_Top });
			this.knowledgeOrganizerGroupsGoToEditor.Dock = DockStyle.Top;
			this.knowledgeOrganizerGroupsTopGridPanel.Dock = DockStyle.Top;
			this.knowledgeOrganizerGroupsTopGrid.Dock = DockStyle.Fill;
			this.knowledgeOrganizerGroupsTopGridPanel.Controls.Add(this.knowledgeOrganizerGroupsTopGrid);
			this.knowledgeOrganizerGroupsGrid.Dock = DockStyle.Fill;
			this.knowledgeOrganizerGroupsGrid.DataSource = this.knowledgeOrganizerGroupsBindingSource;
			this.knowledgeOrganizerGroupsPanel.Controls.AddRange(new Control[] { this.knowledgeOrganizerGroupsGrid, this.knowledgeOrganizerGroupsTopGridPanel, this.knowledgeOrganizerGroupsGoToEditor, this._knowledgeOrganizerGroupsPanel_Toolbars_Dock_Area_Top });
			// task planner: quick selection (standard and saved searches) and advanced selection
			this.taskPlannerQuickSelectionPanel.Dock = DockStyle.Fill;
			this.taskPlannerQuickSelectionPanel.AutoScroll = true;
			this.taskPlannerAdvancedSelectionPanel.Dock = DockStyle.Fill;
			this.taskPlannerAdvancedSelectionPanel.AutoScroll = true;
			this.taskPlannerAdvancedSelectionPanel.Visible = false;
			this.explorerBarTaskPlannerContainer.Controls.AddRange(new Control[] { this.taskPlannerQuickSelectionPanel, this.taskPlannerAdvancedSelectionPanel, this._explorerBarTaskPlanningContainer_Toolbars_Dock_Area_Top });
			this.taskPlannerQuickSelectionPanel.Controls.AddRange(new Control[] {
				this.taskPlannerQuickSelectionRefreshLabel, this.taskPlannerSavedSearchesRenameOrDeleteEditor, this.taskPlannerSavedSearchesTitleLabel,
				this.taskPlannerQuickSelectionHideDoneTasksCheckBox, this.taskPlannerImportantRadioButton, this.taskPlannerCurrentRadioButton, this.taskPlannerMyTasksRadioButton,
				this.taskPlannerProjectTasksRadioButton, this.taskPlannerAllRadioButton, this.taskPlannerStandardSearchesTitleLabel });
			this.taskPlannerAdvancedSelectionPanel.Controls.AddRange(new Control[] {
				this.taskPlannerAdvancedSelectionRefreshLabel, this.taskPlannerSaveSearchLinkLabel, this.taskPlannerAdvancedSelectionHideDoneTasksCheckBox,
				this.taskPlannerLibraryEditor, this.taskPlannerLibraryLabel, this.taskPlannerModifiedOnEditor, this.taskPlannerModifiedOnLabel, this.taskPlannerModifiedByEditor, this.taskPlannerModifiedByLabel, this.taskPlannerModifiedByOnGroupLabel,
				this.taskPlannerCreatedOnEditor, this.taskPlannerCreatedOnLabel, this.taskPlannerCreatedByEditor, this.taskPlannerCreatedByLabel, this.taskPlannerCreatedByOnGroupLabel,
				this.taskPlannerAssignedOnEditor, this.taskPlannerAssignedOnLabel, this.taskPlannerAssignedToEditor, this.taskPlannerAssignedToLabel, this.taskPlannerAssignedToGroupLabel,
				this.taskPlannerStateEditor, this.taskPlannerStateLabel, this.taskPlannerImportanceEditor, this.taskPlannerImportanceLabel,
				this.taskPlannerDueDateEditor, this.taskPlannerDueDateLabel, this.taskPlannerTaskNameEditor, this.taskPlannerTaskNameLabel });
			foreach (Control control in this.taskPlannerQuickSelectionPanel.Controls) control.Dock = DockStyle.Top;
			foreach (Control control in this.taskPlannerAdvancedSelectionPanel.Controls) control.Dock = DockStyle.Top;
			// AI assistant: search for papers
			this.AiAssistantContentPanel.Dock = DockStyle.Fill;
			this.explorerBarAiAssistantContainer.Controls.AddRange(new Control[] { this.AiAssistantContentPanel, this._explorerBarAiAssistantContainer_Toolbars_Dock_Area_Top });
			this.AiAssistant_FindPapersTextEditor.Multiline = true;
			this.AiAssistant_FindPapersTextEditor.Height = 100;
			this.AiAssistant_FindPapersAttributionLabel.Dock = DockStyle.Fill;
			this.AiAssistant_FindPapersAttributionContentPanel.Controls.Add(this.AiAssistant_FindPapersAttributionLabel);
			this.AiAssistantContentPanel.Controls.AddRange(new Control[] { this.AiAssistant_FindPapersAttributionContentPanel, this.AiAssistant_FindSearchButton, this.AiAssistant_FindSearchCheckBox, this.AiAssistant_FindPapersTextEditor, this.AiAssistant_FindPapersLabel });
			foreach (Control control in this.AiAssistantContentPanel.Controls) control.Dock = DockStyle.Top;
			//
			// centerPanel: active reference above the workspace pages
			//
			this.activeReferencePanel.Dock = DockStyle.Top;
			this.activeReferencePanel.Height = 28;
			this.label1PictureBox.Dock = DockStyle.Left;
			this.label1PictureBox.Width = 20;
			this.label2PictureBox.Dock = DockStyle.Left;
			this.label2PictureBox.Width = 20;
			this.activeReferenceEditor.Dock = DockStyle.Fill;
			this.referenceEditorActiveReferenceDistancePanel.Dock = DockStyle.Bottom;
			this.referenceEditorActiveReferenceDistancePanel.Height = 4;
			this.activeReferencePanel.Controls.AddRange(new Control[] { this.activeReferenceEditor, this.label2PictureBox, this.label1PictureBox, this.referenceEditorActiveReferenceDistancePanel });
			this.mainTabControl.Dock = DockStyle.Fill;
			this.mainTabControl.Style = UltraTabControlStyle.Wizard;
			this.mainTabControl.Tabs.AddRange(new UltraTab[] {
				new UltraTab("ReferenceEditor", "ReferenceEditor") { TabPage = this.mainTabControlReferenceEditorPage },
				new UltraTab("KnowledgeOrganizer", "KnowledgeOrganizer") { TabPage = this.mainTabControlKnowledgeOrganizerPage },
				new UltraTab("TaskPlanner", "TaskPlanner") { TabPage = this.mainTabControlTaskPlannerPage },
				new UltraTab("AiAssistant", "AiAssistant") { TabPage = this.mainTabControlAiAssistantPage },
				new UltraTab("AiPaperSearch", "AiPaperSearch") { TabPage = this.mainTabControlAiPaperSearchPage } });
			this.centerPanel.Controls.AddRange(new Control[] { this.mainTabControl, this.activeReferencePanel });
			// knowledge organizer page
			this.knowledgeOrganizerGoToEditor.Dock = DockStyle.Top;
			this.knowledgeOrganizerGrid.Dock = DockStyle.Fill;
			this.knowledgeOrganizerDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.KnowledgeOrganizerDisplayItem);
			this.knowledgeOrganizerGrid.DataSource = this.knowledgeOrganizerDisplayCollectionBindingSource;
			this.mainTabControlKnowledgeOrganizerPage.Controls.AddRange(new Control[] { this.knowledgeOrganizerGrid, this.knowledgeOrganizerGoToEditor, this._mainTabControlKnowledgeOrganizerPage_Toolbars_Dock_Area_Top });
			// task planner page
			this.taskPlannerGrid.Dock = DockStyle.Fill;
			this.taskPlannerDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.TaskPlannerDisplayItem);
			this.taskPlannerGrid.DataSource = this.taskPlannerDisplayCollectionBindingSource;
			this.mainTabControlTaskPlannerPage.Controls.Add(this.taskPlannerGrid);
			// AI assistant page: results grid, details of the selected result on the right
			this.AiAssistantSearchResultsGrid.Dock = DockStyle.Fill;
			this.AiAssistantSearchResultsGrid.DataSource = this.AiAssistantSearchResultsGridBindingSource;
			this.AiAssistant_NoResultsLabel.Dock = DockStyle.Top;
			this.AiAssistant_NoResultsLabel.Visible = false;
			this.AiAssistant_RecordsCountTextLabel.Dock = DockStyle.Top;
			this.AiAssistant_MoreResultsButton.Dock = DockStyle.Bottom;
			this.AiAssistant_SaveReferencesButton.Dock = DockStyle.Bottom;
			this.resultDetailPanel.Dock = DockStyle.Right;
			this.resultDetailPanel.Width = 300;
			this.abstractTextBox.Multiline = true;
			this.abstractTextBox.ReadOnly = true;
			this.abstractTextBox.ScrollBars = ScrollBars.Vertical;
			this.abstractTextBox.Dock = DockStyle.Fill;
			this.summaryTextBox.Multiline = true;
			this.summaryTextBox.ReadOnly = true;
			this.summaryTextBox.Height = 120;
			this.resultDetailPanel.Controls.AddRange(new Control[] { this.abstractTextBox, this.abstractLabel2, this.lineLabel, this.summaryTextBox, this.summaryLabel });
			foreach (Control control in this.resultDetailPanel.Controls) if (control != this.abstractTextBox) control.Dock = DockStyle.Top;
			this.mainTabControlAiAssistantPage.Controls.AddRange(new Control[] { this.AiAssistantSearchResultsGrid, this.resultDetailPanel, this.AiAssistant_NoResultsLabel, this.AiAssistant_RecordsCountTextLabel, this.AiAssistant_MoreResultsButton, this.AiAssistant_SaveReferencesButton });
			//
			// referenceEditorTabControl: the tabs of the active reference, keyed by MainFormReferencesTabPage
			//
			this.referenceEditorTabControl.Dock = DockStyle.Fill;
			this.referenceEditorTabControl.Tabs.AddRange(new UltraTab[] {
				new UltraTab("Overview", "Overview") { TabPage = this.overviewTabPageControl },
				new UltraTab("Reference", "Reference") { TabPage = this.referenceTabPageControl },
				new UltraTab("Content", "Content") { TabPage = this.contentTabPageControl },
				new UltraTab("Context", "Context") { TabPage = this.externalLinksTabPageControl },
				new UltraTab("Quotations", "Quotations") { TabPage = this.quotationsTabPageControl },
				new UltraTab("TasksAndLocations", "TasksAndLocations") { TabPage = this.tasksAndLocationsTabPageControl } });
			this.mainTabControlReferenceEditorPage.Controls.Add(this.referenceEditorTabControl);
			// overview
			this.overviewSmartRepeater.Dock = DockStyle.Fill;
			this.overviewBottomPanel.Dock = DockStyle.Bottom;
			this.overviewBottomPanel.Height = 24;
			this.customizeOverviewLabel.Dock = DockStyle.Right;
			this.overviewBottomPanel.Controls.Add(this.customizeOverviewLabel);
			this.overviewTabPageControl.Controls.AddRange(new Control[] { this.overviewSmartRepeater, this.overviewBottomPanel });
			// reference: core fields (their editors are added at run time), electronic locations below
			this.referenceTabSplitContainer.Dock = DockStyle.Fill;
			this.referenceTabSplitContainer.Orientation = Orientation.Horizontal;
			this.referenceTabSplitContainer.Panel1.AutoScroll = true;
			this.referenceTabSplitContainer.Panel1.Controls.AddRange(new Control[] { this.showMoreFieldsLabel, this.childReferencesLabel, this.addChildReferenceLabel, this.parentReferenceLabel, this.referenceTypeLabel, this.referenceTypeLabelLabel });
			foreach (Control control in this.referenceTabSplitContainer.Panel1.Controls) control.Dock = DockStyle.Top;
			this.uriLocationsSmartRepeater.Dock = DockStyle.Fill;
			this.referenceTabSplitContainer.Panel2.Controls.AddRange(new Control[] { this.uriLocationsSmartRepeater, this._Panel2_Toolbars_Dock_Area_Top });
			this.referenceTabPageControl.Controls.Add(this.referenceTabSplitContainer);
			// content: abstract above table of contents and evaluation
			this.contentSplitContainer.Dock = DockStyle.Fill;
			this.contentSplitContainer.Orientation = Orientation.Horizontal;
			this.abstractLabel.Dock = DockStyle.Top;
			this.abstractChainButton.Dock = DockStyle.Right;
			this.contentSplitContainer.Panel1.Controls.AddRange(new Control[] { this.abstractEditor, this.abstractChainButton, this.abstractLabel });
			this.tableOfContentsEvaluationSplitContainer.Dock = DockStyle.Fill;
			this.tableOfContentsEvaluationSplitContainer.Orientation = Orientation.Horizontal;
			this.contentSplitContainer.Panel2.Controls.Add(this.tableOfContentsEvaluationSplitContainer);
			this.tableOfContentsLabel.Dock = DockStyle.Top;
			this.tableOfContentsChainButton.Dock = DockStyle.Right;
			this.tableOfContentsEvaluationSplitContainer.Panel1.Controls.AddRange(new Control[] { this.tableOfContentsEditor, this.tableOfContentsChainButton, this.tableOfContentsLabel });
			this.evaluationLabel.Dock = DockStyle.Top;
			this.ratingEditor.Dock = DockStyle.Top;
			this.tableOfContentsEvaluationSplitContainer.Panel2.Controls.AddRange(new Control[] { this.evaluationEditor, this.ratingEditor, this.evaluationLabel });
			this.contentTabPageControl.Controls.Add(this.contentSplitContainer);
			// context: keywords, categories and groups above entity links and text links
			this.contextSplitContainer.Dock = DockStyle.Fill;
			this.contextSplitContainer.Orientation = Orientation.Horizontal;
			this.keywordsCategoriesSplitContainer.Dock = DockStyle.Fill;
			this.keywordsCategoriesSplitContainer.Orientation = Orientation.Horizontal;
			this.contextSplitContainer.Panel1.Controls.Add(this.keywordsCategoriesSplitContainer);
			this.keywordsLabel.Dock = DockStyle.Top;
			this.keywordsEditor.Dock = DockStyle.Fill;
			this.keywordsEditor.Multiline = true;
			this.keywordsCategoriesSplitContainer.Panel1.Controls.AddRange(new Control[] { this.keywordsEditor, this.keywordsLabel });
			this.categoriesGroupsSplitContainer.Dock = DockStyle.Fill;
			this.categoriesGroupsSplitContainer.Orientation = Orientation.Horizontal;
			this.keywordsCategoriesBottomSpacerPanel.Dock = DockStyle.Bottom;
			this.keywordsCategoriesBottomSpacerPanel.Height = 4;
			this.keywordsCategoriesSplitContainer.Panel2.Controls.AddRange(new Control[] { this.categoriesGroupsSplitContainer, this.keywordsCategoriesBottomSpacerPanel });
			this.categoriesLabel.Dock = DockStyle.Top;
			this.categoriesEditor.Dock = DockStyle.Fill;
			this.categoriesGroupsSplitContainer.Panel1.Controls.AddRange(new Control[] { this.categoriesEditor, this.categoriesLabel });
			this.groupsLabel.Dock = DockStyle.Top;
			this.groupsEditor.Dock = DockStyle.Fill;
			this.groupsEditor.Multiline = true;
			this.categoriesGroupsSplitContainer.Panel2.Controls.AddRange(new Control[] { this.groupsEditor, this.groupsLabel });
			this.entityLinksTextLinksSplitContainer.Dock = DockStyle.Fill;
			this.entityLinksTextLinksSplitContainer.Orientation = Orientation.Horizontal;
			this.contextSplitContainer.Panel2.Controls.Add(this.entityLinksTextLinksSplitContainer);
			this.entityLinksTitleLabel.Dock = DockStyle.Top;
			this.entityLinksSplitContainer.Dock = DockStyle.Fill;
			this.entityLinksSplitContainer.Orientation = Orientation.Horizontal;
			this.entityLinksTextLinksSplitContainer.Panel1.Controls.AddRange(new Control[] { this.entityLinksSplitContainer, this.entityLinksTitleLabel });
			this.sourceEntityLinksTitleLabel.Dock = DockStyle.Top;
			this.sourceEntityLinksSmartRepeater.Dock = DockStyle.Fill;
			this.entityLinksSplitContainer.Panel1.Controls.AddRange(new Control[] { this.sourceEntityLinksSmartRepeater, this._Panel1_Toolbars_Dock_Area_Top, this.sourceEntityLinksTitleLabel });
			this.targetEntityLinksTitleLabel.Dock = DockStyle.Top;
			this.targetEntityLinksSmartRepeater.Dock = DockStyle.Fill;
			this.entityLinksSplitContainer.Panel2.Controls.AddRange(new Control[] { this.targetEntityLinksSmartRepeater, this._Panel2_Toolbars_Dock_Area_1_Top, this.targetEntityLinksTitleLabel });
			this.textLinksLabel.Dock = DockStyle.Top;
			this.textLinksEditor.Dock = DockStyle.Fill;
			this.textLinksEditor.Multiline = true;
			this.entityLinksTextLinksSplitContainer.Panel2.Controls.AddRange(new Control[] { this.textLinksEditor, this.textLinksLabel });
			this.externalLinksTabPageControl.Controls.Add(this.contextSplitContainer);
			// quotations
			this.quotationSmartRepeaterPanel.Dock = DockStyle.Fill;
			this.quotationSmartRepeater.Dock = DockStyle.Fill;
			this.quotationSmartRepeaterPanel.Controls.AddRange(new Control[] { this.quotationSmartRepeater, this._MainFormQuotations_Toolbars_Dock_Area_Top });
			this.quotationsTabPageControl.Controls.Add(this.quotationSmartRepeaterPanel);
			// tasks above locations; the parent reference's locations below the reference's own
			this.tasksAndLocationsSplitContainer.Dock = DockStyle.Fill;
			this.tasksAndLocationsSplitContainer.Orientation = Orientation.Horizontal;
			this.tasksLabel.Dock = DockStyle.Top;
			this.tasksSmartRepeaterPanel.Dock = DockStyle.Fill;
			this.tasksSmartRepeater.Dock = DockStyle.Fill;
			this.tasksSmartRepeaterPanel.Controls.Add(this.tasksSmartRepeater);
			this.tasksAndLocationsSplitContainer.Panel1.Controls.AddRange(new Control[] { this.tasksSmartRepeaterPanel, this._MainFormTasks_Toolbars_Dock_Area_Top, this.tasksLabel });
			this.locationsLabel.Dock = DockStyle.Top;
			this.locationsSmartRepeaterPanel.Dock = DockStyle.Fill;
			this.locationsSmartRepeaterPanel.AllowDrop = true;
			this.locationsSmartRepeater.Dock = DockStyle.Fill;
			this.locationsSmartRepeaterPanel.Controls.Add(this.locationsSmartRepeater);
			this.parentReferenceLocationsPanel.Dock = DockStyle.Bottom;
			this.parentReferenceLocationsPanel.Height = 120;
			this.parentReferenceLocationsPanel.Visible = false;
			this.parentReferenceLocationsLabel.Dock = DockStyle.Top;
			this.parentReferenceLocationsSmartRepeater.Dock = DockStyle.Fill;
			this.parentReferenceLocationsPanel.Controls.AddRange(new Control[] { this.parentReferenceLocationsSmartRepeater, this.parentReferenceLocationsLabel });
			this.tasksAndLocationsSplitContainer.Panel2.Controls.AddRange(new Control[] { this.locationsSmartRepeaterPanel, this.parentReferenceLocationsPanel, this._MainFormLocations_Toolbars_Dock_Area_Top, this.locationsLabel });
			this.tasksAndLocationsTabPageControl.Controls.Add(this.tasksAndLocationsSplitContainer);
			//
			// rightPanePanel: quick help; the preview control is added to rightPanelInnerPanel when first needed
			//
			this.rightPanelInnerPanel.Dock = DockStyle.Fill;
			this.helpBox.Dock = DockStyle.Fill;
			this.rightPanelInnerPanel.Controls.AddRange(new Control[] { this.helpBox, this._rightPanelInnerPanel_Toolbars_Dock_Area_Top });
			this.rightPanePanel.Controls.AddRange(new Control[] { this.rightPanelInnerPanel, this._rightPanePanel_Toolbars_Dock_Area_Top });
			//
			// timers
			//
			this.busyAnimationDelayTimer.Interval = 500;
			this.nvivoTrialBannerTimer.Interval = 10000;
			//
			// MainForm
			//
			this.ClientSize = new System.Drawing.Size(1280, 800);
			this.Controls.AddRange(new Control[] { this.mainPanel, this.mainFormPanel, this._MainForm_Toolbars_Dock_Area_Top, this.statusBar });
			this.Name = "MainForm";
			//
			// event handlers
			//
			this.AiAssistantSearchResultsGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.AiAssistantSearchResultsGrid_ClickCell);
			this.AiAssistantSearchResultsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.AiAssistantSearchResultsGrid_InitializeRow);
			this.AiAssistantSearchResultsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.AiAssistantSearchResultsGrid_InitializeLayout);
			this.AiAssistantSearchResultsGrid.VisibleChanged += new System.EventHandler(this.AiAssistantSearchResultsGrid_VisibleChanged);
			this.AiAssistant_FindPapersAttributionLabel.Click += new System.EventHandler(this.AiAssistant_FindPapersAttributionLabel_Click);
			this.AiAssistant_FindPapersTextEditor.TextChanged += new System.EventHandler(this.AiAssistant_FindPapersTextEditor_TextChanged);
			this.AiAssistant_FindSearchButton.Click += new System.EventHandler(this.AiAssistant_FindSearchButton_Click);
			this.AiAssistant_FindSearchCheckBox.CheckedChanged += new System.EventHandler(this.AiAssistant_FindSearchCheckBox_CheckedChanged);
			this.AiAssistant_MoreResultsButton.Click += new System.EventHandler(this.AiAssistant_MoreResultsButton_Click);
			this.AiAssistant_SaveReferencesButton.Click += new System.EventHandler(this.AiAssistant_SaveReferencesButton_Click);
			this.AiAssistant_SaveReferencesButton.EnabledChanged += new System.EventHandler(this.AiAssistant_SaveButtonEnableChanged);
			this.ReferenceEditorFilterTBM.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(this.explorerBarFilterToolbar_AfterToolCloseup);
			this.ReferenceEditorFilterTBM.AfterToolExitEditMode += new Infragistics.Win.UltraWinToolbars.AfterToolExitEditModeEventHandler(this.referencesExplorerBarFilterToolbar_AfterToolExitEditMode);
			this.ReferenceEditorFilterTBM.BeforeToolEnterEditMode += new Infragistics.Win.UltraWinToolbars.BeforeToolEnterEditModeEventHandler(this.referencesExplorerBarFilterToolbar_BeforeToolEnterEditMode);
			this.abstractChainButton.Click += new System.EventHandler(this.abstractChainButton_Click);
			this.abstractLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.abstractLabel_LinkClicked);
			this.addChildReferenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.addChildReferenceLabel_LinkClicked);
			this.busyAnimationDelayTimer.Tick += new System.EventHandler(this.AnimationDelayTimerTick);
			this.busyIndicatorAnimation.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BusyIndicatorAnimation_Clicked);
			this.categoriesEditor.Enter += new System.EventHandler(this.categoriesEditor_Enter);
			this.categoriesLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.categoriesLabel_LinkClicked);
			this.childReferencesLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.childReferencesLabel_LinkClicked);
			this.customizeOverviewLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.customizeOverviewLabel_LinkClicked);
			this.desktopAlert.DesktopAlertLinkClicked += new Infragistics.Win.Misc.DesktopAlertLinkClickedHandler(this.desktopAlert_DesktopAlertLinkClicked);
			this.evaluationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.evaluationLabel_LinkClicked);
			this.groupsEditor.BeforeDropDown += new System.EventHandler(this.groupsEditor_BeforeDropDown);
			this.groupsEditor.Enter += new System.EventHandler(this.groupsEditor_Enter);
			this.groupsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.groupsEditor_Validating);
			this.groupsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.groupsLabel_LinkClicked);
			this.headingLabel.DoubleClick += new System.EventHandler(this.headingLabel_DoubleClick);
			this.headingLabel.MouseEnter += new System.EventHandler(this.headingLabel_MouseEnter);
			this.headingLabel.MouseLeave += new System.EventHandler(this.headingLabel_MouseLeave);
			this.keywordsEditor.BeforeDropDown += new System.EventHandler(this.keywordsEditor_BeforeDropDown);
			this.keywordsEditor.Enter += new System.EventHandler(this.keywordsEditor_Enter);
			this.keywordsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.keywordsEditor_Validating);
			this.keywordsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.keywordsLabel_LinkClicked);
			this.knowledgeOrganizerCategoriesEditor.MergeCategories += new ZenlaNia.Citavi.Shell.Controls.Editors.MergeCategoriesEventHandler(this.knowledgeOrganizerCategoryEditor_MergeCategories);
			this.knowledgeOrganizerCategoriesGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.knowledgeOrganizerCategoriesGoToEditor_CloseDropDownCustomForm);
			this.knowledgeOrganizerCategoriesGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.knowledgeOrganizerCategoriesGoToEditor_InitializeDropDownCustomForm);
			this.knowledgeOrganizerCategoriesGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.knowledgeOrganizerCategoriesGoToEditor_KeyDown);
			this.knowledgeOrganizerCategoriesGoToEditor.UserInputChanged += new System.EventHandler(this.knowledgeOrganizerCategoriesGoToEditor_UserInputChanged);
			this.knowledgeOrganizerCategoriesTopTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.knowledgeOrganizerCategoriesTopTree_AfterSelect);
			this.knowledgeOrganizerCategoriesTopTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerCategoriesTopTree_DragDrop);
			this.knowledgeOrganizerCategoriesTopTree.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerCategoriesTopTree_DragOver);
			this.knowledgeOrganizerCategoriesTopTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.knowledgeOrganizerCategoriesTopTree_MouseDown);
			this.knowledgeOrganizerGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.knowledgeOrganizerGoToEditor_CloseDropDownCustomForm);
			this.knowledgeOrganizerGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.knowledgeOrganizerGoToEditor_InitializeDropDownCustomForm);
			this.knowledgeOrganizerGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.knowledgeOrganizerGoToEditor_KeyDown);
			this.knowledgeOrganizerGoToEditor.UserInputChanged += new System.EventHandler(this.knowledgeOrganizerGoToEditor_UserInputChanged);
			this.knowledgeOrganizerGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.knowledgeOrganizerGrid_SelectionDrag);
			this.knowledgeOrganizerGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.knowledgeOrganizerGrid_AfterSelectChange);
			this.knowledgeOrganizerGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGrid_DragDrop);
			this.knowledgeOrganizerGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGrid_DragEnter);
			this.knowledgeOrganizerGrid.DragLeave += new System.EventHandler(this.knowledgeOrganizerGrid_DragLeave);
			this.knowledgeOrganizerGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGrid_DragOver);
			this.knowledgeOrganizerGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.knowledgeOrganizerGrid_InitializeLayout);
			this.knowledgeOrganizerGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.knowledgeOrganizerGrid_InitializeRow);
			this.knowledgeOrganizerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.knowledgeOrganizerGrid_MouseDoubleClick);
			this.knowledgeOrganizerGrid.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.knowledgeOrganizerGrid_MouseEnterElement);
			this.knowledgeOrganizerGrid.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.knowledgeOrganizerGrid_MouseLeaveElement);
			this.knowledgeOrganizerGroupsGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.knowledgeOrganizerGroupsGoToEditor_CloseDropDownCustomForm);
			this.knowledgeOrganizerGroupsGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.knowledgeOrganizerGroupsGoToEditor_InitializeDropDownCustomForm);
			this.knowledgeOrganizerGroupsGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.knowledgeOrganizerGroupsGoToEditor_KeyDown);
			this.knowledgeOrganizerGroupsGoToEditor.UserInputChanged += new System.EventHandler(this.knowledgeOrganizerGroupsGoToEditor_UserInputChanged);
			this.knowledgeOrganizerGroupsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.knowledgeOrganizerGroupsGrid_AfterSelectChange);
			this.knowledgeOrganizerGroupsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.knowledgeOrganizerGroupsGrid_BeforeRowsDeleted);
			this.knowledgeOrganizerGroupsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGroupsGrid_DragDrop);
			this.knowledgeOrganizerGroupsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGroupsGrid_DragOver);
			this.knowledgeOrganizerGroupsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.knowledgeOrganizerGroupsGrid_MouseDoubleClick);
			this.knowledgeOrganizerGroupsTopGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.knowledgeOrganizerGroupsTopGrid_AfterSelectChange);
			this.knowledgeOrganizerGroupsTopGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGroupsTopGrid_DragDrop);
			this.knowledgeOrganizerGroupsTopGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerGroupsTopGrid_DragOver);
			this.knowledgeOrganizerKeywordsGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.knowledgeOrganizerKeywordsGoToEditor_CloseDropDownCustomForm);
			this.knowledgeOrganizerKeywordsGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.knowledgeOrganizerKeywordsGoToEditor_InitializeDropDownCustomForm);
			this.knowledgeOrganizerKeywordsGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.knowledgeOrganizerKeywordsGoToEditor_KeyDown);
			this.knowledgeOrganizerKeywordsGoToEditor.UserInputChanged += new System.EventHandler(this.knowledgeOrganizerKeywordsGoToEditor_UserInputChanged);
			this.knowledgeOrganizerKeywordsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.knowledgeOrganizerKeywordsGrid_AfterSelectChange);
			this.knowledgeOrganizerKeywordsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.knowledgeOrganizerKeywordsGrid_BeforeRowsDeleted);
			this.knowledgeOrganizerKeywordsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerKeywordsGrid_DragDrop);
			this.knowledgeOrganizerKeywordsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerKeywordsGrid_DragOver);
			this.knowledgeOrganizerKeywordsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.knowledgeOrganizerKeywordsGrid_MouseDoubleClick);
			this.knowledgeOrganizerKeywordsTopGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.knowledgeOrganizerKeywordsTopGrid_AfterSelectChange);
			this.knowledgeOrganizerKeywordsTopGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerKeywordsTopGrid_DragDrop);
			this.knowledgeOrganizerKeywordsTopGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.knowledgeOrganizerKeywordsTopGrid_DragOver);
			this.label1PictureBox.Click += new System.EventHandler(this.label1PictureBox_Click);
			this.label2PictureBox.Click += new System.EventHandler(this.label2PictureBox_Click);
			this.leftSplitter.DoubleClick += new System.EventHandler(this.leftSplitter_DoubleClick);
			this.leftSplitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.leftSplitter_MouseDown);
			this.leftSplitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.leftSplitter_MouseMove);
			this.leftSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.leftSplitter_MouseUp);
			this.locationsSmartRepeater.ActiveListItemChanged += new System.EventHandler(this.locationsSmartRepeater_ActiveListItemChanged);
			this.locationsSmartRepeater.Enter += new System.EventHandler(this.locationsSmartRepeater_Enter);
			this.locationsSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.locationsSmartRepeater_MouseUp);
			this.locationsSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Location>(this.locationsSmartRepeater_RowDoubleClick);
			this.locationsSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Location>(this.locationsSmartRepeater_RowMouseUp);
			this.locationsSmartRepeaterPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.locationsPanel_DragDrop);
			this.locationsSmartRepeaterPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.locationsPanel_DragEnter);
			this.locationsSmartRepeaterPanel.DragLeave += new System.EventHandler(this.locationsPanel_DragLeave);
			this.locationsSmartRepeaterPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.locationsPanel_DragOver);
			this.mainExplorerBar.SelectedGroupChanging += new Infragistics.Win.UltraWinExplorerBar.CancelableGroupEventHandler(this.mainExplorerBar_SelectedGroupChanging);
			this.nvivoTrialBannerLabel.Click += new System.EventHandler(this.nvivoTrialBannerLabel_Click);
			this.nvivoTrialBannerTimer.Tick += new System.EventHandler(this.nvivoTrialBannerTimer_Tick);
			this.overviewSmartRepeater.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.referencesOverviewSmartRepeater_MouseWheel);
			this.overviewSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Reference>(this.referencesOverviewSmartRepeater_RowDoubleClick);
			this.overviewSmartRepeater.RowMouseDown += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Reference>(this.referencesOverviewSmartRepeater_RowMouseDown);
			this.overviewSmartRepeater.RowMouseEnter += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowEventHandler<ZenlaNia.Citavi.Reference>(this.referencesOverviewSmartRepeater_RowMouseEnter);
			this.overviewSmartRepeater.RowMouseLeave += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowEventHandler<ZenlaNia.Citavi.Reference>(this.referencesOverviewSmartRepeater_RowMouseLeave);
			this.parentReferenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.parentReferenceLabel_LinkClicked);
			this.parentReferenceLocationsSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Location>(this.parentReferenceLocationsSmartRepeater_RowDoubleClick);
			this.parentReferenceLocationsSmartRepeater.Enter += new System.EventHandler(this.parentReferenceLocationsSmartRepeater_Enter);
			this.quotationSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.quotationSmartRepeater_MouseUp);
			this.quotationSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.KnowledgeItem>(this.quotationSmartRepeater_RowDoubleClick);
			this.quotationSmartRepeater.RowMouseDown += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.KnowledgeItem>(this.quotationSmartRepeater_RowMouseDown);
			this.quotationSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.KnowledgeItem>(this.quotationSmartRepeater_RowMouseUp);
			this.quotationSmartRepeater.DragStart += new System.ComponentModel.CancelEventHandler(this.quotationSmartRepeater_DragStart);
			this.quotationSmartRepeater.DragItems += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.DragItemsEventHandler<ZenlaNia.Citavi.KnowledgeItem>(this.quotationSmartRepeater_DragItems);
			this.quotationSmartRepeater.DragDropItems += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.DragItemsEventHandler<ZenlaNia.Citavi.KnowledgeItem>(this.quotationSmartRepeater_DragDropItems);
			this.ratingEditor.ValueChanged += new System.EventHandler(this.ratingEditor_ValueChanged);
			this.referenceEditorCategoriesEditor.MergeCategories += new ZenlaNia.Citavi.Shell.Controls.Editors.MergeCategoriesEventHandler(this.referenceEditorCategoryEditor_MergeCategories);
			this.referenceEditorCategoriesTopTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.referenceEditorCategoriesTopTree_AfterSelect);
			this.referenceEditorCategoriesTopTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorCategoriesTopTree_DragDrop);
			this.referenceEditorCategoriesTopTree.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorCategoriesTopTree_DragOver);
			this.referenceEditorCategoriesTopTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.referenceEditorCategoriesTopTree_MouseDown);
			this.referenceEditorFilterTabGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.referenceEditorFilterTabGoToEditor_CloseDropDownCustomForm);
			this.referenceEditorFilterTabGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.referenceEditorFilterTabGoToEditor_InitializeDropDownCustomForm);
			this.referenceEditorFilterTabGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.referenceEditorFilterTabGoToEditor_KeyDown);
			this.referenceEditorFilterTabGoToEditor.UserInputChanged += new System.EventHandler(this.referenceEditorFilterTabGoToEditor_UserInputChanged);
			this.referenceEditorGroupsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorGroupsGrid_AfterSelectChange);
			this.referenceEditorGroupsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.referenceEditorGroupsGrid_BeforeRowsDeleted);
			this.referenceEditorGroupsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorGroupsGrid_DragDrop);
			this.referenceEditorGroupsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorGroupsGrid_DragOver);
			this.referenceEditorGroupsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.referenceEditorGroupsGrid_MouseDoubleClick);
			this.referenceEditorGroupsTopGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorGroupsTopGrid_AfterSelectChange);
			this.referenceEditorGroupsTopGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorGroupsTopGrid_DragDrop);
			this.referenceEditorGroupsTopGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorGroupsTopGrid_DragOver);
			this.referenceEditorImportGroupsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorImportGroupsGrid_AfterSelectChange);
			this.referenceEditorImportGroupsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.referenceEditorImportGroupsGrid_BeforeRowsDeleted);
			this.referenceEditorImportGroupsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.referenceEditorImportGroupsGrid_InitializeRow);
			this.referenceEditorImportGroupsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.referenceEditorImportGroupsGrid_MouseDoubleClick);
			this.referenceEditorImportGroupsTopGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorImportGroupsTopGrid_AfterSelectChange);
			this.referenceEditorKeywordsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorKeywordsGrid_AfterSelectChange);
			this.referenceEditorKeywordsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.referenceEditorKeywordsGrid_BeforeRowsDeleted);
			this.referenceEditorKeywordsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorKeywordsGrid_DragDrop);
			this.referenceEditorKeywordsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorKeywordsGrid_DragOver);
			this.referenceEditorKeywordsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.referenceEditorKeywordsGrid_MouseDoubleClick);
			this.referenceEditorKeywordsTopGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.referenceEditorKeywordsTopGrid_AfterSelectChange);
			this.referenceEditorKeywordsTopGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorKeywordsTopGrid_DragDrop);
			this.referenceEditorKeywordsTopGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorKeywordsTopGrid_DragOver);
			this.referenceEditorNavigationGoToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.referenceEditorNavigationGoToEditor_CloseDropDownCustomForm);
			this.referenceEditorNavigationGoToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.referenceEditorNavigationGoToEditor_InitializeDropDownCustomForm);
			this.referenceEditorNavigationGoToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.referenceEditorNavigationGoToEditor_KeyDown);
			this.referenceEditorNavigationGoToEditor.UserInputChanged += new System.EventHandler(this.referenceEditorNavigationGoToEditor_UserInputChanged);
			this.referenceEditorNavigationGrid.AfterRowActivate += new System.EventHandler(this.referenceEditorNavigationGrid_AfterRowActivate);
			this.referenceEditorNavigationGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.referenceEditorNavigationGrid_DragDrop);
			this.referenceEditorNavigationGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.referenceEditorNavigationGrid_DragEnter);
			this.referenceEditorNavigationGrid.DragLeave += new System.EventHandler(this.referenceEditorNavigationGrid_DragLeave);
			this.referenceEditorNavigationGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.referenceEditorNavigationGrid_DragOver);
			this.referenceEditorNavigationGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.referenceEditorNavigationGrid_DoubleClickRow);
			this.referenceEditorNavigationGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.referenceEditorNavigationGrid_InitializeLayout);
			this.referenceEditorNavigationGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.referenceEditorNavigationGrid_SelectionDrag);
			this.referenceEditorTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.referenceEditorTabControl_SelectedTabChanged);
			this.referenceEditorTabControl.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.referenceEditorTabControl_SelectedTabChanging);
			this.referenceTypeLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.referenceTypeLabel_LinkClicked);
			this.rightSplitter.DoubleClick += new System.EventHandler(this.rightSplitter_DoubleClick);
			this.rightSplitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rightSplitter_MouseDown);
			this.rightSplitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rightSplitter_MouseMove);
			this.rightSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rightSplitter_MouseUp);
			this.showMoreFieldsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.showMoreFieldsLabel_LinkClicked);
			this.sourceEntityLinksSmartRepeater.Enter += new System.EventHandler(this.sourceEntityLinksSmartRepeater_Enter);
			this.sourceEntityLinksSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sourceEntityLinksSmartRepeater_MouseUp);
			this.sourceEntityLinksSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.EntityLink>(this.sourceEntityLinksSmartRepeater_RowDoubleClick);
			this.sourceEntityLinksSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.EntityLink>(this.sourceEntityLinksSmartRepeater_RowMouseUp);
			this.statusBar.ButtonClick += new Infragistics.Win.UltraWinStatusBar.PanelEventHandler(this.statusBar_ButtonClick);
			this.statusBar.PanelClick += new Infragistics.Win.UltraWinStatusBar.PanelClickEventHandler(this.statusBar_PanelClick);
			this.tableOfContentsChainButton.Click += new System.EventHandler(this.tableOfContentsChainButton_Click);
			this.tableOfContentsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.tableOfContentsLabel_LinkClicked);
			this.targetEntityLinksSmartRepeater.Enter += new System.EventHandler(this.targetEntityLinksSmartRepeater_Enter);
			this.targetEntityLinksSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.targetEntityLinksSmartRepeater_MouseUp);
			this.targetEntityLinksSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.EntityLink>(this.targetEntityLinksSmartRepeater_RowDoubleClick);
			this.targetEntityLinksSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.EntityLink>(this.targetEntityLinksSmartRepeater_RowMouseUp);
			this.taskPlannerAdvancedSelectionHideDoneTasksCheckBox.CheckedChanged += new System.EventHandler(this.taskPlannerAdvancedSelectionHideDoneTasksCheckBox_CheckedChanged);
			this.taskPlannerAdvancedSelectionRefreshLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.refreshTaskPlannerLabel_LinkClicked);
			this.taskPlannerAllRadioButton.CheckedChanged += new System.EventHandler(this.taskPlannerAllRadioButton_CheckedChanged);
			this.taskPlannerAssignedOnEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerAssignedOnEditor_AfterDropDownClosed);
			this.taskPlannerAssignedOnEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerAssignedOnEditor_CloseDropDownCustomForm);
			this.taskPlannerAssignedOnEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerAssignedOnEditor_InitializeDropDownCustomForm);
			this.taskPlannerAssignedToEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerAssignedToEditor_AfterDropDownClosed);
			this.taskPlannerAssignedToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerAssignedToEditor_CloseDropDownCustomForm);
			this.taskPlannerAssignedToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerAssignedToEditor_InitializeDropDownCustomForm);
			this.taskPlannerCreatedByEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerCreatedByEditor_AfterDropDownClosed);
			this.taskPlannerCreatedByEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerCreatedByEditor_CloseDropDownCustomForm);
			this.taskPlannerCreatedByEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerCreatedByEditor_InitializeDropDownCustomForm);
			this.taskPlannerCreatedOnEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerCreatedOnEditor_AfterDropDownClosed);
			this.taskPlannerCreatedOnEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerCreatedOnEditor_CloseDropDownCustomForm);
			this.taskPlannerCreatedOnEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerCreatedOnEditor_InitializeDropDownCustomForm);
			this.taskPlannerCurrentRadioButton.CheckedChanged += new System.EventHandler(this.taskPlannerCurrentRadioButton_CheckedChanged);
			this.taskPlannerDueDateEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerDueDateEditor_AfterDropDownClosed);
			this.taskPlannerDueDateEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerDueDateEditor_CloseDropDownCustomForm);
			this.taskPlannerDueDateEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerDueDateEditor_InitializeDropDownCustomForm);
			this.taskPlannerGrid.BeforeColPosChanged += new Infragistics.Win.UltraWinGrid.BeforeColPosChangedEventHandler(this.taskPlannerGrid_BeforeColPosChanged);
			this.taskPlannerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.taskPlannerGrid_MouseDoubleClick);
			this.taskPlannerGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taskPlannerGrid_MouseDown);
			this.taskPlannerGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.taskPlannerGrid_MouseUp);
			this.taskPlannerImportanceEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerImportanceEditor_AfterDropDownClosed);
			this.taskPlannerImportanceEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerImportanceEditor_CloseDropDownCustomForm);
			this.taskPlannerImportanceEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerImportanceEditor_InitializeDropDownCustomForm);
			this.taskPlannerImportantRadioButton.CheckedChanged += new System.EventHandler(this.taskPlannerImportantRadioButton_CheckedChanged);
			this.taskPlannerLibraryEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerLibraryEditor_AfterDropDownClosed);
			this.taskPlannerLibraryEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerLibraryEditor_CloseDropDownCustomForm);
			this.taskPlannerLibraryEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerLibraryEditor_InitializeDropDownCustomForm);
			this.taskPlannerModifiedByEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerModifiedByEditor_AfterDropDownClosed);
			this.taskPlannerModifiedByEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerModifiedByEditor_CloseDropDownCustomForm);
			this.taskPlannerModifiedByEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerModifiedByEditor_InitializeDropDownCustomForm);
			this.taskPlannerModifiedOnEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerModifiedOnEditor_AfterDropDownClosed);
			this.taskPlannerModifiedOnEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerModifiedOnEditor_CloseDropDownCustomForm);
			this.taskPlannerModifiedOnEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerModifiedOnEditor_InitializeDropDownCustomForm);
			this.taskPlannerMyTasksRadioButton.CheckedChanged += new System.EventHandler(this.taskPlannerMyTasksRadioButton_CheckedChanged);
			this.taskPlannerProjectTasksRadioButton.CheckedChanged += new System.EventHandler(this.taskPlannerProjectTasksRadioButton_CheckedChanged);
			this.taskPlannerQuickSelectionHideDoneTasksCheckBox.CheckStateChanged += new System.EventHandler(this.taskPlannerQuickSelectionHideDoneTasksCheckBox_CheckStateChanged);
			this.taskPlannerQuickSelectionRefreshLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.refreshTaskPlannerLabel_LinkClicked);
			this.taskPlannerSaveSearchLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskPlannerSaveSearchLinkLabel_LinkClicked);
			this.taskPlannerStateEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerStateEditor_AfterDropDownClosed);
			this.taskPlannerStateEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerStateEditor_CloseDropDownCustomForm);
			this.taskPlannerStateEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerStateEditor_InitializeDropDownCustomForm);
			this.taskPlannerTaskNameEditor.AfterDropDownClosed += new System.EventHandler(this.taskPlannerTaskNameEditor_AfterDropDownClosed);
			this.taskPlannerTaskNameEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.taskPlannerTaskNameEditor_CloseDropDownCustomForm);
			this.taskPlannerTaskNameEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.taskPlannerTaskNameEditor_InitializeDropDownCustomForm);
			this.tasksSmartRepeater.Enter += new System.EventHandler(this.tasksSmartRepeater_Enter);
			this.tasksSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tasksSmartRepeater_MouseUp);
			this.tasksSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.TaskItem>(this.tasksSmartRepeater_RowDoubleClick);
			this.tasksSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.TaskItem>(this.tasksSmartRepeater_RowMouseUp);
			this.textLinksEditor.Validating += new System.ComponentModel.CancelEventHandler(this.textLinksEditor_Validating);
			this.textLinksEditor.Enter += new System.EventHandler(this.textLinksEditor_Enter);
			this.uriLocationsSmartRepeater.ActiveListItemChanged += new System.EventHandler(this.uriLocationsSmartRepeater_ActiveListItemChanged);
			this.uriLocationsSmartRepeater.DataSourceCollectionChanging += new ZenlaNia.Collections.CollectionChangedEventHandler<ZenlaNia.Citavi.Location>(this.uriLocationsSmartRepeater_DataSourceCollectionChanging);
			this.uriLocationsSmartRepeater.DataSourceCollectionChanged += new ZenlaNia.Collections.CollectionChangedEventHandler<ZenlaNia.Citavi.Location>(this.uriLocationsSmartRepeater_DataSourceCollectionChanged);
			this.uriLocationsSmartRepeater.Enter += new System.EventHandler(this.uriLocationsSmartRepeater_Enter);
			this.uriLocationsSmartRepeater.MouseUp += new System.Windows.Forms.MouseEventHandler(this.uriLocationsSmartRepeater_MouseUp);
			this.uriLocationsSmartRepeater.RowDoubleClick += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Location>(this.uriLocationsSmartRepeater_RowDoubleClick);
			this.uriLocationsSmartRepeater.RowMouseUp += new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventHandler<ZenlaNia.Citavi.Location>(this.uriLocationsSmartRepeater_RowMouseUp);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
