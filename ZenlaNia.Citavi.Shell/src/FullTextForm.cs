/*
 * Shows the full text stored for one location, lets the user re-extract or edit it, and writes it
 * back. LoadAsync first hides or disables controls according to permissions and project type, then
 * fetches the extraction (cloud download or SQLite load) behind a progress dialog. The extract and
 * edit handlers set two flags, and saveButton_Click uses them to decide whether anything is
 * written and what result is recorded. The outcome is exposed through Result and the form's
 * DialogResult.
 */
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Azure;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class FullTextForm : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// Holds the last loaded or extracted record. Its Text is emptied once copied into
        /// fullTextEditor, so from then on the editor is the only holder of the text, while Result,
        /// Info and Error are still read by UpdateGui, the copy link and Save.
        /// </summary>
        FullTextExtraction _fullTextExtraction;
        Location _location;
        /// <summary>
        /// Set only by a new extraction; together with _userInputChanged it decides whether Save
        /// writes anything.
        /// </summary>
        bool _extracted;
        bool _userInputChanged;

        #endregion

        #region Loading

        protected async override Task LoadAsync()
        {
            // Without ReadWrite permission the form becomes view-only: no saving, no editing, no
            // extraction.
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            //Read-Only Mode
            if (!write)
            {
                saveButton.Enabled = false;
                saveButton.Visible = false;
                fullTextEditor.Enabled = false;
                extractButton.Visible = false;
                extractButton.Enabled = false;
            }
            // For DesktopCloud projects extraction is hidden even when write access exists.
            if (Project.ProjectType == ProjectType.DesktopCloud)
            {
                extractButton.Visible = false; //Extraction not possible in Citavi Share.
                extractButton.Enabled = false;
            }
            // Cancellation closes the form silently; web API and web job errors are shown in a
            // dialog before closing. Any other exception is not caught here. base.LoadAsync still
            // runs after a caught error.
            try
            {
                await LoadFullTextExtraction();
            }
            catch (OperationCanceledException)
            {
                Close();
            }
            catch (CitaviWebApiException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
                Close();
            }
            catch (CitaviWebJobException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
                Close();
            }

            await base.LoadAsync();
        }

        async Task LoadFullTextExtraction()
        {
            // Only DesktopCloud and DesktopSQLite projects fetch an extraction here.
            switch (Project.ProjectType)
            {
                case ProjectType.DesktopCloud:
                    _fullTextExtraction = await GenericProgressDialog.RunTask(this, _location.DownloadFullTextExtractionAsync);
                    break;
                case ProjectType.DesktopSQLite:
                    _fullTextExtraction = await GenericProgressDialog.RunTask(this, _location.LoadFullTextExtractionAsync);
                    break;
            }

            resultEditor.Text = ResourceHelper.GetEnumName(_fullTextExtraction.Result);
            fullTextEditor.Text = _fullTextExtraction.Text;

            // When the stored text begins with this message, the form is locked just like
            // read-only mode, so that text can be neither replaced nor saved.
            if (_fullTextExtraction.Text.StartsWith("Please contact your system administrator"))
            {
                extractButton.Visible = false;
                extractButton.Enabled = false;
                saveButton.Enabled = false;
                saveButton.Visible = false;
                fullTextEditor.Enabled = false;
            }

            // The text now lives in the editor; Save reads it from fullTextEditor, not from this
            // record.
            _fullTextExtraction.Text = string.Empty;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Construct our instance.
        /// </summary>
        /// <param name="location"> </param>
        /// <param name="projectShell"></param>
        public FullTextForm(Location location, ProjectShell projectShell) : base(projectShell)
        {
            InitializeComponent();
            _location = location;
        }

        #endregion

        protected override bool IsLoadedAsynchronously
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the extraction result
        /// </summary>
        public FullTextExtractionResult Result { get; private set; }

        #region Methods

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                                                 titleLabel,
                                                 resultLabel,
                                                 extractButton,
                                                 fullTextLabel,
                                                 cancelledButton,
                                                 saveButton
                                                 );


            // Same permission test as LoadAsync; in read-only mode the cancel button is relabelled
            // as a close button.
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            //Read-Only Mode
            if (!write)
            {
                cancelledButton.Text = ControlTexts.CloseButton;
            }
            base.Localize();
        }

        protected override void UpdateGui()
        {
            // The copy link appears only once a record is present and it carries either an Error
            // or a non-empty Info.
            copyErrorLabel.Visible = _fullTextExtraction != null && (_fullTextExtraction.Error != null || !string.IsNullOrEmpty(_fullTextExtraction.Info));

            base.UpdateGui();
        }

        #endregion

        #region Events

        private void copyErrorLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Error takes precedence, and its stack trace is copied rather than its message;
            // otherwise Info is copied.
            string copyText = _fullTextExtraction.Error != null ? _fullTextExtraction.Error.StackTrace : _fullTextExtraction.Info;

            Clipboard2.SetText(copyText);
        }

        void fullTextEditor_UserInputChanged(object sender, EventArgs e)
        {
            _userInputChanged = true;
        }

        /// <summary>
        /// Extraction runs for this single location, and only the first returned record is used.
        /// The edit flag is reset because the editor now holds a fresh extraction rather than user
        /// input.
        /// </summary>
        async void extractButton_Click(object sender, EventArgs e)
        {
            var fullTextManager = new FullTextManager(Project);
            var locations = new[] { _location };

            var result = await GenericProgressDialog.RunTask(this, fullTextManager.ExtractAsync, locations, false);

            _fullTextExtraction = result.First();
            resultEditor.Text = ResourceHelper.GetEnumName(_fullTextExtraction.Result);
            fullTextEditor.Text = _fullTextExtraction.Text;

            _fullTextExtraction.Text = string.Empty;

            _extracted = true;
            _userInputChanged = false;
        }

        async void saveButton_Click(object sender, EventArgs e)
        {
            // With neither a new extraction nor an edit, Save writes nothing and ends the dialog
            // as Cancel.
            if (!_extracted && !_userInputChanged)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            try
            {
                switch (Project.ProjectType)
                {
                    case ProjectType.DesktopSQLite:
                        var fullTextExtraction = new FullTextExtraction();
                        // Manual edits win. Extract then edit gives ManualInput with Info cleared;
                        // extract without editing keeps the extraction's Result and Info.
                        Result = _userInputChanged ? FullTextExtractionResult.ManualInput : _fullTextExtraction.Result;

                        fullTextExtraction.Result = Result;
                        fullTextExtraction.Text = fullTextEditor.Text;
                        fullTextExtraction.Info = _userInputChanged ? null : _fullTextExtraction.Info;
                        await GenericProgressDialog.RunTask(this, _location.SaveFullExtractionAsync, fullTextExtraction);
                        DialogResult = DialogResult.OK;

                        break;
                    case ProjectType.DesktopCloud:
                        // The cloud path uploads only the text and always reports ManualInput.
                        await GenericProgressDialog.RunTask(this, _location.UploadFullTextAsync, fullTextEditor.Text);
                        Result = FullTextExtractionResult.ManualInput;
                        DialogResult = DialogResult.OK;
                        break;
                }
            }
            catch (OperationCanceledException)
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (CitaviWebApiException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
                DialogResult = DialogResult.Cancel;
            }
            catch (CitaviWebJobException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
                DialogResult = DialogResult.Cancel;
            }
            catch (NotConnectedToCloudException)
            {
                MessageBox.Show(this, Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception exception)
            {
                // Unlike the cases above, DialogResult is left unset here, so the form stays open
                // after the message.
                MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
