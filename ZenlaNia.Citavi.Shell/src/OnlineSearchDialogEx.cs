/*
 * A dialog where the user picks one or more online import transformers, enters search terms, and
 * gets back an OnlineImportDataExchangeProperty describing the query. Search terms come either
 * from a fixed basic form (any field, author, title, publication date) or from a list of advanced
 * rows that can grow. OnLoad creates five advanced rows and subscribes to transformer selection.
 * It then calls RefreshInternal, which fills the transformer list, works out which search
 * attributes the selected transformers offer, and replays any active query. The search button runs
 * Validate, which asks for missing credentials and builds the query with CreateQuery. Toolbar
 * commands in PerformCommand save, save as, load and customize named queries in the engine
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TabControl = ZenlaNia.Controls.TabControl;
using Timer = System.Windows.Forms.Timer;

namespace ZenlaNia.Citavi.Shell
{
	public class OnlineSearchDialogEx : ProjectShellForm
	{
		#region Private Fields

		private IContainer components;
		private ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _OnlineSearchDialogEx_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _mainPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Advanced rows in creation order. When a query is replayed, row i receives search term i,
		/// and a newly added row is placed under the last entry.
		/// </summary>
		private List<AdvancedOnlineSearchTermControl> _advancedSearchTermControlList = new List<AdvancedOnlineSearchTermControl>();

		private CitaviHelpBox helpBox;
		private TransformerListControl transformerListControl;
		/// <summary>
		/// Attributes computed from the selected transformers by UpdateAvailableSearchAttributes.
		/// Rows offer only these. When the collection is empty, every advanced row is disabled.
		/// </summary>
		private SearchAttributeCollection _availableSearchAttributes = new SearchAttributeCollection();
		/// <summary>
		/// The query being edited or last built. It is null until CreateQuery, a loaded saved query
		/// or a save creates one. An Id of Guid.Empty marks a query that has never been saved, so
		/// SaveSearchTerm asks for a name.
		/// </summary>
		private OnlineImportDataExchangeProperty _activeDataExchangeProperty = null;

		private Label titleLabel;
		private SplitContainer mainSplitContainer;
		private Label addAdvancedSearchTermLabel;
		private Label resetLabel;
		private Button searchButton;
		private Panel paddingPanel;
		private TabControl searchTermTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl advancedSearchTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl basicSearchTabPageControl;
		private Panel advancedSearchPanel;
		private Label endGroupLabel;
		private Label searchTextLabel;
		private Label searchFieldLabel;
		private Label beginGroupLabel;
		private Panel advancedSearchTermPanel;
		private Label basicSearchTitleLabel;
		private TextEditor searchTypeTextEditor;
		private System.Windows.Forms.Label advancedDateTimeInfoLabel;

		/// <summary>
		/// Hit area of the clickable part of the date hint, rebuilt on every paint of that label.
		/// It stays Empty until the first paint, and then only X == 0 counts as inside.
		/// </summary>
		private Rectangle _advancedDateSearchLinkRect = Rectangle.Empty;
		private BasicOnlineSearchTermControl titleBasicOnlineSearchTermControl;
		private BasicOnlineSearchTermControl dateBasicOnlineSearchTermControl;
		private BasicOnlineSearchTermControl authorBasicOnlineSearchTermControl;
		private BasicOnlineSearchTermControl anyFieldBasicOnlineSearchTermControl;
		/// <summary>
		/// One-shot timer. Its tick stops it and moves focus, so focus is set on a later
		/// message-loop pass, after a tab switch or the load has been processed.
		/// </summary>
		private Timer focusTimer;

		/// <summary>
		/// Static, so it is shared by all instances. It holds the last shown tab index (0 basic, 1
		/// advanced); UpdateSearchTypeLabel writes it and OnLoad restores it in the next dialog.
		/// </summary>
		private static int _selectedTab;

		/// <summary>
		/// True while PerformCommand runs, including its awaits. UpdateHelp returns at once during
		/// that time, so query replays triggered by a command do not rebuild the help box.
		/// </summary>
		private bool _isWorking = false;

		#endregion Private Fields

		#region Constructor

		internal OnlineSearchDialogEx(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
			// Shifts the search button up by 3 pixels after the designer layout has been applied.
			searchButton.Top -= 3;
		}

		#endregion Constructor

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the control tree. A toolbar is docked in paddingPanel. A fixed horizontal split
		/// holds the transformer list and the mode link in the top panel, and a wizard-style tab
		/// control in the bottom panel. The tab order in Tabs.AddRange makes basic index 0 and
		/// advanced index 1, which every index check in this class relies on. Tool keys given here
		/// are the strings that PerformCommand and UpdateGui switch on.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			Infragistics.Win.UltraWinTabControl.UltraTab basicSearchTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab advancedSearchTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinToolbars.UltraToolbar standardToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool openSearchTermToolbarTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OpenSearchTerm");
			Infragistics.Win.UltraWinToolbars.ButtonTool saveSearchTermToolbarTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveSearchTerm");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolsToolbarTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool saveSearchTermTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveSearchTerm");
			Infragistics.Win.Appearance saveSearchTermAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool selectAllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool deselectAllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool showTransformerInformationTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowTransformerInformation");
			Infragistics.Win.UltraWinToolbars.ButtonTool sortAscTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAsc");
			Infragistics.Win.Appearance sortAscAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool sortDescTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortDesc");
			Infragistics.Win.Appearance sortDescAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool savedOnlineSearchTermListTool = new Infragistics.Win.UltraWinToolbars.ListTool("SavedOnlineSearchTermList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool openSearchTermTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OpenSearchTerm");
			Infragistics.Win.Appearance openSearchTermAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool savedOnlineSearchTermListMenuTool = new Infragistics.Win.UltraWinToolbars.ListTool("SavedOnlineSearchTermList");
			Infragistics.Win.UltraWinToolbars.ButtonTool customizeMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CustomizeSavedOnlineImportDataExchangeProperties");
			Infragistics.Win.UltraWinToolbars.ButtonTool saveAsSearchTermTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsSearchTerm");
			Infragistics.Win.UltraWinToolbars.ButtonTool customizeTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CustomizeSavedOnlineImportDataExchangeProperties");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolsTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.Appearance toolsAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool selectAllMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool deselectAllMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool sortAscMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAsc");
			Infragistics.Win.UltraWinToolbars.ButtonTool sortDescMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortDesc");
			Infragistics.Win.UltraWinToolbars.ButtonTool showTransformerInformationMenuTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowTransformerInformation");
			basicSearchTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			titleBasicOnlineSearchTermControl = new BasicOnlineSearchTermControl();
			dateBasicOnlineSearchTermControl = new BasicOnlineSearchTermControl();
			authorBasicOnlineSearchTermControl = new BasicOnlineSearchTermControl();
			anyFieldBasicOnlineSearchTermControl = new BasicOnlineSearchTermControl();
			advancedDateTimeInfoLabel = new System.Windows.Forms.Label();
			basicSearchTitleLabel = new Label();
			advancedSearchTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			advancedSearchPanel = new Panel();
			endGroupLabel = new Label();
			searchTextLabel = new Label();
			addAdvancedSearchTermLabel = new Label();
			searchFieldLabel = new Label();
			beginGroupLabel = new Label();
			advancedSearchTermPanel = new Panel();
			resetLabel = new Label();
			searchButton = new Button();
			paddingPanel = new Panel();
			mainSplitContainer = new SplitContainer();
			searchTypeTextEditor = new TextEditor();
			titleLabel = new Label();
			transformerListControl = new TransformerListControl();
			searchTermTabControl = new TabControl();
			ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			helpBox = new CitaviHelpBox();
			_paddingPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			toolbarsManager = new ToolbarsManager(components);
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_mainPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_paddingPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			focusTimer = new Timer(components);
			basicSearchTabPageControl.SuspendLayout();
			advancedSearchTabPageControl.SuspendLayout();
			advancedSearchPanel.SuspendLayout();
			paddingPanel.SuspendLayout();
			((ISupportInitialize)mainSplitContainer).BeginInit();
			mainSplitContainer.Panel1.SuspendLayout();
			mainSplitContainer.Panel2.SuspendLayout();
			mainSplitContainer.SuspendLayout();
			((ISupportInitialize)searchTermTabControl).BeginInit();
			searchTermTabControl.SuspendLayout();
			((ISupportInitialize)toolbarsManager).BeginInit();
			SuspendLayout();
			// 
			// basicSearchTabPageControl
			// 
			basicSearchTabPageControl.Controls.Add(titleBasicOnlineSearchTermControl);
			basicSearchTabPageControl.Controls.Add(dateBasicOnlineSearchTermControl);
			basicSearchTabPageControl.Controls.Add(authorBasicOnlineSearchTermControl);
			basicSearchTabPageControl.Controls.Add(anyFieldBasicOnlineSearchTermControl);
			basicSearchTabPageControl.Controls.Add(advancedDateTimeInfoLabel);
			basicSearchTabPageControl.Controls.Add(basicSearchTitleLabel);
			basicSearchTabPageControl.Location = new Point(-10000, -10000);
			basicSearchTabPageControl.Name = "basicSearchTabPageControl";
			basicSearchTabPageControl.Size = new Size(702, 149);
			// 
			// titleBasicOnlineSearchTermControl
			// 
			titleBasicOnlineSearchTermControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			titleBasicOnlineSearchTermControl.Location = new Point(44, 68);
			titleBasicOnlineSearchTermControl.Margin = new Padding(3, 10, 3, 3);
			titleBasicOnlineSearchTermControl.Name = "titleBasicOnlineSearchTermControl";
			titleBasicOnlineSearchTermControl.SearchAttribute = SearchAttributeType.Title;
			titleBasicOnlineSearchTermControl.Size = new Size(658, 21);
			titleBasicOnlineSearchTermControl.TabIndex = 8;
			// 
			// dateBasicOnlineSearchTermControl
			// 
			dateBasicOnlineSearchTermControl.Location = new Point(44, 88);
			dateBasicOnlineSearchTermControl.Margin = new Padding(3, 10, 3, 3);
			dateBasicOnlineSearchTermControl.Name = "dateBasicOnlineSearchTermControl";
			dateBasicOnlineSearchTermControl.SearchAttribute = SearchAttributeType.DateOfPublication;
			dateBasicOnlineSearchTermControl.Size = new Size(306, 21);
			dateBasicOnlineSearchTermControl.TabIndex = 9;
			// 
			// authorBasicOnlineSearchTermControl
			// 
			authorBasicOnlineSearchTermControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			authorBasicOnlineSearchTermControl.Location = new Point(44, 48);
			authorBasicOnlineSearchTermControl.Margin = new Padding(3, 10, 3, 3);
			authorBasicOnlineSearchTermControl.Name = "authorBasicOnlineSearchTermControl";
			authorBasicOnlineSearchTermControl.SearchAttribute = SearchAttributeType.Author;
			authorBasicOnlineSearchTermControl.Size = new Size(658, 21);
			authorBasicOnlineSearchTermControl.TabIndex = 7;
			// 
			// anyFieldBasicOnlineSearchTermControl
			// 
			anyFieldBasicOnlineSearchTermControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			anyFieldBasicOnlineSearchTermControl.Location = new Point(44, 28);
			anyFieldBasicOnlineSearchTermControl.Margin = new Padding(3, 0, 3, 3);
			anyFieldBasicOnlineSearchTermControl.Name = "anyFieldBasicOnlineSearchTermControl";
			anyFieldBasicOnlineSearchTermControl.SearchAttribute = SearchAttributeType.AnyField;
			anyFieldBasicOnlineSearchTermControl.Size = new Size(658, 21);
			anyFieldBasicOnlineSearchTermControl.TabIndex = 6;
			// 
			// advancedDateTimeInfoLabel
			// 
			advancedDateTimeInfoLabel.AutoEllipsis = true;
			advancedDateTimeInfoLabel.Location = new Point(193, 112);
			advancedDateTimeInfoLabel.Name = "advancedDateTimeInfoLabel";
			advancedDateTimeInfoLabel.Size = new Size(401, 17);
			advancedDateTimeInfoLabel.TabIndex = 5;
			advancedDateTimeInfoLabel.Click += new EventHandler(advancedDateTimeInfoLabel_Click);
			advancedDateTimeInfoLabel.Paint += new PaintEventHandler(advancedDateTimeInfoLabel_Paint);
			advancedDateTimeInfoLabel.MouseMove += new MouseEventHandler(advancedDateTimeInfoLabel_MouseMove);
			// 
			// basicSearchTitleLabel
			// 
			basicSearchTitleLabel.Location = new Point(192, 0);
			basicSearchTitleLabel.Name = "basicSearchTitleLabel";
			basicSearchTitleLabel.Size = new Size(98, 21);
			basicSearchTitleLabel.Style = LabelStyle.Title;
			basicSearchTitleLabel.TabIndex = 4;
			basicSearchTitleLabel.Text = "Suchbegriffe";
			// 
			// advancedSearchTabPageControl
			// 
			advancedSearchTabPageControl.Controls.Add(advancedSearchPanel);
			advancedSearchTabPageControl.Location = new Point(0, 0);
			advancedSearchTabPageControl.Name = "advancedSearchTabPageControl";
			advancedSearchTabPageControl.Size = new Size(702, 149);
			// 
			// advancedSearchPanel
			// 
			advancedSearchPanel.AutoScroll = true;
			advancedSearchPanel.Controls.Add(resetLabel);
			advancedSearchPanel.Controls.Add(endGroupLabel);
			advancedSearchPanel.Controls.Add(searchTextLabel);
			advancedSearchPanel.Controls.Add(addAdvancedSearchTermLabel);
			advancedSearchPanel.Controls.Add(searchFieldLabel);
			advancedSearchPanel.Controls.Add(beginGroupLabel);
			advancedSearchPanel.Controls.Add(advancedSearchTermPanel);
			advancedSearchPanel.Dock = DockStyle.Fill;
			advancedSearchPanel.Location = new Point(0, 0);
			advancedSearchPanel.Margin = new Padding(20, 10, 10, 0);
			advancedSearchPanel.Name = "advancedSearchPanel";
			advancedSearchPanel.Padding = new Padding(200, 0, 0, 0);
			advancedSearchPanel.Size = new Size(702, 149);
			advancedSearchPanel.TabIndex = 10;
			// 
			// endGroupLabel
			// 
			endGroupLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			endGroupLabel.Location = new Point(684, 0);
			endGroupLabel.Name = "endGroupLabel";
			endGroupLabel.Size = new Size(11, 15);
			endGroupLabel.TabIndex = 12;
			endGroupLabel.Text = ")";
			// 
			// searchTextLabel
			// 
			searchTextLabel.Location = new Point(425, 0);
			searchTextLabel.Name = "searchTextLabel";
			searchTextLabel.Size = new Size(75, 15);
			searchTextLabel.TabIndex = 11;
			searchTextLabel.Text = "Suchen nach";
			// 
			// addAdvancedSearchTermLabel
			// 
			addAdvancedSearchTermLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			addAdvancedSearchTermLabel.Location = new Point(187, 130);
			addAdvancedSearchTermLabel.Name = "addAdvancedSearchTermLabel";
			addAdvancedSearchTermLabel.Size = new Size(95, 15);
			addAdvancedSearchTermLabel.Style = LabelStyle.Link;
			addAdvancedSearchTermLabel.TabIndex = 1;
			addAdvancedSearchTermLabel.TabStop = true;
			addAdvancedSearchTermLabel.Text = "Zeile hinzufügen";
			addAdvancedSearchTermLabel.Visible = false;
			addAdvancedSearchTermLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(addAdvancedSearchTermLabel_LinkClicked);
			// 
			// searchFieldLabel
			// 
			searchFieldLabel.Location = new Point(287, 0);
			searchFieldLabel.Name = "searchFieldLabel";
			searchFieldLabel.Size = new Size(46, 15);
			searchFieldLabel.TabIndex = 10;
			searchFieldLabel.Text = "Im Feld";
			// 
			// beginGroupLabel
			// 
			beginGroupLabel.Location = new Point(260, 0);
			beginGroupLabel.Name = "beginGroupLabel";
			beginGroupLabel.Size = new Size(11, 15);
			beginGroupLabel.TabIndex = 9;
			beginGroupLabel.Text = "(";
			// 
			// advancedSearchTermPanel
			// 
			advancedSearchTermPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			advancedSearchTermPanel.AutoScroll = true;
			advancedSearchTermPanel.AutoScrollMargin = new Size(0, 20);
			advancedSearchTermPanel.Location = new Point(190, 20);
			advancedSearchTermPanel.Margin = new Padding(0);
			advancedSearchTermPanel.Name = "advancedSearchTermPanel";
			advancedSearchTermPanel.Size = new Size(512, 111);
			advancedSearchTermPanel.TabIndex = 0;
			// 
			// resetLabel
			// 
			resetLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			resetLabel.Location = new Point(322, 130);
			resetLabel.Name = "resetLabel";
			resetLabel.Size = new Size(97, 15);
			resetLabel.Style = LabelStyle.Link;
			resetLabel.TabIndex = 2;
			resetLabel.TabStop = true;
			resetLabel.Text = "Alle Felder leeren";
			resetLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(clearSearchTermsLabel_LinkClicked);
			// 
			// searchButton
			// 
			searchButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			searchButton.Location = new Point(627, 463);
			searchButton.Name = "searchButton";
			searchButton.Size = new Size(95, 23);
			searchButton.TabIndex = 3;
			searchButton.Text = "Suchen";
			searchButton.Click += new EventHandler(okButton_Click);
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add(searchButton);
			paddingPanel.Controls.Add(mainSplitContainer);
			paddingPanel.Cursor = Cursors.Default;
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point(0, 25);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new Size(742, 492);
			paddingPanel.TabIndex = 0;
			// 
			// mainSplitContainer
			// 
			mainSplitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mainSplitContainer.BackColor = Color.White;
			mainSplitContainer.FixedPanel = FixedPanel.Panel2;
			mainSplitContainer.IsSplitterFixed = true;
			mainSplitContainer.Location = new Point(20, 20);
			mainSplitContainer.Name = "mainSplitContainer";
			mainSplitContainer.Orientation = Orientation.Horizontal;
			mainSplitContainer.Panel1.Controls.Add(searchTypeTextEditor);
			mainSplitContainer.Panel1.Controls.Add(titleLabel);
			mainSplitContainer.Panel1.Controls.Add(transformerListControl);
			mainSplitContainer.Panel2.BackColor = Color.White;
			mainSplitContainer.Panel2.Controls.Add(searchTermTabControl);
			mainSplitContainer.Size = new Size(702, 440);
			mainSplitContainer.SplitterDistance = 291;
			mainSplitContainer.SplitterWidth = 1;
			mainSplitContainer.TabIndex = 14;
			// 
			// searchTypeTextEditor
			// 
			searchTypeTextEditor.AllowContextMenu = false;
			searchTypeTextEditor.AllowCopy = false;
			searchTypeTextEditor.AllowCut = false;
			searchTypeTextEditor.AllowPaste = false;
			searchTypeTextEditor.AllowUndo = false;
			searchTypeTextEditor.AllowZoom = false;
			searchTypeTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			searchTypeTextEditor.Cursor = Cursors.Hand;
			searchTypeTextEditor.EmulateLinkLabel = true;
			searchTypeTextEditor.ForeColor = Color.FromArgb(0, 102, 204);
			searchTypeTextEditor.Location = new Point(0, 28);
			searchTypeTextEditor.MaxLength = 53;
			searchTypeTextEditor.Name = "searchTypeTextEditor";
			searchTypeTextEditor.ReadOnly = true;
			searchTypeTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			searchTypeTextEditor.ShowFocusBorder = false;
			searchTypeTextEditor.ShowLeftIcon = true;
			searchTypeTextEditor.Size = new Size(172, 21);
			searchTypeTextEditor.TabIndex = 0;
			searchTypeTextEditor.Text = "zur erweiterten Recherche";
			searchTypeTextEditor.Click += new EventHandler(searchTypeTextEditor_Click);
			// 
			// titleLabel
			// 
			titleLabel.Location = new Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(144, 21);
			titleLabel.Style = LabelStyle.Title;
			titleLabel.TabIndex = 11;
			titleLabel.Text = "Einfache Recherche";
			// 
			// transformerListControl
			// 
			transformerListControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			transformerListControl.BackColor = Color.White;
			transformerListControl.BorderSides = Border3DSide.Bottom;
			transformerListControl.Location = new Point(196, 0);
			transformerListControl.Margin = new Padding(3, 3, 3, 5);
			transformerListControl.Name = "transformerListControl";
			transformerListControl.Size = new Size(506, 284);
			transformerListControl.TabIndex = 1;
			// 
			// searchTermTabControl
			// 
			searchTermTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			searchTermTabControl.Controls.Add(ultraTabSharedControlsPage1);
			searchTermTabControl.Controls.Add(advancedSearchTabPageControl);
			searchTermTabControl.Controls.Add(basicSearchTabPageControl);
			searchTermTabControl.Location = new Point(0, 0);
			searchTermTabControl.Margin = new Padding(5, 3, 10, 3);
			searchTermTabControl.Name = "searchTermTabControl";
			searchTermTabControl.SharedControlsPage = ultraTabSharedControlsPage1;
			searchTermTabControl.Size = new Size(702, 149);
			searchTermTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			searchTermTabControl.TabIndex = 0;
			basicSearchTab.Key = "BasicSearchTabControl";
			basicSearchTab.TabPage = basicSearchTabPageControl;
			basicSearchTab.Text = "BasicSearchTabControl";
			advancedSearchTab.Key = "AdvancedSearchTabControl";
			advancedSearchTab.TabPage = advancedSearchTabPageControl;
			advancedSearchTab.Text = "AdvancedSearchTabControl";
			searchTermTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { basicSearchTab, advancedSearchTab });
			searchTermTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(searchTermTabControl_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
			ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			ultraTabSharedControlsPage1.Size = new Size(702, 149);
			// 
			// helpBox
			// 
			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new Point(742, 25);
			helpBox.Name = "helpBox";
			helpBox.Size = new Size(200, 492);
			helpBox.TabIndex = 8;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Left
			// 
			_paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
			_paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			_paddingPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 25);
			_paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
			_paddingPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 492);
			_paddingPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
			// 
			// toolbarsManager
			// 
			toolbarsManager.DesignerFlags = 1;
			toolbarsManager.DockWithinContainer = paddingPanel;
			toolbarsManager.ShowFullMenusDelay = 500;
			standardToolbar.DockedColumn = 0;
			standardToolbar.DockedRow = 0;
			toolsToolbarTool.InstanceProps.IsFirstInGroup = true;
			standardToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { openSearchTermToolbarTool, saveSearchTermToolbarTool, toolsToolbarTool });
			standardToolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			standardToolbar.Text = "Standard";
			toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { standardToolbar });
			saveSearchTermAppearance.Image = Properties.Resources.Save;
			saveSearchTermTool.SharedPropsInternal.AppearancesSmall.Appearance = saveSearchTermAppearance;
			saveSearchTermTool.SharedPropsInternal.Caption = "SaveSearchTerm";
			selectAllTool.SharedPropsInternal.Caption = "SelectAll";
			selectAllTool.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
			deselectAllTool.SharedPropsInternal.Caption = "DeselectAll";
			deselectAllTool.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftA;
			showTransformerInformationTool.SharedPropsInternal.Caption = "ShowTransformerInformation";
			sortAscAppearance.Image = Properties.Resources.SortAscending;
			sortAscTool.SharedPropsInternal.AppearancesSmall.Appearance = sortAscAppearance;
			sortAscTool.SharedPropsInternal.Caption = "SortAsc";
			sortDescAppearance.Image = Properties.Resources.SortDescending;
			sortDescTool.SharedPropsInternal.AppearancesSmall.Appearance = sortDescAppearance;
			sortDescTool.SharedPropsInternal.Caption = "SortDesc";
			savedOnlineSearchTermListTool.SharedPropsInternal.Caption = "SavedOnlineSearchTermList";
			openSearchTermAppearance.Image = Properties.Resources.Open;
			openSearchTermTool.SharedPropsInternal.AppearancesSmall.Appearance = openSearchTermAppearance;
			openSearchTermTool.SharedPropsInternal.Caption = "OpenSearchTerm";
			customizeMenuTool.InstanceProps.IsFirstInGroup = true;
			openSearchTermTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { savedOnlineSearchTermListMenuTool, customizeMenuTool });
			saveAsSearchTermTool.SharedPropsInternal.Caption = "SaveAsSearchTerm";
			customizeTool.SharedPropsInternal.Caption = "CustomizeSavedOnlineImportDataExchangeProperties";
			toolsTool.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
			toolsAppearance.Image = Properties.Resources.Gear;
			toolsTool.SharedPropsInternal.AppearancesSmall.Appearance = toolsAppearance;
			toolsTool.SharedPropsInternal.Caption = "Tools";
			toolsTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
			sortAscMenuTool.InstanceProps.IsFirstInGroup = true;
			showTransformerInformationMenuTool.InstanceProps.IsFirstInGroup = true;
			toolsTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { selectAllMenuTool, deselectAllMenuTool, sortAscMenuTool, sortDescMenuTool, showTransformerInformationMenuTool });
			toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { saveSearchTermTool, selectAllTool, deselectAllTool, showTransformerInformationTool, sortAscTool, sortDescTool, savedOnlineSearchTermListTool, openSearchTermTool, saveAsSearchTermTool, customizeTool, toolsTool });
			// 
			// _OnlineSearchDialogEx_Toolbars_Dock_Area_Right
			// 
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.BackColor = Color.White;
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.Location = new Point(942, 25);
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.Name = "_OnlineSearchDialogEx_Toolbars_Dock_Area_Right";
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.Size = new Size(0, 492);
			_OnlineSearchDialogEx_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
			// 
			// _mainPanel_Toolbars_Dock_Area_Top
			// 
			_mainPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_mainPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_mainPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			_mainPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_mainPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
			_mainPanel_Toolbars_Dock_Area_Top.Name = "_mainPanel_Toolbars_Dock_Area_Top";
			_mainPanel_Toolbars_Dock_Area_Top.Size = new Size(942, 25);
			_mainPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Bottom
			// 
			_paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
			_paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			_paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 517);
			_paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
			_paddingPanel_Toolbars_Dock_Area_Bottom.Size = new Size(942, 0);
			_paddingPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
			// 
			// focusTimer
			// 
			focusTimer.Tick += new EventHandler(focusTimer_Tick);
			// 
			// OnlineSearchDialogEx
			// 
			AcceptButton = searchButton;
			ClientSize = new Size(942, 517);
			Controls.Add(paddingPanel);
			Controls.Add(helpBox);
			Controls.Add(_paddingPanel_Toolbars_Dock_Area_Left);
			Controls.Add(_OnlineSearchDialogEx_Toolbars_Dock_Area_Right);
			Controls.Add(_mainPanel_Toolbars_Dock_Area_Top);
			Controls.Add(_paddingPanel_Toolbars_Dock_Area_Bottom);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(950, 525);
			Name = "OnlineSearchDialogEx";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Suche in Online-Datenbanken";
			basicSearchTabPageControl.ResumeLayout(false);
			basicSearchTabPageControl.PerformLayout();
			advancedSearchTabPageControl.ResumeLayout(false);
			advancedSearchPanel.ResumeLayout(false);
			advancedSearchPanel.PerformLayout();
			paddingPanel.ResumeLayout(false);
			mainSplitContainer.Panel1.ResumeLayout(false);
			mainSplitContainer.Panel1.PerformLayout();
			mainSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)mainSplitContainer).EndInit();
			mainSplitContainer.ResumeLayout(false);
			((ISupportInitialize)searchTermTabControl).EndInit();
			searchTermTabControl.ResumeLayout(false);
			((ISupportInitialize)toolbarsManager).EndInit();
			ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		#region Internal Properties

		/// <summary>
		/// Returns the query built by Validate once the dialog ends with OK. It can be null if no
		/// query was ever built or loaded.
		/// </summary>
		internal DataExchangeProperty DataExchangeProperty
		{
			get
			{
				return _activeDataExchangeProperty;
			}
		}

		#endregion Internal Properties

		#region Private Methods

		/// <summary>
		/// Appends one advanced row below the last row and grows the lower split panel by the row's
		/// height. The method needs at least one existing row, because it reads Controls[0] and
		/// Last(); OnLoad guarantees this. It returns null when neither AnyField nor Title can be
		/// selected in the new row.
		/// </summary>
		private AdvancedOnlineSearchTermControl AddSearchTermControl()
		{
			try // we need this to make the anchor and calculation work correctly, see comments below
			{
				advancedSearchTermPanel.SuspendLayout(); // this waits with process the redraw until all subsequential code is finished

				var searchTermControl = new AdvancedOnlineSearchTermControl();
				advancedSearchTermPanel.Controls.Add(searchTermControl);
				// Scales the row by the application's auto-scale size, so it matches the rows
				// created in OnLoad.
				searchTermControl.Scale(Control2.AutoScaleSize);

				searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.AnyField);
				searchTermControl.SelectedSearchAttributeType = SearchAttributeType.AnyField;

				// Setting the selected type has no effect when that attribute is not in the
				// offered collection, so the code reads the selection back to check whether the
				// choice took.
				if (searchTermControl.SelectedSearchAttributeType != SearchAttributeType.AnyField)
				{ // Even the "Any" field is empty, we were not successfull
					searchTermControl.SelectedSearchAttributeType = SearchAttributeType.Title;

					if (searchTermControl.SelectedSearchAttributeType != SearchAttributeType.Title)
					{ // No Title is available either - this can't be...
						return null;
					}
				}

				// Moves the splitter up by one row height so the tab area gets taller. For
				// example, a distance of 291 with a row height of 21 becomes 270.
				mainSplitContainer.SplitterDistance = mainSplitContainer.SplitterDistance - searchTermControl.Height;

				searchTermControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				// Copies width and enabled state from the first row, so a new row is also disabled
				// when no attributes are available.
				searchTermControl.Width = advancedSearchTermPanel.Controls[0].Width;
				searchTermControl.Enabled = advancedSearchTermPanel.Controls[0].Enabled;

				int scrollPosition = advancedSearchTermPanel.AutoScrollPosition.Y;
				// The -1 overlaps the new row's top border with the previous row's bottom border
				// by one pixel, as in OnLoad.
				int controlPosition = _advancedSearchTermControlList.Last().Bottom - 1;

				// Working with auto scroll position 
				// http://www.vbforums.com/showthread.php?540734-strange-AutoScrollPosition-behavior-C
				controlPosition = controlPosition + scrollPosition; // add the autoscroll position so the new control is inside the visible area
				// AutoScrollPosition.Y is zero or negative. With a last bottom of 84 and the panel
				// scrolled by 30, controlPosition is 83 + (-30) = 53.
				searchTermControl.Location = new Point(0, controlPosition);

				_advancedSearchTermControlList.Add(searchTermControl);

				// The panel holds only rows, so this counts rows, including the five from OnLoad.
				// At ten rows the add link is hidden and disabled. Being disabled stops
				// UpdateSearchTypeLabel from showing it again.
				if (advancedSearchTermPanel.Controls.Count == 10)
				{
					addAdvancedSearchTermLabel.Visible = false;
					addAdvancedSearchTermLabel.Enabled = false;
				}

				UpdateSearchTypeLabel();
				return searchTermControl;
			}
			finally
			{
				advancedSearchTermPanel.ResumeLayout();	// here it process the redraw job			
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// Passes the scheme to the transformer list before the base form applies it.
			transformerListControl.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Fills a query from the visible form. Passing by ref lets a null field receive a new
		/// property with Id Guid.Empty; an existing property is reset in place and keeps its
		/// identity. The shown tab decides between simple and advanced terms. A control contributes
		/// terms only when its Validate returns true. Ids of the currently selected transformers
		/// are appended afterwards.
		/// </summary>
		private void CreateQuery(ref OnlineImportDataExchangeProperty dataExchangeProperty)
		{
			if (dataExchangeProperty == null)
			{
				dataExchangeProperty = new OnlineImportDataExchangeProperty();
				dataExchangeProperty.Id = Guid.Empty;
			}
			else
			{
				// Remove all search tersman from the dataExchangeProperty
				dataExchangeProperty.Reset();
			}

			// The advanced panel sits on the advanced tab page, so its Visible value reflects
			// which tab is shown.
			if (advancedSearchPanel.Visible)
			{
				dataExchangeProperty.IsSimpleSearch = false;
				
				foreach (var item in _advancedSearchTermControlList)
				{
					// only add search terms for which all fields are filled - all others are not requested to be added
					if (item.Validate())
					{
						dataExchangeProperty.SearchTerms.Add(item.SearchTerm);
					}
				}
			}
			else
			{
				dataExchangeProperty.IsSimpleSearch = true;
				
				// in simple search we can always add a search term to the query - validation ensures all fields are filled
				if (anyFieldBasicOnlineSearchTermControl.Validate())
				{
					dataExchangeProperty.SearchTerms.Add(anyFieldBasicOnlineSearchTermControl.SearchTerm);
				}
				if (authorBasicOnlineSearchTermControl.Validate())
				{
					dataExchangeProperty.SearchTerms.Add(authorBasicOnlineSearchTermControl.SearchTerm);
				}
				if (titleBasicOnlineSearchTermControl.Validate())
				{
					dataExchangeProperty.SearchTerms.Add(titleBasicOnlineSearchTermControl.SearchTerm);
				}
				if (dateBasicOnlineSearchTermControl.Validate())
				{
					// The date control can give several terms, so they are added as a range.
					// InitOnlineQuery later counts these terms to restore the date choice.
					dataExchangeProperty.SearchTerms.AddRange(dateBasicOnlineSearchTermControl.DateOfPublicationSearchTerms);
				}
			}

			// The query records transformers by Id only. InitOnlineQuery selects them again
			// through SelectTransformers.
			foreach (var item in transformerListControl.SelectedTransformers)
			{
				dataExchangeProperty.TransformerIdList.Add(item.Id);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches the selection handler that OnLoad attached, before the base disposes the
			// controls.
			if (components != null) components.Dispose();
			if (transformerListControl != null) ObserveTransformerList(false);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Replays a query into the form. A null query is ignored. Reset clears all text first.
		/// Transformers are selected and attributes recomputed before any term is assigned, so rows
		/// offer the right fields. Advanced terms go to rows by position; simple terms go to the
		/// basic field that matches their type. Any exception resets the form and is sent to
		/// telemetry, leaving empty fields.
		/// </summary>
		internal void InitOnlineQuery(OnlineImportDataExchangeProperty onlineQuery)
		{
			try
			{
				if (onlineQuery == null) return;

				Reset();

				// This must run before UpdateAvailableSearchAttributes, which reads the selected
				// transformers.
				transformerListControl.SelectTransformers(onlineQuery.TransformerIdList);
				UpdateAvailableSearchAttributes();

				int searchTermCounter = 0;
				int dateOfPublicationSearchTermCounter = 0;

				foreach (var searchTerm in onlineQuery.SearchTerms)
				{
					if (onlineQuery.IsSimpleSearch == false)
					{
						AdvancedOnlineSearchTermControl searchTermControl = null;
						// Reuses row i when it exists and adds a row otherwise. When
						// AddSearchTermControl returns null, the term is skipped, but the counter
						// still advances.
						if (_advancedSearchTermControlList.Count > searchTermCounter)
							searchTermControl = _advancedSearchTermControlList[searchTermCounter];
						else
							searchTermControl = AddSearchTermControl();

						if (searchTermControl != null)
							searchTermControl.SearchTerm = searchTerm;
					}
					else
					{
						switch (searchTerm.SearchAttributeType)
						{
							case SearchAttributeType.AnyField: anyFieldBasicOnlineSearchTermControl.Text = searchTerm.Text; break;
							case SearchAttributeType.Author: authorBasicOnlineSearchTermControl.Text = searchTerm.Text; break;
							case SearchAttributeType.Title: titleBasicOnlineSearchTermControl.Text = searchTerm.Text; break;
							case SearchAttributeType.DateOfPublication: dateOfPublicationSearchTermCounter += 1; break;
						}
					}

					searchTermCounter += 1;
				}

				// Simple queries fill no rows, so resetting from 0 clears every advanced row
				// below.
				if (onlineQuery.IsSimpleSearch)
					searchTermCounter = 0;

				// Remove all unused search term controls
				for (int i = searchTermCounter; i < _advancedSearchTermControlList.Count; i++)
				{
					_advancedSearchTermControlList[i].Reset();
				}

				// Adopt "BasicOnline.Date" (old key) to DateOfPublication
				if (dateOfPublicationSearchTermCounter == 1)
				{
					// Maps the number of date terms to the date choice: 1→1, 2→2, 3→3, 5→4, 10→5.
					// For example, a query with five date terms selects index 4. Any other count
					// keeps index 0, which Reset set.
					dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 1;
				}
				else if (dateOfPublicationSearchTermCounter == 2)
				{
					dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 2;
				}
				else if (dateOfPublicationSearchTermCounter == 3)
				{
					dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 3;
				}
				else if (dateOfPublicationSearchTermCounter == 5)
				{
					dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 4;
				}
				else if (dateOfPublicationSearchTermCounter == 10)
				{
					dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 5;
				}

				// Select tab page
				searchTermTabControl.SelectedTab = searchTermTabControl.Tabs[onlineQuery.IsSimpleSearch ? 0 : 1];

				// Changing SelectedTab above also fires SelectedTabChanged, which starts the focus
				// timer and refreshes the help. This call updates the link and title texts.
				UpdateSearchTypeLabel();
			}
			catch (Exception ex)
			{
				// Falls back to an empty form, so the dialog does not show a half-replayed query.
				Reset();
				ApplicationInsights.Telemetry.TrackException(ex);
			}
		}

		public override void Localize()
		{
			// Re-stacks the basic fields before the texts change.
			PolishScaling();

			LocalizationSupport.LocalizeControls(this,
				basicSearchTitleLabel,
				searchButton,
				searchFieldLabel,
				searchTextLabel,
				addAdvancedSearchTermLabel,
				resetLabel);

			// Advanced rows are created at run time, so each one is localized separately here.
			foreach (var control in _advancedSearchTermControlList)
				control.Localize();

			base.Localize();

			// The help text depends on the language, so it is rebuilt after base localization.
			UpdateHelp();

			helpBox.Localize();
		}

		/// <summary>
		/// true subscribes and false unsubscribes. OnLoad calls it with true once and Dispose with
		/// false. A second call with true would run the handler twice per selection.
		/// </summary>
		private void ObserveTransformerList(bool start)
		{
			if (start)
				transformerListControl.TransformerAfterSelect += transformerListControl_TransformerTreeAfterSelect;
			else
				transformerListControl.TransformerAfterSelect -= transformerListControl_TransformerTreeAfterSelect;
		}

		/// <summary>
		/// Dispatches toolbar commands by key. It is async void, so the caller does not wait.
		/// _isWorking stays true until every await in the switch has finished. After any handled
		/// case, base.PerformCommand runs as well. Exceptions from any case go to
		/// HandlePerformCommandException.
		/// </summary>
		protected async override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			_isWorking = true;

			try
			{
				switch (key)
				{
					case "ShowTransformerInformation":
						transformerListControl.ShowTransformerInformationDialog(this);
						break;

					case "CustomizeSavedOnlineImportDataExchangeProperties":
						ProjectShell.ShowDataExchangePropertyCustomizeDialog(this, TransformerType.OnlineImport);

						// If the customize dialog removed the active query from the saved list,
						// the dialog forgets it. SaveAs is then disabled, and Save asks for a new
						// name.
						if (_activeDataExchangeProperty != null && !ProjectShell.Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Contains(_activeDataExchangeProperty))
							_activeDataExchangeProperty = null;

						break;

					case "SaveSearchTerm":
						// Decided before CreateQuery, because CreateQuery replaces a null field
						// with a new property whose Id is Guid.Empty.
						bool showSaveAsDialog = _activeDataExchangeProperty == null || _activeDataExchangeProperty.Id == Guid.Empty;

						CreateQuery(ref _activeDataExchangeProperty);

						if (showSaveAsDialog)
						{
							DialogResult result;

							using (InputBox inputBox = new InputBox(this))
							{
								inputBox.Title = Strings.SaveOnlineQuery;

								// Returning false from this validator rejects the name and keeps
								// the input box open. Names are compared case-insensitively
								// against saved entries with a different Id. For example, entering
								// "Physics" when "physics" is already saved asks first; Yes
								// removes every entry with that name, and only then is the name
								// and, if needed, a new Guid assigned.
								result = inputBox.ShowDialog(this, new InputBoxValidateEventHandler(inputText =>
								{
									if (Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any(item => item.Id != _activeDataExchangeProperty.Id && item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase)))
									{
										string overwriteMessage = _activeDataExchangeProperty.TransformerType == TransformerType.OnlineImport
											? String.Format(Strings.DataExchangeProperty_Overwrite_OnlineImport, inputText)
											: String.Format(Strings.DataExchangeProperty_Overwrite_Export, inputText);

										if (MessageBox.Show(this, overwriteMessage, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
											Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.RemoveAll(item => item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase));
										else
											return false; // The user cancelled the overwrite and wants to change the name - we must not accept this input and should return false
									}

									_activeDataExchangeProperty.Name = inputText;
									if (_activeDataExchangeProperty.Id == Guid.Empty) _activeDataExchangeProperty.Id = Guid.NewGuid();

									return true;
								}), null);
							}

							// The named query is added to the saved settings and then replayed
							// into the form.
							if (result == DialogResult.OK)
							{
								_activeDataExchangeProperty.ProjectName = Project.Name;
								Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.Add(_activeDataExchangeProperty);

								InitOnlineQuery(_activeDataExchangeProperty); // reinit, so the query "name" is put into the combo box				
							}
						}
						else
						{
							// ---- Overwrite and save -----

							var existing = Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.FirstOrDefault(item => item.Id == _activeDataExchangeProperty.Id);
							// An entry with the same Id is swapped for the active object. When no
							// such entry is found, the list is left as it is.
							if (existing != null)
							{
								Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Remove(existing);
								Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Add(_activeDataExchangeProperty);							
							}						

							MessageBox.Show(this, String.Format(Strings.SaveOnlineQuerySuccessful, _activeDataExchangeProperty.Name), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);						
						}

						break;
					
					// Saves the current form under a new name as a clone of the active query. The
					// saved original keeps its own content.
					case "SaveAsSearchTerm":
						// Save as a new search term
						if (_activeDataExchangeProperty != null)
						{
							var dataExchangeProperty = _activeDataExchangeProperty.Clone() as OnlineImportDataExchangeProperty;
							CreateQuery(ref dataExchangeProperty);

							DialogResult result;

							using (InputBox inputBox = new InputBox(this))
							{
								inputBox.Title = Strings.SaveOnlineQuery;

								result = inputBox.ShowDialog(this, new InputBoxValidateEventHandler(inputText =>
								{
									if (Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any(item => item.Id != dataExchangeProperty.Id && item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase)))
									{
										string overwriteMessage = dataExchangeProperty.TransformerType == TransformerType.OnlineImport
											? String.Format(Strings.DataExchangeProperty_Overwrite_OnlineImport, inputText)
											: String.Format(Strings.DataExchangeProperty_Overwrite_Export, inputText);

										if (MessageBox.Show(this, overwriteMessage, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
											Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.RemoveAll(item => item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase));
										else
											return false; // The user cancelled the overwrite and wants to change the name - we must not accept this input and should return false
									}

									dataExchangeProperty.Name = inputText;
									if (dataExchangeProperty.Id == Guid.Empty) dataExchangeProperty.Id = Guid.NewGuid();

									return true;
								}), null);								
							}

							if (result == DialogResult.OK)
							{
								dataExchangeProperty.ProjectName = Project.Name;
								Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.Add(dataExchangeProperty);

								// From here on, the new copy is the query that Save overwrites.
								_activeDataExchangeProperty = dataExchangeProperty as OnlineImportDataExchangeProperty;
								InitOnlineQuery(_activeDataExchangeProperty); // reinit, so the query "name" is put into the combo box

								MessageBox.Show(this, String.Format(Strings.SaveOnlineQuerySuccessful, _activeDataExchangeProperty.Name), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}

						break;

					case "SavedOnlineSearchTermList":
						// The list item's Tag carries the saved query. A clone is edited so the
						// stored entry changes only on Save. The Id is copied explicitly so that
						// Save finds and replaces that entry.
						OnlineImportDataExchangeProperty query = ((Infragistics.Win.UltraWinToolbars.ListTool)tool).SelectedItem.Tag as OnlineImportDataExchangeProperty;
						_activeDataExchangeProperty = query.Clone() as OnlineImportDataExchangeProperty;
						_activeDataExchangeProperty.Id = query.Id;

						InitOnlineQuery(_activeDataExchangeProperty);
						break;

					case "SortDesc":
						await transformerListControl.PerformActionAsync(TransformerListAction.SortDesc);
						break;

					case "SortAsc":
						await transformerListControl.PerformActionAsync(TransformerListAction.SortAsc);
						break;

					case "SelectAll":
						// Select All acts on a focused text editor when there is one, otherwise on
						// the transformer list. Deselect All below uses the same rule.
						if (ControlUtility.GetActiveControlResolved(this) is TextEditor textEditor)
							textEditor.SelectAll();
						else
							await transformerListControl.PerformActionAsync(TransformerListAction.SelectAll);
						break;

					case "DeselectAll":
						if (ControlUtility.GetActiveControlResolved(this) is TextEditor textEditor2)
							textEditor2.DeselectAll();
						else
							await transformerListControl.PerformActionAsync(TransformerListAction.DeselectAll);
						break;

					case "TransformerAddTransformer":
						await transformerListControl.ShowAddTransformerDialogAsync();
						break;

					case "TransformerFindAuto":
						await transformerListControl.ShowFindAutoDialogAsync();
						break;

					default:
						// Unknown keys are passed to the handler with a null exception and then
						// still reach base.PerformCommand.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
			finally
			{
				// Runs only after every awaited action has completed, so UpdateHelp stays silent
				// for the whole command.
				_isWorking = false;
			}
		}

		/// <summary>
		/// Stacks the basic fields under the any-field control with a one-pixel overlap. With
		/// any-field at Y 28 and a height of 21, author goes to 48, title to 68 and date to 88,
		/// which matches the designer values.
		/// </summary>
		protected override void PolishScaling()
		{
			authorBasicOnlineSearchTermControl.Location = new Point(anyFieldBasicOnlineSearchTermControl.Location.X, anyFieldBasicOnlineSearchTermControl.Location.Y + anyFieldBasicOnlineSearchTermControl.Height - 1);
			titleBasicOnlineSearchTermControl.Location = new Point(anyFieldBasicOnlineSearchTermControl.Location.X, authorBasicOnlineSearchTermControl.Location.Y + authorBasicOnlineSearchTermControl.Height - 1);
			dateBasicOnlineSearchTermControl.Location = new Point(anyFieldBasicOnlineSearchTermControl.Location.X, titleBasicOnlineSearchTermControl.Location.Y + titleBasicOnlineSearchTermControl.Height - 1);

			base.PolishScaling();
		}

		/// <summary>
		/// Clears texts, date choice and group flags. It leaves transformer selection, row count
		/// and each row's attribute choice unchanged.
		/// </summary>
		private void Reset()
		{
			anyFieldBasicOnlineSearchTermControl.Text = string.Empty;
			authorBasicOnlineSearchTermControl.Text = string.Empty;
			titleBasicOnlineSearchTermControl.Text = string.Empty;
			dateBasicOnlineSearchTermControl.SelectdeDateOfPublicationIndex = 0;

			_advancedSearchTermControlList.ForEach(item =>
			{
				item.Text = string.Empty;
				item.BeginGroup = false;
				item.EndGroup = false;
			});
		}

		internal void RefreshInternal()
		{
			// Reloads the list with online favorites. Per the comment in OnLoad, this fires the
			// selection handler.
			transformerListControl.Initialize(TransformerFavoriteType.Online);
			UpdateAvailableSearchAttributes();

			// Replays the active query so the form matches the refreshed transformer list.
			if (_activeDataExchangeProperty != null)
				InitOnlineQuery(_activeDataExchangeProperty);
		}

		/// <summary>
		/// Builds the attribute set from the selected transformers and updates the controls that
		/// depend on it. Transformers lacking query settings are logged and left out. The date
		/// field is enabled only when DateOfPublication is offered. With no attributes at all,
		/// every row is disabled; otherwise each row is enabled and given a default field by its
		/// position.
		/// </summary>
		private void UpdateAvailableSearchAttributes()
		{
			var searchAttributesList = new List<SearchAttributeCollection>();

			foreach (var transformer in transformerListControl.SelectedTransformers)
			{
				if (transformer.OnlineImportSettings != null && transformer.OnlineImportSettings.QuerySettings != null && transformer.OnlineImportSettings.QuerySettings.SearchAttributes != null)
					searchAttributesList.Add(transformer.OnlineImportSettings.QuerySettings.SearchAttributes);
				else
					ApplicationInsights.Telemetry.TrackTrace("OnlineImportSettings.QuerySettings.SearchAttributes is null!");
			}

			_availableSearchAttributes = SearchAttributeCollection.GetAvailableSearchAttributes(searchAttributesList);

			if (_availableSearchAttributes.Contains(SearchAttributeType.DateOfPublication) == false)
			{
				dateBasicOnlineSearchTermControl.Enabled = false;
			}
			else
			{
				dateBasicOnlineSearchTermControl.Enabled = true; 
			}

			int i = 0;
			if (_availableSearchAttributes.Count > 0)
			{
				_advancedSearchTermControlList.ForEach(item =>
				{
					item.Enabled = true;
				});
				
				foreach (var searchTermControl in _advancedSearchTermControlList)
				{
					// This check comes first. With two available attributes, row 2 gets the type
					// of the entry looked up with SearchAttributeType.None instead of Title.
					if (i >= _availableSearchAttributes.Count)
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, _availableSearchAttributes[SearchAttributeType.None].SearchAttributeType);
					}
					else if (i == 0)
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.AnyField);
					}
					else if (i == 1)
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.Author);
					}
					else if (i == 2)
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.Title);
					}
					else if (i == 3 && _availableSearchAttributes.Contains(SearchAttributeType.DateOfPublication))
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.DateOfPublication);
					}
					else if (i == 4 && _availableSearchAttributes.Contains(SearchAttributeType.LibraryCatalogNumber))
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.LibraryCatalogNumber);
					}
					else
					{
						searchTermControl.InitSearchAttributes(_availableSearchAttributes, SearchAttributeType.AnyField);
					}

					i++;
				}
			}
			else
			{
				_advancedSearchTermControlList.ForEach(item =>
				{
					item.Enabled = false;
				});
			}
		}

		/// <summary>
		/// Search and Save become enabled only when a transformer is selected and at least one term
		/// validates. In basic mode, only any field, author and title count, so a date choice alone
		/// leaves both disabled.
		/// </summary>
		protected override void UpdateGui()
		{
			bool enabled = transformerListControl.SelectedTransformers.Count > 0;

			bool hasValue = false;
			if (enabled)
			{
				if (advancedSearchPanel.Visible)
				{
					foreach (var control in advancedSearchTermPanel.Controls)
					{
						// at least one searchterm must have a value and the transformer a selection
						if (control is AdvancedOnlineSearchTermControl && ((AdvancedOnlineSearchTermControl)control).Validate())
						{
							hasValue = true;
							break;
						}
					}
				}
				else
				{
					hasValue = authorBasicOnlineSearchTermControl.Validate() || anyFieldBasicOnlineSearchTermControl.Validate() || titleBasicOnlineSearchTermControl.Validate();
				}
			}

			// Open is enabled when any saved property is an online import query.
			toolbarsManager.Tools["OpenSearchTerm"].SharedProps.Enabled = ProjectShell.Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any(item => item is OnlineImportDataExchangeProperty);

			toolbarsManager.Tools["SaveSearchTerm"].SharedProps.Enabled = hasValue;
			// Save As needs an active query to copy.
			toolbarsManager.Tools["SaveAsSearchTerm"].SharedProps.Enabled = _activeDataExchangeProperty != null;

			searchButton.Enabled = hasValue;

			transformerListControl.UpdateGui();
			base.UpdateGui();
		}

		/// <summary>
		/// Shows the start help while no transformer is selected. Otherwise it shows help built
		/// from the selected transformers and whether the basic tab (index 0) is shown. Layout is
		/// suspended for the change, then the help box is refreshed.
		/// </summary>
		private void UpdateHelp()
		{
			if (_isWorking)
				return;

			helpBox.SuspendLayout();

			if (transformerListControl.SelectedTransformers.Any() == false) helpBox.ShowHelp(HelpContext.InitialOnlineSearchHelp);
			else
			{
				helpBox.ShowHelp(HelpContext.None);
				helpBox.SetHelpText(TransformerHelpContext.CreateOnlineTransformerListHelpContext(transformerListControl.SelectedTransformers, searchTermTabControl.SelectedTab.Index == 0));
			}

			helpBox.Cursor = Cursors.Default;
			helpBox.ResumeLayout();
			helpBox.Refresh();
		}

		/// <summary>
		/// The link offers the mode that is not shown, while the title names the shown mode. The
		/// add link's visibility is changed only while it is enabled, so it stays hidden once ten
		/// rows exist.
		/// </summary>
		private void UpdateSearchTypeLabel()
		{
			searchTypeTextEditor.Text = searchTermTabControl.SelectedTab.Index == 0 ? ControlTexts.OnlineSearchDialogEx_ShowAdvancedSearch : ControlTexts.OnlineSearchDialogEx_ShowBasicSearch;
			titleLabel.Text = searchTermTabControl.SelectedTab.Index == 1 ? ControlTexts.OnlineSearchDialogEx_AdvancedSearch : ControlTexts.OnlineSearchDialogEx_BasicSearch;

			if (addAdvancedSearchTermLabel.Enabled) addAdvancedSearchTermLabel.Visible = searchTermTabControl.SelectedTab.Index == 1;
			resetLabel.Visible = searchTermTabControl.SelectedTab.Index == 1;

			_selectedTab = searchTermTabControl.SelectedTab.Index;
		}

		/// <summary>
		/// Runs before the dialog closes with OK. Each selected transformer with restricted access
		/// and no stored credentials gets a credential dialog, and cancelling it returns false.
		/// With no transformer selected it also returns false. Otherwise it builds the active query
		/// and, in simple mode, stores the three text fields in their history.
		/// </summary>
		public bool Validate()
		{
			// only continue if at least one transformer is selected
			foreach (var transformer in transformerListControl.SelectedTransformers)
			{
				if (transformer.OnlineImportSettings != null && transformer.OnlineImportSettings.HasRestrictedAccess)
				{
					if (!Project.Engine.Settings.DataExchange.OnlineRequestCredentials.Contains(transformer))
					{
						using (var searchCredentialsDialog = new OnlineSearchCredentialDialog(transformer))
						{
							searchCredentialsDialog.ColorScheme = ColorScheme;
							if (searchCredentialsDialog.ShowDialog(this) != DialogResult.OK)
								return false;
						}
					}
				}
			}

			if (transformerListControl.SelectedTransformers.Any() == false)
				return false;

			CreateQuery(ref _activeDataExchangeProperty);

			if (_activeDataExchangeProperty.IsSimpleSearch)
			{	
				// Stores the entered texts in the history that InitHistory loaded in OnLoad.
				authorBasicOnlineSearchTermControl.ApplyHistory();
				titleBasicOnlineSearchTermControl.ApplyHistory();
				anyFieldBasicOnlineSearchTermControl.ApplyHistory();
			}

			return true;
		}

		#endregion Private Methods

		# region Events

		private void addAdvancedSearchTermLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// A null result from AddSearchTermControl is ignored here.
			AddSearchTermControl();
		}

		/// <summary>
		/// Draws the date hint in pieces because its middle part is an image and a link. First the
		/// static text is drawn black at x = 0. Next the arrow image is placed after it, shifted by
		/// the width of "." minus 5 scaled pixels. Then the link text is drawn blue, followed by
		/// ")". All widths come from MeasureString with Environment.DefaultFont.
		/// </summary>
		private void advancedDateTimeInfoLabel_Paint(object sender, PaintEventArgs e)
		{
			SizeF orSize = e.Graphics.MeasureString(".", Environment.DefaultFont);

			// Draw First static text
			SizeF info1Size = e.Graphics.MeasureString(Strings.AdvancedDateSearchLabel_1, Environment.DefaultFont);
			e.Graphics.DrawString(Strings.AdvancedDateSearchLabel_1, Environment.DefaultFont, KnownBrushes.FontBlack, 0, 0);

			// Draw "Image -
			Point imagePosition = new Point(
				(int)info1Size.Width + (int)orSize.Width - Control2.ScaleX(5),
				0);
			Size imageSize = new Size(
				Control2.ScaleX(Properties.Resources.ArrowHyperlink.Width),
				Control2.ScaleY(Properties.Resources.ArrowHyperlink.Height));

			e.Graphics.DrawImage(Properties.Resources.ArrowHyperlink, new Rectangle(imagePosition, imageSize));


			// Draw last static text and "Advanced Search"
			SizeF info2Size = e.Graphics.MeasureString(Strings.AdvancedDateSearchLabel_2, Environment.DefaultFont);
			SizeF info3Size = e.Graphics.MeasureString(Strings.AdvancedDateSearchLabel_3, Environment.DefaultFont);

			e.Graphics.DrawString(Strings.AdvancedDateSearchLabel_3, 
				Environment.DefaultFont, 
				KnownBrushes.LinkBlue, 
				info1Size.Width + imageSize.Width + orSize.Width - Control2.ScaleX(5), 0);

			e.Graphics.DrawString(")", Environment.DefaultFont, KnownBrushes.FontBlack,
				info1Size.Width + imageSize.Width + orSize.Width - Control2.ScaleX(10) + info3Size.Width, 0);

			// The hit area starts at the end of the first text and is as wide as the second text
			// plus the image, with a height of 16 scaled pixels. MouseMove and Click test only its
			// X range.
			_advancedDateSearchLinkRect = new Rectangle((int)info1Size.Width, 0, (int)info2Size.Width + imageSize.Width, Control2.ScaleY(16));
		}

		private void advancedDateTimeInfoLabel_MouseMove(object sender, MouseEventArgs e)
		{
			Point position = advancedDateTimeInfoLabel.PointToClient(MousePosition);
			if ((position.X >= _advancedDateSearchLinkRect.X) && 
				(position.X <= (_advancedDateSearchLinkRect.X + _advancedDateSearchLinkRect.Width)))
			{
				// Sets the form's cursor, not the label's, so it changes while the pointer moves
				// over the label's link part.
				Cursor = KnownCursors.Hand;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}

		private void advancedDateTimeInfoLabel_Click(object sender, EventArgs e)
		{
			Point position = advancedDateTimeInfoLabel.PointToClient(MousePosition);
			if ((position.X >= _advancedDateSearchLinkRect.X) &&
				(position.X <= (_advancedDateSearchLinkRect.X + _advancedDateSearchLinkRect.Width)))
			{
				// A click inside the link area toggles the mode exactly as the mode link does.
				searchTypeTextEditor_Click(null, EventArgs.Empty);
			}
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void clearSearchTermsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The cast in this loop requires every child of the panel to be an advanced row.
			foreach (AdvancedOnlineSearchTermControl searchTermControl in advancedSearchTermPanel.Controls)
			{
				searchTermControl.Reset();
			}
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			// Stops at once, so focus moves only once per start.
			focusTimer.Stop();
			switch (searchTermTabControl.SelectedTab.Index)
			{
				case 0:
					if (anyFieldBasicOnlineSearchTermControl.Enabled) anyFieldBasicOnlineSearchTermControl.Select();
					break;
				case 1:
					// Finds the panel by the Name the designer set and focuses its first row.
					advancedSearchPanel.Controls["advancedSearchTermPanel"].Controls[0].Select();
					break;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Closes with OK only when Validate succeeded. The caller then reads
			// DataExchangeProperty.
			if (Validate())
			{
				Hide(); 
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void searchTermTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			// Help depends on the shown tab, so it is rebuilt here. Focus follows when the timer
			// ticks.
			focusTimer.Start();
			UpdateHelp();
		}

		private void searchTypeTextEditor_Click(object sender, EventArgs e)
		{
			// Toggles between index 0 and 1. The date hint also calls this, with a null sender.
			searchTermTabControl.SelectedTab = searchTermTabControl.Tabs[searchTermTabControl.SelectedTab.Index == 0 ? 1 : 0];
			UpdateSearchTypeLabel();
		}

		private void transformerListControl_TransformerTreeAfterSelect(object sender, TransformerSelectEventArgs e)
		{
			UpdateHelp();

			// Only the three text fields are set here; the date field's state is set by
			// UpdateAvailableSearchAttributes below.
			anyFieldBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;
			titleBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;
			authorBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;

			UpdateAvailableSearchAttributes();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Saving is started without being awaited, so closing continues at once.
			Program.Engine.Settings.SaveAsync();
			base.OnClosing(e);
		}

		/// <summary>
		/// Sets up the dialog. It creates five advanced rows of equal width, each placed at the
		/// previous row's bottom minus one pixel. It sizes the splitter to fit them and restores
		/// the last tab. It shifts the basic fields up, subscribes to selection and refreshes the
		/// transformer list. Last it positions the title and link, enables the text fields, loads
		/// their history and starts the focus timer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			mainSplitContainer.Cursor = KnownCursors.HSplit;
			mainSplitContainer.Panel1.Cursor = Cursors.Default;
			mainSplitContainer.Panel2.Cursor = Cursors.Default;
			searchTypeTextEditor.Cursor = KnownCursors.Hand;

			base.OnLoad(e);

			anyFieldBasicOnlineSearchTermControl.ShowDisableText = true;

			// Prepare the search terms panel
			// Add the first advanced search term line

			var searchTermControl1 = new AdvancedOnlineSearchTermControl();
			advancedSearchTermPanel.Controls.Add(searchTermControl1);
			searchTermControl1.Scale(Control2.AutoScaleSize);
			searchTermControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchTermControl1.Width = advancedSearchTermPanel.Width;
			searchTermControl1.Location = new Point(0, 0);
			// The first row hides its operator, since no row comes before it.
			searchTermControl1.ShowOperator = false;
			searchTermControl1.ShowDisableText = true;

			_advancedSearchTermControlList.Add(searchTermControl1);

			// Add the second advanced search term line
			searchTermControl1 = new AdvancedOnlineSearchTermControl();
			advancedSearchTermPanel.Controls.Add(searchTermControl1);
			searchTermControl1.Scale(Control2.AutoScaleSize);
			searchTermControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchTermControl1.Width = advancedSearchTermPanel.Width;
			searchTermControl1.Location = new Point(0, _advancedSearchTermControlList.Last().Bottom - 1);

			_advancedSearchTermControlList.Add(searchTermControl1);

			// Add the third advanced search term line
			searchTermControl1 = new AdvancedOnlineSearchTermControl();
			advancedSearchTermPanel.Controls.Add(searchTermControl1);
			searchTermControl1.Scale(Control2.AutoScaleSize);
			searchTermControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchTermControl1.Width = advancedSearchTermPanel.Width;
			searchTermControl1.Location = new Point(0, _advancedSearchTermControlList.Last().Bottom - 1);

			_advancedSearchTermControlList.Add(searchTermControl1);

			// Add the fourth advanced search term line
			searchTermControl1 = new AdvancedOnlineSearchTermControl();
			advancedSearchTermPanel.Controls.Add(searchTermControl1);
			searchTermControl1.Scale(Control2.AutoScaleSize);
			searchTermControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchTermControl1.Width = advancedSearchTermPanel.Width;
			searchTermControl1.Location = new Point(0, _advancedSearchTermControlList.Last().Bottom - 1);

			_advancedSearchTermControlList.Add(searchTermControl1);

			// Add the fifth advanced search term line
			searchTermControl1 = new AdvancedOnlineSearchTermControl();
			advancedSearchTermPanel.Controls.Add(searchTermControl1);
			searchTermControl1.Scale(Control2.AutoScaleSize);
			searchTermControl1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchTermControl1.Width = advancedSearchTermPanel.Width;
			searchTermControl1.Location = new Point(0, _advancedSearchTermControlList.Last().Bottom - 1);

			_advancedSearchTermControlList.Add(searchTermControl1);

			// Puts row index 1 on top in the panel's z-order, so where it overlaps rows 0 and 2 by
			// one pixel it is drawn over them.
			_advancedSearchTermControlList[1].BringToFront();

			// With rows 21 pixels high, the bottoms are 21, 41, 61, 81 and 101. In a 492-pixel
			// parent at 100% scaling, the distance becomes 492 - 110 - 101 = 281.
			mainSplitContainer.SplitterDistance = mainSplitContainer.Parent.Height -
			Control2.ScaleY(110) - _advancedSearchTermControlList.Last().Bottom;

			// Select search mode
			searchTermTabControl.SelectedTab = searchTermTabControl.Tabs[_selectedTab];

			// Update search mode display
			UpdateSearchTypeLabel();

			// Scale search panel for basic search
			basicSearchTitleLabel.Location = new Point(basicSearchTitleLabel.Location.X, basicSearchTitleLabel.Location.Y - Control2.ScaleY(5));
			titleBasicOnlineSearchTermControl.Location = new Point(titleBasicOnlineSearchTermControl.Location.X, titleBasicOnlineSearchTermControl.Location.Y - Control2.ScaleY(10));
			dateBasicOnlineSearchTermControl.Location = new Point(dateBasicOnlineSearchTermControl.Location.X, dateBasicOnlineSearchTermControl.Location.Y - Control2.ScaleY(10));
			authorBasicOnlineSearchTermControl.Location = new Point(authorBasicOnlineSearchTermControl.Location.X, authorBasicOnlineSearchTermControl.Location.Y - Control2.ScaleY(10));
			anyFieldBasicOnlineSearchTermControl.Location = new Point(anyFieldBasicOnlineSearchTermControl.Location.X, anyFieldBasicOnlineSearchTermControl.Location.Y - Control2.ScaleY(10));

			// Subscribing before RefreshInternal lets the selection it triggers reach the handler.
			ObserveTransformerList(true);
			
			// initialize transformer list control - this will implicit trigger OnsearchAfterSelect
			RefreshInternal();

			// Update search mode display
			UpdateSearchTypeLabel();

			// Scale titletext label height
			titleLabel.Location = new Point(0, (transformerListControl.ToolbarsManagerHeight - titleLabel.Height) / 2);
			// The title is centred vertically on the list's toolbar height; with a height of 25
			// and a label of 21, Y is 2. The mode link lines up with the list's first node.
			searchTypeTextEditor.Location = new Point(0, transformerListControl.FirstNodePoint.Y);

			// Scale link text
			searchTypeTextEditor.LeftIcon = Properties.Resources.ArrowHyperlink;
			searchTypeTextEditor.ForeColor = KnownColors.LinkBlue;

			// The text fields start disabled when the refresh left no transformer selected.
			anyFieldBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;
			titleBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;
			authorBasicOnlineSearchTermControl.Enabled = transformerListControl.SelectedTransformers.Count > 0;

			anyFieldBasicOnlineSearchTermControl.InitHistory();
			titleBasicOnlineSearchTermControl.InitHistory();
			authorBasicOnlineSearchTermControl.InitHistory();

			// Focus is set on a later tick, after loading has finished.
			focusTimer.Start();

			UpdateHelp();
		}

		protected override void OnUserSettingsChanged(SettingsEventArgs e)
		{
			base.OnUserSettingsChanged(e);

			// Only a UI culture change needs new texts, a repaint of the date hint and new mode
			// labels.
			if (e.Name == "UICulture")
			{
				Localize();
				Invalidate(_advancedDateSearchLinkRect);

				UpdateSearchTypeLabel();
				Refresh();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape closes the dialog without setting DialogResult to OK and marks the key
				// handled. Other keys go to the base.
				e.Handled = true;
				Close();
			}
			else base.OnKeyDown(e);
		}

		#endregion Events
	}
}
