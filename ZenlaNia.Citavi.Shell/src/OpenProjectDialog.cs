using Infragistics.Win.UltraWinTabControl;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.StartForm;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi.Shell
{
    public class OpenProjectDialog : FormBase
    {
        #region Variables

        List<KnownProject> _cloudProjects = new List<KnownProject>();
        KnownProjectControlCollection _cloudProjectControls;
        List<KnownProject> _sqlServerProjects = new List<KnownProject>();
        KnownProjectControlCollection _sqlServerProjectControls;
        List<KnownProject> _localProjects = new List<KnownProject>();
        KnownProjectControlCollection _sqliteProjectControls;
        ZenlaNia.Controls.TabControl mainTabControl;
        UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        UltraTabPageControl sqliteProjectsTabPageControl;
        Panel sqlitePanel;
        UltraTabPageControl cloudProjectTabPageControl;
        UltraTabPageControl sqlserverProjectTabPageControl;
        Panel cloudPanel;
        Panel sqlServerPanel;
        ZenlaNia.Controls.Button openSqliteProjectButton;
        Panel accountLoginPanel;
        ZenlaNia.Controls.Label accountLoginInfoLabel;
        ZenlaNia.Controls.Button accountLoginButton;
        ActivityIndicator sqliteProgressBar;
        ActivityIndicator sqlServerProgressBar;
        ActivityIndicator cloudProgressBar;
        #endregion

        #region Constructors

        internal OpenProjectDialog(Form dialogOwner, ProjectType selectedTab = ProjectType.DesktopSQLite) : base(dialogOwner)
        {
            InitializeComponent();
            switch (selectedTab)
            {
                case ProjectType.DesktopCloud:
                    mainTabControl.SelectedTab = mainTabControl.Tabs[0];
                    break;
                case ProjectType.DesktopSQLite:
                    mainTabControl.SelectedTab = mainTabControl.Tabs[2];
                    break;
                case ProjectType.DesktopSqlServer:
                    mainTabControl.SelectedTab = mainTabControl.Tabs[1];
                    break;
            }
        }

        #endregion

        #region Properties

        public string ConnectionString { get; set; }
        protected override bool IsLoadedAsynchronously => true;
        public KnownProject Selected { get; private set; }
        private KnownProjectControlCollection SelectedControlCollection { get; set; }

        #endregion

        #region Overrides

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, accountLoginInfoLabel, accountLoginButton);
            this.openSqliteProjectButton.Text = "&" + ControlTexts.BrowseButton;
            mainTabControl.Tabs["Cloud"].Text = ControlTexts.OpenProjectDialog_cloudTab;
            mainTabControl.Tabs["DBServer"].Text = ControlTexts.OpenProjectDialog_dbServerTab;
            mainTabControl.Tabs["Sqlite"].Text = ControlTexts.OpenProjectDialog_sqliteTab;
            this.cloudProgressBar.ChangeColorScheme(ColorSchemes.Blue);
            this.sqliteProgressBar.ChangeColorScheme(ColorSchemes.Blue);
            this.sqlServerProgressBar.ChangeColorScheme(ColorSchemes.Blue);
            base.Localize();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (AdminSettings.DisableCitaviAccount)
            {
                this.mainTabControl.Tabs[0].Visible = false;
            }
            if (!Program.Engine.HasDbServerConfiguration)
            {
                this.mainTabControl.Tabs[1].Visible = false;
            }

            Initialize();
            if(Program.Engine.SqlServerInfo is null)
            {
                _sqlServerProjects = new List<KnownProject>();
                this.mainTabControl.Tabs[1].Visible = false;
            }
            else
            {
                this.sqlServerProgressBar.Visible = true;
                this.sqlServerProgressBar.AnimationEnabled = true;
                this.sqlServerProgressBar.Show();
            }

            if(AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
            {
                this.cloudProgressBar.Show();
                this.cloudProgressBar.Visible = true;
                this.cloudProgressBar.AnimationEnabled = true;
            }
            this.sqliteProgressBar.Visible = true;
            this.sqliteProgressBar.AnimationEnabled = true;
            this.sqliteProgressBar.Show();

            base.OnLoad(e);
            
            TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            Task.Run(() => LoadProjects(scheduler));
        }

        #endregion

        #region Methods

        async Task<List<KnownProject>> LoadCloudProjectEntriesAsync(CancellationToken cancellationToken)
        {
            try
            {
                if (CitaviAccount.IsLoggedIn && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Unknown)
                {
                    //If the state is unknown on loading projects, the user may has just logged in
                    //It's possible that the connection is not established, so we force the connection now
                    //A lot of logic is killed if the connection is not there - so we need to be sure about it
                    await AblyConnectivity.CheckAblyConnectionAsync();
                }
                if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
                {
                    try
                    {
                        var response = await Azure.CitaviWebApiClient.GetFromCitaviApiAsync(CitaviAccount.WebApiClient, "GetProjectRoles", true);
                        var content = await response.Content.ReadAsAsync<IEnumerable<CloudProjectRole>>();
                        return content.Where(i => i.Confirmed).Select(i => new KnownProject(i.ProjectEntry)).ToList();
                    }
                    catch (NotConnectedToCloudException ex)
                    {
                       Telemetry.TrackException(ex, severityLevel: SeverityLevel.Verbose);
                    }
                }
                var projectRoles = new List<KnownProject>();

                foreach (var info in LocalCacheInfo.Instance.LocalProjectCacheInfos.Where(i => i.ProjectType == ProjectType.DesktopCloud))
                {
                    projectRoles.Add(new KnownProject(CloudProjectEntry.FromCacheInfo(info)));
                }
                return projectRoles;

            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored);                
            }
            return [];
        }

        async Task<List<KnownProject>> LoadSqliteProjectEntriesAsync(CancellationToken cancellationToken)
        {
            var sqliteProjects = new List<KnownProject>();
            try
            {
                KnownProjectCollection knownProjects = new KnownProjectCollection();
                knownProjects.Reset(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects));
                foreach (KnownProject knownProject in knownProjects)
                {
                    try
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return sqliteProjects;
                        }
                        var settings = new ProjectSettings(null, new CitaviSettingsProvider(new SQLiteSettingsStore(knownProject.ConnectionString, "ProjectSettings"), CitaviSettingsType.DesktopSettings));
                        await settings.LoadAsync(cancellationToken);
                        knownProject.AttachmentsPath = settings.AttachmentsFolderPath;
                        if (string.IsNullOrEmpty(knownProject.AttachmentsPath))
                        {
                            knownProject.AttachmentsPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(knownProject.ConnectionIdentifier), "Citavi Attachments");
                        }
                        knownProject.Description = settings.Description;
                        knownProject.ColorSchemeIdentifier = settings.ColorSchemeIdentifier;
                        sqliteProjects.Add(knownProject);
                    }
                    catch(Exception ignored)
                    {
                      Telemetry.TrackException(ignored);
                    }
                }
            }
            catch(Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
            return sqliteProjects;

        }

        async Task<List<KnownProject>> LoadSqlServerProjectEntries(CancellationToken cancellationToken)
        {
            try
            {
                var projectProxies = await SqlServerInfo.GetProjectProxiesAsync(Program.Engine.SqlServerInfo.ConnectionString, CancellationToken.None);
                var result = new List<KnownProject>();
                foreach (DbServerProjectProxy proxy in projectProxies)
                {
                    var builder = new CitaviSqlConnectionStringBuilder(Program.Engine.SqlServerInfo.ConnectionString, proxy.Schema);
                    var kp = new KnownProject(ProjectType.DesktopSqlServer, builder.ConnectionStringWithSchema);
                    kp.Name = proxy.Schema;
                    kp.ColorSchemeIdentifier = proxy.ColorSchemeIdentifier;
                    kp.Description = proxy.Description;
                    result.Add(kp);
                }                
                return result;

            }
            catch(Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
            return [];
        }

        private void LoadProjects(TaskScheduler scheduler, bool cloudOnly = false)
        {
            try
            {
                List<KnownProject> activeKnownProjects = Program.Engine.Settings.General.KnownProjects.ToList();
            
                //Load the Projects first
                LoadCloudProjectEntriesAsync(CancellationToken.None).ContinueWith((cloudTask =>
                {
                    this.cloudProgressBar.Hide();
                    _cloudProjects.AddRange(cloudTask.Result);
                    MergeExistentItems(_cloudProjects, activeKnownProjects);
                    _cloudProjectControls.Sort();
                    _cloudProjectControls.Load(_cloudProjects);
                }), scheduler);

                if (cloudOnly) return;
                //SQL Server database that contains Citavi projects
                if (Program.Engine.SqlServerInfo is not null)
                {
                    LoadSqlServerProjectEntries(CancellationToken.None).ContinueWith((sqlServerTask) =>
                    {
                        this.sqlServerProgressBar.Hide();
                        _sqlServerProjects.AddRange(sqlServerTask.Result);
                        MergeExistentItems(_sqlServerProjects, activeKnownProjects);
                        _sqlServerProjects.Sort();
                        _sqlServerProjectControls.Load(_sqlServerProjects);
                    }, scheduler);
                }

                //Other Local
                LoadSqliteProjectEntriesAsync(CancellationToken.None).ContinueWith((localTask) =>
                {
                    this.sqliteProgressBar.Hide();
                    _localProjects.AddRange(localTask.Result);
                    MergeExistentItems(_localProjects, activeKnownProjects);
                    _localProjects.Sort();
                    _sqliteProjectControls.Load(_localProjects);
                }, scheduler);
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored, severityLevel: SeverityLevel.Error);
            }

        }

        internal static void MergeExistentItems(List<KnownProject> loaded, List<KnownProject> source)
        {
            if (loaded == null) return;
            for (int i = 0; i < loaded.Count; i++)
            {
                var knownProject = loaded[i];
                var existent = source.FirstOrDefault(kp => kp.Equals(knownProject));
                if (existent is null) continue;
                loaded.RemoveAt(i);
                loaded.Insert(i, existent);
            }
        }

        void Initialize()
        {
            this.accountLoginPanel.Visible = !CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable;
            _cloudProjectControls = new KnownProjectControlCollection(cloudPanel, true, false);
            _cloudProjectControls.Click += KnownProjectItem_Click;
            _sqlServerProjectControls = new KnownProjectControlCollection(sqlServerPanel, true, false);
            _sqlServerProjectControls.Click += KnownProjectItem_Click;
            _sqliteProjectControls = new KnownProjectControlCollection(sqlitePanel, true, false);
            _sqliteProjectControls.Click += KnownProjectItem_Click;

            mainTabControl_SelectedTabChanged(null, null);
        }
        #endregion

        #region EventAndDelegateHandlers

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (SelectedControlCollection != null)
            {
                if (keyData == Keys.Up)
                {
                    return SelectedControlCollection.SelectNextControl(false);
                }
                else if (keyData == Keys.Down)
                {
                    return SelectedControlCollection.SelectNextControl(true);
                }
                else if (keyData == Keys.Tab)
                {
                    return SelectedControlCollection.SelectNextControl(true);
                }
            }
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private async void accountLoginButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CitaviAccount.IsLoggedIn) await AccountShell.LogoutAsync();
                Program.ShowAccountLoginDialog(this, false);
                if (CitaviAccount.IsLoggedIn)
                {
                    this.accountLoginPanel.Hide();
                    this.cloudProgressBar.Show();
                    LoadProjects(TaskScheduler.FromCurrentSynchronizationContext(), cloudOnly: true);
                }
            }
            catch (NotAllProjectsClosedException)
            {
                MessageBox.Show(Strings.YouNeedToCloseAllProjectsToLogout, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        private void KnownProjectItem_Click(object sender, KnownProject e)
        {
            if (e.ProjectType == ProjectType.DesktopSqlServer)
            {
                CitaviSqlConnectionStringBuilder builder = new CitaviSqlConnectionStringBuilder(Program.Engine.SqlServerInfo.ConnectionString);
                builder.Schema = e.Name;
                ConnectionString = builder.ToString(true, PasswordHandling.ExcludePassword);
            }
            else {
                ConnectionString = e.ConnectionString;
            }   
            Selected = e;
            DialogResult = DialogResult.OK;
        }

        private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            switch (mainTabControl.ActiveTab.Index)
            {
                case 0:
                    SelectedControlCollection = _cloudProjectControls;
                    break;
                case 1:
                    SelectedControlCollection = _sqlServerProjectControls;
                    break;
                case 2:
                    SelectedControlCollection = _sqliteProjectControls;
                    break;
            }
        }
        #endregion

        private void openSqliteProjectButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = FileDialogFilters.Citavi;
                ofd.InitialDirectory = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
                if (ofd.ShowDialog(DialogOwner) != System.Windows.Forms.DialogResult.OK) return;
                ConnectionString = ofd.FileName;
                this.Selected = new KnownProject(ProjectType.DesktopSQLite, ConnectionString);
                DialogResult = DialogResult.OK;
            }
        }

        #region Windows Form Designer generated code

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            UltraTab cloudTab = new UltraTab();
            UltraTab dbServerTab = new UltraTab();
            UltraTab sqliteTab = new UltraTab();
            this.cloudProjectTabPageControl = new UltraTabPageControl();
            this.accountLoginPanel = new Panel();
            this.accountLoginInfoLabel = new ZenlaNia.Controls.Label();
            this.accountLoginButton = new ZenlaNia.Controls.Button();
            this.cloudPanel = new Panel();
            this.cloudProgressBar = new ActivityIndicator();
            this.sqlserverProjectTabPageControl = new UltraTabPageControl();
            this.sqlServerPanel = new Panel();
            this.sqlServerProgressBar = new ActivityIndicator();
            this.sqliteProjectsTabPageControl = new UltraTabPageControl();
            this.openSqliteProjectButton = new ZenlaNia.Controls.Button();
            this.sqlitePanel = new Panel();
            this.sqliteProgressBar = new ActivityIndicator();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.cloudProjectTabPageControl.SuspendLayout();
            this.accountLoginPanel.SuspendLayout();
            this.cloudPanel.SuspendLayout();
            this.sqlserverProjectTabPageControl.SuspendLayout();
            this.sqlServerPanel.SuspendLayout();
            this.sqliteProjectsTabPageControl.SuspendLayout();
            this.sqlitePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // cloudProjectTabPageControl
            // 
            this.cloudProjectTabPageControl.Controls.Add(this.accountLoginPanel);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudPanel);
            this.cloudProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.cloudProjectTabPageControl.Name = "cloudProjectTabPageControl";
            this.cloudProjectTabPageControl.Padding = new Padding(10);
            this.cloudProjectTabPageControl.Size = new System.Drawing.Size(472, 494);
            // 
            // accountLoginPanel
            // 
            this.accountLoginPanel.Controls.Add(this.accountLoginInfoLabel);
            this.accountLoginPanel.Controls.Add(this.accountLoginButton);
            this.accountLoginPanel.Location = new System.Drawing.Point(14, 183);
            this.accountLoginPanel.Name = "accountLoginPanel";
            this.accountLoginPanel.Size = new System.Drawing.Size(445, 100);
            this.accountLoginPanel.TabIndex = 2;
            this.accountLoginPanel.Visible = false;
            // 
            // accountLoginInfoLabel
            // 
            this.accountLoginInfoLabel.AutoSize = false;
            this.accountLoginInfoLabel.Location = new System.Drawing.Point(0, 35);
            this.accountLoginInfoLabel.Name = "accountLoginInfoLabel";
            this.accountLoginInfoLabel.Size = new System.Drawing.Size(440, 37);
            this.accountLoginInfoLabel.TabIndex = 1;
            this.accountLoginInfoLabel.Text = "Melden Sie sich an Ihrem Citavi-Account an, um Ihre Cloud-Projekte abzurufen.";
            this.accountLoginInfoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // accountLoginButton
            // 
            this.accountLoginButton.Location = new System.Drawing.Point(178, 72);
            this.accountLoginButton.Name = "accountLoginButton";
            this.accountLoginButton.Size = new System.Drawing.Size(85, 23);
            this.accountLoginButton.TabIndex = 0;
            this.accountLoginButton.Text = "Anmelden";
            this.accountLoginButton.Click += new EventHandler(this.accountLoginButton_Click);
            // 
            // cloudPanel
            // 
            this.cloudPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cloudPanel.AutoScroll = true;
            this.cloudPanel.Controls.Add(this.cloudProgressBar);
            this.cloudPanel.Location = new System.Drawing.Point(10, 10);
            this.cloudPanel.Margin = new Padding(0);
            this.cloudPanel.Name = "cloudPanel";
            this.cloudPanel.Size = new System.Drawing.Size(452, 474);
            this.cloudPanel.TabIndex = 1;
            // 
            // cloudProgressBar
            // 
            this.cloudProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cloudProgressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.cloudProgressBar.CausesValidation = true;
            this.cloudProgressBar.Location = new System.Drawing.Point(3, 205);
            this.cloudProgressBar.MarqueeAnimationStyle = Infragistics.Win.UltraActivityIndicator.MarqueeAnimationStyle.BounceBack;
            this.cloudProgressBar.Name = "cloudProgressBar";
            this.cloudProgressBar.Size = new System.Drawing.Size(446, 23);
            this.cloudProgressBar.TabIndex = 5;
            this.cloudProgressBar.TabStop = true;
            this.cloudProgressBar.Text = "[Formatted]";
            this.cloudProgressBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            // 
            // sqlserverProjectTabPageControl
            // 
            this.sqlserverProjectTabPageControl.Controls.Add(this.sqlServerPanel);
            this.sqlserverProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.sqlserverProjectTabPageControl.Name = "sqlserverProjectTabPageControl";
            this.sqlserverProjectTabPageControl.Padding = new Padding(10);
            this.sqlserverProjectTabPageControl.Size = new System.Drawing.Size(472, 494);
            // 
            // sqlServerPanel
            // 
            this.sqlServerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlServerPanel.AutoScroll = true;
            this.sqlServerPanel.Controls.Add(this.sqlServerProgressBar);
            this.sqlServerPanel.Location = new System.Drawing.Point(10, 10);
            this.sqlServerPanel.Margin = new Padding(0);
            this.sqlServerPanel.Name = "sqlServerPanel";
            this.sqlServerPanel.Size = new System.Drawing.Size(452, 474);
            this.sqlServerPanel.TabIndex = 2;
            // 
            // sqlServerProgressBar
            // 
            this.sqlServerProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlServerProgressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.sqlServerProgressBar.CausesValidation = true;
            this.sqlServerProgressBar.Location = new System.Drawing.Point(3, 205);
            this.sqlServerProgressBar.MarqueeAnimationStyle = Infragistics.Win.UltraActivityIndicator.MarqueeAnimationStyle.BounceBack;
            this.sqlServerProgressBar.Name = "sqlServerProgressBar";
            this.sqlServerProgressBar.Size = new System.Drawing.Size(446, 23);
            this.sqlServerProgressBar.TabIndex = 4;
            this.sqlServerProgressBar.TabStop = true;
            this.sqlServerProgressBar.Text = "[Formatted]";
            this.sqlServerProgressBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            // 
            // sqliteProjectsTabPageControl
            // 
            this.sqliteProjectsTabPageControl.Controls.Add(this.openSqliteProjectButton);
            this.sqliteProjectsTabPageControl.Controls.Add(this.sqlitePanel);
            this.sqliteProjectsTabPageControl.Location = new System.Drawing.Point(1, 28);
            this.sqliteProjectsTabPageControl.Name = "sqliteProjectsTabPageControl";
            this.sqliteProjectsTabPageControl.Padding = new Padding(10);
            this.sqliteProjectsTabPageControl.Size = new System.Drawing.Size(472, 494);
            // 
            // openSqliteProjectButton
            // 
            this.openSqliteProjectButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.openSqliteProjectButton.Location = new System.Drawing.Point(352, 461);
            this.openSqliteProjectButton.Name = "openSqliteProjectButton";
            this.openSqliteProjectButton.Size = new System.Drawing.Size(110, 23);
            this.openSqliteProjectButton.TabIndex = 6;
            this.openSqliteProjectButton.Text = "Browse";
            this.openSqliteProjectButton.Click += new EventHandler(this.openSqliteProjectButton_Click);
            // 
            // sqlitePanel
            // 
            this.sqlitePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlitePanel.AutoScroll = true;
            this.sqlitePanel.Controls.Add(this.sqliteProgressBar);
            this.sqlitePanel.Location = new System.Drawing.Point(10, 10);
            this.sqlitePanel.Margin = new Padding(0, 0, 0, 10);
            this.sqlitePanel.Name = "sqlitePanel";
            this.sqlitePanel.Size = new System.Drawing.Size(452, 441);
            this.sqlitePanel.TabIndex = 0;
            // 
            // sqliteProgressBar
            // 
            this.sqliteProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sqliteProgressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.sqliteProgressBar.CausesValidation = true;
            this.sqliteProgressBar.Location = new System.Drawing.Point(3, 205);
            this.sqliteProgressBar.MarqueeAnimationStyle = Infragistics.Win.UltraActivityIndicator.MarqueeAnimationStyle.BounceBack;
            this.sqliteProgressBar.Name = "sqliteProgressBar";
            this.sqliteProgressBar.Size = new System.Drawing.Size(446, 23);
            this.sqliteProgressBar.TabIndex = 3;
            this.sqliteProgressBar.TabStop = true;
            this.sqliteProgressBar.Text = "[Formatted]";
            this.sqliteProgressBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mainTabControl.Controls.Add(this.cloudProjectTabPageControl);
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.sqliteProjectsTabPageControl);
            this.mainTabControl.Controls.Add(this.sqlserverProjectTabPageControl);
            this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Location = new System.Drawing.Point(23, 23);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.Size = new System.Drawing.Size(474, 523);
            this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.TabIndex = 0;
            cloudTab.Key = "Cloud";
            cloudTab.TabPage = this.cloudProjectTabPageControl;
            cloudTab.Text = "Cloud";
            dbServerTab.Key = "DBServer";
            dbServerTab.TabPage = this.sqlserverProjectTabPageControl;
            dbServerTab.Text = "DBServer";
            sqliteTab.Key = "Sqlite";
            sqliteTab.TabPage = this.sqliteProjectsTabPageControl;
            sqliteTab.Text = "Lokal";
            this.mainTabControl.Tabs.AddRange(new UltraTab[] { cloudTab, dbServerTab, sqliteTab });
            this.mainTabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(472, 494);
            // 
            // OpenProjectDialog
            // 
            this.ClientSize = new System.Drawing.Size(520, 569);
            this.Controls.Add(this.mainTabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 500);
            this.Name = "OpenProjectDialog";
            this.Padding = new Padding(20);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.cloudProjectTabPageControl.ResumeLayout(false);
            this.accountLoginPanel.ResumeLayout(false);
            this.cloudPanel.ResumeLayout(false);
            this.sqlserverProjectTabPageControl.ResumeLayout(false);
            this.sqlServerPanel.ResumeLayout(false);
            this.sqliteProjectsTabPageControl.ResumeLayout(false);
            this.sqlitePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
