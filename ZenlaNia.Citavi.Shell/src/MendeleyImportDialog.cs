/*
 * Collects Mendeley API client credentials and runs an OAuth authorization-code flow. The
 * authorize handler opens the browser at the authorization URL, a local HttpListener waits up to
 * two minutes for the redirect, the returned code is exchanged for tokens, and the access token is
 * validated. Success stores the tokens, sets the authorized flag and enables OK, and OK refuses to
 * close the dialog until that flag is set. One CancellationTokenSource, created in the
 * constructor, is shared by every await in the flow and is cancelled by the Cancel button and when
 * the form closes. Callers read the credentials, tokens and download options through the
 * properties after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class MendeleyImportDialog : ProjectShellForm
    {
        #region Fields
        /// <summary>
        /// Assigned from the token exchange response before validation runs, so it can hold a value
        /// even when validation then fails; exposed through AccessToken.
        /// </summary>
        private string _accessToken;
        private string _refreshToken;
        /// <summary>
        /// Becomes true only after token validation succeeds; it gates BtnOk_Click and decides in
        /// the finally block of BtnAuthorize_Click whether the inputs are unlocked again.
        /// </summary>
        private bool _isOAuthAuthorized;
        /// <summary>
        /// Passed to the listener wait, the token exchange and the validation; cancelled by
        /// BtnCancel_Click and OnFormClosing, and disposed by the latter.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region Constructor
        public MendeleyImportDialog(ProjectShell projectShell)
            : base(projectShell)
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the controls it writes to exist only from
            // then on.
            LocalizeUI();
            _isOAuthAuthorized = false;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Replaces the designer's fixed English texts with resource strings, including the initial
        /// not-authorized status text.
        /// </summary>
        private void LocalizeUI()
        {
            Text = Resources.Strings.MendeleyImportDialog_Title;
            lblInfo.Text = Resources.Strings.MendeleyImportDialog_InfoText;
            lblClientId.Text = Resources.Strings.MendeleyImportDialog_ClientIdLabel;
            lblClientSecret.Text = Resources.Strings.MendeleyImportDialog_ClientSecretLabel;
            btnAuthorize.Text = Resources.Strings.MendeleyImportDialog_AuthorizeButton;
            lblStatusLabel.Text = Resources.Strings.MendeleyImportDialog_StatusLabel;
            lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusNotAuthorized;
            chkDownloadAttachments.Text = Resources.Strings.MendeleyImportDialog_DownloadAttachments;
            chkDownloadAnnotations.Text = Resources.Strings.MendeleyImportDialog_ImportAnnotations;
            linkHelpCredentials.Text = Resources.Strings.MendeleyImportDialog_HelpLink;
        }
        #endregion

        #region Properties
        /// <summary>Gets the Mendeley API Client ID</summary>
        public string ClientId => txtClientId.Text.Trim();

        /// <summary>Gets the Mendeley API Client Secret</summary>
        public string ClientSecret => txtClientSecret.Text.Trim();

        /// <summary>Gets the OAuth Access Token (available after authorization)</summary>
        public string AccessToken => _accessToken;

        /// <summary>Gets the OAuth Refresh Token (available after authorization)</summary>
        public string RefreshToken => _refreshToken;

        /// <summary>Gets or sets whether to download file attachments</summary>
        public bool DownloadAttachments
        {
            // Reads and writes the checkbox directly, so the value is whatever the control shows;
            // the designer starts it checked.
            get => chkDownloadAttachments.Checked;
            set => chkDownloadAttachments.Checked = value;
        }

        /// <summary>Gets or sets whether to download annotations</summary>
        public bool DownloadAnnotations
        {
            get => chkDownloadAnnotations.Checked;
            set => chkDownloadAnnotations.Checked = value;
        }
        #endregion

        #region Authorization
        /// <summary>
        /// Runs the whole flow on the UI thread: check inputs, lock them, open the browser, wait
        /// for the callback, exchange the code, validate the token. As an async event handler it
        /// catches every failure itself: cancellation shows a gray status, any other exception a
        /// message box and a red status.
        /// </summary>
        private async void BtnAuthorize_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed the same way as the ClientId property, so surrounding whitespace never
                // reaches the API calls.
                var clientId = txtClientId.Text.Trim();
                var clientSecret = txtClientSecret.Text.Trim();

                // Empty after trimming: warn, focus the field and return; _isOAuthAuthorized is
                // still false, so the finally block leaves the inputs enabled.
                if (string.IsNullOrEmpty(clientId))
                {
                    MessageBox.Show(Resources.Strings.MendeleyImportDialog_ClientIdRequiredMessage, Resources.Strings.MendeleyImportDialog_ClientIdRequiredTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtClientId.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(clientSecret))
                {
                    MessageBox.Show(Resources.Strings.MendeleyImportDialog_ClientSecretRequiredMessage, Resources.Strings.MendeleyImportDialog_ClientSecretRequiredTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtClientSecret.Focus();
                    return;
                }

                // Locks the inputs so the credentials cannot change while the flow runs; the
                // finally block unlocks them unless authorization succeeded.
                btnAuthorize.Enabled = false;
                txtClientId.Enabled = false;
                txtClientSecret.Enabled = false;
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusOpeningBrowser;
                lblStatus.ForeColor = Color.Black;
                // Pumps pending messages so the new status text is painted before the browser is
                // started.
                Application.DoEvents();

                // Generate random state for CSRF protection
                var state = Guid.NewGuid().ToString("N");

                // Open browser for authorization
                var authUrl = MendeleyApiClient.GetAuthorizationUrl(clientId, state);
                // The state passed to GetAuthorizationUrl above is the value
                // WaitForAuthorizationCodeAsync later compares against the state parameter of the
                // callback.
                System.Diagnostics.Process.Start(authUrl);

                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusWaitingAuthorization;
                Application.DoEvents();

                // Wait for callback
                var authorizationCode = await WaitForAuthorizationCodeAsync(state, _cancellationTokenSource.Token);

                // Reached only when the listener returned a code; every failed wait throws
                // instead.
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusExchangingToken;
                Application.DoEvents();

                // Exchange code for token
                var oauthResponse = await MendeleyApiClient.ExchangeCodeForTokenAsync(
                    authorizationCode,
                    clientId,
                    clientSecret,
                    _cancellationTokenSource.Token);

                // Stored before validation; if validation fails, the fields keep these values
                // while the authorized flag stays false.
                _accessToken = oauthResponse.AccessToken;
                _refreshToken = oauthResponse.RefreshToken;

                // Validate token
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusValidatingToken;
                Application.DoEvents();

                // On failure the returned error text is formatted into an exception so the general
                // catch below shows it like any other error.
                var (isValid, errorMessage) = await MendeleyApiClient.ValidateTokenAsync(_accessToken, _cancellationTokenSource.Token);
                if (!isValid)
                {
                    throw new Exception(string.Format(Resources.Strings.MendeleyImportDialog_TokenValidationFailedFormat, errorMessage));
                }

                // Set before the UI updates so the finally block leaves the inputs and the
                // authorize button disabled after success.
                _isOAuthAuthorized = true;
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusAuthorizedSuccessfully;
                lblStatus.ForeColor = Color.Green;
                btnOk.Enabled = true;
                btnAuthorize.Enabled = false;

                MessageBox.Show(Resources.Strings.MendeleyImportDialog_AuthorizationSuccessMessage, Resources.Strings.MendeleyImportDialog_AuthorizationSuccessTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (OperationCanceledException)
            {
                // Raised when the shared token is cancelled during any await, or when the user
                // denied access in the browser; shown only as a gray status, without a message
                // box.
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusCancelled;
                lblStatus.ForeColor = Color.Gray;
            }
            catch (Exception ex)
            {
                // Covers a port that cannot be bound, the two-minute timeout, a state mismatch,
                // OAuth errors, a missing code, and exchange or validation failures.
                MessageBox.Show(ex.Message, Resources.Strings.MendeleyImportDialog_ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblStatus.Text = Resources.Strings.MendeleyImportDialog_StatusFailed;
                lblStatus.ForeColor = Color.Red;
            }
            finally
            {
                // Unlocks only when the flow did not succeed, so the user can correct the
                // credentials and retry; after success everything stays locked.
                if (!_isOAuthAuthorized)
                {
                    btnAuthorize.Enabled = true;
                    txtClientId.Enabled = true;
                    txtClientSecret.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Also runs when Enter triggers btnOk as the AcceptButton.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (!_isOAuthAuthorized)
            {
                MessageBox.Show(Resources.Strings.MendeleyImportDialog_AuthorizationRequiredMessage, Resources.Strings.MendeleyImportDialog_AuthorizationRequiredTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Assigning None keeps the form open, so the dialog can only close with OK after
                // successful authorization.
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel any ongoing authorization
            _cancellationTokenSource?.Cancel();
            // btnCancel also carries DialogResult.Cancel from the designer; the explicit
            // assignment closes the form with Cancel either way.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every close, whichever button or path closes the form; cancelling completes the
        /// pending listener wait, whose finally block then stops the listener.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel authorization if form is closing
            _cancellationTokenSource?.Cancel();
            // Disposed after Cancel so that registered callbacks run before the source is
            // released.
            _cancellationTokenSource?.Dispose();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// A PasswordChar of '\0' means no masking; each click swaps between masked and plain text,
        /// and the eye image follows. The designer starts the box masked, with the closed-eye
        /// image.
        /// </summary>
        private void BtnToggleSecret_Click(object sender, EventArgs e)
        {
            if (txtClientSecret.PasswordChar == '\0')
            {
                txtClientSecret.PasswordChar = '●';
                btnToggleSecret.BackgroundImage = Properties.Resources.Eye_Closed;
            }
            else
            {
                txtClientSecret.PasswordChar = '\0';
                btnToggleSecret.BackgroundImage = Properties.Resources.Eye_Open;
            }
        }

        /// <summary>
        /// Shared by both credential text boxes.
        /// </summary>
        private void TxtCredentials_TextChanged(object sender, EventArgs e)
        {
            UpdateAuthorizeButtonState();
        }

        private void UpdateAuthorizeButtonState()
        {
            // Whitespace-only input counts as empty, matching the trimmed checks in
            // BtnAuthorize_Click.
            var hasClientId = !string.IsNullOrWhiteSpace(txtClientId.Text);
            var hasClientSecret = !string.IsNullOrWhiteSpace(txtClientSecret.Text);
            btnAuthorize.Enabled = hasClientId && hasClientSecret;
        }

        private void LinkHelpCredentials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Errors starting the browser are shown in a message box instead of escaping the event
            // handler.
            try
            {
                System.Diagnostics.Process.Start("https://dev.mendeley.com/myapps.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.Strings.MendeleyImportDialog_BrowserErrorMessage, ex.Message), Resources.Strings.MendeleyImportDialog_BrowserErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs a one-shot local HTTP server on the callback path and returns the code from the
        /// first request. It throws on cancellation, after two minutes without a request, on a
        /// state mismatch, on an OAuth error or when no code arrives; each failure after a request
        /// first sends an HTML page, so the browser shows the outcome.
        /// </summary>
        private async Task<string> WaitForAuthorizationCodeAsync(string expectedState, CancellationToken cancellationToken)
        {
            using (var listener = new HttpListener())
            {
                // HttpListener requires prefixes to end with '/'; only requests under this path
                // are accepted.
                listener.Prefixes.Add("http://localhost:8080/callback/");

                try
                {
                    // Start throws HttpListenerException when the prefix cannot be bound, for
                    // example when another process holds the port; it is rethrown with a localized
                    // message.
                    listener.Start();
                }
                catch (HttpListenerException ex)
                {
                    throw new Exception(Resources.Strings.MendeleyImportDialog_HttpServerPortInUse, ex);
                }

                try
                {
                    // Use Task.WhenAny to handle both listener callback and cancellation
                    var contextTask = listener.GetContextAsync();
                    // Completes when the token is cancelled, so Task.WhenAny can stop waiting even
                    // though GetContextAsync takes no token.
                    var cancellationTcs = new TaskCompletionSource<bool>();

                    // The registration is disposed once the wait ends, so the callback does not
                    // outlive this call.
                    using (cancellationToken.Register(() => cancellationTcs.TrySetResult(true)))
                    {
                        // Wait for either a callback or cancellation
                        var timeoutTask = Task.Delay(TimeSpan.FromMinutes(2), cancellationToken);
                        // Whichever of the three tasks finishes first decides the branch taken
                        // below.
                        var completedTask = await Task.WhenAny(contextTask, timeoutTask, cancellationTcs.Task);

                        // Checked before the timeout test because cancelling the token also
                        // completes timeoutTask as cancelled, which would otherwise be reported as
                        // a timeout.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            throw new OperationCanceledException(Resources.Strings.MendeleyImportDialog_AuthorizationCancelledByUser, cancellationToken);
                        }

                        // The two-minute delay ran out before any request arrived.
                        if (completedTask == timeoutTask)
                        {
                            throw new TimeoutException(Resources.Strings.MendeleyImportDialog_AuthorizationTimeout);
                        }
                    }

                    // Reached only when contextTask finished first, so this await returns at once;
                    // a listener fault is rethrown here.
                    var context = await contextTask;
                    var request = context.Request;
                    var response = context.Response;

                    // Get authorization code and state
                    var code = request.QueryString["code"];
                    // Each QueryString lookup returns null when the parameter is absent.
                    var state = request.QueryString["state"];
                    var error = request.QueryString["error"];
                    var errorDescription = request.QueryString["error_description"];

                    // Verify state for CSRF protection
                    if (state != expectedState)
                    {
                        // A null or different state, for example from a request without a query
                        // string, fails here before the error or the code is looked at.
                        SendHtmlResponse(response, "<html><body style='font-family: Arial; padding: 40px;'><h2 style='color: #d32f2f;'>Security Error</h2><p>State parameter mismatch. This may indicate a security issue.</p><p>Please close this window and try again.</p></body></html>");
                        throw new Exception("State parameter mismatch. Possible CSRF attack.");
                    }

                    // Check for error
                    if (!string.IsNullOrEmpty(error))
                    {
                        // Example: error "invalid_request" with description "bad scope" gives
                        // "invalid_request: bad scope"; without a description only
                        // "invalid_request" is used.
                        var errorMsg = string.IsNullOrEmpty(errorDescription) ? error : $"{error}: {errorDescription}";
                        // HtmlEncode keeps the provider's text from being read as markup in the
                        // page.
                        SendHtmlResponse(response, $"<html><body style='font-family: Arial; padding: 40px;'><h2 style='color: #d32f2f;'>Authorization Failed</h2><p>{System.Web.HttpUtility.HtmlEncode(errorMsg)}</p><p>Please close this window and try again.</p></body></html>");

                        // A refusal in the browser is treated like a cancel, so the handler shows
                        // the cancelled status instead of an error box.
                        if (error == "access_denied")
                        {
                            throw new OperationCanceledException(Resources.Strings.MendeleyImportDialog_UserDeniedAuthorization);
                        }

                        throw new Exception(string.Format(Resources.Strings.MendeleyImportDialog_OAuthErrorFormat, errorMsg));
                    }

                    // A code made only of whitespace counts as missing.
                    if (string.IsNullOrWhiteSpace(code))
                    {
                        SendHtmlResponse(response, "<html><body style='font-family: Arial; padding: 40px;'><h2 style='color: #d32f2f;'>Error</h2><p>No authorization code received from Mendeley.</p><p>Please close this window and try again.</p></body></html>");
                        throw new Exception("No authorization code received from Mendeley.");
                    }

                    // Send success response
                    var successHtml = "<html><body style='font-family: Arial; padding: 40px; text-align: center;'>" +
                                     "<h2 style='color: #4caf50;'>✓ Authorization Successful!</h2>" +
                                     "<p>You have successfully authorized Citavi to access your Mendeley library.</p>" +
                                     "<p><strong>You can now close this window and return to Citavi.</strong></p>" +
                                     "</body></html>";
                    SendHtmlResponse(response, successHtml);

                    // The finally block below stops the listener after the success page has been
                    // written.
                    return code;
                }
                finally
                {
                    // Stops the listener on every exit path; the using block then disposes it.
                    listener.Stop();
                }
            }
        }

        /// <summary>
        /// Writes a status-200 UTF-8 HTML page and closes the output stream, which ends the
        /// response; any error is ignored so a failed write never replaces the outcome the caller
        /// reports.
        /// </summary>
        private void SendHtmlResponse(HttpListenerResponse response, string html)
        {
            try
            {
                var buffer = Encoding.UTF8.GetBytes(html);
                response.ContentType = "text/html; charset=utf-8";
                // Length is counted in bytes, not characters; the ✓ in the success page takes
                // three UTF-8 bytes.
                response.ContentLength64 = buffer.Length;
                response.StatusCode = 200;

                response.OutputStream.Write(buffer, 0, buffer.Length);
                response.OutputStream.Close();
            }
            catch
            {
                // Ignore errors when sending response
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private Label lblInfo;
        private Label lblClientId;
        private TextBox txtClientId;
        private Label lblClientSecret;
        private TextBox txtClientSecret;
        private Button btnToggleSecret;
        private Button btnAuthorize;
        private Label lblStatusLabel;
        private Label lblStatus;
        private CheckBox chkDownloadAttachments;
        private CheckBox chkDownloadAnnotations;
        private LinkLabel linkHelpCredentials;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size dialog: btnAuthorize and btnOk start disabled, both checkboxes
        /// start checked and the secret starts masked. LocalizeUI replaces most of the texts set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblClientId = new Label();
            this.txtClientId = new TextBox();
            this.lblClientSecret = new Label();
            this.txtClientSecret = new TextBox();
            this.btnToggleSecret = new Button();
            this.btnAuthorize = new Button();
            this.lblStatus = new Label();
            this.lblStatusLabel = new Label();
            this.chkDownloadAttachments = new CheckBox();
            this.chkDownloadAnnotations = new CheckBox();
            this.linkHelpCredentials = new LinkLabel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblInfo
            //
            this.lblInfo.Location = new Point(20, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(460, 40);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "To import from Mendeley, enter your API credentials and authorize Citavi to access your Mendeley library.";
            //
            // lblClientId
            //
            this.lblClientId.AutoSize = true;
            this.lblClientId.Location = new Point(20, 75);
            this.lblClientId.Name = "lblClientId";
            this.lblClientId.Size = new Size(50, 13);
            this.lblClientId.TabIndex = 1;
            this.lblClientId.Text = "Client ID:";
            //
            // txtClientId
            //
            this.txtClientId.Location = new Point(120, 72);
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new Size(360, 20);
            this.txtClientId.TabIndex = 2;
            this.txtClientId.TextChanged += new EventHandler(this.TxtCredentials_TextChanged);
            //
            // lblClientSecret
            //
            this.lblClientSecret.AutoSize = true;
            this.lblClientSecret.Location = new Point(20, 105);
            this.lblClientSecret.Name = "lblClientSecret";
            this.lblClientSecret.Size = new Size(70, 13);
            this.lblClientSecret.TabIndex = 3;
            this.lblClientSecret.Text = "Client Secret:";
            //
            // txtClientSecret
            //
            this.txtClientSecret.Location = new Point(120, 102);
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.PasswordChar = '●';
            this.txtClientSecret.Size = new Size(330, 20);
            this.txtClientSecret.TabIndex = 4;
            this.txtClientSecret.TextChanged += new EventHandler(this.TxtCredentials_TextChanged);
            //
            // btnToggleSecret
            //
            this.btnToggleSecret.BackgroundImage = Properties.Resources.Eye_Closed;
            this.btnToggleSecret.BackgroundImageLayout = ImageLayout.Center;
            this.btnToggleSecret.Location = new Point(455, 100);
            this.btnToggleSecret.Name = "btnToggleSecret";
            this.btnToggleSecret.Size = new Size(25, 23);
            this.btnToggleSecret.TabIndex = 5;
            this.btnToggleSecret.UseVisualStyleBackColor = true;
            this.btnToggleSecret.Click += new EventHandler(this.BtnToggleSecret_Click);
            //
            // btnAuthorize
            //
            this.btnAuthorize.Enabled = false;
            this.btnAuthorize.Location = new Point(20, 155);
            this.btnAuthorize.Name = "btnAuthorize";
            this.btnAuthorize.Size = new Size(200, 30);
            this.btnAuthorize.TabIndex = 6;
            this.btnAuthorize.Text = "Authorize with Mendeley";
            this.btnAuthorize.UseVisualStyleBackColor = true;
            this.btnAuthorize.Click += new EventHandler(this.BtnAuthorize_Click);
            //
            // linkHelpCredentials
            //
            this.linkHelpCredentials.AutoSize = true;
            this.linkHelpCredentials.Location = new Point(120, 125);
            this.linkHelpCredentials.Name = "linkHelpCredentials";
            this.linkHelpCredentials.Size = new Size(150, 13);
            this.linkHelpCredentials.TabIndex = 7;
            this.linkHelpCredentials.TabStop = true;
            this.linkHelpCredentials.Text = "How to get your credentials";
            this.linkHelpCredentials.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkHelpCredentials_LinkClicked);
            //
            // lblStatusLabel
            //
            this.lblStatusLabel.AutoSize = true;
            this.lblStatusLabel.Location = new Point(20, 200);
            this.lblStatusLabel.Name = "lblStatusLabel";
            this.lblStatusLabel.Size = new Size(40, 13);
            this.lblStatusLabel.TabIndex = 7;
            this.lblStatusLabel.Text = "Status:";
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(70, 200);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(80, 13);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.Text = "Not authorized";
            //
            // chkDownloadAttachments
            //
            this.chkDownloadAttachments.AutoSize = true;
            this.chkDownloadAttachments.Checked = true;
            this.chkDownloadAttachments.CheckState = CheckState.Checked;
            this.chkDownloadAttachments.Location = new Point(20, 235);
            this.chkDownloadAttachments.Name = "chkDownloadAttachments";
            this.chkDownloadAttachments.Size = new Size(158, 17);
            this.chkDownloadAttachments.TabIndex = 9;
            this.chkDownloadAttachments.Text = "Download attachments";
            this.chkDownloadAttachments.UseVisualStyleBackColor = true;
            //
            // chkDownloadAnnotations
            //
            this.chkDownloadAnnotations.AutoSize = true;
            this.chkDownloadAnnotations.Checked = true;
            this.chkDownloadAnnotations.CheckState = CheckState.Checked;
            this.chkDownloadAnnotations.Location = new Point(20, 260);
            this.chkDownloadAnnotations.Name = "chkDownloadAnnotations";
            this.chkDownloadAnnotations.Size = new Size(173, 17);
            this.chkDownloadAnnotations.TabIndex = 10;
            this.chkDownloadAnnotations.Text = "Import annotations";
            this.chkDownloadAnnotations.UseVisualStyleBackColor = true;
            //
            // btnOk
            //
            this.btnOk.Enabled = false;
            this.btnOk.Location = new Point(310, 305);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 25);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(400, 305);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            //
            // MendeleyImportDialog
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(500, 365);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkDownloadAnnotations);
            this.Controls.Add(this.chkDownloadAttachments);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblStatusLabel);
            this.Controls.Add(this.linkHelpCredentials);
            this.Controls.Add(this.btnAuthorize);
            this.Controls.Add(this.btnToggleSecret);
            this.Controls.Add(this.txtClientSecret);
            this.Controls.Add(this.lblClientSecret);
            this.Controls.Add(this.txtClientId);
            this.Controls.Add(this.lblClientId);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MendeleyImportDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import from Mendeley";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
