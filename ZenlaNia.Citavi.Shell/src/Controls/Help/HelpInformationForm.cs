/*
 * Displays diagnostic details about the help box's current help context and manages the custom RTF
 * help files for it. On load, RefreshInternal asks the CitaviHelpBox to refresh, snapshots its
 * state into a new HelpPathHelper, and fills the read-only editors. Those editors show the
 * context, reference type, UI culture, owner window type, custom help folder, custom and online
 * help file status, last exception and available commands. The create/edit and delete button
 * handlers act on paths resolved from that helper and then run RefreshInternal again, so every
 * change is followed by a full rebuild of the displayed state. The help box must be supplied
 * through the internal constructor before the form loads, because refreshing dereferences it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Environment = ZenlaNia.Environment;
using Label = ZenlaNia.Controls.Label;
using Button = ZenlaNia.Controls.Button;
using TabControl = ZenlaNia.Controls.TabControl;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    public class HelpInformationForm : ProjectShellForm
    {
        #region Variables

        /// <summary>
        /// Reset to null at the start of each refresh pass. SetCustomHelpEditorValue then points it
        /// at the editor whose file equals the helper's ActiveFilePath, so RefreshInternal can bold
        /// that editor's path afterwards.
        /// </summary>
        private TextEditor _activeHelpPathEditor;
        /// <summary>
        /// Assigned only by the internal constructor; RefreshInternal and the file-creation
        /// template read it, so it must be non-null before OnLoad runs.
        /// </summary>
        private CitaviHelpBox _helpBox;
        /// <summary>
        /// Replaced with a new instance on every refresh; the button handlers resolve their paths
        /// from whichever instance the most recent refresh created.
        /// </summary>
        private HelpPathHelper _helpPathHelper;

        #endregion

        private TextEditor cultureEditor;
        private Label helpContextLabel;
        private Label cultureLabel;
        private TextEditor helpContextEditor;
        private TextEditor referenceTypeEditor;
        private Label referenceTypeLabel;
        private System.Windows.Forms.Panel redrawPanel;
        private TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        /// <summary>
        /// ultraTabPageControl1 hosts the help-files layout panel and ultraTabPageControl3 hosts
        /// the commands editor; InitializeComponent binds them to the tabs keyed "HelpFiles" and
        /// "AvailableCommands".
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private TextEditor commandsEditor;
        private TextEditor windowNameTextEditor;
        private Label windowNameLabel;
        private System.Windows.Forms.TableLayoutPanel customHelpLayoutPanel;
        private Label lastExceptionTitleLabel;
        private Label lastExceptionLabel;
        private TextEditor lastExceptionEditor;
        private System.Windows.Forms.Panel line6;
        private TextEditor citaviHelpFile3Editor;
        private Label citaviHelpFile3Label;
        private TextEditor citaviHelpFile1Editor;
        private Label citaviHelpFile1Label;
        private Label customHelpLabel;
        private System.Windows.Forms.Panel line5;
        private System.Windows.Forms.Panel line4;
        private System.Windows.Forms.Panel line3;
        private Label customHelpFile1Label;
        private Label customHelpFolderLabel;
        private TextEditor customHelpFolderEditor;
        private TextEditor customHelpFile1Editor;
        private Label customHelpFile3Label;
        private TextEditor customHelpFile3Editor;
        private Button customHelpFile3Button;
        private Button deleteHelpFile3Button;
        private System.Windows.Forms.Panel line1;
        private Label citaviHelpLabel;
        private Button customHelpFile1Button;
        private Button deleteHelpFile1Button;

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        #region ColorScheme

        /// <summary>
        /// Gives every read-only editor the scheme's ReadOnly background, then lets the base class
        /// apply the rest of the scheme.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainTabControl.ChangeColorScheme(colorScheme);

            helpContextEditor.BackColor = colorScheme.ReadOnly;
            referenceTypeEditor.BackColor = colorScheme.ReadOnly;
            cultureEditor.BackColor = colorScheme.ReadOnly;
            windowNameTextEditor.BackColor = colorScheme.ReadOnly;
            customHelpFolderEditor.BackColor = colorScheme.ReadOnly;
            customHelpFile1Editor.BackColor = colorScheme.ReadOnly;
            customHelpFile3Editor.BackColor = colorScheme.ReadOnly;
            citaviHelpFile1Editor.BackColor = colorScheme.ReadOnly;
            citaviHelpFile3Editor.BackColor = colorScheme.ReadOnly;
            lastExceptionEditor.BackColor = colorScheme.ReadOnly;
            commandsEditor.BackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        #endregion

        /// <summary>
        /// Starts the refresh before base.OnLoad. Because RefreshInternal is async void, it runs
        /// synchronously only up to the first awaited online lookup that does not complete at once;
        /// the online and custom editors may be filled after the form is already visible.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            RefreshInternal();
            base.OnLoad(e);
        }

        public HelpInformationForm()
        {
            InitializeComponent();
            // Bold heading fonts come from the runtime environment, so they are skipped while the
            // form is open in the designer.
            if (!Environment.DesignTime)
            {
                this.customHelpLabel.Font = Environment.DefaultFontBold;
                this.citaviHelpLabel.Font = Environment.DefaultFontBold;
                this.lastExceptionTitleLabel.Font = Environment.DefaultFontBold;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so all controls exist before the help box is
        /// stored.
        /// </summary>
        internal HelpInformationForm(CitaviHelpBox helpBox) : this()
        {
            _helpBox = helpBox;
        }

        #region Refresh

        /// <summary>
        /// Order matters here: the help box is refreshed first so the helper snapshot reflects
        /// current state. The custom editors are filled only after both online lookups have been
        /// awaited, and bolding runs last because it depends on which editor the custom pass marked
        /// active.
        /// </summary>
        private async void RefreshInternal()
        {
            _helpBox.Refresh();
            // This snapshot also carries LastException and ActiveFilePath, which the
            // editor-filling methods compare against.
            _helpPathHelper = new HelpPathHelper(_helpBox.ActiveHelpContext, _helpBox.ReferenceType, _helpBox.LastException, _helpBox.ActiveCustomHelpFilePath);

            if (_helpPathHelper.LastException == null)
                lastExceptionEditor.Text = "(" + Strings.NoError + ")";
            else
                lastExceptionEditor.Text = _helpPathHelper.LastException.Message;
            helpContextEditor.Text = _helpBox.ActiveHelpContext.ToString();
            if (_helpBox.ReferenceType == null)
                referenceTypeEditor.Text = Strings.NoReferenceTypeDefined;
            else
                referenceTypeEditor.Text = _helpBox.ReferenceType.Name;
            // Shows the two-letter language code of the configured UI culture, for example "de";
            // the online file names below use the same code.
            cultureEditor.Text = Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;

            if (HelpPathHelper.CustomHelpFolderExists)
                customHelpFolderEditor.Text = string.Format(Strings.HelpFolderExists, Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CustomHelp));
            else
                customHelpFolderEditor.Text = string.Format(Strings.HelpFolderDoesNotExist, Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CustomHelp));

            // Without an owner the window name editor keeps whatever text it already had.
            if (Owner != null)
            {
                windowNameTextEditor.Text = Owner.GetType().Name;
            }

            _activeHelpPathEditor = null;
            // Online lookups pass null buttons, so only the editor text changes; the
            // reference-type variant reports a missing reference type instead of querying.
            await SetOnlineHelpEditorValue(citaviHelpFile1Editor, null, null, HelpSource.Online, HelpPrecision.HelpContextReferenceTypeCurrentUICulture);
            await SetOnlineHelpEditorValue(citaviHelpFile3Editor, null, null, HelpSource.Online, HelpPrecision.HelpContextCurrentUICulture);

            SetCustomHelpEditorValue(customHelpFile1Editor, customHelpFile1Button, deleteHelpFile1Button, HelpSource.Custom, HelpPrecision.HelpContextReferenceTypeCurrentUICulture);
            SetCustomHelpEditorValue(customHelpFile3Editor, customHelpFile3Button, deleteHelpFile3Button, HelpSource.Custom, HelpPrecision.HelpContextCurrentUICulture);

            // Bolds everything after the first line break of the active editor. With the break at
            // index 7 in a 20-character text, it selects from index 8 for 12 characters. If there
            // is no break, IndexOf gives -1 and the whole text is selected.
            if (_activeHelpPathEditor != null)
            {
                var index = _activeHelpPathEditor.Text.IndexOf("\n");
                _activeHelpPathEditor.Select(index + 1, _activeHelpPathEditor.TextLength - index - 1);
                // The temporary bold font is disposed when the using block ends, right after it is
                // assigned to the selection.
                using (var font = new System.Drawing.Font(_activeHelpPathEditor.Font, System.Drawing.FontStyle.Bold))
                    _activeHelpPathEditor.SelectionFont = font;
                // Clears the selection so only the bold formatting remains visible.
                _activeHelpPathEditor.DeselectAll();
            }

            var commands = _helpBox.GetCommands();
            // An empty command sequence shows a placeholder text instead of an empty editor.
            if (!commands.Any())
                commandsEditor.Text = Strings.HelpInformationFormNoCommandsAvailable;
            else
            {
                var sb = new StringBuilder();
                foreach (var c in commands)
                    sb.Append("\r\n" + c);

               
                // Every command is prefixed with a line break, so the first two characters are
                // dropped: commands A and B build "\r\nA\r\nB", which becomes "A\r\nB". This
                // branch runs only when at least one command exists, so the string is long enough.
                commandsEditor.Text = sb.ToString().Substring(2);
            }
        }

        #endregion

        #region Localize

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(
          this
        , deleteHelpFile1Button
        , deleteHelpFile3Button
        , citaviHelpFile1Label
        , citaviHelpFile3Label
        , citaviHelpLabel
        , cultureLabel
        , customHelpFile1Label
        , customHelpFile3Label
        , customHelpFolderLabel
        , customHelpLabel
        , helpContextLabel
        , windowNameLabel
        , lastExceptionLabel
        , lastExceptionTitleLabel
        , referenceTypeLabel
    );
            // The tab keys must match those assigned in InitializeComponent, or the Tabs lookup
            // fails.
            mainTabControl.Tabs["HelpFiles"].Text = Strings.HelpInformationForm_mainTabControl_HelpFiles;
            mainTabControl.Tabs["AvailableCommands"].Text = Strings.HelpInformationForm_mainTabControl_AvailableCommands;

            base.Localize();

            // The window title is assigned after base.Localize, so this is the last value set
            // here.
            Text = FormTexts.HelpInformationForm;
        }

        #endregion

        /// <summary>
        /// Does nothing for an invalid path. An existing file is opened as is, and the helper's
        /// ActiveFilePath is cleared if it points to that file. A missing file is first written as
        /// a small RTF document and then opened. Afterwards the last exception is cleared and the
        /// form refreshes.
        /// </summary>
        private void CreateOrEditHelpFile(HelpPath helpPath)
        {
            if (!helpPath.IsValid)
                return;

            // Reset file if exists
            if (helpPath.FileExists)
            {
                if (_helpPathHelper.ActiveFilePath == helpPath.FilePath)
                    _helpPathHelper.ActiveFilePath = string.Empty;
            }
            // Create new file if missing
            else
            {
                // The RTF skeleton defines a Segoe UI font and one red color entry. It writes the
                // help context name as a red first paragraph, then switches back to the default
                // color for a placeholder paragraph reading "Text".
                File.WriteAllText(helpPath.FilePath, "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031\\deflangfe1031{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Segoe UI;}}{\\colortbl ;\\red225\\green0\\blue0;}\\viewkind4\\uc1\\pard\\sa80\\sl240\\slmult1\\cf1\\lang2055\\f0\\fs18 " + _helpBox.ActiveHelpContext.ToString() + "\\par\\cf0 Text\\par}");
            }

            // Hands the file path to the shell, which opens it in its associated application; the
            // method does not wait for that application to exit.
            System.Diagnostics.Process.Start(helpPath.FilePath);

            _helpPathHelper.LastException = null;
            RefreshInternal();
        }

        /// <summary>
        /// Writes a status line for one custom help file and sets its buttons. Three guards run in
        /// order, each writing its reason and hiding both buttons: a missing custom folder (Custom
        /// source only), an invalid help context, or a reference-type precision without a reference
        /// type. Null buttons are allowed.
        /// </summary>
        private void SetCustomHelpEditorValue(TextEditor editor, Button modifyButton, Button deleteButton, HelpSource source, HelpPrecision precision)
        {
            if (source == HelpSource.Custom && !HelpPathHelper.CustomHelpFolderExists)
            {
                editor.Text = Strings.HelpFileUndefinedMissingCustomHelpFolder;

                if (modifyButton != null)
                    modifyButton.Hide();
                if (deleteButton != null)
                    deleteButton.Hide();

                return;
            }

            if (!_helpPathHelper.IsValidHelpContext)
            {
                editor.Text = Strings.HelpFileUndefinedMissingHelpContext;

                if (modifyButton != null)
                    modifyButton.Hide();
                if (deleteButton != null)
                    deleteButton.Hide();

                return;
            }

            // Only the two precisions that include the reference type need one; the culture-only
            // precision passes this check.
            if ((precision == HelpPrecision.HelpContextReferenceType || precision == HelpPrecision.HelpContextReferenceTypeCurrentUICulture) && _helpPathHelper.ReferenceType == null)
            {
                editor.Text = Strings.HelpFileUndefinedMissingReferenceType;

                if (modifyButton != null)
                    modifyButton.Hide();
                if (deleteButton != null)
                    deleteButton.Hide();

                return;
            }

            var helpPath = _helpPathHelper.HelpPaths.GetHelpPath(source, precision);
            // An existing file is described as plainly existing when no file is active, as active
            // when it is the active file, and otherwise as overridden by another file.
            if (helpPath.FileExists)
            {
                if (string.IsNullOrEmpty(_helpPathHelper.ActiveFilePath))
                {
                    editor.Text = string.Format(Strings.HelpFileExists, helpPath.FilePath);
                }
                else if (helpPath.FilePath == _helpPathHelper.ActiveFilePath)
                {
                    if (_helpPathHelper.LastException == null)
                        editor.Text = string.Format(Strings.HelpFileExistsAndIsActive, helpPath.FilePath);
                    else
                        editor.Text = string.Format(Strings.HelpFileExistsButCannotBeShowDueToAnException, helpPath.FilePath);
                    // Remembered so RefreshInternal can bold this editor's file path after all
                    // editors are filled.
                    _activeHelpPathEditor = editor;
                }
                else
                {
                    editor.Text = string.Format(Strings.HelpFileExistsButIsOverriden, helpPath.FilePath);
                }

                if (modifyButton != null)
                {
                    modifyButton.Text = Strings.HelpFileEditButtonCaption;
                    modifyButton.Show();
                }

                if (deleteButton != null)
                    deleteButton.Show();
            }
            else
            {
                // For a missing file the modify button becomes a create button, and delete is
                // hidden because there is nothing to remove.
                editor.Text = string.Format(Strings.HelpFileDoesNotExist, helpPath.FilePath);

                if (modifyButton != null)
                {
                    modifyButton.Text = Strings.HelpFileCreateButtonCaption;
                    modifyButton.Show();
                }

                if (deleteButton != null)
                { 
                    deleteButton.Hide();
                }
            }
        }

        /// <summary>
        /// Returns true only when the online lookup yields a non-empty string. The guards match the
        /// custom variant except for the folder check. fileName is built only for the status text:
        /// context "Foo" with culture "de" gives "Foo.de.rtf", and with reference type id 5 it
        /// gives "Foo-5.de.rtf".
        /// </summary>
        private async System.Threading.Tasks.Task<bool> SetOnlineHelpEditorValue(TextEditor editor, Button modifyButton, Button deleteButton, HelpSource source, HelpPrecision precision)
        {
            try
            {
                if (!_helpPathHelper.IsValidHelpContext)
                {
                    editor.Text = Strings.HelpFileUndefinedMissingHelpContext;

                    if (modifyButton != null)
                        modifyButton.Hide();
                    if (deleteButton != null)
                        deleteButton.Hide();

                    return false;
                }

                if ((precision == HelpPrecision.HelpContextReferenceType || precision == HelpPrecision.HelpContextReferenceTypeCurrentUICulture) && _helpPathHelper.ReferenceType == null)
                {
                    editor.Text = Strings.HelpFileUndefinedMissingReferenceType;

                    if (modifyButton != null)
                        modifyButton.Hide();
                    if (deleteButton != null)
                        deleteButton.Hide();

                    return false;
                }

                System.Threading.Tasks.Task<string> response = null;
                string fileName = null;
                switch (precision)
                {
                    case HelpPrecision.HelpContext:
                        // Plain HelpContext precision asks explicitly for "en" and names the file
                        // ".en.rtf" regardless of the UI culture.
                        response = HelpPathHelper.FindHelpPathOnlineAsync(_helpBox.ActiveHelpContext, null, "en");
                        fileName = _helpBox.ActiveHelpContext.ToString() + ".en.rtf";
                        break;
                    case HelpPrecision.HelpContextCurrentUICulture:
                        response = HelpPathHelper.FindHelpPathOnlineAsync(_helpBox.ActiveHelpContext, null, null);
                        fileName = _helpBox.ActiveHelpContext.ToString() + "." + Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName + ".rtf";
                        break;
                    case HelpPrecision.HelpContextReferenceTypeCurrentUICulture:
                        response = HelpPathHelper.FindHelpPathOnlineAsync(_helpBox.ActiveHelpContext, _helpPathHelper.ReferenceType, null);
                        fileName = _helpBox.ActiveHelpContext.ToString() + "-" + _helpPathHelper.ReferenceType.ReferenceTypeId.ToString() + "." + Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName + ".rtf";
                        break;
                }

                await response;

                // The task has completed after the await, so reading Result does not block.
                if (!string.IsNullOrEmpty(response.Result))
                {
                    editor.Text = string.Format(Strings.HelpFileExists, fileName);
                    return true;
                }
                else
                {
                    editor.Text = string.Format(Strings.HelpFileDoesNotExist, fileName);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                lastExceptionEditor.Text = ex.Message;
            }

            return false;
        }

        #region Events

        /// <summary>
        /// Each create/edit handler resolves the custom help path for one fixed precision from the
        /// current helper and passes it to CreateOrEditHelpFile.
        /// </summary>
        private void customHelpFile1Button_Click(object sender, EventArgs e)
        {
            CreateOrEditHelpFile(_helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextReferenceTypeCurrentUICulture));
        }

        private void customHelpFile2Button_Click(object sender, EventArgs e)
        {
            CreateOrEditHelpFile(_helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextReferenceType));
        }
        private void customHelpFile3Button_Click(object sender, EventArgs e)
        {
            CreateOrEditHelpFile(_helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextCurrentUICulture));
        }

        private void customHelpFile4Button_Click(object sender, EventArgs e)
        {
            CreateOrEditHelpFile(_helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContext));
        }

        /// <summary>
        /// Asks for confirmation, and Cancel leaves the file untouched. Otherwise it starts a
        /// DeleteFileTask for the file and refreshes; any exception from either step is shown as a
        /// warning instead of propagating.
        /// </summary>
        private void deleteHelpFile1Button_Click(object sender, EventArgs e)
        {
            var helpPath = _helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextReferenceTypeCurrentUICulture);
            if (MessageBox.Show(this, string.Format(Strings.HelpFileDeleteContinue, helpPath.FileName), ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            try
            {
                new DeleteFileTask(helpPath.FilePath).Start();
                RefreshInternal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same confirm, delete and refresh sequence as the first delete handler, for the
        /// reference-type precision without culture.
        /// </summary>
        private void deleteHelpFile2Button_Click(object sender, EventArgs e)
        {
            var helpPath = _helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextReferenceType);
            if (MessageBox.Show(this, string.Format(Strings.HelpFileDeleteContinue, helpPath.FileName), ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            try
            {
                new DeleteFileTask(helpPath.FilePath).Start();
                RefreshInternal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same sequence for the help-context-plus-culture file.
        /// </summary>
        private void deleteHelpFile3Button_Click(object sender, EventArgs e)
        {
            var helpPath = _helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContextCurrentUICulture);
            if (MessageBox.Show(this, string.Format(Strings.HelpFileDeleteContinue, helpPath.FileName), ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            try
            {
                new DeleteFileTask(helpPath.FilePath).Start();
                RefreshInternal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same sequence for the help-context-only file.
        /// </summary>
        private void deleteHelpFile4Button_Click(object sender, EventArgs e)
        {
            var helpPath = _helpPathHelper.HelpPaths.GetHelpPath(HelpSource.Custom, HelpPrecision.HelpContext);
            if (MessageBox.Show(this, string.Format(Strings.HelpFileDeleteContinue, helpPath.FileName), ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            try
            {
                new DeleteFileTask(helpPath.FilePath).Start();
                RefreshInternal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The German texts set here are design-time defaults; Localize replaces the texts it
        /// handles, including both tab captions. Both delete buttons start hidden until
        /// SetCustomHelpEditorValue finds an existing file.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.customHelpLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lastExceptionTitleLabel = new ZenlaNia.Controls.Label();
            this.lastExceptionLabel = new ZenlaNia.Controls.Label();
            this.lastExceptionEditor = new ZenlaNia.Controls.TextEditor();
            this.line6 = new System.Windows.Forms.Panel();
            this.citaviHelpFile3Editor = new ZenlaNia.Controls.TextEditor();
            this.citaviHelpFile3Label = new ZenlaNia.Controls.Label();
            this.citaviHelpFile1Editor = new ZenlaNia.Controls.TextEditor();
            this.citaviHelpFile1Label = new ZenlaNia.Controls.Label();
            this.customHelpLabel = new ZenlaNia.Controls.Label();
            this.line5 = new System.Windows.Forms.Panel();
            this.line4 = new System.Windows.Forms.Panel();
            this.line3 = new System.Windows.Forms.Panel();
            this.customHelpFile1Label = new ZenlaNia.Controls.Label();
            this.customHelpFolderLabel = new ZenlaNia.Controls.Label();
            this.customHelpFolderEditor = new ZenlaNia.Controls.TextEditor();
            this.customHelpFile1Editor = new ZenlaNia.Controls.TextEditor();
            this.customHelpFile3Label = new ZenlaNia.Controls.Label();
            this.customHelpFile3Editor = new ZenlaNia.Controls.TextEditor();
            this.customHelpFile3Button = new ZenlaNia.Controls.Button();
            this.deleteHelpFile3Button = new ZenlaNia.Controls.Button();
            this.line1 = new System.Windows.Forms.Panel();
            this.citaviHelpLabel = new ZenlaNia.Controls.Label();
            this.customHelpFile1Button = new ZenlaNia.Controls.Button();
            this.deleteHelpFile1Button = new ZenlaNia.Controls.Button();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.commandsEditor = new ZenlaNia.Controls.TextEditor();
            this.cultureEditor = new ZenlaNia.Controls.TextEditor();
            this.helpContextLabel = new ZenlaNia.Controls.Label();
            this.cultureLabel = new ZenlaNia.Controls.Label();
            this.helpContextEditor = new ZenlaNia.Controls.TextEditor();
            this.referenceTypeEditor = new ZenlaNia.Controls.TextEditor();
            this.referenceTypeLabel = new ZenlaNia.Controls.Label();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.windowNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.windowNameLabel = new ZenlaNia.Controls.Label();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            this.customHelpLayoutPanel.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.customHelpLayoutPanel);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 28);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(670, 324);
            // 
            // customHelpLayoutPanel
            // 
            this.customHelpLayoutPanel.AutoScroll = true;
            this.customHelpLayoutPanel.ColumnCount = 3;
            this.customHelpLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.customHelpLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.customHelpLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customHelpLayoutPanel.Controls.Add(this.lastExceptionTitleLabel, 0, 20);
            this.customHelpLayoutPanel.Controls.Add(this.lastExceptionLabel, 0, 21);
            this.customHelpLayoutPanel.Controls.Add(this.lastExceptionEditor, 1, 21);
            this.customHelpLayoutPanel.Controls.Add(this.line6, 0, 19);
            this.customHelpLayoutPanel.Controls.Add(this.citaviHelpFile3Editor, 1, 17);
            this.customHelpLayoutPanel.Controls.Add(this.citaviHelpFile3Label, 0, 17);
            this.customHelpLayoutPanel.Controls.Add(this.citaviHelpFile1Editor, 1, 15);
            this.customHelpLayoutPanel.Controls.Add(this.citaviHelpFile1Label, 0, 15);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpLabel, 0, 0);
            this.customHelpLayoutPanel.Controls.Add(this.line5, 0, 12);
            this.customHelpLayoutPanel.Controls.Add(this.line4, 0, 9);
            this.customHelpLayoutPanel.Controls.Add(this.line3, 0, 6);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile1Label, 0, 4);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFolderLabel, 0, 1);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFolderEditor, 1, 1);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile1Editor, 1, 4);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile3Label, 0, 7);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile3Editor, 1, 7);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile3Button, 1, 8);
            this.customHelpLayoutPanel.Controls.Add(this.deleteHelpFile3Button, 2, 8);
            this.customHelpLayoutPanel.Controls.Add(this.line1, 0, 3);
            this.customHelpLayoutPanel.Controls.Add(this.citaviHelpLabel, 0, 13);
            this.customHelpLayoutPanel.Controls.Add(this.customHelpFile1Button, 1, 5);
            this.customHelpLayoutPanel.Controls.Add(this.deleteHelpFile1Button, 2, 5);
            this.customHelpLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customHelpLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.customHelpLayoutPanel.Name = "customHelpLayoutPanel";
            this.customHelpLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
            this.customHelpLayoutPanel.RowCount = 23;
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customHelpLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customHelpLayoutPanel.Size = new System.Drawing.Size(670, 324);
            this.customHelpLayoutPanel.TabIndex = 0;
            // 
            // lastExceptionTitleLabel
            // 
            this.customHelpLayoutPanel.SetColumnSpan(this.lastExceptionTitleLabel, 3);
            this.lastExceptionTitleLabel.Location = new System.Drawing.Point(10, 402);
            this.lastExceptionTitleLabel.Name = "lastExceptionTitleLabel";
            this.lastExceptionTitleLabel.Size = new System.Drawing.Size(53, 21);
            this.lastExceptionTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading6;
            this.lastExceptionTitleLabel.TabIndex = 42;
            this.lastExceptionTitleLabel.Text = "Fehler";
            // 
            // lastExceptionLabel
            // 
            this.lastExceptionLabel.Location = new System.Drawing.Point(10, 442);
            this.lastExceptionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.lastExceptionLabel.Name = "lastExceptionLabel";
            this.lastExceptionLabel.Size = new System.Drawing.Size(124, 15);
            this.lastExceptionLabel.TabIndex = 41;
            this.lastExceptionLabel.Text = "Letzte Fehlermeldung:";
            // 
            // lastExceptionEditor
            // 
            this.lastExceptionEditor.AllowCut = false;
            this.lastExceptionEditor.AllowPaste = false;
            this.lastExceptionEditor.AutoHeight = true;
            this.lastExceptionEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.lastExceptionEditor, 2);
            this.lastExceptionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastExceptionEditor.Location = new System.Drawing.Point(260, 442);
            this.lastExceptionEditor.Multiline = true;
            this.lastExceptionEditor.Name = "lastExceptionEditor";
            this.lastExceptionEditor.ReadOnly = true;
            this.lastExceptionEditor.Size = new System.Drawing.Size(383, 21);
            this.lastExceptionEditor.TabIndex = 40;
            // 
            // line6
            // 
            this.line6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line6.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customHelpLayoutPanel.SetColumnSpan(this.line6, 3);
            this.line6.Location = new System.Drawing.Point(10, 393);
            this.line6.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.line6.Name = "line6";
            this.line6.Size = new System.Drawing.Size(633, 1);
            this.line6.TabIndex = 35;
            // 
            // citaviHelpFile3Editor
            // 
            this.citaviHelpFile3Editor.AllowCut = false;
            this.citaviHelpFile3Editor.AllowPaste = false;
            this.citaviHelpFile3Editor.AutoHeight = true;
            this.citaviHelpFile3Editor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.citaviHelpFile3Editor, 2);
            this.citaviHelpFile3Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.citaviHelpFile3Editor.Location = new System.Drawing.Point(260, 349);
            this.citaviHelpFile3Editor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.citaviHelpFile3Editor.Multiline = true;
            this.citaviHelpFile3Editor.Name = "citaviHelpFile3Editor";
            this.citaviHelpFile3Editor.ReadOnly = true;
            this.citaviHelpFile3Editor.Size = new System.Drawing.Size(383, 21);
            this.citaviHelpFile3Editor.TabIndex = 32;
            // 
            // citaviHelpFile3Label
            // 
            this.citaviHelpFile3Label.Location = new System.Drawing.Point(10, 349);
            this.citaviHelpFile3Label.Margin = new System.Windows.Forms.Padding(0);
            this.citaviHelpFile3Label.Name = "citaviHelpFile3Label";
            this.citaviHelpFile3Label.Size = new System.Drawing.Size(119, 15);
            this.citaviHelpFile3Label.TabIndex = 31;
            this.citaviHelpFile3Label.Text = "Hilfekontext.Sprache:";
            // 
            // citaviHelpFile1Editor
            // 
            this.citaviHelpFile1Editor.AllowCut = false;
            this.citaviHelpFile1Editor.AllowPaste = false;
            this.citaviHelpFile1Editor.AutoHeight = true;
            this.citaviHelpFile1Editor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.citaviHelpFile1Editor, 2);
            this.citaviHelpFile1Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.citaviHelpFile1Editor.Location = new System.Drawing.Point(260, 318);
            this.citaviHelpFile1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.citaviHelpFile1Editor.Multiline = true;
            this.citaviHelpFile1Editor.Name = "citaviHelpFile1Editor";
            this.citaviHelpFile1Editor.ReadOnly = true;
            this.citaviHelpFile1Editor.Size = new System.Drawing.Size(383, 21);
            this.citaviHelpFile1Editor.TabIndex = 28;
            // 
            // citaviHelpFile1Label
            // 
            this.citaviHelpFile1Label.Location = new System.Drawing.Point(10, 318);
            this.citaviHelpFile1Label.Margin = new System.Windows.Forms.Padding(0);
            this.citaviHelpFile1Label.Name = "citaviHelpFile1Label";
            this.citaviHelpFile1Label.Size = new System.Drawing.Size(210, 15);
            this.citaviHelpFile1Label.TabIndex = 27;
            this.citaviHelpFile1Label.Text = "Hilfekontext-Dokumententyp.Sprache:";
            // 
            // customHelpLabel
            // 
            this.customHelpLayoutPanel.SetColumnSpan(this.customHelpLabel, 3);
            this.customHelpLabel.Location = new System.Drawing.Point(10, 10);
            this.customHelpLabel.Name = "customHelpLabel";
            this.customHelpLabel.Size = new System.Drawing.Size(173, 21);
            this.customHelpLabel.Style = ZenlaNia.Controls.LabelStyle.Heading6;
            this.customHelpLabel.TabIndex = 21;
            this.customHelpLabel.Text = "Benutzerdefinierte Hilfe";
            // 
            // line5
            // 
            this.line5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line5.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customHelpLayoutPanel.SetColumnSpan(this.line5, 3);
            this.line5.Location = new System.Drawing.Point(10, 266);
            this.line5.Margin = new System.Windows.Forms.Padding(0);
            this.line5.Name = "line5";
            this.line5.Size = new System.Drawing.Size(633, 1);
            this.line5.TabIndex = 19;
            // 
            // line4
            // 
            this.line4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customHelpLayoutPanel.SetColumnSpan(this.line4, 3);
            this.line4.Location = new System.Drawing.Point(10, 226);
            this.line4.Margin = new System.Windows.Forms.Padding(0);
            this.line4.Name = "line4";
            this.line4.Size = new System.Drawing.Size(633, 1);
            this.line4.TabIndex = 18;
            // 
            // line3
            // 
            this.line3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customHelpLayoutPanel.SetColumnSpan(this.line3, 3);
            this.line3.Location = new System.Drawing.Point(10, 165);
            this.line3.Margin = new System.Windows.Forms.Padding(0);
            this.line3.Name = "line3";
            this.line3.Size = new System.Drawing.Size(633, 1);
            this.line3.TabIndex = 17;
            // 
            // customHelpFile1Label
            // 
            this.customHelpFile1Label.Location = new System.Drawing.Point(10, 111);
            this.customHelpFile1Label.Margin = new System.Windows.Forms.Padding(0);
            this.customHelpFile1Label.Name = "customHelpFile1Label";
            this.customHelpFile1Label.Size = new System.Drawing.Size(210, 15);
            this.customHelpFile1Label.TabIndex = 3;
            this.customHelpFile1Label.Text = "Hilfekontext-Dokumententyp.Sprache:";
            // 
            // customHelpFolderLabel
            // 
            this.customHelpFolderLabel.Location = new System.Drawing.Point(10, 50);
            this.customHelpFolderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.customHelpFolderLabel.Name = "customHelpFolderLabel";
            this.customHelpFolderLabel.Size = new System.Drawing.Size(231, 15);
            this.customHelpFolderLabel.TabIndex = 0;
            this.customHelpFolderLabel.Text = "Ordner für benutzerdefinierte Hilfedateien:";
            // 
            // customHelpFolderEditor
            // 
            this.customHelpFolderEditor.AllowCut = false;
            this.customHelpFolderEditor.AllowPaste = false;
            this.customHelpFolderEditor.AutoHeight = true;
            this.customHelpFolderEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.customHelpFolderEditor, 2);
            this.customHelpFolderEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customHelpFolderEditor.Location = new System.Drawing.Point(260, 50);
            this.customHelpFolderEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.customHelpFolderEditor.Multiline = true;
            this.customHelpFolderEditor.Name = "customHelpFolderEditor";
            this.customHelpFolderEditor.ReadOnly = true;
            this.customHelpFolderEditor.Size = new System.Drawing.Size(383, 21);
            this.customHelpFolderEditor.TabIndex = 1;
            // 
            // customHelpFile1Editor
            // 
            this.customHelpFile1Editor.AllowCut = false;
            this.customHelpFile1Editor.AllowPaste = false;
            this.customHelpFile1Editor.AutoHeight = true;
            this.customHelpFile1Editor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.customHelpFile1Editor, 2);
            this.customHelpFile1Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customHelpFile1Editor.Location = new System.Drawing.Point(260, 111);
            this.customHelpFile1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.customHelpFile1Editor.Multiline = true;
            this.customHelpFile1Editor.Name = "customHelpFile1Editor";
            this.customHelpFile1Editor.ReadOnly = true;
            this.customHelpFile1Editor.Size = new System.Drawing.Size(383, 21);
            this.customHelpFile1Editor.TabIndex = 4;
            // 
            // customHelpFile3Label
            // 
            this.customHelpFile3Label.Location = new System.Drawing.Point(10, 172);
            this.customHelpFile3Label.Margin = new System.Windows.Forms.Padding(0);
            this.customHelpFile3Label.Name = "customHelpFile3Label";
            this.customHelpFile3Label.Size = new System.Drawing.Size(119, 15);
            this.customHelpFile3Label.TabIndex = 9;
            this.customHelpFile3Label.Text = "Hilfekontext.Sprache:";
            // 
            // customHelpFile3Editor
            // 
            this.customHelpFile3Editor.AllowCut = false;
            this.customHelpFile3Editor.AllowPaste = false;
            this.customHelpFile3Editor.AutoHeight = true;
            this.customHelpFile3Editor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customHelpLayoutPanel.SetColumnSpan(this.customHelpFile3Editor, 2);
            this.customHelpFile3Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customHelpFile3Editor.Location = new System.Drawing.Point(260, 172);
            this.customHelpFile3Editor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.customHelpFile3Editor.Multiline = true;
            this.customHelpFile3Editor.Name = "customHelpFile3Editor";
            this.customHelpFile3Editor.ReadOnly = true;
            this.customHelpFile3Editor.Size = new System.Drawing.Size(383, 21);
            this.customHelpFile3Editor.TabIndex = 10;
            // 
            // customHelpFile3Button
            // 
            this.customHelpFile3Button.Location = new System.Drawing.Point(260, 198);
            this.customHelpFile3Button.Margin = new System.Windows.Forms.Padding(0);
            this.customHelpFile3Button.Name = "customHelpFile3Button";
            this.customHelpFile3Button.Size = new System.Drawing.Size(100, 23);
            this.customHelpFile3Button.TabIndex = 11;
            this.customHelpFile3Button.Text = "Überarbeiten...";
            this.customHelpFile3Button.Click += new System.EventHandler(this.customHelpFile3Button_Click);
            // 
            // deleteHelpFile3Button
            // 
            this.deleteHelpFile3Button.Location = new System.Drawing.Point(370, 198);
            this.deleteHelpFile3Button.Margin = new System.Windows.Forms.Padding(0);
            this.deleteHelpFile3Button.Name = "deleteHelpFile3Button";
            this.deleteHelpFile3Button.Size = new System.Drawing.Size(100, 23);
            this.deleteHelpFile3Button.TabIndex = 2;
            this.deleteHelpFile3Button.Text = "Löschen...";
            this.deleteHelpFile3Button.Visible = false;
            this.deleteHelpFile3Button.Click += new System.EventHandler(this.deleteHelpFile3Button_Click);
            // 
            // line1
            // 
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customHelpLayoutPanel.SetColumnSpan(this.line1, 3);
            this.line1.Location = new System.Drawing.Point(10, 104);
            this.line1.Margin = new System.Windows.Forms.Padding(0);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(633, 1);
            this.line1.TabIndex = 15;
            // 
            // citaviHelpLabel
            // 
            this.customHelpLayoutPanel.SetColumnSpan(this.citaviHelpLabel, 3);
            this.citaviHelpLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.citaviHelpLabel.Location = new System.Drawing.Point(10, 278);
            this.citaviHelpLabel.Name = "citaviHelpLabel";
            this.citaviHelpLabel.Size = new System.Drawing.Size(633, 30);
            this.citaviHelpLabel.Style = ZenlaNia.Controls.LabelStyle.Heading6;
            this.citaviHelpLabel.TabIndex = 24;
            this.citaviHelpLabel.Text = "Mitgelieferte Citavi-Hilfe";
            // 
            // customHelpFile1Button
            // 
            this.customHelpFile1Button.Location = new System.Drawing.Point(260, 137);
            this.customHelpFile1Button.Margin = new System.Windows.Forms.Padding(0);
            this.customHelpFile1Button.Name = "customHelpFile1Button";
            this.customHelpFile1Button.Size = new System.Drawing.Size(100, 23);
            this.customHelpFile1Button.TabIndex = 11;
            this.customHelpFile1Button.Text = "Überarbeiten...";
            this.customHelpFile1Button.Click += new System.EventHandler(this.customHelpFile1Button_Click);
            // 
            // deleteHelpFile1Button
            // 
            this.deleteHelpFile1Button.Location = new System.Drawing.Point(370, 137);
            this.deleteHelpFile1Button.Margin = new System.Windows.Forms.Padding(0);
            this.deleteHelpFile1Button.Name = "deleteHelpFile1Button";
            this.deleteHelpFile1Button.Size = new System.Drawing.Size(100, 23);
            this.deleteHelpFile1Button.TabIndex = 2;
            this.deleteHelpFile1Button.Text = "Löschen...";
            this.deleteHelpFile1Button.Visible = false;
            this.deleteHelpFile1Button.Click += new System.EventHandler(this.deleteHelpFile1Button_Click);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.commandsEditor);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Padding = new System.Windows.Forms.Padding(10);
            this.ultraTabPageControl3.Size = new System.Drawing.Size(670, 324);
            // 
            // commandsEditor
            // 
            this.commandsEditor.AllowCut = false;
            this.commandsEditor.AllowPaste = false;
            this.commandsEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.commandsEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandsEditor.Location = new System.Drawing.Point(10, 10);
            this.commandsEditor.Multiline = true;
            this.commandsEditor.Name = "commandsEditor";
            this.commandsEditor.ReadOnly = true;
            this.commandsEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.commandsEditor.Size = new System.Drawing.Size(650, 304);
            this.commandsEditor.TabIndex = 4;
            // 
            // cultureEditor
            // 
            this.cultureEditor.AllowCut = false;
            this.cultureEditor.AllowPaste = false;
            this.cultureEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cultureEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cultureEditor.Location = new System.Drawing.Point(210, 50);
            this.cultureEditor.Multiline = true;
            this.cultureEditor.Name = "cultureEditor";
            this.cultureEditor.ReadOnly = true;
            this.cultureEditor.Size = new System.Drawing.Size(472, 21);
            this.cultureEditor.TabIndex = 5;
            // 
            // helpContextLabel
            // 
            this.helpContextLabel.Location = new System.Drawing.Point(10, 13);
            this.helpContextLabel.Name = "helpContextLabel";
            this.helpContextLabel.Size = new System.Drawing.Size(141, 15);
            this.helpContextLabel.TabIndex = 0;
            this.helpContextLabel.Text = "Name des Hilfekontextes:";
            // 
            // cultureLabel
            // 
            this.cultureLabel.Location = new System.Drawing.Point(10, 53);
            this.cultureLabel.Name = "cultureLabel";
            this.cultureLabel.Size = new System.Drawing.Size(97, 15);
            this.cultureLabel.TabIndex = 4;
            this.cultureLabel.Text = "Name der Kultur:";
            // 
            // helpContextEditor
            // 
            this.helpContextEditor.AllowCut = false;
            this.helpContextEditor.AllowPaste = false;
            this.helpContextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpContextEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.helpContextEditor.Location = new System.Drawing.Point(210, 10);
            this.helpContextEditor.Multiline = true;
            this.helpContextEditor.Name = "helpContextEditor";
            this.helpContextEditor.ReadOnly = true;
            this.helpContextEditor.Size = new System.Drawing.Size(472, 21);
            this.helpContextEditor.TabIndex = 1;
            // 
            // referenceTypeEditor
            // 
            this.referenceTypeEditor.AllowCut = false;
            this.referenceTypeEditor.AllowPaste = false;
            this.referenceTypeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.referenceTypeEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.referenceTypeEditor.Location = new System.Drawing.Point(210, 30);
            this.referenceTypeEditor.Multiline = true;
            this.referenceTypeEditor.Name = "referenceTypeEditor";
            this.referenceTypeEditor.ReadOnly = true;
            this.referenceTypeEditor.Size = new System.Drawing.Size(472, 21);
            this.referenceTypeEditor.TabIndex = 3;
            // 
            // referenceTypeLabel
            // 
            this.referenceTypeLabel.Location = new System.Drawing.Point(10, 33);
            this.referenceTypeLabel.Name = "referenceTypeLabel";
            this.referenceTypeLabel.Size = new System.Drawing.Size(157, 15);
            this.referenceTypeLabel.TabIndex = 2;
            this.referenceTypeLabel.Text = "Name des Dokumententyps:";
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.windowNameTextEditor);
            this.redrawPanel.Controls.Add(this.windowNameLabel);
            this.redrawPanel.Controls.Add(this.mainTabControl);
            this.redrawPanel.Controls.Add(this.cultureEditor);
            this.redrawPanel.Controls.Add(this.helpContextLabel);
            this.redrawPanel.Controls.Add(this.cultureLabel);
            this.redrawPanel.Controls.Add(this.helpContextEditor);
            this.redrawPanel.Controls.Add(this.referenceTypeEditor);
            this.redrawPanel.Controls.Add(this.referenceTypeLabel);
            this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(692, 466);
            this.redrawPanel.TabIndex = 0;
            // 
            // windowNameTextEditor
            // 
            this.windowNameTextEditor.AllowCut = false;
            this.windowNameTextEditor.AllowPaste = false;
            this.windowNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.windowNameTextEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.windowNameTextEditor.Location = new System.Drawing.Point(210, 69);
            this.windowNameTextEditor.Multiline = true;
            this.windowNameTextEditor.Name = "windowNameTextEditor";
            this.windowNameTextEditor.ReadOnly = true;
            this.windowNameTextEditor.Size = new System.Drawing.Size(472, 21);
            this.windowNameTextEditor.TabIndex = 8;
            // 
            // windowNameLabel
            // 
            this.windowNameLabel.Location = new System.Drawing.Point(10, 72);
            this.windowNameLabel.Name = "windowNameLabel";
            this.windowNameLabel.Size = new System.Drawing.Size(93, 15);
            this.windowNameLabel.TabIndex = 7;
            this.windowNameLabel.Text = "Manual Kontext:";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
            this.mainTabControl.Location = new System.Drawing.Point(10, 100);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.mainTabControl.Size = new System.Drawing.Size(672, 353);
            this.mainTabControl.TabIndex = 6;
            ultraTab1.Key = "HelpFiles";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Hilfedateien";
            ultraTab2.Key = "AvailableCommands";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Verfügbare Befehle";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(670, 324);
            // 
            // HelpInformationForm
            // 
            this.ClientSize = new System.Drawing.Size(692, 466);
            this.Controls.Add(this.redrawPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "HelpInformationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Information zu diesem Hilfetext";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.customHelpLayoutPanel.ResumeLayout(false);
            this.customHelpLayoutPanel.PerformLayout();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.redrawPanel.ResumeLayout(false);
            this.redrawPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
