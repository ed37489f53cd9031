/*
 * Switches the main form into its two AI workspaces: the AI assistant, via
 * ConfigureAiAssistantWorkspace, and AI paper search, via ChangeToAiPaperSearch. Each entry point
 * saves Knowledge Organizer settings first, then sizes the panes, selects the workspace's explorer
 * group and tab, reshapes toolbars and the status bar, and restores any earlier selection into the
 * right-pane preview. Both workspaces share the Reference Editor style toolbar set through
 * ConfigureMainToolbarForAiAssistant. Selection state is kept in form fields (such as
 * _activeAIReference and _aiPaperSearchActiveReference), so returning to a workspace can show the
 * same item again.
 */
using System;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		private void ConfigureAiAssistantWorkspace()
		{
			// Runs before any pane or toolbar changes, while ActiveWorkspace has not yet been
			// switched by these steps.
			SavePreviousWorkspaceSettings();
			InitializeAiAssistantPanels();
			ConfigureMainToolbarForAiAssistant();
			// The preview style is set before RestoreAiAssistantPreview so that any restored
			// preview uses the assistant's style.
			PreviewControl.Style = PreviewControlStyle.AiAssistantPreview;
			RestoreAiAssistantPreview();
			RefreshRightPanePreviewTools();
			LocalizeSplitterPanes(MainFormWorkspace.ReferenceEditor, ActiveKnowledgeOrganizerFilterTab);
			// This is async void and is not awaited, so the status bar setup and focus change
			// below run before the search finishes.
			ExecuteSearchIfRecommendationEntry();
			ConfigureStatusBarForAiAssistant();
			abstractLabel2.Select();
		}

		private void SavePreviousWorkspaceSettings()
		{
			// Only Knowledge Organizer state is saved; leaving any other workspace saves nothing
			// here.
			if (ActiveWorkspace != MainFormWorkspace.KnowledgeOrganizer) return;
			knowledgeOrganizerCategoriesEditor.SaveSettings();
			Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab = ActiveRightPaneTab;
		}

		private void InitializeAiAssistantPanels()
		{
			// The assistant needs a wider left pane (450 before ScaleX) than paper search (300).
			// The center pane's collapse threshold is kept equal to its minimum expanded width.
			ChangeLeftPaneMinExpandedWidth(450.ScaleX());
			CenterPaneMinExpandedWidth = 300.ScaleX();
			centerPanel.CollapseThreshold = CenterPaneMinExpandedWidth;

			// One-time setup, guarded by a flag, so a second visit reuses the panels built on the
			// first.
			if (!_aiAssistantInitialized) InitializeAiAssistant();

			mainExplorerBar.SelectedGroup = mainExplorerBar.Groups[MainFormWorkspace.AiAssistant.ToString()];

			mainTabControl.SelectedTab = mainTabControl.Tabs[MainFormWorkspace.AiAssistant.ToString()];

			var showAiAssistantTool = (StateButtonTool)workspaceTBM.Tools["ShowAiAssistant"];

			if (showAiAssistantTool.Checked == false)
			{
				showAiAssistantTool.Checked = true;
			}

			headingLabel.Text = string.Empty;
			MainTBM.SetContextMenuUltra(headingLabel, "ShortTitleContextMenu");

			// Each AI workspace keeps its own splitter layout in settings.
			ChangeSplitterLayout(Program.Settings.MainForm.AiAssistantActiveSplitterLayout);
		}

		private void ConfigureMainToolbarForAiAssistant()
		{
			// Store current states to restore them in the finally block
			var wasUpdating = MainTBM.IsUpdating;
			// Both prior states are captured so the finally block restores them as found instead
			// of forcing them on or off.
			var wasAllEventsEnabled = MainTBM.EventManager.AllEventsEnabled;

			try
			{
				// BeginUpdate and EndUpdate are paired only when no outer batch is running, so a
				// caller's batch is not ended early.
				if (!wasUpdating)
					MainTBM.BeginUpdate();

				// Events are off while tools change, so setting ShowReferenceEditor.Checked below
				// does not run its handlers. If a tool or toolbar key lookup throws, the finally
				// block still turns events back on.
				MainTBM.EventManager.AllEventsEnabled = false;

				// Hide things that shouldn't show and show things that should in this workspace
				MainTBM.Tools["EditQuotation"].SharedProps.Visible = false;
				MainTBM.Toolbars["KnowledgeOrganizer"].Visible = false;
				MainTBM.Toolbars["TaskPlanner"].Visible = false;
				MainTBM.Toolbars["ReferenceEditor"].Visible = true;
				MainTBM.Tools["FileMenu"].SharedProps.Visible = true;
				MainTBM.Tools["FileMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["FileMenuTaskPlanner"].SharedProps.Visible = false;
				MainTBM.Tools["EditMenu"].SharedProps.Visible = true;
				MainTBM.Tools["EditMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["EditMenuTaskPlanner"].SharedProps.Visible = false;
				MainTBM.Tools["ViewMenu"].SharedProps.Visible = true;
				MainTBM.Tools["ViewMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["ViewMenuTaskPlanner"].SharedProps.Visible = false;
				((StateButtonTool)MainTBM.Tools["ShowReferenceEditor"]).Checked = false;
				MainTBM.Tools["KnowledgeItemsMenu"].SharedProps.Visible = false;
				MainTBM.Tools["ReferencesMenu"].SharedProps.Visible = true;
				MainTBM.Tools["TasksMenu"].SharedProps.Visible = false;
				MainTBM.Tools["CitationMenu"].SharedProps.Visible = true;
				MainTBM.Tools["SwitchCenterPaneVisibility"].SharedProps.Enabled = false;
			}
			finally
			{
				// Restore states
				MainTBM.EventManager.AllEventsEnabled = wasAllEventsEnabled;

				if (!wasUpdating)
					MainTBM.EndUpdate();
			}
		}

		private void RestoreAiAssistantPreview()
		{
			// A preview is restored only for exactly one selected row that is also the active row.
			if (AiAssistantSearchResultsGrid?.ActiveRow == null || AiAssistantSearchResultsGrid.Selected.Rows.Count != 1)
			{
				PreviewControl.ShowNoPreview();
				return;
			}

			//update active reference when user has selected an item in the grid before
			var references = _aiAssistantSearchResultsDisplayCollection?.SourceCollection?.ToList();
			// This guards against a grid row pointing past the list. For example, with 5
			// references and ListIndex 5, no preview is shown.
			if (references == null || AiAssistantSearchResultsGrid.ActiveRow.ListIndex >= references.Count)
			{
				PreviewControl.ShowNoPreview();
				return;
			}

			var selectedRef = references[AiAssistantSearchResultsGrid.ActiveRow.ListIndex];
			// References without any locations get no preview.
			if (selectedRef == null || selectedRef.Locations == null || selectedRef.Locations.Count <= 0)
			{
				PreviewControl.ShowNoPreview();
				return;
			}

			_activeAIReference = selectedRef;
			// For an unbound reference, the preview is cleared first, and RefreshPreview still
			// runs afterwards.
			if (!_activeAIReference.IsBound)
				PreviewControl.ShowNoPreview();

			RefreshPreview();
		}

		private async void ExecuteSearchIfRecommendationEntry()
		{
			if (!recommendationEntry)
			{
				return;
			}

			await ResetAndExecuteSearchAsync(true);

			// The flag is cleared only after the awaited search completes, so one recommendation
			// entry triggers one search.
			recommendationEntry = false;
		}

		private void ConfigureStatusBarForAiAssistant()
		{
			try
			{
				statusBar.BeginUpdate();
				statusBar.Panels["NumberOfReferencesAll"].Visible = false;
				statusBar.Panels["NumberOfReferencesFiltered"].Visible = false;
				statusBar.Panels["NumberOfReferencesSelected"].Visible = false;
				statusBar.Panels["DueTasksPanel"].Visible = false;
				statusBar.Panels["OverdueTasksPanel"].Visible = false;
				statusBar.Panels["CitationStylePanel"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsAll"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsFiltered"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsSelected"].Visible = false;
				statusBar.Panels["NumberOfTasksAll"].Visible = false;
				statusBar.Panels["NumberOfTasksDone"].Visible = false;
				statusBar.Panels["NumberOfTasksNotDone"].Visible = false;
				statusBar.Panels["NumberOfTasksFiltered"].Visible = false;
				statusBar.Panels["NumberOfTasksSelected"].Visible = false;
			}
			finally
			{
				// EndUpdate sits in finally so the status bar leaves update mode even if a panel
				// key lookup throws.
				statusBar.EndUpdate();
			}
		}

		private void ChangeToAiPaperSearch()
		{
			// If the terms are not accepted, the form falls back to the Reference Editor, and none
			// of the paper search setup runs.
			if (!TryValidateAndAcceptTerms())
			{
				ChangeActiveWorkspace(MainFormWorkspace.ReferenceEditor);
				return;
			}

			SavePreviousWorkspaceSettings();
			InitializeAiPaperSearchPanels();
			ConfigureMainToolbarForAiAssistant();
		}

		private void InitializeAiPaperSearchPanels()
		{
			ChangeLeftPaneMinExpandedWidth(300.ScaleX());
			CenterPaneMinExpandedWidth = 300.ScaleX();
			centerPanel.CollapseThreshold = CenterPaneMinExpandedWidth;

			if (!_aiPaperSearchInitialized)
			{
				InitializeAiPaperSearch();
			}
			else
			{
				// Re-add panels/controls that were removed when switching to another workspace.
				if (_aiPaperSearchContentPanel != null && !explorerBarAiPaperSearchContainer.Controls.Contains(_aiPaperSearchContentPanel))
					explorerBarAiPaperSearchContainer.Controls.Add(_aiPaperSearchContentPanel);

				// Panels built on the first visit are reattached only if absent, so they are never
				// added twice.
				if (_aiPaperSearchCenterPanel != null && !mainTabControlAiPaperSearchPage.Controls.Contains(_aiPaperSearchCenterPanel))
					mainTabControlAiPaperSearchPage.Controls.Add(_aiPaperSearchCenterPanel);
			}

			mainExplorerBar.SelectedGroup = mainExplorerBar.Groups[MainFormWorkspace.AiPaperSearch.ToString()];

			mainTabControl.SelectedTab = mainTabControl.Tabs[MainFormWorkspace.AiPaperSearch.ToString()];

			// Ensure our center panel is visible
			BeginInvoke(new Action(() =>
			{
				// BeginInvoke puts this call on the message queue instead of running it now, so it
				// happens after the current handler has finished the tab and group switch.
				EnsureAiPaperSearchContentVisible();
			}));

			var showAiPaperSearchTool = (StateButtonTool)workspaceTBM.Tools["ShowAiPaperSearch"];

			if (showAiPaperSearchTool.Checked == false)
			{
				showAiPaperSearchTool.Checked = true;
			}

			// UI: no header label on Paper Search
			headingLabel.Text = string.Empty;
			MainTBM.SetContextMenuUltra(headingLabel, "ShortTitleContextMenu");

			ChangeSplitterLayout(Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout);

			helpBox.ShowHelp(HelpContext.AiPaperSearch);

			// Restore selection/detail state when switching back to the Paper Search workspace.
			RestoreAiPaperSearchPreview();
			ConfigureAiPaperSearchStatusBar();
		}

		private void ClearAiPaperSearchRightPane()
		{
			// Reset to neutral right pane content (not "Keyword search...").
			PreviewControl.Style = PreviewControlStyle.MainFormPreview;
			PreviewControl.ShowNoPreview();
			ActiveRightPaneTab = RightPaneTab.QuickHelp;
		}

		private void RestoreAiPaperSearchPreview()
		{
			// A card that has been disposed counts as no selection, so the right pane falls back
			// to its neutral state.
			if (_aiPaperSearchActiveReference == null || _aiPaperSearchSelectedCard == null || _aiPaperSearchSelectedCard.IsDisposed)
			{
				ClearAiPaperSearchRightPane();
				return;
			}

			ActiveRightPaneTab = RightPaneTab.Preview;

			// Focus is not moved when in full screen, which keeps input where the user was while
			// switching workspaces.
			RefreshPreview(false, focusIfFullScreen: false);
			RefreshRightPanePreviewTools();
		}
	}
}
