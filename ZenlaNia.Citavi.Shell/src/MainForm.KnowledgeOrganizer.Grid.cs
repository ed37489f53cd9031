/*
 * Handles mouse and drag-and-drop events for the knowledge organizer's item grid and its two
 * keyword grids. Drags carry a KnowledgeOrganizerDragDropBag, and every handler first checks that
 * the bag belongs to the open project and holds selected rows. Inside the item grid, items can
 * only be reordered within the single category or keyword that the active filter tab shows.
 * DragEnter creates a one-pixel line panel, DragOver positions it over the gap where the items
 * would land, and DragDrop and DragLeave hide it. Hover and selection toggle an open-in-window
 * icon through `_mouseOverRow`, and the preview is refreshed after selection or data changes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
namespace ZenlaNia.Citavi.Shell
{
	partial class MainForm
	{
		#region Methods

		#region Event

		/// <summary>
		/// Only sets the drag effect for the keywords grid. Dragging from "all items except
		/// subheadings" copies, and dragging from "items with no keyword" moves. Dragging from a
		/// keyword moves, or copies when KeyState bit 8 (the Ctrl key) is set. A drop onto the
		/// source keyword itself is refused.
		/// </summary>
		private void knowledgeOrganizerKeywordsGrid_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			// The ordinal key comparison rejects bags from a different project. An empty selection
			// is rejected too, so later code can assume at least one row.
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0) goto drop_not_allowed;
			var p = knowledgeOrganizerKeywordsGrid.PointToClient(new Point(e.X, e.Y));
			// Scrolls one line when the pointer is within 20 pixels of the top or bottom edge, so
			// keywords outside the view can be reached during a drag.
			if (p.Y < 20) knowledgeOrganizerKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
			else if (p.Y > knowledgeOrganizerKeywordsGrid.Height - 20) knowledgeOrganizerKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
			var row = knowledgeOrganizerKeywordsGrid.GetRowFromPoint(p);
			if (row == null) goto drop_not_allowed;
			var targetKeyword = row.GetSourceItem<Keyword, KnowledgeOrganizerKeywordDisplayItem>();
			if (targetKeyword == null || targetKeyword == bag.SourceKeyword) goto drop_not_allowed;
			else if (bag.SourceIsAllKnowledgeItemsExceptSubheadings) e.Effect = DragDropEffects.Copy;
			else if (bag.SourceIsKnowledgeItemsWithNoKeyword) e.Effect = DragDropEffects.Move;
			else if (bag.SourceKeyword != null) e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
			else goto drop_not_allowed;
			return;
			// Shared exit for every rejected case; the success paths return before reaching it.
			drop_not_allowed: e.Effect = DragDropEffects.None;
		}

		private void knowledgeOrganizerKeywordsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// `GetListObjectFromPoint` returns null over headers or empty space, and the cast
			// yields null for anything else, so both cases do nothing.
			var keyword = knowledgeOrganizerKeywordsGrid.GetListObjectFromPoint(e.Location) as KnowledgeOrganizerKeywordDisplayItem;
			if (keyword == null) return;
			ProjectShell.ShowKeywordForm(keyword.Keyword);
		}

		private void knowledgeOrganizerKeywordsTopGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// Ignored while events are suspended or when another filter tab is active, so
			// programmatic selection changes don't rewrite the filter set.
			if (EventsSuspended || ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Keywords) return;
			// Acts only on a single selection. Visible row 0 clears all filters, and visible row 1
			// replaces them with the single "no keyword" filter. A selection of other rows leaves
			// the filters unchanged.
			if (knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Count == 1)
			{
				if (knowledgeOrganizerKeywordsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
					_knowledgeOrganizerFilterSet.Filters.Clear();
				else if (knowledgeOrganizerKeywordsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
					_knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(KnowledgeItemFilterType.KnowledgeItemsWithNoKeyword) });
			}
		}

		/// <summary>
		/// Dropping items on the top keyword grid removes every keyword from the dragged items
		/// after the user confirms. Subheadings are skipped. Visible row 0 and drags whose source
		/// is already "no keyword" are refused.
		/// </summary>
		private void knowledgeOrganizerKeywordsTopGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0) goto drop_not_allowed;
			var p = knowledgeOrganizerKeywordsTopGrid.PointToClient(new Point(e.X, e.Y));
			var row = knowledgeOrganizerKeywordsTopGrid.GetRowFromPoint(p);
			if (row == null || row.VisibleIndex == 0 || bag.SourceIsKnowledgeItemsWithNoKeyword) goto drop_not_allowed;
			// Subheadings are filtered out first. If only subheadings were dragged, nothing
			// remains and the drop is refused.
			var knowledgeItems = bag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
			if (knowledgeItems.Any() == false) goto drop_not_allowed;
			// The effect is set before the dialog. If the user does not confirm with OK, the
			// shared exit resets it to None.
			e.Effect = DragDropEffects.Move;
			if (MessageBox.Show(this, Strings.DragOnNoKeywordsNode, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK) goto drop_not_allowed;
			// Captures the grid's update state, its event switch and the preview's suspension so
			// the finally block restores only what this method changed. The preview is left alone
			// when it is not showing knowledge items or is already suspended.
			var isUpdating = knowledgeOrganizerGrid.IsUpdating;
			var eventManagerAllEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
			var hasPreviewEventsSuspended = PreviewControl.ActivePreviewType != ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.KnowledgeItems || PreviewControl.EventsSuspended;
			try
			{
				// Batching the updates and silencing grid and preview events avoids a redraw and
				// event storm for each item whose keywords are cleared.
				if (!isUpdating) knowledgeOrganizerGrid.BeginUpdate();
				knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
				if (!hasPreviewEventsSuspended) PreviewControl.EventsSuspended = true;
				foreach (var knowledgeItem in knowledgeItems)
					knowledgeItem.Keywords.Clear();
			}
			finally
			{
				knowledgeOrganizerGrid.EventManager.AllEventsEnabled = eventManagerAllEventsEnabled;
				if (!isUpdating) knowledgeOrganizerGrid.EndUpdate();
				if (!hasPreviewEventsSuspended) PreviewControl.EventsSuspended = false;
				// The preview is refreshed once, after all items are changed, and only if this
				// method suspended it.
				if (!hasPreviewEventsSuspended) RefreshPreview(false, true);
			}
			return;
			drop_not_allowed: e.Effect = DragDropEffects.None;
		}

		private void knowledgeOrganizerKeywordsTopGrid_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0) goto drop_not_allowed;
			var p = knowledgeOrganizerKeywordsTopGrid.PointToClient(new Point(e.X, e.Y));
			var row = knowledgeOrganizerKeywordsTopGrid.GetRowFromPoint(p);
			if (row == null || row.VisibleIndex == 0 || bag.SourceIsKnowledgeItemsWithNoKeyword) goto drop_not_allowed;
			var knowledgeItems = bag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
			if (knowledgeItems.Any() == false) goto drop_not_allowed;
			e.Effect = DragDropEffects.Move;
			return;
			drop_not_allowed: e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Keeps the open-in-window icon on each non-subheading row in step with the selection. A
		/// row shows the icon while it is selected or under the mouse.
		/// </summary>
		private void knowledgeOrganizerGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			#region Dispose Guard
			if (IsDisposed || Disposing) return;
			if (Project.IsDisposed) return;
			if (IsDisposed == false || Disposing == false) if (_disposing) return;
			#endregion
			// Only row selection changes in the knowledge organizer workspace count; cell or
			// column selection changes are ignored.
			if (ActiveWorkspace != MainFormWorkspace.KnowledgeOrganizer || e.Type != typeof(UltraGridRow)) return;
			try
			{
				foreach (UltraGridRow row in knowledgeOrganizerGrid.Rows)
				{
					var rowBag = row.ListObject as KnowledgeOrganizerDisplayItem;
					if (rowBag == null || rowBag.KnowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading) continue;
					rowBag.HasOpenInWindowIcon = row == _mouseOverRow || row.Selected;
				}
			}
			catch (Exception ex)
			{
				// A failure while updating icons is recorded as a warning and swallowed, so the
				// preview refresh below still runs.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
			RefreshPreview(false, true);
		}

		private void knowledgeOrganizerDisplayCollection_AfterVisibleRowsChanged(object sender, EventArgs e)
		{
			// Skipped while a range of categories, keywords or groups is being removed. Otherwise
			// the preview is refreshed only when the grid has no visible rows left, so it doesn't
			// keep showing a vanished item.
			if (_removingCategoryRange || _removingKeywordRange || _removingGroupRange) return;
			if (knowledgeOrganizerGrid.Rows.VisibleRowCount == 0) RefreshPreview(false, true);
		}

		private void knowledgeOrganizerGrid_DragDrop(object sender, DragEventArgs e)
		{
			// Hidden first, so the drop line disappears whether or not the drop is accepted.
			if (_knowledgeOrganizerDragDropLine != null) _knowledgeOrganizerDragDropLine.Visible = false;
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			// The first selected row must belong to this grid, which restricts the drop to
			// reordering rows dragged out of the same grid.
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0 || bag.SelectedRows[0].Band.Layout.Grid != knowledgeOrganizerGrid) goto drop_not_allowed;
			switch (ActiveKnowledgeOrganizerFilterTab)
			{
				case KnowledgeOrganizerFilterTab.Categories:
					var sourceCategory = GetSelectedKnowledgeOrganizerCategory();
					// The drop is valid only if the tab's current selection is the bag's source
					// and the filter set is exactly one category filter. That single filter is
					// read again below as the collection to reorder.
					if (sourceCategory == null || sourceCategory != bag.SourceCategory || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Category) goto drop_not_allowed;
					break;
				case KnowledgeOrganizerFilterTab.Keywords:
					var sourceKeywords = GetSelectedKnowledgeOrganizerKeyword();
					if (sourceKeywords == null || sourceKeywords != bag.SourceKeyword || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Keyword) goto drop_not_allowed;
					break;
				default:
					goto drop_not_allowed;
			}
			var p = knowledgeOrganizerGrid.PointToClient(new Point(e.X, e.Y));
			// Determine the target row and whether to drop above or below
			var targetRow = knowledgeOrganizerGrid.GetRowFromPoint(p);
			// Dropping onto one of the dragged rows is meaningless, so it is refused.
			if (targetRow == null || bag.SelectedRows.Contains(targetRow)) goto drop_not_allowed;
			var targetElement = targetRow.GetUIElement();
			if (targetElement == null) goto drop_not_allowed;
			var targetRect = targetElement.ClipRect;
			KnowledgeItem targetKnowledgeItem;
			// The upper half of a row means "insert above" and the lower half means "insert
			// below". For example, with Top 100 and Height 20, Y 108 gives 8 < 10, so above; Y 112
			// gives 12, so below.
			if (p.Y - targetRect.Top < targetRect.Height / 2)
			{
				// Drop above the target row → target is the previous visible row
				if (targetRow.VisibleIndex == 0)
				{
					// Null marks a drop above the first visible row; there is no item to insert
					// after.
					targetKnowledgeItem = null;
				}
				else
				{
					// "Above row N" is turned into "below row N-1", so both halves end with the
					// item the moved range follows.
					targetRow = knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(targetRow.VisibleIndex - 1);
					// Refused when the range would stay where it is. With rows 3–5 selected, a
					// target of row 2 (just before the first) or row 5 (the last) leaves the order
					// unchanged.
					if (targetRow.VisibleIndex == bag.SelectedRows[0].VisibleIndex - 1 || targetRow.VisibleIndex == bag.SelectedRows[bag.SelectedRows.Count - 1].VisibleIndex) goto drop_not_allowed;
					targetKnowledgeItem = targetRow.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>();
				}
			}
			else
			{
				// Drop below the target row
				if (targetRow.VisibleIndex == bag.SelectedRows[0].VisibleIndex - 1 || targetRow.VisibleIndex == bag.SelectedRows[bag.SelectedRows.Count - 1].VisibleIndex) goto drop_not_allowed;
				targetKnowledgeItem = targetRow.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>();
			}
			switch (ActiveKnowledgeOrganizerFilterTab)
			{
				case KnowledgeOrganizerFilterTab.Categories:
					var category = _knowledgeOrganizerFilterSet.Filters[0].Category;
					// Reorders the category's own collection. The grid rows are then looked up by
					// each item's new index, which relies on the grid's list index following that
					// collection's order.
					category.KnowledgeItems.MoveRange(bag.KnowledgeItems, targetKnowledgeItem);
					var allEventsEnabled1 = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
					try
					{
						// Events are off while the selection is rebuilt, so the re-selection does
						// not fire AfterSelectChange once per row. The first moved item becomes
						// the active row.
						knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
						knowledgeOrganizerGrid.Selected.Rows.Clear();
						var i = 0;
						foreach (var knowledgeItem in bag.KnowledgeItems)
						{
							var row = knowledgeOrganizerGrid.Rows.GetRowWithListIndex(category.KnowledgeItems.IndexOf(knowledgeItem));
							if (i == 0) knowledgeOrganizerGrid.ActiveRow = row;
							row.Selected = true;
							i++;
						}
					}
					finally
					{
						knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabled1;
					}
					break;
				case KnowledgeOrganizerFilterTab.Keywords:
					var keyword = _knowledgeOrganizerFilterSet.Filters[0].Keyword;
					// Same as the category branch but on the keyword's collection. This branch
					// also refreshes the preview afterwards.
					keyword.KnowledgeItems.MoveRange(bag.KnowledgeItems, targetKnowledgeItem);
					var allEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
					try
					{
						knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
						knowledgeOrganizerGrid.Selected.Rows.Clear();
						var i = 0;
						foreach (var knowledgeItem in bag.KnowledgeItems)
						{
							var row = knowledgeOrganizerGrid.Rows.GetRowWithListIndex(keyword.KnowledgeItems.IndexOf(knowledgeItem));
							if (i == 0) knowledgeOrganizerGrid.ActiveRow = row;
							row.Selected = true;
							i++;
						}
					}
					finally
					{
						knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabled;
					}
					RefreshPreview(false, true);
					break;
			}
			return;
			drop_not_allowed: e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Applies the same acceptance checks as DragOver and DragDrop. On the first accepted entry
		/// it lazily creates the drop-line panel on the tab page.
		/// </summary>
		private void knowledgeOrganizerGrid_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0 || bag.SelectedRows[0].Band.Layout.Grid != knowledgeOrganizerGrid) goto drop_not_allowed;
			// Can only drag to the current category/keyword
			switch (ActiveKnowledgeOrganizerFilterTab)
			{
				case KnowledgeOrganizerFilterTab.Categories:
					var sourceCategory = GetSelectedKnowledgeOrganizerCategory();
					if (sourceCategory == null || sourceCategory != bag.SourceCategory || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Category) goto drop_not_allowed;
					break;
				case KnowledgeOrganizerFilterTab.Keywords:
					var sourceKeywords = GetSelectedKnowledgeOrganizerKeyword();
					if (sourceKeywords == null || sourceKeywords != bag.SourceKeyword || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Keyword) goto drop_not_allowed;
					break;
				default:
					goto drop_not_allowed;
			}
			if (_knowledgeOrganizerDragDropLine == null)
			{
				_knowledgeOrganizerDragDropLine = new Panel();
				_knowledgeOrganizerDragDropLine.BackColor = Color.Black;
				_knowledgeOrganizerDragDropLine.Location = new Point(0, 0);
				// The panel is black, one pixel high and as wide as the tab page, and starts
				// hidden. DragOver moves, sizes and shows it.
				_knowledgeOrganizerDragDropLine.Size = new Size(mainTabControlKnowledgeOrganizerPage.Width, 1);
				_knowledgeOrganizerDragDropLine.Visible = false;
				mainTabControlKnowledgeOrganizerPage.Controls.Add(_knowledgeOrganizerDragDropLine);
			}
			// Brought to the front on every entry so the line draws above the grid, which is a
			// sibling on the same tab page.
			_knowledgeOrganizerDragDropLine.BringToFront();
			e.Effect = DragDropEffects.Move;
			return;
			drop_not_allowed: e.Effect = DragDropEffects.None;
		}

		private void knowledgeOrganizerGrid_DragLeave(object sender, EventArgs e)
		{
			if (_knowledgeOrganizerDragDropLine != null) _knowledgeOrganizerDragDropLine.Visible = false;
		}

		/// <summary>
		/// Repeats the DragDrop acceptance logic on every move so the effect and the drop line
		/// match what DragDrop will accept. It also auto-scrolls within 20 pixels of the edges.
		/// </summary>
		private void knowledgeOrganizerGrid_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)) == false) goto drop_not_allowed;
			var bag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0 || bag.SelectedRows[0].Band.Layout.Grid != knowledgeOrganizerGrid) goto drop_not_allowed;
			// Can only drag to the current category/keyword
			switch (ActiveKnowledgeOrganizerFilterTab)
			{
				case KnowledgeOrganizerFilterTab.Categories:
					var sourceCategory = GetSelectedKnowledgeOrganizerCategory();
					if (sourceCategory == null || sourceCategory != bag.SourceCategory || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Category) goto drop_not_allowed;
					break;
				case KnowledgeOrganizerFilterTab.Keywords:
					var sourceKeywords = GetSelectedKnowledgeOrganizerKeyword();
					if (sourceKeywords == null || sourceKeywords != bag.SourceKeyword || KnowledgeOrganizerFilterSet.Filters.Count != 1 || KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Keyword) goto drop_not_allowed;
					break;
				default:
					goto drop_not_allowed;
			}
			var p = knowledgeOrganizerGrid.PointToClient(new Point(e.X, e.Y));
			if (p.Y < 20) knowledgeOrganizerGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
			else if (p.Y > knowledgeOrganizerGrid.Height - 20) knowledgeOrganizerGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
			// Determine the target row and whether to drop above or below
			var targetRow = knowledgeOrganizerGrid.GetRowFromPoint(p);
			if (targetRow == null || bag.SelectedRows.Contains(targetRow)) goto drop_not_allowed;
			var targetElement = targetRow.GetUIElement();
			if (targetElement == null) goto drop_not_allowed;
			var targetRect = targetElement.ClipRect;
			Point linePoint;
			if (p.Y - targetRect.Top < targetRect.Height / 2)
			{
				// Drop above the target row → draw line at its top edge
				if (targetRow.VisibleIndex == 0)
				{
					// For the first visible row there is no row above, so the line sits at this
					// row's top edge.
					linePoint = knowledgeOrganizerGrid.PointToScreen(targetRect.Location);
				}
				else
				{
					// Moves to the previous row and draws at its bottom edge. That is the same gap
					// DragDrop uses when it takes row N-1 as the target.
					targetRow = knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(targetRow.VisibleIndex - 1);
					targetElement = targetRow.GetUIElement();
					if (targetElement == null) goto drop_not_allowed;
					targetRect = targetElement.ClipRect;
					linePoint = knowledgeOrganizerGrid.PointToScreen(new Point(targetRect.Location.X, targetRect.Location.Y + targetRect.Height));
					// Same unchanged-position rule as in DragDrop, so the line is never shown for
					// a drop that would be refused.
					if (targetRow.VisibleIndex == bag.SelectedRows[0].VisibleIndex - 1 || targetRow.VisibleIndex == bag.SelectedRows[bag.SelectedRows.Count - 1].VisibleIndex) goto drop_not_allowed;
				}
			}
			else
			{
				// Drop below the target row → draw line at its bottom edge
				if (targetRow.VisibleIndex == bag.SelectedRows[0].VisibleIndex - 1 || targetRow.VisibleIndex == bag.SelectedRows[bag.SelectedRows.Count - 1].VisibleIndex) goto drop_not_allowed;
				linePoint = knowledgeOrganizerGrid.PointToScreen(new Point(targetRect.Location.X, targetRect.Location.Y + targetRect.Height));
			}
			// The row rectangle is in grid coordinates and the panel is a child of the tab page.
			// The point therefore goes through screen coordinates into the tab page's space.
			var pointInTabControlCoordinates = mainTabControlKnowledgeOrganizerPage.PointToClient(linePoint);
			_knowledgeOrganizerDragDropLine.Location = pointInTabControlCoordinates;
			// The width follows the row's clip rectangle, so the line spans the visible row rather
			// than the whole page.
			_knowledgeOrganizerDragDropLine.Width = targetRect.Width;
			_knowledgeOrganizerDragDropLine.Visible = true;
			e.Effect = DragDropEffects.Move;
			return;
			// On any rejection the line is hidden along with setting the effect to None.
			drop_not_allowed:
			if (_knowledgeOrganizerDragDropLine != null) _knowledgeOrganizerDragDropLine.Visible = false;
			e.Effect = DragDropEffects.None;
		}

		private void knowledgeOrganizerGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Replaces the default cell editors of the two icon columns with custom embeddable
			// editors. The column keys must match the display item's property names.
			e.Layout.Bands[0].Columns["HasPdfKnowledgeItemLink"].Editor = new HasPdfKnowledgeItemLinkEmbeddableEditor();
			e.Layout.Bands[0].Columns["HasOpenInWindowIcon"].Editor = new HasOpenInWindowIconEmbeddableEditor();
		}

		private void knowledgeOrganizerGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			var knowledgeItem = e.Row.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>();
			if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
			{
				// Subheading rows get 12 pixels of space above them to separate sections visually.
				e.Row.RowSpacingBefore = 12;
			}
		}
        
		private void knowledgeOrganizerGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var bag = knowledgeOrganizerGrid.GetListObjectFromPoint(e.Location) as KnowledgeOrganizerDisplayItem;
			if (bag == null || bag.KnowledgeItem == null) return;
			try
			{
				Cursor = Cursors.WaitCursor;
				// With Alt held, the item's form opens with this window as owner. Otherwise it
				// opens through a helper built from the row under the pointer.
				if ((ModifierKeys & Keys.Alt) == Keys.Alt)
				{
					ProjectShell.ShowKnowledgeItemFormForExistingItem(this, bag.KnowledgeItem);
				}
				else
				{
					var parent = new UltraGridKnowledgeItemInplaceEditorParentHelper(knowledgeOrganizerGrid.GetRowFromPoint(e.Location));
					ProjectShell.ShowKnowledgeItemFormForExistingItem(parent);
				}
			}
			finally
			{
				// Restored in finally, so the wait cursor is cleared even if opening the form
				// throws.
				Cursor = Cursors.Default;
			}
		}

		private void knowledgeOrganizerGrid_MouseEnterElement(object sender, UIElementEventArgs e)
		{
			// Only whole-row elements matter here. Cell and other child elements also raise this
			// event and are ignored.
			if (e.Element is RowUIElement == false) return;
			var row = e.Element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
			if (row == null) return;
			var displayItem = row.ListObject as KnowledgeOrganizerDisplayItem;
			// Subheadings never get the icon and do not become `_mouseOverRow`.
			if (displayItem == null || displayItem.KnowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading) return;
			_mouseOverRow = row;
			// The row is redrawn only when the flag actually changes, which avoids repaints on
			// every element entry.
			if (!displayItem.HasOpenInWindowIcon)
			{
				displayItem.HasOpenInWindowIcon = true;
				row.Refresh(RefreshRow.RefreshDisplay);
			}
		}

		private void knowledgeOrganizerGrid_MouseLeaveElement(object sender, UIElementEventArgs e)
		{
			if (e.Element is RowUIElement == false) return;
			var row = e.Element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
			if (row == null) return;
			var displayItem = row.ListObject as KnowledgeOrganizerDisplayItem;
			if (displayItem == null) return;
			_mouseOverRow = null;
			// Leaving a row hides its icon only if the row is not selected, because selected rows
			// keep the icon.
			if (!row.Selected && displayItem.HasOpenInWindowIcon)
			{
				displayItem.HasOpenInWindowIcon = false;
				row.Refresh(RefreshRow.RefreshDisplay);
			}
		}
        #endregion

		#endregion
	}
}
