/*
 * Shows desktop alerts for exceeded cloud space and for a shared export's running and success
 * states, and keeps the status bar's background-task, chat and cloud-user panels and the filter
 * toolbars in step with project state. Every alert first passes through SetDefaultDesktopAlert,
 * which resets the one shared desktopAlert component's fonts, colours, image and auto-close, so
 * per-alert overrides must come after that call. The export alerts form a pair: the running alert
 * stays open until the success call closes it, and IsExportingCommon is set by the first and
 * cleared by the second. Status-bar updaters called off the UI thread re-queue themselves onto it
 * before touching controls.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Environment = ZenlaNia.Environment;
using ToolsCollectionBase = Infragistics.Win.UltraWinToolbars.ToolsCollectionBase;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region internal methods

		internal void ShowDesktopAlertCloudSpaceExceededKey()
		{
			// Nothing is shown while the project shell is closing.
			if (Program.ActiveProjectShell.Closing)
				return;

			try
			{
				var alert = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Resources.Strings.CloudSpaceExceededTitle,
					Text = Resources.Strings.CloudSpaceExceededMessage,
					Key = CloudSpaceExceededKey
				};

				// -1 keeps the alert open until the user closes it. Because this call also resets
				// the image to the program icon, the cloud warning image has to be set afterwards.
				SetDefaultDesktopAlert(-1);

				desktopAlert.Appearance.Image = Properties.Resources.CloudWarning_32x;
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.False;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;

				// Closing an open alert with the same key before showing means repeated calls
				// replace the alert rather than stacking copies.
				if (desktopAlert.IsOpen(CloudSpaceExceededKey))
					desktopAlert.Close(CloudSpaceExceededKey);

				desktopAlert.Show(alert);
			}
			catch (Exception ex)
			{
				ex.Track();
			}
		}

		internal void ShowDesktopAlertExportCommonRunning()
		{
			if (Program.ActiveProjectShell.Closing)
				return;

			// The flag is set before the try, so it stays true even if showing the alert fails;
			// only the success call clears it.
			IsExportingCommon = true;
			try
			{
				var alert = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Resources.Strings.ShareWithNvivo,
					Text = Resources.Strings.ShareWithNvivo_Running,
					Key = ExportCommonRunningAlertKey
				};

				SetDefaultDesktopAlert(-1);

				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.False;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;

				if (desktopAlert.IsOpen(alert.Key))
					desktopAlert.Close(alert.Key);

				desktopAlert.Show(alert);
			}
			catch (Exception ex)
			{
				ex.Track();
			}
		}

		internal void ShowDesktopAlertExportCommonSuccess(string msg)
		{
			// The flag is cleared before the early return, so a failed or cancelled export still
			// ends the exporting state even though no success alert appears.
			IsExportingCommon = false;

			// msg is compared with the text of TaskStatus.RanToCompletion, so only a completed
			// task shows the success alert; "Faulted" or "Canceled" returns here.
			if (Program.ActiveProjectShell.Closing ||
				msg != TaskStatus.RanToCompletion.ToString())
				return;

			try
			{
				var alert = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Resources.Strings.ShareWithNvivo,
					Text = Resources.Strings.ShareWithNvivo_Success,
					Key = ExportCommonSuccessAlertKey
				};

				// Unlike the running alert, the success alert closes itself after a delay of 7000.
				SetDefaultDesktopAlert(7000);

				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.False;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;

				if (desktopAlert.IsOpen(alert.Key))
					desktopAlert.Close(alert.Key);

				// The final Show goes through SafeInvoke on the form, so the success alert is
				// displayed from the form's thread even if this method is reached from a task
				// continuation.
				SafeInvoke(this, new Action(() => ShowDesktopAlertExportCommonSuccess(alert)));
			}
			catch (Exception ex)
			{
				ex.Track();
			}
		}

		private void ShowDesktopAlertExportCommonSuccess(UltraDesktopAlertShowWindowInfo info)
		{
			// Closing the running alert here is what ends it, since it was shown without
			// auto-close.
			if (desktopAlert.IsOpen(ExportCommonRunningAlertKey))
				desktopAlert.Close(ExportCommonRunningAlertKey);

			if (desktopAlert.IsOpen(ExportCommonSuccessAlertKey))
				desktopAlert.Close(ExportCommonSuccessAlertKey);

			desktopAlert.Show(info);
		}
		private void SetDefaultDesktopAlert(int autoCloseDelay)
		{
			// Both link tooltips are set to empty strings, so caption and text show no tooltip on
			// hover.
			Infragistics.Win.Misc.Resources.Customizer.SetCustomizedString("DesktopAlertLinkUIElement_Caption_ToolTipText_Office2007", string.Empty);
			Infragistics.Win.Misc.Resources.Customizer.SetCustomizedString("DesktopAlertLinkUIElement_Text_ToolTipText_Office2007", string.Empty);
			desktopAlert.CaptionAppearance.ForeColor = KnownColors.TitleBlue;
			desktopAlert.CaptionAppearance.FontData.Name = Environment.DefaultSubtitleFont.Name;
			desktopAlert.CaptionAppearance.FontData.SizeInPoints = Environment.DefaultSubtitleFont.SizeInPoints;
			desktopAlert.TextAppearance.FontData.Name = Environment.DefaultFont.Name;
			desktopAlert.TextAppearance.FontData.SizeInPoints = Environment.DefaultFont.SizeInPoints;
			desktopAlert.FooterTextAppearance.ForeColor = KnownColors.LinkBlue;
			desktopAlert.FooterTextHotTrackAppearance.ForeColor = KnownColors.LinkBlue;
			desktopAlert.FooterTextAppearance.FontData.Name = Environment.DefaultFont.Name;
			desktopAlert.FooterTextAppearance.FontData.SizeInPoints = Environment.DefaultFont.SizeInPoints;
			// -1 is the sentinel for no auto-close; any other value turns auto-close on and is
			// used as the delay as given.
			if (autoCloseDelay == -1)
				desktopAlert.AutoClose = DefaultableBoolean.False;
			else
			{
				desktopAlert.AutoClose = DefaultableBoolean.True;
				desktopAlert.AutoCloseDelay = autoCloseDelay;
			}
			desktopAlert.Appearance.Image = Properties.Resources.CitaviProgramIcon32;
			desktopAlert.Appearance.BackGradientStyle = GradientStyle.None;
			desktopAlert.Appearance.BackColor = Color.White;
			desktopAlert.GripAreaAppearance.BackColor = Color.White;
			desktopAlert.GripAreaAppearance.BackGradientStyle = GradientStyle.None;
		}

		/// <summary>
		/// Switches the reference editor's navigation area to its filter-tab layout, with category
		/// and keyword events left to the embedded control, and sizes the left pane. The four Show…
		/// tools are hidden, the navigation panel is uncollapsed, and the pane is widened only
		/// while the reference editor is the active workspace. A stored relative splitter distance
		/// of 0 counts as unset: the explorer bar grows by a scaled 200, but never to less than
		/// LeftPaneMinExpandedWidth, and the splitter goes to 200. Otherwise the stored ratio is
		/// applied to the container width with a floor of 200; for example a width of 1000 and
		/// ratio 0.3 gives 300, which is added to the explorer bar width. Reference observation is
		/// switched on at the end in both cases.
		/// </summary>
		private void ShowReferenceEditorFilterTabs()
		{
			// stop observing category and keyword events because they are handled in the respective control.
			_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally = true;

			this.UpdateReferenceEditorFilterBar(false);

			((ToolsCollectionBase)this.ReferenceEditorFilterTBM.Tools)["ShowReferenceEditorCategories"].SharedProps.Visible = false;
			((ToolsCollectionBase)this.ReferenceEditorFilterTBM.Tools)["ShowReferenceEditorKeywords"].SharedProps.Visible = false;
			((ToolsCollectionBase)this.ReferenceEditorFilterTBM.Tools)["ShowReferenceEditorGroups"].SharedProps.Visible = false;
			((ToolsCollectionBase)this.ReferenceEditorFilterTBM.Tools)["ShowReferenceEditorImportGroups"].SharedProps.Visible = false;

			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
			{
				if (this.mainExplorerBar.IsNavigationPaneFlyoutVisible)
					this.mainExplorerBar.CloseNavigationPaneFlyout(true);

				this.IsLeftPaneCollapsed = false;
				this.ChangeLeftPaneMinExpandedWidth(Control2.ScaleX(420));
			}

			// show left pane
			this.referenceEditorNavigationSplitContainer.Panel1Collapsed = false;
			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
			{
				if (Program.Settings.MainForm.ReferenceEditorNavigationSplitterRelativeDistance == 0f)
				{
					this.mainExplorerBar.Width = Math.Max(LeftPaneMinExpandedWidth, this.mainExplorerBar.Width + Control2.ScaleX(200));
					referenceEditorNavigationSplitContainer.SetSplitterDistance(Control2.ScaleX(200));
				}
				else
				{
					var rightSplitterDistance = Math.Max(Control2.ScaleX(200), Convert.ToInt32(this.referenceEditorNavigationSplitContainer.Width * Program.Settings.MainForm.ReferenceEditorNavigationSplitterRelativeDistance));
					this.mainExplorerBar.Width += rightSplitterDistance;
				}

				AdjustSplittersAfterResize();
				UpdateReferenceEditorNavigationSplitContainerMinSize(false);
			}
			ObserveProjectReferences(true);
			ObserveProjectReferencesWithNoCatgoryOrKeywordOrGroup(true);
		}

		#endregion internal methods

		#region public methods

		public void UpdateBackgroundTasksStatusIcons()
		{
			// SafeBeginInvoke queues the call on the UI thread without waiting, so callers on
			// worker threads return at once.
			if (InvokeRequired)
			{
				SafeBeginInvoke(this, new Action(() => UpdateBackgroundTasksStatusIcons()));
				return;
			}

			// A missing or disposed project leaves the panels unchanged.
			if (this.Project == null || this.Project.IsDisposed)
				return;

			// background tasks
			var animation = this.statusBar.Panels["BusyIndicatorAnimation"].Control as BackgroundTaskRunningAnimation;

			// Hidden tasks are left out of the count, so they never start the busy animation.
			var numTasks = CitaviEngine.BackgroundTasks.Count(i => i.IsRunningOrPending && !i.Hidden);
			// The delay timer is started only when it isn't already running and the animation is
			// off, so repeated updates during a run don't restart the delay.
			if (numTasks > 0 && !this.busyAnimationDelayTimer.Enabled && !animation.IsRunning)
			{
				busyAnimationDelayTimer.Start();
			}
			else if (numTasks == 0)
			{
				busyAnimationDelayTimer.Stop();
				animation.IsRunning = false;
			}

			// These checks include hidden tasks, so a hidden task that completed or faulted still
			// shows its icon.
			var hasCompletedTasks = CitaviEngine.BackgroundTasks.Any(i => i.Status == BackgroundTaskStatus.Completed);
			var hasFaultedTasks = CitaviEngine.BackgroundTasks.Any(i => i.Status == BackgroundTaskStatus.Faulted);

			statusBar.Panels["BackgroundTaskSuceededImage"].Width = Control2.ScaleX(20);
			statusBar.Panels["BackgroundTaskSuceededImage"].Appearance.Image = Control2.ScaleBitmap(Properties.Resources.StatusOK_16x);
			statusBar.Panels["BackgroundTaskSuceededImage"].Visible = hasCompletedTasks;
			statusBar.Panels["BackgroundTaskFaultedImage"].Width = Control2.ScaleX(20);
			statusBar.Panels["BackgroundTaskFaultedImage"].Appearance.Image = Control2.ScaleBitmap(Properties.Resources.StatusFaulted_16x);
			statusBar.Panels["BackgroundTaskFaultedImage"].Visible = hasFaultedTasks;
		}

		public void UpdateChatStateImage()
		{
			if (InvokeRequired)
			{
				SafeBeginInvoke(this, new Action(() => UpdateChatStateImage()));
				return;
			}

			// The null-conditional returns both when there is no project and when it has no
			// desktop configuration.
			if (this.Project?.DesktopProjectConfiguration == null)
				return;

			var panel = this.statusBar.Panels["ChatStateImage"];
			// Only desktop cloud projects have a chat panel; every other type hides it and stops
			// here.
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				panel.Visible = false;
				return;
			}


			panel.Width = Control2.ScaleX(20);
			// Unread messages take precedence: the unread bubble shows regardless of user count or
			// connection state.
			if (Project.DesktopProjectConfiguration.CloudProjectInfo.ChatMessages.Any(i => !i.DidRead))
			{
				panel.Appearance.Image = Properties.Resources.chat_bubble_unread_16;
				panel.Visible = true;
			}
			else if (Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Count() > 1 && AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Disconnected)
			{
				panel.Appearance.Image = Properties.Resources.chat_bubble_16;
				panel.Visible = true;
			}
			else
			{
				panel.Visible = false;
			}
		}

		/// <summary>
		/// There is no InvokeRequired check, so callers must already be on the UI thread. When
		/// connected with no user infos the panel keeps its previous text, and states other than
		/// Connected and Disconnected change nothing.
		/// </summary>
		public void UpdateCloudUserInfo(Boolean performReAdd = false)
		{
			if (Project is null || Project.IsDisposed)
				return;

			switch (AblyConnectivity.CurrentConnectivityState)
			{
				case CloudConnectivityState.Connected:
					if (Project?.DesktopProjectConfiguration?.CloudProjectInfo?.UserInfos?.Any() == true)
					{
						statusBar.Panels["CloudUsersInfo"].Text = Resources.Strings.UsersOnline.FormatSmart(Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Count());
						statusBar.Panels["CloudUsersInfo"].Appearance.Cursor = KnownCursors.Hand;
					}

					break;
				case CloudConnectivityState.Disconnected:
					statusBar.Panels["CloudUsersInfo"].Text = Resources.Strings.Offline;
					statusBar.Panels["CloudUsersInfo"].Appearance.Cursor = Cursors.Default;
					break;
				default:
					break;
			}
		}

		private void UpdateKnowledgeOrganizerFilterBar(bool descriptionOnly = false)
		{
			// With descriptionOnly the toolbar layout is left alone; only the filter caption,
			// tooltip and visibility follow the filter set.
			if (descriptionOnly)
			{
				if (this._knowledgeOrganizerFilterSet.IsEmpty)
				{
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.Caption = string.Empty;
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = null;
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;
				}
				else
				{
					// The filter name is truncated to 40 characters before being shown as the
					// caption.
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.Caption = this._knowledgeOrganizerFilterSet.Name.Truncate(40, true).ToToolbarString(true);
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = this._knowledgeOrganizerFilterSet.Description;
					this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.Visible = true;
				}
			}
			else
			{

				if (this._knowledgeOrganizerFilterSet.IsEmpty)
				{
					// BeginUpdate and EndUpdate are called only if the toolbar manager wasn't
					// already updating, so a caller's outer batch isn't ended early by this
					// method.
					var wasUpdating = this.KnowledgeOrganizerKnowledgeItemsTBM.IsUpdating;
					try
					{
						if (wasUpdating != true)
							this.KnowledgeOrganizerKnowledgeItemsTBM.BeginUpdate();

						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;

						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByMore"].SharedProps.Caption = Resources.Tools.MainForm_FilterByMore;
						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["ClearFilter"].SharedProps.Visible = false;

						// move up the filter tool bar to fill out space from removed text box.
						this.KnowledgeOrganizerKnowledgeItemsTBM.Toolbars["Standard"].Settings.PaddingBottom = Control2.ScaleX(2);
						this.KnowledgeOrganizerKnowledgeItemsTBM.Toolbars["Standard"].Settings.PaddingTop = Control2.ScaleX(3);
					}
					finally
					{
						if (wasUpdating != true)
							this.KnowledgeOrganizerKnowledgeItemsTBM.EndUpdate();
					}
				}
				else
				{
					var wasUpdating = this.KnowledgeOrganizerKnowledgeItemsTBM.IsUpdating;
					try
					{
						if (wasUpdating != true)
							this.KnowledgeOrganizerKnowledgeItemsTBM.BeginUpdate();

						var filterBarEditorTool = ((PopupControlContainerTool)this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBarEditor"]);

						var filterEditor = new FilterEditor();
						filterEditor.Scale(Control2.AutoScaleSize);
						// The editor is attached only the first time; an existing container
						// control is kept.
						if (filterBarEditorTool.Control is null)
							filterBarEditorTool.Control = filterEditor;
						filterBarEditorTool.SharedProps.Enabled = true;
						filterBarEditorTool.SharedProps.Visible = true;
						filterBarEditorTool.SharedProps.Caption = this._knowledgeOrganizerFilterSet.Name.Truncate(40, true).ToToolbarString(true);
						filterBarEditorTool.SharedProps.ToolTipText = this._knowledgeOrganizerFilterSet.Description;

						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByMore"].SharedProps.Caption = Resources.Tools.MainForm_FilterByMore_ProjectShell;
						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["ClearFilter"].SharedProps.Enabled = true;
						this.KnowledgeOrganizerKnowledgeItemsTBM.Tools["ClearFilter"].SharedProps.Visible = true;

						// move down the filter tool bar to make space for new text boxes.
						this.KnowledgeOrganizerKnowledgeItemsTBM.Toolbars["Standard"].Settings.PaddingBottom = Control2.ScaleX(0);
						this.KnowledgeOrganizerKnowledgeItemsTBM.Toolbars["Standard"].Settings.PaddingTop = Control2.ScaleX(1);
					}
					finally
					{
						if (wasUpdating != true)
							this.KnowledgeOrganizerKnowledgeItemsTBM.EndUpdate();
					}
				}
			}
		}

		#endregion public methods
	}
}
