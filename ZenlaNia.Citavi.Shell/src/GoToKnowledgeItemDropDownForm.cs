/*
 * A search drop-down attached to a text editor host that finds knowledge items as the user types
 * and previews the selected one. OnLoad subscribes to the host's KeyDown and UserInputChanged
 * events and starts filterTimer, and every input change restarts that timer. When the timer ticks,
 * any running query is cancelled and awaited, the host text is run as a Query, and the sorted
 * matches are pushed into the grid's display collection. Selecting a grid row runs
 * RefreshPreviewAsync, which stacks read-only editors for the item and highlights query hits using
 * _lastQuery. Enter, Escape or a double-click on a row closes the form with OK or Cancel, and
 * SelectedKnowledgeItem reads the active row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Control2 = ZenlaNia.Controls.Control2;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    ///  Drop down, which allows to search and open a knowledge item.
    /// </summary>
    internal class GoToKnowledgeItemDropDownForm : DropDownForm
    {
        #region Override Methods

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A key already consumed elsewhere skips the close logic and goes straight to the base
            // handler.
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                // Return confirms the drop-down; the active grid row is still readable through
                // SelectedKnowledgeItem after Close.
                case Keys.Return:
                    e.Handled = true;
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The horizontal-split cursor is set on the container, and both panels are reset to
            // the default, so the split cursor appears only over the splitter bar.
            mainSplitContainer.Cursor = KnownCursors.HSplit;
            mainSplitContainer.Panel1.Cursor = Cursors.Default;
            mainSplitContainer.Panel2.Cursor = Cursors.Default;

            ChangeColorScheme(DialogOwner.ColorScheme);
            coreStatementEditor.ForeColor = KnownColors.TitleBlue;

            // Hooks the host editor's events; Dispose unhooks them by calling
            // ObserveDropDownHost(false).
            ObserveDropDownHost(true);

            // The designer's 500 ms interval is replaced by the user setting. Starting the timer
            // here searches the host's current text once, even before any typing.
            filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
            filterTimer.Start();
            base.OnLoad(e);
        }
        #endregion

        internal GoToKnowledgeItemDropDownForm(MainForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created on the first result set and reused after that, so the grid keeps the same
        /// DataSource and only its contents are replaced.
        /// </summary>
        private KnowledgeOrganizerDisplayCollection _displayCollection;
        /// <summary>
        /// Filter text of the last search, with double quotes removed; an unchanged value makes
        /// later ticks return early.
        /// </summary>
        private string _lastFilter;
        /// <summary>
        /// Query whose results are in the grid; RefreshPreviewAsync uses it to find the property
        /// hits to highlight.
        /// </summary>
        private Query _lastQuery;
        /// <summary>
        /// True only while the equivalent-characters link handler runs, so ContainsCursor reports
        /// true during that call.
        /// </summary>
        private bool _containsCursor;
        /// <summary>
        /// Task of the current search together with its cancellation source; the tick handler waits
        /// for this task to finish before replacing _cts.
        /// </summary>
        private Task<List<KnowledgeItem>> _runningQuery;
        private CancellationTokenSource _cts;

        private Panel redrawPanel;
        private System.Windows.Forms.Timer filterTimer;
        private TextEditor textEditor;
        private ZenlaNia.Controls.Label editEquivalentCharactersLabel;
        private IContainer components;
        private SplitContainer mainSplitContainer;
        private Panel previewPanel;
        private TextEditor coreStatementEditor;
        private ZenlaNia.Controls.Label imageDescriptionLabel;
        private ZenlaNia.Controls.Label addressLabel;
        private TextEditor imageDescriptionEditor;
        private TextEditor addressEditor;
        private BindingSource knowledgeOrganizerDisplayCollectionBindingSource;
        private ZenlaNia.Controls.UltraGrid mainGrid;

        #region Public Properties

        /// <summary>
        /// Also true while the equivalent-characters dialog call runs, in addition to the base
        /// check.
        /// </summary>
        public override bool ContainsCursor => _containsCursor || base.ContainsCursor;

        public MainForm DialogOwner => base.DialogOwner as MainForm;

        /// <summary>
        /// Maps the active grid row back to its source KnowledgeItem; returns null when no row is
        /// active.
        /// </summary>
        public KnowledgeItem SelectedKnowledgeItem =>
            mainGrid.ActiveRow == null ? null : UltraGridUtility.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>(mainGrid.ActiveRow);

        #endregion

        #region Protected Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            mainGrid.DisplayLayout.Appearance.ForeColor = KnownColors.TitleBlue;
            // Selected rows get the scheme's middle tone with title-blue text.
            mainGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.Middle;
            mainGrid.DisplayLayout.DefaultSelectedForeColor = KnownColors.TitleBlue;
            mainSplitContainer.BackColor = colorScheme.Dark;
            mainSplitContainer.Panel2.BackColor = colorScheme.Light;
            base.ChangeColorScheme(colorScheme);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// QueryEngine may return items of other types; the `as` cast turns those into null, and
        /// they are removed before the matches are sorted by CoreStatement with current-culture
        /// ordering. The token is passed through, so a newer tick can cancel this search.
        /// </summary>
        private async Task<List<KnowledgeItem>> CollectResultsAsync(List<KnowledgeItem> knowledgeItems, Query query, CancellationToken cancellationToken)
        {
            var matches = (await QueryEngine.CollectAsync(knowledgeItems, query, null, cancellationToken)).ConvertAll(item => item as KnowledgeItem);
            matches.RemoveAll(item => item == null);
            matches.Sort((x, y) => StringComparer.CurrentCulture.Compare(x.CoreStatement, y.CoreStatement));
            return matches;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first so that no tick starts a search while the form is
                // being torn down.
                filterTimer.Stop();
                ObserveDropDownHost(false);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// For each regex match recorded for the property, selects that span and colours its
        /// background. Match indexes count every '\n', but the editor's selection offsets do not,
        /// so the number of '\n' before the match is subtracted. Example: in "ab\r\ncd" the match
        /// "cd" is at index 4, one '\n' precedes it, and the selection starts at 3.
        /// </summary>
        private void HighlightPropertyHits(PropertyHitCollection propertyHits, KnowledgeItemPropertyDescriptor property, TextEditor textEditor)
        {
            var propertyHit = propertyHits.FirstOrDefault(item => item.Property == property);
            // Returns early if the property has no hits, leaving the text unformatted.
            if (propertyHit == null) return;
            var text = textEditor.Text;
            foreach (Match match in propertyHit.RegexMatches)
            {
                var index = match.Index;
                var lineBreakCount = text.Count(c => c == '\n', 0, index);
                textEditor.Select(index - lineBreakCount, match.Length);

                // The classic schemes highlight in dark blue; every other scheme uses yellow.
                switch (DialogOwner.ColorScheme.Identifier)
                {
                    case ColorSchemeIdentifier.ClassicBlue:
                    case ColorSchemeIdentifier.ClassicLight:
                        textEditor.SelectionBackColor = KnownColors.DarkBlue;
                        break;
                    default:
                        textEditor.SelectionBackColor = KnownColors.HighlightYellow;
                        break;
                }
            }

            // Shows an empty selection at offset 0 and scrolls to it, so the editor starts at the
            // top, then hides and clears the selection again.
            textEditor.HideSelection = false;
            textEditor.Select(0, 0);
            textEditor.ScrollToCaret();
            textEditor.HideSelection = true;
            textEditor.DeselectAll();
        }
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, editEquivalentCharactersLabel);
            addressLabel.Text = Entities.KnowledgeItem_Address + ":";
            imageDescriptionLabel.Text = Entities.KnowledgeItem_ImageDescription + ":";
            base.Localize();
        }

        private void ObserveDropDownHost(bool start)
        {
            // Does nothing unless the host is a TextEditor; start=true subscribes and false
            // unsubscribes, which pairs OnLoad with Dispose.
            if (DropDownHost is not TextEditor ownerEditor) return;
            if (start)
            {
                ownerEditor.KeyDown += ownerEditor_KeyDown;
                ownerEditor.UserInputChanged += ownerEditor_UserInputChanged;
            }
            else
            {
                ownerEditor.KeyDown -= ownerEditor_KeyDown;
                ownerEditor.UserInputChanged -= ownerEditor_UserInputChanged;
            }
        }

        /// <summary>
        /// Lays out the preview from top to bottom. y tracks the bottom of the last placed control,
        /// and each following control is placed 10 scaled pixels below it. Widths leave a 25-pixel
        /// right margin. Any exception is logged as a warning and hides every preview control.
        /// </summary>
        private async Task RefreshPreviewAsync()
        {
            try
            {
                var knowledgeItem = SelectedKnowledgeItem;
                // Hide all controls if no knowledge item is selected.
                if (knowledgeItem == null)
                {
                    // Hide all controls.
                    coreStatementEditor.Visible = false;
                    textEditor.Visible = false;
                    addressLabel.Visible = false;
                    addressEditor.Visible = false;
                    imageDescriptionLabel.Visible = false;
                    imageDescriptionEditor.Visible = false;
                    return;
                }

                var queryEngineSettings = QueryEngine.GetDefaultSettings(Program.Engine);
                // Hits are computed against _lastQuery, the query that filled the grid.
                // CancellationToken.None means a new tick does not cancel the preview.
                var propertyHits = await QueryEngine.GetPropertyHitsAsync(knowledgeItem, _lastQuery, queryEngineSettings, null, CancellationToken.None);
                propertyHits.Sort();
                // Scrolls back to the top before placing controls, so the absolute locations below
                // are measured from the top of the content.
                previewPanel.AutoScrollPosition = new Point(0, 0);
                coreStatementEditor.Visible = true;
                coreStatementEditor.Location = new Point(0, 0);
                coreStatementEditor.ResetText();
                coreStatementEditor.Text = knowledgeItem.CoreStatement;
                coreStatementEditor.Width = previewPanel.Width - 25.ScaleX();
                var y = coreStatementEditor.Bottom;

                HighlightPropertyHits(propertyHits, KnowledgeItemPropertyDescriptor.CoreStatement, coreStatementEditor);

                // Show/Hide controls depending on the knowledge item type.
                switch (knowledgeItem.KnowledgeItemType)
                {
                    // File items stack Address and then ImageDescription under the core statement,
                    // each only when it is non-empty. Editors start at x=100 scaled, and labels
                    // sit at x=0, 3 pixels lower than their editor's top.
                    case KnowledgeItemType.File:
                        textEditor.Visible = false;

                        if (string.IsNullOrEmpty(knowledgeItem.Address))
                        {
                            addressLabel.Visible = false;
                            addressEditor.Visible = false;
                        }
                        else
                        {
                            addressLabel.Visible = true;
                            addressEditor.Visible = true;
                            addressEditor.Location = new Point(100.ScaleX(), y + 10.ScaleY());
                            addressEditor.Width = previewPanel.Width - addressEditor.Left - 25.ScaleX();
                            addressEditor.ResetText();
                            addressEditor.Text = knowledgeItem.Address;
                            addressLabel.Location = new Point(0, addressEditor.Top + 3.ScaleY());
                            y = addressEditor.Bottom;
                            HighlightPropertyHits(propertyHits, KnowledgeItemPropertyDescriptor.Address, addressEditor);
                        }

                        if (string.IsNullOrEmpty(knowledgeItem.ImageDescription))
                        {
                            imageDescriptionLabel.Visible = false;
                            imageDescriptionEditor.Visible = false;
                        }
                        else
                        {
                            imageDescriptionLabel.Visible = true;
                            imageDescriptionEditor.Visible = true;
                            imageDescriptionEditor.Location = new Point(100.ScaleX(), y + 10.ScaleY());
                            imageDescriptionEditor.Width = previewPanel.Width - imageDescriptionEditor.Left - 25.ScaleX();
                            imageDescriptionEditor.ResetText();
                            imageDescriptionEditor.Text = knowledgeItem.ImageDescription;
                            imageDescriptionLabel.Location = new Point(0, imageDescriptionEditor.Top + 3.ScaleY());
                            y = imageDescriptionEditor.Bottom;
                            HighlightPropertyHits(propertyHits, KnowledgeItemPropertyDescriptor.ImageDescription, imageDescriptionEditor);
                        }
                        break;

                    // Subheadings show only the core statement.
                    case KnowledgeItemType.Subheading:
                        textEditor.Visible = false;
                        addressLabel.Visible = false;
                        addressEditor.Visible = false;
                        imageDescriptionLabel.Visible = false;
                        imageDescriptionEditor.Visible = false;
                        break;

                    // Text items show the text editor below the core statement, and hide it again
                    // when the text is empty.
                    case KnowledgeItemType.Text:
                        addressLabel.Visible = false;
                        addressEditor.Visible = false;
                        imageDescriptionLabel.Visible = false;
                        imageDescriptionEditor.Visible = false;
                        textEditor.Visible = true;

                        if (string.IsNullOrEmpty(knowledgeItem.Text))
                        {
                            textEditor.Visible = false;
                        }
                        else
                        {
                            textEditor.Location = new Point(0, y + 10.ScaleY());
                            textEditor.ResetText();
                            textEditor.Text = knowledgeItem.Text;
                            textEditor.Width = previewPanel.Width - 25.ScaleX();
                            HighlightPropertyHits(propertyHits, KnowledgeItemPropertyDescriptor.Text, textEditor);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as a warning instead of being rethrown, because this runs
                // from async void handlers.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Asynchronous);
                coreStatementEditor.Visible = false;
                textEditor.Visible = false;
                addressLabel.Visible = false;
                addressEditor.Visible = false;
                imageDescriptionLabel.Visible = false;
                imageDescriptionEditor.Visible = false;
            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// ContainsCursor reports true only between these two assignments, while the dialog call
        /// runs.
        /// </summary>
        private void editEquivalentCharactersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _containsCursor = true;
            DialogOwner.ProjectShell.ShowEquivalentCharactersListDialog(this);
            _containsCursor = false;
        }

        /// <summary>
        /// async void because it is an event handler; RefreshPreviewAsync catches its own
        /// exceptions.
        /// </summary>
        private async void mainGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            await RefreshPreviewAsync();
        }

        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Hides these two display-item columns, so the grid shows only the icon and the core
            // statement.
            e.Layout.Bands[0].Columns["HasPdfKnowledgeItemLink"].Hidden = true;
            e.Layout.Bands[0].Columns["HasOpenInWindowIcon"].Hidden = true;
        }

        private void mainGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a double-click on a row confirms; a double-click on empty grid space is
            // ignored.
            var row = mainGrid.GetRowFromPoint(e.Location);
            if (row == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// One-shot debounce handler: it stops its own timer, and UserInputChanged restarts it. A
        /// tick waits out any previous search, runs a new one for the host text, updates the grid
        /// and selects the first row.
        /// </summary>
        private async void filterTimer_Tick(object sender, EventArgs e)
        {
            filterTimer.Stop();
            if (Disposing || IsDisposed) return;
            
            try
            {
                // Cancel query if we are already running a query and wait until it's canceled.
                if (_runningQuery != null)
                {
                    // Polls every 50 ms until the previous task is cancelled, faulted or
                    // completed, requesting cancellation once. This ensures only one search runs
                    // and _cts is not replaced while the old task still uses it.
                    while (_runningQuery.Status != TaskStatus.Canceled && _runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion)
                    {
                        if (!_cts.IsCancellationRequested)
                            _cts.Cancel();
                        await Task.Delay(50);
                    }
                }
                _cts = new CancellationTokenSource();
                Cursor = Cursors.WaitCursor;
                
                // Early returns inside try still pass through finally, which restores the cursor.
                if (DropDownHost is not ZenlaNia.Controls.TextEditor textEditor) return;
                // Quotes are dropped, so typing "foo" with quotes and then foo without them counts
                // as the same filter.
                var filter = textEditor.Text.Replace("\"", string.Empty);
                // Unchanged or whitespace-only text does not start a search and leaves the grid as
                // it is.
                if ((!string.IsNullOrEmpty(_lastFilter) && filter.Equals(_lastFilter, StringComparison.Ordinal)) || filter.Trim().Length == 0)
                {
                    return;
                }
                
                _lastFilter = filter;
                if (string.IsNullOrEmpty(_lastFilter))
                {
                    _displayCollection?.SourceCollection?.Clear();
                    return;
                }
                
                var knowledgeItems = DialogOwner.GetFilteredKnowledgeItems();
                var query = Query.Create(VirtualSearchFieldType.AllFieldsWithoutPlace, _lastFilter, true);
                _runningQuery = CollectResultsAsync(knowledgeItems, query, _cts.Token);
                var queryResult = await _runningQuery;
                
                // The form may have been closed while the search was awaited.
                if (Disposing || IsDisposed) return;
                
                if (_displayCollection == null)
                {
                    _displayCollection = new KnowledgeOrganizerDisplayCollection(mainGrid, new NotificationCollection<KnowledgeItem>(queryResult), null);
                    mainGrid.DataSource = _displayCollection;
                }
                else
                {
                    _displayCollection.SourceCollection.ReplaceBy(queryResult);
                }
                
                // Set only after the grid holds the new rows, so preview highlighting matches what
                // is shown.
                _lastQuery = query;
                
                // With no rows, the preview is refreshed directly; it hides its controls when no
                // row is active.
                if (!mainGrid.Rows.Any())
                {
                    await RefreshPreviewAsync();
                    return;
                }
                
                // The first row holds the alphabetically first core statement. If it is already
                // active, selecting it may not change the selection, so the preview is refreshed
                // explicitly. Otherwise, activating and selecting the row fires AfterSelectChange,
                // which refreshes the preview.
                var r = mainGrid.Rows[0];
                if (mainGrid.ActiveRow != null && r.ListObject == mainGrid.ActiveRow.ListObject)
                {
                    mainGrid.ActiveRow.Selected = true;
                    await RefreshPreviewAsync();
                }
                else
                {
                    mainGrid.ActiveRow = r;
                    r.Selected = true;
                }
            }
            catch (OperationCanceledException ex)
            {
                // Ignore errors caused by cancelation.
                Telemetry.TrackException(ex, SeverityLevel.Verbose, ExceptionFlow.Asynchronous);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Asynchronous);
            }
            finally
            {
                // Runs on every path, including the early returns.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles keys in the host editor. Up and Down move the grid row, passing the Shift and
        /// Control states through, while focus stays in the host. Enter and Escape close the form
        /// the same way OnKeyDown does.
        /// </summary>
        private void ownerEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Pass keyboard events to grid, so that the user can navigate it easily, while the focus remains on the owner control.
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                case Keys.Down:
                    e.Handled = true;
                    mainGrid.PerformAction(UltraGridAction.NextRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
                    break;
                case Keys.Return:
                    e.Handled = true;
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                case Keys.Up:
                    e.Handled = true;
                    mainGrid.PerformAction(UltraGridAction.PrevRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
                    break;
            }
        }

        /// <summary>
        /// Restarting the timer on every change means a search runs only after one full interval
        /// without input. Typing "abc" quickly therefore starts a single search.
        /// </summary>
        private void ownerEditor_UserInputChanged(object sender, EventArgs e)
        {
            filterTimer.Stop();
            filterTimer.Start();
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer layout: the grid band shows the Icon column at position 0 and CoreStatement at
        /// 1, and the preview editors are hidden until RefreshPreviewAsync places them. The German
        /// design-time texts are replaced by Localize, and the 500 ms timer interval by OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var gridAppearance = new Infragistics.Win.Appearance();
            var knowledgeItemBand = new UltraGridBand("KnowledgeOrganizerDisplayItem", -1);
            var coreStatementColumn = new UltraGridColumn("CoreStatement");
            var coreStatementCellAppearance = new Infragistics.Win.Appearance();
            var iconColumn = new UltraGridColumn("Icon");
            var iconCellAppearance = new Infragistics.Win.Appearance();
            var groupByBoxAppearance = new Infragistics.Win.Appearance();
            var bandLabelAppearance = new Infragistics.Win.Appearance();
            var promptAppearance = new Infragistics.Win.Appearance();
            var cellAppearance = new Infragistics.Win.Appearance();
            var rowAppearance = new Infragistics.Win.Appearance();
            redrawPanel = new Panel();
            mainSplitContainer = new SplitContainer();
            mainGrid = new ZenlaNia.Controls.UltraGrid();
            previewPanel = new Panel();
            imageDescriptionLabel = new ZenlaNia.Controls.Label();
            addressLabel = new ZenlaNia.Controls.Label();
            coreStatementEditor = new TextEditor();
            imageDescriptionEditor = new TextEditor();
            addressEditor = new TextEditor();
            textEditor = new TextEditor();
            editEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
            knowledgeOrganizerDisplayCollectionBindingSource = new BindingSource(components);
            filterTimer = new System.Windows.Forms.Timer(components);
            redrawPanel.SuspendLayout();
            ((ISupportInitialize)mainSplitContainer).BeginInit();
            mainSplitContainer.Panel1.SuspendLayout();
            mainSplitContainer.Panel2.SuspendLayout();
            mainSplitContainer.SuspendLayout();
            ((ISupportInitialize)mainGrid).BeginInit();
            previewPanel.SuspendLayout();
            ((ISupportInitialize)knowledgeOrganizerDisplayCollectionBindingSource).BeginInit();
            SuspendLayout();

            // redrawPanel
            redrawPanel.Controls.Add(mainSplitContainer);
            redrawPanel.Cursor = Cursors.Default;
            redrawPanel.Dock = DockStyle.Fill;
            redrawPanel.Location = new Point(1, 1);
            redrawPanel.Margin = new System.Windows.Forms.Padding(0);
            redrawPanel.Name = "redrawPanel";
            redrawPanel.Size = new Size(537, 453);
            redrawPanel.TabIndex = 0;

            // mainSplitContainer
            mainSplitContainer.Dock = DockStyle.Fill;
            mainSplitContainer.Location = new Point(0, 0);
            mainSplitContainer.Name = "mainSplitContainer";
            mainSplitContainer.Orientation = Orientation.Horizontal;
            mainSplitContainer.Panel1.Controls.Add(mainGrid);
            mainSplitContainer.Panel1MinSize = 150;
            mainSplitContainer.Panel2.Controls.Add(previewPanel);
            mainSplitContainer.Panel2.Controls.Add(editEquivalentCharactersLabel);
            mainSplitContainer.Panel2.Padding = new System.Windows.Forms.Padding(10, 10, 1, 40);
            mainSplitContainer.Panel2MinSize = 150;
            mainSplitContainer.Size = new Size(537, 453);
            mainSplitContainer.SplitterDistance = 216;
            mainSplitContainer.TabIndex = 0;

            // mainGrid
            mainGrid.AllowDrop = true;
            gridAppearance.BackColor = Color.White;
            mainGrid.DisplayLayout.Appearance = gridAppearance;
            mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            knowledgeItemBand.ColHeadersVisible = false;
            coreStatementCellAppearance.TextVAlignAsString = "Middle";
            coreStatementColumn.CellAppearance = coreStatementCellAppearance;
            coreStatementColumn.Header.VisiblePosition = 1;
            coreStatementColumn.RowLayoutColumnInfo.AllowCellSizing = RowLayoutSizing.None;
            coreStatementColumn.RowLayoutColumnInfo.AllowLabelSizing = RowLayoutSizing.None;
            coreStatementColumn.RowLayoutColumnInfo.PreferredCellSize = new Size(0, 24);
            iconCellAppearance.ImageHAlign = Infragistics.Win.HAlign.Right;
            iconCellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            iconColumn.CellAppearance = iconCellAppearance;
            iconColumn.Header.VisiblePosition = 0;
            iconColumn.MinWidth = 20;
            iconColumn.RowLayoutColumnInfo.AllowCellSizing = RowLayoutSizing.None;
            iconColumn.RowLayoutColumnInfo.AllowLabelSizing = RowLayoutSizing.None;
            iconColumn.RowLayoutColumnInfo.CellInsets.Right = 3;
            iconColumn.RowLayoutColumnInfo.MinimumCellSize = new Size(30, 0);
            iconColumn.RowLayoutColumnInfo.PreferredCellSize = new Size(30, 24);
            iconColumn.Width = 20;
            knowledgeItemBand.Columns.AddRange(new object[] { coreStatementColumn, iconColumn });
            knowledgeItemBand.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
            mainGrid.DisplayLayout.BandsSerializer.Add(knowledgeItemBand);
            mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            groupByBoxAppearance.BackColor = SystemColors.ActiveBorder;
            groupByBoxAppearance.BackColor2 = SystemColors.ControlDark;
            groupByBoxAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            groupByBoxAppearance.BorderColor = SystemColors.Window;
            mainGrid.DisplayLayout.GroupByBox.Appearance = groupByBoxAppearance;
            bandLabelAppearance.ForeColor = SystemColors.GrayText;
            mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = bandLabelAppearance;
            mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            promptAppearance.BackColor = SystemColors.ControlLightLight;
            promptAppearance.BackColor2 = SystemColors.Control;
            promptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            promptAppearance.ForeColor = SystemColors.GrayText;
            mainGrid.DisplayLayout.GroupByBox.PromptAppearance = promptAppearance;
            mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
            mainGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            mainGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            mainGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            mainGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            mainGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            rowAppearance.BackColor = Color.White;
            mainGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            mainGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            mainGrid.Dock = DockStyle.Fill;
            mainGrid.Location = new Point(0, 0);
            mainGrid.Name = "mainGrid";
            mainGrid.Size = new Size(537, 216);
            mainGrid.TabIndex = 0;
            mainGrid.Text = "ultraGrid1";
            mainGrid.InitializeLayout += mainGrid_InitializeLayout;
            mainGrid.AfterSelectChange += mainGrid_AfterSelectChange;
            mainGrid.MouseDoubleClick += mainGrid_MouseDoubleClick;

            // previewPanel
            previewPanel.AutoScroll = true;
            previewPanel.AutoScrollMargin = new Size(0, 10);
            previewPanel.Controls.Add(imageDescriptionLabel);
            previewPanel.Controls.Add(addressLabel);
            previewPanel.Controls.Add(coreStatementEditor);
            previewPanel.Controls.Add(imageDescriptionEditor);
            previewPanel.Controls.Add(addressEditor);
            previewPanel.Controls.Add(textEditor);
            previewPanel.Dock = DockStyle.Fill;
            previewPanel.Location = new Point(10, 10);
            previewPanel.Name = "previewPanel";
            previewPanel.Size = new Size(526, 183);
            previewPanel.TabIndex = 0;

            // imageDescriptionLabel
            imageDescriptionLabel.Location = new Point(25, 74);
            imageDescriptionLabel.Name = "imageDescriptionLabel";
            imageDescriptionLabel.Size = new Size(102, 15);
            imageDescriptionLabel.TabIndex = 4;
            imageDescriptionLabel.Text = "Bildbeschreibung:";
            imageDescriptionLabel.Visible = false;

            // addressLabel
            addressLabel.Location = new Point(25, 55);
            addressLabel.Name = "addressLabel";
            addressLabel.Size = new Size(61, 15);
            addressLabel.TabIndex = 2;
            addressLabel.Text = "Dateipfad:";
            addressLabel.Visible = false;

            // coreStatementEditor
            coreStatementEditor.AllowCut = false;
            coreStatementEditor.AllowPaste = false;
            coreStatementEditor.AmbientBackColor = true;
            coreStatementEditor.AutoHeight = true;
            coreStatementEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            coreStatementEditor.Location = new Point(25, 9);
            coreStatementEditor.Multiline = true;
            coreStatementEditor.Name = "coreStatementEditor";
            coreStatementEditor.ReadOnly = true;
            coreStatementEditor.Size = new Size(321, 21);
            coreStatementEditor.TabIndex = 0;
            coreStatementEditor.Visible = false;

            // imageDescriptionEditor
            imageDescriptionEditor.AllowCut = false;
            imageDescriptionEditor.AllowPaste = false;
            imageDescriptionEditor.AmbientBackColor = true;
            imageDescriptionEditor.AutoHeight = true;
            imageDescriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            imageDescriptionEditor.Location = new Point(150, 72);
            imageDescriptionEditor.Multiline = true;
            imageDescriptionEditor.Name = "imageDescriptionEditor";
            imageDescriptionEditor.ReadOnly = true;
            imageDescriptionEditor.Size = new Size(196, 21);
            imageDescriptionEditor.TabIndex = 5;
            imageDescriptionEditor.Visible = false;

            // addressEditor
            addressEditor.AllowCut = false;
            addressEditor.AllowPaste = false;
            addressEditor.AmbientBackColor = true;
            addressEditor.AutoHeight = true;
            addressEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            addressEditor.Location = new Point(150, 51);
            addressEditor.Multiline = true;
            addressEditor.Name = "addressEditor";
            addressEditor.ReadOnly = true;
            addressEditor.Size = new Size(196, 21);
            addressEditor.TabIndex = 3;
            addressEditor.Visible = false;

            // textEditor
            textEditor.AllowCut = false;
            textEditor.AllowPaste = false;
            textEditor.AmbientBackColor = true;
            textEditor.AutoHeight = true;
            textEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            textEditor.Location = new Point(25, 30);
            textEditor.Multiline = true;
            textEditor.Name = "textEditor";
            textEditor.ReadOnly = true;
            textEditor.Size = new Size(320, 21);
            textEditor.TabIndex = 1;
            textEditor.Visible = false;

            // editEquivalentCharactersLabel
            editEquivalentCharactersLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            editEquivalentCharactersLabel.Location = new Point(10, 206);
            editEquivalentCharactersLabel.Margin = new System.Windows.Forms.Padding(0);
            editEquivalentCharactersLabel.Name = "editEquivalentCharactersLabel";
            editEquivalentCharactersLabel.Size = new Size(114, 15);
            editEquivalentCharactersLabel.Style = LabelStyle.Link;
            editEquivalentCharactersLabel.TabIndex = 1;
            editEquivalentCharactersLabel.TabStop = true;
            editEquivalentCharactersLabel.Text = "Zeichenäquivalenz...";
            editEquivalentCharactersLabel.LinkClicked += editEquivalentCharactersLabel_LinkClicked;

            // knowledgeOrganizerDisplayCollectionBindingSource
            knowledgeOrganizerDisplayCollectionBindingSource.AllowNew = false;
            knowledgeOrganizerDisplayCollectionBindingSource.DataSource = typeof(KnowledgeOrganizerDisplayCollection);

            // filterTimer
            filterTimer.Interval = 500;
            filterTimer.Tick += filterTimer_Tick;

            // GoToKnowledgeItemDropDownForm
            ClientSize = new Size(539, 455);
            Controls.Add(redrawPanel);
            Name = "GoToKnowledgeItemDropDownForm";
            Padding = new System.Windows.Forms.Padding(1);
            redrawPanel.ResumeLayout(false);
            mainSplitContainer.Panel1.ResumeLayout(false);
            mainSplitContainer.Panel2.ResumeLayout(false);
            mainSplitContainer.Panel2.PerformLayout();
            ((ISupportInitialize)mainSplitContainer).EndInit();
            mainSplitContainer.ResumeLayout(false);
            ((ISupportInitialize)mainGrid).EndInit();
            previewPanel.ResumeLayout(false);
            previewPanel.PerformLayout();
            ((ISupportInitialize)knowledgeOrganizerDisplayCollectionBindingSource).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
