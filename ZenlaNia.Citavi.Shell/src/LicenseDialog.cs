/*
 * Shows the license status dialog, which picks one of several explanatory tab pages or a license
 * overview based on license, account and database-server state. Loading runs UpdateAsync under a
 * progress dialog: it waits for license collection, checks the campus benefit, resets the shop
 * button and then calls EvaluateActiveTab. Setting ActiveTab localizes the chosen page on first
 * use and selects the tab whose key equals the TabKey name. Toolbar commands open web pages or
 * refresh licenses through the same UpdateAsync path. Methods that touch controls hand off to the
 * UI thread when called from elsewhere.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Net;
using ZenlaNia.Resources;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public partial class LicenseDialog : FormBase
    {
        #region Variables

        /// <summary>
        /// The _is…Localized flags record which tab pages already have their texts assigned, so
        /// each page is filled only once per dialog instance.
        /// </summary>
        bool _isDbServerLoginNotAllowedLocalized;

        bool _isDbServerNoLicenseLoggedInNoLicenseLocalized;

        bool _isDbServerNoLicenseNotLoggedInLocalized;

        bool _isNoDbServerLoginNotAllowedLocalized;

        bool _isNoLicenseNoDbServerLoggedInLocalized;

        bool _isNoLicenseNoDbServerNotLoggedInLocalized;

        /// <summary>
        /// True while the form has been widened to make room for the overview panel's vertical
        /// scrollbar; keeps the paint handler from widening or narrowing more than once.
        /// </summary>
        bool _scrollbarVisible;

        /// <summary>
        /// Set by UpdateAsync and read by the shop command to choose the benefit page over the
        /// account shop.
        /// </summary>
        bool _hasCampusBenifit;

        /// <summary>
        /// Starts at None, so nothing is shown until EvaluateActiveTab assigns a real tab.
        /// </summary>
        TabKey _activeTabKey = TabKey.None;

        private System.ComponentModel.IContainer components = null;

        private ZenlaNia.Controls.TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private ZenlaNia.Controls.Label titleLabel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private ZenlaNia.Controls.FormattedLinkLabel goToUniversityLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel universityUserLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToDbServerLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel companyLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToShopLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel privateUserLabel_NoLicenseNoDbServerNotLoggedIn;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private ZenlaNia.Controls.FormattedLinkLabel noDbServerLoginNotAllowedLabel_NoDbServerLoginNotAllowed;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private ZenlaNia.Controls.FormattedLinkLabel goToUniversityLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel universityUserLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToShopLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel privateUserLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToAccountLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel alreadyLicensedLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel youCanUseCitaviForWindowsLabel_DbServerNoLicenseNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel dbServerNoLicenseLabel_DbServerNoLicenseNotLoggedIn;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private ZenlaNia.Controls.FormattedLinkLabel goToUniversityLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel universityUserLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToDbServerLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel companyUserLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToShopLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel privateUserLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel accountNoLicensesLabel_NoLicenseNoDbServerLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel goToAccountLabel_NoLicenseNoDbServerNotLoggedIn;
        private ZenlaNia.Controls.FormattedLinkLabel alreadyLicensedLabel_NoLicenseNoDbServerNotLoggedIn;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private ZenlaNia.Controls.FormattedLinkLabel accountNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel goToUniversityLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel universityUserLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel goToShopLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel privateUserLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel youCanUseCitaviForWindowsLabel_DbServerNoLicenseLoggedInNoLicense;
        private ZenlaNia.Controls.FormattedLinkLabel dbServerNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private ZenlaNia.Controls.FormattedLinkLabel dbServerLoginNotAllowedLabel_DbServerLoginNotAllowed;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private System.Windows.Forms.FlowLayoutPanel licensesOverviewFlowLayoutPanel;
        private ZenlaNia.Controls.FormattedLinkLabel licensesAdditionalInfoLabel_LicensesOverview;
        private ZenlaNia.Controls.ToolbarsManager licensesToolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LicenseDialog_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LicenseDialog_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LicenseDialog_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LicenseDialog_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel panel1;

        #endregion

        #region Events

        /// <summary>
        /// Scaling is applied before base.OnLoad so Load handlers and later layout see the scaled
        /// sizes.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ApplyScaling();
            base.OnLoad(e);
        }

        /// <summary>
        /// Runs the first license evaluation behind a progress dialog; IsLoadedAsynchronously
        /// returning true makes the base form use this path.
        /// </summary>
        protected override async Task LoadAsync()
        {
            await GenericProgressDialog.RunTask(this, UpdateAsync);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The tab control stays hidden and the title empty until a tab has been chosen, so no
        /// half-filled page is shown.
        /// </summary>
        public LicenseDialog()
        {
            InitializeComponent();
            mainTabControl.Visible = false;
            titleLabel.Text = string.Empty;
        }

        #endregion
        
        #region Private Properties

        /// <summary>
        /// Every assignment, even of the current value, calls OnActiveTabChanged, which reselects
        /// the tab page.
        /// </summary>
        internal TabKey ActiveTab
        {
            get => _activeTabKey;
            set
            {
                _activeTabKey = value;

                OnActiveTabChanged();
            }
        }

        protected override bool IsLoadedAsynchronously => true;

        /// <summary>
        /// A configured database server counts as unavailable while its license is offline, which
        /// sends EvaluateActiveTab to the no-server tabs.
        /// </summary>
        private bool IsDbServerAvailable => Program.Engine.HasDbServerConfiguration && !DbServerLicense.IsOffline;

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Chooses the tab from license count, offline expiry, login state, server availability and
        /// the admin setting that disables accounts.
        /// </summary>
        void EvaluateActiveTab()
        {
            // BeginInvoke queues the re-call on the UI thread and returns at once, so the caller
            // does not wait for the tab to change.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    EvaluateActiveTab();
                    return;
                }));
            }
            else
            {
                // Any licensed state, or a known offline expiry date even with no listed licenses,
                // leads to the overview.
                var hasAnyLicense = CitaviEngine.LicenseManager.GetLicensesForGUI().Any();
                if (!hasAnyLicense && !CitaviEngine.LicenseManager.OfflineExpiryDate.HasValue)//0 licenses
                {
                    // Branch order matters: the first two branches cover every case without a
                    // server, so the disabled-account setting is only looked at when a server is
                    // available. Example: not logged in, server configured and online, accounts
                    // allowed gives DbServerNoLicenseNotLoggedIn; logged in with no server gives
                    // NoLicenseNoDbServerLoggedIn whatever the admin setting says.
                    if (!CitaviAccount.IsLoggedIn && !IsDbServerAvailable)
                        ActiveTab = TabKey.NoLicenseNoDbServerNotLoggedIn;
                    else if (CitaviAccount.IsLoggedIn && !IsDbServerAvailable)
                        ActiveTab = TabKey.NoLicenseNoDbServerLoggedIn;
                    else if (AdminSettings.DisableCitaviAccount && IsDbServerAvailable)
                        ActiveTab = TabKey.NoDbServerLoginNotAllowed;
                    else if (IsDbServerAvailable && !CitaviAccount.IsLoggedIn)
                        ActiveTab = TabKey.DbServerNoLicenseNotLoggedIn;
                    else if (IsDbServerAvailable && CitaviAccount.IsLoggedIn)
                        ActiveTab = TabKey.DbServerNoLicenseLoggedInNoLicense;
                    else if (IsDbServerAvailable && AdminSettings.DisableCitaviAccount)
                        ActiveTab = TabKey.DbServerLoginNotAllowed;
                }
                else
                    ActiveTab = TabKey.LicensesOverView;
            }
        }

        /// <summary>
        /// Tool keys here must match the keys handled in PerformCommand and the tools defined for
        /// licensesToolbarsManager.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            licensesToolbarsManager.Tools["helpButton"].SharedProps.Caption = ControlTexts.LicenseDialog_helpButtonText;

            licensesToolbarsManager.Tools["yourCitaviAccountButton"].SharedProps.Caption = ControlTexts.LicenseDialog_yourCitaviAccountButtonText;

            licensesToolbarsManager.Tools["refreshLicensesButton"].SharedProps.Caption = ControlTexts.LicenseDialog_refreshButtonText;

            // Shop caption and active page texts come after the fixed captions; both calls hand
            // off to the UI thread if needed.
            SetShopToolbarButton();

            LocalizeAndShow();
        }

        /// <summary>
        /// Fills in the texts for the active page and shows or hides the tab control; the per-page
        /// methods do their work only the first time.
        /// </summary>
        void LocalizeAndShow()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call; the return after it stops
                // the rest of the method running on the calling thread.
                Invoke(new MethodInvoker(() =>
                {
                    LocalizeAndShow();
                    return;
                }));
                return;
            }

            switch (_activeTabKey)
            {
                case TabKey.NoLicenseNoDbServerNotLoggedIn:
                    LocalizeNoLicenseNoDbServerNotLoggedIn();
                    break;
                case TabKey.NoLicenseNoDbServerLoggedIn:
                    LocalizeNoLicenseNoDbServerLoggedIn();
                    break;
                case TabKey.NoDbServerLoginNotAllowed:
                    LocalizeNoDbServerLoginNotAllowed();
                    break;
                case TabKey.DbServerNoLicenseNotLoggedIn:
                    LocalizeDbServerNoLicenseNotLoggedIn();
                    break;
                case TabKey.DbServerNoLicenseLoggedInNoLicense:
                    LocalizeDbServerNoLicenseLoggedInNoLicense();
                    break;
                case TabKey.DbServerLoginNotAllowed:
                    LocalizeDbServerLoginNotAllowed();
                    break;
                // The overview is not localized through a flag; ShowLicenses is called each time
                // this tab becomes active.
                case TabKey.LicensesOverView:
                    mainTabControl.Visible = true;
                    ShowLicenses();
                    break;
                case TabKey.None:
                    mainTabControl.Visible = false;

                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Texts are assigned only on the first call; later calls return at once because the flag
        /// stays set for the dialog's lifetime.
        /// </summary>
        void LocalizeDbServerLoginNotAllowed()
        {
            if (_isDbServerLoginNotAllowedLocalized) return;

            dbServerLoginNotAllowedLabel_DbServerLoginNotAllowed.Value = ControlTexts.LicenseDialog_dbServerLoginNotAllowedLabel;

            _isDbServerLoginNotAllowedLocalized = true;
        }

        /// <summary>
        /// Same once-only pattern as the other page methods, covering the logged-in page with a
        /// server and no licenses.
        /// </summary>
        void LocalizeDbServerNoLicenseLoggedInNoLicense()
        {
            if (_isDbServerNoLicenseLoggedInNoLicenseLocalized) return;

            dbServerNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_dbServerNoLicenseLabel;

            accountNoLicensesLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_noLicensesLabel;

            youCanUseCitaviForWindowsLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_youCanUseCitaviForWindowsLabel;

            privateUserLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_privateUserLabel;

            goToShopLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_goToShopLabel;

            universityUserLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_universityUserLabel;

            goToUniversityLabel_DbServerNoLicenseLoggedInNoLicense.Value = ControlTexts.LicenseDialog_goToUniversityLabel;

            _isDbServerNoLicenseLoggedInNoLicenseLocalized = true;
        }

        /// <summary>
        /// Once-only filling of the logged-out server page, including the label whose click starts
        /// the login flow.
        /// </summary>
        void LocalizeDbServerNoLicenseNotLoggedIn()
        {
            if (_isDbServerNoLicenseNotLoggedInLocalized)
            {

                return;
            }
            dbServerNoLicenseLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_dbServerNoLicenseLabel;

            youCanUseCitaviForWindowsLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_youCanUseCitaviForWindowsLabel;

            alreadyLicensedLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_alreadyLicensedLabel;

            goToAccountLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_goToAccountLabel;

            privateUserLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_privateUserLabel;

            goToShopLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_goToShopLabel;

            universityUserLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_universityUserLabel;

            goToUniversityLabel_DbServerNoLicenseNotLoggedIn.Value = ControlTexts.LicenseDialog_goToUniversityLabel;

            _isDbServerNoLicenseNotLoggedInLocalized = true;
        }

        /// <summary>
        /// Texts are filled before the tab is selected so the page never appears with empty labels.
        /// The lookup uses the enum name, so each tab key must spell its TabKey member exactly.
        /// </summary>
        void OnActiveTabChanged()
        {
            LocalizeAndShow();
            mainTabControl.SelectedTab = mainTabControl.Tabs[_activeTabKey.ToString()];
            mainTabControl.Visible = true;
        }

        /// <summary>
        /// Exceptions from any command, including failures after an await, are caught and passed to
        /// HandlePerformCommandException. base.PerformCommand runs after the switch, so for a
        /// refresh it runs only once the update has finished.
        /// </summary>
        protected override async void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "helpButton":
                        {
                            Process.Start(UrlBuilder.Combine("https://www.vendor.example/", "c7prg", "citavi-licenses"));
                            break;
                        }
                    case "yourCitaviAccountButton":
                        {
                            Process.Start(UrlBuilder.Combine(UrlConstants.Authority, "account"));
                            break;
                        }
                    case "goToShopButton":
                        {
                            // Three destinations: logged in with campus benefit opens the benefit
                            // page, logged in without it opens the account shop, and logged out
                            // opens the public shop.
                            if(CitaviAccount.IsLoggedIn)
                                if(_hasCampusBenifit)
                                    Process.Start(UrlBuilder.Combine("https://www.vendor.example/", "c7prg", "benefit"));
                                else
                                    Process.Start(UrlBuilder.Combine(UrlConstants.Authority, "my-shop"));
                            else
                                Process.Start("https://www.vendor.example/shop");
                            break;
                        }
                    // The profile cache is reset only when the network is reachable; license
                    // collection is restarted in any case, and UpdateAsync then waits for it
                    // through WhenAllLicenseTasks.
                    case "refreshLicensesButton":
                        {
                            if (NetworkInformation.IsNetworkAvailable)
                                await CitaviAccount.ResetProfileCache();
                            CitaviEngine.LicenseManager.StartCollectingLicenses();
                            await GenericProgressDialog.RunTask(this, UpdateAsync);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }

            base.PerformCommand(key, tool, listToolItem, tag);
        }

        /// <summary>
        /// The dialog is only updated after a login that succeeded while the network is reachable;
        /// a cancelled login leaves the current tab as it was.
        /// </summary>
        async Task PerformLoginAsync()
        {
            Program.ShowAccountLoginDialog(this, true);
            if (CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
                await GenericProgressDialog.RunTask(this, UpdateAsync);
        }

        /// <summary>
        /// Always sets the default style and caption; _hasCampusBenifit affects only where the
        /// button leads, not how it looks.
        /// </summary>
        void SetShopToolbarButton()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    SetShopToolbarButton();
                    return;
                }));
            }
            else
            {
                licensesToolbarsManager.Tools["goToShopButton"].SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.Default;
                licensesToolbarsManager.Tools["goToShopButton"].SharedProps.Caption = ControlTexts.LicenseDialog_goToShopButtonDefaultText;
            }
        }

        /// <summary>
        /// The flag is cleared first so a benefit found earlier does not stay set after logging out
        /// or losing the network.
        /// </summary>
        private async Task UpdateAsync()
        {
            _hasCampusBenifit = false;
            // Waiting for all license tasks means EvaluateActiveTab counts licenses only once
            // collection has finished.
            await CitaviEngine.LicenseManager.WhenAllLicenseTasks;
            if (CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
                _hasCampusBenifit = await CitaviAccount.HasCampusBenifit();
            // Both calls hand off to the UI thread themselves, so this method can continue on
            // whatever thread the await resumes on.
            SetShopToolbarButton();
            EvaluateActiveTab();
        }

        /// <summary>
        /// Called on every paint, so the flag check makes sure the width changes only when the
        /// scrollbar's visibility flips. The 25-unit step goes through Control2.ScaleX, so the same
        /// amount is added and later taken away.
        /// </summary>
        private void LicensesOverviewFlowLayoutPanelPaint(object sender, PaintEventArgs e)
        {
            if (licensesOverviewFlowLayoutPanel.VerticalScroll.Visible && !_scrollbarVisible)
            {
                Width += Control2.ScaleX(25);
                _scrollbarVisible = true;
            }
            else if (!licensesOverviewFlowLayoutPanel.VerticalScroll.Visible && _scrollbarVisible)
            {
                Width -= Control2.ScaleX(25);
                _scrollbarVisible = false;
            }
        }

        /// <summary>
        /// Clicking the account link starts the login flow; OpenLink is cleared after the login
        /// finishes so the label does not open its own target.
        /// </summary>
        async void goToAccountLabel_DbServerNoLicenseNotLoggedIn_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            await PerformLoginAsync();
            e.OpenLink = false;
        }

        #endregion
    }
}
