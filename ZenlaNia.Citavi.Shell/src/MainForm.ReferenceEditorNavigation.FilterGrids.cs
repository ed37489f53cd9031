/*
 * Event handlers for the filter tabs of the reference editor, which hold categories, groups,
 * import groups and keywords, and for the go-to box above them. Selection changes in the groups,
 * import-groups and keywords grids become the contents of _referenceEditorFilterSet: no selection
 * clears it, and one item replaces it with a single filter. Drag and drop onto the groups grids
 * changes the group membership of references or knowledge items, while deleting rows through these
 * grids is always cancelled. The _removing…Range flags and EventsSuspended let other code change
 * selections without rewriting the filter.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Event Handlers

		/// <summary>
		/// Acts only when the go-to drop-down closes with OK. It moves the item chosen there into
		/// the editor of the active tab, then focuses that editor. The wait cursor is reset in
		/// finally, so an exception while selecting still restores the default cursor.
		/// </summary>
		private void referenceEditorFilterTabGoToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				if (!(e.DropDownCustomForm is GoToDropDownForm goToForm)) return;

				switch (_activeReferenceEditorFilterTab)
				{
					case ReferenceEditorFilterTab.Categories:
						{
							if (!(goToForm.SelectedCategory is Category category)) return;

							try
							{
								Cursor = Cursors.WaitCursor;

								// Replacing with a one-element list leaves the chosen category as
								// the only selected one. Any earlier multi-selection is dropped.
								referenceEditorCategoriesEditor.SelectedCategories.ReplaceBy(new List<Category> { category });
							}
							finally { Cursor = Cursors.Default; }

							referenceEditorCategoriesEditor.Focus();

							break;
						}

					case ReferenceEditorFilterTab.Groups:
						{
							if (!(goToForm.SelectedGroup is Group group)) return;

							try
							{
								Cursor = Cursors.WaitCursor;

								// Rows are matched on the Group held by each row's display item,
								// so the first row showing that group wins.
								var row = referenceEditorGroupsGrid.Rows.Where(x => (x.ListObject as ReferenceEditorGroupDisplayItem).Group == group).FirstOrDefault();

								if (row == null)
								{
									Telemetry.TrackTrace($"Row with Group not found: " + group.Name);
									// This break leaves the switch after finally has run. The grid
									// is then not given focus by the Select call below.
									break;
								}

								// The row becomes both active and selected, so the grid's current
								// row and its selection agree.
								referenceEditorGroupsGrid.ActiveRow = row;
								row.Selected = true;
							}
							finally { Cursor = Cursors.Default; }

							referenceEditorGroupsGrid.Select();

							break;
						}

					case ReferenceEditorFilterTab.Keywords:
						{
							if (!(goToForm.SelectedKeyword is Keyword keyword)) return;

							try
							{
								Cursor = Cursors.WaitCursor;

								// The row is found by the keyword it shows, not by its index in
								// Project.Keywords, since the grid's order may differ.
								var row = referenceEditorKeywordsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>() == keyword);
								// Same as in the groups case: when no row shows the keyword, the
								// switch is left and the grid does not get focus.
								if (row == null) break;

								referenceEditorKeywordsGrid.ActiveRow = row;
								row.Selected = true;

							}
							finally { Cursor = Cursors.Default; }

							referenceEditorKeywordsGrid.Select();

							break;
						}
				}
			}
		}

		/// <summary>
		/// A new go-to form is built each time the drop-down opens, and its GoToType follows the
		/// active tab. Tabs other than these three, such as ImportGroups, leave GoToType at
		/// whatever the form's constructor set.
		/// </summary>
		private void referenceEditorFilterTabGoToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var dropDownForm = new GoToDropDownForm(this);

			switch (_activeReferenceEditorFilterTab)
			{
				case ReferenceEditorFilterTab.Categories: dropDownForm.GoToType = GoToType.Category; break;
				case ReferenceEditorFilterTab.Groups: dropDownForm.GoToType = GoToType.Group; break;
				case ReferenceEditorFilterTab.Keywords: dropDownForm.GoToType = GoToType.Keyword; break;
			}

			e.DropDownCustomForm = dropDownForm;
		}

		private void referenceEditorFilterTabGoToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys are only intercepted while the go-to box is empty. With text in it, Escape
			// stays with the editor itself.
			if (!string.IsNullOrEmpty(referenceEditorFilterTabGoToEditor.Text)) return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					{
						e.Handled = true;

						// With the left pane collapsed, the filter tabs sit in a flyout. Escape
						// closes it and returns focus to the reference tab control; otherwise
						// focus goes to the active tab's editor or grid.
						if (IsLeftPaneCollapsed)
						{
							mainExplorerBar.CloseNavigationPaneFlyout();
							referenceEditorTabControl.Focus();
						}
						else
						{
							switch (_activeReferenceEditorFilterTab)
							{
								case ReferenceEditorFilterTab.Categories:
									referenceEditorCategoriesEditor.Focus();
									break;
								case ReferenceEditorFilterTab.Groups:
									referenceEditorGroupsGrid.Focus();
									break;
								case ReferenceEditorFilterTab.Keywords:
									referenceEditorKeywordsGrid.Focus();
									break;
							}
						}

						break;
					}
			}
		}

		/// <summary>
		/// Clearing the text always closes the drop-down. Text opens it only when
		/// ShouldDropDownAsFilterEditor is set; otherwise the drop-down state is left as it is.
		/// </summary>
		private void referenceEditorFilterTabGoToEditor_UserInputChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(referenceEditorFilterTabGoToEditor.Text))
			{
				referenceEditorFilterTabGoToEditor.DroppedDown = false;
			}
			else
			{
				if (referenceEditorFilterTabGoToEditor.ShouldDropDownAsFilterEditor)
				{
					referenceEditorFilterTabGoToEditor.DroppedDown = true;
				}
			}
		}

		private void referenceEditorGroupsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// Ignored while a range of groups is being removed, while events are suspended, or
			// when the groups tab is not active. In those cases the selection change does not
			// touch the filter.
			if (_removingGroupRange) return;
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Groups) return;

			var group = GetSelectedReferenceEditorGroup();

			// No selected group means the filter set is emptied, which drops group filtering.
			// Otherwise the single group filter replaces whatever filters were there.
			if (group == null)
			{
				_referenceEditorFilterSet.Filters.Clear();
			}
			else
			{
				_referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { new ReferenceFilter(group) });
			}
		}

		private void referenceEditorGroupsGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			// Deleting rows through the grid is always cancelled without the grid's own prompt, so
			// group rows cannot be removed this way.
			e.DisplayPromptMsg = false;
			e.Cancel = true;
		}

		/// <summary>
		/// Handles two payloads: a reference drag bag from a reference editor, and a collection of
		/// knowledge items. References dropped on a group row are added to it, or moved from their
		/// source group. Knowledge items are only ever added to the target group.
		/// </summary>
		private void referenceEditorGroupsGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
			{
				var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

				// The bag must come from this project, compared ordinally by key, and carry at
				// least one selected row. Dropping onto the source group itself is refused further
				// down.
				if (!(bag != null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count != 0)) { e.Effect = DragDropEffects.None; return; }

				var point = referenceEditorGroupsGrid.PointToClient(new Point(e.X, e.Y));
				var row = referenceEditorGroupsGrid.GetRowFromPoint(point);

				if (row == null) { e.Effect = DragDropEffects.None; return; }

				var targetGroup = row.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>();

				if (targetGroup == null) { e.Effect = DragDropEffects.None; return; }
				if (targetGroup == bag.SourceGroup) { e.Effect = DragDropEffects.None; return; }

				// Effect by source: from all references it is copy; from the no-group list it is
				// move. From a named group, Ctrl held (KeyState bit 8) gives copy, else move. A
				// bag with none of these sources is refused.
				if (bag.SourceIsAllReferences)
				{
					e.Effect = DragDropEffects.Copy;
					Project.ResumeTrackingOfReferencesWithNoGroup();
				}
				else if (bag.SourceIsReferencesWithNoGroup)
				{
					e.Effect = DragDropEffects.Move;
					// Tracking of references with no group stays suspended while references leave
					// that list. Every other source resumes it, and the alert in finally reacts to
					// the suspended state.
					Project.SuspendTrackingOfReferencesWithNoGroup();
				}
				else if (bag.SourceGroup != null)
				{
					e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
					Project.ResumeTrackingOfReferencesWithNoGroup();
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				// Prior states are captured so finally restores only what this handler changed. An
				// update already running on the navigation grid is not ended early, and preview
				// events suspended by someone else stay suspended.
				var refreshReferenceEditorNavigationGrid = referenceEditorNavigationGrid.IsUpdating;
				var alleventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
				var previewEventsSuspended = PreviewControl.EventsSuspended;

				try
				{
					// Only a move pauses navigation grid updates, its events and preview events. A
					// copy runs with them live.
					if (e.Effect == DragDropEffects.Move)
					{
						if (!refreshReferenceEditorNavigationGrid)
						{
							referenceEditorNavigationGrid.BeginUpdate();
						}

						referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

						if (!previewEventsSuspended)
						{
							PreviewControl.EventsSuspended = true;
						}
					}

					// Example: a reference in {A} dragged from A onto B gives {B}, and with Ctrl
					// held it gives {A, B}. From the no-group list SourceGroup is null, so nothing
					// is removed and only B is added.
					GenericProgressDialog.RunAction(this, () =>
					{
						foreach (var reference in bag.References)
						{
							if (!reference.Groups.Contains(targetGroup))
							{
								reference.Groups.Add(targetGroup);
							}

							if (bag.SourceGroup != null && e.Effect == DragDropEffects.Move)
							{
								reference.Groups.Remove(bag.SourceGroup);
							}
						}
					});
				}
				finally
				{
					if (e.Effect == DragDropEffects.Move)
					{
						referenceEditorNavigationGrid.EventManager.AllEventsEnabled = alleventsEnabled;

						if (!refreshReferenceEditorNavigationGrid)
						{
							referenceEditorNavigationGrid.EndUpdate();
						}

						if (!previewEventsSuspended)
						{
							PreviewControl.EventsSuspended = false;
						}

						// Navigation grid events were off during the move, so the active reference
						// is pushed again. This happens only if events had been enabled before.
						if (alleventsEnabled && referenceEditorNavigationGrid.ActiveRow != null)
						{
							ChangeActiveReference(referenceEditorNavigationGrid.ActiveRow.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>());
						}

						if (!previewEventsSuspended)
						{
							RefreshPreview(false, true);
						}
					}

					// Shown when the setting asks for it and tracking of references with no group
					// is still suspended, as it is after a drop from that list.
					if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode && Project.IsTrackingOfReferencesWithNoGroupSuspended)
					{
						ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfReferencesWithNoGroup);
					}
				}
			}
			else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
			{
				var knowledgeItems = e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) as NotificationCollection<KnowledgeItem>;

				// Only the first knowledge item's project is compared with this project. An empty
				// or missing collection refuses the drop.
				if (!(knowledgeItems != null && knowledgeItems.Count != 0 && knowledgeItems[0].Project == Project)) { e.Effect = DragDropEffects.None; return; }

				var point = referenceEditorGroupsGrid.PointToClient(new Point(e.X, e.Y));

				// Pointer positions within 20 pixels of the grid's top or bottom edge scroll it by
				// one line.
				if (point.Y < 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
				else if (point.Y > referenceEditorGroupsGrid.Height - 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

				var row = referenceEditorGroupsGrid.GetRowFromPoint(point);

				if (row == null) { e.Effect = DragDropEffects.None; return; }

				var targetGroup = row.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>();

				if (targetGroup == null) { e.Effect = DragDropEffects.None; return; }

				// All main forms of this project that are showing the quotations tab of the
				// reference editor have their quotation repeaters paused while groups are added.
				// They are resumed in finally even if adding fails.
				var quotationSmartRepeaters = ProjectShell.GetShell(Project).MainForms.Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations).Select(mainForm => mainForm.quotationSmartRepeater).ToList();

				try
				{
					foreach (var quotationSmartRepeater in quotationSmartRepeaters)
					{
						quotationSmartRepeater.SuspendRefresh();
					}

					foreach (var knowledgeItem in knowledgeItems)
					{
						// Adding is skipped where the item already has the group, so repeated
						// drops create no duplicates.
						if (!knowledgeItem.Groups.Contains(targetGroup)) knowledgeItem.Groups.Add(targetGroup);
					}
				}
				finally
				{
					foreach (var quotationSmartRepeater in quotationSmartRepeaters)
					{
						quotationSmartRepeater.ResumeRefresh();
					}
				}
			}
		}

		/// <summary>
		/// Runs the same checks as the drop handler to choose the cursor effect. It also
		/// auto-scrolls near the edges for both payloads. No data is changed and tracking of
		/// references with no group is not toggled here.
		/// </summary>
		private void referenceEditorGroupsGrid_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
			{
				var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

				if (!(bag != null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count != 0)) { e.Effect = DragDropEffects.None; return; }

				var point = referenceEditorGroupsGrid.PointToClient(new Point(e.X, e.Y));

				if (point.Y < 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
				else if (point.Y > referenceEditorGroupsGrid.Height - 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

				var row = referenceEditorGroupsGrid.GetRowFromPoint(point);

				if (row == null) { e.Effect = DragDropEffects.None; return; }

				var targetGroup = row.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>();

				if (targetGroup == null) { e.Effect = DragDropEffects.None; return; }
				if (targetGroup == bag.SourceGroup) { e.Effect = DragDropEffects.None; return; }

				if (bag.SourceIsAllReferences)
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if (bag.SourceIsReferencesWithNoGroup)
				{
					e.Effect = DragDropEffects.Move;
				}
				else if (bag.SourceGroup != null)
				{
					e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}
			}
			else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
			{
				var knowledgeItems = e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) as NotificationCollection<KnowledgeItem>;

				if (!(knowledgeItems != null && knowledgeItems.Count != 0 && knowledgeItems[0].Project == Project)) { e.Effect = DragDropEffects.None; return; }

				var point = referenceEditorGroupsGrid.PointToClient(new Point(e.X, e.Y));

				if (point.Y < 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
				else if (point.Y > referenceEditorGroupsGrid.Height - 20) referenceEditorGroupsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

				var row = referenceEditorGroupsGrid.GetRowFromPoint(point);

				if (row == null) { e.Effect = DragDropEffects.None; return; }

				var targetGroup = row.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>();

				if (targetGroup == null) { e.Effect = DragDropEffects.None; return; }

				// Knowledge items can only be copied into a group, never moved.
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Opens the group form for the row under the pointer. Double-clicks elsewhere, while
		/// events are suspended, or on another tab do nothing.
		/// </summary>
		private void referenceEditorGroupsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Groups) return;

			if (!(referenceEditorGroupsGrid.GetListObjectFromPoint(e.Location) is ReferenceEditorGroupDisplayItem group)) return;

			try
			{
				Cursor = Cursors.WaitCursor;

				ProjectShell.ShowGroupForm(group.Group);
			}
			finally { Cursor = Cursors.Default; }
		}

		private void referenceEditorGroupsTopGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Groups) return;

			// This grid only has two rows: AllReferences and ReferenceWithNoGroup.
			// AllReferences row: Only select it if it is the only selected row
			// ReferenceWithNoGroup row: Only select it if it is the only selected row

			if (referenceEditorGroupsTopGrid.Selected.Rows.Count == 1)
			{
				// Per the comment above, visible row 0 means all references and clears the
				// filters. Row 1 means references with no group. With both rows selected, the
				// filters stay unchanged.
				if (referenceEditorGroupsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
				{
					// AllReferences row
					_referenceEditorFilterSet.Filters.Clear();
				}
				else if (referenceEditorGroupsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
				{
					// ReferenceWithNoGroup
					_referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { new ReferenceFilter(ReferenceFilterType.ReferencesWithNoGroup) });
				}
			}
		}

		/// <summary>
		/// Dropping references on the no-group row removes every group from each of them, after the
		/// user confirms. The all-references row at visible index 0 and bags from the no-group list
		/// are refused.
		/// </summary>
		private void referenceEditorGroupsTopGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (!(e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))) { e.Effect = DragDropEffects.None; return; }

			var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

			if (!(bag != null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count != 0)) { e.Effect = DragDropEffects.None; return; }

			var point = referenceEditorGroupsTopGrid.PointToClient(new Point(e.X, e.Y));
			var row = referenceEditorGroupsTopGrid.GetRowFromPoint(point);

			// We don't need the source item here because only two items exist here: AllReferences and ReferencesWithNoGroup
			if (!(row is object && row.VisibleIndex != 0) || bag.SourceIsReferencesWithNoGroup) { e.Effect = DragDropEffects.None; return; }

			if (!bag.References.Any()) { e.Effect = DragDropEffects.None; return; }

			e.Effect = DragDropEffects.Move;

			// The second button, Cancel, is the default, so pressing Enter does not strip the
			// groups.
			if (MessageBox.Show(this, Strings.DragOnNoGroupsNode, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
			{
				e.Effect = DragDropEffects.None; return;
			}

			// As in the groups-grid drop, prior states are captured so finally restores only what
			// this handler changed.
			var refreshReferenceEditorNavigationGrid = referenceEditorNavigationGrid.IsUpdating;
			var alleventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
			var previewEventsSuspended = PreviewControl.EventsSuspended;

			try
			{
				if (!refreshReferenceEditorNavigationGrid)
				{
					referenceEditorNavigationGrid.BeginUpdate();
				}

				referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

				if (!previewEventsSuspended)
				{
					PreviewControl.EventsSuspended = true;
				}

				// Groups.Clear empties every group of each dragged reference, not just the group
				// they were dragged from.
				foreach (var reference in bag.References) reference.Groups.Clear();
			}
			finally
			{
				referenceEditorNavigationGrid.EventManager.AllEventsEnabled = alleventsEnabled;

				if (!refreshReferenceEditorNavigationGrid)
				{
					referenceEditorNavigationGrid.EndUpdate();
				}

				if (!previewEventsSuspended)
				{
					PreviewControl.EventsSuspended = false;
				}

				if (!previewEventsSuspended)
				{
					RefreshPreview(false, true);
				}
			}
		}

		/// <summary>
		/// Mirrors the checks of the drop handler above to set the cursor effect, without the
		/// prompt and without auto-scrolling.
		/// </summary>
		private void referenceEditorGroupsTopGrid_DragOver(object sender, DragEventArgs e)
		{
			if (!(e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))) { e.Effect = DragDropEffects.None; return; }

			var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

			if (!(bag != null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count != 0)) { e.Effect = DragDropEffects.None; return; }

			var point = referenceEditorGroupsTopGrid.PointToClient(new Point(e.X, e.Y));
			var row = referenceEditorGroupsTopGrid.GetRowFromPoint(point);

			if (!(row is object && row.VisibleIndex != 0) || bag.SourceIsReferencesWithNoGroup) { e.Effect = DragDropEffects.None; return; }

			if (!bag.References.Any()) { e.Effect = DragDropEffects.None; return; }

			e.Effect = DragDropEffects.Move;
		}

		private void referenceEditorImportGroupsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// Same pattern as the groups grid: guarded by its own removal flag and by the
			// import-groups tab. No selection clears the filters; one import group replaces them.
			if (_removingImportGroupRange) return;
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.ImportGroups) return;

			var importGroup = GetSelectedReferenceEditorImportGroup();

			if (importGroup == null)
			{
				_referenceEditorFilterSet.Filters.Clear();
			}
			else
			{
				_referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { new ReferenceFilter(importGroup) });
			}
		}

		private void referenceEditorImportGroupsGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			// As with groups, row deletion through this grid is always cancelled silently.
			e.DisplayPromptMsg = false;
			e.Cancel = true;
		}

		private void referenceEditorImportGroupsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Rows without an import-group display item or import group keep their tooltip. File
			// imports show their notes, or a no-information text when the notes are empty.
			if (!(e.Row.ListObject is ReferenceEditorImportGroupDisplayItem item)) return;
			if (item.ImportGroup == null) return;

			switch (item.ImportGroup.ImportGroupType)
			{
				case ImportGroupType.FileImport:
					e.Row.ToolTipText = string.IsNullOrEmpty(item.ImportGroup.Notes) ? Strings.ImportGroup_NoInformationAvailable : StringUtility.FormatString(Strings.ImportGroup_FileImport_Information, item.ImportGroup.Notes);
					break;
				case ImportGroupType.OnlineSearch:
					e.Row.ToolTipText = Strings.ImportGroup_OnlineSearch_ToolTipText;
					break;
				default:
					e.Row.ToolTipText = Strings.ImportGroup_NoInformationAvailable;
					break;
			}
		}

		private void referenceEditorImportGroupsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Delegates to EditItem for this grid in the default mode, whatever lies under the
			// pointer and even while events are suspended.
			EditItem(referenceEditorImportGroupsGrid, EditMode.Default);
		}

		private void referenceEditorImportGroupsTopGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.ImportGroups) return;

			// Any single selected row here clears the filters. The rows of this grid are not told
			// apart.
			if (referenceEditorImportGroupsTopGrid.Selected.Rows.Count == 1)
			{
				_referenceEditorFilterSet.Filters.Clear();
			}
		}

		private void referenceEditorKeywordsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// Same pattern as the groups grid, using the keyword removal flag and the keywords
			// tab.
			if (_removingKeywordRange) return;
			if (EventsSuspended) return;
			if (ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Keywords) return;

			var keyword = GetSelectedReferenceEditorKeyword();

			if (keyword == null)
			{
				_referenceEditorFilterSet.Filters.Clear();
			}
			else
			{
				_referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { new ReferenceFilter(keyword) });
			}
		}

		private void referenceEditorKeywordsGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			// Keyword rows cannot be deleted through the grid. The deletion is cancelled without
			// the grid's prompt.
			e.DisplayPromptMsg = false;
			e.Cancel = true;
		}

		#endregion
	}
}
