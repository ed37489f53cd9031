/*
 * Raises the preview's change events, reacts to knowledge item list changes and mouse actions in
 * the knowledge items repeater, and drives caching of a remote address before it is previewed.
 * Download either shows a credentials form that is built on first use, or starts the address's
 * caching task and, through ObserveDownloadTask, subscribes to its progress and to the engine's
 * background task completed and faulted events. When the task ends, the matching handler
 * unsubscribes and then shows the cached file or page, falls back to the browser, asks for
 * credentials again, or shows the error. The credentials OK button passes the entered credentials
 * back into Download through the DownloadInfo held in its Tag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        #region Events

        public event EventHandler ActivePreviewTypeChanged;
        protected virtual void OnActivePreviewTypeChanged(EventArgs e)
        {
            // Raised with this control as sender whenever the active preview type is set to
            // another value by code elsewhere in the class.
            ActivePreviewTypeChanged?.Invoke(this, e);
        }

        public event EventHandler ActiveReferenceChanged;
        protected virtual void OnActiveReferenceChanged(EventArgs e)
        {
            // The delegate is copied to a local first, so the null check and the call see the same
            // invocation list.
            EventHandler handler = this.ActiveReferenceChanged;
            if (handler != null)
                handler(this, e);
        }
        public event EventHandler ActiveUriChanged;
        protected virtual void OnActiveUriChanged(EventArgs e)
        {
            EventHandler handler = this.ActiveUriChanged;
            if (handler != null)
                handler(this, e);
        }

        public event WebBrowserDocumentCompletedEventHandler BrowserDocumentCompleted;
        /// <summary>
        /// Passes the browser's completion arguments on to subscribers, with this control rather
        /// than the browser as the sender.
        /// </summary>
        private void OnBrowserDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            if (BrowserDocumentCompleted != null)
                BrowserDocumentCompleted(this, e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the repeater's list in step with the project's filtered knowledge items, and
        /// switches to the empty preview once no item is left.
        /// </summary>
        private void ProjectAllKnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
        {
            // Events that arrive while the control is being torn down, while events are suspended,
            // or before the repeater has a data source are ignored.
            if (IsDisposed || Disposing)
                return;
            if (_eventsSuspended)
                return;
            if (_knowledgeItemsSmartRepeater == null || _knowledgeItemsSmartRepeater.DataSource == null)
                return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    // An add only matters when at least one added record is already in the shown
                    // list. Otherwise the shown items cannot be affected, and the full filter pass
                    // below is skipped.
                    if (!e.HasRecords || !e.Records.Any(record => _knowledgeItemsSmartRepeater.DataSource.Contains(record.Item)))
                        return;
                    // Every shown item that the project's current filter no longer contains is
                    // dropped. For example, if items A, B and C are shown and only A and C are
                    // still in AllKnowledgeItemsFiltered, B is removed.
                    _knowledgeItemsSmartRepeater.DataSource.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
                    if (!_knowledgeItemsSmartRepeater.DataSource.Any())
                        ShowNoPreview();
                    break;

                // A batch delete always triggers the filter pass. Change types that have no case
                // here leave the list untouched.
                case CollectionChangeType.BatchDelete:
                    _knowledgeItemsSmartRepeater.DataSource.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
                    if (!_knowledgeItemsSmartRepeater.DataSource.Any())
                        ShowNoPreview();
                    break;

            }


        }

        /// <summary>
        /// Opens the knowledge item form for the double-clicked row, unless a row handler has
        /// already marked the event as handled.
        /// </summary>
        private void knowledgeItemsSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
        {
            if (IsDisposed || Disposing)
                return;

            if (e.Handled)
                return;

            try
            {
                // The wait cursor is reset in the finally block, so it is restored on every path,
                // including the early return when the top-level form is not a ProjectShellForm.
                TopLevelControl.Cursor = Cursors.WaitCursor;
                // With Alt held, the item is opened directly, with the shell form as owner and
                // without the in-place editor focus information.
                if ((ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    ProjectShellForm projectShellForm = TopLevelControl as ProjectShellForm;

                    if (projectShellForm == null)
                        return;

                    projectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(projectShellForm, e.Row.ListItem);
                    return;
                }

                // The direct cast requires every row to implement
                // IKnowledgeItemTextInplaceEditorParent. The focus info records the clicked
                // control, so the form can open focused on the matching field.
                IKnowledgeItemTextInplaceEditorParent parent = (IKnowledgeItemTextInplaceEditorParent)e.Row;
                parent.SetInitialFocusInfo(e.Control, e);
                parent.ProjectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(parent);
            }
            finally
            {
                TopLevelControl.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A press on the Reference cell is marked handled, so the repeater does not treat it as an
        /// ordinary row click. RowMouseUp then handles the cell as a jump to the reference.
        /// </summary>
        private void knowledgeItemsSmartRepeater_RowMouseDown(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
        {
            if (IsDisposed || Disposing)
                return;
            ISmartRepeaterRowControlContext<KnowledgeItem> current = e.GetControlContext();

            if (current == null)
                return;

            KnowledgeItemPropertyDescriptor descriptor = current.Property as KnowledgeItemPropertyDescriptor;

            if (descriptor == null)
                return;

            switch (descriptor.PropertyId)
            {
                case KnowledgeItemPropertyId.Reference:
                    e.Handled = true;
                    break;
            }
        }
        /// <summary>
        /// A left click on the Reference cell makes that reference active in the main form and
        /// switches to the reference editor. A right click opens the context menu.
        /// </summary>
        private void knowledgeItemsSmartRepeater_RowMouseUp(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
        {
            if (IsDisposed || Disposing)
                return;
            if (e.Button == MouseButtons.Left)
            {
                ISmartRepeaterRowControlContext<KnowledgeItem> current = e.GetControlContext();

                if (current == null)
                    return;

                KnowledgeItemPropertyDescriptor descriptor = current.Property as KnowledgeItemPropertyDescriptor;

                if (descriptor == null)
                    return;

                switch (descriptor.PropertyId)
                {
                    case KnowledgeItemPropertyId.Reference:
                        e.Handled = true;

                        // Knowledge items without a reference give nothing to jump to. The event
                        // stays handled anyway.
                        if (e.Row.ListItem.Reference == null)
                            return;

                        ProjectShellForm shellForm = TopLevelControl as ProjectShellForm;
                        if (shellForm == null)
                            return;
                        try
                        {
                            TopLevelControl.Cursor = Cursors.WaitCursor;
                            shellForm.ProjectShell.PrimaryMainForm.ActiveReference = e.Row.ListItem.Reference;
                            shellForm.ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                        }
                        finally
                        {
                            TopLevelControl.Cursor = Cursors.Default;
                        }
                        break;
                }
                // Left clicks on any other cell end here without further action.
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                // The row is selected only if it is not already part of the selection.
                // Right-clicking inside a multiple selection therefore keeps the whole selection
                // for the menu.
                if (!_knowledgeItemsSmartRepeater.SelectedItems.Contains(e.Row.ListItem))
                    _knowledgeItemsSmartRepeater.SelectAndActivate(e.Row.ListItem);

                // The popup depends on whether this preview shows the reference editor's
                // quotations overview or the knowledge organizer.
                if (_isReferenceEditorOverviewKnowledgeItemPreview)
                    toolbarsManager.ShowPopup("ReferenceQuotationsPreviewContextMenu");
                else
                    toolbarsManager.ShowPopup("KnowledgeOrganizerPreviewContextMenu");
            }

        }

        #region Download

        /// <summary>
        /// This is the inverse of ShowDownloadCredentialsControls: it hides the credentials form
        /// and brings back the progress bar, info text, status label and cancel button.
        /// </summary>
        private void HideDownloadCredentialsControls()
        {
            _downloadCredentialsTitleLabel.Visible = false;
            _downloadCredentialsUserNameLabel.Visible = false;
            _downloadCredentialsUserNameEditor.Visible = false;
            _downloadCredentialsPasswordLabel.Visible = false;
            _downloadCredentialsPasswordEditor.Visible = false;
            _downloadCredentialsOKButton.Visible = false;

            downloadProgressBar.Visible = true;
            downloadInfoTextEditor.Visible = true;
            downloadStatusLabel.Visible = true;
            cancelDownloadButton.Visible = true;
        }
        /// <summary>
        /// Builds the credentials form on the download page the first time it is needed, placing
        /// each part from scaled offsets.
        /// </summary>
        private void InitializeDownloadCredentialsControls()
        {
            _downloadCredentialsTitleLabel = new Label();
            _downloadCredentialsTitleLabel.Location = new Point(Control2.ScaleX(83), Control2.ScaleY(42));
            _downloadCredentialsTitleLabel.Style = LabelStyle.Heading2;
            _downloadCredentialsTitleLabel.Text = ControlTexts.PreviewControl_downloadCredentialsTitleLabel;
            downloadTabControlPage.Controls.Add(_downloadCredentialsTitleLabel);

            _downloadCredentialsUserNameLabel = new Label();
            _downloadCredentialsUserNameLabel.Location = new Point(Control2.ScaleX(83), Control2.ScaleY(74));
            _downloadCredentialsUserNameLabel.Text = ControlTexts.PreviewControl_downloadCredentialsUserNameLabel;
            downloadTabControlPage.Controls.Add(_downloadCredentialsUserNameLabel);

            _downloadCredentialsPasswordLabel = new Label();
            _downloadCredentialsPasswordLabel.Location = new Point(Control2.ScaleX(83), Control2.ScaleY(94));
            _downloadCredentialsPasswordLabel.Text = ControlTexts.PreviewControl_downloadCredentialsPasswordLabel;
            downloadTabControlPage.Controls.Add(_downloadCredentialsPasswordLabel);

            _downloadCredentialsUserNameEditor = new TextEditor();
            // The editors start after whichever label ends further right, plus a scaled gap. For
            // example, label rights of 140 and 150 with a gap of 10 give x = 160.
            int x = Math.Max(_downloadCredentialsUserNameLabel.Right, _downloadCredentialsPasswordLabel.Right) + Control2.ScaleX(10);
            _downloadCredentialsUserNameEditor.Location = new Point(x, Control2.ScaleY(71));
            _downloadCredentialsUserNameEditor.Width = Control2.ScaleX(160);
            downloadTabControlPage.Controls.Add(_downloadCredentialsUserNameEditor);

            _downloadCredentialsPasswordEditor = new TextEditor();
            // The password editor starts one pixel above the user name editor's bottom, so the two
            // overlap by a single pixel. Its label is then moved down to sit 3 scaled pixels below
            // the editor's top.
            _downloadCredentialsPasswordEditor.Location = new Point(x, _downloadCredentialsUserNameEditor.Bottom - 1);
            _downloadCredentialsPasswordLabel.Top = _downloadCredentialsPasswordEditor.Top + Control2.ScaleY(3);
            _downloadCredentialsPasswordEditor.PasswordChar = '*';
            _downloadCredentialsPasswordEditor.Width = Control2.ScaleX(160);
            downloadTabControlPage.Controls.Add(_downloadCredentialsPasswordEditor);

            _downloadCredentialsOKButton = new Button();
            _downloadCredentialsOKButton.Size = new Size(Control2.ScaleX(85), Control2.ScaleY(23));
            // The button is right-aligned with the password editor. For an editor at 160 with
            // width 160, its right edge is 320, so an 85-wide button starts at 235.
            _downloadCredentialsOKButton.Location = new Point(_downloadCredentialsPasswordEditor.Right - _downloadCredentialsOKButton.Width, _downloadCredentialsPasswordEditor.Bottom + Control2.ScaleX(10));
            _downloadCredentialsOKButton.Text = ControlTexts.okButton;
            _downloadCredentialsOKButton.Click += downloadCredentialsOKButton_Click;
            downloadTabControlPage.Controls.Add(_downloadCredentialsOKButton);

            // The flag marks the texts as current. Download reapplies the texts only while this
            // flag is false.
            _downloadLocalized = true;
        }
        private void Download(DownloadInfo downloadInfo)
        {
            // Once the flag is false, the credentials texts are set again from ControlTexts. The
            // editors and button are then realigned, because the label edges can shift when their
            // texts change.
            if (!_downloadLocalized)
            {
                _downloadLocalized = true;

                if (_downloadCredentialsTitleLabel != null)
                {
                    _downloadCredentialsTitleLabel.Text = ControlTexts.PreviewControl_downloadCredentialsTitleLabel;
                    _downloadCredentialsUserNameLabel.Text = ControlTexts.PreviewControl_downloadCredentialsUserNameLabel;
                    _downloadCredentialsPasswordLabel.Text = ControlTexts.PreviewControl_downloadCredentialsPasswordLabel;
                    _downloadCredentialsOKButton.Text = ControlTexts.okButton;

                    int x = Math.Max(_downloadCredentialsUserNameLabel.Right, _downloadCredentialsPasswordLabel.Right) + Control2.ScaleX(10);
                    _downloadCredentialsUserNameEditor.Left = x;
                    _downloadCredentialsPasswordEditor.Left = x;
                    _downloadCredentialsOKButton.Left = _downloadCredentialsPasswordEditor.Right - _downloadCredentialsOKButton.Width;
                }
            }

            // Either authentication flag shows the credentials form instead of starting a
            // download. The DownloadInfo is kept in the OK button's Tag, so the click handler can
            // retry with it.
            if (downloadInfo.AuthenticationRequired || downloadInfo.ProxyAuthenticationRequired)
            {
                if (_downloadCredentialsTitleLabel == null)
                    InitializeDownloadCredentialsControls();

                if (downloadInfo.ProxyAuthenticationRequired)
                {
                    _downloadCredentialsTitleLabel.Text = ControlTexts.PreviewControl_downloadCredentialsTitleLabel + " (Proxy)";
                }
                else
                {
                    _downloadCredentialsTitleLabel.Text = ControlTexts.PreviewControl_downloadCredentialsTitleLabel;
                }

                _downloadCredentialsOKButton.Tag = downloadInfo;

                ShowDownloadCredentialsControls();
                _downloadCredentialsUserNameEditor.Focus();
                ActivePreviewType = PreviewType.DownloadCredentialsInput;
                return;
            }

            // The credentials controls exist only after the first credentials request, so they are
            // hidden only when they have been built.
            if (_downloadCredentialsTitleLabel != null)
            {
                HideDownloadCredentialsControls();
            }

            // The relayed address takes priority over the active one, both for the text shown and
            // for the caching request.
            Uri downloadUri = downloadInfo.RelayedUri ?? downloadInfo.ActiveUri;

            FormatStringBold(downloadInfoTextEditor, ControlTexts.PreviewControl_FileIsBeingDownloaded, downloadUri.ToString(UriFormatStyle.Minimal));
            Wrap(downloadInfoTextEditor, new WrapInfo(downloadStatusLabel, 5));
            downloadStatusLabel.Text = ControlTexts.PreviewControl_DownloadIsBeingPrepared;
            downloadProgressBar.Value = 0;

            ActivePreviewType = PreviewType.Download;

            // Caching is requested only while the address is still just a remote URI. The proxy
            // credentials come from the field, so credentials entered once are reused by later
            // requests.
            if (_addressOwner.Address.CachingStatus == CachingStatus.RemoteUri)
            {
                _addressOwner.Address.CacheAsync(new RemoteUriCacheInfo
                {
                    RelayedUri = downloadInfo.RelayedUri,
                    IsAuthenticationRequired = downloadInfo.AuthenticationRequired,
                    Credentials = downloadInfo.Credentials,
                    WebProxyCredentials = _proxyCredentials,
                    IsWebProxyAuthenticationRequired = downloadInfo.ProxyAuthenticationRequired,
                    OverridingUri = downloadInfo.ActiveUri
                });
            }

            // The caching task is fetched whether or not it was started just now, and then
            // observed for progress and completion.
            _task = _addressOwner.Address.GetCachingTask(false);

            ObserveDownloadTask(true);
        }
        /// <summary>
        /// Passing true subscribes to the task's progress and the engine's task events. Passing
        /// false cancels a still running task, detaches every handler and clears _task.
        /// </summary>
        private void ObserveDownloadTask(bool start)
        {
            if (_task != null)
            {
                if (start)
                {
                    _task.Progress.ProgressChanged += ProgressChanged;
                }
                else
                {
                    // A running task is left to finish when the preview already shows a Pdf, Epub
                    // or text file. In every other case it is cancelled.
                    if (_task.IsRunningOrPending && (ActivePreviewType != PreviewType.Pdf && ActivePreviewType != PreviewType.Epub && ActivePreviewType != PreviewType.TextFile))
                    {
                        _task.Cancel();
                    }

                    _task.Progress.ProgressChanged -= ProgressChanged;
                    _task = null;
                }
            }

            if (start)
            {
                // The engine's task events are subscribed even when no task was found. This lets a
                // task for the current address still be picked up through IsOurBackgroundTask.
                CitaviEngine.BackgroundTasks.BackgroundTaskFaulted += BackgroundTaskFaulted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCompleted += BackgroundTaskCompleted;
            }
            else
            {
                CitaviEngine.BackgroundTasks.BackgroundTaskFaulted -= BackgroundTaskFaulted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCompleted -= BackgroundTaskCompleted;
            }
        }
        private void BackgroundTaskFaulted(object sender, BackgroundTaskRemoveableEventArgs e)
        {
            // Handles a failed caching task that belongs to this preview by stopping observation
            // and deciding how to report the failure.
            CacheRemoteUriAttachmentTask cacheTask = e.BackgroundTask as CacheRemoteUriAttachmentTask;

            if (!IsOurBackgroundTask(e.BackgroundTask, cacheTask))
            {
                return;
            }

            // A task matched only by its address is adopted into _task, so that the cleanup below
            // detaches its progress handler.
            if (_task == null && cacheTask != null)
            {
                _task = cacheTask;
            }

            // The preview type is read before cleanup. A failure is reported only if the download
            // page is still the active preview.
            bool wasDownloadTask = ActivePreviewType == PreviewType.Download;

            ObserveDownloadTask(false);
            e.RemoveFromList = true;

            if (!wasDownloadTask)
            {
                return;
            }

            // The task's exception wraps the real one, so the first inner exception is the one
            // examined.
            Exception exception = e.BackgroundTask.Task.Exception?.InnerException;

            // Content that turns out to be a web page is opened in the browser. Web errors that
            // TryHandleWebException cannot handle end in the error view.
            if (exception is RemoteContentIsWebPageException)
            {
                FallbackToBrowserForRemoteUri(cacheTask);
            }
            else if (!TryHandleWebException(exception as WebException, cacheTask))
            {
                ShowError(exception);
            }
        }
        /// <summary>
        /// Handles a completed caching task that belongs to this preview, and shows the result on
        /// the UI thread.
        /// </summary>
        private void BackgroundTaskCompleted(object sender, BackgroundTaskRemoveableEventArgs e)
        {
            CacheRemoteUriAttachmentTask cacheTask = e.BackgroundTask as CacheRemoteUriAttachmentTask;

            if (!IsOurBackgroundTask(e.BackgroundTask, cacheTask))
            {
                return;
            }

            if (_task == null && cacheTask != null)
            {
                _task = cacheTask;
            }

            bool wasDownloadTask = ActivePreviewType == PreviewType.Download;

            // The address is captured before cleanup. OnAddressCached can then check that the
            // preview still shows this same address.
            LinkedResource completedAddress = _addressOwner?.Address;

            ObserveDownloadTask(false);

            if (!wasDownloadTask || completedAddress == null)
            {
                return;
            }

            // BeginInvoke needs a window handle, so a disposed control or one without a handle
            // ends here.
            if (IsDisposed || !IsHandleCreated)
                return;

            if (InvokeRequired)
                BeginInvoke((Action)(() => OnAddressCached(completedAddress)));
            else
                OnAddressCached(completedAddress);
        }
        /// <summary>
        /// After the download, the cached copy is shown in place of the download page, unless the preview has moved on
        /// to another address meanwhile.
        /// </summary>
        private void OnAddressCached(LinkedResource address)
        {
            if (IsDisposed || _addressOwner == null || !ReferenceEquals(_addressOwner.Address, address))
                return;

            // The caching status is refreshed first, so that Resolve can return the cached
            // location. A file URI is then shown as a cached file, and any other URI is browsed.
            address.RefreshCachingStatus();
            var uri = address.Resolve();
            if (uri == null)
            {
                ShowLocationHasInvalidAddress();
                return;
            }

            ActiveUri = uri;
            if (uri.IsFile)
                ShowFile(PreviewBehaviour.Cached);
            else
                Browse(true);
        }
        /// <summary>
        /// A task belongs to this preview if it is the observed task itself, or a caching task for
        /// the very address object this preview currently shows.
        /// </summary>
        private bool IsOurBackgroundTask(BackgroundTask backgroundTask, CacheRemoteUriAttachmentTask cacheTask)
        {
            if (ReferenceEquals(backgroundTask, _task))
                return true;

            return cacheTask?.LinkedResource != null &&
                   _addressOwner?.Address != null &&
                   ReferenceEquals(cacheTask.LinkedResource, _addressOwner.Address);
        }
        /// <summary>
        /// Returns true when a protocol error was turned into a new user action. A false result
        /// leaves the caller to show the error.
        /// </summary>
        private bool TryHandleWebException(WebException webException, CacheRemoteUriAttachmentTask cacheTask = null)
        {
            if (webException == null || webException.Status != WebExceptionStatus.ProtocolError)
            {
                return false;
            }

            // HTTP 401 and 407 ask for server or proxy credentials through Download. HTTP 403
            // opens the address in the browser instead.
            HttpWebResponse httpResponse = webException.Response as HttpWebResponse;

            if (httpResponse != null)
            {
                if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Download(new DownloadInfo
                    {
                        AuthenticationRequired = true
                    });

                    return true;
                }

                if (httpResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    Download(new DownloadInfo
                    {
                        ProxyAuthenticationRequired = true
                    });

                    return true;
                }

                if (httpResponse.StatusCode == HttpStatusCode.Forbidden)
                {
                    FallbackToBrowserForRemoteUri(cacheTask);
                    return true;
                }
            }

            // An FTP reply saying the user is not logged in also leads to the credentials form.
            FtpWebResponse ftpResponse = webException.Response as FtpWebResponse;

            if (ftpResponse != null)
            {
                if (ftpResponse.StatusCode == FtpStatusCode.NotLoggedIn)
                {
                    Download(new DownloadInfo
                    {
                        AuthenticationRequired = true
                    });

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// The target is the first non-null address in this order: the relayed URI, the overriding
        /// URI, then the address itself resolved.
        /// </summary>
        private void FallbackToBrowserForRemoteUri(CacheRemoteUriAttachmentTask cacheTask)
        {
            Uri uri = cacheTask?.RemoteUriCacheInfo?.RelayedUri
                ?? cacheTask?.RemoteUriCacheInfo?.OverridingUri
                ?? _addressOwner?.Address?.Resolve();

            if (uri == null)
                return;

            PrepareBrowser();

            // Navigation happens only once the browser core is available. Otherwise the active
            // preview type stays unchanged.
            if (_webView2Browser?.CoreWebView2 != null)
            {
                ActivePreviewType = PreviewType.Browser;
                _webView2Browser.CoreWebView2.Navigate(uri.ToString());
            }
        }
        /// <summary>
        /// Progress can arrive off the UI thread, so the call is sent synchronously to the UI
        /// thread before the label and progress bar are updated.
        /// </summary>
        private void ProgressChanged(object sender, PercentageAndTextProgressInfo e)
        {
            if (InvokeRequired) { Invoke((MethodInvoker)delegate () { ProgressChanged(sender, e); }); return; }
            downloadStatusLabel.Text = StringUtility.FormatString(ControlTexts.PreviewControl_FileIsBeingDownloaded, _addressOwner.Address.OriginalString);
            downloadProgressBar.Value = e.Percentage;
        }
        /// <summary>
        /// Builds the credentials form if needed, then shows it in place of the progress display.
        /// </summary>
        private void ShowDownloadCredentialsControls()
        {
            if (_downloadCredentialsTitleLabel == null)
                InitializeDownloadCredentialsControls();

            _downloadCredentialsTitleLabel.Visible = true;
            _downloadCredentialsUserNameLabel.Visible = true;
            _downloadCredentialsUserNameEditor.Visible = true;
            _downloadCredentialsPasswordLabel.Visible = true;
            _downloadCredentialsPasswordEditor.Visible = true;
            _downloadCredentialsOKButton.Visible = true;

            downloadProgressBar.Visible = false;
            downloadInfoTextEditor.Visible = false;
            downloadStatusLabel.Visible = false;
            cancelDownloadButton.Visible = false;
        }
        /// <summary>
        /// Stops observing the task, which cancels it while it still runs, and returns to the file
        /// entry page.
        /// </summary>
        private void cancelDownloadButton_Click(object sender, EventArgs e)
        {
            ObserveDownloadTask(false);
            ShowFileEntryPage();
        }
        private void downloadCredentialsOKButton_Click(object sender, EventArgs e)
        {
            // The editors and the button's Tag are cleared straight after reading, so entered
            // values are not left behind for the next request.
            NetworkCredential networkCredential = new NetworkCredential(_downloadCredentialsUserNameEditor.Text, _downloadCredentialsPasswordEditor.Text);
            _downloadCredentialsUserNameEditor.Text = string.Empty;
            _downloadCredentialsPasswordEditor.Text = string.Empty;

            DownloadInfo downloadInfo = _downloadCredentialsOKButton.Tag as DownloadInfo;
            _downloadCredentialsOKButton.Tag = null;

            // Proxy credentials are stored in the field for all later requests. Server credentials
            // go only into this DownloadInfo. Clearing the matching flag lets the retry below
            // proceed to the download.
            if (downloadInfo.ProxyAuthenticationRequired)
            {
                downloadInfo.ProxyAuthenticationRequired = false;
                _proxyCredentials = networkCredential;
            }
            else
            {
                downloadInfo.AuthenticationRequired = false;
                downloadInfo.Credentials = networkCredential;
            }

            Download(downloadInfo);
        }

        #endregion

        #endregion Methods
    }
}
