/*
 * Switches the main form between workspaces. The knowledge organizer and task planner paths each
 * follow the same steps: save the settings of the workspace being left, set the pane widths, build
 * the workspace on first use, select its explorer group and tab, and swap which toolbars, menus
 * and status bar panels are visible. Toolbar changes run inside an update batch with toolbar
 * events turned off, and the earlier update and event state is restored afterwards. The AI
 * assistant path first needs a usable license, then a key and user id, then accepted terms
 * (checked against the stored flag, then the web service, then a dialog), and it falls back to the
 * reference editor if any of these fails.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Saving;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm: ISupportReferenceSelection
	{
		#region Methods

		/// <summary>
		/// Makes the knowledge organizer the visible workspace; only the reference editor's
		/// settings are saved before the switch.
		/// </summary>
		private void ChangeToKnowledgeOrganizer()
		{
			#region Deactivate current workspace, if necessary

			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
			{
				// The categories editor is saved only once its filter tabs were initialized, so an
				// editor that was never built writes nothing.
				if (_referenceEditorFilterTabsInitialized)
					referenceEditorCategoriesEditor.SaveSettings();

				// The right pane tab is stored so the reference editor can restore it later; the
				// knowledge organizer's own stored tab is applied further down.
				Program.Settings.MainForm.ReferencesActiveRightPaneTab = ActiveRightPaneTab;
			}

			#endregion

			#region CenterPane settings

			// Widths go through ScaleX so they follow display scaling. The collapse threshold
			// equals the minimum width, so the center panel collapses instead of shrinking below
			// 300 scaled pixels.
			ChangeLeftPaneMinExpandedWidth(200.ScaleX());

			CenterPaneMinExpandedWidth = 300.ScaleX();

			centerPanel.CollapseThreshold = CenterPaneMinExpandedWidth;

			#endregion

			// Setup runs only while _knowledgeOrganizerInitialized is false, so it is deferred
			// until the first switch.
			if (!_knowledgeOrganizerInitialized)
				InitializeKnowledgeOrganizer();

			// Explorer groups and tabs are looked up by the enum member's name, so their keys must
			// match "KnowledgeOrganizer" exactly.
			mainExplorerBar.SelectedGroup = mainExplorerBar.Groups[MainFormWorkspace.KnowledgeOrganizer.ToString()];
			mainTabControl.SelectedTab = mainTabControl.Tabs[MainFormWorkspace.KnowledgeOrganizer.ToString()];

			var showKnowledgeOrganizerTool = (StateButtonTool)workspaceTBM.Tools["ShowKnowledgeOrganizer"];

			// The check is set only when it is missing, so no redundant state change happens when
			// the switch came from this button.
			if (!showKnowledgeOrganizerTool.Checked)
				showKnowledgeOrganizerTool.Checked = true;

			RefreshKnowledgeOrganizerHeadingLabelText();

			MainTBM.SetContextMenuUltra(headingLabel, null);

			// Restores the tab saved when the task planner switch left this workspace.
			if (ActiveRightPaneTab != Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab)
				ChangeActiveRightPaneTab(Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab);

			helpBox.ShowHelp(HelpContext.KnowledgeOrganizer);

			ChangeSplitterLayout(Program.Settings.MainForm.KnowledgeActiveSplitterLayout);

			#region Reference editor toolbar

			// When the navigation toolbar is docked in the outsourced panel, it is undocked and
			// the heading label is stretched from the panel's left edge to 10 scaled pixels short
			// of the form's right edge. For example, at 100% scale with Width 1200 and Left 300,
			// the width is 1200 - 300 - 10 = 890.
			if (ReferenceEditorNavigationTBM.DockWithinContainer == outsourcedReferenceNavigationPanel)
			{
				ReferenceEditorNavigationTBM.DockWithinContainer = null;

				headingLabel.Left = outsourcedReferenceNavigationPanel.Left;
				headingLabel.Width = Width - headingLabel.Left - 10.ScaleX();
			}

			#endregion

			// Both states are captured so the finally block restores them rather than forcing them
			// on. If a caller already began an update, no new batch is started, and EndUpdate is
			// called only for a batch started here.
			bool currentIsUpdating = MainTBM.IsUpdating;
			bool currentUltraToolbarsManagerAllEventsEnabled = MainTBM.EventManager.AllEventsEnabled;

			try
			{
				if (!currentIsUpdating)
					MainTBM.BeginUpdate();

				// Events are off so that changing visibility and Checked states does not fire tool
				// handlers halfway through the switch.
				MainTBM.EventManager.AllEventsEnabled = false;

				// Exactly one workspace toolbar stays visible, docked in row 1.
				MainTBM.Toolbars["ReferenceEditor"].Visible = false;
				MainTBM.Toolbars["TaskPlanner"].Visible = false;
				MainTBM.Toolbars["KnowledgeOrganizer"].Visible = true;
				MainTBM.Toolbars["KnowledgeOrganizer"].DockedRow = 1;

				// The File, Edit and View menus each come in three variants; the generic one and
				// the task planner one are hidden, and only the knowledge organizer variant is
				// shown.
				MainTBM.Tools["FileMenu"].SharedProps.Visible = false;
				MainTBM.Tools["FileMenuKnowledgeOrganizer"].SharedProps.Visible = true;
				MainTBM.Tools["FileMenuTaskPlanner"].SharedProps.Visible = false;

				MainTBM.Tools["EditMenu"].SharedProps.Visible = false;
				MainTBM.Tools["EditMenuKnowledgeOrganizer"].SharedProps.Visible = true;
				MainTBM.Tools["EditMenuTaskPlanner"].SharedProps.Visible = false;

				MainTBM.Tools["ViewMenu"].SharedProps.Visible = false;
				MainTBM.Tools["ViewMenuKnowledgeOrganizer"].SharedProps.Visible = true;
				MainTBM.Tools["ViewMenuTaskPlanner"].SharedProps.Visible = false;

				((StateButtonTool)MainTBM.Tools["ShowKnowledgeOrganizer"]).Checked = true;

				MainTBM.Tools["ReferencesMenu"].SharedProps.Visible = false;
				MainTBM.Tools["KnowledgeItemsMenu"].SharedProps.Visible = true;
				MainTBM.Tools["TasksMenu"].SharedProps.Visible = false;
				// The citation menu and the center pane toggle are available here; the task
				// planner path hides and disables them.
				MainTBM.Tools["CitationMenu"].SharedProps.Visible = true;
				MainTBM.Tools["SwitchCenterPaneVisibility"].SharedProps.Enabled = true;

				LocalizeWorkspaceSpecificTools(MainFormWorkspace.KnowledgeOrganizer, ActiveKnowledgeOrganizerFilterTab);
			}
			finally
			{
				//Eventmanager back on...
				MainTBM.EventManager.AllEventsEnabled = currentUltraToolbarsManagerAllEventsEnabled;

				if (!currentIsUpdating)
					MainTBM.EndUpdate();
			}

			try
			{
				//StatusBar visibility
				statusBar.BeginUpdate();

				// Of all these panels, only the three knowledge item counts stay visible.
				statusBar.Panels["ClearFilter"].Visible = false;
				statusBar.Panels["NumberOfReferencesAll"].Visible = false;
				statusBar.Panels["NumberOfReferencesFiltered"].Visible = false;
				statusBar.Panels["NumberOfReferencesSelected"].Visible = false;
				statusBar.Panels["DueTasksPanel"].Visible = false;
				statusBar.Panels["OverdueTasksPanel"].Visible = false;
				statusBar.Panels["CitationStylePanel"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsAll"].Visible = true;
				statusBar.Panels["NumberOfKnowledgeItemsFiltered"].Visible = true;
				statusBar.Panels["NumberOfKnowledgeItemsSelected"].Visible = true;
				statusBar.Panels["NumberOfTasksAll"].Visible = false;
				statusBar.Panels["NumberOfTasksDone"].Visible = false;
				statusBar.Panels["NumberOfTasksNotDone"].Visible = false;
				statusBar.Panels["NumberOfTasksFiltered"].Visible = false;
				statusBar.Panels["NumberOfTasksSelected"].Visible = false;
			}
			finally
			{
				statusBar.EndUpdate();
			}

			#region Update PreviewControl

			// The preview is restyled for the main form and refreshed after the switch.
			PreviewControl.Style = PreviewControlStyle.MainFormPreview;

			RefreshPreview(false, true);

			#endregion

			#region Focus grid, if possible

			// Focus moves to the grid only when it is not already in the explorer container, the
			// grid or the help box, so focus the user placed there is kept.
			if (!explorerBarKnowledgeContainer.ContainsFocus && !knowledgeOrganizerGrid.ContainsFocus && !helpBox.ContainsFocus)
			{
				knowledgeOrganizerGrid.Select();
			}

			#endregion
		}

		/// <summary>
		/// Makes the task planner visible, saving the settings of the reference editor or the
		/// knowledge organizer when leaving either.
		/// </summary>
		private void ChangeToTaskPlanner()
		{
			#region Deactivate current workspace, if necessary

			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
			{
				if (_referenceEditorFilterTabsInitialized)
					referenceEditorCategoriesEditor.SaveSettings();

				Program.Settings.MainForm.ReferencesActiveRightPaneTab = ActiveRightPaneTab;
			}

			else if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
			{
				// Unlike the reference editor branch, this save has no initialization check.
				knowledgeOrganizerCategoriesEditor.SaveSettings();

				Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab = ActiveRightPaneTab;
			}

			#endregion

			#region CenterPane settings

			ChangeLeftPaneMinExpandedWidth(250.ScaleX());

			CenterPaneMinExpandedWidth = 300.ScaleX();

			centerPanel.CollapseThreshold = CenterPaneMinExpandedWidth;

			#endregion

			if (!_taskPlannerInitialized)
				InitializeTaskPlanner();

			mainExplorerBar.SelectedGroup = mainExplorerBar.Groups[MainFormWorkspace.TaskPlanner.ToString()];
			mainTabControl.SelectedTab = mainTabControl.Tabs[MainFormWorkspace.TaskPlanner.ToString()];

			var showTaskPlannerTool = (StateButtonTool)workspaceTBM.Tools["ShowTaskPlanner"];

			if (!showTaskPlannerTool.Checked)
				showTaskPlannerTool.Checked = true;

			RefreshTaskPlannerHeadingLabelText();

			MainTBM.SetContextMenuUltra(headingLabel, null);

			// The right pane is always set to quick help; no stored tab is restored for this
			// workspace.
			ActiveRightPaneTab = RightPaneTab.QuickHelp;
			helpBox.ShowHelp(HelpContext.TaskPlanning);

			// Uses the task planner's own stored splitter layout.
			ChangeSplitterLayout(Program.Settings.MainForm.TaskPlannerActiveSplitterLayout);

			#region Reference editor toolbar

			if (ReferenceEditorNavigationTBM.DockWithinContainer == outsourcedReferenceNavigationPanel)
			{
				ReferenceEditorNavigationTBM.DockWithinContainer = null;

				headingLabel.Left = outsourcedReferenceNavigationPanel.Left;
				headingLabel.Width = Width - headingLabel.Left - 10.ScaleX();
			}

			#endregion

			bool currentIsUpdating = MainTBM.IsUpdating;
			bool currentUltraToolbarsManagerAllEventsEnabled = MainTBM.EventManager.AllEventsEnabled;

			try
			{
				if (!currentIsUpdating)
					MainTBM.BeginUpdate();

				MainTBM.EventManager.AllEventsEnabled = false;

				MainTBM.Toolbars["ReferenceEditor"].Visible = false;
				MainTBM.Toolbars["KnowledgeOrganizer"].Visible = false;
				MainTBM.Toolbars["TaskPlanner"].Visible = true;
				MainTBM.Toolbars["TaskPlanner"].DockedRow = 1;

				MainTBM.Tools["FileMenu"].SharedProps.Visible = false;
				MainTBM.Tools["FileMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["FileMenuTaskPlanner"].SharedProps.Visible = true;

				MainTBM.Tools["EditMenu"].SharedProps.Visible = false;
				MainTBM.Tools["EditMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["EditMenuTaskPlanner"].SharedProps.Visible = true;

				MainTBM.Tools["ViewMenu"].SharedProps.Visible = false;
				MainTBM.Tools["ViewMenuKnowledgeOrganizer"].SharedProps.Visible = false;
				MainTBM.Tools["ViewMenuTaskPlanner"].SharedProps.Visible = true;

				((StateButtonTool)MainTBM.Tools["ShowTaskPlanner"]).Checked = true;

				MainTBM.Tools["ReferencesMenu"].SharedProps.Visible = false;
				MainTBM.Tools["KnowledgeItemsMenu"].SharedProps.Visible = false;
				MainTBM.Tools["TasksMenu"].SharedProps.Visible = true;
				MainTBM.Tools["CitationMenu"].SharedProps.Visible = false;
				// The center pane toggle is disabled in this workspace.
				MainTBM.Tools["SwitchCenterPaneVisibility"].SharedProps.Enabled = false;

				LocalizeWorkspaceSpecificTools(MainFormWorkspace.TaskPlanner, ActiveKnowledgeOrganizerFilterTab);
			}
			finally
			{
				//Eventmanager back on...
				MainTBM.EventManager.AllEventsEnabled = currentUltraToolbarsManagerAllEventsEnabled;

				if (!currentIsUpdating)
					MainTBM.EndUpdate();
			}

			// Runs after the toolbar batch ends, when the task planner toolbars are already in
			// place.
			RefreshRightPanePreviewTools();
			LocalizeSplitterPanes(MainFormWorkspace.TaskPlanner, ActiveKnowledgeOrganizerFilterTab);

			try
			{
				statusBar.BeginUpdate();

				//StatusBar visibility
				statusBar.Panels["ClearFilter"].Visible = false;
				statusBar.Panels["NumberOfReferencesAll"].Visible = false;
				statusBar.Panels["NumberOfReferencesFiltered"].Visible = false;
				statusBar.Panels["NumberOfReferencesSelected"].Visible = false;
				statusBar.Panels["DueTasksPanel"].Visible = false;
				statusBar.Panels["OverdueTasksPanel"].Visible = false;
				statusBar.Panels["CitationStylePanel"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsAll"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsFiltered"].Visible = false;
				statusBar.Panels["NumberOfKnowledgeItemsSelected"].Visible = false;
				// Only the five task count panels stay visible.
				statusBar.Panels["NumberOfTasksAll"].Visible = true;
				statusBar.Panels["NumberOfTasksDone"].Visible = true;
				statusBar.Panels["NumberOfTasksNotDone"].Visible = true;
				statusBar.Panels["NumberOfTasksFiltered"].Visible = true;
				statusBar.Panels["NumberOfTasksSelected"].Visible = true;
			}
			finally
			{
				statusBar.EndUpdate();
			}

			#region Focus grid, if possible

			// Same focus rule as the knowledge organizer, applied to the task planner container
			// and grid.
			if (!explorerBarTaskPlannerContainer.ContainsFocus && !taskPlannerGrid.ContainsFocus && !helpBox.ContainsFocus)
			{
				taskPlannerGrid.Select();
			}

			#endregion
		}

		/// <summary>
		/// The AI workspace is configured only after license and terms checks pass; otherwise the
		/// form switches to the reference editor and returns.
		/// </summary>
		private void ChangeToAiAssistant()
		{
			if (!TryValidateAndAcceptTerms())
			{
				ChangeActiveWorkspace(MainFormWorkspace.ReferenceEditor);

				return;
			}

			ConfigureAiAssistantWorkspace();
		}

		private bool TryValidateAndAcceptTerms()
		{
			// Any exception from license lookup, credential extraction or terms handling is
			// tracked and counts as failure, so the caller falls back.
			try
			{
				if (!TryGetValidLicense(out var licenseKey, out var userId))
				{
					return false;
				}

				return TryAcceptTerms(licenseKey, userId);
			}
			catch (Exception exception)
			{
				// Track any exceptions during license validation or terms acceptance
				exception.Track();

				return false;
			}
		}

		/// <summary>
		/// Each failure shows its own warning before returning false.
		/// </summary>
		private bool TryGetValidLicense(out string licenseKey, out string userId)
		{
			licenseKey = null;
			userId = null;

			var licenseManager = CitaviEngine.LicenseManager;

			if (licenseManager is null)
			{
				MessageBox.Show(ControlTexts.MainForm_AiAssistant_LicenseManagerNotAvailable,
					ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			// Takes the first license of each type. An account license must report IsValid; batch
			// and database server licenses count when they have no expiry date or one later than
			// the current UTC time, so a license that expired yesterday is skipped.
			var accountLicense = licenseManager.Licenses.OfType<AccountLicense>().FirstOrDefault(lic => lic.IsValid);
			var batchLicense = licenseManager.Licenses.OfType<BatchLicense>().FirstOrDefault(lic => lic.ExpiryDate == null || lic.ExpiryDate.Value > DateTime.UtcNow);
			var dbServerLicense = licenseManager.Licenses.OfType<DbServerLicense>().FirstOrDefault(lic => lic.ExpiryDate == null || lic.ExpiryDate.Value > DateTime.UtcNow);

			if (accountLicense == null && batchLicense == null && dbServerLicense == null)
			{
				MessageBox.Show(ControlTexts.MainForm_AiAssistant_NoValidLicense,
					ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			// Precedence between the three licenses is decided in TryExtractLicenseCredentials.
			if (!TryExtractLicenseCredentials(accountLicense, batchLicense, dbServerLicense, out licenseKey, out userId))
			{
				return false;
			}

			// Catches licenses that exist but supply no key. For example, an account license with
			// an empty Key and no other license falls through to the final return true with both
			// values null, and this warning is shown.
			if (string.IsNullOrEmpty(licenseKey) || string.IsNullOrEmpty(userId))
			{
				MessageBox.Show(ControlTexts.MainForm_AiAssistant_NoValidLicense,
					ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Tries the account license first, then the batch license, then the database server
		/// license. Only the account path can fail here, when no user is logged in.
		/// </summary>
		private bool TryExtractLicenseCredentials(
			AccountLicense accountLicense, 
			BatchLicense batchLicense, 
			DbServerLicense dbServerLicense, 
			out string licenseKey, 
			out string userId)
		{
			licenseKey = null;
			userId = null;

			if (accountLicense != null && !string.IsNullOrEmpty(accountLicense.Key))
			{
				licenseKey = accountLicense.Key;
				// The account path takes the user id from the signed-in account's contact key.
				userId = CitaviAccount.ContactKey;

				if (string.IsNullOrEmpty(userId))
				{
					MessageBox.Show(ControlTexts.MainForm_AiAssistant_UserNotLoggedIn,
						ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					return false;
				}

				return true;
			}

			if (batchLicense != null && !string.IsNullOrEmpty(batchLicense.AccountKey))
			{
				licenseKey = batchLicense.AccountKey;
				var windowsUsername = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
				userId = $"batch_{batchLicense.AccountKey}_{windowsUsername}";

				return true;
			}

			if (dbServerLicense != null)
			{
				// The license key here is the license Id as a string, and the user id is built
				// from "dbserver_", that Id and the Windows identity name.
				licenseKey = dbServerLicense.Id.ToString();
				var windowsUsername = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
				userId = $"dbserver_{dbServerLicense.Id}_{windowsUsername}";

				return true;
			}

			// Reached when no candidate had a key; returns true with null outputs and leaves the
			// empty check to the caller.
			return true;
		}

		/// <summary>
		/// Checks acceptance in three tiers: a stored true flag accepts at once; a true answer from
		/// the service is stored and accepts; anything else opens the dialog.
		/// </summary>
		private bool TryAcceptTerms(string licenseKey, string userId)
		{
			if (CitaviAccount.AiTermsAccepted == true)
			{
				return true;
			}

			var apiTermsAccepted = CheckApiTermsAcceptance(licenseKey, userId);

			if (apiTermsAccepted == true)
			{
				CitaviAccount.AiTermsAccepted = true;

				return true;
			}

			return ShowTermsDialogAndGetAcceptance(licenseKey, userId);
		}

		/// <summary>
		/// Returns null without calling the service whenever the stored flag already holds true or
		/// false. Once the dialog has set it to false, later attempts go straight to the dialog.
		/// Service errors are tracked as warnings and also give null.
		/// </summary>
		private static bool? CheckApiTermsAcceptance(string licenseKey, string userId)
		{
			if (CitaviAccount.AiTermsAccepted != null)
			{
				return null;
			}

			try
			{
				// The async call runs on the thread pool and is then waited on, so its
				// continuation does not need the blocked UI thread.
				return System.Threading.Tasks.Task.Run(async () =>
				{
					var status = await ZenlaNia.Desktop.Services.AiApiService.Instance.CheckTermsAcceptanceAsync(
						licenseKey,
						userId);

					return status?.Accepted;
				}).GetAwaiter().GetResult();
			}
			catch (Exception exception)
			{
				exception.Track(SeverityLevel.Warning);
				return null;
			}
		}

		private bool ShowTermsDialogAndGetAcceptance(string licenseKey, string userId)
		{
			// The flag is set to false before the dialog opens, so a cancelled dialog leaves it
			// false and later calls skip the service.
			CitaviAccount.AiTermsAccepted = false;

			var termsDialog = new AiTermsOfUseDialog(licenseKey, userId);
			// Only OK counts as acceptance; the stored true flag then ends later checks early.
			var result = termsDialog.ShowDialog(this) == DialogResult.OK;

			if (result)
			{
				CitaviAccount.AiTermsAccepted = true;
			}

			return result;
		}

		#endregion
	}
}
