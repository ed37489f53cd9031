/*
 * Shows a dialog where the user picks how an online search source signs in, either by network
 * address or by user name, password and group, and then writes that choice back. The dialog is
 * tied to one transformer, to an information provider, or to both. OnLoad and Localize set up the
 * test button, the save option and the title from whichever of these was given. On OK,
 * okButton_Click either stores a new credential record or writes the values into matching
 * transformers' import settings. The test button runs a placeholder fetch through the transformer
 * and reports whether it succeeded.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// A form which allows to enter the credentials for online search databases.
    /// </summary>
    public class OnlineSearchCredentialDialog : FormBase
    {
        #region Properties

        /// <summary>
        /// May be null when the parameterless constructor is used; null disables the test button
        /// and skips every transformer-specific write in okButton_Click.
        /// </summary>
        private Transformer _transformer;

        #endregion Properties

        #region Controls

        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.CheckBox saveCheckBox;
        private ZenlaNia.Controls.Label titleProviderLabel;
        private ZenlaNia.Controls.Label checkLabel;
        private ZenlaNia.Controls.Button checkButton;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.RadioButton credentialsRadioButton;
        private ZenlaNia.Controls.RadioButton ipRangeRadioButton;
        private ZenlaNia.Controls.TextEditor usernameTextEditor;
        private ZenlaNia.Controls.Label userNameLabel;
        private ZenlaNia.Controls.Label passwordLabel;
        private ZenlaNia.Controls.Label groupLabel;
        private ZenlaNia.Controls.TextEditor passwordTextEditor;
        private ZenlaNia.Controls.TextEditor groupTextEditor;

        #endregion Controls

        #region Event Handlers

        /// <summary>
        /// Runs before the form is shown. Without a valid license the save box is disabled while
        /// still unchecked from InitializeComponent, so okButton_Click always takes the non-saving
        /// branch in that case.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            checkButton.Enabled = _transformer != null;
            if (CitaviEngine.LicenseManager.Licenses.AnyValidLicense)
                helpBox.ShowHelp(HelpContext.OnlineImportUserTransformerAuthenciationDialog);
            else
            {
                helpBox.ShowHelp(HelpContext.OnlineImportUserTransformerAuthenciationDialogWIthoutLicense);
                saveCheckBox.Enabled = false;
            }
            base.OnLoad(e);
        }

        #endregion Event Handlers

        #region Constructor

        /// <summary>
        /// The single null argument resolves to the Transformer overload, so the dialog starts with
        /// no transformer and with the provider left at None.
        /// </summary>
        public OnlineSearchCredentialDialog() : this(null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineSearchCredentialDialog"/> class.
        /// </summary>
        public OnlineSearchCredentialDialog(InformationProviderType informationProvider, Transformer transformer) : this(transformer)
        {
            this._informationProvider = informationProvider;
        }

        /// <summary>
        /// None means transformer-only mode; any other value switches the title texts to the
        /// provider's display name and makes okButton_Click work on the provider instead of a
        /// single transformer.
        /// </summary>
        private InformationProviderType _informationProvider = InformationProviderType.None;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineSearchCredentialDialog"/> class.
        /// </summary>
        public OnlineSearchCredentialDialog(Transformer transformer)
        {
            InitializeComponent();
            _transformer = transformer;
        }

        #endregion Constructor

        protected override void ChangeColorScheme(Drawing.ColorScheme colorScheme)
        {
            helpBox.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Callers must ensure _transformer is set. Any exception, including a failed sign-in, is
        /// logged and turned into false, so the caller only sees success or failure. The fetcher is
        /// disposed by the using declaration when the method returns.
        /// </summary>
        private async Task<bool> CheckConnection()
        {
            try
            {
                Telemetry.TrackTrace($"ValidateIPAuthentication", SeverityLevel.Information, new("_transformer.Name", _transformer.Name));
                using var filter = new FetcherFactory().Create(_transformer, new OnlineImportDataExchangeProperty());

                // Exact, case-sensitive match: only the value "Z3950" selects the Z39.50
                // placeholder query; every other database type gets the HTTP one.
                if (_transformer.OnlineImportSettings.DatabaseType == "Z3950")
                    filter.Query = SearchTermCollection.CreateZ3950DummySearchTermQuery(_transformer);
                else
                    filter.Query = SearchTermCollection.CreateHttpDummySearchTermQuery(_transformer);

                // No cancellation token is passed, so the wait cannot be stopped from the dialog.
                await filter.FetchAsync(System.Threading.CancellationToken.None);

                return true;
            }
            catch (Exception e)
            {
                e.TrackException(flow: ExceptionFlow.Continue);
                return false;
            }
        }

        #region Localization

        /// <summary>
        /// Controls are localized first, so the title texts set below are not overwritten by the
        /// shared localization step.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, okButton, cancelledButton, saveCheckBox, userNameLabel, passwordLabel, groupLabel, ipRangeRadioButton, credentialsRadioButton, checkLabel, checkButton);
            base.Localize();

            switch (_informationProvider)
            {
                case InformationProviderType.None:
                    {
                        // With neither a provider nor a transformer, the texts from
                        // InitializeComponent are kept.
                        if (_transformer == null) break;

                        titleLabel.Visible = true;
                        titleProviderLabel.Visible = false;

                        Text = string.Format(FormTexts.OnlineSearchCredentialDialog, _transformer.Name);
                        titleLabel.Text = string.Format(ControlTexts.OnlineSearchCredentialDialog_titleLabel, _transformer.Name);
                        break;
                    }
                default:
                    {
                        titleLabel.Visible = false;
                        titleProviderLabel.Visible = true;

                        Text = string.Format(FormTexts.OnlineSearchCredentialDialog, InformationProvider.GetProviderDisplayName(_informationProvider));
                        titleProviderLabel.Text = string.Format(ControlTexts.OnlineSearchCredentialDialog_titleLabel_Provider, InformationProvider.GetProviderDisplayName(_informationProvider));
                        break;
                    }
            }
        }

        #endregion Localization

        #region Control EventHandlers

        /// <summary>
        /// okButton carries DialogResult.OK, so the form closes after this handler runs.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            string group = string.Empty;
            string password = string.Empty;
            string userName = string.Empty;

            // The three fields are read only while sign-in by user name and password is selected. Otherwise empty
            // strings are written below, which clears any stored user name, password and group so
            // that the source signs in by network address.
            if (credentialsRadioButton.Checked)
            {
                group = groupTextEditor.Text;
                password = passwordTextEditor.Text;
                userName = usernameTextEditor.Text;
            }

            // Saving adds a new credential record keyed by the transformer's Id, or by the
            // provider's Id when a provider is set; the transformers' own settings are not touched
            // in this branch.
            if (saveCheckBox.CheckState == CheckState.Checked)
            {
                switch (_informationProvider)
                {
                    case InformationProviderType.None:
                        {
                            OnlineRequestCredential credential = new OnlineRequestCredential();
                            credential.DisplayName = _transformer.Name;
                            credential.Id = _transformer.Id;
                            credential.SetCredentials(userName, password, group);
                            Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Add(credential);

                            break;
                        }

                    default:
                        {
                            OnlineRequestCredential credential = new OnlineRequestCredential();
                            credential.DisplayName = InformationProvider.GetProviderDisplayName(_informationProvider);
                            credential.Id = InformationProvider.GetProviderId(_informationProvider);
                            credential.SetCredentials(userName, password, group);
                            Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Add(credential);
                            break;
                        }
                }
            }
            else
            {
                // Without saving, a provider-based dialog copies the values into every transformer
                // of that provider. Transformers without online import settings are skipped.
                switch (_informationProvider)
                {
                    case InformationProviderType.None:
                        break;

                    default:
                        {
                            foreach (Transformer transformer in Program.Engine.TransformerManager.AllTransformers)
                            {
                                if (transformer.OnlineImportSettings == null)
                                    continue;

                                if (transformer.Provider == _informationProvider)
                                {
                                    transformer.OnlineImportSettings.Group = group;
                                    transformer.OnlineImportSettings.Password = password;
                                    transformer.OnlineImportSettings.Username = userName;
                                }
                            }
                            break;
                        }
                }
            }

            // Runs after either branch. In the provider case this may write the same values again
            // to a transformer the loop already updated.
            if (_transformer != null)
            {
                _transformer.OnlineImportSettings.Group = group;
                _transformer.OnlineImportSettings.Password = password;
                _transformer.OnlineImportSettings.Username = userName;
            }
        }

        private void ipRangeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            credentialsRadioButton.Checked = !ipRangeRadioButton.Checked;
        }

        private void credentialsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ipRangeRadioButton.Checked = !credentialsRadioButton.Checked;
        }

        /// <summary>
        /// async void so the UI thread stays responsive during the test. CheckConnection catches
        /// its own exceptions, so the cursor is always reset. Both outcomes use the same message
        /// icon.
        /// </summary>
        private async void checkButton_Click(object sender, EventArgs e)
        {
            if (_transformer == null) return;

            Cursor = Cursors.WaitCursor;
            if (await CheckConnection())
                MessageBox.Show(this, Strings.OnlineCredentialCheckOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(this, Strings.OnlineCredentialCheckNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Wired to the user name, password and group editors, so clicking any of them switches to
        /// user-name sign-in. okButton_Click then reads those fields.
        /// </summary>
        private void usernameTextEditor_Click(object sender, EventArgs e)
        {
            credentialsRadioButton.Checked = true;
        }

        #endregion Control EventHandlers

        #region Windows Form Designer generated code

        /// <summary>
        /// The help box is docked right at 200 pixels and the padding panel fills the remaining
        /// width. The network-address radio button starts checked, so OK writes empty credentials
        /// unless the user switches. OK and Cancel set DialogResult, so either one closes the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            helpBox = new CitaviHelpBox();
            paddingPanel = new System.Windows.Forms.Panel();
            cancelledButton = new ZenlaNia.Controls.Button();
            okButton = new ZenlaNia.Controls.Button();
            saveCheckBox = new ZenlaNia.Controls.CheckBox();
            titleProviderLabel = new ZenlaNia.Controls.Label();
            checkLabel = new ZenlaNia.Controls.Label();
            checkButton = new ZenlaNia.Controls.Button();
            titleLabel = new ZenlaNia.Controls.Label();
            credentialsRadioButton = new ZenlaNia.Controls.RadioButton();
            ipRangeRadioButton = new ZenlaNia.Controls.RadioButton();
            usernameTextEditor = new ZenlaNia.Controls.TextEditor();
            userNameLabel = new ZenlaNia.Controls.Label();
            passwordLabel = new ZenlaNia.Controls.Label();
            groupLabel = new ZenlaNia.Controls.Label();
            passwordTextEditor = new ZenlaNia.Controls.TextEditor();
            groupTextEditor = new ZenlaNia.Controls.TextEditor();
            paddingPanel.SuspendLayout();
            SuspendLayout();
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new System.Drawing.Point(444, 0);
            helpBox.Name = "helpBox";
            helpBox.Size = new System.Drawing.Size(200, 418);
            helpBox.TabIndex = 5;
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(cancelledButton);
            paddingPanel.Controls.Add(okButton);
            paddingPanel.Controls.Add(saveCheckBox);
            paddingPanel.Controls.Add(titleProviderLabel);
            paddingPanel.Controls.Add(checkLabel);
            paddingPanel.Controls.Add(checkButton);
            paddingPanel.Controls.Add(titleLabel);
            paddingPanel.Controls.Add(credentialsRadioButton);
            paddingPanel.Controls.Add(ipRangeRadioButton);
            paddingPanel.Controls.Add(usernameTextEditor);
            paddingPanel.Controls.Add(userNameLabel);
            paddingPanel.Controls.Add(passwordLabel);
            paddingPanel.Controls.Add(groupLabel);
            paddingPanel.Controls.Add(passwordTextEditor);
            paddingPanel.Controls.Add(groupTextEditor);
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 10);
            paddingPanel.Size = new System.Drawing.Size(444, 418);
            paddingPanel.TabIndex = 7;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(339, 385);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 13;
            cancelledButton.Text = "Cancel";
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(248, 385);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 12;
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // saveCheckBox
            // 
            saveCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            saveCheckBox.AutoSize = true;
            saveCheckBox.Location = new System.Drawing.Point(20, 388);
            saveCheckBox.Name = "saveCheckBox";
            saveCheckBox.Size = new System.Drawing.Size(78, 19);
            saveCheckBox.TabIndex = 11;
            saveCheckBox.Text = "Save";
            // 
            // titleProviderLabel
            // 
            titleProviderLabel.AutoSize = false;
            titleProviderLabel.ForeColor = System.Drawing.Color.Black;
            titleProviderLabel.Location = new System.Drawing.Point(20, 20);
            titleProviderLabel.Name = "titleProviderLabel";
            titleProviderLabel.Size = new System.Drawing.Size(399, 39);
            titleProviderLabel.TabIndex = 0;
            titleProviderLabel.Text = "Die {0}-Datenbanken sind nicht �ffentlich zug�nglich. Bitte w�hlen Sie das Anmeldeverfahren.";
            titleProviderLabel.Visible = false;
            // 
            // checkLabel
            // 
            checkLabel.Location = new System.Drawing.Point(20, 133);
            checkLabel.Name = "checkLabel";
            checkLabel.Size = new System.Drawing.Size(225, 15);
            checkLabel.TabIndex = 3;
            checkLabel.Text = "Der Test kann bis zu 30 Sekunden dauern.";
            // 
            // checkButton
            // 
            checkButton.Location = new System.Drawing.Point(20, 100);
            checkButton.Margin = new Padding(6, 10, 0, 10);
            checkButton.Name = "checkButton";
            checkButton.Size = new System.Drawing.Size(85, 23);
            checkButton.TabIndex = 2;
            checkButton.Text = "Testen";
            checkButton.Click += new EventHandler(checkButton_Click);
            // 
            // titleLabel
            // 
            titleLabel.AutoSize = false;
            titleLabel.ForeColor = System.Drawing.Color.Black;
            titleLabel.Location = new System.Drawing.Point(20, 20);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(399, 39);
            titleLabel.TabIndex = 7;
            titleLabel.Text = "Die Datenbank {0} ist nicht �ffentlich zug�nglich. Bitte w�hlen Sie das Anmeldeverfahren.";
            // 
            // credentialsRadioButton
            // 
            credentialsRadioButton.AutoSize = true;
            credentialsRadioButton.Location = new System.Drawing.Point(20, 170);
            credentialsRadioButton.Name = "credentialsRadioButton";
            credentialsRadioButton.Size = new System.Drawing.Size(262, 19);
            credentialsRadioButton.TabIndex = 4;
            credentialsRadioButton.Text = "Anmeldung mit Benutzername und Passwort";
            // 
            // ipRangeRadioButton
            // 
            ipRangeRadioButton.AutoSize = true;
            ipRangeRadioButton.Checked = true;
            ipRangeRadioButton.Location = new System.Drawing.Point(20, 70);
            ipRangeRadioButton.Name = "ipRangeRadioButton";
            ipRangeRadioButton.Size = new System.Drawing.Size(323, 19);
            ipRangeRadioButton.TabIndex = 1;
            ipRangeRadioButton.TabStop = true;
            ipRangeRadioButton.Text = "Automatische Anmeldung mit der aktuellen IP-Nummer";
            // 
            // usernameTextEditor
            // 
            usernameTextEditor.AllowZoom = false;
            usernameTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            usernameTextEditor.Label = userNameLabel;
            usernameTextEditor.Location = new System.Drawing.Point(181, 200);
            usernameTextEditor.Name = "usernameTextEditor";
            usernameTextEditor.Size = new System.Drawing.Size(243, 21);
            usernameTextEditor.TabIndex = 6;
            usernameTextEditor.Click += new EventHandler(usernameTextEditor_Click);
            // 
            // userNameLabel
            // 
            userNameLabel.AutoSize = false;
            userNameLabel.Location = new System.Drawing.Point(20, 203);
            userNameLabel.Name = "userNameLabel";
            userNameLabel.Size = new System.Drawing.Size(156, 15);
            userNameLabel.TabIndex = 5;
            userNameLabel.Text = "Benutzername:";
            // 
            // passwordLabel
            // 
            passwordLabel.AutoSize = false;
            passwordLabel.Location = new System.Drawing.Point(20, 223);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(156, 15);
            passwordLabel.TabIndex = 7;
            passwordLabel.Text = "Passwort:";
            // 
            // groupLabel
            // 
            groupLabel.AutoSize = false;
            groupLabel.Location = new System.Drawing.Point(20, 243);
            groupLabel.Name = "groupLabel";
            groupLabel.Size = new System.Drawing.Size(156, 15);
            groupLabel.TabIndex = 9;
            groupLabel.Text = "Gruppe:";
            // 
            // passwordTextEditor
            // 
            passwordTextEditor.AllowZoom = false;
            passwordTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            passwordTextEditor.Label = passwordLabel;
            passwordTextEditor.Location = new System.Drawing.Point(181, 220);
            passwordTextEditor.Name = "passwordTextEditor";
            passwordTextEditor.PasswordChar = '*';
            passwordTextEditor.Size = new System.Drawing.Size(243, 21);
            passwordTextEditor.TabIndex = 8;
            passwordTextEditor.Click += new EventHandler(usernameTextEditor_Click);
            // 
            // groupTextEditor
            // 
            groupTextEditor.AllowZoom = false;
            groupTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupTextEditor.Label = groupLabel;
            groupTextEditor.Location = new System.Drawing.Point(181, 240);
            groupTextEditor.Name = "groupTextEditor";
            groupTextEditor.Size = new System.Drawing.Size(243, 21);
            groupTextEditor.TabIndex = 10;
            groupTextEditor.Click += new EventHandler(usernameTextEditor_Click);
            // 
            // OnlineSearchCredentialDialog
            // 
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(644, 418);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OnlineSearchCredentialDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Anmeldung erforderlich: {0}";
            paddingPanel.ResumeLayout(false);
            paddingPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
