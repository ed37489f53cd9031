namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
	{
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewControl));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			this.browserBookmarksTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.epubTocButton = new ZenlaNia.Controls.ImageButton();
			this.browserBookmarksTreeView = new ZenlaNia.Controls.Tree();
			this.browserSearchTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.browserSearchTextBox = new System.Windows.Forms.TextBox();
			this.browserSearchPreviousButton = new ZenlaNia.Controls.MenuButton3();
			this.browserSearchNextButton = new ZenlaNia.Controls.MenuButton3();
			this.browserSearchResultsLabel = new ZenlaNia.Controls.Label();
			this.browserSearchResultsListBox = new System.Windows.Forms.ListBox();
			this.browserTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.browserSplitContainer = new System.Windows.Forms.SplitContainer();
			this.browserNavigationTabControl = new ZenlaNia.Controls.TabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.browserSaveLocalCopyAsPdfProgressBar = new System.Windows.Forms.ProgressBar();
			this.fileNotFoundTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.fileNotFoundEditLocationLabel = new ZenlaNia.Controls.Label();
			this.fileNotFoundInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.fileNotFoundPictureBox = new System.Windows.Forms.PictureBox();
			this.fileNotFoundDeleteLocationLabel = new ZenlaNia.Controls.Label();
			this.knowledgeItemsTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.knowledgeOrganizerKnowledgeItemsTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.knowledgeOrganizerReferencesTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.locationHasInvalidAddressTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.locationHasInvalidAddressDeleteLocationLabel = new ZenlaNia.Controls.Label();
			this.locationHasInvalidAddressEditLocationLabel = new ZenlaNia.Controls.Label();
			this.locationHasInvalidAddressInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.locationHasInvalidAddressPictureBox = new System.Windows.Forms.PictureBox();
			this.pdfWpfTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pdfWpfElementHost = new System.Windows.Forms.Integration.ElementHost();
			this.referenceContentTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.referenceCoverTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.referenceHasNoLocationsTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.referenceHasNoLocationsRemoteUriAddPictureBox = new System.Windows.Forms.PictureBox();
			this.referenceHasNoLocationsLocalFileAddPictureBox = new System.Windows.Forms.PictureBox();
			this.newLocationRemoteUriLabel = new ZenlaNia.Controls.Label();
			this.newLocationFileUriLabel = new ZenlaNia.Controls.Label();
			this.referenceHasNoLocationsTitleLabel = new ZenlaNia.Controls.Label();
			this.referenceQuotationsTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.referenceQuotationsInfoLabel = new ZenlaNia.Controls.Label();
			this.windowsPreviewTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.windowsPreviewSkipEntryPageLabel = new ZenlaNia.Controls.Label();
			this.windowsPreviewInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.windowsPreviewPictureBox = new System.Windows.Forms.PictureBox();
			this.windowsPreviewShowLabel = new ZenlaNia.Controls.Label();
			this.fileEntryPageTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.fileEntryPageInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.showFilePictureBox = new System.Windows.Forms.PictureBox();
			this.fileEntryPageSkipEntryPageLabel = new ZenlaNia.Controls.Label();
			this.fileEntryPageShowLabel = new ZenlaNia.Controls.Label();
			this.imageViewerTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.imageViewerSkipEntryPageLabel = new ZenlaNia.Controls.Label();
			this.imageViewerInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.imageViewerPictureBox = new System.Windows.Forms.PictureBox();
			this.imageViewerShowLabel = new ZenlaNia.Controls.Label();
			this.fileTypeNotSupportedTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.fileTypeNotSupportedInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.fileTypeNotSupportedPictureBox = new System.Windows.Forms.PictureBox();
			this.fileTypeNotSupportedOpenLabel = new ZenlaNia.Controls.Label();
			this.downloadTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cancelDownloadButton = new ZenlaNia.Controls.MenuButton3();
			this.downloadInfoTextEditor = new ZenlaNia.Controls.TextEditor();
			this.downloadStatusLabel = new ZenlaNia.Controls.Label();
			this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
			this.mediaPlayerTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.mediaPlayerSkipEntryPageLabel = new ZenlaNia.Controls.Label();
			this.mediaPlayerInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.mediaPlayerPictureBox = new System.Windows.Forms.PictureBox();
			this.mediaPlayerStartLabel = new ZenlaNia.Controls.Label();
			this.errorTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.errorTitleLabel = new ZenlaNia.Controls.Label();
			this.errorInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.errorPictureBox = new System.Windows.Forms.PictureBox();
			this.noPreviewTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.noPreviewTitleLabel = new ZenlaNia.Controls.Label();
			this.notesTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.knowledgeItemHasNoFileTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.knowledgeItemHasNoFileAddPictureBox = new System.Windows.Forms.PictureBox();
			this.knowledgeItemHasNoFileAddLabel = new ZenlaNia.Controls.Label();
			this.knowledgeItemHasNoFileTitleLabel = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudAttachmendDownloadPictureBox = new System.Windows.Forms.PictureBox();
			this.cloudDownloadInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudDownloadProgressBar = new System.Windows.Forms.ProgressBar();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudAttachmentUploadPictureBox = new System.Windows.Forms.PictureBox();
			this.cloudUploadInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudUploadProgressBar = new System.Windows.Forms.ProgressBar();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudAttachmentProcessedInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudAttachmentProcessedPictureBox = new System.Windows.Forms.PictureBox();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudAttachmentErrorTryAgain = new ZenlaNia.Controls.Label();
			this.cloudAttachmentErrorEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudAttachmentErrorPictureBox = new System.Windows.Forms.PictureBox();
			this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.textEditorAttaching = new ZenlaNia.Controls.TextEditor();
			this.progressBarAttaching = new System.Windows.Forms.ProgressBar();
			this.referenceAffiliationTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudAttachmentOfflineLabel = new ZenlaNia.Controls.TextEditor();
			this.cloudAttachmentOfflinePictureBox = new System.Windows.Forms.PictureBox();
			this.searchButton = new ZenlaNia.Controls.MenuButton3();
			this.pdfPageUpButton = new ZenlaNia.Controls.MenuButton3();
			this.pdfPageDownButton = new ZenlaNia.Controls.MenuButton3();
			this.pdfPageNumberEditor = new ZenlaNia.Controls.TextEditor();
			this.progressBar = new ZenlaNia.Controls.DotNetProgressBarWithColor();
			this.fitWidthButton = new ZenlaNia.Controls.MenuButton3();
			this.fitHeightButton = new ZenlaNia.Controls.MenuButton3();
			this.zoomOutButton = new ZenlaNia.Controls.MenuButton3();
			this.zoomValuePanel = new System.Windows.Forms.Panel();
			this._zoomValuePanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.zoomToolbar = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._zoomValuePanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._zoomValuePanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.zoomInButton = new ZenlaNia.Controls.MenuButton3();
			this.browserSaveLocalCopyAsPdfWaitBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.sharedTabControlPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.browserBookmarksTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.browserBookmarksTreeView)).BeginInit();
			this.browserSearchTabPage.SuspendLayout();
			this.browserTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.browserSplitContainer)).BeginInit();
			this.browserSplitContainer.Panel1.SuspendLayout();
			this.browserSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.browserNavigationTabControl)).BeginInit();
			this.browserNavigationTabControl.SuspendLayout();
			this.fileNotFoundTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileNotFoundPictureBox)).BeginInit();
			this.locationHasInvalidAddressTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.locationHasInvalidAddressPictureBox)).BeginInit();
			this.pdfWpfTabControlPage.SuspendLayout();
			this.referenceHasNoLocationsTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceHasNoLocationsRemoteUriAddPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceHasNoLocationsLocalFileAddPictureBox)).BeginInit();
			this.referenceQuotationsTabControlPage.SuspendLayout();
			this.windowsPreviewTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.windowsPreviewPictureBox)).BeginInit();
			this.fileEntryPageTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.showFilePictureBox)).BeginInit();
			this.imageViewerTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageViewerPictureBox)).BeginInit();
			this.fileTypeNotSupportedTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileTypeNotSupportedPictureBox)).BeginInit();
			this.downloadTabControlPage.SuspendLayout();
			this.mediaPlayerTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayerPictureBox)).BeginInit();
			this.errorTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).BeginInit();
			this.noPreviewTabControlPage.SuspendLayout();
			this.knowledgeItemHasNoFileTabControlPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.knowledgeItemHasNoFileAddPictureBox)).BeginInit();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudAttachmendDownloadPictureBox)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudAttachmentUploadPictureBox)).BeginInit();
			this.ultraTabPageControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudAttachmentProcessedPictureBox)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudAttachmentErrorPictureBox)).BeginInit();
			this.ultraTabPageControl5.SuspendLayout();
			this.ultraTabPageControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudAttachmentOfflinePictureBox)).BeginInit();
			this.zoomValuePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.zoomToolbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
			this.statusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// browserBookmarksTabPage
			// 
			this.browserBookmarksTabPage.Controls.Add(this.epubTocButton);
			this.browserBookmarksTabPage.Controls.Add(this.browserBookmarksTreeView);
			this.browserBookmarksTabPage.Location = new System.Drawing.Point(1, 52);
			this.browserBookmarksTabPage.Name = "browserBookmarksTabPage";
			this.browserBookmarksTabPage.Padding = new System.Windows.Forms.Padding(5, 40, 5, 5);
			this.browserBookmarksTabPage.Size = new System.Drawing.Size(194, 39);
			// 
			// epubTocButton
			// 
			this.epubTocButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.Image = resources.GetObject("appearance1.Image");
			this.epubTocButton.Appearance = appearance1;
			this.epubTocButton.Location = new System.Drawing.Point(165, 5);
			this.epubTocButton.Margin = new System.Windows.Forms.Padding(0);
			this.epubTocButton.Name = "epubTocButton";
			this.epubTocButton.Size = new System.Drawing.Size(24, 24);
			this.epubTocButton.TabIndex = 0;
			this.epubTocButton.Click += new System.EventHandler(this.epubTocButton_Click);
			// 
			// browserBookmarksTreeView
			// 
			this.browserBookmarksTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browserBookmarksTreeView.ExpansionIndicatorImageCollapsed = ((System.Drawing.Image)(resources.GetObject("browserBookmarksTreeView.ExpansionIndicatorImageCollapsed")));
			this.browserBookmarksTreeView.ExpansionIndicatorImageCollapsedHotTracked = ((System.Drawing.Image)(resources.GetObject("browserBookmarksTreeView.ExpansionIndicatorImageCollapsedHotTracked")));
			this.browserBookmarksTreeView.ExpansionIndicatorImageExpanded = ((System.Drawing.Image)(resources.GetObject("browserBookmarksTreeView.ExpansionIndicatorImageExpanded")));
			this.browserBookmarksTreeView.ExpansionIndicatorImageExpandedHotTracked = ((System.Drawing.Image)(resources.GetObject("browserBookmarksTreeView.ExpansionIndicatorImageExpandedHotTracked")));
			this.browserBookmarksTreeView.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.browserBookmarksTreeView.Location = new System.Drawing.Point(5, 40);
			this.browserBookmarksTreeView.Margin = new System.Windows.Forms.Padding(5);
			this.browserBookmarksTreeView.Name = "browserBookmarksTreeView";
			this.browserBookmarksTreeView.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.VerticalOnly;
			this.browserBookmarksTreeView.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
			this.browserBookmarksTreeView.Size = new System.Drawing.Size(184, 0);
			this.browserBookmarksTreeView.TabIndex = 1;
			this.browserBookmarksTreeView.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.browserBookmarksTreeView_AfterSelect);
			// 
			// browserSearchTabPage
			// 
			this.browserSearchTabPage.Controls.Add(this.browserSearchResultsListBox);
			this.browserSearchTabPage.Controls.Add(this.browserSearchResultsLabel);
			this.browserSearchTabPage.Controls.Add(this.browserSearchNextButton);
			this.browserSearchTabPage.Controls.Add(this.browserSearchPreviousButton);
			this.browserSearchTabPage.Controls.Add(this.browserSearchTextBox);
			this.browserSearchTabPage.Location = new System.Drawing.Point(1, 52);
			this.browserSearchTabPage.Name = "browserSearchTabPage";
			this.browserSearchTabPage.Padding = new System.Windows.Forms.Padding(5);
			this.browserSearchTabPage.Size = new System.Drawing.Size(194, 39);
			// 
			// browserSearchTextBox
			// 
			this.browserSearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.browserSearchTextBox.Location = new System.Drawing.Point(8, 8);
			this.browserSearchTextBox.Name = "browserSearchTextBox";
			this.browserSearchTextBox.Size = new System.Drawing.Size(178, 20);
			this.browserSearchTextBox.TabIndex = 0;
			this.browserSearchTextBox.TextChanged += new System.EventHandler(this.browserSearchTextBox_TextChanged);
			this.browserSearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.browserSearchTextBox_KeyDown);
			// 
			// browserSearchPreviousButton
			// 
			this.browserSearchPreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.browserSearchPreviousButton.Location = new System.Drawing.Point(8, 34);
			this.browserSearchPreviousButton.Name = "browserSearchPreviousButton";
			this.browserSearchPreviousButton.Size = new System.Drawing.Size(85, 23);
			this.browserSearchPreviousButton.TabIndex = 1;
			this.browserSearchPreviousButton.Text = "Previous";
			this.browserSearchPreviousButton.Click += new System.EventHandler(this.browserSearchPreviousButton_Click);
			// 
			// browserSearchNextButton
			// 
			this.browserSearchNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browserSearchNextButton.Location = new System.Drawing.Point(101, 34);
			this.browserSearchNextButton.Name = "browserSearchNextButton";
			this.browserSearchNextButton.Size = new System.Drawing.Size(85, 23);
			this.browserSearchNextButton.TabIndex = 2;
			this.browserSearchNextButton.Text = "Next";
			this.browserSearchNextButton.Click += new System.EventHandler(this.browserSearchNextButton_Click);
			// 
			// browserSearchResultsLabel
			// 
			this.browserSearchResultsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.browserSearchResultsLabel.Location = new System.Drawing.Point(8, 60);
			this.browserSearchResultsLabel.Name = "browserSearchResultsLabel";
			this.browserSearchResultsLabel.Size = new System.Drawing.Size(178, 23);
			this.browserSearchResultsLabel.TabIndex = 3;
			this.browserSearchResultsLabel.Text = ""; 
			// 
			// browserSearchResultsListBox
			// 
			this.browserSearchResultsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.browserSearchResultsListBox.FormattingEnabled = true;
			this.browserSearchResultsListBox.IntegralHeight = false;
			this.browserSearchResultsListBox.Location = new System.Drawing.Point(8, 86);
			this.browserSearchResultsListBox.Name = "browserSearchResultsListBox";
			this.browserSearchResultsListBox.Size = new System.Drawing.Size(178, 150);
			this.browserSearchResultsListBox.TabIndex = 4;
			this.browserSearchResultsListBox.SelectedIndexChanged += new System.EventHandler(this.browserSearchResultsListBox_SelectedIndexChanged);
			// 
			// browserTabControlPage
			// 
			this.browserTabControlPage.Controls.Add(this.browserSplitContainer);
			this.browserTabControlPage.Controls.Add(this.browserSaveLocalCopyAsPdfProgressBar);
			this.browserTabControlPage.Location = new System.Drawing.Point(0, 0);
			this.browserTabControlPage.Name = "browserTabControlPage";
			this.browserTabControlPage.Size = new System.Drawing.Size(803, 449);
			// 
			// browserSplitContainer
			// 
			this.browserSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browserSplitContainer.IsSplitterFixed = true;
			this.browserSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.browserSplitContainer.Name = "browserSplitContainer";
			// 
			// browserSplitContainer.Panel1
			// 
			this.browserSplitContainer.Panel1.Controls.Add(this.browserNavigationTabControl);
			this.browserSplitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4, 4, 0, 4);
			this.browserSplitContainer.Panel1Collapsed = true;
			this.browserSplitContainer.Size = new System.Drawing.Size(803, 449);
			this.browserSplitContainer.SplitterDistance = 200;
			this.browserSplitContainer.TabIndex = 1;
			// 
			// browserNavigationTabControl
			// 
			appearance5.BorderColor = System.Drawing.Color.DarkGray;
			appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.browserNavigationTabControl.Appearance = appearance5;
			this.browserNavigationTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.browserNavigationTabControl.Controls.Add(this.browserBookmarksTabPage);
			this.browserNavigationTabControl.Controls.Add(this.browserSearchTabPage);
			this.browserNavigationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browserNavigationTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.browserNavigationTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.browserNavigationTabControl.Location = new System.Drawing.Point(4, 4);
			this.browserNavigationTabControl.MinTabWidth = 40;
			this.browserNavigationTabControl.Name = "browserNavigationTabControl";
			this.browserNavigationTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.browserNavigationTabControl.Size = new System.Drawing.Size(196, 92);
			this.browserNavigationTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.browserNavigationTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.browserNavigationTabControl.TabIndex = 0;
			this.browserNavigationTabControl.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowAutoSize;
			this.browserNavigationTabControl.TabPadding = new System.Drawing.Size(5, 5);
			appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.pagination;
			ultraTab1.Appearance = appearance21;
			ultraTab1.Key = "Bookmarks";
			ultraTab1.TabPage = this.browserBookmarksTabPage;
			ultraTab1.Text = "";
			appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SearchMagnifier;
			ultraTab2.Appearance = appearance23;
			ultraTab2.Key = "Search";
			ultraTab2.TabPage = this.browserSearchTabPage;
			ultraTab2.Text = "";
			this.browserNavigationTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(194, 39);
			// 
			// browserSaveLocalCopyAsPdfProgressBar
			// 
			this.browserSaveLocalCopyAsPdfProgressBar.Location = new System.Drawing.Point(-10000, -10000);
			this.browserSaveLocalCopyAsPdfProgressBar.Name = "browserSaveLocalCopyAsPdfProgressBar";
			this.browserSaveLocalCopyAsPdfProgressBar.Size = new System.Drawing.Size(100, 23);
			this.browserSaveLocalCopyAsPdfProgressBar.TabIndex = 0;
			// 
			// fileNotFoundTabControlPage
			// 
			this.fileNotFoundTabControlPage.Controls.Add(this.fileNotFoundEditLocationLabel);
			this.fileNotFoundTabControlPage.Controls.Add(this.fileNotFoundInfoEditor);
			this.fileNotFoundTabControlPage.Controls.Add(this.fileNotFoundPictureBox);
			this.fileNotFoundTabControlPage.Controls.Add(this.fileNotFoundDeleteLocationLabel);
			this.fileNotFoundTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.fileNotFoundTabControlPage.Name = "fileNotFoundTabControlPage";
			this.fileNotFoundTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// fileNotFoundEditLocationLabel
			// 
			this.fileNotFoundEditLocationLabel.Location = new System.Drawing.Point(83, 42);
			this.fileNotFoundEditLocationLabel.Name = "fileNotFoundEditLocationLabel";
			this.fileNotFoundEditLocationLabel.Size = new System.Drawing.Size(186, 19);
			this.fileNotFoundEditLocationLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.fileNotFoundEditLocationLabel.TabIndex = 0;
			this.fileNotFoundEditLocationLabel.TabStop = true;
			this.fileNotFoundEditLocationLabel.Text = "Standortnachweis bearbeiten";
			this.fileNotFoundEditLocationLabel.Visible = false;
			this.fileNotFoundEditLocationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editLocationLabel_LinkClicked);
			// 
			// fileNotFoundInfoEditor
			// 
			this.fileNotFoundInfoEditor.AllowCut = false;
			this.fileNotFoundInfoEditor.AllowPaste = false;
			this.fileNotFoundInfoEditor.AmbientBackColor = true;
			this.fileNotFoundInfoEditor.AutoHeight = true;
			this.fileNotFoundInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.fileNotFoundInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.fileNotFoundInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fileNotFoundInfoEditor.Location = new System.Drawing.Point(83, 42);
			this.fileNotFoundInfoEditor.Multiline = true;
			this.fileNotFoundInfoEditor.Name = "fileNotFoundInfoEditor";
			this.fileNotFoundInfoEditor.ReadOnly = true;
			this.fileNotFoundInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Line;
			this.fileNotFoundInfoEditor.Size = new System.Drawing.Size(413, 36);
			this.fileNotFoundInfoEditor.TabIndex = 1;
			this.fileNotFoundInfoEditor.Text = "Die Datei \"{0}\" befindet sich evtl. auf einem anderen Datenträger oder wurde umben" +
    "annt, verschoben oder gelöscht.";
			// 
			// fileNotFoundPictureBox
			// 
			this.fileNotFoundPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit32;
			this.fileNotFoundPictureBox.Location = new System.Drawing.Point(35, 45);
			this.fileNotFoundPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.fileNotFoundPictureBox.Name = "fileNotFoundPictureBox";
			this.fileNotFoundPictureBox.Size = new System.Drawing.Size(32, 32);
			this.fileNotFoundPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.fileNotFoundPictureBox.TabIndex = 9;
			this.fileNotFoundPictureBox.TabStop = false;
			this.fileNotFoundPictureBox.Visible = false;
			// 
			// fileNotFoundDeleteLocationLabel
			// 
			this.fileNotFoundDeleteLocationLabel.Location = new System.Drawing.Point(83, 117);
			this.fileNotFoundDeleteLocationLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.fileNotFoundDeleteLocationLabel.Name = "fileNotFoundDeleteLocationLabel";
			this.fileNotFoundDeleteLocationLabel.Size = new System.Drawing.Size(167, 19);
			this.fileNotFoundDeleteLocationLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.fileNotFoundDeleteLocationLabel.TabIndex = 3;
			this.fileNotFoundDeleteLocationLabel.TabStop = true;
			this.fileNotFoundDeleteLocationLabel.Text = "Standortnachweis löschen";
			this.fileNotFoundDeleteLocationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deleteLocationLabel_LinkClicked);
			// 
			// knowledgeItemsTabControlPage
			// 
			this.knowledgeItemsTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.knowledgeItemsTabControlPage.Name = "knowledgeItemsTabControlPage";
			this.knowledgeItemsTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// knowledgeOrganizerKnowledgeItemsTabControlPage
			// 
			this.knowledgeOrganizerKnowledgeItemsTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.knowledgeOrganizerKnowledgeItemsTabControlPage.Name = "knowledgeOrganizerKnowledgeItemsTabControlPage";
			this.knowledgeOrganizerKnowledgeItemsTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// knowledgeOrganizerReferencesTabControlPage
			// 
			this.knowledgeOrganizerReferencesTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.knowledgeOrganizerReferencesTabControlPage.Name = "knowledgeOrganizerReferencesTabControlPage";
			this.knowledgeOrganizerReferencesTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// locationHasInvalidAddressTabControlPage
			// 
			this.locationHasInvalidAddressTabControlPage.Controls.Add(this.locationHasInvalidAddressDeleteLocationLabel);
			this.locationHasInvalidAddressTabControlPage.Controls.Add(this.locationHasInvalidAddressEditLocationLabel);
			this.locationHasInvalidAddressTabControlPage.Controls.Add(this.locationHasInvalidAddressInfoEditor);
			this.locationHasInvalidAddressTabControlPage.Controls.Add(this.locationHasInvalidAddressPictureBox);
			this.locationHasInvalidAddressTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.locationHasInvalidAddressTabControlPage.Name = "locationHasInvalidAddressTabControlPage";
			this.locationHasInvalidAddressTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// locationHasInvalidAddressDeleteLocationLabel
			// 
			this.locationHasInvalidAddressDeleteLocationLabel.Location = new System.Drawing.Point(83, 102);
			this.locationHasInvalidAddressDeleteLocationLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.locationHasInvalidAddressDeleteLocationLabel.Name = "locationHasInvalidAddressDeleteLocationLabel";
			this.locationHasInvalidAddressDeleteLocationLabel.Size = new System.Drawing.Size(112, 19);
			this.locationHasInvalidAddressDeleteLocationLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.locationHasInvalidAddressDeleteLocationLabel.TabIndex = 3;
			this.locationHasInvalidAddressDeleteLocationLabel.TabStop = true;
			this.locationHasInvalidAddressDeleteLocationLabel.Text = "Standort löschen";
			this.locationHasInvalidAddressDeleteLocationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deleteLocationLabel_LinkClicked);
			// 
			// locationHasInvalidAddressEditLocationLabel
			// 
			this.locationHasInvalidAddressEditLocationLabel.Location = new System.Drawing.Point(83, 42);
			this.locationHasInvalidAddressEditLocationLabel.Name = "locationHasInvalidAddressEditLocationLabel";
			this.locationHasInvalidAddressEditLocationLabel.Size = new System.Drawing.Size(186, 19);
			this.locationHasInvalidAddressEditLocationLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.locationHasInvalidAddressEditLocationLabel.TabIndex = 0;
			this.locationHasInvalidAddressEditLocationLabel.TabStop = true;
			this.locationHasInvalidAddressEditLocationLabel.Text = "Standortnachweis bearbeiten";
			this.locationHasInvalidAddressEditLocationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editLocationLabel_LinkClicked);
			// 
			// locationHasInvalidAddressInfoEditor
			// 
			this.locationHasInvalidAddressInfoEditor.AllowCut = false;
			this.locationHasInvalidAddressInfoEditor.AllowPaste = false;
			this.locationHasInvalidAddressInfoEditor.AmbientBackColor = true;
			this.locationHasInvalidAddressInfoEditor.AutoHeight = true;
			this.locationHasInvalidAddressInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.locationHasInvalidAddressInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.locationHasInvalidAddressInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.locationHasInvalidAddressInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.locationHasInvalidAddressInfoEditor.Multiline = true;
			this.locationHasInvalidAddressInfoEditor.Name = "locationHasInvalidAddressInfoEditor";
			this.locationHasInvalidAddressInfoEditor.ReadOnly = true;
			this.locationHasInvalidAddressInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Line;
			this.locationHasInvalidAddressInfoEditor.Size = new System.Drawing.Size(413, 21);
			this.locationHasInvalidAddressInfoEditor.TabIndex = 1;
			this.locationHasInvalidAddressInfoEditor.Text = "Die Standort-Adresse \"{0}\" ist ungültig.";
			// 
			// locationHasInvalidAddressPictureBox
			// 
			this.locationHasInvalidAddressPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit32;
			this.locationHasInvalidAddressPictureBox.Location = new System.Drawing.Point(35, 45);
			this.locationHasInvalidAddressPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.locationHasInvalidAddressPictureBox.Name = "locationHasInvalidAddressPictureBox";
			this.locationHasInvalidAddressPictureBox.Size = new System.Drawing.Size(32, 32);
			this.locationHasInvalidAddressPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.locationHasInvalidAddressPictureBox.TabIndex = 5;
			this.locationHasInvalidAddressPictureBox.TabStop = false;
			// 
			// pdfWpfTabControlPage
			// 
			this.pdfWpfTabControlPage.Controls.Add(this.pdfWpfElementHost);
			this.pdfWpfTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.pdfWpfTabControlPage.Name = "pdfWpfTabControlPage";
			this.pdfWpfTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// pdfWpfElementHost
			// 
			this.pdfWpfElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pdfWpfElementHost.Location = new System.Drawing.Point(0, 0);
			this.pdfWpfElementHost.Name = "pdfWpfElementHost";
			this.pdfWpfElementHost.Size = new System.Drawing.Size(803, 447);
			this.pdfWpfElementHost.TabIndex = 0;
			this.pdfWpfElementHost.Text = "pdfWpfElementHost";
			this.pdfWpfElementHost.Child = null;
			// 
			// referenceContentTabControlPage
			// 
			this.referenceContentTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.referenceContentTabControlPage.Name = "referenceContentTabControlPage";
			this.referenceContentTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// referenceCoverTabControlPage
			// 
			this.referenceCoverTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.referenceCoverTabControlPage.Name = "referenceCoverTabControlPage";
			this.referenceCoverTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// referenceHasNoLocationsTabControlPage
			// 
			this.referenceHasNoLocationsTabControlPage.Controls.Add(this.referenceHasNoLocationsRemoteUriAddPictureBox);
			this.referenceHasNoLocationsTabControlPage.Controls.Add(this.referenceHasNoLocationsLocalFileAddPictureBox);
			this.referenceHasNoLocationsTabControlPage.Controls.Add(this.newLocationRemoteUriLabel);
			this.referenceHasNoLocationsTabControlPage.Controls.Add(this.newLocationFileUriLabel);
			this.referenceHasNoLocationsTabControlPage.Controls.Add(this.referenceHasNoLocationsTitleLabel);
			this.referenceHasNoLocationsTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.referenceHasNoLocationsTabControlPage.Name = "referenceHasNoLocationsTabControlPage";
			this.referenceHasNoLocationsTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// referenceHasNoLocationsRemoteUriAddPictureBox
			// 
			this.referenceHasNoLocationsRemoteUriAddPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationInternetAdd;
			this.referenceHasNoLocationsRemoteUriAddPictureBox.Location = new System.Drawing.Point(57, 100);
			this.referenceHasNoLocationsRemoteUriAddPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.referenceHasNoLocationsRemoteUriAddPictureBox.Name = "referenceHasNoLocationsRemoteUriAddPictureBox";
			this.referenceHasNoLocationsRemoteUriAddPictureBox.Size = new System.Drawing.Size(16, 16);
			this.referenceHasNoLocationsRemoteUriAddPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.referenceHasNoLocationsRemoteUriAddPictureBox.TabIndex = 1;
			this.referenceHasNoLocationsRemoteUriAddPictureBox.TabStop = false;
			// 
			// referenceHasNoLocationsLocalFileAddPictureBox
			// 
			this.referenceHasNoLocationsLocalFileAddPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationLocalFileAdd;
			this.referenceHasNoLocationsLocalFileAddPictureBox.Location = new System.Drawing.Point(57, 73);
			this.referenceHasNoLocationsLocalFileAddPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.referenceHasNoLocationsLocalFileAddPictureBox.Name = "referenceHasNoLocationsLocalFileAddPictureBox";
			this.referenceHasNoLocationsLocalFileAddPictureBox.Size = new System.Drawing.Size(16, 16);
			this.referenceHasNoLocationsLocalFileAddPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.referenceHasNoLocationsLocalFileAddPictureBox.TabIndex = 1;
			this.referenceHasNoLocationsLocalFileAddPictureBox.TabStop = false;
			// 
			// newLocationRemoteUriLabel
			// 
			this.newLocationRemoteUriLabel.Location = new System.Drawing.Point(83, 100);
			this.newLocationRemoteUriLabel.Name = "newLocationRemoteUriLabel";
			this.newLocationRemoteUriLabel.Size = new System.Drawing.Size(176, 19);
			this.newLocationRemoteUriLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.newLocationRemoteUriLabel.TabIndex = 2;
			this.newLocationRemoteUriLabel.TabStop = true;
			this.newLocationRemoteUriLabel.Text = "Internetadresse hinzufügen";
			this.newLocationRemoteUriLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.newLocationRemoteUriLabel_LinkClicked);
			// 
			// newLocationFileUriLabel
			// 
			this.newLocationFileUriLabel.Location = new System.Drawing.Point(83, 71);
			this.newLocationFileUriLabel.Name = "newLocationFileUriLabel";
			this.newLocationFileUriLabel.Size = new System.Drawing.Size(156, 19);
			this.newLocationFileUriLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.newLocationFileUriLabel.TabIndex = 1;
			this.newLocationFileUriLabel.TabStop = true;
			this.newLocationFileUriLabel.Text = "Lokale Datei hinzufügen";
			this.newLocationFileUriLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.newLocationFileUriLabel_LinkClicked);
			// 
			// referenceHasNoLocationsTitleLabel
			// 
			this.referenceHasNoLocationsTitleLabel.Location = new System.Drawing.Point(83, 42);
			this.referenceHasNoLocationsTitleLabel.Name = "referenceHasNoLocationsTitleLabel";
			this.referenceHasNoLocationsTitleLabel.Size = new System.Drawing.Size(262, 19);
			this.referenceHasNoLocationsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.referenceHasNoLocationsTitleLabel.TabIndex = 0;
			this.referenceHasNoLocationsTitleLabel.Text = "Mit diesem Titel ist keine Datei verknüpft.";
			// 
			// referenceQuotationsTabControlPage
			// 
			this.referenceQuotationsTabControlPage.Controls.Add(this.referenceQuotationsInfoLabel);
			this.referenceQuotationsTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.referenceQuotationsTabControlPage.Name = "referenceQuotationsTabControlPage";
			this.referenceQuotationsTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// referenceQuotationsInfoLabel
			// 
			this.referenceQuotationsInfoLabel.Location = new System.Drawing.Point(83, 42);
			this.referenceQuotationsInfoLabel.Name = "referenceQuotationsInfoLabel";
			this.referenceQuotationsInfoLabel.Size = new System.Drawing.Size(264, 19);
			this.referenceQuotationsInfoLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.referenceQuotationsInfoLabel.TabIndex = 1;
			this.referenceQuotationsInfoLabel.Text = "Diesem Titel sind keine Zitate zugeordnet.";
			// 
			// windowsPreviewTabControlPage
			// 
			this.windowsPreviewTabControlPage.Controls.Add(this.windowsPreviewSkipEntryPageLabel);
			this.windowsPreviewTabControlPage.Controls.Add(this.windowsPreviewInfoEditor);
			this.windowsPreviewTabControlPage.Controls.Add(this.windowsPreviewPictureBox);
			this.windowsPreviewTabControlPage.Controls.Add(this.windowsPreviewShowLabel);
			this.windowsPreviewTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.windowsPreviewTabControlPage.Name = "windowsPreviewTabControlPage";
			this.windowsPreviewTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// windowsPreviewSkipEntryPageLabel
			// 
			this.windowsPreviewSkipEntryPageLabel.Location = new System.Drawing.Point(83, 102);
			this.windowsPreviewSkipEntryPageLabel.Name = "windowsPreviewSkipEntryPageLabel";
			this.windowsPreviewSkipEntryPageLabel.Size = new System.Drawing.Size(218, 19);
			this.windowsPreviewSkipEntryPageLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.windowsPreviewSkipEntryPageLabel.TabIndex = 2;
			this.windowsPreviewSkipEntryPageLabel.TabStop = true;
			this.windowsPreviewSkipEntryPageLabel.Text = "Diese Datei immer direkt anzeigen";
			this.windowsPreviewSkipEntryPageLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.windowsPreviewSkipEntryPageLabel_LinkClicked);
			// 
			// windowsPreviewInfoEditor
			// 
			this.windowsPreviewInfoEditor.AllowCut = false;
			this.windowsPreviewInfoEditor.AllowPaste = false;
			this.windowsPreviewInfoEditor.AmbientBackColor = true;
			this.windowsPreviewInfoEditor.AutoHeight = true;
			this.windowsPreviewInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.windowsPreviewInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.windowsPreviewInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.windowsPreviewInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.windowsPreviewInfoEditor.Multiline = true;
			this.windowsPreviewInfoEditor.Name = "windowsPreviewInfoEditor";
			this.windowsPreviewInfoEditor.ReadOnly = true;
			this.windowsPreviewInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Line;
			this.windowsPreviewInfoEditor.Size = new System.Drawing.Size(422, 21);
			this.windowsPreviewInfoEditor.TabIndex = 1;
			this.windowsPreviewInfoEditor.Text = "Test.doc";
			// 
			// windowsPreviewPictureBox
			// 
			this.windowsPreviewPictureBox.Location = new System.Drawing.Point(35, 45);
			this.windowsPreviewPictureBox.Name = "windowsPreviewPictureBox";
			this.windowsPreviewPictureBox.Size = new System.Drawing.Size(32, 32);
			this.windowsPreviewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.windowsPreviewPictureBox.TabIndex = 10;
			this.windowsPreviewPictureBox.TabStop = false;
			// 
			// windowsPreviewShowLabel
			// 
			this.windowsPreviewShowLabel.Location = new System.Drawing.Point(83, 42);
			this.windowsPreviewShowLabel.Name = "windowsPreviewShowLabel";
			this.windowsPreviewShowLabel.Size = new System.Drawing.Size(132, 19);
			this.windowsPreviewShowLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.windowsPreviewShowLabel.TabIndex = 0;
			this.windowsPreviewShowLabel.TabStop = true;
			this.windowsPreviewShowLabel.Text = "Dokument anzeigen";
			this.windowsPreviewShowLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.windowsPreviewShowLabel_LinkClicked);
			// 
			// fileEntryPageTabControlPage
			// 
			this.fileEntryPageTabControlPage.Controls.Add(this.fileEntryPageInfoEditor);
			this.fileEntryPageTabControlPage.Controls.Add(this.showFilePictureBox);
			this.fileEntryPageTabControlPage.Controls.Add(this.fileEntryPageSkipEntryPageLabel);
			this.fileEntryPageTabControlPage.Controls.Add(this.fileEntryPageShowLabel);
			this.fileEntryPageTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.fileEntryPageTabControlPage.Name = "fileEntryPageTabControlPage";
			this.fileEntryPageTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// fileEntryPageInfoEditor
			// 
			this.fileEntryPageInfoEditor.AllowCut = false;
			this.fileEntryPageInfoEditor.AllowPaste = false;
			this.fileEntryPageInfoEditor.AmbientBackColor = true;
			this.fileEntryPageInfoEditor.AutoHeight = true;
			this.fileEntryPageInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.fileEntryPageInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.fileEntryPageInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fileEntryPageInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.fileEntryPageInfoEditor.Multiline = true;
			this.fileEntryPageInfoEditor.Name = "fileEntryPageInfoEditor";
			this.fileEntryPageInfoEditor.ReadOnly = true;
			this.fileEntryPageInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Line;
			this.fileEntryPageInfoEditor.Size = new System.Drawing.Size(458, 21);
			this.fileEntryPageInfoEditor.TabIndex = 1;
			this.fileEntryPageInfoEditor.Text = "http://www.sample-site.example";
			// 
			// showFilePictureBox
			// 
			this.showFilePictureBox.Location = new System.Drawing.Point(35, 45);
			this.showFilePictureBox.Name = "showFilePictureBox";
			this.showFilePictureBox.Size = new System.Drawing.Size(32, 32);
			this.showFilePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.showFilePictureBox.TabIndex = 2;
			this.showFilePictureBox.TabStop = false;
			// 
			// fileEntryPageSkipEntryPageLabel
			// 
			this.fileEntryPageSkipEntryPageLabel.Location = new System.Drawing.Point(83, 102);
			this.fileEntryPageSkipEntryPageLabel.Name = "fileEntryPageSkipEntryPageLabel";
			this.fileEntryPageSkipEntryPageLabel.Size = new System.Drawing.Size(218, 19);
			this.fileEntryPageSkipEntryPageLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.fileEntryPageSkipEntryPageLabel.TabIndex = 2;
			this.fileEntryPageSkipEntryPageLabel.TabStop = true;
			this.fileEntryPageSkipEntryPageLabel.Text = "Diese Datei immer direkt anzeigen";
			this.fileEntryPageSkipEntryPageLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.fileEntryPageSkipEntryPageLabel_LinkClicked);
			// 
			// fileEntryPageShowLabel
			// 
			this.fileEntryPageShowLabel.Location = new System.Drawing.Point(83, 42);
			this.fileEntryPageShowLabel.Name = "fileEntryPageShowLabel";
			this.fileEntryPageShowLabel.Size = new System.Drawing.Size(163, 19);
			this.fileEntryPageShowLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
			this.fileEntryPageShowLabel.TabIndex = 0;
			this.fileEntryPageShowLabel.TabStop = true;
			this.fileEntryPageShowLabel.Text = "In der Vorschau anzeigen";
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();
			this.InitializeComponentPart4();
			this.InitializeComponentPart5();
		}

		#endregion
	}
}
