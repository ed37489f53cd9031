/*
 * Keeps the main form's knowledge organizer in step with its filter set and drives the category
 * go-to editor. When the filter collection changes, the handler reads the first filter's type,
 * whether it is inverted, and the active filter tab. It mirrors that filter into the side-pane
 * controls (the categories tree and editor, the keyword grids, the group grids) while
 * EventsSuspended is set. It then chooses which collection feeds the display collection and
 * refreshes the filter bar, the first grid row and the heading. The go-to handlers create the
 * category drop-down, react to its closing, to Escape, and to typed text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using Telemetry = ZenlaNia.ApplicationInsights.Telemetry;
using ZenlaNia.Citavi.Properties;
namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region KnowledgeOrganizer

		#region knowledgeOrganizerFilters

		/// <summary>
		/// Each branch below needs a non-empty, non-inverted first filter whose type matches the
		/// active tab; any other state, such as a Category filter while the Keywords tab is active,
		/// falls to the final else branch.
		/// </summary>
		private void knowledgeOrganizerFilters_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItemFilter> e)
		{
			// Returns at once while the form is being torn down, so no control on it is touched.
			if (this.IsDisposed || this.Disposing) return;

			Telemetry.TrackTrace("KnowledgeOrganizerFilters have changed", SeverityLevel.Verbose,
				("Description", "MainForm._knowledgeOrganizerFilterSet now contains"),
				("_knowledgeOrganizerFilterSet", this._knowledgeOrganizerFilterSet));

			// If only the description of a filter has changed, just refresh the heading.
			if (e.ChangeType == CollectionChangeType.Renamed &&
				e.FirstRecordTriggerProperty == KnowledgeItemFilterPropertyDescriptor.Description)
			{
				// A description change alters only the heading text, so the selection and the
				// display source are left as they are.
				this.RefreshKnowledgeOrganizerHeadingLabelText();
				return;
			}

			#region Update UI for Optimization Filters (KnowledgeItemsWithNoCategory, KnowledgeItemsWithNoKeyword, KnowledgeItemsWithNoGroup)

			// Before we update any UI, resume tracking.
			this.Project.ResumeTrackingOfKnowledgeItemsWithNoCategory();
			this.Project.ResumeTrackingOfKnowledgeItemsWithNoKeyword();
			this.Project.ResumeTrackingOfKnowledgeItemsWithNoGroup();

			// Stays null until a branch assigns it; the comparison near the end of the method uses
			// whatever value it holds then.
			NotificationCollection<KnowledgeItem> displayCollection = null;

			// If the active filter tab is for categories, set the KnowledgeItemsWithNoCategoryFiltered AutoSort.
			if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
			{
				#region Update UI

				// The previous EventsSuspended value is saved and restored in finally rather than
				// reset to false, so a call made while an outer caller has events suspended keeps
				// them suspended afterwards.
				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// Clears the editor's category selection so only the top tree node stays
					// selected for this view.
					if (this.knowledgeOrganizerCategoriesEditor.SelectedCategories.Any())
					{
						this.knowledgeOrganizerCategoriesEditor.SelectedCategories.Clear();
					}

					var node = this.knowledgeOrganizerCategoriesTopTree.Nodes["NoCategory"];

					// The || short-circuits, so SelectedNodes[0] is read only when exactly one
					// node is selected and the active node is the target; the node is reselected
					// only when that single selection is not already in place.
					if ((!(this.knowledgeOrganizerCategoriesTopTree.ActiveNode == node && this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Count == 1) ||
						this.knowledgeOrganizerCategoriesTopTree.SelectedNodes[0] != node))
					{
						this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Clear();
						this.knowledgeOrganizerCategoriesTopTree.ActiveNode = node;
						this.knowledgeOrganizerCategoriesTopTree.ActiveNode.Selected = true;
					}

					// AutoSort is switched on only when it is off, and the change is wrapped in
					// SuspendNotification/ResumeNotification so it is made inside one suspended
					// span.
					if (!this.Project.KnowledgeItemsWithNoCategoryFiltered.AutoSort)
					{
						this.Project.KnowledgeItemsWithNoCategoryFiltered.SuspendNotification();
						this.Project.KnowledgeItemsWithNoCategoryFiltered.AutoSort = true;
						this.Project.KnowledgeItemsWithNoCategoryFiltered.ResumeNotification(false, false);
					}

					displayCollection = this.Project.AllKnowledgeItemsFiltered;
				}
				catch (ArgumentException ex)
				{
					// The ArgumentException is recorded as a warning and not rethrown, so the
					// handler goes on to update the display, the filter bar and the heading.
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unspecified);
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
				#endregion
			}
			// If the active filter tab is for keywords, set the KnowledgeItemsWithNoKeywordFiltered AutoSort.
			else if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords)
			{
				#region Update UI

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// The lower keywords grid loses its active row and selection so that only the
					// top grid shows a selection.
					if (this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Count != 0 ||
						this.knowledgeOrganizerKeywordsGrid.ActiveRow != null)
					{
						this.knowledgeOrganizerKeywordsGrid.ActiveRow = null;
						this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Clear();
					}

					// This branch selects the second row of the top grid, while the fallback
					// branch further down selects its first row.
					var row = this.knowledgeOrganizerKeywordsTopGrid.Rows[1];

					if ((!(this.knowledgeOrganizerKeywordsTopGrid.ActiveRow == row && this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Count == 1) ||
						this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows[0] != row))
					{
						this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerKeywordsTopGrid.ActiveRow = row;
						this.knowledgeOrganizerKeywordsTopGrid.ActiveRow.Selected = true;
					}

					// Turns on AutoSort for the no-keyword list only when it is off, with
					// notifications suspended around the change.
					if (!this.Project.KnowledgeItemsWithNoKeywordFiltered.AutoSort)
					{
						this.Project.KnowledgeItemsWithNoKeywordFiltered.SuspendNotification();
						this.Project.KnowledgeItemsWithNoKeywordFiltered.AutoSort = true;
						this.Project.KnowledgeItemsWithNoKeywordFiltered.ResumeNotification(false, false);
					}

					displayCollection = this.Project.AllKnowledgeItemsFiltered;
				}
				catch (ArgumentException ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unspecified);
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}

				#endregion
			}
			// If the active filter tab is for groups, set the KnowledgeItemsWithNoGroupFiltered AutoSort.
			else if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups)
			{
				#region Update UI

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// Clears the active row and selection of the lower groups grid before the top
					// grid's row is selected.
					if (this.knowledgeOrganizerGroupsGrid.Selected.Rows.Count != 0 ||
						this.knowledgeOrganizerGroupsGrid.ActiveRow != null)
					{
						this.knowledgeOrganizerGroupsGrid.ActiveRow = null;
						this.knowledgeOrganizerGroupsGrid.Selected.Rows.Clear();
					}

					// As with keywords, the second row of the groups top grid is selected for this
					// filter and the first row in the fallback branch.
					var row = this.knowledgeOrganizerGroupsTopGrid.Rows[1];

					if ((!(this.knowledgeOrganizerGroupsTopGrid.ActiveRow == row && this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Count == 1) ||
						this.knowledgeOrganizerGroupsTopGrid.Selected.Rows[0] != row))
					{
						this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerGroupsTopGrid.ActiveRow = row;
						this.knowledgeOrganizerGroupsTopGrid.ActiveRow.Selected = true;
					}

					if (!this.Project.KnowledgeItemsWithNoGroupFiltered.AutoSort)
					{
						this.Project.KnowledgeItemsWithNoGroupFiltered.SuspendNotification();
						this.Project.KnowledgeItemsWithNoGroupFiltered.AutoSort = true;
						this.Project.KnowledgeItemsWithNoGroupFiltered.ResumeNotification(false, false);
					}

					displayCollection = this.Project.AllKnowledgeItemsFiltered;
				}
				catch (ArgumentException ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unspecified);
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
				#endregion
			}
			#endregion

			#region Update UI for Categories, Keywords, Groups
			else if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
			{
				#region Update UI

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// A category filter moves the selection out of the top tree: its selected
					// nodes and active node are cleared first.
					if (this.knowledgeOrganizerCategoriesTopTree.ActiveNode != null ||
						this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Count != 0)
					{
						this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Clear();
						this.knowledgeOrganizerCategoriesTopTree.ActiveNode = null;
					}

					// The editor's selection is replaced only when it is not already exactly the
					// filter's category, so an unchanged selection is left alone.
					if ((this.knowledgeOrganizerCategoriesEditor.SelectedCategories.Count != 1 ||
						this.knowledgeOrganizerCategoriesEditor.SelectedCategories[0] != this._knowledgeOrganizerFilterSet.Filters[0].Category))
					{
						this.knowledgeOrganizerCategoriesEditor.SelectedCategories.ReplaceBy(new List<Category>() { this._knowledgeOrganizerFilterSet.Filters[0].Category });
					}
					#endregion
					// The display is fed from the filtered category's own knowledge items.
					displayCollection = this._knowledgeOrganizerFilterSet.Filters[0].Category.KnowledgeItems;
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
			}
			else if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords)
			{
				#region Update UI

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// The top keywords grid loses its selection so that the keyword's own row in
					// the lower grid can be the only one selected.
					if (this.knowledgeOrganizerKeywordsTopGrid.ActiveRow != null ||
						this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Count != 0)
					{
						this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerKeywordsTopGrid.ActiveRow = null;
					}

					// FirstOrDefault yields null when no row in the keywords grid has the filter's
					// keyword as its source item.
					var row = this.knowledgeOrganizerKeywordsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Keyword, KnowledgeOrganizerKeywordDisplayItem>() == this._knowledgeOrganizerFilterSet.Filters[0].Keyword);

					if (row == null)
					{
						// EventsSuspended is restored before the filters are cleared, so any
						// handler the clearing triggers, including this one reached with an empty
						// filter set, runs with the caller's event state; the finally block then
						// restores the same value again.
						this.EventsSuspended = prevEventsSuspended;
						this._knowledgeOrganizerFilterSet.Filters.Clear();
						return;
					}
					else if ((this.knowledgeOrganizerKeywordsGrid.ActiveRow != row ||
						this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Count != 1) ||
						(this.knowledgeOrganizerKeywordsGrid.Selected.Rows[0] != row))
					{
						this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerKeywordsGrid.ActiveRow = row;
						this.knowledgeOrganizerKeywordsGrid.ActiveRow.Selected = true;
					}

					// The display is fed from the keyword's own knowledge items.
					displayCollection = this._knowledgeOrganizerFilterSet.Filters[0].Keyword.KnowledgeItems;
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
			}
			else if (this._knowledgeOrganizerFilterSet.Filters.Any() &&
				this._knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group &&
				this._knowledgeOrganizerFilterSet.Filters[0].Invert == false &&
				this.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups)
			{
				#region Update UI

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					if (this.knowledgeOrganizerGroupsTopGrid.ActiveRow != null ||
						this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Count != 0)
					{
						this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerGroupsTopGrid.ActiveRow = null;
					}

					// Finds the grid row whose source item is the filtered group; the result is
					// null when the group has no row.
					var row = this.knowledgeOrganizerGroupsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Group, KnowledgeOrganizerGroupDisplayItem>() == this._knowledgeOrganizerFilterSet.Filters[0].Group);

					if (row == null)
					{
						// Restores the event state before clearing the filters, as in the keyword
						// branch, and then leaves the handler without touching the display.
						this.EventsSuspended = prevEventsSuspended;
						this._knowledgeOrganizerFilterSet.Filters.Clear();
						return;
					}
					else if ((this.knowledgeOrganizerGroupsGrid.ActiveRow != row ||
						this.knowledgeOrganizerGroupsGrid.Selected.Rows.Count != 1) ||
						(this.knowledgeOrganizerGroupsGrid.Selected.Rows[0] != row))
					{
						this.knowledgeOrganizerGroupsGrid.Selected.Rows.Clear();
						this.knowledgeOrganizerGroupsGrid.ActiveRow = row;
						this.knowledgeOrganizerGroupsGrid.ActiveRow.Selected = true;
					}

					// This branch feeds the display from the project's full filtered list and not
					// from the group itself.
					displayCollection = this.Project.AllKnowledgeItemsFiltered;
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
				#endregion
			}
			#endregion
			else
			{
				#region Update UI

				// Handles an empty filter set, an inverted first filter, or a filter that does not
				// match the active tab: the display gets the full filtered list, and the active
				// tab's "All" entry is selected.
				displayCollection = this.Project.AllKnowledgeItemsFiltered;

				var prevEventsSuspended = EventsSuspended;

				try
				{
					EventsSuspended = true;

					// There is no default case, so any tab other than these three changes only the
					// display source.
					switch (this.ActiveKnowledgeOrganizerFilterTab)
					{
						case KnowledgeOrganizerFilterTab.Categories:
							if (this.knowledgeOrganizerCategoriesEditor.SelectedCategories.Any())
							{
								this.knowledgeOrganizerCategoriesEditor.SelectedCategories.Clear();
							}

							// Selects the tree node keyed "All", first clearing any categories
							// chosen in the editor.
							var tn = this.knowledgeOrganizerCategoriesTopTree.Nodes["All"];

							if (!(this.knowledgeOrganizerCategoriesTopTree.ActiveNode == tn && this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Count == 1) ||
								this.knowledgeOrganizerCategoriesTopTree.SelectedNodes[0] != tn)
							{
								this.knowledgeOrganizerCategoriesTopTree.SelectedNodes.Clear();
								this.knowledgeOrganizerCategoriesTopTree.ActiveNode = tn;
								this.knowledgeOrganizerCategoriesTopTree.ActiveNode.Selected = true;
							}
							break;
						case KnowledgeOrganizerFilterTab.Keywords:
							if (this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Count != 0 ||
								this.knowledgeOrganizerKeywordsGrid.ActiveRow != null)
							{
								this.knowledgeOrganizerKeywordsGrid.ActiveRow = null;
								this.knowledgeOrganizerKeywordsGrid.Selected.Rows.Clear();
							}

							// The first row of the top keywords grid is the one selected when no
							// keyword filter applies.
							var tr = this.knowledgeOrganizerKeywordsTopGrid.Rows[0];

							if (!(this.knowledgeOrganizerKeywordsTopGrid.ActiveRow == tr && this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Count == 1) ||
								this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows[0] != tr)
							{
								this.knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Clear();
								this.knowledgeOrganizerKeywordsTopGrid.ActiveRow = tr;
								this.knowledgeOrganizerKeywordsTopGrid.ActiveRow.Selected = true;
							}
							break;
						case KnowledgeOrganizerFilterTab.Groups:
							if (this.knowledgeOrganizerGroupsGrid.Selected.Rows.Count != 0 ||
								this.knowledgeOrganizerGroupsGrid.ActiveRow != null)
							{
								this.knowledgeOrganizerGroupsGrid.ActiveRow = null;
								this.knowledgeOrganizerGroupsGrid.Selected.Rows.Clear();
							}

							// Likewise, the first row of the top groups grid is selected when no
							// group filter applies.
							var gr = this.knowledgeOrganizerGroupsTopGrid.Rows[0];

							if (!(this.knowledgeOrganizerGroupsTopGrid.ActiveRow == gr && this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Count == 1) ||
								this.knowledgeOrganizerGroupsTopGrid.Selected.Rows[0] != gr)
							{
								this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Clear();
								this.knowledgeOrganizerGroupsTopGrid.ActiveRow = gr;
								this.knowledgeOrganizerGroupsTopGrid.ActiveRow.Selected = true;
							}
							break;
					}
				}
				finally
				{
					EventsSuspended = prevEventsSuspended;
				}
				#endregion
			}

			// When the chosen source is already in use, only the filter is reapplied; otherwise
			// the new source is assigned.
			if (displayCollection == this._knowledgeOrganizerDisplayCollection.SourceCollection)
				this._knowledgeOrganizerDisplayCollection.RefreshFilter();
			else
				this._knowledgeOrganizerDisplayCollection.SourceCollection = displayCollection;

			this.UpdateKnowledgeOrganizerFilterBar(false);

			// Activates and selects the first visible row, and only when the grid shows at least
			// one row, since GetRowAtVisibleIndex(0) needs one.
			if (this.knowledgeOrganizerGrid.Rows.VisibleRowCount != 0)
			{
				this.knowledgeOrganizerGrid.ActiveRow = this.knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(0);
				this.knowledgeOrganizerGrid.ActiveRow.Selected = true;
			}

			// The heading is refreshed last, after the source and the selection are final.
			this.RefreshKnowledgeOrganizerHeadingLabelText();

			#endregion
		}

		#endregion

		#region knowledgeOrganizerCategoriesGoToEditor Events

		/// <summary>
		/// Acts only when the drop-down closes with OK and its form is a GoToDropDownForm with a
		/// non-null SelectedCategory; focus moves to the categories editor, whose selection is then
		/// replaced by that one category.
		/// </summary>
		private void knowledgeOrganizerCategoriesGoToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				knowledgeOrganizerCategoriesEditor.Focus();

				if (e.DropDownCustomForm is GoToDropDownForm dropDown &&
					dropDown.SelectedCategory is { } category)
				{

					try
					{
						// A wait cursor is shown while the selection is replaced; finally sets it
						// back to Default whether or not ReplaceBy throws.
						this.Cursor = Cursors.WaitCursor;
						knowledgeOrganizerCategoriesEditor.SelectedCategories.ReplaceBy(new List<Category>() { category });
					}
					finally
					{
						this.Cursor = Cursors.Default;
					}
				}
			}
		}
		/// <summary>
		/// Each opening of the drop-down creates a new GoToDropDownForm set to look up categories.
		/// </summary>
		private void knowledgeOrganizerCategoriesGoToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e) =>
			e.DropDownCustomForm = new GoToDropDownForm(this) { GoToType = GoToType.Category };

		/// <summary>
		/// Acts only when the editor's text is empty. Escape is marked handled: with the left pane
		/// collapsed, the navigation flyout is closed and focus goes to the knowledge organizer
		/// grid; otherwise focus goes to the categories editor. Other keys are left unhandled.
		/// </summary>
		private void knowledgeOrganizerCategoriesGoToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (!string.IsNullOrEmpty(knowledgeOrganizerCategoriesGoToEditor.Text)) return;
			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					if (IsLeftPaneCollapsed)
					{
						mainExplorerBar.CloseNavigationPaneFlyout();
						knowledgeOrganizerGrid.Focus();
					}
					else
						knowledgeOrganizerCategoriesEditor.Focus();
					return;
			}
		}

		/// <summary>
		/// Emptied text closes the drop-down. Non-empty text opens it only when
		/// ShouldDropDownAsFilterEditor is true; otherwise its open state is left unchanged.
		/// </summary>
		private void knowledgeOrganizerCategoriesGoToEditor_UserInputChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.knowledgeOrganizerCategoriesGoToEditor.Text)) this.knowledgeOrganizerCategoriesGoToEditor.DroppedDown = false;
			else if (this.knowledgeOrganizerCategoriesGoToEditor.ShouldDropDownAsFilterEditor) this.knowledgeOrganizerCategoriesGoToEditor.DroppedDown = true;
		}

		#endregion

		#endregion
	}
}
