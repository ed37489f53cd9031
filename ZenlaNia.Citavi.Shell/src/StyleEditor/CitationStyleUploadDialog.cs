/*
 * Shows a local citation style beside its online copy and uploads the local style to a back-office
 * web service. The constructor stores the style. OnLoad fills the local editors, loads the online
 * copy by the style's Id and fills the online editors. The upload handler raises the content
 * version above both copies, posts the style as XML, reloads the online copy, saves the local file
 * and refreshes both columns. While loading or uploading, _busy blocks closing and the settings
 * button, ShowWaitState hides the online editors behind a spinner, and
 * HighlightDifferencesBetweenLocalAndOnlineStyles colours every compared field pair whose texts
 * differ.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleUploadDialog : FormBase
    {
        #region Fields

        /// <summary>
        /// Local style passed to the constructor; the upload changes its ContentVersion, BuiltIn
        /// and ModifiedBy and writes it to its file.
        /// </summary>
        private CitationStyle _citationStyle;
        /// <summary>
        /// Copy fetched from the server by Id; stays null when LoadAsync returns null, which the
        /// upload treats as a first upload.
        /// </summary>
        private CitationStyle _citationStyleOnline;
        /// <summary>
        /// Set only while PopulateLocalFields writes into the editors; closeButton_Click ignores
        /// clicks while it is set.
        /// </summary>
        private bool _eventsSuspended;
        /// <summary>
        /// True while the initial load or an upload runs; closeButton_Click and
        /// citationStyleSettingsButton_Click return early while it is set.
        /// </summary>
        private bool _busy;
        private const string emptyMessage = "";

        #endregion

        #region Methods

        /// <summary>
        /// Async void so the form can await the online lookup; the local fields are filled first so
        /// they show while the server request runs.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Icon = Properties.Resources.CitaviProgramIcon;

            // Without the GarretraInternal flag the dialog is closed.
            if (!CommandLineArgs.GarretraInternal)
                Close();

            if (string.IsNullOrEmpty(_citationStyle.FileName))
                Close(); // citation style files dialog has to be opened

            if (_citationStyle.Dirty)
                Close(); // citation style has to be saved

            try
            {
                // Hides the online editors and disables the buttons until the finally block ends
                // the wait state.
                ShowWaitState(true, "Getting style infos…");

                _busy = true;

                PopulateLocalFields();

                // The online copy is looked up by the local style's Id, so both columns describe
                // the same style; a null result means no online copy was found.
                _citationStyleOnline = await CitationStyle.LoadAsync(_citationStyle.Id, System.Threading.CancellationToken.None);
                PopulateOnlineFields(_citationStyleOnline);
                
            }
            finally
            {
                // Runs even if loading throws, so the close and settings buttons are usable again
                // afterwards.
                _busy = false;
                ShowWaitState(false);
            }
        }

        /// <summary>
        /// Keeps the spinner on the upload button's row and horizontally centred in the online
        /// column. Example: panel width 373 and picture width 16 give 373 / 2 - 16 / 2 = 186 - 8 =
        /// 178 with integer division.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            waitPictureBox.Top = uploadButton.Top;
            waitPictureBox.Left = onlineStylePropertiesPanel.Width / 2 - waitPictureBox.Width / 2;
        }

        /// <summary>
        /// Also reached by the Enter key, since the form's AcceptButton is this button.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (_eventsSuspended)
                return;

            if (_busy)
                return;

            Close();
        }

        /// <summary>
        /// Closes this dialog and opens the owning style editor's settings dialog on its
        /// technical-information tab instead.
        /// </summary>
        private void citationStyleSettingsButton_Click(object sender, EventArgs e)
        {
            if (_busy)
                return;

            // Does nothing unless the dialog was opened by a StyleEditorForm.
            var styleEditorForm = DialogOwner as StyleEditorForm;

            if (styleEditorForm == null)
                return;

            // Hidden first so the settings dialog is not shown on top of this one; DialogResult OK
            // is set before the settings dialog runs.
            Hide();
            DialogResult = DialogResult.OK;
            styleEditorForm.ShowCitationStyleSettingDialog(CitationStyleSettingsDialogTab.TechnicalInformation);
            Close();
        }

        /// <summary>
        /// Gives every read-only editor the scheme's read-only colour, which also clears any yellow
        /// difference highlight until HighlightDifferencesBetweenLocalAndOnlineStyles runs again.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            internalNameEditor.BackColor = colorScheme.ReadOnly;
            internalNameOnlineEditor.BackColor = colorScheme.ReadOnly;

            contentVersionEditor.BackColor = colorScheme.ReadOnly;
            contentVersionOnlineEditor.BackColor = colorScheme.ReadOnly;

            basedOnStyleNameEditor.BackColor = colorScheme.ReadOnly;
            basedOnStyleNameOnlineEditor.BackColor = colorScheme.ReadOnly;

            abbreviationsEditor.BackColor = colorScheme.ReadOnly;
            abbreviationsOnlineEditor.BackColor = colorScheme.ReadOnly;

            keywordsEditor.BackColor = colorScheme.ReadOnly;
            keywordsOnlineEditor.BackColor = colorScheme.ReadOnly;

            idEditor.BackColor = colorScheme.ReadOnly;
            idOnlineEditor.BackColor = colorScheme.ReadOnly;

            createdByOnEditor.BackColor = colorScheme.ReadOnly;
            createdByOnOnlineEditor.BackColor = colorScheme.ReadOnly;

            modifiedByOnEditor.BackColor = colorScheme.ReadOnly;
            modifiedByOnOnlineEditor.BackColor = colorScheme.ReadOnly;

            savedSchemaVersionEditor.BackColor = colorScheme.ReadOnly;
            savedSchemaVersionOnlineEditor.BackColor = colorScheme.ReadOnly;

            lastSavedWithCitaviVersionEditor.BackColor = colorScheme.ReadOnly;
            lastSavedWithCitaviVersionOnlineEditor.BackColor = colorScheme.ReadOnly;

            // The current schema and program versions have no online counterpart, so only the
            // local editor is coloured.
            uptodateSchemaVersionEditor.BackColor = colorScheme.ReadOnly;

            currentCitaviVersionEditor.BackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Posts the local style and then re-reads the online copy. On any exception the content
        /// version is restored to its value before the upload, while the BuiltIn and ModifiedBy
        /// changes made below stay in place.
        /// </summary>
        private async void uploadButton_Click(object sender, EventArgs e)
        {
            // The token comes from the program's general settings; without one the upload stops
            // before anything is changed.
            var authentication = Program.Engine.Settings.General.AzureAuthenticationToken;
            if (string.IsNullOrEmpty(authentication))
            {
                MessageBox.Show("You have not entered an authentication token for Azure. \r\nPlease insert the token inside the Citavi main program under Tools > Options > GARRETRA Internal");
                return;
            }

            // The token goes into the query string; the trace logs only
            // GetLeftPart(UriPartial.Path), so the query string with the token is left out of
            // telemetry.
            var requestUri = new Uri($"{ConfigurationManager.AppSettings["BackOfficeUrl"]}/api/CitationStyle/Post?citaviVersion=1&auth={authentication}");
            Telemetry.TrackTrace("CitationStyle Upload", SeverityLevel.Verbose, ("requestUri", requestUri.GetLeftPart(UriPartial.Path)));

            // Remember content version before possible change
            var contentVersionBeforeUpload = _citationStyle.ContentVersion;
            // Without an online copy the local content version is kept as it is. Otherwise it
            // becomes one more than the larger of the two. Example: local 3 and online 5 give
            // Math.Max(3, 5) + 1 = 6, so the upload is newer than both.
            if (_citationStyleOnline != null)
            {
                var localContentVersion = _citationStyle.ContentVersion;
                var onlineContentVersion = _citationStyleOnline.ContentVersion;

                var newContentVersion = Math.Max(localContentVersion, onlineContentVersion) + 1;
                _citationStyle.ContentVersion = newContentVersion;
            }

            // The uploaded style is always marked built-in and credited to the current user name
            // before it is serialized.
            _citationStyle.BuiltIn = true;
            _citationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;

            using (var stream = new MemoryStream())
            {
                // Serializes into memory only; the style file itself is written only after the
                // server has been checked again.
                _citationStyle.Save(stream);
                // Rewinds to the start so StreamContent reads the whole document; left at the end,
                // the request body would be empty.
                stream.Position = 0;

                var message = new System.Net.Http.HttpRequestMessage();
                var content = new System.Net.Http.MultipartFormDataContent();
                var streamContent = new System.Net.Http.StreamContent(stream);
                streamContent.Headers.Add("Content-Type", "application/xml");
                // The file travels as a multipart form field named CitationStyle under the style's
                // own file name.
                content.Add(streamContent, "CitationStyle", _citationStyle.FileName);

                message.Method = System.Net.Http.HttpMethod.Post;
                message.Content = content;
                message.RequestUri = requestUri;
                
                using (var client = new System.Net.Http.HttpClient())
                {
                    try
                    {
                        // Set inside the try so the finally block always clears it, whether the
                        // request succeeds, fails or throws.
                        _busy = true;

                        ShowWaitState(true, "Uploading...");
                        
                        Telemetry.TrackTrace("CitationStyle Upload, START Client.SendAsync()", SeverityLevel.Verbose);
                        // The send is wrapped in AsyncHelper.RunSync, while the reload below is
                        // awaited.
                        var response = AsyncHelper.RunSync(() => client.SendAsync(message));
                        Telemetry.TrackTrace("CitationStyle Upload, END Client.SendAsync()", SeverityLevel.Verbose, ("response", response));

                        // A failed status is first shown with the server's reason phrase;
                        // EnsureSuccessStatusCode then throws, so the catch blocks log it and roll
                        // back the content version.
                        if (!response.IsSuccessStatusCode)
                        {
                            MessageBox.Show(this, $"The citation style could not be uploaded.\r\n\r\n{response.ReasonPhrase}", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            response.EnsureSuccessStatusCode();
                        }

                        // Re-reads the online copy so the right column shows what the server holds
                        // after the upload.
                        ShowWaitState(true, "Getting style infos...");

                        _citationStyleOnline = await CitationStyle.LoadAsync(_citationStyle.Id, System.Threading.CancellationToken.None);
                        // A null here means the server reported success but the style cannot be
                        // found by its Id; the local file is then left unsaved.
                        if (_citationStyleOnline == null)
                        {
                            MessageBox.Show(this, "The citation style could not be uploaded, although the server did not report any error.\r\nPlease try again or contact the administator.", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // Save citation style file after successful upload
                            _citationStyle.Save();

                            // Both columns are refreshed so the new content version and modifier
                            // appear and the highlights are recomputed.
                            PopulateLocalFields();
                            PopulateOnlineFields(_citationStyleOnline);
                        }
                    }
                    catch (AggregateException exception)
                    {
                        // The outer exception is logged with the style's name and Id, then each
                        // inner exception on its own.
                        Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected, ("Citation style name", _citationStyle.Name), ("Citation style id", _citationStyle.Id));
                        foreach (var innerException in exception.InnerExceptions)
                            Telemetry.TrackException(innerException, SeverityLevel.Error, ExceptionFlow.Expected);

                        // Restores the version captured before the bump, so the in-memory style
                        // keeps its old content version after the failure.
                        _citationStyle.ContentVersion = contentVersionBeforeUpload;
                    }
                    catch (Exception exception)
                    {
                        // Any other failure, including the one raised by EnsureSuccessStatusCode,
                        // is logged with the style's name and Id.
                        Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected, ("Citation style name", _citationStyle.Name), ("Citation style id", _citationStyle.Id));

                        _citationStyle.ContentVersion = contentVersionBeforeUpload;
                    }
                    finally
                    {
                        // Ends the wait state, which makes the online editors visible again and
                        // re-enables the buttons.
                        ShowWaitState(false);
                        _busy = false;
                    }
                }                
            }
        }

        /// <summary>
        /// Resets the right column to its empty state: no online style, spinner shown, every online
        /// editor blank and hidden, and the upload, settings and delete buttons disabled.
        /// </summary>
        private void InitializeOnlineFields()
        {
            _citationStyleOnline = null;

            waitPictureBox.Visible = true;

            // The online fields are hidden until data has been retrieved from online
            abbreviationsOnlineEditor.Visible = false;
            abbreviationsOnlineEditor.Text = string.Empty;

            basedOnStyleNameOnlineEditor.Visible = false;
            basedOnStyleNameOnlineEditor.Text = string.Empty;

            lastSavedWithCitaviVersionOnlineEditor.Visible = false;
            lastSavedWithCitaviVersionOnlineEditor.Text = string.Empty;

            contentVersionOnlineEditor.Visible = false;
            contentVersionOnlineEditor.Text = string.Empty;

            createdByOnOnlineEditor.Visible = false;
            createdByOnOnlineEditor.Text = string.Empty;

            idOnlineEditor.Visible = false;
            idOnlineEditor.Text = string.Empty;

            internalNameOnlineEditor.Visible = false;
            internalNameOnlineEditor.Text = string.Empty;

            keywordsOnlineEditor.Visible = false;
            keywordsOnlineEditor.Text = string.Empty;

            modifiedByOnOnlineEditor.Visible = false;
            modifiedByOnOnlineEditor.Text = string.Empty;

            savedSchemaVersionOnlineEditor.Visible = false;
            savedSchemaVersionOnlineEditor.Text = string.Empty;

            uploadButton.Enabled = false;
            citationStyleSettingsButton.Enabled = false;
            deleteButton.Enabled = false;
            deleteButton.Visible = false;
        }

        /// <summary>
        /// Copies every local property into the left column, including the two reference values
        /// (running program version and current schema version) that have no online counterpart.
        /// </summary>
        private void PopulateLocalFields()
        {

            // The previous flag value is kept and restored in finally, so a nested call does not
            // clear a flag set by its caller.
            var eventsSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;

                abbreviationsEditor.Text = _citationStyle.Abbreviations;
                basedOnStyleNameEditor.Text = _citationStyle.BasedOnStyleName;
                builtInCheckBox.Checked = _citationStyle.BuiltIn;
                lastSavedWithCitaviVersionEditor.Text = _citationStyle.CitaviVersion.ToString();
                currentCitaviVersionEditor.Text = Environment.InformationalVersion.ToString();
                contentVersionEditor.Text = _citationStyle.ContentVersion.ToString();
                // Creator and modifier are combined with their timestamps by
                // GetCreationOrModificationText.
                createdByOnEditor.Text = GetCreationOrModificationText(_citationStyle.CreatedBy, _citationStyle.CreatedOn);
                idEditor.Text = _citationStyle.Id.ToString();
                internalNameEditor.Text = _citationStyle.Name;
                keywordsEditor.Text = _citationStyle.Keywords;
                modifiedByOnEditor.Text = GetCreationOrModificationText(_citationStyle.ModifiedBy, _citationStyle.ModifiedOn);
                savedSchemaVersionEditor.Text = _citationStyle.SavedSchemaVersion.ToStringSafe();
                uptodateSchemaVersionEditor.Text = CitationStyle.SchemaVersion.ToStringSafe();
            }
            catch (Exception exception)
            {
                // Logged and then rethrown, so the caller still sees the failure.
                Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);
                throw;
            }
            finally
            {
                _eventsSuspended = eventsSuspended;
            }
        }

        /// <summary>
        /// Fills the right column when an online copy exists and then recomputes the highlights.
        /// With a null copy the online editors stay as the wait state left them, hidden, so no
        /// field is compared.
        /// </summary>
        private void PopulateOnlineFields(CitationStyle citationStyleOnline)
        {
            waitPictureBox.Visible = false;

            if (citationStyleOnline != null)
            {
                // The heading is reset from resources each time an online copy is shown.
                fileOnlineLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_fileOnlineLabel;
                abbreviationsOnlineEditor.Text = citationStyleOnline.Abbreviations;
                abbreviationsOnlineEditor.Visible = true;

                basedOnStyleNameOnlineEditor.Text = citationStyleOnline.BasedOnStyleName;
                basedOnStyleNameOnlineEditor.Visible = true;

                lastSavedWithCitaviVersionOnlineEditor.Text = citationStyleOnline.CitaviVersion.ToString();
                lastSavedWithCitaviVersionOnlineEditor.Visible = true;

                contentVersionOnlineEditor.Text = citationStyleOnline.ContentVersion.ToString();
                contentVersionOnlineEditor.Visible = true;

                createdByOnOnlineEditor.Text = GetCreationOrModificationText(citationStyleOnline.CreatedBy, citationStyleOnline.CreatedOn);
                createdByOnOnlineEditor.Visible = true;

                idOnlineEditor.Text = citationStyleOnline.Id.ToString();
                idOnlineEditor.Visible = true;

                internalNameOnlineEditor.Text = citationStyleOnline.Name;
                internalNameOnlineEditor.Visible = true;

                keywordsOnlineEditor.Text = citationStyleOnline.Keywords;
                keywordsOnlineEditor.Visible = true;

                modifiedByOnOnlineEditor.Text = GetCreationOrModificationText(citationStyleOnline.ModifiedBy, citationStyleOnline.ModifiedOn);
                modifiedByOnOnlineEditor.Visible = true;

                savedSchemaVersionOnlineEditor.Text = citationStyleOnline.SavedSchemaVersion.ToStringSafe();
                savedSchemaVersionOnlineEditor.Visible = true;

                uploadButton.Enabled = true;
            }
            else
            {
                // The upload stays available when no online copy exists, so a first upload can
                // create one.
                uploadButton.Enabled = true;
            }

            // Called after the Visible flags are set, because the comparison skips hidden online
            // editors.
            HighlightDifferencesBetweenLocalAndOnlineStyles();
        }

        /// <summary>
        /// Switches the right column between the spinner and the editors. A non-empty message
        /// replaces the status text; leaving the wait state clears it.
        /// </summary>
        private void ShowWaitState(bool wait, string message = "")
        {
            if (wait)
            {
                waitPictureBox.Visible = true;
                waitStatusLabel.Visible = true;

                if (!string.IsNullOrEmpty(message))
                    waitStatusLabel.Text = message;

                // All ten online editors are hidden so the spinner and status text are not covered
                // while data is loading.
                abbreviationsOnlineEditor.Visible = false;
                basedOnStyleNameOnlineEditor.Visible = false;
                lastSavedWithCitaviVersionOnlineEditor.Visible = false;
                contentVersionOnlineEditor.Visible = false;
                createdByOnOnlineEditor.Visible = false;
                idOnlineEditor.Visible = false;
                internalNameOnlineEditor.Visible = false;
                keywordsOnlineEditor.Visible = false;
                modifiedByOnOnlineEditor.Visible = false;
                savedSchemaVersionOnlineEditor.Visible = false;

                // Disabling the buttons here, along with _busy, keeps a second upload or the
                // settings dialog from starting while one runs.
                citationStyleSettingsButton.Enabled = false;
                uploadButton.Enabled = false;
                deleteButton.Enabled = false;
            }
            else
            {
                waitPictureBox.Visible = false;
                waitStatusLabel.Visible = false;
                waitStatusLabel.Text = string.Empty;

                // Shows the online editors whether or not an online copy was loaded; without one
                // they show the text left in them, which is empty unless earlier filled.
                abbreviationsOnlineEditor.Visible = true;
                basedOnStyleNameOnlineEditor.Visible = true;
                lastSavedWithCitaviVersionOnlineEditor.Visible = true;
                contentVersionOnlineEditor.Visible = true;
                createdByOnOnlineEditor.Visible = true;
                idOnlineEditor.Visible = true;
                internalNameOnlineEditor.Visible = true;
                keywordsOnlineEditor.Visible = true;
                modifiedByOnOnlineEditor.Visible = true;
                savedSchemaVersionOnlineEditor.Visible = true;

                citationStyleSettingsButton.Enabled = true;
                uploadButton.Enabled = true;
                // Only enabled here; the delete button's visibility is not changed.
                deleteButton.Enabled = true;
            }
        }

        /// <summary>
        /// Only the close button is localized through LocalizationSupport; every other caption is
        /// set directly from the StyleEditor resource strings.
        /// </summary>
        public override void Localize()
        {
            var culture = UICulture;

            LocalizationSupport.LocalizeControls(this, culture,
                closeButton
            );

            titleLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_titleLabel;
            fileLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_fileLabel;
            fileOnlineLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_fileOnlineLabel;
            builtInCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_builtInCheckBox;
            internalNameLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_internalNameLabel;
            contentVersionLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_contentVersionLabel;
            basedOnStyleNameLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_basedOnStyleNameLabel;
            abbreviationsLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_abbreviationsLabel;
            keywordsLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_keywordsLabel;
            citationStyleIdLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_citationStyleIdLabel;
            createdByOnLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_createdByOnLabel;
            modifiedByOnLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_modifiedByOnLabel;
            savedSchemaVersionLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_savedSchemaVersionLabel;
            lastSavedWithCitaviVersionLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_lastSavedWithCitaviVersionLabel;
            uptodateSchemaVersionLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_uptodateSchemaVersionLabel;
            currentCitaviVersionLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_currentCitaviVersionLabel;
            waitStatusLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_waitStatusLabel;
            citationStyleSettingsButton.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_citationStyleSettingsButton;
            uploadButton.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_uploadButton;
            deleteButton.Text = ZenlaNia.Resources.StyleEditor.CitationStyleUploadDialog_deleteButton;

            base.Localize();
        }
        /// <summary>
        /// Disposes the designer's component container when it exists, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

        #endregion

		#region Constructors

		/// <summary>
		/// Builds the controls before storing the style; OnLoad reads _citationStyle.FileName, so a
		/// null style would throw there.
		/// </summary>
		public CitationStyleUploadDialog(Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
        {
            InitializeComponent();
            _citationStyle = citationStyle;
        }

        #endregion

        #region Properties

        public CitationStyle CitationStyle => _citationStyle;

        /// <summary>
        /// Resolves to German only when a running engine's UI culture has the two-letter code "de",
        /// compared case-insensitively; at design time, without an engine, or for any other
        /// language it is English.
        /// </summary>
        private CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");

                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                {
                    return CultureInfo.GetCultureInfo("en");
                }
            }
        }

        #endregion



        #region Methods (Helpers)

        /// <summary>
        /// Joins a person and a time into one display string. Both give "person, yyyy-MM-dd HH:mm",
        /// only one gives that part alone, and neither gives Strings.NA.
        /// </summary>
        private string GetCreationOrModificationText(string byPerson, DateTime onDateTime)
        {
            // The stored time is converted to local time before formatting; a value equal to
            // DateTime.MinValue after conversion counts as no time.
            onDateTime = onDateTime.ToLocalTime();
            var onDateTimeformat = "yyyy-MM-dd HH:mm";

            var onDateTimeStr = (onDateTime == DateTime.MinValue) ? null : onDateTime.ToString(onDateTimeformat);

            if (string.IsNullOrEmpty(byPerson))
            {
                if (string.IsNullOrEmpty(onDateTimeStr))
                    return Strings.NA;

                return onDateTimeStr;
            }
            else
            {
                if (string.IsNullOrEmpty(onDateTimeStr))
                    return byPerson;
            }

            return byPerson + ", " + onDateTimeStr;
        }

        /// <summary>
        /// Colours each local editor and its online twin yellow when the online editor is visible
        /// and the two texts differ; otherwise both get the read-only colour. The check is
        /// case-sensitive and uses the current culture through string.Compare.
        /// </summary>
        private void HighlightDifferencesBetweenLocalAndOnlineStyles()
        {
            var color = KnownColors.HighlightYellow;
            var difference = false;

            // Hidden online fields are not compared with their local counterparts
            difference = abbreviationsOnlineEditor.Visible && string.Compare(abbreviationsEditor.Text, abbreviationsOnlineEditor.Text) != 0;
            abbreviationsEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            // The online twin copies the local colour, so both sides of a pair always look the
            // same.
            abbreviationsOnlineEditor.BackColor = abbreviationsEditor.BackColor;

            difference = basedOnStyleNameOnlineEditor.Visible && string.Compare(basedOnStyleNameEditor.Text, basedOnStyleNameOnlineEditor.Text) != 0;
            basedOnStyleNameEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            basedOnStyleNameOnlineEditor.BackColor = basedOnStyleNameEditor.BackColor;

            difference = lastSavedWithCitaviVersionOnlineEditor.Visible && string.Compare(lastSavedWithCitaviVersionEditor.Text, lastSavedWithCitaviVersionOnlineEditor.Text) != 0;
            lastSavedWithCitaviVersionEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            lastSavedWithCitaviVersionOnlineEditor.BackColor = lastSavedWithCitaviVersionEditor.BackColor;

            // Content versions are compared as text, so local "6" against online "5" is
            // highlighted.
            difference = contentVersionOnlineEditor.Visible && string.Compare(contentVersionEditor.Text, contentVersionOnlineEditor.Text) != 0;
            contentVersionEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            contentVersionOnlineEditor.BackColor = contentVersionEditor.BackColor;

            difference = createdByOnOnlineEditor.Visible && string.Compare(createdByOnEditor.Text, createdByOnOnlineEditor.Text) != 0;
            createdByOnEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            createdByOnOnlineEditor.BackColor = createdByOnEditor.BackColor;

            difference = idOnlineEditor.Visible && string.Compare(idEditor.Text, idOnlineEditor.Text) != 0;
            idEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            idOnlineEditor.BackColor = idEditor.BackColor;

            difference = internalNameOnlineEditor.Visible && string.Compare(internalNameEditor.Text, internalNameOnlineEditor.Text) != 0;
            internalNameEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            internalNameOnlineEditor.BackColor = internalNameEditor.BackColor;

            difference = keywordsOnlineEditor.Visible && string.Compare(keywordsEditor.Text, keywordsOnlineEditor.Text) != 0;
            keywordsEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            keywordsOnlineEditor.BackColor = keywordsEditor.BackColor;

            difference = modifiedByOnOnlineEditor.Visible && string.Compare(modifiedByOnEditor.Text, modifiedByOnOnlineEditor.Text) != 0;
            modifiedByOnEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            modifiedByOnOnlineEditor.BackColor = modifiedByOnEditor.BackColor;

            // The last compared pair; the schema and program version rows of the local column have
            // no online twin and are never highlighted.
            difference = savedSchemaVersionOnlineEditor.Visible && string.Compare(savedSchemaVersionEditor.Text, savedSchemaVersionOnlineEditor.Text) != 0;
            savedSchemaVersionEditor.BackColor = difference ? color : ColorScheme.ReadOnly;
            savedSchemaVersionOnlineEditor.BackColor = savedSchemaVersionEditor.BackColor;
        }

        #endregion
    }
}
