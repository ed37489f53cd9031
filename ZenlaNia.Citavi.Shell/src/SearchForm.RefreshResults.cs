/*
 * Runs a search query and shows its hits in whichever workspace is active, quick or extended. A
 * full-text query can first trigger an information dialog, and that dialog can skip the search.
 * Otherwise the query runs behind a progress dialog, and the hits are cleaned up and stored as the
 * last query of the chosen workspace. If nothing is found the display is cleared. Otherwise the
 * query joins the recent-queries list, the hits are grouped into tree nodes, the first node is
 * selected and its group is shown. The found items are returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;


namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm
	{
		private async Task<List<ICitaviEntity>> RefreshResultsAsync(Query query)
		{
			// Show a hint if the query is a full-text related query but no full-text catalog is set or enabled.
			if (Program.Settings.Warnings.FullTextSearchNotIndexed && query.IsFullTextQuery(Project))
			{
				// MS SQL Server: Check if it is enabled.
				// SQLite: Check if files are present.
				if (Project.ProjectType == ProjectType.DesktopSQLite
					|| (Project.ProjectType == ProjectType.DesktopSqlServer && !Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled))
				{
					// Only SQLite projects and SQL Server projects with full-text search disabled
					// reach this point. The warning shows only above 50 linked files,
					// extracted-text items or file references.
					var numberOfFilesThatNeedFullTextExtraction = Project.AllLocations.Where(location => location.LocationType == LocationType.ElectronicAddress && (location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || location.Address.LinkedResourceType == LinkedResourceType.ExtractedTextOnly || location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri)).Count();
					// Only electronic locations whose address is an attachment file,
					// extracted-text item or absolute file URI are counted; 50 of them is not
					// enough, 51 is.
					if (numberOfFilesThatNeedFullTextExtraction > 50)
					{
						var projectType = Project.ProjectType;
						string description;

						// SQLite projects get the SQLite wording.
						switch (projectType)
						{
							case ProjectType.DesktopSqlServer:
								description = Resources.Strings.FullTextSearchNotIndexedWarning_SqlServer;
								break;
							default:
								description = Resources.Strings.FullTextSearchNotIndexedWarning_Sqlite;
								break;
						}

						// The cancel button is hidden, so the dialog is mostly informational, and
						// the "don't show again" choice is saved whatever the result.
						using (var dialog = new CitaviMessageBox(this))
						{
							dialog.Description = description;
							dialog.Icon = MessageBoxIcon.Information;
							dialog.CancelledButton.Visible = false;
							dialog.DontShowAgainCheckBox.Visible = true;
							var result = dialog.ShowDialog(this);

							if (dialog.DontShowAgainCheckBox.Checked)
							{
								Program.Settings.Warnings.FullTextSearchNotIndexed = false;
							}

							// A Cancel result skips the search and returns an empty list, just as
							// a search with no hits would.
							if (result == DialogResult.Cancel)
							{
								return new List<ICitaviEntity>();
							}
						}
					}
				}
			}

			// QueryEngine.CollectAsync runs over _searchList with the current query settings while
			// the progress dialog is shown.
			var foundItems = await GenericProgressDialog.RunTask(this, QueryEngine.CollectAsync, _searchList, query, GetQuerySettings());

			// Cleanup runs before the emptiness check and the grouping, so both see the cleaned
			// list.
			CleanupSearchResults(foundItems);

			var workspace = ActiveWorkspace;

			ZenlaNia.Controls.UltraGrid resultsGrid;
			Tree resultGroupsTree;

			// Only the Extended workspace uses the extended controls; any other workspace value
			// falls back to the quick search controls and last query.
			switch (workspace)
			{
				case SearchFormWorkspace.Extended:
					resultsGrid = extendedSearchResultsGrid;
					resultGroupsTree = extendedSearchResultGroupsTree;
					_extendedSearchLastQuery = query;
					break;

				default:
					resultsGrid = quickSearchResultsGrid;
					resultGroupsTree = quickSearchResultGroupsTree;
					_quickSearchLastQuery = query;
					break;
			}

			if (foundItems.Any() == false)
			{
				await ClearSearchResultsDisplayAsync();
			}
			else
			{
				// Add the current search string to the MRU list.
				var queryString = query.ToString();
				// The new query goes first, any earlier identical entry (ordinal, case-sensitive)
				// is dropped, and 6 of the rest are kept, so the list holds at most 7. For
				// example, ["b","a","c"] with query "a" becomes ["a","b","c"].
				Project.ProjectUserSettings.SearchMruQueries = new[] { queryString }
					.Concat(Project.ProjectUserSettings.SearchMruQueries
						.Where((item) => string.Compare(item, queryString, StringComparison.Ordinal) != 0)
						.Take(6))
					.ToList();

				// Both editors get the same list, so either workspace offers the same recent
				// queries.
				quickSearchCriteriaEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.SimpleDropDownList;
				quickSearchCriteriaEditor.ListItems = Project.ProjectUserSettings.SearchMruQueries;

				extendedSearchCriteriaEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.SimpleDropDownList;
				extendedSearchCriteriaEditor.ListItems = Project.ProjectUserSettings.SearchMruQueries;

				var resultGroups = SearchResultGroup.GetResultGroups(foundItems);

				// Old groups are removed so a new search never mixes with the previous one.
				resultGroupsTree.Nodes.Clear();

				foreach (var group in resultGroups)
				{
					// The node key is the group type name, and the text shows the group's name and
					// hit count, for example "Title (3)".
					var node = new UltraTreeNode(group.ResultGroupType.ToString(), $"{group.ToString(Project)} ({group.Items.Count})");
					node.Override.NodeAppearance.Image = (group.Icon as System.Drawing.Bitmap).ScaleBitmap();
					node.Tag = group;

					resultGroupsTree.Nodes.Add(node);
				}

				resultGroupsTree.Visible = true;
				// Sorting comes before the selection, so Nodes[0] is the first node in sorted
				// order.
				resultGroupsTree.RefreshSort();

				// Select the first node.
				resultGroupsTree.TopNode = resultGroupsTree.Nodes[0];
				resultGroupsTree.ActiveNode = resultGroupsTree.Nodes[0];
				resultGroupsTree.ActiveNode.Selected = true;

				// This is awaited only after the first node has been made active and selected.
				await RefreshResultGroupAsync();

				// The stale flag is cleared only when hits were found, whichever workspace ran the
				// search.
				_quickSearchResultsAreStale = false;
			}

			return foundItems;
		}
	}
}
