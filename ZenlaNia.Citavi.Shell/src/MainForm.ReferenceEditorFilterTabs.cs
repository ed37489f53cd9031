/*
 * Prepares the reference editor's four filter tabs: categories, keywords, groups and import
 * groups. It applies the form's color scheme, fills each tab's top control with count rows, and
 * binds display collections over the project's groups, import groups and keywords after turning
 * their auto-sort on. With show set, the first filter in _referenceEditorFilterSet picks the tab
 * and the selection to restore. Without a matching filter, the tab saved in settings gets its
 * "All" entry selected, and then the tabs are shown. With show cleared, it only turns on
 * observation of the project's reference lists.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell;

/// <summary>
/// The application's main form. <br/>
/// Contains all controls in which a user can perform tasks in a project.
/// </summary>
public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
{
	#region Methods

	#region Private

	#region Reference Editor

	#region Filter Tabs

	/// <summary>
	/// The default show = true restores selection and displays the tabs. With show false, the
	/// controls are still colored and bound, but only the reference observers are switched on.
	/// </summary>
	private void InitializeReferenceEditorFilterTabs(bool show = true)
	{
		// A preview full-screen form returns here before anything is touched, so the initialized
		// flag keeps whatever value it had.
		if (IsPreviewFullScreenForm) return;

		// The flag is set before the rest of the work. It stays true even when a branch below
		// returns early after clearing the filters.
		_referenceEditorFilterTabsInitialized = true;

		// Every panel, top control and main list gets the scheme's Light background. The
		// categories top tree instead uses Dark for its selected node, so the selection stays
		// visible against the light panel.
		referenceEditorCategoriesPanel.BackColor = ColorScheme.Light;
		referenceEditorCategoriesTopTree.Appearance.BackColor = ColorScheme.Light;
		referenceEditorCategoriesTopTree.Override.SelectedNodeAppearance.BackColor = ColorScheme.Dark;
		referenceEditorCategoriesEditor.ChangeColorScheme(ColorScheme);
		referenceEditorCategoriesEditor.BackColor = ColorScheme.Light;

		referenceEditorKeywordsPanel.BackColor = ColorScheme.Light;
		// For the grids, ChangeColorScheme comes first, and then the layout and cell backgrounds
		// are set to Light explicitly. The keyword, group and import group grids repeat this same
		// sequence.
		referenceEditorKeywordsTopGrid.ChangeColorScheme(ColorScheme);
		referenceEditorKeywordsTopGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorKeywordsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;
		referenceEditorKeywordsGrid.ChangeColorScheme(ColorScheme);
		referenceEditorKeywordsGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorKeywordsGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

		referenceEditorGroupsPanel.BackColor = ColorScheme.Light;
		referenceEditorGroupsTopGrid.ChangeColorScheme(ColorScheme);
		referenceEditorGroupsTopGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;
		referenceEditorGroupsGrid.ChangeColorScheme(ColorScheme);
		referenceEditorGroupsGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

		referenceEditorImportGroupsPanel.BackColor = ColorScheme.Light;
		referenceEditorImportGroupsTopGrid.ChangeColorScheme(ColorScheme);
		referenceEditorImportGroupsTopGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorImportGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;
		referenceEditorImportGroupsGrid.ChangeColorScheme(ColorScheme);
		referenceEditorImportGroupsGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
		referenceEditorImportGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

		// The node texts combine the localized label with a count read now. For example, with 120
		// references and 7 without a category, the texts read "({Strings.All}) (120)" and "(...)
		// (7)". Nothing in this method refreshes them later.
		referenceEditorCategoriesTopTree.Nodes["All"].Text = $@"({Strings.All}) ({Project.References.Count})";
		referenceEditorCategoriesTopTree.Nodes["NoCategory"].Text = $@"({Strings.KnowledgeItemsWithNoCategory}) ({Project.ReferencesWithNoCategory.Count})";

		// The category editor is reset first, and observation of it is turned on only after the
		// reset.
		referenceEditorCategoriesEditor.Reset();
		ObserveReferenceEditorCategoryEditor(true);

		// Auto-sort is forced on before the display collection is built over Project.Groups. The
		// switch is wrapped in SuspendNotification and ResumeNotification(false, false), and the
		// same pattern is repeated for import groups, keywords and the no-category and no-keyword
		// lists.
		if (Project.Groups.AutoSort == false)
		{
			Project.Groups.SuspendNotification();
			Project.Groups.AutoSort = true;
			Project.Groups.ResumeNotification(false, false);
		}

		// Row order matters here. Index 0 is the "All" row and index 1 is the "no group" row, and
		// the default branch below selects Rows[0] as "All".
		var top = new List<string>
		{
			$"({Strings.All}) ({Project.References.Count})",
			$"({Strings.KnowledgeItemsWithNoGroup}) ({Project.ReferencesWithNoGroup.Count})"
		};
		referenceEditorGroupsTopGrid.DataSource = top;
		// The display collection gets both the grid and the project's groups, and the binding
		// source then feeds the grid from it.
		referenceEditorGroupsBindingSource.DataSource = new ReferenceEditorGroupDisplayCollection(referenceEditorGroupsGrid, Project.Groups);

		// The import groups top grid has only the "All" row. It is still index 0, which the
		// default branch relies on.
		top = new List<string>
		{
			$"({Strings.All}) ({Project.References.Count})"
		};
		referenceEditorImportGroupsTopGrid.DataSource = top;

		if (Project.ImportGroups.AutoSort == false)
		{
			Project.ImportGroups.SuspendNotification();
			Project.ImportGroups.AutoSort = true;
			Project.ImportGroups.ResumeNotification(false, false);
		}

		referenceEditorImportGroupsBindingSource.DataSource = new ReferenceEditorImportGroupDisplayCollection(referenceEditorImportGroupsGrid, Project.ImportGroups);

		if (Project.Keywords.AutoSort == false)
		{
			Project.Keywords.SuspendNotification();
			Project.Keywords.AutoSort = true;
			Project.Keywords.ResumeNotification(false, false);
		}

		// In the keywords top grid, index 1 is the "no keyword" row. The no-keyword branch below
		// selects Rows[1] directly.
		top = new List<string>
		{
			$"({Strings.All}) ({Project.References.Count})",
			$"({Strings.KnowledgeItemsWithNoKeyword}) ({Project.ReferencesWithNoKeyword.Count})"
		};
		referenceEditorKeywordsTopGrid.DataSource = top;
		// The keyword display collection is built the same way as the groups one.
		var referenceExplorerKeywordDisplayCollection = new ReferenceEditorKeywordDisplayCollection(referenceEditorKeywordsGrid, Project.Keywords);
		referenceEditorKeywordsBindingSource.DataSource = referenceExplorerKeywordDisplayCollection;

		if (show)
		{
			// Only the first filter is checked, and only when it is not inverted. An inverted
			// filter, an empty filter set, or a filter type not listed here falls through to the
			// settings-based default.
			if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ReferencesWithNoCategory &&
				_referenceEditorFilterSet.Filters[0].Invert == false)
			{
				// Selection changes run with EventsSuspended set to true. The previous value is
				// restored in finally, so a caller that had already suspended events keeps them
				// suspended.
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.Categories;

					// Category editor selections are cleared so that only the "NoCategory" node
					// stays selected.
					if (referenceEditorCategoriesEditor.SelectedCategories.Any()) referenceEditorCategoriesEditor.SelectedCategories.Clear();

					var node = referenceEditorCategoriesTopTree.Nodes["NoCategory"];
					// The tree is changed only when the node is not already the single active and
					// selected node. The check covers ActiveNode, the selection count and the
					// selected item.
					if (referenceEditorCategoriesTopTree.ActiveNode != node ||
						referenceEditorCategoriesTopTree.SelectedNodes.Count != 1 || referenceEditorCategoriesTopTree.SelectedNodes[0] != node)
					{
						referenceEditorCategoriesTopTree.SelectedNodes.Clear();
						referenceEditorCategoriesTopTree.ActiveNode = node;
						referenceEditorCategoriesTopTree.ActiveNode.Selected = true;
					}

					// The no-category list is set to auto-sort using the same suspend and resume
					// pattern as above.
					if (!Project.ReferencesWithNoCategory.AutoSort)
					{
						Project.ReferencesWithNoCategory.SuspendNotification();
						Project.ReferencesWithNoCategory.AutoSort = true;
						Project.ReferencesWithNoCategory.ResumeNotification(false, false);
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ReferencesWithNoKeyword &&
					 _referenceEditorFilterSet.Filters[0].Invert == false)
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.Keywords;

					// Any keyword selected in the main grid is cleared first, so the only
					// selection is the "no keyword" row in the top grid.
					if (referenceEditorKeywordsGrid.Selected.Rows.Count != 0 || referenceEditorKeywordsGrid.ActiveRow != null)
					{
						referenceEditorKeywordsGrid.ActiveRow = null;
						referenceEditorKeywordsGrid.Selected.Rows.Clear();
					}

					var row = referenceEditorKeywordsTopGrid.Rows[1];
					if (referenceEditorKeywordsTopGrid.ActiveRow != row ||
						referenceEditorKeywordsTopGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsTopGrid.Selected.Rows[0] != row)
					{
						referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
						referenceEditorKeywordsTopGrid.ActiveRow = row;
						referenceEditorKeywordsTopGrid.ActiveRow.Selected = true;
					}

					if (!Project.ReferencesWithNoKeyword.AutoSort)
					{
						Project.ReferencesWithNoKeyword.SuspendNotification();
						Project.ReferencesWithNoKeyword.AutoSort = true;
						Project.ReferencesWithNoKeyword.ResumeNotification(false, false);
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Category &&
					 _referenceEditorFilterSet.Filters[0].Invert == false)
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.Categories;

					// For a category filter, the top tree is cleared so that neither "All" nor
					// "NoCategory" stays selected alongside the category.
					if (referenceEditorCategoriesTopTree.ActiveNode != null || referenceEditorCategoriesTopTree.SelectedNodes.Count != 0)
					{
						referenceEditorCategoriesTopTree.SelectedNodes.Clear();
						referenceEditorCategoriesTopTree.ActiveNode = null;
					}

					// ReplaceBy is called only when the editor does not already hold exactly the
					// filter's category as its single selection.
					if (referenceEditorCategoriesEditor.SelectedCategories.Count != 1 || referenceEditorCategoriesEditor.SelectedCategories[0] != _referenceEditorFilterSet.Filters[0].Category)
					{
						referenceEditorCategoriesEditor.SelectedCategories.ReplaceBy(new List<Category> { _referenceEditorFilterSet.Filters[0].Category });
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Keyword &&
					 _referenceEditorFilterSet.Filters[0].Invert == false)
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.Keywords;

					// The keywords top grid is cleared so its "All" and "no keyword" rows do not
					// compete with the selected keyword row.
					if (referenceEditorKeywordsTopGrid.ActiveRow != null || referenceEditorKeywordsTopGrid.Selected.Rows.Count != 0)
					{
						referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
						referenceEditorKeywordsTopGrid.ActiveRow = null;
					}

					// The matching row is found by comparing each row's source Keyword with the
					// filter's keyword using ==.
					var row = referenceEditorKeywordsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>() == _referenceEditorFilterSet.Filters[0].Keyword);
					// If no row holds that keyword, events are restored, every filter is cleared,
					// and the method returns. This skips showing the tabs and changing the active
					// tab. The finally block then sets the same event state again.
					if (row == null)
					{
						EventsSuspended = eventSuspensionState;
						_referenceEditorFilterSet.Filters.Clear();
						return;
					}

					// The row is only reselected when it is not already the single active and
					// selected row.
					if (referenceEditorKeywordsGrid.ActiveRow != row ||
						referenceEditorKeywordsGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsGrid.Selected.Rows[0] != row)
					{
						referenceEditorKeywordsGrid.Selected.Rows.Clear();
						referenceEditorKeywordsGrid.ActiveRow = row;
						referenceEditorKeywordsGrid.ActiveRow.Selected = true;
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Group &&
					 _referenceEditorFilterSet.Filters[0].Invert == false)
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.Groups;

					// The group branch mirrors the keyword branch. It clears the top grid first,
					// then looks for the row whose source Group is the filter's group.
					if (referenceEditorGroupsTopGrid.ActiveRow != null || referenceEditorGroupsTopGrid.Selected.Rows.Count != 0)
					{
						referenceEditorGroupsTopGrid.Selected.Rows.Clear();
						referenceEditorGroupsTopGrid.ActiveRow = null;
					}

					var row = referenceEditorGroupsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>() == _referenceEditorFilterSet.Filters[0].Group);
					// If no row holds the group, the filters are cleared and the method returns,
					// just as in the keyword case.
					if (row == null)
					{
						EventsSuspended = eventSuspensionState;
						_referenceEditorFilterSet.Filters.Clear();
						return;
					}

					if (referenceEditorGroupsGrid.ActiveRow != row ||
						referenceEditorGroupsGrid.Selected.Rows.Count != 1 || referenceEditorGroupsGrid.Selected.Rows[0] != row)
					{
						referenceEditorGroupsGrid.Selected.Rows.Clear();
						referenceEditorGroupsGrid.ActiveRow = row;
						referenceEditorGroupsGrid.ActiveRow.Selected = true;
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else if (_referenceEditorFilterSet.Filters.Any() && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup &&
					 _referenceEditorFilterSet.Filters[0].Invert == false)
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					ActiveReferenceEditorFilterTab = ReferenceEditorFilterTab.ImportGroups;

					// The import group branch looks up the filter's import group in the main grid.
					// The top grid's selection is left as it is.
					var row = referenceEditorImportGroupsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<ImportGroup, ReferenceEditorImportGroupDisplayItem>() == _referenceEditorFilterSet.Filters[0].ImportGroup);
					// If no row holds the import group, the filters are cleared and the method
					// returns before the tabs are shown.
					if (row == null)
					{
						EventsSuspended = eventSuspensionState;
						_referenceEditorFilterSet.Filters.Clear();
						return;
					}

					if (referenceEditorImportGroupsGrid.ActiveRow != row ||
						referenceEditorImportGroupsGrid.Selected.Rows.Count != 1 || referenceEditorImportGroupsGrid.Selected.Rows[0] != row)
					{
						referenceEditorImportGroupsGrid.Selected.Rows.Clear();
						referenceEditorImportGroupsGrid.ActiveRow = row;
						referenceEditorImportGroupsGrid.ActiveRow.Selected = true;
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}
			else
			{
				var eventSuspensionState = EventsSuspended;
				try
				{
					EventsSuspended = true;

					// When no filter matched, the tab saved in settings becomes active. That tab's
					// "All" entry is selected and any selection in its main list is cleared. A tab
					// value outside the four cases leaves every selection unchanged.
					ActiveReferenceEditorFilterTab = Program.Settings.MainForm.ReferenceEditorActiveFilterTab;

					switch (ActiveReferenceEditorFilterTab)
					{
						case ReferenceEditorFilterTab.Categories:
							if (referenceEditorCategoriesEditor.SelectedCategories.Any()) referenceEditorCategoriesEditor.SelectedCategories.Clear();

							// The "All" node is selected here, and the editor's categories are
							// cleared just before.
							var node = referenceEditorCategoriesTopTree.Nodes["All"];
							if (referenceEditorCategoriesTopTree.ActiveNode != node ||
								referenceEditorCategoriesTopTree.SelectedNodes.Count != 1 || referenceEditorCategoriesTopTree.SelectedNodes[0] != node)
							{
								referenceEditorCategoriesTopTree.SelectedNodes.Clear();
								referenceEditorCategoriesTopTree.ActiveNode = node;
								referenceEditorCategoriesTopTree.ActiveNode.Selected = true;
							}
							break;

						case ReferenceEditorFilterTab.Keywords:
							if (referenceEditorKeywordsGrid.Selected.Rows.Count != 0 || referenceEditorKeywordsGrid.ActiveRow != null)
							{
								referenceEditorKeywordsGrid.ActiveRow = null;
								referenceEditorKeywordsGrid.Selected.Rows.Clear();
							}

							// In the keywords top grid, Rows[0] is the "All" row built above.
							var row = referenceEditorKeywordsTopGrid.Rows[0];
							if (referenceEditorKeywordsTopGrid.ActiveRow != row ||
								referenceEditorKeywordsTopGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsTopGrid.Selected.Rows[0] != row)
							{
								referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
								referenceEditorKeywordsTopGrid.ActiveRow = row;
								referenceEditorKeywordsTopGrid.ActiveRow.Selected = true;
							}
							break;

						case ReferenceEditorFilterTab.Groups:
							if (referenceEditorGroupsGrid.Selected.Rows.Count != 0 || referenceEditorGroupsGrid.ActiveRow != null)
							{
								referenceEditorGroupsGrid.ActiveRow = null;
								referenceEditorGroupsGrid.Selected.Rows.Clear();
							}

							// The row variable declared in the keywords case is reused here. A
							// switch shares one scope across its sections.
							row = referenceEditorGroupsTopGrid.Rows[0];
							if (referenceEditorGroupsTopGrid.ActiveRow != row ||
								referenceEditorGroupsTopGrid.Selected.Rows.Count != 1 || referenceEditorGroupsTopGrid.Selected.Rows[0] != row)
							{
								referenceEditorGroupsTopGrid.Selected.Rows.Clear();
								referenceEditorGroupsTopGrid.ActiveRow = row;
								referenceEditorGroupsTopGrid.ActiveRow.Selected = true;
							}
							break;

						case ReferenceEditorFilterTab.ImportGroups:
							if (referenceEditorImportGroupsGrid.Selected.Rows.Count != 0 || referenceEditorImportGroupsGrid.ActiveRow != null)
							{
								referenceEditorImportGroupsGrid.ActiveRow = null;
								referenceEditorImportGroupsGrid.Selected.Rows.Clear();
							}

							// The import groups top grid has only one row, so Rows[0] is always
							// its "All" entry.
							row = referenceEditorImportGroupsTopGrid.Rows[0];
							if (referenceEditorImportGroupsTopGrid.ActiveRow != row ||
								referenceEditorImportGroupsTopGrid.Selected.Rows.Count != 1 || referenceEditorImportGroupsTopGrid.Selected.Rows[0] != row)
							{
								referenceEditorImportGroupsTopGrid.Selected.Rows.Clear();
								referenceEditorImportGroupsTopGrid.ActiveRow = row;
								referenceEditorImportGroupsTopGrid.ActiveRow.Selected = true;
							}
							break;
					}
				}
				finally { EventsSuspended = eventSuspensionState; }
			}

			// The tabs are shown only after the selection state is in place.
			ShowReferenceEditorFilterTabs();

			// The settings value is passed in every branch, including those that set
			// ActiveReferenceEditorFilterTab from the filter above.
			ChangeActiveReferenceEditorFilterTab(Program.Settings.MainForm.ReferenceEditorActiveFilterTab);
		}
		else
		{
			// Without show, no selection is restored and nothing is displayed. Only the observers
			// for the project's references and their no-category, no-keyword and no-group lists
			// are switched on.
			ObserveProjectReferences(true);
			ObserveProjectReferencesWithNoCatgoryOrKeywordOrGroup(true);
		}
	}

	#endregion Filter Tabs
	#endregion Reference Editor
	#endregion Private
	#endregion Methods
}
