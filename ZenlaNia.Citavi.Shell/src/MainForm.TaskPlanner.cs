/*
 * Drives the task planner view. It filters the project's task items into the collection shown in
 * the grid and changes the state or importance of selected tasks. It also deletes saved filters,
 * exports grid contents through a composer that mirrors the grid's visible columns and sort order,
 * and lays out the advanced selection panel. ApplyTaskPlannerFilter first makes sure the planner
 * is initialized, then replaces the collection, repairs the active row and selection, and
 * refreshes the heading. Edits read their targets from the grid or from the smart repeater,
 * whichever currently holds focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Collections;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm
	{
		#region Properties

		/// <summary>
		/// Parsed from a resource string on every read; int.Parse throws FormatException if that
		/// resource is not an integer. The value is unscaled and is passed through Control2.ScaleX
		/// where it is used.
		/// </summary>
		private int TaskPlannerAdvancedSelectionEditorLeft => int.Parse(Properties.Resources.MainFormTaskPlannerAdvancedSelectionTextEditorDefaultLeft);
		#endregion

		#region Methods

		/// <summary>
		/// Applies the given filter to all tasks in the task planner.
		/// </summary>
		/// <param name="filter">The filter to be applied to the task items.</param>
		public void ApplyTaskPlannerFilter(TaskPlannerTaskItemFilter filter)
		{
			// Runs InitializeTaskPlanner while _taskPlannerInitialized is false, before anything
			// touches the task collection or the grid.
			if (!_taskPlannerInitialized) InitializeTaskPlanner();

			// A null filter applies no criteria: the grid shows every task, or every task not Done
			// when the hide-done box is checked, and ActiveTaskPlannerFilter is left unchanged.
			if (filter == null)
			{
				// Where is deferred, so the items are only enumerated inside ReplaceBy, and only
				// in the checked branch.
				var taskItems = Project.AllTaskItems.Where(taskItem => taskItem.State != TaskState.Done);
				if (taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked)
					_taskPlannerTaskItems.ReplaceBy(taskItems);
				else
					_taskPlannerTaskItems.ReplaceBy(Project.AllTaskItems);
			}
			else
			{
				// The checkbox state is copied onto the filter before matching, and the filter
				// becomes the active one before the collection is replaced.
				filter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;
				ActiveTaskPlannerFilter = filter;
				var taskItems = Project.AllTaskItems.Where(item => filter.Matches(item));
				_taskPlannerTaskItems.ReplaceBy(taskItems);
			}

			// Focus on the first visible row if the currently active row is hidden.
			if (taskPlannerGrid.ActiveRow == null || taskPlannerGrid.ActiveRow.Hidden)
			{
				// After filtering, for example when the active row was a task that is now hidden,
				// either the first visible row is activated or, if no row is visible, the active
				// row is cleared.
				if (taskPlannerGrid.Rows.VisibleRowCount == 0)
					taskPlannerGrid.ActiveRow = null;
				else
					taskPlannerGrid.Rows.GetRowAtVisibleIndex(0).Activate();
			}

			// Deselect all selected rows to avoid that in the reference list
			// the selected reference is also displayed.
			taskPlannerGrid.Selected.Rows.Clear();

			// At most one row, the active one, stays selected once a filter has been applied.
			if (taskPlannerGrid.ActiveRow != null)
				taskPlannerGrid.ActiveRow.Selected = true;

			// Runs last, so the heading reflects the replaced collection.
			RefreshTaskPlannerHeadingLabelText();

		}

		/// <summary>
		/// Only the control that contains focus supplies the tasks; if neither the grid nor the
		/// repeater has focus, no task changes.
		/// </summary>
		private void ChangeStateOfSelectedTasks(TaskState taskState)
		{
			if (taskPlannerGrid.ContainsFocus)
				foreach (var taskItem in GetSelectedTaskItems())
					taskItem.State = taskState;
			else if (tasksSmartRepeater.ContainsFocus)
				foreach (var taskItem in tasksSmartRepeater.SelectedItems)
					taskItem.State = taskState;
		}

		/// <summary>
		/// Uses the same focus rule as ChangeStateOfSelectedTasks, applied to importance.
		/// </summary>
		private void ChangeImportanceOfSelectedTasks(TaskImportance taskImportance)
		{
			if (taskPlannerGrid.ContainsFocus)
				foreach (var taskItem in GetSelectedTaskItems())
					taskItem.Importance = taskImportance;
			else if (tasksSmartRepeater.ContainsFocus)
				foreach (var taskItem in tasksSmartRepeater.SelectedItems)
					taskItem.Importance = taskImportance;
		}

		private void DeleteTaskPlannerFilter(string filterName)
		{
			var item = Program.Settings.MainForm.TaskPlannerTaskItemFilters.Find(filterName);
			// An unknown filter name returns without asking or changing anything.
			if (item == null) return;
			// string.Format inserts filterName into the localized confirmation text; any result
			// other than OK leaves the filter in place.
			if (MessageBox.Show(this, string.Format(Strings.DeleteSavedTaskPlannerFilter, filterName), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
			// When the filter being deleted is the active one, the all radio button is checked
			// before the filter is removed from the settings list.
			if (ActiveTaskPlannerFilter == item)
			{
				taskPlannerAllRadioButton.Checked = true;
			}
			Program.Settings.MainForm.TaskPlannerTaskItemFilters.Remove(item);
		}

		/// <summary>
		/// Gets all selected task items
		/// </summary>
		public List<TaskItem> GetSelectedTaskItems() => taskPlannerGrid.Selected.Rows.GetSourceItems<TaskItem, TaskPlannerDisplayItem>();

		/// <summary>
		/// Outputs the task items in the task planner.
		/// </summary>
		/// <param name="outputOption">The desired output option.</param>
		/// <param name="selectedItemsOnly">if set to <c>true</c>, only the selected task items will be outputed.</param>
		/// <param name="cut">if set to <c>true</c>, the output will be cut.</param>
		private void OutputTaskItems(OutputOption outputOption, bool selectedItemsOnly = false, bool cut = false)
		{
			// Without selectedItemsOnly, items come from all grid rows rather than from the
			// project; an empty list returns before any composer is built.
			var taskItems = selectedItemsOnly ? GetSelectedTaskItems() : taskPlannerGrid.Rows.GetSourceItems<TaskItem, TaskPlannerDisplayItem>();
			if (!taskItems.Any()) return;

			var composer = new TaskItemCollectionComposer(Program.Engine, taskItems);
			composer.HeaderText = Project.Name;
			// Each Include flag mirrors whether the matching column in the grid's first band is
			// visible, so the output contains the columns the user sees; the ShortTitle column
			// controls IncludeReference.
			composer.IncludeAssignedTo = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["AssignedTo"].Hidden;
			composer.IncludeAssignedOn = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["AssignedOn"].Hidden;
			composer.IncludeCreatedBy = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["CreatedBy"].Hidden;
			composer.IncludeCreatedOn = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["CreatedOn"].Hidden;
			composer.IncludeDueDate = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["DueDate"].Hidden;
			composer.IncludeModifiedBy = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["ModifiedBy"].Hidden;
			composer.IncludeModifiedOn = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["ModifiedOn"].Hidden;
			composer.IncludeLibraryLocations = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["LibraryLocations"].Hidden;
			composer.IncludeNotes = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["Notes"].Hidden;
			composer.IncludeReference = !taskPlannerGrid.DisplayLayout.Bands[0].Columns["ShortTitle"].Hidden;
			composer.IsCut = cut;

			// Get sorted columns
			if (taskPlannerGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
			{
				// Keeps the grid's sort order: columns sorted by DueDate and then CreatedOn give
				// the list [DueDate, CreatedOn]. Each column Key must name a
				// TaskItemCollectionComposerSortableField, otherwise Enum.Parse throws, and this
				// happens outside the try below, so the exception reaches the caller.
				var sortedBy = new List<TaskItemCollectionComposerSortableField>(taskPlannerGrid.DisplayLayout.Bands[0].SortedColumns.Count);

				foreach (UltraGridColumn column in taskPlannerGrid.DisplayLayout.Bands[0].SortedColumns)
					sortedBy.Add((TaskItemCollectionComposerSortableField)Enum.Parse(typeof(TaskItemCollectionComposerSortableField), column.Key));

				composer.SortedBy = sortedBy;
			}
			// The clipboard path keeps the output options form open when it finishes and runs
			// outside the try, so its exceptions propagate; every other option goes through the
			// try, where exceptions are logged as errors and swallowed.
			if (outputOption == OutputOption.Clipboard)
			{
				using (var outputHelper = new OutputHelper(this, composer))
				{
					outputHelper.CloseOutputOptionsFormOnFinish = false;
					outputHelper.Output(OutputOption.Clipboard);
				}
				return;
			}
			
			try
			{
				using (var outputHelper = new OutputHelper(this, composer))
				{
					outputHelper.Output(outputOption);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
			}
		}

		private void RefreshSaveSearchLinkLabel()
		{
			// Enabled only while a filter is active and not empty; with no active filter the link
			// is disabled.
			taskPlannerSaveSearchLinkLabel.Enabled = ActiveTaskPlannerFilter != null && !ActiveTaskPlannerFilter.IsEmpty;
		}

		private void RefreshTaskPlannerAdvancedSelectionPanel()
		{
			// Returns at once while _eventsSuspended is set, so a call that arrives during this
			// layout pass does nothing.
			if (_eventsSuspended) return;
			try
			{
				SuspendLayout();
				_eventsSuspended = true;

				// With a resource value of 120, editors start at ScaleX(120) and labels get width
				// ScaleX(108), keeping a 12-unit gap before scaling.
				int editorLeft = Control2.ScaleX(TaskPlannerAdvancedSelectionEditorLeft);
				int labelWidthAdjusted = Control2.ScaleX(TaskPlannerAdvancedSelectionEditorLeft - 12);

				// Fills the panel's client width and leaves a 10-pixel right margin; for example,
				// width 400 with editorLeft 120 gives 270.
				int editorWidth = taskPlannerAdvancedSelectionPanel.ClientRectangle.Width - editorLeft - 10;

				taskPlannerTaskNameLabel.Width = labelWidthAdjusted;
				taskPlannerTaskNameEditor.Left = editorLeft;
				taskPlannerTaskNameEditor.Width = editorWidth;

				taskPlannerImportanceLabel.Width = labelWidthAdjusted;
				taskPlannerImportanceEditor.Left = editorLeft;
				taskPlannerImportanceEditor.Width = editorWidth;

				taskPlannerDueDateLabel.Width = labelWidthAdjusted;
				taskPlannerDueDateEditor.Left = editorLeft;
				taskPlannerDueDateEditor.Width = editorWidth;

				taskPlannerStateLabel.Width = labelWidthAdjusted;
				taskPlannerStateEditor.Left = editorLeft;
				taskPlannerStateEditor.Width = editorWidth;

				taskPlannerLibraryLabel.Width = labelWidthAdjusted;
				taskPlannerLibraryEditor.Left = editorLeft;
				taskPlannerLibraryEditor.Width = editorWidth;

				taskPlannerAssignedToLabel.Width = labelWidthAdjusted;
				taskPlannerAssignedToEditor.Left = editorLeft;
				taskPlannerAssignedToEditor.Width = editorWidth;

				taskPlannerAssignedOnLabel.Width = labelWidthAdjusted;
				taskPlannerAssignedOnEditor.Left = editorLeft;
				taskPlannerAssignedOnEditor.Width = editorWidth;

				taskPlannerCreatedByLabel.Width = labelWidthAdjusted;
				taskPlannerCreatedByEditor.Left = editorLeft;
				taskPlannerCreatedByEditor.Width = editorWidth;

				taskPlannerCreatedOnLabel.Width = labelWidthAdjusted;
				taskPlannerCreatedOnEditor.Left = editorLeft;
				taskPlannerCreatedOnEditor.Width = editorWidth;

				taskPlannerModifiedByLabel.Width = labelWidthAdjusted;
				taskPlannerModifiedByEditor.Left = editorLeft;
				taskPlannerModifiedByEditor.Width = editorWidth;

				taskPlannerModifiedOnLabel.Width = labelWidthAdjusted;
				taskPlannerModifiedOnEditor.Left = editorLeft;
				taskPlannerModifiedOnEditor.Width = editorWidth;
			}
			finally
			{
				// Runs even if a setter above throws, so layout always resumes and the guard flag
				// never stays set.
				ResumeLayout();
				_eventsSuspended = false;
			}
		}
		#endregion
	}
}
