/*
 * Collects a Zotero user ID, an API key and two import options in a modal dialog. The dialog can
 * close with OK only after ZoteroApiClient has checked the credentials asynchronously. Typing in
 * either credential box enables Validate once both boxes hold non-whitespace text. A successful
 * check locks the inputs and enables OK, while a failed or throwing check re-enables them for
 * another try. The caller reads the results through the public properties after the dialog
 * returns.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Modern dialog for importing data from Zotero with user authentication.
    /// </summary>
    public class ZoteroImportDialog : ProjectShellForm
    {
        #region Private Fields

        /// <summary>
        /// Source for the token passed to the current credential check; each Validate click cancels
        /// the previous source and replaces it.
        /// </summary>
        private CancellationTokenSource _validationCts;
        private Label lblInfo;
        private Label lblUserId;
        private Label lblApiKey;
        private TextBox txtUserId;
        private TextBox txtApiKey;
        private Button btnToggleApiKey;
        private CheckBox chkDownloadAttachments;
        private CheckBox chkDownloadAnnotations;
        private LinkLabel linkHelpApiKey;
        private Button btnValidate;
        private Label lblStatusLabel;
        private Label lblStatus;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Set only by a successful check in BtnValidate_Click, and read by its finally block and
        /// by BtnOk_Click to decide whether inputs unlock and whether the dialog may close.
        /// </summary>
        private bool _isCredentialsValidated = false;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ZoteroImportDialog"/> class.
        /// </summary>
        /// <param name="projectShell">The project shell.</param>
        public ZoteroImportDialog(ProjectShell projectShell) : base(projectShell)
        {
            // Must run first, because LocalizeUI writes to controls that exist only after
            // InitializeComponent creates them.
            InitializeComponent();
            // Replaces the English texts set in InitializeComponent with the resource strings.
            LocalizeUI();
        }

        /// <summary>
        /// Localizes the UI labels with translated strings.
        /// </summary>
        private void LocalizeUI()
        {
            // Window title
            Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_Title;

            // Info section
            lblInfo.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_InfoText;

            // Credentials section
            lblUserId.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_UserIdLabel;
            lblApiKey.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_ApiKeyLabel;

            // Options section
            chkDownloadAttachments.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_DownloadAttachments;
            chkDownloadAnnotations.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_ImportAnnotations;

            // Help link
            linkHelpApiKey.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_HelpLink;

            // Validation section
            btnValidate.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidateButton;
            lblStatusLabel.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusLabel;
            // The status starts as not validated and is rewritten only by BtnValidate_Click.
            lblStatus.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusNotValidated;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Zotero user ID.
        /// </summary>
        public string UserId
        {
            // Trimmed on read, so "  12345 " comes back as "12345"; the setter stores the value
            // untrimmed.
            get { return txtUserId.Text.Trim(); }
            set { txtUserId.Text = value; }
        }

        /// <summary>
        /// Gets or sets the Zotero API key.
        /// </summary>
        public string ApiKey
        {
            get { return txtApiKey.Text.Trim(); }
            set { txtApiKey.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to download attachments.
        /// </summary>
        public bool DownloadAttachments
        {
            // Both checkboxes start checked in InitializeComponent, so these read true unless the
            // user or caller changes them.
            get { return chkDownloadAttachments.Checked; }
            set { chkDownloadAttachments.Checked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to download annotations.
        /// </summary>
        public bool DownloadAnnotations
        {
            get { return chkDownloadAnnotations.Checked; }
            set { chkDownloadAnnotations.Checked = value; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the Click event of the show/hide API key button.
        /// </summary>
        private void BtnToggleApiKey_Click(object sender, EventArgs e)
        {
            // A PasswordChar of '\0' means the text is shown unmasked, so this branch masks it
            // again and shows the closed-eye image; the dialog starts masked.
            if (txtApiKey.PasswordChar == '\0')
            {
                txtApiKey.PasswordChar = '●';
                btnToggleApiKey.BackgroundImage = Properties.Resources.Eye_Closed;
            }
            else
            {
                txtApiKey.PasswordChar = '\0';
                btnToggleApiKey.BackgroundImage = Properties.Resources.Eye_Open;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the credential text boxes.
        /// </summary>
        private void TxtCredentials_TextChanged(object sender, EventArgs e)
        {
            UpdateValidateButtonState();
        }

        /// <summary>
        /// Updates the enabled state of the Validate button based on input.
        /// </summary>
        private void UpdateValidateButtonState()
        {
            // Whitespace-only input counts as empty, so "   " in either box keeps the button
            // disabled.
            bool hasUserId = !string.IsNullOrWhiteSpace(txtUserId.Text);
            bool hasApiKey = !string.IsNullOrWhiteSpace(txtApiKey.Text);
            btnValidate.Enabled = hasUserId && hasApiKey;
        }

        /// <summary>
        /// Handles the Click event of the validate button.
        /// </summary>
        private async void BtnValidate_Click(object sender, EventArgs e)
        {
            // Cancel any ongoing validation
            _validationCts?.Cancel();
            // A fresh source per click, so the token checked after the await belongs to this click
            // only.
            _validationCts = new CancellationTokenSource();

            // Validate input
            if (string.IsNullOrWhiteSpace(txtUserId.Text))
            {
                // This check and the next match the rule in UpdateValidateButtonState and return
                // before any control is disabled.
                MessageBox.Show(ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationUserIdRequired,
                    ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUserId.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtApiKey.Text))
            {
                MessageBox.Show(ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationApiKeyRequired,
                    ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtApiKey.Focus();
                return;
            }

            // Disable UI during validation
            btnValidate.Enabled = false;
            // Locking both boxes keeps the values sent to the check from changing while it runs.
            txtUserId.Enabled = false;
            txtApiKey.Enabled = false;
            lblStatus.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusValidating;
            lblStatus.ForeColor = System.Drawing.Color.Blue;

            // Trimmed values are sent, matching what UserId and ApiKey return, and any exception
            // from the client lands in the catch with its message shown.
            try
            {
                // Validate credentials
                var (isValid, errorMessage) = await ZoteroApiClient.ValidateCredentialsAsync(
                    txtUserId.Text.Trim(),
                    txtApiKey.Text.Trim(),
                    _validationCts.Token);

                // A cancelled check leaves the status text as it is; the return still runs the
                // finally block, which re-enables the inputs while no success has been recorded.
                if (_validationCts.Token.IsCancellationRequested)
                    return;

                if (isValid)
                {
                    _isCredentialsValidated = true;
                    lblStatus.Text = ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusSuccess;
                    lblStatus.ForeColor = System.Drawing.Color.Green;
                    // OK is enabled only here, and together with the locked inputs this keeps the
                    // accepted credentials equal to the ones that were checked.
                    btnOk.Enabled = true;
                    
                    // Keep the validate button disabled after successful validation
                    btnValidate.Enabled = false;
                }
                else
                {
                    // The resource format string receives the client's error message as its single
                    // format argument.
                    lblStatus.Text = string.Format(ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusError, errorMessage);
                    lblStatus.ForeColor = System.Drawing.Color.Red;
                    _isCredentialsValidated = false;
                    btnOk.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = string.Format(ZenlaNia.Resources.Strings.ZoteroImportDialog_StatusError, ex.Message);
                lblStatus.ForeColor = System.Drawing.Color.Red;
                _isCredentialsValidated = false;
                btnOk.Enabled = false;
            }
            finally
            {
                // Re-enable input fields only if validation failed
                // Keep everything disabled after successful validation
                if (!_isCredentialsValidated)
                {
                    // Reached on failure, exception or cancellation without a prior success, so
                    // the user can correct the input and try again.
                    btnValidate.Enabled = true;
                    txtUserId.Enabled = true;
                    txtApiKey.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the OK button.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Guards against a click arriving before a successful check; setting DialogResult to
            // None keeps the modal form open.
            if (!_isCredentialsValidated)
            {
                MessageBox.Show(ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationRequired,
                    ZenlaNia.Resources.Strings.ZoteroImportDialog_ValidationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }

            // btnOk has no DialogResult of its own, so setting the form's DialogResult here is
            // what closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the LinkClicked event of the help link.
        /// </summary>
        private void LinkHelpApiKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the key settings page with the system's default handler; if starting it
                // throws, the message is shown in a box instead of propagating.
                Process.Start("https://www.zotero.org/settings/keys");
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(ZenlaNia.Resources.Strings.ZoteroImportDialog_BrowserErrorMessage, ex.Message),
                    ZenlaNia.Resources.Strings.ZoteroImportDialog_BrowserErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not from a finalizer,
            // then lets the base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Creates and positions every control, wires the event handlers and sets the starting
        /// state: Validate and OK disabled, the key masked, both download options checked. Enter
        /// triggers OK and Escape triggers Cancel through AcceptButton and CancelButton, and Cancel
        /// closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            lblInfo = new Label();
            lblUserId = new Label();
            lblApiKey = new Label();
            txtUserId = new TextBox();
            txtApiKey = new TextBox();
            btnToggleApiKey = new Button();
            chkDownloadAttachments = new CheckBox();
            chkDownloadAnnotations = new CheckBox();
            linkHelpApiKey = new LinkLabel();
            btnValidate = new Button();
            lblStatusLabel = new Label();
            lblStatus = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblInfo
            // 
            lblInfo.Location = new Point(20, 20);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(460, 40);
            lblInfo.TabIndex = 0;
            lblInfo.Text = "Enter your Zotero credentials to import your library. You can find your User ID and create an API key at zotero.org/settings/keys";
            // 
            // lblUserId
            // 
            lblUserId.AutoSize = true;
            lblUserId.Location = new Point(20, 75);
            lblUserId.Name = "lblUserId";
            lblUserId.Size = new Size(46, 13);
            lblUserId.TabIndex = 1;
            lblUserId.Text = "User ID:";
            // 
            // lblApiKey
            // 
            lblApiKey.AutoSize = true;
            lblApiKey.Location = new Point(20, 105);
            lblApiKey.Name = "lblApiKey";
            lblApiKey.Size = new Size(48, 13);
            lblApiKey.TabIndex = 2;
            lblApiKey.Text = "API Key:";
            // 
            // txtUserId
            // 
            txtUserId.Location = new Point(120, 72);
            txtUserId.Name = "txtUserId";
            txtUserId.Size = new Size(360, 20);
            txtUserId.TabIndex = 3;
            txtUserId.TextChanged += TxtCredentials_TextChanged;
            // 
            // txtApiKey
            // 
            txtApiKey.Location = new Point(120, 102);
            txtApiKey.Name = "txtApiKey";
            txtApiKey.PasswordChar = '●';
            txtApiKey.Size = new Size(330, 20);
            txtApiKey.TabIndex = 4;
            txtApiKey.TextChanged += TxtCredentials_TextChanged;
            // 
            // btnToggleApiKey
            // 
            btnToggleApiKey.BackgroundImage = Properties.Resources.Eye_Closed;
            btnToggleApiKey.BackgroundImageLayout = ImageLayout.Center;
            btnToggleApiKey.Location = new Point(455, 100);
            btnToggleApiKey.Name = "btnToggleApiKey";
            btnToggleApiKey.Size = new Size(25, 23);
            btnToggleApiKey.TabIndex = 5;
            btnToggleApiKey.UseVisualStyleBackColor = true;
            btnToggleApiKey.Click += BtnToggleApiKey_Click;
            // 
            // chkDownloadAttachments
            // 
            chkDownloadAttachments.AutoSize = true;
            chkDownloadAttachments.Checked = true;
            chkDownloadAttachments.CheckState = CheckState.Checked;
            chkDownloadAttachments.Location = new Point(20, 235);
            chkDownloadAttachments.Name = "chkDownloadAttachments";
            chkDownloadAttachments.Size = new Size(158, 17);
            chkDownloadAttachments.TabIndex = 9;
            chkDownloadAttachments.Text = "Download attachments";
            chkDownloadAttachments.UseVisualStyleBackColor = true;
            // 
            // chkDownloadAnnotations
            // 
            chkDownloadAnnotations.AutoSize = true;
            chkDownloadAnnotations.Checked = true;
            chkDownloadAnnotations.CheckState = CheckState.Checked;
            chkDownloadAnnotations.Location = new Point(20, 260);
            chkDownloadAnnotations.Name = "chkDownloadAnnotations";
            chkDownloadAnnotations.Size = new Size(173, 17);
            chkDownloadAnnotations.TabIndex = 10;
            chkDownloadAnnotations.Text = "Import annotations";
            chkDownloadAnnotations.UseVisualStyleBackColor = true;
            // 
            // linkHelpApiKey
            // 
            linkHelpApiKey.AutoSize = true;
            linkHelpApiKey.Location = new Point(120, 125);
            linkHelpApiKey.Name = "linkHelpApiKey";
            linkHelpApiKey.Size = new Size(128, 13);
            linkHelpApiKey.TabIndex = 6;
            linkHelpApiKey.TabStop = true;
            linkHelpApiKey.Text = "How to get your API key";
            linkHelpApiKey.LinkClicked += LinkHelpApiKey_LinkClicked;
            // 
            // btnValidate
            // 
            btnValidate.Enabled = false;
            btnValidate.Location = new Point(20, 155);
            btnValidate.Name = "btnValidate";
            btnValidate.Size = new Size(200, 30);
            btnValidate.TabIndex = 7;
            btnValidate.Text = "Validate";
            btnValidate.UseVisualStyleBackColor = true;
            btnValidate.Click += BtnValidate_Click;
            // 
            // lblStatusLabel
            // 
            lblStatusLabel.AutoSize = true;
            lblStatusLabel.Location = new Point(20, 200);
            lblStatusLabel.Name = "lblStatusLabel";
            lblStatusLabel.Size = new Size(40, 13);
            lblStatusLabel.TabIndex = 8;
            lblStatusLabel.Text = "Status:";
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(70, 200);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(70, 13);
            lblStatus.TabIndex = 8;
            lblStatus.Text = "Not validated";
            // 
            // btnOk
            // 
            btnOk.Enabled = false;
            btnOk.Location = new Point(310, 305);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(80, 25);
            btnOk.TabIndex = 11;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += BtnOk_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(400, 305);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(80, 25);
            btnCancel.TabIndex = 12;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // ZoteroImportDialog
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(500, 365);
            Controls.Add(lblStatus);
            Controls.Add(lblStatusLabel);
            Controls.Add(btnValidate);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(linkHelpApiKey);
            Controls.Add(chkDownloadAnnotations);
            Controls.Add(chkDownloadAttachments);
            Controls.Add(btnToggleApiKey);
            Controls.Add(txtApiKey);
            Controls.Add(txtUserId);
            Controls.Add(lblApiKey);
            Controls.Add(lblUserId);
            Controls.Add(lblInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ZoteroImportDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import from Zotero";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
