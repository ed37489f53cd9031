/*
 * Loads manuscript files, scans them into a tree, shows how their citations match the project's
 * references and how they preview in a chosen citation style, then formats and saves an output
 * document for each one. OnLoad builds the shared _publication from the engine and the project's
 * citation style, binds the reference grid to a display collection, and subscribes to project
 * reference changes. AddFiles rescans each file through ScanDocument and raises
 * PublicationScanned. ChangeCitationStyle and OnActivated refresh the same chain of citation
 * manager, tree and preview. FormatPublication runs a background worker while pumping messages,
 * and Dispose removes the event subscriptions made earlier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public partial class FormatPublicationForm : ProjectShellForm
  {
    #region Private Instance Fields
      private int _previewSize = 400;          
    #region Constructor
    /// <summary>
    /// Opens the form for a recent-files entry and leaves the file-add selector off.
    /// </summary>
    public FormatPublicationForm(ProjectShell projectShell, IMruFile mruFile) : this(projectShell, mruFile, false) { }
    /// <summary>
    /// Opens the form without a recent-files entry, passing only the selector flag.
    /// </summary>
    public FormatPublicationForm(ProjectShell projectShell, bool showFileAddSelector) : this(projectShell, null, showFileAddSelector) { }
    /// <summary>
    /// Both public constructors end here; this one only stores the two arguments after the controls
    /// exist.
    /// </summary>
    private FormatPublicationForm(ProjectShell projectShell, IMruFile mruFile, bool showFileAddSelector)
      : base(projectShell)
    {
      // Must run first because it creates every designer control that later members use.
      this.InitializeComponent();
      _mruFile               = mruFile;
      _showFileAddSelector   = showFileAddSelector;
    }
    #endregion

    /// <summary>
    /// Stays null until OnLoad creates the publication, so callers must not read it before the form
    /// has loaded.
    /// </summary>
    public RawFileFormatPublication Publication { get { return _publication; } }
    #endregion

    #region Private Methods
      #region Protected Methods
        #region (override) OnActivated
        /// <summary>
        /// Deferred refresh: a pending project reference change is applied only when the form is
        /// activated again, so a burst of changes costs at most one rebuild.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (_projectReferencesChangePending)
            {
                // The flag is cleared before the refresh, so activations raised during the refresh
                // do not start it again.
                _projectReferencesChangePending = false;

                // Reset to null so that no document counts as the one already shown in the status
                // bar.
                _lastStatusBarDocument = null;

                // Passes every current project reference through an identity conversion, so
                // matching runs against the project's present reference set.
                _publication.RefreshReferenceMatches(
                    CollectionUtility.ConvertAll<Reference, Reference>(this.Project.References, item => item));

                // Order matters: the citation manager first, then the tree and preview that show
                // its results, and the event last so listeners see finished state.
                this.RefreshCitationManagerAsync();
                this.UpdateTree();
                this.UpdatePreview();
                this.OnPublicationScanned();
            }
        }
        #endregion
        #region (override) OnClosing
        /// <summary>
        /// The Progress panel is visible only while FormatPublication is running, so closing is
        /// refused until that run ends.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.mainStatusBar.Panels["Progress"].Visible)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                // One document is stored as a single recent-files entry and several as one
                // multi-file entry in document order. With no documents nothing is stored.
                if (_publication.RawFileFormatCitationDocuments.Count == 1)
                {
                    Program.Settings.General.FormatPublicationMruFiles.AddFile(_publication.RawFileFormatCitationDocuments[0].FileName);
                }
                if (_publication.RawFileFormatCitationDocuments.Count > 1)
                {
                    string[] files = new string[_publication.RawFileFormatCitationDocuments.Count];
                    for (int i = 0; i < _publication.RawFileFormatCitationDocuments.Count; i++)
                    {
                        files[i] = _publication.RawFileFormatCitationDocuments[i].FileName;
                    }
                    Program.Settings.General.FormatPublicationMruFiles.AddMultiFile(files);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failure to update the recent-files list never blocks
                // closing.
                Gibraltar.Agent.Log.Error(ex, string.Empty, ex.Message);
            }

            base.OnClosing(e);
        }
        #endregion
        #region (override) OnLoad
        /// <summary>
        /// The publication must exist before anything else here, because the grid, handlers and
        /// refreshes all work through it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _publication = new RawFileFormatPublication(Program.Engine);
            _publication.CitationStyle = this.Project.ProjectUserSettings.CitationStyle;

            this.referenceGrid.DisplayLayout.Override.RowAppearance.BorderColor = KnownColors.DarkLineGray;
            this.referenceGrid.AllowCellActivation = true;

            // The grid binds to the display collection, which wraps the reference list. Its
            // ListChanged event is observed until Dispose.
            _displayReferences = new NotificationCollection<Reference>();
            _displayCollection = new FormatPublicationDisplayCollection(this.referenceGrid, _displayReferences);
            this.referenceGridBindingSource.DataSource = _displayCollection;
            this.ObserveDisplayCollection(true);

            this.helpBox.ShowHelp(ZenlaNia.Citavi.HelpContext.FormatPublication);

            // The subscription made here is removed in Dispose. The timer's tick handler does the
            // work that follows loading.
            this.ObserveProjectReferences(true);
            this.startTimer.Start();

            // A Keys combination cast to the Shortcut enum, giving Ctrl+Down and Ctrl+Up to the
            // move tools.
            this.toolbarsManager.Tools["EditMoveDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
            this.toolbarsManager.Tools["EditMoveUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);

            this.UpdateMruList();

            // The base call comes last, so Load event subscribers see a fully set up form.
            base.OnLoad(e);
        }
        #endregion
      #endregion
      #region Private Methods
        #region AddFiles
        /// <summary>
        /// A MruSingleFile is opened directly. Any other entry is cast to MruMultiFile, so mruFile
        /// must be non-null and one of those two types.
        /// </summary>
        private void AddFiles(IMruFile mruFile)
        {
            if (mruFile is MruSingleFile)
            {
                try
                {
                    MruSingleFile file = (MruSingleFile)mruFile;

                    // A missing file is removed from the recent list and the list is redrawn
                    // before the user is warned, so the stale entry is already gone when the
                    // message appears.
                    if (file.Exists)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        this.AddFiles(new string[] { file.FileName });
                    }
                    else
                    {
                        Program.Settings.General.FormatPublicationMruFiles.Remove(file);
                        this.UpdateMruList();
                        MessageBox.Show(this, String.Format(Strings.MruSingleFileMissing, file.FileName), this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    // Any scan error is shown to the user and not rethrown. The finally block
                    // still resets the list selection, cursor and format button.
                    MessageBox.Show(this, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    ((ListTool)this.toolbarsManager.Tools["RecentList"]).SelectedItemIndex = -1;
                    this.UpdateFormatButton();
                    this.Cursor = Cursors.Default;
                    // Brings the form back to the front after dialogs or the wait cursor.
                    this.Activate();
                }
            }
            else
            {
                // Only the files that still exist are loaded. The recent-files entry is then
                // rebuilt from that subset.
                MruMultiFile files = (MruMultiFile)mruFile;
                List<string> existingFiles = new List<string>();
                foreach (MruSingleFile file in files)
                {
                    if (file.Exists)
                    {
                        existingFiles.Add(file.FileName);
                    }
                }

                // If every file in the entry is gone, the whole entry is dropped and nothing is
                // loaded.
                if (existingFiles.Count == 0)
                {
                    Program.Settings.General.FormatPublicationMruFiles.Remove(files);
                    this.UpdateMruList();
                    MessageBox.Show(this, Strings.MruMultiFileAllMissing, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Copied into an array because the loading overload takes string[].
                    string[] fileNames = new String[existingFiles.Count];
                    existingFiles.CopyTo(fileNames);

                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        this.AddFiles(fileNames);

                        // Example: an entry of three files where two exist. Both are loaded, the
                        // entry is removed and re-added with those two, and the user is warned. If
                        // all three exist, the same list is re-added without a warning.
                        if (existingFiles.Count == files.Count)
                        {
                            Program.Settings.General.FormatPublicationMruFiles.AddMultiFile(fileNames);
                        }
                        else
                        {
                            Program.Settings.General.FormatPublicationMruFiles.Remove(files);
                            Program.Settings.General.FormatPublicationMruFiles.AddMultiFile(fileNames);
                            this.UpdateMruList();
                            MessageBox.Show(this, Strings.MruMultiFileSomeMissing, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        ((ListTool)this.toolbarsManager.Tools["RecentList"]).SelectedItemIndex = -1;
                        this.UpdateFormatButton();
                        this.Cursor = Cursors.Default;
                        this.Activate();
                    }
                }
            }
        }
        #endregion
        #region AddFiles
        /// <summary>
        /// A file that is already loaded is first removed from the publication and from the tree,
        /// then scanned again as a new node. With an empty array only the preview is updated.
        /// </summary>
        private void AddFiles(string[] fileNames)
        {
          this.UpdatePreview();

          foreach (string fileName in fileNames)
          {
            RawFileFormatCitationDocument document = _publication.RawFileFormatCitationDocuments.FindFileName(fileName);

            if (document != null)
            {
              _publication.RawFileFormatCitationDocuments.Remove(document);

              foreach (UltraTreeNode nodeItem in this.mainTree.Nodes)
              {
                // Each root node's Tag holds its document, and names are compared ignoring case
                // the same way the publication lookup treats them.
                if (String.Compare(((RawFileFormatCitationDocument)nodeItem.Tag).FileName, fileName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                  this.mainTree.Nodes.Remove(nodeItem);
                  // The loop stops at the first match, because removing a node changes the Nodes
                  // collection being enumerated.
                  break;
                }
              }
            }

            // A null node means the scan produced nothing. The preview is still updated and the
            // next file is processed.
            UltraTreeNode node = this.ScanDocument(fileName, -1);

            if (node == null)
            {
              this.UpdatePreview();
              continue;
            }

            node.Selected = true;
            // Raised once per file scanned, so listeners may be notified several times for one
            // call.
            this.OnPublicationScanned();
          }
        }
        #endregion
        #region ChangeCitationStyle
        /// <summary>
        /// The old style's ChangeComplete handler is removed before the swap and added to the new
        /// style after it, so only the current style is observed. A null style is assigned without
        /// observing anything.
        /// </summary>
        private void ChangeCitationStyle(CitationStyle citationStyle)
        {
            if (citationStyle != _publication.CitationStyle)
            {
                if (_publication.CitationStyle != null)
                {
                    this.ObservePublicationCitationStyle(false);
                }

                _publication.CitationStyle = citationStyle;

                if (_publication.CitationStyle != null)
                {
                    this.ObservePublicationCitationStyle(true);

                    // With no documents loaded there is nothing to rebuild, so only the
                    // subscription changes.
                    if (_publication.RawFileFormatCitationDocuments.Count != 0)
                    {
                        this.RefreshCitationManagerAsync();
                        this.UpdateTree();
                        this.UpdatePreview();
                        this.RefreshPreviewRtf();
                        this.OnPublicationScanned();
                    }
                }
            }

            // Runs even when the style did not change, resetting the whole preview to the default
            // font.
            this.previewEditor.SelectAll();
            this.previewEditor.SelectionFont = ZenlaNia.Environment.DefaultFont;
            this.previewEditor.DeselectAll();
        }
        #endregion
        #region ChangeColorScheme
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
          this.referenceGrid.ChangeColorScheme(colorScheme);
          // Assigned after the grid takes the scheme, so white is the selected back color that
          // remains.
          this.referenceGrid.DisplayLayout.DefaultSelectedBackColor = Color.White;
          this.mainStatusBar.Appearance.BackColor = colorScheme.Dark;
          this.horizontalSplitContainer.ColorScheme = colorScheme;

          base.ChangeColorScheme(colorScheme);
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Subscriptions are removed before their sources are released. The Project and
        /// _publication checks cover a form disposed before or without loading.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ObserveDisplayCollection(false);

                if (this.Project != null)
                {
                    this.ObserveProjectReferences(false);
                }

                if (_publication != null)
                {
                    // The style handler is detached only when a style is set, because the helper
                    // dereferences it.
                    if (_publication.CitationStyle != null)
                    {
                        this.ObservePublicationCitationStyle(false);
                    }

                    _publication.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region FormatPublication
        /// <summary>
        /// Steps in order: require citations, resolve conflicting no-bibliography settings, ask for
        /// a save path per document, delete existing outputs, run the worker, then report and
        /// close. Cancelling at any prompt returns without formatting.
        /// </summary>
        private void FormatPublication()
        {
          try
          {
            if (!_publication.HasCitations)
            {
              MessageBox.Show(this, Strings.FormatPublicationNoCitations, base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
              return;
            }

            // For each conflict, No sets NoBib to true, Yes or any other answer sets it to false,
            // and Cancel ends the whole run.
            var conflictingNoBibParameter = this._publication.CitationManager.GetConflictingNoBibParameters();

            foreach (var item in conflictingNoBibParameter)
            {
              switch (MessageBox.Show(this, String.Format(Strings.ConflictingNoBibParameterMessage, item.Reference), base.ProductName, MessageBoxButtons.YesNoCancel))
              {
                case DialogResult.Cancel:
                  return;
                case DialogResult.No:
                  item.NoBib = true;
                  break;
                case DialogResult.Yes:
                default:
                  item.NoBib = false;
                  break;
              }
            }

            foreach (RawFileFormatCitationDocument document in _publication.RawFileFormatCitationDocuments)
            {
              using (SaveFileDialog dialog = new SaveFileDialog())
              {
                // Example: a SaveAsPath of paper.docx proposes the name paper and the filter
                // *.docx|*.docx, so the dialog stays on the planned extension.
                dialog.FileName   = Path.GetFileNameWithoutExtension(document.SaveAsPath);
                string extension  = Path.GetExtension(document.SaveAsPath);
                dialog.DefaultExt = extension;
                dialog.Filter     = String.Format("*{0}|*{0}", extension);

                // Cancelling one dialog stops the run, but save paths already chosen for earlier
                // documents stay assigned.
                if (dialog.ShowDialog(this) == DialogResult.Cancel)
                  return;
                try
                {
                  // Saving over the source manuscript is refused, with the name compared ignoring
                  // case.
                  if (document.FileName.Equals(dialog.FileName, StringComparison.OrdinalIgnoreCase))
                  {
                    MessageBox.Show(this, Strings.CannotOverwriteManuscript, base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                  }
                  document.SaveAsPath = dialog.FileName;
                }
                catch (PathTooLongException ex)
                {
                  Gibraltar.Agent.Log.Warning(String.Empty, "Error in FormatPublication > Path too long", "Path to desired output file is too long:\n\r{0}\n\r\n\r{1}", document.SaveAsPath, ex.Message);
                  MessageBox.Show(this, String.Format(Strings.PathTooLongWarning_FormatPublication, document.SaveAsPath), base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return;
                }
                catch (Exception ex)
                {
                  Gibraltar.Agent.Log.Warning(String.Empty, "Error in FormatPublication > Asking user for path+name to save each document to be formatted:\n\r{0}", ex.Message);
                  // Other errors are logged and passed to the outer catch, which shows the failure
                  // message.
                  throw ex;
                }
              }
            }

            foreach (RawFileFormatCitationDocument document in _publication.RawFileFormatCitationDocuments)
            {
              // Existing output files are deleted before formatting starts. One failed delete
              // stops the whole run with the error shown.
              if (File.Exists(document.SaveAsPath))
              {
                try
                {
                  File.Delete(document.SaveAsPath);
                }
                catch (Exception ex)
                {
                  MessageBox.Show(this, ex.Message, base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return;
                }
              }
            }

            this.Cursor = Cursors.WaitCursor;
            // Repaints now, because the loop below keeps this method on the UI thread until the
            // worker has finished.
            Refresh();

            try
            {
              this.Cursor = Cursors.WaitCursor;

              using (BackgroundWorker worker = new BackgroundWorker())
              {
                // Cleared so that the wait loop below treats a non-null _lastResult as this run's
                // outcome.
                _lastResult = null;
                worker.DoWork                        += new DoWorkEventHandler(this.formatBackgroundWorker_DoWork);
                worker.ProgressChanged               += new ProgressChangedEventHandler(this.formatBackgroundWorker_ProgressChanged);
                worker.RunWorkerCompleted            += new RunWorkerCompletedEventHandler(this.formatBackgroundWorker_RunWorkerCompleted);
                worker.WorkerReportsProgress = true;

                this.mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = 0;
                // The panel changes are batched into one repaint. A visible Progress panel also
                // makes OnClosing refuse to close.
                this.mainStatusBar.BeginUpdate();
                this.mainStatusBar.Panels["Info"].Visible = false;
                this.mainStatusBar.Panels["Progress"].Visible = true;
                this.mainStatusBar.Panels["ProgressInfo"].Visible = true;
                this.mainStatusBar.EndUpdate();

                this.cancelledButton.Enabled = false;
                this.formatButton.Enabled = false;

                Program.SuspendUserInteraction();

                // The worker is started from the UI thread, so its progress and completion events
                // come back to this thread and are handled inside the DoEvents calls below.
                worker.RunWorkerAsync();

                Application.DoEvents();

                while (worker.IsBusy) { Application.DoEvents(); }
                // Waits until the outcome has been stored, since the pumping loop may end before
                // that happens.
                while (_lastResult == null) { Thread.Sleep(1); }

                // A worker error is rethrown to the outer catch. On cancellation the method
                // returns quietly, with no success message and no close.
                if (_lastResult.Error != null)
                  throw _lastResult.Error;

                if (_lastResult.Cancelled)
                  return;
              }
            }
            finally
            {
              // Restores the cursor, user interaction and the cancel button whether the run
              // succeeded or failed. The format button stays disabled.
              this.Cursor = Cursors.Default;
              Program.ResumeUserInteraction();
              this.cancelledButton.Enabled = true;
            }

            Program.ActivateForm(this);

            DialogResult result;

            // Picks the singular or plural success text from the document count. The answer
            // decides whether the outputs are opened.
            if (_publication.RawFileFormatCitationDocuments.Count == 1)
            {
              result = MessageBox.Show(this, Strings.DocumentFormattingSuccessfulSingular, base.ProductName, MessageBoxButtons.YesNo);
            }
            else
            {
              result = MessageBox.Show(this, Strings.DocumentFormattingSuccessfulPlural, base.ProductName, MessageBoxButtons.YesNo);
            }

            if (result == DialogResult.Yes)
            {
              foreach (RawFileFormatCitationDocument document in _publication.RawFileFormatCitationDocuments)
              {
                if (File.Exists(document.SaveAsPath))
                {
                  // Opens each output with the shell's program for its file type. A missing output
                  // is reported, and the loop goes on to the next one.
                  Process.Start(document.SaveAsPath);
                }
                else
                {
                  MessageBox.Show(this, String.Format(Strings.FormattedDocumentMissing, Path.GetFileName(document.SaveAsPath)), base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
              }
            }

            // Reached only after a finished run, whether or not the user opened the documents.
            this.Close();
          }
          catch (Exception ex)
          {
            // Catches the rethrown save and worker errors as well as the others. They are logged
            // and shown, and the form stays open.
            Gibraltar.Agent.Log.Error(String.Empty, "Error in FormatPublication",ex.Message);
            MessageBox.Show(this, String.Format(Strings.FormatPublication_Failure, ex.Message), base.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            this.Cursor = Cursors.Default;
          }
        }
        #endregion
        #region Localize
        public override void Localize()
        {
          LocalizationSupport.LocalizeControls(this, this.placeholdersLabel, this.previewLabel, this.citationStyleLabel, this.referencesLabel, this.formatButton, this.noReferencesFoundLabel, this.assignReferenceButton, this.cancelledButton);

          // An empty recent list is replaced by one disabled placeholder item, so the tool never
          // shows an empty drop-down.
          if (Program.Settings.General.FormatPublicationMruFiles.Count == 0)
          {
            ListTool recentList = (ListTool)this.toolbarsManager.Tools["RecentList"];
            recentList.ListToolItems.Clear();
            recentList.ListToolItems.Add("empty", ZenlaNia.Resources.Tools.FormatPublicationForm_FileMruList_Empty);
            recentList.SharedProps.Enabled = false;
          }

          base.Localize();
        }
        /// <summary>
        /// The base captions are applied first and then two are overridden. The finally block makes
        /// sure EndUpdate runs even when an exception is thrown.
        /// </summary>
        protected override void LocalizeToolbars()
        {
          try
          {
            this.toolbarsManager.BeginUpdate();
            base.LocalizeToolbars();
            this.toolbarsManager.Tools["FormatMenu"].SharedProps.Caption = ZenlaNia.Resources.Tools.FormatPublicationForm_FormatMenu;
            this.toolbarsManager.Toolbars["Standard"].Tools["FileRescanDocument"].InstanceProps.Caption = ZenlaNia.Resources.Tools.FormatPublicationForm_FileRescanDocument_ToolbarInstance;
          }
          finally
          {
            this.toolbarsManager.EndUpdate();
          }
        }
        #endregion
        #region ObserveDisplayCollection
        /// <summary>
        /// Adds or removes the same handler. Calls must be paired, because subscribing twice
        /// attaches the handler twice. Removal works with a new delegate because delegates with the
        /// same target and method compare equal.
        /// </summary>
        private void ObserveDisplayCollection(bool start)
        {
            if (start)
            {
                _displayCollection.ListChanged += new ListChangedEventHandler(this.displayCollection_ListChanged);
            }
            else
            {
                _displayCollection.ListChanged -= new ListChangedEventHandler(this.displayCollection_ListChanged);
            }
        }
        #endregion
        #region ObserveProjectReferences
        private void ObserveProjectReferences(bool start)
        {
            if (start)
            {
                this.Project.References.CollectionChanged += new CollectionChangedEventHandler<Reference>(this.ProjectReferences_CollectionChanged);
            }
            else
            {
                this.Project.References.CollectionChanged -= new CollectionChangedEventHandler<Reference>(this.ProjectReferences_CollectionChanged);
            }
        }
        #endregion
        #region ObservePublicationCitationStyle
        /// <summary>
        /// Dereferences the current CitationStyle, so callers must first check that it is not null,
        /// as ChangeCitationStyle and Dispose do.
        /// </summary>
        private void ObservePublicationCitationStyle(bool start)
        {
            if (start)
            {
                _publication.CitationStyle.ChangeComplete += this.CitationStyle_ChangeComplete;
            }
            else
            {
                _publication.CitationStyle.ChangeComplete -= this.CitationStyle_ChangeComplete;
            }
        }
        #endregion
        #region OnPublicationScanned
        /// <summary>
        /// Nothing is raised when there are no subscribers.
        /// </summary>
        private void OnPublicationScanned()
        {
            if (this.PublicationScanned != null)
            {
                this.PublicationScanned(this, EventArgs.Empty);
            }
        }
        #endregion
      #endregion

    #endregion


    #region Events

    /// <summary>
    /// Raised after each successful scan in AddFiles and after the refreshes in OnActivated and
    /// ChangeCitationStyle.
    /// </summary>
    public event EventHandler PublicationScanned;

    #endregion Events


    #region Instance Fields

    private Reference _activeReference;
    private bool _cancelBackgroundWorker;
    private bool _eventsSuspended;
    /// <summary>
    /// Set to null before each format run. The wait loop in FormatPublication reads the run's error
    /// or cancellation from it.
    /// </summary>
    private RunWorkerCompletedEventArgs _lastResult;
    private RawFileFormatCitationDocument _lastStatusBarDocument;
    private IMruFile _mruFile;
    /// <summary>
    /// Read and cleared in OnActivated, which applies the deferred reference refresh.
    /// </summary>
    private bool _projectReferencesChangePending;
    private bool _showFileAddSelector;
    private NotificationCollection<Reference> _displayReferences;
    private FormatPublicationDisplayCollection _displayCollection;
    /// <summary>
    /// Created in OnLoad and disposed in Dispose. Every refresh and the format run act on this one
    /// instance.
    /// </summary>
    private RawFileFormatPublication _publication;
    private System.Windows.Forms.Panel splitterWrapperPanel;
    private System.Windows.Forms.Panel paddingPanel;
    private ZenlaNia.Controls.Button cancelledButton;
    private ZenlaNia.Controls.Button formatButton;
    private Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
    private System.Windows.Forms.Panel redrawPanel;
    private SplitContainerEx horizontalSplitContainer;
    private Tree mainTree;
    private TextEditor citationStyleEditor;
    private ZenlaNia.Controls.Label citationStyleLabel;
    private Infragistics.Win.UltraWinStatusBar.UltraStatusBar mainStatusBar;
    private ToolbarsManager toolbarsManager;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer verticalSplitContainer;
    private ZenlaNia.Controls.Label placeholdersLabel;
    private ZenlaNia.Controls.Label previewLabel;
    private ZenlaNia.Controls.Label referencesLabel;
    private TextEditor previewEditor;
    private System.Windows.Forms.Panel foundReferencesPanel;
    private System.Windows.Forms.Panel noReferencesFoundPanel;
    private ZenlaNia.Controls.Label noReferencesFoundLabel;
    private ZenlaNia.Controls.Button assignReferenceButton;
    private System.Windows.Forms.Panel suspendUserInteractionPanel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _suspendUserInteractionPanel_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _suspendUserInteractionPanel_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _suspendUserInteractionPanel_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom;
    /// <summary>
    /// Started at the end of OnLoad.
    /// </summary>
    private System.Windows.Forms.Timer startTimer;
    private ZenlaNia.Controls.UltraGrid referenceGrid;
    private BindingSource referenceGridBindingSource;

    #endregion Instance Fields

  }
}
