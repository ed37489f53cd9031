/*
 * Event handlers that tie the task planner's drop-down editors, its two hide-done check boxes and
 * its quick-selection radio buttons to the shared ActiveTaskPlannerFilter. Each editor uses three
 * handlers. The Initialize handler builds a drop-down form seeded from the current filter. The
 * Close handler runs only when the form closes with OK; it writes one criterion into the filter,
 * creating the filter if needed, then calls ApplyTaskPlannerFilter and usually
 * RefreshSaveSearchLinkLabel. The AfterDropDownClosed handler passes its editor to
 * LocalizeTaskPlannerAdvancedSelectionTools. Radio buttons build a new preset filter instead, and
 * the check-box and radio handlers do nothing while EventsSuspended is set.
 */
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region Event Handlers

		/// <summary>
		/// Replaces the created-by criteria with the initials picked in the form, or clears them
		/// when the choice means no restriction, then reapplies the filter.
		/// </summary>
		private void taskPlannerCreatedByEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Any result other than OK leaves the filter as it was and also skips the save-search
			// label refresh.
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskInitialsDropDownForm)e.DropDownCustomForm;
			var initials = dropDownForm.Initials;

			// Picking every box counts the same as picking none, because both mean no created-by
			// restriction. In that case an existing filter is cleared, but no filter is created
			// just to hold "everyone".
			if (!initials.Any() || dropDownForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.CreatedByCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				// Clearing before AddRange replaces the old initials, so choices do not pile up
				// across repeated uses of the drop-down.
				ActiveTaskPlannerFilter.CreatedByCriteria.Clear();
				ActiveTaskPlannerFilter.CreatedByCriteria.AddRange(initials);
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerCreatedByEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var form = new TaskInitialsDropDownForm();
			// Items are keyed by CreatedBy, ignoring case, so "ab" and "AB" give one entry. Their
			// Created values are then sorted by FullName.
			var initials = Project.AllTaskItems //
				.Distinct(taskItem => taskItem.CreatedBy, StringComparer.OrdinalIgnoreCase) //
				.Select(taskItem => taskItem.Created) //
				.OrderBy(item => item.FullName).ToList();

			// Passes null when no filter exists, so the form starts without a prior selection to
			// pre-check.
			form.Initialize(initials, ActiveTaskPlannerFilter?.CreatedByCriteria);
			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		private void taskPlannerCreatedOnEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerCreatedOnEditor);
		}

		/// <summary>
		/// Sets, changes or clears CreatedOnLimit. An unchanged date, or clearing a limit that is
		/// already absent, returns early, and then RefreshSaveSearchLinkLabel is not called.
		/// </summary>
		private void taskPlannerCreatedOnEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskCreatedModifiedDropDownForm)e.DropDownCustomForm;

			if (dropDownForm.SelectedDateTime.HasValue)
			{
				// For example, a limit equal to the picked date returns here without reapplying
				// the filter.
				if (ActiveTaskPlannerFilter != null && ActiveTaskPlannerFilter.CreatedOnLimit.HasValue && ActiveTaskPlannerFilter.CreatedOnLimit.Value == dropDownForm.SelectedDateTime.Value)
					return;

				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.CreatedOnLimit = dropDownForm.SelectedDateTime;
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}
			else
			{
				if (ActiveTaskPlannerFilter == null || !ActiveTaskPlannerFilter.CreatedOnLimit.HasValue)
					return;

				ActiveTaskPlannerFilter.CreatedOnLimit = null;
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}
			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerCreatedOnEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			// With no active filter, SelectedDateTime starts as null, so the form opens with no
			// date.
			var form = new TaskCreatedModifiedDropDownForm { SelectedDateTime = ActiveTaskPlannerFilter?.CreatedOnLimit };
			form.ColorScheme = ColorScheme;
			e.DropDownCustomForm = form;
		}
		private void taskPlannerDueDateEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerDueDateEditor);
		}

		/// <summary>
		/// The form's options are checked in this order: All, Missing, Current, Overdue, then a
		/// picked date. Each branch sets all four due-date fields, so only one due-date mode stays
		/// active.
		/// </summary>
		private void taskPlannerDueDateEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskDueDateDropDownForm)e.DropDownCustomForm;

			// All removes every due-date restriction. With no filter there is nothing to clear, so
			// the handler returns before the label refresh.
			if (dropDownForm.All)
			{
				if (ActiveTaskPlannerFilter == null) return;
				ActiveTaskPlannerFilter.DueDateLimit = null;
				ActiveTaskPlannerFilter.DueDateCurrent = false;
				ActiveTaskPlannerFilter.DueDateMissing = false;
				ActiveTaskPlannerFilter.DueDateOverdue = false;
			}
			else if (dropDownForm.Missing)
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.DueDateLimit = null;
				ActiveTaskPlannerFilter.DueDateCurrent = false;
				ActiveTaskPlannerFilter.DueDateMissing = true;
				ActiveTaskPlannerFilter.DueDateOverdue = false;
			}
			else if (dropDownForm.Current)
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.DueDateLimit = null;
				ActiveTaskPlannerFilter.DueDateCurrent = true;
				ActiveTaskPlannerFilter.DueDateMissing = false;
				ActiveTaskPlannerFilter.DueDateOverdue = false;
			}
			else if (dropDownForm.Overdue)
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.DueDateLimit = null;
				ActiveTaskPlannerFilter.DueDateCurrent = false;
				ActiveTaskPlannerFilter.DueDateMissing = false;
				ActiveTaskPlannerFilter.DueDateOverdue = true;
			}
			else if (dropDownForm.SelectedDateTime.HasValue)
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.DueDateLimit = dropDownForm.SelectedDateTime;
				ActiveTaskPlannerFilter.DueDateCurrent = false;
				ActiveTaskPlannerFilter.DueDateMissing = false;
				ActiveTaskPlannerFilter.DueDateOverdue = false;
			}

			// The filter can still be null when none of the options matched and no filter existed
			// before, so the null check is needed before applying it.
			if (ActiveTaskPlannerFilter != null)
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerDueDateEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var form = new TaskDueDateDropDownForm();

			// Maps the stored flags back to a single form option. If no flag or limit is set, the
			// form falls back to All.
			if (ActiveTaskPlannerFilter == null)
				form.All = true;
			else if (ActiveTaskPlannerFilter.DueDateMissing)
				form.Missing = true;
			else if (ActiveTaskPlannerFilter.DueDateOverdue)
				form.Overdue = true;
			else if (ActiveTaskPlannerFilter.DueDateCurrent)
				form.Current = true;
			else if (ActiveTaskPlannerFilter.DueDateLimit.HasValue)
				form.SelectedDateTime = ActiveTaskPlannerFilter.DueDateLimit;
			else
				form.All = true;

			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}

		/// <summary>
		/// Keeps the quick and advanced hide-done check boxes in step and reapplies the filter.
		/// </summary>
		private void taskPlannerQuickSelectionHideDoneTasksCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			if (EventsSuspended)
				return;

			// Copies the state to the advanced-selection twin so both panels show the same
			// setting.
			taskPlannerAdvancedSelectionHideDoneTasksCheckBox.Checked = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

			// With no active filter, an all-tasks preset for Project is applied instead of passing
			// null.
			var filter = ActiveTaskPlannerFilter == null //
				? TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project) //
				: ActiveTaskPlannerFilter;

			ApplyTaskPlannerFilter(filter);

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerAdvancedSelectionHideDoneTasksCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (EventsSuspended)
				return;

			// Mirrors the state back to the quick-selection check box, mirroring the quick handler
			// above.
			taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked = taskPlannerAdvancedSelectionHideDoneTasksCheckBox.Checked;

			var filter = ActiveTaskPlannerFilter == null //
				? TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project) //
				: ActiveTaskPlannerFilter;

			ApplyTaskPlannerFilter(filter);

			RefreshSaveSearchLinkLabel();
		}
		private void taskPlannerImportanceEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerImportanceEditor);
		}

		/// <summary>
		/// Works like the created-by handler, but on ImportanceCriteria. An empty or full selection
		/// clears the criteria; anything else replaces them.
		/// </summary>
		private void taskPlannerImportanceEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskImportanceDropDownForm)e.DropDownCustomForm;
			var importances = dropDownForm.Importances;

			if (!importances.Any() || dropDownForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.ImportanceCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.ImportanceCriteria.Clear();
				ActiveTaskPlannerFilter.ImportanceCriteria.AddRange(importances);
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerImportanceEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			// Seeds the form with the current importance criteria, which is null when no filter
			// exists.
			var form = new TaskImportanceDropDownForm //
			{
				Importances = ActiveTaskPlannerFilter?.ImportanceCriteria //
			};

			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		/// <summary>
		/// CheckedChanged fires both for the button that loses the check and for the one that gains
		/// it. The Checked guard limits the work to the newly selected button.
		/// </summary>
		private void taskPlannerImportantRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (EventsSuspended || !taskPlannerImportantRadioButton.Checked)
				return;

			var filter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.ImportantTaskItems, Project);
			// Carries the quick hide-done state into the new preset, since Create is not given it.
			filter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

			ApplyTaskPlannerFilter(filter);

			// Once a preset filter is applied, the rename/delete editor for saved searches is
			// disabled.
			taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
		}
		private void taskPlannerModifiedByEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerModifiedByEditor);
		}

		/// <summary>
		/// Works like the created-by handler, but fills ModifiedByCriteria from the chosen
		/// initials.
		/// </summary>
		private void taskPlannerModifiedByEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskInitialsDropDownForm)e.DropDownCustomForm;
			var initials = dropDownForm.Initials;

			if (!initials.Any() || dropDownForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.ModifiedByCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.ModifiedByCriteria.Clear();
				ActiveTaskPlannerFilter.ModifiedByCriteria.AddRange(initials);
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerModifiedByEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var form = new TaskInitialsDropDownForm();
			// Items are keyed by ModifiedBy, ignoring case. Their Modified values are then sorted
			// by FullName for the form's list.
			var initials = Project.AllTaskItems //
				.Distinct(taskItem => taskItem.ModifiedBy, StringComparer.OrdinalIgnoreCase) //
				.Select(taskItem => taskItem.Modified) //
				.OrderBy(item => item.FullName).ToList();

			form.Initialize(initials, ActiveTaskPlannerFilter?.ModifiedByCriteria);
			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		private void taskPlannerModifiedOnEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerModifiedOnEditor);
		}

		/// <summary>
		/// Works like the created-on handler, but on ModifiedOnLimit. It has the same early
		/// returns, which skip the label refresh.
		/// </summary>
		private void taskPlannerModifiedOnEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskCreatedModifiedDropDownForm)e.DropDownCustomForm;

			if (dropDownForm.SelectedDateTime.HasValue)
			{
				if (ActiveTaskPlannerFilter != null && ActiveTaskPlannerFilter.ModifiedOnLimit.HasValue && ActiveTaskPlannerFilter.ModifiedOnLimit.Value == dropDownForm.SelectedDateTime.Value)
					return;

				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.ModifiedOnLimit = dropDownForm.SelectedDateTime;
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}
			else
			{
				if (ActiveTaskPlannerFilter == null || !ActiveTaskPlannerFilter.ModifiedOnLimit.HasValue)
					return;

				ActiveTaskPlannerFilter.ModifiedOnLimit = null;
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerModifiedOnEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			// A null ModifiedOnLimit, or no filter at all, opens the form with no date chosen.
			var form = new TaskCreatedModifiedDropDownForm { SelectedDateTime = ActiveTaskPlannerFilter?.ModifiedOnLimit };
			form.ColorScheme = ColorScheme;
			e.DropDownCustomForm = form;
		}
		private void taskPlannerLibraryEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerLibraryEditor);
		}

		/// <summary>
		/// Stores the chosen libraries as FullName strings in LibraryNameCriteria. An empty or full
		/// selection clears them.
		/// </summary>
		private void taskPlannerLibraryEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskLibraryDropDownForm)e.DropDownCustomForm;
			var libraries = dropDownForm.Libraries;

			if (!libraries.Any() || dropDownForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.LibraryNameCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				ActiveTaskPlannerFilter.LibraryNameCriteria.Clear();
				// A null entry stands for references without an Inbox location. The
				// null-conditional turns it into a null name instead of throwing.
				ActiveTaskPlannerFilter.LibraryNameCriteria.AddRange(libraries.ConvertAll(library => library?.FullName));
				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}


			RefreshSaveSearchLinkLabel();
		}

		/// <summary>
		/// Builds the library list from reference tasks only.
		/// </summary>
		private void taskPlannerLibraryEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var form = new TaskLibraryDropDownForm();
			var libraries = new List<Library>();

			// Each reference adds the library of every Inbox-type location it has. A reference
			// with no Inbox location adds a single null, which acts as a marker entry in the list.
			foreach (var taskItem in Project.AllTaskItems)
			{
				if (taskItem.Reference == null)
				{
					continue; // Display only reference tasks.
				}

				// Get the locations of inbox type only.
				var locationsOfInboxType = taskItem.Reference.Locations.Where(l => l.LocationType == LocationType.Inbox);

				if (locationsOfInboxType.Any())
				{
					foreach (var location in locationsOfInboxType)
					{
						libraries.Add(location.Library);
					}
				}
				else
				{
					// Show also tasks of references without any locations.
					libraries.Add(null); //Add null to the list to get identifier for references without locations.
				}
			}
			// Distinct collapses repeated libraries and repeated null markers, so at most one null
			// remains.
			libraries = libraries.Distinct().ToList();
			// Sorts the null marker last and the rest by Library.CompareTo. For example, [B, null,
			// A, null] becomes [B, null, A] after Distinct and then [A, B, null].
			libraries.Sort((a, b) =>
			{
				if (a == null)
				{
					if (b == null) return 0; // null is equal to null.
					return 1; // a is null b is not; a is greater
				}

				// a is not null
				if (b == null) return -1; // a is not null but b is
										  // a is not null b is not; use the CompareTo method from a.
				return a.CompareTo(b);
			});

			form.Initialize(libraries, ActiveTaskPlannerFilter?.LibraryNameCriteria);
			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		private void taskPlannerTaskNameEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			LocalizeTaskPlannerAdvancedSelectionTools(taskPlannerTaskNameEditor);
		}

		/// <summary>
		/// Combines a project-tasks switch with a list of reference-task names.
		/// </summary>
		private void taskPlannerTaskNameEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
				return;

			var dropDownForm = (TaskNameDropDownForm)e.DropDownCustomForm;
			var names = dropDownForm.Names;

			// If nothing is picked (no project tasks, no names), or every box is checked, all
			// task-name restrictions are removed. RemoveAllProjectTasks is reset to null, not
			// false.
			if ((dropDownForm.ProjectTasksChecked || names.Any()) == false || dropDownForm.AllCheckBoxesChecked)
			{
				if (ActiveTaskPlannerFilter != null)
				{
					ActiveTaskPlannerFilter.RemoveAllProjectTasks = null;
					ActiveTaskPlannerFilter.RemoveAllReferenceTasks = false;
					ActiveTaskPlannerFilter.ReferenceTaskNameCriteria.Clear();
					ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
				}
			}
			else
			{
				if (ActiveTaskPlannerFilter == null)
					ActiveTaskPlannerFilter = new TaskPlannerTaskItemFilter();

				// For example, with project unchecked and names {X}, this sets
				// RemoveAllProjectTasks true and RemoveAllReferenceTasks false, with one name in
				// the criteria. With project checked and no names, RemoveAllReferenceTasks becomes
				// true.
				ActiveTaskPlannerFilter.RemoveAllProjectTasks = !dropDownForm.ProjectTasksChecked;
				ActiveTaskPlannerFilter.RemoveAllReferenceTasks = !names.Any();
				ActiveTaskPlannerFilter.ReferenceTaskNameCriteria.Clear();

				// Each name shown in the form is converted with
				// GetUniformTaskNameFromNameLocalized before it is stored in the criteria.
				foreach (var name in names)
					ActiveTaskPlannerFilter.ReferenceTaskNameCriteria.Add(TaskItem.GetUniformTaskNameFromNameLocalized(name));

				ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
			}

			RefreshSaveSearchLinkLabel();
		}

		private void taskPlannerTaskNameEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var form = new TaskNameDropDownForm();
			// This is true only when a filter exists and RemoveAllProjectTasks is null or false.
			// With no filter, false is passed.
			var projectTasksChecked = ActiveTaskPlannerFilter != null && ActiveTaskPlannerFilter.RemoveAllProjectTasks != true;
			// Takes reference-task names only, removes duplicates ignoring case, and sorts them
			// with the default string comparer.
			var names = Project.AllTaskItems.Where(item => item.Reference != null) //
									  .Select(item => item.Name) //
									  .Distinct(StringComparer.OrdinalIgnoreCase) //
									  .OrderBy(name => name);

			// Passes null when there is no filter or when reference tasks are removed entirely.
			// Otherwise it passes the current name criteria.
			var referenceTasksNames = ActiveTaskPlannerFilter == null ? null : ActiveTaskPlannerFilter.RemoveAllReferenceTasks ? null : ActiveTaskPlannerFilter.ReferenceTaskNameCriteria;

			form.Initialize(names, referenceTasksNames, projectTasksChecked);
			e.DropDownCustomForm = form;
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}
		private void taskPlannerMyTasksRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (EventsSuspended || !taskPlannerMyTasksRadioButton.Checked)
				return;

			// Builds a fresh MyTasks preset for Project rather than editing the active filter.
			var filter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.MyTasks, Project);
			filter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

			ApplyTaskPlannerFilter(filter);

			taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
		}
		/// <summary>
		/// Like the other radio buttons, this applies a new ProjectTasks preset with the quick
		/// hide-done state. This one also refreshes the save-search label.
		/// </summary>
		private void taskPlannerProjectTasksRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (EventsSuspended || !taskPlannerProjectTasksRadioButton.Checked)
				return;

			var filter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.ProjectTasks, Project);
			filter.HideDoneTasks = taskPlannerQuickSelectionHideDoneTasksCheckBox.Checked;

			ApplyTaskPlannerFilter(filter);
			RefreshSaveSearchLinkLabel();

			taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
		}


		#endregion

	}
}
