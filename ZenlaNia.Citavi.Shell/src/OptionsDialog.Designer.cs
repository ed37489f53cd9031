namespace ZenlaNia.Citavi.Shell
{
    public partial class OptionsDialog : ZenlaNia.Controls.FormBase
    {
        #region Designer-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZenlaNia.Citavi.Shell.OptionsDialog));
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton2 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance157 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance158 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance159 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab12 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab14 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab13 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab15 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab21 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab27 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab28 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool selectNextTabActionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectNextTab");
            Infragistics.Win.UltraWinToolbars.ButtonTool selectPreviousTabActionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectPreviousTab");
            Infragistics.Win.UltraWinToolbars.ButtonTool selectShowSuppressWellKnownUncriticalExceptionsCheckBoxActionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowSuppressWellKnownUncriticalExceptionsCheckBox");
            Infragistics.Win.UltraWinToolbars.ButtonTool selectShowUpdateChannelOptionsActionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowUpdateChannelOptions");
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.isbnDownloadLocationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.isbnDownloadKeywordsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.autoDownloadCoverFromLehmannCheckBox = new ZenlaNia.Controls.CheckBox();
            this.isbnTransformerListControl = new ZenlaNia.Citavi.Shell.Controls.DataExchange.TransformerListControl();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.locationTransformerListControl = new ZenlaNia.Citavi.Shell.Controls.DataExchange.TransformerListControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.diagnosticsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.telemetryScopeTraceCheckBox = new ZenlaNia.Controls.CheckBox();
            this.telemetryScopeTraceLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.telemetryGroupBox = new ZenlaNia.Controls.GroupBox();
            this.telemetryScopeNoneRadioButton = new ZenlaNia.Controls.RadioButton();
            this.telemetryScopeCeipRadioButton = new ZenlaNia.Controls.RadioButton();
            this.telemetryScopeCeipLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.resetWarningsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.resetWarningsButton = new ZenlaNia.Controls.Button();
            this.startFormGroupBox = new ZenlaNia.Controls.GroupBox();
            this.openLastProjectDirectlyCheckBox = new ZenlaNia.Controls.CheckBox();
            this.clearHistoryButton = new ZenlaNia.Controls.Button();
            this.userNameGroupBox = new ZenlaNia.Controls.GroupBox();
            this.userNameLabel = new ZenlaNia.Controls.Label();
            this.userNameEditor = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pdfOptionsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.pdfCompressionCheckBox = new ZenlaNia.Controls.CheckBox();
            this.onlineSettingsStoreLabel = new ZenlaNia.Controls.Label();
            this.localSettingsStoreLabel = new ZenlaNia.Controls.Label();
            this.backupGroupBox = new ZenlaNia.Controls.GroupBox();
            this.createBackupCheckBox = new ZenlaNia.Controls.CheckBox();
            this.showBackupFolderInExplorerLabel = new ZenlaNia.Controls.Label();
            this.backupFolderPathBrowseButton = new ZenlaNia.Controls.Button();
            this.numberOfBackupGenerationsEditor = new ZenlaNia.Controls.NumericEditor();
            this.backupFolderPathEditor = new ZenlaNia.Controls.TextEditor();
            this.numberOfBackupGenerationsLabel = new ZenlaNia.Controls.Label();
            this.backupFolderPathLabel = new ZenlaNia.Controls.Label();
            this.pathGroupBox = new ZenlaNia.Controls.GroupBox();
            this.showUserDataFolderInExplorerLabel = new ZenlaNia.Controls.Label();
            this.userDataFolderPathBrowseButton = new ZenlaNia.Controls.Button();
            this.userDataFolderPathLabel = new ZenlaNia.Controls.Label();
            this.userDataFolderPathEditor = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.transformerTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.proxyConfigurationButton = new ZenlaNia.Controls.Button();
            this.onlineResearchAndImportGroupBox = new ZenlaNia.Controls.GroupBox();
            this.changeOnlineCredentialsLabel = new ZenlaNia.Controls.Label();
            this.downloadKeywordsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.downloadLocationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.directImportCheckBox = new ZenlaNia.Controls.CheckBox();
            this.openUrlTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.bookstoreGroupBox = new ZenlaNia.Controls.GroupBox();
            this.favoriteBookstoreLinkLabel = new ZenlaNia.Controls.Label();
            this.favoriteBookstoreEditor = new ZenlaNia.Controls.TextEditor();
            this.openUrlGroupBox = new ZenlaNia.Controls.GroupBox();
            this.hasEZProxyHANLabel = new ZenlaNia.Controls.Label();
            this.hasOpenURLLabel = new ZenlaNia.Controls.Label();
            this.openUrl_Add_Button = new ZenlaNia.Controls.Button();
            this.openUrl_Name_TextEditor = new ZenlaNia.Controls.TextEditor();
            this.openUrl_Manuel_RadioButton = new ZenlaNia.Controls.RadioButton();
            this.openUrl_BackOffice_RadioButton = new ZenlaNia.Controls.RadioButton();
            this.ezProxyUrlTextEditor = new ZenlaNia.Controls.TextEditor();
            this.ezProxyUrlLabel = new ZenlaNia.Controls.Label();
            this.baseUrlLabel = new ZenlaNia.Controls.Label();
            this.openUrlBaseUrlEditor = new ZenlaNia.Controls.TextEditor();
            this.rssFeedGroupBox = new ZenlaNia.Controls.GroupBox();
            this.addFeedButton = new ZenlaNia.Controls.Button();
            this.rssFeedTitleLabel = new ZenlaNia.Controls.Label();
            this.rssFeedRemoveButton = new ZenlaNia.Controls.Button();
            this.rssFeedAddTextEditor = new ZenlaNia.Controls.TextEditor();
            this.rssFeedAddLabel = new ZenlaNia.Controls.Label();
            this.rssFeedGrid = new ZenlaNia.Controls.UltraGrid();
            this.rssFeedMarkAllAsUnreadButton = new ZenlaNia.Controls.Button();
            this.formattingTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.copyOrExportQuotations = new ZenlaNia.Controls.GroupBox();
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox = new ZenlaNia.Controls.CheckBox();
            this.resampleImagesInRtfCheckBox = new ZenlaNia.Controls.CheckBox();
            this.embedImagesInRtfCheckBox = new ZenlaNia.Controls.CheckBox();
            this.defaultFontForRtfGroupBox = new ZenlaNia.Controls.GroupBox();
            this.defaultFontForRtfNameLabel = new ZenlaNia.Controls.Label();
            this.defaultFontForRtfSizeEditor = new ZenlaNia.Controls.NumericEditor();
            this.defaultFontForRtfSizeLabel = new ZenlaNia.Controls.Label();
            this.defaultFontForRtfNameEditor = new Infragistics.Win.UltraWinEditors.UltraFontNameEditor();
            this.defaultFontButton = new ZenlaNia.Controls.Button();
            this.showFontNamesInFontCheckBox = new ZenlaNia.Controls.CheckBox();
            this.dateTimeFormatEditor = new ZenlaNia.Controls.TextEditor();
            this.dateTimeFormatLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl10 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.publicationAssistantGroupBox = new ZenlaNia.Controls.GroupBox();
            this.laTeXEncodingForKnowledgeItemsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor = new ZenlaNia.Controls.TextEditor();
            this.laTeXCiteTextEditor = new ZenlaNia.Controls.TextEditor();
            this.laTeXCiteLabel = new ZenlaNia.Controls.Label();
            this.laTeXProjectFolderLabel = new ZenlaNia.Controls.Label();
            this.laTeXProjectFolderTextEditor = new ZenlaNia.Controls.TextEditor();
            this.laTeXProjectFolderBrowseButton = new ZenlaNia.Controls.Button();
            this.laTeXQuoteCommandTextEditor = new ZenlaNia.Controls.TextEditor();
            this.laTeXQuoteCommandLabel = new ZenlaNia.Controls.Label();
            this.publicationAssistantReferenceDoubleClickActionLabel = new ZenlaNia.Controls.Label();
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel = new ZenlaNia.Controls.Label();
            this.publicationAssitantReferenceDoubleClickActionEditor = new ZenlaNia.Controls.TextEditor();
            this.preferredTextEditorTextEditor = new ZenlaNia.Controls.TextEditor();
            this.preferredTextEditorLabel = new ZenlaNia.Controls.Label();
            this.configureBibTeXKeyButton = new ZenlaNia.Controls.Button();
            this.teXCheckBox = new ZenlaNia.Controls.CheckBox();
            this.includeOriginalPublicationForYearResolvedCheckBox = new ZenlaNia.Controls.CheckBox();
            this.citationKeyCheckBox = new ZenlaNia.Controls.CheckBox();
            this.configureCitationKeyButton = new ZenlaNia.Controls.Button();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.installSetupBetaLabel = new ZenlaNia.Controls.Label();
            this.updateChannelTextEditor = new ZenlaNia.Controls.TextEditor();
            this.updateChannelLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.azureAuthenticationTokenTextEditor = new ZenlaNia.Controls.TextEditor();
            this.azureAuthenticationTokenLabel = new ZenlaNia.Controls.Label();
            this.showHelpTimer = new System.Windows.Forms.Timer(this.components);
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.optionsPanel = new ZenlaNia.Controls.PanelWithBorder();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.distancePanel = new System.Windows.Forms.Panel();
            this.navigationPanel = new ZenlaNia.Controls.PanelWithBorder();
            this.garretraInternalNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.updatesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.citationNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.formattingNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.rssAndOpenUrlNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.researchNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.savePathsNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.generalNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.applyButton = new ZenlaNia.Controls.Button();
            this._OptionsDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._OptionsDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._OptionsDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._OptionsDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.aiTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.aiLanguageLabel = new ZenlaNia.Controls.Label();
            this.aiLanguageDropDown = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl6.SuspendLayout();
            this.ultraTabPageControl7.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.diagnosticsGroupBox)).BeginInit();
            this.diagnosticsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.telemetryGroupBox)).BeginInit();
            this.telemetryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetWarningsGroupBox)).BeginInit();
            this.resetWarningsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startFormGroupBox)).BeginInit();
            this.startFormGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userNameGroupBox)).BeginInit();
            this.userNameGroupBox.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfOptionsGroupBox)).BeginInit();
            this.pdfOptionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backupGroupBox)).BeginInit();
            this.backupGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfBackupGenerationsEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathGroupBox)).BeginInit();
            this.pathGroupBox.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transformerTabControl)).BeginInit();
            this.transformerTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onlineResearchAndImportGroupBox)).BeginInit();
            this.onlineResearchAndImportGroupBox.SuspendLayout();
            this.openUrlTabPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bookstoreGroupBox)).BeginInit();
            this.bookstoreGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.openUrlGroupBox)).BeginInit();
            this.openUrlGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rssFeedGroupBox)).BeginInit();
            this.rssFeedGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rssFeedGrid)).BeginInit();
            this.formattingTabPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.copyOrExportQuotations)).BeginInit();
            this.copyOrExportQuotations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfGroupBox)).BeginInit();
            this.defaultFontForRtfGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfSizeEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfNameEditor)).BeginInit();
            this.ultraTabPageControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.publicationAssistantGroupBox)).BeginInit();
            this.publicationAssistantGroupBox.SuspendLayout();
            this.ultraTabPageControl9.SuspendLayout();
            this.ultraTabPageControl8.SuspendLayout();
            this.aiTabPageControl.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.garretraInternalNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.citationNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattingNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rssAndOpenUrlNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.researchNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePathsNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.isbnDownloadLocationsCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.isbnDownloadKeywordsCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.autoDownloadCoverFromLehmannCheckBox);
            this.ultraTabPageControl6.Controls.Add(this.isbnTransformerListControl);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(1, 28);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Padding = new System.Windows.Forms.Padding(0, 0, 0, 80);
            this.ultraTabPageControl6.Size = new System.Drawing.Size(607, 266);
            // 
            // isbnDownloadLocationsCheckBox
            // 
            this.isbnDownloadLocationsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.isbnDownloadLocationsCheckBox.AutoSize = true;
            this.isbnDownloadLocationsCheckBox.Location = new System.Drawing.Point(10, 223);
            this.isbnDownloadLocationsCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
            this.isbnDownloadLocationsCheckBox.Name = "isbnDownloadLocationsCheckBox";
            this.isbnDownloadLocationsCheckBox.Size = new System.Drawing.Size(188, 19);
            this.isbnDownloadLocationsCheckBox.TabIndex = 2;
            this.isbnDownloadLocationsCheckBox.Text = "Standortangaben übernehmen";
            // 
            // isbnDownloadKeywordsCheckBox
            // 
            this.isbnDownloadKeywordsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.isbnDownloadKeywordsCheckBox.AutoSize = true;
            this.isbnDownloadKeywordsCheckBox.Location = new System.Drawing.Point(10, 203);
            this.isbnDownloadKeywordsCheckBox.Name = "isbnDownloadKeywordsCheckBox";
            this.isbnDownloadKeywordsCheckBox.Size = new System.Drawing.Size(166, 19);
            this.isbnDownloadKeywordsCheckBox.TabIndex = 1;
            this.isbnDownloadKeywordsCheckBox.Text = "Schlagwörter übernehmen";
            // 
            // autoDownloadCoverFromLehmannCheckBox
            // 
            this.autoDownloadCoverFromLehmannCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.autoDownloadCoverFromLehmannCheckBox.AutoSize = true;
            this.autoDownloadCoverFromLehmannCheckBox.Location = new System.Drawing.Point(10, 243);
            this.autoDownloadCoverFromLehmannCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.autoDownloadCoverFromLehmannCheckBox.Name = "autoDownloadCoverFromLehmannCheckBox";
            this.autoDownloadCoverFromLehmannCheckBox.Size = new System.Drawing.Size(134, 19);
            this.autoDownloadCoverFromLehmannCheckBox.TabIndex = 3;
            this.autoDownloadCoverFromLehmannCheckBox.Text = "Cover herunterladen";
            // 
            // isbnTransformerListControl
            // 
            this.isbnTransformerListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.isbnTransformerListControl.DrawBorder = false;
            this.isbnTransformerListControl.Location = new System.Drawing.Point(0, 0);
            this.isbnTransformerListControl.Name = "isbnTransformerListControl";
            this.isbnTransformerListControl.Size = new System.Drawing.Size(607, 186);
            this.isbnTransformerListControl.TabIndex = 0;
            this.isbnTransformerListControl.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.isbnTransformerListControl.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.locationTransformerListControl);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(607, 278);
            // 
            // locationTransformerListControl
            // 
            this.locationTransformerListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locationTransformerListControl.DrawBorder = false;
            this.locationTransformerListControl.Location = new System.Drawing.Point(0, 0);
            this.locationTransformerListControl.Name = "locationTransformerListControl";
            this.locationTransformerListControl.Size = new System.Drawing.Size(607, 278);
            this.locationTransformerListControl.TabIndex = 2;
            this.locationTransformerListControl.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.locationTransformerListControl.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.AutoScrollMargin = new System.Drawing.Size(20, 20);
            this.ultraTabPageControl2.Controls.Add(this.diagnosticsGroupBox);
            this.ultraTabPageControl2.Controls.Add(this.telemetryGroupBox);
            this.ultraTabPageControl2.Controls.Add(this.resetWarningsGroupBox);
            this.ultraTabPageControl2.Controls.Add(this.startFormGroupBox);
            this.ultraTabPageControl2.Controls.Add(this.userNameGroupBox);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.ultraTabPageControl2.Size = new System.Drawing.Size(632, 504);
            this.ultraTabPageControl2.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.ultraTabPageControl2.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // diagnosticsGroupBox
            // 
            this.diagnosticsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance18.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.diagnosticsGroupBox.ContentAreaAppearance = appearance18;
            this.diagnosticsGroupBox.Controls.Add(this.telemetryScopeTraceCheckBox);
            this.diagnosticsGroupBox.Controls.Add(this.telemetryScopeTraceLabel);
            appearance17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.diagnosticsGroupBox.HeaderAppearance = appearance17;
            this.diagnosticsGroupBox.Location = new System.Drawing.Point(10, 387);
            this.diagnosticsGroupBox.Name = "diagnosticsGroupBox";
            this.diagnosticsGroupBox.Size = new System.Drawing.Size(609, 70);
            this.diagnosticsGroupBox.TabIndex = 4;
            this.diagnosticsGroupBox.Text = "Diagnose";
            // 
            // telemetryScopeTraceCheckBox
            // 
            this.telemetryScopeTraceCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.telemetryScopeTraceCheckBox.AutoSize = true;
            this.telemetryScopeTraceCheckBox.Location = new System.Drawing.Point(10, 28);
            this.telemetryScopeTraceCheckBox.Name = "telemetryScopeTraceCheckBox";
            this.telemetryScopeTraceCheckBox.Size = new System.Drawing.Size(271, 19);
            this.telemetryScopeTraceCheckBox.TabIndex = 0;
            this.telemetryScopeTraceCheckBox.Text = "Fehlerdiagnose-Protokoll erstellen und senden";
            this.telemetryScopeTraceCheckBox.CheckedChanged += new System.EventHandler(this.telemetryScopeTraceCheckBox_CheckedChanged);
            // 
            // telemetryScopeTraceLabel
            // 
            appearance20.FontData.UnderlineAsString = "True";
            this.telemetryScopeTraceLabel.ActiveLinkAppearance = appearance20;
            appearance21.FontData.BoldAsString = "False";
            appearance21.FontData.ItalicAsString = "False";
            appearance21.FontData.Name = "Segoe UI";
            appearance21.FontData.SizeInPoints = 7.5F;
            appearance21.FontData.StrikeoutAsString = "False";
            appearance21.FontData.UnderlineAsString = "False";
            this.telemetryScopeTraceLabel.Appearance = appearance21;
            appearance22.FontData.UnderlineAsString = "True";
            this.telemetryScopeTraceLabel.HotTrackLinkAppearance = appearance22;
            appearance23.FontData.UnderlineAsString = "False";
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.telemetryScopeTraceLabel.LinkAppearance = appearance23;
            this.telemetryScopeTraceLabel.Location = new System.Drawing.Point(28, 46);
            this.telemetryScopeTraceLabel.Name = "telemetryScopeTraceLabel";
            this.telemetryScopeTraceLabel.Size = new System.Drawing.Size(569, 19);
            this.telemetryScopeTraceLabel.TabIndex = 1;
            this.telemetryScopeTraceLabel.TabStop = true;
            this.telemetryScopeTraceLabel.Value = "Aktivieren Sie diese Option nur, wenn Sie vom Citavi Support-Team dazu aufgeforde" +
    "rt wurden.";
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.telemetryScopeTraceLabel.VisitedLinkAppearance = appearance24;
            // 
            // telemetryGroupBox
            // 
            this.telemetryGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance25.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.telemetryGroupBox.ContentAreaAppearance = appearance25;
            this.telemetryGroupBox.Controls.Add(this.telemetryScopeNoneRadioButton);
            this.telemetryGroupBox.Controls.Add(this.telemetryScopeCeipRadioButton);
            this.telemetryGroupBox.Controls.Add(this.telemetryScopeCeipLabel);
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.telemetryGroupBox.HeaderAppearance = appearance26;
            this.telemetryGroupBox.Location = new System.Drawing.Point(10, 265);
            this.telemetryGroupBox.Name = "telemetryGroupBox";
            this.telemetryGroupBox.Size = new System.Drawing.Size(609, 111);
            this.telemetryGroupBox.TabIndex = 3;
            this.telemetryGroupBox.Text = "Produktentwicklung";
            // 
            // telemetryScopeNoneRadioButton
            // 
            this.telemetryScopeNoneRadioButton.AutoSize = true;
            this.telemetryScopeNoneRadioButton.Checked = true;
            this.telemetryScopeNoneRadioButton.Location = new System.Drawing.Point(10, 28);
            this.telemetryScopeNoneRadioButton.Name = "telemetryScopeNoneRadioButton";
            this.telemetryScopeNoneRadioButton.Size = new System.Drawing.Size(203, 19);
            this.telemetryScopeNoneRadioButton.TabIndex = 0;
            this.telemetryScopeNoneRadioButton.TabStop = true;
            this.telemetryScopeNoneRadioButton.Text = "Keine Nutzungsdaten übermitteln";
            // 
            // telemetryScopeCeipRadioButton
            // 
            this.telemetryScopeCeipRadioButton.AutoSize = true;
            this.telemetryScopeCeipRadioButton.Location = new System.Drawing.Point(10, 53);
            this.telemetryScopeCeipRadioButton.Name = "telemetryScopeCeipRadioButton";
            this.telemetryScopeCeipRadioButton.Size = new System.Drawing.Size(360, 19);
            this.telemetryScopeCeipRadioButton.TabIndex = 1;
            this.telemetryScopeCeipRadioButton.Text = "Ihre Nutzungsdaten übermitteln, um Citavi weiter zu verbessern";
            // 
            // telemetryScopeCeipLabel
            // 
            appearance27.FontData.UnderlineAsString = "True";
            this.telemetryScopeCeipLabel.ActiveLinkAppearance = appearance27;
            appearance28.FontData.BoldAsString = "False";
            appearance28.FontData.ItalicAsString = "False";
            appearance28.FontData.Name = "Segoe UI";
            appearance28.FontData.SizeInPoints = 7.5F;
            appearance28.FontData.StrikeoutAsString = "False";
            appearance28.FontData.UnderlineAsString = "False";
            this.telemetryScopeCeipLabel.Appearance = appearance28;
            appearance29.FontData.UnderlineAsString = "True";
            this.telemetryScopeCeipLabel.HotTrackLinkAppearance = appearance29;
            appearance31.FontData.UnderlineAsString = "False";
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.telemetryScopeCeipLabel.LinkAppearance = appearance31;
            this.telemetryScopeCeipLabel.Location = new System.Drawing.Point(28, 73);
            this.telemetryScopeCeipLabel.Name = "telemetryScopeCeipLabel";
            this.telemetryScopeCeipLabel.Size = new System.Drawing.Size(569, 29);
            this.telemetryScopeCeipLabel.TabIndex = 2;
            this.telemetryScopeCeipLabel.TabStop = true;
            this.telemetryScopeCeipLabel.Value = resources.GetString("telemetryScopeCeipLabel.Value");
            appearance32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.telemetryScopeCeipLabel.VisitedLinkAppearance = appearance32;
            // 
            // resetWarningsGroupBox
            // 
            this.resetWarningsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance33.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.resetWarningsGroupBox.ContentAreaAppearance = appearance33;
            this.resetWarningsGroupBox.Controls.Add(this.resetWarningsButton);
            appearance34.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.resetWarningsGroupBox.HeaderAppearance = appearance34;
            this.resetWarningsGroupBox.Location = new System.Drawing.Point(10, 190);
            this.resetWarningsGroupBox.Name = "resetWarningsGroupBox";
            this.resetWarningsGroupBox.Size = new System.Drawing.Size(609, 63);
            this.resetWarningsGroupBox.TabIndex = 2;
            this.resetWarningsGroupBox.Text = "Programmhinweise";
            // 
            // resetWarningsButton
            // 
            this.resetWarningsButton.AutoSize = true;
            this.resetWarningsButton.Location = new System.Drawing.Point(12, 28);
            this.resetWarningsButton.Margin = new System.Windows.Forms.Padding(10);
            this.resetWarningsButton.MaximumSize = new System.Drawing.Size(0, 23);
            this.resetWarningsButton.MinimumSize = new System.Drawing.Size(0, 23);
            this.resetWarningsButton.Name = "resetWarningsButton";
            this.resetWarningsButton.Size = new System.Drawing.Size(263, 23);
            this.resetWarningsButton.TabIndex = 0;
            this.resetWarningsButton.Text = "Alle ausgeblendeten Hinweise wieder anzeigen";
            this.resetWarningsButton.Click += new System.EventHandler(this.resetWarningsButton_Click);
            this.resetWarningsButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // startFormGroupBox
            // 
            this.startFormGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance35.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.startFormGroupBox.ContentAreaAppearance = appearance35;
            this.startFormGroupBox.Controls.Add(this.openLastProjectDirectlyCheckBox);
            this.startFormGroupBox.Controls.Add(this.clearHistoryButton);
            appearance36.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.startFormGroupBox.HeaderAppearance = appearance36;
            this.startFormGroupBox.Location = new System.Drawing.Point(10, 85);
            this.startFormGroupBox.Name = "startFormGroupBox";
            this.startFormGroupBox.Size = new System.Drawing.Size(609, 95);
            this.startFormGroupBox.TabIndex = 1;
            this.startFormGroupBox.Text = "Inhalt des Startfensters";
            // 
            // openLastProjectDirectlyCheckBox
            // 
            this.openLastProjectDirectlyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.openLastProjectDirectlyCheckBox.AutoSize = true;
            this.openLastProjectDirectlyCheckBox.Location = new System.Drawing.Point(13, 28);
            this.openLastProjectDirectlyCheckBox.Name = "openLastProjectDirectlyCheckBox";
            this.openLastProjectDirectlyCheckBox.Size = new System.Drawing.Size(446, 19);
            this.openLastProjectDirectlyCheckBox.TabIndex = 0;
            this.openLastProjectDirectlyCheckBox.Text = "Beim Start zuletzt bearbeitetes Projekt direkt öffnen (Startfenster nicht anzeige" +
    "n)";
            this.openLastProjectDirectlyCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.openLastProjectDirectlyCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // clearHistoryButton
            // 
            this.clearHistoryButton.AutoSize = true;
            this.clearHistoryButton.Location = new System.Drawing.Point(13, 60);
            this.clearHistoryButton.MaximumSize = new System.Drawing.Size(0, 23);
            this.clearHistoryButton.MinimumSize = new System.Drawing.Size(0, 23);
            this.clearHistoryButton.Name = "clearHistoryButton";
            this.clearHistoryButton.Size = new System.Drawing.Size(240, 23);
            this.clearHistoryButton.TabIndex = 1;
            this.clearHistoryButton.Text = "Liste der zuletzt geöffneten Projekte leeren";
            this.clearHistoryButton.Click += new System.EventHandler(this.clearHistoryButton_Click);
            this.clearHistoryButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.clearHistoryButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // userNameGroupBox
            // 
            this.userNameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance37.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.userNameGroupBox.ContentAreaAppearance = appearance37;
            this.userNameGroupBox.Controls.Add(this.userNameLabel);
            this.userNameGroupBox.Controls.Add(this.userNameEditor);
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.userNameGroupBox.HeaderAppearance = appearance6;
            this.userNameGroupBox.Location = new System.Drawing.Point(10, 15);
            this.userNameGroupBox.Name = "userNameGroupBox";
            this.userNameGroupBox.Size = new System.Drawing.Size(609, 60);
            this.userNameGroupBox.TabIndex = 0;
            this.userNameGroupBox.Text = "Ihr Benutzername";
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new System.Drawing.Point(10, 28);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(107, 15);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = "Für lokale Projekte:";
            // 
            // userNameEditor
            // 
            this.userNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.userNameEditor.Location = new System.Drawing.Point(173, 25);
            this.userNameEditor.MaxLength = 50;
            this.userNameEditor.Name = "userNameEditor";
            this.userNameEditor.Size = new System.Drawing.Size(424, 21);
            this.userNameEditor.TabIndex = 1;
            this.userNameEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.userNameEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.pdfOptionsGroupBox);
            this.ultraTabPageControl3.Controls.Add(this.onlineSettingsStoreLabel);
            this.ultraTabPageControl3.Controls.Add(this.localSettingsStoreLabel);
            this.ultraTabPageControl3.Controls.Add(this.backupGroupBox);
            this.ultraTabPageControl3.Controls.Add(this.pathGroupBox);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.ultraTabPageControl3.Size = new System.Drawing.Size(632, 504);
            this.ultraTabPageControl3.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.ultraTabPageControl3.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // pdfOptionsGroupBox
            // 
            this.pdfOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance15.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.pdfOptionsGroupBox.ContentAreaAppearance = appearance15;
            this.pdfOptionsGroupBox.Controls.Add(this.pdfCompressionCheckBox);
            appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.pdfOptionsGroupBox.HeaderAppearance = appearance16;
            this.pdfOptionsGroupBox.Location = new System.Drawing.Point(10, 374);
            this.pdfOptionsGroupBox.Name = "pdfOptionsGroupBox";
            this.pdfOptionsGroupBox.Size = new System.Drawing.Size(609, 52);
            this.pdfOptionsGroupBox.TabIndex = 8;
            this.pdfOptionsGroupBox.Text = "Compress PDF files in Cloud Projects";
            this.pdfOptionsGroupBox.Visible = false;
            // 
            // pdfCompressionCheckBox
            // 
            this.pdfCompressionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfCompressionCheckBox.AutoSize = true;
            this.pdfCompressionCheckBox.Location = new System.Drawing.Point(12, 23);
            this.pdfCompressionCheckBox.Name = "pdfCompressionCheckBox";
            this.pdfCompressionCheckBox.Size = new System.Drawing.Size(167, 19);
            this.pdfCompressionCheckBox.TabIndex = 2;
            this.pdfCompressionCheckBox.Text = "Compress PDF Files enable";
            this.pdfCompressionCheckBox.Visible = false;
            this.pdfCompressionCheckBox.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // onlineSettingsStoreLabel
            // 
            this.onlineSettingsStoreLabel.Location = new System.Drawing.Point(20, 303);
            this.onlineSettingsStoreLabel.Name = "onlineSettingsStoreLabel";
            this.onlineSettingsStoreLabel.Size = new System.Drawing.Size(48, 15);
            this.onlineSettingsStoreLabel.TabIndex = 7;
            this.onlineSettingsStoreLabel.Text = "Online: ";
            this.onlineSettingsStoreLabel.Visible = false;
            // 
            // localSettingsStoreLabel
            // 
            this.localSettingsStoreLabel.Location = new System.Drawing.Point(20, 281);
            this.localSettingsStoreLabel.Name = "localSettingsStoreLabel";
            this.localSettingsStoreLabel.Size = new System.Drawing.Size(41, 15);
            this.localSettingsStoreLabel.TabIndex = 6;
            this.localSettingsStoreLabel.Text = "Lokal: ";
            this.localSettingsStoreLabel.Visible = false;
            // 
            // backupGroupBox
            // 
            this.backupGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance45.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.backupGroupBox.ContentAreaAppearance = appearance45;
            this.backupGroupBox.Controls.Add(this.createBackupCheckBox);
            this.backupGroupBox.Controls.Add(this.showBackupFolderInExplorerLabel);
            this.backupGroupBox.Controls.Add(this.backupFolderPathBrowseButton);
            this.backupGroupBox.Controls.Add(this.numberOfBackupGenerationsEditor);
            this.backupGroupBox.Controls.Add(this.backupFolderPathEditor);
            this.backupGroupBox.Controls.Add(this.numberOfBackupGenerationsLabel);
            this.backupGroupBox.Controls.Add(this.backupFolderPathLabel);
            appearance46.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.backupGroupBox.HeaderAppearance = appearance46;
            this.backupGroupBox.Location = new System.Drawing.Point(10, 120);
            this.backupGroupBox.Name = "backupGroupBox";
            this.backupGroupBox.Size = new System.Drawing.Size(609, 135);
            this.backupGroupBox.TabIndex = 1;
            this.backupGroupBox.Text = "Sicherungskopien";
            // 
            // createBackupCheckBox
            // 
            this.createBackupCheckBox.AutoSize = true;
            this.createBackupCheckBox.Location = new System.Drawing.Point(13, 27);
            this.createBackupCheckBox.Name = "createBackupCheckBox";
            this.createBackupCheckBox.Size = new System.Drawing.Size(167, 19);
            this.createBackupCheckBox.TabIndex = 8;
            this.createBackupCheckBox.Text = "Sicherungskopien erstellen";
            this.createBackupCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.createBackupCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // showBackupFolderInExplorerLabel
            // 
            this.showBackupFolderInExplorerLabel.Location = new System.Drawing.Point(170, 80);
            this.showBackupFolderInExplorerLabel.Name = "showBackupFolderInExplorerLabel";
            this.showBackupFolderInExplorerLabel.Size = new System.Drawing.Size(170, 15);
            this.showBackupFolderInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
            this.showBackupFolderInExplorerLabel.TabIndex = 5;
            this.showBackupFolderInExplorerLabel.TabStop = true;
            this.showBackupFolderInExplorerLabel.Text = "Im Windows-Explorer anzeigen";
            this.showBackupFolderInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openFolderLabel_LinkClicked);
            // 
            // backupFolderPathBrowseButton
            // 
            this.backupFolderPathBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.backupFolderPathBrowseButton.Location = new System.Drawing.Point(499, 52);
            this.backupFolderPathBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.backupFolderPathBrowseButton.Name = "backupFolderPathBrowseButton";
            this.backupFolderPathBrowseButton.Size = new System.Drawing.Size(100, 23);
            this.backupFolderPathBrowseButton.TabIndex = 4;
            this.backupFolderPathBrowseButton.Text = "Durchsuchen...";
            this.backupFolderPathBrowseButton.Click += new System.EventHandler(this.backupFolderPathBrowseButton_Click);
            // 
            // numberOfBackupGenerationsEditor
            // 
            appearance132.TextHAlignAsString = "Right";
            this.numberOfBackupGenerationsEditor.Appearance = appearance132;
            spinEditorButton2.Key = "SpinButton";
            this.numberOfBackupGenerationsEditor.ButtonsRight.AddRange(new Infragistics.Win.UltraWinEditors.EditorButtonBase[] {
            spinEditorButton2});
            this.numberOfBackupGenerationsEditor.DefaultMeasurementUnitType = ZenlaNia.MeasurementUnitType.Integer;
            this.numberOfBackupGenerationsEditor.FallbackValue = ((float)(3));
            this.numberOfBackupGenerationsEditor.IncrementBy = ((float)(1));
            this.numberOfBackupGenerationsEditor.Location = new System.Drawing.Point(173, 101);
            this.numberOfBackupGenerationsEditor.MaxValue = ((float)(100));
            this.numberOfBackupGenerationsEditor.MinValue = ((float)(1));
            this.numberOfBackupGenerationsEditor.Name = "numberOfBackupGenerationsEditor";
            this.numberOfBackupGenerationsEditor.Size = new System.Drawing.Size(70, 23);
            this.numberOfBackupGenerationsEditor.TabIndex = 7;
            this.numberOfBackupGenerationsEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.numberOfBackupGenerationsEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // backupFolderPathEditor
            // 
            this.backupFolderPathEditor.AllowCut = false;
            this.backupFolderPathEditor.AllowPaste = false;
            this.backupFolderPathEditor.AllowUndo = false;
            this.backupFolderPathEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.backupFolderPathEditor.Location = new System.Drawing.Point(173, 53);
            this.backupFolderPathEditor.Name = "backupFolderPathEditor";
            this.backupFolderPathEditor.ReadOnly = true;
            this.backupFolderPathEditor.ShowDisabledStateAsGreyText = true;
            this.backupFolderPathEditor.Size = new System.Drawing.Size(320, 21);
            this.backupFolderPathEditor.TabIndex = 3;
            this.backupFolderPathEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.backupFolderPathEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // numberOfBackupGenerationsLabel
            // 
            this.numberOfBackupGenerationsLabel.Location = new System.Drawing.Point(10, 104);
            this.numberOfBackupGenerationsLabel.Name = "numberOfBackupGenerationsLabel";
            this.numberOfBackupGenerationsLabel.Size = new System.Drawing.Size(120, 15);
            this.numberOfBackupGenerationsLabel.TabIndex = 6;
            this.numberOfBackupGenerationsLabel.Text = "Anzahl der Versionen:";
            // 
            // backupFolderPathLabel
            // 
            this.backupFolderPathLabel.Location = new System.Drawing.Point(10, 56);
            this.backupFolderPathLabel.Name = "backupFolderPathLabel";
            this.backupFolderPathLabel.Size = new System.Drawing.Size(47, 15);
            this.backupFolderPathLabel.TabIndex = 2;
            this.backupFolderPathLabel.Text = "Ordner:";
            // 
            // pathGroupBox
            // 
            this.pathGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance69.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.pathGroupBox.ContentAreaAppearance = appearance69;
            this.pathGroupBox.Controls.Add(this.showUserDataFolderInExplorerLabel);
            this.pathGroupBox.Controls.Add(this.userDataFolderPathBrowseButton);
            this.pathGroupBox.Controls.Add(this.userDataFolderPathLabel);
            this.pathGroupBox.Controls.Add(this.userDataFolderPathEditor);
            appearance70.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.pathGroupBox.HeaderAppearance = appearance70;
            this.pathGroupBox.Location = new System.Drawing.Point(10, 15);
            this.pathGroupBox.Name = "pathGroupBox";
            this.pathGroupBox.Size = new System.Drawing.Size(609, 79);
            this.pathGroupBox.TabIndex = 0;
            this.pathGroupBox.Text = "Speicherorte";
            this.pathGroupBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.pathGroupBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // showUserDataFolderInExplorerLabel
            // 
            this.showUserDataFolderInExplorerLabel.Location = new System.Drawing.Point(170, 52);
            this.showUserDataFolderInExplorerLabel.Name = "showUserDataFolderInExplorerLabel";
            this.showUserDataFolderInExplorerLabel.Size = new System.Drawing.Size(170, 15);
            this.showUserDataFolderInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
            this.showUserDataFolderInExplorerLabel.TabIndex = 3;
            this.showUserDataFolderInExplorerLabel.TabStop = true;
            this.showUserDataFolderInExplorerLabel.Text = "Im Windows-Explorer anzeigen";
            this.showUserDataFolderInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openFolderLabel_LinkClicked);
            // 
            // userDataFolderPathBrowseButton
            // 
            this.userDataFolderPathBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataFolderPathBrowseButton.Location = new System.Drawing.Point(499, 24);
            this.userDataFolderPathBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.userDataFolderPathBrowseButton.Name = "userDataFolderPathBrowseButton";
            this.userDataFolderPathBrowseButton.Size = new System.Drawing.Size(100, 23);
            this.userDataFolderPathBrowseButton.TabIndex = 2;
            this.userDataFolderPathBrowseButton.Text = "Durchsuchen...";
            this.userDataFolderPathBrowseButton.Click += new System.EventHandler(this.userDataFolderPathBrowseButton_Click);
            // 
            // userDataFolderPathLabel
            // 
            this.userDataFolderPathLabel.Location = new System.Drawing.Point(10, 28);
            this.userDataFolderPathLabel.Name = "userDataFolderPathLabel";
            this.userDataFolderPathLabel.Size = new System.Drawing.Size(95, 15);
            this.userDataFolderPathLabel.TabIndex = 0;
            this.userDataFolderPathLabel.Text = "Benutzerdateien:";
            // 
            // userDataFolderPathEditor
            // 
            this.userDataFolderPathEditor.AllowCut = false;
            this.userDataFolderPathEditor.AllowPaste = false;
            this.userDataFolderPathEditor.AllowUndo = false;
            this.userDataFolderPathEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataFolderPathEditor.Location = new System.Drawing.Point(173, 25);
            this.userDataFolderPathEditor.Name = "userDataFolderPathEditor";
            this.userDataFolderPathEditor.ReadOnly = true;
            this.userDataFolderPathEditor.Size = new System.Drawing.Size(320, 21);
            this.userDataFolderPathEditor.TabIndex = 1;
            this.userDataFolderPathEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.userDataFolderPathEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.transformerTabControl);
            this.ultraTabPageControl4.Controls.Add(this.proxyConfigurationButton);
            this.ultraTabPageControl4.Controls.Add(this.onlineResearchAndImportGroupBox);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.ultraTabPageControl4.Size = new System.Drawing.Size(632, 504);
            this.ultraTabPageControl4.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.ultraTabPageControl4.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // transformerTabControl
            // 
            this.transformerTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance49.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance49.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            appearance49.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.transformerTabControl.Appearance = appearance49;
            appearance50.BackColor = System.Drawing.Color.White;
            appearance50.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.transformerTabControl.ClientAreaAppearance = appearance50;
            this.transformerTabControl.Controls.Add(this.ultraTabSharedControlsPage2);
            this.transformerTabControl.Controls.Add(this.ultraTabPageControl6);
            this.transformerTabControl.Controls.Add(this.ultraTabPageControl7);
            this.transformerTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.transformerTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.transformerTabControl.Location = new System.Drawing.Point(10, 148);
            this.transformerTabControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.transformerTabControl.Name = "transformerTabControl";
            appearance51.BackColor = System.Drawing.Color.White;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance51.ForeColor = System.Drawing.Color.Black;
            this.transformerTabControl.SelectedTabAppearance = appearance51;
            this.transformerTabControl.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.transformerTabControl.Size = new System.Drawing.Size(609, 295);
            this.transformerTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.transformerTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            appearance52.BackColor = System.Drawing.Color.White;
            appearance52.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.transformerTabControl.TabHeaderAreaAppearance = appearance52;
            this.transformerTabControl.TabIndex = 1;
            ultraTab8.TabPage = this.ultraTabPageControl6;
            ultraTab8.Text = "ISBN-Recherche";
            ultraTab9.TabPage = this.ultraTabPageControl7;
            ultraTab9.Text = "Standort-Recherche";
            this.transformerTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab8,
            ultraTab9});
            this.transformerTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.transformerTabControl_SelectedTabChanged);
            this.transformerTabControl.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(607, 266);
            // 
            // proxyConfigurationButton
            // 
            this.proxyConfigurationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.proxyConfigurationButton.Location = new System.Drawing.Point(9, 474);
            this.proxyConfigurationButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
            this.proxyConfigurationButton.Name = "proxyConfigurationButton";
            this.proxyConfigurationButton.Size = new System.Drawing.Size(155, 23);
            this.proxyConfigurationButton.TabIndex = 2;
            this.proxyConfigurationButton.Text = "Proxy-Einstellungen...";
            this.proxyConfigurationButton.Click += new System.EventHandler(this.proxyConfigurationButton_Click);
            this.proxyConfigurationButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.proxyConfigurationButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // onlineResearchAndImportGroupBox
            // 
            this.onlineResearchAndImportGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance53.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.onlineResearchAndImportGroupBox.ContentAreaAppearance = appearance53;
            this.onlineResearchAndImportGroupBox.Controls.Add(this.changeOnlineCredentialsLabel);
            this.onlineResearchAndImportGroupBox.Controls.Add(this.downloadKeywordsCheckBox);
            this.onlineResearchAndImportGroupBox.Controls.Add(this.downloadLocationsCheckBox);
            this.onlineResearchAndImportGroupBox.Controls.Add(this.directImportCheckBox);
            appearance54.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.onlineResearchAndImportGroupBox.HeaderAppearance = appearance54;
            this.onlineResearchAndImportGroupBox.Location = new System.Drawing.Point(10, 15);
            this.onlineResearchAndImportGroupBox.Name = "onlineResearchAndImportGroupBox";
            this.onlineResearchAndImportGroupBox.Size = new System.Drawing.Size(609, 120);
            this.onlineResearchAndImportGroupBox.TabIndex = 0;
            this.onlineResearchAndImportGroupBox.Text = "Online-Recherche und Import";
            this.onlineResearchAndImportGroupBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.onlineResearchAndImportGroupBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // changeOnlineCredentialsLabel
            // 
            this.changeOnlineCredentialsLabel.Location = new System.Drawing.Point(5, 93);
            this.changeOnlineCredentialsLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
            this.changeOnlineCredentialsLabel.Name = "changeOnlineCredentialsLabel";
            this.changeOnlineCredentialsLabel.Size = new System.Drawing.Size(287, 15);
            this.changeOnlineCredentialsLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
            this.changeOnlineCredentialsLabel.TabIndex = 3;
            this.changeOnlineCredentialsLabel.TabStop = true;
            this.changeOnlineCredentialsLabel.Text = "Zugangsdaten zu geschützten Datenbanken ändern...";
            this.changeOnlineCredentialsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.changeOnlineCredentialsLabel_LinkClicked);
            this.changeOnlineCredentialsLabel.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.changeOnlineCredentialsLabel.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // downloadKeywordsCheckBox
            // 
            this.downloadKeywordsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadKeywordsCheckBox.AutoSize = true;
            this.downloadKeywordsCheckBox.Location = new System.Drawing.Point(10, 28);
            this.downloadKeywordsCheckBox.Name = "downloadKeywordsCheckBox";
            this.downloadKeywordsCheckBox.Size = new System.Drawing.Size(166, 19);
            this.downloadKeywordsCheckBox.TabIndex = 0;
            this.downloadKeywordsCheckBox.Text = "Schlagwörter übernehmen";
            this.downloadKeywordsCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.downloadKeywordsCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // downloadLocationsCheckBox
            // 
            this.downloadLocationsCheckBox.AutoSize = true;
            this.downloadLocationsCheckBox.Location = new System.Drawing.Point(10, 48);
            this.downloadLocationsCheckBox.Name = "downloadLocationsCheckBox";
            this.downloadLocationsCheckBox.Size = new System.Drawing.Size(188, 19);
            this.downloadLocationsCheckBox.TabIndex = 1;
            this.downloadLocationsCheckBox.Text = "Standortangaben übernehmen";
            this.downloadLocationsCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.downloadLocationsCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // directImportCheckBox
            // 
            this.directImportCheckBox.AutoSize = true;
            this.directImportCheckBox.Location = new System.Drawing.Point(10, 68);
            this.directImportCheckBox.Name = "directImportCheckBox";
            this.directImportCheckBox.Size = new System.Drawing.Size(179, 19);
            this.directImportCheckBox.TabIndex = 2;
            this.directImportCheckBox.Text = "Direkten Import ermöglichen";
            this.directImportCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.directImportCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // openUrlTabPageControl
            // 
            this.openUrlTabPageControl.Controls.Add(this.bookstoreGroupBox);
            this.openUrlTabPageControl.Controls.Add(this.openUrlGroupBox);
            this.openUrlTabPageControl.Controls.Add(this.rssFeedGroupBox);
            this.openUrlTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.openUrlTabPageControl.Name = "openUrlTabPageControl";
            this.openUrlTabPageControl.Size = new System.Drawing.Size(632, 504);
            this.openUrlTabPageControl.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.openUrlTabPageControl.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // bookstoreGroupBox
            // 
            this.bookstoreGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance61.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.bookstoreGroupBox.ContentAreaAppearance = appearance61;
            this.bookstoreGroupBox.Controls.Add(this.favoriteBookstoreLinkLabel);
            this.bookstoreGroupBox.Controls.Add(this.favoriteBookstoreEditor);
            appearance62.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.bookstoreGroupBox.HeaderAppearance = appearance62;
            this.bookstoreGroupBox.Location = new System.Drawing.Point(10, 429);
            this.bookstoreGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.bookstoreGroupBox.Name = "bookstoreGroupBox";
            this.bookstoreGroupBox.Size = new System.Drawing.Size(612, 65);
            this.bookstoreGroupBox.TabIndex = 4;
            this.bookstoreGroupBox.Text = "Online-Buchhandlungen";
            this.bookstoreGroupBox.Visible = false;
            // 
            // favoriteBookstoreLinkLabel
            // 
            this.favoriteBookstoreLinkLabel.AutoSize = false;
            this.favoriteBookstoreLinkLabel.Location = new System.Drawing.Point(11, 29);
            this.favoriteBookstoreLinkLabel.Name = "favoriteBookstoreLinkLabel";
            this.favoriteBookstoreLinkLabel.Size = new System.Drawing.Size(142, 15);
            this.favoriteBookstoreLinkLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
            this.favoriteBookstoreLinkLabel.TabIndex = 2;
            this.favoriteBookstoreLinkLabel.TabStop = true;
            this.favoriteBookstoreLinkLabel.Text = "Online-Buchhandlungen:";
            this.favoriteBookstoreLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.favoriteBookstoreLinkLabel_LinkClicked);
            // 
            // favoriteBookstoreEditor
            // 
            this.favoriteBookstoreEditor.AllowCut = false;
            this.favoriteBookstoreEditor.AllowPaste = false;
            this.favoriteBookstoreEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.favoriteBookstoreEditor.Location = new System.Drawing.Point(158, 27);
            this.favoriteBookstoreEditor.Name = "favoriteBookstoreEditor";
            this.favoriteBookstoreEditor.ReadOnly = true;
            this.favoriteBookstoreEditor.Size = new System.Drawing.Size(441, 21);
            this.favoriteBookstoreEditor.TabIndex = 3;
            this.favoriteBookstoreEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.favoriteBookstoreEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // openUrlGroupBox
            // 
            this.openUrlGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance63.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.openUrlGroupBox.ContentAreaAppearance = appearance63;
            this.openUrlGroupBox.Controls.Add(this.hasEZProxyHANLabel);
            this.openUrlGroupBox.Controls.Add(this.hasOpenURLLabel);
            this.openUrlGroupBox.Controls.Add(this.openUrl_Add_Button);
            this.openUrlGroupBox.Controls.Add(this.openUrl_Name_TextEditor);
            this.openUrlGroupBox.Controls.Add(this.openUrl_Manuel_RadioButton);
            this.openUrlGroupBox.Controls.Add(this.openUrl_BackOffice_RadioButton);
            this.openUrlGroupBox.Controls.Add(this.ezProxyUrlTextEditor);
            this.openUrlGroupBox.Controls.Add(this.ezProxyUrlLabel);
            this.openUrlGroupBox.Controls.Add(this.baseUrlLabel);
            this.openUrlGroupBox.Controls.Add(this.openUrlBaseUrlEditor);
            appearance64.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.openUrlGroupBox.HeaderAppearance = appearance64;
            this.openUrlGroupBox.Location = new System.Drawing.Point(10, 15);
            this.openUrlGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.openUrlGroupBox.Name = "openUrlGroupBox";
            this.openUrlGroupBox.Size = new System.Drawing.Size(612, 150);
            this.openUrlGroupBox.TabIndex = 0;
            this.openUrlGroupBox.Text = "Zugang zu E-Ressourcen";
            // 
            // hasEZProxyHANLabel
            // 
            this.hasEZProxyHANLabel.AutoSize = false;
            this.hasEZProxyHANLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Okay;
            this.hasEZProxyHANLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.hasEZProxyHANLabel.Location = new System.Drawing.Point(320, 48);
            this.hasEZProxyHANLabel.Margin = new System.Windows.Forms.Padding(10, 0, 5, 0);
            this.hasEZProxyHANLabel.Name = "hasEZProxyHANLabel";
            this.hasEZProxyHANLabel.Size = new System.Drawing.Size(102, 23);
            this.hasEZProxyHANLabel.TabIndex = 9;
            this.hasEZProxyHANLabel.Text = "EZproxy/HAN";
            this.hasEZProxyHANLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.hasEZProxyHANLabel.Visible = false;
            // 
            // hasOpenURLLabel
            // 
            this.hasOpenURLLabel.AutoSize = false;
            this.hasOpenURLLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Okay;
            this.hasOpenURLLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.hasOpenURLLabel.Location = new System.Drawing.Point(217, 48);
            this.hasOpenURLLabel.Name = "hasOpenURLLabel";
            this.hasOpenURLLabel.Size = new System.Drawing.Size(80, 23);
            this.hasOpenURLLabel.TabIndex = 8;
            this.hasOpenURLLabel.Text = "OpenURL";
            this.hasOpenURLLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.hasOpenURLLabel.Visible = false;
            // 
            // openUrl_Add_Button
            // 
            this.openUrl_Add_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openUrl_Add_Button.Location = new System.Drawing.Point(509, 24);
            this.openUrl_Add_Button.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.openUrl_Add_Button.Name = "openUrl_Add_Button";
            this.openUrl_Add_Button.Size = new System.Drawing.Size(90, 23);
            this.openUrl_Add_Button.TabIndex = 2;
            this.openUrl_Add_Button.Text = "Auswählen";
            this.openUrl_Add_Button.Click += new System.EventHandler(this.openUrl_Add_Button_Click);
            this.openUrl_Add_Button.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // openUrl_Name_TextEditor
            // 
            this.openUrl_Name_TextEditor.AllowCut = false;
            this.openUrl_Name_TextEditor.AllowPaste = false;
            this.openUrl_Name_TextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.openUrl_Name_TextEditor.Enabled = false;
            this.openUrl_Name_TextEditor.Location = new System.Drawing.Point(220, 26);
            this.openUrl_Name_TextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            this.openUrl_Name_TextEditor.Name = "openUrl_Name_TextEditor";
            this.openUrl_Name_TextEditor.ReadOnly = true;
            this.openUrl_Name_TextEditor.ShowDisabledStateAsGreyText = true;
            this.openUrl_Name_TextEditor.Size = new System.Drawing.Size(274, 21);
            this.openUrl_Name_TextEditor.TabIndex = 1;
            this.openUrl_Name_TextEditor.Enter += new System.EventHandler(this.openUrl_Name_TextEditor_Enter);
            this.openUrl_Name_TextEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // openUrl_Manuel_RadioButton
            // 
            this.openUrl_Manuel_RadioButton.Location = new System.Drawing.Point(13, 70);
            this.openUrl_Manuel_RadioButton.Name = "openUrl_Manuel_RadioButton";
            this.openUrl_Manuel_RadioButton.Size = new System.Drawing.Size(202, 19);
            this.openUrl_Manuel_RadioButton.TabIndex = 3;
            this.openUrl_Manuel_RadioButton.Text = "URLs manuell eintragen";
            // 
            // openUrl_BackOffice_RadioButton
            // 
            this.openUrl_BackOffice_RadioButton.Checked = true;
            this.openUrl_BackOffice_RadioButton.Location = new System.Drawing.Point(13, 26);
            this.openUrl_BackOffice_RadioButton.Name = "openUrl_BackOffice_RadioButton";
            this.openUrl_BackOffice_RadioButton.Size = new System.Drawing.Size(202, 19);
            this.openUrl_BackOffice_RadioButton.TabIndex = 0;
            this.openUrl_BackOffice_RadioButton.TabStop = true;
            this.openUrl_BackOffice_RadioButton.Text = "Über diese Organisation:";
            // 
            // ezProxyUrlTextEditor
            // 
            this.ezProxyUrlTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ezProxyUrlTextEditor.Location = new System.Drawing.Point(220, 115);
            this.ezProxyUrlTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            this.ezProxyUrlTextEditor.Name = "ezProxyUrlTextEditor";
            this.ezProxyUrlTextEditor.Size = new System.Drawing.Size(380, 21);
            this.ezProxyUrlTextEditor.TabIndex = 7;
            this.ezProxyUrlTextEditor.Enter += new System.EventHandler(this.openUrlBaseUrlEditor_Enter);
            this.ezProxyUrlTextEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ezProxyUrlLabel
            // 
            this.ezProxyUrlLabel.AutoSize = false;
            this.ezProxyUrlLabel.Location = new System.Drawing.Point(60, 117);
            this.ezProxyUrlLabel.Name = "ezProxyUrlLabel";
            this.ezProxyUrlLabel.Size = new System.Drawing.Size(155, 15);
            this.ezProxyUrlLabel.TabIndex = 6;
            this.ezProxyUrlLabel.Text = "EZproxy URL:";
            this.ezProxyUrlLabel.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.ezProxyUrlLabel.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // baseUrlLabel
            // 
            this.baseUrlLabel.AutoSize = false;
            this.baseUrlLabel.Location = new System.Drawing.Point(60, 97);
            this.baseUrlLabel.Name = "baseUrlLabel";
            this.baseUrlLabel.Size = new System.Drawing.Size(155, 15);
            this.baseUrlLabel.TabIndex = 4;
            this.baseUrlLabel.Text = "OpenURL:";
            this.baseUrlLabel.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // openUrlBaseUrlEditor
            // 
            this.openUrlBaseUrlEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.openUrlBaseUrlEditor.Location = new System.Drawing.Point(220, 95);
            this.openUrlBaseUrlEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            this.openUrlBaseUrlEditor.Name = "openUrlBaseUrlEditor";
            this.openUrlBaseUrlEditor.Size = new System.Drawing.Size(380, 21);
            this.openUrlBaseUrlEditor.TabIndex = 5;
            this.openUrlBaseUrlEditor.Enter += new System.EventHandler(this.openUrlBaseUrlEditor_Enter);
            this.openUrlBaseUrlEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // rssFeedGroupBox
            // 
            this.rssFeedGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance65.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.rssFeedGroupBox.ContentAreaAppearance = appearance65;
            this.rssFeedGroupBox.Controls.Add(this.addFeedButton);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedTitleLabel);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedRemoveButton);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedAddTextEditor);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedAddLabel);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedGrid);
            this.rssFeedGroupBox.Controls.Add(this.rssFeedMarkAllAsUnreadButton);
            appearance66.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.rssFeedGroupBox.HeaderAppearance = appearance66;
            this.rssFeedGroupBox.Location = new System.Drawing.Point(10, 180);
            this.rssFeedGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.rssFeedGroupBox.Name = "rssFeedGroupBox";
            this.rssFeedGroupBox.Size = new System.Drawing.Size(612, 240);
            this.rssFeedGroupBox.TabIndex = 0;
            this.rssFeedGroupBox.Text = "RSS";
            this.rssFeedGroupBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedGroupBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // addFeedButton
            // 
            this.addFeedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addFeedButton.Location = new System.Drawing.Point(510, 43);
            this.addFeedButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.addFeedButton.Name = "addFeedButton";
            this.addFeedButton.Size = new System.Drawing.Size(90, 23);
            this.addFeedButton.TabIndex = 6;
            this.addFeedButton.Text = "Hinzufügen";
            this.addFeedButton.Click += new System.EventHandler(this.addFeedButton_Click);
            this.addFeedButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.addFeedButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // rssFeedTitleLabel
            // 
            this.rssFeedTitleLabel.Location = new System.Drawing.Point(10, 81);
            this.rssFeedTitleLabel.Name = "rssFeedTitleLabel";
            this.rssFeedTitleLabel.Size = new System.Drawing.Size(102, 15);
            this.rssFeedTitleLabel.TabIndex = 2;
            this.rssFeedTitleLabel.Text = "Abonnierte Feeds:";
            // 
            // rssFeedRemoveButton
            // 
            this.rssFeedRemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rssFeedRemoveButton.Location = new System.Drawing.Point(14, 205);
            this.rssFeedRemoveButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.rssFeedRemoveButton.Name = "rssFeedRemoveButton";
            this.rssFeedRemoveButton.Size = new System.Drawing.Size(90, 23);
            this.rssFeedRemoveButton.TabIndex = 4;
            this.rssFeedRemoveButton.Text = "Löschen";
            this.rssFeedRemoveButton.Click += new System.EventHandler(this.rssFeedRemoveButton_Click);
            this.rssFeedRemoveButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedRemoveButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // rssFeedAddTextEditor
            // 
            this.rssFeedAddTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rssFeedAddTextEditor.Location = new System.Drawing.Point(13, 43);
            this.rssFeedAddTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 10, 10);
            this.rssFeedAddTextEditor.Name = "rssFeedAddTextEditor";
            this.rssFeedAddTextEditor.Size = new System.Drawing.Size(481, 21);
            this.rssFeedAddTextEditor.TabIndex = 1;
            this.rssFeedAddTextEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedAddTextEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedAddTextEditor.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.rssFeedAddTextEditor_PreviewKeyDown);
            // 
            // rssFeedAddLabel
            // 
            this.rssFeedAddLabel.Location = new System.Drawing.Point(10, 23);
            this.rssFeedAddLabel.Name = "rssFeedAddLabel";
            this.rssFeedAddLabel.Size = new System.Drawing.Size(98, 15);
            this.rssFeedAddLabel.TabIndex = 0;
            this.rssFeedAddLabel.Text = "Feed hinzufügen:";
            // 
            // rssFeedGrid
            // 
            this.rssFeedGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rssFeedGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand3.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.rssFeedGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.rssFeedGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.rssFeedGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.rssFeedGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.rssFeedGrid.DisplayLayout.MaxBandDepth = 1;
            this.rssFeedGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.rssFeedGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.rssFeedGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.rssFeedGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.rssFeedGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.rssFeedGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance55.BorderColor = System.Drawing.Color.LightGray;
            appearance55.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.rssFeedGrid.DisplayLayout.Override.CellAppearance = appearance55;
            this.rssFeedGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance56.TextHAlignAsString = "Left";
            appearance56.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.rssFeedGrid.DisplayLayout.Override.HeaderAppearance = appearance56;
            appearance59.TextHAlignAsString = "Left";
            appearance59.TextVAlignAsString = "Middle";
            this.rssFeedGrid.DisplayLayout.Override.RowAppearance = appearance59;
            this.rssFeedGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.rssFeedGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this.rssFeedGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.rssFeedGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.rssFeedGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.rssFeedGrid.Location = new System.Drawing.Point(13, 101);
            this.rssFeedGrid.Margin = new System.Windows.Forms.Padding(0, 5, 20, 0);
            this.rssFeedGrid.Name = "rssFeedGrid";
            this.rssFeedGrid.Size = new System.Drawing.Size(587, 94);
            this.rssFeedGrid.TabIndex = 3;
            this.rssFeedGrid.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedGrid.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // rssFeedMarkAllAsUnreadButton
            // 
            this.rssFeedMarkAllAsUnreadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rssFeedMarkAllAsUnreadButton.Location = new System.Drawing.Point(289, 205);
            this.rssFeedMarkAllAsUnreadButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.rssFeedMarkAllAsUnreadButton.Name = "rssFeedMarkAllAsUnreadButton";
            this.rssFeedMarkAllAsUnreadButton.Size = new System.Drawing.Size(310, 23);
            this.rssFeedMarkAllAsUnreadButton.TabIndex = 5;
            this.rssFeedMarkAllAsUnreadButton.Text = "Ausgeblendete RSS-Nachrichten wieder anzeigen";
            this.rssFeedMarkAllAsUnreadButton.Click += new System.EventHandler(this.rssFeedMarkAllAsUnreadButton_Click);
            this.rssFeedMarkAllAsUnreadButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.rssFeedMarkAllAsUnreadButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // formattingTabPageControl
            // 
            this.formattingTabPageControl.Controls.Add(this.copyOrExportQuotations);
            this.formattingTabPageControl.Controls.Add(this.defaultFontForRtfGroupBox);
            this.formattingTabPageControl.Controls.Add(this.dateTimeFormatEditor);
            this.formattingTabPageControl.Controls.Add(this.dateTimeFormatLabel);
            this.formattingTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.formattingTabPageControl.Name = "formattingTabPageControl";
            this.formattingTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.formattingTabPageControl.Size = new System.Drawing.Size(632, 504);
            this.formattingTabPageControl.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.formattingTabPageControl.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // copyOrExportQuotations
            // 
            this.copyOrExportQuotations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance95.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.copyOrExportQuotations.ContentAreaAppearance = appearance95;
            this.copyOrExportQuotations.Controls.Add(this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox);
            this.copyOrExportQuotations.Controls.Add(this.resampleImagesInRtfCheckBox);
            this.copyOrExportQuotations.Controls.Add(this.embedImagesInRtfCheckBox);
            appearance96.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.copyOrExportQuotations.HeaderAppearance = appearance96;
            this.copyOrExportQuotations.Location = new System.Drawing.Point(10, 164);
            this.copyOrExportQuotations.Name = "copyOrExportQuotations";
            this.copyOrExportQuotations.Size = new System.Drawing.Size(609, 96);
            this.copyOrExportQuotations.TabIndex = 1;
            this.copyOrExportQuotations.Text = "Wissenselemente";
            this.copyOrExportQuotations.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.copyOrExportQuotations.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // includeCoreStatementWhenInsertingKnowledgeItemCheckBox
            // 
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.AutoSize = true;
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Location = new System.Drawing.Point(12, 27);
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Name = "includeCoreStatementWhenInsertingKnowledgeItemCheckBox";
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Size = new System.Drawing.Size(161, 19);
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.TabIndex = 2;
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Text = "Kernaussage einschließen";
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // resampleImagesInRtfCheckBox
            // 
            this.resampleImagesInRtfCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.resampleImagesInRtfCheckBox.AutoSize = true;
            this.resampleImagesInRtfCheckBox.Location = new System.Drawing.Point(32, 67);
            this.resampleImagesInRtfCheckBox.Name = "resampleImagesInRtfCheckBox";
            this.resampleImagesInRtfCheckBox.Size = new System.Drawing.Size(139, 19);
            this.resampleImagesInRtfCheckBox.TabIndex = 5;
            this.resampleImagesInRtfCheckBox.Text = "Auflösung reduzieren";
            this.resampleImagesInRtfCheckBox.CheckedChanged += new System.EventHandler(this.resampleImagesInRtfCheckBox_CheckedChanged);
            this.resampleImagesInRtfCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.resampleImagesInRtfCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // embedImagesInRtfCheckBox
            // 
            this.embedImagesInRtfCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.embedImagesInRtfCheckBox.AutoSize = true;
            this.embedImagesInRtfCheckBox.Location = new System.Drawing.Point(12, 47);
            this.embedImagesInRtfCheckBox.Name = "embedImagesInRtfCheckBox";
            this.embedImagesInRtfCheckBox.Size = new System.Drawing.Size(175, 19);
            this.embedImagesInRtfCheckBox.TabIndex = 3;
            this.embedImagesInRtfCheckBox.Text = "Bilder beim Export einbetten";
            this.embedImagesInRtfCheckBox.CheckedChanged += new System.EventHandler(this.embedImagesInRtfCheckBox_CheckedChanged);
            this.embedImagesInRtfCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.embedImagesInRtfCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // defaultFontForRtfGroupBox
            // 
            this.defaultFontForRtfGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance75.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.defaultFontForRtfGroupBox.ContentAreaAppearance = appearance75;
            this.defaultFontForRtfGroupBox.Controls.Add(this.defaultFontForRtfNameLabel);
            this.defaultFontForRtfGroupBox.Controls.Add(this.defaultFontForRtfSizeEditor);
            this.defaultFontForRtfGroupBox.Controls.Add(this.defaultFontForRtfSizeLabel);
            this.defaultFontForRtfGroupBox.Controls.Add(this.defaultFontForRtfNameEditor);
            this.defaultFontForRtfGroupBox.Controls.Add(this.defaultFontButton);
            this.defaultFontForRtfGroupBox.Controls.Add(this.showFontNamesInFontCheckBox);
            appearance76.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.defaultFontForRtfGroupBox.HeaderAppearance = appearance76;
            this.defaultFontForRtfGroupBox.Location = new System.Drawing.Point(10, 15);
            this.defaultFontForRtfGroupBox.Name = "defaultFontForRtfGroupBox";
            this.defaultFontForRtfGroupBox.Size = new System.Drawing.Size(609, 134);
            this.defaultFontForRtfGroupBox.TabIndex = 0;
            this.defaultFontForRtfGroupBox.Text = "Grundeinstellung für formatierbare Textfelder";
            this.defaultFontForRtfGroupBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.defaultFontForRtfGroupBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // defaultFontForRtfNameLabel
            // 
            this.defaultFontForRtfNameLabel.Location = new System.Drawing.Point(10, 28);
            this.defaultFontForRtfNameLabel.Name = "defaultFontForRtfNameLabel";
            this.defaultFontForRtfNameLabel.Size = new System.Drawing.Size(58, 15);
            this.defaultFontForRtfNameLabel.TabIndex = 0;
            this.defaultFontForRtfNameLabel.Text = "Schriftart:";
            // 
            // defaultFontForRtfSizeEditor
            // 
            appearance133.TextHAlignAsString = "Right";
            this.defaultFontForRtfSizeEditor.Appearance = appearance133;
            spinEditorButton1.Key = "SpinButton";
            this.defaultFontForRtfSizeEditor.ButtonsRight.AddRange(new Infragistics.Win.UltraWinEditors.EditorButtonBase[] {
            spinEditorButton1});
            this.defaultFontForRtfSizeEditor.DefaultMeasurementUnitType = ZenlaNia.MeasurementUnitType.FontSize;
            this.defaultFontForRtfSizeEditor.Location = new System.Drawing.Point(226, 52);
            this.defaultFontForRtfSizeEditor.MaxValue = ((float)(20));
            this.defaultFontForRtfSizeEditor.MinValue = ((float)(8));
            this.defaultFontForRtfSizeEditor.Name = "defaultFontForRtfSizeEditor";
            this.defaultFontForRtfSizeEditor.Size = new System.Drawing.Size(70, 23);
            this.defaultFontForRtfSizeEditor.TabIndex = 3;
            this.defaultFontForRtfSizeEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // defaultFontForRtfSizeLabel
            // 
            this.defaultFontForRtfSizeLabel.Location = new System.Drawing.Point(9, 54);
            this.defaultFontForRtfSizeLabel.Name = "defaultFontForRtfSizeLabel";
            this.defaultFontForRtfSizeLabel.Size = new System.Drawing.Size(75, 15);
            this.defaultFontForRtfSizeLabel.TabIndex = 2;
            this.defaultFontForRtfSizeLabel.Text = "Schriftgröße:";
            // 
            // defaultFontForRtfNameEditor
            // 
            this.defaultFontForRtfNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.defaultFontForRtfNameEditor.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.defaultFontForRtfNameEditor.Location = new System.Drawing.Point(226, 27);
            this.defaultFontForRtfNameEditor.Name = "defaultFontForRtfNameEditor";
            this.defaultFontForRtfNameEditor.Size = new System.Drawing.Size(374, 25);
            this.defaultFontForRtfNameEditor.TabIndex = 1;
            this.defaultFontForRtfNameEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // defaultFontButton
            // 
            this.defaultFontButton.Location = new System.Drawing.Point(227, 99);
            this.defaultFontButton.Name = "defaultFontButton";
            this.defaultFontButton.Size = new System.Drawing.Size(85, 23);
            this.defaultFontButton.TabIndex = 5;
            this.defaultFontButton.Text = "Standard";
            this.defaultFontButton.Click += new System.EventHandler(this.defaultFontButton_Click);
            // 
            // showFontNamesInFontCheckBox
            // 
            this.showFontNamesInFontCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.showFontNamesInFontCheckBox.Location = new System.Drawing.Point(226, 77);
            this.showFontNamesInFontCheckBox.Name = "showFontNamesInFontCheckBox";
            this.showFontNamesInFontCheckBox.Size = new System.Drawing.Size(374, 20);
            this.showFontNamesInFontCheckBox.TabIndex = 4;
            this.showFontNamesInFontCheckBox.Text = "Schriftartennamen in Schriftart anzeigen";
            this.showFontNamesInFontCheckBox.CheckedChanged += new System.EventHandler(this.showFontNamesInFontCheckBox_CheckedChanged);
            this.showFontNamesInFontCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // dateTimeFormatEditor
            // 
            this.dateTimeFormatEditor.AllowCut = false;
            this.dateTimeFormatEditor.AllowPaste = false;
            this.dateTimeFormatEditor.AllowUndo = false;
            this.dateTimeFormatEditor.AllowZoom = false;
            this.dateTimeFormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimeFormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.dateTimeFormatEditor.DropDownAutoWidth = false;
            this.dateTimeFormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.dateTimeFormatEditor.Location = new System.Drawing.Point(237, 285);
            this.dateTimeFormatEditor.Name = "dateTimeFormatEditor";
            this.dateTimeFormatEditor.ReadOnly = true;
            this.dateTimeFormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnButtonClick;
            this.dateTimeFormatEditor.Size = new System.Drawing.Size(382, 21);
            this.dateTimeFormatEditor.TabIndex = 6;
            this.dateTimeFormatEditor.AutoCompleted += new System.EventHandler(this.dateTimeFormatEditor_AutoCompleted);
            this.dateTimeFormatEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.dateTimeFormatEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // dateTimeFormatLabel
            // 
            this.dateTimeFormatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimeFormatLabel.Location = new System.Drawing.Point(10, 288);
            this.dateTimeFormatLabel.Name = "dateTimeFormatLabel";
            this.dateTimeFormatLabel.Size = new System.Drawing.Size(198, 15);
            this.dateTimeFormatLabel.TabIndex = 5;
            this.dateTimeFormatLabel.Text = "Formatierung des aktuellen Datums:";
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.publicationAssistantGroupBox);
            this.ultraTabPageControl10.Controls.Add(this.preferredTextEditorTextEditor);
            this.ultraTabPageControl10.Controls.Add(this.preferredTextEditorLabel);
            this.ultraTabPageControl10.Controls.Add(this.configureBibTeXKeyButton);
            this.ultraTabPageControl10.Controls.Add(this.teXCheckBox);
            this.ultraTabPageControl10.Controls.Add(this.includeOriginalPublicationForYearResolvedCheckBox);
            this.ultraTabPageControl10.Controls.Add(this.citationKeyCheckBox);
            this.ultraTabPageControl10.Controls.Add(this.configureCitationKeyButton);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(632, 504);
            // 
            // publicationAssistantGroupBox
            // 
            this.publicationAssistantGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance81.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.publicationAssistantGroupBox.ContentAreaAppearance = appearance81;
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXEncodingForKnowledgeItemsCheckBox);
            this.publicationAssistantGroupBox.Controls.Add(this.publicationAssistantKnowledgeItemDoubleClickActionEditor);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXCiteTextEditor);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXCiteLabel);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXProjectFolderLabel);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXProjectFolderTextEditor);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXProjectFolderBrowseButton);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXQuoteCommandTextEditor);
            this.publicationAssistantGroupBox.Controls.Add(this.laTeXQuoteCommandLabel);
            this.publicationAssistantGroupBox.Controls.Add(this.publicationAssistantReferenceDoubleClickActionLabel);
            this.publicationAssistantGroupBox.Controls.Add(this.publicationAssistantKnowledgeItemDoubleClickActionLabel);
            this.publicationAssistantGroupBox.Controls.Add(this.publicationAssitantReferenceDoubleClickActionEditor);
            appearance82.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.publicationAssistantGroupBox.HeaderAppearance = appearance82;
            this.publicationAssistantGroupBox.Location = new System.Drawing.Point(10, 147);
            this.publicationAssistantGroupBox.Name = "publicationAssistantGroupBox";
            this.publicationAssistantGroupBox.Size = new System.Drawing.Size(619, 205);
            this.publicationAssistantGroupBox.TabIndex = 1;
            this.publicationAssistantGroupBox.Text = "LaTeX-Assistent";
            this.publicationAssistantGroupBox.Visible = false;
            this.publicationAssistantGroupBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.publicationAssistantGroupBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXEncodingForKnowledgeItemsCheckBox
            // 
            this.laTeXEncodingForKnowledgeItemsCheckBox.AutoSize = true;
            this.laTeXEncodingForKnowledgeItemsCheckBox.Location = new System.Drawing.Point(11, 161);
            this.laTeXEncodingForKnowledgeItemsCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.laTeXEncodingForKnowledgeItemsCheckBox.Name = "laTeXEncodingForKnowledgeItemsCheckBox";
            this.laTeXEncodingForKnowledgeItemsCheckBox.Size = new System.Drawing.Size(221, 19);
            this.laTeXEncodingForKnowledgeItemsCheckBox.TabIndex = 16;
            this.laTeXEncodingForKnowledgeItemsCheckBox.Text = "LaTeX-Notation für Zitate verwenden";
            this.laTeXEncodingForKnowledgeItemsCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.laTeXEncodingForKnowledgeItemsCheckBox.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // publicationAssistantKnowledgeItemDoubleClickActionEditor
            // 
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.AllowCut = false;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.AllowPaste = false;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.AllowUndo = false;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.DropDownAutoWidth = false;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Location = new System.Drawing.Point(208, 44);
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Name = "publicationAssistantKnowledgeItemDoubleClickActionEditor";
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.ReadOnly = true;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnButtonClick;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Size = new System.Drawing.Size(401, 21);
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.TabIndex = 5;
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.publicationAssistantKnowledgeItemDoubleClickActionEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXCiteTextEditor
            // 
            this.laTeXCiteTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.laTeXCiteTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.laTeXCiteTextEditor.DropDownAutoWidth = false;
            this.laTeXCiteTextEditor.Location = new System.Drawing.Point(208, 94);
            this.laTeXCiteTextEditor.MaxDropDownItems = 9;
            this.laTeXCiteTextEditor.Name = "laTeXCiteTextEditor";
            this.laTeXCiteTextEditor.Size = new System.Drawing.Size(400, 21);
            this.laTeXCiteTextEditor.TabIndex = 8;
            this.laTeXCiteTextEditor.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXCiteLabel
            // 
            this.laTeXCiteLabel.AutoSize = false;
            this.laTeXCiteLabel.Location = new System.Drawing.Point(10, 97);
            this.laTeXCiteLabel.Name = "laTeXCiteLabel";
            this.laTeXCiteLabel.Size = new System.Drawing.Size(195, 15);
            this.laTeXCiteLabel.TabIndex = 7;
            this.laTeXCiteLabel.Text = "Cite-Kommando:";
            // 
            // laTeXProjectFolderLabel
            // 
            this.laTeXProjectFolderLabel.AutoSize = false;
            this.laTeXProjectFolderLabel.Location = new System.Drawing.Point(10, 137);
            this.laTeXProjectFolderLabel.Name = "laTeXProjectFolderLabel";
            this.laTeXProjectFolderLabel.Size = new System.Drawing.Size(195, 15);
            this.laTeXProjectFolderLabel.TabIndex = 13;
            this.laTeXProjectFolderLabel.Text = "LaTeX-Projektordner:";
            // 
            // laTeXProjectFolderTextEditor
            // 
            this.laTeXProjectFolderTextEditor.AllowCut = false;
            this.laTeXProjectFolderTextEditor.AllowPaste = false;
            this.laTeXProjectFolderTextEditor.AllowUndo = false;
            this.laTeXProjectFolderTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.laTeXProjectFolderTextEditor.Location = new System.Drawing.Point(208, 134);
            this.laTeXProjectFolderTextEditor.Name = "laTeXProjectFolderTextEditor";
            this.laTeXProjectFolderTextEditor.ReadOnly = true;
            this.laTeXProjectFolderTextEditor.Size = new System.Drawing.Size(295, 21);
            this.laTeXProjectFolderTextEditor.TabIndex = 14;
            this.laTeXProjectFolderTextEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.laTeXProjectFolderTextEditor.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXProjectFolderBrowseButton
            // 
            this.laTeXProjectFolderBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laTeXProjectFolderBrowseButton.Location = new System.Drawing.Point(509, 133);
            this.laTeXProjectFolderBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.laTeXProjectFolderBrowseButton.Name = "laTeXProjectFolderBrowseButton";
            this.laTeXProjectFolderBrowseButton.Size = new System.Drawing.Size(100, 23);
            this.laTeXProjectFolderBrowseButton.TabIndex = 15;
            this.laTeXProjectFolderBrowseButton.Text = "Durchsuchen...";
            this.laTeXProjectFolderBrowseButton.Click += new System.EventHandler(this.laTeXProjectFolderBrowseButton_Click);
            this.laTeXProjectFolderBrowseButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXQuoteCommandTextEditor
            // 
            this.laTeXQuoteCommandTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.laTeXQuoteCommandTextEditor.Location = new System.Drawing.Point(208, 114);
            this.laTeXQuoteCommandTextEditor.MaxLength = 50;
            this.laTeXQuoteCommandTextEditor.Name = "laTeXQuoteCommandTextEditor";
            this.laTeXQuoteCommandTextEditor.Size = new System.Drawing.Size(400, 21);
            this.laTeXQuoteCommandTextEditor.TabIndex = 10;
            this.laTeXQuoteCommandTextEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.laTeXQuoteCommandTextEditor.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // laTeXQuoteCommandLabel
            // 
            this.laTeXQuoteCommandLabel.AutoSize = false;
            this.laTeXQuoteCommandLabel.Location = new System.Drawing.Point(10, 117);
            this.laTeXQuoteCommandLabel.Name = "laTeXQuoteCommandLabel";
            this.laTeXQuoteCommandLabel.Size = new System.Drawing.Size(195, 15);
            this.laTeXQuoteCommandLabel.TabIndex = 9;
            this.laTeXQuoteCommandLabel.Text = "Quote-Kommando:";
            // 
            // publicationAssistantReferenceDoubleClickActionLabel
            // 
            this.publicationAssistantReferenceDoubleClickActionLabel.AutoSize = false;
            this.publicationAssistantReferenceDoubleClickActionLabel.Location = new System.Drawing.Point(10, 27);
            this.publicationAssistantReferenceDoubleClickActionLabel.Name = "publicationAssistantReferenceDoubleClickActionLabel";
            this.publicationAssistantReferenceDoubleClickActionLabel.Size = new System.Drawing.Size(195, 15);
            this.publicationAssistantReferenceDoubleClickActionLabel.TabIndex = 2;
            this.publicationAssistantReferenceDoubleClickActionLabel.Text = "Doppelklick auf Titel:";
            // 
            // publicationAssistantKnowledgeItemDoubleClickActionLabel
            // 
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.AutoSize = false;
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.Location = new System.Drawing.Point(10, 47);
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.Name = "publicationAssistantKnowledgeItemDoubleClickActionLabel";
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.Size = new System.Drawing.Size(195, 15);
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.TabIndex = 4;
            this.publicationAssistantKnowledgeItemDoubleClickActionLabel.Text = "Doppelklick auf Zitat:";
            // 
            // publicationAssitantReferenceDoubleClickActionEditor
            // 
            this.publicationAssitantReferenceDoubleClickActionEditor.AllowCut = false;
            this.publicationAssitantReferenceDoubleClickActionEditor.AllowPaste = false;
            this.publicationAssitantReferenceDoubleClickActionEditor.AllowUndo = false;
            this.publicationAssitantReferenceDoubleClickActionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.publicationAssitantReferenceDoubleClickActionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.publicationAssitantReferenceDoubleClickActionEditor.DropDownAutoWidth = false;
            this.publicationAssitantReferenceDoubleClickActionEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.publicationAssitantReferenceDoubleClickActionEditor.Location = new System.Drawing.Point(208, 24);
            this.publicationAssitantReferenceDoubleClickActionEditor.Name = "publicationAssitantReferenceDoubleClickActionEditor";
            this.publicationAssitantReferenceDoubleClickActionEditor.ReadOnly = true;
            this.publicationAssitantReferenceDoubleClickActionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnButtonClick;
            this.publicationAssitantReferenceDoubleClickActionEditor.Size = new System.Drawing.Size(401, 21);
            this.publicationAssitantReferenceDoubleClickActionEditor.TabIndex = 3;
            this.publicationAssitantReferenceDoubleClickActionEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.publicationAssitantReferenceDoubleClickActionEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // preferredTextEditorTextEditor
            // 
            this.preferredTextEditorTextEditor.AllowCut = false;
            this.preferredTextEditorTextEditor.AllowPaste = false;
            this.preferredTextEditorTextEditor.AllowUndo = false;
            this.preferredTextEditorTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.preferredTextEditorTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.preferredTextEditorTextEditor.DropDownAutoWidth = false;
            this.preferredTextEditorTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.preferredTextEditorTextEditor.Location = new System.Drawing.Point(285, 107);
            this.preferredTextEditorTextEditor.MaxDropDownItems = 9;
            this.preferredTextEditorTextEditor.Name = "preferredTextEditorTextEditor";
            this.preferredTextEditorTextEditor.ReadOnly = true;
            this.preferredTextEditorTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnButtonClick;
            this.preferredTextEditorTextEditor.ShowDisabledStateAsGreyText = true;
            this.preferredTextEditorTextEditor.Size = new System.Drawing.Size(213, 21);
            this.preferredTextEditorTextEditor.TabIndex = 6;
            this.preferredTextEditorTextEditor.Visible = false;
            this.preferredTextEditorTextEditor.AutoCompleted += new System.EventHandler(this.preferredTextEditorTextEditor_AutoCompleted);
            this.preferredTextEditorTextEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.preferredTextEditorTextEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // preferredTextEditorLabel
            // 
            this.preferredTextEditorLabel.AutoSize = false;
            this.preferredTextEditorLabel.Location = new System.Drawing.Point(7, 109);
            this.preferredTextEditorLabel.Name = "preferredTextEditorLabel";
            this.preferredTextEditorLabel.Size = new System.Drawing.Size(195, 15);
            this.preferredTextEditorLabel.TabIndex = 5;
            this.preferredTextEditorLabel.Text = "Standard-Editor";
            this.preferredTextEditorLabel.Visible = false;
            // 
            // configureBibTeXKeyButton
            // 
            this.configureBibTeXKeyButton.Location = new System.Drawing.Point(285, 77);
            this.configureBibTeXKeyButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.configureBibTeXKeyButton.Name = "configureBibTeXKeyButton";
            this.configureBibTeXKeyButton.Size = new System.Drawing.Size(213, 23);
            this.configureBibTeXKeyButton.TabIndex = 4;
            this.configureBibTeXKeyButton.Text = "BibTeX-Keys anpassen...";
            this.configureBibTeXKeyButton.Click += new System.EventHandler(this.configureBibTeXKeyButton_Click);
            this.configureBibTeXKeyButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.configureBibTeXKeyButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // teXCheckBox
            // 
            this.teXCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.teXCheckBox.AutoSize = true;
            this.teXCheckBox.Location = new System.Drawing.Point(10, 80);
            this.teXCheckBox.Name = "teXCheckBox";
            this.teXCheckBox.Size = new System.Drawing.Size(188, 19);
            this.teXCheckBox.TabIndex = 3;
            this.teXCheckBox.Text = "TeX-Unterstützung einschalten";
            this.teXCheckBox.CheckedChanged += new System.EventHandler(this.teXCheckBox_CheckedChanged);
            this.teXCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.teXCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // includeOriginalPublicationForYearResolvedCheckBox
            // 
            this.includeOriginalPublicationForYearResolvedCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.includeOriginalPublicationForYearResolvedCheckBox.AutoSize = true;
            this.includeOriginalPublicationForYearResolvedCheckBox.Location = new System.Drawing.Point(10, 20);
            this.includeOriginalPublicationForYearResolvedCheckBox.Name = "includeOriginalPublicationForYearResolvedCheckBox";
            this.includeOriginalPublicationForYearResolvedCheckBox.Size = new System.Drawing.Size(268, 19);
            this.includeOriginalPublicationForYearResolvedCheckBox.TabIndex = 0;
            this.includeOriginalPublicationForYearResolvedCheckBox.Text = "Jahr ermittelt schließt Erstveröffentlichung ein";
            this.includeOriginalPublicationForYearResolvedCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.includeOriginalPublicationForYearResolvedCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // citationKeyCheckBox
            // 
            this.citationKeyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.citationKeyCheckBox.AutoSize = true;
            this.citationKeyCheckBox.Location = new System.Drawing.Point(10, 50);
            this.citationKeyCheckBox.Name = "citationKeyCheckBox";
            this.citationKeyCheckBox.Size = new System.Drawing.Size(221, 19);
            this.citationKeyCheckBox.TabIndex = 1;
            this.citationKeyCheckBox.Text = "Kurzbeleg-Unterstützung einschalten";
            this.citationKeyCheckBox.CheckedChanged += new System.EventHandler(this.citationKeyCheckBox_CheckedChanged);
            this.citationKeyCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.citationKeyCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // configureCitationKeyButton
            // 
            this.configureCitationKeyButton.Location = new System.Drawing.Point(285, 47);
            this.configureCitationKeyButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.configureCitationKeyButton.Name = "configureCitationKeyButton";
            this.configureCitationKeyButton.Size = new System.Drawing.Size(213, 23);
            this.configureCitationKeyButton.TabIndex = 2;
            this.configureCitationKeyButton.Text = "Kurzbelege anpassen...";
            this.configureCitationKeyButton.Click += new System.EventHandler(this.configureCitationKeyButton_Click);
            this.configureCitationKeyButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.configureCitationKeyButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.installSetupBetaLabel);
            this.ultraTabPageControl9.Controls.Add(this.updateChannelTextEditor);
            this.ultraTabPageControl9.Controls.Add(this.updateChannelLabel);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(632, 504);
            // 
            // installSetupBetaLabel
            // 
            this.installSetupBetaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.installSetupBetaLabel.Location = new System.Drawing.Point(10, 84);
            this.installSetupBetaLabel.Name = "installSetupBetaLabel";
            this.installSetupBetaLabel.Size = new System.Drawing.Size(362, 15);
            this.installSetupBetaLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabel;
            this.installSetupBetaLabel.TabIndex = 2;
            this.installSetupBetaLabel.TabStop = true;
            this.installSetupBetaLabel.Text = "Einmalige Aktualisierung auf die aktuelle Beta-Version durchführen.";
            this.installSetupBetaLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.installSetupBetaLabel_LinkClicked);
            this.installSetupBetaLabel.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.installSetupBetaLabel.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // updateChannelTextEditor
            // 
            this.updateChannelTextEditor.AllowCut = false;
            this.updateChannelTextEditor.AllowPaste = false;
            this.updateChannelTextEditor.AllowUndo = false;
            this.updateChannelTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.updateChannelTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.updateChannelTextEditor.DropDownAutoWidth = false;
            this.updateChannelTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.updateChannelTextEditor.Location = new System.Drawing.Point(138, 44);
            this.updateChannelTextEditor.MaxDropDownItems = 9;
            this.updateChannelTextEditor.Name = "updateChannelTextEditor";
            this.updateChannelTextEditor.ReadOnly = true;
            this.updateChannelTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnButtonClick;
            this.updateChannelTextEditor.ShowDisabledStateAsGreyText = true;
            this.updateChannelTextEditor.Size = new System.Drawing.Size(184, 23);
            this.updateChannelTextEditor.TabIndex = 1;
            this.updateChannelTextEditor.Text = "Alpha";
            this.updateChannelTextEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.updateChannelTextEditor.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // updateChannelLabel
            // 
            this.updateChannelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateChannelLabel.Location = new System.Drawing.Point(10, 47);
            this.updateChannelLabel.Name = "updateChannelLabel";
            this.updateChannelLabel.Size = new System.Drawing.Size(82, 15);
            this.updateChannelLabel.TabIndex = 0;
            this.updateChannelLabel.Text = "Update-Kanal:";
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.azureAuthenticationTokenTextEditor);
            this.ultraTabPageControl8.Controls.Add(this.azureAuthenticationTokenLabel);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(632, 504);
            // 
            // azureAuthenticationTokenTextEditor
            // 
            this.azureAuthenticationTokenTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.azureAuthenticationTokenTextEditor.Location = new System.Drawing.Point(218, 10);
            this.azureAuthenticationTokenTextEditor.MaxLength = 100;
            this.azureAuthenticationTokenTextEditor.Name = "azureAuthenticationTokenTextEditor";
            this.azureAuthenticationTokenTextEditor.Size = new System.Drawing.Size(402, 21);
            this.azureAuthenticationTokenTextEditor.TabIndex = 5;
            // 
            // azureAuthenticationTokenLabel
            // 
            this.azureAuthenticationTokenLabel.AutoSize = false;
            this.azureAuthenticationTokenLabel.Location = new System.Drawing.Point(10, 13);
            this.azureAuthenticationTokenLabel.Name = "azureAuthenticationTokenLabel";
            this.azureAuthenticationTokenLabel.Size = new System.Drawing.Size(195, 15);
            this.azureAuthenticationTokenLabel.TabIndex = 4;
            this.azureAuthenticationTokenLabel.Text = "Azure Authentication Token:";
            // 
            // showHelpTimer
            // 
            this.showHelpTimer.Interval = 1000;
            this.showHelpTimer.Tick += new System.EventHandler(this.showHelpTimer_Tick);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(578, 523);
            this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(674, 523);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(90, 23);
            this.cancelledButton.TabIndex = 2;
            this.cancelledButton.Text = "Cancel";
            // 
            // paddingPanel
            // 
            this.paddingPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Controls.Add(this.okButton);
            this.paddingPanel.Controls.Add(this.cancelledButton);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(5, 5, 20, 50);
            this.paddingPanel.Size = new System.Drawing.Size(784, 561);
            this.paddingPanel.TabIndex = 0;
            this.paddingPanel.MouseEnter += new System.EventHandler(this.redrawPanel_MouseEnter);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.optionsPanel);
            this.contentPanel.Controls.Add(this.distancePanel);
            this.contentPanel.Controls.Add(this.navigationPanel);
            this.contentPanel.Controls.Add(this.applyButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(5, 5);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(759, 506);
            this.contentPanel.TabIndex = 7;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.mainTabControl);
            this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsPanel.Location = new System.Drawing.Point(125, 0);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Padding = new System.Windows.Forms.Padding(1);
            this.optionsPanel.Size = new System.Drawing.Size(634, 506);
            this.optionsPanel.TabIndex = 12;
            // 
            // mainTabControl
            // 
            appearance157.BackColor = System.Drawing.Color.White;
            this.mainTabControl.Appearance = appearance157;
            appearance158.BackColor = System.Drawing.Color.White;
            appearance158.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.mainTabControl.ClientAreaAppearance = appearance158;
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.formattingTabPageControl);
            this.mainTabControl.Controls.Add(this.openUrlTabPageControl);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
            this.mainTabControl.Controls.Add(this.aiTabPageControl);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl8);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl10);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl9);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Location = new System.Drawing.Point(1, 1);
            this.mainTabControl.Name = "mainTabControl";
            appearance159.BackColor = System.Drawing.Color.White;
            appearance159.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance159.ForeColor = System.Drawing.Color.Black;
            this.mainTabControl.SelectedTabAppearance = appearance159;
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.mainTabControl.Size = new System.Drawing.Size(632, 504);
            this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.WindowsXP;
            this.mainTabControl.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3DMed;
            appearance160.BackColor = System.Drawing.Color.White;
            appearance160.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.mainTabControl.TabHeaderAreaAppearance = appearance160;
            this.mainTabControl.TabIndex = 0;
            ultraTab10.Key = "General";
            ultraTab10.TabPage = this.ultraTabPageControl2;
            ultraTab10.Text = "Allgemein";
            ultraTab11.Key = "SavePaths";
            ultraTab11.TabPage = this.ultraTabPageControl3;
            ultraTab11.Text = "Speicherorte";
            ultraTab12.Key = "Research";
            ultraTab12.TabPage = this.ultraTabPageControl4;
            ultraTab12.Text = "Recherche";
            ultraTab13.Key = "Formatting";
            ultraTab13.TabPage = this.formattingTabPageControl;
            ultraTab13.Text = "Formatierung und Anzeige";
            ultraTab14.Key = "OpenUrl";
            ultraTab14.TabPage = this.openUrlTabPageControl;
            ultraTab14.Text = "Verfügbarkeit";
            ultraTab15.Key = "Citation";
            ultraTab15.TabPage = this.ultraTabPageControl10;
            ultraTab15.Text = "Zitation";
            ultraTab21.Key = "Updates";
            ultraTab21.TabPage = this.ultraTabPageControl9;
            ultraTab21.Text = "Updates";
            ultraTab27.Key = "GarretraInternal";
            ultraTab27.TabPage = this.ultraTabPageControl8;
            ultraTab27.Text = "GARRETRA Internal";
            this.aiUltraTab = ultraTab28;
            ultraTab28.Key = "ArtificialIntelligence";
            ultraTab28.Text = "Artificial Intelligence";
            ultraTab28.TabPage = this.aiTabPageControl;
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab10,
            ultraTab11,
            ultraTab12,
            ultraTab28,
            ultraTab14,
            ultraTab13,
            ultraTab15,
            ultraTab21,
            ultraTab27});
            this.mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(632, 504);
            // 
            // distancePanel
            // 
            this.distancePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.distancePanel.Location = new System.Drawing.Point(120, 0);
            this.distancePanel.Name = "distancePanel";
            this.distancePanel.Size = new System.Drawing.Size(5, 506);
            this.distancePanel.TabIndex = 10;
            // 
            // aiNavigationButton
            // 
            this.aiNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.aiNavigationButton.Name = "aiNavigationButton";
            this.aiNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.aiNavigationButton.Location = new System.Drawing.Point(3, 118);
            this.aiNavigationButton.Appearance = appearance104;
            this.aiNavigationButton.CheckedAppearance = appearance105;
            this.aiNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.aiNavigationButton.HotTrackingAppearance = appearance106;
            this.aiNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.aiNavigationButton.TabIndex = 13;
            this.aiNavigationButton.Text = "Artificial Intelligence";
            this.aiNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // navigationPanel
            // 
            this.navigationPanel.BackColor = System.Drawing.Color.White;
            this.navigationPanel.Controls.Add(this.garretraInternalNavigationButton);
            this.navigationPanel.Controls.Add(this.citationNavigationButton);
            this.navigationPanel.Controls.Add(this.updatesNavigationButton);
            this.navigationPanel.Controls.Add(this.formattingNavigationButton);
            this.navigationPanel.Controls.Add(this.rssAndOpenUrlNavigationButton);
            this.navigationPanel.Controls.Add(this.aiNavigationButton);
            this.navigationPanel.Controls.Add(this.researchNavigationButton);
            this.navigationPanel.Controls.Add(this.savePathsNavigationButton);
            this.navigationPanel.Controls.Add(this.generalNavigationButton);
            this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigationPanel.Location = new System.Drawing.Point(0, 0);
            this.navigationPanel.Name = "navigationPanel";
            this.navigationPanel.Padding = new System.Windows.Forms.Padding(3);
            this.navigationPanel.Size = new System.Drawing.Size(120, 506);
            this.navigationPanel.TabIndex = 11;
            // 
            // garretraInternalNavigationButton
            // 
            appearance113.BorderColor = System.Drawing.Color.Transparent;
            appearance113.BorderColor2 = System.Drawing.Color.Transparent;
            appearance113.ForeColor = System.Drawing.Color.Black;
            this.garretraInternalNavigationButton.Appearance = appearance113;
            appearance114.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance114.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance114.ForeColor = System.Drawing.Color.White;
            this.garretraInternalNavigationButton.CheckedAppearance = appearance114;
            this.garretraInternalNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance120.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance120.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance120.ForeColor = System.Drawing.Color.Black;
            this.garretraInternalNavigationButton.HotTrackingAppearance = appearance120;
            this.garretraInternalNavigationButton.Location = new System.Drawing.Point(3, 206);
            this.garretraInternalNavigationButton.Name = "garretraInternalNavigationButton";
            this.garretraInternalNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.garretraInternalNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.garretraInternalNavigationButton.TabIndex = 16;
            this.garretraInternalNavigationButton.Text = "GARRETRA Internal";
            this.garretraInternalNavigationButton.Visible = false;
            this.garretraInternalNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // updatesNavigationButton
            // 
            appearance100.BorderColor = System.Drawing.Color.Transparent;
            appearance100.BorderColor2 = System.Drawing.Color.Transparent;
            appearance100.ForeColor = System.Drawing.Color.Black;
            this.updatesNavigationButton.Appearance = appearance100;
            appearance101.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance101.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance101.ForeColor = System.Drawing.Color.White;
            this.updatesNavigationButton.CheckedAppearance = appearance101;
            this.updatesNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance103.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance103.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance103.ForeColor = System.Drawing.Color.Black;
            this.updatesNavigationButton.HotTrackingAppearance = appearance103;
            this.updatesNavigationButton.Location = new System.Drawing.Point(3, 177);
            this.updatesNavigationButton.Name = "updatesNavigationButton";
            this.updatesNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.updatesNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.updatesNavigationButton.TabIndex = 19;
            this.updatesNavigationButton.Text = "Updates";
            this.updatesNavigationButton.Visible = false;
            this.updatesNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // citationNavigationButton
            // 
            appearance104.BorderColor = System.Drawing.Color.Transparent;
            appearance104.BorderColor2 = System.Drawing.Color.Transparent;
            appearance104.ForeColor = System.Drawing.Color.Black;
            this.citationNavigationButton.Appearance = appearance104;
            appearance105.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance105.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance105.ForeColor = System.Drawing.Color.White;
            this.citationNavigationButton.CheckedAppearance = appearance105;
            this.citationNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance106.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance106.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance106.ForeColor = System.Drawing.Color.Black;
            this.citationNavigationButton.HotTrackingAppearance = appearance106;
            this.citationNavigationButton.Location = new System.Drawing.Point(3, 205);
            this.citationNavigationButton.Name = "citationNavigationButton";
            this.citationNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.citationNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.citationNavigationButton.TabIndex = 18;
            this.citationNavigationButton.Text = "Zitation";
            this.citationNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // formattingNavigationButton
            // 
            appearance107.BorderColor = System.Drawing.Color.Transparent;
            appearance107.BorderColor2 = System.Drawing.Color.Transparent;
            appearance107.ForeColor = System.Drawing.Color.Black;
            this.formattingNavigationButton.Appearance = appearance107;
            appearance108.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance108.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance108.ForeColor = System.Drawing.Color.White;
            this.formattingNavigationButton.CheckedAppearance = appearance108;
            this.formattingNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance109.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance109.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance109.ForeColor = System.Drawing.Color.Black;
            this.formattingNavigationButton.HotTrackingAppearance = appearance109;
            this.formattingNavigationButton.Location = new System.Drawing.Point(3, 176);
            this.formattingNavigationButton.Name = "formattingNavigationButton";
            this.formattingNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.formattingNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.formattingNavigationButton.TabIndex = 15;
            this.formattingNavigationButton.Text = "Formatierung";
            this.formattingNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // rssAndOpenUrlNavigationButton
            // 
            appearance110.BorderColor = System.Drawing.Color.Transparent;
            appearance110.BorderColor2 = System.Drawing.Color.Transparent;
            appearance110.ForeColor = System.Drawing.Color.Black;
            this.rssAndOpenUrlNavigationButton.Appearance = appearance110;
            appearance111.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance111.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance111.ForeColor = System.Drawing.Color.White;
            this.rssAndOpenUrlNavigationButton.CheckedAppearance = appearance111;
            this.rssAndOpenUrlNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance112.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance112.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance112.ForeColor = System.Drawing.Color.Black;
            this.rssAndOpenUrlNavigationButton.HotTrackingAppearance = appearance112;
            this.rssAndOpenUrlNavigationButton.Location = new System.Drawing.Point(3, 147);
            this.rssAndOpenUrlNavigationButton.Name = "openUrlNavigationButton";
            this.rssAndOpenUrlNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.rssAndOpenUrlNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.rssAndOpenUrlNavigationButton.TabIndex = 12;
            this.rssAndOpenUrlNavigationButton.Text = "Verfügbarkeit";
            this.rssAndOpenUrlNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // researchNavigationButton
            // 
            appearance84.BorderColor = System.Drawing.Color.Transparent;
            appearance84.BorderColor2 = System.Drawing.Color.Transparent;
            appearance84.ForeColor = System.Drawing.Color.Black;
            this.researchNavigationButton.Appearance = appearance84;
            appearance98.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance98.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance98.ForeColor = System.Drawing.Color.White;
            this.researchNavigationButton.CheckedAppearance = appearance98;
            this.researchNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance99.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance99.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance99.ForeColor = System.Drawing.Color.Black;
            this.researchNavigationButton.HotTrackingAppearance = appearance99;
            this.researchNavigationButton.Location = new System.Drawing.Point(3, 89);
            this.researchNavigationButton.Name = "researchNavigationButton";
            this.researchNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.researchNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.researchNavigationButton.TabIndex = 11;
            this.researchNavigationButton.Text = "Recherche";
            this.researchNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // savePathsNavigationButton
            // 
            appearance85.BorderColor = System.Drawing.Color.Transparent;
            appearance85.BorderColor2 = System.Drawing.Color.Transparent;
            appearance85.ForeColor = System.Drawing.Color.Black;
            this.savePathsNavigationButton.Appearance = appearance85;
            appearance97.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance97.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance97.ForeColor = System.Drawing.Color.White;
            this.savePathsNavigationButton.CheckedAppearance = appearance97;
            this.savePathsNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance102.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance102.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance102.ForeColor = System.Drawing.Color.Black;
            this.savePathsNavigationButton.HotTrackingAppearance = appearance102;
            this.savePathsNavigationButton.Location = new System.Drawing.Point(3, 32);
            this.savePathsNavigationButton.Name = "savePathsNavigationButton";
            this.savePathsNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.savePathsNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.savePathsNavigationButton.TabIndex = 10;
            this.savePathsNavigationButton.Text = "Speicherorte";
            this.savePathsNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // generalNavigationButton
            // 
            appearance77.BorderColor = System.Drawing.Color.Transparent;
            appearance77.BorderColor2 = System.Drawing.Color.Transparent;
            appearance77.ForeColor = System.Drawing.Color.Black;
            this.generalNavigationButton.Appearance = appearance77;
            this.generalNavigationButton.Checked = true;
            appearance83.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance83.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance83.ForeColor = System.Drawing.Color.White;
            this.generalNavigationButton.CheckedAppearance = appearance83;
            this.generalNavigationButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.generalNavigationButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance93.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance93.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance93.ForeColor = System.Drawing.Color.Black;
            this.generalNavigationButton.HotTrackingAppearance = appearance93;
            this.generalNavigationButton.Location = new System.Drawing.Point(3, 3);
            this.generalNavigationButton.Name = "generalNavigationButton";
            this.generalNavigationButton.Size = new System.Drawing.Size(114, 29);
            this.generalNavigationButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.generalNavigationButton.TabIndex = 9;
            this.generalNavigationButton.Text = "Allgemeine";
            this.generalNavigationButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(739, 457);
            this.applyButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(90, 23);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "Übernehmen";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // _OptionsDialog_Toolbars_Dock_Area_Left
            // 
            this._OptionsDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._OptionsDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._OptionsDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._OptionsDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._OptionsDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._OptionsDialog_Toolbars_Dock_Area_Left.Name = "_OptionsDialog_Toolbars_Dock_Area_Left";
            this._OptionsDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 561);
            this._OptionsDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            this.toolbarsManager.ImageSizeLarge = new System.Drawing.Size(16, 16);
            appearance161.BackColor = System.Drawing.Color.White;
            appearance161.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.toolbarsManager.MenuSettings.Appearance = appearance161;
            this.toolbarsManager.SettingsKey = "OptionsDialog.toolbarsManager";
            this.toolbarsManager.ShowFullMenusDelay = 500;
            appearance163.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
            this.toolbarsManager.ToolbarSettings.Appearance = appearance163;
            this.toolbarsManager.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.Solid;
            selectNextTabActionTool.SharedPropsInternal.Caption = "SelectNextTab";
            selectPreviousTabActionTool.SharedPropsInternal.Caption = "SelectPreviousTab";
            selectShowSuppressWellKnownUncriticalExceptionsCheckBoxActionTool.SharedPropsInternal.Caption = "ShowSuppressWellKnownUncriticalExceptionsCheckBox";
            selectShowSuppressWellKnownUncriticalExceptionsCheckBoxActionTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            selectShowUpdateChannelOptionsActionTool.SharedPropsInternal.Caption = "ShowUpdateChannelOptions";
            selectShowUpdateChannelOptionsActionTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            selectNextTabActionTool,
            selectPreviousTabActionTool,
            selectShowSuppressWellKnownUncriticalExceptionsCheckBoxActionTool,
            selectShowUpdateChannelOptionsActionTool});
            this.toolbarsManager.UseLargeImagesOnToolbar = true;
            // 
            // _OptionsDialog_Toolbars_Dock_Area_Right
            // 
            this._OptionsDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._OptionsDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._OptionsDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._OptionsDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._OptionsDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(984, 0);
            this._OptionsDialog_Toolbars_Dock_Area_Right.Name = "_OptionsDialog_Toolbars_Dock_Area_Right";
            this._OptionsDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 561);
            this._OptionsDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _OptionsDialog_Toolbars_Dock_Area_Bottom
            // 
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 561);
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.Name = "_OptionsDialog_Toolbars_Dock_Area_Bottom";
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(984, 0);
            this._OptionsDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _OptionsDialog_Toolbars_Dock_Area_Top
            // 
            this._OptionsDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._OptionsDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._OptionsDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._OptionsDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._OptionsDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._OptionsDialog_Toolbars_Dock_Area_Top.Name = "_OptionsDialog_Toolbars_Dock_Area_Top";
            this._OptionsDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(984, 0);
            this._OptionsDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(784, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 561);
            this.helpBox.TabIndex = 4;
            // 
            // aiTabPageControl
            // 
            this.aiTabPageControl.Controls.Add(this.aiLanguageLabel);
            this.aiTabPageControl.Controls.Add(this.aiLanguageDropDown);
            this.aiTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.aiTabPageControl.Name = "artificialIntelligenceTabPageControl";
            this.aiTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.aiTabPageControl.Size = new System.Drawing.Size(632, 504);
            // 
            // aiLanguageLabel
            // 
            this.aiLanguageLabel.Location = new System.Drawing.Point(10, 20);
            this.aiLanguageLabel.Name = "aiLanguageLabel";
            this.aiLanguageLabel.Size = new System.Drawing.Size(400, 15);
            this.aiLanguageLabel.Text = "Language for Summaries and Key Findings";
            // 
            // aiLanguageDropDown
            // 
            this.aiLanguageDropDown.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListWithBlank;
            this.aiLanguageDropDown.Location = new System.Drawing.Point(10, 45);
            this.aiLanguageDropDown.Name = "aiLanguageDropDown";
            this.aiLanguageDropDown.Size = new System.Drawing.Size(300, 21);
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._OptionsDialog_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._OptionsDialog_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._OptionsDialog_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._OptionsDialog_Toolbars_Dock_Area_Top);
            this.DoubleBuffered = true;
            this.Icon = ZenlaNia.Citavi.Shell.Properties.Resources.QuoteBubble;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1000, 600);
            this.Name = "OptionsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Optionen";
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl6.PerformLayout();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.diagnosticsGroupBox)).EndInit();
            this.diagnosticsGroupBox.ResumeLayout(false);
            this.diagnosticsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.telemetryGroupBox)).EndInit();
            this.telemetryGroupBox.ResumeLayout(false);
            this.telemetryGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetWarningsGroupBox)).EndInit();
            this.resetWarningsGroupBox.ResumeLayout(false);
            this.resetWarningsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startFormGroupBox)).EndInit();
            this.startFormGroupBox.ResumeLayout(false);
            this.startFormGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userNameGroupBox)).EndInit();
            this.userNameGroupBox.ResumeLayout(false);
            this.userNameGroupBox.PerformLayout();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfOptionsGroupBox)).EndInit();
            this.pdfOptionsGroupBox.ResumeLayout(false);
            this.pdfOptionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backupGroupBox)).EndInit();
            this.backupGroupBox.ResumeLayout(false);
            this.backupGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfBackupGenerationsEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathGroupBox)).EndInit();
            this.pathGroupBox.ResumeLayout(false);
            this.pathGroupBox.PerformLayout();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transformerTabControl)).EndInit();
            this.transformerTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.onlineResearchAndImportGroupBox)).EndInit();
            this.onlineResearchAndImportGroupBox.ResumeLayout(false);
            this.onlineResearchAndImportGroupBox.PerformLayout();
            this.openUrlTabPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bookstoreGroupBox)).EndInit();
            this.bookstoreGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.openUrlGroupBox)).EndInit();
            this.openUrlGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rssFeedGroupBox)).EndInit();
            this.rssFeedGroupBox.ResumeLayout(false);
            this.rssFeedGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rssFeedGrid)).EndInit();
            this.formattingTabPageControl.ResumeLayout(false);
            this.formattingTabPageControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.copyOrExportQuotations)).EndInit();
            this.copyOrExportQuotations.ResumeLayout(false);
            this.copyOrExportQuotations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfGroupBox)).EndInit();
            this.defaultFontForRtfGroupBox.ResumeLayout(false);
            this.defaultFontForRtfGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfSizeEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultFontForRtfNameEditor)).EndInit();
            this.ultraTabPageControl10.ResumeLayout(false);
            this.ultraTabPageControl10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.publicationAssistantGroupBox)).EndInit();
            this.publicationAssistantGroupBox.ResumeLayout(false);
            this.publicationAssistantGroupBox.PerformLayout();
            this.ultraTabPageControl9.ResumeLayout(false);
            this.ultraTabPageControl9.PerformLayout();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.aiTabPageControl.ResumeLayout(false);
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.optionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.navigationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.garretraInternalNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatesNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.citationNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattingNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rssAndOpenUrlNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.researchNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePathsNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalNavigationButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
