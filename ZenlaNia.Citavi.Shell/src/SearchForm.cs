/*
 * Saved searches for the project are listed in a grid, and this part of the search form lets the
 * user delete, rename, edit, run and save them, or use one to filter the main form's references.
 * Every action works on the grid's active row, whose source SavedSearch is read back through
 * UltraGridUtility. Rename and delete check the project's bibliography groupings, which refer to a
 * saved search by its name. Changes go to ProjectSettings.SavedSearches and are then persisted
 * with SaveAsync. When the form is activated, it refreshes its background lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TabControl = ZenlaNia.Controls.TabControl;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// This form features quick search and an extended search editor to construct complex searches
	/// </summary>
	public partial class SearchForm : ProjectShellForm
	{
		#region Search Methods

		private void DeleteSelectedSavedSearch()
		{
			// Nothing happens without an active row, so no empty prompt is shown.
			if (savedSearchesUltraGrid.ActiveRow == null) return;

			var savedSearch = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<SavedSearch, SavedSearchDisplayItem>(savedSearchesUltraGrid.ActiveRow);

			// Finds the first grouping of type SavedSearches whose filter value matches this
			// search's name, ignoring case, along with its grouping set so both names can go into
			// the message.
			var groupingSetGrouping = this.Project.ProjectSettings.BibliographyGroupingSets
				.Where(groupingSet => groupingSet.HasGroupings)
				.SelectMany(groupingSet => groupingSet.Groupings, (groupingSet, grouping) => new { groupingSet, grouping })
				.Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches && a.grouping.FilterValue.Equals(savedSearch.Name, StringComparison.OrdinalIgnoreCase))
				.Select(a => new { a.groupingSet, a.grouping })
				.FirstOrDefault();

			// Deletion is refused while a grouping still refers to the search by name.
			if (groupingSetGrouping != null)
			{
				string message = string.Format(Resources.Strings.CannotDeletedSavedSearchSinceItIsInUseByBibliographyGrouping, groupingSetGrouping.groupingSet.Name, groupingSetGrouping.grouping.GetCaption(this.Project));

				MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK);
			}
			else
			{
				// Button2 (Cancel) is the default, so pressing Enter on the prompt does not
				// delete.
				DialogResult result = MessageBox.Show(this, string.Format(Resources.Strings.DeleteSavedSearch, savedSearch.Name), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);

				if (result != DialogResult.OK) return;

				this.Project.ProjectSettings.SavedSearches.Remove(savedSearch);

				this.Project.ProjectSettings.SaveAsync();
			}
		}

		internal async Task EditSavedSearchAsync(SavedSearch savedSearch)
		{
			if (savedSearch == null) return;

			// The match-case checkbox holds the inverse of MatchCase, both here and when saving in
			// saveSearchButton_Click. A search with MatchCase true therefore leaves the box
			// unchecked.
			extendedSearchMatchCaseCheckBox.Checked = !savedSearch.MatchCase;
			extendedSearchMatchWholeWordCheckBox.Checked = savedSearch.MatchWholeWord;
			extendedSearchMatchEquivalentCharactersCheckBox.Checked = savedSearch.MatchEquivalentCharacters;

			// The criteria editor is rebuilt from the query before the Extended workspace is
			// shown.
			await BuildExtendedSearchFromQueryAsync(savedSearch.Query);

			ActiveWorkspace = SearchFormWorkspace.Extended;
		}

		private async Task ExecuteSelectedSavedSearchAsync()
		{
			if (savedSearchesUltraGrid.ActiveRow == null) return;

			var savedSearch = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<SavedSearch, SavedSearchDisplayItem>(savedSearchesUltraGrid.ActiveRow);

			extendedSearchMatchCaseCheckBox.Checked = !savedSearch.MatchCase;
			extendedSearchMatchWholeWordCheckBox.Checked = savedSearch.MatchWholeWord;
			extendedSearchMatchEquivalentCharactersCheckBox.Checked = savedSearch.MatchEquivalentCharacters;
			// Options are copied into the extended workspace so they are visible while the query
			// runs.
			ActiveWorkspace = SearchFormWorkspace.Extended;

			// To re-draw the form before the main UI thread will be totally blocked by the Search-function.
			// Call the in another thread doesn't work... So we just allow UI re-drawing before Search calls.
			Application.DoEvents();

			await RunQueryAsync(savedSearch.Query);
		}

		private void ExitSavedSearchEditMode(bool cancel)
		{
			try
			{
				// Runs when a grid name cell leaves edit mode. On cancel or a blank name, the cell
				// is reset to the stored name and nothing is saved.
				var savedSearch = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<SavedSearch, SavedSearchDisplayItem>(savedSearchesUltraGrid.ActiveRow);

				if (cancel)
				{
					savedSearchesUltraGrid.ActiveCell.SetValue(savedSearch.Name, false);
					return;
				}

				var newSavedSearchName = savedSearchesUltraGrid.ActiveCell.Text;

				// Name is empty
				if (string.IsNullOrWhiteSpace(newSavedSearchName))
				{
					savedSearchesUltraGrid.ActiveCell.SetValue(savedSearch.Name, false);
					return;
				}

				// Asking user what to do if saved search with same name already exists
				var sameNameSavedSearch = this.Project.ProjectSettings.SavedSearches.FirstOrDefault(item => string.CompareOrdinal(item.Name, newSavedSearchName) == 0);

				// If the matching item is the search being renamed, the name is unchanged and no
				// prompt is needed.
				if (sameNameSavedSearch != null && sameNameSavedSearch != savedSearch)
				{
					var result = MessageBox.Show(this, string.Format(Resources.Strings.SavedSearchAlreadyExists, newSavedSearchName), "Citavi", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

					if (result == DialogResult.No)
					{
						savedSearchesUltraGrid.ActiveCell.SetValue(savedSearch.Name, false);
						return;
					}

					// If the user answers Yes, the other search with that name is removed so the
					// name stays unique.
					this.Project.ProjectSettings.SavedSearches.Remove(sameNameSavedSearch);
				}

				// The grouping lookup must run before Name is reassigned, because it matches on
				// the old name, ignoring case.
				var bibliographyGrouping = this.Project.ProjectSettings.BibliographyGroupingSets.Where(groupingSet => groupingSet.HasGroupings).SelectMany(groupingSet => groupingSet.Groupings, (groupingSet, grouping) => new { groupingSet, grouping }).Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches && a.grouping.FilterValue.Equals(savedSearch.Name, StringComparison.OrdinalIgnoreCase)).Select(a => a.grouping).FirstOrDefault();


				savedSearch.Name = newSavedSearchName;

				if (bibliographyGrouping != null)
				{
					if (bibliographyGrouping.SavedSearch == null)
					{
						// A grouping without its own SavedSearch gets a JSON clone of the renamed
						// search. A grouping that has one only gets its name updated.
						bibliographyGrouping.SavedSearch = savedSearch.JsonClone();
					}
					else
					{
						bibliographyGrouping.SavedSearch.Name = newSavedSearchName;
					}
				}

				this.Project.ProjectSettings.SaveAsync();
			}
			finally
			{
				// The finally block runs even after the early returns, so the edited row stays
				// selected in every case.
				var row = savedSearchesUltraGrid?.ActiveCell?.Row;

				if (row != null)
				{
					savedSearchesUltraGrid.ActiveCell.Row.Selected = true;
				}
			}
		}

		private void RenameSelectedSavedSearch()
		{
			if (savedSearchesUltraGrid.ActiveRow == null) return;

			// The two actions leave the active row's cell in edit mode. Leaving edit mode later
			// reaches ExitSavedSearchEditMode.
			savedSearchesUltraGrid.PerformAction(UltraGridAction.EditCell);

			savedSearchesUltraGrid.PerformAction(UltraGridAction.ActivateCellAndEnterEditMode);
		}

		#endregion Search Methods

		#region Controls

		private void deleteSavedSearchButton_Click(object sender, EventArgs e)
		{
			this.DeleteSelectedSavedSearch();
		}

		private async void editSavedSearchButton_Click(object sender, EventArgs e)
		{
			if (savedSearchesUltraGrid.ActiveRow == null) return;

			var savedSearch = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<SavedSearch, SavedSearchDisplayItem>(savedSearchesUltraGrid.ActiveRow);

			await EditSavedSearchAsync(savedSearch);
		}

		private async void executeSavedSeachButton_Click(object sender, EventArgs e)
		{
			await ExecuteSelectedSavedSearchAsync();
		}

		private void savedSearchesUltraGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
		{
			// A forced exit skips ExitSavedSearchEditMode, so no prompt or save happens then.
			if (e.ForceExit) return;

			this.ExitSavedSearchEditMode(e.CancellingEditOperation);
		}

		private void savedSearchesUltraGrid_Click(object sender, EventArgs e)
		{
			// Clicking the grid while a cell is being edited commits the rename as if it were
			// confirmed.
			if (savedSearchesUltraGrid.ActiveCell != null && savedSearchesUltraGrid.ActiveCell.IsInEditMode)
			{
				this.ExitSavedSearchEditMode(false);
			}
		}

		private async void savedSearchesUltraGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			await ExecuteSelectedSavedSearchAsync();
		}

		private async void savedSearchesUltraGrid_KeyUp(object sender, KeyEventArgs e)
		{
			// Return commits a pending rename. When no cell is being edited, it runs the selected
			// search instead.
			if (e.KeyCode == Keys.Return)
			{
				if (savedSearchesUltraGrid.ActiveCell != null && savedSearchesUltraGrid.ActiveCell.IsInEditMode)
				{
					ExitSavedSearchEditMode(false);
				}
				else
				{
					await ExecuteSelectedSavedSearchAsync();
				}
			}
		}

		private void renameSavedSearchButton_Click(object sender, EventArgs e)
		{
			RenameSelectedSavedSearch();
		}

		private void saveSearchButton_Click(object sender, EventArgs e)
		{
			var criteria = string.Empty;
			var matchCase = true;
			var matchWholeWord = false;
			var matchEquivalentCharacters = false;

			// Any workspace except Quick, the Extended one included, takes its criteria and
			// options from the extended editor. Match case is inverted from the checkbox in the
			// same way as when loading.
			switch (ActiveWorkspace)
			{
				default:
					criteria = extendedSearchCriteriaEditor.Text;
					matchCase = !extendedSearchMatchCaseCheckBox.Checked;
					matchWholeWord = extendedSearchMatchWholeWordCheckBox.Checked;
					matchEquivalentCharacters = extendedSearchMatchEquivalentCharactersCheckBox.Checked;
					break;
				case SearchFormWorkspace.Quick:
					criteria = quickSearchCriteriaEditor.Text;
					matchCase = !quickSearchMatchCaseCheckBox.Checked;
					matchWholeWord = quickSearchMatchWholeWordCheckBox.Checked;
					matchEquivalentCharacters = quickSearchMatchEquivalentCharactersCheckBox.Checked;
					break;
			}

			using (var saveAsDialog = new SearchSaveAsDialog(this.ProjectShell, criteria, matchCase, matchWholeWord, matchEquivalentCharacters))
			{
				saveAsDialog.ShowDialog(this);
			}
		}

		private async void selectionSavedSearchButton_Click(object sender, EventArgs e)
		{
			if (savedSearchesUltraGrid.ActiveRow == null) return;

			var savedSearch = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<SavedSearch, SavedSearchDisplayItem>(savedSearchesUltraGrid.ActiveRow);

			// The form is hidden while the main form filters its references, and it is closed
			// afterwards.
			this.Hide();

			try
			{
				await this.ProjectShell.PrimaryMainForm.FilterReferencesBySavedSearchAsync(savedSearch, true);
			}
			catch (AggregateException aggregateException)
			{
				// Handle rethrows a new AggregateException if any inner exception is not an
				// OperationCanceledException. So only cancellation is ignored, and the form still
				// closes.
				aggregateException.Handle(exception => exception is OperationCanceledException);
			}
			catch (OperationCanceledException)
			{
			}

			this.Close();
		}

		#endregion Controls

		#region Overrides

		protected override void OnActivated(EventArgs e)
		{
			// The first activation skips refreshing the saved-search list. Later activations
			// refresh it, so searches saved elsewhere appear.
			if (_firstActivation)
			{
				_firstActivation = false;
			}
			else
			{
				// The IsBusy checks are needed because BackgroundWorker.RunWorkerAsync throws
				// InvalidOperationException while the worker is still running.
				if (!this.searchListBackgroundWorker.IsBusy) this.searchListBackgroundWorker.RunWorkerAsync();
			}

			if (!this.fieldListBackgroundWorker.IsBusy) this.fieldListBackgroundWorker.RunWorkerAsync();

			base.OnActivated(e);
		}

		#endregion Overrides
	}
}
