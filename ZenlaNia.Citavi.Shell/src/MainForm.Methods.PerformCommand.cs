/*
 * Drives the main window's status bar, its one-time startup checks and the dispatcher that turns
 * toolbar and menu command keys into actions. UpdateStatusBar rewrites panel texts and the bar's
 * background color for whichever workspace is active. The Validate methods show warnings or open a
 * browser page when their conditions hold, and InitializeDeferredComponents runs post-load setup
 * steps, each isolated in its own try/catch. PerformCommand switches on the key string and often
 * picks its target first by the focused control, then by the full-screen preview, then by the
 * toolbar manager that owns the tool, as resolved by GetToolbarsManager.
 * ChangeProjectColorSchemeAsync persists a scheme and rolls back the in-memory value on failure,
 * and the ActiveReference setter keeps the grid's selection in step with the active reference.
 */
using Infragistics.Win.UltraWinGrid;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Epub;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO;
using ZenlaNia.Citavi.Licensing;
using Resources = ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ISupportReferenceSelection
	{
		#region Methods

		/// <summary>
		/// Refreshes the panel texts of the active workspace only, so panels belonging to other
		/// workspaces keep whatever text they last had; the base implementation always runs last.
		/// </summary>
		protected override void UpdateStatusBar()
		{
			// Panels are read and written below, so nothing is done while the application shuts
			// down, after disposal or before the window handle exists.
			if (AppLifetime.IsShuttingDown || base.IsDisposed || !IsHandleCreated) return;

			// Project and the workspace grids are read below, so the refresh waits until a project
			// has been initialized.
			if (!IsProjectInitialized) return;

			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					// Keeps a failing panel lookup or property read from breaking the refresh; the
					// exception only goes to telemetry, and panels written before the failure keep
					// their new text.
					try
					{

						// Three counts are shown: every reference in the project, the rows still
						// visible in the grid, and the selected rows.
						string referencesAllPanelText = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesAll_Smart, Project.References.Count);
						statusBar.Panels["NumberOfReferencesAll"].Text = referencesAllPanelText;
						// VisibleRowCount reflects the grid after filtering, so comparing it with
						// the total tells the user how many references the filter hides; with 200
						// references and 15 visible rows the panels show 200 and 15.
						string referencesFilteredPanelText = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesFiltered_Smart, this.referenceEditorNavigationGrid.Rows.VisibleRowCount);
						statusBar.Panels["NumberOfReferencesFiltered"].Text = referencesFilteredPanelText;
						string referencesSelectedPanelText = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesSelected_Smart, referenceEditorNavigationGrid.Selected.Rows.Count);
						statusBar.Panels["NumberOfReferencesSelected"].Text = referencesSelectedPanelText;

						// An empty filter set hides the clear-filter button and restores the dark
						// background; any active filter shows the button and switches to the
						// warning color so the reduced list is noticed.
						if (_referenceEditorFilterSet.IsEmpty)
						{
							statusBar.Panels["ClearFilter"].Visible = false;
							statusBar.Appearance.BackColor = ColorScheme.Dark;
						}
						else
						{
							statusBar.Panels["ClearFilter"].Text = Strings.StatusBarClearFilterButton;
							statusBar.Panels["ClearFilter"].Visible = true;

							statusBar.Appearance.BackColor = Drawing.KnownColors.MarkupStatusBarWarning;
						}

						// Citation Styles
						this.statusBar.Panels["CitationStylePanel"].Text = this.Project.ProjectUserSettings.CitationStyle.Name.Truncate(25, true);

						// Bibliography OrderingGroup
						var orderingGroupName = this.Project.ProjectSettings.ActiveBibliographyGroupingSet is not null && !String.IsNullOrWhiteSpace(this.Project.ProjectSettings.ActiveBibliographyGroupingSet.Name) ? this.Project.ProjectSettings.ActiveBibliographyGroupingSet.Name.Truncate(25, true) : Strings.BibliographyGrouping_StatusBar_None;
						// The active bibliography grouping set's name is cut with Truncate(25,
						// true); a missing set or a blank name shows the "none" resource string
						// instead. The text is written to the panel keyed by
						// AiPaperSearchStatusPanelKey.
						statusBar.Panels[AiPaperSearchStatusPanelKey].Text = orderingGroupName;

					}
					catch (Exception ex)
					{
						// Only telemetry sees the failure; the method still breaks out of the
						// switch and calls the base update.
						Telemetry.TrackException(ex);
					}

					break;

				case MainFormWorkspace.KnowledgeOrganizer:

					// The total excludes subheadings by running every item of
					// AllKnowledgeItemsFiltered through ExcludeSubheadingsFilter. This branch has
					// no try/catch, so an exception here reaches the caller.
					int knowledgeItemsAll = Project.AllKnowledgeItemsFiltered.Where(ki => Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter(ki)).Count();
					statusBar.Panels["NumberOfKnowledgeItemsAll"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfKnowledgeItemsAll_Smart, knowledgeItemsAll);
					// The filtered and selected counts come straight from the knowledge organizer
					// grid, mirroring the reference editor panels.
					string knowledgeItemsFilteredPanelText = StringUtility.FormatSmart(Strings.StatusBarNumberOfKnowledgeItemsFiltered_Smart, knowledgeOrganizerGrid.Rows.VisibleRowCount);
					statusBar.Panels["NumberOfKnowledgeItemsFiltered"].Text = knowledgeItemsFilteredPanelText;
					string knowledgeItemsSelectedPanelText = StringUtility.FormatSmart(Strings.StatusBarNumberOfKnowledgeItemsSelected_Smart, knowledgeOrganizerGrid.Selected.Rows.Count);
					statusBar.Panels["NumberOfKnowledgeItemsSelected"].Text = knowledgeItemsSelectedPanelText;

					// Same color rule as the reference editor, driven by the knowledge organizer's
					// own filter set.
					if (_knowledgeOrganizerFilterSet.IsEmpty)
					{
						statusBar.Panels["ClearFilter"].Visible = false;
						statusBar.Appearance.BackColor = ColorScheme.Dark;
					}
					else
					{
						statusBar.Panels["ClearFilter"].Text = Strings.StatusBarClearFilterButton;
						statusBar.Panels["ClearFilter"].Visible = true;

						statusBar.Appearance.BackColor = Drawing.KnownColors.MarkupStatusBarWarning;
					}
					break;

				case MainFormWorkspace.TaskPlanner:
					// The task planner has no clear-filter handling here, so the bar is always
					// dark in this workspace.
					statusBar.Appearance.BackColor = ColorScheme.Dark;
					int taskItemsAll = Project.AllTaskItems.Count;
					// Only tasks whose State is Done count as done; every other state counts
					// toward the open tasks.
					var taskItemsDone = from TaskItem taskItem in Project.AllTaskItems where taskItem.State == TaskState.Done select taskItem;
					int numberOfTasksDone = taskItemsDone.Count();
					// Open tasks are derived rather than counted: 12 tasks with 5 in the Done
					// state give 12 - 5 = 7 not done.
					int numberOfTasksNotDone = taskItemsAll - numberOfTasksDone;

					statusBar.Panels["NumberOfTasksAll"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfTasksAll_Smart, taskItemsAll);
					statusBar.Panels["NumberOfTasksDone"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfTasksDone_Smart, numberOfTasksDone);
					statusBar.Panels["NumberOfTasksNotDone"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfTasksNotDone_Smart, numberOfTasksNotDone);
					// The filtered count enumerates TaskPlannerTaskItems instead of reading the
					// grid's visible row count.
					statusBar.Panels["NumberOfTasksFiltered"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfTasksFiltered_Smart, TaskPlannerTaskItems.Count());
					statusBar.Panels["NumberOfTasksSelected"].Text = StringUtility.FormatSmart(Strings.StatusBarNumberOfTasksSelected_Smart, taskPlannerGrid.Selected.Rows.Count);
					break;

				case MainFormWorkspace.AiAssistant:

					// The AI assistant workspace shows no counts; only the clear-filter button is
					// hidden and the color reset.
					statusBar.Panels["ClearFilter"].Visible = false;
					statusBar.Appearance.BackColor = ColorScheme.Dark;
					break;


			}

			// Runs for every workspace, including after the reference editor branch caught an
			// exception.
			base.UpdateStatusBar();

		}

		/// <summary>
		/// Shows a modal warning while the attachments folder is in fallback mode; the using block
		/// disposes the dialog once it closes.
		/// </summary>
		private void ValidateAttachmentsFolder()
		{
			if (Project.Addresses.IsAttachmentsFolderInFallbackMode)
			{
				using (AttachmentFolderWarningDialog dialog = new AttachmentFolderWarningDialog(this))
					dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Runs at most once per form because _licensesValidated is checked first and set at the
		/// end, whether or not a page was opened. Account and unverified campus licenses whose key
		/// ends in "beta" are ignored.
		/// </summary>
		private void ValidateLicences()
		{
			if (_licensesValidated) return;

			// Account licenses that expire in less than five days, beta keys excluded.
			var accountLicenses = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(i => !i.CitaviKey.EndsWith("beta") && i.ExpiresInLessThan5Days);

			// Unverified campus licenses, beta keys excluded; these only matter when no valid
			// license exists.
			var unverifiedLicenses = CitaviEngine.LicenseManager.UnverifiedCampusLicenses.OfType<AccountLicense>().Where(i => !i.CitaviKey.EndsWith("beta"));
			// Licenses of any other kind that also expire in less than five days.
			var legacyLicenses = CitaviEngine.LicenseManager.Licenses.Where(i => i is not AccountLicense && i.ExpiresInLessThan5Days);
			var anyValidLicenses = CitaviEngine.LicenseManager.Licenses.AnyValidLicense;
			// True as soon as one license has five or more days left, which alone suppresses the
			// renewal page.
			var anyNonExpiredLicenses = CitaviEngine.LicenseManager.Licenses.Any(l => !l.ExpiresInLessThan5Days);

			// The unverified case takes precedence: when it matches, the expiry branch is skipped
			// even if licenses are about to expire. The renewal page needs both that no license
			// has time left and that at least one expiring license exists.
			if (unverifiedLicenses.Any() && !anyValidLicenses)
			{
				// we don't have any valid licenses, but we have unverified ones
				// thus we should open Browser with login page
				Process.Start("https://www.vendor.example/c7prg/unverifiedsitelicense");
			}
			else if (!anyNonExpiredLicenses && (accountLicenses.Any() || legacyLicenses.Any()))
			{
				// we don't have any nonexpired licenses, but there are some expiring otnes
				// thus we should open Browser with license renewal page
				Process.Start("https://www.vendor.example/c7prg/expiringlicense");
			}

			// Set after either branch, so a later call never reopens a page even if the license
			// state changes.
			_licensesValidated = true;
		}

		/// <summary>
		/// Only a cloud project flagged for the fair-use warning whose size is known and above 5000
		/// MB gets the modal form; 5000.0 does not trigger it because the comparison is strict,
		/// while 5000.1 does.
		/// </summary>
		private void ValidateProjectSize()
		{
			if (Project.ProjectType != ProjectType.DesktopCloud)
				return;
			
			if (Project.DesktopProjectConfiguration.CloudProjectInfo.NeedDisplayFairUseVialotationWarning == false) 
				return;

			// A null size skips the warning because the lifted comparison with null is false; the
			// explicit null check states that case plainly.
			if (Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb != null && Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb > 5000d)
			{
				// The nullable size was checked above, so the cast reads its value; the form is
				// centered on this window before being shown modally.
				Form fairUseViolationForm = new FairUseViolationForm(this, (double)Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb);
				fairUseViolationForm.StartPosition = FormStartPosition.CenterParent;
				fairUseViolationForm.ShowDialog();
			}
		}


		/// <summary>
		/// Runs setup that waits until the form has loaded. Each stage has its own try/catch, so a
		/// failing add-on, cloud observer or AI assistant does not stop the stages after it; the
		/// outer catch records anything else as critical. Trace entries mark each stage inside one
		/// telemetry operation.
		/// </summary>
		internal void InitializeDeferredComponents()
		{
			try
			{
				using (ApplicationInsights.Telemetry.StartOperation("MainForm.InitializeDeferredComponents"))
				{
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (Start)");

					// Auto check central update.
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (Update Check)");
					// The update check starts only when the administrator has not disabled it and
					// no update state is known yet. Task.Run is not awaited, so this method
					// continues at once and errors from the check are not observed here.
					if (!AdminSettings.DisableAutoCheckForLiveUpdate && Program.CitaviUpdate.State == UpdateInfoState.None)
					{
						Task.Run(Program.CitaviUpdate.CheckForUpdateAsync);
					}

					// Raise the OnHostingFormLoaded Event
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (AddOns)");
					// Each add-on is notified separately; an exception from one is logged and the
					// loop moves on to the next.
					foreach (var addOn in this.AddOns)
					{
						try
						{
							addOn.OnHostingFormLoaded(this);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
					}

					// Initialize cloud project features
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (Cloud Features)");
					try
					{

						// All six observers are attached with true before the status icons are
						// refreshed at the end of this block.
						ObserveChat(true);
						ObserveCloudConnectivity(true);
						ObserveCloudUsers(true);
						ObserveBackgroundTasks(true);
						ObserveRecycleBin(true);
						ObserveCloudSpaceExceeded(true);

						// Hide CloudUsersInfo, when project is local.
						statusBar.Panels["CloudUsersInfo"].Visible = Project.ProjectType == ProjectType.DesktopCloud;

						statusBar.Panels["BackgroundTaskSuceededImage"].ToolTipText = Resources.Tools.MainForm_WindowShowBackgroundTasks;
						statusBar.Panels["BackgroundTaskFaultedImage"].ToolTipText = Resources.Tools.MainForm_WindowShowBackgroundTaskErrors;
						statusBar.Panels["BusyIndicatorAnimation"].ToolTipText = Resources.Tools.MainForm_WindowShowBackgroundTasks;

						// Icons are refreshed once now; the observers attached above are what keep
						// them current afterwards.
						UpdateBackgroundTasksStatusIcons();
						UpdateChatStateImage();
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}

					// Initialize AI Assistant after everything else is ready
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (AI Assistant)");
					try
					{
						// The flag prevents a second initialization if this method runs again.
						if (!_aiAssistantInitialized)
						{
							// Call InitializeAiAssistant on the UI thread (MainForm is UI) so we can safely
							// attach to controls and create UI-bound components.
							InitializeAiAssistant();
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}

					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (Preview/Search)");
					try
					{
						// Reading Handle forces the preview control to create its native window
						// now instead of when it is first shown; a null or disposed control is
						// skipped.
						if (PreviewControl != null && !PreviewControl.IsDisposed)
						{
							// The discard assignment exists only for that side effect.
							_ = PreviewControl.Handle;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
					
					ApplicationInsights.Telemetry.TrackTrace("MainForm.InitializeDeferredComponents (End)");
				}
			}
			catch (Exception ex)
			{
				// Anything that escapes the per-stage handlers is logged as critical instead of
				// propagating to the caller.
				ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Critical);
			}
		}

		/// <summary>
		/// Dispatches a command by its key; a key that matches no case does nothing. Being async
		/// void, callers cannot await it, and code after the first await resumes later on the UI
		/// context. The tool, list item and tag arguments matter only for the cases that read them.
		/// </summary>
		protected override async void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{


			switch (key)
			{
				#region ReferenceEditor

				// When the navigation grid is focused or the center pane is collapsed, the pane is
				// expanded and the project saved; otherwise a new row is inserted into the focused
				// locations or URI locations list.
				case "SubmitChanges":

					// Check active control.
					if (ActiveControl == referenceEditorNavigationGrid || this.IsCenterPaneCollapsed)
					{
						IsCenterPaneCollapsed = false;
                        await ProjectShell.SaveAsync(this);
                    }
					else if (ActiveControl == referenceEditorNavigationGrid)
						Insert(referenceEditorNavigationGrid);

					else if (ActiveControl == locationsSmartRepeater)
						Insert(locationsSmartRepeater);

					else if (ActiveControl == uriLocationsSmartRepeater)
						Insert(uriLocationsSmartRepeater);
					break;

				// Target resolution order: the focused control, then forwarding to the full-screen
				// preview, then the toolbar that owns the tool. A null tool maps to Any, which no
				// inner case matches, so nothing is copied.
				case "CopyReferences":

					// Check active control.
					if (ActiveControl == referenceEditorNavigationGrid)
					{
						Copy(referenceEditorNavigationGrid);
					}
					else if (ActiveControl == sourceEntityLinksSmartRepeater)
					{
						Copy(sourceEntityLinksSmartRepeater);
					}
					else if (ActiveControl == targetEntityLinksSmartRepeater)
					{
						Copy(targetEntityLinksSmartRepeater);
					}
					else if (ActiveControl == quotationSmartRepeater)
					{
						Copy(quotationSmartRepeater);
					}
					else if (ActiveControl == uriLocationsSmartRepeater)
					{
						Copy(uriLocationsSmartRepeater);
					}
					else if (_isPreviewFullScreenFormOpen)
					{
						// The preview form receives the same key and handles the command itself.
						PreviewForm.ExecuteCommand(key);
					}
					else
					{
						switch (GetToolbarsManager(tool))
						{
							case MainFormToolbar.ReferenceEditorNavigation:
								Copy(referenceEditorNavigationGrid);
								break;

							case MainFormToolbar.ReferenceEditorTargetEntityLinks:
								Copy(targetEntityLinksSmartRepeater);
								break;

							case MainFormToolbar.ReferenceEditorSourceEntityLinks:
								Copy(sourceEntityLinksSmartRepeater);
								break;

							case MainFormToolbar.ReferenceEditorQuotations:
								Copy(quotationSmartRepeater);
								break;

							case MainFormToolbar.ReferenceEditorUriLocations:
								Copy(uriLocationsSmartRepeater);
								break;
						}
					}

					break;

				// Pasting into the reference grid or the quotations list is ignored silently while
				// their filter set is non-empty, in both the focused-control and the toolbar
				// paths.
				case "PasteReferences":

					// Check active control.
					if (ActiveControl == referenceEditorNavigationGrid)
					{
						if (_referenceEditorFilterSet.IsEmpty)
						{
							await PasteAsync(referenceEditorNavigationGrid);
						}
					}
					else if (ActiveControl == sourceEntityLinksSmartRepeater)
					{
						await PasteAsync(sourceEntityLinksSmartRepeater);
					}
					else if (ActiveControl == targetEntityLinksSmartRepeater)
					{
						await PasteAsync(targetEntityLinksSmartRepeater);
					}
					else if (ActiveControl == quotationSmartRepeater)
					{
						if (_referenceEditorQuotationsFilterSet.IsEmpty)
						{
							await PasteAsync(quotationSmartRepeater);
						}
					}
					else if (ActiveControl == uriLocationsSmartRepeater)
					{
						// Pasted only with no filter set on the list; this list has no filter of its own.
						{
							// The URI locations list takes pastes without any filter check.
							await PasteAsync(uriLocationsSmartRepeater);
						}
					}
					else if (_isPreviewFullScreenFormOpen)
					{
						PreviewForm.ExecuteCommand(key);
					}
					else
					{
						// Toolbar fallback when no listed control has focus and no full-screen
						// preview is open.
						switch (GetToolbarsManager(tool))
						{
							case MainFormToolbar.ReferenceEditorNavigation:
								if (_referenceEditorFilterSet.IsEmpty)
								{
									await PasteAsync(referenceEditorNavigationGrid);
								}
								break;

							case MainFormToolbar.ReferenceEditorTargetEntityLinks:
								await PasteAsync(sourceEntityLinksSmartRepeater);
								break;

							case MainFormToolbar.ReferenceEditorQuotations:
								await PasteAsync(quotationSmartRepeater);
								break;

							case MainFormToolbar.ReferenceEditorUriLocations:
								await PasteAsync(uriLocationsSmartRepeater);
								break;
						}
					}

					break;

				// In full-screen preview the key is forwarded; otherwise links are generated for
				// the references selected in the list.
				case "LinkSelectedRefsInReferenceList":

					if (_isPreviewFullScreenFormOpen)
					{
						PreviewForm.ExecuteCommand(key);
					}
					else
					{
						GenerateLinksForSelectedReferencesInList();
					}
					break;

				// The merge runs under a wait cursor; a true result plays the asterisk sound. Any
				// exception shows a general error box and is logged as an unexpected, important
				// exception.
				case "MergeReferences":
					using (new CursorState(CursorState.Wait, true))
					{
						{
							try
							{
								Telemetry.TrackEvent(key);
								if (ExecuteMergeReferences(SelectedReferences))
								{
									System.Media.SystemSounds.Asterisk.Play();
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, Strings.MsgBxMergeReferences_General, Resources.Shared.Global.Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
								Telemetry.TrackExceptionImportant(ex, ExceptionFlow.Unexpected);
							}
							finally
							{
								// Runs whether or not the merge succeeded: events are re-enabled
								// and the filter is reapplied with selection states cleared but
								// collection group expand states kept. The returned task is
								// discarded, so the refresh completes later.
								EventsSuspended = false;
								// Update CGs and grid
								_ = ChangeCurrentFilterSettingsAsync(this._referenceEditorFilterSet, clearSelectionStates: true, clearCollectionGroupsExpandStates: false);
							}
						}
					}
					break;

				case "SelectAllReferences":
					using (new CursorState(CursorState.Wait, true))
					{
						if (_isPreviewFullScreenFormOpen)
						{
							PreviewForm.ExecuteCommand(key);
						}
						else
						{
							// Clearing first means the grid ends with exactly the rows SelectAll
							// picks.
							this.referenceEditorNavigationGrid.Selected.Rows.Clear();
							SelectAll(referenceEditorNavigationGrid);

						}
					}
					break;

				// These five keys each apply one preset reference editor filter.
				case "SetReferencesFilterAll":
					SetReferenceEditorFilter(ReferenceEditorFilter.SetAllNormal);
					break;

				case "SetReferencesFilterMarkedToTag":
					SetReferenceEditorFilter(ReferenceEditorFilter.SetMarkedToTag);
					break;

				case "SetReferencesFilterMarkedToPin":
					SetReferenceEditorFilter(ReferenceEditorFilter.SetMarkedToPin);
					break;

				case "SetReferencesFilterNoPDF":
					SetReferenceEditorFilter(ReferenceEditorFilter.SetNoAttachmentFile);
					break;

				case "SetReferencesFilterNoCitations":
					SetReferenceEditorFilter(ReferenceEditorFilter.SetReferencesWithNoCitationsSet);
					break;

                // Both keys share one body. In full-screen preview with a non-empty tag, the tag
                // is read as a comma-separated list and its first entry, trimmed, is shown in
                // Explorer. Otherwise an existing linked PDF is highlighted in Explorer, and
                // without one OpenFileLocation handles the active reference.
                case "OpenFileFolder":
				case "OpenInExplorer":
					{
						// Open file folder
						if (_isPreviewFullScreenFormOpen && tag != null && !tag.Equals(string.Empty))
						{
							Program.ShowFileInWindowsExplorerSafe(this, ((string)tag).Split(',')[0].Trim());
						}
						// Open Reference File Folder
						else if (File.Exists(PDFUtility.GetLinkedPdfFileName(ActiveReference)))
						{
							File.GetAttributes(PDFUtility.GetLinkedPdfFileName(ActiveReference));

							// show in Explorer
							try
							{
								// combine the arguments together
								// it doesn't matter if there is a space after ','
								string argument = "/select, \"" + PDFUtility.GetLinkedPdfFileName(ActiveReference) + "\"";

								Process.Start("explorer.exe", argument);
							}
							catch
							{
								// Any failure to start Explorer is reported with an error box
								// instead of propagating.
								MessageBox.Show(this, Strings.MsgBxShowInFolder_Failed, Resources.Shared.Global.Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else
						{
							OpenFileLocation(ActiveReference);
						}
						break;
					}

				case "OpenWorkingLocation":
					OpenWorkingLocation();
					break;

				// Clears the active reference and the category selection in the reference editor
				// tree.
				case "ReferenceEditorCollectionGroupTreeClear":
					ActiveReference = null;
					referenceEditorCategoriesEditor.SelectedCategories.Clear();
					break;

				// With no active category a top-level category is created; otherwise
				// CreateSubcategory runs.
				case "ReferenceEditorAddCollectionGroupTreeGroup":
					if (referenceEditorCategoriesEditor.ActiveCategory == null)
					{
						referenceEditorCategoriesEditor.NewCategory();
					}
					else
					{
						CreateSubcategory();
					}
					break;

				case "ReferenceEditorCollectionGroupsFilter":
					{
						// The filter is reapplied and awaited before the filter bar is redrawn, so
						// the bar shows the new state.
						await ChangeCurrentFilterSettingsAsync(this._referenceEditorFilterSet);

						UpdateReferenceEditorFilterBar();

						break;
					}

				case "UncheckTimeline":
					// Removes every Year-type filter; ToList collects the matches first so the
					// filter list is not enumerated while it changes.
					_referenceEditorFilterSet.Filters.RemoveRange(_referenceEditorFilterSet.Filters.Where(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Year).ToList());
					break;

				case "OrderReferencesByClick":
					// Sorts the project's references with this form passed to SortCustom.
					Project.References.SortCustom(this);

					break;
				#endregion

				#region KnowledgeOrganizer

				case "SubmitNewKeywordChanges":
					SubmitNewKeywordChanges();
					break;

				case "OpenWithKnowledgeOrganizer":
					OpenAssociatedKnowledgeItem();
					break;

				case "AddSubheadingFolder":
					// Outlook-style: CreateSubcategory handles both group and keyword selection
					CreateSubcategory();
					break;

				case "RenameSubheadingFolder":
					// The active filter tab picks the word passed to the rename and delete
					// helpers: "category" for the categories tab, "keyword" otherwise.
					RenameSubheadingFolder(_activeKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories ? "category" : "keyword");
					break;

				case "DeleteSubheadingFolder":
					await DeleteSubheadingFolderWithConfirmationAsync(_activeKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories ? "category" : "keyword");
					break;


				// Clears the selection in the tree or grid of the active tab, then deactivates the
				// current knowledge item.
				case "KnowledgeOrganizerItemClear":
					switch (_activeKnowledgeOrganizerFilterTab)
					{
						case KnowledgeOrganizerFilterTab.Categories:
							knowledgeOrganizerCategoriesEditor.SelectedCategories.Clear();
							break;
						case KnowledgeOrganizerFilterTab.Keywords:
							knowledgeOrganizerKeywordsGrid.Selected.Rows.Clear();
							break;
					}
					ActiveKnowledgeItem = null;
					break;

				case "KnowledgeOrganizerCategoriesFilter":
					await ChangeCurrentFilterSettingsAsync(this._knowledgeOrganizerFilterSet);
					// The categories are arranged only after the awaited filter change has
					// finished.
					ArrangeKnowledgeOrganizerCategories();

					break;

				case "KnowledgeOrganizerKeywordsFilter":
					// The keyword selection is cleared before the filter is reapplied.
					this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Clear();
					await ChangeCurrentFilterSettingsAsync(this._knowledgeOrganizerFilterSet);
					break;

				case "SetKnowledgeOrganizerFilterAll":
					SetKnowledgeOrganizerFilter(KnowledgeOrganizerFilter.SetAllNormal);
					break;

				case "SetKnowledgeOrganizerFilterHighlighted":
					SetKnowledgeOrganizerFilter(KnowledgeOrganizerFilter.SetHighlighted);
					break;

				case "SetKnowledgeOrganizerFilterMarkedForDelete":
					SetKnowledgeOrganizerFilter(KnowledgeOrganizerFilter.SetMarkedForDelete);
					break;

				case "EditKnowledgeItem":
					EditKnowledgeItem(ActiveKnowledgeItem);
					break;

				case "DeleteKnowledgeItemsMarkedForDelete":
					// On both tabs the selected rows of the knowledge item grid are deleted.
					switch (_activeKnowledgeOrganizerFilterTab)
					{
						case KnowledgeOrganizerFilterTab.Categories:
							Delete(knowledgeOrganizerGrid);
							break;

						case KnowledgeOrganizerFilterTab.Keywords:
							Delete(knowledgeOrganizerGrid);
							break;
					}
					break;
				#endregion

				#region MenuItem_Project

				#region OpenProject

				case "ReconnectAndOpen":
					// The tag is expected to be a project key string; a null or empty tag falls
					// back to the current project's key.
					string projectKey = tag as string;

					if (projectKey == null || string.IsNullOrEmpty(projectKey))
						projectKey = Project.Key;

					// The wait cursor stays for the whole awaited reconnect.
					using (new CursorState(CursorState.Wait, false))
					{
						await ReconnectAndOpenCloudProject(projectKey);
					}
					break;

				// The key is overloaded by its arguments. A list item applies a sorting rule; a
				// KnownProject is opened, and if that fails for a cloud project while an account
				// is logged in, it is reconnected and reopened; a CloudProjectEntry opens that
				// cloud project; an already open Project activates its form; a backup entry opens
				// a recovery project.
				case "OpenReferenceEditor":
					if (listToolItem != null)
					{
						ExecuteSortingRule(GetToolbarsManager(tool), listToolItem);
					}
					else if (tag is KnownProject project)
					{
						bool result = await TryOpenProject(project);

						if (result == false && project.ProjectType == ProjectType.DesktopCloud && CitaviAccount.IsLoggedIn)
						{
							await ReconnectAndOpenCloudProject(project.ConnectionIdentifier);
						}
					}
					else if (tag is CloudProjectEntry entry)
					{
						await TryOpenCloudProject(this, entry);
					}
					else
					{
						ZenlaNia.Citavi.Project taggedProject = tag as ZenlaNia.Citavi.Project;

						// Application.OpenForms is indexed by form name, and the project's name is
						// used as that key.
						if (taggedProject != null && Application.OpenForms[taggedProject.Name] != null)
						{
							Application.OpenForms[taggedProject.Name].Activate();
						}
						else
						{
							if (tag is Backup.CitaviBackup info)
							{
								TryOpenRecoveryProject(this, info);
							}

						}
						break;
					}
					break;

				#endregion

				#region ExportProject

				case "ExportProjectToCitaviIndex":
					ProjectShell.ShowExportWizard(this);
					break;

				#endregion

				#region UpgradeProject

				case "UpgradeProject":
					await UpgradeCloudProjectToShared();
					break;


				#endregion

				// User interaction stays suspended until the project wizard finishes; the finally
				// block resumes it even when adding fails, and any exception's message is shown in
				// an error box. Telemetry records whether a project was already initialized.
				case "NewProject":
					Program.SuspendUserInteraction();
					Telemetry.TrackEvent(
						"NewProject",
						new Dictionary<string, string>
						{
								{"IsProjectInitialized", IsProjectInitialized.ToString()}
						});
					try
					{
						{
							await new OpenProjectHelper(this).AddProjectAsync();
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, ex.Message, Resources.Shared.Global.Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						Program.ResumeUserInteraction();
					}
					break;

				case "OpenCloudProject":
					await Program.OpenProjectAsync(this, ProjectType.DesktopCloud, CancellationToken.None);
					break;

				case "SaveDatabaseAs":
					await SaveAsAsync();
					break;

				case "LeaveProject":
					await ProjectShell.CloseAsync();
					break;

				case "DownloadPdfFiles":
					using (new CursorState(CursorState.Wait, true))
					{
						await DownloadNotInTransferFilesAsync();
					}
					break;

				case "ImportProjects":
					// Other projects and libraries are imported through the import wizard.
					ProjectShell.ShowImportWizard(this);
					break;

				// Cloud projects are passed by key and local projects by their location path.
				case "LaunchSendingTaskManager":
					if (Project.ProjectType == ProjectType.DesktopCloud)
					{
						await LaunchCitaviSendAsync(new List<string> { Project.Key }, false);
					}
					else
					{
						await LaunchCitaviSendAsync(new List<string> { Project.Location }, false);
					}


					break;

				case "Synchronize":
					SynchronizeProject();
					break;

				case "PublishPersonalLibrary":
					ProjectShell.ShowCopyOrMoveToProjectWizard(this, ReferenceSelection.All);
					break;

				#endregion

				#region LocalCollaboration

				case "ShareProject":
					ShareProject();
					break;

				#endregion

				#region MenuItem_Edit

				case "Undo":
						Undo();
						break;


				case "Redo":
						Redo();
						break;

				// Keywords are deleted only when the resolved permission is ReadWrite; any other
				// permission shows a warning and deletes nothing.
				case "DeleteKeywords":
					if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
					{
						Delete(knowledgeOrganizerKeywordsGrid);
					}
					else
					{
						MessageBox.Show(this, Strings.MsgBxCannotDeleteKeyword, Resources.Shared.Global.Caption_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					break;

				// The target of the delete is chosen by the toolbar that owns the tool; a null
				// tool maps to Any and deletes nothing.
				case "DeleteSelectedItems":
					switch (GetToolbarsManager(tool))
					{
						case MainFormToolbar.KnowledgeOrganizerGroups:
							// Categories of a project without write permission are locked. Then
							// nothing is deleted and a warning is shown.
							if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
							{
								Delete(knowledgeOrganizerCategoriesEditor);
							}
							else
							{
								MessageBox.Show(this, Strings.MsgBxCannotDeleteCategory, Resources.Shared.Global.Caption_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}

							break;

						case MainFormToolbar.KnowledgeOrganizerKeywords:
							Delete(knowledgeOrganizerKeywordsGrid);
							break;

						case MainFormToolbar.KnowledgeOrganizerExplorerBar:
						case MainFormToolbar.KnowledgeOrganizerKnowledgeItems:
							var logicalGroup = GetSelectedKnowledgeItems();
							{
								using (new CursorState(CursorState.Wait, true))
								{
									Delete(knowledgeOrganizerGrid);
								}
							}
							break;

						case MainFormToolbar.ReferenceEditorExplorerBar:
						case MainFormToolbar.ReferenceEditorNavigation:
							// Builds one line per selected reference from its localized type name,
							// its number or else "Ref. " plus its one-based position in the
							// project, and its notes. Empty parts are dropped before ToString(":
							// ") combines the rest; a reference without number at index 4 gives
							// "Ref. 5".
							var referenceTypes = from Reference reference in SelectedReferences
												 select new[]
												 {
															reference.ReferenceType.NameLocalized,
															(!string.IsNullOrEmpty(reference.Number) ? reference.Number : "Ref. " + (Project.References.IndexOf(reference) + 1)), reference.Notes ?? string.Empty
												 }
														 .Where(s => s.Length > 0)
														 .ToString(": ");

							// The question text is built from the number of selected references.
							ConfirmationDialog confirmationDialog = new ConfirmationDialog(Strings.ConfirmationDialog_DeleteReferences_Question(SelectedReferences.Length), string.Empty, CloudItemsRemovedConfirmationDialogContent.DataType.References)
							{
								Caption = Resources.Shared.Global.Caption_Warning,
								IsDelete = true,
								ListItems = referenceTypes,
							};

							// References are deleted only when the dialog is confirmed; the admin
							// configuration key is passed along with the dialog.
							if (confirmationDialog.DisplayAndConfirmWithSetting(this, AdminConfigurationKeys.Citavi_DisplayDeleteRefDialog))
							{
								using (new CursorState(CursorState.Wait, true))
								{
									SelectedReferences.ToList().DeleteFromProject(this, false);
								}
							}
							break;

						case MainFormToolbar.ReferenceEditorSourceEntityLinks:
							Delete(sourceEntityLinksSmartRepeater);
							break;

						case MainFormToolbar.ReferenceEditorTargetEntityLinks:
							Delete(targetEntityLinksSmartRepeater);
							break;

						case MainFormToolbar.ReferenceEditorLocations:
							Delete(locationsSmartRepeater);
							break;

						case MainFormToolbar.ReferenceEditorQuotations:
							// Quotations are deleted only when at least one is selected; the URI
							// locations case below follows the same rule.
							if (SelectedReferenceEditorQuotations.Length != 0)
							{
								Delete(quotationSmartRepeater);
							}
							break;

						case MainFormToolbar.ReferenceEditorTasks:
							// No selection shows a warning, and several selected tasks are
							// deleted. A single task assigned to another reference is only
							// removed from that reference's tasks. Otherwise it is deleted only if
							// it belongs to the active reference.
							if (SelectedReferenceEditorTaskItems.Length < 1)
							{
								MessageBox.Show(this, Strings.MsgBxNoTaskItemSelectedForDelete, Resources.Shared.Global.Caption_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							else if (SelectedReferenceEditorTaskItems.Length > 1)
							{
								Delete(tasksSmartRepeater);
							}
							else
							{
								// With one task selected, a task assigned to a reference other
								// than the active one is only removed from that reference's task
								// list. Both lookups read ActiveReference.Id, so an active
								// reference is expected here.
								var selectedTaskItem = SelectedReferenceEditorTaskItems.FirstOrDefault(ti => ti.Reference != null && ti.Reference.Id != ActiveReference.Id);
								if (selectedTaskItem != null)
								{
									selectedTaskItem.Reference.Tasks.Remove(selectedTaskItem);
								}
								else
								{
									// Failing that, a task belonging to the active reference goes
									// through the list's normal delete; a task without any
									// reference gets the warning.
									selectedTaskItem = SelectedReferenceEditorTaskItems.FirstOrDefault(ti => ti.Reference != null && ti.Reference.Id == ActiveReference.Id);

									if (selectedTaskItem != null)
									{
										Delete(tasksSmartRepeater);
									}
									else
									{
										MessageBox.Show(this, Strings.MsgBxNoTaskItemSelectedForDelete, Resources.Shared.Global.Caption_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
								}
							}
							break;

						case MainFormToolbar.ReferenceEditorUriLocations:
							if (SelectedReferenceEditorUriLocations.Length != 0)
							{
								Delete(uriLocationsSmartRepeater);
							}
							break;

						case MainFormToolbar.TaskPlannerExplorerBar:
							Delete(taskPlannerGrid);
							break;
					}
					break;
				// A child reference is created only while the navigation grid has focus; the link
				// label's click handler is reused with null event arguments.
				case "CreateAsChildOfReference":
					if (ActiveControl == referenceEditorNavigationGrid)
					{
						addChildReferenceLabel_LinkClicked(this, null);
					}
					break;

				// The navigation toolbar backlinks the active reference; the entity link toolbars
				// backlink the selected references.
				case "BacklinkSelectedItems":
					switch (GetToolbarsManager(tool))
					{

						case MainFormToolbar.ReferenceEditorNavigation:
							CreateBacklinks(ActiveReference);
							break;
						case MainFormToolbar.ReferenceEditorSourceEntityLinks:
						case MainFormToolbar.ReferenceEditorTargetEntityLinks:
							CreateBacklinks(SelectedReferences);
							break;
					}
					break;

				case "DuplicateSelectedItems":
					// Both the navigation toolbar and the entity link toolbars duplicate the
					// selected references.
					switch (GetToolbarsManager(tool))
					{
						case MainFormToolbar.ReferenceEditorNavigation:
							CreateDuplicates(SelectedReferences);
							break;
						case MainFormToolbar.ReferenceEditorSourceEntityLinks:
						case MainFormToolbar.ReferenceEditorTargetEntityLinks:
							CreateDuplicates(SelectedReferences);
							break;
					}
					break;

				// References are copied through their own clipboard method; locations, quotations
				// and URI locations use the list's Copy.
				case "CopySelectedItemsToClipboard":
					switch (GetToolbarsManager(tool))
					{
						case MainFormToolbar.ReferenceEditorNavigation:
							SelectedReferences.CopyToClipboard(this);
							break;

						case MainFormToolbar.ReferenceEditorLocations:
							Copy(locationsSmartRepeater);
							break;

						case MainFormToolbar.ReferenceEditorQuotations:
							Copy(quotationSmartRepeater);
							break;

						case MainFormToolbar.ReferenceEditorUriLocations:
							Copy(uriLocationsSmartRepeater);
							break;
					}
					break;

				// Each toolbar copies its own selection as plain text.
				case "CopySelectedItemsToClipboardAsText":
					switch (GetToolbarsManager(tool))
					{
						case MainFormToolbar.ReferenceEditorNavigation:
							SelectedReferences.CopyToClipboardAsText();
							break;

						case MainFormToolbar.ReferenceEditorLocations:
							SelectedReferenceEditorLocations.CopyToClipboardAsText();
							break;

						case MainFormToolbar.ReferenceEditorQuotations:
							SelectedReferenceEditorQuotations.CopyToClipboardAsText();
							break;

						case MainFormToolbar.ReferenceEditorUriLocations:
							SelectedReferenceEditorUriLocations.CopyToClipboardAsText();
							break;
					}
					break;

				case "EditReferenceType":
					ProjectShell.ShowReferenceTypeSelectionDialog(this, ActiveReference);
					break;

                case "EditSelectedItem":
					switch (GetToolbarsManager(tool))
					{
						case MainFormToolbar.KnowledgeOrganizerGroups:
						case MainFormToolbar.KnowledgeOrganizerKeywords:
						case MainFormToolbar.KnowledgeOrganizerExplorerBar:
						case MainFormToolbar.KnowledgeOrganizerKnowledgeItems:
							EditItem();
							break;

						// The detail window opens on the Content tab; when it returns true,
						// _newReference is cleared.
						case MainFormToolbar.ReferenceEditorNavigation:
							bool result = await OpenReferenceDetailWindowAsync(SelectedReferences, MainFormReferencesTabPage.Content);
							if (result)
							{
								_newReference = null;
							}
							break;

						// Only the first selected entity link is opened, and nothing happens when
						// none is selected.
						case MainFormToolbar.ReferenceEditorSourceEntityLinks:
							if (SelectedReferenceEditorSourceEntityLinks.Length != 0) ProjectShell.ShowEntityLinkForm(SelectedReferenceEditorSourceEntityLinks[0]);
							break;

						case MainFormToolbar.ReferenceEditorTargetEntityLinks:
							if (SelectedReferenceEditorTargetEntityLinks.Length != 0) ProjectShell.ShowEntityLinkForm(SelectedReferenceEditorTargetEntityLinks[0]);
							break;

						case MainFormToolbar.ReferenceEditorLocations:
							OpenReferenceLocationDetailsWindow(SelectedReferenceEditorLocations);
							break;

						case MainFormToolbar.ReferenceEditorQuotations:
							OpenReferenceQuotationDetailsWindow(SelectedReferenceEditorQuotations);
							break;

						case MainFormToolbar.ReferenceEditorUriLocations:
							OpenReferenceUriLocationDetailsWindow(SelectedReferenceEditorUriLocations);
							break;

					}
					break;

				#endregion

				#region MenuItem_View

				case "ShowItemsByTest": // ShowDetailsForItemsMarkedForTest
					using (new CursorState(CursorState.Wait, true))
					{
						ShowDetailsForItemsMarkedForTest();
					}
					break;

				case "CreationSuggestions":
					ExecuteCommandCreationSuggestions();
					break;

				// A preview in edit mode is shut down before the detail window's visibility is
				// toggled.
				case "ShowReferenceDetailWindow":
					{
						if (PreviewControl != null && PreviewControl.IsEditMode)
						{
							PreviewControl.ShutDown();
						}

						Project.ReferenceDetailWindowIsVisible = !Project.ReferenceDetailWindowIsVisible;
					}
					break;

				#endregion

				#region MenuItem_Tools

				case "CitaviOptions":
					ProjectShell.ShowOptionsDialog(this);
					break;

				#endregion

				#region MenuItem_Help

				case "Help":
					Program.HelpCenter.OpenHelpCenterWindow();
					break;

				case "CitaviOnlineHelp":
					Program.HelpCenter.OpenHelpCenterWebPortal();
					break;

				#endregion

				#region ReferencesGrid

				case "SimpleColumns":
					ShowListViewSimpleTemplate();
					break;

				case "ExtendedColumns":
					ShowListViewDetailedTemplate();
					break;

				case "ShowMore":
					await RequestMoreCloudReferencesAsync();
					break;

				#endregion

				#region QuickHelp

				case "ShowTutorial":
					OpenTutorial("https://help.vendor.example/api/redirect/onlinetutorial?pid=1");
					break;

				case "BetaUpdateModalWindow":
					Program.OpenNewsFlash();
					break;

				case "HelpUserVideos":
					OpenUserVideos("https://help.vendor.example/api/redirect/usermovies?pid=1");
					break;
				#endregion

				#region Individual

				// Jumps to the active task's reference; a task without a reference leaves the
				// active reference unchanged.
				case "OpenLinkedItemInGridView":
					if (ActiveTaskItem is TaskItem taskItem)
					{
						var linkedReference = taskItem.Reference;
						if (linkedReference != null)
						{
							ActiveReference = linkedReference;
						}
					}
					break;

				// These two keys switch the active workspace directly.
				case "SwitchTabKO":
					ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
					break;

				case "SwitchTabRE":
					ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
					break;

				case "CreateNewRow":
					Insert();
					break;

				case "CreateReferences":
					Insert(referenceEditorNavigationGrid);
					break;

				case "CreateReferenceLocations":
					Insert(locationsSmartRepeater);
					break;

				case "CreateEntityLinks":
					Insert(sourceEntityLinksSmartRepeater);
					break;

				case "CreateReferenceQuotations":
					Insert(quotationSmartRepeater);
					break;

				case "CreateReferenceUriLocations":
					Insert(uriLocationsSmartRepeater);
					break;

				case "OpenImportWizard":
					ProjectShell.ShowImportWizard(this);
					break;

				case "EditReferenceLocation":
					// Validate runs before the window opens, so the focused control's pending edit
					// is validated first.
					Validate();
					OpenReferenceLocationDetailsWindow(SelectedReferenceEditorLocations);
					break;

				case "EditReferenceQuotation":
					OpenReferenceQuotationDetailsWindow(SelectedReferenceEditorQuotations);
					break;

				case "MoveToReferenceEditor":
					await HandleMoveToReferenceEditorOrLinkOrPreview(key);
					break;

				case "LinkUsingTaskPlanner":
						NewReferenceTask();
						break;

				case "ShowRelatedReferences":
					{
						ShowRelatedReferences(SelectedReferenceEditorLocations.FirstOrDefault());
						break;
					}

				case "ShowRelatedFileInExtrenalProgram":
					{
						break;
					}

				case "EditUriLocation":
					OpenReferenceUriLocationDetailsWindow();
					break;

					#endregion
			}
		}

		/// <summary>
		/// Maps the toolbars manager that owns a tool to its enum value by reference comparison,
		/// tested in order. A null tool, the quick help and workspace managers, and any unlisted
		/// manager all map to Any.
		/// </summary>
		private MainFormToolbar GetToolbarsManager(Infragistics.Win.UltraWinToolbars.ToolBase tool)
		{
			if (tool == null) return MainFormToolbar.Any;
			if (tool.ToolbarsManager == MainTBM) return MainFormToolbar.Main;
			if (tool.ToolbarsManager == KnowledgeOrganizerCategoriesTBM) return MainFormToolbar.KnowledgeOrganizerCategories;
			if (tool.ToolbarsManager == KnowledgeOrganizerGroupsTBM) return MainFormToolbar.KnowledgeOrganizerGroups;
			if (tool.ToolbarsManager == KnowledgeOrganizerExplorerBarTBM) return MainFormToolbar.KnowledgeOrganizerExplorerBar;
			if (tool.ToolbarsManager == KnowledgeOrganizerKeywordsTBM) return MainFormToolbar.KnowledgeOrganizerKeywords;
			if (tool.ToolbarsManager == KnowledgeOrganizerKnowledgeItemsTBM) return MainFormToolbar.KnowledgeOrganizerKnowledgeItems;
			if (tool.ToolbarsManager == ReferenceEditorSourceEntityLinksTBM) return MainFormToolbar.ReferenceEditorSourceEntityLinks;
			if (tool.ToolbarsManager == ReferenceEditorTargetEntityLinksTBM) return MainFormToolbar.ReferenceEditorTargetEntityLinks;
			if (tool.ToolbarsManager == ReferenceEditorExplorerBarTBM) return MainFormToolbar.ReferenceEditorExplorerBar;
			if (tool.ToolbarsManager == ReferenceEditorFilterTBM) return MainFormToolbar.ReferenceEditorFilter;
			if (tool.ToolbarsManager == ReferenceEditorLocationsTBM) return MainFormToolbar.ReferenceEditorLocations;
			if (tool.ToolbarsManager == ReferenceEditorNavigationTBM) return MainFormToolbar.ReferenceEditorNavigation;
			if (tool.ToolbarsManager == ReferenceEditorQuotationsTBM) return MainFormToolbar.ReferenceEditorQuotations;
			if (tool.ToolbarsManager == ReferenceEditorTasksTBM) return MainFormToolbar.ReferenceEditorTasks;
			if (tool.ToolbarsManager == ReferenceEditorUriLocationsTBM) return MainFormToolbar.ReferenceEditorUriLocations;
			if (tool.ToolbarsManager == RightPaneTBM) return MainFormToolbar.RightPane;
			if (tool.ToolbarsManager == TaskPlannerExplorerBarTBM) return MainFormToolbar.TaskPlannerExplorerBar;
			if (tool.ToolbarsManager == QuickHelpTBM) return MainFormToolbar.Any;
			if (tool.ToolbarsManager == workspaceTBM) return MainFormToolbar.Any;
			return MainFormToolbar.Any;
		}

		/// <summary>
		/// While the full-screen preview is open only the "SelectAll" key is enabled; every other
		/// key returns false.
		/// </summary>
		private bool EnabledCommandInPreviewFullScreenForm(string key)
		{
			switch (key)
			{
				case "SelectAll":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns at once when the scheme is already set. The in-memory setting changes first; a
		/// cloud project then posts the change, updates the local cache and the account's cached
		/// project. Project settings, the known projects list and the general settings are saved
		/// next, and any exception restores the previous scheme before being rethrown.
		/// </summary>
		private async Task ChangeProjectColorSchemeAsync(Drawing.ColorScheme scheme)
		{
			if (Project.ProjectSettings.ColorScheme == scheme)
			{
				return;
			}

			var previousScheme = Project.ProjectSettings.ColorScheme;
			Project.ProjectSettings.ColorScheme = scheme;

			try
			{
                if (Project.ProjectType == ProjectType.DesktopCloud)
				{
					CloudProjectInfo cloudInfo = Project.DesktopProjectConfiguration.CloudProjectInfo;
					// The project key sent to the server is the connection identifier, the same
					// key used for the cache updates below.
					var projectKey = cloudInfo.ConnectionIdentifier;

					await cloudInfo.WebApiClient.PostToCitaviApiAsJsonAsync("UpdateProjectDetails", new { colorSchemeIdentifier = scheme.Identifier.ToString(), projectKey }, true);

					// Update local project cache
					LocalCacheInfo.Instance.UpdateProjectDetails(projectKey, Project.Name, scheme.Identifier);

					// Update online projects immediately
					var cachedProject = CitaviAccount.Projects?.FirstOrDefault(p => p.Key == projectKey);

					if (cachedProject != null)
					{
						cachedProject.ColorSchemeIdentifier = scheme.Identifier;
					}
				}

				await Project.ProjectSettings.SaveAsync(CancellationToken.None);

				Program.Engine.Settings.General.KnownProjects.ChangeColorScheme(Project, scheme);
				await Program.Engine.Settings.General.SaveAsync();
			}
			catch
			{
				Project.ProjectSettings.ColorScheme = previousScheme;
				throw;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Reads the source item behind the grid's active row, or null when no row is active.
		/// Setting null clears the active row; any other value activates and selects the row bound
		/// to that item.
		/// </summary>
		public KnowledgeItem ActiveKnowledgeItem
		{
			get
			{
				if (knowledgeOrganizerGrid.ActiveRow == null) return null;
				return ZenlaNia.Controls.UltraGridUtility.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>(knowledgeOrganizerGrid.ActiveRow);
			}
			set
			{
				if (value == null) knowledgeOrganizerGrid.ActiveRow = null;
				else ZenlaNia.Controls.UltraGridUtility.ActivateAndSelectRowWithListObject<KnowledgeItem, KnowledgeOrganizerDisplayItem>(knowledgeOrganizerGrid, value);
			}
		}

		public KnowledgeOrganizerFilterTab ActiveKnowledgeOrganizerFilterTab
		{
			get
			{
				return _activeKnowledgeOrganizerFilterTab;
			}
			set
			{
				// Setting the current tab again does nothing, so the change logic runs only on a
				// real switch.
				if (value == _activeKnowledgeOrganizerFilterTab) return;
				ChangeActiveKnowledgeOrganizerFilterTab(value);
			}
		}

		/// <summary>
		/// A plain auto-property with no logic attached.
		/// </summary>
		public Reference OldReference { get; set; }

		/// <summary>
		/// Setting a different reference runs ChangeActiveReference, then keeps the grid's
		/// selection and the programmatic anchor row in step with it. Setting the same reference
		/// again does nothing.
		/// </summary>
		public Reference ActiveReference
		{
			get
			{
				return _activeReference;
			}
			set
			{
				if (value == _activeReference) return;
				ChangeActiveReference(value);

				// ChangeActiveReference may run during disposal, and the grid must not be touched
				// after that.
				if (Disposing || IsDisposed) return;

				// Reset first, so no stale anchor is kept when the grid has no active row.
				_programmaticAnchorRow = null;

				if (referenceEditorNavigationGrid.ActiveRow != null)
				{
					// The selection is rebuilt only when it is not already exactly the active row;
					// three selected rows, or one other row, collapse to the active row.
					if (referenceEditorNavigationGrid.Selected.Rows.Count != 1 || !referenceEditorNavigationGrid.ActiveRow.Selected)
					{
						referenceEditorNavigationGrid.Selected.Rows.Clear();
						referenceEditorNavigationGrid.ActiveRow.Selected = true;
					}

					var eventsSuspended = EventsSuspended;
					// Events are suspended while the row is activated, so activation handlers do
					// not react to this programmatic change.
					EventsSuspended = true;
					try
					{
						referenceEditorNavigationGrid.ActiveRow.Activate();
					}
					finally
					{
						// The previous value is restored instead of false, so a caller that had
						// already suspended events keeps them suspended.
						EventsSuspended = eventsSuspended;
					}

					// Recorded after activation so the anchor is the row that is actually active.
					_programmaticAnchorRow = referenceEditorNavigationGrid.ActiveRow;
				}
			}
		}

		#endregion
	}
}
