/*
 * Refreshes the search form's controls and toolbar tools from current state. UpdateGui copies
 * QueryEngine matching options into the quick and extended checkboxes. It sets the saved-search
 * buttons from the active workspace, the project's write permission and the grid selection, then
 * calls the base update. UpdateToolbars picks the result tree for the workspace and enables the
 * reference tools from its active node. It mirrors the placeholder tools from the primary main
 * form's command state.
 */
using JetBrains.Annotations;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region Methods

		protected override void UpdateGui()
		{
			try
			{
				// _eventsEnabled stays false while controls are set, and the finally block
				// restores it even if a step throws, before base.UpdateGui runs.
				_eventsEnabled = false;

				this.quickSearchStartButton.Enabled = !string.IsNullOrEmpty(this.quickSearchCriteriaEditor.Text);
				this.quickSearchMatchCaseCheckBox.Checked = !QueryEngine.MatchCase;
				this.extendedSearchMatchCaseCheckBox.Checked = !QueryEngine.MatchCase;
				this.quickSearchMatchWholeWordCheckBox.Checked = QueryEngine.MatchWholeWord;
				this.extendedSearchMatchWholeWordCheckBox.Checked = QueryEngine.MatchWholeWord;
				this.quickSearchMatchEquivalentCharactersCheckBox.Checked = QueryEngine.MatchEquivalentCharacters;
				this.extendedSearchMatchEquivalentCharactersCheckBox.Checked = QueryEngine.MatchEquivalentCharacters;

				// Only a resolved ReadWrite permission counts as active; a null anywhere in the
				// chain yields false, which keeps delete and rename disabled.
				bool active = this.Project?.DesktopProjectConfiguration?.Permissions?.PermissionResolved == ProjectPermissionResolved.ReadWrite;

				// The save button shows only when the current workspace's criteria editor has
				// text; a value matching no case leaves its visibility as it was.
				switch (this.ActiveWorkspace)
				{
					case SearchFormWorkspace.Extended:
						{
							this.saveSavedSearchButton.Visible = this.extendedSearchCriteriaEditor.Text.Length > 0;
							break;
						}
					case SearchFormWorkspace.Quick:
						{
							this.saveSavedSearchButton.Visible = this.quickSearchCriteriaEditor.Text.Length > 0;
							break;
						}
					case SearchFormWorkspace.SavedSearches:
						{
							this.saveSavedSearchButton.Visible = false;
							break;
						}
				}

				var savedSearches = this.Project?.ProjectSettings?.SavedSearches;

				// Needs at least one saved search plus either a selected active row or an active
				// cell not in edit mode; a cell being edited with no selected row gives false.
				bool hasSavedSearches = savedSearches != null && savedSearches.Any() && ((this.savedSearchesUltraGrid.ActiveRow != null && this.savedSearchesUltraGrid.ActiveRow.Selected) || (this.savedSearchesUltraGrid.ActiveCell != null && !this.savedSearchesUltraGrid.ActiveCell.IsInEditMode));

				// Delete and rename also require write access, while edit, execute and selection
				// need only the selection test.
				this.deleteSavedSearchButton.Enabled = active && hasSavedSearches;
				this.editSavedSearchesButton.Enabled = hasSavedSearches;
				this.executeSavedSeachButton.Enabled = hasSavedSearches;
				this.renameSavedSearchButton.Enabled = active && hasSavedSearches;
				this.selectionSavedSearchButton.Enabled = hasSavedSearches;

				// The label shows when the saved-search list is null or empty.
				this.noSavedSearchesLabel.Visible = !(savedSearches?.Any() ?? false);
			}
			finally
			{
				_eventsEnabled = true;
			}

			base.UpdateGui();
		}
		protected override void UpdateToolbars()
		{
			Tree resultGroupsTree;

			// Any workspace other than Extended, including SavedSearches, falls back to the
			// quick-search tree.
			switch (this.ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					resultGroupsTree = this.extendedSearchResultGroupsTree;
					break;
				case SearchFormWorkspace.Quick:
				default:
					resultGroupsTree = this.quickSearchResultGroupsTree;
					break;
			}

			// No active node, or a tag that is not a SearchResultGroup, gives null and disables
			// both open tools.
			SearchResultGroup result = resultGroupsTree.ActiveNode?.Tag as SearchResultGroup;

			if (result == null)
			{
				this.toolbarsManager.Tools["OpenAssignedReference"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["OpenAssignedReferenceInNewWindow"].SharedProps.Enabled = false;
			}
			else
			{
				var item = GetSelectedDisplayItem();
				// The open tools need a selected display item that has a linked reference.
				var isReferenceLinked = item != null && item.Reference != null;

				this.toolbarsManager.Tools["OpenAssignedReference"].SharedProps.Enabled = isReferenceLinked;
				this.toolbarsManager.Tools["OpenAssignedReferenceInNewWindow"].SharedProps.Enabled = isReferenceLinked;
			}

			// Explizite Update-Anweisungen, um sicherzustellen, dass wir immer den
			// aktuellsten Zustand anzeigen. 
			this.toolbarsManager.Tools["CitationPlaceholderMenu"].SharedProps.Visible = this.ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu);

			this.toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Enabled = this.ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.InsertPlaceholder);
			this.toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Enabled = this.ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.InsertPlaceholderAsFootnote);

			this.toolbarsManager.Tools["CopyPlaceholder"].SharedProps.Enabled = this.ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.CopyPlaceholder);
			// CopyPlaceholder is hidden for LibreOffice whatever its enabled state.
			this.toolbarsManager.Tools["CopyPlaceholder"].SharedProps.Visible = Program.PreferredTextEditor.EditorType != AddressableTextEditorType.LibreOffice;

			base.UpdateToolbars();
		}
		#endregion
	}
}
