/*
 * Binds the active reference's tasks and locations, and its parent reference's locations, to their
 * SmartRepeater lists, and answers selection queries from those lists. Event handlers on the lists
 * open forms on double-click and context menus on right-click, keep the electronic-location
 * selection in step, and refresh the preview. ShowPdfLinkAsync follows a task's PdfTaskItem link
 * to an annotation and shows it either in a full-screen preview or in the main preview pane. The
 * New... methods pick a reference, by default the active one in the Reference Editor, and then
 * open a form or, for local files, add locations directly and may merge data imported from the
 * first PDF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        /// <summary>
        /// Clears the pending flag, then rebinds all three lists from _activeReference, so it must
        /// be called with an active reference set.
        /// </summary>
        private void RefreshTasksAndLocations()
        {
            _refreshTasksAndLocationsPending = false;

            // AutoSort can only be changed when we are the sole customer of the notification collection. We can
            // enforce this, however all customers except us must act as if the SmartRepeater were the sole customer.
            if (!_activeReference.Tasks.AutoSort)
            {
                // The suspend/resume pair wraps only the AutoSort switch, and collections that
                // already sort are left untouched. The same three steps repeat below for locations
                // and parent locations.
                _activeReference.Tasks.SuspendNotification();
                _activeReference.Tasks.AutoSort = true;
                _activeReference.Tasks.ResumeNotification();
            }

            // The DataSource is assigned after AutoSort is on, so the list binds to a collection
            // that already sorts.
            tasksSmartRepeater.DataSource = _activeReference.Tasks;

            if (!_activeReference.Locations.AutoSort)
            {
                _activeReference.Locations.SuspendNotification();
                _activeReference.Locations.AutoSort = true;
                _activeReference.Locations.ResumeNotification();
            }

            locationsSmartRepeater.DataSource = _activeReference.Locations;

			// A reference type with a parent-reference field shows the panel; a missing parent
			// then empties that list while the panel stays visible. Other types hide the panel and
			// leave its DataSource as it was.
			if (_activeReference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference))
			{
				parentReferenceLocationsPanel.Visible = true;

                if (_activeReference.ParentReference == null)
                {
                    parentReferenceLocationsSmartRepeater.DataSource = null;
                }
                else
                {
                    if (!_activeReference.ParentReference.Locations.AutoSort)
                    {
                        _activeReference.ParentReference.Locations.SuspendNotification();
                        _activeReference.ParentReference.Locations.AutoSort = true;
                        _activeReference.ParentReference.Locations.ResumeNotification();
                    }

                    parentReferenceLocationsSmartRepeater.DataSource = _activeReference.ParentReference.Locations;
                }
			}
			else
			{
				parentReferenceLocationsPanel.Visible = false;
			}
        }

        #region ISupportReferenceSelection Members

        public List<Location> GetSelectedElectronicLocations()
        {
	        // A null selection yields a new empty list, so callers always get a list; otherwise
	        // ToList returns a fresh list on each call.
	        return uriLocationsSmartRepeater.SelectedItems == null ? new List<Location>() : uriLocationsSmartRepeater.SelectedItems.ToList();
        }

        public List<Location> GetSelectedLocations()
        {
            return locationsSmartRepeater.SelectedItems == null ? new List<Location>() : locationsSmartRepeater.SelectedItems.ToList();
        }

        public List<TaskItem> GetSelectedReferenceTasks()
        {
            return tasksSmartRepeater.SelectedItems == null ? new List<TaskItem>() : tasksSmartRepeater.SelectedItems.ToList();
        }

        #endregion

        internal void SelectTaskItemInListView(TaskItem taskItem)
        {
            // The tab is switched first, so the task list is the one shown when the item is
            // selected and activated.
            ActiveReferenceEditorTabPage = MainFormReferencesTabPage.TasksAndLocations;
			tasksSmartRepeater.SelectAndActivate(taskItem);
		}

        private async Task ShowPdfLinkAsync(TaskItem taskItem, bool ensureVisibleAndSelect = false)
		{
			// A task with no reference is a project task, and for it this method throws instead of
			// returning.
			if (taskItem.Reference == null)
			{
				throw new ApplicationException("Cannot link a project task to a PDF selection");
			}

			// Prepare ExternalLink
			var existingEntityLink = Project.EntityLinks.Where(entityLink => entityLink.Source == taskItem && entityLink.Indication.Equals("PdfTaskItem")).FirstOrDefault();
            // Looks for the first link whose source is this task and whose indication is
            // "PdfTaskItem"; a task without such a link returns without any change.
            if (existingEntityLink == null) return;

			// We are only interested in Annotations.
			if (!(existingEntityLink.Target is Annotation annotation)) return;

            PreviewControl previewControl = null;

            // Reuses a visible full-screen preview that is already showing the annotation's
            // location.
            var existingFullScreenForm = ProjectShell._previewFullScreenForms.Where(item => item.Visible && item.PreviewControl.ActiveLocation == annotation.Location)
                .FirstOrDefault();
            if (existingFullScreenForm != null)
            {
                previewControl = existingFullScreenForm.PreviewControl;
            }
            //NewWindow on CTRL+SHIFT
            if (previewControl == null && (IsRightPaneCollapsed || (ModifierKeys & Keys.Control) == Keys.Control))
            {
                // A full-screen preview is opened only when none was found and either the right
                // pane is collapsed or Ctrl is held. Shift also requests a new window.
                var options = new PreviewFullScreenOptions
                {
                    NewWindow = (ModifierKeys & Keys.Shift) == Keys.Shift,
                };
                previewControl = ProjectShell.ShowPreviewFullScreenForm(annotation.Location, options: options).PreviewControl;
            }

            if (previewControl == null)
            {
                // Fallback to the main pane: SetUIProperties switches to the Reference Editor, the
                // Preview tab, the task's reference and the TasksAndLocations tab.
                // ensureVisibleAndSelect is honored only in this branch, after the link is shown.
                previewControl = PreviewControl;

				// Show Preview of the same TaskItem.
				SetUIProperties(MainFormWorkspace.ReferenceEditor, RightPaneTab.Preview, taskItem.Reference, MainFormReferencesTabPage.TasksAndLocations);

                //Let the Rendering Pipeline of Windows handle all pending msgs before updating the Annotations
                Application.DoEvents();
				await PreviewControl.ShowPdfLinkAsync(this, taskItem);

				if (ensureVisibleAndSelect)
				{
					SelectTaskItemInListView(taskItem);
				}
			}
            else
            {
                // A full-screen preview, found or newly opened, shows the link without changing
                // the main form's tabs.
                await previewControl.ShowPdfLinkAsync(this, taskItem);
            }
        }

        #region EventHandler

        #region locationsSmartRepeater

        /// <summary>
        /// Copies the active item to the uri list only when the Tasks and Locations tab is showing,
        /// the item is an electronic address, and the uri list contains it.
        /// </summary>
        private void locationsSmartRepeater_ActiveListItemChanged(object sender, EventArgs e)
        {
            // Sync the selections of the locations and uri locations tab
            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations && locationsSmartRepeater.ActiveListItem != null && locationsSmartRepeater.ActiveListItem.LocationType == LocationType.ElectronicAddress && uriLocationsSmartRepeater.DataSource.Contains(locationsSmartRepeater.ActiveListItem))
                uriLocationsSmartRepeater.ActiveListItem = locationsSmartRepeater.ActiveListItem;
        }

        private void locationsSmartRepeater_Enter(object sender, EventArgs e)
        {
            helpBox.ShowHelp(HelpContext.Locations);
        }

        private void locationsSmartRepeater_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
				{
					ReferenceEditorLocationsTBM.ShowPopup("ReferenceEditorLocationsContextMenu");
				}
			}
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Opens the location form for the double-clicked location.
        /// </summary>
        private void locationsSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<Location> e)
        {
            ProjectShell.ShowLocationForm(this, e.Row.ListItem);
        }

        private void locationsSmartRepeater_RowMouseUp(object sender, SmartRepeaterRowMouseEventArgs<Location> e)
        {
            try
            {
                // A left button on an electronic address refreshes the preview only when the
                // preview control exists and the Preview tab is active. The right button opens the
                // context menu, and other buttons do nothing.
                switch (e.Button)
                {
                    // Clear Preview on double-click on local file (Scenario: If a attachment is added and the preview stays
                    // locked due to a RenderError, you can double-click on the Location (remote://) to clear the Preview.)
                    case MouseButtons.Left:

                        // Only check for Uri's
                        if (e.Row.ListItem.LocationType == LocationType.ElectronicAddress)
                        {
                            // Only when RightPane and Preview are visible
                            if (_previewControl != null && ActiveRightPaneTab == RightPaneTab.Preview)
                            {
                                // When the clicked location is already shown, a refresh happens
                                // only if the preview is on one of the four entry pages listed.
                                // Clicking a different electronic location always refreshes.
                                if (PreviewControl.ActiveLocation == e.Row.ListItem)
                                {
                                    switch (PreviewControl.ActivePreviewType)
                                    {
                                        case PreviewType.FileEntryPage:
                                        case PreviewType.ImageViewerEntryPage:
                                        case PreviewType.MediaPlayerEntryPage:
                                        case PreviewType.WindowsPreviewEntryPage:
                                                RefreshPreview(true, true);
                                                break;
                                    }
                                }
                                else
                                {
                                    RefreshPreview(true, true);
                                }
                            }
                        }
                        break;

                    //
                    // Handle Context Menu
                    //
                    case MouseButtons.Right:
                        ReferenceEditorLocationsTBM.ShowPopup("ReferenceEditorLocationsContextMenu");
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        #endregion

        #region parentReferenceLocationsSmartRepeater

        private void parentReferenceLocationsSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<Location> e)
        {
            // Opens the same location form as the own-locations list, for the parent reference's
            // location.
            ProjectShell.ShowLocationForm(this, e.Row.ListItem);
        }

		private void parentReferenceLocationsSmartRepeater_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.ParentReferenceLocations);
		}

		#endregion

		#region tasksSmartRepeater

		private void tasksSmartRepeater_Enter(object sender, EventArgs e)
        {
            // Each list's Enter handler switches the help box to the help context of that list.
            helpBox.ShowHelp(HelpContext.Tasks);
        }

        private void tasksSmartRepeater_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
	            {
					ReferenceEditorTasksTBM.ShowPopup("ReferenceEditorTasksContextMenu");
				}
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        private void tasksSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<TaskItem> e)
        {
            // Opens the task form for the double-clicked task.
            ProjectShell.ShowTaskItemForm(this, e.Row.ListItem);
        }

        private void tasksSmartRepeater_RowMouseUp(object sender, SmartRepeaterRowMouseEventArgs<TaskItem> e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Makes the clicked row active before the menu opens, so the menu appears with
                    // the clicked task as the active item.
                    if (!e.Row.IsActiveListItem)
                    {
                        e.Row.IsActiveListItem = true;
                    }
                    ReferenceEditorTasksTBM.ShowPopup("ReferenceEditorTasksContextMenu");
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        #endregion

        #region ditto

        /// <summary>
        /// Creates a link whose Source is a reference. In the Reference Editor that is the active
        /// reference; elsewhere it is the first one picked in a dialog, and a cancelled or empty
        /// choice returns.
        /// </summary>
        private void NewSourceEntityLink()
        {
            var context = ChooseReferenceContext.AssignEntityLinkToReference;
            Reference reference;

            switch (ActiveWorkspace)
            {
				//
				// Add Links in Reference Editor
				//
				case MainFormWorkspace.ReferenceEditor:

					// An unsaved new reference is first added to Project.References and made
					// active. _newReference is cleared beforehand, so the link source is the added
					// reference.
					if (_activeReference == _newReference)
					{
						var newReference = _newReference;
						_newReference = null;
						ChangeActiveReference(Project.References.Add(newReference));
					}

					reference = _activeReference;
					break;

				//
				// Add Links from Selection Dialog
				//
				default:
					var references = ProjectShell.ShowChooseReferenceDialog(this, context);
					if (references == null || !references.Any()) return;

					reference = references[0];
					break;
			}

			// Add new link
			var entityLink = new EntityLink(Project)
			{
				Source = reference,
				Indication = "ReferenceLink"
			};

			// Show Dialog
			ProjectShell.ShowEntityLinkForm(entityLink);
		}

        /// <summary>
        /// Outside the Reference Editor no reference is chosen here, so a null reference is passed
        /// on to the location form.
        /// </summary>
        private void NewLocationLibrary(Reference reference = null)
        {
            if (reference == null)
            {
                switch (ActiveWorkspace)
                {
                    //
                    // Library Location on Reference Editor
                    //
                    case MainFormWorkspace.ReferenceEditor:

                        // Some additional focus handling is required, as it is impossible to click on the Toolbar in the Reference Editor
                        // without the focus switching to the References List. (However, clicking shouldn't redo the search.)
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations) locationsSmartRepeater.Focus();

                        reference = _activeReference;
                        break;
                }
            }

            ProjectShell.ShowLocationForm(this, parentReference: reference, locationType: LocationType.Library);
        }

        /// <summary>
        /// Picks the reference as the other New... methods do, then opens a multi-select file
        /// dialog. Each chosen file becomes an electronic-address location. If the reference's core
        /// fields are empty, the first PDF is imported and merged instead.
        /// </summary>
        private async void NewLocationLocalFileUri(Reference reference = null, bool optimizePdfBeforeUpload = true, bool addAsLocalCloudProjectLink = false)
        {
            if (reference == null)
            {
                switch (ActiveWorkspace)
                {
                    //
                    // Add Location as local-file://
                    //
                    case MainFormWorkspace.ReferenceEditor:

                        // Some additional focus handling is required, as it is impossible to click on the Toolbar in the Reference Editor
                        // without the focus switching to the References List. (However, clicking shouldn't redo the search.)
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference) uriLocationsSmartRepeater.Focus();
                        // The Reference tab focuses the uri list and the Tasks and Locations tab
                        // focuses the locations list; other tabs change no focus.
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations) locationsSmartRepeater.Focus();

                        reference = _activeReference;
                        break;

                    default:
                        var references = ProjectShell.ShowChooseReferenceDialog(this, ChooseReferenceContext.AssignLocationToReference);
                        if (references == null || !references.Any()) return;

                        reference = references.First();
                        break;
                }
            }

			// Open File Dialog
			List<string> fileNames;
			AttachmentAction attachmentAction;
			AttachmentNaming attachmentNaming;
			using (var openFileDialog = new CommonLocalFileDialog())
			{
				// Cloud projects use a dialog style that depends on addAsLocalCloudProjectLink;
				// other project types keep the default style.
				if (Project.ProjectType == ProjectType.DesktopCloud)
				{
					openFileDialog.Style = addAsLocalCloudProjectLink ? CommonLocalFileDialogStyle.CloudLocalLink : CommonLocalFileDialogStyle.CloudLocalResource;
				}
				openFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(ZenlaNia.Citavi.Settings.InitialDirectoryContext.LocalFile);
				openFileDialog.MultiSelect = true;
				// Cancelling adds nothing. On OK, the folder of the first chosen file is stored as
				// the next initial directory for local files.
				if (openFileDialog.ShowDialog(this) != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok) return;
				Program.Settings.InitialDirectories.SetInitialDirectoryContext(ZenlaNia.Citavi.Settings.InitialDirectoryContext.LocalFile, System.IO.Path.GetDirectoryName(openFileDialog.FileNames.First()));
				fileNames = openFileDialog.FileNames.ToList();
				attachmentAction = openFileDialog.AttachmentAction;
				attachmentNaming = openFileDialog.AttachmentNaming;
			}

			// Should we try to import the file as PDF?
			string firstPdf = null;
			// Only a reference with empty core fields gets a PDF import. Example: for a.PDF, b.pdf
			// and c.txt, the case-insensitive match picks a.PDF and removes it, and the step below
			// creates locations for b.pdf and c.txt only.
			if (reference.AreCoreFieldsEmpty())
			{
				firstPdf = fileNames.Where(fileName => System.IO.Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
				// Every file left in the list becomes an ElectronicAddress location whose
				// LinkedResource carries the dialog's action and naming and both method flags.
				if (!String.IsNullOrEmpty(firstPdf)) fileNames.Remove(firstPdf);
			}

			// Create Locations (depending on optimizePdfBeforeUpload and addAsLocalCloudProjectLink)
			reference.Locations.AddRange(fileNames.Select(fileName => new { fileName, linkedResource = new LinkedResource(fileName, attachmentAction, attachmentNaming) { OptimizePdfBeforeUpload = optimizePdfBeforeUpload, IsLocalCloudProjectFileLink = addAsLocalCloudProjectLink} }).Select(a => new Location(reference, LocationType.ElectronicAddress, a.linkedResource, "")));

			// Execute Task & Merge Reference
			if (!String.IsNullOrEmpty(firstPdf))
			{
				try
				{
					// The task runs under GenericProgressDialog and reports a progress text first.
					// The import object is disposed only after the awaited import finishes.
					Func<IProgress<string>, Task<Reference>> task = async (IProgress<string> progress) =>
					{
						progress.Report(Strings.ImportCompleteTitleData);

						// Import first PDF file
						using (var import = new ZenlaNia.Citavi.DataExchange.AdobeAcrobatFileImport(Project.Engine.TransformerManager, Project))
						{
							return await import.ImportReferenceAsync(firstPdf, attachmentAction, attachmentNaming);
						}
					};

					// Wait for the PDF import
					var importReference = await GenericProgressDialog.RunTask(this, task);

					// A null result leaves the reference unchanged. Otherwise keywords are cleared
					// unless DownloadKeywords is set, and non-electronic locations are dropped
					// unless DownloadLocations is set. The imported reference is then merged into
					// the target.
					if (importReference != null)
					{
						// Clear unwanted values
						if (!Project.Engine.Settings.DataExchange.DownloadKeywords)
						{
							importReference.Keywords.Clear();
						}
						if (!Project.Engine.Settings.DataExchange.DownloadLocations)
						{
							importReference.Locations.RemoveAll(item => item.LocationType != LocationType.ElectronicAddress);
						}
						reference.MergeReference(importReference, true);
					}
				}
				catch (Exception ignored) {
                    // Any failure in the import or merge is tracked, and the PDF is added as a
                    // plain location with the same action, naming and flags as the other files.
                    Telemetry.TrackException(ignored);
                    // The PDF was taken out of the list for import, so it is attached as a plain location instead.
                    reference.Locations.AddRange(new[] { new Location(reference, LocationType.ElectronicAddress, new LinkedResource(firstPdf, attachmentAction, attachmentNaming) { OptimizePdfBeforeUpload = optimizePdfBeforeUpload, IsLocalCloudProjectFileLink = addAsLocalCloudProjectLink }, "") });
                }
			}
        }

        /// <summary>
        /// Same selection pattern as NewLocationLibrary, with the location form preset to a private
        /// collection.
        /// </summary>
        private void NewLocationPrivateCollection(Reference reference = null)
        {
            if (reference == null)
            {
                switch (ActiveWorkspace)
                {
                    //
                    // Add Private Location on Reference Editor
                    //
                    case MainFormWorkspace.ReferenceEditor:

                        // Some additional focus handling is required, as it is impossible to click on the Toolbar in the Reference Editor
                        // without the focus switching to the References List. (However, clicking shouldn't redo the search.)
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations) locationsSmartRepeater.Focus();

                        reference = _activeReference;
                        break;
                }
            }

            ProjectShell.ShowLocationForm(this, parentReference: reference, locationType: LocationType.PrivateCollection);
        }

        private void NewLocationRemoteUri(Reference reference = null)
        {
            if (reference == null)
            {
                switch (ActiveWorkspace)
                {
                    //
                    // Add Uri on Reference Editor
                    //
                    case MainFormWorkspace.ReferenceEditor:

                        // Some additional focus handling is required, as it is impossible to click on the Toolbar in the Reference Editor
                        // without the focus switching to the References List. (However, clicking shouldn't redo the search.)
                        uriLocationsSmartRepeater.Focus();

                        reference = _activeReference;
                        break;
                }
            }

            ProjectShell.ShowLocationForm(this, parentReference: reference, locationType: LocationType.ElectronicAddress);
        }

        /// <summary>
        /// Same flow as NewSourceEntityLink, except the chosen reference becomes the link's Target
        /// instead of its Source.
        /// </summary>
        private void NewTargetEntityLink()
        {
            var context = ChooseReferenceContext.AssignEntityLinkToReference;
            Reference reference;

            switch (ActiveWorkspace)
            {
                //
                // Add Links in Reference Editor
                //
                case MainFormWorkspace.ReferenceEditor:

					if (_activeReference == _newReference)
					{
						var newReference = _newReference;
						_newReference = null;
						ChangeActiveReference(Project.References.Add(newReference));
					}

					reference = _activeReference;
					break;

				//
				// Add Links from Selection Dialog
				//
				default:
					var references = ProjectShell.ShowChooseReferenceDialog(this, context);
					if (references == null || !references.Any()) return;

					reference = references[0];
					break;
            }

			// Add new link
			var entityLink = new EntityLink(Project)
			{
				Target = reference,
				Indication = "ReferenceLink"
			};

			// Show Dialog
			ProjectShell.ShowEntityLinkForm(entityLink);
        }
        #endregion

		#endregion
	}
}
