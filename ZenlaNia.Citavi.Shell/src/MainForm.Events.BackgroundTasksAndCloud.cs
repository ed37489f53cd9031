/*
 * Handles the main window's reactions to background tasks, cloud connectivity, chat messages,
 * update downloads, desktop alert links and attachment drag and drop. Bursts of background-task
 * collection and cleanup events are merged by one-second Windows Forms timers that restart on
 * every event, so the status icons refresh once after the last change. A cloud disconnection
 * records a UTC start time and arms a one-shot threading timer. A reconnect cancels that timer,
 * and if the outage lasted 30 seconds or more it shows one reconnection alert, guarded by a static
 * claim flag. Completed or faulted tasks report whether they leave the list through RemoveFromList
 * on the event arguments.
 */
namespace ZenlaNia.Citavi.Shell
{
	#region Using
	using System;
	using System.Linq;
	using System.Windows.Forms;

    using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
    using ZenlaNia.Citavi.Shell.Controls.Preview;

    using System.Threading.Tasks;
    using System.Threading;
    using ZenlaNia.ApplicationInsights;
    using ZenlaNia.Controls;
    using ShellResources = Properties.Resources;
    using Timer = System.Windows.Forms.Timer;
    #endregion Using

    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Fields
		#endregion Fields

		#region Properties

		#endregion Properties

		#region Events
		/// <summary>
		/// Stops itself first so the tick acts only once, then switches on the busy animation
		/// hosted in the status bar's BusyIndicatorAnimation panel.
		/// </summary>
		private void AnimationDelayTimerTick(object sender, EventArgs e)
		{
			busyAnimationDelayTimer.Stop();
            BackgroundTaskRunningAnimation busyAnimation = statusBar.Panels["BusyIndicatorAnimation"].Control as BackgroundTaskRunningAnimation;
			busyAnimation.IsRunning = true;
		}
		/// <summary>
		/// Debounces collection changes so that UpdateBackgroundTasksStatusIcons runs once, one
		/// second after the last change. For example, changes at 0 ms, 400 ms and 900 ms produce a
		/// single refresh at about 1900 ms.
		/// </summary>
		private void BackgroundTasks_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<BackgroundTask> e)
		{
            // The lock stops two first calls from each creating a timer; the restart below runs
            // outside it.
            lock (_collectionChangedTimerLockObj)
            {
                if (_updateBackgroundTaskStatusIconsCollectionChangedTimer == null)
                {
                    // Passing components adds the timer to the form's container, so it is disposed
                    // together with the form.
                    _updateBackgroundTaskStatusIconsCollectionChangedTimer = new Timer(components);
                    _updateBackgroundTaskStatusIconsCollectionChangedTimer.Interval = 1000;
                    // The tick stops the timer first, so it acts as a one-shot until the next
                    // change starts it again.
                    _updateBackgroundTaskStatusIconsCollectionChangedTimer.Tick += delegate (object o, EventArgs args)
                    {
                        _updateBackgroundTaskStatusIconsCollectionChangedTimer.Stop();
                        UpdateBackgroundTasksStatusIcons();
                    };
                }
            }
            _updateBackgroundTaskStatusIconsCollectionChangedTimer.Interval = 1000;
            // Stop before Start resets the countdown; Start alone on a running timer would not
            // push the tick back.
            _updateBackgroundTaskStatusIconsCollectionChangedTimer.Stop();
			_updateBackgroundTaskStatusIconsCollectionChangedTimer.Start();
		}
		private async void BackgroundTasks_BackgroundTaskFaulted(object sender, BackgroundTaskRemoveableEventArgs e)
		{
			// Without a live project the handler returns and leaves RemoveFromList as the raiser
			// set it.
			if (this.Project == null || this.Project.IsDisposed) return;

			// The handler is async void, so the raiser reads RemoveFromList as soon as this await
			// yields: a handling still running keeps the task listed and removes it afterwards if
			// it asks to.
			var handling = this.ProjectShell.HandleBackgroundTaskFaulted(e.BackgroundTask);
			// If the handling finished synchronously, its result is still in time for the raiser,
			// so it decides removal directly.
			if (handling.IsCompleted)
			{
				e.RemoveFromList = await handling;
				return;
			}
			// Otherwise the task is kept for now and removed here only if the finished handling
			// returns true.
			e.RemoveFromList = false;
			if (await handling) CitaviEngine.BackgroundTasks.Remove(e.BackgroundTask);
		}
		/// <summary>
		/// Dispatches on the concrete task type, and each case sets RemoveFromList to tell the
		/// raiser whether to drop the task from the list. Task types not listed leave
		/// RemoveFromList as it was.
		/// </summary>
		private void BackgroundTasks_BackgroundTaskCompleted(object sender, BackgroundTaskRemoveableEventArgs e)
		{
			switch (e.BackgroundTask)
			{
				case PdfExportBackgroundTask task:
					// Previews captured for the export are reopened once, and the list is cleared
					// so a later export does not reopen them.
					if (_pdfExportPreviewTuples != null)
                    {
                        //Import ist abgeschlossen; Attachment kann geöffnet werden
                        Program.ReopenPreview(_pdfExportPreviewTuples);
                        _pdfExportPreviewTuples = null;
					}
					this.ShowDesktopAlertPdfExportFinished(task);
					e.RemoveFromList = false;
					break;
				case CreateProjectArchiveTask task:
					// Archive tasks show a 7000 ms alert and are then removed from the list.
					ShowDesktopAlert(new Infragistics.Win.Misc.UltraDesktopAlertShowWindowInfo(ZenlaNia.Resources.Strings.DesktopAlertProjectArchiveTaskFinishedText, ZenlaNia.Resources.Strings.DesktopAlertProjectArchiveTaskFinishedText), 7000);
					e.RemoveFromList = true;
					break;
				// Upload and copy/move tasks reload both attachment repeaters so their rows show
				// the finished file operation. The null-conditional calls skip any repeater that
				// does not exist, and the tasks stay listed.
				case UploadFileAttachmentTask task:
				case CopyOrMoveFileAttachmentTask copyTask:
					// Not on UI Thread so make sure to have InvokeRequired check first.
					if (InvokeRequired)
                    {
						// BeginInvoke queues the reload on the UI thread without blocking the
						// raising thread.
						BeginInvoke((MethodInvoker)(() =>
						{
							locationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
							uriLocationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
						}));
					}
					else
					{
						locationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
						uriLocationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
					}
						
					e.RemoveFromList = false;
					break;
				case ChangeAttachmentsFolderPathTask changeFolder:
					// Finishing an attachment folder change shows a 7000 ms alert and removes the
					// task.
					ShowDesktopAlert(new Infragistics.Win.Misc.UltraDesktopAlertShowWindowInfo(ZenlaNia.Resources.Strings.DesktopAlertChangeAttachmendPathFinishedTitle, ZenlaNia.Resources.Strings.DesktopAlertChangeAttachmendPathFinishedText), 7000);
					e.RemoveFromList = true;
					break;
			}
		}
		/// <summary>
		/// Uses the same debounce as the collection-changed handler, but with its own timer and
		/// lock, so a burst of cleanups yields one icon refresh one second after the last event.
		/// </summary>
		private void BackgroundTasks_BackgroundTaskCleanupCompleted(object sender, BackgroundTaskEventArgs e)
		{
            lock (_cleanupTimerLockObj)
            {
                if (_updateBackgroundTaskStatusIconsCleanupTimer == null)
                {
                    _updateBackgroundTaskStatusIconsCleanupTimer = new Timer(components);
                    _updateBackgroundTaskStatusIconsCleanupTimer.Tick += delegate (object o, EventArgs args)
                    {
                        _updateBackgroundTaskStatusIconsCleanupTimer.Stop();
                        UpdateBackgroundTasksStatusIcons();
                    };
                }
            }
            // The interval is set on every call because the lazy creation above does not set it.
            _updateBackgroundTaskStatusIconsCleanupTimer.Interval = 1000;
			_updateBackgroundTaskStatusIconsCleanupTimer.Stop();
			_updateBackgroundTaskStatusIconsCleanupTimer.Start();
		}
		/// <summary>
		/// Restarts refresh the icons at once, without the debounce.
		/// </summary>
		private void BackgroundTasks_BackgroundTaskRestarted(object sender, BackgroundTaskEventArgs e) => UpdateBackgroundTasksStatusIcons();
		/// <summary>
		/// While chat is closed, a message from another contact raises a 7000 ms alert and the
		/// user's own message raises nothing. While chat is open, the message is marked read
		/// instead. The chat state image is updated in every case.
		/// </summary>
		private void CloudProjectInfo_ReceivedChatMessage(object sender, ReceivedChatMessageEventArgs e)
		{
			if (!ProjectShell.IsChatOpen)
			{
				if (e.ChatMessage.ContactKey != Licensing.CitaviAccount.ContactKey)
				{
					ShowDesktopAlertNewChatMessage(e.ChatMessage, 7000);
				}
			}
			else
			{
				e.ChatMessage.DidRead = true;
			}
			UpdateChatStateImage();
		}
		/// <summary>
		/// Returns true only once per disconnection, then false until ResetReconnectAlert clears
		/// the flag on the next loss. The flag is static, so all MainForm instances share it.
		/// </summary>
		private static bool TryClaimReconnectAlert()
		{
			if (_reconnectAlertShownForCurrentReconnect)
			{
				return false;
			}
			_reconnectAlertShownForCurrentReconnect = true;
			return true;
		}
		private static void ResetReconnectAlert()
		{
			_reconnectAlertShownForCurrentReconnect = false;
		}
		/// <summary>
		/// Transitions into Connected go to the restore path when the old state was Disconnected or
		/// offline mode is active. Any transition into Disconnected goes to the loss path. All
		/// other transitions are only traced.
		/// </summary>
		private async void CloudConnectivity_ConnectivityChanged(object sender, CloudConnectivityChangedEventArgs e)
		{
			var project = this.Project;
			if (project == null || project.IsDisposed) return;

			Telemetry.TrackTrace($"CloudConnectivity: State changed from {e.OldState} to {e.NewState}", SeverityLevel.Information);

			if ((e.OldState == CloudConnectivityState.Disconnected || CitaviEngine.IsOfflineModeActive) && e.NewState == CloudConnectivityState.Connected)
			{
				// Connection restored
				await OnCloudConnectionRestoredAsync();
			}
			else if (e.NewState == CloudConnectivityState.Disconnected)
			{
				// Store disconnection start time and set timer to show alert after 30 seconds
				OnCloudConnectionLost(project);
			}
		}

		/// <summary>
		/// Restores full cloud functionality when connection is re-established.
		/// </summary>
		private async Task OnCloudConnectionRestoredAsync()
		{
			Telemetry.TrackTrace($"CloudConnectivity: Connection RESTORED", SeverityLevel.Information);

			// A message is due only if a disconnection was recorded and lasted at least 30
			// seconds. For example, lost at t=0 and restored at t=45 s gives 45 s, so it shows;
			// restored at t=20 s gives 20 s, so it does not.
			bool shouldShowReconnectionMessage = _disconnectionStartTime != DateTime.MinValue &&
											(DateTime.UtcNow - _disconnectionStartTime).TotalSeconds >= 30;

			if (shouldShowReconnectionMessage)
			{
				// Claiming the flag lets only one reconnection alert appear per disconnection.
				shouldShowReconnectionMessage = TryClaimReconnectAlert();
			}

			// Cancel pending disconnection timer
			_disconnectionTimer?.Dispose();
			_disconnectionTimer = null;
			// MinValue means "not disconnected" both here and in the recheck in
			// ShowDisconnectionAlert.
			_disconnectionStartTime = DateTime.MinValue;

			var project = this.Project;
			if (project == null || project.IsDisposed) return;

			var cloudProjectInfo = project.DesktopProjectConfiguration?.CloudProjectInfo;
			if (cloudProjectInfo == null) return;

			// Saving stays suspended while the project re-registers and reloads its cloud info,
			// and the finally block lifts it again even when a step throws.
			project.IsSaveSuspended = true;
			try
			{
				// The steps run in order: re-add the user, re-enter the project channel if a
				// client exists, refresh the project info, then load access tokens only when none
				// are held.
				await cloudProjectInfo.AddAsProjectUser();

				var ablyClient = CitaviEngine.AblyClient;
				if (ablyClient != null)
				{
					await ablyClient.EnterProjectChannelAsync(project);
				}

				Telemetry.TrackTrace(nameof(MainForm) + "." + nameof(CloudConnectivity_ConnectivityChanged) + ":UpdateProjectInfoAsync");
				await cloudProjectInfo.UpdateProjectInfoAsync();

				if (cloudProjectInfo.AccessTokens == null)
				{
					await cloudProjectInfo.LoadAccessTokensAsync(CancellationToken.None);
				}

				// This alert is reached only if every await before it succeeded; an exception
				// skips it and is sent to telemetry.
				if (shouldShowReconnectionMessage)
				{
					ShowDesktopAlert(DesktopAlertContext.ReconnectedToCloud);
				}

				UpdateCloudUserInfo(false);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
			finally
			{
				project.IsSaveSuspended = false;
			}
		}

		/// <summary>
		/// Displays a cloud-alert when the cloud connection is lost for more than 30 seconds.
		/// </summary>
		private void OnCloudConnectionLost(Project project)
		{
			// The reconnect claim is cleared and the start time stamped before the timer is armed,
			// so the timer's recheck sees this outage's start time. A period of -1 ms makes the
			// timer fire only once.
			if (project == null || project.IsDisposed) return;

			Telemetry.TrackTrace("CloudConnectivity: Connection LOST - Starting disconnection timer", SeverityLevel.Information);

			ResetReconnectAlert();

			_disconnectionStartTime = DateTime.UtcNow;

			// Cancel any existing timer
			_disconnectionTimer?.Dispose();

			// Set timer to show alert after 30 seconds
			_disconnectionTimer = new System.Threading.Timer(ShowDisconnectionAlert, null,
				TimeSpan.FromSeconds(CONNECTIVITY_DELAY_SECONDS), TimeSpan.FromMilliseconds(-1));

			Telemetry.TrackTrace($"CloudConnectivity: Timer created - will fire in {CONNECTIVITY_DELAY_SECONDS} seconds", SeverityLevel.Information);

			// The cloud user info and chat image are updated at once, even though the alert itself
			// waits for the delay.
			UpdateCloudUserInfo(false);
			UpdateChatStateImage();
		}

		/// <summary>
		/// Shows the disconnection alert if the connection is still lost after 30 seconds.
		/// </summary>
		private void ShowDisconnectionAlert(object state)
		{
			// Runs on a thread-pool thread. It rechecks the start time, the elapsed delay and the
			// live connectivity state, so a reconnect that cleared the start time, or a newer
			// outage that reset it, suppresses the alert.
			try
			{
				// Double-check that we're still disconnected and enough time has passed
				if (_disconnectionStartTime != DateTime.MinValue &&
					(DateTime.UtcNow - _disconnectionStartTime).TotalSeconds >= CONNECTIVITY_DELAY_SECONDS &&
					AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Disconnected)
				{
					// Returns without touching the form once it is being torn down; the finally
					// block still disposes the timer.
					if (IsDisposed || Disposing) return;
					// With a handle, the alert is marshalled to the UI thread; without one, it is
					// shown on the current thread.
					if (InvokeRequired && IsHandleCreated)
					{
						BeginInvoke((Action)(() =>
						{
							ShowDesktopAlert(DesktopAlertContext.LostConnectionToCloud);
						}));
					}
					else
					{
						ShowDesktopAlert(DesktopAlertContext.LostConnectionToCloud);
					}

					Telemetry.TrackTrace("CloudConnectivity: Disconnection alert triggered", SeverityLevel.Information);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				Telemetry.TrackTrace("CloudConnectivity: Exception in ShowDisconnectionAlert: " + ex.Message, SeverityLevel.Error);
			}
			finally
			{
				// Timer is a one-shot timer, mark it as complete
				_disconnectionTimer?.Dispose();
				_disconnectionTimer = null;
			}
		}

		/// <summary>
		/// Any change to the cloud user list refreshes both the user info and the chat state image.
		/// </summary>
		private void UserInfos_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<DesktopCloudUserInfo> e)
		{
			UpdateCloudUserInfo(false);
			UpdateChatStateImage();
		}
		private void activeReferenceTasks_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<TaskItem> e)
        {
            // Only property changes on task items are considered, and only when the triggering
            // property is State.
            if (e.ChangeType != ZenlaNia.Collections.CollectionChangeType.ItemPropertyChanged || !e.HasRecords) return;
            if (!ReferenceEquals(e.FirstRecordTriggerProperty, ZenlaNia.Citavi.Metadata.TaskItemPropertyDescriptor.State)) return;
            // The overview is rebuilt now if it is visible; otherwise _refreshOverviewPending is
            // set instead.
            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview)
                RefreshOverview();
            else
                _refreshOverviewPending = true;
        }
		private void InvokeUpdateDownloadProgressBar(UpdateDownloadProgress e)
		{
            if (this.IsDisposed || this.Disposing) return;
            // A Percent of -1 leaves the progress bar unchanged. At 100 together with the
            // Downloaded state, the update state is refreshed as well.
            if (e.Percent != -1)
			{
				var progressBarTool = (Infragistics.Win.UltraWinToolbars.ProgressBarTool)MainTBM.Tools["UpdateDownloadProgress"];
				progressBarTool.Value = e.Percent;
				if (e.Percent == 100 && e.State is UpdateInfoState.Downloaded)
				{
					UpdateCitaviUpdateState();
				}
			}
		}
		internal void UpdateInfo_OnDownloadProgress(object sender, UpdateDownloadProgress e)
		{
		    if (this.IsDisposed || this.Disposing) return;
		    // Each progress report goes through SafeInvoke after the same disposal check that the
		    // callee repeats.
		    this.SafeInvoke(this, () => InvokeUpdateDownloadProgressBar(e));
		}
		private void desktopAlert_DesktopAlertLinkClicked(object sender, Infragistics.Win.Misc.DesktopAlertLinkClickedEventArgs e)
		{
			// Chooses the action from the key given to the alert when it was shown. Afterwards,
			// whatever the key, an alert whose Data is a lazy-update DesktopAlertContext turns off
			// the matching warning setting.
			switch (e.WindowInfo.Key)
			{
				case NewChatMessageAlertKey:
					ProjectShell.ShowChatWindow(this);
					break;
				case PdfExportFinishedAlertKey:
					var task = e.WindowInfo.Data as PdfExportBackgroundTask;

					switch (e.LinkType)
					{
						// This is the export directory
						case Infragistics.Win.Misc.DesktopAlertLinkType.Text:
							System.Diagnostics.Process.Start(task.ExportInfo.TargetDirectory);
							break;
						// This is the log
						case Infragistics.Win.Misc.DesktopAlertLinkType.Footer:
							// GetTempFileName supplies a unique base name; the log is saved under
							// that name with an .html extension and opened with the default
							// handler.
							string temp = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".html");
							task.Logger.Save(temp);
							System.Diagnostics.Process.Start(temp);
							break;
					}
					break;
				case SaveFaultedAlertKey:
                    // SingleOrDefault expects at most one save task for this project; if there is
                    // none, the dialog receives null.
                    Program.ShowBackgroundTaskErrorDialog(CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>().SingleOrDefault(i => i.Project == this.Project));
                    break;
				case AttachmentCachingStartedAlertKey:
                    Program.ShowBackgroundTasksDialog();
                    break;
				case CloudConnectivityAlertKey:
                    System.Diagnostics.Process.Start(@"https://www.vendor.example/status");
                    break;
				case DesktopAlertCloudAlertKey:// If a critical cloud alert (cloudstate, intercomstate) occurs
					System.Diagnostics.Process.Start(@"https://www.vendor.example/cloud-alert");
					break;
			}

			// Dispose is also called when application is closed.
			if (Disposing || IsDisposed) return;

			if (e.WindowInfo.Data is DesktopAlertContext)
			{
				switch ((DesktopAlertContext)e.WindowInfo.Data)
				{
					case DesktopAlertContext.LazyUpdateOfReferencesWithNoCategory:
					case DesktopAlertContext.LazyUpdateOfReferencesWithNoKeyword:
					case DesktopAlertContext.LazyUpdateOfReferencesWithNoGroup:
					case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoCategory:
					case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoKeyword:
					case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoGroup:
                        Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode = false;
                        break;
				}
			}
		}

		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e) => AdjustSplittersAfterResize();
		private void label2PictureBox_Click(object sender, EventArgs e)
		{
   
            // The label flag is toggled only with read-write permission; any other permission
            // level leaves it unchanged.
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;

			// Switch State if Reference is Selected
			_activeReference.HasLabel2 = !_activeReference.HasLabel2;
		}

		private void label1PictureBox_Click(object sender, EventArgs e)
		{
           
            // Same permission gate as label 2; without read-write access the click does nothing.
            if ( Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite ) return;

			// Switch State if Reference is Selected
			_activeReference.HasLabel1 = !_activeReference.HasLabel1;
		}

		/// <summary>
		/// Adds each dropped path to the active reference using the effect that DragOver chose.
		/// Move and Copy use the configured import naming; Link adds the path with no file action
		/// and keeps its name. Any other effect skips the item.
		/// </summary>
		private void locationsPanel_DragDrop(object sender, DragEventArgs e)
		{
			// Abbruch wenn keine Berechtigung vorhanden ist
			var hasPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!hasPermission) return;

			if (!e.Data.GetFormats().Any(format => format == System.Windows.Forms.DataFormats.FileDrop)) return;
			try
			{
				var itemPathOrPaths = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
				foreach (var item in itemPathOrPaths)
                {
                    switch (e.Effect)
					{
						case DragDropEffects.Move:
							ActiveReference.Locations.Add(item, AttachmentAction.Move, Program.Engine.Settings.DataExchange.PdfImportAttachmentNaming);
							break;
						case DragDropEffects.Link:
							ActiveReference.Locations.Add(item, AttachmentAction.None, AttachmentNaming.Keep);
							break;
						case DragDropEffects.Copy:
							ActiveReference.Locations.Add(item, AttachmentAction.Copy, Program.Engine.Settings.DataExchange.PdfImportAttachmentNaming);
							break;
						default:
							continue;
					}
				}
			}
			catch (Exception ex)
			{
                // An exception stops the remaining paths from being added, but the drop highlight
                // is still cleared in finally.
                Telemetry.TrackException(ex);
			}
			finally
			{
                // Remove DropHighlight
                if (System.Environment.OSVersion.Version.Major >= 6) DropTargetHelper.DragLeave(referenceEditorNavigationGrid);
			}
		}

		private void locationsPanel_DragEnter(object sender, DragEventArgs e)
		{
			var hasPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!hasPermission) return;

			// DropTargetHelper is used only on OS major version 6 or later, and only for file-drop
			// data.
			if (Environment.OSVersion.Version.Major >= 6 && e.Data.GetFormats().Any(format => format == System.Windows.Forms.DataFormats.FileDrop))
			{
                DropTargetHelper.DragEnter(referenceEditorNavigationGrid, e.Data, new System.Drawing.Point(e.X, e.Y), e.Effect);
			}
		}

		private void locationsPanel_DragLeave(object sender, EventArgs e)
		{
			if (Environment.OSVersion.Version.Major >= 6) DropTargetHelper.DragLeave(referenceEditorNavigationGrid);
		}

		/// <summary>
		/// Sets the drop effect only for read-write projects dragging file-drop data in which every
		/// path is an existing file. Cloud projects always copy. Otherwise Shift alone moves, Alt
		/// alone links and anything else copies; for example, Shift+Ctrl gives Copy because
		/// ModifierKeys must equal Shift exactly.
		/// </summary>
		private void locationsPanel_DragOver(object sender, DragEventArgs e)
		{
			// Abbruch wenn keine Berechtigung vorhanden ist
			var hasPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!hasPermission) return;
			if (!e.Data.GetFormats().Any(format => format == System.Windows.Forms.DataFormats.FileDrop)) return;

			var files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            
			if (files == null || files.Length == 0)
				return;
			if (!files.All(item => System.IO.File.Exists(item)))
			{
				// Verzeichnisse oder nicht vorhandene Dateien erlauben wir nicht.
				return;
			}
            
			switch (Project.ProjectType)
			{
				case ProjectType.DesktopCloud:
					e.Effect = DragDropEffects.Copy;
					break;
				default:
					if (Control.ModifierKeys == Keys.Shift) e.Effect = DragDropEffects.Move;
					else if (Control.ModifierKeys == Keys.Alt) e.Effect = DragDropEffects.Link;
					else e.Effect = DragDropEffects.Copy;
					break;
			}

			if (Environment.OSVersion.Version.Major >= 6)
			{
				// Visual feedback for Drop position
				e.Data.SetDropDescription((DropImageType)e.Effect);
				DropTargetHelper.DragOver(new System.Drawing.Point(e.X, e.Y), e.Effect);
			}
		}
		/// <summary>
		/// A retry happens only when the row's location has an address.
		/// </summary>
		private void RetryButtonClicked(object sender, SmartRepeaterRowEventArgs<Location> e) => e.Row.ListItem.Address?.PerformRetry();
		private void headingLabel_DoubleClick(object sender, EventArgs e)
		{
			if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor) return;
			// A double-click opens the short-title dialog only in the reference editor.
			ProjectShell.ShowShortTitleDialog(this, _activeReference);
		}
		/// <summary>
		/// Hovering starts a 500 ms timer carrying the quick-edit info, and leaving restarts the
		/// same timer at 200 ms with empty info. Whichever event came last decides what
		/// quickEditTimer_Tick receives.
		/// </summary>
		private void headingLabel_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor || !ContainsFocus) return;
                // Abbruch wenn keine Berechtigung vorhanden ist
                var hasPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
                if (!hasPermission) return;
                var info = new ReferenceSmartRepeaterQuickEditInfo { Control = headingLabel, Property = ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.ShortTitle, Reference = _activeReference };
				if (_quickEditTimer == null)
				{
					_quickEditTimer = new Timer(components);
					_quickEditTimer.Tick += quickEditTimer_Tick;
				}
				_quickEditTimer.Interval = 500;
				_quickEditTimer.Tag = info;
				_quickEditTimer.Stop();
				_quickEditTimer.Start();
			}
			catch (Exception ex)
			{
                Telemetry.TrackException(ex);
			}
		}
		private void headingLabel_MouseLeave(object sender, EventArgs e)
        {
            if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor) return;

			// Don't hide quick edit form if mouse is on quick edit form.
			if (_quickEditForm != null && _quickEditForm.Bounds.Contains(Cursor.Position)) return;
			if (_quickEditTimer == null)
			{
				_quickEditTimer = new Timer(components);
				_quickEditTimer.Tick += quickEditTimer_Tick;
			}
			_quickEditTimer.Interval = 200;
			_quickEditTimer.Tag = new ReferenceSmartRepeaterQuickEditInfo(); //Info is empty -> Hide
			_quickEditTimer.Stop();
			_quickEditTimer.Start();
		}
		private void mainExplorerBar_SelectedGroupChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableGroupEventArgs e)
        {
            try
			{
                Cursor = Cursors.WaitCursor;
                // Always cancel change. Grouptitle will not be changed.
                e.Cancel = true;
                // The group change itself is always cancelled, and the workspace is switched
                // through ActiveWorkspace instead. A parsed key outside the three cases leaves the
                // workspace unchanged, and finally always restores the cursor.
                switch (System.StringUtility.ParseEnum<MainFormWorkspace>(e.Group.Key))
				{
					case MainFormWorkspace.ReferenceEditor:
                        ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                        break;
					case MainFormWorkspace.KnowledgeOrganizer:
                        ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
                        break;
					case MainFormWorkspace.TaskPlanner:
                        ActiveWorkspace = MainFormWorkspace.TaskPlanner;
                        break;
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		private void MainForm_PreviewFullScreenFormHidden(object sender, MainForm.PreviewFullScreenFormHiddenEventArgs e)
		{
			// Only update the preview control when we are using the reference editor, the preview control isn't collapsed,
			// no preview has been shown and the URI location smartrepeater still selects the location.
			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && _previewControl != null && !IsRightPaneCollapsed && _previewControl.ActivePreviewType == PreviewType.NoPreview && uriLocationsSmartRepeater.ActiveListItem == (object)e.Location)
			{
				// Show full screen preview if we came from fullscreen mode.
				PreviewControl.ShowLocationPreview(e.Location, PreviewBehaviour.ShowFullScreenForm, true);
			}
		}
		#endregion Events
	}
}
