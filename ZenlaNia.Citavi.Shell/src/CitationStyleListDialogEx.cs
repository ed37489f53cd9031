/*
 * Shows the known citation styles as a sorted list of option-button nodes, previews whichever one
 * is current, and lets the user add, remove, edit or ask for a new style; the caller then reads
 * Result and SelectedCitationStyle. Setup is deferred from OnLoad to the first loadTimer tick,
 * which refreshes the style manager, builds the tree, subscribes to KnownCitationStyles changes
 * and only then sets _initialized; OnClosing unsubscribes again. _selectedKnownCitationStyle is
 * the shared state: mouse clicks, tree selection and collection changes write it, while the
 * preview, Edit, the built-in copy path, UpdateGui and SelectedCitationStyle read it.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Citation;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using Env=ZenlaNia.Environment;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Relies on ProjectShellForm for Project, ProjectShell, PerformCommand, UpdateGui and the
    /// Localize and colour-scheme hooks it overrides below.
    /// </summary>
    public class CitationStyleListDialogEx : ProjectShellForm
    {
        /// <summary>
        /// The style behind the current node. Null disables OK and Edit in UpdateGui and makes
        /// RefreshPreviewAsync show the empty help page.
        /// </summary>
        private KnownCitationStyle _selectedKnownCitationStyle;
        /// <summary>
        /// Created on the first paint of citationStyle_Fill_Panel and reused by every later paint.
        /// </summary>
        private Pen _borderPen;
        /// <summary>
        /// Stays false until loadTimer_Tick has built the tree and drawn the first preview.
        /// AfterSelect and AfterCheck ignore events until then, so filling the tree does not start
        /// previews.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Created on the first read of SelectedCitationStyle while Result is New. Later reads
        /// return this same instance.
        /// </summary>
        private CitationStyle _newCitationStyle;

        /// <summary>
        /// In the designer nothing starts. Otherwise the real setup runs on the timer tick after
        /// the form has begun loading.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
                return;

            loadTimer.Start();
            base.OnLoad(e);
        }

        /// <summary>
        /// Detaches the KnownCitationStyles handler so the engine's collection no longer calls into
        /// this form once it closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Observe(false);
            base.OnClosing(e);
        }

        #region Fields

        /// <summary>
        /// When false, loadTimer_Tick switches the dialog to "change" mode: Edit and New are hidden
        /// and Result is preset to Change.
        /// </summary>
        private bool _canEditCitationStyles = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Engine unset. Outside design mode, any path that reaches Engine would meet null.
        /// </summary>
        public CitationStyleListDialogEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Engine must be assigned before any later use. OnLoad, Observe and the tick handler all
        /// read it.
        /// </summary>
        internal CitationStyleListDialogEx(ProjectShell projectShell, bool canEditCitationStyles) : base(projectShell)
        {
            _canEditCitationStyles = canEditCitationStyles;

            Engine = projectShell.Project.Engine;
            InitializeComponent();
        }

        #endregion

        #region Properties   

        /// <summary>
        /// Starts as None, which makes SelectedCitationStyle return null. Edit, New and change mode
        /// set it just before the dialog closes.
        /// </summary>
        public CitationStyleListDialogResult Result { get; set; }

        private CitaviEngine Engine { get; set; }

        /// <summary>
        /// None gives null and New gives the lazily created empty style. Every other result loads
        /// the full style for _selectedKnownCitationStyle through AsyncHelper.RunSync, which blocks
        /// the calling thread until GetAsync finishes.
        /// </summary>
        public CitationStyle SelectedCitationStyle
        {
            get
            {
                if (Result == CitationStyleListDialogResult.None)
                    return null;

                if (Result == CitationStyleListDialogResult.New)
                {
                    if (_newCitationStyle == null)
                    {
                        // The new style gets an empty name and is stamped with the user name from
                        // the general settings.
                        _newCitationStyle = new CitationStyle(string.Empty);
                        _newCitationStyle.CreatedBy = Program.Engine.Settings.General.UserName;
                    }
                    return _newCitationStyle;
                }
                else
                    return AsyncHelper.RunSync(() => Engine.CitationStyleManager.GetAsync(_selectedKnownCitationStyle, CancellationToken.None));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// For each incoming style, a node keyed by the Id string is reused or created, then
        /// checked, selected, made active and stored as current. After a batch of three styles, the
        /// third one ends up selected.
        /// </summary>
        private void AddKnownCitationStyles(IEnumerable<KnownCitationStyle> knownCitationStyles)
        {
            foreach (var knownCitationStyle in knownCitationStyles)
            {
                // Scans every node for each incoming style, comparing node keys with the style's
                // Id rendered as a string.
                if (!citationStyleTree.Nodes.All.Cast<UltraTreeNode>().Any(item => item.Key == knownCitationStyle.Id.ToString()))
                {
                    var node = citationStyleTree.Nodes.Add(knownCitationStyle.Id.ToString(), knownCitationStyle.Name);
                    node.Tag = knownCitationStyle;
                    node.CheckedState = CheckState.Checked;
                    node.Selected = true;
                    citationStyleTree.ActiveNode = node;
                    _selectedKnownCitationStyle = knownCitationStyle;
                }
                else
                {
                    // A node with this Id already exists, so only its check and selection state
                    // change; its text and Tag stay as they were.
                    var node = citationStyleTree.Nodes.All.Cast<UltraTreeNode>().FirstOrDefault(item => item.Key == knownCitationStyle.Id.ToString());
                    node.CheckedState = CheckState.Checked;
                    node.Selected = true;
                    citationStyleTree.ActiveNode = node;
                    _selectedKnownCitationStyle = knownCitationStyle;
                }
            }

            // Started without await, so this method returns while the help-context lookup inside
            // RefreshPreviewAsync may still be pending. Its exceptions are caught inside that
            // method.
            RefreshPreviewAsync(CancellationToken.None);
        }

        /// <summary>
        /// The tree receives the scheme before the base form applies it.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            citationStyleTree.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Returns a pair of success flag and style. It gives (false, null) with no project or
        /// selection, on cancel or on any exception; (true, null) for a non-built-in style, which
        /// is then edited in place; and (true, copy) once a copy has been saved and registered.
        /// Only EditCitationStyleAsync calls it.
        /// </summary>
        private async Task<Tuple<bool, CitationStyle>> CopyCitationStyleAsync(CancellationToken cancellationToken)
        {
            if (Project == null || _selectedKnownCitationStyle == null)
                return Tuple.Create<bool, CitationStyle>(false, null);

            //Known CitationStyle is not builtin
            if (!_selectedKnownCitationStyle.BuiltIn)
                return Tuple.Create<bool, CitationStyle>(true, null);

            // The full built-in style is loaded so that it can be cloned below.
            var styleToCopy = await Program.Engine.CitationStyleManager.GetAsync(_selectedKnownCitationStyle, cancellationToken);
            CitationStyle overwrittenStyle = null;
            var saveFileName = string.Empty;
            // Proposed name: Strings.CopyOfBrackets formatted with the source style's name. The
            // validator below replaces it with whatever the user confirms.
            var citationStyleName = string.Format(Strings.CopyOfBrackets, styleToCopy.Name);

            try
            {
                DialogResult result;
                using (var inputBox = new InputBox(this))
                {
                    inputBox.Title = Strings.CitationStyleEdit;
                    inputBox.Description = Strings.CitationStyleEditAndSave;
                    inputBox.InputLabel = ControlTexts.CitationStyleListDialogEx_InputLabel;
                    inputBox.RequireValidFileName = true;
                    inputBox.Input = citationStyleName;
                    inputBox.StatusIcon = Properties.Resources.Information32;

                    // Creates the custom style folder if needed before its path is read, so the
                    // File.Exists check below always runs against a real folder.
                    Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);
                    var customCitationStyleFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles));

                    // The callback receives the typed text, passes it through
                    // Path2.GetValidFileName and trims it. It builds "<custom folder>\<name>.ccs",
                    // so "Draft" becomes Draft.ccs. If that file exists it asks before overwriting
                    // and returns false on Cancel. overwrittenStyle is reset on every call so an
                    // earlier answer cannot carry over.
                    result = inputBox.ShowDialog(this, inputText =>
                    {
                        citationStyleName = Path2.GetValidFileName(inputText).Trim();
                        saveFileName = Path.Combine(customCitationStyleFolder.FullName, citationStyleName + ".ccs");
                        overwrittenStyle = null;
                        if (File.Exists(saveFileName))
                        {
                            if (MessageBox.Show(this, string.Format(Strings.CitationStyleOverride, citationStyleName), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                return false;
                            // Matches loaded styles by file name, ignoring case. It stays null
                            // when the file exists on disk but no loaded style points at it.
                            overwrittenStyle = Program.Engine.CitationStyleManager.CitationStyles.FirstOrDefault(item => string.Equals(item.FileName, saveFileName, StringComparison.OrdinalIgnoreCase));
                        }
                        return true;
                    });
                }

                // Cancelling the input box ends the copy with (false, null), so
                // EditCitationStyleAsync leaves the dialog open.
                if (result == DialogResult.Cancel)
                    return Tuple.Create<bool, CitationStyle>(false, null);

                //Clone known CitationStyle
                var copiedCitationStyle = styleToCopy.Clone(resetBuiltInToFalse: true, changeId: true);
                // The clone takes the confirmed name and the current user as its modifier.
                copiedCitationStyle.Name = citationStyleName;
                copiedCitationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;

                //If style is overwritten
                if (overwrittenStyle != null && Program.Engine.CitationStyleManager.Contains(overwrittenStyle.Id))
                {
                    //Copy working clone back to existing (overwritten) style
                    overwrittenStyle.CopyWorkingCloneBackToProductiveStyle(copiedCitationStyle);
                    overwrittenStyle.NotifyChangeComplete();

                    copiedCitationStyle = overwrittenStyle;
                }

                // Saving happens before registration, so the manager receives a style that already
                // has its file on disk.
                copiedCitationStyle.Save(saveFileName);
                Program.Engine.CitationStyleManager.Add(copiedCitationStyle);

                return Tuple.Create(true, copiedCitationStyle);
            }
            catch (Exception exception)
            {
                // The telemetry entry carries the file name of the style that was being copied.
                Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Unhandled, ("KnownCitationStyle", styleToCopy.FileName));
                return Tuple.Create<bool, CitationStyle>(false, null);
            }
        }

        /// <summary>
        /// Nothing happens when the style's file is missing, and then neither list is touched.
        /// Built-in styles have their file deleted; custom ones are deactivated through the
        /// manager. Both manager lists then drop every entry with that Id. Exceptions are logged
        /// and not rethrown.
        /// </summary>
        private void Delete(KnownCitationStyle knownCitationStyle)
        {
            try
            {
                var style = knownCitationStyle.FileName;

                if (!File.Exists(style))
                    return;

                if (knownCitationStyle.BuiltIn)
                {
                    File.Delete(style);
                }
                else
                {
                    Program.Engine.CitationStyleManager.Deactivate(knownCitationStyle, "Custom style was deactivated because user requested a delete.");
                }

                //Remove 2 lists
                Program.Engine.CitationStyleManager.KnownCitationStyles.RemoveAll(item => item.Id == knownCitationStyle.Id);
                Program.Engine.CitationStyleManager.CitationStyles.RemoveAll(item => item.Id == knownCitationStyle.Id);
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
            }
        }

        /// <summary>
        /// Three branches. A built-in style outside GarretraInternal may show a warning and then
        /// goes through CopyCitationStyleAsync, closing with Edit only if the copy succeeds. A
        /// built-in style under GarretraInternal may show a different warning and then closes with
        /// Edit. A custom style closes with Edit at once. Assigning DialogResult is what closes the
        /// dialog.
        /// </summary>
        private async Task EditCitationStyleAsync(CancellationToken cancellationToken)
        {
            if (Project == null)
                return;

            if (_selectedKnownCitationStyle == null)
                return;

            //Show dialog for people with CC license - they cannot be editted because licence does not allow this
            if (_selectedKnownCitationStyle.BuiltIn && !CommandLineArgs.GarretraInternal)
            {
                // The warning appears only while this setting is true. The checkbox state is
                // written back before the Cancel check, so "don't show again" sticks even when the
                // user cancels.
                if (Program.Settings.Warnings.EditBuiltInCitationStylePublic)
                {
                    using (var msgBox = new CitaviMessageBox(this))
                    {
                        msgBox.DescriptionEditor.DetectLinks = true;
                        msgBox.Description = ControlTexts.EditBuildCitationStyleWarningMsgBox_Description;
                        msgBox.DontShowAgainCheckBox.Visible = true;
                        msgBox.Icon = MessageBoxIcon.Question;
                        var result = msgBox.ShowDialog(this);

                        //Property has a NOT
                        Program.Settings.Warnings.EditBuiltInCitationStylePublic = !msgBox.DontShowAgainCheckBox.Checked;

                        //Exit if cancelled
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }

                // Any failure or cancel inside the copy leaves Result and DialogResult unchanged,
                // so the dialog stays open.
                var copyResult = await CopyCitationStyleAsync(cancellationToken);
                if (copyResult.Item1 /* success */)
                {
                    Result = CitationStyleListDialogResult.Edit;
                    DialogResult = DialogResult.OK;
                }
            }
            else if (_selectedKnownCitationStyle.BuiltIn && CommandLineArgs.GarretraInternal)
            {
                // Here the setting is cleared only when the box is checked and the user did not
                // cancel.
                if (Program.Settings.Warnings.EditBuiltInCitationStyle)
                {
                    using (var citaviMessageBox = new CitaviMessageBox(this))
                    {
                        citaviMessageBox.Caption = ProductName;
                        citaviMessageBox.Description = string.Format(Strings.BuiltInCitationStyleEditWarningInternal, _selectedKnownCitationStyle.Name);
                        citaviMessageBox.Icon = MessageBoxIcon.Information;
                        citaviMessageBox.DontShowAgainCheckBox.Visible = true;
                        if (citaviMessageBox.ShowDialog(this) == DialogResult.Cancel)
                            return;

                        if (citaviMessageBox.DontShowAgainCheckBox.Checked)
                            Program.Settings.Warnings.EditBuiltInCitationStyle = false;
                    }
                }

                Result = CitationStyleListDialogResult.Edit;
                DialogResult = DialogResult.OK;
            }
            else
            {
                Result = CitationStyleListDialogResult.Edit;
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Rebuilds the tree from the manager's known styles. When two styles share an Id, the
        /// first keeps the node and the later one is only reported through trace telemetry with
        /// both names and file names. The node matching the project's current style is checked,
        /// selected and made current. If no node matches, the preview is reset but
        /// _selectedKnownCitationStyle keeps its old value. Errors are logged, and layout resumes
        /// in finally.
        /// </summary>
        private void InitializeCitationStyleList()
        {
            try
            {
                citationStyleTree.SuspendLayout();

                UltraTreeNode selectedNode = null;
                citationStyleTree.Nodes.Clear();
                foreach (var knownCitationStyle in Engine.CitationStyleManager.KnownCitationStyles)
                {
                    var key = knownCitationStyle.Id.ToString();
                    UltraTreeNode node;

                    //Check whether the key already exists
                    if (citationStyleTree.Nodes.Exists(key))
                    {
                        // The style already holding this key, reported as CS1 next to the incoming
                        // duplicate CS2.
                        var tag = citationStyleTree.Nodes[key].Tag as KnownCitationStyle;

                        //Report the problem
                        var traceTelemetry = new GarretraTraceTelemetry
                        {
                            Message = "Duplicate CitationStyle Id",
                            SeverityLevel = SeverityLevel.Information,
                        };

                        traceTelemetry.Properties.Add("CS1 Name", tag?.Name.ToStringSafe());
                        traceTelemetry.Properties.Add("CS1 Filename", tag?.FileName.ToStringSafe());
                        traceTelemetry.Properties.Add("CS2 Name", knownCitationStyle?.Name.ToStringSafe());
                        traceTelemetry.Properties.Add("CS2 Filename", knownCitationStyle?.FileName.ToStringSafe());

                        Telemetry.TrackTrace(traceTelemetry);
                    }
                    //Valid Id
                    else
                    {
                        node = citationStyleTree.Nodes.Add(key, knownCitationStyle.Name);
                        node.Tag = knownCitationStyle;
                        // Matches by Id against the citation style in the project's user settings.
                        if (knownCitationStyle.Id == Project.ProjectUserSettings.CitationStyle.Id)
                        {
                            node.Selected = true;
                            node.CheckedState = CheckState.Checked;
                            selectedNode = node;
                            _selectedKnownCitationStyle = knownCitationStyle;
                        }
                    }
                }

                //Select existing node
                if (selectedNode != null)
                {
                    // Activation happens once after the loop, so only the matched node becomes
                    // active.
                    citationStyleTree.ActiveNode = selectedNode;
                }
                else
                {
                    citationStylePreviewControl.Reset();
                }
            }
            catch (Exception e)
            {
                //supressing
                Telemetry.TrackException(e);
            }
            finally
            {
                citationStyleTree.ResumeLayout();
            }
        }

        /// <summary>
        /// Closes the dialog with Result New. The caller's later read of SelectedCitationStyle then
        /// creates the empty style.
        /// </summary>
        private void NewCitationStyle()
        {
            Result = CitationStyleListDialogResult.New;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The caption is set to ProductName after the two buttons are localized and before the
        /// base pass.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);

            Text = ProductName;
            base.Localize();
        }

        /// <summary>
        /// true attaches and false detaches the same handler. loadTimer_Tick attaches it once and
        /// OnClosing detaches it.
        /// </summary>
        private void Observe(bool start)
        {
            if (start)
            {
                Engine.CitationStyleManager.KnownCitationStyles.CollectionChanged += KnownCitationStyles_CollectionChanged;
            }
            else
            {
                Engine.CitationStyleManager.KnownCitationStyles.CollectionChanged -= KnownCitationStyles_CollectionChanged;
            }
        }

        /// <summary>
        /// async void dispatcher keyed by toolbar tool key. Exceptions, including those from the
        /// awaited edit, are logged as warnings and go no further. Unknown keys fall through to the
        /// base form.
        /// </summary>
        protected async override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "CitationStyleAdd":
                        Program.CanConnectToCitaviServer(this, Strings.ConnectionToCitaviServerFailed_CitationStyle, true);
                        // The favourites dialog is modal. This method does not touch the tree;
                        // changes to KnownCitationStyles reach it through
                        // KnownCitationStyles_CollectionChanged.
                        using (var csFavoriteDialog = new CitationStyleFavoriteDialog(this))
                            csFavoriteDialog.ShowDialog(this);
                        break;
                    case "CitationStyleRemove":
                        UltraTreeNode nextSelectedNode = null;
                        // Removes the first selected node on each pass until none are left. For a
                        // custom _selectedKnownCitationStyle it asks before every pass, and a No
                        // returns at once, leaving any remaining selected nodes in place.
                        while (citationStyleTree.SelectedNodes.Count > 0)
                        {
                            if (!_selectedKnownCitationStyle.BuiltIn)
                            {
                                if (MessageBox.Show(this, Strings.DeleteCustomCitationStyle, "Citavi", MessageBoxButtons.YesNo) == DialogResult.No)
                                    return;
                            }

                            var node = citationStyleTree.SelectedNodes[0];
                            // The neighbour is taken before removal, so after the last pass the
                            // node next to the last removed one, or the one before it, gets
                            // selected and checked.
                            nextSelectedNode = node.NextVisibleNode ?? node.PrevVisibleNode;

                            // The node leaves the tree before Delete runs. If Delete raises a
                            // Deleted change on KnownCitationStyles, the handler finds no node for
                            // that key and skips it.
                            citationStyleTree.Nodes.Remove(node);
                            Delete(node.Tag as KnownCitationStyle);
                        }

                        if (nextSelectedNode != null)
                        {
                            nextSelectedNode.Selected = true;
                            nextSelectedNode.CheckedState = CheckState.Checked;
                        }
                        break;
                    case "CitationStyleEdit":
                        await EditCitationStyleAsync(CancellationToken.None);
                        break;
                    case "CitationStyleNew":
                        NewCitationStyle();
                        break;
                    case "OpenContainingFolder":
                        // The style comes from the tag of the menu that owns the tool. Nothing
                        // happens if that tag is not a CitationStyle.
                        if (tool.OwningMenu.SharedProps.Tag is CitationStyle style)
                        {
                            var fileName = style.FileName;
                            Program.ShowFileInWindowsExplorerSafe(this, fileName);
                        }
                        break;
                    default:
                        base.PerformCommand(key, tool, listToolItem, tag);
                        break;
                }
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored, SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// With no current style it shows the empty help page, resets the preview and hides the
        /// title underline. Otherwise it renders the preview synchronously, sets the title and
        /// underline, then awaits the help context. The help box switches to the style page only
        /// when a context comes back. Errors are logged.
        /// </summary>
        private async Task RefreshPreviewAsync(CancellationToken cancellationToken)
        {
            if (_selectedKnownCitationStyle == null)
            {
                helpBox.ShowHelp(HelpContext.EmptyCitationStylePage);

                citationStylePreviewControl.Reset();
                previewTitelLineLabel.Visible = false;
                previewTitleLabel.Text = string.Empty;
                return;
            }

            try
            {
                citationStylePreviewControl.Visible = true;
                citationStylePreviewControl.Visible = true;
                citationStylePreviewControl.RefreshPreview(Engine.CitationStyleManager.GetCitationStylePreview(_selectedKnownCitationStyle));
                previewTitleLabel.Text = _selectedKnownCitationStyle.Name;
                previewTitelLineLabel.Visible = true;
                previewTitelLineLabel.BringToFront();
                // The underline is 5 px wider than the title, so a 120 px title gets a 125 px
                // line.
                previewTitelLineLabel.Width = previewTitleLabel.Width + 5;

                // Help
                var helpContext = await Engine.CitationStyleManager.GetCitationStyleHelpContextAsync(_selectedKnownCitationStyle, cancellationToken);

                if (helpContext != null)
                {
                    helpBox.ShowHelp(HelpContext.CitationStyle);
                    helpBox.SetHelpText(helpContext);
                }
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
        }

        /// <summary>
        /// Remove is enabled only while more than one node exists, so the toolbar can never remove
        /// the last style in the list.
        /// </summary>
        protected override void UpdateGui()
        {
            okButton.Enabled = _selectedKnownCitationStyle != null;
            toolbarsManager.Tools["CitationStyleEdit"].SharedProps.Enabled = _selectedKnownCitationStyle != null;
            toolbarsManager.Tools["CitationStyleRemove"].SharedProps.Enabled = citationStyleTree.Nodes.Count > 1;

            base.UpdateGui();
        }

        /// <summary>
        /// Ignored before initialization or when nothing is newly selected. Otherwise the first new
        /// selection's tag becomes current and its preview is drawn.
        /// </summary>
        private async void citationStyleTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (e.NewSelections.Count == 0 || !_initialized)
                return;

            _selectedKnownCitationStyle = e.NewSelections[0].Tag as KnownCitationStyle;
            await RefreshPreviewAsync(CancellationToken.None);
        }

        /// <summary>
        /// Checking an option-button node also selects it, which leads on to AfterSelect.
        /// Unchecking, and anything before initialization, is ignored.
        /// </summary>
        private void citationStyleTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            if (!_initialized)
                return;

            if (e.TreeNode.CheckedState == CheckState.Unchecked)
                return;

            e.TreeNode.Selected = true;
        }

        /// <summary>
        /// Only a double-click on a node counts. It edits _selectedKnownCitationStyle as set by the
        /// click handler, not a style looked up from the node.
        /// </summary>
        private async void citationStyleTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var node = citationStyleTree.GetNodeFromPoint(e.Location);

            if (node == null)
                return;

            await EditCitationStyleAsync(CancellationToken.None);
        }

        /// <summary>
        /// A click anywhere on a node row checks it, activates it and makes it current directly,
        /// without waiting for _initialized. Errors are logged as warnings.
        /// </summary>
        private async void citationStyleTree_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                var node = citationStyleTree.GetNodeFromPoint(e.Location);

                if (node == null)
                    return;

                node.CheckedState = CheckState.Checked;
                citationStyleTree.ActiveNode = node;

                _selectedKnownCitationStyle = node.Tag as KnownCitationStyle;
                await RefreshPreviewAsync(CancellationToken.None);
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored, SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// Draws one line across the top of the fill panel: y is 1.ScaleY(), and x runs from 0 to
        /// the panel width passed through ScaleX.
        /// </summary>
        private void citationStyle_Fill_Panel_Paint(object sender, PaintEventArgs e)
        {
            if (_borderPen == null) _borderPen = new Pen(KnownColors.LightLineGray);

            var start = new Point(0, 1.ScaleY());
            var end = new Point(citationStyle_Fill_Panel.Width.ScaleX(), 1.ScaleY());

            e.Graphics.DrawLine(_borderPen, start, end);
        }

        /// <summary>
        /// Ignored once disposed, with no records, or while the form is hidden; such changes are
        /// dropped, not queued. Added records go through AddKnownCitationStyles, so the last added
        /// style becomes current. Deleted records remove their nodes by Id key and clear the
        /// current style when it is among them. Any other change type rebuilds the whole list.
        /// </summary>
        private async void KnownCitationStyles_CollectionChanged(object sender, CollectionChangedEventArgs<KnownCitationStyle> e)
        {
            if (IsDisposed)
                return;

            if (!e.HasRecords)
                return;

            if (!Visible)
                return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Added:
                    AddKnownCitationStyles(e.Records.Select(item => item.Item));
                    break;
                case CollectionChangeType.Deleted:
                    var deletedStyles = e.Records.Select(record => record.Item);
                    foreach (var item in deletedStyles)
                    {
                        // Nodes are keyed by the Id string, the same key used when they were
                        // added.
                        var nodeToDelete = citationStyleTree.GetNodeByKey(item.Id.ToString());
                        if (nodeToDelete == null)
                            continue;

                        citationStyleTree.Nodes.Remove(nodeToDelete);

                        if (item == _selectedKnownCitationStyle)
                            _selectedKnownCitationStyle = null;
                    }
                    // Refreshes once after all deletions, so a cleared selection shows the empty
                    // help page.
                    await RefreshPreviewAsync(CancellationToken.None);
                    break;
                default:
                    InitializeCitationStyleList();
                    break;
            }
        }

        /// <summary>
        /// Runs once, since the timer stops itself first. The form stays disabled while setup
        /// awaits and is re-enabled in finally even if a step throws. Before initialization ends it
        /// configures the mode, refreshes and lists the styles, subscribes, lays out the preview
        /// area and draws the first preview.
        /// </summary>
        private async void loadTimer_Tick(object sender, EventArgs e)
        {
            try
            {

                loadTimer.Stop();
                Enabled = false;

                toolbarsManager.Appearance.FontData.SizeInPoints = Env.DefaultFont.SizeInPoints;
                toolbarsManager.Toolbars[0].Settings.ToolAppearance.FontData.SizeInPoints = Env.DefaultFont.SizeInPoints;

                // Overrides the designer's Sort = None, so nodes are listed by name in ascending
                // order.
                citationStyleTree.Nodes.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
                if (!_canEditCitationStyles)
                {
                    // In change mode Result is already Change, so closing with OK yields Change
                    // together with the selected style.
                    Result = CitationStyleListDialogResult.Change;
                    toolbarsManager.Tools["CitationStyleEdit"].SharedProps.Visible = false;
                    toolbarsManager.Tools["CitationStyleNew"].SharedProps.Visible = false;
                    titleLabel.Text = Strings.CitationStyleChange;
                }
                else
                {
                    // In edit mode OK is hidden and Remove is unavailable. Only Edit or New can
                    // close the dialog with a result.
                    toolbarsManager.Tools["CitationStyleRemove"].SharedProps.Visible = false;
                    titleLabel.Text = Strings.CitationStyleEdit;

                    okButton.Visible = false;
                }

                previewTitleLabel.Text = string.Empty;
                previewTitelLineLabel.BackColor = KnownColors.LightLineGray;
                onlineAvailableLabel.Text = string.Format(Strings.AvailableOnlineLibraries, ProjectShell.Project.Engine.CitationStyleManager.CitationStylesOnlineCount);

                try
                {
                    contentPanel.SuspendLayout();
                    // Refreshes the manager before the tree is built from KnownCitationStyles.
                    await Engine.CitationStyleManager.RefreshAsync(CancellationToken.None, false);
                    InitializeCitationStyleList();
                }
                finally
                {
                    contentPanel.ResumeLayout();
                }

                // Subscription comes after the list is built. Changes raised during RefreshAsync
                // are not seen by this form.
                Observe(true);

                Refresh();

                // Layout is derived from the form width. Width 1000 gives a 400 px list panel, and
                // the title and underline start at x = 416, from 1000 / 2.4 = 416.67 truncated.
                citationStylePanel.Width = (int)(Width / 2.5);

                var citationsPoint = contentPanel.PointToClient(citationStylePanel.PointToScreen(citationStyle_Fill_Panel.Location));
                previewTitelLineLabel.Location = new Point((int)(Width / 2.4), citationsPoint.Y + 1.ScaleY());
                previewTitleLabel.Location = new Point((int)(Width / 2.4), previewTitleLabel.Location.Y);
                // The preview is narrowed by how far the title lies right of its left edge, then
                // moved under the title, 30 scaled pixels lower. From x 386 and width 354 with the
                // title at 416, it becomes x 416 and width 324.
                citationStylePreviewControl.Width = citationStylePreviewControl.Width - (previewTitleLabel.Location.X - citationStylePreviewControl.Location.X);
                citationStylePreviewControl.Location = new Point(previewTitleLabel.Location.X, previewTitleLabel.Location.Y + 30.ScaleY());
                previewTitleLabel.Font = Env.DefaultFont;

                cancelledButton.BringToFront();

                await RefreshPreviewAsync(CancellationToken.None);

                // Set only after the first preview. If any earlier step throws, the flag stays
                // false and the tree's selection and check handlers keep ignoring events.
                _initialized = true;

            }
            finally
            {
                Enabled = true;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Owns toolbarsManager and loadTimer, which are created with it, and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components = null;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel citationStyle_Fill_Panel;
        private UltraToolbarsDockArea _citationStylePanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private UltraToolbarsDockArea _citationStylePanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _citationStylePanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _citationStylePanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Tree citationStyleTree;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Label onlineAvailableLabel;
        private System.Windows.Forms.Panel citationStylePanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label titleLabel;
        private CitationStylePreviewControl citationStylePreviewControl;
        private ZenlaNia.Controls.Label previewTitelLineLabel;
        private System.Windows.Forms.Label previewTitleLabel;
        private System.Windows.Forms.Timer loadTimer;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then defers to the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. MainToolbar holds the Add, Edit, New and Remove buttons, and the
        /// manager also defines CitationStyleAddLocalFile, with Ctrl+A, E, N and O as shortcuts.
        /// The tree uses option-button nodes that select on click. okButton and cancelledButton are
        /// the form's accept and cancel buttons. The tool captions here are the command keys that
        /// PerformCommand switches on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraToolbar ultraToolbar1 = new UltraToolbar("MainToolbar");
            ButtonTool buttonTool1 = new ButtonTool("CitationStyleAdd");
            ButtonTool buttonTool2 = new ButtonTool("CitationStyleEdit");
            ButtonTool buttonTool3 = new ButtonTool("CitationStyleNew");
            ButtonTool buttonTool4 = new ButtonTool("CitationStyleRemove");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool5 = new ButtonTool("CitationStyleRemove");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool6 = new ButtonTool("CitationStyleAdd");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool7 = new ButtonTool("CitationStyleNew");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool8 = new ButtonTool("CitationStyleEdit");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool9 = new ButtonTool("CitationStyleAddLocalFile");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            cancelledButton = new ZenlaNia.Controls.Button();
            paddingPanel = new System.Windows.Forms.Panel();
            onlineAvailableLabel = new ZenlaNia.Controls.Label();
            contentPanel = new System.Windows.Forms.Panel();
            previewTitleLabel = new System.Windows.Forms.Label();
            previewTitelLineLabel = new ZenlaNia.Controls.Label();
            citationStylePreviewControl = new CitationStylePreviewControl();
            okButton = new ZenlaNia.Controls.Button();
            titleLabel = new ZenlaNia.Controls.Label();
            citationStylePanel = new System.Windows.Forms.Panel();
            citationStyle_Fill_Panel = new System.Windows.Forms.Panel();
            citationStyleTree = new ZenlaNia.Controls.Tree();
            _citationStylePanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
            _citationStylePanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _citationStylePanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _citationStylePanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            helpBox = new CitaviHelpBox();
            loadTimer = new System.Windows.Forms.Timer(components);
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            citationStylePanel.SuspendLayout();
            citationStyle_Fill_Panel.SuspendLayout();
            ((ISupportInitialize)citationStyleTree).BeginInit();
            ((ISupportInitialize)toolbarsManager).BeginInit();
            SuspendLayout();
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new Point(658, 480);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new Size(85, 23);
            cancelledButton.TabIndex = 10;
            cancelledButton.Text = "Cancel";
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(onlineAvailableLabel);
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new Point(0, 0);
            paddingPanel.Margin = new Padding(0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 10);
            paddingPanel.Size = new Size(783, 536);
            paddingPanel.TabIndex = 10;
            // 
            // onlineAvailableLabel
            // 
            onlineAvailableLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            onlineAvailableLabel.Location = new Point(41, 512);
            onlineAvailableLabel.Name = "onlineAvailableLabel";
            onlineAvailableLabel.Size = new Size(116, 15);
            onlineAvailableLabel.TabIndex = 12;
            onlineAvailableLabel.Text = "Online verfügbar: {0}";
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(previewTitleLabel);
            contentPanel.Controls.Add(previewTitelLineLabel);
            contentPanel.Controls.Add(citationStylePreviewControl);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(citationStylePanel);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new Padding(0, 0, 100, 0);
            contentPanel.Size = new Size(743, 506);
            contentPanel.TabIndex = 1;
            // 
            // previewTitleLabel
            // 
            previewTitleLabel.AutoEllipsis = true;
            previewTitleLabel.AutoSize = true;
            previewTitleLabel.Location = new Point(383, 38);
            previewTitleLabel.Margin = new Padding(0);
            previewTitleLabel.Name = "previewTitleLabel";
            previewTitleLabel.Size = new Size(44, 15);
            previewTitleLabel.TabIndex = 47;
            previewTitleLabel.Text = "Muster";
            // 
            // previewTitelLineLabel
            // 
            previewTitelLineLabel.AutoSize = false;
            previewTitelLineLabel.Location = new Point(383, 55);
            previewTitelLineLabel.Name = "previewTitelLineLabel";
            previewTitelLineLabel.Size = new Size(1, 1);
            previewTitelLineLabel.TabIndex = 46;
            // 
            // citationStylePreviewControl
            // 
            citationStylePreviewControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            citationStylePreviewControl.BackColor = Color.White;
            citationStylePreviewControl.Location = new Point(386, 66);
            citationStylePreviewControl.Margin = new Padding(3, 4, 3, 4);
            citationStylePreviewControl.Name = "citationStylePreviewControl";
            citationStylePreviewControl.Size = new Size(354, 410);
            citationStylePreviewControl.TabIndex = 45;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(567, 480);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 11;
            okButton.Text = "OK";
            // 
            // titleLabel
            // 
            titleLabel.Location = new Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(163, 21);
            titleLabel.Style = LabelStyle.Title;
            titleLabel.TabIndex = 1;
            titleLabel.Text = "Zitationsstile editieren";
            // 
            // citationStylePanel
            // 
            citationStylePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            citationStylePanel.Controls.Add(citationStyle_Fill_Panel);
            citationStylePanel.Controls.Add(_citationStylePanel_Toolbars_Dock_Area_Left);
            citationStylePanel.Controls.Add(_citationStylePanel_Toolbars_Dock_Area_Right);
            citationStylePanel.Controls.Add(_citationStylePanel_Toolbars_Dock_Area_Bottom);
            citationStylePanel.Controls.Add(_citationStylePanel_Toolbars_Dock_Area_Top);
            citationStylePanel.Location = new Point(0, 34);
            citationStylePanel.Name = "citationStylePanel";
            citationStylePanel.Size = new Size(380, 469);
            citationStylePanel.TabIndex = 0;
            // 
            // citationStyle_Fill_Panel
            // 
            citationStyle_Fill_Panel.Controls.Add(citationStyleTree);
            citationStyle_Fill_Panel.Cursor = Cursors.Default;
            citationStyle_Fill_Panel.Dock = DockStyle.Fill;
            citationStyle_Fill_Panel.Location = new Point(0, 49);
            citationStyle_Fill_Panel.Name = "citationStyle_Fill_Panel";
            citationStyle_Fill_Panel.Size = new Size(380, 420);
            citationStyle_Fill_Panel.TabIndex = 0;
            citationStyle_Fill_Panel.Paint += new PaintEventHandler(citationStyle_Fill_Panel_Paint);
            // 
            // citationStyleTree
            // 
            citationStyleTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            citationStyleTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            toolbarsManager.SetContextMenuUltra(citationStyleTree, "CitationStyleEditMenu");
            citationStyleTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
            citationStyleTree.HideSelection = false;
            citationStyleTree.Location = new Point(4, 8);
            citationStyleTree.Margin = new Padding(0, 5, 0, 5);
            citationStyleTree.Name = "citationStyleTree";
            _override1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            _override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.OptionButton;
            _override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
            _override1.Sort = Infragistics.Win.UltraWinTree.SortType.None;
            citationStyleTree.Override = _override1;
            citationStyleTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
            citationStyleTree.SettingsKey = "CitationStyleListDialogEx.citationStyleTree";
            citationStyleTree.ShowLines = false;
            citationStyleTree.ShowRootLines = false;
            citationStyleTree.Size = new Size(373, 396);
            citationStyleTree.TabIndex = 9;
            citationStyleTree.AfterCheck += new AfterNodeChangedEventHandler(citationStyleTree_AfterCheck);
            citationStyleTree.AfterSelect += new AfterNodeSelectEventHandler(citationStyleTree_AfterSelect);
            citationStyleTree.MouseClick += new MouseEventHandler(citationStyleTree_MouseClick);
            citationStyleTree.MouseDoubleClick += new MouseEventHandler(citationStyleTree_MouseDoubleClick);
            // 
            // _citationStylePanel_Toolbars_Dock_Area_Left
            // 
            _citationStylePanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _citationStylePanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
            _citationStylePanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _citationStylePanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _citationStylePanel_Toolbars_Dock_Area_Left.Location = new Point(0, 49);
            _citationStylePanel_Toolbars_Dock_Area_Left.Name = "_citationStylePanel_Toolbars_Dock_Area_Left";
            _citationStylePanel_Toolbars_Dock_Area_Left.Size = new Size(0, 420);
            _citationStylePanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
            // 
            // toolbarsManager
            // 
            appearance1.BackColor = Color.White;
            appearance1.BackColor2 = Color.White;
            appearance1.BorderColor = Color.White;
            appearance1.TextHAlignAsString = "Left";
            toolbarsManager.Appearance = appearance1;
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = citationStylePanel;
            toolbarsManager.DrawLineBelow = false;
            toolbarsManager.ShowFullMenusDelay = 500;
            toolbarsManager.ShowToolTips = false;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new Point(-348, 185);
            ultraToolbar1.FloatingSize = new Size(804, 24);
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] { buttonTool1, buttonTool2, buttonTool3, buttonTool4 });
            appearance2.FontData.SizeInPoints = 9F;
            appearance2.ForeColor = Color.FromArgb(0, 102, 204);
            ultraToolbar1.Settings.Appearance = appearance2;
            ultraToolbar1.Text = "MainToolbar";
            toolbarsManager.Toolbars.AddRange(new UltraToolbar[] { ultraToolbar1 });
            appearance3.Image = Properties.Resources.Delete;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool5.SharedPropsInternal.Caption = "CitationStyleRemove";
            buttonTool5.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            appearance4.ForeColor = Color.FromArgb(0, 102, 204);
            appearance4.Image = Properties.Resources.Add;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool6.SharedPropsInternal.Caption = "CitationStyleAdd";
            buttonTool6.SharedPropsInternal.CustomizerCaption = "Otwórz plik stylu cytowania";
            buttonTool6.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool6.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
            appearance5.Image = Properties.Resources.CitationStyleAdd;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool7.SharedPropsInternal.Caption = "CitationStyleNew";
            buttonTool7.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool7.SharedPropsInternal.Shortcut = Shortcut.CtrlN;
            appearance6.Image = Properties.Resources.Edit;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool8.SharedPropsInternal.Caption = "CitationStyleEdit";
            buttonTool8.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool8.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
            appearance7.Image = Properties.Resources.Open;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool9.SharedPropsInternal.Caption = "CitationStyleAddLocalFile";
            buttonTool9.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool9.SharedPropsInternal.Shortcut = Shortcut.CtrlO;
            toolbarsManager.Tools.AddRange(new ToolBase[] { buttonTool5, buttonTool6, buttonTool7, buttonTool8, buttonTool9 });
            // 
            // _citationStylePanel_Toolbars_Dock_Area_Right
            // 
            _citationStylePanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _citationStylePanel_Toolbars_Dock_Area_Right.BackColor = Color.White;
            _citationStylePanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _citationStylePanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _citationStylePanel_Toolbars_Dock_Area_Right.Location = new Point(380, 49);
            _citationStylePanel_Toolbars_Dock_Area_Right.Name = "_citationStylePanel_Toolbars_Dock_Area_Right";
            _citationStylePanel_Toolbars_Dock_Area_Right.Size = new Size(0, 420);
            _citationStylePanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _citationStylePanel_Toolbars_Dock_Area_Bottom
            // 
            _citationStylePanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _citationStylePanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
            _citationStylePanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _citationStylePanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _citationStylePanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 469);
            _citationStylePanel_Toolbars_Dock_Area_Bottom.Name = "_citationStylePanel_Toolbars_Dock_Area_Bottom";
            _citationStylePanel_Toolbars_Dock_Area_Bottom.Size = new Size(380, 0);
            _citationStylePanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // _citationStylePanel_Toolbars_Dock_Area_Top
            // 
            _citationStylePanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _citationStylePanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
            _citationStylePanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _citationStylePanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _citationStylePanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _citationStylePanel_Toolbars_Dock_Area_Top.Name = "_citationStylePanel_Toolbars_Dock_Area_Top";
            _citationStylePanel_Toolbars_Dock_Area_Top.Size = new Size(380, 49);
            _citationStylePanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new Point(783, 0);
            helpBox.Margin = new Padding(0);
            helpBox.Name = "helpBox";
            helpBox.Size = new Size(200, 536);
            helpBox.TabIndex = 9;
            // 
            // loadTimer
            // 
            loadTimer.Tick += new EventHandler(loadTimer_Tick);
            // 
            // CitationStyleListDialogEx
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new Size(983, 536);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(950, 570);
            Name = "CitationStyleListDialogEx";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zitationsstile";
            paddingPanel.ResumeLayout(false);
            paddingPanel.PerformLayout();
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            citationStylePanel.ResumeLayout(false);
            citationStyle_Fill_Panel.ResumeLayout(false);
            ((ISupportInitialize)citationStyleTree).EndInit();
            ((ISupportInitialize)toolbarsManager).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
