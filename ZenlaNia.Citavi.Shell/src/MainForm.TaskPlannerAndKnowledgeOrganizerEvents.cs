/*
 * Event handlers and accessors behind the main form's task planner grid and knowledge organizer.
 * Task item changes in the project are mirrored into the planner's own list, but only once the
 * planner is initialized, and filter edits from the state drop-down and link labels all end in
 * ApplyTaskPlannerFilter and RefreshSaveSearchLinkLabel. On the knowledge organizer side,
 * selections in the category editor and top tree rewrite the shared filter set, and
 * MoveKnowledgeItems reorders the selected items inside the category or keyword named by the first
 * filter. The drag-drop start and finish handlers share saved-state fields, so they must run as a
 * pair.
 */
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		private void ProjectAllTaskItems_CollectionChanged(object sender, CollectionChangedEventArgs<TaskItem> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.ItemsAdded:
					// The new item is selected only when the reference editor's tasks tab is
					// visible and shows the reference that owns the last added task item.
					if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor &&
						!IsCenterPaneCollapsed &&
						ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations &&
						(object)ActiveReference == e.Records.Last().Item.Reference)
					{
						// A one-shot 10 ms timer defers the selection until after this change
						// notification has returned. The timer disposes itself on its first tick,
						// so it fires once.
						var timer = new System.Windows.Forms.Timer();
						timer.Interval = 10;
						timer.Tick += (o, te) =>
						{
							timer.Dispose();
							tasksSmartRepeater.SelectAndActivate(e.Records.Last().Item, false);
						};
						timer.Start();
					}
					// Before the planner is initialized its list is left untouched.
					if (_taskPlannerInitialized)
						_taskPlannerTaskItems.AddRange(e.Records.Select(record => record.Item));
					break;

				case CollectionChangeType.ItemsRemoved:
					if (_taskPlannerInitialized)
					{
						var removedTaskItems = e.Records.Select(record => record.Item);
						_taskPlannerTaskItems.RemoveRange(removedTaskItems);
					}
					break;

				case CollectionChangeType.Reset:
					if (_taskPlannerInitialized)
					{
						// The list is rebuilt from Project.AllTaskItems with notifications
						// suspended, then one reset is raised instead of a notification per item.
						_taskPlannerTaskItems.SuspendNotification();
						_taskPlannerTaskItems.Clear();
						_taskPlannerTaskItems.AddRange(Project.AllTaskItems);
						_taskPlannerTaskItems.ResumeNotification(false, false);
						_taskPlannerTaskItems.RaiseReset();
					}
					break;
			}
		}
		private void refreshTaskPlannerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// With no active filter, the refresh applies a new quick filter that shows all task
			// items.
			var filter = ActiveTaskPlannerFilter ?? TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project);
			ApplyTaskPlannerFilter(filter);
			RefreshSaveSearchLinkLabel();
		}
		private void taskPlannerSaveSearchLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Saved filters are compared with Equals against the active one. If an equal one
			// exists, the user is told its name and nothing is saved.
			var existingFilter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.FirstOrDefault(item => item.Equals(ActiveTaskPlannerFilter));
			if (existingFilter != null)
			{
				MessageBox.Show(this, string.Format(Strings.SaveTaskPlannerSearch_EqualSearchAlreadyExists, existingFilter.Name), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			using (var inputBox = new InputBox(this))
			{
				inputBox.Title = ControlTexts.SaveTaskPlannerFilterInputBoxTitle;
				if (inputBox.ShowDialog(this) != DialogResult.OK)
					return;

				var name = inputBox.Input;
				// Each saved filter whose name matches ignoring case asks the user to replace it.
				// A Cancel on any of these prompts stops the save.
				if (Program.Settings.MainForm.TaskPlannerTaskItemFilters.Any(filter =>
					filter.Name.Equals(name, StringComparison.OrdinalIgnoreCase) &&
					MessageBox.Show(this, string.Format(Strings.ReplaceExistingTaskItemFilterWithSameName, name), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK))
					return;

				try
				{
					// Same-named filters are removed and the active filter object itself is
					// renamed and added. The finally block always resumes notifications and raises
					// one reset, even if this throws.
					Program.Settings.MainForm.TaskPlannerTaskItemFilters.SuspendNotification();
					CollectionUtility.RemoveAll<TaskPlannerTaskItemFilter>(Program.Settings.MainForm.TaskPlannerTaskItemFilters, filter => filter.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
					ActiveTaskPlannerFilter.Name = name;
					Program.Settings.MainForm.TaskPlannerTaskItemFilters.Add(ActiveTaskPlannerFilter);
				}
				finally
				{
					Program.Settings.MainForm.TaskPlannerTaskItemFilters.ResumeNotification(false, false);
					Program.Settings.MainForm.TaskPlannerTaskItemFilters.RaiseReset();
				}
				ActiveTaskPlannerFilterTab = TaskPlannerFilterTab.QuickFilter;
			}
		}
		private void taskPlannerStateEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerStateEditor);
		}
		private void taskPlannerStateEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Only an OK close changes the filter.
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var stateForm = (TaskStateDropDownForm)e.DropDownCustomForm;
			var states = stateForm.States;
			// An empty selection or all boxes checked means no state restriction, so the criteria
			// are cleared. Without an active filter there is nothing to clear, and no filter is
			// created.
			if (!states.Any() || stateForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.StateCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();
				ActiveTaskPlannerFilter.StateCriteria.Clear();
				ActiveTaskPlannerFilter.StateCriteria.AddRange(states);
				// A selection that lacks Done sets HideDoneTasks to true, so the done flag stays
				// consistent with the state criteria.
				ActiveTaskPlannerFilter.HideDoneTasks = !states.Contains(TaskState.Done);
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}
			RefreshSaveSearchLinkLabel();
		}
		private void taskPlannerStateEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			// The drop-down starts from the current state criteria, or null when no filter is
			// active.
			e.DropDownCustomForm = new TaskStateDropDownForm
			{
				States = ActiveTaskPlannerFilter == null ? null : ActiveTaskPlannerFilter.StateCriteria
			};
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		private void taskPlannerGrid_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
		{
			// Only real moves are checked. Other position changes pass through.
			if (e.ColumnPosChangedType != ColumnPosChangedType.Moved)
				return;

			var nameHeader = taskPlannerGrid.DisplayLayout.Bands[0].Columns["Name"].Header;
			var pdfLinkHeader = taskPlannerGrid.DisplayLayout.Bands[0].Columns["HasPdfTaskItemLink"].Header;
			// A move is cancelled when the first moved column sits at row-layout OriginX 0 or 1,
			// or when Name or HasPdfTaskItemLink is among the moved headers.
			if (e.ColumnHeaders[0].Column.RowLayoutColumnInfo.OriginX <= 1 ||
				e.ColumnHeaders.Contains(nameHeader) ||
				e.ColumnHeaders.Contains(pdfLinkHeader))
			{
				e.Cancel = true;
			}
		}
		private void taskPlannerGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var element = taskPlannerGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
			if (element == null)
				return;

			// Double-clicks on Importance or DueDate cells do not open the task form.
			var column = element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
			if (column != null)
			{
				switch (column.Key)
				{
					case "Importance":
					case "DueDate":
						return;
				}
			}

			// Only rows bound to a TaskPlannerDisplayItem open the form. The previous cursor is
			// restored in finally even if the form throws.
			var displayItem = taskPlannerGrid.GetListObjectFromPoint(e.Location) as TaskPlannerDisplayItem;
			if (displayItem == null)
				return;

			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				ProjectShell.ShowTaskItemForm(this, displayItem.TaskItem);
			}
			finally
			{
				Cursor = cursor;
			}
		}
		private void taskPlannerGrid_MouseDown(object sender, MouseEventArgs e)
		{
			// Only single right-button presses are handled.
			if (e.Clicks > 1 || e.Button != MouseButtons.Right)
				return;

			var element = taskPlannerGrid.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
			if (element == null)
				return;

			var header = element.GetContext(typeof(ColumnHeader)) as ColumnHeader;
			if (header == null)
				return;

			// Pressing on the Name header turns column moving off entirely. Pressing on any other
			// header turns it back on within the group and for OriginX changes, so this setting
			// depends on the last header pressed.
			if (header.Column.Key.Equals("Name", StringComparison.Ordinal))
			{
				taskPlannerGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
				taskPlannerGrid.DisplayLayout.Override.AllowRowLayoutColMoving = GridBagLayoutAllowMoving.None;
			}
			else
			{
				taskPlannerGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.WithinGroup;
				taskPlannerGrid.DisplayLayout.Override.AllowRowLayoutColMoving = GridBagLayoutAllowMoving.AllowOriginXChange;
			}
		}
		private void taskPlannerGrid_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Clicks > 1 || e.Button != MouseButtons.Right)
				return;

			var element = taskPlannerGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
			if (element == null)
				return;

			var header = element.GetContext(typeof(ColumnHeader)) as ColumnHeader;
			// A right-click release over a header opens the columns menu. Anywhere else in the
			// grid it opens the row context menu.
			if (header == null)
				MainTBM.ShowPopup("TaskPlannerGridContextMenu");
			else
				MainTBM.ShowPopup("TaskPlannerGridColumnsMenu");
		}

		public KnowledgeItemFilterSet KnowledgeOrganizerFilterSet => _knowledgeOrganizerFilterSet;

		public List<KnowledgeItem> GetFilteredKnowledgeItems()
		{
			// The capacity comes from the visible row count. Hidden rows and rows without a
			// KnowledgeItem source are skipped, and the result keeps the grid's row order.
			var knowledgeItems = new List<KnowledgeItem>(knowledgeOrganizerGrid.Rows.VisibleRowCount);
			foreach (var row in knowledgeOrganizerGrid.Rows)
			{
				if (row.Hidden)
					continue;

				var knowledgeItem = row.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>();
				if (knowledgeItem == null)
					continue;
				knowledgeItems.Add(knowledgeItem);
			}
			return knowledgeItems;
		}
		public Category GetSelectedKnowledgeOrganizerCategory()
		{
			// Returns the first selected category, or null when none is selected.
			if (!knowledgeOrganizerCategoriesEditor.SelectedCategories.Any())
				return null;
			return knowledgeOrganizerCategoriesEditor.SelectedCategories[0];
		}
		public List<KnowledgeItem> GetSelectedKnowledgeItems()
		{
			return knowledgeOrganizerGrid.Selected.Rows.GetSourceItems<KnowledgeItem, KnowledgeOrganizerDisplayItem>();
		}
		public Keyword GetSelectedKnowledgeOrganizerKeyword()
		{
			if (knowledgeOrganizerKeywordsGrid.Selected.Rows.Count == 0)
				return null;
			// Returns the keyword of the first selected row, or null when no row is selected.
			return knowledgeOrganizerKeywordsGrid.Selected.Rows[0].GetSourceItem<Keyword, KnowledgeOrganizerKeywordDisplayItem>();
		}
		public Group GetSelectedKnowledgeOrganizerGroup()
		{
			if (knowledgeOrganizerGroupsGrid.Selected.Rows.Count == 0)
				return null;
			// Returns the group of the first selected row, or null when no row is selected.
			return knowledgeOrganizerGroupsGrid.Selected.Rows[0].GetSourceItem<Group, KnowledgeOrganizerGroupDisplayItem>();
		}
		private void MoveKnowledgeItems(bool up = false)
		{
			// Reordering only works inside the collection of the first filter, and only for
			// Category or Keyword filters. Any other filter type, or an empty filter set, leaves
			// the items unchanged.
			if (_knowledgeOrganizerFilterSet.IsEmpty)
				return;

			var knowledgeItems = GetSelectedKnowledgeItems();
			if (knowledgeItems is null || !knowledgeItems.Any())
				return;

			NotificationCollection<KnowledgeItem> collection = null;

			if (up)
			{
				if (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category)
				{
					var category = _knowledgeOrganizerFilterSet.Filters[0].Category;
					if (category is null)
						return;
					// A lowest index of 0 means the block is already at the top. The anchor is the
					// item two places above the lowest selected one, e.g. index 3 when the lowest
					// is 5, or null when the lowest is 1.
					var lowestIndex = category.KnowledgeItems.GetLowestIndex(knowledgeItems);
					if (lowestIndex == 0)
						return;
					var newLocation = lowestIndex < 2 ? null : category.KnowledgeItems[lowestIndex - 2];
					category.KnowledgeItems.MoveRange(knowledgeItems, newLocation);
					collection = category.KnowledgeItems;
				}
				else if (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword)
				{
					var keyword = _knowledgeOrganizerFilterSet.Filters[0].Keyword;
					if (keyword is null)
						return;
					// Same upward rule as for categories, applied to the keyword's item list.
					var lowestIndex = keyword.KnowledgeItems.GetLowestIndex(knowledgeItems);
					if (lowestIndex == 0)
						return;
					var newLocation = lowestIndex < 2 ? null : keyword.KnowledgeItems[lowestIndex - 2];
					keyword.KnowledgeItems.MoveRange(knowledgeItems, newLocation);
					collection = keyword.KnowledgeItems;
				}
			}
			else
			{
				if (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category)
				{
					var category = _knowledgeOrganizerFilterSet.Filters[0].Category;
					if (category is null)
						return;
					// Nothing moves when the highest selected item is already last. Otherwise the
					// anchor is the item just below the block, e.g. index 6 when the highest is 5.
					var highestIndex = category.KnowledgeItems.GetHighestIndex(knowledgeItems);
					if (highestIndex == category.KnowledgeItems.Count - 1)
						return;
					var newLocation = category.KnowledgeItems[highestIndex + 1];
					category.KnowledgeItems.MoveRange(knowledgeItems, newLocation);
					collection = category.KnowledgeItems;
				}
				else if (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword)
				{
					var keyword = _knowledgeOrganizerFilterSet.Filters[0].Keyword;
					if (keyword is null)
						return;
					// Same downward rule as for categories, applied to the keyword's item list.
					var highestIndex = keyword.KnowledgeItems.GetHighestIndex(knowledgeItems);
					if (highestIndex == keyword.KnowledgeItems.Count - 1)
						return;
					var newLocation = keyword.KnowledgeItems[highestIndex + 1];
					keyword.KnowledgeItems.MoveRange(knowledgeItems, newLocation);
					collection = keyword.KnowledgeItems;
				}
			}

			// The moved items are reselected with grid events off, with the first item becoming
			// the active row. Rows are looked up by each item's new index in the collection, and
			// the earlier event state is restored in finally.
			if (collection is not null)
			{
				var state = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
				try
				{
					knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
					knowledgeOrganizerGrid.Selected.Rows.Clear();
					var i = 0;
					foreach (var knowledgeItem in knowledgeItems)
					{
						var row = knowledgeOrganizerGrid.Rows.GetRowWithListIndex(collection.IndexOf(knowledgeItem));
						if (i == 0)
							knowledgeOrganizerGrid.ActiveRow = row;
						row.Selected = true;
						i++;
					}
				}
				finally
				{
					knowledgeOrganizerGrid.EventManager.AllEventsEnabled = state;
				}
			}
		}
		private void RefreshKnowledgeOrganizerHeadingLabelText()
		{
			headingLabel.Text = string.Empty;
		}
		private void knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectFinished(object sender, EventArgs e)
		{
			// Restores what MoveEffectStarts saved. EndUpdate runs only if the grid was not
			// already updating, and the preview is re-enabled and refreshed only if that handler
			// suspended it.
			knowledgeOrganizerGrid.EventManager.AllEventsEnabled = this._knowledgeOrganizerCategoryEditor_DragDrop_GridEventsEnabled;
			if (!this._knowledgeOrganizerCategoryEditor_DragDrop_GridIsUpdating)
				knowledgeOrganizerGrid.EndUpdate();
			if (!this._knowledgeOrganizerCategoryEditor_DragDrop_PreviewEventsSuspended)
				PreviewControl.EventsSuspended = false;
			if (!this._knowledgeOrganizerCategoryEditor_DragDrop_PreviewEventsSuspended)
				RefreshPreview(false, true);
		}
		private void knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropEffectFinished(object sender, EventArgs e)
		{
			knowledgeOrganizerCategoriesEditor.RefreshAllNodeTexts();
		}
		private void knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectStarts(object sender, EventArgs e)
		{
			// These fields carry the earlier state to the finished handler. The preview counts as
			// already suspended when it is not showing knowledge items, so it is then left alone.
			this._knowledgeOrganizerCategoryEditor_DragDrop_GridIsUpdating = knowledgeOrganizerGrid.IsUpdating;
			this._knowledgeOrganizerCategoryEditor_DragDrop_GridEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
			this._knowledgeOrganizerCategoryEditor_DragDrop_PreviewEventsSuspended = PreviewControl.ActivePreviewType != PreviewType.KnowledgeItems || PreviewControl.EventsSuspended;
			if (!this._knowledgeOrganizerCategoryEditor_DragDrop_GridIsUpdating)
				knowledgeOrganizerGrid.BeginUpdate();
			knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
			if (!this._knowledgeOrganizerCategoryEditor_DragDrop_PreviewEventsSuspended)
				PreviewControl.EventsSuspended = true;
		}
		private void knowledgeOrganizerCategoryEditor_MergeCategories(object sender, MergeCategoriesEventArgs e)
		{
			// Merging a category into one of its own descendants is refused.
			if (e.Source.IsAncestorOf(e.Target))
			{
				MessageBox.Show(this, Strings.MergeCategoriesForbiddenSourceIsAncestorOfTarget, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// While this warning setting is on, the user confirms the merge, and Cancel aborts it.
			// Ticking "don't show again" turns the setting off for later merges.
			if (Program.Settings.Warnings.MergeCategoriesDragDrop)
			{
				using (var dialog = new CitaviMessageBox(this))
				{
					dialog.Caption = ProductName;
					dialog.Description = string.Format(Strings.MergeCategories, e.Source, e.Target);
					dialog.Icon = MessageBoxIcon.Asterisk;
					dialog.DontShowAgainCheckBox.Visible = true;
					if (dialog.ShowDialog(this) == DialogResult.Cancel)
						return;
					if (dialog.DontShowAgainCheckBox.Checked)
						Program.Settings.Warnings.MergeCategoriesDragDrop = false;
				}
			}
			// The source is merged into the target.
			if (e.Source != null && e.Target != null)
				e.Target.Merge(e.Source);
		}
		private void KnowledgeOrganizerCatgoriesEditor_SelectedCategories_CollectionChanged(object sender, CollectionChangedEventArgs<Category> e)
		{
			// Changes are ignored during range removal, while events are suspended, or when the
			// categories tab is not active. None, moved and changed notifications leave the filter
			// as it is.
			if ((_removingCategoryRange || EventsSuspended || ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Categories))
				return;

			switch (e.ChangeType)
			{
				case CollectionChangeType.None:
				case CollectionChangeType.ItemsMoved:
				case CollectionChangeType.ItemsChanged:
					break;
				default:
					// Any other change makes the first selected category the single filter, or
					// clears all filters when nothing is selected.
					var selectedCategory = GetSelectedKnowledgeOrganizerCategory();
					if (selectedCategory == null)
					{
						_knowledgeOrganizerFilterSet.Filters.Clear();
						break;
					}
					_knowledgeOrganizerFilterSet.Filters.ReplaceBy(
						new[] { new KnowledgeItemFilter(selectedCategory) }
						);
					break;
			}
		}
		private void knowledgeOrganizerCategoriesTopTree_AfterSelect(object sender, SelectEventArgs e)
		{
			if (EventsSuspended || (ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Categories))
				return;

			// Only a single selection in the top tree acts. "All" clears the filters, "NoCategory"
			// filters to items without a category, and any other key leaves the filters unchanged.
			if (knowledgeOrganizerCategoriesTopTree.SelectedNodes.Count == 1)
			{
				if (knowledgeOrganizerCategoriesTopTree.SelectedNodes[0].Key.Equals("All"))
					_knowledgeOrganizerFilterSet.Filters.Clear();

				else if (knowledgeOrganizerCategoriesTopTree.SelectedNodes[0].Key.Equals("NoCategory"))
					_knowledgeOrganizerFilterSet.Filters.ReplaceBy(
						new[] { new KnowledgeItemFilter(KnowledgeItemFilterType.KnowledgeItemsWithNoCategory) }
						);
			}
		}
	}
}
