/*
 * Shows the consolidated background-task groups as selectable controls in a header panel and lists
 * the tasks of the selected group in an Infragistics grid below it. OnLoad builds the header from
 * the consolidation manager and follows its collection changes. Selecting a group rebinds the grid
 * to a fresh display collection and subscribes to that group's succeeded, faulted and restarted
 * events. Those handlers re-post to the UI thread, set the row's status and re-sort it, and
 * InitializeRow then swaps the cell editors by status (progress bar, activity indicator or a
 * result control with action buttons). The status bar shows the unsaved-change count of open
 * projects, and OnClosed detaches every handler attached along the way.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.BackgroundTasks;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;
using ProgresssBar = ZenlaNia.Controls.ProgressBar;
using BorderStyle = System.Windows.Forms.BorderStyle;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace ZenlaNia.Citavi.Shell
{
    ///<summary>The BackgroundTasksDialog</summary>
  public partial class BackgroundTasksDialog : FormBase
  {
    #region Variables

    /// <summary>
    /// These indexes follow the column order added to the band in InitializeComponent: Name 0,
    /// Percentage 1, ProjectName 2, CurrentStatus 3 (no constant here), CancelButton 4, FillColumn
    /// 5.
    /// </summary>
    private const int ColumnIndexName = 0;
    private const int ColumnIndexProgress = 1;
    private const int ColumnIndexProjectName = 2;
    private const int ColumnIndexCancelButton = 4;
    private const int ColumnIndexFillColumn = 5;
    /// <summary>
    /// Each group gets its entry here at once, but its control joins the header panel only after a
    /// one-second timer, which checks this map so a group removed in the meantime is never shown.
    /// </summary>
    private readonly Dictionary<ConsolidatedBackgroundTask, ConsolidatedBackgroundTasksControl> _consolidatedBackgroundTaskControls = new Dictionary<ConsolidatedBackgroundTask, ConsolidatedBackgroundTasksControl>();
    /// <summary>
    /// Placeholder placed in the header panel when no group control is there; its text is set in
    /// Localize.
    /// </summary>
    private readonly Label _noBackgroundTasksRunningLabel = new Label();
    /// <summary>
    /// Repaints the whole grid every 100 ms so activity-indicator marquees keep moving; started in
    /// InitializeRow for save and archive tasks and stopped when the selection changes.
    /// </summary>
    private readonly Timer _refreshTimer = new Timer();
    /// <summary>
    /// Text colour for the percentage of progress bars; the grid cells are disabled, so only the
    /// ForeColorDisabled slots are set with it.
    /// </summary>
    private static readonly Color ForeColorPercentage = Color.FromArgb(31, 73, 125);
    /// <summary>
    /// Null until the first selection; only this group's task events are subscribed at any time.
    /// </summary>
    private ConsolidatedBackgroundTask _currentSelectedConsolidatedBackgroundTask;
    /// <summary>
    /// Taken around the control map, the deferred add of header controls, cancel clicks and the
    /// faulted or succeeded status changes.
    /// </summary>
    readonly object lockObj = new object();
    #endregion

    #region Constructor

    ///<summary>Initializes a new BackgroundTasksDialog.</summary>
    public BackgroundTasksDialog()
    {
      // Must run first, since every following line changes controls that InitializeComponent
      // creates.
      InitializeComponent();

      // LinePanel in Header Control
      linePanel.BorderStyle = BorderStyle.None;
      // The separator is drawn as a 1-pixel light gray fill instead of the designer's border.
      linePanel.Height = 1;
      linePanel.BackColor = Color.LightGray;

      // Keeps the grid's active row apart from the binding source's current item; rows are
      // activated by mouse hover.
      backgroundTasksUltraGrid.SyncWithCurrencyManager = false;
      backgroundTasksUltraGrid.SyncWithCurrencyManager = false;
      labelActiveConsolidatedBackgroundTask.Font = Environment.DefaultFontBold;
      _noBackgroundTasksRunningLabel.ForeColor = Color.FromKnownColor(KnownColor.GrayText);

      // create the creation filter
      var creationFilter = new BackgroundTaskCreationFilter();
      // The filter reports clicks on the group row buttons with the clicked group row, and both
      // handlers walk that row's child rows.
      creationFilter.CancelOrCloseClicked += CancelAllButtonClicked;
      creationFilter.RetryAllClicked += RetryAllClicked;

      // assigne the draw filter to the grid
      backgroundTasksUltraGrid.DrawFilter = new ProgressBarDrawFilter();

      // assign the creation filter to the grid
      backgroundTasksUltraGrid.CreationFilter = creationFilter;

      // subscribe to the events of the background tasks grid      
      backgroundTasksUltraGrid.InitializeRow += BackgroundTasksUltraGridInitializeRow;

      // Group rows get their colour, icon and pinning here.
      backgroundTasksUltraGrid.InitializeGroupByRow += BackgroundTasksUltraGridInitializeGroupByRow;

      // The cancel button shows only on the active row, so hovering decides which row is active.
      backgroundTasksUltraGrid.MouseEnterElement += BackgroundTasksUltraGridMouseEnterElement;

      // Fires for the EditButton style given to the cancel column in InitializeLayout.
      backgroundTasksUltraGrid.ClickCellButton += BackgroundTasksUltraGridClickCancelButton;

      _refreshTimer = new Timer { Interval = 100 };
      _refreshTimer.Tick += (o, args) => backgroundTasksUltraGrid.Refresh();

    }
    #endregion

    #region Methods

    #region Private

    /// <summary>
    /// Only save tasks are checked here; UpdateStatusMessage moves itself to the UI thread if
    /// needed.
    /// </summary>
    void BackgroundTaskCompleted(object sender, BackgroundTaskRemoveableEventArgs e)
    {
      if (e.BackgroundTask is SaveProjectBackgroundTask)
      {
        UpdateStatusMessage();
      }
    }

    void BackgroundTasksUltraGridClickCancelButton(object sender, CellEventArgs e)
    {
      lock (lockObj)
      {
        // GetCurrenResult
        var result = e.Cell.Row.ListObject as BackgroundTaskDisplayItem;
        // Cancels only tasks still running or pending; clicks on finished rows or rows without a
        // display item do nothing.
        if (result == null || !result.SourceItem.IsRunningOrPending) return;
        result.SourceItem.Cancel();
      }
    }

    void BackgroundTasksUltraGridMouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
    {
      // Hover elements may lie outside any row, or on a group row; both are ignored.
      var row = e.Element.GetContext(typeof(UltraGridRow)) as UltraGridRow;

      if (row == null || row.IsGroupByRow) return;

      var result = row.ListObject as BackgroundTaskDisplayItem;

      var element = row.GetUIElement();

      // A row whose element is taller than its visible clip rectangle, being partly scrolled out,
      // is left as it is.
      if (element == null || element.Rect.Height > element.ClipRect.Height) return;

      if (result == null) return;

      // A cancelable running task gets its row activated so its cancel button appears; any other
      // row gets its name cell activated and its cell selection toggled instead.
      if (result.SourceItem.IsCancelable && result.SourceItem.IsRunningOrPending)
      {
        row.Activate();
      }
      else
      {
        row.Cells[0].Activate();
        backgroundTasksUltraGrid.PerformAction(UltraGridAction.ToggleCellSel);
      }
    }

    /// <summary>
    /// Grouping comes from the ProjectName sort set in ConsolidatedBackgroundTaskSelected; each
    /// group row takes its status from its first child only. Example: first child Suceeded gives
    /// the OK icon, pins the row (fixed rows sit on top, per InitializeLayout) and hides the
    /// expansion indicator, whatever the other children are.
    /// </summary>
    void BackgroundTasksUltraGridInitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
    {
      var task = e.Row.ChildBands.FirstRow.ListObject as BackgroundTaskDisplayItem;

      e.Row.Appearance.BackColor = Color.FromArgb(0, 120, 215);
      e.Row.Appearance.ForeColor = Color.White;
      e.Row.RowConnectorAppearance.BackColor = Color.White;

      e.Row.Description = StringUtility.FormatString(ControlTexts.BackgroundTasksDialog_GroupRowDescription, task.GetRealProjectName());
      e.Row.Tag = task.CurrentStatus;

      switch (task.CurrentStatus)
      {
        case BackgroundTaskDisplayItem.Status.Suceeded:
          e.Row.Appearance.Image = Properties.Resources.StatusOK_16x;
          e.Row.Fixed = true;
          e.Row.ExpansionIndicator = ShowExpansionIndicator.Never;
          break;

        case BackgroundTaskDisplayItem.Status.Faulted:
          e.Row.Appearance.Image = Properties.Resources.StatusFaulted_16x;
          e.Row.Fixed = true;
          e.Row.ExpansionIndicator = ShowExpansionIndicator.Never;
          break;

        // Running or pending groups stay unpinned and are expanded so their tasks are visible.
        default:
          e.Row.Fixed = false;
          e.Row.Expanded = true;
          break;
      }
    }

    /// <summary>
    /// Runs when a row is created and again for all rows through Rows.Refresh(FireInitializeRow)
    /// after each selection, so editors and heights always follow the current status.
    /// </summary>
    void BackgroundTasksUltraGridInitializeRow(object sender, InitializeRowEventArgs e)
    {
      // get the cells
      var taskNameCell = e.Row.Cells[ColumnIndexName];
      var progressCell = e.Row.Cells[ColumnIndexProgress];
      var cancelCell = e.Row.Cells[ColumnIndexCancelButton];

      // get current result
      var result = e.Row.ListObject as BackgroundTaskDisplayItem;
      if (result == null) return;

      e.Row.Appearance.BackColor = Color.Transparent;

      // hide cancel cell if the background task cannot be canceled
      if (!result.SourceItem.IsCancelable)
      {
        // Only ever hides the cell; nothing here shows it again.
        cancelCell.Hidden = true;
      }

      switch (result.CurrentStatus)
      {
        case BackgroundTaskDisplayItem.Status.Running:
          // Tag null marks a running row, and finished rows get true below.
          e.Row.Tag = null;

          // clean to not dirty the editor with other content
          taskNameCell.Editor = null;
          taskNameCell.Activation = Activation.Disabled;
          e.Row.Height = 25;
          taskNameCell.Activation = Activation.Disabled;
          progressCell.Activation = Activation.Disabled;

          taskNameCell.ToolTipText = result.Name;

          switch (result.SourceItem)
          {
            // Save and archive tasks get an animated marquee instead of a percentage bar, and the
            // refresh timer keeps it moving.
            case SaveProjectBackgroundTask _:
            case CreateProjectArchiveTask _:

              var activityIndicator = new ActivityIndicator();
              activityIndicator.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
              activityIndicator.Appearance.BackColor = Color.FromKnownColor(KnownColor.Control);
              activityIndicator.MarqueeFillAppearance.BackColor = Color.FromArgb(0, 115, 206);
              activityIndicator.AnimationEnabled = true;
              activityIndicator.Height = 18;
              activityIndicator.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
              // Scales the editor controls and row metrics to the current display scaling.
              activityIndicator.Scale(Control2.AutoScaleSize);

              var activityIndicatorContainor = new Infragistics.Win.ControlContainerEditor();
              activityIndicatorContainor.RenderingControl = activityIndicator;

              progressCell.Editor = activityIndicatorContainor;
              e.Row.Height = Control2.ScaleY(22);
              e.Row.RowSpacingBefore = Control2.ScaleY(2);
              e.Row.RowSpacingAfter = Control2.ScaleY(2);
              _refreshTimer.Start();
              break;

            default:
              // Other tasks show a progress bar as the Percentage cell's editor; ProgressChanged
              // refreshes that cell on each update.
              var progressBar = new ProgresssBar();
              progressBar.Height = 18;
              progressBar.Scale(Control2.AutoScaleSize);
              var progresssPercentageSetting = new Infragistics.Win.UltraWinProgressBar.PercentSetting();

              progresssPercentageSetting.Appearance.ForeColorDisabled = ForeColorPercentage;
              progresssPercentageSetting.FillAppearance.ForeColorDisabled = ForeColorPercentage;
              progressBar.FillAppearance.ForeColorDisabled = ForeColorPercentage;
              progressBar.Appearance.ForeColorDisabled = ForeColorPercentage;
              progressBar.PercentSettings.Add(progresssPercentageSetting);
              progressCell.Appearance.ForeColorDisabled = ForeColorPercentage;

              progressCell.EditorComponent = progressBar;
              e.Row.Height = Control2.ScaleY(22);
              e.Row.RowSpacingBefore = Control2.ScaleY(2);
              e.Row.RowSpacingAfter = Control2.ScaleY(2);

              result.ProgressChanged += ProgressChanged;
              break;
          }
          break;

        case BackgroundTaskDisplayItem.Status.Faulted:
        case BackgroundTaskDisplayItem.Status.Suceeded:

          // For save and archive tasks the timer stops only when the selected group reports a
          // count of zero; with no selected group the comparison is false and the timer keeps
          // running.
          switch (result.SourceItem.GetType().Name)
          {
            case nameof(SaveProjectBackgroundTask):
            case nameof(CreateProjectArchiveTask): if (_currentSelectedConsolidatedBackgroundTask?.Count == 0) _refreshTimer.Stop(); break;
          }

          var hasException = result.CurrentStatus == BackgroundTaskDisplayItem.Status.Faulted;
          e.Row.Tag = true;

          // create the control container
          var controlContainer = new Infragistics.Win.ControlContainerEditor();
          // Rendering and editing controls are built from the same inputs, so the painted cell and
          // the in-place editor each get their own instance.
          var control = GetControl(hasException, result.SourceItem);
          controlContainer.RenderingControl = GetControl(hasException, result.SourceItem);
          controlContainer.EditingControl = control;

          // setup the cell
          taskNameCell.Activation = Activation.AllowEdit;
          taskNameCell.ToolTipText = null;
          taskNameCell.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;
          taskNameCell.Editor = controlContainer;

          // fix heights
          control.Width = taskNameCell.Width;
          e.Row.Height = control.Height;
          break;
      }

      // Repaints the row with the editors and height set above.
      e.Row.Refresh(RefreshRow.RefreshDisplay);
    }

    /// <summary>
    /// The clicked group's status is read from its first child. Finished groups have all their
    /// tasks removed from the application's background task list; running ones cancel the whole
    /// selected group after a confirmation. Notifications of the selected group's task list are
    /// suspended meanwhile and resumed in finally, also after the early return.
    /// </summary>
    void CancelAllButtonClicked(object sender, BackgroundTaskCreationFilterEventArgs e)
    {
      var displayItem = e.Row.Rows.First().ListObject as BackgroundTaskDisplayItem;

      _currentSelectedConsolidatedBackgroundTask?.Tasks?.SuspendNotification();

      try
      {
        switch (displayItem.CurrentStatus)
        {
          case BackgroundTaskDisplayItem.Status.Faulted:
          case BackgroundTaskDisplayItem.Status.Suceeded:
            // ToList walks a snapshot of the rows, since removing tasks may change the bound list
            // during the loop.
            foreach (var displayRow in e.Row.Rows.ToList())
            {
              var row = displayRow.ListObject as BackgroundTaskDisplayItem;
              CitaviEngine.BackgroundTasks.Remove(row.SourceItem);
            }

            return;

          default:
            if (MessageBox.Show(
                  this,
                  Strings.YouWantToCancelAllBackgroundTasks,
                  ProductName,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Warning) == DialogResult.Yes)
            {
              // Acts on the whole selected group, not only on the tasks under the clicked group
              // row.
              _currentSelectedConsolidatedBackgroundTask?.CancelAll();
            }

            break;
        }
      }
      finally
      {
        _currentSelectedConsolidatedBackgroundTask?.Tasks?.ResumeNotification();
      }
    }
    
    /// <summary>
    /// May be raised off the UI thread; the call is re-posted through BeginInvoke and then sets the
    /// row back to Running and re-sorts it. SingleOrDefault throws if two rows share one task.
    /// </summary>
    void BackgroundTaskRestarted(object sender, BackgroundTaskEventArgs e)
    {
      if (backgroundTasksUltraGrid.InvokeRequired)
      {
        backgroundTasksUltraGrid.BeginInvoke(new MethodInvoker(() => { BackgroundTaskRestarted(sender, e); }));
      }
      else
      {
        var row = backgroundTasksUltraGrid.Rows?.GetAllNonGroupByRows()?.ToList()
          .SingleOrDefault(i => (i.ListObject as BackgroundTaskDisplayItem)?.SourceItem == e.BackgroundTask);

        if (row == null)
          return;

        var item = row.ListObject as BackgroundTaskDisplayItem;
        item.SetStatus(BackgroundTaskDisplayItem.Status.Running);
        row.RefreshSortPosition();
      }
    }

    /// <summary>
    /// Same marshalling as BackgroundTaskRestarted, under the lock, marking the row Faulted and
    /// re-sorting it.
    /// </summary>
    void BackgroundTaskFaulted(object sender, BackgroundTaskRemoveableEventArgs e)
    {
      if (backgroundTasksUltraGrid.InvokeRequired)
      {
        backgroundTasksUltraGrid.BeginInvoke(new MethodInvoker(() => { BackgroundTaskFaulted(sender, e); }));
      }
      else
      {
        lock (lockObj)
        {
          var row = backgroundTasksUltraGrid.Rows?.GetAllNonGroupByRows()?.SingleOrDefault(i => (i.ListObject as BackgroundTaskDisplayItem)?.SourceItem == e.BackgroundTask);

          if (row == null) return;
          var item = row.ListObject as BackgroundTaskDisplayItem;
          if (item == null) return;
          item.SetStatus(BackgroundTaskDisplayItem.Status.Faulted);
          row.RefreshSortPosition();
        }
      }
    }
    
    /// <summary>
    /// Same as BackgroundTaskFaulted, but marks the row Suceeded.
    /// </summary>
    void BackgroundTaskSucceeded(object sender, BackgroundTaskRemoveableEventArgs e)
    {
      if (backgroundTasksUltraGrid.InvokeRequired)
      {
        backgroundTasksUltraGrid.BeginInvoke(new MethodInvoker(() => { BackgroundTaskSucceeded(sender, e); }));
      }
      else
      {
        lock (lockObj)
        {
          var row = backgroundTasksUltraGrid.Rows?.GetAllNonGroupByRows()?.SingleOrDefault(i => (i.ListObject as BackgroundTaskDisplayItem)?.SourceItem == e.BackgroundTask);

          if (row == null) return;
          var item = row.ListObject as BackgroundTaskDisplayItem;
          if (item == null) return;
          item.SetStatus(BackgroundTaskDisplayItem.Status.Suceeded);
          row.RefreshSortPosition();
        }
      }
    }

    /// <summary>
    /// Adds skip groups already in the map, such as those added in
    /// InitializeConsolidatedBackgroundTasks, and removes skip unknown ones.
    /// </summary>
    void ConsolidatedBackgroundTasksCollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ConsolidatedBackgroundTask> e)
    {
      switch (e.ChangeType)
      {
        case ZenlaNia.Collections.CollectionChangeType.Add:
          foreach (var record in e.Records)
          {
            if (_consolidatedBackgroundTaskControls.ContainsKey(record.Item)) continue;
            AddConsolidatedBackgroundTasksControl(record.Item);
          }
          break;

        case ZenlaNia.Collections.CollectionChangeType.Remove:
          foreach (var record in e.Records)
          {
            if (!_consolidatedBackgroundTaskControls.ContainsKey(record.Item)) continue;

            RemoveConsolidatedBackgroundTasksControl(record.Item);
          }
          break;


      }
      // Placeholder visibility follows the panel's child count; controls of new groups arrive only
      // a second later, so right after an add the panel may still be empty.
      if (consolidateBackgroundTaskPanel.Controls.Count == 0)
        AddNoTaskRunningLabel();
      else
        RemoveNoTaskRunningLabel();
    }

    /// <summary>
    /// Switches the grid to another group: stops the timer, detaches the old group's events and
    /// unmarks its control, then rebinds and subscribes to the new group. Also called from Localize
    /// with the current group to rebuild the rows.
    /// </summary>
    void ConsolidatedBackgroundTaskSelected(object sender, ConsolidatedBackgroundTaskEventArgs e)
    {
      _refreshTimer.Stop();
      if (_currentSelectedConsolidatedBackgroundTask != null)
      {
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskSucceeded -= BackgroundTaskSucceeded;
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskFaulted -= BackgroundTaskFaulted;
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskRestarted -= BackgroundTaskRestarted;

        if (_consolidatedBackgroundTaskControls.ContainsKey(_currentSelectedConsolidatedBackgroundTask))
          _consolidatedBackgroundTaskControls[_currentSelectedConsolidatedBackgroundTask].IsSelected = false;
      }

      _currentSelectedConsolidatedBackgroundTask = e.ConsolidatedBackgroundTask;

      // Tasks of a group with a project are grouped by project; otherwise any grouping is removed.
      if (e.ConsolidatedBackgroundTask.Tasks.FirstOrDefault()?.Project != null)
      {
        // Column 2 is ProjectName; the arguments are descending false and groupBy true, which make
        // the group rows.
        backgroundTasksUltraGrid.DisplayLayout.Bands[0].SortedColumns.Add(backgroundTasksUltraGrid.DisplayLayout.Bands[0].Columns[2], false, true);
      }
      else
      {
        backgroundTasksUltraGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
      }

      (backgroundTasksDisplayCollectionBindingSource.DataSource as BackgroundTasksDisplayCollection)?.Dispose();
      // The old display collection is disposed before the new one is built over the new group's
      // tasks.
      backgroundTasksDisplayCollectionBindingSource.DataSource = new BackgroundTasksDisplayCollection(backgroundTasksUltraGrid, e.ConsolidatedBackgroundTask.Tasks);

      _currentSelectedConsolidatedBackgroundTask.BackgroundTaskSucceeded += BackgroundTaskSucceeded;
      _currentSelectedConsolidatedBackgroundTask.BackgroundTaskFaulted += BackgroundTaskFaulted;
      _currentSelectedConsolidatedBackgroundTask.BackgroundTaskRestarted += BackgroundTaskRestarted;
      labelActiveConsolidatedBackgroundTask.Text = _currentSelectedConsolidatedBackgroundTask.Name;
      // The indexer throws if the selected group has no control in the map.
      _consolidatedBackgroundTaskControls[_currentSelectedConsolidatedBackgroundTask].IsSelected = true;

      // Rebuilds editors and heights of all rows for the new data.
      backgroundTasksUltraGrid.Rows.Refresh(RefreshRow.FireInitializeRow);
    }

    /// <summary>
    /// Runs when the grid builds its layout and overrides several designer settings: rows are
    /// activated but never selected, pinned rows sit on top, headers are hidden and the progress
    /// and cancel columns have fixed widths of 100 and 20.
    /// </summary>
    void InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
      var band = e.Layout.Bands[0];
      var nameColumn = band.Columns[ColumnIndexName];
      var progressColumn = band.Columns[ColumnIndexProgress];
      var cancelColumn = band.Columns[ColumnIndexCancelButton];

      // allow cell activation
      backgroundTasksUltraGrid.AllowCellActivation = true;

      // layout settings
      e.Layout.Override.FixedRowStyle = FixedRowStyle.Top;
      e.Layout.Override.SelectTypeRow = SelectType.None;
      e.Layout.Override.RowSizing = RowSizing.Free;
      e.Layout.Override.SelectTypeGroupByRow = SelectType.None;
      band.Layout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
      e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
      e.Layout.GroupByBox.Hidden = true;
      e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

      // lets set the cell padding to zero to maximize child controls
      band.Override.CellPadding = 0;
      band.Override.CellSpacing = 0;
      band.Override.RowSpacingAfter = 1;
      band.Override.MinRowHeight = 5;
      band.Override.RowSpacingBefore = 0;
      band.Override.DefaultRowHeight = 25;
      band.ColHeadersVisible = false;

      nameColumn.CellAppearance.BorderColor = Color.White;
      progressColumn.CellAppearance.BorderColor = Color.White;
      cancelColumn.CellAppearance.BorderColor = Color.White;

      progressColumn.Width = 100;
      progressColumn.MinWidth = 100;
      progressColumn.MaxWidth = 100;

      cancelColumn.Width = 20;
      cancelColumn.MinWidth = 20;
      cancelColumn.MaxWidth = 20;
      // customize cancel cell button

      cancelColumn.ButtonDisplayStyle = ButtonDisplayStyle.OnRowActivate;
      cancelColumn.Style = ColumnStyle.EditButton;
      cancelColumn.CellButtonAppearance.Cursor = KnownCursors.Hand;
      cancelColumn.CellButtonAppearance.Image = Properties.Resources.Cancel_16x;
      cancelColumn.CellButtonAppearance.BackColor = Color.Transparent;

      nameColumn.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      nameColumn.CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
      progressColumn.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
      progressColumn.CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
      cancelColumn.CellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
      cancelColumn.CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;

      nameColumn.CellAppearance.ForeColorDisabled = Color.Black;

      // The filler column never takes activation.
      band.Columns[ColumnIndexFillColumn].CellActivation = Activation.Disabled;
      progressColumn.SortIndicator = SortIndicator.Ascending;
    }

    /// <summary>
    /// Re-posts to the UI thread, repaints the Percentage cell and re-sorts the row only on its
    /// first progress update. The cell's Tag is the flag: null converts to false, so the row is
    /// re-sorted and Tag set to true; later updates only repaint.
    /// </summary>
    void ProgressChanged(object sender, EventArgs e)
    {
      if (backgroundTasksUltraGrid.InvokeRequired)
      {
        backgroundTasksUltraGrid.BeginInvoke(new MethodInvoker(() => { ProgressChanged(sender, e); }));
      }
      else
      {
        var task = sender as BackgroundTaskDisplayItem;

        if (task == null) return;

        var row = backgroundTasksUltraGrid.Rows?.GetAllNonGroupByRows()?.ToList().SingleOrDefault(i => (i.ListObject as BackgroundTaskDisplayItem)?.SourceItem == task.SourceItem);

        if (row == null) return;

        var hasSorted = Convert.ToBoolean(row.Cells[1].Tag);

        row.Cells[1].Refresh();

        if (!hasSorted)
        {
          row.RefreshSortPosition();
          row.Cells[1].Tag = true;
        }
      }
    }

    /// <summary>
    /// Starts every task under the clicked group row again.
    /// </summary>
    void RetryAllClicked(object sender, BackgroundTaskCreationFilterEventArgs e)
    {
      foreach (var displayRow in e.Row.Rows.ToList())
      {
        var row = displayRow.ListObject as BackgroundTaskDisplayItem;
        row.SourceItem.Start();
      }
    }
    #region UI


    /// <summary>
    /// With the placeholder shown, the separator line is hidden and the heading cleared.
    /// </summary>
    void AddNoTaskRunningLabel()
    {
      consolidateBackgroundTaskPanel.Controls.Add(_noBackgroundTasksRunningLabel);
      linePanel.Visible = false;
      labelActiveConsolidatedBackgroundTask.Text = String.Empty;

    }

    /// <summary>
    /// Registers the group at once but adds its control to the panel only after a one-shot
    /// one-second timer. The tick runs under the lock and adds the control only if the group is
    /// still in the map, so a group removed within that second never appears; the timer stops and
    /// disposes itself on its first tick.
    /// </summary>
    void AddConsolidatedBackgroundTasksControl(ConsolidatedBackgroundTask consolidatedTask)
    {
      var control = new ConsolidatedBackgroundTasksControl(consolidatedTask);
      control.ConsolidatedBackgroundTaskSelected += ConsolidatedBackgroundTaskSelected;
      _consolidatedBackgroundTaskControls.Add(consolidatedTask, control);

      var timer = new Timer();
      timer.Interval = 1000;
      timer.Tick += (o, e) =>
      {
        timer.Stop();
        lock (lockObj)
        {
          if (_consolidatedBackgroundTaskControls.ContainsKey(consolidatedTask))
          {
            consolidateBackgroundTaskPanel.Controls.Add(control);
            RemoveNoTaskRunningLabel();
          }
        }
        timer.Dispose();
      };
      timer.Start();
    }
    #endregion

    #region Utilities

    /// <summary>
    /// Builds the control shown in a finished row's name cell. Faulted tasks get Retry and Details
    /// actions. Succeeded PDF exports get a log action when the logger has errors or warnings and a
    /// folder action when a target directory is set, the log taking the first slot. Example:
    /// warnings and a folder give log then folder; a folder alone gives folder then null; any other
    /// succeeded task gets two nulls.
    /// </summary>
    private UserControl GetControl(bool faulted, BackgroundTask task)
    {
      var context = faulted
        ? BackgroundTaskGridControlContext.Faulted
        : BackgroundTaskGridControlContext.Succeeded;

      // Null when no open project shell holds the task's project; throws if several do.
      var project = Program.ProjectShells.SingleOrDefault(i => i.Project == task.Project);

      BackgroundTaskGridControl GridControl = null;

      switch (context)
      {
        case BackgroundTaskGridControlContext.Faulted:
          GridControl = new BackgroundTaskGridControl(context, task, project,
              new Tuple<Action<BackgroundTask>, string>(i => i.Start(), Strings.LinkedResource_Retry),
              new Tuple<Action<BackgroundTask>, string>(ShowExceptionDetails, Strings.DetailsText));
          break;

        case BackgroundTaskGridControlContext.Succeeded:
          Tuple<Action<BackgroundTask>, string> firstTuple = null;
          Tuple<Action<BackgroundTask>, string> secondTuple = null;

          switch (task)
          {
            case PdfExportBackgroundTask pdfExport:
              {
                if (pdfExport.Logger.HasErrors || pdfExport.Logger.HasWarnings)
                {
                  firstTuple = new Tuple<Action<BackgroundTask>, string>(
                    ShowPdfExportLog,
                    ControlTexts.BackgroundTasksDialog_ShowProtocoll);
                }

                if (!String.IsNullOrEmpty(pdfExport.ExportInfo.TargetDirectory))
                {
                  if (firstTuple == null)
                  {
                    firstTuple = new Tuple<Action<BackgroundTask>, string>(
                      OpenPdfExportFolder,
                      ControlTexts.BackgroundTasksDialog_ShowExportFolder);
                  }
                  else
                  {
                    secondTuple = new Tuple<Action<BackgroundTask>, string>(
                      OpenPdfExportFolder,
                      ControlTexts.BackgroundTasksDialog_ShowExportFolder);
                  }
                }
              }
              break;

          }

          GridControl = new BackgroundTaskGridControl(context, task, project, firstTuple, secondTuple);
          break;
      }

      // The context has only the two cases handled above, so this throw is reached only if the
      // switch leaves GridControl unset.
      if (GridControl == null)
        throw new InvalidOperationException();

      GridControl.Localize();

      return GridControl;
    }
    /// <summary>
    /// Rebuilds the header from scratch and then follows collection changes; called from OnLoad and
    /// undone in OnClosed.
    /// </summary>
    void InitializeConsolidatedBackgroundTasks()
    {
      consolidateBackgroundTaskPanel.Controls.Clear();
      _consolidatedBackgroundTaskControls.Clear();
      foreach (var consolidatedTask in BackgroundTaskConsolidationManager.ConsolidatedBackgroundTasks)
      {
        AddConsolidatedBackgroundTasksControl(consolidatedTask);
      }
      // Controls arrive only after their timers, so the panel is empty here and the placeholder is
      // always shown at first.
      if (consolidateBackgroundTaskPanel.Controls.Count == 0)
        AddNoTaskRunningLabel();
      BackgroundTaskConsolidationManager.ConsolidatedBackgroundTasks.CollectionChanged += ConsolidatedBackgroundTasksCollectionChanged;
    }


    #endregion

    #endregion

    #region Protected
    ///<summary>LocalizeRaises Localize.</summary>
    public override void Localize()
    {
      // Re-selecting the current group rebuilds the rows, so result controls are created again and
      // localized with the new texts.
      _noBackgroundTasksRunningLabel.Text = ControlTexts.BackgroundTasksDialog_NoRunningTasksLabel;

      if (_currentSelectedConsolidatedBackgroundTask != null)
      {
        ConsolidatedBackgroundTaskSelected(null, new ConsolidatedBackgroundTaskEventArgs(_currentSelectedConsolidatedBackgroundTask));
      }
      UpdateStatusMessage();
      base.Localize();
    }

    ///<summary>Raises the Closed event.</summary>
    protected override void OnClosed(EventArgs e)
    {
      // Detaches every handler attached in OnLoad, InitializeConsolidatedBackgroundTasks and the
      // last selection, so those sources stop calling into the closed dialog.
      CitaviEngine.BackgroundTasks.BackgroundTaskCompleted -= BackgroundTaskCompleted;
      BackgroundTaskConsolidationManager.ConsolidatedBackgroundTasks.CollectionChanged -= ConsolidatedBackgroundTasksCollectionChanged;

      if (_currentSelectedConsolidatedBackgroundTask != null)
      {
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskSucceeded -= BackgroundTaskSucceeded;
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskFaulted -= BackgroundTaskFaulted;
        _currentSelectedConsolidatedBackgroundTask.BackgroundTaskRestarted -= BackgroundTaskRestarted;
      }
      base.OnClosed(e);
    }

    ///<summary>Raises the Load event.</summary>
    protected override void OnLoad(EventArgs e)
    { 
      // Header and status bar are filled before completions are followed, then base raises Load.
      InitializeConsolidatedBackgroundTasks();
      UpdateStatusMessage();
      CitaviEngine.BackgroundTasks.BackgroundTaskCompleted += BackgroundTaskCompleted;

      base.OnLoad(e);
    }
    #endregion


    /// <summary>
    /// Opens the export's target directory through the shell; any failure is sent to telemetry and
    /// swallowed.
    /// </summary>
    void OpenPdfExportFolder(BackgroundTask backgroundTask)
    {
      try
      {
        var pdfExportBackgroundTask = backgroundTask as PdfExportBackgroundTask;

        if (backgroundTask == null)
          throw new InvalidOperationException();

        Process.Start(pdfExportBackgroundTask.ExportInfo.TargetDirectory);
      
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception);
      }
    }
    /// <summary>
    /// Unsubscribes, removes the map entry under the lock so a pending deferred add skips it, takes
    /// the control off the panel if it was added already and disposes it. The map indexer throws
    /// for an unknown group, so callers check first.
    /// </summary>
    void RemoveConsolidatedBackgroundTasksControl(ConsolidatedBackgroundTask consolidatedTask)
    {
      var control = _consolidatedBackgroundTaskControls[consolidatedTask];

      control.ConsolidatedBackgroundTaskSelected -= ConsolidatedBackgroundTaskSelected;

      lock (lockObj)
      {
        _consolidatedBackgroundTaskControls.Remove(consolidatedTask);
      }

      if (consolidateBackgroundTaskPanel.Controls.Contains(control))
      {
        consolidateBackgroundTaskPanel.Controls.Remove(control);
      }
      control.Dispose();
    }

    /// <summary>
    /// Does nothing when the placeholder is absent; otherwise removes it and shows the separator
    /// again.
    /// </summary>
    void RemoveNoTaskRunningLabel()
    {
      if (!consolidateBackgroundTaskPanel.Controls.Contains(_noBackgroundTasksRunningLabel)) return;
      consolidateBackgroundTaskPanel.Controls.Remove(_noBackgroundTasksRunningLabel);
      linePanel.Visible = true;
    }

    /// <summary>
    /// Shows the error dialog for the faulted task.
    /// </summary>
    void ShowExceptionDetails(BackgroundTask backgroundTask)
    {
      Program.ShowBackgroundTaskErrorDialog(backgroundTask);
    }

    /// <summary>
    /// Saves the log as HTML under a temp file name with the extension changed and opens it with
    /// the default handler; failures go to telemetry and are swallowed.
    /// </summary>
    void ShowPdfExportLog(BackgroundTask backgroundTask)
    {
      try
      {
        var pdfExportBackgroundTask = backgroundTask as PdfExportBackgroundTask;

        if (backgroundTask == null)
          throw new InvalidOperationException();

        var fileName = Path.ChangeExtension(Path.GetTempFileName(), ".html");
        pdfExportBackgroundTask.Logger.Save(fileName);
        Process.Start(fileName);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception);
      }
    }

    /// <summary>
    /// Re-posts itself to the UI thread, then sums UnsavedChangesCount over open shells that have a
    /// project. Example: projects with 3 and 4 unsaved changes show the panel with 7 formatted into
    /// its text; a total of 0 hides it.
    /// </summary>
    void UpdateStatusMessage()
    {
      if (InvokeRequired)
      {
        BeginInvoke(new MethodInvoker(() => { UpdateStatusMessage(); }));
      }
      else
      {
        int unsavedChanges = 0;

        foreach (var project in Program.ProjectShells.Select(i=>i.Project).Where(i=>i!=null))
        {
          unsavedChanges += project.UnsavedChangesCount;
        }

        if (unsavedChanges > 0)
        {
          statusBar.Panels[0].Text = 
            StringUtility.FormatString(
              ControlTexts.BackgroundTaskDialog_statusBarPanelUnsafedChanges, unsavedChanges);
          
          statusBar.Panels[0].Visible = true;
        }
        else {
          statusBar.Panels[0].Visible = false;
        }
      }
    }
    #endregion
  }
}
