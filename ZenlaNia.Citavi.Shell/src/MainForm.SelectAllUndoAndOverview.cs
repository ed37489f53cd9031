/*
 * Implements select-all, undo and the single-reference overview pane of the main form. SelectAll
 * hands off to an active smart repeater if there is one. Otherwise it selects every visible row of
 * the grid for the current workspace, with grid events muted while the old selection is cleared.
 * Undo goes to the preview when it has focus, else to the resolved text editor, and only in
 * read-write projects. RefreshOverview binds the overview repeater to the active reference. Its
 * mouse handlers open editing forms, show previews, and drive one lazily created 200 ms quick-edit
 * timer whose Tag carries what the tick handler should act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;
using OutlookStyleBand = Infragistics.Win.UltraWinExplorerBar.OutlookStyleBand;
using OutlookStyleBandTabItem = Infragistics.Win.UltraWinExplorerBar.OutlookStyleBandTabItem;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Controls.Preview;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ISupportReferenceSelection
	{
		#region Methods

		private void SelectAll(Control activeControl)
		{
			// A focused smart repeater wins over any workspace grid, so the switch below is never
			// reached for it.
			if (activeControl is ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.ISmartRepeater smartRepeater)
			{
				smartRepeater.SelectAll();
				return;
			}

			// A grid is handled only when it is the active control and belongs to the current
			// workspace; any other combination falls through and does nothing.
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					if (activeControl == referenceEditorNavigationGrid)
					{
						// Both the update state and the event flag are captured first, so a call
						// made inside an outer BeginUpdate neither ends that update early nor
						// leaves events switched off.
						var isUpdating = referenceEditorNavigationGrid.IsUpdating;
						var allEventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;

						try
						{
							if (!isUpdating)
								referenceEditorNavigationGrid.BeginUpdate();

							// Events are muted only around Clear, so removing the old selection
							// raises nothing; they are turned back on before AddRange so listeners
							// see the new selection.
							referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

							// The query is deferred and runs at ToArray, after the clear; rows
							// with Hidden set are never selected.
							var rows = referenceEditorNavigationGrid.Rows.Where(row => !row.Hidden);

							referenceEditorNavigationGrid.Selected.Rows.Clear();

							referenceEditorNavigationGrid.EventManager.AllEventsEnabled = allEventsEnabled;

							referenceEditorNavigationGrid.Selected.Rows.AddRange(rows.ToArray());
						}
						finally
						{
							// Runs even if AddRange throws, restoring the saved event flag and
							// calling EndUpdate only when this method called BeginUpdate.
							referenceEditorNavigationGrid.EventManager.AllEventsEnabled = allEventsEnabled;
							if (!isUpdating)
								referenceEditorNavigationGrid.EndUpdate();
						}
					}
					break;
				case MainFormWorkspace.KnowledgeOrganizer:
					// Same sequence as the reference editor grid, applied to the knowledge
					// organizer grid.
					if (activeControl == knowledgeOrganizerGrid)
					{
						var isUpdating = knowledgeOrganizerGrid.IsUpdating;
						var allEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;

						try
						{
							if (!isUpdating)
								knowledgeOrganizerGrid.BeginUpdate();

							knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;

							var rows = knowledgeOrganizerGrid.Rows.Where(row => !row.Hidden);

							knowledgeOrganizerGrid.Selected.Rows.Clear();

							knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabled;

							knowledgeOrganizerGrid.Selected.Rows.AddRange(rows.ToArray());
						}
						finally
						{
							knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabled;
							if (!isUpdating)
								knowledgeOrganizerGrid.EndUpdate();
						}
					}
					break;
				case MainFormWorkspace.TaskPlanner:
					// Same sequence again for the task planner grid.
					if (activeControl == taskPlannerGrid)
					{
						var isUpdating = taskPlannerGrid.IsUpdating;
						var allEventsEnabled = taskPlannerGrid.EventManager.AllEventsEnabled;

						try
						{
							if (!isUpdating)
								taskPlannerGrid.BeginUpdate();

							taskPlannerGrid.EventManager.AllEventsEnabled = false;

							var rows = taskPlannerGrid.Rows.Where(row => !row.Hidden);

							taskPlannerGrid.Selected.Rows.Clear();

							taskPlannerGrid.EventManager.AllEventsEnabled = allEventsEnabled;

							taskPlannerGrid.Selected.Rows.AddRange(rows.ToArray());
						}
						finally
						{
							taskPlannerGrid.EventManager.AllEventsEnabled = allEventsEnabled;
							if (!isUpdating)
								taskPlannerGrid.EndUpdate();
						}
					}
					break;
			}
		}

		public void Undo()
		{
			// Any permission other than ReadWrite blocks undo entirely, including in a focused
			// text editor.
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved is not ProjectPermissionResolved.ReadWrite)
				return;

			// The preview takes priority whenever focus is anywhere inside it.
			if (PreviewControl is not null &&
				PreviewControl.ContainsFocus)
			{
				PreviewControl.Undo();
				return;
			}

			// The active control is resolved through nested containers; undo runs only if it is an
			// ITextEditor that reports CanUndo.
			var activeControl = ControlUtility.GetActiveControlResolved(this) as ITextEditor;
			if (activeControl is not null &&
				activeControl.CanUndo && (PreviewControl is null || !PreviewControl.ContainsFocus))
				activeControl.Undo();
		}

		#region Overview

		private void RefreshOverview()
		{
			// The bibliography composition is copied from settings only on the first refresh.
			if (!_overviewTabPageInitialized)
			{
				_overviewTabPageInitialized = true;
				overviewSmartRepeater.BibliographyComposition = Program.Settings.MainForm.OverviewBibliographyComposition;
			}

			_refreshOverviewPending = false;

			if (overviewSmartRepeater.DataSource is null)
			{
				// The first refresh creates the collection holding just the active reference;
				// later refreshes reuse it.
				overviewSmartRepeater.DataSource = new NotificationCollection<Reference>(false, false, true, false, 1)
				{
					ActiveReference
				};
			}
			else
			{
				// Clear and Add run with notifications suspended, and a single RaiseReset follows,
				// so the repeater rebuilds once instead of reacting to each step.
				overviewSmartRepeater.DataSource.SuspendNotification();
				overviewSmartRepeater.DataSource.Clear();
				overviewSmartRepeater.DataSource.Add(ActiveReference);
				overviewSmartRepeater.DataSource.ResumeNotification(false, false);
				overviewSmartRepeater.DataSource.RaiseReset();
			}
		}

		private void customizeOverviewLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			CustomizeOverview();
		}

		private void referencesOverviewSmartRepeater_MouseWheel(object sender, MouseEventArgs e)
		{
			// Scrolling the overview closes any open quick-edit form.
			if (_quickEditForm is not null)
				_quickEditForm.Close();
		}

		private void referencesOverviewSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<Reference> e)
		{
			// The property bound to the double-clicked control decides which form opens; clicks on
			// controls without a ReferencePropertyDescriptor are ignored.
			var controlContext = e.GetControlContext();
			if (controlContext is null) return;

			var property = controlContext.Property as ReferencePropertyDescriptor;
			if (property is null) return;

			switch (property.PropertyId)
			{
				case ReferencePropertyId.Abstract:
					ProjectShell.ShowAbstractForm(e.Row.ListItem);
					break;

				case ReferencePropertyId.Categories:
					ProjectShell.ShowAssignCategoriesForm(e.Row.ListItem, null);
					break;

				case ReferencePropertyId.Rating:
					ProjectShell.ShowEvaluationForm(e.Row.ListItem);
					break;

				case ReferencePropertyId.Groups:
					// Groups and keywords need ReadWrite; the other cases open their forms
					// whatever the permission.
					if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
						return;

					ProjectShell.ShowApplyGroupsForm(e.Row.ListItem);
					break;

				case ReferencePropertyId.Keywords:
					if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
						return;

					ProjectShell.ShowApplyKeywordsForm(e.Row.ListItem);
					break;

				case ReferencePropertyId.Locations:
					var locationContext = e.GetSubCollectionContext<Location>();

					// A double-click on the locations area that hits no existing location opens
					// the form for a new electronic address on the reference; otherwise the hit
					// location is edited.
					if (locationContext is null || locationContext.Item is null)
					{
						ProjectShell.ShowLocationForm(this, e.Row.ListItem, LocationType.ElectronicAddress);
					}
					else
					{
						ProjectShell.ShowLocationForm(this, locationContext.Item);
					}
					break;

				case ReferencePropertyId.KnowledgeItems:
					var knowledgeItemContext = e.GetSubCollectionContext<KnowledgeItem>();

					// Likewise, no hit item starts a new quotation; a hit knowledge item is
					// edited.
					if (knowledgeItemContext is null || knowledgeItemContext.Item is null)
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, e.Row.ListItem);
					else
						ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItemContext.Item);
					break;

				case ReferencePropertyId.TaskItems:
					var taskItemContext = e.GetSubCollectionContext<TaskItem>();

					if (taskItemContext is null || taskItemContext.Item is null)
						ProjectShell.ShowTaskItemForm(this, e.Row.ListItem);
					else
						ProjectShell.ShowTaskItemForm(this, taskItemContext.Item);
					break;

				case ReferencePropertyId.TableOfContents:
					ProjectShell.ShowTableOfContentsForm(e.Row.ListItem);
					break;

				default:
					ProjectShell.ShowCitaviEntity(e.Row.ListItem, e.GetControlContext().Property as ReferencePropertyDescriptor);
					break;
			}
		}

		private void referencesOverviewSmartRepeater_RowMouseEnter(object sender, SmartRepeaterRowEventArgs<Reference> e)
		{
			try
			{
				// Quick edit is scheduled only while the form holds focus, and never for the
				// CreatedBy or ModifiedBy fields.
				if (ContainsFocus is false)
					return;

				var context = e.GetControlContext();
				if (context is null) return;
				if (context.Property == ReferencePropertyDescriptor.CreatedBy || context.Property == ReferencePropertyDescriptor.ModifiedBy) return;
				var info = new ReferenceSmartRepeaterQuickEditInfo(e);

				// For a one-to-many collection hovered outside a text editor, the target moves to
				// the collection's first text editor when it has data. For example, a reference
				// with no locations of its own still counts as having data if its parent has a
				// library or electronic-address location.
				if (info.Property is not null && info.Property.IsOneToManySubCollection && info.Control is not ZenlaNia.Controls.TextEditor)
				{
					var hasData = false;
					if (info.Property == ReferencePropertyDescriptor.Locations)
					{
						var locations = info.Row.ListItem.Locations;
						hasData = locations.Any() ||
								  (info.Row.ListItem.ParentReference != null && (info.Row.ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.Library).Any() || info.Row.ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.ElectronicAddress).Any()));
					}
					else
					{
						var collection = info.Property.GetValue(info.Row.ListItem) as System.Collections.ICollection;
						hasData = collection.Count != 0;
					}
					if (hasData is true)
					{
						var textControls = info.Row.GetSubCollectionTextEditors(info.Property);
						if (textControls.Any()) info.Control = info.Row.GetSubCollectionTextEditors(info.Property)[0];
					}
				}

				// The timer is created on first use and added to the components container, so it
				// is disposed with the form.
				if (_quickEditTimer is null)
				{
					_quickEditTimer = new Timer(components);
					_quickEditTimer.Tick += quickEditTimer_Tick;
				}

				// Stop then Start restarts the 200 ms countdown, so rapid hovering replaces the
				// pending Tag and only the last row entered within 200 ms reaches the tick
				// handler.
				_quickEditTimer.Interval = 200;
				_quickEditTimer.Tag = info;

				_quickEditTimer.Stop();
				_quickEditTimer.Start();
			}
			catch (Exception exception)
			{
				// Exceptions are tracked and swallowed, so a failure while hovering never breaks
				// the UI.
				exception.Track();
			}
		}

		private void referencesOverviewSmartRepeater_RowMouseLeave(object sender, SmartRepeaterRowEventArgs<Reference> e)
		{
			// Moving from the row onto the quick-edit form keeps it open.
			if (_quickEditForm is not null && _quickEditForm.Bounds.Contains(Cursor.Position))
				return;

			if (_quickEditTimer is null)
			{
				_quickEditTimer = new Timer(components);
				_quickEditTimer.Tick += quickEditTimer_Tick;
			}

			_quickEditTimer.Interval = 200;
			// An empty info is scheduled with the same debounce; entering another row within 200
			// ms replaces it before the tick.
			_quickEditTimer.Tag = new ReferenceSmartRepeaterQuickEditInfo();

			_quickEditTimer.Stop();
			_quickEditTimer.Start();
		}

		private void referencesOverviewSmartRepeater_RowMouseDown(object sender, SmartRepeaterRowMouseEventArgs<Reference> e)
		{
			// ModifierKeys must equal Ctrl exactly, so Ctrl+Shift falls to the second branch and
			// right-clicks with other modifiers do nothing.
			if (Control.ModifierKeys == Keys.Control && e.Button == MouseButtons.Right)
			{
				var context = e.GetControlContext();
				if (context is null) return;

				var property = context.Property as ReferencePropertyDescriptor;
				if (property is null) return;

				switch (property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
					case ReferencePropertyId.Rating:
					case ReferencePropertyId.TableOfContents:
						// The right pane is switched to the preview tab before content is shown.
						ActiveRightPaneTab = RightPaneTab.Preview;

						PreviewControl.ShowReferenceContentPreview(e.Row.ListItem, false);
						break;

					case ReferencePropertyId.Locations:
						// The location under the clicked control is looked up; if none is found,
						// nothing is shown and the tab stays unchanged.
						var locationContext = e.Row.GetSubCollectionContext<Location>(e.Control);
						if (locationContext is null) break;

						ActiveRightPaneTab = RightPaneTab.Preview;

						PreviewControl.ShowLocationPreview(locationContext.Item, PreviewBehaviour.PreferExternalFile, true);

						break;

					case ReferencePropertyId.Notes:
						ActiveRightPaneTab = RightPaneTab.Preview;

						PreviewControl.ShowReferenceNotesPreview(e.Row.ListItem);
						break;

					case ReferencePropertyId.KnowledgeItems:
						var knowledgeItemContext = e.Row.GetSubCollectionContext<KnowledgeItem>(e.Control);
						if (knowledgeItemContext is null) break;

						ActiveRightPaneTab = RightPaneTab.Preview;

						PreviewControl.ShowReferenceEditorOverviewKnowledgeItemPreview(knowledgeItemContext.Item, false);
						break;
				}
			}
			else if (Control.ModifierKeys == (Keys.Shift | Keys.Control) && e.Button == MouseButtons.Right)
			{
				// Ctrl+Shift+right-click acts only on knowledge items, calling the same preview as
				// the Ctrl branch but passing true instead of false.
				var context = e.GetControlContext();
				if (context is null) return;

				var property = context.Property as ReferencePropertyDescriptor;
				if (property is null) return;

				switch (property.PropertyId)
				{
					case ReferencePropertyId.KnowledgeItems:
						var knowledgeItemContext = e.Row.GetSubCollectionContext<KnowledgeItem>(e.Control);
						if (knowledgeItemContext is null) break;

						ActiveRightPaneTab = RightPaneTab.Preview;

						PreviewControl.ShowReferenceEditorOverviewKnowledgeItemPreview(knowledgeItemContext.Item, true);
						break;
				}
			}
		}

		#endregion

		#endregion
	}
}
