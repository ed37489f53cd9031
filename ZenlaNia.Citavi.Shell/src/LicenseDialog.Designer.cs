namespace ZenlaNia.Citavi.Shell
{
	partial class LicenseDialog
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// The dialog shows one page per licence situation (<see cref="TabKey"/>): the tab control has no tab
		/// headers, the situation selects the page. Below the pages the toolbar offers help, the account, the
		/// shop and a refresh.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("helpButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("yourCitaviAccountButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("goToShopButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshLicensesButton");
			this.contentPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.privateUserLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToShopLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.universityUserLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToUniversityLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.companyLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToDbServerLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.alreadyLicensedLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToAccountLabel_NoLicenseNoDbServerNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.noDbServerLoginNotAllowedLabel_NoDbServerLoginNotAllowed = new ZenlaNia.Controls.FormattedLinkLabel();
			this.dbServerNoLicenseLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.youCanUseCitaviForWindowsLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.privateUserLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToShopLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.universityUserLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToUniversityLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.alreadyLicensedLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToAccountLabel_DbServerNoLicenseNotLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.accountNoLicensesLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.privateUserLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToShopLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.universityUserLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToUniversityLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.companyUserLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToDbServerLabel_NoLicenseNoDbServerLoggedIn = new ZenlaNia.Controls.FormattedLinkLabel();
			this.accountNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.dbServerNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.youCanUseCitaviForWindowsLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.privateUserLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToShopLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.universityUserLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.goToUniversityLabel_DbServerNoLicenseLoggedInNoLicense = new ZenlaNia.Controls.FormattedLinkLabel();
			this.dbServerLoginNotAllowedLabel_DbServerLoginNotAllowed = new ZenlaNia.Controls.FormattedLinkLabel();
			this.licensesOverviewFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.licensesAdditionalInfoLabel_LicensesOverview = new ZenlaNia.Controls.FormattedLinkLabel();
			this.licensesToolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._LicenseDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._LicenseDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._LicenseDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._LicenseDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.licensesToolbarsManager)).BeginInit();
			this.contentPanel.SuspendLayout();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// the pages: each shows its texts one below the other
			// 
			SetUpPage(this.ultraTabPageControl1, "NoLicenseNoDbServerNotLoggedIn",
				this.privateUserLabel_NoLicenseNoDbServerNotLoggedIn, this.goToShopLabel_NoLicenseNoDbServerNotLoggedIn,
				this.universityUserLabel_NoLicenseNoDbServerNotLoggedIn, this.goToUniversityLabel_NoLicenseNoDbServerNotLoggedIn,
				this.companyLabel_NoLicenseNoDbServerNotLoggedIn, this.goToDbServerLabel_NoLicenseNoDbServerNotLoggedIn,
				this.alreadyLicensedLabel_NoLicenseNoDbServerNotLoggedIn, this.goToAccountLabel_NoLicenseNoDbServerNotLoggedIn);
			SetUpPage(this.ultraTabPageControl2, "NoDbServerLoginNotAllowed",
				this.noDbServerLoginNotAllowedLabel_NoDbServerLoginNotAllowed);
			SetUpPage(this.ultraTabPageControl3, "DbServerNoLicenseNotLoggedIn",
				this.dbServerNoLicenseLabel_DbServerNoLicenseNotLoggedIn, this.youCanUseCitaviForWindowsLabel_DbServerNoLicenseNotLoggedIn,
				this.privateUserLabel_DbServerNoLicenseNotLoggedIn, this.goToShopLabel_DbServerNoLicenseNotLoggedIn,
				this.universityUserLabel_DbServerNoLicenseNotLoggedIn, this.goToUniversityLabel_DbServerNoLicenseNotLoggedIn,
				this.alreadyLicensedLabel_DbServerNoLicenseNotLoggedIn, this.goToAccountLabel_DbServerNoLicenseNotLoggedIn);
			SetUpPage(this.ultraTabPageControl4, "NoLicenseNoDbServerLoggedIn",
				this.accountNoLicensesLabel_NoLicenseNoDbServerLoggedIn,
				this.privateUserLabel_NoLicenseNoDbServerLoggedIn, this.goToShopLabel_NoLicenseNoDbServerLoggedIn,
				this.universityUserLabel_NoLicenseNoDbServerLoggedIn, this.goToUniversityLabel_NoLicenseNoDbServerLoggedIn,
				this.companyUserLabel_NoLicenseNoDbServerLoggedIn, this.goToDbServerLabel_NoLicenseNoDbServerLoggedIn);
			SetUpPage(this.ultraTabPageControl5, "DbServerNoLicenseLoggedInNoLicense",
				this.accountNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense, this.dbServerNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense,
				this.youCanUseCitaviForWindowsLabel_DbServerNoLicenseLoggedInNoLicense,
				this.privateUserLabel_DbServerNoLicenseLoggedInNoLicense, this.goToShopLabel_DbServerNoLicenseLoggedInNoLicense,
				this.universityUserLabel_DbServerNoLicenseLoggedInNoLicense, this.goToUniversityLabel_DbServerNoLicenseLoggedInNoLicense);
			SetUpPage(this.ultraTabPageControl6, "DbServerLoginNotAllowed",
				this.dbServerLoginNotAllowedLabel_DbServerLoginNotAllowed);
			this.goToAccountLabel_NoLicenseNoDbServerNotLoggedIn.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.goToAccountLabel_NoLicenseNoDbServerNotLoggedIn_LinkClicked);
			this.goToAccountLabel_DbServerNoLicenseNotLoggedIn.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.goToAccountLabel_DbServerNoLicenseNotLoggedIn_LinkClicked);
			// 
			// ultraTabPageControl7: the licences the user has
			// 
			this.licensesOverviewFlowLayoutPanel.AutoScroll = true;
			this.licensesOverviewFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.licensesOverviewFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.licensesOverviewFlowLayoutPanel.Name = "licensesOverviewFlowLayoutPanel";
			this.licensesOverviewFlowLayoutPanel.WrapContents = false;
			this.licensesOverviewFlowLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.LicensesOverviewFlowLayoutPanelPaint);
			this.licensesAdditionalInfoLabel_LicensesOverview.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.licensesAdditionalInfoLabel_LicensesOverview.Name = "licensesAdditionalInfoLabel_LicensesOverview";
			this.licensesAdditionalInfoLabel_LicensesOverview.Size = new System.Drawing.Size(560, 40);
			this.ultraTabPageControl7.Controls.Add(this.licensesOverviewFlowLayoutPanel);
			this.ultraTabPageControl7.Controls.Add(this.licensesAdditionalInfoLabel_LicensesOverview);
			this.ultraTabPageControl7.Name = "ultraTabPageControl7";
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl5);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl6);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl7);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
				NewTab(this.ultraTabPageControl1, "NoLicenseNoDbServerNotLoggedIn"),
				NewTab(this.ultraTabPageControl2, "NoDbServerLoginNotAllowed"),
				NewTab(this.ultraTabPageControl3, "DbServerNoLicenseNotLoggedIn"),
				NewTab(this.ultraTabPageControl4, "NoLicenseNoDbServerLoggedIn"),
				NewTab(this.ultraTabPageControl5, "DbServerNoLicenseLoggedInNoLicense"),
				NewTab(this.ultraTabPageControl6, "DbServerLoginNotAllowed"),
				NewTab(this.ultraTabPageControl7, "LicensesOverView")});
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// titleLabel
			// 
			this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(560, 36);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.mainTabControl);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(12);
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(584, 1);
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			// 
			// licensesToolbarsManager
			// 
			this.licensesToolbarsManager.DockWithinContainer = this;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				new Infragistics.Win.UltraWinToolbars.ButtonTool("helpButton"),
				new Infragistics.Win.UltraWinToolbars.ButtonTool("yourCitaviAccountButton"),
				new Infragistics.Win.UltraWinToolbars.ButtonTool("goToShopButton"),
				new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshLicensesButton")});
			ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Text = "Standard";
			this.licensesToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { ultraToolbar1 });
			this.licensesToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.licensesToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.licensesToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			buttonTool1.SharedPropsInternal.Caption = "helpButton";
			buttonTool2.SharedPropsInternal.Caption = "yourCitaviAccountButton";
			buttonTool3.SharedPropsInternal.Caption = "goToShopButton";
			buttonTool4.SharedPropsInternal.Caption = "refreshLicensesButton";
			this.licensesToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool1, buttonTool2, buttonTool3, buttonTool4 });
			// 
			// the dock areas of the toolbar
			// 
			SetUpDockArea(this._LicenseDialog_Toolbars_Dock_Area_Left, "_LicenseDialog_Toolbars_Dock_Area_Left", Infragistics.Win.UltraWinToolbars.DockedPosition.Left);
			SetUpDockArea(this._LicenseDialog_Toolbars_Dock_Area_Right, "_LicenseDialog_Toolbars_Dock_Area_Right", Infragistics.Win.UltraWinToolbars.DockedPosition.Right);
			SetUpDockArea(this._LicenseDialog_Toolbars_Dock_Area_Bottom, "_LicenseDialog_Toolbars_Dock_Area_Bottom", Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom);
			SetUpDockArea(this._LicenseDialog_Toolbars_Dock_Area_Top, "_LicenseDialog_Toolbars_Dock_Area_Top", Infragistics.Win.UltraWinToolbars.DockedPosition.Top);
			// 
			// LicenseDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(584, 461);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._LicenseDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._LicenseDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._LicenseDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._LicenseDialog_Toolbars_Dock_Area_Top);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.licensesToolbarsManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		static Infragistics.Win.UltraWinTabControl.UltraTab NewTab(Infragistics.Win.UltraWinTabControl.UltraTabPageControl page, string key)
		{
			return new Infragistics.Win.UltraWinTabControl.UltraTab(key, key) { TabPage = page };
		}

		static void SetUpPage(Infragistics.Win.UltraWinTabControl.UltraTabPageControl page, string key, params ZenlaNia.Controls.FormattedLinkLabel[] labels)
		{
			var flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel
			{
				AutoScroll = true,
				Dock = System.Windows.Forms.DockStyle.Fill,
				FlowDirection = System.Windows.Forms.FlowDirection.TopDown,
				WrapContents = false
			};
			foreach (var label in labels)
			{
				label.AutoSize = true;
				label.MaximumSize = new System.Drawing.Size(540, 0);
				label.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
				flowLayoutPanel.Controls.Add(label);
			}
			page.Controls.Add(flowLayoutPanel);
			page.Name = "page" + key;
		}

		void SetUpDockArea(Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea dockArea, string name, Infragistics.Win.UltraWinToolbars.DockedPosition position)
		{
			dockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			dockArea.BackColor = System.Drawing.SystemColors.Control;
			dockArea.DockedPosition = position;
			dockArea.Name = name;
			dockArea.ToolbarsManager = this.licensesToolbarsManager;
		}

		#endregion
	}
}
