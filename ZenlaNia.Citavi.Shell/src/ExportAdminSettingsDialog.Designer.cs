namespace ZenlaNia.Citavi.Shell
{
    partial class ExportAdminSettingsDialog
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportAdminSettingsDialog));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.overviewAdminSettingsDescriptionLabel = new ZenlaNia.Controls.Label();
            this.overviewUserDataPathDescriptionLabel = new ZenlaNia.Controls.Label();
            this.overviewInitialSettingsTitleLabel = new ZenlaNia.Controls.Label();
            this.overviewInitialSettingsDescriptionLabel = new ZenlaNia.Controls.Label();
            this.overviewUserDataPathTitleLabel = new ZenlaNia.Controls.Label();
            this.overviewAdminSettingsLinkLabel = new ZenlaNia.Controls.Label();
            this.overviewAdminSettingsTitleLabel = new ZenlaNia.Controls.Label();
            this.overviewUserDataPathLinkLabel = new ZenlaNia.Controls.Label();
            this.overviewInitialSettingsLinkLabel = new ZenlaNia.Controls.Label();
            this.initialSettingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.expiryDateTimeEditor = new ZenlaNia.Controls.DateTimeEditor();
            this.expiryDateCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton = new ZenlaNia.Controls.RadioButton();
            this.exportLocationTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportCitationStylesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton = new ZenlaNia.Controls.RadioButton();
            this.exportRetrievalDefinitionWithCredentialsRadioButton = new ZenlaNia.Controls.RadioButton();
            this.initialSettingsTitleLabel = new ZenlaNia.Controls.Label();
            this.initialSettingsExportButton = new ZenlaNia.Controls.Button();
            this.exportOrderByEMailCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportRetrievalDefinitionCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportProxyConfigurationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportRetrievalDefinitionIsbnCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportTagDefinitionCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportUserNameCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportOpenUrlCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exportBookstoreCheckBox = new ZenlaNia.Controls.CheckBox();
            this.userDataPathTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.userDataPathInitialSettingsLabel = new ZenlaNia.Controls.Label();
            this.userDataPathExecuteButton = new ZenlaNia.Controls.Button();
            this.userDataPathTitleLabel = new ZenlaNia.Controls.Label();
            this.userDataPathInitialSettingsButton = new ZenlaNia.Controls.Button();
            this.userDataPathFolderLabel = new ZenlaNia.Controls.Label();
            this.userDataPathFolderEditor = new ZenlaNia.Controls.TextEditor();
            this.userDataPathInitialSettingsEditor = new ZenlaNia.Controls.TextEditor();
            this.userDataPathFolderButton = new ZenlaNia.Controls.Button();
            this.adminSettingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.adminSettingsExportButton = new ZenlaNia.Controls.Button();
            this.proxyConfigurationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.adminSettingsTitleLabel = new ZenlaNia.Controls.Label();
            this.disableEMailCheckBox = new ZenlaNia.Controls.CheckBox();
            this.disableProxyConfigurationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.disableCacheCheckBox = new ZenlaNia.Controls.CheckBox();
            this.disableAutoCheckForLiveUpdateCheckBox = new ZenlaNia.Controls.CheckBox();
            this.disableBackupCheckBox = new ZenlaNia.Controls.CheckBox();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.backButton = new ZenlaNia.Controls.Button();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.descriptionPageControl.SuspendLayout();
            this.initialSettingsTabPage.SuspendLayout();
            this.userDataPathTabPage.SuspendLayout();
            this.adminSettingsTabPage.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // descriptionPageControl
            // 
            this.descriptionPageControl.Controls.Add(this.overviewAdminSettingsDescriptionLabel);
            this.descriptionPageControl.Controls.Add(this.overviewUserDataPathDescriptionLabel);
            this.descriptionPageControl.Controls.Add(this.overviewInitialSettingsTitleLabel);
            this.descriptionPageControl.Controls.Add(this.overviewInitialSettingsDescriptionLabel);
            this.descriptionPageControl.Controls.Add(this.overviewUserDataPathTitleLabel);
            this.descriptionPageControl.Controls.Add(this.overviewAdminSettingsLinkLabel);
            this.descriptionPageControl.Controls.Add(this.overviewAdminSettingsTitleLabel);
            this.descriptionPageControl.Controls.Add(this.overviewUserDataPathLinkLabel);
            this.descriptionPageControl.Controls.Add(this.overviewInitialSettingsLinkLabel);
            this.descriptionPageControl.Location = new System.Drawing.Point(0, 0);
            this.descriptionPageControl.Name = "descriptionPageControl";
            this.descriptionPageControl.Size = new System.Drawing.Size(540, 477);
            // 
            // overviewAdminSettingsDescriptionLabel
            // 
            this.overviewAdminSettingsDescriptionLabel.AutoSize = false;
            this.overviewAdminSettingsDescriptionLabel.ForeColor = System.Drawing.Color.Black;
            this.overviewAdminSettingsDescriptionLabel.Location = new System.Drawing.Point(10, 320);
            this.overviewAdminSettingsDescriptionLabel.Name = "overviewAdminSettingsDescriptionLabel";
            this.overviewAdminSettingsDescriptionLabel.Size = new System.Drawing.Size(497, 54);
            this.overviewAdminSettingsDescriptionLabel.TabIndex = 7;
            this.overviewAdminSettingsDescriptionLabel.Text = resources.GetString("overviewAdminSettingsDescriptionLabel.Text");
            // 
            // overviewUserDataPathDescriptionLabel
            // 
            this.overviewUserDataPathDescriptionLabel.AutoSize = false;
            this.overviewUserDataPathDescriptionLabel.ForeColor = System.Drawing.Color.Black;
            this.overviewUserDataPathDescriptionLabel.Location = new System.Drawing.Point(10, 180);
            this.overviewUserDataPathDescriptionLabel.Name = "overviewUserDataPathDescriptionLabel";
            this.overviewUserDataPathDescriptionLabel.Size = new System.Drawing.Size(497, 54);
            this.overviewUserDataPathDescriptionLabel.TabIndex = 4;
            this.overviewUserDataPathDescriptionLabel.Text = resources.GetString("overviewUserDataPathDescriptionLabel.Text");
            // 
            // overviewInitialSettingsTitleLabel
            // 
            this.overviewInitialSettingsTitleLabel.Location = new System.Drawing.Point(10, 10);
            this.overviewInitialSettingsTitleLabel.Name = "overviewInitialSettingsTitleLabel";
            this.overviewInitialSettingsTitleLabel.Size = new System.Drawing.Size(227, 21);
            this.overviewInitialSettingsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.overviewInitialSettingsTitleLabel.TabIndex = 0;
            this.overviewInitialSettingsTitleLabel.Text = "1. Voreinstellungen exportieren";
            // 
            // overviewInitialSettingsDescriptionLabel
            // 
            this.overviewInitialSettingsDescriptionLabel.AutoSize = false;
            this.overviewInitialSettingsDescriptionLabel.ForeColor = System.Drawing.Color.Black;
            this.overviewInitialSettingsDescriptionLabel.Location = new System.Drawing.Point(10, 40);
            this.overviewInitialSettingsDescriptionLabel.Name = "overviewInitialSettingsDescriptionLabel";
            this.overviewInitialSettingsDescriptionLabel.Size = new System.Drawing.Size(497, 54);
            this.overviewInitialSettingsDescriptionLabel.TabIndex = 1;
            this.overviewInitialSettingsDescriptionLabel.Text = resources.GetString("overviewInitialSettingsDescriptionLabel.Text");
            // 
            // overviewUserDataPathTitleLabel
            // 
            this.overviewUserDataPathTitleLabel.Location = new System.Drawing.Point(10, 150);
            this.overviewUserDataPathTitleLabel.Name = "overviewUserDataPathTitleLabel";
            this.overviewUserDataPathTitleLabel.Size = new System.Drawing.Size(350, 21);
            this.overviewUserDataPathTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.overviewUserDataPathTitleLabel.TabIndex = 3;
            this.overviewUserDataPathTitleLabel.Text = "2. Pfad für den Benutzerdateien-Ordner festlegen";
            // 
            // overviewAdminSettingsLinkLabel
            // 
            this.overviewAdminSettingsLinkLabel.Location = new System.Drawing.Point(10, 375);
            this.overviewAdminSettingsLinkLabel.Name = "overviewAdminSettingsLinkLabel";
            this.overviewAdminSettingsLinkLabel.Size = new System.Drawing.Size(177, 15);
            this.overviewAdminSettingsLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.overviewAdminSettingsLinkLabel.TabIndex = 8;
            this.overviewAdminSettingsLinkLabel.TabStop = true;
            this.overviewAdminSettingsLinkLabel.Text = "AdminSettings.csd exportieren...";
            this.overviewAdminSettingsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overviewAdminSettingsLinkLabel_LinkClicked);
            // 
            // overviewAdminSettingsTitleLabel
            // 
            this.overviewAdminSettingsTitleLabel.Location = new System.Drawing.Point(10, 290);
            this.overviewAdminSettingsTitleLabel.Name = "overviewAdminSettingsTitleLabel";
            this.overviewAdminSettingsTitleLabel.Size = new System.Drawing.Size(148, 21);
            this.overviewAdminSettingsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.overviewAdminSettingsTitleLabel.TabIndex = 6;
            this.overviewAdminSettingsTitleLabel.Text = "3. Optionen sperren";
            // 
            // overviewUserDataPathLinkLabel
            // 
            this.overviewUserDataPathLinkLabel.Location = new System.Drawing.Point(10, 235);
            this.overviewUserDataPathLinkLabel.Name = "overviewUserDataPathLinkLabel";
            this.overviewUserDataPathLinkLabel.Size = new System.Drawing.Size(378, 15);
            this.overviewUserDataPathLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.overviewUserDataPathLinkLabel.TabIndex = 5;
            this.overviewUserDataPathLinkLabel.TabStop = true;
            this.overviewUserDataPathLinkLabel.Text = "InitialSettings.csd um Pfad für den Benutzerdateien-Ordner ergänzen...";
            this.overviewUserDataPathLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overviewUserDataPathLinkLabel_LinkClicked);
            // 
            // overviewInitialSettingsLinkLabel
            // 
            this.overviewInitialSettingsLinkLabel.Location = new System.Drawing.Point(10, 95);
            this.overviewInitialSettingsLinkLabel.Name = "overviewInitialSettingsLinkLabel";
            this.overviewInitialSettingsLinkLabel.Size = new System.Drawing.Size(170, 15);
            this.overviewInitialSettingsLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.overviewInitialSettingsLinkLabel.TabIndex = 2;
            this.overviewInitialSettingsLinkLabel.TabStop = true;
            this.overviewInitialSettingsLinkLabel.Text = "InitialSettings.csd exportieren...";
            this.overviewInitialSettingsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overviewInitialSettingsLinkLabel_LinkClicked);
            // 
            // initialSettingsTabPage
            // 
            this.initialSettingsTabPage.Controls.Add(this.expiryDateTimeEditor);
            this.initialSettingsTabPage.Controls.Add(this.expiryDateCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton);
            this.initialSettingsTabPage.Controls.Add(this.exportLocationTransformerCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportCitationStylesCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportRetrievalDefinitionWithoutCredentialsRadioButton);
            this.initialSettingsTabPage.Controls.Add(this.exportRetrievalDefinitionWithCredentialsRadioButton);
            this.initialSettingsTabPage.Controls.Add(this.initialSettingsTitleLabel);
            this.initialSettingsTabPage.Controls.Add(this.initialSettingsExportButton);
            this.initialSettingsTabPage.Controls.Add(this.exportOrderByEMailCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportRetrievalDefinitionCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportProxyConfigurationCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportRetrievalDefinitionIsbnCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportTagDefinitionCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportUserNameCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportOpenUrlCheckBox);
            this.initialSettingsTabPage.Controls.Add(this.exportBookstoreCheckBox);
            this.initialSettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.initialSettingsTabPage.Name = "initialSettingsTabPage";
            this.initialSettingsTabPage.Size = new System.Drawing.Size(540, 477);
            // 
            // expiryDateTimeEditor
            // 
            this.expiryDateTimeEditor.AllowCut = false;
            this.expiryDateTimeEditor.AllowPaste = false;
            this.expiryDateTimeEditor.AllowUndo = false;
            this.expiryDateTimeEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.expiryDateTimeEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.expiryDateTimeEditor.ForeColor = System.Drawing.Color.Black;
            this.expiryDateTimeEditor.Location = new System.Drawing.Point(269, 143);
            this.expiryDateTimeEditor.Name = "expiryDateTimeEditor";
            this.expiryDateTimeEditor.ReadOnly = true;
            this.expiryDateTimeEditor.SelectedDateTime = new System.DateTime(0L);
            this.expiryDateTimeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.expiryDateTimeEditor.Size = new System.Drawing.Size(187, 21);
            this.expiryDateTimeEditor.TabIndex = 18;
            this.expiryDateTimeEditor.Text = "Montag, 1. Januar 0001";
            this.expiryDateTimeEditor.Enter += new System.EventHandler(this.control_Enter);
            this.expiryDateTimeEditor.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // expiryDateCheckBox
            // 
            this.expiryDateCheckBox.AutoSize = true;
            this.expiryDateCheckBox.Location = new System.Drawing.Point(35, 145);
            this.expiryDateCheckBox.Name = "expiryDateCheckBox";
            this.expiryDateCheckBox.Size = new System.Drawing.Size(198, 19);
            this.expiryDateCheckBox.TabIndex = 17;
            this.expiryDateCheckBox.Text = "Ablaufdatum der Zugangsdaten:";
            this.expiryDateCheckBox.UseVisualStyleBackColor = true;
            this.expiryDateCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.expiryDateCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton
            // 
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.AutoSize = true;
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Location = new System.Drawing.Point(35, 80);
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Name = "exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton";
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Size = new System.Drawing.Size(324, 19);
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.TabIndex = 16;
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Text = "Mit Zugangsdaten (nur für Mitglieder Ihrer Organisation)";
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // exportLocationTransformerCheckBox
            // 
            this.exportLocationTransformerCheckBox.AutoSize = true;
            this.exportLocationTransformerCheckBox.Checked = true;
            this.exportLocationTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportLocationTransformerCheckBox.Location = new System.Drawing.Point(10, 195);
            this.exportLocationTransformerCheckBox.Name = "exportLocationTransformerCheckBox";
            this.exportLocationTransformerCheckBox.Size = new System.Drawing.Size(212, 19);
            this.exportLocationTransformerCheckBox.TabIndex = 15;
            this.exportLocationTransformerCheckBox.Text = "Datenbanken für die Standortsuche";
            this.exportLocationTransformerCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportLocationTransformerCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // exportCitationStylesCheckBox
            // 
            this.exportCitationStylesCheckBox.AutoSize = true;
            this.exportCitationStylesCheckBox.Checked = true;
            this.exportCitationStylesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportCitationStylesCheckBox.Location = new System.Drawing.Point(10, 370);
            this.exportCitationStylesCheckBox.Name = "exportCitationStylesCheckBox";
            this.exportCitationStylesCheckBox.Size = new System.Drawing.Size(93, 19);
            this.exportCitationStylesCheckBox.TabIndex = 14;
            this.exportCitationStylesCheckBox.Text = "Zitationsstile";
            this.exportCitationStylesCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportCitationStylesCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // exportRetrievalDefinitionWithoutCredentialsRadioButton
            // 
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.AutoSize = true;
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Location = new System.Drawing.Point(35, 120);
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Name = "exportRetrievalDefinitionWithoutCredentialsRadioButton";
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Size = new System.Drawing.Size(133, 19);
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.TabIndex = 4;
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Text = "Ohne Zugangsdaten";
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionWithoutCredentialsRadioButton.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // exportRetrievalDefinitionWithCredentialsRadioButton
            // 
            this.exportRetrievalDefinitionWithCredentialsRadioButton.AutoSize = true;
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Checked = true;
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Location = new System.Drawing.Point(35, 100);
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Name = "exportRetrievalDefinitionWithCredentialsRadioButton";
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Size = new System.Drawing.Size(238, 19);
            this.exportRetrievalDefinitionWithCredentialsRadioButton.TabIndex = 3;
            this.exportRetrievalDefinitionWithCredentialsRadioButton.TabStop = true;
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Text = "Mit Zugangsdaten (ohne Beschränkung)";
            this.exportRetrievalDefinitionWithCredentialsRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionWithCredentialsRadioButton.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // initialSettingsTitleLabel
            // 
            this.initialSettingsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.initialSettingsTitleLabel.Location = new System.Drawing.Point(10, 10);
            this.initialSettingsTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.initialSettingsTitleLabel.Name = "initialSettingsTitleLabel";
            this.initialSettingsTitleLabel.Size = new System.Drawing.Size(363, 21);
            this.initialSettingsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.initialSettingsTitleLabel.TabIndex = 0;
            this.initialSettingsTitleLabel.Text = "Welche Voreinstellungen möchten Sie exportieren?";
            // 
            // initialSettingsExportButton
            // 
            this.initialSettingsExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.initialSettingsExportButton.Location = new System.Drawing.Point(10, 401);
            this.initialSettingsExportButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.initialSettingsExportButton.Name = "initialSettingsExportButton";
            this.initialSettingsExportButton.Size = new System.Drawing.Size(145, 23);
            this.initialSettingsExportButton.TabIndex = 13;
            this.initialSettingsExportButton.Text = "Exportieren...";
            this.initialSettingsExportButton.Click += new System.EventHandler(this.initialSettingsExportButton_Click);
            // 
            // exportOrderByEMailCheckBox
            // 
            this.exportOrderByEMailCheckBox.AutoSize = true;
            this.exportOrderByEMailCheckBox.Checked = true;
            this.exportOrderByEMailCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportOrderByEMailCheckBox.Location = new System.Drawing.Point(10, 295);
            this.exportOrderByEMailCheckBox.Name = "exportOrderByEMailCheckBox";
            this.exportOrderByEMailCheckBox.Size = new System.Drawing.Size(176, 19);
            this.exportOrderByEMailCheckBox.TabIndex = 9;
            this.exportOrderByEMailCheckBox.Text = "E-Mail für Buchbestellungen";
            this.exportOrderByEMailCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportOrderByEMailCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportOrderByEMailCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportRetrievalDefinitionCheckBox
            // 
            this.exportRetrievalDefinitionCheckBox.AutoSize = true;
            this.exportRetrievalDefinitionCheckBox.Checked = true;
            this.exportRetrievalDefinitionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportRetrievalDefinitionCheckBox.Location = new System.Drawing.Point(10, 60);
            this.exportRetrievalDefinitionCheckBox.Name = "exportRetrievalDefinitionCheckBox";
            this.exportRetrievalDefinitionCheckBox.Size = new System.Drawing.Size(231, 19);
            this.exportRetrievalDefinitionCheckBox.TabIndex = 2;
            this.exportRetrievalDefinitionCheckBox.Text = "Datenbanken für die Online-Recherche";
            this.exportRetrievalDefinitionCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportProxyConfigurationCheckBox
            // 
            this.exportProxyConfigurationCheckBox.AutoSize = true;
            this.exportProxyConfigurationCheckBox.Checked = true;
            this.exportProxyConfigurationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportProxyConfigurationCheckBox.Location = new System.Drawing.Point(10, 345);
            this.exportProxyConfigurationCheckBox.Name = "exportProxyConfigurationCheckBox";
            this.exportProxyConfigurationCheckBox.Size = new System.Drawing.Size(131, 19);
            this.exportProxyConfigurationCheckBox.TabIndex = 12;
            this.exportProxyConfigurationCheckBox.Text = "Proxy-Einstellungen";
            this.exportProxyConfigurationCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportProxyConfigurationCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportProxyConfigurationCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportRetrievalDefinitionIsbnCheckBox
            // 
            this.exportRetrievalDefinitionIsbnCheckBox.AutoSize = true;
            this.exportRetrievalDefinitionIsbnCheckBox.Checked = true;
            this.exportRetrievalDefinitionIsbnCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportRetrievalDefinitionIsbnCheckBox.Location = new System.Drawing.Point(10, 170);
            this.exportRetrievalDefinitionIsbnCheckBox.Name = "exportRetrievalDefinitionIsbnCheckBox";
            this.exportRetrievalDefinitionIsbnCheckBox.Size = new System.Drawing.Size(224, 19);
            this.exportRetrievalDefinitionIsbnCheckBox.TabIndex = 5;
            this.exportRetrievalDefinitionIsbnCheckBox.Text = "Datenbanken für den ISBN-Download";
            this.exportRetrievalDefinitionIsbnCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionIsbnCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportRetrievalDefinitionIsbnCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportTagDefinitionCheckBox
            // 
            this.exportTagDefinitionCheckBox.AutoSize = true;
            this.exportTagDefinitionCheckBox.Checked = true;
            this.exportTagDefinitionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportTagDefinitionCheckBox.Location = new System.Drawing.Point(10, 220);
            this.exportTagDefinitionCheckBox.Name = "exportTagDefinitionCheckBox";
            this.exportTagDefinitionCheckBox.Size = new System.Drawing.Size(86, 19);
            this.exportTagDefinitionCheckBox.TabIndex = 6;
            this.exportTagDefinitionCheckBox.Text = "Importfilter";
            this.exportTagDefinitionCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportTagDefinitionCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportTagDefinitionCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportUserNameCheckBox
            // 
            this.exportUserNameCheckBox.AutoSize = true;
            this.exportUserNameCheckBox.Checked = true;
            this.exportUserNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportUserNameCheckBox.Location = new System.Drawing.Point(10, 320);
            this.exportUserNameCheckBox.Name = "exportUserNameCheckBox";
            this.exportUserNameCheckBox.Size = new System.Drawing.Size(102, 19);
            this.exportUserNameCheckBox.TabIndex = 10;
            this.exportUserNameCheckBox.Text = "Benutzername";
            this.exportUserNameCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportUserNameCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportUserNameCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportOpenUrlCheckBox
            // 
            this.exportOpenUrlCheckBox.AutoSize = true;
            this.exportOpenUrlCheckBox.Checked = true;
            this.exportOpenUrlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportOpenUrlCheckBox.Location = new System.Drawing.Point(10, 245);
            this.exportOpenUrlCheckBox.Name = "exportOpenUrlCheckBox";
            this.exportOpenUrlCheckBox.Size = new System.Drawing.Size(246, 19);
            this.exportOpenUrlCheckBox.TabIndex = 7;
            this.exportOpenUrlCheckBox.Text = "Einstellungen für Verfügbarkeitsrecherche";
            this.exportOpenUrlCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportOpenUrlCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportOpenUrlCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // exportBookstoreCheckBox
            // 
            this.exportBookstoreCheckBox.AutoSize = true;
            this.exportBookstoreCheckBox.Checked = true;
            this.exportBookstoreCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.exportBookstoreCheckBox.Location = new System.Drawing.Point(10, 270);
            this.exportBookstoreCheckBox.Name = "exportBookstoreCheckBox";
            this.exportBookstoreCheckBox.Size = new System.Drawing.Size(157, 19);
            this.exportBookstoreCheckBox.TabIndex = 8;
            this.exportBookstoreCheckBox.Text = "Online-Buchhandlungen";
            this.exportBookstoreCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.exportBookstoreCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.exportBookstoreCheckBox.MouseHover += new System.EventHandler(this.control_Enter);
            // 
            // userDataPathTabPage
            // 
            this.userDataPathTabPage.Controls.Add(this.userDataPathInitialSettingsLabel);
            this.userDataPathTabPage.Controls.Add(this.userDataPathExecuteButton);
            this.userDataPathTabPage.Controls.Add(this.userDataPathTitleLabel);
            this.userDataPathTabPage.Controls.Add(this.userDataPathInitialSettingsButton);
            this.userDataPathTabPage.Controls.Add(this.userDataPathFolderLabel);
            this.userDataPathTabPage.Controls.Add(this.userDataPathFolderEditor);
            this.userDataPathTabPage.Controls.Add(this.userDataPathInitialSettingsEditor);
            this.userDataPathTabPage.Controls.Add(this.userDataPathFolderButton);
            this.userDataPathTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.userDataPathTabPage.Name = "userDataPathTabPage";
            this.userDataPathTabPage.Size = new System.Drawing.Size(540, 477);
            // 
            // userDataPathInitialSettingsLabel
            // 
            this.userDataPathInitialSettingsLabel.Location = new System.Drawing.Point(10, 136);
            this.userDataPathInitialSettingsLabel.Margin = new System.Windows.Forms.Padding(0);
            this.userDataPathInitialSettingsLabel.Name = "userDataPathInitialSettingsLabel";
            this.userDataPathInitialSettingsLabel.Size = new System.Drawing.Size(463, 15);
            this.userDataPathInitialSettingsLabel.TabIndex = 5;
            this.userDataPathInitialSettingsLabel.Text = "Geben Sie die InitialSettings.csd-Datei an, die um diese Einstellung ergänzt werden soll:";
            // 
            // userDataPathExecuteButton
            // 
            this.userDataPathExecuteButton.Location = new System.Drawing.Point(10, 210);
            this.userDataPathExecuteButton.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.userDataPathExecuteButton.Name = "userDataPathExecuteButton";
            this.userDataPathExecuteButton.Size = new System.Drawing.Size(145, 23);
            this.userDataPathExecuteButton.TabIndex = 8;
            this.userDataPathExecuteButton.Tag = "";
            this.userDataPathExecuteButton.Text = "Jetzt ausführen";
            this.userDataPathExecuteButton.Click += new System.EventHandler(this.userDataPathExecuteButton_Click);
            // 
            // userDataPathTitleLabel
            // 
            this.userDataPathTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataPathTitleLabel.Location = new System.Drawing.Point(10, 10);
            this.userDataPathTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.userDataPathTitleLabel.Name = "userDataPathTitleLabel";
            this.userDataPathTitleLabel.Size = new System.Drawing.Size(410, 21);
            this.userDataPathTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.userDataPathTitleLabel.TabIndex = 0;
            this.userDataPathTitleLabel.Text = "Wo soll der Ordner für Benutzerdateien angelegt werden?";
            // 
            // userDataPathInitialSettingsButton
            // 
            this.userDataPathInitialSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataPathInitialSettingsButton.Location = new System.Drawing.Point(367, 158);
            this.userDataPathInitialSettingsButton.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.userDataPathInitialSettingsButton.Name = "userDataPathInitialSettingsButton";
            this.userDataPathInitialSettingsButton.Size = new System.Drawing.Size(145, 23);
            this.userDataPathInitialSettingsButton.TabIndex = 7;
            this.userDataPathInitialSettingsButton.Tag = "";
            this.userDataPathInitialSettingsButton.Text = "Durchsuchen...";
            this.userDataPathInitialSettingsButton.Click += new System.EventHandler(this.userDataPathInitialSettingsButton_Click);
            // 
            // userDataPathFolderLabel
            // 
            this.userDataPathFolderLabel.Location = new System.Drawing.Point(10, 60);
            this.userDataPathFolderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.userDataPathFolderLabel.Name = "userDataPathFolderLabel";
            this.userDataPathFolderLabel.Size = new System.Drawing.Size(414, 15);
            this.userDataPathFolderLabel.TabIndex = 2;
            this.userDataPathFolderLabel.Text = "Welchen Ordner soll Citavi beim ersten Start für die Benutzerdateien anlegen?";
            // 
            // userDataPathFolderEditor
            // 
            this.userDataPathFolderEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataPathFolderEditor.Location = new System.Drawing.Point(10, 83);
            this.userDataPathFolderEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.userDataPathFolderEditor.Name = "userDataPathFolderEditor";
            this.userDataPathFolderEditor.Size = new System.Drawing.Size(352, 21);
            this.userDataPathFolderEditor.TabIndex = 3;
            this.userDataPathFolderEditor.Enter += new System.EventHandler(this.control_Enter);
            this.userDataPathFolderEditor.Leave += new System.EventHandler(this.control_Leave);
            this.userDataPathFolderEditor.MouseEnter += new System.EventHandler(this.control_Enter);
            this.userDataPathFolderEditor.MouseLeave += new System.EventHandler(this.control_Leave);
            // 
            // userDataPathInitialSettingsEditor
            // 
            this.userDataPathInitialSettingsEditor.AllowCut = false;
            this.userDataPathInitialSettingsEditor.AllowPaste = false;
            this.userDataPathInitialSettingsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataPathInitialSettingsEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.userDataPathInitialSettingsEditor.Location = new System.Drawing.Point(10, 159);
            this.userDataPathInitialSettingsEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.userDataPathInitialSettingsEditor.Name = "userDataPathInitialSettingsEditor";
            this.userDataPathInitialSettingsEditor.ReadOnly = true;
            this.userDataPathInitialSettingsEditor.Size = new System.Drawing.Size(352, 21);
            this.userDataPathInitialSettingsEditor.TabIndex = 6;
            this.userDataPathInitialSettingsEditor.Enter += new System.EventHandler(this.control_Enter);
            this.userDataPathInitialSettingsEditor.Leave += new System.EventHandler(this.control_Leave);
            this.userDataPathInitialSettingsEditor.MouseEnter += new System.EventHandler(this.control_Enter);
            this.userDataPathInitialSettingsEditor.MouseLeave += new System.EventHandler(this.control_Leave);
            // 
            // userDataPathFolderButton
            // 
            this.userDataPathFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.userDataPathFolderButton.Location = new System.Drawing.Point(367, 82);
            this.userDataPathFolderButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.userDataPathFolderButton.Name = "userDataPathFolderButton";
            this.userDataPathFolderButton.Size = new System.Drawing.Size(145, 23);
            this.userDataPathFolderButton.TabIndex = 4;
            this.userDataPathFolderButton.Tag = "";
            this.userDataPathFolderButton.Text = "Durchsuchen...";
            this.userDataPathFolderButton.Click += new System.EventHandler(this.userDataPathFolderButton_Click);
            // 
            // adminSettingsTabPage
            // 
            this.adminSettingsTabPage.Controls.Add(this.adminSettingsExportButton);
            this.adminSettingsTabPage.Controls.Add(this.proxyConfigurationCheckBox);
            this.adminSettingsTabPage.Controls.Add(this.adminSettingsTitleLabel);
            this.adminSettingsTabPage.Controls.Add(this.disableEMailCheckBox);
            this.adminSettingsTabPage.Controls.Add(this.disableProxyConfigurationCheckBox);
            this.adminSettingsTabPage.Controls.Add(this.disableCacheCheckBox);
            this.adminSettingsTabPage.Controls.Add(this.disableAutoCheckForLiveUpdateCheckBox);
            this.adminSettingsTabPage.Controls.Add(this.disableBackupCheckBox);
            this.adminSettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.adminSettingsTabPage.Name = "adminSettingsTabPage";
            this.adminSettingsTabPage.Size = new System.Drawing.Size(540, 477);
            // 
            // adminSettingsExportButton
            // 
            this.adminSettingsExportButton.Location = new System.Drawing.Point(10, 225);
            this.adminSettingsExportButton.Margin = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.adminSettingsExportButton.Name = "adminSettingsExportButton";
            this.adminSettingsExportButton.Size = new System.Drawing.Size(145, 23);
            this.adminSettingsExportButton.TabIndex = 8;
            this.adminSettingsExportButton.Tag = "";
            this.adminSettingsExportButton.Text = "Exportieren...";
            this.adminSettingsExportButton.Click += new System.EventHandler(this.adminSettingsExportButton_Click);
            // 
            // proxyConfigurationCheckBox
            // 
            this.proxyConfigurationCheckBox.AutoSize = true;
            this.proxyConfigurationCheckBox.Enabled = false;
            this.proxyConfigurationCheckBox.Location = new System.Drawing.Point(28, 160);
            this.proxyConfigurationCheckBox.Name = "proxyConfigurationCheckBox";
            this.proxyConfigurationCheckBox.Size = new System.Drawing.Size(357, 19);
            this.proxyConfigurationCheckBox.TabIndex = 6;
            this.proxyConfigurationCheckBox.Text = "Aktuelle Proxy-Konfiguration (dieser Citavi-Instanz) verwenden";
            this.proxyConfigurationCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.proxyConfigurationCheckBox.Leave += new System.EventHandler(this.control_Leave);
            this.proxyConfigurationCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            this.proxyConfigurationCheckBox.MouseLeave += new System.EventHandler(this.control_Leave);
            // 
            // adminSettingsTitleLabel
            // 
            this.adminSettingsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.adminSettingsTitleLabel.Location = new System.Drawing.Point(10, 10);
            this.adminSettingsTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.adminSettingsTitleLabel.Name = "adminSettingsTitleLabel";
            this.adminSettingsTitleLabel.Size = new System.Drawing.Size(300, 21);
            this.adminSettingsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.adminSettingsTitleLabel.TabIndex = 0;
            this.adminSettingsTitleLabel.Text = "Welche Optionen sollen gesperrt werden?";
            // 
            // disableEMailCheckBox
            // 
            this.disableEMailCheckBox.AutoSize = true;
            this.disableEMailCheckBox.Location = new System.Drawing.Point(10, 185);
            this.disableEMailCheckBox.Name = "disableEMailCheckBox";
            this.disableEMailCheckBox.Size = new System.Drawing.Size(293, 19);
            this.disableEMailCheckBox.TabIndex = 7;
            this.disableEMailCheckBox.Text = "E-Mail-Funktionen (Bestellungen u.ä.) deaktivieren";
            this.disableEMailCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.disableEMailCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // disableProxyConfigurationCheckBox
            // 
            this.disableProxyConfigurationCheckBox.AutoSize = true;
            this.disableProxyConfigurationCheckBox.Location = new System.Drawing.Point(10, 135);
            this.disableProxyConfigurationCheckBox.Name = "disableProxyConfigurationCheckBox";
            this.disableProxyConfigurationCheckBox.Size = new System.Drawing.Size(175, 19);
            this.disableProxyConfigurationCheckBox.TabIndex = 5;
            this.disableProxyConfigurationCheckBox.Text = "Proxy-Konfiguration sperren";
            this.disableProxyConfigurationCheckBox.CheckedChanged += new System.EventHandler(this.disableProxyConfigurationCheckBox_CheckedChanged);
            this.disableProxyConfigurationCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.disableProxyConfigurationCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // disableCacheCheckBox
            // 
            this.disableCacheCheckBox.AutoSize = true;
            this.disableCacheCheckBox.Location = new System.Drawing.Point(10, 85);
            this.disableCacheCheckBox.Name = "disableCacheCheckBox";
            this.disableCacheCheckBox.Size = new System.Drawing.Size(205, 19);
            this.disableCacheCheckBox.TabIndex = 3;
            this.disableCacheCheckBox.Text = "Caching (Offline arbeiten) sperren";
            this.disableCacheCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.disableCacheCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // disableAutoCheckForLiveUpdateCheckBox
            // 
            this.disableAutoCheckForLiveUpdateCheckBox.AutoSize = true;
            this.disableAutoCheckForLiveUpdateCheckBox.Location = new System.Drawing.Point(10, 60);
            this.disableAutoCheckForLiveUpdateCheckBox.Name = "disableAutoCheckForLiveUpdateCheckBox";
            this.disableAutoCheckForLiveUpdateCheckBox.Size = new System.Drawing.Size(231, 19);
            this.disableAutoCheckForLiveUpdateCheckBox.TabIndex = 2;
            this.disableAutoCheckForLiveUpdateCheckBox.Text = "Automatische Update-Prüfung sperren";
            this.disableAutoCheckForLiveUpdateCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.disableAutoCheckForLiveUpdateCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // disableBackupCheckBox
            // 
            this.disableBackupCheckBox.AutoSize = true;
            this.disableBackupCheckBox.Location = new System.Drawing.Point(10, 110);
            this.disableBackupCheckBox.Name = "disableBackupCheckBox";
            this.disableBackupCheckBox.Size = new System.Drawing.Size(254, 19);
            this.disableBackupCheckBox.TabIndex = 4;
            this.disableBackupCheckBox.Text = "Einstellungen für Sicherungskopien sperren";
            this.disableBackupCheckBox.Enter += new System.EventHandler(this.control_Enter);
            this.disableBackupCheckBox.MouseEnter += new System.EventHandler(this.control_Enter);
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(580, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 562);
            this.helpBox.TabIndex = 2;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.mainTabControl);
            this.paddingPanel.Controls.Add(this.backButton);
            this.paddingPanel.Controls.Add(this.closeButton);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(580, 562);
            this.paddingPanel.TabIndex = 0;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.sharedControlsPage);
            this.mainTabControl.Controls.Add(this.descriptionPageControl);
            this.mainTabControl.Controls.Add(this.initialSettingsTabPage);
            this.mainTabControl.Controls.Add(this.userDataPathTabPage);
            this.mainTabControl.Controls.Add(this.adminSettingsTabPage);
            this.mainTabControl.Location = new System.Drawing.Point(20, 20);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
            this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.mainTabControl.Size = new System.Drawing.Size(540, 477);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.mainTabControl.TabIndex = 0;
            ultraTab1.Key = "StartTab";
            ultraTab1.TabPage = this.descriptionPageControl;
            ultraTab1.Text = "tab1";
            ultraTab2.Key = "InitialSettings";
            ultraTab2.TabPage = this.initialSettingsTabPage;
            ultraTab2.Text = "tab5";
            ultraTab3.Key = "UserDataPath";
            ultraTab3.TabPage = this.userDataPathTabPage;
            ultraTab3.Text = "tab2";
            ultraTab4.Key = "AdminSettings";
            ultraTab4.TabPage = this.adminSettingsTabPage;
            ultraTab4.Text = "tab3";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);
            // 
            // sharedControlsPage
            // 
            this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.sharedControlsPage.Name = "sharedControlsPage";
            this.sharedControlsPage.Size = new System.Drawing.Size(540, 477);
            // 
            // backButton
            // 
            this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backButton.Location = new System.Drawing.Point(380, 520);
            this.backButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(85, 23);
            this.backButton.TabIndex = 1;
            this.backButton.Text = "◄ Zurück";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(475, 520);
            this.closeButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(85, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Schließen";
            // 
            // ExportAdminSettingsDialog
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(780, 562);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportAdminSettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assistent für administrative Vorgaben";
            this.descriptionPageControl.ResumeLayout(false);
            this.descriptionPageControl.PerformLayout();
            this.initialSettingsTabPage.ResumeLayout(false);
            this.initialSettingsTabPage.PerformLayout();
            this.userDataPathTabPage.ResumeLayout(false);
            this.userDataPathTabPage.PerformLayout();
            this.adminSettingsTabPage.ResumeLayout(false);
            this.adminSettingsTabPage.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl initialSettingsTabPage;
        private ZenlaNia.Controls.Label initialSettingsTitleLabel;
        private ZenlaNia.Controls.CheckBox exportTagDefinitionCheckBox;
        private ZenlaNia.Controls.CheckBox exportRetrievalDefinitionIsbnCheckBox;
        private ZenlaNia.Controls.CheckBox exportRetrievalDefinitionCheckBox;
        private ZenlaNia.Controls.CheckBox exportOpenUrlCheckBox;
        private ZenlaNia.Controls.CheckBox exportUserNameCheckBox;
        private ZenlaNia.Controls.CheckBox exportBookstoreCheckBox;
        private ZenlaNia.Controls.CheckBox exportOrderByEMailCheckBox;
        private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithoutCredentialsRadioButton;
        private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithCredentialsRadioButton;
        private ZenlaNia.Controls.CheckBox exportProxyConfigurationCheckBox;
        private ZenlaNia.Controls.Label overviewInitialSettingsDescriptionLabel;
        private ZenlaNia.Controls.Label overviewInitialSettingsTitleLabel;
        private ZenlaNia.Controls.Label overviewUserDataPathDescriptionLabel;
        private ZenlaNia.Controls.Label overviewUserDataPathLinkLabel;
        private ZenlaNia.Controls.Label overviewInitialSettingsLinkLabel;
        private ZenlaNia.Controls.Label overviewUserDataPathTitleLabel;
        private ZenlaNia.Controls.Label overviewAdminSettingsDescriptionLabel;
        private ZenlaNia.Controls.Label overviewAdminSettingsLinkLabel;
        private ZenlaNia.Controls.Label overviewAdminSettingsTitleLabel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl userDataPathTabPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl adminSettingsTabPage;
        private ZenlaNia.Controls.Label userDataPathTitleLabel;
        private ZenlaNia.Controls.Label adminSettingsTitleLabel;
        private ZenlaNia.Controls.Button initialSettingsExportButton;
        private ZenlaNia.Controls.Button backButton;
        private ZenlaNia.Controls.Label userDataPathFolderLabel;
        private ZenlaNia.Controls.Button userDataPathFolderButton;
        private ZenlaNia.Controls.TextEditor userDataPathFolderEditor;
        private ZenlaNia.Controls.Label userDataPathInitialSettingsLabel;
        private ZenlaNia.Controls.Button userDataPathInitialSettingsButton;
        private ZenlaNia.Controls.TextEditor userDataPathInitialSettingsEditor;
        private ZenlaNia.Controls.Button userDataPathExecuteButton;
        private ZenlaNia.Controls.CheckBox disableBackupCheckBox;
        private ZenlaNia.Controls.CheckBox disableAutoCheckForLiveUpdateCheckBox;
        private ZenlaNia.Controls.CheckBox proxyConfigurationCheckBox;
        private ZenlaNia.Controls.CheckBox disableProxyConfigurationCheckBox;
        private ZenlaNia.Controls.CheckBox disableEMailCheckBox;
        private ZenlaNia.Controls.Button adminSettingsExportButton;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.CheckBox exportCitationStylesCheckBox;
        private ZenlaNia.Controls.CheckBox exportLocationTransformerCheckBox;
        private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton;
        private ZenlaNia.Controls.DateTimeEditor expiryDateTimeEditor;
        private ZenlaNia.Controls.CheckBox expiryDateCheckBox;
        private ZenlaNia.Controls.CheckBox disableCacheCheckBox;
    }
}
