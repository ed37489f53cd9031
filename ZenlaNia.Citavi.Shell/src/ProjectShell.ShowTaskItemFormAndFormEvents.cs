/*
 * Opens and tracks the shell's secondary windows and dialogs, and keeps the shell's form
 * bookkeeping current as those windows are activated and closed. Entity editors (series titles,
 * tasks, tables of contents) are first looked up in _openForms by the entity they edit; a match is
 * brought to the front, otherwise a new form is created, passed to ObserveForm and shown.
 * Form_Activated and Form_Closed maintain the active and previously active form, the primary main
 * form and the cached list windows, and closing the last non-preview main form closes the project.
 * A location-picker dialog, the autosave tick and a temp-cache cleanup complete the file.
 */
using Infragistics.Win.UltraWinTree;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using UriUtility = System.UriUtility;

namespace ZenlaNia.Citavi.Shell;

public sealed partial class ProjectShell : IDisposable
{
	/// <summary>
	/// Offers up to four scopes as radio buttons (given locations, selected references, filtered
	/// references, whole project) and returns the locations of the chosen scope, or null on cancel.
	/// Every scope keeps only locations whose type is in linkedResourceTypeFilter, that are
	/// attached, not planned for deletion, and that are either an existing local file or a remote
	/// URI.
	/// </summary>
	public IList<Location> ShowSelectFileLocationsDialog(Form dialogOwner, IList<Location> selectedLocations, IList<LinkedResourceType> linkedResourceTypeFilter, string description)
	{
		UltraTreeNode nodeToReturn = null;
		UltraTreeNode allNode = null;
		UltraTreeNode filteredReferencesNode = null;
		UltraTreeNode selectedLocationsNode = null;
		UltraTreeNode selectedReferencesNode = null;

		var isFilterSupportedDialogOwner = dialogOwner as ISupportReferenceSelection;
		List<Location> locations = null;
		List<Location> selectedReferencesLocations = null;
		List<Location> filteredReferencesLocations = null;

		// IsAllSelected != true means a null value also counts as a partial selection; owners that
		// do not implement ISupportReferenceSelection give no selected or filtered references.
		var selectedReferences = isFilterSupportedDialogOwner != null && isFilterSupportedDialogOwner.IsAllSelected != true ? isFilterSupportedDialogOwner.GetSelectedReferences() : null;
		var filteredReferences = isFilterSupportedDialogOwner != null && isFilterSupportedDialogOwner.HasFilter == true ? isFilterSupportedDialogOwner.GetFilteredReferences() : null;
		using (var messageBox = new CitaviMessageBox(dialogOwner))
		{
			// SelectedLocations (SelectionRestriction)
			if (selectedLocations != null)
			{
				locations = selectedLocations.Where(location => linkedResourceTypeFilter.Contains(location.Address.LinkedResourceType) && location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) && !location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.PlannedForDeletion)).ToList();
				// Second pass: a non-remote location survives only if its resolved address maps to
				// a file that exists on disk.
				locations = locations.Where(location => File.Exists(UriUtility.GetLocalPathSafe(location.Address.Resolve())) || location.Address.LinkedResourceType == LinkedResourceType.RemoteUri).ToList();
				if (locations.Any())
				{
					// One location gets the singular text; otherwise the count is formatted in,
					// e.g. 4 locations gives the plural text with 4.
					var message = locations.Count == 1 ? Strings.SelectLocationsDialog_SelectedLocation : string.Format(Strings.SelectLocationsDialog_SelectedLocations, locations.Count);
					selectedLocationsNode = messageBox.AddRadioButton(message);
				}
			}


			// SelectedReferences (Selection)
			if (selectedReferences?.Any() == true)
			{
				var locationsList = new List<Location>();

				foreach (var reference in selectedReferences)
				{
					var availableLocations = reference.Locations.Where(location => linkedResourceTypeFilter.Contains(location.Address.LinkedResourceType) && location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) && !location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.PlannedForDeletion) && (File.Exists(UriUtility.GetLocalPathSafe(location.Address.Resolve())) || location.Address.LinkedResourceType == LinkedResourceType.RemoteUri));

					locationsList.AddRange(availableLocations);
				}

				selectedReferencesLocations = locationsList;
				if (selectedReferencesLocations.Any())
				{
					// The label counts references, not locations: 3 selected references with 5
					// usable locations show 3.
					var message = selectedReferences.Count == 1 ? Strings.SelectLocationsDialog_SelectedReference : string.Format(Strings.SelectLocationsDialog_SelectedReferences, selectedReferences.Count);
					selectedReferencesNode = messageBox.AddRadioButton(message);
				}

			}
			// Filtered References
			if (filteredReferences?.Any() == true)
			{
				var locationsList = new List<Location>();
				foreach (var reference in filteredReferences)
				{
					var availableLocations = reference.Locations.Where(location => linkedResourceTypeFilter.Contains(location.Address.LinkedResourceType) && location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) && !location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.PlannedForDeletion) && (File.Exists(UriUtility.GetLocalPathSafe(location.Address.Resolve())) || location.Address.LinkedResourceType == LinkedResourceType.RemoteUri));

					locationsList.AddRange(availableLocations);
				}

				filteredReferencesLocations = locationsList;
				// Unlike the other scopes, the filtered option needs more than one usable
				// location; a filter yielding exactly one location offers no filtered option.
				if (filteredReferencesLocations.Count > 1)
				{
					var message = string.Format(Strings.SelectLocationsDialog_FilteredReferences, filteredReferences.Count);
					filteredReferencesNode = messageBox.AddRadioButton(message);
				}

			}


			// The whole-project option is always added, so the dialog always has at least one
			// choice.
			allNode = messageBox.AddRadioButton(Strings.SelectLocationsDialog_All);

			// Preselection order: given locations, then selected references, then filtered
			// references, then whole project.
			if (selectedLocationsNode != null) selectedLocationsNode.CheckedState = CheckState.Checked;
			else if (selectedReferencesNode != null) selectedReferencesNode.CheckedState = CheckState.Checked;
			else if (filteredReferencesNode != null) filteredReferencesNode.CheckedState = CheckState.Checked;
			else allNode.CheckedState = CheckState.Checked;


			messageBox.CancelledButton.Visible = true;
			messageBox.Description = description;
			messageBox.Icon = MessageBoxIcon.Asterisk;

			messageBox.ShowDialog(dialogOwner);

			// Any result other than OK leaves nodeToReturn null, making the method return null.
			if (messageBox.DialogResult == DialogResult.OK)
				nodeToReturn = messageBox.ResultNode;
		}

		// Chosen node maps back to its list. The whole-project list is built only now, after the
		// dialog closes, using UriUtility.IsExistingFile instead of File.Exists.
		return nodeToReturn == null ? null : (
		nodeToReturn == allNode ?
		Project.References.SelectMany(reference => reference.Locations.Where(location => linkedResourceTypeFilter.Contains(location.Address.LinkedResourceType) && location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) && !location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.PlannedForDeletion) && (UriUtility.IsExistingFile(location.Address.Resolve()) || location.Address.LinkedResourceType == LinkedResourceType.RemoteUri))).ToList()
		: (
		nodeToReturn == filteredReferencesNode ?
		filteredReferencesLocations
		:
		(nodeToReturn == selectedReferencesNode ? selectedReferencesLocations :
		(nodeToReturn == selectedLocationsNode ? locations : null
		))));
	}

	public SeriesTitleForm ShowSeriesTitleForm(SeriesTitle seriesTitle)
	{
		// A null argument opens an editor for a fresh SeriesTitle of the current project.
		if (seriesTitle == null)
			seriesTitle = new SeriesTitle(Project);

		// Non-entity forms become null in ConvertAll, hence the null-conditional; a match must
		// also be a SeriesTitleForm or the cast yields null and a new form is opened.
		var retval = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form?.OriginalEntity == seriesTitle) as SeriesTitleForm;

		if (retval == null)
		{
			retval = new SeriesTitleForm(seriesTitle, this);
			ObserveForm(retval);
			retval.Show();
		}
		else
		{
			Program.ActivateForm(retval);
		}

		return retval;
	}
	public SeriesTitleList ShowSeriesTitleList() => ShowSeriesTitleList(null);
	/// <summary>
	/// Keeps a single list window in _seriesTitleList; Form_Closed resets the field when the window
	/// closes.
	/// </summary>
	public SeriesTitleList ShowSeriesTitleList(SeriesTitle activeListItem)
	{
		if (_seriesTitleList == null)
		{
			_seriesTitleList = new SeriesTitleList(this, activeListItem);
			ObserveForm(_seriesTitleList);
			_seriesTitleList.Show();
		}
		else
		{
			Program.ActivateForm(_seriesTitleList);

			// A newly created list receives activeListItem through its constructor, so selection
			// is only needed on the existing window.
			if (activeListItem != null)
				_seriesTitleList.ActivateAndSelect(activeListItem);
		}

		return _seriesTitleList;
	}

	public void ShowShortTitleDialog(Form dialogOwner, Reference reference)
	{
		// Anything short of resolved read-write permission throws before the dialog is shown.
		var isProjectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
		if (!isProjectEditable)
			throw new ProjectReadOnlyException();

		using (var dialog = new ShortTitleDialog(this, reference))
		{
			dialog.StartPosition = FormStartPosition.CenterParent;
			dialog.ShowDialog(dialogOwner);

			// Cancelling leaves the reference untouched; on OK the update type is stored first
			// because it decides which title is taken.
			if (dialog.DialogResult != DialogResult.OK) return;
			reference.ShortTitleUpdateType = dialog.ShortTitleUpdateType;

			if (reference.ShortTitleUpdateType == UpdateType.Manual)
				reference.ShortTitle = dialog.ManualShortTitle;
			else
				reference.ShortTitle = dialog.AutoShortTitle;
		}
	}

	public IEnumerable<string> ShowSplitKeywordsDialog(IWin32Window dialogOwner, string rawText)
	{
		using (var dialog = new SplitKeywordsDialog(this, rawText))
		{
			var result = dialog.ShowDialog(dialogOwner);
			// Null signals cancel; on OK the dialog's own Result is returned.
			if (result != DialogResult.OK) return null;
			return dialog.Result;
		}
	}

	public static void ShowSupportInformationDialog(Form dialogOwner)
	{
		using (var dialog = new SupportInformationDialog())
		{
			dialog.StartPosition = FormStartPosition.CenterScreen;
			dialog.ShowDialog(dialogOwner);
		}

		// Control goes back to the owner after the modal dialog is disposed.
		dialogOwner.Activate();
	}

	/// <summary>
	/// A task without a reference is treated as a project task; null opens a new project task.
	/// </summary>
	public TaskItemForm ShowTaskItemForm(ProjectShellForm dialogOwner, TaskItem taskItem)
	{
		if (taskItem == null)
		{
			return ShowTaskItemForm(dialogOwner, (Reference)null, null, true);
		}
		else
		{
			return ShowTaskItemForm(dialogOwner, taskItem.Reference, taskItem, taskItem.Reference == null);
		}
	}

	internal TaskItemForm ShowTaskItemForm(ProjectShellForm dialogOwner, TaskItem taskItem, Annotation annotation, IEnumerable<Annotation> sources)
	{
		// Precondition: a new reference task not yet in its reference's task list. No lookup is
		// done here, so each call opens a new form.
		if (taskItem.Reference == null) throw new ArgumentException("TaskItem.Reference is null. This is a project task instead of a reference task.");
		if (taskItem.Reference.Tasks.Contains(taskItem)) throw new ArgumentException("TaskItem is already a member of the parent reference's tasks collection. This is not a new task.");

		var retval = new TaskItemForm(taskItem, this, annotation, sources);
		ObserveForm(retval);
		retval.Show();

		return retval;
	}

	public TaskItemForm ShowTaskItemForm(ProjectShellForm dialogOwner)
	{
		return ShowTaskItemForm(dialogOwner, (Reference)null, null, true);
	}
	public TaskItemForm ShowTaskItemForm(ProjectShellForm dialogOwner, Reference parentReference)
	{
		return ShowTaskItemForm(dialogOwner, parentReference, null, false);
	}
	/// <summary>
	/// Creates the TaskItem when none is given, then reuses or opens its editor. A reference task
	/// without a parent asks for references instead of opening a form.
	/// </summary>
	private TaskItemForm ShowTaskItemForm(ProjectShellForm dialogOwner, Reference parentReference, TaskItem taskItem, bool isProjectTask)
	{
		if (taskItem == null)
		{
			if (isProjectTask)
			{
				taskItem = new TaskItem(Project);
			}
			else
			{
				if (parentReference == null)
				{
					// The chosen references each get a task through BatchAddTask; both the cancel
					// and the batch path return null, as no single form exists to return.
					var references = ShowChooseReferenceDialog(dialogOwner, ChooseReferenceContext.AssignTaskToReference);
					if (references == null)
					{
						return null;
					}
					else
					{
						ReferenceCollectionUtility.BatchAddTask(references, dialogOwner);
						return null;
					}
				}
				else
				{
					taskItem = new TaskItem(parentReference);
				}
			}
		}


		// A TaskItem created just above is never an OriginalEntity of an open form, so reuse only
		// happens for existing tasks.
		var retval = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form?.OriginalEntity == taskItem) as TaskItemForm;

		if (retval == null)
		{
			retval = new TaskItemForm(taskItem, this);
			ObserveForm(retval);
			retval.Show();
		}
		else
		{
			Program.ActivateForm(retval);
		}

		return retval;
	}

	public bool ShowTeXConfigurationDialog(ProjectShellForm dialogOwner)
	{
		try
		{
			// The wait cursor is reset in finally, even if the dialog throws; the method returns
			// true only on OK.
			dialogOwner.Cursor = Cursors.WaitCursor;
			using (var dialog = new KeyConfigurationDialog(dialogOwner, true))
			{
				dialog.ColorScheme = dialogOwner.ColorScheme;
				dialog.Project = Project;
				return dialog.ShowDialog(dialogOwner) == DialogResult.OK;
			}
		}
		finally
		{
			dialogOwner.Cursor = Cursors.Default;
		}
	}

	public RtfForm ShowTableOfContentsForm(Reference reference)
	{
		return ShowTableOfContentsForm(reference, null);
	}

	public RtfForm ShowTableOfContentsForm(Reference reference, string draft)
	{
		return ShowTableOfContentsForm(reference, draft, null, null);
	}

	internal RtfForm ShowTableOfContentsForm(Reference reference, string draft, Annotation annotation, IEnumerable<Annotation> sources)
	{
		// A match needs both the reference and the TableOfContents property, so other RtfForms of
		// the same reference are not reused.
		var retval =
			_openForms.ConvertAll(form => form as ICitaviEntityDataForm)
			.Find(form => form?.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.TableOfContents)
			as RtfForm;

		if (retval == null)
		{
			retval = new RtfForm(reference, ReferencePropertyDescriptor.TableOfContents, this, draft, annotation, sources);
			ObserveForm(retval);
			retval.Show();
		}
		else
		{
			Program.ActivateForm(retval);
		}

		return retval;
	}

	#region Auto-Save

	/// <summary>
	/// Skips saving while a main form is shown modally by an owner whose type name is "Workspace".
	/// Otherwise saves with the first non-modal, non-preview main form, which may be null, with
	/// error messages and UI allowed.
	/// </summary>
	private async void AutoSaveTimer_Tick(object sender, EventArgs e)
	{
		// Skip autosave, if main form is modal and has a parent
		if (MainForms.OfType<MainForm>().Any(form => form.Modal && form.Owner != null && string.Equals(form.Owner.GetType().Name, "Workspace")))
			return;

		var form = MainForms.OfType<MainForm>().FirstOrDefault(form => !form.Modal && !form.IsPreviewFullScreenForm);
		await SaveAsync(form, SaveType.Auto, new ProjectShellSaveOptions { ShowErrorMessages = true, AllowUserInterface = true });
	}

	#endregion

	#region Events

	private void Form_Activated(object sender, EventArgs e)
	{
		// The previous active form is recorded before the new one replaces it.
		_previousActiveForm = _activeForm;
		_activeForm = (Form)sender;

		Telemetry.TrackTrace("Form activated", SeverityLevel.Verbose, ("sender", sender));
		// If we activate a modeless form, validate the previously active form, so it can respond to the focus lost event
		if (_previousActiveForm is { Disposing: false, IsDisposed: false } && _previousActiveForm != _activeForm)
		{
			// Validating the form losing activation lets its controls run their validation, which
			// a switch to a modeless window would not trigger.
			_previousActiveForm.Validate();
		}

		// we consider all non preview FullScreen forms as primary forms
		if (_activeForm is MainForm mainForm &&
			mainForm.IsPreviewFullScreenForm is false &&
			mainForm != _primaryMainForm)
		{
			_primaryMainForm = mainForm;
			OnPrimaryMainFormChanged();
		}

		// Each activation marks this shell as the program's active one.
		Program.SetActiveProjectShell(this);
	}

	private async void Form_Closed(object sender, EventArgs e)
	{
		Telemetry.TrackTrace("Form closed", SeverityLevel.Verbose, ("sender", sender));

		if (sender == null) return;
		var form = (Form)sender;
		// ObserveForm is called with false for the closed form before the shell's own references
		// to it are cleared.
		ObserveForm(form, false);

		// Make sure we're not holding a pointer to a disposed form
		if (form == _activeForm) _activeForm = null;
		if (form == _previousActiveForm) _previousActiveForm = null;

		// Only the one cached window field that matches is reset; the online search and main form
		// branches need extra handling.
		if (form == _categoryList) _categoryList = null;
		else if (form == _chatWindow) _chatWindow = null;
		else if (form == _groupList) _groupList = null;
		else if (form == _keywordList) _keywordList = null;
		else if (form == _libraryList) _libraryList = null;
		else if (form == _periodicalList) _periodicalList = null;
		else if (form == _personList) _personList = null;
		else if (form == _publicationAssistant) _publicationAssistant = null;
		else if (form == _publisherList) _publisherList = null;
		else if (form == _recycleBinDialog) _recycleBinDialog = null;
		else if (form == _referenceGridForm) _referenceGridForm = null;
		else if (form == _searchForm) _searchForm = null;
		else if (form == _searchReplaceForm) _searchReplaceForm = null;
		else if (form == _seriesTitleList) _seriesTitleList = null;
		else if (form == _onlineSearchForm)
		{
			// After an OK online search, pending window messages are processed, the import form is
			// opened, and the thread blocks 200 ms before the import starts.
			if (_onlineSearchForm.DialogResult == DialogResult.OK)
			{
				Application.DoEvents();
				ShowImportForm();
				Thread.Sleep(200);

				// The import runs only if the import form exists and the search produced a
				// DataExchangeProperty.
				if (_importForm != null && _onlineSearchForm.DataExchangeProperty != null)
				{
					_importForm.StartImport(_onlineSearchForm.DataExchangeProperty);
				}
			}
			_onlineSearchForm = null;
		}
		else if (form is MainForm)
		{
			var mainForm = (MainForm)form;
			if (mainForm.IsPreviewFullScreenForm)
			{
				_previewFullScreenForms.Remove(mainForm);
			}
			else
			{
				_mainForms.Remove((MainForm)form);
				if (form == _primaryMainForm)
				{
					// Closing the last non-preview main form clears the primary form, notifies
					// listeners and closes the project with ReOpen; the return skips the
					// reassignment below.
					if (!_mainForms.Any())
					{
						_primaryMainForm = null;
						OnPrimaryMainFormChanged();
						await CloseAsync(ReOpen);
						return;
					}
					else
					{
						// The last remaining main form becomes primary; the grid form and all
						// preview windows are pointed at it before listeners are notified.
						_primaryMainForm = _mainForms[MainForms.Count - 1];
						if (_referenceGridForm != null) _referenceGridForm.ParentMainForm = _primaryMainForm;
						foreach (var previewFullScreen in _previewFullScreenForms) // update to prevent any initial blue quotation link issues
							previewFullScreen.ReferenceEditorQuotationsFilterSet = _primaryMainForm.ReferenceEditorQuotationsFilterSet;
						OnPrimaryMainFormChanged();
					}
				}
			}
		}
	}
	#endregion

	#region MainForm Events

	#endregion

	#region ClearCache

	/// <summary>
	/// Deletes the Edge and ExportToZip folders under the temp path recursively. The try wraps the
	/// whole loop, so a failure on the first folder also skips the second; the exception is only
	/// tracked.
	/// </summary>
	private void ClearWebView2Cache()
	{
		var edgeCachePath = Path.Combine(Path.GetTempPath(), "ZenlaNia Software");
		var directoriesToClear = new[]
		{
			Path.Combine(edgeCachePath, "Edge"),
			Path.Combine(edgeCachePath, "ExportToZip")
		};

		try
		{
			foreach (var dir in directoriesToClear)
			{
				if (Directory.Exists(dir))
					Directory.Delete(dir, true);
			}
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex, SeverityLevel.Error);
			// Edge may still be running or locking files; log and continue
		}
	}
	#endregion

	public IReferenceNavigationGridDisplayItemFilter NavigationGridItemFilter { get; set; }
}
