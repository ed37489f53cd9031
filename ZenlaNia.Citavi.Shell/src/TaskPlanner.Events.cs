/*
 * Drives the task planner pane of the main form: the quick-selection panel of filter radio
 * buttons, the heading label, the grid column layout and the drop-down editors that narrow the
 * filter. Radio buttons and drop-down editors each build or change a TaskPlannerTaskItemFilter and
 * pass it to ApplyTaskPlannerFilter. Saved filters live in
 * Program.Settings.MainForm.TaskPlannerTaskItemFilters and are matched to radio buttons by name,
 * case-insensitively. The shared EventsSuspended flag is raised while the panel is rebuilt, so the
 * CheckedChanged handlers ignore checks made by code. Grid columns sit in a row layout in which
 * each visible column spans 2 units, so OriginX values advance in steps of 2.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using RadioButton = ZenlaNia.Controls.RadioButton;
using TaskItem = ZenlaNia.Citavi.TaskItem;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        /// <summary>
        /// Picks the heading from the first case that fits: no filter or an empty filter gives the
        /// "all" text, then a filter's own name, then the recognised quick filters, then a saved
        /// filter equal to the active one, and finally a generic label.
        /// </summary>
        private void RefreshTaskPlannerHeadingLabelText()
        {
            if (ActiveTaskPlannerFilter == null || ActiveTaskPlannerFilter.IsEmpty)
                headingLabel.Text = ResourceHelper.GetEnumName(TaskPlannerQuickFilter.AllTaskItems);
            else
                if (!string.IsNullOrEmpty(ActiveTaskPlannerFilter.Name))
                headingLabel.Text = ActiveTaskPlannerFilter.Name;
            else if (ActiveTaskPlannerFilter.IsCurrentTaskItemsQuickFilter)
                headingLabel.Text = ResourceHelper.GetEnumName(TaskPlannerQuickFilter.CurrentTaskItems);
            else if (ActiveTaskPlannerFilter.IsImportantTaskItemsQuickFilter)
                headingLabel.Text = ResourceHelper.GetEnumName(TaskPlannerQuickFilter.ImportantTaskItems);
            else if (ActiveTaskPlannerFilter.IsProjectTasksQuickFilter)
                headingLabel.Text = ResourceHelper.GetEnumName(TaskPlannerQuickFilter.ProjectTasks);
            else if (ActiveTaskPlannerFilter.IsMyTaskItemsQuickFilter(Project))
                headingLabel.Text = ResourceHelper.GetEnumName(TaskPlannerQuickFilter.MyTasks);
            else
            {
                // An active filter without a name can still equal a saved filter under the filter
                // type's Equals, in which case the saved filter's name is shown.
                var savedFilter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.FirstOrDefault(item => item.Equals(ActiveTaskPlannerFilter));
                headingLabel.Text = savedFilter == null ? ControlTexts.MainForm_HeadingLabel_TaskPlannerSpecialTaskItems : savedFilter.Name;
            }
        }

        /// <summary>
        /// Throws away every custom radio button and builds a new one for each saved filter, then
        /// moves the controls below them to fit the new list.
        /// </summary>
        private void RefreshTaskPlannerQuickSelectionPanel()
        {
            int x;
            int y;
            RadioButton activeRadioButton;

            // Returns when a rebuild is already running, or when there are no saved filters and no
            // buttons were ever created, because then there is nothing to remove or add.
            if (EventsSuspended || (!Program.Settings.MainForm.TaskPlannerTaskItemFilters.Any() && _taskPlannerCustomFilterRadioButtons == null)) return;

            try
            {
                // Checking activeRadioButton further down would otherwise start a CheckedChanged
                // handler and apply a filter a second time.
                EventsSuspended = true;

                if (_taskPlannerCustomFilterRadioButtons != null)
                {
                    foreach (var radioButton in _taskPlannerCustomFilterRadioButtons)
                    {
                        // Handlers are detached before the button is removed and disposed, so no
                        // disposed button keeps a subscription.
                        ObserveTaskPlannerCustomFilterRadioButton(radioButton, false);

                        taskPlannerQuickSelectionPanel.Controls.Remove(radioButton);
                        radioButton.Dispose();
                    }

                    _taskPlannerCustomFilterRadioButtons.Clear();
                }

                // With no saved filters, the saved-search title and editor are hidden and the
                // hide-done checkbox moves up into the title's place. The early return still
                // clears EventsSuspended through the finally block.
                if (!Program.Settings.MainForm.TaskPlannerTaskItemFilters.Any())
                {
                    taskPlannerSavedSearchesTitleLabel.Visible = false;
                    taskPlannerSavedSearchesRenameOrDeleteEditor.Visible = false;
                    taskPlannerQuickSelectionHideDoneTasksCheckBox.Top = taskPlannerSavedSearchesTitleLabel.Top;
                    taskPlannerQuickSelectionRefreshLabel.Top = taskPlannerQuickSelectionHideDoneTasksCheckBox.Top + Control2.ScaleY(20);

                    return;
                }

                if (_taskPlannerCustomFilterRadioButtons == null)
                    _taskPlannerCustomFilterRadioButtons = new List<RadioButton>();

                taskPlannerSavedSearchesTitleLabel.Visible = true;

                x = taskPlannerAllRadioButton.Left;
                // Buttons start one scaled 20 px row below the title and are spaced 20 apart, with
                // a height of 19. Example: with the title at 100 and three filters, buttons go to
                // 120, 140 and 160, y ends at 180, and the editor goes to 184.
                y = taskPlannerSavedSearchesTitleLabel.Top + Control2.ScaleY(20);

                foreach (var taskItemFilter in Program.Settings.MainForm.TaskPlannerTaskItemFilters)
                {
                    var radioButton = new RadioButton
                    {
                        Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                        AutoEllipsis = true,
                        AutoSize = false,
                        Location = new System.Drawing.Point(x, y),
                        Size = new System.Drawing.Size(taskPlannerQuickSelectionPanel.Width - x - Control2.ScaleX(5), Control2.ScaleY(19)),
                        Text = taskItemFilter.Name
                    };

                    _taskPlannerCustomFilterRadioButtons.Add(radioButton);
                    taskPlannerQuickSelectionPanel.Controls.Add(radioButton);

                    ObserveTaskPlannerCustomFilterRadioButton(radioButton, true);

                    y += Control2.ScaleY(20);
                }

                y += Control2.ScaleY(4);

                taskPlannerSavedSearchesRenameOrDeleteEditor.Visible = true;
                taskPlannerSavedSearchesRenameOrDeleteEditor.Top = y;

                // The checkbox sits 17 scaled px below the rename/delete editor, and the refresh
                // label sits 20 below the checkbox.
                y = taskPlannerSavedSearchesRenameOrDeleteEditor.Bottom + Control2.ScaleY(17);
                taskPlannerQuickSelectionHideDoneTasksCheckBox.Top = y;
                taskPlannerQuickSelectionRefreshLabel.Top = taskPlannerQuickSelectionHideDoneTasksCheckBox.Top + Control2.ScaleY(20);

                // With no active filter the "All" button is checked. Otherwise the custom button
                // whose text matches the filter name, ignoring case, is checked. A quick filter
                // with no matching name yields null, and no button is checked here.
                activeRadioButton = ActiveTaskPlannerFilter == null
                    ? taskPlannerAllRadioButton
                    : _taskPlannerCustomFilterRadioButtons.Find(item => item.Text.Equals(ActiveTaskPlannerFilter.Name, StringComparison.OrdinalIgnoreCase));

                if (activeRadioButton != null) activeRadioButton.Checked = true;
            }
            finally
            {
                // Clears the flag on every exit path, including the early return and any
                // exception.
                EventsSuspended = false;
            }
        }

        /// <summary>
        /// Looks up the saved filter by name and stops if none is found, if the dialog is not
        /// confirmed, or if the new name is ordinally equal to the old one. Because the comparison
        /// is ordinal, a change of case alone still counts as a rename.
        /// </summary>
        private void RenameTaskPlannerFilter(string filterName)
        {
            var filter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.Find(filterName);

            if (filter == null) return;

            using (var inputBox = new InputBox(this))
            {
                inputBox.Input = filter.Name;
                inputBox.Title = ControlTexts.RenameSavedTaskPlannerFilter;

                if (inputBox.ShowDialog(this) != DialogResult.OK) return;

                if (inputBox.Input.Equals(filterName, StringComparison.Ordinal)) return;

                filter.Name = inputBox.Input;

                // Raises the collection's reset notification instead of a per-item change, then
                // refreshes the heading, which may show the renamed filter.
                Program.Settings.MainForm.TaskPlannerTaskItemFilters.RaiseReset();
                RefreshTaskPlannerHeadingLabelText();
            }
        }

        /// <summary>
        /// Restores the default column layout. Visible columns get OriginX 0, 2, 4 up to 16 in
        /// visible-position order, each spanning 2 by 2. The last three columns are hidden.
        /// </summary>
        private void ResetTaskPlannerGrid()
        {
            var columns = taskPlannerGrid.DisplayLayout.Bands[0].Columns;
            UltraGridColumn column;

            column = columns["Name"];
            column.Header.VisiblePosition = 1;
            column.RowLayoutColumnInfo.OriginX = 0;
            column.RowLayoutColumnInfo.OriginY = 0;
            // Name gets a scaled preferred cell width of 150 and a label height of 30.
            column.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(Control2.ScaleX(150), 0);
            column.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(0, Control2.ScaleY(30));
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["HasPdfTaskItemLink"];
            column.Header.VisiblePosition = 2;
            // This column, Importance and State cannot be resized by the user, because both cell
            // and label sizing are off.
            column.RowLayoutColumnInfo.AllowCellSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.AllowLabelSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.OriginX = 2;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(Control2.ScaleX(25), 0);
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["Importance"];
            column.Header.VisiblePosition = 3;
            column.RowLayoutColumnInfo.AllowCellSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.AllowLabelSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.OriginX = 4;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(Control2.ScaleX(25), 0);
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["DueDate"];
            column.Header.VisiblePosition = 4;
            column.RowLayoutColumnInfo.OriginX = 6;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["State"];
            column.Header.VisiblePosition = 5;
            column.RowLayoutColumnInfo.AllowCellSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.AllowLabelSizing = RowLayoutSizing.None;
            column.RowLayoutColumnInfo.OriginX = 8;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(Control2.ScaleX(96), 0);
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["ShortTitle"];
            column.Header.VisiblePosition = 6;
            column.RowLayoutColumnInfo.OriginX = 10;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["LibraryLocations"];
            column.Header.VisiblePosition = 7;
            column.RowLayoutColumnInfo.OriginX = 12;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["Notes"];
            column.Header.VisiblePosition = 8;
            column.RowLayoutColumnInfo.OriginX = 14;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["AssignedTo"];
            column.Header.VisiblePosition = 9;
            column.RowLayoutColumnInfo.OriginX = 16;
            column.RowLayoutColumnInfo.OriginY = 0;
            column.RowLayoutColumnInfo.SpanX = 2;
            column.RowLayoutColumnInfo.SpanY = 2;

            column = columns["AssignedOn"];
            column.Header.VisiblePosition = 10;
            // Resetting the row-layout info leaves the hidden columns with no stale origin or
            // span. ShowHideTaskPlannerGridColumn then gives them a slot when they are shown
            // again.
            column.ResetRowLayoutColumnInfo();
            column.Hidden = true;

            column = columns["CreatedBy"];
            column.Header.VisiblePosition = 11;
            column.ResetRowLayoutColumnInfo();
            column.Hidden = true;

            column = columns["ModifiedBy"];
            column.Header.VisiblePosition = 12;
            column.ResetRowLayoutColumnInfo();
            column.Hidden = true;
        }

        /// <summary>
        /// Replaces the stored descriptors with one per visible column, in left-to-right OriginX
        /// order. Hidden columns are not stored, so reloading the descriptors alone gives no record
        /// of them.
        /// </summary>
        private void SaveTaskPlannerGridColumnDescriptors()
        {
            Program.Settings.MainForm.TaskPlannerGridColumnDescriptors.Clear();

            var columns = new List<UltraGridColumn>(taskPlannerGrid.DisplayLayout.Bands[0].Columns.Count);

            using (var enumerator = taskPlannerGrid.DisplayLayout.Bands[0].Columns.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var column = enumerator.Current;

                    if (!column.Hidden)
                        columns.Add(column);
                }
            }

            columns.Sort((x, y) => x.RowLayoutColumnInfo.OriginX.CompareTo(y.RowLayoutColumnInfo.OriginX));

            foreach (var column in columns)
            {
                // The stored width is the larger of the preferred cell width and label width.
                // Example: a cell width of 150 and a label width of 0 store 150.
                var descriptor = new ColumnDescriptor(column.Key, Math.Max(column.RowLayoutColumnInfo.PreferredCellSize.Width, column.RowLayoutColumnInfo.PreferredLabelSize.Width));
                descriptor.OriginX = column.RowLayoutColumnInfo.OriginX;
                descriptor.SpanX = column.RowLayoutColumnInfo.SpanX;
                Program.Settings.MainForm.TaskPlannerGridColumnDescriptors.Add(descriptor);
            }
        }

        /// <summary>
        /// Toggles one column's visibility. The key must consist of a 21-character prefix followed
        /// by an exact column key. A shorter key makes Substring throw, and an unknown column key
        /// leaves column null at the Hidden check.
        /// </summary>
        private void ShowHideTaskPlannerGridColumn(string key)
        {
            var columns = new List<UltraGridColumn>(taskPlannerGrid.DisplayLayout.Bands[0].Columns.Count);

            using (var enumerator = taskPlannerGrid.DisplayLayout.Bands[0].Columns.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var gridColumn = enumerator.Current;
                    columns.Add(gridColumn);
                }
            }

            // Puts visible columns first in OriginX order and hidden columns at the end in no set
            // order. The startIndex and shifting below rely on this order.
            columns.Sort((x, y) =>
            {
                if (x.Hidden)
                    if (y.Hidden) return 0;
                    else return 1;
                else if (y.Hidden) return -1;
                else return x.RowLayoutColumnInfo.OriginX.CompareTo(y.RowLayoutColumnInfo.OriginX);
            });

            var column = columns.Find(item => item.Key.Equals(key.Substring(21), StringComparison.Ordinal));

            if (column.Hidden)
            {
                column.Hidden = false;

                // The key of the column that was clicked is read from the columns menu tool's Tag.
                // A newly shown column takes that column's slot, and the clicked column and
                // everything after it move 2 units to the right.
                var clickedColumnKey = MainTBM.Tools["TaskPlannerGridColumnsMenu"].SharedProps.Tag == null ? null : MainTBM.Tools["TaskPlannerGridColumnsMenu"].SharedProps.Tag.ToString();
                var preceedingColumn = string.IsNullOrEmpty(clickedColumnKey) ? null : columns.Find(item => item.Key.Equals(clickedColumnKey, StringComparison.Ordinal));

                // Without a clicked column, or when no column matches its key, the column is shown
                // with whatever OriginX it already has.
                if (preceedingColumn == null) return;

                int startIndex;

                // When Name is clicked, the new column goes right after Name at OriginX 2, and
                // shifting starts at index 1 of the sorted list. Example: if ShortTitle at 10 is
                // clicked, the new column takes 10 and ShortTitle moves to 12, Notes to 16, and so
                // on.
                if (clickedColumnKey.Equals("Name", StringComparison.Ordinal))
                {
                    column.RowLayoutColumnInfo.OriginX = 2;
                    startIndex = 1;
                }
                else
                {
                    column.RowLayoutColumnInfo.OriginX = preceedingColumn.RowLayoutColumnInfo.OriginX;
                    startIndex = columns.IndexOf(preceedingColumn);
                }

                for (var i = startIndex; i < columns.Count; i++)
                {
                    // The toggled column is still in the list, among the hidden entries sorted to
                    // the end, so it is skipped to keep the slot it was just given.
                    if (column.Hidden || columns[i] == column) continue;
                    columns[i].RowLayoutColumnInfo.OriginX += 2;
                }
            }
            else
            {
                column.Hidden = true;
            }
        }

        /// <summary>
        /// Reacts only when the button becomes checked, because CheckedChanged also fires when it
        /// is unchecked. It builds a fresh "all" filter that carries the current hide-done choice.
        /// The rename/delete editor is disabled because no saved filter is selected.
        /// </summary>
        private void taskPlannerAllRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (EventsSuspended || !taskPlannerAllRadioButton.Checked) return;

            var taskPlannerTaskItemFilter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project);
            taskPlannerTaskItemFilter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

            ApplyTaskPlannerFilter(taskPlannerTaskItemFilter);
            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
        }

        private void taskPlannerAssignedToEditor_AfterDropDownClosed(object sender, EventArgs e)
        {
            LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerAssignedToEditor);
        }

        /// <summary>
        /// Acts only on OK. When no contact or every contact is chosen, the assigned-to criteria
        /// are cleared, and no filter is created if none exists. Otherwise a filter is created if
        /// needed and its criteria are replaced by the selection.
        /// </summary>
        private void taskPlannerAssignedToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult != DialogResult.OK) return;

            var dropDownCustomForm = (TaskInitialsDropDownForm)e.DropDownCustomForm;
            var contacts = dropDownCustomForm.Initials;

            if (!contacts.Any() || dropDownCustomForm.AllCheckBoxesChecked)
            {
                if (ActiveTaskPlannerFilter != null)
                {
                    ActiveTaskPlannerFilter.AssignedToCriteria.Clear();
                    ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
                }
            }
            else
            {
                if (ActiveTaskPlannerFilter == null) ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

                ActiveTaskPlannerFilter.AssignedToCriteria.Clear();
                ActiveTaskPlannerFilter.AssignedToCriteria.AddRange(contacts);
                ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
            }

            // Runs after either branch, so the save-search link reflects the changed criteria.
            RefreshSaveSearchLinkLabel();
        }

        private void taskPlannerAssignedToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var dropDownCustomForm = new TaskInitialsDropDownForm();
            // Builds one entry per distinct AssignedTo value, comparing case-insensitively, so
            // "ab" and "AB" give one entry. Each entry is converted with GetAssigned and the list
            // is sorted by FullName. The current criteria, or null when there is no filter, are
            // passed in for preselection.
            var list = LinqUtility.Distinct(Project.AllTaskItems, taskItem => taskItem.AssignedTo, StringComparer.OrdinalIgnoreCase).Select(taskItem => taskItem.GetAssigned()).OrderBy(item => item.FullName)
            .ToList();

            dropDownCustomForm.Initialize(list, ActiveTaskPlannerFilter == null ? null : ActiveTaskPlannerFilter.AssignedToCriteria);

            e.DropDownCustomForm = dropDownCustomForm;
            e.DropDownCustomForm.ColorScheme = ColorScheme;
        }

        private void taskPlannerAssignedOnEditor_AfterDropDownClosed(object sender, EventArgs e)
        {
            LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerAssignedOnEditor);
        }

        private void taskPlannerAssignedOnEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult != DialogResult.OK) return;

            var dropDownCustomForm = (TaskCreatedModifiedDropDownForm)e.DropDownCustomForm;

            if (dropDownCustomForm.SelectedDateTime.HasValue)
            {
                // Choosing the same date as the current limit returns before applying, which also
                // skips the save-search link refresh.
                if (ActiveTaskPlannerFilter != null && ActiveTaskPlannerFilter.AssignedOnLimit.HasValue && ActiveTaskPlannerFilter.AssignedOnLimit.Value == dropDownCustomForm.SelectedDateTime.Value) return;

                if (ActiveTaskPlannerFilter == null) ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

                ActiveTaskPlannerFilter.AssignedOnLimit = dropDownCustomForm.SelectedDateTime;
                ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
            }
            else
            {
                // Clearing the date when no limit is set changes nothing and returns without a
                // refresh.
                if (ActiveTaskPlannerFilter == null || ActiveTaskPlannerFilter.AssignedOnLimit == null) return;

                ActiveTaskPlannerFilter.AssignedOnLimit = null;

                ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
            }

            RefreshSaveSearchLinkLabel();
        }

        private void taskPlannerAssignedOnEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var dropDownCustomForm = new TaskCreatedModifiedDropDownForm();
            // The drop-down opens with the current AssignedOn limit, or with no date when there is
            // no active filter.
            dropDownCustomForm.SelectedDateTime = ActiveTaskPlannerFilter == null ? null : ActiveTaskPlannerFilter.AssignedOnLimit;
            dropDownCustomForm.ColorScheme = ColorScheme;
            e.DropDownCustomForm = dropDownCustomForm;
        }

        /// <summary>
        /// Mirrors the "All" handler for the current-tasks quick filter. Only the checked
        /// transition applies the filter.
        /// </summary>
        private void taskPlannerCurrentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (EventsSuspended || !taskPlannerCurrentRadioButton.Checked) return;

            var taskPlannerTaskItemFilter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.CurrentTaskItems, Project);
            taskPlannerTaskItemFilter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

            ApplyTaskPlannerFilter(taskPlannerTaskItemFilter);
            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
        }

        /// <summary>
        /// Applies the saved filter whose name matches the button text, ignoring case. If the match
        /// fails, nothing changes and the rename/delete editor keeps its state.
        /// </summary>
        private void taskPlannerCustomFilterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (EventsSuspended) return;

            var radioButton = sender as RadioButton;

            if (radioButton == null || !radioButton.Checked) return;

            var filter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.FirstOrDefault(item => item.Name.Equals(radioButton.Text, StringComparison.OrdinalIgnoreCase));

            if (filter == null) return;

            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = true;
            // The text is reset first and then set to the fixed caption, so the editor shows that
            // caption whatever was chosen in it before.
            taskPlannerSavedSearchesRenameOrDeleteEditor.ResetText();
            taskPlannerSavedSearchesRenameOrDeleteEditor.Text = ControlTexts.taskPlannerSavedSearchesRenameOrDeleteEditor;

            ApplyTaskPlannerFilter(filter);
        }

        /// <summary>
        /// A right press only focuses the button without checking it, so the context menu shown on
        /// MouseUp does not switch the active filter.
        /// </summary>
        private void taskPlannerCustomFilterRadioButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            var radioButton = sender as RadioButton;
            if (radioButton == null) return;

            radioButton.Focus();
        }

        /// <summary>
        /// Acts only on a single right click on one of the generated buttons. The filter's name is
        /// stored on the menu tool's Tag before the popup opens, so it is available once a menu
        /// command runs.
        /// </summary>
        private void taskPlannerCustomFilterRadioButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Clicks != 1 || e.Button != MouseButtons.Right) return;

            var radioButton = sender as RadioButton;
            if (radioButton == null || !_taskPlannerCustomFilterRadioButtons.Contains(radioButton)) return;

            var taskPlannerTaskItemFilter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.Find(radioButton.Text);
            if (taskPlannerTaskItemFilter == null) return;

            MainTBM.Tools["SavedTaskPlannerFilterContextMenu"].SharedProps.Tag = taskPlannerTaskItemFilter.Name;
            MainTBM.ShowPopup("SavedTaskPlannerFilterContextMenu");
        }

        #endregion

        /// <summary>
        /// Refreshes the localized editor texts after the created-by drop-down closes, as the
        /// assigned-to and assigned-on editors do.
        /// </summary>
        private void taskPlannerCreatedByEditor_AfterDropDownClosed(object sender, EventArgs e)
        {
            LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerCreatedByEditor);
        }
    }

}
