using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using System;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Edits the proxy in the data exchange settings. With OK the proxy is applied and saved, so callers
    /// read it back from <c>Settings.DataExchange.WebProxy</c>. When the administrator has disabled proxy
    /// configuration, the settings are shown but cannot be changed.
    /// </summary>
    public class ProxyConfigurationDialog : FormBase
    {
        #region Control Declarations

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.RadioButton systemProxyRadioButton;
        private ZenlaNia.Controls.RadioButton noProxyRadioButton;
        private ZenlaNia.Controls.RadioButton customProxyRadioButton;
        private ZenlaNia.Controls.Label hostLabel;
        private ZenlaNia.Controls.TextEditor hostTextEditor;
        private ZenlaNia.Controls.Label portLabel;
        private ZenlaNia.Controls.TextEditor portTextEditor;
        private ZenlaNia.Controls.CheckBox authenticationCheckBox;
        private ZenlaNia.Controls.Label userNameLabel;
        private ZenlaNia.Controls.TextEditor userNameTextEditor;
        private ZenlaNia.Controls.Label passwordLabel;
        private ZenlaNia.Controls.TextEditor passwordTextEditor;
        private System.Windows.Forms.Panel contentPanel;
        private readonly bool _readOnly;
        #endregion

        #region Designer generated code

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.systemProxyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.noProxyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.customProxyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.hostLabel = new ZenlaNia.Controls.Label();
            this.hostTextEditor = new ZenlaNia.Controls.TextEditor();
            this.portLabel = new ZenlaNia.Controls.Label();
            this.portTextEditor = new ZenlaNia.Controls.TextEditor();
            this.authenticationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.userNameLabel = new ZenlaNia.Controls.Label();
            this.userNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.passwordLabel = new ZenlaNia.Controls.Label();
            this.passwordTextEditor = new ZenlaNia.Controls.TextEditor();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(184, 225);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(275, 225);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 10;
            this.cancelledButton.Text = "Cancel";
            // 
            // systemProxyRadioButton
            // 
            this.systemProxyRadioButton.Location = new System.Drawing.Point(0, 0);
            this.systemProxyRadioButton.Name = "systemProxyRadioButton";
            this.systemProxyRadioButton.Size = new System.Drawing.Size(360, 25);
            this.systemProxyRadioButton.TabIndex = 0;
            this.systemProxyRadioButton.Text = "Use the system proxy settings";
            // 
            // noProxyRadioButton
            // 
            this.noProxyRadioButton.Location = new System.Drawing.Point(0, 25);
            this.noProxyRadioButton.Name = "noProxyRadioButton";
            this.noProxyRadioButton.Size = new System.Drawing.Size(360, 25);
            this.noProxyRadioButton.TabIndex = 1;
            this.noProxyRadioButton.Text = "No proxy";
            // 
            // customProxyRadioButton
            // 
            this.customProxyRadioButton.Location = new System.Drawing.Point(0, 50);
            this.customProxyRadioButton.Name = "customProxyRadioButton";
            this.customProxyRadioButton.Size = new System.Drawing.Size(360, 25);
            this.customProxyRadioButton.TabIndex = 2;
            this.customProxyRadioButton.Text = "Use this proxy server:";
            // 
            // hostLabel
            // 
            this.hostLabel.Location = new System.Drawing.Point(20, 82);
            this.hostLabel.Name = "hostLabel";
            this.hostLabel.Size = new System.Drawing.Size(90, 15);
            this.hostLabel.Text = "Address:";
            // 
            // hostTextEditor
            // 
            this.hostTextEditor.Label = this.hostLabel;
            this.hostTextEditor.Location = new System.Drawing.Point(110, 80);
            this.hostTextEditor.Name = "hostTextEditor";
            this.hostTextEditor.Size = new System.Drawing.Size(250, 21);
            this.hostTextEditor.TabIndex = 3;
            // 
            // portLabel
            // 
            this.portLabel.Location = new System.Drawing.Point(20, 108);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(90, 15);
            this.portLabel.Text = "Port:";
            // 
            // portTextEditor
            // 
            this.portTextEditor.Label = this.portLabel;
            this.portTextEditor.Location = new System.Drawing.Point(110, 106);
            this.portTextEditor.Name = "portTextEditor";
            this.portTextEditor.Size = new System.Drawing.Size(80, 21);
            this.portTextEditor.TabIndex = 4;
            // 
            // authenticationCheckBox
            // 
            this.authenticationCheckBox.Location = new System.Drawing.Point(0, 135);
            this.authenticationCheckBox.Name = "authenticationCheckBox";
            this.authenticationCheckBox.Size = new System.Drawing.Size(360, 25);
            this.authenticationCheckBox.TabIndex = 5;
            this.authenticationCheckBox.Text = "The proxy server requires a user name and password";
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new System.Drawing.Point(20, 167);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(90, 15);
            this.userNameLabel.Text = "User name:";
            // 
            // userNameTextEditor
            // 
            this.userNameTextEditor.Label = this.userNameLabel;
            this.userNameTextEditor.Location = new System.Drawing.Point(110, 165);
            this.userNameTextEditor.Name = "userNameTextEditor";
            this.userNameTextEditor.Size = new System.Drawing.Size(250, 21);
            this.userNameTextEditor.TabIndex = 6;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(20, 193);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(90, 15);
            this.passwordLabel.Text = "Password:";
            // 
            // passwordTextEditor
            // 
            this.passwordTextEditor.Label = this.passwordLabel;
            this.passwordTextEditor.Location = new System.Drawing.Point(110, 191);
            this.passwordTextEditor.Name = "passwordTextEditor";
            this.passwordTextEditor.PasswordChar = '*';
            this.passwordTextEditor.Size = new System.Drawing.Size(250, 21);
            this.passwordTextEditor.TabIndex = 7;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.systemProxyRadioButton);
            this.contentPanel.Controls.Add(this.noProxyRadioButton);
            this.contentPanel.Controls.Add(this.customProxyRadioButton);
            this.contentPanel.Controls.Add(this.hostLabel);
            this.contentPanel.Controls.Add(this.hostTextEditor);
            this.contentPanel.Controls.Add(this.portLabel);
            this.contentPanel.Controls.Add(this.portTextEditor);
            this.contentPanel.Controls.Add(this.authenticationCheckBox);
            this.contentPanel.Controls.Add(this.userNameLabel);
            this.contentPanel.Controls.Add(this.userNameTextEditor);
            this.contentPanel.Controls.Add(this.passwordLabel);
            this.contentPanel.Controls.Add(this.passwordTextEditor);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(360, 250);
            this.contentPanel.TabIndex = 0;
            // 
            // ProxyConfigurationDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(400, 280);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxyConfigurationDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Proxy configuration";
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public ProxyConfigurationDialog(Form owner) : base(owner)
        {
            InitializeComponent();
            _readOnly = AdminSettings.DisableProxyConfiguration;
        }
        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            var webProxy = Program.Engine.Settings.DataExchange.WebProxy;

            switch (webProxy.ProxyType)
            {
                case WebProxyType.CustomProxy:
                    customProxyRadioButton.Checked = true;
                    break;
                case WebProxyType.NoProxy:
                    noProxyRadioButton.Checked = true;
                    break;
                default:
                    systemProxyRadioButton.Checked = true;
                    break;
            }

            hostTextEditor.Text = webProxy.Host;
            portTextEditor.Text = webProxy.Port;

            // Without a stored user name the proxy uses the credentials of the logged-on user.
            if (webProxy.GetAuthentication(out var userName, out var password, true))
            {
                authenticationCheckBox.Checked = true;
                userNameTextEditor.Text = userName;
                passwordTextEditor.Text = password;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Address and port belong to the own proxy server only; credentials are used by every proxy.
        /// </summary>
        protected override void UpdateGui()
        {
            foreach (Control control in contentPanel.Controls)
            {
                if (control != cancelledButton) control.Enabled = !_readOnly;
            }

            if (!_readOnly)
            {
                hostTextEditor.Enabled = portTextEditor.Enabled = customProxyRadioButton.Checked;
                authenticationCheckBox.Enabled = !noProxyRadioButton.Checked;
                userNameTextEditor.Enabled = passwordTextEditor.Enabled = authenticationCheckBox.Enabled && authenticationCheckBox.Checked;
            }

            base.UpdateGui();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Applies the proxy at once and stores it in the settings. Returns false, and keeps the dialog
        /// open, while an own proxy server lacks its address or a valid port.
        /// </summary>
        bool Accept()
        {
            var proxyType = customProxyRadioButton.Checked ? WebProxyType.CustomProxy : noProxyRadioButton.Checked ? WebProxyType.NoProxy : WebProxyType.SystemWebProxy;

            if (proxyType == WebProxyType.CustomProxy &&
                (string.IsNullOrWhiteSpace(hostTextEditor.Text) || !int.TryParse(portTextEditor.Text, out var port) || port < 1 || port > 65535))
            {
                MessageBox.Show(this, Strings.ProxyConfigurationDialog_HostOrPortMissing, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            var useAuthentication = proxyType != WebProxyType.NoProxy && authenticationCheckBox.Checked;

            var webProxy = new CitaviWebProxy { Expect100Continue = Program.Engine.Settings.DataExchange.WebProxy.Expect100Continue };
            webProxy.SetWebProxy(proxyType,
                proxyType == WebProxyType.CustomProxy ? hostTextEditor.Text.Trim() : string.Empty,
                proxyType == WebProxyType.CustomProxy ? portTextEditor.Text.Trim() : string.Empty,
                useAuthentication ? userNameTextEditor.Text : string.Empty,
                useAuthentication ? passwordTextEditor.Text : string.Empty);
            Program.Engine.Settings.DataExchange.WebProxy = webProxy;
            return true;
        }
        #endregion

        #region Localization
        public override void Localize()
        {
            Text = FormTexts.ProxyConfigurationDialog;
            systemProxyRadioButton.Text = ControlTexts.ProxyConfigurationDialog_systemProxyRadioButton;
            noProxyRadioButton.Text = ControlTexts.ProxyConfigurationDialog_noProxyRadioButton;
            customProxyRadioButton.Text = ControlTexts.ProxyConfigurationDialog_customProxyRadioButton;
            hostLabel.Text = ControlTexts.ProxyConfigurationDialog_hostLabel;
            portLabel.Text = ControlTexts.ProxyConfigurationDialog_portLabel;
            authenticationCheckBox.Text = ControlTexts.ProxyConfigurationDialog_authenticationCheckBox;
            userNameLabel.Text = ControlTexts.ProxyConfigurationDialog_userNameLabel;
            passwordLabel.Text = ControlTexts.ProxyConfigurationDialog_passwordLabel;
            cancelledButton.Text = ControlTexts.CancelButton;

            base.Localize();
        }
        #endregion

        #region Events

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Accept()) DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
