/*
 * Event handlers for a search window with quick-search, extended-search and saved-searches
 * workspaces, each quick or extended one having its own result-groups tree, results grid and
 * preview panel. Selecting a group refreshes the grid, selecting grid rows refreshes the preview,
 * and preview controls carry a TagClass in their Tag that names the entity and property to open.
 * Help text follows the control under focus, and a timer puts back the workspace's default help.
 * The _eventsEnabled flag, shared by several handlers, keeps them from reacting while the form
 * itself changes checkbox, tab or list-editor state.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using CheckBox = ZenlaNia.Controls.CheckBox;
using TextEditor = ZenlaNia.Controls.TextEditor;
using UltraGrid = ZenlaNia.Controls.UltraGrid;
using Panel = System.Windows.Forms.Panel;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region EventHandlers

		private void ChangeHelpContext(object sender, EventArgs e)
		{
			// Senders are checked in a fixed order, and the first match picks the help topic;
			// unmatched senders in the extended workspace fall back to the extended-search topic
			// at once.
			bool helpFound = false;
			if (sender == quickSearchMatchCaseCheckBox || sender == extendedSearchMatchCaseCheckBox)
			{
				helpBox.ShowHelp(HelpContext.SearchFormMatchCase);
				helpFound = true;
			}
			else if ((sender == quickSearchMatchEquivalentCharactersCheckBox)
				|| (sender == extendedSearchMatchEquivalentCharactersCheckBox)
				|| (sender == quickSearchEditEquivalentCharactersLabel)
				|| (sender == extendedSearchEditEquivalentCharactersLabel))
			{
				helpBox.ShowHelp(HelpContext.SearchFormMatchEquivalentCharacters);
				helpFound = true;
			}
			else if (sender == quickSearchMatchWholeWordCheckBox || sender == extendedSearchMatchWholeWordCheckBox)
			{
				helpBox.ShowHelp(HelpContext.SearchFormMatchWholeWord);
				helpFound = true;
			}
			else if (sender == saveSavedSearchButton)
			{
				helpBox.ShowHelp(HelpContext.SearchFromSaveCollection);
				helpFound = true;
			}
			else if ((sender == quickSearchResultsGrid)
				|| (sender == extendedSearchResultsGrid)
				|| (sender == quickSearchPreviewPanel)
				|| (sender == extendedSearchPreviewPanel)
				|| (sender == quickSearchResultGroupsTree)
				|| (sender == extendedSearchResultGroupsTree))
			{
				helpBox.ShowHelp(HelpContext.PreviewWindowControls);
				helpFound = true;
			}
			if (!helpFound && ActiveWorkspace == SearchFormWorkspace.Extended)
			{
				helpBox.ShowHelp(HelpContext.SearchFormExtendedSearch);
				helpFound = true;
			}
			// A shown topic stops any pending reset; otherwise (for example an unmatched sender in
			// the quick workspace) the timer is started so showHelpTimer_Tick later restores the
			// workspace default.
			if (helpFound)
			{
				showHelpTimer.Stop();
			}
			else
			{
				showHelpTimer.Start();
			}
		}

		private void contextMenuButton_Click(object sender, EventArgs e)
		{
			UltraGrid resultItemsGrid;
			Tree resultGroupsTree;
			// Any workspace other than Extended, including SavedSearches, uses the quick-search
			// grid and tree.
			switch (this.ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					resultItemsGrid = this.extendedSearchResultsGrid;
					resultGroupsTree = this.extendedSearchResultGroupsTree;
					break;
				default:
				case SearchFormWorkspace.Quick:
					resultItemsGrid = this.quickSearchResultsGrid;
					resultGroupsTree = this.quickSearchResultGroupsTree;
					break;
			}
			// A menu is shown only when both an active row and an active group node exist and
			// their payloads have the expected types.
			if (resultItemsGrid.ActiveRow != null && resultGroupsTree.ActiveNode != null)
			{
				if (resultGroupsTree.ActiveNode.Tag is SearchResultGroup resultGroup && resultItemsGrid.ActiveRow.ListObject is SearchDisplayItem displayItem)
				{
					// Screen point at the lower-left corner of the button, converted through its
					// parent because Left and Bottom are in the parent's coordinates.
					Point location = this.contextMenuButton.Parent.PointToScreen(new Point(this.contextMenuButton.Left, this.contextMenuButton.Bottom));
					// The group type of the active tree node picks the popup, using the same menu
					// keys as searchResultsGrid_MouseUp.
					switch (resultGroup.ResultGroupType)
					{
						case SearchResultGroupType.References:
							((PopupMenuTool)toolbarsManager.Tools["ReferencesContextMenu"]).ShowPopup(location, this.RectangleToScreen(this.contextMenuButton.Bounds), DropDownPosition.BelowOrigin);
							break;
						case SearchResultGroupType.KnowledgeItems:
							((PopupMenuTool)toolbarsManager.Tools["KnowledgeItemsContextMenu"]).ShowPopup(location, this.RectangleToScreen(this.contextMenuButton.Bounds), DropDownPosition.RightOfOrigin);
							break;
						case SearchResultGroupType.TaskItems:
							((PopupMenuTool)toolbarsManager.Tools["TaskItemsContextMenu"]).ShowPopup(location, this.RectangleToScreen(this.contextMenuButton.Bounds), DropDownPosition.RightOfOrigin);
							break;
						default:
							((PopupMenuTool)toolbarsManager.Tools["StandardContextMenu"]).ShowPopup(location, this.RectangleToScreen(this.contextMenuButton.Bounds), DropDownPosition.RightOfOrigin);
							break;
					}
				}
			}
		}

		private void defaultSearchesButton_Click(object sender, EventArgs e)
		{
			Control senderButton = (Control)sender;
			// Screen point directly below the button's lower-left corner, so the menu drops down
			// under it.
			Point location = senderButton.Parent.PointToScreen(new Point(senderButton.Location.X, senderButton.Location.Y + senderButton.Height));
			((PopupMenuTool)toolbarsManager.Tools["DefaultSearchesMenu"]).ShowPopup(location, senderButton);
		}

		private void editEquivalentCharactersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProjectShell.ShowEquivalentCharactersListDialog(this);
		}

		private void fullReferenceEditor_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The Tag is expected to hold the Reference; with any other Tag the `as` cast
				// yields null.
				Reference reference = ((Control)sender).Tag as Reference;
				// The reference may have been removed from the project since the results were
				// built, so it is opened only if the project still holds it.
				if (Project.Contains(reference))
				{
					ProjectShell.ShowCitaviEntity(reference, null);
				}
				else
				{
					MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				// Restored in finally so the wait cursor cannot stay after an exception.
				Cursor = Cursors.Default;
			}
		}

		private void fullReferenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Reference reference = ((Control)sender).Tag as Reference;
				if (Project.Contains(reference))
				{
					ProjectShell.ShowCitaviEntity(reference, null);
				}
				else
				{
					MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private async void searchResultsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			try
			{
				// Because the finally block runs only after the awaited refresh finishes, the GUI
				// stays suspended and the wait cursor shown for the whole preview rebuild.
				this.Cursor = Cursors.WaitCursor;
				this.SuspendGui();
				await this.RefreshPreviewAsync();
			}
			finally
			{
				this.ResumeGui();
				this.Cursor = Cursors.Default;
			}
		}

		private async void searchResultsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			UltraGrid resultItemsGrid = (UltraGrid)sender;

			// Only a double-click that lands on a row bound to a SearchDisplayItem does anything;
			// clicks on empty grid area are ignored.
			if (resultItemsGrid.GetListObjectFromPoint(e.Location) is SearchDisplayItem displayItem)
				{
				switch (this.GetSelectedResultGroupType())
				{
					case SearchResultGroupType.References:
						// Prefers the entity itself when it is a Reference, otherwise the
						// reference the display item belongs to, and passes it as the item to make
						// active.
						Reference clickedReference = displayItem.CitaviEntity as Reference ?? displayItem.Reference;
						// The form closes only when the handing-over of references reports
						// success.
						if (await this.SetReferencesAsProjectShell(selectedOnly: false, clickedReference))
							this.Close();
						break;
					case SearchResultGroupType.KnowledgeItems:
						if (this.SetKnowledgeItemsAsProjectShell(selectedOnly: false))
							this.Close();
						break;
					default:
						// Other entity types are opened with this form as parent, or the
						// item-deleted message is shown if the project no longer holds the entity.
						if (this.Project.Contains(displayItem.CitaviEntity))
						{
							this.ProjectShell.ShowCitaviEntity(displayItem.CitaviEntity, null, parent: (ProjectShellForm)this);
						}
						else
						{
							MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
				}
			}
		}

		private async void searchResultsGrid_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				UltraGrid resultItemsGrid = (UltraGrid)sender;
				if (resultItemsGrid.GetRowFromPoint(e.Location) is UltraGridRow row)
				{
					// A right-click on an already selected row keeps the current, possibly
					// multi-row, selection; only an unselected row replaces it.
					if (row.Selected == false)
					{
						try
						{
							this.Cursor = Cursors.WaitCursor;
							this.SuspendGui();
							// The selection is cleared first so that the right-clicked row ends up
							// as the only selected and active row, and the preview matches it
							// before the context menu appears on mouse-up.
							resultItemsGrid.Selected.Rows.Clear();
							resultItemsGrid.ActiveRow = row;
							row.Selected = true;
							await this.RefreshPreviewAsync();
						}
						finally
						{
							this.ResumeGui();
							this.Cursor = Cursors.Default;
						}
					}
				}
			}
		}

		private void searchResultsGrid_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				SearchResultGroupType? resultGroupType = this.GetSelectedResultGroupType();
				SearchDisplayItem displayItem = this.GetSelectedDisplayItem();

				// No menu appears unless a group is selected and a display item is selected.
				if (resultGroupType != null && displayItem != null)
				{
					switch (resultGroupType)
					{
						case SearchResultGroupType.References:
							this.toolbarsManager.ShowPopup("ReferencesContextMenu");
							break;
						case SearchResultGroupType.KnowledgeItems:
							this.toolbarsManager.ShowPopup("KnowledgeItemsContextMenu");
							break;
						case SearchResultGroupType.TaskItems:
							this.toolbarsManager.ShowPopup("TaskItemsContextMenu");
							break;
						default:
							this.toolbarsManager.ShowPopup("StandardContextMenu");
							break;
					}
				}
			}
		}

		private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			// Ignored while the form changes the tab itself.
			if (this._eventsEnabled)
			{
				switch (this.ActiveWorkspace)
				{
					case SearchFormWorkspace.Extended:
						try
						{
							this.SuspendGui();
							this.helpBox.ShowHelp(HelpContext.SearchFormExtendedSearch);
							bool foundAnyResults = false;
							bool foundAnyReferences = false;
							// Extended results count only when the results split container is
							// visible and the grid has a data source.
							if (this.extendedSearchResultsSplitContainer.Visible && this.extendedSearchResultsGrid.DataSource != null)
							{
								foundAnyResults = true;
								SearchDisplayCollection results = (SearchDisplayCollection)this.extendedSearchResultsGrid.DataSource;
								// The scan stops at the first Reference; the selection button is
								// offered only when at least one result is a reference.
								foreach (SearchDisplayItem displayItem in results)
								{
									if (displayItem.CitaviEntity is Reference)
									{
										foundAnyReferences = true;
										break;
									}
								}
							}
							// A non-null but empty data source still counts as results: the
							// context menu button shows and the selection button stays hidden.
							if (foundAnyResults)
							{
									this.contextMenuButton.Visible = true;
								this.selectionButton.Visible = foundAnyReferences;
							}
							else
							{
								this.contextMenuButton.Visible = false;
								this.selectionButton.Visible = false;
							}

							// Enter in this workspace starts the extended search.
							this.AcceptButton = this.extendedSearchStartButton;
						}
						finally
						{
							this.ResumeGui();
						}
						break;
					case SearchFormWorkspace.Quick:
						try
						{
							this.SuspendGui();
							this.helpBox.ShowHelp(HelpContext.SearchFormQuickSearch);
							bool foundAnyResults = false;
							bool foundAnyReferences = false;
							// Enter in this workspace starts the quick search.
							this.AcceptButton = this.quickSearchStartButton;
							if (this.quickSearchResultsGrid.DataSource != null)
							{
								foundAnyResults = true;
								SearchDisplayCollection results = (SearchDisplayCollection)this.quickSearchResultsGrid.DataSource;
								foreach (SearchDisplayItem displayItem in results)
								{
									if (displayItem.CitaviEntity is Reference)
									{
										foundAnyReferences = true;
										break;
									}
								}
							}
							if (foundAnyResults)
							{
								this.contextMenuButton.Visible = true;
								this.selectionButton.Visible = foundAnyReferences;
							}
							else
							{
								this.contextMenuButton.Visible = false;
								this.selectionButton.Visible = false;
							}
						}
						finally
						{
							this.ResumeGui();
						}
						break;
					case SearchFormWorkspace.SavedSearches:
						this.helpBox.ShowHelp(HelpContext.SearchFormCollections);
						// The saved-searches workspace hides the save button as well as both
						// result buttons.
						this.saveSavedSearchButton.Visible = false;
						this.contextMenuButton.Visible = false;
						this.selectionButton.Visible = false;
						break;
				}
				// Runs for every workspace once events are enabled, after the button states are
				// set.
				this.FocusFirstInputControl();
			}
		}

		private void matchCaseCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Checkbox changes made while events are disabled are not written to the QueryEngine
			// settings.
			if (this._eventsEnabled)
			{
				CheckBox checkBox = (CheckBox)sender;
				QueryEngine.MatchCase = !checkBox.Checked;
			}
		}

		private void matchEquivalentCharactersCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (this._eventsEnabled)
			{
				CheckBox checkBox = (CheckBox)sender;
				// The checkbox state is copied straight into the query engine setting used by
				// later searches.
				QueryEngine.MatchEquivalentCharacters = checkBox.Checked;
			}
		}

		private void matchWholeWordCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (this._eventsEnabled)
			{
				CheckBox checkBox = (CheckBox)sender;
				QueryEngine.MatchWholeWord = checkBox.Checked;
			}
		}

		private async void previewControl_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				Control control = (Control)sender;
				// Controls without a TagClass in their Tag are ignored.
				if (control.Tag is TagClass tag)
				{
					if (Project.Contains(tag.CitaviEntity))
					{
						// Only buttons tagged with the full-text location property open a preview;
						// other senders do nothing after the existence check.
						if (sender is Button button)
						{
							if (tag.Property == LocationPropertyDescriptor.FullText)
							{
								Query query = null;
								// The last query of the active workspace is passed along; in the
								// saved-searches workspace it stays null.
								switch (this.ActiveWorkspace)
								{
									case SearchFormWorkspace.Extended:
										query = this._extendedSearchLastQuery;
										break;
									case SearchFormWorkspace.Quick:
										query = this._quickSearchLastQuery;
										break;
								}

								// The tagged entity must be a Location here, as the cast requires.
								await ProjectShell.ShowPreviewSearch((Location)tag.CitaviEntity, query, tag.ShowFullScreen);
							}
						}
					}
					else
					{
						MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void previewControl_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				Control control = (Control)sender;
				if (control.Tag is TagClass tag)
				{
					if (Project.Contains(tag.CitaviEntity))
					{
						// A text editor passes its selection start and length, so the opened
						// entity can show the same text position.
						if (sender is TextEditor textEditor)
						{
							ProjectShell.ShowCitaviEntity(tag.CitaviEntity, tag.Property, textEditor.SelectionStart, textEditor.SelectionLength);
						}
						else
						{
							ProjectShell.ShowCitaviEntity(tag.CitaviEntity, tag.Property);
						}
					}
					else
					{
						MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void previewControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys already handled elsewhere are left alone.
			if (e.Handled) return;

			switch (e.KeyCode)
			{
				case Keys.Enter:
					// Marked handled before the work, so Enter is not processed further by other
					// handlers.
					e.Handled = true;
					try
					{
						this.Cursor = Cursors.WaitCursor;
						Control control = (Control)sender;
						if (control.Tag is TagClass tag)
						{
							// Same behaviour as previewControl_DoubleClick, including the
							// selection pass-through for text editors.
							if (Project.Contains(tag.CitaviEntity))
							{
								if (sender is TextEditor textEditor)
								{
									ProjectShell.ShowCitaviEntity(tag.CitaviEntity, tag.Property, textEditor.SelectionStart, textEditor.SelectionLength);
								}
								else
								{
									ProjectShell.ShowCitaviEntity(tag.CitaviEntity, tag.Property);
								}
							}
							else
							{
								MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					finally
					{
						this.Cursor = Cursors.Default;
					}
					break;
			}
		}

		private void previewControl_GotFocus(object sender, EventArgs e)
		{
			// Only picture boxes and buttons are recorded; focus on any other preview control
			// keeps the previous value.
			if (sender is UltraPictureBox)
			{
				this._lastActivePreviewControl = (Control)sender;
			}
			else if (sender is Button)
			{
				this._lastActivePreviewControl = (Control)sender;
			}
		}

		private void previewControl_MouseWheel(object sender, MouseEventArgs e)
		{
			// Only the quick and extended workspaces have a preview panel.
			Panel previewsPanel = null;
			switch (this.ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					previewsPanel = this.extendedSearchPreviewPanel;
					break;
				case SearchFormWorkspace.Quick:
					previewsPanel = this.quickSearchPreviewPanel;
					break;
			}
			// AutoScrollPosition is read back as negative offsets but set with positive ones, so
			// the Y value is negated and the wheel delta subtracted; for example, scrolled to 300
			// with a delta of -120, the new position is 300 + 120 = 420, scrolling down.
			previewsPanel.AutoScrollPosition = new Point(0, -previewsPanel.AutoScrollPosition.Y - e.Delta);
		}

		private void previewLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				Control control = (Control)sender;
				if (control.Tag is TagClass tag)
				{
					if (Project.Contains(tag.CitaviEntity))
					{
						// Opens the entity with this form as parent, unlike the double-click and
						// Enter handlers.
						ProjectShell.ShowCitaviEntity(tag.CitaviEntity, tag.Property, parent: (ProjectShellForm)this);
					}
					else
					{
						MessageBox.Show(this, Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void previewPanel_Layout(object sender, LayoutEventArgs e)
		{
			Panel previewPanel = (Panel)sender;
			// Any panel other than the extended one is treated as the quick-search panel.
			var workspace = SearchFormWorkspace.Quick;
			if (previewPanel == this.extendedSearchPreviewPanel)
			{
				workspace = SearchFormWorkspace.Extended;
			}
			// A change of bounds reruns the preview layout for that workspace.
			if (string.CompareOrdinal(e.AffectedProperty, "Bounds") == 0)
			{
				PerformPreviewPanelLayout(workspace);
			}
			else if (e.AffectedProperty == "ChildIndex")
			{
				// A text editor whose child index changed and whose bottom lies below the panel's
				// bottom is remembered for previewTextEditor_SelectionChanged.
				if (e.AffectedControl is TextEditor && e.AffectedControl.Bottom > previewPanel.Bottom)
				{
					_layoutSelectionProblemTextEditor = (TextEditor)e.AffectedControl;
				}
			}
		}

		private void previewTextEditor_SelectionChanged(object sender, EventArgs e)
		{
			// Only the editor recorded by previewPanel_Layout is watched; other editors' selection
			// changes are ignored.
			if (sender == _layoutSelectionProblemTextEditor)
			{
				++_layoutSelectionProblemTextEditorCounter;
				// On the second selection change the selection is collapsed to its start, the
				// mouse pointer is moved to that character, and the record and counter are reset
				// so the editor is handled once.
				if (_layoutSelectionProblemTextEditorCounter == 2)
				{
					_layoutSelectionProblemTextEditor.Select(_layoutSelectionProblemTextEditor.SelectionStart, 0);
					Cursor.Position = _layoutSelectionProblemTextEditor.PointToScreen(_layoutSelectionProblemTextEditor.GetPositionFromCharIndex(_layoutSelectionProblemTextEditor.SelectionStart));
					_layoutSelectionProblemTextEditor = null;
					_layoutSelectionProblemTextEditorCounter = 0;
				}
			}
		}

		private void redrawPanel_Fill_Panel_MouseEnter(object sender, EventArgs e)
		{
			// Stops a pending help reset while the pointer is inside this panel.
			this.showHelpTimer.Stop();
		}

		private async void resultGroupsTree_AfterSelect(object sender, SelectEventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.SuspendGui();
				// Rebuilds the results for the newly selected group with the GUI suspended and the
				// wait cursor shown until the await finishes.
				await this.RefreshResultGroupAsync();
			}
			finally
			{
				this.ResumeGui();
				this.Cursor = Cursors.Default;
			}
		}

		private void searchInListEditor_AutoCompleted(object sender, EventArgs e)
		{
			if (this._eventsEnabled)
			{
				try
				{
					// Events are disabled so that setting the other editor's SelectedItem and the
					// tab state does not re-enter this or other guarded handlers.
					this._eventsEnabled = false;

					TextEditor textEditor = (TextEditor)sender;
					// Keeps the quick and extended "search in" editors showing the same list; only
					// the quick one moves focus on to the criteria editor.
					if (textEditor == this.quickSearchInListEditor)
					{
						this.extendedSearchInListEditor.SelectedItem = this.quickSearchInListEditor.SelectedItem;
						this.quickSearchCriteriaEditor.Select();
					}
					else if (textEditor == this.extendedSearchInListEditor)
					{
						this.quickSearchInListEditor.SelectedItem = this.extendedSearchInListEditor.SelectedItem;
					}

					Application.DoEvents();
					// A BackgroundWorker cannot be started while busy, so a running build is
					// cancelled and the loop pumps messages until it has stopped.
					if (this.searchListBackgroundWorker.IsBusy)
					{
						this.searchListBackgroundWorker.CancelAsync();
						while (this.searchListBackgroundWorker.IsBusy)
						{
							Application.DoEvents();
						}
					}

					// The context must be stored before the worker starts, because BuildSearchList
					// runs on the worker thread.
					this._searchInContext = (SearchInContext)textEditor.SelectedItem;
					this.searchListBackgroundWorker.RunWorkerAsync();
				}
				finally
				{
					// Re-enabled in finally so an exception cannot leave every guarded handler
					// switched off.
					this._eventsEnabled = true;
				}
			}
		}

		private void searchListBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the background worker thread, started by searchInListEditor_AutoCompleted.
			this.BuildSearchList();
		}

		private async void selectionButton_Click(object sender, EventArgs e)
		{
			// Hands over all results with no particular reference made active, closing the form on
			// success.
			if (await this.SetReferencesAsProjectShell(selectedOnly: false, targetActive: null))
				this.Close();
		}

		private void showHelpTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so each start of the timer gives one reset to the workspace's default
			// help.
			this.showHelpTimer.Stop();
			switch (this.ActiveWorkspace)
			{
				case SearchFormWorkspace.Extended:
					this.helpBox.ShowHelp(HelpContext.SearchFormExtendedSearch);
					break;
				case SearchFormWorkspace.Quick:
					this.helpBox.ShowHelp(HelpContext.SearchFormQuickSearch);
					break;
				case SearchFormWorkspace.SavedSearches:
					this.helpBox.ShowHelp(HelpContext.SearchFormCollections);
					break;
			}
		}

		private async void startTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so the initial query runs at most once.
			this.startTimer.Stop();
			if (string.IsNullOrEmpty(this._initialQuery)) return;
			await this.RunQueryAsync(this._initialQuery);
			// Cleared after the query so a later tick does not repeat it.
			this._initialQuery = null;
		}

		#endregion
	}
}
