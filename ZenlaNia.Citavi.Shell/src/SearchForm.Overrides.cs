/*
 * Routes keyboard, toolbar and lifecycle events for a search window with Quick, Extended and
 * SavedSearches workspaces. OnKeyDown picks the results grid and groups tree that belong to the
 * active workspace and maps arrow, Escape, Ctrl+F and Enter combinations onto them.
 * OnBeforeShortcutKeyProcessed cancels the Enter shortcut while a criteria input has focus.
 * OnBeforeToolDropDown enables, disables or hides menu entries just before a menu opens, based on
 * the current selection and the project permission. OnLoad moves saved searches out of
 * bibliography groupings, sets shortcuts and binds the saved-search grid before the base load
 * runs. The settings handlers refresh field editor texts and placeholder captions.
 */
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region Methods

		#region Overridden Methods

		/// <summary>
		/// Because the method is async void, on the Ctrl+F Extended path the caller regains control
		/// at the await if the task has not finished yet. The remaining steps, including
		/// base.OnKeyDown, then run only after ClearSearchResultsDisplayAsync completes.
		/// </summary>
		protected override async void OnKeyDown(KeyEventArgs e)
		{
			// A key already handled by a child control skips every shortcut below and goes
			// straight to the base handler.
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}

			UltraGrid resultItemsGrid = null;
			Tree resultGroupsTree = null;

			// Only Extended gets its own controls; Quick and every other workspace, SavedSearches
			// included, fall back to the quick search grid and tree.
			switch (ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					resultItemsGrid = extendedSearchResultsGrid;
					resultGroupsTree = extendedSearchResultGroupsTree;
					break;
				case SearchFormWorkspace.Quick:
				default:
					resultItemsGrid = quickSearchResultsGrid;
					resultGroupsTree = quickSearchResultGroupsTree;
					break;
			}

			switch (e.KeyCode)
			{
				case Keys.Down:
					// Ctrl+Alt must be tested before Alt alone, because e.Alt is also true for
					// Ctrl+Alt. Ctrl+Alt+Down moves to the next result row, and Alt+Down moves to
					// the next result group node.
					if (e.Control && e.Alt)
					{
						e.Handled = true;
						resultItemsGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.NextRow, false, false);
					}
					else if (e.Alt)
					{
						e.Handled = true;
						resultGroupsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.NextNode, false, false);
					}
					break;
				case Keys.Escape:
				{
					// In searchform is case if a saved search in editmode the dialog should not be closed 
					if (ActiveWorkspace == SearchFormWorkspace.SavedSearches
						&& savedSearchesUltraGrid.ActiveCell != null
						&& savedSearchesUltraGrid.ActiveCell.IsInEditMode)
					{
						// Returning here skips both Close and base.OnKeyDown, so Escape only
						// leaves the cell edit and keeps the dialog open.
						ExitSavedSearchEditMode(true);
						return;
					}

					// In every other state Escape closes the form without marking the key handled.
					Close();
					break;
				}
				case Keys.F:
				{
					// An exact Modifiers comparison means Ctrl+Shift+F or Ctrl+Alt+F do not match.
					if (e.Modifiers == Keys.Control)
					{
						e.Handled = true;

						// In the SavedSearches workspace Ctrl+F is marked handled but does nothing
						// else.
						switch (ActiveWorkspace)
						{
							case SearchFormWorkspace.Extended:

								// In Extended, Ctrl+F clears the results while they are visible;
								// otherwise it focuses the first criteria editor and selects its
								// text. ResumeGui sits in finally so the GUI is resumed even if
								// clearing throws.
								if (extendedSearchResultsSplitContainer.Visible)
								{
									try
									{
										SuspendGui();
										await ClearSearchResultsDisplayAsync(SearchFormWorkspace.Extended);
									}
									finally
									{
										ResumeGui();
									}
								}
								else
								{
									criteriaEditor1.Select();
									criteriaEditor1.SelectAll();
								}

								break;
							case SearchFormWorkspace.Quick:
								quickSearchCriteriaEditor.Select();
								quickSearchCriteriaEditor.SelectAll();
								break;
						}
					}
					break;
				}
				case Keys.Return:
				{
					// Saved search editing cell
					if (ActiveWorkspace == SearchFormWorkspace.SavedSearches
						&& savedSearchesUltraGrid.ActiveCell != null
						&& savedSearchesUltraGrid.ActiveCell.IsInEditMode)
					{
						// Enter inside an editing saved-search cell ends the edit with false,
						// where Escape passes true, and returns before the base handler.
						ExitSavedSearchEditMode(false);
						return;
					}

					
					// Ctrl+Alt+Enter opens the selected result entity, but only when the results
					// grid is visible and has an active row.
					if (e.Control && e.Alt)
					{
						e.Handled = true;

						if (resultItemsGrid.Visible && resultItemsGrid.ActiveRow != null)
						{
							try
							{
								Cursor = Cursors.WaitCursor;

								var citaviItem = GetSelectedCitaviEntity();
								
								if (citaviItem != null)
								{
									// A result entity that is no longer contained in the project
									// is reported with an information message instead of being
									// opened.
									if (Project.Contains(citaviItem))
									{
										ProjectShell.ShowCitaviEntity(citaviItem, null);
									}
									else
									{
										MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
								}
							}
							finally
							{
								// The cursor is restored in finally, so it resets even if opening
								// the entity or showing the message throws.
								Cursor = Cursors.Default;
							}
						}
					}
					break;
				}
				case Keys.Up:
				{
					// Unlike Down, Up switches on the workspace directly. In SavedSearches,
					// Ctrl+Alt+Up and Alt+Up are therefore not marked handled and move nothing.
					if (e.Control && e.Alt)
					{
						switch (ActiveWorkspace)
						{
							case SearchFormWorkspace.Extended:
								e.Handled = true;
								extendedSearchResultsGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.PrevRow, false, false);
								break;
							case SearchFormWorkspace.Quick:
								e.Handled = true;
								quickSearchResultsGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.PrevRow, false, false);
								break;
						}
					}
					else if (e.Alt)
					{
						switch (ActiveWorkspace)
						{
							case SearchFormWorkspace.Extended:
								e.Handled = true;
								extendedSearchResultGroupsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.PrevNode, false, false);
								break;
							case SearchFormWorkspace.Quick:
								e.Handled = true;
								quickSearchResultGroupsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.PrevNode, false, false);
								break;
						}
					}
					break;
				}
			}

			// Every path reaches the base handler except the two early returns taken while a
			// saved-search cell is in edit mode.
			base.OnKeyDown(e);
		}

		protected override void OnBeforeShortcutKeyProcessed(Infragistics.Win.UltraWinToolbars.BeforeShortcutKeyProcessedEventArgs e)
		{
			switch (ActiveWorkspace)
			{
				case SearchFormWorkspace.Quick:
				{
					// OnLoad binds Enter to the EditItem tool. Cancelling that shortcut while the
					// quick criteria editor or start button has focus keeps Enter with that
					// control.
					if (e.Tool.ShortcutResolved == (Shortcut)Keys.Enter && (ActiveControl == quickSearchCriteriaEditor || ActiveControl == quickSearchStartButton)) e.Cancel = true;
					break;
				}
				case SearchFormWorkspace.Extended:
				{
					// Extended criteria rows are made of several editors, recognised here by the
					// prefix of their control names, and the Enter shortcut is cancelled for any
					// of them.
					if (e.Tool.ShortcutResolved == (Shortcut)Keys.Enter && (ActiveControl.Name.StartsWith("openParenthesisEditor") || ActiveControl.Name.StartsWith("fieldEditor") || ActiveControl.Name.StartsWith("criteriaEditor") || ActiveControl.Name.StartsWith("closeParenthesisEditor") || ActiveControl.Name.StartsWith("modifierEditor"))) e.Cancel = true;
					break;
				}
			}

			base.OnBeforeShortcutKeyProcessed(e);
		}

		protected override void OnBeforeToolDropDown(Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "AssignedReferencesMenu":
					// Adding to the project shell is enabled only when the main form's reference
					// filter set is not empty.
					toolbarsManager.Tools["AddReferencesToProjectShell"].SharedProps.Enabled = !ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.IsEmpty;
					break;
				case "BatchModifyMenu":
					// The groups tree is chosen with the same fallback as in OnKeyDown: anything
					// but Extended uses the quick tree.
					var resultGroupsTree = ActiveWorkspace == SearchFormWorkspace.Extended ? extendedSearchResultGroupsTree : quickSearchResultGroupsTree;
					var resultGroup = resultGroupsTree.ActiveNode?.Tag as SearchResultGroup;

					// With no active group node nothing changes. References groups show the two
					// batch entries, KnowledgeItems groups hide them, and other group types keep
					// their previous visibility.
					if (resultGroup != null)
					{
						var batchModifyMenu = e.Tool as PopupMenuTool;

						switch (resultGroup.ResultGroupType)
						{
							case SearchResultGroupType.References:
								batchModifyMenu.Tools["BatchAddPrivateCollectionLocation"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(true);
								batchModifyMenu.Tools["BatchAddTask"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(true);
								break;
							case SearchResultGroupType.KnowledgeItems:
								batchModifyMenu.Tools["BatchAddPrivateCollectionLocation"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(false);
								batchModifyMenu.Tools["BatchAddTask"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(false);
								break;
						}
					}
					break;
				case "CitationPlaceholderMenu":
					try
					{
						// BeginUpdate and EndUpdate bracket the four caption and image changes,
						// and EndUpdate sits in finally so the toolbar is released even if one
						// assignment throws.
						toolbarsManager.BeginUpdate();
						toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor).ToToolbarString(true);
						toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString(true);
						toolbarsManager.Tools["InsertPlaceholder"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
						toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					}
					finally
					{
						toolbarsManager.EndUpdate();
					}
					break;
				case "KnowledgeItemsContextMenu":
					var knowledgeItemsContextMenu = e.Tool as PopupMenuTool;

					var knowledgeItems = GetSelectedKnowledgeItems();

					// The defaults give no reference and quotes only. A null selection therefore
					// disables every entry below, and an empty list yields the same result because
					// Any returns false. For example, one text quote plus one item of another type
					// that has a reference gives contextHasReference true and contextIsQuotesOnly
					// false, which enables all entries (Add also needs a non-empty filter set).
					bool contextHasReference = false;
					bool contextIsQuotesOnly = true;

					if (knowledgeItems != null)
					{
						contextHasReference = knowledgeItems.Where(knowledgeItem => knowledgeItem.Reference != null).Any();
						contextIsQuotesOnly = !knowledgeItems.Where(knowledgeItem => knowledgeItem.KnowledgeItemType != KnowledgeItemType.Text).Any();
					}

					knowledgeItemsContextMenu.Tools["SetKnowledgeItemsAsProjectShell"].SharedProps.Enabled = !contextIsQuotesOnly;
					knowledgeItemsContextMenu.Tools["RemoveKnowledgeItemsFromProjectShell"].SharedProps.Enabled = !contextIsQuotesOnly;
					knowledgeItemsContextMenu.Tools["AddKnowledgeItemsToProjectShell"].SharedProps.Enabled = !contextIsQuotesOnly && !ProjectShell.PrimaryMainForm.KnowledgeOrganizerFilterSet.IsEmpty;
					knowledgeItemsContextMenu.Tools["AssignedReferencesMenu"].SharedProps.Enabled = contextHasReference;
					knowledgeItemsContextMenu.Tools["BatchModifyMenu"].SharedProps.Enabled = !contextIsQuotesOnly;
					break;
				case "ReferencesContextMenu":
					// Only ReadWrite permission shows and enables both label menus and batch
					// modify; any other resolved permission hides them.
					bool hasAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
					toolbarsManager.Tools["Label1Menu"].SharedProps.Visible = hasAccess;
					toolbarsManager.Tools["Label1Menu"].SharedProps.Enabled = hasAccess;
					toolbarsManager.Tools["Label2Menu"].SharedProps.Visible = hasAccess;
					toolbarsManager.Tools["Label2Menu"].SharedProps.Enabled = hasAccess;
					toolbarsManager.Tools["BatchModifyMenu"].SharedProps.Visible = hasAccess;
					toolbarsManager.Tools["BatchModifyMenu"].SharedProps.Enabled = hasAccess;
					toolbarsManager.Tools["AddReferencesToProjectShell"].SharedProps.Enabled = !ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.IsEmpty;
					break;
				case "StandardContextMenu":
					var contextMenuTool = e.Tool as PopupMenuTool;

					// The single selected display item decides OpenAssignedReference and Copy,
					// with Copy hidden for categories. The whole selection then decides
					// AssignedReferencesMenu, reusing selectionHasReference.
					var displayItem = GetSelectedDisplayItem();
					bool selectionHasReference = displayItem.Reference != null;
					contextMenuTool.Tools["OpenAssignedReference"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(selectionHasReference);
					contextMenuTool.Tools["Copy"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(!(displayItem.CitaviEntity is Category));

					var displayItems = GetSelectedDisplayItems();

					selectionHasReference = displayItems.Where(item => item.Reference != null).Any();
					contextMenuTool.Tools["AssignedReferencesMenu"].InstanceProps.Visible = DefaultableBooleanUtility.DefaultableValue(selectionHasReference);
					break;
				case "TaskItemsContextMenu":
					var taskItemsContextMenu = e.Tool as PopupMenuTool;
					var taskItems = GetSelectedTaskItems();
					// Without task items the flag stays false, so AssignedReferencesMenu is
					// disabled; it is enabled if any selected task has a reference.
					bool hasReference = false;

					if (taskItems != null)
					{
						hasReference = taskItems.Where(taskItem => taskItem.Reference != null).Any();
					}
					taskItemsContextMenu.Tools["AssignedReferencesMenu"].SharedProps.Enabled = hasReference;
					break;
			}

			base.OnBeforeToolDropDown(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The active workspace is written to the general settings before the base closing
			// logic runs.
			Program.Settings.General.LastSearchFormWorkspace = ActiveWorkspace;
			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// The container shows the horizontal split cursor over the splitter only, because both
			// panels reset to the default cursor.
			quickSearchResultsSplitContainer.Cursor = KnownCursors.HSplit;
			quickSearchResultsSplitContainer.Panel1.Cursor = Cursors.Default;
			quickSearchResultsSplitContainer.Panel2.Cursor = Cursors.Default;

			extendedSearchResultsSplitContainer.Cursor = KnownCursors.HSplit;
			extendedSearchResultsSplitContainer.Panel1.Cursor = Cursors.Default;
			extendedSearchResultsSplitContainer.Panel2.Cursor = Cursors.Default;

			// Migrate references groups to saved searches
			Project.ProjectSettings.SavedSearches.AddRange(Project.ProjectSettings.BibliographyGroupingSets
				.Where(groupingSet => groupingSet.HasGroupings)
				.SelectMany(groupingSet => groupingSet.Groupings, (groupingSet, grouping) => new { groupingSet, grouping })
				.Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches && a.grouping.SavedSearch != null && !Project.ProjectSettings.SavedSearches.Any(s => s.Id == a.grouping.SavedSearch.Id))
				.Select(a => a.grouping.SavedSearch.JsonClone()));

			// These shortcuts are assigned in code. The Enter binding on EditItem is the one that
			// OnBeforeShortcutKeyProcessed cancels inside the criteria editors.
			toolbarsManager.Tools["CopyPlaceholder"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.C);
			toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			toolbarsManager.Tools["GoToNextHit"].SharedProps.Shortcut = (Shortcut)Keys.PageDown;
			toolbarsManager.Tools["GoToPreviousHit"].SharedProps.Shortcut = (Shortcut)Keys.PageUp;
			toolbarsManager.Tools["OpenAssignedReference"].SharedProps.Shortcut = (Shortcut)(Keys.Shift | Keys.Enter);
			toolbarsManager.Tools["OpenAssignedReferenceInNewWindow"].SharedProps.Shortcut = (Shortcut)(Keys.Shift | Keys.Alt | Keys.Enter);

			BuildSearchInList();

			// The migration above runs first, so the grid binds to a SavedSearches list that
			// already contains the searches copied from bibliography groupings.
			var savedSearchDisplayCollection = new SavedSearchDisplayCollection(savedSearchesUltraGrid, Project.ProjectSettings.SavedSearches);
			savedSearchesUltraGrid.DataSource = savedSearchDisplayCollection;
			savedSearchesUltraGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;

			// Saving a search requires ReadWrite permission on the project.
			saveSavedSearchButton.Enabled = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			noSavedSearchesLabel.BringToFront();

			// The base load runs only after all controls are configured, and the start timer is
			// started last.
			base.OnLoad(e);
			startTimer.Start();
		}

		protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
		{
			switch (e.ProjectSettingsType)
			{
				case ProjectSettingsType.CustomLabel1Name:
				case ProjectSettingsType.CustomLabel2Name:
				case ProjectSettingsType.CustomLabel3Name:
				case ProjectSettingsType.CustomLabel4Name:

					// Renaming any of the four custom labels refreshes every field editor showing
					// a custom label field, not only the renamed one.
					foreach (TextEditor fieldEditor in _fieldEditors)
					{
						if (fieldEditor.SelectedItem is VirtualSearchField columnSearchField)
						{
							ReferencePropertyDescriptor descriptor = null;
							switch (columnSearchField.VirtualSearchFieldType)
							{
								case VirtualSearchFieldType.CustomLabel1:
									descriptor = ReferencePropertyDescriptor.CustomField1;
									break;
								case VirtualSearchFieldType.CustomLabel2:
									descriptor = ReferencePropertyDescriptor.CustomField2;
									break;
								case VirtualSearchFieldType.CustomLabel3:
									descriptor = ReferencePropertyDescriptor.CustomField3;
									break;
								case VirtualSearchFieldType.CustomLabel4:
									descriptor = ReferencePropertyDescriptor.CustomField4;
									break;
							}

							if (descriptor != null)
							{
								string customCaption = descriptor.GetNameLocalized(Project);

								// The comparison is ordinal and case-sensitive. If the localized
								// name is "Priority" and the field text is "Custom field 1", the
								// editor shows "Priority (Custom field 1)". When the two strings
								// are equal, only the field text is shown.
								if (string.CompareOrdinal(customCaption, columnSearchField.ToString()) != 0)
								{
									fieldEditor.Text = $"{customCaption} ({columnSearchField.ToString()})";
								}
								else
								{
									fieldEditor.Text = columnSearchField.ToString();
								}
							}
						}
					}
					break;
			}

			base.OnProjectSettingsChanged(e);
		}

		protected override void OnShown(EventArgs e)
		{
			// Input focus is set once the form is shown.
			FocusFirstInputControl();
			base.OnShown(e);
		}

		protected override void OnUserSettingsChanged(SettingsEventArgs e)
		{
			switch (e.Name)
			{
				// A change of the preferred text editor reloads both placeholder captions and
				// their icons from Program.PreferredTextEditor.
				case "PreferredTextEditor":
					toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString(true);
					toolbarsManager.Tools["InsertPlaceholder"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
					toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString(true);
					toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					break;
			}
			base.OnUserSettingsChanged(e);
		}

		#endregion

		#endregion
	}
}
