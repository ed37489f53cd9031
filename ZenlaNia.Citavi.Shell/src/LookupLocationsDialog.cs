using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Tables;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
namespace ZenlaNia.Citavi.Shell
{
    public class LookupLocationsDialog : ProjectShellForm
    {
        #region ctor

        internal LookupLocationsDialog(ProjectShellForm projectShell) : base(projectShell) => InitializeComponent();

        #endregion

        #region Variables

        private ZenlaNia.Citavi.DataExchange.LookupLocationsItemCollection _lookupLocationsItems = new ZenlaNia.Citavi.DataExchange.LookupLocationsItemCollection();
        private bool _cancelLookupLocations;
        private BackgroundWorker _locationsLookupWorker = new BackgroundWorker();
        private int _activeRowIndex = -1;
        private bool _foundLocations;
        private string _helpContextOrig;
        private List<Reference> _selectedReferences = new List<Reference>();
        private ReferenceIdentifierSupport _referenceIdentifierSupport = new ReferenceIdentifierSupport();

        private System.Windows.Forms.Timer startupTimer;
        private System.ComponentModel.IContainer components;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel mainPanel;
        private ZenlaNia.Controls.Button applyButton;
        private ZenlaNia.Controls.RadioButton allLocationsRadioButton;
        private ZenlaNia.Controls.Button searchButton;
        private ZenlaNia.Controls.RadioButton firstLocationRadioButton;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.CheckBox createDummyLocationCheckBox;
        private ZenlaNia.Controls.Label selectionLabel;
        private ZenlaNia.Controls.TextEditor selectionTextEditor;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Controls.Label titleLabel;

        #endregion

        #region Properties

        internal IList<Reference> References => _selectedReferences;

        #endregion

        #region Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            mainGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
            helpBox.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }
        private void InvokeActiveRow()
        {
            if (_activeRowIndex == -1)
                return;

            mainGrid.ActiveRow = mainGrid.Rows[_activeRowIndex];
            mainGrid.ActiveRow.Selected = true;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                if (_locationsLookupWorker != null && _locationsLookupWorker.IsBusy)
                    _locationsLookupWorker.CancelAsync();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            base.OnClosing(e);
        }
        protected override async void OnLoad(EventArgs e)
        {
            Initialize();
            mainGrid.DataSource = _lookupLocationsItems;
            _locationsLookupWorker.WorkerReportsProgress = true;
            _locationsLookupWorker.WorkerSupportsCancellation = true;
            _locationsLookupWorker.DoWork += worker_DoWork;
            _locationsLookupWorker.ProgressChanged += worker_ProgressChanged;
            _locationsLookupWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            applyButton.Enabled = false;
            base.OnLoad(e);
            await RefreshHelpContextAsync(true);
            startupTimer.Start();
        }
        private void Initialize()
        {
            var collection = new ComboBoxHelperCollection();

            var parentShellTableForm = DialogOwner as ISupportReferenceSelection;
            var selected = parentShellTableForm != null && parentShellTableForm.IsAllSelected == false
                 ? parentShellTableForm.GetSelectedReferences().Where(reference => reference.HasCoreField(ReferenceTypeCoreFieldId.Isbn) && !string.IsNullOrEmpty(reference.Isbn)) : null;

            var filtered = parentShellTableForm != null && parentShellTableForm.HasFilter
                ? parentShellTableForm.GetFilteredReferences().Where(reference => reference.HasCoreField(ReferenceTypeCoreFieldId.Isbn) && !string.IsNullOrEmpty(reference.Isbn)) : null;

            if (selected != null && selected.Any())
            {
                int selectedCount = selected.Count();
                collection.Add(selected, StringUtility.FormatSmart(Strings.LookupLocations_ReferenceSelectionSelected_Smart, selectedCount));
            }

            if (filtered != null && filtered.Any())
            {
                var filteredCount = filtered.Count();
                var text = StringUtility.FormatSmart(Strings.LookupLocations_ReferenceSelectionFiltered_Smart, filteredCount);
                collection.Add(filtered, text);
            }

            var all = Project.References.Where(reference => reference.HasCoreField(ReferenceTypeCoreFieldId.Isbn) && !string.IsNullOrEmpty(reference.Isbn));
            var allCount = all.Count();
            if(all.Any())
                collection.Add(all, StringUtility.FormatSmart(Strings.LookupLocations_ReferenceSelectionAll_Smart, allCount));
            selectionTextEditor.ListItems = collection;

            if (collection.Count > 0)
            {
                selectionTextEditor.SelectedIndex = selected != null && selected.Any() || filtered != null && filtered.Any() ? 0 : selectionTextEditor.ListItems.Count() - 1;

            }
            else
            {
                searchButton.Enabled = false;
                applyButton.Enabled = false;
            }
            
            createDummyLocationCheckBox.Checked = Program.Engine.Settings.DataExchange.LookupLocationsCreateDummy;
            firstLocationRadioButton.Checked = Program.Engine.Settings.DataExchange.LookupLocationsStopAfterFirstHit;
            allLocationsRadioButton.Checked = !Program.Engine.Settings.DataExchange.LookupLocationsStopAfterFirstHit;
        }
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, selectionLabel, firstLocationRadioButton,allLocationsRadioButton, createDummyLocationCheckBox,  searchButton, applyButton, closeButton, titleLabel);
            Icon = Properties.Resources.CitaviProgramIcon;

            var padding = Control2.ScaleX(20);
            using (var g = applyButton.CreateGraphics())
            {
                var width = g.MeasureString(applyButton.Text, applyButton.Font);                
                applyButton.Width = padding + (int)width.Width + padding;
                var margin = closeButton.Margin.Left + applyButton.Margin.Right;
                applyButton.Left = closeButton.Left - margin - applyButton.Width;                
            }

            using (var g = searchButton.CreateGraphics())
            {
                var width = g.MeasureString(searchButton.Text, searchButton.Font);
                searchButton.Width = padding + (int)width.Width + padding;
                var margin = applyButton.Margin.Left + searchButton.Margin.Right;
                searchButton.Left = applyButton.Left - margin - searchButton.Width;
            }
            RefreshHelpContextAsync(true);
            base.Localize();
        }
        private async Task RefreshHelpContextAsync(bool forceRefresh)
        {
            try
            {
                if (!forceRefresh && helpBox.Rtf == _helpContextOrig) return;

                helpBox.ShowHelp(HelpContext.None);
                var rtf = await HelpPathHelper.FindHelpPathOnlineAsync(HelpContext.LookupLocations, null, Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName);
                var builder = new DocumentBuilder();
                builder.InsertRtf(rtf);
                builder.Font.ClearFormatting();
                builder.ParagraphFormat.ClearFormatting();
                builder.Writeln();
                
                foreach (var item in Project.Engine.Settings.DataExchange.OnlineTransformerLookupLocationsFavorites)
                {
                    var transformer = Program.Engine.TransformerManager.GetById(item.Id);
                    if (transformer == null)
                        continue;
                    builder.Writeln();
                    builder.Write("●  ");
                    builder.Write(transformer.Name);
                }

                builder.Writeln();
                builder.Writeln();
                builder.Write(Strings.ShowLocationTransformerDialogHelpContextPart);
                builder.Writeln();

                var helpText = string.Empty;
                using (var saveMemoryStream = new MemoryStream())
                {
                    builder.Document.Save(saveMemoryStream, SaveFormat.Rtf);
                    helpText = Encoding.Default.GetString(saveMemoryStream.ToArray());
                }
                helpBox.SetHelpText(helpText);
                _helpContextOrig = helpBox.Rtf;
                helpBox.Refresh();
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
        }
        private void SetEnableState(bool enable)
        {
            if (IsDisposed || Disposing) return;
            searchButton.Enabled = enable;
            createDummyLocationCheckBox.Enabled = enable;
            allLocationsRadioButton.Enabled = enable;
            firstLocationRadioButton.Enabled = enable;
            applyButton.Enabled = enable;
            NativeMethods.EnableWindow(helpBox.Handle, enable);
            foreach (var item in mainPanel.Controls)
            {
                if (item != closeButton)
                {
                    NativeMethods.EnableWindow(((Control)item).Handle, enable);
                }

                if (item is TextEditor && !enable)
                    ((Control)item).BackColor = Color.White;
            }
            
            closeButton.Text = enable ? ControlTexts.CloseButton : ControlTexts.CancelButton;
        }
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            if (key.Equals("ShowLocationTransformerFavoriteDialog", StringComparison.Ordinal))
            {
                if (ProjectShell.ShowOptionsDialog(this, OptionsDialogPage.ResearchLocation) == DialogResult.OK)
                {
                    RefreshHelpContextAsync(true);
                }
                return;
            }
            base.PerformCommand(key, tool, listToolItem, tag);
        }
        #endregion

        #region Private methods

        private void applyButton_Click(object sender, EventArgs e)
        {           
            Location tempLocation = null;
            var tmpLookupLocationsItems = new List<ZenlaNia.Citavi.DataExchange.LookupLocationsItem>();
            foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsItem item in _lookupLocationsItems)
            {
                tmpLookupLocationsItems.Add(item);
            }
            foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsItem item in tmpLookupLocationsItems)
            {
                if (item.Checked)
                {
                    tempLocation = null;
                    foreach (Location tmp_l in item.Reference.Locations)
                    {
                        if (tmp_l.IsDummy)
                        {
                            tempLocation = tmp_l;
                            break;
                        }
                    }

                    bool found = false;
                    foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsResult result in item.LookupLocationResultList)
                    {
                        if (result.Locations != null)
                        {
                            foreach (Location loc in result.Locations)
                            {
                                if (item.Reference.Locations.FindFullName(loc.FullName) == null)
                                {
                                    item.Reference.Locations.Add(loc);
                                }
                                found = true;
                            }
                        }
                    }


                    if (tempLocation != null)
                    {
                        
                        if(createDummyLocationCheckBox.Checked)
                        {

                            if (firstLocationRadioButton.Checked && found)
                            {
                                item.Reference.Locations.Remove(tempLocation);
                            }
                            else
                            {

                                foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsResult result in item.LookupLocationResultList)
                                {
                                    if (result.Locations != null)
                                    {
                                        tempLocation.UpdateLookupText(result.TransformerName);
                                        if(tempLocation.Notes.Length == 0)
                                        {
                                            item.Reference.Locations.Remove(tempLocation);
                                            break;
                                        }

                                        
                                    }
                                }
                            }
                            
                        }
                        else
                        {
                            item.Reference.Locations.Remove(tempLocation);
                        }
                    }
                                                            
                    if(createDummyLocationCheckBox.Checked)
                    {
                        
                        if( (firstLocationRadioButton.Checked && !found) || allLocationsRadioButton.Checked)
                        {
                            bool insert_dummy = false;

                            if (tempLocation == null)
                            {
                                tempLocation = new Location(item.Reference, LocationType.Library, (string)null, "");
                                insert_dummy = true;
                            }
                            tempLocation.CallNumber = Strings.LookupLocations_DummyLocationCallNumber;
                            
                            string notes = string.Empty;

                            foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsResult result in item.LookupLocationResultList)
                            {
                                if (result.Locations == null)
                                {
                                    notes = notes + result.TransformerName + "\n";
                                }
                            }
                            if( notes.Length > 0)
                            {
                                tempLocation.Notes = string.Format(Strings.LookupLocations_DummyLocationNotes, DateTime.Now.ToString(Program.Engine.Settings.General.DateTimeFormat), notes);
                                if (insert_dummy)
                                {
                                    item.Reference.Locations.Add(tempLocation);
                                }
                            }                            
                            
                            tempLocation = null;
                        }
                                                
                    }
                    item.Reference.Locations.Sort();
                }
            }
            Program.Engine.Settings.DataExchange.LookupLocationsCreateDummy = createDummyLocationCheckBox.Checked;
            Program.Engine.Settings.DataExchange.LookupLocationsStopAfterFirstHit = firstLocationRadioButton.Checked;
            MessageBox.Show(this, Strings.LookupLocations_ApplySuccessfully, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;

        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool foundFinal = false;
            try
            {
                if (createDummyLocationCheckBox.Checked)
                {
                    foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsItem item in _lookupLocationsItems)
                    {
                        if (item.LocationsText.Length > 0 && item.Result != Strings.LookupLocations_OnlyDuplicates )
                        {
                            foundFinal = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error);
            }

            SetEnableState(true);
            applyButton.Enabled = foundFinal || _foundLocations;
            _cancelLookupLocations = false;
            Refresh();
        }
        private delegate void UpdateStatusCallback(String text);
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                int index = (int)e.UserState;
                var item = _lookupLocationsItems[index] as ZenlaNia.Citavi.DataExchange.LookupLocationsItem;
                string entries = item.LocationsText;
                if (!String.IsNullOrEmpty(entries))
                {
                    if (entries.Length > 80)
                    {
                        entries = entries.Substring(0, 77) + "...";
                    }
                    mainGrid.Rows[index].Cells["LocationsText"].ToolTipText = entries;
                }

                if (item.FoundLocations)
                {
                    bool onlyDuplicates = true;
                    foreach(ZenlaNia.Citavi.DataExchange.LookupLocationsResult result in item.LookupLocationResultList)
                    {
                        if (!result.OnlyDuplicates)
                        {
                            onlyDuplicates = false;
                            break;
                        }
                    }
                    if (onlyDuplicates)
                    {
                        mainGrid.Rows[index].Cells[2].ToolTipText = Strings.LookupLocations_OnlyDuplicates;
                        mainGrid.Rows[index].Cells[1].ToolTipText = item.Result;
                        item.ResultIcon = (Image)Properties.Resources.Information.ScaleBitmap();
                    }
                    else
                    {
                        _foundLocations = true;
                        item.Result = Strings.Found;
                        item.ResultIcon = (Image)Properties.Resources.Done.ScaleBitmap();
                        mainGrid.Rows[index].Cells[2].ToolTipText = Strings.LookupLocations_FoundLocations;
                    }
                }
                else
                {
                    item.ResultIcon = (Image)Properties.Resources.OnlineSearchFailure.ScaleBitmap();
                    mainGrid.Rows[index].Cells[2].ToolTipText = Strings.LookupLocations_NothingFound;
                }
                Refresh();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int pos = 0;
                MethodInvoker mi = new MethodInvoker(InvokeActiveRow);
                foreach (ZenlaNia.Citavi.DataExchange.LookupLocationsItem item in _lookupLocationsItems)
                {

                    _activeRowIndex = pos;
                    if (_cancelLookupLocations)
                    {
                        _locationsLookupWorker.CancelAsync();
                        return;
                    }
                    item.LookupLocationResultList.Clear();

                    item.CreateDummyLocation = createDummyLocationCheckBox.Checked;
                    
                    item.Result = Strings.MassReferenceIdentifierDownload_Progress;
                    mainGrid.Invoke(mi);

                    var transformers = new List<Transformer>();
                    foreach(DataExchangeFavorite d in Program.Engine.Settings.DataExchange.OnlineTransformerLookupLocationsFavorites)
                    {
                            Transformer t = Program.Engine.TransformerManager.GetById(d.Id);
                            if (t == null)
                                continue;
                            transformers.Add(t);

                    }
                    _referenceIdentifierSupport.FindLocations(transformers, item, firstLocationRadioButton.Checked);

                    if (item.Result == Strings.MassReferenceIdentifierDownload_Progress)
                    {
                        item.Result = string.Empty;
                    }
                    _selectedReferences.Add(item.Reference);
                    _locationsLookupWorker.ReportProgressSafe(0, pos);
                    pos++;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
        }

        private async void control_Enter(object sender, EventArgs e)
        {
            try
            {
                if (sender == createDummyLocationCheckBox)
                {
                    helpBox.ShowHelp(HelpContext.LookupLocationsCreateDummyLocation);
                }
                else if(sender == firstLocationRadioButton)
                {
                    helpBox.ShowHelp(HelpContext.LookupLocationsStopAfterFirstHit); 
                }
                else if (sender == allLocationsRadioButton)
                {
                    helpBox.ShowHelp(HelpContext.LookupLocationsAllHits);
                }
                else
                {
                    await RefreshHelpContextAsync(false);
                }
            }
            finally
            {
                helpBox.ResumeLayout();
            }
        }

        private void MainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns[0].Header.Caption = FormattableString.Invariant($"{Strings.MassReferenceIdentifier_Title}");
            e.Layout.Bands[0].Columns[0].Width = 120;
            e.Layout.Bands[0].Columns[0].MinWidth = 120;
            e.Layout.Bands[0].Columns[1].Header.Caption = FormattableString.Invariant($"{Strings.MassReferenceIdentifier_Author}");
            e.Layout.Bands[0].Columns[1].MinWidth = 120;
            e.Layout.Bands[0].Columns[2].Header.Caption = string.Empty;
            e.Layout.Bands[0].Columns[2].Width = 18;
            e.Layout.Bands[0].Columns[2].LockedWidth = true;
            e.Layout.Bands[0].Columns[3].Header.Caption = FormattableString.Invariant($"{Strings.MassReferenceIdentifier_Result}");
            e.Layout.Bands[0].Columns[3].Hidden = true;
            e.Layout.Bands[0].Columns[4].Header.Caption = FormattableString.Invariant($"{Strings.LookupLocations_Locations}");
            e.Layout.Bands[0].Columns[4].LockedWidth = true;
            e.Layout.Bands[0].Columns[0].SortIndicator = SortIndicator.Disabled;
            e.Layout.Bands[0].Columns[1].SortIndicator = SortIndicator.Disabled;
            e.Layout.Bands[0].Columns[2].SortIndicator = SortIndicator.Disabled;
            e.Layout.Bands[0].Columns[3].SortIndicator = SortIndicator.Disabled;
            e.Layout.Bands[0].Columns[4].SortIndicator = SortIndicator.Disabled;
        }


        #endregion

        private void selectionTextEditor_AutoCompleted(object sender, EventArgs e)
        {
            _lookupLocationsItems.Clear();
            _lookupLocationsItems.AddRange(((IEnumerable<Reference>)selectionTextEditor.SelectedItem).ToList());
            searchButton.Enabled = true;
            applyButton.Enabled = false;
            createDummyLocationCheckBox.Enabled = true;
            firstLocationRadioButton.Enabled = true;
            allLocationsRadioButton.Enabled = true;
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            if (_locationsLookupWorker.IsBusy)
                return;
            _selectedReferences.Clear();
            SetEnableState(false);
            _locationsLookupWorker.RunWorkerAsync();            
        }

        private void startupTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                startupTimer.Stop();
                if (Disposing) return;
                if (IsDisposed) return;

                if (!selectionTextEditor.ListItems.Any())
                {
                    MessageBox.Show(this, Strings.LookupLocations_NoReferenceWithISBNFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (ObjectDisposedException)
            {
                // swallow
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error);
            }
        }

        private void ultraStatusBar1_ButtonClick(object sender, PanelEventArgs e)
        {
            _cancelLookupLocations = true;
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            if (firstLocationRadioButton.Enabled)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                _locationsLookupWorker.CancelAsync();
                _cancelLookupLocations = true;
                SetEnableState(true);
            }
            
        }

        #region Designer

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var appearance1 = new Infragistics.Win.Appearance();
            var ultraGridBand1 = new UltraGridBand("", -1);
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            applyButton = new ZenlaNia.Controls.Button();
            searchButton = new ZenlaNia.Controls.Button();
            mainGrid = new ZenlaNia.Controls.UltraGrid();
            startupTimer = new System.Windows.Forms.Timer(components);
            helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            _paddingPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _paddingPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _paddingPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _paddingPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            paddingPanel = new System.Windows.Forms.Panel();
            mainPanel = new System.Windows.Forms.Panel();
            titleLabel = new ZenlaNia.Controls.Label();
            allLocationsRadioButton = new ZenlaNia.Controls.RadioButton();
            firstLocationRadioButton = new ZenlaNia.Controls.RadioButton();
            closeButton = new ZenlaNia.Controls.Button();
            createDummyLocationCheckBox = new ZenlaNia.Controls.CheckBox();
            selectionLabel = new ZenlaNia.Controls.Label();
            selectionTextEditor = new ZenlaNia.Controls.TextEditor();
            ((System.ComponentModel.ISupportInitialize)mainGrid).BeginInit();
            paddingPanel.SuspendLayout();
            mainPanel.SuspendLayout();
            SuspendLayout();
            // 
            // applyButton
            // 
            applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            applyButton.Enabled = false;
            applyButton.Location = new System.Drawing.Point(444, 483);
            applyButton.Margin = new Padding(3, 3, 5, 3);
            applyButton.Name = "applyButton";
            applyButton.Size = new System.Drawing.Size(125, 23);
            applyButton.TabIndex = 9;
            applyButton.Tag = "";
            applyButton.Text = "Standorte eintragen ";
            applyButton.Click += applyButton_Click;
            // 
            // searchButton
            // 
            searchButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            searchButton.Enabled = false;
            searchButton.Location = new System.Drawing.Point(311, 483);
            searchButton.Margin = new Padding(3, 3, 5, 3);
            searchButton.Name = "searchButton";
            searchButton.Size = new System.Drawing.Size(125, 23);
            searchButton.TabIndex = 1;
            searchButton.Tag = "";
            searchButton.Text = "Standorte suchen";
            searchButton.Click += searchButton_Click;
            // 
            // mainGrid
            // 
            mainGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            mainGrid.DisplayLayout.Appearance = appearance1;
            mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            ultraGridBand1.Override.MaxSelectedCells = 1;
            ultraGridBand1.Override.MaxSelectedRows = 1;
            mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            mainGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            mainGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = SystemColors.GrayText;
            mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            mainGrid.DisplayLayout.InterBandSpacing = 10;
            mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.ForeColor = SystemColors.ControlText;
            mainGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.ForeColor = Color.Black;
            mainGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            mainGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            mainGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            mainGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            mainGrid.DisplayLayout.Override.CellAppearance = appearance7;
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            mainGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.TextHAlignAsString = "Left";
            appearance8.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            mainGrid.DisplayLayout.Override.HeaderAppearance = appearance8;
            mainGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            mainGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            mainGrid.Location = new System.Drawing.Point(0, 142);
            mainGrid.Margin = new Padding(3, 3, 10, 10);
            mainGrid.Name = "mainGrid";
            mainGrid.Size = new System.Drawing.Size(702, 328);
            mainGrid.TabIndex = 6;
            mainGrid.Text = "mainGrid";
            mainGrid.MouseEnter += control_Enter;
            mainGrid.InitializeLayout += MainGrid_InitializeLayout;
            // 
            // startupTimer
            // 
            startupTimer.Interval = 500;
            startupTimer.Tick += startupTimer_Tick;
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new System.Drawing.Point(742, 0);
            helpBox.Margin = new Padding(0);
            helpBox.Name = "helpBox";
            helpBox.Size = new System.Drawing.Size(200, 536);
            helpBox.TabIndex = 14;
            // 
            // _paddingPanel_Toolbars_Dock_Area_Left
            // 
            _paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _paddingPanel_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            _paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _paddingPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _paddingPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            _paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
            _paddingPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 536);
            // 
            // _paddingPanel_Toolbars_Dock_Area_Right
            // 
            _paddingPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _paddingPanel_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            _paddingPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _paddingPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _paddingPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(942, 0);
            _paddingPanel_Toolbars_Dock_Area_Right.Name = "_paddingPanel_Toolbars_Dock_Area_Right";
            _paddingPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 536);
            // 
            // _paddingPanel_Toolbars_Dock_Area_Top
            // 
            _paddingPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _paddingPanel_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            _paddingPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _paddingPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _paddingPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _paddingPanel_Toolbars_Dock_Area_Top.Name = "_paddingPanel_Toolbars_Dock_Area_Top";
            _paddingPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(942, 0);
            // 
            // _paddingPanel_Toolbars_Dock_Area_Bottom
            // 
            _paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            _paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _paddingPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 536);
            _paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
            _paddingPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(942, 0);
            // 
            // paddingPanel
            // 
            paddingPanel.AutoScroll = true;
            paddingPanel.Controls.Add(mainPanel);
            paddingPanel.Cursor = Cursors.Default;
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 10);
            paddingPanel.Size = new System.Drawing.Size(742, 536);
            paddingPanel.TabIndex = 19;
            paddingPanel.Enter += control_Enter;
            paddingPanel.MouseEnter += control_Enter;
            // 
            // mainPanel
            // 
            mainPanel.AutoScroll = true;
            mainPanel.Controls.Add(titleLabel);
            mainPanel.Controls.Add(applyButton);
            mainPanel.Controls.Add(allLocationsRadioButton);
            mainPanel.Controls.Add(searchButton);
            mainPanel.Controls.Add(firstLocationRadioButton);
            mainPanel.Controls.Add(closeButton);
            mainPanel.Controls.Add(createDummyLocationCheckBox);
            mainPanel.Controls.Add(selectionLabel);
            mainPanel.Controls.Add(selectionTextEditor);
            mainPanel.Controls.Add(mainGrid);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new System.Drawing.Point(20, 20);
            mainPanel.Margin = new Padding(3, 3, 3, 5);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new System.Drawing.Size(702, 506);
            mainPanel.TabIndex = 1;
            // 
            // titleLabel
            // 
            titleLabel.Location = new System.Drawing.Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(131, 21);
            titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            titleLabel.TabIndex = 14;
            titleLabel.Text = "Standorte suchen";
            // 
            // allLocationsRadioButton
            // 
            allLocationsRadioButton.AutoSize = true;
            allLocationsRadioButton.Location = new System.Drawing.Point(20, 92);
            allLocationsRadioButton.Name = "allLocationsRadioButton";
            allLocationsRadioButton.Size = new System.Drawing.Size(295, 19);
            allLocationsRadioButton.TabIndex = 13;
            allLocationsRadioButton.TabStop = true;
            allLocationsRadioButton.Text = "Für jeden Titel alle gefundenen Standorte eintragen";
            allLocationsRadioButton.Enter += control_Enter;
            allLocationsRadioButton.MouseEnter += control_Enter;
            // 
            // firstLocationRadioButton
            // 
            firstLocationRadioButton.AutoSize = true;
            firstLocationRadioButton.Location = new System.Drawing.Point(20, 70);
            firstLocationRadioButton.Margin = new Padding(3, 3, 3, 2);
            firstLocationRadioButton.Name = "firstLocationRadioButton";
            firstLocationRadioButton.Size = new System.Drawing.Size(347, 19);
            firstLocationRadioButton.TabIndex = 13;
            firstLocationRadioButton.TabStop = true;
            firstLocationRadioButton.Text = "Für jeden Titel nur den ersten gefundenen Standort eintragen";
            firstLocationRadioButton.Enter += control_Enter;
            firstLocationRadioButton.MouseEnter += control_Enter;
            // 
            // closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.Location = new System.Drawing.Point(577, 483);
            closeButton.Margin = new Padding(3, 10, 10, 10);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(125, 23);
            closeButton.TabIndex = 3;
            closeButton.Tag = "";
            closeButton.Text = "Schließen";
            closeButton.Click += cancelledButton_Click;
            // 
            // createDummyLocationCheckBox
            // 
            createDummyLocationCheckBox.AutoSize = true;
            createDummyLocationCheckBox.Location = new System.Drawing.Point(20, 114);
            createDummyLocationCheckBox.Margin = new Padding(5, 2, 5, 5);
            createDummyLocationCheckBox.Name = "createDummyLocationCheckBox";
            createDummyLocationCheckBox.Size = new System.Drawing.Size(197, 19);
            createDummyLocationCheckBox.TabIndex = 12;
            createDummyLocationCheckBox.Text = "Erfolglose Suche dokumentieren";
            createDummyLocationCheckBox.Enter += control_Enter;
            createDummyLocationCheckBox.MouseEnter += control_Enter;
            // 
            // selectionLabel
            // 
            selectionLabel.AutoSize = false;
            selectionLabel.Location = new System.Drawing.Point(17, 41);
            selectionLabel.Name = "selectionLabel";
            selectionLabel.Size = new System.Drawing.Size(165, 15);
            selectionLabel.TabIndex = 11;
            selectionLabel.Text = "Standorte suchen bei:";
            // 
            // selectionTextEditor
            // 
            selectionTextEditor.AllowCut = false;
            selectionTextEditor.AllowPaste = false;
            selectionTextEditor.AllowUndo = false;
            selectionTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            selectionTextEditor.Cursor = Cursors.Arrow;
            selectionTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            selectionTextEditor.Label = selectionLabel;
            selectionTextEditor.Location = new System.Drawing.Point(185, 38);
            selectionTextEditor.Name = "selectionTextEditor";
            selectionTextEditor.ReadOnly = true;
            selectionTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            selectionTextEditor.Size = new System.Drawing.Size(517, 21);
            selectionTextEditor.TabIndex = 10;
            selectionTextEditor.AutoCompleted += selectionTextEditor_AutoCompleted;
            selectionTextEditor.Enter += control_Enter;
            selectionTextEditor.MouseEnter += control_Enter;
            // 
            // LookupLocationsDialog
            // 
            ClientSize = new System.Drawing.Size(942, 536);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            Controls.Add(_paddingPanel_Toolbars_Dock_Area_Left);
            Controls.Add(_paddingPanel_Toolbars_Dock_Area_Right);
            Controls.Add(_paddingPanel_Toolbars_Dock_Area_Top);
            Controls.Add(_paddingPanel_Toolbars_Dock_Area_Bottom);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(950, 570);
            Name = "LookupLocationsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Citavi";
            Enter += control_Enter;
            ((System.ComponentModel.ISupportInitialize)mainGrid).EndInit();
            paddingPanel.ResumeLayout(false);
            mainPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
