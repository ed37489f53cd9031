/*
 * Drives a multi-page welcome wizard. A tab control holds the pages, the CurrentPage field records
 * which one is active, and ShowCurrentPage displays it. OnLoad sets the button images, calls
 * Initialize to fill the projects folder, take a snapshot of the legacy projects and build the
 * tag-keyed button dictionaries, and then calls Navigate. ProcessCmdKey uses those dictionaries
 * and the selected-tag fields so that Up and Down move the highlighted choice on the Account,
 * ConvertProjectsSelection and CEIP pages. AccountLogin moves on to SkipAccountLogin or
 * ConvertProjectsSelection depending on the login state. ConvertProjectsAsync reports through the
 * one shared _convertProgress and adds the converted projects to the known projects.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class WelcomeWizardDialog : FormBase
	{
        /// <summary>
        /// Set by Initialize to the configured Projects folder; the same path is shown as the
        /// tooltip of the SQLite folder value label.
        /// </summary>
        public string FolderPath { get; private set; }

        /// <summary>
        /// Pending conversion jobs, each pairing a target ProjectType with the KnownProject to
        /// convert.
        /// </summary>
        private List<Tuple<ProjectType, KnownProject>> _convertJobs = new List<Tuple<ProjectType, KnownProject>>();
        /// <summary>
        /// Created with the dialog, so by Progress&lt;T&gt; semantics it captures the
        /// synchronization context current at construction and raises ProgressChanged there. OnLoad
        /// attaches the handler, and ConvertProjectsAsync reports through this one instance.
        /// </summary>
        private readonly Progress<PercentageAndTextProgressInfo> _convertProgress = new Progress<PercentageAndTextProgressInfo>();
        private Font _fontBold;
        private Font _fontNormal;

        /// <summary>
        /// Maps each account choice panel's Tag string to its panel. Initialize fills it, and
        /// Dictionary.Add throws if two panels share a Tag.
        /// </summary>
        private readonly Dictionary<string, Panel> _accountButtons = new Dictionary<string, Panel>();
        /// <summary>
        /// Maps each conversion choice panel's Tag to its panel, in the order cloud, SQLite,
        /// individual, skip.
        /// </summary>
        private readonly Dictionary<string, Panel> _convertProjectsSelectionButtons = new Dictionary<string, Panel>();
        /// <summary>
        /// Holds the conversion choice radio buttons under the same Tag keys as the panels.
        /// ProcessCmdKey moves through it by position, so the insertion order in Initialize sets
        /// the order of Up and Down.
        /// </summary>
        private readonly Dictionary<string, ZenlaNia.Controls.RadioButton> _convertProjectsSelectionRadioButtons = new Dictionary<string, ZenlaNia.Controls.RadioButton>();

        private System.ComponentModel.IContainer components = null;

        #region Page Fields

        /// <summary>
        /// Nullable, so it is null until a page is chosen. ProcessCmdKey checks it to decide which
        /// page's keyboard handling applies.
        /// </summary>
        private WelcomeTabPages? CurrentPage;
        /// <summary>
        /// A snapshot taken in Initialize with ToList before the disk scan runs. Projects added to
        /// the settings later do not appear here.
        /// </summary>
        private IEnumerable<KnownProject> LegacyProjects;
        /// <summary>
        /// Holds the Tag of the highlighted account choice. ProcessCmdKey compares it with the
        /// account label Tags to pick the neighbouring choice.
        /// </summary>
        private string SelectedAccountButtonTag;
        /// <summary>
        /// Holds the key of the highlighted conversion choice. It must match a key in
        /// _convertProjectsSelectionRadioButtons, because ProcessCmdKey looks it up with First().
        /// </summary>
        private string SelectedConvertProjectsButtonTag;
        /// <summary>
        /// When non-null after a successful login, AccountLogin copies it into the data exchange
        /// settings.
        /// </summary>
        private CitaviWebProxy _proxy;

        #endregion Page Fields

        #region Controls

        private ZenlaNia.Controls.TabControl mainTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl welcomeTabPageControl;
        private PictureBox welcomePictureBox;
        private Panel welcomePanel;
        private ZenlaNia.Controls.Button welcomeStartButton;
        private ZenlaNia.Controls.Label welcomeTitleInfoLabel;
        private ZenlaNia.Controls.Label welcomeTitleLabel;
        private UltraTabPageControl accountTabPageControl;
        private ZenlaNia.Controls.Label accountTitleLabel;
        private ZenlaNia.Controls.Label accountInfoLabel;
        private ZenlaNia.Controls.Label accountInfo2LabelLabel;
        private Panel accountButton1Panel;
        private PictureBox accountButton1PictureBox;
        private ZenlaNia.Controls.Label accountButton1Label;
        private Panel accountButton2Panel;
        private PictureBox accountButton2PictureBox;
        private ZenlaNia.Controls.Label accountButton2Label;
        private Panel accountButton3Panel;
        private PictureBox accountButton3PictureBox;
        private ZenlaNia.Controls.Label accountButton3Label;
        private ZenlaNia.Controls.Button accountNextButton;
        private Panel accountButtonPanel;
        private FormattedLinkLabel accountButton2InfoLabel;
        private ZenlaNia.Controls.Label accountButton3InfoLabel;
        private UltraTabPageControl skipAccountLoginTabPageControl;
        private ZenlaNia.Controls.Label skipAccountLoginTitleLabel;
        private PictureBox skipAccountLoginPictureBox;
        private ZenlaNia.Controls.Label skipAccountLoginInfoLabel;
        private ZenlaNia.Controls.Button skipLoginNextButton;
        private UltraTabPageControl convertProjectsTabPageControl;
        private ZenlaNia.Controls.Label convertProjectsTitleLabel;
        private FormattedLinkLabel convertProjectsTitleInfoLabel;
        private ZenlaNia.Controls.Label legacyProjectsTitleLabel;
        private Tree legacyProjectsTree;
        private Panel projectsPanel;
        private ZenlaNia.Controls.Button convertProjectsNextButton;
        private Panel sqliteProjectsPanel;
        private Panel cloudProjectsPanel;
        private ZenlaNia.Controls.Label sqliteProjectsTitleLabel;
        private ZenlaNia.Controls.Label cloudProjectsTitleLabel;
        private MenuButton3 cloudProjectsRemoveButton;
        private MenuButton3 cloudProjectsAddButton;
        private ZenlaNia.Controls.Label sqliteProjectsFolderLabel;
        private Tree sqliteProjectsTree;
        private MenuButton3 sqliteProjectsRemoveButton;
        private MenuButton3 sqliteProjectsAddButton;
        private Tree cloudProjectsTree;
        private ZenlaNia.Controls.Label sqliteProjectFolderValueLabel;
        private ImageList mainImageList;
        private ToolTip projectFolderToolTip;
        private UltraTabPageControl createAccountTabPageControl;
        private ZenlaNia.Controls.Label createAccountTitleLabel;
        private ZenlaNia.Controls.Button createAccountNextButton;
        private Panel createAccountButtonPanel;
        private Panel createAccountNotOkPanel;
        private ZenlaNia.Controls.Label createAccountNotOkTitleInfoLabel;
        private PictureBox createAccountNotOkPictureBox;
        private ZenlaNia.Controls.Label createAccountNotOkTitleLabel;
        private Panel createAccountOkPanel;
        private PictureBox createAccountOkPictureBox;
        private ZenlaNia.Controls.Label createAccountOkTitleLabel;
        private UltraTabPageControl noInternetConnectifityTabPageControl;
        private ZenlaNia.Controls.Label noInternetConnectivityTitleLabel;
        private ZenlaNia.Controls.Label noInternetConnectifityTitleInfoLabel;
        private Panel noInternetConnectifityButtonPanel;
        private Panel noInternetConnectifityIgnorePanel;
        private PictureBox noInternetConnectifityIgnorePictureBox;
        private ZenlaNia.Controls.Label noInternetConnectifityIgnoreLabel;
        private Panel noInternetConnectifityCheckAgainPanel;
        private PictureBox noInternetConnectifityCheckAgainPictureBox;
        private FormattedLinkLabel noInternetConnectifityCheckAgainLabel;
        private ZenlaNia.Controls.Button noInternetConnectifityNextButton;
        private UltraTabPageControl ceipTabPageControl;
        private ZenlaNia.Controls.Button ceipNextButton;
        private Panel ceipPanel;
        private Panel convertProjectsPanel;
        private ZenlaNia.Controls.ProgressBar convertProjectsProgressBar;
        private Panel ceipYesPanel;
        private Panel ceipNoPanel;
        private ZenlaNia.Controls.Label ceipTitle2Label;
        private ZenlaNia.Controls.Label ceipTitleLabel;
        private ZenlaNia.Controls.Label convertProjectsProgressLabel;
        private ZenlaNia.Controls.Label convertProjectProgressTitelLabel;
        private FormattedLinkLabel ceipYesDescriptionLinkLabel;
        private ZenlaNia.Controls.Label ceipYesTitleLabel;
        private ZenlaNia.Controls.Label ceipNoDescriptionLabel;
        private ZenlaNia.Controls.Label ceipNoTitleLabel;
        private UltraTabPageControl convertProjectsSelectionTabPageControl;
        private ZenlaNia.Controls.Button convertProjectsSelectionNextButton;
        private ZenlaNia.Controls.Label convertProjectsSelectionTitle2Label;
        private ZenlaNia.Controls.Label convertProjectsSelectionTitleInfoLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionTitleLabel;
        private Panel convertProjectsSelectionButtonPanel;
        private Panel convertProjectsSelectionSkipButtonPanel;
        private Panel convertProjectsSelectionIndividuelButtonPanel;
        private Panel convertProjectsSelectionSqliteButtonPanel;
        private Panel convertProjectsSelectionCloudButtonPanel;
        private ZenlaNia.Controls.Label convertProjectsSelectionSkipTitleInfoLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionSkipTitleLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionIndividuelTitleInfoLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionIndividuelTitleLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionSqliteTitleInfoLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionSqliteTitleLabel;
        private ZenlaNia.Controls.Label convertProjectsSelectionCloudTitleInfoLabel;
        private ZenlaNia.Controls.RadioButton convertProjectsSelectionSkipRadioButton;
        private ZenlaNia.Controls.RadioButton convertProjectsSelectionIndividuelRadioButton;
        private ZenlaNia.Controls.RadioButton convertProjectsSelectionSqliteRadioButton;
        private ZenlaNia.Controls.RadioButton convertProjectsSelectionCloudRadioButton;
        private ZenlaNia.Controls.Label convertProjectsSelectionCloudTitleLabel;
        private ZenlaNia.Controls.RadioButton ceipYesRadioButton;
        private ZenlaNia.Controls.RadioButton ceipNoRadioButton;
        private ZenlaNia.Controls.Button proxySettingsButton;
        private UltraTabPageControl ultraTabPageControl1;
        private ZenlaNia.Controls.Button openDestinationFolderButton;
        private ZenlaNia.Controls.Button openSourceFolderButton;
        private ZenlaNia.Controls.Button showDetailsButton;
        private ZenlaNia.Controls.Label migrationSummaryLabel;
        private Tree migrationDetailsTree;
        private ZenlaNia.Controls.Label migrationCompleteTitleLabel;
        private ZenlaNia.Controls.Label migrationDestinationPathLabel;
        private ZenlaNia.Controls.Label migrationSourcePathLabel;
        private ZenlaNia.Controls.Button closeButton;

        #endregion Controls

        /// <summary>
        /// Builds the designer controls only. Images, dictionaries and the first page are set up
        /// later, in OnLoad.
        /// </summary>
        internal WelcomeWizardDialog(Form dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // On the conversion selection page, F9 redisplays the current page and returns false,
            // so base.ProcessCmdKey is skipped and the key is not marked as handled.
            if (keyData == Keys.F9 && CurrentPage == WelcomeTabPages.ConvertProjectsSelection)
            {
                ShowCurrentPage();
                return false;
            }

            // Up and Down cycle through the three account choices, and both ends wrap: Up from
            // button 1 goes to button 3, Down from button 3 goes to button 1. If the selected tag
            // matches none of the labels, it stays unchanged and the buttons are only redrawn.
            if (CurrentPage == WelcomeTabPages.Account)
            {
                if (keyData == Keys.Up)
                {
                    if (SelectedAccountButtonTag == accountButton1Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton3Label.Tag.ToString();
                    }
                    else if (SelectedAccountButtonTag == accountButton2Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton1Label.Tag.ToString();
                    }
                    else if (SelectedAccountButtonTag == accountButton3Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton2Label.Tag.ToString();
                    }
                    // Redraws the account panels for the new selection. The key then still falls
                    // through to base.ProcessCmdKey.
                    UpdateAccountButtons(SelectedAccountButtonTag);
                }
                else if (keyData == Keys.Down)
                {
                    if (SelectedAccountButtonTag == accountButton1Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton2Label.Tag.ToString();
                    }
                    else if (SelectedAccountButtonTag == accountButton2Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton3Label.Tag.ToString();
                    }
                    else if (SelectedAccountButtonTag == accountButton3Label.Tag.ToString())
                    {
                        SelectedAccountButtonTag = accountButton1Label.Tag.ToString();
                    }
                    UpdateAccountButtons(SelectedAccountButtonTag);
                }
            }

            // First() throws InvalidOperationException if SelectedConvertProjectsButtonTag is not
            // a key in the dictionary, so a valid selection must be set before arrow keys reach
            // this page.
            if (CurrentPage == WelcomeTabPages.ConvertProjectsSelection)
            {
                var currentIndex = _convertProjectsSelectionRadioButtons.IndexOf(_convertProjectsSelectionRadioButtons.Where(i => i.Key == SelectedConvertProjectsButtonTag).First());
                // Moves back one position and wraps to the last entry. One hidden entry is stepped
                // over by moving once more. For example, from index 0 the index becomes 3 (skip);
                // if skip is hidden, it becomes 2.
                if (keyData == Keys.Up)
                {
                    currentIndex--;
                    if (currentIndex < 0) currentIndex = _convertProjectsSelectionRadioButtons.Count - 1;
                    // Only one hidden neighbour is stepped over. If two adjacent entries are
                    // hidden, the second one can become the selection.
                    if (!_convertProjectsSelectionRadioButtons.ElementAt(currentIndex).Value.Visible)
                    {
                        currentIndex--;
                        if (currentIndex < 0) currentIndex = _convertProjectsSelectionRadioButtons.Count - 1;
                    }
                    SelectedConvertProjectsButtonTag = _convertProjectsSelectionRadioButtons.ElementAt(currentIndex).Key;
                    UpdateConvertProjectsSelectioButtons(SelectedConvertProjectsButtonTag);
                }
                else if (keyData == Keys.Down)
                {
                    // Moves forward one position and wraps to 0 past the last entry. As with Up,
                    // one hidden entry is stepped over: from index 3 the index becomes 0 (cloud),
                    // and if cloud is hidden, it becomes 1.
                    currentIndex++;
                    if (currentIndex > _convertProjectsSelectionRadioButtons.Count - 1) currentIndex = 0;
                    if (!_convertProjectsSelectionRadioButtons.ElementAt(currentIndex).Value.Visible)
                    {
                        currentIndex++;
                        if (currentIndex > _convertProjectsSelectionRadioButtons.Count - 1) currentIndex = 0;
                    }
                    SelectedConvertProjectsButtonTag = _convertProjectsSelectionRadioButtons.ElementAt(currentIndex).Key;
                    UpdateConvertProjectsSelectioButtons(SelectedConvertProjectsButtonTag);
                }
            }

            // On the CEIP page, Up and Down both pick the same choice from the stored setting, not
            // from the current highlight: "ceipYes" when TelemetryScope is anything other than
            // Full, otherwise "ceipNo".
            if (CurrentPage == WelcomeTabPages.CEIP)
            {
                if (keyData == Keys.Up || keyData == Keys.Down)
                {
                    UpdateCEIPButtons(Program.Engine.Settings.General.TelemetryScope != TelemetryScope.Full ? "ceipYes" : "ceipNo");
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Any result other than OK returns at once, which leaves the wizard on its current page
        /// and skips both the proxy change and the page change.
        /// </summary>
        private void AccountLogin()
        {
            using (var dialog = new CitaviAccountLoginDialog(this))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // On first start with a logged-in account, every known project is removed. The
                // loop walks a ToList copy, so it can remove from the live collection without
                // breaking the enumeration.
                if (CommandLineArgs.FirstStart && CitaviAccount.IsLoggedIn)
                {
                    foreach (var project in Program.Engine.Settings.General.KnownProjects.ToList())
                    {
                        Program.Engine.Settings.General.KnownProjects.Remove(project);
                    }
                }

                // The proxy is written only after a confirmed login, so a cancelled dialog leaves
                // the stored proxy as it was.
                if (_proxy != null)
                {
                    Program.Engine.Settings.DataExchange.WebProxy = _proxy;
                }
            }

            // The next page is chosen from the account state after the dialog closes. Without a
            // login the wizard goes to SkipAccountLogin, otherwise to the conversion selection.
            if (!CitaviAccount.IsLoggedIn)
            {
                CurrentPage = WelcomeTabPages.SkipAccountLogin;
                ShowCurrentPage();
            }
            else
            {
                CurrentPage = WelcomeTabPages.ConvertProjectsSelection;
                ShowCurrentPage();
            }
        }

        /// <summary>
        /// Adds a node keyed by the connection string and shows the project name. The KnownProject
        /// is stored in Tag so that RemoveProjectNode can find the node by reference.
        /// </summary>
        private void AddProjectNode(Tree tree, KnownProject project)
        {
            var n = tree.Nodes.Add(project.ConnectionString, project.Name);
            n.Override.NodeAppearance.Image = (ColorSchemeUtility.GetProjectPng16(project.ColorSchemeIdentifier) as Bitmap).ScaleBitmap();
            n.Tag = project;
            // Every node's top spacing is reset before the first node gets a scaled 10-pixel gap.
            // This keeps exactly one gap at the top of the list however nodes were added.
            foreach (UltraTreeNode node in tree.Nodes.All.ToList())
            {
                node.Override.NodeSpacingBefore = 0;
            }
            if (tree.Nodes.Count > 0)
            {
                ((UltraTreeNode)tree.Nodes.All.First()).Override.NodeSpacingBefore = Control2.ScaleY(10);
            }
        }

        /// <summary>
        /// Removes each node whose Tag refers to this exact KnownProject instance; Tag is typed
        /// object, so == compares references. The loop runs over a ToList copy, which lets it
        /// remove nodes while iterating.
        /// </summary>
        private void RemoveProjectNode(Tree tree, KnownProject knownProject)
        {
            foreach (UltraTreeNode node in tree.Nodes.All.ToList())
            {
                if (node.Tag == knownProject)
                {
                    tree.Nodes.Remove(node);
                }
                else
                {
                    node.Override.NodeSpacingBefore = 0;
                }
            }

            // Removing the first node would also remove the top gap, so after removal the new
            // first node gets the scaled 10-pixel spacing again. An empty tree is left untouched.
            if (tree.Nodes.Count > 0)
            {
                ((UltraTreeNode)tree.Nodes.All.First()).Override.NodeSpacingBefore = Control2.ScaleY(10);
            }
        }

        /// <summary>
        /// The order matters. The progress handler and images are set first, then Initialize fills
        /// the dictionaries and paths before base.OnLoad raises the Load event, and Navigate runs
        /// last, once everything it reads is ready.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _convertProgress.ProgressChanged += ConvertProjects_ProgressChanged;

            accountButton1PictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_AccountOk.ScaleBitmap() as Image;
            accountButton2PictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_CreateAccount.ScaleBitmap() as Image;
            accountButton3PictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_SkipAccount.ScaleBitmap() as Image;

            createAccountOkPictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_AccountOk.ScaleBitmap() as Image;
            createAccountNotOkPictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_SkipAccount.ScaleBitmap() as Image;

            noInternetConnectifityCheckAgainPictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_AccountOk.ScaleBitmap() as Image;
            noInternetConnectifityIgnorePictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_SkipAccount.ScaleBitmap() as Image;

            cloudProjectsAddButton.BackgroundImage = Properties.Resources.ArrowBlueRight.ScaleBitmap() as Image;
            cloudProjectsRemoveButton.BackgroundImage = Properties.Resources.ArrowBlueLeft.ScaleBitmap() as Image;

            sqliteProjectsAddButton.BackgroundImage = Properties.Resources.ArrowBlueRight.ScaleBitmap() as Image;
            sqliteProjectsRemoveButton.BackgroundImage = Properties.Resources.ArrowBlueLeft.ScaleBitmap() as Image;
            Initialize();
            base.OnLoad(e);
            Navigate();
        }

        /// <summary>
        /// Called once from OnLoad. A second call would throw, because the dictionary keys would
        /// already be present.
        /// </summary>
        private void Initialize()
        {
            mainImageList.Images.Add(Properties.Resources.CitaviProjectRed16);
            // A zero padding and zero size hide the expand glyph, so the three project trees look
            // like flat lists.
            legacyProjectsTree.ExpansionIndicatorPadding = 0;
            legacyProjectsTree.ExpansionIndicatorSize = new Size(0, 0);

            sqliteProjectsTree.ExpansionIndicatorPadding = 0;
            sqliteProjectsTree.ExpansionIndicatorSize = new Size(0, 0);

            cloudProjectsTree.ExpansionIndicatorPadding = 0;
            cloudProjectsTree.ExpansionIndicatorSize = new Size(0, 0);

            FolderPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);

            projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);

            // The legacy project list is copied here, before the scan below, so it holds only the
            // projects known before this dialog opened.
            LegacyProjects = Program.Engine.Settings.General.KnownProjects.LegacyKnownProjects.ToList();

            // The legacy documents folder is scanned only when a path was found. Its Projects
            // subfolder is searched for legacy projects missing from the settings.
            if (!string.IsNullOrEmpty(VeryFirstStartHelper.LegacyMyDocumentsPath))
            {
                Program.Engine.Settings.General.KnownProjects.ScanMissingLegacyProjectsOnDisk(Path.Combine(VeryFirstStartHelper.LegacyMyDocumentsPath, "Projects"));
            }

            // Keys come from the designer-set panel Tags. ToString throws if a panel has no Tag,
            // and a duplicate Tag makes Add throw ArgumentException.
            _accountButtons.Add(accountButton1Panel.Tag.ToString(), accountButton1Panel);
            _accountButtons.Add(accountButton2Panel.Tag.ToString(), accountButton2Panel);
            _accountButtons.Add(accountButton3Panel.Tag.ToString(), accountButton3Panel);

            _convertProjectsSelectionButtons.Add(convertProjectsSelectionCloudButtonPanel.Tag.ToString(), convertProjectsSelectionCloudButtonPanel);
            _convertProjectsSelectionButtons.Add(convertProjectsSelectionSqliteButtonPanel.Tag.ToString(), convertProjectsSelectionSqliteButtonPanel);
            _convertProjectsSelectionButtons.Add(convertProjectsSelectionIndividuelButtonPanel.Tag.ToString(), convertProjectsSelectionIndividuelButtonPanel);
            _convertProjectsSelectionButtons.Add(convertProjectsSelectionSkipButtonPanel.Tag.ToString(), convertProjectsSelectionSkipButtonPanel);

            // Uses the same panel Tags as keys, so a tag found in the panel dictionary also finds
            // the matching radio button here.
            _convertProjectsSelectionRadioButtons.Add(convertProjectsSelectionCloudButtonPanel.Tag.ToString(), convertProjectsSelectionCloudRadioButton);
            _convertProjectsSelectionRadioButtons.Add(convertProjectsSelectionSqliteButtonPanel.Tag.ToString(), convertProjectsSelectionSqliteRadioButton);
            _convertProjectsSelectionRadioButtons.Add(convertProjectsSelectionIndividuelButtonPanel.Tag.ToString(), convertProjectsSelectionIndividuelRadioButton);
            _convertProjectsSelectionRadioButtons.Add(convertProjectsSelectionSkipButtonPanel.Tag.ToString(), convertProjectsSelectionSkipRadioButton);
        }

        /// <summary>
        /// Conversion runs without cancellation. On success, Item1 of the result is appended to the
        /// known projects, and then a final 100 percent report is sent through the shared progress.
        /// </summary>
        private async Task ConvertProjectsAsync(List<Tuple<ProjectType, KnownProject>> convertJobs)
        {
            try
            {
                var result = await RunConversionAsync(convertJobs, _convertProgress, CancellationToken.None);
                Program.Engine.Settings.General.KnownProjects.AddRange(result.Item1);
                _convertProgress.ReportSafe(null, 100, "Progress");
            }
            catch (Exception exception)
            {
                // Any failure in conversion or registration is shown to the user with its message
                // and sent to telemetry. It is not rethrown, so the awaiting caller sees the task
                // complete normally.
                MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Telemetry.TrackException(exception);
            }
        }
    }
}
