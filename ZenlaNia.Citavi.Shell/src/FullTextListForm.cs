/*
 * Shows the project's full-text extraction results in a grouped grid and lets users with write
 * permission run extraction again. Loading and the "Aktualisieren" link both go through
 * InitializeAsync, which fetches the results, caches them in _fullTextExtractions, counts the
 * not-extracted items and calls UpdateControls to rebind the grid, refresh the group captions and
 * set the extract options. extractButton_Click picks the locations to extract and runs the
 * extraction while progress callbacks update the cached items, then reloads. _isBusy and _cts tie
 * the running extraction to the close button, which cancels instead of closing while an extraction
 * is in progress.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class FullTextListForm : ProjectShellForm
    {
        #region Protected Properties

        protected override bool IsLoadedAsynchronously => true;

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// Extraction controls are hidden unless the project is read-write and not a review
        /// project. The results are then fetched, and any failure closes the form. base.LoadAsync
        /// is still awaited after such a Close.
        /// </summary>
        protected override async Task LoadAsync()
        {
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // disable extraction options without write permission or in review mode
            if (!write || Project.ProjectType == ProjectType.Review)
            {
                extractLabel.Visible = false;
                extractButton.Enabled = false;
                extractButton.Visible = false;
                extractNotExtractedRadioButton.Enabled = false;
                extractNotExtractedRadioButton.Visible = false;
                extractSelectedRadioButton.Enabled = false;
                extractSelectedRadioButton.Visible = false;
            }

            // Cancellation closes the form silently. Cloud API and job exceptions get the cloud
            // error dialog, and any other exception gets a message box; each of these paths then
            // closes the form.
            try
            {
                // Only the token of this local source leaves the block and nothing cancels it, so
                // the close button cannot stop this fetch; it acts only on _cts.
                using (var cancellationTokenSource = new CancellationTokenSource())
                {
                    await InitializeAsync(cancellationTokenSource.Token);
                }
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
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }

            await base.LoadAsync();
        }

        #endregion Protected Methods

        #region Internal Contructors

        internal FullTextListForm(ProjectShell projectShell) : base(projectShell)
        {
            InitializeComponent();
        }

        #endregion Internal Contructors

        #region Private Fields

        /// <summary>
        /// Created fresh for each extraction run. closeButton_Click cancels it while _isBusy is
        /// set, and it is disposed before being replaced and in Dispose.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Replaced by each InitializeAsync. HandleExtractionProgress and the double-click handler
        /// change the Result of its items in place.
        /// </summary>
        private NotificationCollection<FullTextExtraction> _fullTextExtractions;
        /// <summary>
        /// True only while ExtractAsync is awaited and cleared in a finally block.
        /// closeButton_Click and UpdateGui both branch on it.
        /// </summary>
        private bool _isBusy;
        private int _selectedCount;
        private int _notExtractedCount;

        #endregion Private Fields

        #region Protected Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);

            mainGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.DarkDark;
            mainGrid.DisplayLayout.DefaultSelectedForeColor = Color.White;

            mainGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;

            mainGrid.DisplayLayout.GroupByBox.Appearance.BackColor = colorScheme.Dark;
            mainGrid.DisplayLayout.GroupByBox.ButtonConnectorColor = colorScheme.Light;
            mainGrid.DisplayLayout.Override.RowSelectorAppearance.BackColor = colorScheme.Dark;

            base.ChangeColorScheme(colorScheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cts != null)
                    _cts.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a flat list of data rows in tree nodes, even if they have children.
        /// </summary>
        private void CollectSelectedDataRows(IEnumerable<UltraGridRow> selectedRows, List<UltraGridRow> dataRows)
        {
            // A group-by row is replaced by its child rows, recursively, so nested groupings
            // flatten to plain data rows. For example, a selected group holding 3 rows plus one
            // other selected row gives 4 entries. A row reached both directly and through its
            // selected group is added twice.
            foreach (var row in selectedRows)
            {
                if (row is UltraGridGroupByRow groupRow)
                    CollectSelectedDataRows(groupRow.Rows.Cast<UltraGridRow>().Select(childRow => childRow), dataRows);
                else
                    dataRows.Add(row);
            }
        }

        private List<FullTextExtraction> GetSelectedFullTextExtractions()
        {
            var selectedRows = new List<UltraGridRow>();
            CollectSelectedDataRows(mainGrid.Selected.Rows.Cast<UltraGridRow>().Select(row => row), selectedRows);

            // Distinct collapses source items that were collected more than once by the recursion
            // above.
            var fullExtractions = selectedRows.Select(row => row.GetSourceItem<FullTextExtraction, FullTextExtractionDisplayItem>()).Distinct();
            return fullExtractions.ToList();
        }

        /// <summary>
        /// _selectedCount is computed here from the grid before it is rebound. UpdateExtractOptions
        /// counts the selection again after rebinding.
        /// </summary>
        private async Task InitializeAsync(CancellationToken cancellationToken)
        {
            var fullTextExtractions = await new FullTextManager(Project).FetchFullTextExtractionResultsAsync(cancellationToken);

            _fullTextExtractions = new NotificationCollection<FullTextExtraction>(fullTextExtractions);

            _notExtractedCount = _fullTextExtractions.Where(item => item.Result == FullTextExtractionResult.NotExtracted).Count();
            _selectedCount = GetSelectedFullTextExtractions().Count;

            UpdateControls();
        }

        /// <summary>
        /// The radio button texts are not set here because they carry counts; UpdateControls and
        /// mainGrid_AfterSelectChange fill them in.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, titleLabel, extractLabel, extractButton, closeButton);

            // Customizer is reached through a static property, so the customized tooltip string
            // applies to grid resources beyond this grid.
            var resourceCustomizer = Infragistics.Win.UltraWinGrid.Resources.Customizer;
            resourceCustomizer.SetCustomizedString("GroupByButtonToolTip", Strings.GroupByButtonToolTip);

            updateLabel.Text = Strings.Update;
            mainGrid.DisplayLayout.Bands[0].Columns["ShortTitle"].Header.Caption = ControlTexts.FullTextListForm_mainGrid_ShortTitleHeaderCaption;
            mainGrid.DisplayLayout.Bands[0].Columns["Address"].Header.Caption = ControlTexts.FullTextListForm_mainGrid_AddressHeaderCaption;
            mainGrid.DisplayLayout.Bands[0].Columns["LinkedResourceType"].Header.Caption = ControlTexts.FullTextListForm_mainGrid_AddressInfoHeaderCaption;
            mainGrid.DisplayLayout.Bands[0].Columns["ExtractionResult"].Header.Caption = ControlTexts.FullTextListForm_mainGrid_ExtractionResultHeaderCaption;
            mainGrid.DisplayLayout.Bands[0].Columns["ExtractionStatus"].Header.Caption = ControlTexts.FullTextListForm_mainGrid_ExtractionStatusHeaderCaption;

            base.Localize();
        }

        /// <summary>
        /// Acts only with write permission. While busy it disables the grid and the options, turns
        /// the close button into a cancel button and shows the progress bar. Otherwise it enables
        /// everything, and UpdateExtractOptions narrows the extract state afterwards.
        /// </summary>
        protected override void UpdateGui()
        {
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (write)
            {
                if (_isBusy)
                {
                    mainGrid.Enabled = false;
                    extractNotExtractedRadioButton.Enabled = false;
                    extractSelectedRadioButton.Enabled = false;
                    extractButton.Enabled = false;

                    closeButton.Text = ControlTexts.CancelButton;
                    mainProgressBar.Visible = true;
                }
                else
                {
                    mainGrid.Enabled = true;
                    extractNotExtractedRadioButton.Enabled = true;
                    extractSelectedRadioButton.Enabled = true;
                    extractButton.Enabled = true;

                    closeButton.Text = ControlTexts.CloseButton;
                    mainProgressBar.Visible = false;
                }
            }

            base.UpdateGui();
        }

        /// <summary>
        /// BeginInvoke queues the update and returns at once, so callers on another thread continue
        /// before the grid changes. Each call binds a new display collection built over the current
        /// cached list.
        /// </summary>
        private void UpdateControls()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    UpdateControls();
                }));
            }
            else
            {
                extractNotExtractedRadioButton.Text = ControlTexts.FullTextListForm_extractNotExtractedRadioButton.FormatSmart(_notExtractedCount);

                fullTextExtractionDisplayCollectionBindingSource.DataSource = new FullTextExtractionDisplayCollection(mainGrid, _fullTextExtractions);

                mainGrid.Rows.ExpandAll(true);
                // Called directly with a null sender, so the timer cleanup is skipped and only the
                // group captions are refreshed.
                sortTimer_Tick(null, EventArgs.Empty);
                UpdateExtractOptions();
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Repeated clicks during an extraction don't call Cancel again once it has been requested.
        /// _cts is set before _isBusy becomes true, so it is non-null here.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (_isBusy)
            {
                if (!_cts.IsCancellationRequested)
                    _cts.Cancel();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// In not-extracted mode every NotExtracted result is taken. In selected mode a selected
        /// item is kept only if it is NotExtracted or its address is an attachment file, a remote
        /// URI or a remote attachment.
        /// </summary>
        private async void extractButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<Location> extractableLocations;
                if (extractNotExtractedRadioButton.Checked)
                    extractableLocations = _fullTextExtractions.Where(item => item.Result == FullTextExtractionResult.NotExtracted).Select(item => item.Location).ToList();
                else
                {
                    var selectedFullTextExtractions = GetSelectedFullTextExtractions();
                    var successfulCount = selectedFullTextExtractions.Where(item => item.Result == FullTextExtractionResult.Successful).Count();
                    // The confirmation counts all selected successful items, including any the
                    // filter below drops. For example, 6 successful items prompt the user and 5 do
                    // not.
                    if (successfulCount > 5)
                        if (MessageBox.Show(this, Strings.ReExtractSuccessFullLocations.FormatSmart(successfulCount), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                            return;

                    extractableLocations = selectedFullTextExtractions
                        .Where(item => item.Result == FullTextExtractionResult.NotExtracted
                        || item.Location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
                        || item.Location.Address.LinkedResourceType == LinkedResourceType.RemoteUri
                        || item.Location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote).Select(item => item.Location).ToList();
                }

                // An empty list shows a notice and returns before _isBusy is set; the finally
                // block still runs.
                if (!extractableLocations.Any())
                {
                    MessageBox.Show(this, Strings.NoExtractableLocations, ProductName);
                    return;
                }

                // The source from the previous run is disposed before it is replaced, so only the
                // current run's token is cancelled by the close button.
                if (_cts != null)
                    _cts.Dispose();
                _cts = new CancellationTokenSource();
                // Progress<T> captures the synchronization context it is created on, so
                // HandleExtractionProgress runs on the UI thread here.
                var progress = new Progress<FullTextExtractionProgress>(HandleExtractionProgress);

                try
                {
                    _isBusy = true;

                    await new FullTextManager(Project).ExtractAsync(extractableLocations, cloudExtraction: true, progress, _cts.Token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The reload runs after success, cancellation or failure, so partial results
                // appear. It uses CancellationToken.None, so the close button cannot stop it, and
                // unlike LoadAsync its errors leave the form open.
                try
                {
                    await InitializeAsync(CancellationToken.None);
                }
                catch (CitaviWebApiException exception)
                {
                    Program.ShowCloudExceptionDialog(this, exception);
                }
                catch (CitaviWebJobException exception)
                {
                    Program.ShowCloudExceptionDialog(this, exception);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Runs on every path, including the early returns.
                _isBusy = false;
            }
        }

        /// <summary>
        /// The progress bar takes the reported percentage directly. The result is copied onto the
        /// first cached item with the same Location, and a report with no match is ignored.
        /// </summary>
        private void HandleExtractionProgress(FullTextExtractionProgress progressInfo)
        {
            mainProgressBar.Value = progressInfo.Percentage;

            var searched = _fullTextExtractions.Where(item => item.Location == progressInfo.FullTextExtraction.Location).FirstOrDefault();
            if (searched == null) return;
            searched.Result = progressInfo.FullTextExtraction.Result;
        }

        /// <summary>
        /// Relabels the selected-files option with the new count. UpdateExtractOptions then counts
        /// the selection once more.
        /// </summary>
        private void mainGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            _selectedCount = GetSelectedFullTextExtractions().Count;
            extractSelectedRadioButton.Text = ControlTexts.FullTextListForm_extractSelectedRadioButton.FormatSmart(_selectedCount);
            UpdateExtractOptions();
        }

        /// <summary>
        /// Each sort starts a new one-shot timer with the default interval, so the captions are
        /// rebuilt after the grid has regrouped. sortTimer_Tick stops, unhooks and disposes it on
        /// its first tick.
        /// </summary>
        private void mainGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            var timer = new System.Windows.Forms.Timer();
            timer.Tick += sortTimer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Group rows and disabled rows are ignored; rows are disabled only by
        /// mainGrid_InitializeRow in review projects. After the modal form returns OK, its result
        /// is written back onto the cached item, but the counts are not recomputed.
        /// </summary>
        private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.IsGroupByRow)
                return;

            if (e.Row.Activation == Activation.Disabled)
                return;

            var resourceItem = e.Row.GetSourceItem<FullTextExtraction, FullTextExtractionDisplayItem>();

            using (var form = new FullTextForm(resourceItem.Location, ProjectShell))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    resourceItem.Result = form.Result;
                }
            }
        }

        /// <summary>
        /// These scaled widths replace the widths set in the designer each time the layout is
        /// initialized.
        /// </summary>
        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            mainGrid.DisplayLayout.Override.RowAppearance.BorderColor = KnownColors.DarkLineGray;
            mainGrid.DisplayLayout.GroupByBox.PromptAppearance.ForeColor = KnownColors.FontGray;
            mainGrid.DisplayLayout.GroupByBox.ButtonBorderStyle = UIElementBorderStyle.Rounded1;

            mainGrid.DisplayLayout.Bands[0].Columns["ShortTitle"].Width = Control2.ScaleX(200);
            mainGrid.DisplayLayout.Bands[0].Columns["Address"].Width = Control2.ScaleX(300);
            mainGrid.DisplayLayout.Bands[0].Columns["ExtractionResult"].Width = Control2.ScaleX(500);
            mainGrid.DisplayLayout.Bands[0].Columns["ExtractionStatus"].Width = Control2.ScaleX(200);
        }

        /// <summary>
        /// When a timer raised the event, it is shut down so the handler fires once per sort.
        /// </summary>
        private void sortTimer_Tick(object sender, EventArgs e)
        {
            var timer = sender as System.Windows.Forms.Timer;
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= sortTimer_Tick;
                timer.Dispose();
                timer = null;
            }

            var gridRowType = GridRowType.GroupByRow;
            var groupRows = mainGrid.DisplayLayout.Bands[0].GetRowEnumerator(gridRowType);
            // Each caption becomes the group value plus the number of data rows under it, counting
            // nested groups through recursion. For example, a group "Successful" with subgroups of
            // 2 and 3 rows reads "Successful (5)". This replaces the "[value]" mask set in the
            // designer.
            foreach (UltraGridGroupByRow groupRow in groupRows)
            {
                var singleGroupRowList = new List<UltraGridRow>() { groupRow };

                var innerRowList = new List<UltraGridRow>();
                CollectSelectedDataRows(singleGroupRowList, innerRowList);

                groupRow.Description = string.Format("{0} ({1})", groupRow.ValueAsDisplayText, innerRowList.Count);
            }
        }

        /// <summary>
        /// Unlike the reload after extraction, any failure here, including cancellation, closes the
        /// form.
        /// </summary>
        private async void updateLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                using (var cancellationTokenSource = new CancellationTokenSource())
                {
                    await GenericProgressDialog.RunTask(this, InitializeAsync, cancellationTokenSource.Token);
                }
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
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Only review projects disable rows. There, not-extracted data rows become inactive, so
        /// double-clicking them does nothing.
        /// </summary>
        private void mainGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (Project.ProjectType != ProjectType.Review) return;

            if (e.Row.IsGroupByRow) return;

            var extraction = e.Row.GetSourceItem<FullTextExtraction, FullTextExtractionDisplayItem>();
            if (extraction.Result == FullTextExtractionResult.NotExtracted)
            {
                e.Row.Activation = Activation.Disabled;
            }
        }

        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateExtractOptions();
        }

        /// <summary>
        /// Invoke blocks the calling thread until the update finishes, whereas UpdateControls
        /// queues its update with BeginInvoke.
        /// </summary>
        private void UpdateExtractOptions()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    UpdateExtractOptions();
                }));
            }
            else
            {
                _selectedCount = GetSelectedFullTextExtractions().Count;

                // The not-extracted option is enabled whenever such items exist, and it enables
                // the button when it is checked.
                if (_notExtractedCount > 0)
                {
                    extractNotExtractedRadioButton.Enabled = true;
                    if(extractNotExtractedRadioButton.Checked)
                    {
                        extractButton.Enabled = true;
                    }
                }

                // With items selected and nothing left unextracted, the selected option is forced.
                // For example, 0 not extracted and 3 selected disables the other option, checks
                // the selected option and enables the button.
                if (_selectedCount > 0)
                {
                    if (_notExtractedCount == 0)
                    {
                        extractNotExtractedRadioButton.Enabled = false;
                        extractSelectedRadioButton.Checked = true;
                        extractButton.Enabled = true;
                    }

                    if (extractSelectedRadioButton.Checked)
                    {
                        extractButton.Enabled = true;
                    }
                }

                // Leaves the button disabled when the selected-files option is checked but no rows
                // are selected.
                if (extractSelectedRadioButton.Checked && _selectedCount == 0)
                {
                    extractButton.Enabled = false;
                }
            }
        }

        #endregion Private Methods
    }
}
