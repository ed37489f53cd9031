/*
 * Shows every faulted background task from the engine's task list in a grid and, for the selected
 * row, a tab of details and suggested fixes chosen by its error code. The constructor copies the
 * tasks that are faulted at that moment into _sourceCollection and subscribes to the engine's
 * cleanup, removal and restart events, which keep that copy in sync until Dispose unsubscribes.
 * Activating a grid row sets ActiveDetailsTab, whose setter selects the matching tab page and then
 * runs the matching Init and Localize pair for it. The action buttons retry, restart, ignore,
 * delete or close through the engine and the project shells. UpdateVisibility switches the dialog
 * to its empty state once no faulted task remains.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Shell.Controls;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TabControl = ZenlaNia.Controls.TabControl;
using UltraGrid = ZenlaNia.Controls.UltraGrid;
using FormattedLinkLabel = ZenlaNia.Controls.FormattedLinkLabel;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Dialog which shows an overview about all background tasks that ended with an error.
	/// </summary>
	public class BackgroundTaskErrorDialog : FormBase
	{
		/// <summary>
		/// The dialog's own list of faulted tasks, which the grid shows through a
		/// BackgroundTaskErrorDisplayCollection. Tasks can sit in the engine list without being
		/// here. The engine event handlers add and remove entries, and IgnoreAll removes entries
		/// directly.
		/// </summary>
		private NotificationCollection<BackgroundTask> _sourceCollection;
		private IContainer components;
		private Panel paddingPanel;
		private Panel gridPanel;
		private UltraGrid backgroundTaskErrorGrid;
		private Panel detailPanel;
		private Label titleLabel;
		private MenuButton3 refreshButton;
		private Label attachmentErrorDetailsTitleLabel;
		private NameValueControl attachmentErrorDetailsProject;
		private TabControl detailTabControl;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl ultraTabPageControl1;
		private NameValueControl attachmentErrorDetailsTitel;
		private NameValueControl attachmentErrorDetailsAttachment;
		private NameValueControl attachmentErrorDetailsError;
		private Panel attachmentErrorDetailAreaPanel;
		private Panel attachmentErrorActionAreaPanel;
		private Label attachmentErrorActionTitleLabel;
		private Panel attachmentErrorRetryActionPanel;
		private Button attachmentErrorRetryActionButton;
		private FormattedLinkLabel attachmentErrorRetryLabel;
		private Panel attachmentErrorDeleteActionPanel;
		private FormattedLinkLabel attachmentErrorDeleteLabel;
		private Button attachmentErrorDeleteActionButton;
		private Panel attachmentErrorRetryActionLinePanel;
		/// <summary>
		/// Its DataSource is replaced in the constructor. The SelectedBackgroundTask setter only
		/// works once that DataSource is a BackgroundTaskErrorDisplayCollection.
		/// </summary>
		private BindingSource backgroundTaskErrorDisplayCollectionBindingSource;
		private UltraTabPageControl ultraTabPageControl2;
		private UltraTabPageControl ultraTabPageControl4;
		private Panel projectSaveFaultedActionAreaPanel;
		private Panel projectSaveFaultedCloseProjectActionPanel;
		private FormattedLinkLabel projectSaveFaultedCloseProjectLabel;
		private Button projectSaveFaultedCloseProjectButton;
		private Panel projectSaveFaultedCloseProjectActionLinePanel;
		private Panel projectSaveFaultedRetryActionPanel;
		private FormattedLinkLabel projectSaveFaultedRetryActionLabel;
		private Button projectSaveFaultedRetryButton;
		private Label projectSaveFaultedActionTitleLabel;
		private Panel projectSaveFaultedDetailAreaPanel;
		private NameValueControl projectSaveFaultedDetailsError;
		private NameValueControl projectSaveFaultedDetailsProject;
		private Label projectSaveFaultedDetailsTitleLabel;
		private Panel projectSaveFaultedContactSupportActionPanel;
		private FormattedLinkLabel projectSaveFaultedContactSupportLabel;
		private Button projectSaveFaultedContactSupportButton;
		private Panel projectSaveFaultedContactSupportLinePanel;
		private Panel projectSaveFaultedSendOperationIdActionPanel;
		private FormattedLinkLabel projectSaveFaultedSendOperationIdLabel;
		private Button projectSaveFaultedSendOperationIdButton;
		private Panel projectSaveFaultedSendOperationIdLinePanel;
		private Panel unknownErrorActionAreaPanel;
		private Panel unknwonErrorContactSupportActionPanel;
		private FormattedLinkLabel unknownErrorContactSupportLabel;
		private Button unknownErrorContactSupportButton;
		private Panel unknownErrorContactSupportLinePanel;
		private Panel unknownErrorCloseCitaviActionPanel;
		private FormattedLinkLabel unknownErrorCloseCitaviLabel;
		private Button unknwonErrorCloseCitaviButton;
		private Panel unknownErrorCloseCitaviLinePanel;
		private Panel unknwonErrorRetryActionPanel;
		private FormattedLinkLabel unknwonErrorRetryLabel;
		private Button unknownErrorRetryButton;
		private Label unknownErrorActionsTitleLabel;
		private Panel unknwonErrorDetailsAreaPanel;
		private NameValueControl unknwonErrorDetailsError;
		private NameValueControl unknownErrorDetailsProject;
		private Label unknwonErrorDetailsTitleLabel;
		private UltraTabPageControl ultraTabPageControl3;
		private Panel licenseLimitationExceededActionsAreaPanel;
		private Panel licenseLimationExceededShowProjectActionPanel;
		private FormattedLinkLabel licenseLimitationExceededShowProjectLabel;
		private Button licenseLimitationExceededShowProjectButton;
		private Panel licenseLimitationExceededActionLinePanel;
		private Panel licenseLimitationExceededGoToShopActionPanel;
		private FormattedLinkLabel licenseLimitationExceededGoToShopLabel;
		private Button licenseLimitationExceededGoToShopButton;
		private Label licenseLimitationExceededActionsTitleLabel;
		private Panel licenseLimitationExceededDetailsAreaPanel;
		private NameValueControl licenseLimitationExceededDetailsError;
		private NameValueControl licenseLimitationExceededDetailsProject;
		private Label licenseLimitationExceededDetailsTitleLabel;
		private Panel attachmentErrorIgnoreActionPanel;
		private FormattedLinkLabel attachmentErrorIgnoreLabel;
		private Button attachmentErrorIgnoreAllButton;
		private Panel unknwonErrorIgnoreActionPanel;
		private FormattedLinkLabel unknownErrorIgnoreLabel;
		private Button unknownErrorIgnoreButton;
		private Panel attachmentDeleteActionLinePanel;
		private Panel unknwonErrorContactSupportLinePanel;
		private Panel panel1;
		private Button attachmentErrorIgnoreButton;

		/// <summary>
		/// Localises the strings for the attachment download error part.
		/// </summary>
		private void LocalizeAttachmentError()
		{
			attachmentErrorDetailsProject.Description = Strings.Project;
			// AsLink tags the short name with the link reference "NavigateToProject".
			// BackgroundTaskErrorDialogLinkClicked switches on that exact string, so the two must
			// stay identical.
			attachmentErrorDetailsProject.Value = SelectedBackgroundTask?.Project?.ShortName.AsLink("NavigateToProject");

			attachmentErrorDetailsTitel.Description = Strings.Title;
			// The "NavigateToTitle" reference is handled in BackgroundTaskErrorDialogLinkClicked,
			// which only navigates for Location and KnowledgeItem parents.
			attachmentErrorDetailsTitel.Value = SelectedBackgroundTask?.NavigationTarget?.ToString().AsLink("NavigateToTitle");

			attachmentErrorDetailsAttachment.Description = Strings.Attachment;
			attachmentErrorDetailsAttachment.Value = SelectedBackgroundTask?.LongName;

			attachmentErrorDetailsError.Description = $"{Strings.Error}:";
			// Unlike the null-conditional lines above, this dereferences SelectedBackgroundTask
			// directly. It relies on an explicit string conversion defined on the ErrorInfo type.
			attachmentErrorDetailsError.Value = (string)this.SelectedBackgroundTask.ErrorInfo;

			attachmentErrorRetryActionButton.Text = ControlTexts.BackgroundTaskErrorDialog_retryButtonText;
			attachmentErrorDeleteActionButton.Text = ControlTexts.DeleteButton;

			attachmentErrorRetryLabel.Value = ControlTexts.BackgroundTaskErrorDialog_retryLabelText;
			attachmentErrorDeleteLabel.Value = ControlTexts.BackgroundTaskErrorDialog_deleteLabelText;

			attachmentErrorDetailsTitleLabel.Text = ControlTexts.DetailsText;
			attachmentErrorActionTitleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_solutionsLabelText;

			//The error part to ignore the task.
			attachmentErrorIgnoreLabel.Text = ControlTexts.BackgroundTaskErrorDialog_ignoreLabelText;
			attachmentErrorIgnoreButton.Text = ControlTexts.BackgroundTaskErrorDialog_ignoreButtonText;

			// The placeholder is filled with "C" followed by the numeric error code. For example,
			// a code whose value is 404 gives "C404", as in the designer's sample text.
			attachmentErrorIgnoreAllButton.Text = StringUtility.FormatString(ControlTexts.BackgroundTaskErrorDialog_ignoreAllButtonText, $"C{(int)this.SelectedBackgroundTask.ErrorInfo.ErrorCode}");

			var citaviEntity = this.GetCitaviEntity();
			// A null result means the task has no parent entity or its entity is no longer bound.
			// Removing the task from the engine list raises CollectionChanged, and
			// BackgroundTasksCollectionChanged then drops it from this dialog.
			if (citaviEntity == null)
			{
				CitaviEngine.BackgroundTasks.Remove(this.SelectedBackgroundTask);
			}
			else
			{
				// Deleting is only offered for Location and KnowledgeItem parents, which is what
				// DeleteEntityActionButtonClick can remove. Other entity types leave the panel's
				// visibility as it was.
				switch (citaviEntity)
				{
					case Reference _:
						this.attachmentErrorDeleteActionPanel.Visible = false;
						break;
					case KnowledgeItem _:
					case Location _:
						this.attachmentErrorDeleteActionPanel.Visible = true;
						break;
				}
			}

		}

		/// <summary>
		/// Initialises the attachment error panels.
		/// </summary>
		private void InitAttachmentError()
		{
			// Only the name/value rows need runtime sizing here. Labels and buttons keep their
			// designer layout.
			InitNameValueControl(this.attachmentErrorDetailsProject);
			InitNameValueControl(this.attachmentErrorDetailsTitel);
			InitNameValueControl(this.attachmentErrorDetailsAttachment);
			InitNameValueControl(this.attachmentErrorDetailsError);
		}
		/// <summary>
		/// Localises the strings for the licenese limiation exceeded error part.
		/// </summary>
		private void LocalizeLicenseLimitationExceeded()
		{
			this.licenseLimitationExceededDetailsProject.Description = Strings.Project;
			this.licenseLimitationExceededDetailsProject.Value = this.SelectedBackgroundTask?.Project?.ShortName.AsLink("NavigateToProject");

			this.licenseLimitationExceededDetailsError.Description = $"{Strings.Error}:";
			// Same explicit string conversion of ErrorInfo as in the other detail tabs. It throws
			// if no task is selected.
			this.licenseLimitationExceededDetailsError.Value = (string)this.SelectedBackgroundTask.ErrorInfo;

			this.licenseLimitationExceededGoToShopLabel.Value = ControlTexts.BackgroundTaskErrorDialog_licenseLimitationExceededGoToShopLabel;
			this.licenseLimitationExceededGoToShopButton.Text = ControlTexts.GoToShopButton;

			this.licenseLimitationExceededShowProjectLabel.Value = ControlTexts.BackgroundTaskErrorDialog_licenseLimitationExceededShowProjectLabel;
			this.licenseLimitationExceededShowProjectButton.Text = ControlTexts.BackgroundTaskErrorDialog_licenseLimitationExceededShowProjectButton;

			this.licenseLimitationExceededDetailsTitleLabel.Text = ControlTexts.DetailsText;
			this.licenseLimitationExceededActionsTitleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_solutionsLabelText;
		}
		/// <summary>
		/// Initialises the licenese limiation exceeded panels.
		/// </summary>
		private void InitLicenseLimitationExceeded()
		{
			this.InitNameValueControl(this.licenseLimitationExceededDetailsProject);
			this.InitNameValueControl(this.licenseLimitationExceededDetailsError);
		}

		/// <summary>
		/// Localises the strings for the project save fauhlted or api error part.
		/// </summary>
		private void LocalizeProjectSaveOrApiFaulted()
		{
			this.projectSaveFaultedDetailsProject.Description = Strings.Project;
			this.projectSaveFaultedDetailsProject.Value = this.SelectedBackgroundTask?.Project?.ShortName.AsLink("NavigateToProject");

			this.projectSaveFaultedDetailsError.Description = $"{Strings.Error}:";
			this.projectSaveFaultedDetailsError.Value = (string)this.SelectedBackgroundTask.ErrorInfo;

			this.projectSaveFaultedRetryButton.Text = ControlTexts.BackgroundTaskErrorDialog_retryButtonText;
			this.projectSaveFaultedCloseProjectButton.Text = ControlTexts.CloseButton;
			this.projectSaveFaultedContactSupportButton.Text = ControlTexts.BackgroundTaskErrorDialog_contactSupportText;

			this.projectSaveFaultedRetryActionLabel.Value = ControlTexts.BackgroundTaskErrorDialog_retryLabelText;
			this.projectSaveFaultedCloseProjectLabel.Value = ControlTexts.BackgroundTaskErrorDialog_closeProjectActionLabelText;
			this.projectSaveFaultedContactSupportLabel.Value = ControlTexts.BackgroundTaskErrorDialog_contactSupportActionLabelText;

			this.projectSaveFaultedDetailsTitleLabel.Text = ControlTexts.DetailsText;

			this.projectSaveFaultedActionTitleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_solutionsLabelText;

			this.projectSaveFaultedSendOperationIdLabel.Text = ControlTexts.BackgroundTaskErrorDialog_sendOperationIdLabelText;
			this.projectSaveFaultedSendOperationIdButton.Text = ControlTexts.BackgroundTaskErrorDialog_sendOperationIdButtonText;

			// The send-report panel is shown only for server-side failures that carry an
			// identifier BackgroundTaskErrorDialogSendOperationIdButtonClick can send. That means
			// a web API exception with status 500 or 502, or a web job exception, found as the
			// inner exception of the task's faulted Task.
			var showSendOperationId = false;
			switch (this.SelectedBackgroundTask.ErrorInfo.ErrorCode)
			{
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.ProjectSaveFaulted:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.WebApiCallFaulted:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CopyOrMoveAttachmentFailed:
					// Task.Exception is the AggregateException of the faulted task, so its
					// InnerException holds the first underlying error.
					switch (this.SelectedBackgroundTask.Task.Exception.InnerException)
					{
						case CitaviWebApiException apiException:
							// For example, a WebApiCallFaulted task whose inner exception is a web
							// API exception with status 502 shows the send-report action. A status
							// of 404 leaves it hidden.
							switch (apiException.StatusCode)
							{
								case HttpStatusCode.InternalServerError:
								case HttpStatusCode.BadGateway:
									showSendOperationId = true;
									break;
							}

							break;
						case CitaviWebJobException _:
							showSendOperationId = true;
							break;
					}

					// For ProjectSaveFaulted and WebApiCallFaulted the close-project action and
					// its separator line are hidden. For CopyOrMoveAttachmentFailed they keep
					// whatever visibility they had.
					if ((int)this.SelectedBackgroundTask.ErrorInfo.ErrorCode != (int)BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CopyOrMoveAttachmentFailed)
					{
						this.projectSaveFaultedCloseProjectActionPanel.Visible = false;
						this.projectSaveFaultedCloseProjectActionLinePanel.Visible = false;
					}

					break;
				default:
					// Every other code reaching this tab shows close-project again. The panels are
					// shared across selections, so each path sets visibility explicitly.
					this.projectSaveFaultedCloseProjectActionPanel.Visible = true;
					this.projectSaveFaultedCloseProjectActionLinePanel.Visible = true;
					break;
			}
			// The separator line is toggled together with its panel, so no stray divider remains
			// when the action is hidden.
			this.projectSaveFaultedSendOperationIdActionPanel.Visible = showSendOperationId;
			this.projectSaveFaultedSendOperationIdLinePanel.Visible = showSendOperationId;
		}
		/// <summary>
		/// Initialises the project save fauhlted or api error panels.
		/// </summary>
		private void InitProjectSaveOrApiFaulted()
		{
			this.InitNameValueControl(this.projectSaveFaultedDetailsProject);
			this.InitNameValueControl(this.projectSaveFaultedDetailsError);
		}

		/// <summary>
		/// Localises the strings for the unknown error part.
		/// </summary>
		private void LocalizeUnknownError()
		{
			this.unknownErrorDetailsProject.Description = Strings.Project;
			this.unknownErrorDetailsProject.Value = this.SelectedBackgroundTask?.Project?.ShortName.AsLink("NavigateToProject");

			this.unknwonErrorDetailsError.Description = $"{Strings.Error}:";
			// As in the other detail tabs, the error text comes from the explicit string
			// conversion of ErrorInfo.
			this.unknwonErrorDetailsError.Value = (string)this.SelectedBackgroundTask.ErrorInfo;

			this.unknwonErrorRetryLabel.Value = ControlTexts.BackroundTaskErrorDialog_unknwonErrorRetryLabel;
			this.unknownErrorRetryButton.Text = ControlTexts.BackgroundTaskErrorDialog_retryButtonText;

			this.unknownErrorCloseCitaviLabel.Value = ControlTexts.BackgroundTaskErrorDialog_closeCitaviLabel;
			this.unknwonErrorCloseCitaviButton.Text = ControlTexts.CloseButton;

			this.unknownErrorContactSupportLabel.Value = ControlTexts.BackgroundTaskErrorDialog_contactSupportActionLabelText;
			this.unknownErrorContactSupportButton.Text = ControlTexts.BackgroundTaskErrorDialog_contactSupportText;

			this.unknwonErrorDetailsTitleLabel.Text = ControlTexts.DetailsText;

			this.unknownErrorActionsTitleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_solutionsLabelText;

			//The error part to ignore the task.
			this.unknownErrorIgnoreLabel.Text = ControlTexts.BackgroundTaskErrorDialog_ignoreLabelText;
			this.unknownErrorIgnoreButton.Text = ControlTexts.BackgroundTaskErrorDialog_ignoreButtonText;
		}
		/// <summary>
		/// Initialises the unknown error panels.
		/// </summary>
		private void InitUnknownError()
		{
			this.InitNameValueControl(this.unknownErrorDetailsProject);
			this.InitNameValueControl(this.unknwonErrorDetailsError);
		}

		/// <summary>
		/// Initialises the passed name value control.
		/// </summary>
		/// <param name="control"></param>
		private void InitNameValueControl(NameValueControl control)
		{
			// Sizes are given at the designer's base scale and converted through Control2.ScaleX
			// and ScaleY, so a 100-wide name column keeps its proportion on other display
			// scalings.
			control.NameLabel.Width = Control2.ScaleX(100);
			control.Height = Control2.ScaleY(25);

			//Make sure that the value label does not get cut off.
			control.ValueLabel.MaximumSize = new System.Drawing.Size(Control2.ScaleX(540), control.ValueLabel.MaximumSize.Height);
			control.ValueLabel.AutoSize = true;
		}

		private ActiveDetailsTabKey ActiveDetailsTab
		{
			// The selected tab's Key is parsed into the enum without regard to case, so each tab
			// Key must match an enum name. No selected tab maps to None.
			get => this.detailTabControl.SelectedTab == null ? ActiveDetailsTabKey.None : (ActiveDetailsTabKey)Enum.Parse(typeof(ActiveDetailsTabKey), this.detailTabControl.SelectedTab.Key, true);
			set
			{
				// None hides the whole tab control. UpdateVisibility uses this when the list
				// becomes empty.
				if (value == ActiveDetailsTabKey.None)
				{
					this.detailTabControl.SelectedTab = null;
					this.detailTabControl.Visible = false;
				}
				else
				{
					this.detailTabControl.Visible = true;
					// Tab lookup uses the exact enum name as the key, such as
					// "SaveProjectOrApiFaulted".
					this.detailTabControl.SelectedTab = detailTabControl.Tabs[value.ToString()];

					// Init must run before Localize, because Localize fills the value labels whose
					// size limits Init sets. Both read ActiveDetailsTab back, so the tab has to be
					// selected first.
					this.InitDetailArea();
					this.LocalizeDetailArea();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the currently selected background task.
		/// </summary>
		public BackgroundTask SelectedBackgroundTask
		{
			// Yields null when the grid has no active row or the row's object is not a display
			// item.
			get => (this.backgroundTaskErrorGrid.ActiveRow?.ListObject as IDisplayItem<BackgroundTask>)?.SourceItem;
			internal set
			{
				// Does nothing until the binding source holds the display collection, which the
				// constructor sets up.
				if (!(this.backgroundTaskErrorDisplayCollectionBindingSource?.DataSource is BackgroundTaskErrorDisplayCollection displayCollection))
				{
					return;
				}

				// SingleOrDefault throws if two display items wrap the same task. A task not shown
				// in the grid leaves the selection unchanged.
				var displayItem = displayCollection.OfType<IDisplayItem<BackgroundTask>>().SingleOrDefault(i => i.SourceItem == value);
				if (displayItem == null)
				{
					return;
				}

				// Activating the row raises AfterRowActivate, which switches the detail tab for
				// the new task.
				UltraGridUtility.ActivateAndSelectRowWithListObject(this.backgroundTaskErrorGrid, displayItem);
			}
		}

		/// <summary>
		/// Initialises a new instance of <see cref="BackgroundTaskErrorDialog"/>.
		/// </summary>
		public BackgroundTaskErrorDialog()
		{
			this.InitializeComponent();

			//Bail out, if we are in design mode
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			// This takes a snapshot of the tasks already faulted. Tasks that fault later arrive
			// through BackgroundTaskCleanupCompleted.
			this._sourceCollection = new NotificationCollection<BackgroundTask>(CitaviEngine.BackgroundTasks.Where(i => i.Status == BackgroundTaskStatus.Faulted));
			CitaviEngine.BackgroundTasks.BackgroundTaskCleanupCompleted += this.BackgroundTasksBackgroundTaskCleanupCompleted;
			CitaviEngine.BackgroundTasks.CollectionChanged += this.BackgroundTasksCollectionChanged;
			CitaviEngine.BackgroundTasks.BackgroundTaskRestarted += this.BackgroundTasksBackgroundTaskRestarted;

			// The display collection is given the grid as well as the source list, so it wraps
			// each task for display and tracks changes to _sourceCollection.
			this.backgroundTaskErrorDisplayCollectionBindingSource.DataSource = new BackgroundTaskErrorDisplayCollection(this.backgroundTaskErrorGrid, this._sourceCollection);
		}

		/// <summary>
		/// Adds a task only when it ended faulted and is not yet listed, so a repeated cleanup
		/// event cannot create a duplicate row.
		/// </summary>
		private void BackgroundTasksBackgroundTaskCleanupCompleted(object sender, BackgroundTaskEventArgs e)
		{
			if (e.BackgroundTask.Status == BackgroundTaskStatus.Faulted && !this._sourceCollection.Contains(e.BackgroundTask))
			{
				this._sourceCollection.Add(e.BackgroundTask);
			}

			// Called even when nothing was added, so the title and grid visibility follow the
			// current count.
			this.UpdateVisibility();
		}

		private void BackgroundTasksCollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<BackgroundTask> e)
		{
			// Only removals are mirrored here. New faulted tasks come through the cleanup event
			// instead.
			switch (e.ChangeType)
			{
				case ZenlaNia.Collections.CollectionChangeType.Remove:
					// Removals are made with the list's notifications suspended and resumed once
					// afterwards, so several removed tasks are applied as one batch. Tasks that
					// were never faulted are skipped by the Contains check.
					this._sourceCollection.SuspendNotification();
					foreach (BackgroundTask item in e.Items)
					{
						if (this._sourceCollection.Contains(item))
						{
							this._sourceCollection.Remove(item);
						}
					}
					this._sourceCollection.ResumeNotification();

					this.UpdateVisibility();
					break;
			}
		}

		private void BackgroundTaskErrorGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			e.Layout.Override.RowAppearance.Cursor = KnownCursors.Hand;
			e.Layout.Override.ActiveRowAppearance.BackColor = KnownColors.DarkGray;
			e.Layout.Override.ActiveRowAppearance.ForeColor = Color.Black;
			e.Layout.Override.ActiveRowAppearance.BorderColor = Color.Transparent;
			e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
			e.Layout.MaxColScrollRegions = 1;
			e.Layout.MaxRowScrollRegions = 1;
			e.Layout.ScrollBounds = ScrollBounds.ScrollToLastItem;

			// The true argument asks for descending order on the band's second column, which the
			// designer band defines as FinishedAt. The newest failures therefore come first.
			e.Layout.Bands[0].SortedColumns.Add(e.Layout.Bands[0].Columns[1], true);
		}

		private void BackgroundTaskErrorGridAfterRowActivate(object sender, EventArgs e)
		{
			// Picks the detail tab from the error code. For example, DownloadAttachmentFailed
			// opens AttachmentError, and DeleteAttachmentFailed opens SaveProjectOrApiFaulted.
			switch (this.SelectedBackgroundTask.ErrorInfo.ErrorCode)
			{
				//Download errors.
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachmentNotFound:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadAttachmentFailed:
					this.ActiveDetailsTab = ActiveDetailsTabKey.AttachmentError;
					break;
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.ProjectSaveFaulted:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.WebApiCallFaulted:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DeleteAttachmentFailed:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachDownloadInfoFailed:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.RemoveDownloadInfoFailed:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadPreConditionFailed:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadPreConditionFailedNoLicense:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadPreConditionFailedNoCloudStorage:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadPreConditionFailedNoClientUpdate:
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.DownloadPreConditionFailedNoCloudStorageAccount:
					this.ActiveDetailsTab = ActiveDetailsTabKey.SaveProjectOrApiFaulted;
					break;
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.FileBeyondProjectLimitationException:
					this.ActiveDetailsTab = ActiveDetailsTabKey.FreeLicenseLimiationExceeded;
					break;
				// CopyOrMoveAttachmentFailed opens the attachment tab only for upload or copy/move
				// tasks. Any other task type with that code fails the when clause and falls
				// through to default.
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CopyOrMoveAttachmentFailed when this.SelectedBackgroundTask is UploadFileAttachmentTask || this.SelectedBackgroundTask is CopyOrMoveFileAttachmentTask:
					this.ActiveDetailsTab = ActiveDetailsTabKey.AttachmentError;
					break;
				case BackgroundTaskErrorInfo.BackgroundTaskErrorCode.UnknownError:
					this.ActiveDetailsTab = ActiveDetailsTabKey.UnknownError;
					break;
				// Codes without their own tab, including the CopyOrMoveAttachmentFailed case that
				// fails the guard, are shown as unknown errors.
				default:
					this.ActiveDetailsTab = ActiveDetailsTabKey.UnknownError;
					break;
			}
		}

		private void BackgroundTasksBackgroundTaskRestarted(object sender, BackgroundTaskEventArgs e)
		{
			// A restarted task is no longer faulted, so its row is removed. If it faults again,
			// the cleanup event adds it back.
			if (this._sourceCollection.Contains(e.BackgroundTask))
			{
				this._sourceCollection.Remove(e.BackgroundTask);
			}
		}

		private void BackgroundTaskErrorDialogLinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			// Every link needs a selected task. Clicks with an empty grid are ignored.
			if (this.SelectedBackgroundTask == null)
				return;

			// LinkRef carries the string passed to AsLink or written into the label markup, for
			// example "OpenHelpUrl" in the retry labels.
			switch (e.LinkRef)
			{
				case "NavigateToProject":
					this.OpenProject(this.SelectedBackgroundTask);
					break;
				case "NavigateToTitle":
					// Navigation needs a bound parent entity. A title whose entity has been
					// removed does nothing.
					var citaviEntity = this.GetCitaviEntity();
					if (citaviEntity == null)
						return;

					// SingleOrDefault throws if two open shells share the task's project. Nothing
					// happens if the project is not open.
					var projectShell = Program.ProjectShells.SingleOrDefault(i => i.Project == this.SelectedBackgroundTask?.Project);
					if (projectShell != null)
					{
						Program.SetActiveProjectShell(projectShell);
						// The shell is made active first, then the entity's reference is shown at
						// its Locations or Quotations list.
						switch (citaviEntity)
						{
							case Location location:
								projectShell.ShowCitaviEntity(location.Reference, ReferencePropertyDescriptor.Locations);
								break;
							case KnowledgeItem quotation:
								projectShell.ShowCitaviEntity(quotation.Reference, ReferencePropertyDescriptor.Quotations);
								break;
						}
					}
					break;
				case "OpenHelpUrl":
					Process.Start(this.SelectedBackgroundTask.ErrorInfo.HelpUrl);
					break;
			}
		}

		private async void BackgroundTaskErrorDialogCloseProjectButtonClick(object sender, EventArgs e)
		{
			// Looks up the open shell for the selected task's project. If that project is not
			// open, the click does nothing.
			var shell = Program.ProjectShells.SingleOrDefault(i => i.Project == this.SelectedBackgroundTask?.Project);
			if (shell == null)
				return;
			await shell.CloseAsync(false);
		}

		private void BackgroundTaskErrorDialogContactSupportButtonClick(object sender, EventArgs e)
		{
			Process.Start("https://www.reference-manager.example/support");
		}

		private void BackgroundTaskErrorDialogSendOperationIdButtonClick(object sender, EventArgs e)
		{
			string id = null;

			// The identifier comes from the task's inner exception: an operation id for web API
			// failures or a job id for web job failures. Any other exception leaves id null, which
			// is still passed on.
			switch (this.SelectedBackgroundTask.Task.Exception.InnerException)
			{
				case CitaviWebApiException apiException:
					id = apiException.OperationId;
					break;
				case CitaviWebJobException jobException:
					id = jobException.JobId;
					break;
			}

			Program.SendOperationId(id);
		}

		private async void CloseCitaviButtonClick(object sender, EventArgs e)
		{
			// Shells are closed one at a time from index 0. The loop ends only once closing has
			// emptied ProjectShells.
			while (Program.ProjectShells.Any())
			{
				await Program.ProjectShells[0].CloseAsync(false);
			}

			//Only close the Citavi application, if no error opcurs while closing the projects.
			if (!Program.ProjectShells.Any())
				await Program.ExitAsync(true);
		}

		private void DeleteEntityActionButtonClick(object sender, EventArgs e)
		{
			var citaviEntity = this.GetCitaviEntity();
			if (citaviEntity != null)
			{
				switch (citaviEntity)
				{
					case Location location:
						location.Reference.Locations.Remove(location);
						break;
					case KnowledgeItem quotation:
						quotation.Reference.Quotations.Remove(quotation);
						break;
				}
			}

			// Removal from the engine list reaches this dialog through
			// BackgroundTasksCollectionChanged.
			CitaviEngine.BackgroundTasks.Remove(this.SelectedBackgroundTask);
		}

		private void GoToShopButtonClick(object sender, EventArgs e)
		{
			Process.Start("https://www.reference-manager.example/shop");
		}

		private void IgnoreButtonClick(object sender, EventArgs e)
		{
			// No local removal is needed. The engine's CollectionChanged event updates
			// _sourceCollection and the visibility.
			CitaviEngine.BackgroundTasks.Remove(this.SelectedBackgroundTask);
		}

		private void IgnoreAllButtonClick(object sender, EventArgs e)
		{
			// Engine notifications are suspended during the loop, so the dialog removes each item
			// from _sourceCollection itself instead of relying on its CollectionChanged handler.
			CitaviEngine.BackgroundTasks.SuspendNotification = true;
			this._sourceCollection.SuspendNotification();
			// The matching tasks are copied with ToList, because the loop removes from the list
			// being filtered. For example, with three C404 tasks and one other, the three are
			// removed and the other stays.
			foreach (var item in this._sourceCollection.Where(i => i.ErrorInfo.ErrorCode == this.SelectedBackgroundTask.ErrorInfo.ErrorCode).ToList())
			{
				CitaviEngine.BackgroundTasks.Remove(item);
				this._sourceCollection.Remove(item);
			}
			this._sourceCollection.ResumeNotification();
			CitaviEngine.BackgroundTasks.SuspendNotification = false;

			// Status icons are refreshed explicitly once the batch is done, since notifications
			// were off while tasks were removed.
			Program.ActiveProjectShell.PrimaryMainForm.UpdateBackgroundTasksStatusIcons();
		}

		private void RefreshButtonClick(object sender, EventArgs e)
		{
			// Iterates over a copy, because a restart can lead the Restarted handler to remove the
			// task from _sourceCollection.
			foreach (var item in this._sourceCollection.ToList())
			{
				item.Start();
			}
		}

		private void RetryActionButtonClick(object sender, EventArgs e)
		{
			//As background tasks get processed in parallel, there might be multiple background tasks
			//with the same error code and only one will succeed. The next will not find the corresponding
			//pdf file. As we know that any error code has the same problem, we can simply process all the
			//tasks with the same error code by applying the selected solution.
			foreach (var item in this._sourceCollection.Where(i => i.ErrorInfo.ErrorCode == this.SelectedBackgroundTask.ErrorInfo.ErrorCode).ToList())
			{
				// A task whose parent entity is missing or no longer bound cannot be retried, so
				// it is removed from the engine list instead.
				if (this.GetCitaviEntity(item) == null)
				{
					CitaviEngine.BackgroundTasks.Remove(item);
				}
				else
				{
					// Attachment upload and copy/move tasks retry through their linked resource,
					// and any other task is started again.
					switch (item)
					{
						case UploadFileAttachmentTask uploadAttachment:
							uploadAttachment.LinkedResource?.PerformRetry();
							break;
						case CopyOrMoveFileAttachmentTask copyOrMoveAttachment:
							copyOrMoveAttachment.LinkedResource?.PerformRetry();
							break;
						default:
							item.Start();
							break;
					}
				}
			}

			// Retried tasks may already have left the list, so the empty-state check runs again.
			this.UpdateVisibility();
		}

		private void ShowProjectButtonClick(object sender, EventArgs e)
		{
			this.OpenProject(this.SelectedBackgroundTask);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The engine's task list outlives this dialog. Unsubscribing here stops its events
				// from reaching a disposed form and stops the subscriptions from keeping it
				// referenced.
				CitaviEngine.BackgroundTasks.BackgroundTaskCleanupCompleted -= this.BackgroundTasksBackgroundTaskCleanupCompleted;
				CitaviEngine.BackgroundTasks.CollectionChanged -= this.BackgroundTasksCollectionChanged;
				CitaviEngine.BackgroundTasks.BackgroundTaskRestarted -= this.BackgroundTasksBackgroundTaskRestarted;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// With no argument, the selected task is used. Only upload, copy/move and cache-remote
		/// attachment tasks have a parent entity. Every other task yields null, and so does an
		/// entity whose IsBound is false.
		/// </summary>
		private CitaviEntity GetCitaviEntity(BackgroundTask backgroundTask = null)
		{
			CitaviEntity citaviEntity = null;

			if (backgroundTask == null)
			{
				backgroundTask = this.SelectedBackgroundTask;
			}

			switch (backgroundTask)
			{
				case UploadFileAttachmentTask uploadAttachmentTask:
					citaviEntity = uploadAttachmentTask.ParentEntity;
					break;
				case CopyOrMoveFileAttachmentTask copyOrMoveAttachmentTask:
					citaviEntity = copyOrMoveAttachmentTask.ParentEntity;
					break;
				case CacheRemoteAttachmentTask cacheRemoteAttachmentTask:
					citaviEntity = cacheRemoteAttachmentTask.ParentEntity;
					break;
			}

			return citaviEntity?.IsBound == false ? null : citaviEntity;
		}

		/// <summary>
		/// Initialises the detail area according to the selected row.
		/// </summary>
		private void InitDetailArea()
		{
			// None, the state when the list is empty, initialises nothing.
			switch (this.ActiveDetailsTab)
			{
				case ActiveDetailsTabKey.AttachmentError:
					this.InitAttachmentError();
					break;
				case ActiveDetailsTabKey.SaveProjectOrApiFaulted:
					this.InitProjectSaveOrApiFaulted();
					break;
				case ActiveDetailsTabKey.FreeLicenseLimiationExceeded:
					this.InitLicenseLimitationExceeded();
					break;
				case ActiveDetailsTabKey.UnknownError:
					this.InitUnknownError();
					break;
			}
		}

		/// <summary>
		/// Intialises the localised text for the details area.
		/// </summary>
		public override void Localize()
		{
			// Localize also reapplies visibility and the detail tab, because the detail values are
			// rebuilt from the selected task and not only from resources.
			base.Localize();

			this.UpdateVisibility();
			this.LocalizeDetailArea();
			// Refreshing the grid makes its rows redraw with the localised texts.
			this.backgroundTaskErrorGrid.Refresh();
		}

		/// <summary>
		/// Localises the detail area according to the current selected row.
		/// </summary>
		private void LocalizeDetailArea()
		{
			// Each branch fills labels from the selected task, so it runs after a tab has been
			// chosen for that task.
			switch (this.ActiveDetailsTab)
			{
				case ActiveDetailsTabKey.AttachmentError:
					this.LocalizeAttachmentError();
					break;
				case ActiveDetailsTabKey.SaveProjectOrApiFaulted:
					this.LocalizeProjectSaveOrApiFaulted();
					break;
				case ActiveDetailsTabKey.FreeLicenseLimiationExceeded:
					this.LocalizeLicenseLimitationExceeded();
					break;
				case ActiveDetailsTabKey.UnknownError:
					this.LocalizeUnknownError();
					break;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Activating the first row raises AfterRowActivate, so the details pane shows a tab
			// when the dialog first appears. This is skipped if a task was already selected
			// through the setter.
			if (this.SelectedBackgroundTask == null)
			{
				UltraGridUtility.ActivateAndSelectFirstRow(this.backgroundTaskErrorGrid);
			}

			base.OnLoad(e);
		}

		private void OpenProject(BackgroundTask backgroundTask)
		{
			// Only open projects can be shown. A task whose project has no shell leaves the click
			// without effect.
			var projectShell = Program.ProjectShells.SingleOrDefault(i => i.Project == backgroundTask.Project);
			if (projectShell == null) return;

			Program.SetActiveProjectShell(projectShell);
			Program.ActivateForm(projectShell.PrimaryMainForm);
		}

		private void UpdateVisibility()
		{
			// Engine events may arrive on a worker thread, so the call is queued to the UI thread
			// with BeginInvoke before any control is touched.
			if (this.InvokeRequired)
			{
				this.BeginInvoke((MethodInvoker)(() =>
				{
					this.UpdateVisibility();
				}));
			}
			else
			{
				// With no faulted task left, the grid and refresh button are hidden, the
				// no-warnings title is shown, and setting None hides the details.
				if (!this._sourceCollection.Any())
				{
					this.backgroundTaskErrorGrid.Visible = false;
					this.refreshButton.Visible = false;
					this.titleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_subtitleNoWarnings;
					this.ActiveDetailsTab = ActiveDetailsTabKey.None;
				}
				else
				{
					this.backgroundTaskErrorGrid.Visible = true;
					this.refreshButton.Visible = true;
					this.titleLabel.Text = ControlTexts.BackgroundTaskErrorDialog_subtitleWarnings;
				}
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundTaskErrorDialog));
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BackgroundTaskErrorDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Label");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FinishedAt");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.attachmentErrorActionAreaPanel = new System.Windows.Forms.Panel();
            this.attachmentErrorIgnoreActionPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.attachmentErrorIgnoreAllButton = new ZenlaNia.Controls.Button();
            this.attachmentErrorIgnoreButton = new ZenlaNia.Controls.Button();
            this.attachmentErrorIgnoreLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.attachmentDeleteActionLinePanel = new System.Windows.Forms.Panel();
            this.attachmentErrorDeleteActionPanel = new System.Windows.Forms.Panel();
            this.attachmentErrorDeleteLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.attachmentErrorDeleteActionButton = new ZenlaNia.Controls.Button();
            this.attachmentErrorRetryActionLinePanel = new System.Windows.Forms.Panel();
            this.attachmentErrorRetryActionPanel = new System.Windows.Forms.Panel();
            this.attachmentErrorRetryLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.attachmentErrorRetryActionButton = new ZenlaNia.Controls.Button();
            this.attachmentErrorActionTitleLabel = new ZenlaNia.Controls.Label();
            this.attachmentErrorDetailAreaPanel = new System.Windows.Forms.Panel();
            this.attachmentErrorDetailsError = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.attachmentErrorDetailsAttachment = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.attachmentErrorDetailsTitel = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.attachmentErrorDetailsProject = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.attachmentErrorDetailsTitleLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.projectSaveFaultedActionAreaPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedSendOperationIdActionPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedSendOperationIdLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.projectSaveFaultedSendOperationIdButton = new ZenlaNia.Controls.Button();
            this.projectSaveFaultedSendOperationIdLinePanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedContactSupportActionPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedContactSupportLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.projectSaveFaultedContactSupportButton = new ZenlaNia.Controls.Button();
            this.projectSaveFaultedContactSupportLinePanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedCloseProjectActionPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedCloseProjectLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.projectSaveFaultedCloseProjectButton = new ZenlaNia.Controls.Button();
            this.projectSaveFaultedCloseProjectActionLinePanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedRetryActionPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedRetryActionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.projectSaveFaultedRetryButton = new ZenlaNia.Controls.Button();
            this.projectSaveFaultedActionTitleLabel = new ZenlaNia.Controls.Label();
            this.projectSaveFaultedDetailAreaPanel = new System.Windows.Forms.Panel();
            this.projectSaveFaultedDetailsError = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.projectSaveFaultedDetailsProject = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.projectSaveFaultedDetailsTitleLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.licenseLimitationExceededActionsAreaPanel = new System.Windows.Forms.Panel();
            this.licenseLimationExceededShowProjectActionPanel = new System.Windows.Forms.Panel();
            this.licenseLimitationExceededShowProjectLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.licenseLimitationExceededShowProjectButton = new ZenlaNia.Controls.Button();
            this.licenseLimitationExceededActionLinePanel = new System.Windows.Forms.Panel();
            this.licenseLimitationExceededGoToShopActionPanel = new System.Windows.Forms.Panel();
            this.licenseLimitationExceededGoToShopLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.licenseLimitationExceededGoToShopButton = new ZenlaNia.Controls.Button();
            this.licenseLimitationExceededActionsTitleLabel = new ZenlaNia.Controls.Label();
            this.licenseLimitationExceededDetailsAreaPanel = new System.Windows.Forms.Panel();
            this.licenseLimitationExceededDetailsError = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.licenseLimitationExceededDetailsProject = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.licenseLimitationExceededDetailsTitleLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.unknownErrorActionAreaPanel = new System.Windows.Forms.Panel();
            this.unknwonErrorIgnoreActionPanel = new System.Windows.Forms.Panel();
            this.unknownErrorIgnoreLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.unknownErrorIgnoreButton = new ZenlaNia.Controls.Button();
            this.unknwonErrorContactSupportLinePanel = new System.Windows.Forms.Panel();
            this.unknwonErrorContactSupportActionPanel = new System.Windows.Forms.Panel();
            this.unknownErrorContactSupportLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.unknownErrorContactSupportButton = new ZenlaNia.Controls.Button();
            this.unknownErrorContactSupportLinePanel = new System.Windows.Forms.Panel();
            this.unknownErrorCloseCitaviActionPanel = new System.Windows.Forms.Panel();
            this.unknownErrorCloseCitaviLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.unknwonErrorCloseCitaviButton = new ZenlaNia.Controls.Button();
            this.unknownErrorCloseCitaviLinePanel = new System.Windows.Forms.Panel();
            this.unknwonErrorRetryActionPanel = new System.Windows.Forms.Panel();
            this.unknwonErrorRetryLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.unknownErrorRetryButton = new ZenlaNia.Controls.Button();
            this.unknownErrorActionsTitleLabel = new ZenlaNia.Controls.Label();
            this.unknwonErrorDetailsAreaPanel = new System.Windows.Forms.Panel();
            this.unknwonErrorDetailsError = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.unknownErrorDetailsProject = new ZenlaNia.Citavi.Shell.Controls.NameValueControl();
            this.unknwonErrorDetailsTitleLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.detailPanel = new System.Windows.Forms.Panel();
            this.detailTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.gridPanel = new System.Windows.Forms.Panel();
            this.refreshButton = new ZenlaNia.Controls.MenuButton3();
            this.backgroundTaskErrorGrid = new ZenlaNia.Controls.UltraGrid();
            this.backgroundTaskErrorDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl1.SuspendLayout();
            this.attachmentErrorActionAreaPanel.SuspendLayout();
            this.attachmentErrorIgnoreActionPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.attachmentErrorDeleteActionPanel.SuspendLayout();
            this.attachmentErrorRetryActionPanel.SuspendLayout();
            this.attachmentErrorDetailAreaPanel.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.projectSaveFaultedActionAreaPanel.SuspendLayout();
            this.projectSaveFaultedSendOperationIdActionPanel.SuspendLayout();
            this.projectSaveFaultedContactSupportActionPanel.SuspendLayout();
            this.projectSaveFaultedCloseProjectActionPanel.SuspendLayout();
            this.projectSaveFaultedRetryActionPanel.SuspendLayout();
            this.projectSaveFaultedDetailAreaPanel.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.licenseLimitationExceededActionsAreaPanel.SuspendLayout();
            this.licenseLimationExceededShowProjectActionPanel.SuspendLayout();
            this.licenseLimitationExceededGoToShopActionPanel.SuspendLayout();
            this.licenseLimitationExceededDetailsAreaPanel.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.unknownErrorActionAreaPanel.SuspendLayout();
            this.unknwonErrorIgnoreActionPanel.SuspendLayout();
            this.unknwonErrorContactSupportActionPanel.SuspendLayout();
            this.unknownErrorCloseCitaviActionPanel.SuspendLayout();
            this.unknwonErrorRetryActionPanel.SuspendLayout();
            this.unknwonErrorDetailsAreaPanel.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.detailPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailTabControl)).BeginInit();
            this.detailTabControl.SuspendLayout();
            this.gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTaskErrorGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTaskErrorDisplayCollectionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.attachmentErrorActionAreaPanel);
            this.ultraTabPageControl1.Controls.Add(this.attachmentErrorDetailAreaPanel);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(857, 498);
            // 
            // attachmentErrorActionAreaPanel
            // 
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentErrorIgnoreActionPanel);
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentDeleteActionLinePanel);
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentErrorDeleteActionPanel);
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentErrorRetryActionLinePanel);
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentErrorRetryActionPanel);
            this.attachmentErrorActionAreaPanel.Controls.Add(this.attachmentErrorActionTitleLabel);
            this.attachmentErrorActionAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentErrorActionAreaPanel.Location = new System.Drawing.Point(0, 136);
            this.attachmentErrorActionAreaPanel.Name = "attachmentErrorActionAreaPanel";
            this.attachmentErrorActionAreaPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.attachmentErrorActionAreaPanel.Size = new System.Drawing.Size(857, 362);
            this.attachmentErrorActionAreaPanel.TabIndex = 13;
            // 
            // attachmentErrorIgnoreActionPanel
            // 
            this.attachmentErrorIgnoreActionPanel.AutoSize = true;
            this.attachmentErrorIgnoreActionPanel.Controls.Add(this.panel1);
            this.attachmentErrorIgnoreActionPanel.Controls.Add(this.attachmentErrorIgnoreLabel);
            this.attachmentErrorIgnoreActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorIgnoreActionPanel.Location = new System.Drawing.Point(0, 174);
            this.attachmentErrorIgnoreActionPanel.Name = "attachmentErrorIgnoreActionPanel";
            this.attachmentErrorIgnoreActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.attachmentErrorIgnoreActionPanel.Size = new System.Drawing.Size(857, 143);
            this.attachmentErrorIgnoreActionPanel.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.attachmentErrorIgnoreAllButton);
            this.panel1.Controls.Add(this.attachmentErrorIgnoreButton);
            this.panel1.Location = new System.Drawing.Point(651, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 110);
            this.panel1.TabIndex = 3;
            // 
            // attachmentErrorIgnoreAllButton
            // 
            this.attachmentErrorIgnoreAllButton.AutoSize = true;
            this.attachmentErrorIgnoreAllButton.Location = new System.Drawing.Point(9, 41);
            this.attachmentErrorIgnoreAllButton.MaximumSize = new System.Drawing.Size(191, 50);
            this.attachmentErrorIgnoreAllButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.attachmentErrorIgnoreAllButton.Name = "attachmentErrorIgnoreAllButton";
            this.attachmentErrorIgnoreAllButton.Size = new System.Drawing.Size(191, 50);
            this.attachmentErrorIgnoreAllButton.TabIndex = 1;
            this.attachmentErrorIgnoreAllButton.Text = "Alle C404-Probleme ignorieren";
            this.attachmentErrorIgnoreAllButton.Click += new System.EventHandler(this.IgnoreAllButtonClick);
            // 
            // attachmentErrorIgnoreButton
            // 
            this.attachmentErrorIgnoreButton.Location = new System.Drawing.Point(9, 0);
            this.attachmentErrorIgnoreButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.attachmentErrorIgnoreButton.Name = "attachmentErrorIgnoreButton";
            this.attachmentErrorIgnoreButton.Size = new System.Drawing.Size(191, 30);
            this.attachmentErrorIgnoreButton.TabIndex = 2;
            this.attachmentErrorIgnoreButton.Text = "Problem ignorieren";
            this.attachmentErrorIgnoreButton.Click += new System.EventHandler(this.IgnoreButtonClick);
            // 
            // attachmentErrorIgnoreLabel
            // 
            appearance1.FontData.UnderlineAsString = "True";
            this.attachmentErrorIgnoreLabel.ActiveLinkAppearance = appearance1;
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Segoe UI";
            appearance2.FontData.SizeInPoints = 9F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            this.attachmentErrorIgnoreLabel.Appearance = appearance2;
            this.attachmentErrorIgnoreLabel.AutoSize = true;
            appearance3.FontData.UnderlineAsString = "True";
            this.attachmentErrorIgnoreLabel.HotTrackLinkAppearance = appearance3;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorIgnoreLabel.LinkAppearance = appearance4;
            this.attachmentErrorIgnoreLabel.Location = new System.Drawing.Point(4, 15);
            this.attachmentErrorIgnoreLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.attachmentErrorIgnoreLabel.Name = "attachmentErrorIgnoreLabel";
            this.attachmentErrorIgnoreLabel.Size = new System.Drawing.Size(178, 17);
            this.attachmentErrorIgnoreLabel.TabIndex = 0;
            this.attachmentErrorIgnoreLabel.TabStop = true;
            this.attachmentErrorIgnoreLabel.Value = "Ist dieser Fehler für Sie irrelevant?";
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorIgnoreLabel.VisitedLinkAppearance = appearance5;
            // 
            // attachmentDeleteActionLinePanel
            // 
            this.attachmentDeleteActionLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.attachmentDeleteActionLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentDeleteActionLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.attachmentDeleteActionLinePanel.Location = new System.Drawing.Point(0, 173);
            this.attachmentDeleteActionLinePanel.Name = "attachmentDeleteActionLinePanel";
            this.attachmentDeleteActionLinePanel.Size = new System.Drawing.Size(857, 1);
            this.attachmentDeleteActionLinePanel.TabIndex = 18;
            // 
            // attachmentErrorDeleteActionPanel
            // 
            this.attachmentErrorDeleteActionPanel.AutoSize = true;
            this.attachmentErrorDeleteActionPanel.Controls.Add(this.attachmentErrorDeleteLabel);
            this.attachmentErrorDeleteActionPanel.Controls.Add(this.attachmentErrorDeleteActionButton);
            this.attachmentErrorDeleteActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDeleteActionPanel.Location = new System.Drawing.Point(0, 113);
            this.attachmentErrorDeleteActionPanel.Name = "attachmentErrorDeleteActionPanel";
            this.attachmentErrorDeleteActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.attachmentErrorDeleteActionPanel.Size = new System.Drawing.Size(857, 60);
            this.attachmentErrorDeleteActionPanel.TabIndex = 18;
            // 
            // attachmentErrorDeleteLabel
            // 
            appearance6.FontData.UnderlineAsString = "True";
            this.attachmentErrorDeleteLabel.ActiveLinkAppearance = appearance6;
            appearance7.FontData.BoldAsString = "False";
            appearance7.FontData.ItalicAsString = "False";
            appearance7.FontData.Name = "Segoe UI";
            appearance7.FontData.SizeInPoints = 9F;
            appearance7.FontData.StrikeoutAsString = "False";
            appearance7.FontData.UnderlineAsString = "False";
            this.attachmentErrorDeleteLabel.Appearance = appearance7;
            this.attachmentErrorDeleteLabel.AutoSize = true;
            appearance8.FontData.UnderlineAsString = "True";
            this.attachmentErrorDeleteLabel.HotTrackLinkAppearance = appearance8;
            appearance9.FontData.UnderlineAsString = "False";
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorDeleteLabel.LinkAppearance = appearance9;
            this.attachmentErrorDeleteLabel.Location = new System.Drawing.Point(4, 15);
            this.attachmentErrorDeleteLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.attachmentErrorDeleteLabel.Name = "attachmentErrorDeleteLabel";
            this.attachmentErrorDeleteLabel.Size = new System.Drawing.Size(234, 17);
            this.attachmentErrorDeleteLabel.TabIndex = 0;
            this.attachmentErrorDeleteLabel.TabStop = true;
            this.attachmentErrorDeleteLabel.Value = "Löschen Sie den Standortnachweis in Citavi.";
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorDeleteLabel.VisitedLinkAppearance = appearance10;
            // 
            // attachmentErrorDeleteActionButton
            // 
            this.attachmentErrorDeleteActionButton.Location = new System.Drawing.Point(660, 15);
            this.attachmentErrorDeleteActionButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.attachmentErrorDeleteActionButton.Name = "attachmentErrorDeleteActionButton";
            this.attachmentErrorDeleteActionButton.Size = new System.Drawing.Size(191, 30);
            this.attachmentErrorDeleteActionButton.TabIndex = 1;
            this.attachmentErrorDeleteActionButton.Text = "Löschen";
            this.attachmentErrorDeleteActionButton.Click += new System.EventHandler(this.DeleteEntityActionButtonClick);
            // 
            // attachmentErrorRetryActionLinePanel
            // 
            this.attachmentErrorRetryActionLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.attachmentErrorRetryActionLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorRetryActionLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.attachmentErrorRetryActionLinePanel.Location = new System.Drawing.Point(0, 112);
            this.attachmentErrorRetryActionLinePanel.Name = "attachmentErrorRetryActionLinePanel";
            this.attachmentErrorRetryActionLinePanel.Size = new System.Drawing.Size(857, 1);
            this.attachmentErrorRetryActionLinePanel.TabIndex = 17;
            // 
            // attachmentErrorRetryActionPanel
            // 
            this.attachmentErrorRetryActionPanel.AutoSize = true;
            this.attachmentErrorRetryActionPanel.Controls.Add(this.attachmentErrorRetryLabel);
            this.attachmentErrorRetryActionPanel.Controls.Add(this.attachmentErrorRetryActionButton);
            this.attachmentErrorRetryActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorRetryActionPanel.Location = new System.Drawing.Point(0, 46);
            this.attachmentErrorRetryActionPanel.Name = "attachmentErrorRetryActionPanel";
            this.attachmentErrorRetryActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.attachmentErrorRetryActionPanel.Size = new System.Drawing.Size(857, 66);
            this.attachmentErrorRetryActionPanel.TabIndex = 16;
            // 
            // attachmentErrorRetryLabel
            // 
            appearance11.FontData.UnderlineAsString = "True";
            this.attachmentErrorRetryLabel.ActiveLinkAppearance = appearance11;
            appearance12.FontData.BoldAsString = "False";
            appearance12.FontData.ItalicAsString = "False";
            appearance12.FontData.Name = "Segoe UI";
            appearance12.FontData.SizeInPoints = 9F;
            appearance12.FontData.StrikeoutAsString = "False";
            appearance12.FontData.UnderlineAsString = "False";
            this.attachmentErrorRetryLabel.Appearance = appearance12;
            this.attachmentErrorRetryLabel.AutoSize = true;
            appearance13.FontData.UnderlineAsString = "True";
            this.attachmentErrorRetryLabel.HotTrackLinkAppearance = appearance13;
            appearance14.FontData.UnderlineAsString = "False";
            appearance14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorRetryLabel.LinkAppearance = appearance14;
            this.attachmentErrorRetryLabel.Location = new System.Drawing.Point(4, 15);
            this.attachmentErrorRetryLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.attachmentErrorRetryLabel.Name = "attachmentErrorRetryLabel";
            this.attachmentErrorRetryLabel.Size = new System.Drawing.Size(609, 33);
            this.attachmentErrorRetryLabel.TabIndex = 0;
            this.attachmentErrorRetryLabel.TabStop = true;
            this.attachmentErrorRetryLabel.Value = "Auf der<a href=\"OpenHelpUrl\"> Citavi-Supportseite</a> finden Sie mögliche Ursachen" +
    " für diesen Fehler. Wenn Sie den Fehler beheben konnten, klicken Sie auf <b>Wiede" +
    "rholen</b>.";
            appearance15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.attachmentErrorRetryLabel.VisitedLinkAppearance = appearance15;
            this.attachmentErrorRetryLabel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // attachmentErrorRetryActionButton
            // 
            this.attachmentErrorRetryActionButton.Location = new System.Drawing.Point(660, 15);
            this.attachmentErrorRetryActionButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.attachmentErrorRetryActionButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.attachmentErrorRetryActionButton.Name = "attachmentErrorRetryActionButton";
            this.attachmentErrorRetryActionButton.Size = new System.Drawing.Size(191, 30);
            this.attachmentErrorRetryActionButton.TabIndex = 1;
            this.attachmentErrorRetryActionButton.Text = "Wiederholen";
            this.attachmentErrorRetryActionButton.Click += new System.EventHandler(this.RetryActionButtonClick);
            // 
            // attachmentErrorActionTitleLabel
            // 
            this.attachmentErrorActionTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorActionTitleLabel.Location = new System.Drawing.Point(0, 25);
            this.attachmentErrorActionTitleLabel.Name = "attachmentErrorActionTitleLabel";
            this.attachmentErrorActionTitleLabel.Size = new System.Drawing.Size(143, 21);
            this.attachmentErrorActionTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.attachmentErrorActionTitleLabel.TabIndex = 15;
            this.attachmentErrorActionTitleLabel.Text = "Lösungsvorschläge";
            // 
            // attachmentErrorDetailAreaPanel
            // 
            this.attachmentErrorDetailAreaPanel.AutoSize = true;
            this.attachmentErrorDetailAreaPanel.Controls.Add(this.attachmentErrorDetailsError);
            this.attachmentErrorDetailAreaPanel.Controls.Add(this.attachmentErrorDetailsAttachment);
            this.attachmentErrorDetailAreaPanel.Controls.Add(this.attachmentErrorDetailsTitel);
            this.attachmentErrorDetailAreaPanel.Controls.Add(this.attachmentErrorDetailsProject);
            this.attachmentErrorDetailAreaPanel.Controls.Add(this.attachmentErrorDetailsTitleLabel);
            this.attachmentErrorDetailAreaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.attachmentErrorDetailAreaPanel.Name = "attachmentErrorDetailAreaPanel";
            this.attachmentErrorDetailAreaPanel.Size = new System.Drawing.Size(857, 136);
            this.attachmentErrorDetailAreaPanel.TabIndex = 12;
            // 
            // attachmentErrorDetailsError
            // 
            this.attachmentErrorDetailsError.AutoSize = true;
            this.attachmentErrorDetailsError.BackColor = System.Drawing.Color.Transparent;
            this.attachmentErrorDetailsError.Description = "<b>Fehler:</b>";
            this.attachmentErrorDetailsError.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailsError.Location = new System.Drawing.Point(0, 111);
            this.attachmentErrorDetailsError.Margin = new System.Windows.Forms.Padding(0);
            this.attachmentErrorDetailsError.MinimumSize = new System.Drawing.Size(0, 25);
            this.attachmentErrorDetailsError.Name = "attachmentErrorDetailsError";
            this.attachmentErrorDetailsError.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.attachmentErrorDetailsError.Size = new System.Drawing.Size(857, 25);
            this.attachmentErrorDetailsError.TabIndex = 14;
            this.attachmentErrorDetailsError.Value = "C404 - Datei nicht gefunden";
            // 
            // attachmentErrorDetailsAttachment
            // 
            this.attachmentErrorDetailsAttachment.AutoSize = true;
            this.attachmentErrorDetailsAttachment.BackColor = System.Drawing.Color.Transparent;
            this.attachmentErrorDetailsAttachment.Description = "<b>Attachment:</b>";
            this.attachmentErrorDetailsAttachment.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailsAttachment.Location = new System.Drawing.Point(0, 86);
            this.attachmentErrorDetailsAttachment.Margin = new System.Windows.Forms.Padding(0);
            this.attachmentErrorDetailsAttachment.MinimumSize = new System.Drawing.Size(0, 25);
            this.attachmentErrorDetailsAttachment.Name = "attachmentErrorDetailsAttachment";
            this.attachmentErrorDetailsAttachment.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.attachmentErrorDetailsAttachment.Size = new System.Drawing.Size(857, 25);
            this.attachmentErrorDetailsAttachment.TabIndex = 13;
            this.attachmentErrorDetailsAttachment.Value = "Einführung-in-das-Strafrecht.pdf";
            // 
            // attachmentErrorDetailsTitel
            // 
            this.attachmentErrorDetailsTitel.AutoSize = true;
            this.attachmentErrorDetailsTitel.BackColor = System.Drawing.Color.Transparent;
            this.attachmentErrorDetailsTitel.Description = "<b>Titel:</b>";
            this.attachmentErrorDetailsTitel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailsTitel.Location = new System.Drawing.Point(0, 61);
            this.attachmentErrorDetailsTitel.Margin = new System.Windows.Forms.Padding(0);
            this.attachmentErrorDetailsTitel.MinimumSize = new System.Drawing.Size(0, 25);
            this.attachmentErrorDetailsTitel.Name = "attachmentErrorDetailsTitel";
            this.attachmentErrorDetailsTitel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.attachmentErrorDetailsTitel.Size = new System.Drawing.Size(857, 25);
            this.attachmentErrorDetailsTitel.TabIndex = 12;
            this.attachmentErrorDetailsTitel.Value = "<a href=\"#\">Miller, Schmidt 2016 - Einführung in das Strafrecht</a>";
            this.attachmentErrorDetailsTitel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // attachmentErrorDetailsProject
            // 
            this.attachmentErrorDetailsProject.AutoSize = true;
            this.attachmentErrorDetailsProject.BackColor = System.Drawing.Color.Transparent;
            this.attachmentErrorDetailsProject.Description = "<b>Projekt:</b>";
            this.attachmentErrorDetailsProject.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailsProject.Location = new System.Drawing.Point(0, 36);
            this.attachmentErrorDetailsProject.Margin = new System.Windows.Forms.Padding(0);
            this.attachmentErrorDetailsProject.MinimumSize = new System.Drawing.Size(0, 25);
            this.attachmentErrorDetailsProject.Name = "attachmentErrorDetailsProject";
            this.attachmentErrorDetailsProject.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.attachmentErrorDetailsProject.Size = new System.Drawing.Size(857, 25);
            this.attachmentErrorDetailsProject.TabIndex = 11;
            this.attachmentErrorDetailsProject.Value = "<a href=\"#\">Information Literacy (Cloud-Projekt)</a>";
            this.attachmentErrorDetailsProject.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // attachmentErrorDetailsTitleLabel
            // 
            this.attachmentErrorDetailsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.attachmentErrorDetailsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.attachmentErrorDetailsTitleLabel.Name = "attachmentErrorDetailsTitleLabel";
            this.attachmentErrorDetailsTitleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.attachmentErrorDetailsTitleLabel.Size = new System.Drawing.Size(57, 36);
            this.attachmentErrorDetailsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.attachmentErrorDetailsTitleLabel.TabIndex = 10;
            this.attachmentErrorDetailsTitleLabel.Text = "Details";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.projectSaveFaultedActionAreaPanel);
            this.ultraTabPageControl2.Controls.Add(this.projectSaveFaultedDetailAreaPanel);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(857, 498);
            // 
            // projectSaveFaultedActionAreaPanel
            // 
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedSendOperationIdActionPanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedSendOperationIdLinePanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedContactSupportActionPanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedContactSupportLinePanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedCloseProjectActionPanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedCloseProjectActionLinePanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedRetryActionPanel);
            this.projectSaveFaultedActionAreaPanel.Controls.Add(this.projectSaveFaultedActionTitleLabel);
            this.projectSaveFaultedActionAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSaveFaultedActionAreaPanel.Location = new System.Drawing.Point(0, 86);
            this.projectSaveFaultedActionAreaPanel.Name = "projectSaveFaultedActionAreaPanel";
            this.projectSaveFaultedActionAreaPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.projectSaveFaultedActionAreaPanel.Size = new System.Drawing.Size(857, 412);
            this.projectSaveFaultedActionAreaPanel.TabIndex = 14;
            // 
            // projectSaveFaultedSendOperationIdActionPanel
            // 
            this.projectSaveFaultedSendOperationIdActionPanel.AutoSize = true;
            this.projectSaveFaultedSendOperationIdActionPanel.Controls.Add(this.projectSaveFaultedSendOperationIdLabel);
            this.projectSaveFaultedSendOperationIdActionPanel.Controls.Add(this.projectSaveFaultedSendOperationIdButton);
            this.projectSaveFaultedSendOperationIdActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedSendOperationIdActionPanel.Location = new System.Drawing.Point(0, 235);
            this.projectSaveFaultedSendOperationIdActionPanel.Name = "projectSaveFaultedSendOperationIdActionPanel";
            this.projectSaveFaultedSendOperationIdActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.projectSaveFaultedSendOperationIdActionPanel.Size = new System.Drawing.Size(857, 60);
            this.projectSaveFaultedSendOperationIdActionPanel.TabIndex = 21;
            // 
            // projectSaveFaultedSendOperationIdLabel
            // 
            appearance16.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedSendOperationIdLabel.ActiveLinkAppearance = appearance16;
            appearance17.FontData.BoldAsString = "False";
            appearance17.FontData.ItalicAsString = "False";
            appearance17.FontData.Name = "Segoe UI";
            appearance17.FontData.SizeInPoints = 9F;
            appearance17.FontData.StrikeoutAsString = "False";
            appearance17.FontData.UnderlineAsString = "False";
            this.projectSaveFaultedSendOperationIdLabel.Appearance = appearance17;
            this.projectSaveFaultedSendOperationIdLabel.AutoSize = true;
            appearance18.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedSendOperationIdLabel.HotTrackLinkAppearance = appearance18;
            appearance19.FontData.UnderlineAsString = "False";
            appearance19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedSendOperationIdLabel.LinkAppearance = appearance19;
            this.projectSaveFaultedSendOperationIdLabel.Location = new System.Drawing.Point(4, 15);
            this.projectSaveFaultedSendOperationIdLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.projectSaveFaultedSendOperationIdLabel.Name = "projectSaveFaultedSendOperationIdLabel";
            this.projectSaveFaultedSendOperationIdLabel.Size = new System.Drawing.Size(256, 17);
            this.projectSaveFaultedSendOperationIdLabel.TabIndex = 0;
            this.projectSaveFaultedSendOperationIdLabel.TabStop = true;
            this.projectSaveFaultedSendOperationIdLabel.Value = "Senden Sie uns einen detaillierten Fehlerbericht.";
            appearance20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedSendOperationIdLabel.VisitedLinkAppearance = appearance20;
            // 
            // projectSaveFaultedSendOperationIdButton
            // 
            this.projectSaveFaultedSendOperationIdButton.Location = new System.Drawing.Point(660, 15);
            this.projectSaveFaultedSendOperationIdButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedSendOperationIdButton.Name = "projectSaveFaultedSendOperationIdButton";
            this.projectSaveFaultedSendOperationIdButton.Size = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedSendOperationIdButton.TabIndex = 1;
            this.projectSaveFaultedSendOperationIdButton.Text = "Bericht senden";
            this.projectSaveFaultedSendOperationIdButton.Click += new System.EventHandler(this.BackgroundTaskErrorDialogSendOperationIdButtonClick);
            // 
            // projectSaveFaultedSendOperationIdLinePanel
            // 
            this.projectSaveFaultedSendOperationIdLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedSendOperationIdLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedSendOperationIdLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedSendOperationIdLinePanel.Location = new System.Drawing.Point(0, 234);
            this.projectSaveFaultedSendOperationIdLinePanel.Name = "projectSaveFaultedSendOperationIdLinePanel";
            this.projectSaveFaultedSendOperationIdLinePanel.Size = new System.Drawing.Size(857, 1);
            this.projectSaveFaultedSendOperationIdLinePanel.TabIndex = 22;
            // 
            // projectSaveFaultedContactSupportActionPanel
            // 
            this.projectSaveFaultedContactSupportActionPanel.AutoSize = true;
            this.projectSaveFaultedContactSupportActionPanel.Controls.Add(this.projectSaveFaultedContactSupportLabel);
            this.projectSaveFaultedContactSupportActionPanel.Controls.Add(this.projectSaveFaultedContactSupportButton);
            this.projectSaveFaultedContactSupportActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedContactSupportActionPanel.Location = new System.Drawing.Point(0, 174);
            this.projectSaveFaultedContactSupportActionPanel.Name = "projectSaveFaultedContactSupportActionPanel";
            this.projectSaveFaultedContactSupportActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.projectSaveFaultedContactSupportActionPanel.Size = new System.Drawing.Size(857, 60);
            this.projectSaveFaultedContactSupportActionPanel.TabIndex = 19;
            // 
            // projectSaveFaultedContactSupportLabel
            // 
            appearance21.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedContactSupportLabel.ActiveLinkAppearance = appearance21;
            appearance22.FontData.BoldAsString = "False";
            appearance22.FontData.ItalicAsString = "False";
            appearance22.FontData.Name = "Segoe UI";
            appearance22.FontData.SizeInPoints = 9F;
            appearance22.FontData.StrikeoutAsString = "False";
            appearance22.FontData.UnderlineAsString = "False";
            this.projectSaveFaultedContactSupportLabel.Appearance = appearance22;
            this.projectSaveFaultedContactSupportLabel.AutoSize = true;
            appearance23.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedContactSupportLabel.HotTrackLinkAppearance = appearance23;
            appearance24.FontData.UnderlineAsString = "False";
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedContactSupportLabel.LinkAppearance = appearance24;
            this.projectSaveFaultedContactSupportLabel.Location = new System.Drawing.Point(4, 15);
            this.projectSaveFaultedContactSupportLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.projectSaveFaultedContactSupportLabel.Name = "projectSaveFaultedContactSupportLabel";
            this.projectSaveFaultedContactSupportLabel.Size = new System.Drawing.Size(194, 17);
            this.projectSaveFaultedContactSupportLabel.TabIndex = 0;
            this.projectSaveFaultedContactSupportLabel.TabStop = true;
            this.projectSaveFaultedContactSupportLabel.Value = "Kontaktieren Sie den Citavi-Support.";
            appearance25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedContactSupportLabel.VisitedLinkAppearance = appearance25;
            // 
            // projectSaveFaultedContactSupportButton
            // 
            this.projectSaveFaultedContactSupportButton.Location = new System.Drawing.Point(660, 15);
            this.projectSaveFaultedContactSupportButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedContactSupportButton.Name = "projectSaveFaultedContactSupportButton";
            this.projectSaveFaultedContactSupportButton.Size = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedContactSupportButton.TabIndex = 1;
            this.projectSaveFaultedContactSupportButton.Text = "Support kontaktieren";
            this.projectSaveFaultedContactSupportButton.Click += new System.EventHandler(this.BackgroundTaskErrorDialogContactSupportButtonClick);
            // 
            // projectSaveFaultedContactSupportLinePanel
            // 
            this.projectSaveFaultedContactSupportLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedContactSupportLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedContactSupportLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedContactSupportLinePanel.Location = new System.Drawing.Point(0, 173);
            this.projectSaveFaultedContactSupportLinePanel.Name = "projectSaveFaultedContactSupportLinePanel";
            this.projectSaveFaultedContactSupportLinePanel.Size = new System.Drawing.Size(857, 1);
            this.projectSaveFaultedContactSupportLinePanel.TabIndex = 20;
            // 
            // projectSaveFaultedCloseProjectActionPanel
            // 
            this.projectSaveFaultedCloseProjectActionPanel.AutoSize = true;
            this.projectSaveFaultedCloseProjectActionPanel.Controls.Add(this.projectSaveFaultedCloseProjectLabel);
            this.projectSaveFaultedCloseProjectActionPanel.Controls.Add(this.projectSaveFaultedCloseProjectButton);
            this.projectSaveFaultedCloseProjectActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedCloseProjectActionPanel.Location = new System.Drawing.Point(0, 113);
            this.projectSaveFaultedCloseProjectActionPanel.Name = "projectSaveFaultedCloseProjectActionPanel";
            this.projectSaveFaultedCloseProjectActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.projectSaveFaultedCloseProjectActionPanel.Size = new System.Drawing.Size(857, 60);
            this.projectSaveFaultedCloseProjectActionPanel.TabIndex = 18;
            // 
            // projectSaveFaultedCloseProjectLabel
            // 
            appearance26.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedCloseProjectLabel.ActiveLinkAppearance = appearance26;
            appearance27.FontData.BoldAsString = "False";
            appearance27.FontData.ItalicAsString = "False";
            appearance27.FontData.Name = "Segoe UI";
            appearance27.FontData.SizeInPoints = 9F;
            appearance27.FontData.StrikeoutAsString = "False";
            appearance27.FontData.UnderlineAsString = "False";
            this.projectSaveFaultedCloseProjectLabel.Appearance = appearance27;
            this.projectSaveFaultedCloseProjectLabel.AutoSize = true;
            appearance28.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedCloseProjectLabel.HotTrackLinkAppearance = appearance28;
            appearance29.FontData.UnderlineAsString = "False";
            appearance29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedCloseProjectLabel.LinkAppearance = appearance29;
            this.projectSaveFaultedCloseProjectLabel.Location = new System.Drawing.Point(4, 15);
            this.projectSaveFaultedCloseProjectLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.projectSaveFaultedCloseProjectLabel.Name = "projectSaveFaultedCloseProjectLabel";
            this.projectSaveFaultedCloseProjectLabel.Size = new System.Drawing.Size(590, 17);
            this.projectSaveFaultedCloseProjectLabel.TabIndex = 0;
            this.projectSaveFaultedCloseProjectLabel.TabStop = true;
            this.projectSaveFaultedCloseProjectLabel.Value = "Schließen Sie das Projekt. Die letzten Änderungen, die nicht gespeichert werden ko" +
    "nnten, gehen dabei verloren.  ";
            appearance30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedCloseProjectLabel.VisitedLinkAppearance = appearance30;
            // 
            // projectSaveFaultedCloseProjectButton
            // 
            this.projectSaveFaultedCloseProjectButton.Location = new System.Drawing.Point(660, 15);
            this.projectSaveFaultedCloseProjectButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedCloseProjectButton.Name = "projectSaveFaultedCloseProjectButton";
            this.projectSaveFaultedCloseProjectButton.Size = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedCloseProjectButton.TabIndex = 1;
            this.projectSaveFaultedCloseProjectButton.Text = "Schließen";
            this.projectSaveFaultedCloseProjectButton.Click += new System.EventHandler(this.BackgroundTaskErrorDialogCloseProjectButtonClick);
            // 
            // projectSaveFaultedCloseProjectActionLinePanel
            // 
            this.projectSaveFaultedCloseProjectActionLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedCloseProjectActionLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedCloseProjectActionLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.projectSaveFaultedCloseProjectActionLinePanel.Location = new System.Drawing.Point(0, 112);
            this.projectSaveFaultedCloseProjectActionLinePanel.Name = "projectSaveFaultedCloseProjectActionLinePanel";
            this.projectSaveFaultedCloseProjectActionLinePanel.Size = new System.Drawing.Size(857, 1);
            this.projectSaveFaultedCloseProjectActionLinePanel.TabIndex = 17;
            // 
            // projectSaveFaultedRetryActionPanel
            // 
            this.projectSaveFaultedRetryActionPanel.AutoSize = true;
            this.projectSaveFaultedRetryActionPanel.Controls.Add(this.projectSaveFaultedRetryActionLabel);
            this.projectSaveFaultedRetryActionPanel.Controls.Add(this.projectSaveFaultedRetryButton);
            this.projectSaveFaultedRetryActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedRetryActionPanel.Location = new System.Drawing.Point(0, 46);
            this.projectSaveFaultedRetryActionPanel.Name = "projectSaveFaultedRetryActionPanel";
            this.projectSaveFaultedRetryActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.projectSaveFaultedRetryActionPanel.Size = new System.Drawing.Size(857, 66);
            this.projectSaveFaultedRetryActionPanel.TabIndex = 16;
            // 
            // projectSaveFaultedRetryActionLabel
            // 
            appearance31.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedRetryActionLabel.ActiveLinkAppearance = appearance31;
            appearance32.FontData.BoldAsString = "False";
            appearance32.FontData.ItalicAsString = "False";
            appearance32.FontData.Name = "Segoe UI";
            appearance32.FontData.SizeInPoints = 9F;
            appearance32.FontData.StrikeoutAsString = "False";
            appearance32.FontData.UnderlineAsString = "False";
            this.projectSaveFaultedRetryActionLabel.Appearance = appearance32;
            this.projectSaveFaultedRetryActionLabel.AutoSize = true;
            appearance33.FontData.UnderlineAsString = "True";
            this.projectSaveFaultedRetryActionLabel.HotTrackLinkAppearance = appearance33;
            appearance34.FontData.UnderlineAsString = "False";
            appearance34.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedRetryActionLabel.LinkAppearance = appearance34;
            this.projectSaveFaultedRetryActionLabel.Location = new System.Drawing.Point(4, 15);
            this.projectSaveFaultedRetryActionLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.projectSaveFaultedRetryActionLabel.Name = "projectSaveFaultedRetryActionLabel";
            this.projectSaveFaultedRetryActionLabel.Size = new System.Drawing.Size(609, 33);
            this.projectSaveFaultedRetryActionLabel.TabIndex = 0;
            this.projectSaveFaultedRetryActionLabel.TabStop = true;
            this.projectSaveFaultedRetryActionLabel.Value = "Auf der<a href=\"OpenHelpUrl\"> Citavi-Supportseite</a> finden Sie mögliche Ursachen" +
    " für diesen Fehler. Wenn Sie den Fehler beheben konnten, klicken Sie auf <b>Wiede" +
    "rholen</b>.";
            appearance35.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSaveFaultedRetryActionLabel.VisitedLinkAppearance = appearance35;
            this.projectSaveFaultedRetryActionLabel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // projectSaveFaultedRetryButton
            // 
            this.projectSaveFaultedRetryButton.Location = new System.Drawing.Point(660, 15);
            this.projectSaveFaultedRetryButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.projectSaveFaultedRetryButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedRetryButton.Name = "projectSaveFaultedRetryButton";
            this.projectSaveFaultedRetryButton.Size = new System.Drawing.Size(191, 30);
            this.projectSaveFaultedRetryButton.TabIndex = 1;
            this.projectSaveFaultedRetryButton.Text = "Wiederholen";
            this.projectSaveFaultedRetryButton.Click += new System.EventHandler(this.RetryActionButtonClick);
            // 
            // projectSaveFaultedActionTitleLabel
            // 
            this.projectSaveFaultedActionTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedActionTitleLabel.Location = new System.Drawing.Point(0, 25);
            this.projectSaveFaultedActionTitleLabel.Name = "projectSaveFaultedActionTitleLabel";
            this.projectSaveFaultedActionTitleLabel.Size = new System.Drawing.Size(143, 21);
            this.projectSaveFaultedActionTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.projectSaveFaultedActionTitleLabel.TabIndex = 15;
            this.projectSaveFaultedActionTitleLabel.Text = "Lösungsvorschläge";
            // 
            // projectSaveFaultedDetailAreaPanel
            // 
            this.projectSaveFaultedDetailAreaPanel.AutoSize = true;
            this.projectSaveFaultedDetailAreaPanel.Controls.Add(this.projectSaveFaultedDetailsError);
            this.projectSaveFaultedDetailAreaPanel.Controls.Add(this.projectSaveFaultedDetailsProject);
            this.projectSaveFaultedDetailAreaPanel.Controls.Add(this.projectSaveFaultedDetailsTitleLabel);
            this.projectSaveFaultedDetailAreaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedDetailAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.projectSaveFaultedDetailAreaPanel.Name = "projectSaveFaultedDetailAreaPanel";
            this.projectSaveFaultedDetailAreaPanel.Size = new System.Drawing.Size(857, 86);
            this.projectSaveFaultedDetailAreaPanel.TabIndex = 13;
            // 
            // projectSaveFaultedDetailsError
            // 
            this.projectSaveFaultedDetailsError.AutoSize = true;
            this.projectSaveFaultedDetailsError.BackColor = System.Drawing.Color.Transparent;
            this.projectSaveFaultedDetailsError.Description = "<b>Fehler:</b>";
            this.projectSaveFaultedDetailsError.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedDetailsError.Location = new System.Drawing.Point(0, 61);
            this.projectSaveFaultedDetailsError.Margin = new System.Windows.Forms.Padding(0);
            this.projectSaveFaultedDetailsError.MinimumSize = new System.Drawing.Size(0, 25);
            this.projectSaveFaultedDetailsError.Name = "projectSaveFaultedDetailsError";
            this.projectSaveFaultedDetailsError.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.projectSaveFaultedDetailsError.Size = new System.Drawing.Size(857, 25);
            this.projectSaveFaultedDetailsError.TabIndex = 14;
            this.projectSaveFaultedDetailsError.Value = "C406 - Projekt Speichern fehlgeschlagen";
            // 
            // projectSaveFaultedDetailsProject
            // 
            this.projectSaveFaultedDetailsProject.AutoSize = true;
            this.projectSaveFaultedDetailsProject.BackColor = System.Drawing.Color.Transparent;
            this.projectSaveFaultedDetailsProject.Description = "<b>Projekt:</b>";
            this.projectSaveFaultedDetailsProject.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedDetailsProject.Location = new System.Drawing.Point(0, 36);
            this.projectSaveFaultedDetailsProject.Margin = new System.Windows.Forms.Padding(0);
            this.projectSaveFaultedDetailsProject.MinimumSize = new System.Drawing.Size(0, 25);
            this.projectSaveFaultedDetailsProject.Name = "projectSaveFaultedDetailsProject";
            this.projectSaveFaultedDetailsProject.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.projectSaveFaultedDetailsProject.Size = new System.Drawing.Size(857, 25);
            this.projectSaveFaultedDetailsProject.TabIndex = 11;
            this.projectSaveFaultedDetailsProject.Value = "<a href=\"#\">Information Literacy (Cloud-Projekt)</a>";
            this.projectSaveFaultedDetailsProject.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // projectSaveFaultedDetailsTitleLabel
            // 
            this.projectSaveFaultedDetailsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSaveFaultedDetailsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.projectSaveFaultedDetailsTitleLabel.Name = "projectSaveFaultedDetailsTitleLabel";
            this.projectSaveFaultedDetailsTitleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.projectSaveFaultedDetailsTitleLabel.Size = new System.Drawing.Size(57, 36);
            this.projectSaveFaultedDetailsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.projectSaveFaultedDetailsTitleLabel.TabIndex = 10;
            this.projectSaveFaultedDetailsTitleLabel.Text = "Details";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.licenseLimitationExceededActionsAreaPanel);
            this.ultraTabPageControl3.Controls.Add(this.licenseLimitationExceededDetailsAreaPanel);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(857, 498);
            // 
            // licenseLimitationExceededActionsAreaPanel
            // 
            this.licenseLimitationExceededActionsAreaPanel.Controls.Add(this.licenseLimationExceededShowProjectActionPanel);
            this.licenseLimitationExceededActionsAreaPanel.Controls.Add(this.licenseLimitationExceededActionLinePanel);
            this.licenseLimitationExceededActionsAreaPanel.Controls.Add(this.licenseLimitationExceededGoToShopActionPanel);
            this.licenseLimitationExceededActionsAreaPanel.Controls.Add(this.licenseLimitationExceededActionsTitleLabel);
            this.licenseLimitationExceededActionsAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licenseLimitationExceededActionsAreaPanel.Location = new System.Drawing.Point(0, 86);
            this.licenseLimitationExceededActionsAreaPanel.Name = "licenseLimitationExceededActionsAreaPanel";
            this.licenseLimitationExceededActionsAreaPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.licenseLimitationExceededActionsAreaPanel.Size = new System.Drawing.Size(857, 412);
            this.licenseLimitationExceededActionsAreaPanel.TabIndex = 16;
            // 
            // licenseLimationExceededShowProjectActionPanel
            // 
            this.licenseLimationExceededShowProjectActionPanel.AutoSize = true;
            this.licenseLimationExceededShowProjectActionPanel.Controls.Add(this.licenseLimitationExceededShowProjectLabel);
            this.licenseLimationExceededShowProjectActionPanel.Controls.Add(this.licenseLimitationExceededShowProjectButton);
            this.licenseLimationExceededShowProjectActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimationExceededShowProjectActionPanel.Location = new System.Drawing.Point(0, 129);
            this.licenseLimationExceededShowProjectActionPanel.Name = "licenseLimationExceededShowProjectActionPanel";
            this.licenseLimationExceededShowProjectActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.licenseLimationExceededShowProjectActionPanel.Size = new System.Drawing.Size(857, 60);
            this.licenseLimationExceededShowProjectActionPanel.TabIndex = 18;
            // 
            // licenseLimitationExceededShowProjectLabel
            // 
            appearance36.FontData.UnderlineAsString = "True";
            this.licenseLimitationExceededShowProjectLabel.ActiveLinkAppearance = appearance36;
            appearance37.FontData.BoldAsString = "False";
            appearance37.FontData.ItalicAsString = "False";
            appearance37.FontData.Name = "Segoe UI";
            appearance37.FontData.SizeInPoints = 9F;
            appearance37.FontData.StrikeoutAsString = "False";
            appearance37.FontData.UnderlineAsString = "False";
            this.licenseLimitationExceededShowProjectLabel.Appearance = appearance37;
            this.licenseLimitationExceededShowProjectLabel.AutoSize = true;
            appearance38.FontData.UnderlineAsString = "True";
            this.licenseLimitationExceededShowProjectLabel.HotTrackLinkAppearance = appearance38;
            appearance39.FontData.UnderlineAsString = "False";
            appearance39.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseLimitationExceededShowProjectLabel.LinkAppearance = appearance39;
            this.licenseLimitationExceededShowProjectLabel.Location = new System.Drawing.Point(4, 15);
            this.licenseLimitationExceededShowProjectLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.licenseLimitationExceededShowProjectLabel.Name = "licenseLimitationExceededShowProjectLabel";
            this.licenseLimitationExceededShowProjectLabel.Size = new System.Drawing.Size(328, 17);
            this.licenseLimitationExceededShowProjectLabel.TabIndex = 0;
            this.licenseLimitationExceededShowProjectLabel.TabStop = true;
            this.licenseLimitationExceededShowProjectLabel.Value = "Löschen Sie die entsprechende Anzahl Titel aus Ihrem Projekt.";
            appearance40.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseLimitationExceededShowProjectLabel.VisitedLinkAppearance = appearance40;
            // 
            // licenseLimitationExceededShowProjectButton
            // 
            this.licenseLimitationExceededShowProjectButton.Location = new System.Drawing.Point(660, 15);
            this.licenseLimitationExceededShowProjectButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.licenseLimitationExceededShowProjectButton.Name = "licenseLimitationExceededShowProjectButton";
            this.licenseLimitationExceededShowProjectButton.Size = new System.Drawing.Size(191, 30);
            this.licenseLimitationExceededShowProjectButton.TabIndex = 1;
            this.licenseLimitationExceededShowProjectButton.Text = "Projekt anzeigen";
            this.licenseLimitationExceededShowProjectButton.Click += new System.EventHandler(this.ShowProjectButtonClick);
            // 
            // licenseLimitationExceededActionLinePanel
            // 
            this.licenseLimitationExceededActionLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.licenseLimitationExceededActionLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededActionLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.licenseLimitationExceededActionLinePanel.Location = new System.Drawing.Point(0, 128);
            this.licenseLimitationExceededActionLinePanel.Name = "licenseLimitationExceededActionLinePanel";
            this.licenseLimitationExceededActionLinePanel.Size = new System.Drawing.Size(857, 1);
            this.licenseLimitationExceededActionLinePanel.TabIndex = 17;
            // 
            // licenseLimitationExceededGoToShopActionPanel
            // 
            this.licenseLimitationExceededGoToShopActionPanel.AutoSize = true;
            this.licenseLimitationExceededGoToShopActionPanel.Controls.Add(this.licenseLimitationExceededGoToShopLabel);
            this.licenseLimitationExceededGoToShopActionPanel.Controls.Add(this.licenseLimitationExceededGoToShopButton);
            this.licenseLimitationExceededGoToShopActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededGoToShopActionPanel.Location = new System.Drawing.Point(0, 46);
            this.licenseLimitationExceededGoToShopActionPanel.Name = "licenseLimitationExceededGoToShopActionPanel";
            this.licenseLimitationExceededGoToShopActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.licenseLimitationExceededGoToShopActionPanel.Size = new System.Drawing.Size(857, 82);
            this.licenseLimitationExceededGoToShopActionPanel.TabIndex = 16;
            // 
            // licenseLimitationExceededGoToShopLabel
            // 
            appearance41.FontData.UnderlineAsString = "True";
            this.licenseLimitationExceededGoToShopLabel.ActiveLinkAppearance = appearance41;
            appearance42.FontData.BoldAsString = "False";
            appearance42.FontData.ItalicAsString = "False";
            appearance42.FontData.Name = "Segoe UI";
            appearance42.FontData.SizeInPoints = 9F;
            appearance42.FontData.StrikeoutAsString = "False";
            appearance42.FontData.UnderlineAsString = "False";
            this.licenseLimitationExceededGoToShopLabel.Appearance = appearance42;
            this.licenseLimitationExceededGoToShopLabel.AutoSize = true;
            appearance43.FontData.UnderlineAsString = "True";
            this.licenseLimitationExceededGoToShopLabel.HotTrackLinkAppearance = appearance43;
            appearance44.FontData.UnderlineAsString = "False";
            appearance44.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseLimitationExceededGoToShopLabel.LinkAppearance = appearance44;
            this.licenseLimitationExceededGoToShopLabel.Location = new System.Drawing.Point(4, 15);
            this.licenseLimitationExceededGoToShopLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.licenseLimitationExceededGoToShopLabel.Name = "licenseLimitationExceededGoToShopLabel";
            this.licenseLimitationExceededGoToShopLabel.Size = new System.Drawing.Size(589, 49);
            this.licenseLimitationExceededGoToShopLabel.TabIndex = 0;
            this.licenseLimitationExceededGoToShopLabel.TabStop = true;
            this.licenseLimitationExceededGoToShopLabel.Value = resources.GetString("licenseLimitationExceededGoToShopLabel.Value");
            appearance45.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseLimitationExceededGoToShopLabel.VisitedLinkAppearance = appearance45;
            // 
            // licenseLimitationExceededGoToShopButton
            // 
            this.licenseLimitationExceededGoToShopButton.Location = new System.Drawing.Point(660, 15);
            this.licenseLimitationExceededGoToShopButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.licenseLimitationExceededGoToShopButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.licenseLimitationExceededGoToShopButton.Name = "licenseLimitationExceededGoToShopButton";
            this.licenseLimitationExceededGoToShopButton.Size = new System.Drawing.Size(191, 30);
            this.licenseLimitationExceededGoToShopButton.TabIndex = 1;
            this.licenseLimitationExceededGoToShopButton.Text = "Zum Shop";
            this.licenseLimitationExceededGoToShopButton.Click += new System.EventHandler(this.GoToShopButtonClick);
            // 
            // licenseLimitationExceededActionsTitleLabel
            // 
            this.licenseLimitationExceededActionsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededActionsTitleLabel.Location = new System.Drawing.Point(0, 25);
            this.licenseLimitationExceededActionsTitleLabel.Name = "licenseLimitationExceededActionsTitleLabel";
            this.licenseLimitationExceededActionsTitleLabel.Size = new System.Drawing.Size(143, 21);
            this.licenseLimitationExceededActionsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.licenseLimitationExceededActionsTitleLabel.TabIndex = 15;
            this.licenseLimitationExceededActionsTitleLabel.Text = "Lösungsvorschläge";
            // 
            // licenseLimitationExceededDetailsAreaPanel
            // 
            this.licenseLimitationExceededDetailsAreaPanel.AutoSize = true;
            this.licenseLimitationExceededDetailsAreaPanel.Controls.Add(this.licenseLimitationExceededDetailsError);
            this.licenseLimitationExceededDetailsAreaPanel.Controls.Add(this.licenseLimitationExceededDetailsProject);
            this.licenseLimitationExceededDetailsAreaPanel.Controls.Add(this.licenseLimitationExceededDetailsTitleLabel);
            this.licenseLimitationExceededDetailsAreaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededDetailsAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.licenseLimitationExceededDetailsAreaPanel.Name = "licenseLimitationExceededDetailsAreaPanel";
            this.licenseLimitationExceededDetailsAreaPanel.Size = new System.Drawing.Size(857, 86);
            this.licenseLimitationExceededDetailsAreaPanel.TabIndex = 15;
            // 
            // licenseLimitationExceededDetailsError
            // 
            this.licenseLimitationExceededDetailsError.AutoSize = true;
            this.licenseLimitationExceededDetailsError.BackColor = System.Drawing.Color.Transparent;
            this.licenseLimitationExceededDetailsError.Description = "<b>Fehler:</b>";
            this.licenseLimitationExceededDetailsError.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededDetailsError.Location = new System.Drawing.Point(0, 61);
            this.licenseLimitationExceededDetailsError.Margin = new System.Windows.Forms.Padding(0);
            this.licenseLimitationExceededDetailsError.MinimumSize = new System.Drawing.Size(0, 25);
            this.licenseLimitationExceededDetailsError.Name = "licenseLimitationExceededDetailsError";
            this.licenseLimitationExceededDetailsError.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.licenseLimitationExceededDetailsError.Size = new System.Drawing.Size(857, 25);
            this.licenseLimitationExceededDetailsError.TabIndex = 14;
            this.licenseLimitationExceededDetailsError.Value = "C400 - Das Projekt umfasst mehr als 100 Titel";
            // 
            // licenseLimitationExceededDetailsProject
            // 
            this.licenseLimitationExceededDetailsProject.AutoSize = true;
            this.licenseLimitationExceededDetailsProject.BackColor = System.Drawing.Color.Transparent;
            this.licenseLimitationExceededDetailsProject.Description = "<b>Projekt:</b>";
            this.licenseLimitationExceededDetailsProject.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededDetailsProject.Location = new System.Drawing.Point(0, 36);
            this.licenseLimitationExceededDetailsProject.Margin = new System.Windows.Forms.Padding(0);
            this.licenseLimitationExceededDetailsProject.MinimumSize = new System.Drawing.Size(0, 25);
            this.licenseLimitationExceededDetailsProject.Name = "licenseLimitationExceededDetailsProject";
            this.licenseLimitationExceededDetailsProject.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.licenseLimitationExceededDetailsProject.Size = new System.Drawing.Size(857, 25);
            this.licenseLimitationExceededDetailsProject.TabIndex = 11;
            this.licenseLimitationExceededDetailsProject.Value = "<a href=\"#\">Information Literacy (Cloud-Projekt)</a>";
            // 
            // licenseLimitationExceededDetailsTitleLabel
            // 
            this.licenseLimitationExceededDetailsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.licenseLimitationExceededDetailsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.licenseLimitationExceededDetailsTitleLabel.Name = "licenseLimitationExceededDetailsTitleLabel";
            this.licenseLimitationExceededDetailsTitleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.licenseLimitationExceededDetailsTitleLabel.Size = new System.Drawing.Size(57, 36);
            this.licenseLimitationExceededDetailsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.licenseLimitationExceededDetailsTitleLabel.TabIndex = 10;
            this.licenseLimitationExceededDetailsTitleLabel.Text = "Details";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.unknownErrorActionAreaPanel);
            this.ultraTabPageControl4.Controls.Add(this.unknwonErrorDetailsAreaPanel);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(857, 498);
            // 
            // unknownErrorActionAreaPanel
            // 
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknwonErrorIgnoreActionPanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknwonErrorContactSupportLinePanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknwonErrorContactSupportActionPanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknownErrorContactSupportLinePanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknownErrorCloseCitaviActionPanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknownErrorCloseCitaviLinePanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknwonErrorRetryActionPanel);
            this.unknownErrorActionAreaPanel.Controls.Add(this.unknownErrorActionsTitleLabel);
            this.unknownErrorActionAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unknownErrorActionAreaPanel.Location = new System.Drawing.Point(0, 86);
            this.unknownErrorActionAreaPanel.Name = "unknownErrorActionAreaPanel";
            this.unknownErrorActionAreaPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.unknownErrorActionAreaPanel.Size = new System.Drawing.Size(857, 412);
            this.unknownErrorActionAreaPanel.TabIndex = 15;
            // 
            // unknwonErrorIgnoreActionPanel
            // 
            this.unknwonErrorIgnoreActionPanel.AutoSize = true;
            this.unknwonErrorIgnoreActionPanel.Controls.Add(this.unknownErrorIgnoreLabel);
            this.unknwonErrorIgnoreActionPanel.Controls.Add(this.unknownErrorIgnoreButton);
            this.unknwonErrorIgnoreActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorIgnoreActionPanel.Location = new System.Drawing.Point(0, 251);
            this.unknwonErrorIgnoreActionPanel.Name = "unknwonErrorIgnoreActionPanel";
            this.unknwonErrorIgnoreActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.unknwonErrorIgnoreActionPanel.Size = new System.Drawing.Size(857, 60);
            this.unknwonErrorIgnoreActionPanel.TabIndex = 21;
            // 
            // unknownErrorIgnoreLabel
            // 
            appearance46.FontData.UnderlineAsString = "True";
            this.unknownErrorIgnoreLabel.ActiveLinkAppearance = appearance46;
            appearance47.FontData.BoldAsString = "False";
            appearance47.FontData.ItalicAsString = "False";
            appearance47.FontData.Name = "Segoe UI";
            appearance47.FontData.SizeInPoints = 9F;
            appearance47.FontData.StrikeoutAsString = "False";
            appearance47.FontData.UnderlineAsString = "False";
            this.unknownErrorIgnoreLabel.Appearance = appearance47;
            this.unknownErrorIgnoreLabel.AutoSize = true;
            appearance48.FontData.UnderlineAsString = "True";
            this.unknownErrorIgnoreLabel.HotTrackLinkAppearance = appearance48;
            appearance49.FontData.UnderlineAsString = "False";
            appearance49.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorIgnoreLabel.LinkAppearance = appearance49;
            this.unknownErrorIgnoreLabel.Location = new System.Drawing.Point(4, 15);
            this.unknownErrorIgnoreLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.unknownErrorIgnoreLabel.Name = "unknownErrorIgnoreLabel";
            this.unknownErrorIgnoreLabel.Size = new System.Drawing.Size(178, 17);
            this.unknownErrorIgnoreLabel.TabIndex = 0;
            this.unknownErrorIgnoreLabel.TabStop = true;
            this.unknownErrorIgnoreLabel.Value = "Ist dieser Fehler für Sie irrelevant?";
            appearance50.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorIgnoreLabel.VisitedLinkAppearance = appearance50;
            // 
            // unknownErrorIgnoreButton
            // 
            this.unknownErrorIgnoreButton.Location = new System.Drawing.Point(660, 15);
            this.unknownErrorIgnoreButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.unknownErrorIgnoreButton.Name = "unknownErrorIgnoreButton";
            this.unknownErrorIgnoreButton.Size = new System.Drawing.Size(191, 30);
            this.unknownErrorIgnoreButton.TabIndex = 1;
            this.unknownErrorIgnoreButton.Text = "Problem ignorieren";
            this.unknownErrorIgnoreButton.Click += new System.EventHandler(this.IgnoreButtonClick);
            // 
            // unknwonErrorContactSupportLinePanel
            // 
            this.unknwonErrorContactSupportLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknwonErrorContactSupportLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorContactSupportLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknwonErrorContactSupportLinePanel.Location = new System.Drawing.Point(0, 250);
            this.unknwonErrorContactSupportLinePanel.Name = "unknwonErrorContactSupportLinePanel";
            this.unknwonErrorContactSupportLinePanel.Size = new System.Drawing.Size(857, 1);
            this.unknwonErrorContactSupportLinePanel.TabIndex = 22;
            // 
            // unknwonErrorContactSupportActionPanel
            // 
            this.unknwonErrorContactSupportActionPanel.AutoSize = true;
            this.unknwonErrorContactSupportActionPanel.Controls.Add(this.unknownErrorContactSupportLabel);
            this.unknwonErrorContactSupportActionPanel.Controls.Add(this.unknownErrorContactSupportButton);
            this.unknwonErrorContactSupportActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorContactSupportActionPanel.Location = new System.Drawing.Point(0, 190);
            this.unknwonErrorContactSupportActionPanel.Name = "unknwonErrorContactSupportActionPanel";
            this.unknwonErrorContactSupportActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.unknwonErrorContactSupportActionPanel.Size = new System.Drawing.Size(857, 60);
            this.unknwonErrorContactSupportActionPanel.TabIndex = 19;
            // 
            // unknownErrorContactSupportLabel
            // 
            appearance51.FontData.UnderlineAsString = "True";
            this.unknownErrorContactSupportLabel.ActiveLinkAppearance = appearance51;
            appearance52.FontData.BoldAsString = "False";
            appearance52.FontData.ItalicAsString = "False";
            appearance52.FontData.Name = "Segoe UI";
            appearance52.FontData.SizeInPoints = 9F;
            appearance52.FontData.StrikeoutAsString = "False";
            appearance52.FontData.UnderlineAsString = "False";
            this.unknownErrorContactSupportLabel.Appearance = appearance52;
            this.unknownErrorContactSupportLabel.AutoSize = true;
            appearance53.FontData.UnderlineAsString = "True";
            this.unknownErrorContactSupportLabel.HotTrackLinkAppearance = appearance53;
            appearance54.FontData.UnderlineAsString = "False";
            appearance54.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorContactSupportLabel.LinkAppearance = appearance54;
            this.unknownErrorContactSupportLabel.Location = new System.Drawing.Point(4, 15);
            this.unknownErrorContactSupportLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.unknownErrorContactSupportLabel.Name = "unknownErrorContactSupportLabel";
            this.unknownErrorContactSupportLabel.Size = new System.Drawing.Size(194, 17);
            this.unknownErrorContactSupportLabel.TabIndex = 0;
            this.unknownErrorContactSupportLabel.TabStop = true;
            this.unknownErrorContactSupportLabel.Value = "Kontaktieren Sie den Citavi-Support.";
            appearance55.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorContactSupportLabel.VisitedLinkAppearance = appearance55;
            // 
            // unknownErrorContactSupportButton
            // 
            this.unknownErrorContactSupportButton.Location = new System.Drawing.Point(660, 15);
            this.unknownErrorContactSupportButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.unknownErrorContactSupportButton.Name = "unknownErrorContactSupportButton";
            this.unknownErrorContactSupportButton.Size = new System.Drawing.Size(191, 30);
            this.unknownErrorContactSupportButton.TabIndex = 1;
            this.unknownErrorContactSupportButton.Text = "Support kontaktieren";
            this.unknownErrorContactSupportButton.Click += new System.EventHandler(this.BackgroundTaskErrorDialogContactSupportButtonClick);
            // 
            // unknownErrorContactSupportLinePanel
            // 
            this.unknownErrorContactSupportLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknownErrorContactSupportLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknownErrorContactSupportLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknownErrorContactSupportLinePanel.Location = new System.Drawing.Point(0, 189);
            this.unknownErrorContactSupportLinePanel.Name = "unknownErrorContactSupportLinePanel";
            this.unknownErrorContactSupportLinePanel.Size = new System.Drawing.Size(857, 1);
            this.unknownErrorContactSupportLinePanel.TabIndex = 20;
            // 
            // unknownErrorCloseCitaviActionPanel
            // 
            this.unknownErrorCloseCitaviActionPanel.AutoSize = true;
            this.unknownErrorCloseCitaviActionPanel.Controls.Add(this.unknownErrorCloseCitaviLabel);
            this.unknownErrorCloseCitaviActionPanel.Controls.Add(this.unknwonErrorCloseCitaviButton);
            this.unknownErrorCloseCitaviActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknownErrorCloseCitaviActionPanel.Location = new System.Drawing.Point(0, 129);
            this.unknownErrorCloseCitaviActionPanel.Name = "unknownErrorCloseCitaviActionPanel";
            this.unknownErrorCloseCitaviActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.unknownErrorCloseCitaviActionPanel.Size = new System.Drawing.Size(857, 60);
            this.unknownErrorCloseCitaviActionPanel.TabIndex = 18;
            // 
            // unknownErrorCloseCitaviLabel
            // 
            appearance56.FontData.UnderlineAsString = "True";
            this.unknownErrorCloseCitaviLabel.ActiveLinkAppearance = appearance56;
            appearance57.FontData.BoldAsString = "False";
            appearance57.FontData.ItalicAsString = "False";
            appearance57.FontData.Name = "Segoe UI";
            appearance57.FontData.SizeInPoints = 9F;
            appearance57.FontData.StrikeoutAsString = "False";
            appearance57.FontData.UnderlineAsString = "False";
            this.unknownErrorCloseCitaviLabel.Appearance = appearance57;
            this.unknownErrorCloseCitaviLabel.AutoSize = true;
            appearance58.FontData.UnderlineAsString = "True";
            this.unknownErrorCloseCitaviLabel.HotTrackLinkAppearance = appearance58;
            appearance59.FontData.UnderlineAsString = "False";
            appearance59.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorCloseCitaviLabel.LinkAppearance = appearance59;
            this.unknownErrorCloseCitaviLabel.Location = new System.Drawing.Point(4, 15);
            this.unknownErrorCloseCitaviLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.unknownErrorCloseCitaviLabel.Name = "unknownErrorCloseCitaviLabel";
            this.unknownErrorCloseCitaviLabel.Size = new System.Drawing.Size(293, 17);
            this.unknownErrorCloseCitaviLabel.TabIndex = 0;
            this.unknownErrorCloseCitaviLabel.TabStop = true;
            this.unknownErrorCloseCitaviLabel.Value = "Beenden Sie Citavi und starten Sie Ihren Computer neu.";
            appearance60.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknownErrorCloseCitaviLabel.VisitedLinkAppearance = appearance60;
            // 
            // unknwonErrorCloseCitaviButton
            // 
            this.unknwonErrorCloseCitaviButton.Location = new System.Drawing.Point(660, 15);
            this.unknwonErrorCloseCitaviButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.unknwonErrorCloseCitaviButton.Name = "unknwonErrorCloseCitaviButton";
            this.unknwonErrorCloseCitaviButton.Size = new System.Drawing.Size(191, 30);
            this.unknwonErrorCloseCitaviButton.TabIndex = 1;
            this.unknwonErrorCloseCitaviButton.Text = "Beenden";
            this.unknwonErrorCloseCitaviButton.Click += new System.EventHandler(this.CloseCitaviButtonClick);
            // 
            // unknownErrorCloseCitaviLinePanel
            // 
            this.unknownErrorCloseCitaviLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknownErrorCloseCitaviLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknownErrorCloseCitaviLinePanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.unknownErrorCloseCitaviLinePanel.Location = new System.Drawing.Point(0, 128);
            this.unknownErrorCloseCitaviLinePanel.Name = "unknownErrorCloseCitaviLinePanel";
            this.unknownErrorCloseCitaviLinePanel.Size = new System.Drawing.Size(857, 1);
            this.unknownErrorCloseCitaviLinePanel.TabIndex = 17;
            // 
            // unknwonErrorRetryActionPanel
            // 
            this.unknwonErrorRetryActionPanel.AutoSize = true;
            this.unknwonErrorRetryActionPanel.Controls.Add(this.unknwonErrorRetryLabel);
            this.unknwonErrorRetryActionPanel.Controls.Add(this.unknownErrorRetryButton);
            this.unknwonErrorRetryActionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorRetryActionPanel.Location = new System.Drawing.Point(0, 46);
            this.unknwonErrorRetryActionPanel.Name = "unknwonErrorRetryActionPanel";
            this.unknwonErrorRetryActionPanel.Padding = new System.Windows.Forms.Padding(3, 15, 0, 15);
            this.unknwonErrorRetryActionPanel.Size = new System.Drawing.Size(857, 82);
            this.unknwonErrorRetryActionPanel.TabIndex = 16;
            // 
            // unknwonErrorRetryLabel
            // 
            appearance61.FontData.UnderlineAsString = "True";
            this.unknwonErrorRetryLabel.ActiveLinkAppearance = appearance61;
            appearance62.FontData.BoldAsString = "False";
            appearance62.FontData.ItalicAsString = "False";
            appearance62.FontData.Name = "Segoe UI";
            appearance62.FontData.SizeInPoints = 9F;
            appearance62.FontData.StrikeoutAsString = "False";
            appearance62.FontData.UnderlineAsString = "False";
            this.unknwonErrorRetryLabel.Appearance = appearance62;
            this.unknwonErrorRetryLabel.AutoSize = true;
            appearance63.FontData.UnderlineAsString = "True";
            this.unknwonErrorRetryLabel.HotTrackLinkAppearance = appearance63;
            appearance64.FontData.UnderlineAsString = "False";
            appearance64.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknwonErrorRetryLabel.LinkAppearance = appearance64;
            this.unknwonErrorRetryLabel.Location = new System.Drawing.Point(4, 15);
            this.unknwonErrorRetryLabel.MaximumSize = new System.Drawing.Size(620, 0);
            this.unknwonErrorRetryLabel.Name = "unknwonErrorRetryLabel";
            this.unknwonErrorRetryLabel.Size = new System.Drawing.Size(603, 49);
            this.unknwonErrorRetryLabel.TabIndex = 0;
            this.unknwonErrorRetryLabel.TabStop = true;
            this.unknwonErrorRetryLabel.Value = resources.GetString("unknwonErrorRetryLabel.Value");
            appearance65.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.unknwonErrorRetryLabel.VisitedLinkAppearance = appearance65;
            // 
            // unknownErrorRetryButton
            // 
            this.unknownErrorRetryButton.Location = new System.Drawing.Point(660, 15);
            this.unknownErrorRetryButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.unknownErrorRetryButton.MinimumSize = new System.Drawing.Size(191, 30);
            this.unknownErrorRetryButton.Name = "unknownErrorRetryButton";
            this.unknownErrorRetryButton.Size = new System.Drawing.Size(191, 30);
            this.unknownErrorRetryButton.TabIndex = 1;
            this.unknownErrorRetryButton.Text = "Wiederholen";
            this.unknownErrorRetryButton.Click += new System.EventHandler(this.RetryActionButtonClick);
            // 
            // unknownErrorActionsTitleLabel
            // 
            this.unknownErrorActionsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknownErrorActionsTitleLabel.Location = new System.Drawing.Point(0, 25);
            this.unknownErrorActionsTitleLabel.Name = "unknownErrorActionsTitleLabel";
            this.unknownErrorActionsTitleLabel.Size = new System.Drawing.Size(143, 21);
            this.unknownErrorActionsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.unknownErrorActionsTitleLabel.TabIndex = 15;
            this.unknownErrorActionsTitleLabel.Text = "Lösungsvorschläge";
            // 
            // unknwonErrorDetailsAreaPanel
            // 
            this.unknwonErrorDetailsAreaPanel.AutoSize = true;
            this.unknwonErrorDetailsAreaPanel.Controls.Add(this.unknwonErrorDetailsError);
            this.unknwonErrorDetailsAreaPanel.Controls.Add(this.unknownErrorDetailsProject);
            this.unknwonErrorDetailsAreaPanel.Controls.Add(this.unknwonErrorDetailsTitleLabel);
            this.unknwonErrorDetailsAreaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorDetailsAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.unknwonErrorDetailsAreaPanel.Name = "unknwonErrorDetailsAreaPanel";
            this.unknwonErrorDetailsAreaPanel.Size = new System.Drawing.Size(857, 86);
            this.unknwonErrorDetailsAreaPanel.TabIndex = 14;
            // 
            // unknwonErrorDetailsError
            // 
            this.unknwonErrorDetailsError.AutoSize = true;
            this.unknwonErrorDetailsError.BackColor = System.Drawing.Color.Transparent;
            this.unknwonErrorDetailsError.Description = "<b>Fehler:</b>";
            this.unknwonErrorDetailsError.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorDetailsError.Location = new System.Drawing.Point(0, 61);
            this.unknwonErrorDetailsError.Margin = new System.Windows.Forms.Padding(0);
            this.unknwonErrorDetailsError.MinimumSize = new System.Drawing.Size(0, 25);
            this.unknwonErrorDetailsError.Name = "unknwonErrorDetailsError";
            this.unknwonErrorDetailsError.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.unknwonErrorDetailsError.Size = new System.Drawing.Size(857, 25);
            this.unknwonErrorDetailsError.TabIndex = 14;
            this.unknwonErrorDetailsError.Value = "C999 - Unbekannter Fehler. Die interne Fehlermeldung lautet: ";
            // 
            // unknownErrorDetailsProject
            // 
            this.unknownErrorDetailsProject.AutoSize = true;
            this.unknownErrorDetailsProject.BackColor = System.Drawing.Color.Transparent;
            this.unknownErrorDetailsProject.Description = "<b>Projekt:</b>";
            this.unknownErrorDetailsProject.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknownErrorDetailsProject.Location = new System.Drawing.Point(0, 36);
            this.unknownErrorDetailsProject.Margin = new System.Windows.Forms.Padding(0);
            this.unknownErrorDetailsProject.MinimumSize = new System.Drawing.Size(0, 25);
            this.unknownErrorDetailsProject.Name = "unknownErrorDetailsProject";
            this.unknownErrorDetailsProject.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.unknownErrorDetailsProject.Size = new System.Drawing.Size(857, 25);
            this.unknownErrorDetailsProject.TabIndex = 11;
            this.unknownErrorDetailsProject.Value = "<a href=\"#\">Information Literacy (Cloud-Projekt)</a>";
            this.unknownErrorDetailsProject.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.BackgroundTaskErrorDialogLinkClicked);
            // 
            // unknwonErrorDetailsTitleLabel
            // 
            this.unknwonErrorDetailsTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.unknwonErrorDetailsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.unknwonErrorDetailsTitleLabel.Name = "unknwonErrorDetailsTitleLabel";
            this.unknwonErrorDetailsTitleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.unknwonErrorDetailsTitleLabel.Size = new System.Drawing.Size(57, 36);
            this.unknwonErrorDetailsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.unknwonErrorDetailsTitleLabel.TabIndex = 10;
            this.unknwonErrorDetailsTitleLabel.Text = "Details";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.detailPanel);
            this.paddingPanel.Controls.Add(this.gridPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(897, 761);
            this.paddingPanel.TabIndex = 0;
            // 
            // detailPanel
            // 
            this.detailPanel.Controls.Add(this.detailTabControl);
            this.detailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailPanel.Location = new System.Drawing.Point(20, 223);
            this.detailPanel.Name = "detailPanel";
            this.detailPanel.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.detailPanel.Size = new System.Drawing.Size(857, 528);
            this.detailPanel.TabIndex = 2;
            // 
            // detailTabControl
            // 
            this.detailTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.detailTabControl.Controls.Add(this.ultraTabPageControl1);
            this.detailTabControl.Controls.Add(this.ultraTabPageControl2);
            this.detailTabControl.Controls.Add(this.ultraTabPageControl4);
            this.detailTabControl.Controls.Add(this.ultraTabPageControl3);
            this.detailTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.detailTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.detailTabControl.Location = new System.Drawing.Point(0, 30);
            this.detailTabControl.Name = "detailTabControl";
            this.detailTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.detailTabControl.Size = new System.Drawing.Size(857, 498);
            this.detailTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.detailTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.detailTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.detailTabControl.TabIndex = 12;
            ultraTab1.Key = "AttachmentError";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "tab1";
            ultraTab2.Key = "SaveProjectOrApiFaulted";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "tab2";
            ultraTab3.Key = "FreeLicenseLimiationExceeded";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "tab3";
            ultraTab4.Key = "UnknownError";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "tab4";
            this.detailTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(857, 498);
            // 
            // gridPanel
            // 
            this.gridPanel.Controls.Add(this.refreshButton);
            this.gridPanel.Controls.Add(this.backgroundTaskErrorGrid);
            this.gridPanel.Controls.Add(this.titleLabel);
            this.gridPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridPanel.Location = new System.Drawing.Point(20, 20);
            this.gridPanel.MaximumSize = new System.Drawing.Size(0, 250);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.Size = new System.Drawing.Size(857, 203);
            this.gridPanel.TabIndex = 0;
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.refreshButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Refresh;
            this.refreshButton.Location = new System.Drawing.Point(828, 1);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(29, 23);
            this.refreshButton.TabIndex = 7;
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.RefreshButtonClick);
            // 
            // backgroundTaskErrorGrid
            // 
            this.backgroundTaskErrorGrid.DataSource = this.backgroundTaskErrorDisplayCollectionBindingSource;
            appearance66.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance66.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.backgroundTaskErrorGrid.DisplayLayout.Appearance = appearance66;
            this.backgroundTaskErrorGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn2.Format = "yyyy-MM-dd HH:mm:ss";
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 180;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            ultraGridBand1.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.backgroundTaskErrorGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.backgroundTaskErrorGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance67.TextHAlignAsString = "Left";
            this.backgroundTaskErrorGrid.DisplayLayout.CaptionAppearance = appearance67;
            appearance68.BackColor = System.Drawing.Color.WhiteSmoke;
            this.backgroundTaskErrorGrid.DisplayLayout.Override.RowAppearance = appearance68;
            this.backgroundTaskErrorGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.backgroundTaskErrorGrid.DisplayLayout.Override.SelectedAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.backgroundTaskErrorGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.backgroundTaskErrorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundTaskErrorGrid.Location = new System.Drawing.Point(0, 31);
            this.backgroundTaskErrorGrid.Name = "backgroundTaskErrorGrid";
            this.backgroundTaskErrorGrid.Size = new System.Drawing.Size(857, 172);
            this.backgroundTaskErrorGrid.TabIndex = 0;
            this.backgroundTaskErrorGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.BackgroundTaskErrorGridInitializeLayout);
            this.backgroundTaskErrorGrid.AfterRowActivate += new System.EventHandler(this.BackgroundTaskErrorGridAfterRowActivate);
            // 
            // backgroundTaskErrorDisplayCollectionBindingSource
            // 
            this.backgroundTaskErrorDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.BackgroundTaskErrorDisplayCollection);
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.titleLabel.Size = new System.Drawing.Size(461, 31);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.OptionText;
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = "Lösen Sie folgende Probleme, bevor Sie dieses Projekt schliessen:";
            // 
            // BackgroundTaskErrorDialog
            // 
            this.ClientSize = new System.Drawing.Size(897, 761);
            this.Controls.Add(this.paddingPanel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(913, 800);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(913, 800);
            this.Name = "BackgroundTaskErrorDialog";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.attachmentErrorActionAreaPanel.ResumeLayout(false);
            this.attachmentErrorActionAreaPanel.PerformLayout();
            this.attachmentErrorIgnoreActionPanel.ResumeLayout(false);
            this.attachmentErrorIgnoreActionPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.attachmentErrorDeleteActionPanel.ResumeLayout(false);
            this.attachmentErrorDeleteActionPanel.PerformLayout();
            this.attachmentErrorRetryActionPanel.ResumeLayout(false);
            this.attachmentErrorRetryActionPanel.PerformLayout();
            this.attachmentErrorDetailAreaPanel.ResumeLayout(false);
            this.attachmentErrorDetailAreaPanel.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.projectSaveFaultedActionAreaPanel.ResumeLayout(false);
            this.projectSaveFaultedActionAreaPanel.PerformLayout();
            this.projectSaveFaultedSendOperationIdActionPanel.ResumeLayout(false);
            this.projectSaveFaultedSendOperationIdActionPanel.PerformLayout();
            this.projectSaveFaultedContactSupportActionPanel.ResumeLayout(false);
            this.projectSaveFaultedContactSupportActionPanel.PerformLayout();
            this.projectSaveFaultedCloseProjectActionPanel.ResumeLayout(false);
            this.projectSaveFaultedCloseProjectActionPanel.PerformLayout();
            this.projectSaveFaultedRetryActionPanel.ResumeLayout(false);
            this.projectSaveFaultedRetryActionPanel.PerformLayout();
            this.projectSaveFaultedDetailAreaPanel.ResumeLayout(false);
            this.projectSaveFaultedDetailAreaPanel.PerformLayout();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.licenseLimitationExceededActionsAreaPanel.ResumeLayout(false);
            this.licenseLimitationExceededActionsAreaPanel.PerformLayout();
            this.licenseLimationExceededShowProjectActionPanel.ResumeLayout(false);
            this.licenseLimationExceededShowProjectActionPanel.PerformLayout();
            this.licenseLimitationExceededGoToShopActionPanel.ResumeLayout(false);
            this.licenseLimitationExceededGoToShopActionPanel.PerformLayout();
            this.licenseLimitationExceededDetailsAreaPanel.ResumeLayout(false);
            this.licenseLimitationExceededDetailsAreaPanel.PerformLayout();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            this.unknownErrorActionAreaPanel.ResumeLayout(false);
            this.unknownErrorActionAreaPanel.PerformLayout();
            this.unknwonErrorIgnoreActionPanel.ResumeLayout(false);
            this.unknwonErrorIgnoreActionPanel.PerformLayout();
            this.unknwonErrorContactSupportActionPanel.ResumeLayout(false);
            this.unknwonErrorContactSupportActionPanel.PerformLayout();
            this.unknownErrorCloseCitaviActionPanel.ResumeLayout(false);
            this.unknownErrorCloseCitaviActionPanel.PerformLayout();
            this.unknwonErrorRetryActionPanel.ResumeLayout(false);
            this.unknwonErrorRetryActionPanel.PerformLayout();
            this.unknwonErrorDetailsAreaPanel.ResumeLayout(false);
            this.unknwonErrorDetailsAreaPanel.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            this.detailPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailTabControl)).EndInit();
            this.detailTabControl.ResumeLayout(false);
            this.gridPanel.ResumeLayout(false);
            this.gridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTaskErrorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTaskErrorDisplayCollectionBindingSource)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each value other than None names a tab Key set in InitializeComponent. The
		/// ActiveDetailsTab setter looks tabs up by ToString(), so renaming a value or a key breaks
		/// tab selection.
		/// </summary>
		private enum ActiveDetailsTabKey
		{
			None,
			AttachmentError,
			SaveProjectOrApiFaulted,
			FreeLicenseLimiationExceeded,
			UnknownError,
		}

	}
}
