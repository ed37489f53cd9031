using Aspose.Words;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class LookupReferenceIdentifierDialog : ProjectShellForm, IUIElementDrawFilter
    {
        private bool _foundReferences;

        private LookupReferenceIdentifierItemCollection _referenceIdentifierLookupItems = new LookupReferenceIdentifierItemCollection();

        private List<Reference> _references = new List<Reference>();
        private ReferenceIdentifierSupport _referenceIdentifierSupport;
        private List<ReferenceIdentifier> _initialIdentifiers = new List<ReferenceIdentifier>();
        private Project WorkingProject;

        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.ComponentModel.IContainer components;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.RadioButton fileImportRadioButton;
        private ZenlaNia.Controls.Button importButton;
        private ZenlaNia.Controls.Button addToListButton;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.RadioButton identifierRadioButton;
        private ZenlaNia.Controls.RadioButton clipboardRadioButton;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Controls.TextEditor isbnTextEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.Panel contentPanel;
        private System.ComponentModel.BackgroundWorker massDownloadWorker;

        #region Shortcut handling

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (mainGrid.Focused && keyData == Keys.Delete)
                return true; // no item gets deleted
            else
                return base.ProcessCmdKey(ref msg, keyData); // let the default implementation handle this key
        }

        #endregion

        HelpContext _activeHelpContext;

        internal LookupReferenceIdentifierDialog(ProjectShell projectShell, List<ReferenceIdentifier> identifiers = null) : base(projectShell)
        {
            InitializeComponent();
            if (identifiers != null)
            {
                _initialIdentifiers = identifiers;
                if (_initialIdentifiers.Count == 1)
                    isbnTextEditor.Text = _initialIdentifiers[0].Value;
            }
            this._referenceIdentifierSupport = new ReferenceIdentifierSupport(projectShell.Project);
        }

        protected override void OnLoad(EventArgs e)
        {
            mainGrid.DrawFilter = this;
            mainGrid.CreationFilter = new TreeViewCreationFilter();
            mainGrid.DataSource = _referenceIdentifierLookupItems;
            this.ActiveControl = isbnTextEditor;
            addToListButton.Enabled = true;
            base.OnLoad(e);
            if (this._initialIdentifiers.Any())
                AddItems(_initialIdentifiers);
            this.RefreshHelpContextAsync(HelpContext.MassReferenceIdentifier);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                if (massDownloadWorker.IsBusy && !massDownloadWorker.CancellationPending)
                {
                    massDownloadWorker.CancelAsync();
                }
                if (massDownloadWorker.IsBusy && massDownloadWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
            base.OnClosing(e);
        }

        #region Event handling

        private void applyIsbnButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                string inputValue = string.Empty;
                bool isIsbnTextBox = false;
                bool fromClipboard = false;

                if (identifierRadioButton.Checked)
                {
                    inputValue = isbnTextEditor.Text;
                    isIsbnTextBox = true;
                }
                else if (fileImportRadioButton.Checked)
                {
                    this.ImportFromFile(); ;
                    return;
                }
                else
                {
                    try
                    {
                        inputValue = Clipboard.GetText();
                        fromClipboard = true;
                    }
                    catch (Exception exception) { Telemetry.TrackException(exception); }
                }

                var referenceIdentifierList = KeepFirstIdentifier(_referenceIdentifierSupport.FindIdentifier(inputValue, ReferenceIdentifierSupport.RelevanteTypeForLookUp, isLargeText: fromClipboard), allowMultipleFormatsForOneIdentifier: true);
                if (!referenceIdentifierList.Any())
                {
                    // add possible pubmedId
                    referenceIdentifierList = KeepFirstIdentifier(_referenceIdentifierSupport.FindIdentifier("pmid: " + inputValue, ReferenceIdentifierType.PubMedId), allowMultipleFormatsForOneIdentifier: false);
                }
                // remove ISBN10 failed
                referenceIdentifierList.RemoveAll(item => item.Type == ReferenceIdentifierType.Isbn && item.ISBNCheckFailed);
                if (isIsbnTextBox && referenceIdentifierList.Count == 2)
                    referenceIdentifierList.RemoveAt(1);
                if (identifierRadioButton.Checked)
                {
                    isbnTextEditor.SelectAll();
                    isbnTextEditor.Focus();
                }

                AddItems(referenceIdentifierList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the first identifier found and, if wanted, the other spelling found for that same identifier (a DOI
        /// also found without its trailing period).
        /// </summary>
        private static List<ReferenceIdentifier> KeepFirstIdentifier(List<ReferenceIdentifier> identifiers, bool allowMultipleFormatsForOneIdentifier)
        {
            return identifiers.Where((item, index) => index == 0 || allowMultipleFormatsForOneIdentifier && index == 1 && item.Type == identifiers[0].Type && identifiers[0].Value.StartsWith(item.Value, StringComparison.Ordinal)).ToList();
        }

        private void AddItems(List<ReferenceIdentifier> referenceIdentifierList)
        {
            if (referenceIdentifierList == null)
            {
                return;
            }
            if (referenceIdentifierList.Count == 1)
            {
                if (_referenceIdentifierLookupItems.Contains(referenceIdentifierList[0]))
                    return;
                var index = _referenceIdentifierLookupItems.Add(referenceIdentifierList[0]);
                var newItem = _referenceIdentifierLookupItems[index] as LookupReferenceIdentifierItem;
                mainGrid.ActiveRow = mainGrid.Rows[0];
                mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                this.searchButton_Click(this, EventArgs.Empty);
            }
            else if (referenceIdentifierList.Count > 1)
            {
                List<ReferenceIdentifier> list = new List<ReferenceIdentifier>();
                foreach (ReferenceIdentifier referenceIdentifier in referenceIdentifierList)
                {
                    if (!_referenceIdentifierLookupItems.Contains(referenceIdentifier))
                    {
                        list.Add(referenceIdentifier);
                    }
                }
                if (!list.Any())
                    return;
                _referenceIdentifierLookupItems.AddRange(list);
                mainGrid.ActiveRow = mainGrid.Rows[0];
                mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                this.searchButton_Click(this, EventArgs.Empty);
            }
            else
            {
                MessageBox.Show(this, Resources.Strings.MassReferenceIdentifier_NoIsbnMatches, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);

            mainGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
            helpBox.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        void ExportToExcel(string fileName, bool showInCorrespondingEditor)
        {
            try
            {
                if (fileName.Length == 0)
                {
                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.DefaultExt = Resources.FileDialogFilters.ExcelExtension;
                        saveFileDialog.Filter = Resources.FileDialogFilters.Excel;
                        if (Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
                        {
                            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }
                        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            fileName = saveFileDialog.FileName;
                        }
                    }
                    this.FindForm().Refresh();
                }
                if (fileName.Length > 0)
                {
                    UltraGridColumn localIconColumn = null;
                    UltraGridColumn onlineIconColumn = null;
                    bool localIconVisible = false;
                    bool onlineIconVisible = false;
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        localIconColumn = mainGrid.DisplayLayout.Bands[0].Columns["TypeIcon"];
                        onlineIconColumn = mainGrid.DisplayLayout.Bands[0].Columns["ResultIcon"];
                        localIconVisible = localIconColumn.Hidden;
                        onlineIconVisible = onlineIconColumn.Hidden;
                        localIconColumn.Hidden = true;
                        onlineIconColumn.Hidden = true;
                        this.ultraGridExcelExporter1.Export(this.mainGrid, fileName);
                        if (showInCorrespondingEditor)
                        {
                            Process process = new Process();
                            process.StartInfo = new ProcessStartInfo(fileName);
                            process.Start();
                        }
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                        if (localIconColumn != null)
                            localIconColumn.Hidden = localIconVisible;
                        if (onlineIconColumn != null)
                            onlineIconColumn.Hidden = onlineIconVisible;
                    }
                }
            }
            catch (Win32Exception exception) { Telemetry.TrackException(exception); }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        void ImportFromFile()
        {
            try
            {
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    if (Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
                        fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    fileDialog.Multiselect = true;
                    fileDialog.Filter = Resources.FileDialogFilters.ReferenceIdentifierLookup;
                    if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        foreach (string file in fileDialog.FileNames)
                        {
                            AddItems(this._referenceIdentifierSupport.FindIdentifierInFile(file, ReferenceIdentifierSupport.RelevanteTypeForLookUp, true));
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, titleLabel, clipboardRadioButton, identifierRadioButton, fileImportRadioButton, addToListButton, importButton, closeButton);
            this.Icon = Properties.Resources.CitaviProgramIcon;
            this.RefreshHelpContextAsync(this._activeHelpContext);
            base.Localize();
        }

        async Task RefreshHelpContextAsync(HelpContext helpContext)
        {
            try
            {
                _activeHelpContext = helpContext;

                var rtf = await HelpPathHelper.FindHelpPathOnlineAsync(helpContext, null, Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName);

                var builder = new DocumentBuilder();

                builder.InsertRtf(rtf);
                builder.Font.ClearFormatting();
                builder.ParagraphFormat.ClearFormatting();
                builder.Writeln();

                // Falls Favoriten da sind, noch folgenden Text anzeigen:
                var addedItemsIds = new List<Guid>();
                foreach (var item in Project.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites)
                {
                    if (addedItemsIds.Contains(item.Id))
                    {
                        continue;
                    }
                    addedItemsIds.Add(item.Id);
                    var transformer = await Program.Engine.TransformerManager.GetByIdAsync(item.Id);
                    if (transformer is null)
                    {
                        continue;
                    }
                    builder.Writeln();
                    builder.Write("●  ");
                    builder.Write(transformer.Name);
                }

                builder.Writeln();
                builder.Writeln();
                builder.Write(Resources.Strings.ShowIsbnTransformerDialogHelpContextPart);
                builder.Writeln();

                var helpText = builder.Document.DocumentToRtf();

                this.helpBox.SetHelpText(helpText);
                this.helpBox.Refresh();
            }
            catch (TaskCanceledException) { }
            catch (Exception ignored) { Telemetry.TrackException(ignored); }
        }


        protected override void UpdateGui()
        {
            importButton.Enabled = !massDownloadWorker.IsBusy && this.mainGrid.Rows.All.Any(item => (bool)((UltraGridRow)item).Cells[0].Value && (string)((UltraGridRow)item).Cells[6].Value != string.Empty);

            base.UpdateGui();

            closeButton.Text = (massDownloadWorker.IsBusy) ? Resources.ControlTexts.CancelButton : Resources.ControlTexts.CloseButton;
        }

        protected override void UpdateToolbars()
        {

            if (this.ActiveControl == mainGrid)
            {
                toolbarsManager.Tools["ReferenceDelete"].SharedProps.Enabled = this.mainGrid.ActiveRow != null;
            }
            else if (this.ActiveControl == isbnTextEditor)
            {
                toolbarsManager.Tools["ReferenceDelete"].SharedProps.Enabled = this.isbnTextEditor.TextLength > 0;
            }
            else
            {
                toolbarsManager.Tools["ReferenceDelete"].SharedProps.Enabled = false;
            }

            toolbarsManager.Tools["FilePrint"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
            toolbarsManager.Tools["ReferenceLookUp"].SharedProps.Enabled = this.mainGrid.ActiveRow != null;

            toolbarsManager.Tools["ReferenceDeleteAll"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
            toolbarsManager.Tools["ReferenceExportExcel"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
            if (this._referenceIdentifierLookupItems.Count == 0)
            {
                this.importButton.Enabled = false;
            }

            if (massDownloadWorker.IsBusy)
            {
                toolbarsManager.Tools["ReferenceDelete"].SharedProps.Enabled =
                toolbarsManager.Tools["ReferenceExportExcel"].SharedProps.Enabled = false;
            }

            base.UpdateToolbars();
        }

        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "ImportFromFile":
                        ImportFromFile();
                        break;

                    case "ReferenceDelete":
                        if (mainGrid.Focused && mainGrid.ActiveRow != null)
                            _referenceIdentifierLookupItems.RemoveAt(mainGrid.ActiveRow.ListIndex);
                        else if (isbnTextEditor.Focused)
                            isbnTextEditor.Delete();
                        break;

                    case "ReferenceDeleteAll":
                        _referenceIdentifierLookupItems.Clear();
                        break;

                    case "ReferenceExportExcel":
                        ExportToExcel(string.Empty, true);
                        break;

                    case "ReferenceLookUp":
                        if (mainGrid.ActiveRow != null)
                        {
                            var item = _referenceIdentifierLookupItems[mainGrid.ActiveRow.ListIndex] as LookupReferenceIdentifierItem;
                            string url = string.Empty;
                            if (item.ReferenceIdentifier.Type == ReferenceIdentifierType.Isbn)
                            {
                                url = string.Format("http://kvk.ubka.uni-karlsruhe.de/hylib-bin/kvk/nph-kvk2.cgi?maske=kvk-last&title=UB+Karlsruhe%3A+Karlsruher+Virtueller+Katalog+KVK+%3A+Ergebnisanzeige&header=http%3A%2F%2Fwww.ubka.uni-karlsruhe.de%2Fkvk%2Fkvk%2Fkvk-header_de_2006_11.html&spacer=http%3A%2F%2Fwww.ubka.uni-karlsruhe.de%2Fkvk%2Fkvk%2Fkvk-spacer_de_2006_11.html&footer=http%3A%2F%2Fwww.ubka.uni-karlsruhe.de%2Fkvk%2Fkvk%2Fkvk-footer_de_2006_11.html&css=http%3A%2F%2Fwww.ubka.uni-karlsruhe.de%2Fkvk%2Fkvk%2Fkvk-neu2.css&input-charset=utf-8&kvk-session=7D63JKHX&ALL=&TI=&PY=&AU=&SB={0}&CI=&SS=&ST=&PU=&VERBUENDE=&kataloge=SWB&kataloge=BVB&kataloge=NRW&kataloge=HEBIS&kataloge=HEBIS_RETRO&kataloge=KOBV&kataloge=GBV&kataloge=DDB&kataloge=STABI_BERLIN&kataloge=TIB&kataloge=OEVK_GBV&kataloge=VD17&kataloge=ZDB&OESTERREICH=&kataloge=BIBOPAC&kataloge=LBOE&kataloge=OENB_1501&kataloge=OENB_1930&kataloge=OENB_1992&SCHWEIZ=&kataloge=HELVETICAT&kataloge=BASEL&kataloge=ZUERICH&kataloge=ETH&kataloge=VKCH_RERO&target=_blank&Timeout=120&inhibit_redirect=1", item.ReferenceIdentifier.Value);
                            }
                            else if (item.ReferenceIdentifier.Type == ReferenceIdentifierType.PubMedId)
                            {
                                url = "http://www.ncbi.nlm.nih.gov/pubmed/" + item.ReferenceIdentifier.Value;
                            }
                            else
                            {
                                url = "http://dx.doi.org/" + item.ReferenceIdentifier.Value;
                            }
                            try
                            {
                                Uri uri = new Uri(url);
                                System.Diagnostics.Process.Start(UriUtility.AddReferrers(uri).ToString(UriFormatStyle.Intranet));
                            }
                            catch (Exception ex)
                            {
                                Telemetry.TrackException(ex);
                                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        break;


                    case "ShowIsbnTransformerFavoriteDialog":
                        if (this.ProjectShell.ShowOptionsDialog(this, OptionsDialogPage.ResearchIsbn) == DialogResult.OK)
                        {
                            this.RefreshHelpContextAsync(this._activeHelpContext);
                        }
                        break;
                    default:
                        this.HandlePerformCommandException(null, key, tool, listToolItem);
                        break;

                }
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                this.HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (massDownloadWorker.IsBusy)
                {
                    massDownloadWorker.CancelAsync();
                    return;
                }
            }
            catch
            {
                // ignore
            }
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void control_Enter(object sender, EventArgs e)
        {
            this.helpBox.SuspendLayout();
            try
            {
                if (sender == isbnTextEditor)
                {
                    this.identifierRadioButton.Checked = true;
                    this.RefreshHelpContextAsync(HelpContext.MassReferenceIdentifier);
                    this.addToListButton.Text = Resources.Strings.MassReferenceIdentifier_ImportFromUserInput;
                }
                else if (sender == fileImportRadioButton)
                {
                    this.RefreshHelpContextAsync(HelpContext.MassReferenceIdentifierDownloadFileImport);
                    this.addToListButton.Text = Resources.Strings.MassReferenceIdentifier_ImportFromFile;
                }
                else if (sender == clipboardRadioButton)
                {
                    this.RefreshHelpContextAsync(HelpContext.MassReferenceIdentifierDownloadClipboard);
                    this.addToListButton.Text = Resources.Strings.MassReferenceIdentifier_ImportFromClipboard;
                }
            }
            finally
            {
                helpBox.ResumeLayout();
            }
        }

        private void isbnTextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && this.addToListButton.Enabled)
            {
                var items = KeepFirstIdentifier(_referenceIdentifierSupport.FindIdentifier(this.isbnTextEditor.Text, ReferenceIdentifierSupport.RelevanteTypeForLookUp), allowMultipleFormatsForOneIdentifier: false);
                if (items.Any() == false)
                {
                    items = KeepFirstIdentifier(_referenceIdentifierSupport.FindIdentifier("pmid: " + this.isbnTextEditor.Text, ReferenceIdentifierType.PubMedId), allowMultipleFormatsForOneIdentifier: false);
                }
                else if (items.Count == 2)
                    items.RemoveAt(1);
                AddItems(items);
                if (items != null && items.Count > 0)
                    isbnTextEditor.SelectAll();
            }
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = fileImportRadioButton;
            }
            else if (e.KeyCode == Keys.Up)
            {
                this.ActiveControl = clipboardRadioButton;
            }
        }

        private async void importButton_Click(object sender, EventArgs e)
        {
            await AcceptAsync();
        }

        private async Task AcceptAsync()
        {
            try
            {
                var allRefList = new List<Reference>();
                var sourceAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, this.Project));
                var workingAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, WorkingProject));
                foreach (LookupReferenceIdentifierItem lookUpItem in this._referenceIdentifierLookupItems)
                {
                    if (lookUpItem.Reference is null)
                    {
                        continue;
                    }

                    // Add new reference
                    if (lookUpItem.Checked)
                    {
                        // Alle Schlagwörter und Standorte Remove, sonst ist unüberischtlich
                        if (Program.Engine.Settings.DataExchange.IsbnDownloadKeywords == false)
                            lookUpItem.Reference.Keywords.Clear();
                        if (Program.Engine.Settings.DataExchange.IsbnDownloadLocations == false)
                            lookUpItem.Reference.Locations.RemoveAll(loc => loc.LocationType == LocationType.Library);

                        allRefList.Add(lookUpItem.Reference);

                        if (! (lookUpItem.Reference.ParentReference is null))
                        {
                            allRefList.Add(lookUpItem.Reference.ParentReference);
                        }
                    }
                    // It seems a item with Cover was removed or should not import => remove also the added cover
                    else if (!string.IsNullOrEmpty(lookUpItem.Reference.CoverPath))
                    {
                        try
                        {
                            File.Delete(Path.Combine(workingAttachmentFolder.FullName, lookUpItem.Reference.CoverPath));
                        }
                        catch (Exception ignored)
                        {
                            Telemetry.TrackException(ignored, SeverityLevel.Error);
                        }
                    }
                }

                if (workingAttachmentFolder.Exists && sourceAttachmentFolder.Exists)
                {
                    try
                    {
                        var workingCoverFolder = new DirectoryInfo(workingAttachmentFolder.FullName);
                        var sourceCoverFolder = new DirectoryInfo(sourceAttachmentFolder.FullName);
                        if (workingCoverFolder.Exists)
                        {
                            foreach (var cover in workingCoverFolder.GetFiles())
                            {
                                string sourceFolderCoverFilePath = Path.Combine(sourceCoverFolder.FullName, Path.GetFileName(cover.Name));
                                if (sourceFolderCoverFilePath.Length > 248)
                                {
                                    continue;
                                }
                                await FileInfoUtility.CopyToAsync(cover, sourceFolderCoverFilePath, overwrite: true, CancellationToken.None);
                            }
                        }
                    }
                    catch (Exception ignored)
                    {
                        Telemetry.TrackException(ignored);
                    }
                }

                // Reset all ids for Clonepool
                ClonePool.Reset();
                // generate clones, because Reference is from WorkingProject, but is Insert in this.Project
                var clones = new List<Reference>();
                foreach (Reference reference in allRefList.ToList())
                {
                    Reference existingParent = null;
                    if (reference.ParentReference != null)
                        existingParent = this.Project.References.FindDuplicateByIdentifier(reference.ParentReference) ?? clones.FindDuplicateByIdentifier(reference.ParentReference);
                    else if (clones.FindDuplicateByIdentifier(reference) != null ||
                        this.Project.References.FindDuplicateByIdentifier(reference) != null)
                    {
                        // if cover download got triggered the same parent is around more than once
                        continue;
                    }

                    var clone = reference.Clone(this.Project);

                    if (existingParent != null && existingParent.ReferenceType.AllowedChildren.Any())
                        clone.ParentReference = existingParent;

                    clones.Add(clone);
                    existingParent = null;
                }
                var importedReferences = this.Project.References.AddRange(clones);

                // if BibTeXKey or CitationKey are chosen during import, create them here
                if (Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                {
                    var bibTeXKeyReferences = this.Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys ? importedReferences : importedReferences.Where(reference => string.IsNullOrEmpty(reference.BibTeXKey));
                    foreach (Reference reference in bibTeXKeyReferences)
                    {
                        reference.GenerateBibTeXKey(false);
                    }
                }
                if (Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
                {
                    var citationKeyReferences = this.Project.Engine.Settings.BibTeXCitationKey.OverrideImportedCitationKeys ? importedReferences : importedReferences.Where(reference => string.IsNullOrEmpty(reference.CitationKey));
                    foreach (Reference reference in citationKeyReferences)
                    {
                        reference.GenerateCitationKey(false);
                    }
                }

                var group = new ImportGroup(Program.ActiveProjectShell.Project, ImportGroupType.OnlineSearch);
                group.References.AddRange(importedReferences);
                Program.ActiveProjectShell.Project.ImportGroups.Add(group);

                if (allRefList.Count == 1)
                    this.ProjectShell.PrimaryMainForm.ActiveReference = importedReferences.First();
                else
                {
                    ReferenceFilter filter = new ReferenceFilter(importedReferences, ReferenceFilterTypeInternal.LastImport);
                    this.ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter>() { filter });
                }

                // Clear working project
                WorkingProject.Dispose();
                WorkingProject = null;
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Appearance.BorderColor = KnownColors.LineGray;
            e.Layout.Override.RowAppearance.TextVAlign = VAlign.Middle;
            var columns = e.Layout.Bands[0].Columns;

            columns["Checked"].Header.Caption = string.Empty;
            columns["Checked"].Width = 20;
            columns["Checked"].LockedWidth = true;

            columns["TypeIcon"].Header.Caption = string.Empty;
            columns["TypeIcon"].Width = 20;
            columns["TypeIcon"].CellAppearance.ImageHAlign = HAlign.Center;
            columns["TypeIcon"].LockedWidth = true;

            columns["TypeIcon"].Header.Caption = string.Empty;

            columns["ReferenceIdentifier"].Header.Caption = Resources.Strings.MassReferenceIdentifier_ID;
            columns["ReferenceIdentifier"].Width = 150;
            columns["ReferenceIdentifier"].LockedWidth = true;

            columns["ResultIcon"].Header.Caption = string.Empty;
            columns["ResultIcon"].Width = 18;
            columns["ResultIcon"].LockedWidth = true;

            columns["Result"].Header.Caption = Resources.Strings.MassReferenceIdentifier_Result;
            columns["Result"].Hidden = true;

            columns["Author"].Header.Caption = Resources.Strings.MassReferenceIdentifier_Author;
            columns["Title"].Header.Caption = Resources.Strings.MassReferenceIdentifier_Title;
            columns["Title"].LockedWidth = true;

            columns["Checked"].SortIndicator = SortIndicator.Descending;
            columns["TypeIcon"].SortIndicator = SortIndicator.Descending;
            columns["ReferenceIdentifier"].SortIndicator = SortIndicator.Descending;
            columns["ResultIcon"].SortIndicator = SortIndicator.Descending;
            columns["Result"].SortIndicator = SortIndicator.Descending;

            columns["Author"].SortIndicator = SortIndicator.Descending;
            columns["Title"].SortIndicator = SortIndicator.Descending;
        }

        private void mainGrid_MouseClick(object sender, MouseEventArgs e)
        {
            var element = mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location) as UIElement;

            // Nicht die Einklapp- und Ausklappanzeige berücksichtigen 
            if (element is GroupByRowExpansionIndicatorUIElement) return;

            var cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell == null) return;

            if (cell.Column.Index == 0)
            {
                var cellElement = cell.GetUIElement();
                if (cellElement == null) return;
                var item = (LookupReferenceIdentifierItem)cell.Row.ListObject;
                if (item == null) return;
                if (item.Reference != null)
                {
                    cell.Value = !(bool)cell.Value;
                }
            }
        }
        private void searchButton_Click(object sender, EventArgs e)
        {
            if (massDownloadWorker.IsBusy)
                return;
            massDownloadWorker.RunWorkerAsync();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (massDownloadWorker.CancellationPending)
                return;
            if (_foundReferences)
            {
                importButton.Enabled = true;
            }
        }

        // User results in ui thread.
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                int index;
                index = (int)e.UserState;
                var item = _referenceIdentifierLookupItems[index] as LookupReferenceIdentifierItem;
                var row = this.mainGrid.Rows[index];
                mainGrid.ActiveRow = row;
                row.Selected = true;
                if (item.Result == Resources.Strings.MassReferenceIdentifier_Doublet_List)
                {
                    mainGrid.Rows[index].Cells["ResultIcon"].ToolTipText = item.Result;
                    item.ResultIcon = Properties.Resources.Information.ScaleBitmap();
                    item.Title = string.Format("[{0}]", Resources.Strings.MassReferenceIdentifier_Doublet_List);
                }
                else if (item.Result == Resources.Strings.MassReferenceIdentifier_Doublet_Project)
                {
                    mainGrid.Rows[index].Cells["ResultIcon"].ToolTipText = item.Result;
                    item.ResultIcon = Properties.Resources.Information.ScaleBitmap();
                    item.Title = string.Format("[{0}]", Resources.Strings.MassReferenceIdentifier_Doublet_Project);
                }
                else if (item.Reference == null)
                {
                    item.Result = Resources.Strings.MassReferenceIdentifier_NotFound;
                    item.ResultIcon = Properties.Resources.OnlineSearchFailure.ScaleBitmap();
                    item.Checked = false;
                    row.Cells[0].GetUIElement().Enabled = false;
                    row.Cells["Title"].Value = Resources.Strings.MassReferenceIdentifier_NotFound;
                }
                else if (this.Project.References.FindDuplicateByIdentifier(item.Reference) != null)
                {
                    item.Result = Resources.Strings.MassReferenceIdentifier_Doublet_Project;
                    item.ResultIcon = Properties.Resources.Information.ScaleBitmap();
                    item.Checked = false;
                    row.Cells[0].GetUIElement().Enabled = false;
                    row.Cells["ResultIcon"].ToolTipText = Resources.Strings.MassReferenceIdentifier_Doublet_Project;
                    row.Cells["Title"].Value = string.Format("[{0}]", Resources.Strings.MassReferenceIdentifier_Doublet_Project);
                }
                else
                {
                    if (_references.FindDuplicateByIdentifier(item.Reference) != null)
                    {
                        item.Result = Resources.Strings.MassReferenceIdentifier_Doublet_List;
                        item.ResultIcon = Properties.Resources.Information.ScaleBitmap();
                        item.Checked = false;
                        row.Cells[0].GetUIElement().Enabled = false;
                        row.Cells["ResultIcon"].ToolTipText = Resources.Strings.MassReferenceIdentifier_Doublet_List;
                    }
                    else
                    {
                        item.Result = Resources.Strings.Found;
                        _foundReferences = true;
                        item.ResultIcon = Properties.Resources.Done.ScaleBitmap();
                        item.Checked = true;
                        row.Cells[0].GetUIElement().Enabled = true;
                    }
                    _references.Add(item.Reference);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// Work thread.
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (WorkingProject == null)
                WorkingProject = new Project();
            try
            {
                for (int rowIndex = 0; rowIndex < this._referenceIdentifierLookupItems.Count; rowIndex++)
                {
                    // If the main form is closed while the
                    // process is still running, you don't want
                    // it to keep running.
                    if (massDownloadWorker.CancellationPending)
                        return;

                    var item = (LookupReferenceIdentifierItem)_referenceIdentifierLookupItems[rowIndex];
                    if (this.Project.References.ContainsIdentifier(item.ReferenceIdentifier))
                    {
                        item.Result = Resources.Strings.MassReferenceIdentifier_Doublet_Project;
                        massDownloadWorker.ReportProgress(0, rowIndex);
                        continue;
                    }
                    else if (item.Result == string.Empty)
                    {
                        item.Result = Resources.Strings.MassReferenceIdentifierDownload_Progress;

                        var task = _referenceIdentifierSupport.FindReferenceAsync(this.Project.Engine.TransformerManager, this.Project.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites, WorkingProject, item.ReferenceIdentifier, CancellationToken.None);
                        Task.WaitAll(task);
                        item.Reference = task.Result;
                        if (item.Result == Resources.Strings.MassReferenceIdentifierDownload_Progress)
                        {
                            item.Result = string.Empty;
                        }
                        if (item.Reference != null)
                        {
                            // try to get cover if only isbn available
                            if (Program.Engine.Settings.DataExchange.AutoDownloadCover && !string.IsNullOrEmpty(item.Reference.Isbn))
                            {
                                var coverLookup = new ZenlaNia.Citavi.DataExchange.CoverLookup();
                                var cover = coverLookup.Run(item.Reference.Isbn);
                                if (cover != null)
                                    item.Reference.SetCoverFromBitmap(cover);
                            }
                        }

                        massDownloadWorker.ReportProgress(0, rowIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                massDownloadWorker.CancelAsync();
            }
        }

        private void radioButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && addToListButton.Enabled)
            {
                applyIsbnButton_Click(sender, EventArgs.Empty);
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.identifierRadioButton.Checked)
            {
                this.isbnTextEditor.Focus();
            }
            else
            {
                addToListButton.Enabled = true;
            }
        }
        #endregion


        #region IUIElementDrawFilter Member

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is CheckBoxUIElement)
            {
                CheckBoxUIElement checkbox = drawParams.Element as CheckBoxUIElement;
                UltraGridRow row = checkbox.SelectableItem as UltraGridRow;
                LookupReferenceIdentifierItem item = row.ListObject as LookupReferenceIdentifierItem;
                if (!(item.Title != string.Empty && item.ResultIcon != null) || item.Reference == null)
                {
                    checkbox.Enabled = false;
                    checkbox.CheckState = CheckState.Unchecked;
                }
                else
                {
                    checkbox.Enabled = true;
                }
            }
            return false;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawElement;
        }
        #endregion

        #region Designer
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrint");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromFile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromScanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceDelete");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceDeleteAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceLookUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceExportExcel");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ProgressBarTool progressBarTool1 = new Infragistics.Win.UltraWinToolbars.ProgressBarTool("DownloadProgressbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CancelDownload");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceExportExcel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrint");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceDelete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceExportExcel");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferenceMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceExportExcel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceLookUp");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceDelete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferenceDeleteAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CustomizeIsbnTransformerFavorites");
            this.importButton = new ZenlaNia.Controls.Button();
            this.addToListButton = new ZenlaNia.Controls.Button();
            this.identifierRadioButton = new ZenlaNia.Controls.RadioButton();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.isbnTextEditor = new ZenlaNia.Controls.TextEditor();
            this.fileImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.clipboardRadioButton = new ZenlaNia.Controls.RadioButton();
            this.closeButton = new ZenlaNia.Controls.Button();
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.massDownloadWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Enabled = false;
            this.importButton.Location = new System.Drawing.Point(446, 483);
            this.importButton.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(125, 23);
            this.importButton.TabIndex = 8;
            this.importButton.Tag = "";
            this.importButton.Text = "Titel übernehmen";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // addToListButton
            // 
            this.addToListButton.Enabled = false;
            this.addToListButton.Location = new System.Drawing.Point(20, 126);
            this.addToListButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.addToListButton.Name = "addToListButton";
            this.addToListButton.Size = new System.Drawing.Size(185, 23);
            this.addToListButton.TabIndex = 6;
            this.addToListButton.Tag = "";
            this.addToListButton.Text = "Hinzufügen";
            this.addToListButton.Click += new System.EventHandler(this.applyIsbnButton_Click);
            // 
            // identifierRadioButton
            // 
            this.identifierRadioButton.AutoSize = true;
            this.identifierRadioButton.Checked = true;
            this.identifierRadioButton.Location = new System.Drawing.Point(20, 40);
            this.identifierRadioButton.Name = "identifierRadioButton";
            this.identifierRadioButton.Size = new System.Drawing.Size(238, 19);
            this.identifierRadioButton.TabIndex = 1;
            this.identifierRadioButton.TabStop = true;
            this.identifierRadioButton.Text = "aus ISBN, DOI, PubMed-, PMC-, arXiv-ID";
            this.identifierRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.identifierRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.identifierRadioButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
            // 
            // mainGrid
            // 
            this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolbarsManager.SetContextMenuUltra(this.mainGrid, "ContextMenu");
            appearance1.BackColor = System.Drawing.Color.White;
            this.mainGrid.DisplayLayout.Appearance = appearance1;
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            ultraGridBand1.Override.MaxSelectedCells = 1;
            ultraGridBand1.Override.MaxSelectedRows = 1;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.InterBandSpacing = 10;
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mainGrid.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            appearance3.ForeColor = System.Drawing.Color.Black;
            this.mainGrid.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mainGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.mainGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.mainGrid.DisplayLayout.Override.CellAppearance = appearance4;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.mainGrid.DisplayLayout.Override.CellPadding = 0;
            appearance5.TextHAlignAsString = "Left";
            appearance5.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance5;
            this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mainGrid.DisplayLayout.Override.MinRowHeight = 23;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mainGrid.Location = new System.Drawing.Point(0, 169);
            this.mainGrid.Margin = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(702, 304);
            this.mainGrid.TabIndex = 7;
            this.mainGrid.Text = "mainGrid";
            this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mainGrid_MouseClick);
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            appearance6.BackColor = System.Drawing.Color.White;
            this.toolbarsManager.MenuSettings.Appearance = appearance6;
            this.toolbarsManager.ShowFullMenusDelay = 500;
            appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool15.SharedPropsInternal.Caption = "FilePrint";
            buttonTool1.SharedPropsInternal.Caption = "ImportFromFile";
            buttonTool20.SharedPropsInternal.Caption = "ImportFromScanner";
            appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool3.SharedPropsInternal.Caption = "ReferenceDelete";
            buttonTool3.SharedPropsInternal.Enabled = false;
            buttonTool3.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            buttonTool9.SharedPropsInternal.Caption = "ReferenceDeleteAll";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool9.SharedPropsInternal.Enabled = false;
            buttonTool10.SharedPropsInternal.Caption = "ReferenceLookUp";
            buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool10.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            appearance9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Excel;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool12.SharedPropsInternal.Caption = "ReferenceExportExcel";
            progressBarTool1.SharedPropsInternal.Caption = "DownloadProgressbar";
            buttonTool16.SharedPropsInternal.Caption = "CancelDownload";
            popupMenuTool4.SharedPropsInternal.Caption = "FileMenu";
            popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool19.InstanceProps.IsFirstInGroup = true;
            buttonTool22.InstanceProps.IsFirstInGroup = true;
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19,
            buttonTool22});
            popupMenuTool5.SharedPropsInternal.Caption = "ContextMenu";
            buttonTool32.InstanceProps.IsFirstInGroup = true;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool25,
            buttonTool32});
            popupMenuTool6.SharedPropsInternal.Caption = "ReferenceMenu";
            buttonTool36.InstanceProps.IsFirstInGroup = true;
            buttonTool39.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool36,
            buttonTool39});
            popupMenuTool7.SharedPropsInternal.Caption = "EditMenu";
            buttonTool48.InstanceProps.IsFirstInGroup = true;
            popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool47,
            buttonTool48});
            buttonTool49.SharedPropsInternal.Caption = "CustomizeIsbnTransformerFavorites";
            buttonTool49.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool1,
            buttonTool20,
            buttonTool3,
            buttonTool9,
            buttonTool10,
            buttonTool12,
            progressBarTool1,
            buttonTool16,
            popupMenuTool4,
            popupMenuTool5,
            popupMenuTool6,
            popupMenuTool7,
            buttonTool49});
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(742, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 536);
            this.helpBox.TabIndex = 1;
            // 
            // paddingPanel
            // 
            this.paddingPanel.AutoScroll = true;
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(742, 536);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.isbnTextEditor);
            this.contentPanel.Controls.Add(this.fileImportRadioButton);
            this.contentPanel.Controls.Add(this.mainGrid);
            this.contentPanel.Controls.Add(this.clipboardRadioButton);
            this.contentPanel.Controls.Add(this.importButton);
            this.contentPanel.Controls.Add(this.identifierRadioButton);
            this.contentPanel.Controls.Add(this.addToListButton);
            this.contentPanel.Controls.Add(this.closeButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(702, 506);
            this.contentPanel.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(195, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading1;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Titel automatisch ermitteln";
            // 
            // isbnTextEditor
            // 
            this.isbnTextEditor.AcceptsTab = true;
            this.isbnTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.isbnTextEditor.Location = new System.Drawing.Point(275, 39);
            this.isbnTextEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.isbnTextEditor.Name = "isbnTextEditor";
            this.isbnTextEditor.Size = new System.Drawing.Size(427, 21);
            this.isbnTextEditor.TabIndex = 2;
            this.isbnTextEditor.TabStop = false;
            this.isbnTextEditor.Enter += new System.EventHandler(this.control_Enter);
            this.isbnTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.isbnTextEditor_KeyDown);
            // 
            // fileImportRadioButton
            // 
            this.fileImportRadioButton.AutoSize = true;
            this.fileImportRadioButton.Location = new System.Drawing.Point(20, 78);
            this.fileImportRadioButton.Name = "fileImportRadioButton";
            this.fileImportRadioButton.Size = new System.Drawing.Size(102, 19);
            this.fileImportRadioButton.TabIndex = 4;
            this.fileImportRadioButton.Text = "aus einer Datei";
            this.fileImportRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.fileImportRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.fileImportRadioButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
            // 
            // clipboardRadioButton
            // 
            this.clipboardRadioButton.AutoSize = true;
            this.clipboardRadioButton.Location = new System.Drawing.Point(20, 59);
            this.clipboardRadioButton.Name = "clipboardRadioButton";
            this.clipboardRadioButton.Size = new System.Drawing.Size(151, 19);
            this.clipboardRadioButton.TabIndex = 3;
            this.clipboardRadioButton.Text = "aus der Zwischenablage";
            this.clipboardRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.clipboardRadioButton.Enter += new System.EventHandler(this.control_Enter);
            this.clipboardRadioButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(577, 483);
            this.closeButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(125, 23);
            this.closeButton.TabIndex = 9;
            this.closeButton.Tag = "";
            this.closeButton.Text = "Schließen";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // _MassIsbnDownloadDialog_Toolbars_Dock_Area_Left
            // 
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Left";
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 536);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _MassIsbnDownloadDialog_Toolbars_Dock_Area_Right
            // 
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(942, 0);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Right";
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 536);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _MassIsbnDownloadDialog_Toolbars_Dock_Area_Top
            // 
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Top";
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(942, 0);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom
            // 
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 536);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom";
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(942, 0);
            this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // massDownloadWorker
            // 
            this.massDownloadWorker.WorkerReportsProgress = true;
            this.massDownloadWorker.WorkerSupportsCancellation = true;
            this.massDownloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.massDownloadWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.massDownloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // LookupReferenceIdentifierDialog
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(942, 536);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(950, 570);
            this.Name = "LookupReferenceIdentifierDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
