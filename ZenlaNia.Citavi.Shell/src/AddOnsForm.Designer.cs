namespace ZenlaNia.Citavi.Shell
{
    partial class AddOnsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.installedAddOnInfoPanel = new System.Windows.Forms.Panel();
            this.installedAddOnIdTextEditor = new ZenlaNia.Controls.TextEditor();
            this.removeAddOnButton = new ZenlaNia.Controls.Button();
            this.deactivateAddOnButton = new ZenlaNia.Controls.Button();
            this.installedAddOnAuthorLabel = new ZenlaNia.Controls.Label();
            this.installedAddOnInfoLabel = new ZenlaNia.Controls.Label();
            this.installedAddOnDescriptionPanel = new System.Windows.Forms.Panel();
            this.installedAddOnDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.installedAddOnAdminLabel = new ZenlaNia.Controls.Label();
            this.installedAddOnsListPanel = new System.Windows.Forms.Panel();
            this.noAddOnsInstalledLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.onlineAddOnsListPanel = new System.Windows.Forms.Panel();
            this.onlineAddOnInfoPanel = new System.Windows.Forms.Panel();
            this.onlineAddOnIdTextEditor = new ZenlaNia.Controls.TextEditor();
            this.installAddOnButton = new System.Windows.Forms.Button();
            this.onlineAddOnDescriptionPanel = new System.Windows.Forms.Panel();
            this.onlineAddOnDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.onlineAddOnAdminLabel = new ZenlaNia.Controls.Label();
            this.onlineAddOnAuthorLabel = new ZenlaNia.Controls.Label();
            this.onlineAddOnInfoLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.optionsPanel = new ZenlaNia.Controls.PanelWithBorder();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.distancePanel = new System.Windows.Forms.Panel();
            this.navigationPanel = new ZenlaNia.Controls.PanelWithBorder();
            this.onlineAddOnsButton = new ZenlaNia.Controls.NavigationButton();
            this.installedAddOnsButton = new ZenlaNia.Controls.NavigationButton();
            this.applyButton = new ZenlaNia.Controls.Button();
            this.ultraTabPageControl3.SuspendLayout();
            this.installedAddOnInfoPanel.SuspendLayout();
            this.installedAddOnDescriptionPanel.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.onlineAddOnInfoPanel.SuspendLayout();
            this.onlineAddOnDescriptionPanel.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onlineAddOnsButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.installedAddOnsButton)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.installedAddOnInfoPanel);
            this.ultraTabPageControl3.Controls.Add(this.installedAddOnsListPanel);
            this.ultraTabPageControl3.Controls.Add(this.noAddOnsInstalledLabel);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(737, 495);
            // 
            // installedAddOnInfoPanel
            // 
            this.installedAddOnInfoPanel.Controls.Add(this.installedAddOnIdTextEditor);
            this.installedAddOnInfoPanel.Controls.Add(this.removeAddOnButton);
            this.installedAddOnInfoPanel.Controls.Add(this.deactivateAddOnButton);
            this.installedAddOnInfoPanel.Controls.Add(this.installedAddOnAuthorLabel);
            this.installedAddOnInfoPanel.Controls.Add(this.installedAddOnInfoLabel);
            this.installedAddOnInfoPanel.Controls.Add(this.installedAddOnDescriptionPanel);
            this.installedAddOnInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.installedAddOnInfoPanel.Location = new System.Drawing.Point(462, 0);
            this.installedAddOnInfoPanel.Name = "installedAddOnInfoPanel";
            this.installedAddOnInfoPanel.Size = new System.Drawing.Size(275, 495);
            this.installedAddOnInfoPanel.TabIndex = 2;
            this.installedAddOnInfoPanel.Visible = false;
            // 
            // installedAddOnIdTextEditor
            // 
            this.installedAddOnIdTextEditor.AllowCut = false;
            this.installedAddOnIdTextEditor.AllowPaste = false;
            this.installedAddOnIdTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.installedAddOnIdTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.installedAddOnIdTextEditor.Location = new System.Drawing.Point(7, 473);
            this.installedAddOnIdTextEditor.Name = "installedAddOnIdTextEditor";
            this.installedAddOnIdTextEditor.ReadOnly = true;
            this.installedAddOnIdTextEditor.Size = new System.Drawing.Size(266, 21);
            this.installedAddOnIdTextEditor.TabIndex = 4;
            // 
            // removeAddOnButton
            // 
            this.removeAddOnButton.Location = new System.Drawing.Point(111, 10);
            this.removeAddOnButton.Name = "removeAddOnButton";
            this.removeAddOnButton.Size = new System.Drawing.Size(100, 23);
            this.removeAddOnButton.TabIndex = 1;
            this.removeAddOnButton.Text = "Remove";
            this.removeAddOnButton.Click += new System.EventHandler(this.removeAddOnButton_Click);
            // 
            // deactivateAddOnButton
            // 
            this.deactivateAddOnButton.Location = new System.Drawing.Point(5, 10);
            this.deactivateAddOnButton.Name = "deactivateAddOnButton";
            this.deactivateAddOnButton.Size = new System.Drawing.Size(100, 23);
            this.deactivateAddOnButton.TabIndex = 0;
            this.deactivateAddOnButton.Text = "Deaktivieren";
            this.deactivateAddOnButton.Click += new System.EventHandler(this.deactivateAddOnButton_Click);
            // 
            // installedAddOnAuthorLabel
            // 
            this.installedAddOnAuthorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.installedAddOnAuthorLabel.Location = new System.Drawing.Point(4, 440);
            this.installedAddOnAuthorLabel.Name = "installedAddOnAuthorLabel";
            this.installedAddOnAuthorLabel.Size = new System.Drawing.Size(211, 15);
            this.installedAddOnAuthorLabel.TabIndex = 3;
            this.installedAddOnAuthorLabel.Text = "Sample Author, Version 1.3.5";
            // 
            // installedAddOnInfoLabel
            // 
            this.installedAddOnInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.installedAddOnInfoLabel.Location = new System.Drawing.Point(4, 420);
            this.installedAddOnInfoLabel.Name = "installedAddOnInfoLabel";
            this.installedAddOnInfoLabel.ShowFocusRectangle = false;
            this.installedAddOnInfoLabel.Size = new System.Drawing.Size(126, 15);
            this.installedAddOnInfoLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.installedAddOnInfoLabel.TabIndex = 2;
            this.installedAddOnInfoLabel.TabStop = true;
            this.installedAddOnInfoLabel.Text = "Weitere Informationen";
            this.installedAddOnInfoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.addOnInfoLabel_LinkClicked);
            // 
            // installedAddOnDescriptionPanel
            // 
            this.installedAddOnDescriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.installedAddOnDescriptionPanel.AutoScroll = true;
            this.installedAddOnDescriptionPanel.Controls.Add(this.installedAddOnDescriptionLabel);
            this.installedAddOnDescriptionPanel.Controls.Add(this.installedAddOnAdminLabel);
            this.installedAddOnDescriptionPanel.Location = new System.Drawing.Point(3, 50);
            this.installedAddOnDescriptionPanel.Name = "installedAddOnDescriptionPanel";
            this.installedAddOnDescriptionPanel.Size = new System.Drawing.Size(271, 355);
            this.installedAddOnDescriptionPanel.TabIndex = 2;
            // 
            // installedAddOnDescriptionLabel
            // 
            appearance1.FontData.UnderlineAsString = "True";
            this.installedAddOnDescriptionLabel.ActiveLinkAppearance = appearance1;
            this.installedAddOnDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.FontData.UnderlineAsString = "True";
            this.installedAddOnDescriptionLabel.HotTrackLinkAppearance = appearance2;
            appearance3.FontData.UnderlineAsString = "False";
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.installedAddOnDescriptionLabel.LinkAppearance = appearance3;
            this.installedAddOnDescriptionLabel.Location = new System.Drawing.Point(0, 40);
            this.installedAddOnDescriptionLabel.MaximumSize = new System.Drawing.Size(270, 1500);
            this.installedAddOnDescriptionLabel.Name = "installedAddOnDescriptionLabel";
            this.installedAddOnDescriptionLabel.Padding = new System.Drawing.Size(1, 0);
            this.installedAddOnDescriptionLabel.Size = new System.Drawing.Size(270, 315);
            this.installedAddOnDescriptionLabel.TabIndex = 0;
            this.installedAddOnDescriptionLabel.TabStop = true;
            this.installedAddOnDescriptionLabel.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.installedAddOnDescriptionLabel.Value = "";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.installedAddOnDescriptionLabel.VisitedLinkAppearance = appearance4;
            // 
            // installedAddOnAdminLabel
            // 
            this.installedAddOnAdminLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.installedAddOnAdminLabel.Location = new System.Drawing.Point(0, 0);
            this.installedAddOnAdminLabel.MaximumSize = new System.Drawing.Size(273, 60);
            this.installedAddOnAdminLabel.Name = "installedAddOnAdminLabel";
            this.installedAddOnAdminLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.installedAddOnAdminLabel.Size = new System.Drawing.Size(253, 40);
            this.installedAddOnAdminLabel.TabIndex = 4;
            this.installedAddOnAdminLabel.Text = "Dieses AddOn wurde von Ihrem Administrator installiert.";
            this.installedAddOnAdminLabel.Visible = false;
            // 
            // installedAddOnsListPanel
            // 
            this.installedAddOnsListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.installedAddOnsListPanel.AutoScroll = true;
            this.installedAddOnsListPanel.Location = new System.Drawing.Point(10, 0);
            this.installedAddOnsListPanel.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.installedAddOnsListPanel.Name = "installedAddOnsListPanel";
            this.installedAddOnsListPanel.Size = new System.Drawing.Size(428, 495);
            this.installedAddOnsListPanel.TabIndex = 1;
            // 
            // noAddOnsInstalledLabel
            // 
            this.noAddOnsInstalledLabel.AutoSize = false;
            this.noAddOnsInstalledLabel.Location = new System.Drawing.Point(3, -1);
            this.noAddOnsInstalledLabel.Name = "noAddOnsInstalledLabel";
            this.noAddOnsInstalledLabel.Size = new System.Drawing.Size(734, 496);
            this.noAddOnsInstalledLabel.TabIndex = 0;
            this.noAddOnsInstalledLabel.Text = "Sie haben keine AddOns installiert";
            this.noAddOnsInstalledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.noAddOnsInstalledLabel.Visible = false;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.AutoScrollMargin = new System.Drawing.Size(20, 20);
            this.ultraTabPageControl2.Controls.Add(this.onlineAddOnsListPanel);
            this.ultraTabPageControl2.Controls.Add(this.onlineAddOnInfoPanel);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(737, 495);
            // 
            // onlineAddOnsListPanel
            // 
            this.onlineAddOnsListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.onlineAddOnsListPanel.AutoScroll = true;
            this.onlineAddOnsListPanel.Location = new System.Drawing.Point(10, 0);
            this.onlineAddOnsListPanel.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.onlineAddOnsListPanel.Name = "onlineAddOnsListPanel";
            this.onlineAddOnsListPanel.Size = new System.Drawing.Size(428, 495);
            this.onlineAddOnsListPanel.TabIndex = 0;
            // 
            // onlineAddOnInfoPanel
            // 
            this.onlineAddOnInfoPanel.Controls.Add(this.onlineAddOnIdTextEditor);
            this.onlineAddOnInfoPanel.Controls.Add(this.installAddOnButton);
            this.onlineAddOnInfoPanel.Controls.Add(this.onlineAddOnDescriptionPanel);
            this.onlineAddOnInfoPanel.Controls.Add(this.onlineAddOnAuthorLabel);
            this.onlineAddOnInfoPanel.Controls.Add(this.onlineAddOnInfoLabel);
            this.onlineAddOnInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.onlineAddOnInfoPanel.Location = new System.Drawing.Point(462, 0);
            this.onlineAddOnInfoPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.onlineAddOnInfoPanel.Name = "onlineAddOnInfoPanel";
            this.onlineAddOnInfoPanel.Size = new System.Drawing.Size(275, 495);
            this.onlineAddOnInfoPanel.TabIndex = 1;
            this.onlineAddOnInfoPanel.Visible = false;
            // 
            // onlineAddOnIdTextEditor
            // 
            this.onlineAddOnIdTextEditor.AllowCut = false;
            this.onlineAddOnIdTextEditor.AllowPaste = false;
            this.onlineAddOnIdTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.onlineAddOnIdTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.onlineAddOnIdTextEditor.Location = new System.Drawing.Point(7, 473);
            this.onlineAddOnIdTextEditor.Name = "onlineAddOnIdTextEditor";
            this.onlineAddOnIdTextEditor.ReadOnly = true;
            this.onlineAddOnIdTextEditor.Size = new System.Drawing.Size(266, 21);
            this.onlineAddOnIdTextEditor.TabIndex = 9;
            this.onlineAddOnIdTextEditor.Text = "ID:";
            // 
            // installAddOnButton
            // 
            this.installAddOnButton.Location = new System.Drawing.Point(5, 10);
            this.installAddOnButton.Name = "installAddOnButton";
            this.installAddOnButton.Size = new System.Drawing.Size(100, 23);
            this.installAddOnButton.TabIndex = 8;
            this.installAddOnButton.Text = "Installieren";
            this.installAddOnButton.UseVisualStyleBackColor = true;
            this.installAddOnButton.Click += new System.EventHandler(this.installAddOnButton_Click);
            // 
            // onlineAddOnDescriptionPanel
            // 
            this.onlineAddOnDescriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.onlineAddOnDescriptionPanel.AutoScroll = true;
            this.onlineAddOnDescriptionPanel.Controls.Add(this.onlineAddOnDescriptionLabel);
            this.onlineAddOnDescriptionPanel.Controls.Add(this.onlineAddOnAdminLabel);
            this.onlineAddOnDescriptionPanel.Location = new System.Drawing.Point(3, 50);
            this.onlineAddOnDescriptionPanel.Name = "onlineAddOnDescriptionPanel";
            this.onlineAddOnDescriptionPanel.Size = new System.Drawing.Size(273, 355);
            this.onlineAddOnDescriptionPanel.TabIndex = 7;
            // 
            // onlineAddOnDescriptionLabel
            // 
            appearance5.FontData.UnderlineAsString = "True";
            this.onlineAddOnDescriptionLabel.ActiveLinkAppearance = appearance5;
            this.onlineAddOnDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance6.FontData.UnderlineAsString = "True";
            this.onlineAddOnDescriptionLabel.HotTrackLinkAppearance = appearance6;
            appearance7.FontData.UnderlineAsString = "False";
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.onlineAddOnDescriptionLabel.LinkAppearance = appearance7;
            this.onlineAddOnDescriptionLabel.Location = new System.Drawing.Point(0, 40);
            this.onlineAddOnDescriptionLabel.MaximumSize = new System.Drawing.Size(270, 1500);
            this.onlineAddOnDescriptionLabel.Name = "onlineAddOnDescriptionLabel";
            this.onlineAddOnDescriptionLabel.Padding = new System.Drawing.Size(1, 0);
            this.onlineAddOnDescriptionLabel.Size = new System.Drawing.Size(270, 315);
            this.onlineAddOnDescriptionLabel.TabIndex = 0;
            this.onlineAddOnDescriptionLabel.TabStop = true;
            this.onlineAddOnDescriptionLabel.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.onlineAddOnDescriptionLabel.Value = "";
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.onlineAddOnDescriptionLabel.VisitedLinkAppearance = appearance8;
            // 
            // onlineAddOnAdminLabel
            // 
            this.onlineAddOnAdminLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.onlineAddOnAdminLabel.Location = new System.Drawing.Point(0, 0);
            this.onlineAddOnAdminLabel.MaximumSize = new System.Drawing.Size(273, 60);
            this.onlineAddOnAdminLabel.Name = "onlineAddOnAdminLabel";
            this.onlineAddOnAdminLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.onlineAddOnAdminLabel.Size = new System.Drawing.Size(253, 40);
            this.onlineAddOnAdminLabel.TabIndex = 9;
            this.onlineAddOnAdminLabel.Text = "Dieses AddOn wurde von Ihrem Administrator installiert und kann nicht verändert werden.";
            this.onlineAddOnAdminLabel.Visible = false;
            // 
            // onlineAddOnAuthorLabel
            // 
            this.onlineAddOnAuthorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.onlineAddOnAuthorLabel.Location = new System.Drawing.Point(4, 440);
            this.onlineAddOnAuthorLabel.Name = "onlineAddOnAuthorLabel";
            this.onlineAddOnAuthorLabel.Size = new System.Drawing.Size(211, 15);
            this.onlineAddOnAuthorLabel.TabIndex = 6;
            this.onlineAddOnAuthorLabel.Text = "Sample Author, Version 1.3.5";
            // 
            // onlineAddOnInfoLabel
            // 
            this.onlineAddOnInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.onlineAddOnInfoLabel.Location = new System.Drawing.Point(4, 420);
            this.onlineAddOnInfoLabel.Name = "onlineAddOnInfoLabel";
            this.onlineAddOnInfoLabel.ShowFocusRectangle = false;
            this.onlineAddOnInfoLabel.Size = new System.Drawing.Size(126, 15);
            this.onlineAddOnInfoLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.onlineAddOnInfoLabel.TabIndex = 5;
            this.onlineAddOnInfoLabel.TabStop = true;
            this.onlineAddOnInfoLabel.Text = "Weitere Informationen";
            this.onlineAddOnInfoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.addOnInfoLabel_LinkClicked);
            // 
            // paddingPanel
            // 
            this.paddingPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(10);
            this.paddingPanel.Size = new System.Drawing.Size(884, 517);
            this.paddingPanel.TabIndex = 1;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.optionsPanel);
            this.contentPanel.Controls.Add(this.distancePanel);
            this.contentPanel.Controls.Add(this.navigationPanel);
            this.contentPanel.Controls.Add(this.applyButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(10, 10);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(864, 497);
            this.contentPanel.TabIndex = 7;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.mainTabControl);
            this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsPanel.Location = new System.Drawing.Point(125, 0);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Padding = new System.Windows.Forms.Padding(1);
            this.optionsPanel.Size = new System.Drawing.Size(739, 497);
            this.optionsPanel.TabIndex = 12;
            // 
            // mainTabControl
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.mainTabControl.Appearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.White;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.mainTabControl.ClientAreaAppearance = appearance10;
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Location = new System.Drawing.Point(1, 1);
            this.mainTabControl.Name = "mainTabControl";
            appearance11.BackColor = System.Drawing.Color.White;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance11.ForeColor = System.Drawing.Color.Black;
            this.mainTabControl.SelectedTabAppearance = appearance11;
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.mainTabControl.Size = new System.Drawing.Size(737, 495);
            this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.mainTabControl.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.mainTabControl.TabHeaderAreaAppearance = appearance12;
            this.mainTabControl.TabIndex = 0;
            ultraTab1.Key = "InstalledAddOns";
            ultraTab1.TabPage = this.ultraTabPageControl3;
            ultraTab1.Text = "Installiert";
            ultraTab2.Key = "OnlineAddOns";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Online";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(737, 495);
            // 
            // distancePanel
            // 
            this.distancePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.distancePanel.Location = new System.Drawing.Point(120, 0);
            this.distancePanel.Name = "distancePanel";
            this.distancePanel.Size = new System.Drawing.Size(5, 497);
            this.distancePanel.TabIndex = 10;
            // 
            // navigationPanel
            // 
            this.navigationPanel.BackColor = System.Drawing.Color.White;
            this.navigationPanel.Controls.Add(this.onlineAddOnsButton);
            this.navigationPanel.Controls.Add(this.installedAddOnsButton);
            this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigationPanel.Location = new System.Drawing.Point(0, 0);
            this.navigationPanel.Name = "navigationPanel";
            this.navigationPanel.Padding = new System.Windows.Forms.Padding(3);
            this.navigationPanel.Size = new System.Drawing.Size(120, 497);
            this.navigationPanel.TabIndex = 11;
            // 
            // onlineAddOnsButton
            // 
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            appearance13.BorderColor2 = System.Drawing.Color.Transparent;
            appearance13.ForeColor = System.Drawing.Color.Black;
            this.onlineAddOnsButton.Appearance = appearance13;
            this.onlineAddOnsButton.Checked = true;
            appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance14.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance14.ForeColor = System.Drawing.Color.White;
            this.onlineAddOnsButton.CheckedAppearance = appearance14;
            this.onlineAddOnsButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.onlineAddOnsButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance15.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.onlineAddOnsButton.HotTrackingAppearance = appearance15;
            this.onlineAddOnsButton.Location = new System.Drawing.Point(3, 32);
            this.onlineAddOnsButton.Name = "onlineAddOnsButton";
            this.onlineAddOnsButton.Size = new System.Drawing.Size(114, 29);
            this.onlineAddOnsButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.onlineAddOnsButton.TabIndex = 10;
            this.onlineAddOnsButton.Text = "Online";
            this.onlineAddOnsButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // installedAddOnsButton
            // 
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.BorderColor2 = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.Black;
            this.installedAddOnsButton.Appearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance17.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
            appearance17.ForeColor = System.Drawing.Color.White;
            this.installedAddOnsButton.CheckedAppearance = appearance17;
            this.installedAddOnsButton.Dock = System.Windows.Forms.DockStyle.Top;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            appearance18.ForeColor = System.Drawing.Color.Black;
            this.installedAddOnsButton.HotTrackingAppearance = appearance18;
            this.installedAddOnsButton.Location = new System.Drawing.Point(3, 3);
            this.installedAddOnsButton.Name = "installedAddOnsButton";
            this.installedAddOnsButton.Size = new System.Drawing.Size(114, 29);
            this.installedAddOnsButton.Style = Infragistics.Win.EditCheckStyle.Button;
            this.installedAddOnsButton.TabIndex = 9;
            this.installedAddOnsButton.Text = "Installiert";
            this.installedAddOnsButton.CheckedChanged += new System.EventHandler(this.navigationButton_CheckedChanged);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(844, 448);
            this.applyButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(90, 23);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "Übernehmen";
            // 
            // AddOnsForm
            // 
            this.ClientSize = new System.Drawing.Size(884, 517);
            this.Controls.Add(this.paddingPanel);
            this.MinimumSize = new System.Drawing.Size(900, 556);
            this.Name = "AddOnsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CitaviAddOnsForm";
            this.ultraTabPageControl3.ResumeLayout(false);
            this.installedAddOnInfoPanel.ResumeLayout(false);
            this.installedAddOnInfoPanel.PerformLayout();
            this.installedAddOnDescriptionPanel.ResumeLayout(false);
            this.installedAddOnDescriptionPanel.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.onlineAddOnInfoPanel.ResumeLayout(false);
            this.onlineAddOnInfoPanel.PerformLayout();
            this.onlineAddOnDescriptionPanel.ResumeLayout(false);
            this.onlineAddOnDescriptionPanel.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.optionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.navigationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.onlineAddOnsButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.installedAddOnsButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.PanelWithBorder optionsPanel;
        private ZenlaNia.Controls.TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Panel distancePanel;
        private ZenlaNia.Controls.PanelWithBorder navigationPanel;
        private ZenlaNia.Controls.NavigationButton onlineAddOnsButton;
        private ZenlaNia.Controls.NavigationButton installedAddOnsButton;
        private ZenlaNia.Controls.Button applyButton;
        private System.Windows.Forms.Panel onlineAddOnsListPanel;
        private System.Windows.Forms.Panel onlineAddOnInfoPanel;
        private System.Windows.Forms.Panel installedAddOnInfoPanel;
        private System.Windows.Forms.Panel installedAddOnsListPanel;
        private System.Windows.Forms.Panel installedAddOnDescriptionPanel;
        private ZenlaNia.Controls.Label installedAddOnAuthorLabel;
        private ZenlaNia.Controls.Label installedAddOnInfoLabel;
        private ZenlaNia.Controls.FormattedLinkLabel installedAddOnDescriptionLabel;
        private System.Windows.Forms.Panel onlineAddOnDescriptionPanel;
        private ZenlaNia.Controls.FormattedLinkLabel onlineAddOnDescriptionLabel;
        private ZenlaNia.Controls.Label onlineAddOnAuthorLabel;
        private ZenlaNia.Controls.Label onlineAddOnInfoLabel;
        private System.Windows.Forms.Button installAddOnButton;
        private ZenlaNia.Controls.Button removeAddOnButton;
        private ZenlaNia.Controls.Button deactivateAddOnButton;
        private ZenlaNia.Controls.Label installedAddOnAdminLabel;
        private ZenlaNia.Controls.Label onlineAddOnAdminLabel;
        private ZenlaNia.Controls.Label noAddOnsInstalledLabel;
        private ZenlaNia.Controls.TextEditor installedAddOnIdTextEditor;
        private ZenlaNia.Controls.TextEditor onlineAddOnIdTextEditor;
    }
}
