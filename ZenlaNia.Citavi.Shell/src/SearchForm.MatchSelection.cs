#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Constants;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

#endregion

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region Search Results

		private void RemoveReferencesFromProjectShell()
		{
			// Get the selected references
			List<Reference> references = GetSelectedReferences();

			if (references == null)
			{
				return;
			}

			// Remove all references not in the project
			references.RemoveAll(item => !Project.References.Contains(item));

			if (!references.Any())
			{
				MessageBox.Show(this,
								Strings.SearchForm_CannotRemoveReferencesFromSelection,
								ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);

				return;
			}

			var filter = new ReferenceFilter(references,
			                                 ReferenceFilterTypeInternal.ExcludeReferences);
			// Unlike the selection filters, this exclusion is added to the existing filters, so it
			// narrows the list already shown.
			ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.Add(filter);
			Program.ActivateForm(ProjectShell.PrimaryMainForm);
		}

		#endregion

		#region UI

		#region Update

		private void ResumeGui()
		{
			ResumeGui(ActiveWorkspace);
		}

		private void ResumeGui(SearchFormWorkspace workspace)
		{
			// During the first activation SuspendGui does nothing, so this returns as well. The
			// two must stay paired, with the same workspace, so that every BeginUpdate and
			// SuspendLayout has its matching EndUpdate and ResumeLayout.
			if (_firstActivation)
			{
				return;
			}

			switch (workspace)
			{
				case SearchFormWorkspace.Extended:
				{
					extendedSearchResultsGrid.EventManager.AllEventsEnabled = true;
					extendedSearchResultsGrid.EndUpdate();
					extendedSearchResultGroupsTree.EventManager.AllEventsEnabled = true;
					extendedSearchResultGroupsTree.EndUpdate();
					extendedSearchPreviewPanel.ResumeLayout();
					break;
				}
				case SearchFormWorkspace.Quick:
				{
					quickSearchResultsGrid.EventManager.AllEventsEnabled = true;
					quickSearchResultsGrid.EndUpdate();
					quickSearchResultGroupsTree.EventManager.AllEventsEnabled = true;
					quickSearchResultGroupsTree.EndUpdate();
					quickSearchPreviewPanel.ResumeLayout();
					break;
				}
			}

			// Redo the previewpanel layout to correct the scrollbar
			PerformPreviewPanelLayout(workspace);



			paddingPanel.EndUpdate();
		}

		#endregion

		#endregion
		internal async Task RunQueryAsync(string query)
		{
			// An empty or null query leaves the current search unchanged. Any failure is only
			// recorded in telemetry and is not shown to the user.
			if (string.IsNullOrEmpty(query))
			{
				return;
			}

			try
			{
				switch (ActiveWorkspace)
				{
					case SearchFormWorkspace.Extended:
						{
							extendedSearchCriteriaEditor.Text = query;
							await BuildExtendedSearchFromQueryAsync(query);
							await StartExtendedSearchAsync();
							break;
						}

					default:
						{
							quickSearchCriteriaEditor.Text = query;
							await StartQuickSearchAsync();
							break;
						}
				}
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored);
			}
		}

		private void SelectMatch(bool up, bool allowNextOrPrevRow)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				// Get the active display items
				List<Control> previewControls = null;
				Panel previewPanel = null;
				UltraGrid resultsGrid = null;
				switch (ActiveWorkspace)
				{
					case SearchFormWorkspace.Extended:
						resultsGrid = extendedSearchResultsGrid;
						previewControls = _extendedSearchPreviewControls;
						previewPanel = extendedSearchPreviewPanel;
						break;

					case SearchFormWorkspace.Quick:
						resultsGrid = quickSearchResultsGrid;
						previewControls = _quickSearchPreviewControls;
						previewPanel = quickSearchPreviewPanel;
						break;
				}

				// Check if preview is active and we have some fields
				if (previewPanel.Visible && previewControls.Any())
				{
					try
					{
						paddingPanel.BeginUpdate();

						// Make the preview panel unpaint to avoid flickering.
						previewPanel.SuspendLayout();

						Control activeControl = null;

						// If there is earlier active preview control use it
						if (_lastActivePreviewControl != null &&
						    previewControls.Contains(_lastActivePreviewControl))
						{
							activeControl = _lastActivePreviewControl;

							// If it is not text editor go to the next one.
							if (activeControl is TextEditor editor == false)
							{
								// A non-editor control keeps no caret, so the search starts in the
								// neighbouring control and wraps round at both ends of the list.
								int i = previewControls.IndexOf(activeControl);

								if (up)
								{
									if (i == 0)
										i = previewControls.Count - 1;
									else
										i--;
								}
								else
								{
									if (i == previewControls.Count - 1)
										i = 0;
									else
										i++;
								}

								activeControl = previewControls[i];

								if (activeControl is TextEditor activeTextEditor)
								{
									if (up)
									{
										// Going up, the caret is placed at the end of the text so
										// the backward scan covers all of it. Going down, it is
										// placed at 0 so the forward scan does the same.
										activeTextEditor.Select(activeTextEditor.TextLength, 0);
									}
									else
									{
										activeTextEditor.Select(0, 0);
									}
								}
							}
						}
						else
						{
							if (up)
							{
								activeControl = previewControls[previewControls.Count - 1];
							}
							else
							{
								activeControl = previewControls[0];
							}

							// Set the selection start incase of text editors to 0 so it does not highlight the first match found.
							if (activeControl is TextEditor activeTextEditor)
							{
								if (up)
								{
									activeTextEditor.Select(activeTextEditor.TextLength, 0);
								}
								else
								{
									activeTextEditor.Select(0, 0);
								}
							}
						}

						// Iterate through controls until we find a match.
						for (int i = 0; i < 1000; i++)
						{
							// A control that is not a text editor cannot hold highlights, so it
							// just takes the focus and the search stops there.
							if (!(activeControl is TextEditor textEditor))
							{
								activeControl.Select();
								break;
							}

							// Get the current position in the text editor
							int selStart = textEditor.SelectionStart;

							// Get the current selection length.
							int selLength = textEditor.SelectionLength;

							int selectStart = -1;
							int selectLength = -1;

							if (up)
							{
								// iterate from the current selection backwards
								for (int j = selStart - 1; j >= 0; j--)
								{
									// Set the selection
									textEditor.Select(j, 1);

									// Matches are found only by their highlight, i.e. a selection
									// back colour that differs from the editor's back colour. Each
									// character is selected on its own to read it, so the editor's
									// selection changes on every step until a match is chosen.
									if (selectStart == -1)
									{
										// If not started check if this character is highlighted
										if (textEditor.SelectionBackColor != textEditor.BackColor)
										{
											// Walking backwards, selectStart is first set one past
											// the last highlighted character, so it marks the
											// exclusive end of the match until its start is found.
											selectStart = j + 1;
										}
									}
									else
									{
										// If started check the highlight removed
										if (textEditor.SelectionBackColor == textEditor.BackColor)
										{
											// Worked example: with the caret at 10, characters 7
											// to 9 highlighted and 6 not, the scan sets
											// selectStart to 10 at j = 9 and stops at j = 6.
											// Length is 10 - 6 - 1 = 3 and start becomes 7, which
											// selects characters 7 to 9.
											selectLength = selectStart - j - 1;
											selectStart = j + 1;

											// Search was found stop backwards iteration.
											break;
										}
									}
								}
							}
							else
							{
								// iterate from the current selection forward
								for (int j = selStart + selLength; j < textEditor.TextLength; j++)
								{
									// Set the selection
									textEditor.Select(j, 1);

									if (selectStart == -1)
									{
										// If not started check if this character is highlighted
										if (textEditor.SelectionBackColor != textEditor.BackColor)
										{
											selectStart = j;
										}
									}
									else
									{
										// If started check th highlight removed
										if (textEditor.SelectionBackColor == textEditor.BackColor)
										{
											// Worked example: with no selection at 0 and
											// characters 4 to 6 highlighted, selectStart is 4 and
											// the scan stops at j = 7. Length is 7 - 4 = 3.
											selectLength = j - selectStart;

											// Search was found stop forward iteration.
											break;
										}
									}
								}
							}

							// Found something highlighted
							if (selectStart != -1)
							{
								// Frontward search ended without deselection of character
								if (selectLength == -1)
								{
									// The scan ran off the text while still inside a highlight.
									// Going up, the match reaches index 0, so selectStart (its
									// exclusive end) becomes the length. Going down, the match
									// runs to TextLength, for example from 4 to 6 in a 6-character
									// text gives length 2.
									if (up)
									{
										// Set the selection to the beginning of the field if we search backwards
										selectLength = selectStart;
										selectStart = 0;
									}
									else
									{
										// Select the remaining text since it was higlighted. 
										selectLength = textEditor.TextLength - selectStart;
									}
								}

								// The editor takes the focus first, so the following Select(start,
								// length) shows as the visible selection.
								textEditor.Select();
								textEditor.Select(selectStart, selectLength);
								break;
							}

							// did not find something in this control so move to next control.
							int index = previewControls.IndexOf(activeControl);

							if (up)
							{
								if (index == 0)
								{
									// If was a preview control we should try to move to the next item in the result grid.
									if (allowNextOrPrevRow)
									{
										var preItem = GetSelectedDisplayItem();
										resultsGrid.PerformAction(UltraGridAction.PrevRow);

										var newItem = GetSelectedDisplayItem();
										if (preItem != newItem)
										{
											SelectMatch(up, false);
										}

										return;
									}

									// When moving to another row is not allowed, the search wraps
									// round inside the same item's preview fields.
									index = previewControls.Count - 1;
								}
								else
								{
									index--;
								}
							}
							else
							{
								if (index == previewControls.Count - 1)
								{
									if (allowNextOrPrevRow)
									{
										var preItem = GetSelectedDisplayItem();
										resultsGrid.PerformAction(UltraGridAction.NextRow);

										var newItem = GetSelectedDisplayItem();
										if (preItem != newItem)
										{
											SelectMatch(up, false);
										}

										return;
									}

									index = 0;
								}
								else
								{
									index++;
								}
							}

							activeControl = previewControls[index];
							if (activeControl is TextEditor activeTextEditor)
							{
								if (up)
								{
									activeTextEditor.Select(activeTextEditor.TextLength, 0);
								}
								else
								{
									activeTextEditor.Select(0, 0);
								}
							}
						}
					}
					finally
					{
						previewPanel.ResumeLayout();
						paddingPanel.EndUpdate();


						// Check if the screen lost focus and is visible
						if (ControlUtility.GetActiveControlResolved(this) is TextEditor te)
						{
							// Once layout is resumed, the caret of the focused editor is compared
							// with the panel's screen bounds, and the panel is scrolled only when
							// the caret lies outside them.
							var rect = te.PointToScreen(te.GetPositionFromCharIndex(te.SelectionStart)).Y;
							var topLimit = previewPanel.Parent.PointToScreen(new Point(0, previewPanel.Top)).Y;
							var bottomLimit = previewPanel.Parent.PointToScreen(new Point(0, previewPanel.Bottom)).Y;

							if (rect < topLimit || rect > bottomLimit)
							{
								var otherRect = previewPanel.PointToClient(new Point(0, rect)).Y;
								// AutoScrollPosition reads as a negative offset but is set with a
								// positive one, so the current offset is negated before the
								// caret's offset inside the panel is added.
								previewPanel.AutoScrollPosition = new Point(0, -previewPanel.AutoScrollPosition.Y + otherRect);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void SelectNextMatch(bool up)
		{

			// Get the active display items
			List<Control> previewControls = null;
			Panel previewPanel = null;
			UltraGrid resultsGrid = null;
			switch (ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					resultsGrid = extendedSearchResultsGrid;
					previewControls = _extendedSearchPreviewControls;
					previewPanel = extendedSearchPreviewPanel;
					break;

				case SearchFormWorkspace.Quick:
					resultsGrid = quickSearchResultsGrid;
					previewControls = _quickSearchPreviewControls;
					previewPanel = quickSearchPreviewPanel;
					break;
			}

			var textEditor = SetActiveTextEditor(up);

			if (textEditor == null)
			{
				return;
			}

			SelectNextMatchInTextEditor(textEditor, up);
		}

		/// <summary>
		/// Returns the preview control that the match search starts from, or null when that control
		/// is not a text editor. It requires a non-empty preview list for the active workspace.
		/// </summary>
		private TextEditor SetActiveTextEditor(bool up)
		{
			List<Control> previewControls = null;

			switch (ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					previewControls = _extendedSearchPreviewControls;
					break;

				case SearchFormWorkspace.Quick:
					previewControls = _quickSearchPreviewControls;
					break;
			}

			Control activeControl = null;

			// If there is earlier active preview control use it
			if (_lastActivePreviewControl != null &&
				previewControls.Contains(_lastActivePreviewControl))
			{
				activeControl = _lastActivePreviewControl;

				// If it is not text editor go to the next one.
				if (activeControl is TextEditor editor == false)
				{
					int i = previewControls.IndexOf(activeControl);

					if (up)
					{
						if (i == 0)
							i = previewControls.Count - 1;
						else
							i--;
					}
					else
					{
						if (i == previewControls.Count - 1)
							i = 0;
						else
							i++;
					}

					activeControl = previewControls[i];

					if (activeControl is TextEditor activeTextEditor)
					{
						if (up)
						{
							activeTextEditor.Select(activeTextEditor.TextLength, 0);
						}
						else
						{
							activeTextEditor.Select(0, 0);
						}
					}
				}
			}
			else
			{
				if (up)
				{
					activeControl = previewControls[previewControls.Count - 1];
				}
				else
				{
					activeControl = previewControls[0];
				}

				// Set the selection start incase of text editors to 0 so it does not highlight the first match found.
				if (activeControl is TextEditor activeTextEditor)
				{
					if (up)
					{
						activeTextEditor.Select(activeTextEditor.TextLength, 0);
					}
					else
					{
						activeTextEditor.Select(0, 0);
					}
				}
			}

			return activeControl is TextEditor textEditor ? textEditor : null;
		}

		private bool SelectNextMatchInTextEditor(TextEditor textEditor, bool up)
		{
			if (textEditor == null)
			{
				return false;
			}

			// With no selection, or a selection at 0 when searching up, the editor is reset to its
			// end or its start so the whole text is scanned in the search direction.
			if ((up && textEditor.SelectionStart == 0) ||
				textEditor.SelectionLength == 0)
			{
				if (up)
				{
					textEditor.Select(textEditor.TextLength, 0);
				}
				else
				{
					textEditor.Select(0, 0);
				}
			}

			// Get the current position in the text editor
			int selStart = textEditor.SelectionStart;

			// Get the current selection length.
			int selLength = textEditor.SelectionLength;

			int selectStart = -1;
			int selectLength = -1;

			if (up)
			{
				// iterate from the current selection backwards
				for (int j = selStart - 1; j >= 0; j--)
				{
					// Set the selection
					textEditor.Select(j, 1);

					if (selectStart == -1)
					{
						// If not started check if this character is highlighted
						if (textEditor.SelectionBackColor != textEditor.BackColor)
						{
							selectStart = j + 1;
						}
					}
					else
					{
						// If started check the highlight removed
						if (textEditor.SelectionBackColor == textEditor.BackColor)
						{
							selectLength = selectStart - j - 1;
							selectStart = j + 1;

							// Search was found stop backwards iteration.
							break;
						}
					}
				}
			}
			else
			{
				// iterate from the current selection forward
				for (int j = selStart + selLength; j < textEditor.TextLength; j++)
				{
					// Set the selection
					textEditor.Select(j, 1);

					if (selectStart == -1)
					{
						// If not started check if this character is highlighted
						if (textEditor.SelectionBackColor != textEditor.BackColor)
						{
							selectStart = j;
						}
					}
					else
					{
						// If started check th highlight removed
						if (textEditor.SelectionBackColor == textEditor.BackColor)
						{
							selectLength = j - selectStart;

							// Search was found stop forward iteration.
							break;
						}
					}
				}
			}

			// Found something highlighted
			if (selectStart != -1)
			{
				// Frontward search ended without deselection of character
				if (selectLength == -1)
				{
					if (up)
					{
						// Set the selection to the beginning of the field if we search backwards
						selectLength = selectStart;
						selectStart = 0;
					}
					else
					{
						// Select the remaining text since it was higlighted. 
						selectLength = textEditor.TextLength - selectStart;
					}
				}

				textEditor.Select();
				textEditor.Select(selectStart, selectLength);
				return true;
			}

			return false;
		}

		private bool SelectNextTextEditor(bool up)
		{
			return true;
		}

		private bool SelectNextResultItem(bool up)
		{
			return true;
		}

		private bool SelectNextResultGroup(bool up)
		{
			return true;
		}

		private bool SetKnowledgeItemsAsProjectShell(bool selectedOnly)
		{
			List<KnowledgeItem> knowledgeItems;
			KnowledgeItemFilter filter;

			if (selectedOnly)
			{
				knowledgeItems = GetSelectedKnowledgeItems();

				if (knowledgeItems == null)
				{
					return false;
				}

				// Items that are no longer in the project are removed first, and an empty result
				// shows a message instead of setting an empty filter.
				knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItems.Contains(item));

				if (!knowledgeItems.Any())
				{
					MessageBox.Show(this,
									Strings.SearchForm_CannotCreateSelectionKnowledgeItems,
									ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk);

					return false;
				}

				filter = new KnowledgeItemFilter(knowledgeItems,
												 KnowledgeItemFilterTypeInternal.SelectedKnowledgeItems);
			}
			else
			{
				Query query = ActiveWorkspace == SearchFormWorkspace.Extended ? _extendedSearchLastQuery : _quickSearchLastQuery;
				var gridRows = ActiveWorkspace == SearchFormWorkspace.Extended
					? extendedSearchResultsGrid.Rows.ToArray()
					: quickSearchResultsGrid.Rows.ToArray();
				// Several rows can show the same knowledge item, so the items are keyed by Id and
				// each one is kept only once. Rows whose entity is not a knowledge item are
				// skipped.
				var uniqueById = new System.Collections.Generic.Dictionary<Guid, KnowledgeItem>();
				foreach (var gridRow in gridRows)
				{
					if (!(gridRow.ListObject is SearchDisplayItem item))
					{
						continue;
					}
					if (item.CitaviEntity is KnowledgeItem direct)
						uniqueById[direct.Id] = direct;
				}

				knowledgeItems = uniqueById.Values.ToList();

				knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItems.Contains(item));

				if (!knowledgeItems.Any())
				{
					MessageBox.Show(this,
									Strings.SearchForm_CannotCreateSelectionKnowledgeItems,
									ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk);

					return false;
				}

				filter = new KnowledgeItemFilter(knowledgeItems, query.ToString());
			}

			// The new filter replaces all existing knowledge organizer filters rather than being
			// added to them.
			ProjectShell.PrimaryMainForm.KnowledgeOrganizerFilterSet.Filters
						.ReplaceBy(new List<KnowledgeItemFilter> { filter });

			// Make sure the main application is visible and the window focused.
			ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
			Program.ActivateForm(ProjectShell.PrimaryMainForm);

			return true;
		}

		private async Task<bool> SetReferencesAsProjectShell(bool selectedOnly, Reference targetActive = null)
		{
			Query query = ActiveWorkspace == SearchFormWorkspace.Extended ? _extendedSearchLastQuery : _quickSearchLastQuery;

			var references = selectedOnly ? GetSelectedReferences() : GetReferences(null);

			if (references == null)
			{
				return false;
			}

			references.RemoveAll(item => !Project.References.Contains(item));

			if (!references.Any())
			{
				MessageBox.Show(this,
								Strings.SearchForm_CannotCreateSelection3,
								ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);

				return false;
			}

			if (targetActive == null)
			{
				var resultsGrid = ActiveWorkspace == SearchFormWorkspace.Extended
					? extendedSearchResultsGrid
					: quickSearchResultsGrid;

				var activeDisplayItem = resultsGrid.ActiveRow?.ListObject as SearchDisplayItem;
				// The active reference is taken from the active row's entity, otherwise from the
				// row's reference, and otherwise from the first selected reference.
				targetActive = activeDisplayItem?.CitaviEntity as Reference ?? activeDisplayItem?.Reference;

				if (targetActive == null)
				{
					var selectedRefs = GetSelectedReferences();
					targetActive = selectedRefs?.FirstOrDefault();
				}
			}

			// Ensure targetActive is valid after filtering
			if (targetActive != null && !references.Contains(targetActive))
				targetActive = null;

			var filter = selectedOnly
				? new ReferenceFilter(references, ReferenceFilterTypeInternal.SelectedReferences)
				: new ReferenceFilter(references, query.ToString());

			// Make sure the main application is visible and the window focused.
			ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;

			// Suppress re-selection from filter-set applying when we deliberately select
			// a different reference right after.
			var navGrid = ProjectShell.PrimaryMainForm.ReferenceEditorNavigationGrid;
			// The flag must stay set only while the filter is applied. The finally block resets it
			// even when ReplaceBy throws, so later filter changes are not affected.
			ProjectShell.PrimaryMainForm._suppressSelectionOnFilterChange = true;
			try
			{
				// Deselect rows BEFORE applying the filter so nothing auto-selects
				// while the grid rebinds.
				navGrid.Selected.Rows.Clear();
				ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters
					.ReplaceBy(new List<ReferenceFilter> { filter });
			}
			finally
			{
				ProjectShell.PrimaryMainForm._suppressSelectionOnFilterChange = false;
			}

			// Apply the target only if it differs from the current main-form ActiveReference;
			// otherwise the user's search-form selection would be ignored.
			if (targetActive != null && ProjectShell.PrimaryMainForm.ActiveReference != targetActive)
			{
				ProjectShell.PrimaryMainForm.ActiveReference = targetActive;
			}

			Program.ActivateForm(ProjectShell.PrimaryMainForm);

			// The PDF search only runs when a preview control exists. Otherwise a completed task
			// is awaited.
			await (ProjectShell.PrimaryMainForm?.PreviewControl?.ExecutePdfSearch(query) ?? Task.CompletedTask);

			return true;
		}

		#region SetQuery

		public void SetQuery(string queryString)
		{
			switch (ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					if (!extendedSearchDefinitionInnerPanel.Visible)
					{
						try
						{
							// Stop painting
							SuspendGui();

							extendedSearchResultsSplitContainer.Visible = false;
							extendedSearchDefinitionInnerPanel.Visible = true;

							contextMenuButton.Visible = false;
							selectionButton.Visible = false;
							extendedSearchStartButton.Text = ControlTexts.SearchForm_extendedSearchStartButton;
						}
						finally
						{
							// Resume painting
							ResumeGui();
						}
					}

					if (!string.IsNullOrEmpty(queryString))
					{
						extendedSearchCriteriaEditor.Text = queryString;
						extendedSearchCriteriaEditor.SelectAll();
						extendedSearchCriteriaEditor.SelectionColor = Color.Black;

						foreach (Match match in _fieldRegex.Matches(queryString))
						{
							// Each match ends in one separator character, which is dropped before
							// the field name is looked up. Only known fields are coloured blue.
							if (VirtualSearchField.Exists(match.Value.Substring(0, match.Value.Length - 1)))
							{
								extendedSearchCriteriaEditor.Select(match.Index, match.Length);
								extendedSearchCriteriaEditor.SelectionColor = Color.Blue;
							}
						}

						// Modifiers are coloured after the fields, so they keep the grey colour
						// where the two overlap.
						foreach (Match match in _modifierRegex.Matches(queryString))
						{
							extendedSearchCriteriaEditor.Select(match.Index, match.Length);
							extendedSearchCriteriaEditor.SelectionColor = KnownColors.DarkLineGray;
						}

						// The caret is moved to the end so that later typing does not take on the
						// last colour that was applied.
						extendedSearchCriteriaEditor.Select(queryString.Length, 0);

						var query = QueryParser.Parse("full", queryString);
						SetExtendedQuery(query);
						criteriaEditor1.Select();
						criteriaEditor1.SelectAll();
					}

					break;

				case SearchFormWorkspace.Quick:
					quickSearchCriteriaEditor.Text = queryString;
					break;
			}
		}

		#endregion

		#region SuspendGui

		private void SuspendGui()
		{
			SuspendGui(ActiveWorkspace);
		}

		private void SuspendGui(SearchFormWorkspace workspace)
		{
			if (_firstActivation)
			{
				return;
			}

			// The padding panel is suspended before the grid and the tree, and ResumeGui releases
			// it after them, so the whole area is redrawn only once.
			paddingPanel.BeginUpdate();

			switch (workspace)
			{
				case SearchFormWorkspace.Extended:
					extendedSearchResultsGrid.EventManager.AllEventsEnabled = false;
					extendedSearchResultsGrid.BeginUpdate();
					extendedSearchResultGroupsTree.EventManager.AllEventsEnabled = false;
					extendedSearchResultGroupsTree.BeginUpdate();
					extendedSearchPreviewPanel.SuspendLayout();
					break;

				case SearchFormWorkspace.Quick:
					quickSearchResultsGrid.EventManager.AllEventsEnabled = false;
					quickSearchResultsGrid.BeginUpdate();
					quickSearchResultGroupsTree.EventManager.AllEventsEnabled = false;
					quickSearchResultGroupsTree.BeginUpdate();
					quickSearchPreviewPanel.SuspendLayout();
					break;
			}

		}
		#endregion
	}
}
