/*
 * Drives the start window shown before any project is open. It lists known projects, hosts an
 * embedded news page, and offers account, tools and help menus through a hidden toolbar manager
 * whose popups open under small header labels. OnLoad runs startup in order: it scales images,
 * marks the form loaded, and runs Initialize, which subscribes to settings and collection events,
 * starts the bridges once and may open a startup project. OnLoad then fills the project list. When
 * a project opens at startup, the form turns transparent and hides on first show, and
 * KeepOpenThenExit makes it visible again if the open fails. Handlers that other threads may raise
 * marshal to the UI thread with Invoke before touching controls.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.StartForm;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices.Expando;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Environment = ZenlaNia.Environment;
using UrlConstants = ZenlaNia.UrlConstants;
using Strings = ZenlaNia.Resources.Strings;
using Tools = ZenlaNia.Resources.Tools;
using FormTexts = ZenlaNia.Resources.FormTexts;

namespace ZenlaNia.Citavi.Shell;

/// <summary>
/// Form built on FormBase. Uses its ApplyScaling, and overrides its Localize, UpdateToolbars, load,
/// show, close and key hooks.
/// </summary>
public class StartForm : FormBase {
	/// <summary>
	/// Script bridge for the news page. webBrowser_DocumentCompleted attaches it to each loaded
	/// page, and Initialize wires its reload, import and organization-settings events.
	/// </summary>
	WebbrowserScriptObject _scriptObject = new();

	/// <summary>
	/// Entry shown when no projects are known. Its connection string is the marker that
	/// KnownProjectItem_Click checks to open the sample project instead of a real one.
	/// </summary>
	Settings.KnownProject _sampleProject = new Settings.KnownProject(ProjectType.DesktopSQLite, "SampleProject");
	/// <summary>
	/// While true, KnownProjects_CollectionChanged ignores every change. Only read in this class.
	/// </summary>
	internal bool SuspendEvents = false;

	/// <summary>
	/// Unscaled side length of the account picture and of large toolbar images.
	/// RefreshAccountControls draws a 26-wide picture inset by 2 inside it, so 2 + 26 + 2 = 30
	/// before scaling.
	/// </summary>
	const int AccountLogoWidth = 30;

	/// <summary>
	/// Created on first use by RefreshKnownProjectsPanel and null until then, which is why
	/// ProcessCmdKey checks it before use.
	/// </summary>
	KnownProjectControlCollection _projectControls;
	KnownProjectControlCollection _sampleProjectControls;

	/// <summary>
	/// Set in Localize just before ReloadWebbrowsers navigates to it, so it is null until the first
	/// Localize.
	/// </summary>
	string _newsUrl;
	/// <summary>
	/// Set in OnLoad before Initialize. RefreshKnownProjectsPanel returns without doing anything
	/// until it is true.
	/// </summary>
	bool _loaded;

	ZenlaNia.Controls.Label rssOptionsLabel;
	System.Windows.Forms.WebBrowser newsWebBrowser;
	System.Windows.Forms.Panel startFormPanel;
	System.Windows.Forms.Panel projectPanel;
	ZenlaNia.Controls.Label projectTitleLabel;
	System.Windows.Forms.PictureBox betaLabel;
	ZenlaNia.Controls.Label citaviVersionLabel;
	System.Windows.Forms.PictureBox logoPictureBox;
	System.Windows.Forms.Panel newsPanel;
	ZenlaNia.Controls.Label newsTitleLabel;
	System.Windows.Forms.Panel noProjectsPanel;
	System.Windows.Forms.Panel noProjectsSampleProjectPanel;
	System.Windows.Forms.Panel projectListPanel;
	ZenlaNia.Controls.Label openProjectLabel;
	ZenlaNia.Controls.Label newProjectLabel;
	Infragistics.Win.Misc.UltraPanel newsPanel_Fill_Panel;
	Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _newsPanel_Toolbars_Dock_Area_Left;
	ZenlaNia.Controls.ToolbarsManager toolbarsManager;
	Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _newsPanel_Toolbars_Dock_Area_Right;
	Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _newsPanel_Toolbars_Dock_Area_Bottom;
	Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _newsPanel_Toolbars_Dock_Area_Top;
	System.Windows.Forms.Panel fillPanel;
	ZenlaNia.Controls.Label projectTitleLineLabel;
	ZenlaNia.Controls.Label newsTitleLineLabel;
	System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
	System.Windows.Forms.Panel topButtonPanel;
	ZenlaNia.Controls.Label moreLabel;
	ZenlaNia.Controls.Label accountLabel;
	ZenlaNia.Controls.Label helpLabel;
	ZenlaNia.Controls.Label toolsLabel;
	Infragistics.Win.Misc.UltraPanel ultraPanel;
	System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Set when a project is opened at startup. OnLoad then makes the form transparent, and OnShown
	/// hides it and clears the flag. It also decides whether Initialize calls Localize.
	/// </summary>
	internal bool HideAfterLoadComplete { get; set; }

	/// <summary>
	/// Set true on load and by new-project and sample-project actions, and false before a direct
	/// import. Not read within this class.
	/// </summary>
	public bool HideStartFormAfterMainFormShown { get; set; }

	public StartForm() {
		InitializeComponent();
	}

	/// <summary>
	/// May be called from another thread after login or logout. Does nothing before the window
	/// handle exists; otherwise it marshals, then redraws the account picture and rebuilds the
	/// project list.
	/// </summary>
	internal void AfterCitaviAccountLoggedInOut() {
		if(!IsHandleCreated) return;

		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				AfterCitaviAccountLoggedInOut();
			}));
		}
		else {
			RefreshAccountControls();
			RefreshKnownProjectsPanel();
		}
	}

	/// <summary>
	/// False during the first Initialize run. OnLoad sets it afterwards, so running Initialize
	/// again after login does not start the bridges a second time.
	/// </summary>
	bool Initialized { get; set; }

	/// <summary>
	/// Runs at load and again after a login, under a progress dialog. Any exception is logged and
	/// swallowed, so a failure leaves the form partly set up but still usable.
	/// </summary>
	async Task Initialize() {
		try {
			Telemetry.TrackTrace("StartForm Initialize Start");

			// Version label
			citaviVersionLabel.LinkBehavior = CitaviLinkBehavior.NeverUnderline;
			newProjectLabel.LinkBehavior = CitaviLinkBehavior.NeverUnderline;
			openProjectLabel.LinkBehavior = CitaviLinkBehavior.NeverUnderline;

			var brandPurple = Color.FromArgb(103, 20, 120);
			citaviVersionLabel.LinkColor = brandPurple;
			citaviVersionLabel.VisitedLinkColor = brandPurple;
			citaviVersionLabel.ActiveLinkColor = brandPurple;
			newProjectLabel.LinkColor = brandPurple;
			newProjectLabel.VisitedLinkColor = brandPurple;
			newProjectLabel.ActiveLinkColor = brandPurple;
			openProjectLabel.LinkColor = brandPurple;
			openProjectLabel.VisitedLinkColor = brandPurple;
			openProjectLabel.ActiveLinkColor = brandPurple;

			rssOptionsLabel.LinkBehavior = CitaviLinkBehavior.NeverUnderline;

			// Account
			RefreshAccountControls();

			// Initialize known projects
			if(!Program.Engine.Settings.General.KnownProjects.Any()) {
				// An empty known-project list is reset from the projects folder that the engine
				// configuration reports.
				Program.Engine.Settings.General.KnownProjects.Reset(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects));
			}
			// Removing each handler before adding it keeps exactly one subscription when
			// Initialize runs more than once.
			Program.Engine.Settings.SettingsReloaded -= Engine_SettingsReloaded;
			Program.Engine.Settings.SettingsReloaded += Engine_SettingsReloaded;
			Program.Engine.SettingsChanged -= Engine_SettingsChanged;
			Program.Engine.SettingsChanged += Engine_SettingsChanged;
			Program.Engine.Settings.General.KnownProjects.CollectionChanged -= KnownProjects_CollectionChanged;
			Program.Engine.Settings.General.KnownProjects.CollectionChanged += KnownProjects_CollectionChanged;

			// Word Add-In
			if(!Initialized) WordAddInBridge.Start(SynchronizationContext.Current);

			//CitaviPicker
			if(!Initialized) PickerBridgeEx.InitializePipeServer(SynchronizationContext.Current);

			// Webbrowser
			newsWebBrowser.Tag = "News";

			_scriptObject.ReloadRequested -= WebBrowser_ReloadRequested;
			_scriptObject.ReloadRequested += WebBrowser_ReloadRequested;
			_scriptObject.RunImport -= NewsWebBrowser_RunImport;
			_scriptObject.RunImport += NewsWebBrowser_RunImport;
			_scriptObject.ShowOrganizationSettingsDialog -= NewsWebBrowser_ShowOrganizationSettingsDialog;
			_scriptObject.ShowOrganizationSettingsDialog += NewsWebBrowser_ShowOrganizationSettingsDialog;

			// Check for project that was opened last
			if(!string.IsNullOrEmpty(CommandLineArgs.StartupProjectPath)) {
				// Set before the open is awaited so that OnLoad, which awaits this method, sees it
				// and makes the form transparent.
				HideAfterLoadComplete = true;

				try {
					var projectShell = await Program.OpenProjectAsync(this, CommandLineArgs.StartupProjectPath, CancellationToken.None);

					// A null shell means the project did not open. The form is then shown instead
					// of staying hidden.
					if(projectShell == null) KeepOpenThenExit();
				}
				catch(Exception exception) {
					Telemetry.TrackException(exception);
					KeepOpenThenExit();
				}
			}
			else if(!string.IsNullOrEmpty(CommandLineArgs.BackupFilePath)) {
				var projectShell = await Program.OpenProjectAsync(this, CommandLineArgs.BackupFilePath, CancellationToken.None);
				// The flag is set only after the await, so an exception reaches the outer catch
				// with it still false and the form stays visible.
				HideAfterLoadComplete = projectShell != null;
			}
			else if(Program.Settings.General.OpenLastProjectDirectly && !string.IsNullOrEmpty(Program.Settings.General.LastProjectPath)) {
				HideAfterLoadComplete = true;
				try {
					var projectShell = await Program.OpenProjectAsync(this, Program.Settings.General.LastProjectPath, CancellationToken.None);

					if(projectShell == null) KeepOpenThenExit();
				}
					catch(Exception exception) {
					Telemetry.TrackException(exception);
					KeepOpenThenExit();
				}
			}

			Program.Engine.Settings.SyndicationFeed.Feeds.CollectionChanged -= FeedSettings_CollectionChanged;
			Program.Engine.Settings.SyndicationFeed.Feeds.CollectionChanged += FeedSettings_CollectionChanged;

			//Language
			if(HideAfterLoadComplete) Localize();

			//Org Settings
			var orgSettingsButton = toolbarsManager.Tools["ShowOrganizationSettingsAdminDialog"].SharedProps;
			// The || short-circuits, so the database-server admin check is awaited only when no
			// valid account license grants the admin right.
			orgSettingsButton.Visible = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(i => i.IsOrganizationSettingsAdmin && i.IsValid).Any() ||
																		await DbServerSettings.IsOrganizationSettingsAdminAsync(CancellationToken.None);

			Telemetry.TrackTrace("StartForm Initialize End");
		}
		catch(Exception exception) {
			Telemetry.TrackException(exception);
		}
	}

	/// <summary>
	/// Reapplies texts for the current UI culture, reloads the news page with a cleared cache,
	/// rebuilds the version and license text and reinitializes the sample entry. Called after
	/// hidden startup opens, on settings reload, on UI culture changes and after a language pick.
	/// </summary>
	public override void Localize() {
		LocalizationSupport.LocalizeControls(this, projectTitleLabel, newsTitleLabel, rssOptionsLabel, newProjectLabel, openProjectLabel);
		Icon = Properties.Resources.CitaviProgramIcon;

		_newsUrl = "https://www.vendor.example/client/newsc6";
		NativeMethods.ClearWebBrowserCache("vendor.example/client");
		ReloadWebbrowsers(true);

		Environment.ResetVersionCache();

		string version;
		switch(Environment.Build) {
			case BuildType.Alpha: version = string.Format("{0} (Alpha)", Environment.InformationalVersion.ToString()); break;
			case BuildType.Beta: version = string.Format("{0} (Beta)", Environment.InformationalVersion.ToString(3)); break;
			default:
				betaLabel.Visible = false;
				version = Environment.InformationalVersion.ToString(2);
				break;
		}

		bool hasLicense;
		// A license counts only if at least one license exists or the offline expiry date has not
		// passed. Even then, it counts only if the batch and database-server collections are not
		// both reported unfinished, or an account is logged in. Example: one license, both
		// collections unfinished, not logged in, gives no license.
		if(CitaviEngine.LicenseManager.Licenses.Count() > 0 || CitaviEngine.LicenseManager.OfflineExpiryDate >= DateTime.Now) {
			hasLicense = !(CitaviEngine.LicenseManager.IsBatchLicenseCollectionFinished == false && CitaviEngine.LicenseManager.IsDbServerLicenseCollectionFinished == false) || CitaviAccount.IsLoggedIn;
		}
		else {
			hasLicense = false;
		}

		string license;
		if(hasLicense) {
			license = Strings.License;
		}
		else {
			// Without a license the stored offline expiry date is removed before the no-license
			// text is chosen.
			CitaviEngine.LicenseManager.RemoveOfflineExpiryDate();
			license = Strings.NoLicense;
		}

		citaviVersionLabel.Text = string.Format("Citavi {0} – {1}", version, license);

		toolbarsManager.Tools["ToolsLanguage"].SharedProps.Caption = Tools.MainForm_ToolsLanguage;
		toolbarsManager.Tools["ToolsLanguage"].SharedProps.Caption = Tools.MainForm_ToolsLanguage;
		toolbarsManager.Tools["ToolsSpellCheckMenu"].SharedProps.Caption = Tools.SpellCheckMenu;
		toolbarsManager.Tools["ToolsDbServerConnection"].SharedProps.Caption = Tools.MainForm_DbServerConnection;
		toolbarsManager.Tools["ToolsOrganizationSettings"].SharedProps.Caption = Tools.MainForm_OrganizationSettings;
		toolbarsManager.Tools["ToolsShowOptions"].SharedProps.Caption = Tools.ShowOptions;
		toolbarsManager.Tools["ShowOrganizationSettingsAdminDialog"].SharedProps.Caption = Tools.MainForm_ShowOrganizationSettingsAdminDialog;
		toolbarsManager.Tools["ShowOrganizationSettingsExportDialog"].SharedProps.Caption = Tools.MainForm_ShowOrganizationSettingsExportDialog;
		toolbarsManager.Tools["ShowOrganizationSettingsImportDialog"].SharedProps.Caption = Tools.MainForm_ShowOrganizationSettingsImportDialog;
		toolbarsManager.Tools["OpenCitaviShop"].SharedProps.Caption               = Strings.CitaviShop;
		toolbarsManager.Tools["OpenCitaviWebPage"].SharedProps.Caption           = Strings.CitaviWebPage;
		toolbarsManager.Tools["OpenPrivacy"].SharedProps.Caption                  = Strings.Privacy;
		toolbarsManager.Tools["OpenCitaviSupport"].SharedProps.Caption            = Strings.CitaviSupport;
		toolbarsManager.Tools["OpenEULA"].SharedProps.Caption                     = Strings.EULA;
		toolbarsManager.Tools["AccountLogout"].SharedProps.Caption                = Tools.StartForm_AccountLogout;
		toolbarsManager.Tools["OpenAccount"].SharedProps.Caption                  = Tools.StartForm_AccountOpen;

		// The spring label only pads the toolbar row, so it gets an empty caption.
		toolbarsManager.Tools["SpringLabel"].SharedProps.Caption = string.Empty;
		toolbarsManager.Tools["AddOns"].SharedProps.Caption = Tools.AddOns;
		toolbarsManager.Tools["OpenSampleProject"].SharedProps.Caption = Tools.StartForm_OpenSampleProject;
		toolbarsManager.Tools["SupportInformation"].SharedProps.Caption = Tools.MainForm_HelpSupportInformation;

		logoPictureBox.BackgroundImage = Properties.Resources.StartForm_Logo;

		// The sample entry exists only after the first list refresh. Initializing it again updates
		// its text for the new culture.
		if(_sampleProjectControls?.Count == 1) {
			_sampleProjectControls[0].Initialize(_sampleProject);
		}

		base.Localize();

		this.Text = FormTexts.StartForm;
	}

	/// <summary>
	/// Fire-and-forget from the link handler and Ctrl+N. Cloud API and job failures get the cloud
	/// dialog, a missing connection gets a warning, and anything else a bare message box, so no
	/// exception escapes.
	/// </summary>
	async void NewProjectAsync(ProjectType? projectType) {
		try {
			HideStartFormAfterMainFormShown = true;
			await Program.AddProjectAsync(this, projectType);
		}
		catch(CitaviWebApiException exception) {
			Program.ShowCloudExceptionDialog(this, exception);
		}
		catch(CitaviWebJobException exception) {
			Program.ShowCloudExceptionDialog(this, exception);
		}
		catch(NotConnectedToCloudException) {
			MessageBox.Show(this, Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		catch(Exception ex) {
			MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// A null type opens the general open dialog; a type restricts opening to that kind. Exceptions
	/// are not caught here.
	/// </summary>
	async void OpenProjectAsync(ProjectType? projectType) {
		if(projectType.HasValue) {
			await Program.OpenProjectAsync(this, projectType.Value, CancellationToken.None);
		}
		else {
			await Program.OpenProjectAsync(this, CancellationToken.None);
		}
	}

	/// <summary>
	/// Shared by a click on the sample entry and by the Tools menu command.
	/// </summary>
	async Task OpenSampleProjectAsync() {
		HideStartFormAfterMainFormShown = true;
		var helper = new OpenProjectHelper(this);
		await helper.OpenSampleProjectAsync(CancellationToken.None);
	}

	/// <summary>
	/// When logged in with user info, it composes the user's picture onto a scaled square bitmap
	/// bordered in the news title line colour. Otherwise it uses the scaled default person image.
	/// Failures are logged as warnings, leaving the previous image in place.
	/// </summary>
	void RefreshAccountControls() {
		if(Settings.AdminSettings.DisableCitaviAccount) {
			accountLabel.Enabled = false;
		}

		try {
			accountLabel.Enabled = true;
			if(CitaviAccount.IsLoggedIn && CitaviAccount.UserInfo != null) {
				var image = CitaviAccount.UserInfo.GetUserOrPlaceholderImageWithWhiteBgColor();
				var bmpSize = AccountLogoWidth.ScaleProportional();
				var bmp = new Bitmap(bmpSize, bmpSize);
				var borderPen = new Pen(newsTitleLineLabel.BackColor, 2.ScaleX());

				using(var g = Graphics.FromImage(bmp)) {
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.PixelOffsetMode = PixelOffsetMode.HighQuality;
					// The picture is drawn at offset 2 with size 26, both scaled, leaving room for
					// the border drawn next.
					g.DrawImage(image, new Rectangle(2.ScaleProportional(), 2.ScaleProportional(), 26.ScaleProportional(), 26.ScaleProportional()));
					g.DrawRectangle(borderPen, 0, 0, bmp.Width, bmp.Height);
				}
				accountLabel.Image = bmp;
			}
			else {
				accountLabel.Image = Properties.Resources.person_black.ScaleBitmap();
			}
		}
		catch(Exception ex) {
			Telemetry.TrackException(ex, SeverityLevel.Warning);
		}
	}

	/// <summary>
	/// Rebuilds the project list from settings. It can be called from any thread once the handle
	/// exists and is ignored before load. Drawing is suspended so the rebuild appears all at once.
	/// </summary>
	internal void RefreshKnownProjectsPanel() {
		if(!IsHandleCreated) return;

		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				RefreshKnownProjectsPanel();
			}));
		}
		else {
			try {
				// Make sure the control has been loaded to avoid strange view bugs.
				if(!_loaded) return;

				NativeMethods.SuspendDrawing(projectListPanel);
				var width = projectListPanel.Width;

				if(_projectControls == null) {
					// Created once and reused; every later call only reloads it.
					_projectControls = new KnownProjectControlCollection(projectListPanel, false, true);
					_projectControls.Click += KnownProjectItem_Click;
				}

				if(_sampleProjectControls == null) {
					// Holds just the sample entry, loaded once and never reloaded.
					_sampleProjectControls = new KnownProjectControlCollection(noProjectsSampleProjectPanel, false, false);
					_sampleProjectControls.Load(new[] {
						_sampleProject
					});

					_sampleProjectControls.Click += KnownProjectItem_Click;
				}

				_projectControls.Load(Program.Engine.Settings.General.KnownProjects);

				// Hide no project message
				if(!_projectControls.Any()) {
					noProjectsPanel.Visible = true;
					projectListPanel.Visible = false;
					noProjectsPanel.BringToFront();
				}
				else {
					noProjectsPanel.Visible = false;
					projectListPanel.Visible = true;
					projectListPanel.BringToFront();
				}

				// New project is offered under the same license test that KnownProjectItem_Click
				// uses before opening a project.
				if(CitaviEngine.LicenseManager.Licenses.Count() > 0 || CitaviEngine.LicenseManager.OfflineExpiryDate >= DateTime.Now) {
					newProjectLabel.Visible = true;
				}
				else {
					newProjectLabel.Visible = false;
				}
				// A zero minimum leaves the scroll range to be set by the panel's current children
				// alone.
				projectListPanel.AutoScrollMinSize = new Size(0, 0);
			}
			catch(Exception exception) {
				Telemetry.TrackException(exception);
			}
			finally {
				// Runs on every path out of the try, including the early return and any exception.
				NativeMethods.ResumeDrawing(projectListPanel);
			}
		}
	}

	/// <summary>
	/// Recomputes only the version and license text, the same way Localize does. Called after a
	/// database-server connection change.
	/// </summary>
	internal void RefreshLicenseLabel() {
		if(!IsHandleCreated) return;

		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				RefreshLicenseLabel();
			}));
		}
		else {
			try {
				/* Licenses */
				string version;
				switch(Environment.Build) {
					case BuildType.Alpha: version = string.Format("{0} (Alpha)", Environment.InformationalVersion.ToString()); break;
					case BuildType.Beta: version = string.Format("{0} (Beta)", Environment.InformationalVersion.ToString(3)); break;
					default:
						betaLabel.Visible = false;
						version = Environment.InformationalVersion.ToString(2);
						break;
				}

				bool hasLicense;
				if(CitaviEngine.LicenseManager.Licenses.Count() > 0 || CitaviEngine.LicenseManager.OfflineExpiryDate >= DateTime.Now) {
					hasLicense = !(CitaviEngine.LicenseManager.IsBatchLicenseCollectionFinished == false && CitaviEngine.LicenseManager.IsDbServerLicenseCollectionFinished == false) || CitaviAccount.IsLoggedIn;
				}
				else {
					hasLicense = false;
				}

				string license;
				if(hasLicense) {
					license = Strings.License;
				}
				else {
					CitaviEngine.LicenseManager.RemoveOfflineExpiryDate();
					license = Strings.NoLicense;
				}

				citaviVersionLabel.Text = string.Format("Citavi {0} – {1}", version, license);
			}
			catch(Exception exception) {
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
		}
	}

	/// <summary>
	/// Navigates when the browser has no page, its title lacks the expected word, or force is set.
	/// A blank page is also navigated again; otherwise only the feeds are refreshed through the
	/// script object. BeginUpdate here pairs with EndUpdate in webBrowser_DocumentCompleted, and
	/// errors are traced as warnings.
	/// </summary>
	void ReloadWebbrowsers(bool force) {
		try {
			if(newsWebBrowser.Url == null || !newsWebBrowser.DocumentTitle.Contains("Citavi") || force) {
				var url = _newsUrl;

				// Navigation is opened only for this load. DocumentCompleted locks it again once
				// the page arrives.
				newsWebBrowser.AllowNavigation = true;
				newsWebBrowser.BeginUpdate();
				newsWebBrowser.Navigate(url);
			}
			else {
				if(newsWebBrowser.Url.ToString() == "about:blank") {
					newsWebBrowser.BeginUpdate();
					newsWebBrowser.AllowNavigation = true;
					newsWebBrowser.Navigate(_newsUrl);
				}
				else {
					_scriptObject.RefreshFeeds(newsWebBrowser);
				}
			}
		}
		catch(Exception exception) {
			Telemetry.TrackTrace(exception.Message, SeverityLevel.Warning);
		}
	}

	/// <summary>
	/// Fills the two placeholders of the error-page resource with localized texts. It returns early
	/// when the browser already holds exactly that text, so a repeated DocumentCompleted does not
	/// keep reassigning the same page.
	/// </summary>
	void ShowErrorWebsite(WebBrowser browser) {
		var content = Properties.Resources.StartForm_ErrorWebsite;
		content = content.Replace("$Reload$", Strings.StartFormHtml_Reload);
		content = content.Replace("$Description$", Strings.StartFormHtml_LoadFailed);

		if(string.CompareOrdinal(browser.DocumentText, content) == 0) return;

		browser.BeginUpdate();
		browser.DocumentText = content;
	}

	/// <summary>
	/// The offline-mode command is shown only to logged-in users, and its caption names the action
	/// a click will take.
	/// </summary>
	protected override void UpdateToolbars() {
		base.UpdateToolbars();
		toolbarsManager.Tools["ActivateOfflineMode"].SharedProps.Visible = CitaviAccount.IsLoggedIn;
		toolbarsManager.Tools["ActivateOfflineMode"].SharedProps.Caption = CitaviEngine.IsOfflineModeActive ? Tools.StartForm_ActivateOfflineMode_Deactivate : Tools.StartForm_ActivateOfflineMode_Activate;
	}

	/// <summary>
	/// Closing this form exits the program when no project windows remain. The exit is awaited
	/// before the base close logic runs.
	/// </summary>
	protected override async void OnClosed(EventArgs e) {
		if(!Program.ProjectShells.Any()) await Program.ExitAsync(true);
		base.OnClosed(e);
	}

	/// <summary>
	/// The steps run in order. Images are scaled first, _loaded is set before Initialize so the
	/// list refresh can run, and the UI culture is applied before any text loads. Initialized is
	/// set after the first Initialize, and base.OnLoad runs last, so Load subscribers see the
	/// finished form.
	/// </summary>
	protected override async void OnLoad(EventArgs e) {
		base.ApplyScaling();
		newProjectLabel.Image = Control2.ScaleBitmap((Bitmap)newProjectLabel.Image);
		openProjectLabel.Image = Control2.ScaleBitmap((Bitmap)openProjectLabel.Image);
		toolsLabel.Image = Control2.ScaleBitmap((Bitmap)toolsLabel.Image);
		moreLabel.Image = Control2.ScaleBitmap((Bitmap)moreLabel.Image);
		helpLabel.Image = Control2.ScaleBitmap((Bitmap)helpLabel.Image);

		toolbarsManager.ApplyNeutralAppearance();
		toolbarsManager.ImageSizeLarge = new Size(AccountLogoWidth.ScaleProportional(), AccountLogoWidth.ScaleProportional());
		toolbarsManager.Tools["More"].SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.more_black_round.ScaleBitmap();
		toolbarsManager.Tools["ShowHelp"].SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.help_o_purple.ScaleBitmap();
		toolbarsManager.Tools["Tools"].SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.settings_black.ScaleBitmap();
		toolbarsManager.Toolbars[0].Settings.PaddingRight = 36.ScaleX();
		toolbarsManager.Toolbars[0].Settings.PaddingTop = 40.ScaleX();

		_loaded = true;

		HideStartFormAfterMainFormShown = true;

		// Set the culture to ensure the correct text is loaded
		Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;
		await Initialize();

		// Opacity 0 keeps the form alive but invisible until OnShown hides it.
		if(HideAfterLoadComplete) {
			// Do not call Program.MainForm.Hide() because this causes innumerable disruptions
			Opacity = 0;
		}

		RefreshKnownProjectsPanel();
		Initialized = true;
		base.OnLoad(e);
	}

	/// <summary>
	/// Hides the form on its first show when a startup project was opened, and clears the flag so
	/// later shows stay visible.
	/// </summary>
	protected override void OnShown(EventArgs e) {
		if(HideAfterLoadComplete) {
			HideAfterLoadComplete = false;

			// Hide is a different story
			Hide();
		}
		base.OnShown(e);
	}

	/// <summary>
	/// While the project list has focus, Up selects the previous entry and Down or Tab the next;
	/// the collection's result decides whether the key counts as handled. F9 reloads the news page
	/// when the browser has focus, and otherwise validates known projects and rebuilds the list.
	/// Ctrl+N and Ctrl+O act like clicks on the new and open labels.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
		if(projectListPanel.ContainsFocus && _projectControls != null) {
			if(keyData == Keys.Up) {
				return _projectControls.SelectNextControl(false);
			}
			else if(keyData == Keys.Down) {
				return _projectControls.SelectNextControl(true);
			}
			else if(keyData == Keys.Tab) {
				return _projectControls.SelectNextControl(true);
			}
		}

		if(keyData == (Keys.F9) && newsWebBrowser.Focused) {
			ReloadWebbrowsers(true);
			return true;
		}
		else if(keyData == Keys.F9) {
			Program.Engine.Settings.General.KnownProjects.Validate();
			RefreshKnownProjectsPanel();
			return true;
		}
		else if(keyData == (Keys.N | Keys.Control)) {
			newProjectLabel_LinkClicked(newProjectLabel, EventArgs.Empty);
			return true;
		}
		else if(keyData == (Keys.O | Keys.Control)) {
			openProjectLabel_LinkClicked(openProjectLabel, EventArgs.Empty);
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	#region [  Window Events  ]

	#region Known Projects

	/// <summary>
	/// May be raised off the UI thread, so it calls itself again through Invoke. Only a UI culture
	/// change relocalizes the form, but every change is traced.
	/// </summary>
	void Engine_SettingsChanged(object sender, SettingsEventArgs e) {
		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				Engine_SettingsChanged(sender, e);
			}));
		}
		else {
			if(e.Name == nameof(GeneralSettings.UICulture)) {
				Localize();
			}

			Telemetry.TrackTrace("StartForm EngineSettingsChanged", SeverityLevel.Verbose, ("e.Name", e.Name));
		}
	}

	/// <summary>
	/// A settings reload relocalizes the whole form, marshaled to the UI thread like the other
	/// handlers.
	/// </summary>
	void Engine_SettingsReloaded(object sender, EventArgs e) {
		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				Engine_SettingsReloaded(sender, e);
			}));
		}
		else {
			Localize();
		}
	}

	/// <summary>
	/// Feed list changes refresh the news page through the script object. This handler does no
	/// thread marshaling.
	/// </summary>
	void FeedSettings_CollectionChanged(object sender, CollectionChangedEventArgs<string> e) {
		_scriptObject.RefreshFeeds(newsWebBrowser);
	}

	/// <summary>
	/// Disables the whole window while a project opens, so no second click can start another open.
	/// The finally re-enables it even when opening throws or returns early. The sample entry is
	/// routed by its marker connection string; other projects need a license or an unexpired
	/// offline date.
	/// </summary>
	async void KnownProjectItem_Click(object sender, Settings.KnownProject knownProject) {
		try {
			NativeMethods.EnableWindow(Handle, false);

			Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;
			var connectionString = knownProject.ConnectionString;
			if(connectionString == "SampleProject") {
				await OpenSampleProjectAsync();
				return;
			}

			// Open the project
			if(CitaviEngine.LicenseManager.Licenses.Count() > 0 || CitaviEngine.LicenseManager.OfflineExpiryDate >= DateTime.Now) {
				await Program.OpenProjectAsync(this, knownProject.ConnectionString, CancellationToken.None);
			}
			else {
				CitaviMessageBox.Show(this, Strings.YouNeedALicenseToOpenProjects, ProductName, MessageBoxIcon.Error, true);
				return;
			}
		}
		finally {
			NativeMethods.EnableWindow(Handle, true);
		}
	}

	/// <summary>
	/// Ignored while SuspendEvents is set. An addition refreshes the list only when panel
	/// visibility must flip: the list is hidden but projects now exist, or it is shown but now
	/// empty (&amp;&amp; binds tighter than ||). Removals and other changes always refresh.
	/// </summary>
	void KnownProjects_CollectionChanged(object sender, CollectionChangedEventArgs<Settings.KnownProject> e) {
		if(SuspendEvents) return;

		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				KnownProjects_CollectionChanged(sender, e);
			}));
		}
		else {
			if(e.ChangeType == CollectionChangeType.Add) {
				if(projectListPanel.Visible == false && Program.Engine.Settings.General.KnownProjects.Count() > 0 ||
					projectListPanel.Visible == true && Program.Engine.Settings.General.KnownProjects.Count() == 0) {
					RefreshKnownProjectsPanel();
				}
			}
			else {
				RefreshKnownProjectsPanel();
			}
		}
	}

	#endregion Known Projects

	#region Webbrowser

	/// <summary>
	/// F5 clears the news cache. With Shift it reloads the whole page; alone it only refreshes the
	/// feeds through the script object.
	/// </summary>
	void newsWebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
		try {
			if(e.KeyCode == Keys.F5) {
				NativeMethods.ClearWebBrowserCache("vendor.example/client");
				if(e.Modifiers == Keys.Shift) {
					newsWebBrowser.AllowNavigation = true;
					newsWebBrowser.Navigate(newsWebBrowser.Url);
				}
				else {
					_scriptObject.RefreshFeeds(newsWebBrowser);
				}
			}
		}
		catch(Exception exception) {
			Telemetry.TrackException(exception);
		}
	}

	/// <summary>
	/// Runs an import requested by the news page. After an import that was not cancelled, it waits
	/// 500 ms and then brings the active project window to the front. Exceptions from the import
	/// dialog itself are outside the try.
	/// </summary>
	async void NewsWebBrowser_RunImport(object sender, string e) {
		// Set the culture to ensure the correct text is loaded
		Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;

		HideStartFormAfterMainFormShown = false;
		var result = await ProjectShell.ShowDirectImportDialogAsync(e);

		try {
			if(result.IsCanceled) return;
			if(Program.ActiveProjectShell != null && Program.ActiveProjectShell.ActiveForm != null) {
				await Task.Delay(500);
				Program.ActiveProjectShell.ActiveForm.BringToFrontEx();
			}
		}
		catch(Exception ignored) {
			Telemetry.TrackException(ignored, SeverityLevel.Warning);
		}
	}

	/// <summary>
	/// Item1 is the URL-encoded feed URL and Item2 a project id string. The first valid account
	/// license whose feed URL matches the decoded one supplies the contract key; if none matches, a
	/// warning is traced and no dialog opens.
	/// </summary>
	void NewsWebBrowser_ShowOrganizationSettingsDialog(object sender, Tuple<string, string> bag) {
		var decodedFeedUrl = HttpUtility.UrlDecode(bag.Item1);
		var projectGuidString = bag.Item2;

		var campusContractKey = CitaviEngine.LicenseManager.Licenses
			.Where(i => i.IsValid && i is AccountLicense)
			.Where(i => ((AccountLicense)i).RssFeedUrl == decodedFeedUrl)
			.Select(i => ((AccountLicense)i).CampusContractKey).FirstOrDefault();

		if(string.IsNullOrEmpty(campusContractKey)) {
			Telemetry.TrackTrace($"No campuscontract found for rssfeed: {decodedFeedUrl}", SeverityLevel.Warning);
			return;
		}

		Program.ShowOrganizationSettingsImportDialog(this, campusContractKey, projectGuidString);
	}

	/// <summary>
	/// Clicking the news title moves focus into the browser, so F5 and F9 then act on the news
	/// page.
	/// </summary>
	private void newsTitleLabel_Click(object sender, EventArgs e)
	{
		newsWebBrowser.Focus();
	}

	#endregion

	#region Links

	/// <summary>
	/// The sender's Tag, if set, is parsed as a project type. InitializeComponent sets no Tag on
	/// this label, so clicks and Ctrl+N pass null.
	/// </summary>
	void newProjectLabel_LinkClicked(object sender, EventArgs e) {
		var projectType = ((Control)sender).Tag?.ToString().ParseEnum<ProjectType>();
		NewProjectAsync(projectType);
	}

	void openProjectLabel_LinkClicked(object sender, EventArgs e) {
		var projectType = ((Control)sender).Tag?.ToString().ParseEnum<ProjectType>();
		OpenProjectAsync(projectType);
	}

	/// <summary>
	/// Counts the read feed entries before and after the options dialog. A different count means
	/// they were changed there, so the page marks all entries unread.
	/// </summary>
	void rssOptionsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
		var entryCount = Program.Engine.Settings.SyndicationFeed.ReadEntries.Count;

		using (var dialog = new OptionsDialog(this, null, OptionsDialogPage.OpenUrl))
		{
			dialog.ShowDialog(this);
		}
		if (entryCount != Program.Engine.Settings.SyndicationFeed.ReadEntries.Count)
		{
			_scriptObject.MarkAllAsUnread(newsWebBrowser);
		}
	}

	#endregion

	void citaviVersionLabel_Click(object sender, EventArgs e) {
		Program.OpenAccountPage();
	}

	/// <summary>
	/// Opens the online manual and shows any failure in an error box.
	/// </summary>
	void helpLabel_MouseClick(object sender, MouseEventArgs e) {
		try {
			OnlineLinks.ShowCitaviOnlineManual(this);
		}
		catch(Exception ex) {
			MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Pops up the toolbar menu named by the clicked label's Tag at the label's bottom-left corner.
	/// The label's Location is relative to topButtonPanel, so converting through that panel gives
	/// screen coordinates.
	/// </summary>
	void topButtonPanel_MouseClick(object sender, MouseEventArgs e) {
		var control = sender as Control;
		var popupLocation = new Point(topButtonPanel.PointToScreen(control.Location).X, topButtonPanel.PointToScreen(control.Location).Y + control.Height);
		toolbarsManager.ShowPopup(control.Tag.ToString(), popupLocation);
	}

	/// <summary>
	/// StatusText holds the link target of the new-window request. The browser's new window is
	/// cancelled for http and https links, which open through Process2 instead; other schemes
	/// proceed, and unparsable text is logged.
	/// </summary>
	void NewsWebBrowser_NewWindow(object sender, CancelEventArgs e) {
		try {
			var uri = new Uri(((WebBrowser)sender).StatusText);
			if(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) {
				e.Cancel = true;
				Process2.Start(uri.ToString(), "");
			}
		}
		catch(Exception exception) {
			Telemetry.TrackException(exception);
		}
	}

	/// <summary>
	/// Reload request from the page script, marshaled to the UI thread before a forced reload.
	/// </summary>
	void WebBrowser_ReloadRequested(object sender, EventArgs e) {
		if(InvokeRequired) {
			Invoke(new MethodInvoker(() => {
				WebBrowser_ReloadRequested(sender, e);
			}));
		}
		else {
			ReloadWebbrowsers(true);
		}
	}

	#endregion [  Window Events  ]

	/// <summary>
	/// Handles each menu command by tool key after applying the UI culture. Also called directly
	/// from toolbarsManager_BeforeToolDropdown for Account and ShowHelp.
	/// </summary>
	async void toolbarsManager_ToolClick(object sender, ToolClickEventArgs e) {
		// Set the culture to ensure the correct text is loaded
		Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;

		switch(e.Tool.Key) {
			case "ActivateOfflineMode":
				#region ActivateOfflineMode

				// Leaving offline mode polls connectivity once a second while not connected. The
				// counter runs from 0 through 5, so there are at most six waits of about one
				// second. If still not connected, the user is warned and offline mode is turned
				// back on.
				if(CitaviEngine.IsOfflineModeActive) {
					CitaviEngine.DeactivateOfflineMode();
					await GenericProgressDialog.RunTask(this, async () => {
						int counter = 0;
						while(AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected && counter <= 5) {
							await Task.Delay(1000);
							++counter;
						}
					});

					if(AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected) {
						MessageBox.Show(this, Strings.ConnectionToCitaviServerFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						CitaviEngine.ActivateOfflineMode();
					}
				}
				else
					using(ActivateOfflineModeDialog activateOfflineModeDialog = new ActivateOfflineModeDialog(this)) {
						activateOfflineModeDialog.ShowDialog();
					}

				break;
				#endregion ActivateOfflineMode
			case "AddOns":
				#region AddOns

				Program.ShowAddOnStore(this);

				break;
				#endregion AddOns

			case "Account":
			case "AccountLogin":
				#region Account

				// Admin settings can forbid accounts. Otherwise the login dialog appears only when
				// logged out, and a successful login reruns Initialize under a progress dialog.
				if(Settings.AdminSettings.DisableCitaviAccount) {
					CitaviMessageBox.Show(this, Strings.AccountLogin_AdminSettingsCitaviAccountDisabled, ProductName, MessageBoxIcon.Warning, true);
					return;
				}

				if(CitaviAccount.IsLoggedIn) return;
				Program.ShowAccountLoginDialog(this, false);
				if(CitaviAccount.IsLoggedIn) {
					await GenericProgressDialog.RunTask(this, Initialize);
				}
				#endregion Account
				break;
			case "AccountLogout":
				#region AccountLogout

				// Check offline changes
				if(LocalProjectCache.HasOfflineChanges()) {
					var question = MessageBox.Show(this, Strings.OfflineChangesFoundLogoutWarning, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if(question == DialogResult.No) {
						return;
					}
				}
				try {
					// Known-project events and the list's own observation are detached for the
					// duration of the logout. The finally reattaches both, whether logout succeeds
					// or reports that projects are still open.
					Program.Engine.Settings.General.KnownProjects.CollectionChanged -= KnownProjects_CollectionChanged;
					_projectControls.ObserveKnownProjects(false);

					await GenericProgressDialog.RunTask(this, AccountShell.LogoutAsync);
				}
				catch(NotAllProjectsClosedException) {
					MessageBox.Show(Strings.YouNeedToCloseAllProjectsToLogout, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally {
					Program.Engine.Settings.General.KnownProjects.CollectionChanged += KnownProjects_CollectionChanged;
					_projectControls.ObserveKnownProjects(true);
				}

				#endregion AccountLogout
				break;
			case "ToolsOrganizationSettings":
				#region ToolsOrganizationSettings
				// Same visibility rule as in Initialize, applied to the submenu's instance of the
				// admin button.
				var orgSettingsButton = ((PopupMenuTool)e.Tool).Tools["ShowOrganizationSettingsAdminDialog"].SharedProps;
				orgSettingsButton.Visible = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(i => i.IsOrganizationSettingsAdmin && i.IsValid).Any() ||
																		await DbServerSettings.IsOrganizationSettingsAdminAsync(CancellationToken.None);

				break;
			#endregion ToolsOrganizationSettings

			case "OpenAccount":
				try {
					Process2.Start(UrlConstants.Authority, "");
				}
				catch(Exception exception) {
					MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "OpenCitaviShop":
			   try {
				  Process2.Start(System.UrlBuilder.Combine(UrlConstants.Authority, "shop"), "");
			   }
			   catch(Exception exception) {
				  MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			   }
			   break;
			case "OpenCitaviWebPage":
				try {
					Process2.Start("https://www.vendor.example/", "");
				}
				catch(Exception exception) {
					MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "OpenCitaviSupport":
				try {
					Process2.Start("https://www.vendor.example/support", "");
				}
				catch(Exception exception) {
					MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "OpenPrivacy":
				try {
					Process2.Start("https://www.vendor.example/privacy", "");
				}
				catch(Exception exception) {
					MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "OpenEULA":
				try {
					Process2.Start("https://www.vendor.example/eula", "");
				}
				catch(Exception exception) {
					MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "OpenSampleProject":
				await OpenSampleProjectAsync();
				break;
			case "ShowOrganizationSettingsAdminDialog":
				// Database-server organization admins get the export dialog in its admin mode
				// instead of the admin dialog.
				if((await DbServerSettings.IsOrganizationSettingsAdminAsync(CancellationToken.None))) {
					Program.ShowOrganizationSettingsExportDialog(this, true);
					break;
				}
				Program.ShowOrganizationSettingsAdminDialog(this);
				break;
			case "ShowOrganizationSettingsExportDialog":
				Program.ShowOrganizationSettingsExportDialog(this, false);
				break;
			case "ShowOrganizationSettingsImportDialog":
				Program.ShowOrganizationSettingsImportDialog(this, null, null);
				break;
			case "ShowHelp":
				try {
					OnlineLinks.ShowCitaviOnlineManual(this);
				}
				catch(Exception ex) {
					MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				break;
			case "SupportInformation":
				ProjectShell.ShowSupportInformationDialog(this);
				break;
			case "ToolsSpellCheckMenu":
				#region ToolsSpellCheckMenu

				using(var dialog = new ProofingToolsDialog(this)) {
					dialog.ColorScheme = ColorSchemes.Blue;
					dialog.ShowDialog(this);
				}
				break;

			#endregion ToolsSpellCheckMenu

			#region ToolsDbServerConnection

			case "ToolsDbServerConnection": {
				using (DbServerConnectionDialog dialog = new DbServerConnectionDialog(this))
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						RefreshKnownProjectsPanel();
						RefreshLicenseLabel();
					}
				}
				break;
			}
			#endregion

			#region ToolsShowOptions

			case "ToolsShowOptions":
				using (var dialog = new OptionsDialog(this, null, OptionsDialogPage.General))
				{
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						RefreshKnownProjectsPanel();
					}
				}
				break;

			#endregion ToolsShowOptions

			#region UICultures

			case "UICultures":
				// The list item key is a culture name. The culture is applied later by a 10 ms
				// timer, so it is set after this click handler has returned. The timer handler
				// stops the timer first so it fires once, shows a wait cursor while setting the
				// culture, and disposes the timer.
				var cultureInfo = CultureInfo.GetCultureInfo(e.ListToolItem.Key);
				var timer = new System.Windows.Forms.Timer { Interval = 10, Enabled = true };
				EventHandler timerHandler = (o, i) => {
					timer.Enabled = false;
					try {
						Cursor = Cursors.WaitCursor;
						Program.Engine.Settings.General.UICulture = cultureInfo ;
					}
					catch(Exception exception) {
						Telemetry.TrackException(exception);
					}
					finally {
						Cursor = Cursors.Default;
						timer.Dispose();
						timer = null;
					}
				};

				timer.Tick += timerHandler;
				Localize();
				break;
				#endregion UICultures
		}
	}

	/// <summary>
	/// Prepares menus just before they drop down, with all toolbar events disabled and re-enabled
	/// in finally; for the awaited Tools case, that happens after the await. Its direct calls to
	/// toolbarsManager_ToolClick are plain method calls, so they still run while events are off.
	/// </summary>
	async void toolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e) {
		try {
			toolbarsManager.EventManager.AllEventsEnabled = false;

			switch(e.Tool.Key) {
				case "Account":
					toolbarsManager.Tools["OpenAccount"].SharedProps.Visible = CitaviAccount.IsLoggedIn;
					toolbarsManager.Tools["AccountLogout"].SharedProps.Visible = CitaviAccount.IsLoggedIn;
					toolbarsManager.Tools["AccountLoginName"].SharedProps.Visible = CitaviAccount.IsLoggedIn;

					// Logged in with user info, the name label reads "full name (email)".
					// Otherwise the dropdown is cancelled and handled as a login command.
					if(CitaviAccount.IsLoggedIn && CitaviAccount.UserInfo != null) {
						toolbarsManager.Tools["AccountLoginName"].SharedProps.Caption = CitaviAccount.UserInfo.FullName +
																																						" (" + CitaviAccount.UserInfo.Email + ")";
					}
					else {
						toolbarsManager.Tools["AccountLoginName"].SharedProps.Caption = string.Empty;
						e.Cancel = true;
						toolbarsManager_ToolClick(sender, new ToolClickEventArgs(e.Tool, null));
					}
					break;
				case "ShowHelp":
					e.Cancel = true;
					toolbarsManager_ToolClick(sender, new ToolClickEventArgs(e.Tool, null));
					break;
				case "Tools":
					#region Tools

					var orgSettingsButton = toolbarsManager.Tools["ShowOrganizationSettingsAdminDialog"].SharedProps;
					orgSettingsButton.Visible = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(i => i.IsOrganizationSettingsAdmin && i.IsValid).Any() ||
																			await DbServerSettings.IsOrganizationSettingsAdminAsync(CancellationToken.None);
					toolbarsManager.Tools["AddOns"].SharedProps.Visible = !Settings.AdminSettings.DisableAddOnStore;
					toolbarsManager.Tools["OpenSampleProject"].SharedProps.Visible = !(Settings.AdminSettings.DisableNewLocalProjects);
					break;

					#endregion Tools
				case "ToolsLanguage":
					#region ToolsLanguage

					// The language submenu's first tool is the list. It is refilled on every
					// dropdown from the installed cultures, sorted by native name and with the
					// first letter in upper case.
					var listTool = ((PopupMenuTool)e.Tool).Tools[0] as ListTool;
					listTool.ListToolItems.Clear();
					foreach(var culture in CitaviEngine.InstalledUICultures.OrderBy(item => item.NativeName)) {
						listTool.ListToolItems.Add(culture.Name, culture.NativeName.ToInitialUpper());
					}
					// Selects the current culture by full name, then by two-letter language, then
					// English. For example, if "de-CH" is not listed, "de" is tried, then "en"; if
					// none matches, nothing is selected.
					var name = Program.Engine.Settings.General.UICulture.Name;
					var currentUICultureItem = listTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(name));

					if(currentUICultureItem == null) {
						name = Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;
						currentUICultureItem = listTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(name));

						if(currentUICultureItem == null) {
							name = "en";
							currentUICultureItem = listTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(name));
						}
					}

					if(currentUICultureItem != null) {
						listTool.SelectedItemIndex = currentUICultureItem.Index;
					}
					break;
				#endregion ToolsLanguage
			}
		}
		finally {
			toolbarsManager.EventManager.AllEventsEnabled = true;
		}
	}

	/// <summary>
	/// Lets the catch below receive corrupted-state exceptions from the browser's COM interop,
	/// which .NET Framework otherwise does not deliver to catch blocks.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
		var browser = (WebBrowser)sender;

		Telemetry.TrackTrace("Document complete", SeverityLevel.Verbose, ("DocumentTitle", browser.DocumentTitle));

		// The error page, recognized by its title, is wired to the script object and then shown
		// with navigation locked.
		if(browser.DocumentTitle == "Citavi Error") {
			browser.ObjectForScripting = _scriptObject;
			browser.EndUpdate();
			browser.Show();
			browser.AllowNavigation = false;
		}
		else if(browser.DocumentTitle != "Citavi") {
			ShowErrorWebsite(browser);
		}
		else {
			try {
				// The script object is exposed as a window property, and any existing property is
				// removed first so each load binds a fresh one. After that the browser is shown,
				// navigation locked and, for the news browser, the feeds filled.
				var domWindow = (IExpando)browser.Document.Window.DomWindow;
				var property = domWindow.GetProperty("citaviDesktop", BindingFlags.GetProperty);
				if(property != null) {
					domWindow.RemoveMember(property);
				}

				property = domWindow.AddProperty("citaviDesktop");
				property.SetValue(domWindow, _scriptObject);

				browser.EndUpdate();
				browser.Show();
				browser.AllowNavigation = false;

				if(sender == newsWebBrowser) {
					_scriptObject.RefreshFeeds(browser);
				}
			}
			catch(Exception exception) {
				Telemetry.TrackException(exception);
			}
		}
	}

	#region [  Methods  ]

	/// <summary>
	/// Clears the stored last project and the open-directly option so the next start does not
	/// repeat the failed open. It then makes the form visible and shows it.
	/// </summary>
	void KeepOpenThenExit() {
		Program.Settings.General.LastProjectPath = string.Empty;
		Program.Settings.General.OpenLastProjectDirectly = false;

		HideAfterLoadComplete = false;
		Opacity = 100;
		Show();
	}

	protected override void Dispose(bool disposing) {
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. Each tool appears twice: as an instance placed on the toolbar or in a popup
	/// menu, and as a root tool in toolbarsManager.Tools whose caption and images are shared by
	/// key. The German texts are design-time placeholders that Localize replaces, and the browser
	/// starts hidden with navigation off until DocumentCompleted shows it.
	/// </summary>
	void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mainToolbar");
		Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("SpringLabel");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("More");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowHelp");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Account");
		Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.LabelTool labelTool5 = new Infragistics.Win.UltraWinToolbars.LabelTool("SpringLabel");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowHelp");
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
		Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsLanguage");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsSpellCheckMenu");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsDbServerConnection");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddOns");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsOrganizationSettings");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsShowOptions");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenSampleProject");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActivateOfflineMode");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("More");
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviSupport");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SupportInformation");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviWebPage");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviShop");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenEULA");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenPrivacy");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsLanguage");
		Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("UICultures");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsDbServerConnection");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsOrganizationSettings");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsImportDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsExportDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsAdminDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsShowOptions");
		Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("UICultures");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsSpellCheckMenu");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsAdminDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsExportDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOrganizationSettingsImportDialog");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviWebPage");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviShop");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenEULA");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenPrivacy");
		Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Account");
		Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.LabelTool labelTool3 = new Infragistics.Win.UltraWinToolbars.LabelTool("AccountLoginName");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenAccount");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AccountLogout");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenAccount");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AccountLogout");
		Infragistics.Win.UltraWinToolbars.LabelTool labelTool4 = new Infragistics.Win.UltraWinToolbars.LabelTool("AccountLoginName");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddOns");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenSampleProject");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCitaviSupport");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ActivateOfflineMode");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SupportInformation");
		this.newsWebBrowser = new System.Windows.Forms.WebBrowser();
		this.rssOptionsLabel = new ZenlaNia.Controls.Label();
		this.startFormPanel = new System.Windows.Forms.Panel();
		this.logoPictureBox = new System.Windows.Forms.PictureBox();
		this.betaLabel = new System.Windows.Forms.PictureBox();
		this.projectPanel = new System.Windows.Forms.Panel();
		this.projectTitleLineLabel = new ZenlaNia.Controls.Label();
		this.projectTitleLabel = new ZenlaNia.Controls.Label();
		this.projectListPanel = new System.Windows.Forms.Panel();
		this.noProjectsPanel = new System.Windows.Forms.Panel();
		this.noProjectsSampleProjectPanel = new System.Windows.Forms.Panel();
		this.openProjectLabel = new ZenlaNia.Controls.Label();
		this.newProjectLabel = new ZenlaNia.Controls.Label();
		this.citaviVersionLabel = new ZenlaNia.Controls.Label();
		this.newsPanel = new System.Windows.Forms.Panel();
		this.ultraPanel = new Infragistics.Win.Misc.UltraPanel();
		this.topButtonPanel = new System.Windows.Forms.Panel();
		this.accountLabel = new ZenlaNia.Controls.Label();
		this.helpLabel = new ZenlaNia.Controls.Label();
		this.toolsLabel = new ZenlaNia.Controls.Label();
		this.moreLabel = new ZenlaNia.Controls.Label();
		this.fillPanel = new System.Windows.Forms.Panel();
		this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
		this.newsPanel_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
		this.newsTitleLineLabel = new ZenlaNia.Controls.Label();
		this.newsTitleLabel = new ZenlaNia.Controls.Label();
		this._newsPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
		this._newsPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this._newsPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this._newsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.betaLabel)).BeginInit();
		this.projectPanel.SuspendLayout();
		this.noProjectsPanel.SuspendLayout();
		this.newsPanel.SuspendLayout();
		this.ultraPanel.ClientArea.SuspendLayout();
		this.ultraPanel.SuspendLayout();
		this.topButtonPanel.SuspendLayout();
		this.fillPanel.SuspendLayout();
		this.flowLayoutPanel1.SuspendLayout();
		this.newsPanel_Fill_Panel.ClientArea.SuspendLayout();
		this.newsPanel_Fill_Panel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
		this.SuspendLayout();
		//
		// newsWebBrowser
		//
		this.newsWebBrowser.AllowNavigation = false;
		this.newsWebBrowser.AllowWebBrowserDrop = false;
		this.newsWebBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.newsWebBrowser.IsWebBrowserContextMenuEnabled = false;
		this.newsWebBrowser.Location = new System.Drawing.Point(1, 65);
		this.newsWebBrowser.Margin = new System.Windows.Forms.Padding(0, 0, 0, 40);
		this.newsWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
		this.newsWebBrowser.Name = "newsWebBrowser";
		this.newsWebBrowser.ScriptErrorsSuppressed = true;
		this.newsWebBrowser.ScrollBarsEnabled = false;
		this.newsWebBrowser.Size = new System.Drawing.Size(391, 447);
		this.newsWebBrowser.TabIndex = 1;
		this.newsWebBrowser.Visible = false;
		this.newsWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
		this.newsWebBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.newsWebBrowser_PreviewKeyDown);
		this.newsWebBrowser.NewWindow += NewsWebBrowser_NewWindow;
		//
		// rssOptionsLabel
		//
		this.rssOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.rssOptionsLabel.AutoSize = false;
		this.rssOptionsLabel.BackColor = System.Drawing.Color.Transparent;
		this.rssOptionsLabel.Location = new System.Drawing.Point(-1, 525);
		this.rssOptionsLabel.Margin = new System.Windows.Forms.Padding(0);
		this.rssOptionsLabel.Name = "rssOptionsLabel";
		this.rssOptionsLabel.ShowFocusRectangle = false;
		this.rssOptionsLabel.Size = new System.Drawing.Size(393, 31);
		this.rssOptionsLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.rssOptionsLabel.TabIndex = 3;
		this.rssOptionsLabel.TabStop = true;
		this.rssOptionsLabel.Text = "RSS-Optionen";
		this.rssOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.rssOptionsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.rssOptionsLabel_LinkClicked);
		//
		// startFormPanel
		//
		this.startFormPanel.Location = new System.Drawing.Point(0, 0);
		this.startFormPanel.Name = "startFormPanel";
		this.startFormPanel.Size = new System.Drawing.Size(200, 100);
		this.startFormPanel.TabIndex = 0;
		//
		// logoPictureBox
		//
		this.logoPictureBox.BackColor = System.Drawing.Color.Transparent;
		this.logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
		this.logoPictureBox.Location = new System.Drawing.Point(43, 12);
		this.logoPictureBox.Name = "logoPictureBox";
		this.logoPictureBox.Size = new System.Drawing.Size(266, 75);
		this.logoPictureBox.TabIndex = 1;
		this.logoPictureBox.TabStop = false;
		//
		// betaLabel
		//
		this.betaLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Beta;
		this.betaLabel.Location = new System.Drawing.Point(0, 0);
		this.betaLabel.Margin = new System.Windows.Forms.Padding(0);
		this.betaLabel.Name = "betaLabel";
		this.betaLabel.Size = new System.Drawing.Size(68, 41);
		this.betaLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		this.betaLabel.TabIndex = 10;
		this.betaLabel.TabStop = false;
		this.betaLabel.Visible = false;
		//
		// projectPanel
		//
		this.projectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.projectPanel.Controls.Add(this.projectTitleLineLabel);
		this.projectPanel.Controls.Add(this.projectTitleLabel);
		this.projectPanel.Controls.Add(this.projectListPanel);
		this.projectPanel.Controls.Add(this.noProjectsPanel);
		this.projectPanel.Location = new System.Drawing.Point(10, 0);
		this.projectPanel.Margin = new System.Windows.Forms.Padding(3, 3, 40, 3);
		this.projectPanel.Name = "projectPanel";
		this.projectPanel.Size = new System.Drawing.Size(464, 520);
		this.projectPanel.TabIndex = 2;
		//
		// projectTitleLineLabel
		//
		this.projectTitleLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.projectTitleLineLabel.AutoSize = false;
		this.projectTitleLineLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		this.projectTitleLineLabel.ForeColor = System.Drawing.Color.Black;
		this.projectTitleLineLabel.Location = new System.Drawing.Point(6, 47);
		this.projectTitleLineLabel.Name = "projectTitleLineLabel";
		this.projectTitleLineLabel.ShowFocusRectangle = false;
		this.projectTitleLineLabel.Size = new System.Drawing.Size(462, 1);
		this.projectTitleLineLabel.Style = ZenlaNia.Controls.LabelStyle.TitleInvalid;
		this.projectTitleLineLabel.TabIndex = 9;
		//
		// projectTitleLabel
		//
		this.projectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.projectTitleLabel.AutoSize = false;
		this.projectTitleLabel.ForeColor = System.Drawing.Color.Black;
		this.projectTitleLabel.Location = new System.Drawing.Point(2, 21);
		this.projectTitleLabel.Name = "projectTitleLabel";
		this.projectTitleLabel.ShowFocusRectangle = false;
		this.projectTitleLabel.Size = new System.Drawing.Size(460, 25);
		this.projectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.TitleInvalid;
		this.projectTitleLabel.TabIndex = 0;
		this.projectTitleLabel.Text = "Ihre Projekte";
		//
		// projectListPanel
		//
		this.projectListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.projectListPanel.AutoScroll = true;
		this.projectListPanel.Location = new System.Drawing.Point(2, 60);
		this.projectListPanel.Name = "projectListPanel";
		this.projectListPanel.Size = new System.Drawing.Size(462, 452);
		this.projectListPanel.TabIndex = 6;
		//
		// noProjectsPanel
		//
		this.noProjectsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.noProjectsPanel.Controls.Add(this.noProjectsSampleProjectPanel);
		this.noProjectsPanel.Location = new System.Drawing.Point(2, 60);
		this.noProjectsPanel.Margin = new System.Windows.Forms.Padding(0);
		this.noProjectsPanel.Name = "noProjectsPanel";
		this.noProjectsPanel.Size = new System.Drawing.Size(457, 371);
		this.noProjectsPanel.TabIndex = 5;
		//
		// noProjectsSampleProjectPanel
		//
		this.noProjectsSampleProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.noProjectsSampleProjectPanel.Location = new System.Drawing.Point(0, 0);
		this.noProjectsSampleProjectPanel.Margin = new System.Windows.Forms.Padding(0);
		this.noProjectsSampleProjectPanel.Name = "noProjectsSampleProjectPanel";
		this.noProjectsSampleProjectPanel.Size = new System.Drawing.Size(457, 74);
		this.noProjectsSampleProjectPanel.TabIndex = 3;
		//
		// openProjectLabel
		//
		this.openProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.openProjectLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OpenFolder_Purple;
		this.openProjectLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.openProjectLabel.Location = new System.Drawing.Point(314, 0);
		this.openProjectLabel.Margin = new System.Windows.Forms.Padding(24, 0, 0, 0);
		this.openProjectLabel.Name = "openProjectLabel";
		this.openProjectLabel.Padding = new System.Windows.Forms.Padding(28, 8, 0, 8);
		this.openProjectLabel.ShowFocusRectangle = false;
		this.openProjectLabel.Size = new System.Drawing.Size(110, 31);
		this.openProjectLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.openProjectLabel.TabIndex = 8;
		this.openProjectLabel.TabStop = true;
		this.openProjectLabel.Text = "Projekt öffnen";
		this.openProjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.openProjectLabel.Click += new System.EventHandler(this.openProjectLabel_LinkClicked);
		//
		// newProjectLabel
		//
		this.newProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.newProjectLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NewPlus_Purple;
		this.newProjectLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.newProjectLabel.Location = new System.Drawing.Point(182, 0);
		this.newProjectLabel.Margin = new System.Windows.Forms.Padding(24, 0, 0, 0);
		this.newProjectLabel.Name = "newProjectLabel";
		this.newProjectLabel.Padding = new System.Windows.Forms.Padding(28, 8, 0, 8);
		this.newProjectLabel.ShowFocusRectangle = false;
		this.newProjectLabel.Size = new System.Drawing.Size(108, 31);
		this.newProjectLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.newProjectLabel.TabIndex = 7;
		this.newProjectLabel.TabStop = true;
		this.newProjectLabel.Text = "Neues Projekt";
		this.newProjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.newProjectLabel.Click += new System.EventHandler(this.newProjectLabel_LinkClicked);
		//
		// citaviVersionLabel
		//
		this.citaviVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.citaviVersionLabel.Location = new System.Drawing.Point(0, 0);
		this.citaviVersionLabel.Margin = new System.Windows.Forms.Padding(0);
		this.citaviVersionLabel.Name = "citaviVersionLabel";
		this.citaviVersionLabel.Padding = new System.Windows.Forms.Padding(0, 8, 0, 8);
		this.citaviVersionLabel.ShowFocusRectangle = false;
		this.citaviVersionLabel.Size = new System.Drawing.Size(158, 31);
		this.citaviVersionLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.citaviVersionLabel.TabIndex = 3;
		this.citaviVersionLabel.TabStop = true;
		this.citaviVersionLabel.Text = "Citavi 6.1.0.0 (Alpha) - Lizenz";
		this.citaviVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.citaviVersionLabel.Click += new System.EventHandler(this.citaviVersionLabel_Click);
		//
		// newsPanel
		//
		this.newsPanel.BackColor = System.Drawing.Color.White;
		this.newsPanel.Controls.Add(this.ultraPanel);
		this.newsPanel.Controls.Add(this.betaLabel);
		this.newsPanel.Controls.Add(this.fillPanel);
		this.newsPanel.Controls.Add(this._newsPanel_Toolbars_Dock_Area_Left);
		this.newsPanel.Controls.Add(this._newsPanel_Toolbars_Dock_Area_Right);
		this.newsPanel.Controls.Add(this._newsPanel_Toolbars_Dock_Area_Bottom);
		this.newsPanel.Controls.Add(this._newsPanel_Toolbars_Dock_Area_Top);
		this.newsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.newsPanel.Location = new System.Drawing.Point(0, 0);
		this.newsPanel.Margin = new System.Windows.Forms.Padding(0);
		this.newsPanel.Name = "newsPanel";
		this.newsPanel.Size = new System.Drawing.Size(984, 681);
		this.newsPanel.TabIndex = 11;
		//
		// ultraPanel
		//
		this.ultraPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		appearance5.BackColor = System.Drawing.Color.White;
		appearance5.BackColor2 = System.Drawing.Color.White;
		appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.None;
		appearance5.BorderColor = System.Drawing.Color.White;
		appearance5.BorderColor2 = System.Drawing.Color.White;
		this.ultraPanel.Appearance = appearance5;
		this.ultraPanel.ClientArea.Controls.Add(this.logoPictureBox);
		this.ultraPanel.ClientArea.Controls.Add(this.topButtonPanel);
		this.ultraPanel.Location = new System.Drawing.Point(0, 0);
		this.ultraPanel.Name = "ultraPanel";
		this.ultraPanel.Size = new System.Drawing.Size(984, 105);
		this.ultraPanel.TabIndex = 20;
		//
		// topButtonPanel
		//
		this.topButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.topButtonPanel.BackColor = System.Drawing.Color.Transparent;
		this.topButtonPanel.Controls.Add(this.accountLabel);
		this.topButtonPanel.Controls.Add(this.helpLabel);
		this.topButtonPanel.Controls.Add(this.toolsLabel);
		this.topButtonPanel.Controls.Add(this.moreLabel);
		this.topButtonPanel.Location = new System.Drawing.Point(548, 28);
		this.topButtonPanel.Name = "topButtonPanel";
		this.topButtonPanel.Padding = new System.Windows.Forms.Padding(1);
		this.topButtonPanel.Size = new System.Drawing.Size(396, 34);
		this.topButtonPanel.TabIndex = 15;
		//
		// accountLabel
		//
		this.accountLabel.AutoSize = false;
		this.accountLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.person_black;
		this.accountLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.accountLabel.Location = new System.Drawing.Point(364, 1);
		this.accountLabel.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
		this.accountLabel.Name = "accountLabel";
		this.accountLabel.Padding = new System.Windows.Forms.Padding(31, 8, 0, 8);
		this.accountLabel.ShowFocusRectangle = false;
		this.accountLabel.Size = new System.Drawing.Size(32, 32);
		this.accountLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.accountLabel.TabIndex = 8;
		this.accountLabel.Tag = "account";
		this.accountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.accountLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.topButtonPanel_MouseClick);
		//
		// helpLabel
		//
		this.helpLabel.AutoSize = false;
		this.helpLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.help_o_purple;
		this.helpLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.helpLabel.Location = new System.Drawing.Point(326, 1);
		this.helpLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
		this.helpLabel.Name = "helpLabel";
		this.helpLabel.Padding = new System.Windows.Forms.Padding(28, 8, 0, 8);
		this.helpLabel.ShowFocusRectangle = false;
		this.helpLabel.Size = new System.Drawing.Size(28, 31);
		this.helpLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.helpLabel.TabIndex = 8;
		this.helpLabel.Tag = "help";
		this.helpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.helpLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.helpLabel_MouseClick);
		//
		// toolsLabel
		//
		this.toolsLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.settings_black;
		this.toolsLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.toolsLabel.Location = new System.Drawing.Point(250, 1);
		this.toolsLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
		this.toolsLabel.Name = "toolsLabel";
		this.toolsLabel.Padding = new System.Windows.Forms.Padding(28, 8, 0, 8);
		this.toolsLabel.ShowFocusRectangle = false;
		this.toolsLabel.Size = new System.Drawing.Size(28, 31);
		this.toolsLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.toolsLabel.TabIndex = 8;
		this.toolsLabel.Tag = "tools";
		this.toolsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.toolsLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.topButtonPanel_MouseClick);
		//
		// moreLabel
		//
		this.moreLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.moreLabel.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.more_black;
		this.moreLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.moreLabel.Location = new System.Drawing.Point(288, 1);
		this.moreLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
		this.moreLabel.Name = "moreLabel";
		this.moreLabel.Padding = new System.Windows.Forms.Padding(28, 8, 0, 8);
		this.moreLabel.ShowFocusRectangle = false;
		this.moreLabel.Size = new System.Drawing.Size(28, 31);
		this.moreLabel.Style = ZenlaNia.Controls.LabelStyle.TitleHyperlink;
		this.moreLabel.TabIndex = 8;
		this.moreLabel.Tag = "more";
		this.moreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.moreLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.topButtonPanel_MouseClick);
		//
		// fillPanel
		//
		this.fillPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.fillPanel.BackColor = System.Drawing.Color.White;
		this.fillPanel.Controls.Add(this.flowLayoutPanel1);
		this.fillPanel.Controls.Add(this.newsPanel_Fill_Panel);
		this.fillPanel.Controls.Add(this.projectPanel);
		this.fillPanel.Location = new System.Drawing.Point(31, 115);
		this.fillPanel.Margin = new System.Windows.Forms.Padding(0, 0, 36, 0);
		this.fillPanel.Name = "fillPanel";
		this.fillPanel.Size = new System.Drawing.Size(924, 570);
		this.fillPanel.TabIndex = 5;
		//
		// flowLayoutPanel1
		//
		this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.flowLayoutPanel1.Controls.Add(this.citaviVersionLabel);
		this.flowLayoutPanel1.Controls.Add(this.newProjectLabel);
		this.flowLayoutPanel1.Controls.Add(this.openProjectLabel);
		this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 518);
		this.flowLayoutPanel1.Name = "flowLayoutPanel1";
		this.flowLayoutPanel1.Size = new System.Drawing.Size(502, 38);
		this.flowLayoutPanel1.TabIndex = 9;
		this.flowLayoutPanel1.WrapContents = false;
		//
		// newsPanel_Fill_Panel
		//
		this.newsPanel_Fill_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.newsPanel_Fill_Panel.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
		//
		// newsPanel_Fill_Panel.ClientArea
		//
		this.newsPanel_Fill_Panel.ClientArea.Controls.Add(this.newsTitleLineLabel);
		this.newsPanel_Fill_Panel.ClientArea.Controls.Add(this.newsTitleLabel);
		this.newsPanel_Fill_Panel.ClientArea.Controls.Add(this.rssOptionsLabel);
		this.newsPanel_Fill_Panel.ClientArea.Controls.Add(this.newsWebBrowser);
		this.newsPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
		this.newsPanel_Fill_Panel.Location = new System.Drawing.Point(518, 0);
		this.newsPanel_Fill_Panel.Margin = new System.Windows.Forms.Padding(0);
		this.newsPanel_Fill_Panel.Name = "newsPanel_Fill_Panel";
		this.newsPanel_Fill_Panel.Size = new System.Drawing.Size(393, 556);
		this.newsPanel_Fill_Panel.TabIndex = 0;
		//
		// newsTitleLineLabel
		//
		this.newsTitleLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.newsTitleLineLabel.AutoSize = false;
		this.newsTitleLineLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		this.newsTitleLineLabel.ForeColor = System.Drawing.Color.Black;
		this.newsTitleLineLabel.Location = new System.Drawing.Point(2, 47);
		this.newsTitleLineLabel.Name = "newsTitleLineLabel";
		this.newsTitleLineLabel.ShowFocusRectangle = false;
		this.newsTitleLineLabel.Size = new System.Drawing.Size(390, 1);
		this.newsTitleLineLabel.Style = ZenlaNia.Controls.LabelStyle.TitleInvalid;
		this.newsTitleLineLabel.TabIndex = 10;
		//
		// newsTitleLabel
		//
		this.newsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.newsTitleLabel.AutoSize = false;
		this.newsTitleLabel.ForeColor = System.Drawing.Color.Black;
		this.newsTitleLabel.Location = new System.Drawing.Point(-2, 21);
		this.newsTitleLabel.Name = "newsTitleLabel";
		this.newsTitleLabel.ShowFocusRectangle = false;
		this.newsTitleLabel.Size = new System.Drawing.Size(394, 32);
		this.newsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.TitleInvalid;
		this.newsTitleLabel.TabIndex = 4;
		this.newsTitleLabel.Text = "Nachrichten";
		//
		// _newsPanel_Toolbars_Dock_Area_Left
		//
		this._newsPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._newsPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
		this._newsPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this._newsPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
		this._newsPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
		this._newsPanel_Toolbars_Dock_Area_Left.Name = "_newsPanel_Toolbars_Dock_Area_Left";
		this._newsPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 681);
		this._newsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
		//
		// toolbarsManager
		//
		this.toolbarsManager.DesignerFlags = 1;
		this.toolbarsManager.DockWithinContainer = this.newsPanel;
		this.toolbarsManager.DrawLineBelow = false;
		this.toolbarsManager.HideToolbars = true;
		this.toolbarsManager.ShowFullMenusDelay = 500;
		this.toolbarsManager.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ShowToolTips = false;
		ultraToolbar1.DockedColumn = 0;
		ultraToolbar1.DockedRow = 0;
		popupMenuTool2.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		popupMenuTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		buttonTool1.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		appearance11.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		appearance11.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		popupMenuTool3.InstanceProps.AppearancesLarge.Appearance = appearance11;
		appearance12.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		appearance12.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		popupMenuTool3.InstanceProps.AppearancesLarge.AppearanceOnToolbar = appearance12;
		popupMenuTool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		popupMenuTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
		ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            popupMenuTool1,
            popupMenuTool2,
            buttonTool1,
            popupMenuTool3});
		ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
		ultraToolbar1.Settings.PaddingBottom = 0;
		ultraToolbar1.Settings.PaddingRight = 36;
		ultraToolbar1.Settings.PaddingTop = 40;
		ultraToolbar1.Text = "mainToolbar";
		ultraToolbar1.Visible = false;
		this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
		this.toolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.None;
		this.toolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
		this.toolbarsManager.ToolbarSettings.ShowToolTips = Infragistics.Win.DefaultableBoolean.False;
		labelTool5.SharedPropsInternal.Caption = "SpringLabel";
		labelTool5.SharedPropsInternal.Spring = true;
		appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.help_o_purple;
		buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
		appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.help_o_purple;
		buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
		buttonTool5.SharedPropsInternal.Caption = "ShowHelp";
		buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
		popupMenuTool4.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
		appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.settings_black;
		popupMenuTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
		appearance9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.settings_black;
		popupMenuTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
		popupMenuTool4.SharedPropsInternal.Caption = "Tools";
		popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
		buttonTool10.InstanceProps.IsFirstInGroup = true;
		popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool5,
            buttonTool3,
            buttonTool2,
            buttonTool6,
            popupMenuTool8,
            buttonTool7,
            buttonTool10,
            buttonTool11});
		popupMenuTool7.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
		appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.more_black_round;
		popupMenuTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
		appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.more_black_round;
		popupMenuTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
		popupMenuTool7.SharedPropsInternal.Caption = "More";
		popupMenuTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
		buttonTool13.InstanceProps.IsFirstInGroup = true;
		buttonTool16.InstanceProps.IsFirstInGroup = true;
		popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14,
            buttonTool15,
            buttonTool13,
            buttonTool12,
            buttonTool16,
            buttonTool17});
		popupMenuTool6.SharedPropsInternal.Caption = "ToolsLanguage";
		popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool1});
		buttonTool20.SharedPropsInternal.Caption = "ToolsDbServerConnection";
		popupMenuTool10.SharedPropsInternal.Caption = "ToolsOrganizationSettings";
		buttonTool21.InstanceProps.IsFirstInGroup = true;
		popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19,
            buttonTool18,
            buttonTool21});
		buttonTool8.SharedPropsInternal.Caption = "ToolsShowOptions";
		listTool2.SharedPropsInternal.Caption = "UICultures";
		buttonTool9.SharedPropsInternal.Caption = "ToolsSpellCheckMenu";
		buttonTool22.SharedPropsInternal.Caption = "ShowOrganizationSettingsAdminDialog";
		buttonTool27.SharedPropsInternal.Caption = "ShowOrganizationSettingsExportDialog";
		buttonTool30.SharedPropsInternal.Caption = "ShowOrganizationSettingsImportDialog";
		buttonTool23.SharedPropsInternal.Caption = "OpenCitaviWebPage";
		buttonTool24.SharedPropsInternal.Caption = "OpenCitaviShop";
		buttonTool25.SharedPropsInternal.Caption = "OpenEULA";
		buttonTool26.SharedPropsInternal.Caption = "OpenPrivacy";
		popupMenuTool11.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
		appearance17.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		appearance17.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
		popupMenuTool11.Settings.ToolAppearance = appearance17;
		popupMenuTool11.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
		appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.person_black;
		popupMenuTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
		appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.person_black;
		popupMenuTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
		popupMenuTool11.SharedPropsInternal.Caption = "Account";
		popupMenuTool11.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
		buttonTool28.InstanceProps.IsFirstInGroup = true;
		popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool3,
            buttonTool28,
            buttonTool29});
		buttonTool31.SharedPropsInternal.Caption = "OpenAccount";
		buttonTool32.SharedPropsInternal.Caption = "AccountLogout";
		labelTool4.SharedPropsInternal.Caption = "AccountLoginName";
		labelTool4.SharedPropsInternal.Enabled = false;
		buttonTool34.SharedPropsInternal.Caption = "AddOns";
		buttonTool35.SharedPropsInternal.Caption = "OpenSampleProject";
		buttonTool36.SharedPropsInternal.Caption = "OpenCitaviSupport";
		buttonTool37.SharedPropsInternal.Caption = "ActivateOfflineMode";
		buttonTool38.SharedPropsInternal.Caption = "SupportInformation";
		this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool5,
            buttonTool5,
            popupMenuTool4,
            popupMenuTool7,
            popupMenuTool6,
            buttonTool20,
            popupMenuTool10,
            buttonTool8,
            listTool2,
            buttonTool9,
            buttonTool22,
            buttonTool27,
            buttonTool30,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            popupMenuTool11,
            buttonTool31,
            buttonTool32,
            labelTool4,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38});
		this.toolbarsManager.UseLargeImagesOnToolbar = true;
		this.toolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.toolbarsManager_BeforeToolDropdown);
		this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManager_ToolClick);
		//
		// _newsPanel_Toolbars_Dock_Area_Right
		//
		this._newsPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._newsPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
		this._newsPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this._newsPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
		this._newsPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(984, 0);
		this._newsPanel_Toolbars_Dock_Area_Right.Name = "_newsPanel_Toolbars_Dock_Area_Right";
		this._newsPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 681);
		this._newsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
		//
		// _newsPanel_Toolbars_Dock_Area_Bottom
		//
		this._newsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._newsPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
		this._newsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this._newsPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this._newsPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 681);
		this._newsPanel_Toolbars_Dock_Area_Bottom.Name = "_newsPanel_Toolbars_Dock_Area_Bottom";
		this._newsPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(984, 0);
		this._newsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
		//
		// _newsPanel_Toolbars_Dock_Area_Top
		//
		this._newsPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._newsPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
		this._newsPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this._newsPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
		this._newsPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
		this._newsPanel_Toolbars_Dock_Area_Top.Name = "_newsPanel_Toolbars_Dock_Area_Top";
		this._newsPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(984, 0);
		this._newsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
		//
		// StartForm
		//
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(984, 681);
		this.Controls.Add(this.newsPanel);
		this.KeyPreview = true;
		this.Margin = new System.Windows.Forms.Padding(0);
		this.MinimumSize = new System.Drawing.Size(1000, 720);
		this.Name = "StartForm";
		this.Text = "Citavi 6 Startfenster";
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.betaLabel)).EndInit();
		this.projectPanel.ResumeLayout(false);
		this.noProjectsPanel.ResumeLayout(false);
		this.newsPanel.ResumeLayout(false);
		this.ultraPanel.ClientArea.ResumeLayout(false);
		this.ultraPanel.ResumeLayout(false);
		this.topButtonPanel.ResumeLayout(false);
		this.topButtonPanel.PerformLayout();
		this.fillPanel.ResumeLayout(false);
		this.flowLayoutPanel1.ResumeLayout(false);
		this.flowLayoutPanel1.PerformLayout();
		this.newsPanel_Fill_Panel.ClientArea.ResumeLayout(false);
		this.newsPanel_Fill_Panel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion [  Methods  ]
}
