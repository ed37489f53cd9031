using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
	partial class SearchForm
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;

		// search state
		private System.Collections.Generic.List<ICitaviEntity> _searchList;
		private SearchInContext _searchInContext = SearchInContext.Project;
		private ZenlaNia.Citavi.Search.Query _quickSearchLastQuery;
		private ZenlaNia.Citavi.Search.Query _extendedSearchLastQuery;
		private string _initialQuery;
		private string _fieldEditorInitialFilter = string.Empty;
		private System.Windows.Forms.Control _lastActivePreviewControl;
		private ZenlaNia.Controls.TextEditor _layoutSelectionProblemTextEditor;
		private int _layoutSelectionProblemTextEditorCounter;

		// the whole form
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private UltraTabSharedControlsPage mainTabSharedControlsPage;
		private UltraTabPageControl quickSearchTabPageControl;
		private UltraTabPageControl extendedSearchTabPageControl;
		private UltraTabPageControl savedSearchesTabPageControl;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private ZenlaNia.Controls.Button selectionButton;
		private ZenlaNia.Controls.Button contextMenuButton;
		private System.Windows.Forms.Timer showHelpTimer;
		private System.Windows.Forms.Timer startTimer;
		private System.Windows.Forms.Timer extendedSearchChangedTimer;
		private System.ComponentModel.BackgroundWorker searchListBackgroundWorker;
		private System.ComponentModel.BackgroundWorker fieldListBackgroundWorker;

		// quick search
		private ZenlaNia.Controls.GroupBox quickSearchCriteriaGroupBox;
		private ZenlaNia.Controls.TextEditor quickSearchCriteriaEditor;
		private ZenlaNia.Controls.TextEditor quickSearchInListEditor;
		private ZenlaNia.Controls.CheckBox quickSearchMatchCaseCheckBox;
		private ZenlaNia.Controls.CheckBox quickSearchMatchWholeWordCheckBox;
		private ZenlaNia.Controls.CheckBox quickSearchMatchEquivalentCharactersCheckBox;
		private ZenlaNia.Controls.CheckBox quickSearchEditModeCheckBox;
		private ZenlaNia.Controls.Label quickSearchEditEquivalentCharactersLabel;
		private ZenlaNia.Controls.Label quickSearchInfoLabel;
		private ZenlaNia.Controls.Button quickSearchStartButton;
		private System.Windows.Forms.SplitContainer quickSearchResultsSplitContainer;
		private ZenlaNia.Controls.GroupBox quickSearchResultsGroupBox;
		private ZenlaNia.Controls.Label quickSearchResultsGroupsLabel;
		private System.Windows.Forms.Panel quickSearchResultGroupsBorderPanel;
		private ZenlaNia.Controls.Tree quickSearchResultGroupsTree;
		private ZenlaNia.Controls.Label quickSearchResultsGridLabel;
		private ZenlaNia.Controls.UltraGrid quickSearchResultsGrid;
		private ZenlaNia.Controls.GroupBox quickSearchDetailedResultsGroupBox;
		private System.Windows.Forms.Panel quickSearchPreviewPanel;
		private ZenlaNia.Controls.Label quickSearchFullReferenceLabel;
		private ZenlaNia.Controls.TextEditor quickSearchFullReferenceEditor;

		// extended search
		private ZenlaNia.Controls.GroupBox extendedSearchCriteriaGroupBox;
		private System.Windows.Forms.Panel extendedSearchDefinitionInnerPanel;
		private ZenlaNia.Controls.Label criteriaLabel;
		private ZenlaNia.Controls.Label fieldLabel;
		private ZenlaNia.Controls.TextEditor modifierEditor2;
		private ZenlaNia.Controls.TextEditor modifierEditor3;
		private ZenlaNia.Controls.TextEditor modifierEditor4;
		private ZenlaNia.Controls.TextEditor modifierEditor5;
		private ZenlaNia.Controls.TextEditor openParenthesisEditor1;
		private ZenlaNia.Controls.TextEditor openParenthesisEditor2;
		private ZenlaNia.Controls.TextEditor openParenthesisEditor3;
		private ZenlaNia.Controls.TextEditor openParenthesisEditor4;
		private ZenlaNia.Controls.TextEditor openParenthesisEditor5;
		private ZenlaNia.Controls.TextEditor fieldEditor1;
		private ZenlaNia.Controls.TextEditor fieldEditor2;
		private ZenlaNia.Controls.TextEditor fieldEditor3;
		private ZenlaNia.Controls.TextEditor fieldEditor4;
		private ZenlaNia.Controls.TextEditor fieldEditor5;
		private ZenlaNia.Controls.TextEditor criteriaEditor1;
		private ZenlaNia.Controls.TextEditor criteriaEditor2;
		private ZenlaNia.Controls.TextEditor criteriaEditor3;
		private ZenlaNia.Controls.TextEditor criteriaEditor4;
		private ZenlaNia.Controls.TextEditor criteriaEditor5;
		private ZenlaNia.Controls.TextEditor closeParenthesisEditor1;
		private ZenlaNia.Controls.TextEditor closeParenthesisEditor2;
		private ZenlaNia.Controls.TextEditor closeParenthesisEditor3;
		private ZenlaNia.Controls.TextEditor closeParenthesisEditor4;
		private ZenlaNia.Controls.TextEditor closeParenthesisEditor5;
		private ZenlaNia.Controls.Label addRowLabel;
		private ZenlaNia.Controls.Label clearAllFieldsLabel;
		private ZenlaNia.Controls.TextEditor extendedSearchCriteriaEditor;
		private ZenlaNia.Controls.TextEditor extendedSearchInListEditor;
		private ZenlaNia.Controls.CheckBox extendedSearchMatchCaseCheckBox;
		private ZenlaNia.Controls.CheckBox extendedSearchMatchWholeWordCheckBox;
		private ZenlaNia.Controls.CheckBox extendedSearchMatchEquivalentCharactersCheckBox;
		private ZenlaNia.Controls.Label extendedSearchEditEquivalentCharactersLabel;
		private ZenlaNia.Controls.Label extendedSearchInfoLabel;
		private ZenlaNia.Controls.Button extendedSearchStartButton;
		private System.Windows.Forms.SplitContainer extendedSearchResultsSplitContainer;
		private ZenlaNia.Controls.GroupBox extendedSearchResultsGroupBox;
		private ZenlaNia.Controls.Label extendedSearchResultsGroupsLabel;
		private System.Windows.Forms.Panel extendedSearchResultGroupsBorderPanel;
		private ZenlaNia.Controls.Tree extendedSearchResultGroupsTree;
		private ZenlaNia.Controls.Label extendedSearchResultsGridLabel;
		private ZenlaNia.Controls.UltraGrid extendedSearchResultsGrid;
		private ZenlaNia.Controls.GroupBox extendedSearchDetailedResultsGroupBox;
		private System.Windows.Forms.Panel extendedSearchPreviewPanel;
		private ZenlaNia.Controls.Label extendedSearchFullReferenceLabel;
		private ZenlaNia.Controls.TextEditor extendedSearchFullReferenceEditor;

		// saved searches
		private ZenlaNia.Controls.UltraGrid savedSearchesUltraGrid;
		private ZenlaNia.Controls.Label noSavedSearchesLabel;
		private ZenlaNia.Controls.Button executeSavedSeachButton;
		private ZenlaNia.Controls.Button selectionSavedSearchButton;
		private ZenlaNia.Controls.Button editSavedSearchesButton;
		private ZenlaNia.Controls.Button renameSavedSearchButton;
		private ZenlaNia.Controls.Button deleteSavedSearchButton;
		private ZenlaNia.Controls.Button saveSavedSearchButton;

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.mainTabSharedControlsPage = new UltraTabSharedControlsPage();
			this.quickSearchTabPageControl = new UltraTabPageControl();
			this.extendedSearchTabPageControl = new UltraTabPageControl();
			this.savedSearchesTabPageControl = new UltraTabPageControl();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.selectionButton = new ZenlaNia.Controls.Button();
			this.contextMenuButton = new ZenlaNia.Controls.Button();
			this.showHelpTimer = new System.Windows.Forms.Timer(this.components);
			this.startTimer = new System.Windows.Forms.Timer(this.components);
			this.extendedSearchChangedTimer = new System.Windows.Forms.Timer(this.components);
			this.searchListBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.fieldListBackgroundWorker = new System.ComponentModel.BackgroundWorker();

			this.quickSearchCriteriaGroupBox = new ZenlaNia.Controls.GroupBox();
			this.quickSearchCriteriaEditor = new ZenlaNia.Controls.TextEditor();
			this.quickSearchInListEditor = new ZenlaNia.Controls.TextEditor();
			this.quickSearchMatchCaseCheckBox = new ZenlaNia.Controls.CheckBox();
			this.quickSearchMatchWholeWordCheckBox = new ZenlaNia.Controls.CheckBox();
			this.quickSearchMatchEquivalentCharactersCheckBox = new ZenlaNia.Controls.CheckBox();
			this.quickSearchEditModeCheckBox = new ZenlaNia.Controls.CheckBox();
			this.quickSearchEditEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
			this.quickSearchInfoLabel = new ZenlaNia.Controls.Label();
			this.quickSearchStartButton = new ZenlaNia.Controls.Button();
			this.quickSearchResultsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.quickSearchResultsGroupBox = new ZenlaNia.Controls.GroupBox();
			this.quickSearchResultsGroupsLabel = new ZenlaNia.Controls.Label();
			this.quickSearchResultGroupsBorderPanel = new System.Windows.Forms.Panel();
			this.quickSearchResultGroupsTree = new ZenlaNia.Controls.Tree();
			this.quickSearchResultsGridLabel = new ZenlaNia.Controls.Label();
			this.quickSearchResultsGrid = new ZenlaNia.Controls.UltraGrid();
			this.quickSearchDetailedResultsGroupBox = new ZenlaNia.Controls.GroupBox();
			this.quickSearchPreviewPanel = new System.Windows.Forms.Panel();
			this.quickSearchFullReferenceLabel = new ZenlaNia.Controls.Label();
			this.quickSearchFullReferenceEditor = new ZenlaNia.Controls.TextEditor();

			this.extendedSearchCriteriaGroupBox = new ZenlaNia.Controls.GroupBox();
			this.extendedSearchDefinitionInnerPanel = new System.Windows.Forms.Panel();
			this.criteriaLabel = new ZenlaNia.Controls.Label();
			this.fieldLabel = new ZenlaNia.Controls.Label();
			this.modifierEditor2 = new ZenlaNia.Controls.TextEditor();
			this.modifierEditor3 = new ZenlaNia.Controls.TextEditor();
			this.modifierEditor4 = new ZenlaNia.Controls.TextEditor();
			this.modifierEditor5 = new ZenlaNia.Controls.TextEditor();
			this.openParenthesisEditor1 = new ZenlaNia.Controls.TextEditor();
			this.openParenthesisEditor2 = new ZenlaNia.Controls.TextEditor();
			this.openParenthesisEditor3 = new ZenlaNia.Controls.TextEditor();
			this.openParenthesisEditor4 = new ZenlaNia.Controls.TextEditor();
			this.openParenthesisEditor5 = new ZenlaNia.Controls.TextEditor();
			this.fieldEditor1 = new ZenlaNia.Controls.TextEditor();
			this.fieldEditor2 = new ZenlaNia.Controls.TextEditor();
			this.fieldEditor3 = new ZenlaNia.Controls.TextEditor();
			this.fieldEditor4 = new ZenlaNia.Controls.TextEditor();
			this.fieldEditor5 = new ZenlaNia.Controls.TextEditor();
			this.criteriaEditor1 = new ZenlaNia.Controls.TextEditor();
			this.criteriaEditor2 = new ZenlaNia.Controls.TextEditor();
			this.criteriaEditor3 = new ZenlaNia.Controls.TextEditor();
			this.criteriaEditor4 = new ZenlaNia.Controls.TextEditor();
			this.criteriaEditor5 = new ZenlaNia.Controls.TextEditor();
			this.closeParenthesisEditor1 = new ZenlaNia.Controls.TextEditor();
			this.closeParenthesisEditor2 = new ZenlaNia.Controls.TextEditor();
			this.closeParenthesisEditor3 = new ZenlaNia.Controls.TextEditor();
			this.closeParenthesisEditor4 = new ZenlaNia.Controls.TextEditor();
			this.closeParenthesisEditor5 = new ZenlaNia.Controls.TextEditor();
			this.addRowLabel = new ZenlaNia.Controls.Label();
			this.clearAllFieldsLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchCriteriaEditor = new ZenlaNia.Controls.TextEditor();
			this.extendedSearchInListEditor = new ZenlaNia.Controls.TextEditor();
			this.extendedSearchMatchCaseCheckBox = new ZenlaNia.Controls.CheckBox();
			this.extendedSearchMatchWholeWordCheckBox = new ZenlaNia.Controls.CheckBox();
			this.extendedSearchMatchEquivalentCharactersCheckBox = new ZenlaNia.Controls.CheckBox();
			this.extendedSearchEditEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchInfoLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchStartButton = new ZenlaNia.Controls.Button();
			this.extendedSearchResultsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.extendedSearchResultsGroupBox = new ZenlaNia.Controls.GroupBox();
			this.extendedSearchResultsGroupsLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchResultGroupsBorderPanel = new System.Windows.Forms.Panel();
			this.extendedSearchResultGroupsTree = new ZenlaNia.Controls.Tree();
			this.extendedSearchResultsGridLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchResultsGrid = new ZenlaNia.Controls.UltraGrid();
			this.extendedSearchDetailedResultsGroupBox = new ZenlaNia.Controls.GroupBox();
			this.extendedSearchPreviewPanel = new System.Windows.Forms.Panel();
			this.extendedSearchFullReferenceLabel = new ZenlaNia.Controls.Label();
			this.extendedSearchFullReferenceEditor = new ZenlaNia.Controls.TextEditor();

			this.savedSearchesUltraGrid = new ZenlaNia.Controls.UltraGrid();
			this.noSavedSearchesLabel = new ZenlaNia.Controls.Label();
			this.executeSavedSeachButton = new ZenlaNia.Controls.Button();
			this.selectionSavedSearchButton = new ZenlaNia.Controls.Button();
			this.editSavedSearchesButton = new ZenlaNia.Controls.Button();
			this.renameSavedSearchButton = new ZenlaNia.Controls.Button();
			this.deleteSavedSearchButton = new ZenlaNia.Controls.Button();
			this.saveSavedSearchButton = new ZenlaNia.Controls.Button();

			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();

			//
			// toolbarsManager: the context menus of the result lists, the default searches and the
			// placeholder menus; tools are looked up by these keys in the form's code.
			//
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			InitializeToolbarsManagerTools();

			//
			// timers and workers
			//
			this.showHelpTimer.Interval = 3000;
			this.showHelpTimer.Tick += new System.EventHandler(this.showHelpTimer_Tick);
			this.startTimer.Interval = 10;
			this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
			this.extendedSearchChangedTimer.Interval = 500;
			this.extendedSearchChangedTimer.Tick += new System.EventHandler(this.extendedSearchChangedTimer_Tick);
			this.searchListBackgroundWorker.WorkerSupportsCancellation = true;
			this.searchListBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.searchListBackgroundWorker_DoWork);
			this.fieldListBackgroundWorker.WorkerSupportsCancellation = true;
			this.fieldListBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.fieldListBackgroundWorker_DoWork);

			//
			// quick search: criteria
			//
			this.quickSearchCriteriaGroupBox.Location = new System.Drawing.Point(10, 10);
			this.quickSearchCriteriaGroupBox.Name = "quickSearchCriteriaGroupBox";
			this.quickSearchCriteriaGroupBox.Size = new System.Drawing.Size(760, 140);
			this.quickSearchCriteriaGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.quickSearchCriteriaGroupBox.Text = "Search for";
			this.quickSearchCriteriaEditor.Location = new System.Drawing.Point(10, 25);
			this.quickSearchCriteriaEditor.Name = "quickSearchCriteriaEditor";
			this.quickSearchCriteriaEditor.Size = new System.Drawing.Size(620, 24);
			this.quickSearchCriteriaEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.quickSearchCriteriaEditor.TextChanged += new System.EventHandler(this.quickSearchCriteriaEditor_TextChanged);
			this.quickSearchCriteriaEditor.Enter += new System.EventHandler(this.quickSearchCriteriaEditor_Enter);
			this.quickSearchCriteriaEditor.Leave += new System.EventHandler(this.quickSearchCriteriaEditor_Leave);
			this.quickSearchStartButton.Location = new System.Drawing.Point(640, 24);
			this.quickSearchStartButton.Name = "quickSearchStartButton";
			this.quickSearchStartButton.Size = new System.Drawing.Size(110, 26);
			this.quickSearchStartButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.quickSearchStartButton.Text = "Search";
			this.quickSearchStartButton.Click += new System.EventHandler(this.quickSearchStartButton_Click);
			this.quickSearchInListEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.quickSearchInListEditor.Location = new System.Drawing.Point(10, 58);
			this.quickSearchInListEditor.Name = "quickSearchInListEditor";
			this.quickSearchInListEditor.Size = new System.Drawing.Size(300, 24);
			this.quickSearchInListEditor.AutoCompleted += new System.EventHandler(this.searchInListEditor_AutoCompleted);
			InitializeCheckBox(this.quickSearchMatchCaseCheckBox, "quickSearchMatchCaseCheckBox", "Match case", 10, 90, this.matchCaseCheckBox_CheckedChanged);
			InitializeCheckBox(this.quickSearchMatchWholeWordCheckBox, "quickSearchMatchWholeWordCheckBox", "Match whole word", 170, 90, this.matchWholeWordCheckBox_CheckedChanged);
			InitializeCheckBox(this.quickSearchMatchEquivalentCharactersCheckBox, "quickSearchMatchEquivalentCharactersCheckBox", "Match equivalent characters", 330, 90, this.matchEquivalentCharactersCheckBox_CheckedChanged);
			InitializeCheckBox(this.quickSearchEditModeCheckBox, "quickSearchEditModeCheckBox", "Edit mode", 10, 114, null);
			InitializeLinkLabel(this.quickSearchEditEquivalentCharactersLabel, "quickSearchEditEquivalentCharactersLabel", "Edit equivalent characters", 540, 92, this.editEquivalentCharactersLabel_LinkClicked);
			this.quickSearchInfoLabel.AutoSize = true;
			this.quickSearchInfoLabel.Location = new System.Drawing.Point(330, 62);
			this.quickSearchInfoLabel.Name = "quickSearchInfoLabel";
			this.quickSearchCriteriaGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.quickSearchCriteriaEditor, this.quickSearchStartButton, this.quickSearchInListEditor, this.quickSearchInfoLabel,
				this.quickSearchMatchCaseCheckBox, this.quickSearchMatchWholeWordCheckBox, this.quickSearchMatchEquivalentCharactersCheckBox,
				this.quickSearchEditEquivalentCharactersLabel, this.quickSearchEditModeCheckBox });

			//
			// quick search: results
			//
			InitializeResults(this.quickSearchResultsSplitContainer, "quickSearchResultsSplitContainer", 160,
				this.quickSearchResultsGroupBox, this.quickSearchResultsGroupsLabel, this.quickSearchResultGroupsBorderPanel, this.quickSearchResultGroupsTree,
				this.quickSearchResultsGridLabel, this.quickSearchResultsGrid,
				this.quickSearchDetailedResultsGroupBox, this.quickSearchPreviewPanel, this.quickSearchFullReferenceLabel, this.quickSearchFullReferenceEditor, "quickSearch");
			this.quickSearchTabPageControl.Controls.Add(this.quickSearchResultsSplitContainer);
			this.quickSearchTabPageControl.Controls.Add(this.quickSearchCriteriaGroupBox);
			this.quickSearchTabPageControl.Name = "quickSearchTabPageControl";

			//
			// extended search: criteria rows (AND/NOT/OR, "(", field, criterion, ")")
			//
			this.extendedSearchCriteriaGroupBox.Location = new System.Drawing.Point(10, 10);
			this.extendedSearchCriteriaGroupBox.Name = "extendedSearchCriteriaGroupBox";
			this.extendedSearchCriteriaGroupBox.Size = new System.Drawing.Size(760, 300);
			this.extendedSearchCriteriaGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.extendedSearchCriteriaGroupBox.Text = "Search for";
			this.extendedSearchDefinitionInnerPanel.Location = new System.Drawing.Point(6, 20);
			this.extendedSearchDefinitionInnerPanel.Name = "extendedSearchDefinitionInnerPanel";
			this.extendedSearchDefinitionInnerPanel.Size = new System.Drawing.Size(748, 200);
			this.extendedSearchDefinitionInnerPanel.AutoScroll = true;
			this.extendedSearchDefinitionInnerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fieldLabel.AutoSize = true;
			this.fieldLabel.Location = new System.Drawing.Point(112, 0);
			this.fieldLabel.Name = "fieldLabel";
			this.fieldLabel.Text = "Field";
			this.criteriaLabel.AutoSize = true;
			this.criteriaLabel.Location = new System.Drawing.Point(330, 0);
			this.criteriaLabel.Name = "criteriaLabel";
			this.criteriaLabel.Text = "Search for";
			this.extendedSearchDefinitionInnerPanel.Controls.Add(this.fieldLabel);
			this.extendedSearchDefinitionInnerPanel.Controls.Add(this.criteriaLabel);
			var modifierEditors = new ZenlaNia.Controls.TextEditor[] { null, this.modifierEditor2, this.modifierEditor3, this.modifierEditor4, this.modifierEditor5 };
			var openParenthesisEditors = new[] { this.openParenthesisEditor1, this.openParenthesisEditor2, this.openParenthesisEditor3, this.openParenthesisEditor4, this.openParenthesisEditor5 };
			var fieldEditors = new[] { this.fieldEditor1, this.fieldEditor2, this.fieldEditor3, this.fieldEditor4, this.fieldEditor5 };
			var criteriaEditors = new[] { this.criteriaEditor1, this.criteriaEditor2, this.criteriaEditor3, this.criteriaEditor4, this.criteriaEditor5 };
			var closeParenthesisEditors = new[] { this.closeParenthesisEditor1, this.closeParenthesisEditor2, this.closeParenthesisEditor3, this.closeParenthesisEditor4, this.closeParenthesisEditor5 };
			for (int i = 0; i < 5; i++)
			{
				int top = 18 + i * 23;
				var modifierEditor = modifierEditors[i];
				if (modifierEditor != null)
				{
					modifierEditor.Name = "modifierEditor" + (i + 1);
					modifierEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
					modifierEditor.AllowContextMenu = false;
					modifierEditor.ForeColor = System.Drawing.Color.Gray;
					modifierEditor.Location = new System.Drawing.Point(0, top);
					modifierEditor.Size = new System.Drawing.Size(70, 24);
					ObserveModifierEditor(modifierEditor, true);
					this.extendedSearchDefinitionInnerPanel.Controls.Add(modifierEditor);
				}

				var openParenthesisEditor = openParenthesisEditors[i];
				openParenthesisEditor.Name = "openParenthesisEditor" + (i + 1);
				openParenthesisEditor.AllowContextMenu = false;
				openParenthesisEditor.AllowPaste = false;
				openParenthesisEditor.AllowUndo = false;
				openParenthesisEditor.AllowZoom = false;
				openParenthesisEditor.Location = new System.Drawing.Point(70, top);
				openParenthesisEditor.Size = new System.Drawing.Size(40, 24);
				ObserveOpenParenthesisEditor(openParenthesisEditor, true);
				this.extendedSearchDefinitionInnerPanel.Controls.Add(openParenthesisEditor);

				var fieldEditor = fieldEditors[i];
				fieldEditor.Name = "fieldEditor" + (i + 1);
				fieldEditor.AllowContextMenu = false;
				fieldEditor.AllowZoom = false;
				fieldEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
				fieldEditor.Location = new System.Drawing.Point(110, top);
				fieldEditor.Size = new System.Drawing.Size(220, 24);
				ObserveFieldEditor(fieldEditor, true);
				this.extendedSearchDefinitionInnerPanel.Controls.Add(fieldEditor);

				var criteriaEditor = criteriaEditors[i];
				criteriaEditor.Name = "criteriaEditor" + (i + 1);
				criteriaEditor.MaxDropDownItems = 15;
				criteriaEditor.Location = new System.Drawing.Point(330, top);
				criteriaEditor.Size = new System.Drawing.Size(370, 24);
				criteriaEditor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
				ObserveCriteriaEditor(criteriaEditor, true);
				this.extendedSearchDefinitionInnerPanel.Controls.Add(criteriaEditor);

				var closeParenthesisEditor = closeParenthesisEditors[i];
				closeParenthesisEditor.Name = "closeParenthesisEditor" + (i + 1);
				closeParenthesisEditor.AllowContextMenu = false;
				closeParenthesisEditor.AllowPaste = false;
				closeParenthesisEditor.AllowUndo = false;
				closeParenthesisEditor.AllowZoom = false;
				closeParenthesisEditor.Location = new System.Drawing.Point(700, top);
				closeParenthesisEditor.Size = new System.Drawing.Size(40, 24);
				closeParenthesisEditor.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
				ObserveCloseParenthesisEditor(closeParenthesisEditor, true);
				this.extendedSearchDefinitionInnerPanel.Controls.Add(closeParenthesisEditor);
			}
			InitializeLinkLabel(this.addRowLabel, "addRowLabel", "Add row", 70, 18 + 4 * 23 + 30, this.addRowLabel_LinkClicked);
			InitializeLinkLabel(this.clearAllFieldsLabel, "clearAllFieldsLabel", "Clear all fields", 640, 18 + 4 * 23 + 30, this.clearAllFieldsLabel_LinkClicked);
			this.clearAllFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.extendedSearchDefinitionInnerPanel.Controls.Add(this.addRowLabel);
			this.extendedSearchDefinitionInnerPanel.Controls.Add(this.clearAllFieldsLabel);
			this.extendedSearchCriteriaEditor.Location = new System.Drawing.Point(10, 225);
			this.extendedSearchCriteriaEditor.Name = "extendedSearchCriteriaEditor";
			this.extendedSearchCriteriaEditor.Size = new System.Drawing.Size(620, 24);
			this.extendedSearchCriteriaEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.extendedSearchCriteriaEditor.AutoCompleted += new System.EventHandler(this.extendedSearchCriteriaEditor_AutoCompleted);
			this.extendedSearchStartButton.Location = new System.Drawing.Point(640, 224);
			this.extendedSearchStartButton.Name = "extendedSearchStartButton";
			this.extendedSearchStartButton.Size = new System.Drawing.Size(110, 26);
			this.extendedSearchStartButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.extendedSearchStartButton.Text = "Search";
			this.extendedSearchStartButton.Click += new System.EventHandler(this.extendedSearchStartButton_Click);
			this.extendedSearchInListEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.extendedSearchInListEditor.Location = new System.Drawing.Point(10, 252);
			this.extendedSearchInListEditor.Name = "extendedSearchInListEditor";
			this.extendedSearchInListEditor.Size = new System.Drawing.Size(300, 24);
			this.extendedSearchInListEditor.AutoCompleted += new System.EventHandler(this.searchInListEditor_AutoCompleted);
			InitializeCheckBox(this.extendedSearchMatchCaseCheckBox, "extendedSearchMatchCaseCheckBox", "Match case", 10, 276, this.matchCaseCheckBox_CheckedChanged);
			InitializeCheckBox(this.extendedSearchMatchWholeWordCheckBox, "extendedSearchMatchWholeWordCheckBox", "Match whole word", 170, 276, this.matchWholeWordCheckBox_CheckedChanged);
			InitializeCheckBox(this.extendedSearchMatchEquivalentCharactersCheckBox, "extendedSearchMatchEquivalentCharactersCheckBox", "Match equivalent characters", 330, 276, this.matchEquivalentCharactersCheckBox_CheckedChanged);
			InitializeLinkLabel(this.extendedSearchEditEquivalentCharactersLabel, "extendedSearchEditEquivalentCharactersLabel", "Edit equivalent characters", 540, 278, this.editEquivalentCharactersLabel_LinkClicked);
			this.extendedSearchInfoLabel.AutoSize = true;
			this.extendedSearchInfoLabel.Location = new System.Drawing.Point(330, 256);
			this.extendedSearchInfoLabel.Name = "extendedSearchInfoLabel";
			this.extendedSearchCriteriaGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.extendedSearchDefinitionInnerPanel, this.extendedSearchCriteriaEditor, this.extendedSearchStartButton, this.extendedSearchInListEditor,
				this.extendedSearchInfoLabel, this.extendedSearchMatchCaseCheckBox, this.extendedSearchMatchWholeWordCheckBox,
				this.extendedSearchMatchEquivalentCharactersCheckBox, this.extendedSearchEditEquivalentCharactersLabel });

			InitializeResults(this.extendedSearchResultsSplitContainer, "extendedSearchResultsSplitContainer", 320,
				this.extendedSearchResultsGroupBox, this.extendedSearchResultsGroupsLabel, this.extendedSearchResultGroupsBorderPanel, this.extendedSearchResultGroupsTree,
				this.extendedSearchResultsGridLabel, this.extendedSearchResultsGrid,
				this.extendedSearchDetailedResultsGroupBox, this.extendedSearchPreviewPanel, this.extendedSearchFullReferenceLabel, this.extendedSearchFullReferenceEditor, "extendedSearch");
			this.extendedSearchTabPageControl.Controls.Add(this.extendedSearchResultsSplitContainer);
			this.extendedSearchTabPageControl.Controls.Add(this.extendedSearchCriteriaGroupBox);
			this.extendedSearchTabPageControl.Name = "extendedSearchTabPageControl";

			//
			// saved searches
			//
			this.savedSearchesUltraGrid.Location = new System.Drawing.Point(10, 10);
			this.savedSearchesUltraGrid.Name = "savedSearchesUltraGrid";
			this.savedSearchesUltraGrid.Size = new System.Drawing.Size(620, 480);
			this.savedSearchesUltraGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.savedSearchesUltraGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.savedSearchesUltraGrid_DoubleClickRow);
			this.savedSearchesUltraGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.savedSearchesUltraGrid_KeyUp);
			this.savedSearchesUltraGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.savedSearchesUltraGrid_BeforeExitEditMode);
			this.savedSearchesUltraGrid.Click += new System.EventHandler(this.savedSearchesUltraGrid_Click);
			this.noSavedSearchesLabel.AutoSize = true;
			this.noSavedSearchesLabel.Location = new System.Drawing.Point(30, 60);
			this.noSavedSearchesLabel.Name = "noSavedSearchesLabel";
			this.noSavedSearchesLabel.Text = "There are no saved searches in this project.";
			InitializeSavedSearchButton(this.executeSavedSeachButton, "executeSavedSeachButton", "Run", 0, this.executeSavedSeachButton_Click);
			InitializeSavedSearchButton(this.selectionSavedSearchButton, "selectionSavedSearchButton", "Show as selection", 1, this.selectionSavedSearchButton_Click);
			InitializeSavedSearchButton(this.editSavedSearchesButton, "editSavedSearchesButton", "Edit", 2, this.editSavedSearchButton_Click);
			InitializeSavedSearchButton(this.renameSavedSearchButton, "renameSavedSearchButton", "Rename", 3, this.renameSavedSearchButton_Click);
			InitializeSavedSearchButton(this.deleteSavedSearchButton, "deleteSavedSearchButton", "Delete", 4, this.deleteSavedSearchButton_Click);
			InitializeSavedSearchButton(this.saveSavedSearchButton, "saveSavedSearchButton", "Save search", 5, this.saveSearchButton_Click);
			this.savedSearchesTabPageControl.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.noSavedSearchesLabel, this.savedSearchesUltraGrid, this.executeSavedSeachButton, this.selectionSavedSearchButton,
				this.editSavedSearchesButton, this.renameSavedSearchButton, this.deleteSavedSearchButton, this.saveSavedSearchButton });
			this.savedSearchesTabPageControl.Name = "savedSearchesTabPageControl";

			//
			// mainTabControl: tab keys are the SearchFormWorkspace names
			//
			this.mainTabControl.Controls.Add(this.mainTabSharedControlsPage);
			this.mainTabControl.Controls.Add(this.quickSearchTabPageControl);
			this.mainTabControl.Controls.Add(this.extendedSearchTabPageControl);
			this.mainTabControl.Controls.Add(this.savedSearchesTabPageControl);
			this.mainTabControl.SharedControlsPage = this.mainTabSharedControlsPage;
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Name = "mainTabControl";
			var quickTab = new UltraTab(SearchFormWorkspace.Quick.ToString(), "Quick search") { TabPage = this.quickSearchTabPageControl };
			var extendedTab = new UltraTab(SearchFormWorkspace.Extended.ToString(), "Extended search") { TabPage = this.extendedSearchTabPageControl };
			var savedSearchesTab = new UltraTab(SearchFormWorkspace.SavedSearches.ToString(), "Saved searches") { TabPage = this.savedSearchesTabPageControl };
			this.mainTabControl.Tabs.AddRange(new UltraTab[] { quickTab, extendedTab, savedSearchesTab });
			this.mainTabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);

			//
			// helpBox, bottom buttons
			//
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 600);
			this.selectionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.selectionButton.Location = new System.Drawing.Point(10, 612);
			this.selectionButton.Name = "selectionButton";
			this.selectionButton.Size = new System.Drawing.Size(160, 26);
			this.selectionButton.Text = "Show as selection";
			this.selectionButton.Visible = false;
			this.selectionButton.Click += new System.EventHandler(this.selectionButton_Click);
			this.contextMenuButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.contextMenuButton.Location = new System.Drawing.Point(176, 612);
			this.contextMenuButton.Name = "contextMenuButton";
			this.contextMenuButton.Size = new System.Drawing.Size(110, 26);
			this.contextMenuButton.Text = "More";
			this.contextMenuButton.Visible = false;
			this.contextMenuButton.Click += new System.EventHandler(this.contextMenuButton_Click);

			this.paddingPanel.Controls.Add(this.mainTabControl);
			this.paddingPanel.Controls.Add(this.helpBox);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.paddingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.None;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.paddingPanel.Size = new System.Drawing.Size(1000, 605);
			this.paddingPanel.MouseEnter += new System.EventHandler(this.redrawPanel_Fill_Panel_MouseEnter);

			//
			// SearchForm
			//
			this.ClientSize = new System.Drawing.Size(1000, 648);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.selectionButton);
			this.Controls.Add(this.contextMenuButton);
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "SearchForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search";
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Designer helpers

		private void InitializeCheckBox(ZenlaNia.Controls.CheckBox checkBox, string name, string text, int x, int y, System.EventHandler checkedChanged)
		{
			checkBox.AutoSize = true;
			checkBox.Location = new System.Drawing.Point(x, y);
			checkBox.Name = name;
			checkBox.Text = text;
			if (checkedChanged != null) checkBox.CheckedChanged += checkedChanged;
			checkBox.Enter += new System.EventHandler(this.ChangeHelpContext);
		}

		private void InitializeLinkLabel(ZenlaNia.Controls.Label label, string name, string text, int x, int y, System.Windows.Forms.LinkLabelLinkClickedEventHandler linkClicked)
		{
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(x, y);
			label.Name = name;
			label.Text = text;
			label.LinkClicked += linkClicked;
		}

		private void InitializeSavedSearchButton(ZenlaNia.Controls.Button button, string name, string text, int index, System.EventHandler click)
		{
			button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			button.Location = new System.Drawing.Point(640, 10 + index * 32);
			button.Name = name;
			button.Size = new System.Drawing.Size(130, 26);
			button.Text = text;
			button.Click += click;
			button.Enter += new System.EventHandler(this.ChangeHelpContext);
		}

		private void InitializeResults(System.Windows.Forms.SplitContainer splitContainer, string name, int top,
			ZenlaNia.Controls.GroupBox resultsGroupBox, ZenlaNia.Controls.Label resultsGroupsLabel, System.Windows.Forms.Panel resultGroupsBorderPanel, ZenlaNia.Controls.Tree resultGroupsTree,
			ZenlaNia.Controls.Label resultsGridLabel, ZenlaNia.Controls.UltraGrid resultsGrid,
			ZenlaNia.Controls.GroupBox detailedResultsGroupBox, System.Windows.Forms.Panel previewPanel, ZenlaNia.Controls.Label fullReferenceLabel, ZenlaNia.Controls.TextEditor fullReferenceEditor, string prefix)
		{
			splitContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			splitContainer.Location = new System.Drawing.Point(10, top);
			splitContainer.Name = name;
			splitContainer.Size = new System.Drawing.Size(760, 560 - top);
			splitContainer.SplitterDistance = 380;
			splitContainer.Visible = false;

			// left: the groups the hits fall into, and the hits of the selected group
			resultsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			resultsGroupBox.Name = prefix + "ResultsGroupBox";
			resultsGroupBox.Text = "Results";
			resultsGroupsLabel.AutoSize = true;
			resultsGroupsLabel.Location = new System.Drawing.Point(8, 20);
			resultsGroupsLabel.Name = prefix + "ResultsGroupsLabel";
			resultsGroupsLabel.Text = "Found in";
			resultGroupsBorderPanel.Location = new System.Drawing.Point(8, 38);
			resultGroupsBorderPanel.Name = prefix + "ResultGroupsBorderPanel";
			resultGroupsBorderPanel.Padding = new System.Windows.Forms.Padding(1);
			resultGroupsBorderPanel.Size = new System.Drawing.Size(364, 90);
			resultGroupsBorderPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			resultGroupsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			resultGroupsTree.Name = prefix + "ResultGroupsTree";
			resultGroupsTree.HideSelection = false;
			resultGroupsTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.resultGroupsTree_AfterSelect);
			resultGroupsTree.Enter += new System.EventHandler(this.ChangeHelpContext);
			resultGroupsBorderPanel.Controls.Add(resultGroupsTree);
			resultsGridLabel.AutoSize = true;
			resultsGridLabel.Location = new System.Drawing.Point(8, 134);
			resultsGridLabel.Name = prefix + "ResultsGridLabel";
			resultsGridLabel.Text = "Hits";
			resultsGrid.Location = new System.Drawing.Point(8, 152);
			resultsGrid.Name = prefix + "ResultsGrid";
			resultsGrid.Size = new System.Drawing.Size(364, 200);
			resultsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			resultsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.searchResultsGrid_AfterSelectChange);
			resultsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.searchResultsGrid_MouseDoubleClick);
			resultsGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.searchResultsGrid_MouseDown);
			resultsGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.searchResultsGrid_MouseUp);
			resultsGrid.Enter += new System.EventHandler(this.ChangeHelpContext);
			resultsGroupBox.Controls.Add(resultsGroupsLabel);
			resultsGroupBox.Controls.Add(resultGroupsBorderPanel);
			resultsGroupBox.Controls.Add(resultsGridLabel);
			resultsGroupBox.Controls.Add(resultsGrid);
			splitContainer.Panel1.Controls.Add(resultsGroupBox);

			// right: the selected hit in context, and its full reference
			detailedResultsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			detailedResultsGroupBox.Name = prefix + "DetailedResultsGroupBox";
			detailedResultsGroupBox.Text = "Details";
			previewPanel.AutoScroll = true;
			previewPanel.Location = new System.Drawing.Point(8, 20);
			previewPanel.Name = prefix + "PreviewPanel";
			previewPanel.Size = new System.Drawing.Size(356, 230);
			previewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			previewPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.previewPanel_Layout);
			previewPanel.Enter += new System.EventHandler(this.ChangeHelpContext);
			fullReferenceLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			fullReferenceLabel.AutoSize = true;
			fullReferenceLabel.Location = new System.Drawing.Point(8, 256);
			fullReferenceLabel.Name = prefix + "FullReferenceLabel";
			fullReferenceLabel.Text = "Reference";
			fullReferenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.fullReferenceLabel_LinkClicked);
			fullReferenceEditor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			fullReferenceEditor.Location = new System.Drawing.Point(8, 274);
			fullReferenceEditor.Multiline = true;
			fullReferenceEditor.Name = prefix + "FullReferenceEditor";
			fullReferenceEditor.ReadOnly = true;
			fullReferenceEditor.Size = new System.Drawing.Size(356, 70);
			fullReferenceEditor.DoubleClick += new System.EventHandler(this.fullReferenceEditor_DoubleClick);
			detailedResultsGroupBox.Controls.Add(previewPanel);
			detailedResultsGroupBox.Controls.Add(fullReferenceLabel);
			detailedResultsGroupBox.Controls.Add(fullReferenceEditor);
			splitContainer.Panel2.Controls.Add(detailedResultsGroupBox);
		}

		private void InitializeToolbarsManagerTools()
		{
			string[] buttonKeys =
			{
				"AddReferencesToProjectShell", "SetReferencesAsProjectShell", "RemoveReferencesFromProjectShell",
				"AddKnowledgeItemsToProjectShell", "SetKnowledgeItemsAsProjectShell", "RemoveKnowledgeItemsFromProjectShell",
				"OpenAssignedReference", "OpenAssignedReferenceInNewWindow", "EditItem", "Copy", "SelectAll",
				"GoToPreviousHit", "GoToNextHit", "CopyPlaceholder", "InsertPlaceholder", "InsertPlaceholderAsFootnote",
				"BatchAssignCategories", "BatchRemoveCategories", "BatchApplyKeywords", "BatchRemoveKeywords",
				"BatchApplyGroups", "BatchRemoveGroups", "BatchAddTask", "BatchAddPrivateCollectionLocation",
				"SetLabel1", "RemoveLabel1", "SetLabel2", "RemoveLabel2", "DefaultSearchesList"
			};
			foreach (var key in buttonKeys)
			{
				var tool = new ButtonTool(key);
				tool.SharedProps.Caption = key;
				this.toolbarsManager.Tools.Add(tool);
			}

			AddMenu("AssignedReferencesMenu", "AddReferencesToProjectShell", "SetReferencesAsProjectShell", "RemoveReferencesFromProjectShell", "OpenAssignedReference", "OpenAssignedReferenceInNewWindow");
			AddMenu("CitationPlaceholderMenu", "CopyPlaceholder", "InsertPlaceholder", "InsertPlaceholderAsFootnote");
			AddMenu("BatchModifyMenu", "BatchAssignCategories", "BatchRemoveCategories", "BatchApplyKeywords", "BatchRemoveKeywords", "BatchApplyGroups", "BatchRemoveGroups", "BatchAddTask", "BatchAddPrivateCollectionLocation");
			AddMenu("Label1Menu", "SetLabel1", "RemoveLabel1");
			AddMenu("Label2Menu", "SetLabel2", "RemoveLabel2");
			AddMenu("DefaultSearchesMenu", "DefaultSearchesList");
			AddMenu("ReferencesContextMenu", "EditItem", "Copy", "SelectAll", "AssignedReferencesMenu", "CitationPlaceholderMenu", "BatchModifyMenu", "Label1Menu", "Label2Menu", "GoToPreviousHit", "GoToNextHit");
			AddMenu("KnowledgeItemsContextMenu", "EditItem", "Copy", "SelectAll", "AddKnowledgeItemsToProjectShell", "SetKnowledgeItemsAsProjectShell", "RemoveKnowledgeItemsFromProjectShell", "AssignedReferencesMenu", "CitationPlaceholderMenu", "BatchModifyMenu", "GoToPreviousHit", "GoToNextHit");
			AddMenu("TaskItemsContextMenu", "EditItem", "Copy", "SelectAll", "AssignedReferencesMenu", "GoToPreviousHit", "GoToNextHit");
			AddMenu("StandardContextMenu", "EditItem", "Copy", "SelectAll", "GoToPreviousHit", "GoToNextHit");
		}

		private void AddMenu(string key, params string[] toolKeys)
		{
			var menu = new PopupMenuTool(key);
			menu.SharedProps.Caption = key;
			this.toolbarsManager.Tools.Add(menu);
			foreach (var toolKey in toolKeys)
			{
				menu.Tools.AddTool(toolKey);
			}
		}

		#endregion
	}
}
