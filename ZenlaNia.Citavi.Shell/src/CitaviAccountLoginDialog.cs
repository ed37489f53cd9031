#region Using Directives

using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using IdentityModel.Client;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Logging;
using System.Threading.Tasks;
using System.Linq;
using System.Timers;
using FontStyle = System.Drawing.FontStyle;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public class CitaviAccountLoginDialog : FormBase
    {
        private OAuthLogin _login = new OAuthLogin();

        #region Controls
        private ZenlaNia.Controls.TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl rememberMeTabPageControl;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Panel dontRememberMePanel;
        private System.Windows.Forms.Panel rememberMePanel;
        private System.Windows.Forms.PictureBox dontRememberMePictureBox;
        private System.Windows.Forms.PictureBox rememberMePictureBox;
        private ZenlaNia.Controls.Label rememberMeTitleLabel;
        private ZenlaNia.Controls.Label dontRememberMeTitleLabel;
        private ZenlaNia.Controls.Label dontRememberMeTitleinfoLabel;
        private ZenlaNia.Controls.Label rememberMeTitleInfoLabel;
        private System.Windows.Forms.Panel mainPanel;
        private ZenlaNia.Controls.FormattedLinkLabel infoLabel;
        private ZenlaNia.Controls.Button loginButton;
        private ZenlaNia.Controls.Label registerLinkLabel;
        private ZenlaNia.Controls.Label registerTitleLabel;
        private System.Windows.Forms.PictureBox loginPictureBox;
        #endregion

        internal CitaviAccountLoginDialog(Form dialogOwner)
        {
            InitializeComponent();
            _login.OnAuthorizeResponse += OnAuthorizeResponse;
            this.registerLinkLabel.Visible = false;
            this.registerTitleLabel.Visible = false;
        }

        #region Private Properties
        private bool RememberMe { get; set; }
        private Font _fontBold;
        private Font _fontNormal;
        
        private string RedirectUrl { get; set; }
        private AuthorizeResponse AuthorizeResponse;

        protected override bool PersistFormSettings => false;
        #endregion

        #region Methods
        private async Task LoginAsync()
        {
            CitaviAccount.Login(AuthorizeResponse, RememberMe);
            await CitaviAccount.RunPostLoginTasksAsync();
            await CheckAiTermsAcceptanceAsync();
        }

        private async Task CheckAiTermsAcceptanceAsync()
        {
            try
            {
                AccountLicense license = CitaviEngine.LicenseManager?.Licenses.OfType<AccountLicense>().FirstOrDefault(lic => lic.IsValid);
                if (license == null || string.IsNullOrEmpty(license.Key))
                {
                    CitaviAccount.AiTermsAccepted = null;
                    return;
                }
                string contactKey = CitaviAccount.ContactKey;
                if (string.IsNullOrEmpty(contactKey))
                {
                    CitaviAccount.AiTermsAccepted = null;
                    return;
                }
                var response = await ZenlaNia.Desktop.Services.AiApiService.Instance.CheckTermsAcceptanceAsync(license.Key, contactKey).ConfigureAwait(false);
                CitaviAccount.AiTermsAccepted = response?.Accepted ?? false;
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Warning);
                CitaviAccount.AiTermsAccepted = null;
            }
        }
        #endregion

        #region Public Methods
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(
                this,
                this.rememberMeTitleLabel,
                this.rememberMeTitleInfoLabel,
                this.dontRememberMeTitleLabel,
                this.dontRememberMeTitleinfoLabel,
                this.registerLinkLabel,
                this.registerTitleLabel,
                this.loginButton
                );
            this.nextButton.Text = Resources.ControlTexts.NextButton;
            _fontBold = new Font(rememberMeTitleLabel.Font, FontStyle.Bold);
            _fontNormal = new Font(rememberMeTitleLabel.Font, FontStyle.Regular);
            this.loginButton.BackColor = KnownColors.DarkDarkBlue;

            this.registerLinkLabel.ForeColor = KnownColors.LinkBlue;
            this.registerTitleLabel.ForeColor = Color.Black;
            if (ShowInfoLabel)
            {
                this.infoLabel.Appearance.FontData.Bold = DefaultableBoolean.True;
                this.infoLabel.Appearance.BackColor = Color.LightYellow;
                this.infoLabel.Value = Resources.ControlTexts.CitaviAccountLoginDialog_infoLabel;
                this.infoLabel.Visible = true;
            }

            base.Localize();
        }

        public bool ShowInfoLabel;
        
        public void TriggerLogin() => this.loginButton.PerformClick();

        private void UpdateRememberMeButtons(bool rememberMe)
        {
            RememberMe = rememberMe;
            if (RememberMe)
            {
                this.rememberMePanel.BackColor = ZenlaNia.Drawing.ColorSchemes.Blue.Light;
                this.dontRememberMePanel.BackColor = Color.White;
                this.rememberMeTitleLabel.Font = this._fontBold;
                this.dontRememberMeTitleLabel.Font = this._fontNormal;
            }
            else
            {
                this.dontRememberMePanel.BackColor = ZenlaNia.Drawing.ColorSchemes.Blue.Light;
                this.rememberMePanel.BackColor = Color.White;
                this.rememberMeTitleLabel.Font = this._fontNormal;
                this.dontRememberMeTitleLabel.Font = this._fontBold;
            }
        }
        #endregion
        #region Override Methods
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        
        protected override void OnLoad(EventArgs e)
        {
            if (AdminSettings.DisableCitaviAccount)
            {
                this.Close();
            }
            else
            {
                this.ApplyScaling();
                this.dontRememberMePictureBox.BackgroundImage = Properties.Resources.Account_DontRememberMe_png.ScaleBitmap();
                this.rememberMePictureBox.BackgroundImage = Properties.Resources.Account_RememberMe.ScaleBitmap();
                base.OnLoad(e);
                UpdateRememberMeButtons(true);
            }

        }
        
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.mainTabControl.SelectedTab.Index == 1)
            {
                if ((keyData == Keys.Up) || (keyData == Keys.Down))
                    UpdateRememberMeButtons(!RememberMe);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Control_Click
        private void Control_Click(object sender, EventArgs e)
        {
            var control = sender as Control;

            UpdateRememberMeButtons(control.Tag == rememberMePanel.Tag);
        }
        #endregion Control_Click

        #region infoLabel_LinkClicked
        private void infoLabel_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            try
            {
                OnlineLinks.OpenWithoutLanguageSpecificURL(this, "account");
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion infoLabel_LinkClicked

        #region loginButton_Click
        private void loginButton_Click(object sender, EventArgs e)
        {
            _login.Start();
        }
        #endregion loginButton_Click

        #region registerLinkLabel_Click
        private void registerLinkLabel_Click(object sender, EventArgs e)
        {
            System.Process2.Start(UrlConstants.CitaviPortalShopTrialUrl, "");
        }
        #endregion registerLinkLabel_Click

        #region OnAuthorizeResponse
        private void OnAuthorizeResponse(object sender, AuthorizeResponse e)
        {
            this.AuthorizeResponse = e;
            try
            {
                this.mainTabControl.SuspendLayout();
                UpdateRememberMeButtons(true);
                this.mainTabControl.SelectedTab = this.mainTabControl.Tabs[1];
                FormUtility.BringToFrontEx(this);
            }
            finally
            {
                NativeMethods.ResumeDrawing(this.mainTabControl);
            }
        }
        #endregion OnAuthorizeResponse
        #region nextButton_Click
        private async void nextButton_Click(object sender, EventArgs e)
        {
            try
            {
                await GenericProgressDialog.RunTask(this, LoginAsync);
            }
            catch (Exception ex)
            {
                ex.Track();
                try
                {
                    await CitaviAccount.LogoutAsync();
                }
                catch(Exception exLogout)
                {
                    exLogout.Track(SeverityLevel.Warning);
                }

                var message = ex is AggregateException && ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                System.Console.WriteLine("ACL - hitting this!");
                MessageBox.Show(this, string.Format(Resources.Strings.CitaviIdentityDialog_LoginFailed, message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion nextButton_Click

        #region Windows Form Designer generated code
        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.loginPictureBox = new System.Windows.Forms.PictureBox();
            this.registerLinkLabel = new ZenlaNia.Controls.Label();
            this.registerTitleLabel = new ZenlaNia.Controls.Label();
            this.loginButton = new ZenlaNia.Controls.Button();
            this.infoLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.rememberMeTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.dontRememberMePanel = new System.Windows.Forms.Panel();
            this.dontRememberMeTitleinfoLabel = new ZenlaNia.Controls.Label();
            this.dontRememberMeTitleLabel = new ZenlaNia.Controls.Label();
            this.dontRememberMePictureBox = new System.Windows.Forms.PictureBox();
            this.rememberMePanel = new System.Windows.Forms.Panel();
            this.rememberMeTitleInfoLabel = new ZenlaNia.Controls.Label();
            this.rememberMeTitleLabel = new ZenlaNia.Controls.Label();
            this.rememberMePictureBox = new System.Windows.Forms.PictureBox();
            this.nextButton = new System.Windows.Forms.Button();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loginPictureBox)).BeginInit();
            this.rememberMeTabPageControl.SuspendLayout();
            this.dontRememberMePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dontRememberMePictureBox)).BeginInit();
            this.rememberMePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rememberMePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.mainPanel);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(444, 461);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.loginPictureBox);
            this.mainPanel.Controls.Add(this.registerLinkLabel);
            this.mainPanel.Controls.Add(this.registerTitleLabel);
            this.mainPanel.Controls.Add(this.loginButton);
            this.mainPanel.Controls.Add(this.infoLabel);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(444, 461);
            this.mainPanel.TabIndex = 2;
            // 
            // loginPictureBox
            // 
            this.loginPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.StartForm_Logo;
            this.loginPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.loginPictureBox.Location = new System.Drawing.Point(52, 60);
            this.loginPictureBox.Name = "loginPictureBox";
            this.loginPictureBox.Size = new System.Drawing.Size(340, 90);
            this.loginPictureBox.TabIndex = 6;
            this.loginPictureBox.TabStop = false;
            // 
            // registerLinkLabel
            // 
            this.registerLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.registerLinkLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.registerLinkLabel.Location = new System.Drawing.Point(207, 406);
            this.registerLinkLabel.Margin = new System.Windows.Forms.Padding(0, 0, 30, 25);
            this.registerLinkLabel.Name = "registerLinkLabel";
            this.registerLinkLabel.Size = new System.Drawing.Size(198, 21);
            this.registerLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.registerLinkLabel.TabIndex = 4;
            this.registerLinkLabel.Text = "Hier kostenlos registrieren!";
            this.registerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.registerLinkLabel_Click);
            this.registerLinkLabel.Click += new System.EventHandler(this.registerLinkLabel_Click);
            // 
            // registerTitleLabel
            // 
            this.registerTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.registerTitleLabel.Location = new System.Drawing.Point(252, 375);
            this.registerTitleLabel.Margin = new System.Windows.Forms.Padding(50, 20, 20, 10);
            this.registerTitleLabel.Name = "registerTitleLabel";
            this.registerTitleLabel.Size = new System.Drawing.Size(153, 21);
            this.registerTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.registerTitleLabel.TabIndex = 3;
            this.registerTitleLabel.Text = "Noch ohne Account?";
            // 
            // loginButton
            // 
            this.loginButton.BackColor = System.Drawing.Color.DodgerBlue;
            this.loginButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loginButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginButton.ForeColor = System.Drawing.Color.White;
            this.loginButton.Location = new System.Drawing.Point(122, 200);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(200, 50);
            this.loginButton.TabIndex = 2;
            this.loginButton.Text = "Anmelden";
            this.loginButton.UseVisualStyleBackColor = false;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // infoLabel
            // 
            appearance1.FontData.UnderlineAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.infoLabel.ActiveLinkAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.LightYellow;
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Segoe UI";
            appearance2.FontData.SizeInPoints = 9F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            this.infoLabel.Appearance = appearance2;
            this.infoLabel.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            appearance3.FontData.UnderlineAsString = "True";
            this.infoLabel.HotTrackLinkAppearance = appearance3;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.infoLabel.LinkAppearance = appearance4;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Padding = new System.Drawing.Size(5, 5);
            this.infoLabel.Size = new System.Drawing.Size(444, 27);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.TabStop = true;
            this.infoLabel.Value = "Melden Sie sich beim Citavi-Account an um fortzufahren. <a href=\"\">Weitere Informationen</a>";
            this.infoLabel.Visible = false;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.infoLabel.VisitedLinkAppearance = appearance5;
            this.infoLabel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.infoLabel_LinkClicked);
            // 
            // rememberMeTabPageControl
            // 
            this.rememberMeTabPageControl.Controls.Add(this.dontRememberMePanel);
            this.rememberMeTabPageControl.Controls.Add(this.rememberMePanel);
            this.rememberMeTabPageControl.Controls.Add(this.nextButton);
            this.rememberMeTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.rememberMeTabPageControl.Name = "rememberMeTabPageControl";
            this.rememberMeTabPageControl.Padding = new System.Windows.Forms.Padding(20, 40, 20, 0);
            this.rememberMeTabPageControl.Size = new System.Drawing.Size(444, 461);
            // 
            // dontRememberMePanel
            // 
            this.dontRememberMePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dontRememberMePanel.Controls.Add(this.dontRememberMeTitleinfoLabel);
            this.dontRememberMePanel.Controls.Add(this.dontRememberMeTitleLabel);
            this.dontRememberMePanel.Controls.Add(this.dontRememberMePictureBox);
            this.dontRememberMePanel.Location = new System.Drawing.Point(20, 120);
            this.dontRememberMePanel.Name = "dontRememberMePanel";
            this.dontRememberMePanel.Size = new System.Drawing.Size(409, 100);
            this.dontRememberMePanel.TabIndex = 2;
            this.dontRememberMePanel.Tag = "dontRememberMe";
            this.dontRememberMePanel.Click += new System.EventHandler(this.Control_Click);
            // 
            // dontRememberMeTitleinfoLabel
            // 
            this.dontRememberMeTitleinfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dontRememberMeTitleinfoLabel.AutoSize = false;
            this.dontRememberMeTitleinfoLabel.Location = new System.Drawing.Point(50, 34);
            this.dontRememberMeTitleinfoLabel.Name = "dontRememberMeTitleinfoLabel";
            this.dontRememberMeTitleinfoLabel.Size = new System.Drawing.Size(354, 66);
            this.dontRememberMeTitleinfoLabel.TabIndex = 6;
            this.dontRememberMeTitleinfoLabel.Tag = "dontRememberMe";
            this.dontRememberMeTitleinfoLabel.Text = "Wählen Sie diese Option für Rechner, die Sie gemeinsam mit anderen nutzen, damit niemand Zugang zu Ihren Daten bekommt.  ";
            this.dontRememberMeTitleinfoLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // dontRememberMeTitleLabel
            // 
            this.dontRememberMeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dontRememberMeTitleLabel.AutoSize = false;
            this.dontRememberMeTitleLabel.Location = new System.Drawing.Point(50, 9);
            this.dontRememberMeTitleLabel.Name = "dontRememberMeTitleLabel";
            this.dontRememberMeTitleLabel.Size = new System.Drawing.Size(354, 15);
            this.dontRememberMeTitleLabel.TabIndex = 5;
            this.dontRememberMeTitleLabel.Tag = "dontRememberMe";
            this.dontRememberMeTitleLabel.Text = "Beim Beenden von Citavi vom Account abmelden.";
            this.dontRememberMeTitleLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // dontRememberMePictureBox
            // 
            this.dontRememberMePictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Account_DontRememberMe_png;
            this.dontRememberMePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dontRememberMePictureBox.Location = new System.Drawing.Point(8, 9);
            this.dontRememberMePictureBox.Name = "dontRememberMePictureBox";
            this.dontRememberMePictureBox.Size = new System.Drawing.Size(36, 36);
            this.dontRememberMePictureBox.TabIndex = 4;
            this.dontRememberMePictureBox.TabStop = false;
            this.dontRememberMePictureBox.Tag = "dontRememberMe";
            this.dontRememberMePictureBox.Click += new System.EventHandler(this.Control_Click);
            // 
            // rememberMePanel
            // 
            this.rememberMePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rememberMePanel.Controls.Add(this.rememberMeTitleInfoLabel);
            this.rememberMePanel.Controls.Add(this.rememberMeTitleLabel);
            this.rememberMePanel.Controls.Add(this.rememberMePictureBox);
            this.rememberMePanel.Location = new System.Drawing.Point(20, 20);
            this.rememberMePanel.Name = "rememberMePanel";
            this.rememberMePanel.Size = new System.Drawing.Size(409, 100);
            this.rememberMePanel.TabIndex = 1;
            this.rememberMePanel.Tag = "rememberMe";
            this.rememberMePanel.Click += new System.EventHandler(this.Control_Click);
            // 
            // rememberMeTitleInfoLabel
            // 
            this.rememberMeTitleInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rememberMeTitleInfoLabel.AutoSize = false;
            this.rememberMeTitleInfoLabel.Location = new System.Drawing.Point(51, 34);
            this.rememberMeTitleInfoLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
            this.rememberMeTitleInfoLabel.Name = "rememberMeTitleInfoLabel";
            this.rememberMeTitleInfoLabel.Size = new System.Drawing.Size(354, 58);
            this.rememberMeTitleInfoLabel.TabIndex = 5;
            this.rememberMeTitleInfoLabel.Tag = "rememberMe";
            this.rememberMeTitleInfoLabel.Text = "Wählen Sie diese Optioen für private Rechner.";
            this.rememberMeTitleInfoLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // rememberMeTitleLabel
            // 
            this.rememberMeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rememberMeTitleLabel.AutoSize = false;
            this.rememberMeTitleLabel.Location = new System.Drawing.Point(51, 10);
            this.rememberMeTitleLabel.Name = "rememberMeTitleLabel";
            this.rememberMeTitleLabel.Size = new System.Drawing.Size(354, 15);
            this.rememberMeTitleLabel.TabIndex = 4;
            this.rememberMeTitleLabel.Tag = "rememberMe";
            this.rememberMeTitleLabel.Text = "Auf diesem Rechner angemeldet bleiben.";
            this.rememberMeTitleLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // rememberMePictureBox
            // 
            this.rememberMePictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Account_RememberMe;
            this.rememberMePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.rememberMePictureBox.Location = new System.Drawing.Point(8, 9);
            this.rememberMePictureBox.Name = "rememberMePictureBox";
            this.rememberMePictureBox.Size = new System.Drawing.Size(36, 36);
            this.rememberMePictureBox.TabIndex = 3;
            this.rememberMePictureBox.TabStop = false;
            this.rememberMePictureBox.Tag = "rememberMe";
            this.rememberMePictureBox.Click += new System.EventHandler(this.Control_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(329, 426);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(100, 23);
            this.nextButton.TabIndex = 0;
            this.nextButton.Text = "Next";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mainTabControl.Controls.Add(this.rememberMeTabPageControl);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.Size = new System.Drawing.Size(444, 461);
            this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.mainTabControl.TabIndex = 1;
            ultraTab1.Key = "Browser";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Browser";
            ultraTab2.Key = "RemeberMe";
            ultraTab2.TabPage = this.rememberMeTabPageControl;
            ultraTab2.Text = "RemeberMe";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(444, 461);
            // 
            // CitaviAccountLoginDialog
            // 
            this.AcceptButton = this.nextButton;
            this.ClientSize = new System.Drawing.Size(444, 461);
            this.Controls.Add(this.mainTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CitaviAccountLoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loginPictureBox)).EndInit();
            this.rememberMeTabPageControl.ResumeLayout(false);
            this.dontRememberMePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dontRememberMePictureBox)).EndInit();
            this.rememberMePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rememberMePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
