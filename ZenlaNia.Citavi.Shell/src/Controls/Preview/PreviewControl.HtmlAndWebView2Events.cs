/*
 * Handles part of the preview control's browser side: saving the rendered page as a PDF, keeping
 * local copies of remote attachments, reacting to WebView2 navigation and load events, and showing
 * knowledge items in a repeater. The navigation handlers decide from ActivePreviewType and the
 * target URI whether the embedded browser may render a page. Otherwise they cancel it, show a text
 * file, reuse a preview-cache file, or hand a DownloadInfo to Download. The toolbar's PDF label,
 * progress container and wait label are switched between an idle set and a busy set.
 * SaveHtmlAsLocalPdf, browserSaveLocalCopyAsPdf_Completed and the DOMContentLoaded handler all
 * rely on these two sets matching.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Word = Microsoft.Office.Interop.Word;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using Microsoft.Web.WebView2.Core;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        #region Html
        /// <summary>
        /// Runs as async void, so callers cannot await it and exceptions not caught here reach the
        /// synchronization context. It cleans up the live DOM, starts browserSaveLocalCopyAsPdf
        /// with a shared PdfGenerationStatus, then polls that status until the generator reports it
        /// is finished.
        /// </summary>
        private async void SaveHtmlAsLocalPdf()
        {
            // Returns before any toolbar change when the browser or its core is not initialised,
            // so the toolbar keeps whatever state it had.
            if (_webView2Browser is null) return;
            if (_webView2Browser.CoreWebView2 is null) return;

            // The body markup is only tested for emptiness here; the PDF is made from the page in
            // the browser, not from this string.
            var htmlBody = await ExtractHtmlContent("document.getElementsByTagName('body')[0].innerHTML");
            var pdfGenerationStatus = new PdfGenerationStatus();
            // Outside the main-form preview, with an empty body, or without write permission, the
            // toolbar is put back into its idle state and nothing is generated.
            if (_style != PreviewControlStyle.MainFormPreview || string.IsNullOrEmpty(htmlBody) || !HasWritePermissions)
            {
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Blocks;
                toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                return;
            }
            // Switches to the busy state: marquee progress bar and wait label shown, clickable PDF
            // label hidden.
            browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Marquee;
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = true;
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = true;

            try
            {
                if (htmlBody is not null)
                {
                    // These scripts run on the page the user is looking at, so the white
                    // background and the removals below stay visible in the preview after saving.
                    // The background is reset so the page's own background is not carried into the
                    // PDF.
                    string backgroundScript = "document.body.style.background = 'none';" +
                                              "document.body.style.backgroundColor = 'white';";
                    await this._webView2Browser.CoreWebView2.ExecuteScriptAsync(backgroundScript);

                    // Removes script and noscript elements from the document before it is turned
                    // into a PDF.
                    string removeScriptTagsScript = "var scriptTags = document.querySelectorAll('script, noscript');" +
                                           "scriptTags.forEach(function(tag) {" +
                                               "    tag.remove();" +
                                           "});";

                    await this._webView2Browser.CoreWebView2.ExecuteScriptAsync(removeScriptTagsScript);

                    // remove iframes
                    string removeIFramesScript = "var iframes = document.querySelectorAll('iframe');" +
                                           "iframes.forEach(function(iframe) {" +
                                               "    iframe.remove();" +
                                           "});";

                    // Iframes are removed in the same way, so embedded frames do not end up in the
                    // output.
                    await this._webView2Browser.CoreWebView2.ExecuteScriptAsync(removeIFramesScript);

                    // some more custom stuff
                    if (_webView2Browser.Source.Host.Equals("www.jns.org", StringComparison.OrdinalIgnoreCase))
                    {
                        // For one specific host, only the first article element keeps the
                        // print-active class and all later ones lose it. Example: three articles
                        // leave the class on index 0 only.
                        var script =
                            @"
                        var articles = document.getElementsByTagName('article');
                        if (articles != null && articles.length > 0) {
                            for (var i = 0; i < articles.length; i++) {
                                if (i === 0) {
                                    // Add the 'print-active' class to the first article
                                    articles[i].classList.add('print-active');
                                } else {
                                    // Remove the 'print-active' class from other articles
                                    articles[i].classList.remove('print-active');
                                }
                            }
                        }";
                        await _webView2Browser.CoreWebView2.ExecuteScriptAsync(script);
                    }
                }
            }
            catch (ArgumentException exception)
            {
                // Each catch below logs the exception, shows a message matched to its type,
                // restores the idle toolbar state and returns before generation starts.
                Telemetry.TrackException(exception);
                MessageBox.Show(TopLevelControl, Strings.HtmlToPdfConversionFailed_NoDocumentStream, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Blocks;
                toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                return;
            }
            catch (FileNotFoundException exception)
            {
                Telemetry.TrackException(exception);
                MessageBox.Show(TopLevelControl, Strings.HtmlToPdfConversionFailed_FileNotFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Blocks;
                toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                return;
            }
            catch (NullReferenceException exception)
            {
                Telemetry.TrackException(exception);
                // The null-reference case uses the application's own message box without a cancel
                // button, not the standard MessageBox.
                using (var messageBox = new CitaviMessageBox(FindForm()))
                {
                    messageBox.DescriptionTagged = Strings.HtmlToPdfConversionFailed_NullReferenceException;
                    messageBox.Icon = MessageBoxIcon.Warning;
                    messageBox.CancelledButton.Visible = false;
                    messageBox.ShowDialog(this);
                }
                
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Blocks;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                return;
            }

            // The awaited call does not signal the end of generation by itself; the loop below
            // waits for pdfGenerationStatus.isFinished, which only the generation code can set.
            await browserSaveLocalCopyAsPdf(pdfGenerationStatus);
            try {
                // User interaction is suspended while waiting; the finally block guarantees it is
                // resumed and the cursor reset even if the wait throws.
                Program.SuspendUserInteraction();
                while (!pdfGenerationStatus.isFinished)
                {
                    // Task.Delay yields to the UI message loop every 100 ms, so the form stays
                    // responsive. The wait cursor is set again on each pass.
                    await Task.Delay(100);
                    this.Cursor = Cursors.WaitCursor;
                }
            }
            finally
            {
                // Give control back to the user.
                Program.ResumeUserInteraction();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Completion callback for the PDF save. It restores the idle toolbar state and the cursor.
        /// A null or empty path adds nothing; otherwise the file becomes an electronic-address
        /// location of the active reference.
        /// </summary>
        private void browserSaveLocalCopyAsPdf_Completed(string filePath)
        {
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
            browserSaveLocalCopyAsPdfProgressBar.Style = ProgressBarStyle.Blocks;
            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
            this.Cursor = Cursors.Default;
            if (!string.IsNullOrEmpty(filePath))
            {
                _activeReference.Locations.Add(LocationType.ElectronicAddress, filePath, "");
            }
        }

        /// <summary>
        /// Keeps a local copy of a remote file in the attachments folder and adds it as a new location of the reference.
        /// Without a reference, the file shown is saved (a web page as PDF); with one, each of its remote file locations,
        /// downloading those that are not cached yet.
        /// </summary>
        public async void SaveLocalCopy(Reference reference = null)
        {
            // With no reference given, the document shown in the preview is saved; both an active
            // reference and an address owner are required.
            if (reference == null)
            {
                if (_activeReference == null || _addressOwner == null) return;

                // Pages rendered by the browser, including EPUB and text files, are saved as a PDF
                // of the rendered page rather than as a copy of the source file.
                if (ActivePreviewType == PreviewType.Browser || ActivePreviewType == PreviewType.Epub || ActivePreviewType == PreviewType.TextFile)
                {
                    SaveHtmlAsLocalPdf();
                    return;
                }

                // Any other preview type copies the file behind the current address owner's
                // address.
                await SaveLocalCopyAsync(_activeReference, _addressOwner.Address);
                return;
            }

            // ToList takes a snapshot because SaveLocalCopyAsync adds locations to the same
            // collection while the loop runs. Locations are processed one at a time, and a failure
            // on one is reported inside SaveLocalCopyAsync so the loop goes on.
            foreach (var location in reference.Locations.Where(item => item.Address.LinkedResourceType == LinkedResourceType.RemoteUri || item.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote).ToList())
            {
                await SaveLocalCopyAsync(reference, location.Address);
            }
        }

        /// <summary>
        /// Makes sure a local file exists for the address: it uses the location cache first,
        /// downloads if needed, then falls back to the preview cache. If no existing file is found,
        /// it returns without any message.
        /// </summary>
        private async Task SaveLocalCopyAsync(Reference reference, LinkedResource address)
        {
            try
            {
                // Refreshing first avoids a download when the file is already cached. The second
                // refresh after CacheAsync lets CacheFilePath reflect the new download.
                address.RefreshCachingStatus();
                if (address.CachingStatus != CachingStatus.Available)
                {
                    await address.CacheAsync();
                    address.RefreshCachingStatus();
                }

                // A file the preview downloaded itself (relayed addresses) is in the preview cache instead.
                var cacheFilePath = address.CacheFilePath;
                // The preview cache lookup only happens when the address has no cache path and
                // resolves to a Uri.
                if (string.IsNullOrEmpty(cacheFilePath) && address.Resolve(true) is Uri sourceUri)
                    cacheFilePath = PreviewFileCache.FindCacheFileForSource(sourceUri)?.LocalPath;
                // A cache path whose file no longer exists on disk is treated like no path at all.
                if (string.IsNullOrEmpty(cacheFilePath) || !File.Exists(cacheFilePath)) return;

                // The engine copies the file into the attachments folder, named by the attachment options.
                reference.Locations.Add(cacheFilePath, AttachmentAction.Copy);
            }
            catch (Exception exception)
            {
                // Every failure, from caching, resolving or adding the location, is logged and
                // shown with the exception's own message.
                Telemetry.TrackException(exception);
                MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        #endregion

        #region WebView2

        // BROWSER
        private void WebView2browser_Navigating(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // do not try to relay this dummy uri
            if (e.Uri == "about:blank")
            {
                return;
            }

            // The progress bar is shown only while the Browser tab is selected; navigation on
            // other tabs continues without it.
            if (mainTabControl.SelectedTab.Key.Equals("Browser", StringComparison.Ordinal))
            {
                ShowProgressBar();
                progressBar.Visible = true;
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Step = 1;
                progressBar.Value = progressBar.Maximum;
            }

            Uri activeUri;
            // Absolute URIs go through preview-type routing; other strings are handled in the else
            // branch.
            if (Uri.TryCreate(e.Uri, UriKind.Absolute, out activeUri))
            {
                PreviewType oldPreviewType = ActivePreviewType;
                PreviewType newPreviewType = EvaluatePreviewType(activeUri);
                // A text or EPUB preview keeps its type while it navigates to local files, because
                // those types are displayed through the browser. Example: an EPUB preview opening
                // a file URI stays Epub even if EvaluatePreviewType returns Browser.
                if ((oldPreviewType == PreviewType.TextFile || oldPreviewType == PreviewType.Epub) && activeUri.IsFile)
                {
                    ActivePreviewType = oldPreviewType;
                }
                else
                {
                    ActivePreviewType = newPreviewType;
                }
                switch (ActivePreviewType)
                {
                    case PreviewType.Browser:
                    case PreviewType.ImageViewer:
                        break;
                    // EPUB content is only rendered from local files; a web link clicked inside it
                    // is cancelled.
                    case PreviewType.Epub:
                        if (!activeUri.IsFile)
                        {
                            e.Cancel = true;
                        }
                        break;
                    // A non-file navigation while in text mode is cancelled and the text file is
                    // shown again instead.
                    case PreviewType.TextFile:
                        if (!activeUri.IsFile)
                        {
                            e.Cancel = true;
                            ShowTextFile();
                        }
                        break;
                    // Unknown types are cancelled and the progress indicator is reset to its idle
                    // look.
                    case PreviewType.Unknown:
                        e.Cancel = true;
                        statusBar.Panels["Progress"].Visible = true;
                        HideProgressBar();
                        progressBar.Style = ProgressBarStyle.Marquee;
                        progressBar.Value = progressBar.Minimum;
                        progressBar.Visible = false;
                        break;
                    // Other preview types, such as downloads or documents the browser should not
                    // render, are cancelled and handled by the control itself. The exception is an
                    // internal ieframe.dll host.
                    default:
                        if (!activeUri.Host.Equals("ieframe.dll", StringComparison.Ordinal))
                        {
                            e.Cancel = true;
                            // relayedUri is null when the target is the active URI itself, so the
                            // download info then carries only _activeUri.
                            Uri relayedUri = activeUri == _activeUri ? null : activeUri;
                            var cacheFile = PreviewFileCache.FindCacheFileForSource(relayedUri);
                            if (cacheFile != null)
                            {
                                // A preview-cache hit is shown directly from the cached file and
                                // no download is started.
                                ActiveUri = cacheFile;
                                ShowFile();
                                return;
                            }
                            var downloadInfo = new DownloadInfo
                            {
                                ActiveUri = this._activeUri,
                                PreviewType = ActivePreviewType,
                                RelayedUri = relayedUri
                            };
                            // Invoke runs Download on the UI thread and blocks this handler until
                            // it returns.
                            Invoke(new DownloadInvoker(this.Download), new object[] { downloadInfo });
                        }
                        break;
                }
            }
            else
            {
                // Non-absolute targets are cancelled unless they contain the base64 HTML data-URI
                // prefix.
                if (!e.Uri.Contains("data:text/html;charset=utf-8;base64")) e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after a navigation completes. It blanks the browser for preview types it must not
        /// display, skips about: pages, and starts a download for types the browser cannot render.
        /// </summary>
        private void WebView2browser_Navigated(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (ActiveUri == null || ActiveUri.ToString().Equals("about:blank", StringComparison.OrdinalIgnoreCase)) return;
            // Preview types not displayed by the browser stop the browser and load about:blank
            // instead. The about:blank test stops this from looping on the blank page itself.
            if ((
                    ActivePreviewType != PreviewType.BrowserNavigating
                    && ActivePreviewType != PreviewType.Browser
                    && ActivePreviewType != PreviewType.Epub
                    && ActivePreviewType != PreviewType.TextFile
                    && ActivePreviewType != PreviewType.Download
                    && ActivePreviewType != PreviewType.Pdf
                )
                && !ActiveUri.ToString().Equals("about:blank", StringComparison.OrdinalIgnoreCase)
            )
            {
                _webView2Browser.CoreWebView2.Stop();
                _webView2Browser.CoreWebView2.Navigate("about:blank");
                return;
            }

            if (
                ActivePreviewType != PreviewType.Epub
                && ActivePreviewType != PreviewType.TextFile
            )
            {
                // For all types except EPUB and text files, an about: URI needs no further
                // handling.
                if (ActiveUri.Scheme.Equals("about", StringComparison.OrdinalIgnoreCase))
                {
                    // about:blank
                    return;
                }
            }

            switch (ActivePreviewType)
            {
                case PreviewType.Browser:
                case PreviewType.Download:
                case PreviewType.Epub:
                case PreviewType.TextFile:
                case PreviewType.ImageViewer:
                case PreviewType.Pdf:
                    break;
                case PreviewType.Unknown:
                    _webView2Browser.CoreWebView2.Stop();
                    break;
                // Same relay as in the navigating handler, but with no preview-cache lookup: the
                // browser is stopped and Download is invoked with the active and relayed URIs.
                default:
                    if (ActivePreviewType == PreviewType.Browser)
                    {
                        break;
                    }

                    if (!ActiveUri.Host.Equals("ieframe.dll", StringComparison.Ordinal))
                    {
                        _webView2Browser.CoreWebView2.Stop();
                        var relayedUri = ActiveUri == _activeUri ? null : ActiveUri;
                        var downloadInfo = new DownloadInfo
                        {
                            ActiveUri = this._activeUri,
                            PreviewType = ActivePreviewType,
                            RelayedUri = relayedUri
                        };
                        Invoke(new DownloadInvoker(Download), new object[] { downloadInfo });
                    }
                    break;
            }

            // Progress is reset and WebView2 consumption cleared only while the Browser tab is
            // selected.
            if (mainTabControl.SelectedTab.Key.Equals("Browser", StringComparison.Ordinal))
            {
                HideProgressBar();
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Value = progressBar.Minimum;
                progressBar.Visible = false;
                ClearCompleteWebView2Consumption(false);
            }
        }

        /// <summary>
        /// Runs when the DOM has loaded. It blanks the browser for unsuitable preview types, resets
        /// progress on blank pages, and settles ActivePreviewType. It then chooses which PDF
        /// toolbar items to show.
        /// </summary>
        private void Webview2browser_DocumentCompleted(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            // Same guard as in the navigation-completed handler, but it tests the browser's Source
            // instead of ActiveUri.
            if ((ActivePreviewType != PreviewType.BrowserNavigating 
                && ActivePreviewType != PreviewType.Browser 
                && ActivePreviewType != PreviewType.Epub 
                && ActivePreviewType != PreviewType.TextFile 
                && ActivePreviewType != PreviewType.Download 
                && ActivePreviewType != PreviewType.Pdf)
                && _webView2Browser.Source != null && !_webView2Browser.Source.ToString().Equals("about:blank", StringComparison.OrdinalIgnoreCase))
            {
                _webView2Browser.CoreWebView2.Stop();
                _webView2Browser.CoreWebView2.Navigate("about:blank");
                return;
            }
            // For about:blank the URI's AbsolutePath is "blank", so this branch catches the blank
            // page and a null source and only resets progress.
            if (_webView2Browser.Source == null || _webView2Browser.Source.Scheme.Equals("about", StringComparison.OrdinalIgnoreCase))
            {
                if (_webView2Browser.Source == null || _webView2Browser.Source.AbsolutePath.Equals("blank", StringComparison.OrdinalIgnoreCase))
                {
                    statusBar.Panels["Progress"].Visible = true;
                    HideProgressBar();
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.Value = progressBar.Minimum;
                    progressBar.Visible = false;
                    return;
                }
            }
            // EPUB and text types are kept only while an active URI exists; every other loaded
            // document makes the preview type Browser.
            if (_activeUri != null && ActivePreviewType == PreviewType.Epub)
            {
                ActivePreviewType = PreviewType.Epub;
            }
            else if (_activeUri != null && ActivePreviewType == PreviewType.TextFile)
            {
                ActivePreviewType = PreviewType.TextFile;
            }
            else
            {
                ActivePreviewType = PreviewType.Browser;
            }

            Uri uri = _webView2Browser.Source;

            // Outside the main-form preview, for file or about pages, or without write permission,
            // the label appears only for a .epub or .txt source that is not a preview-cache file.
            // In that case the SaveLocalPdfCopy tool is hidden. Example: a local book.epub shows
            // the label; the same file inside the preview cache leaves the toolbar unchanged.
            if (_style != PreviewControlStyle.MainFormPreview || uri.IsFile || uri.Scheme.Equals("about", StringComparison.Ordinal) || !HasWritePermissions)
            {
                bool showLocalCopyAsPdfToolbar = false;
                if (_activeUri != null)
                {
                    // The extension is lowercased before being compared, so an upper-case
                    // extension such as .EPUB is matched the same way.
                    var extension = Path.GetExtension(_activeUri.GetLocalPathSafe())?.ToLowerInvariant();
                    showLocalCopyAsPdfToolbar = extension == ExtensionEpub
                        || extension == ExtensionTxt;
                }
                if (showLocalCopyAsPdfToolbar && !PreviewFileCache.IsCacheFile(_activeUri))
                {
                    toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                    toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                    toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                    toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
                }
            }
            else
            {
                // A regular web page in the main preview with write permission always gets the
                // idle PDF-save toolbar state.
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = true;
                toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
            }
        }

        /// <summary>
        /// Tracks loading progress only while the Browser tab is selected; a progress of zero or
        /// less hides the bar.
        /// </summary>
        private void browser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (!mainTabControl.SelectedTab.Key.Equals("Browser", StringComparison.Ordinal)) return;

            if (e.CurrentProgress > 0)
            {
                ShowProgressBar();
                // The event reports long values; anything above int.MaxValue is clamped so
                // Convert.ToInt32 cannot overflow.
                int currentProgressValue = e.CurrentProgress > 2147483647 ? 2147483647 : Convert.ToInt32(e.CurrentProgress);
                int maximumProgressValue = e.MaximumProgress > 2147483647 ? 2147483647 : Convert.ToInt32(e.MaximumProgress);

                // Raising the maximum keeps Value within the ProgressBar's range, which would
                // otherwise throw. Example: current 5000 with maximum 4000 sets both to 5000.
                if (currentProgressValue > maximumProgressValue) maximumProgressValue = currentProgressValue;

                progressBar.Maximum = maximumProgressValue;
                progressBar.Value = currentProgressValue;
            }
            else
            {
                HideProgressBar();
            }
        }

        /// <summary>
        /// Marks page script errors as handled so they are not reported to the user, and logs them
        /// as an information-level trace.
        /// </summary>
        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Suppresses ScriptError in the Preview Window. This scripts are mostly adds or other things.
            e.Handled = true;
            // Building the trace is wrapped so a failure while reading the page or error details
            // cannot escape the event handler.
            try
            {
                var t = new GarretraTraceTelemetry { Message = "Script Error on page was suppressed", SeverityLevel = SeverityLevel.Information };
                t.Properties.Add("page", _webView2Browser.Source.ToStringSafe());
                t.Properties.Add("file", e.Url.ToStringSafe());
                t.Properties.Add("line", e.LineNumber.ToStringSafe());
                t.Properties.Add("error", e.Description.ToStringSafe());
                Telemetry.TrackTrace(t);
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
        }

        /// <summary>
        /// The Back tool is shown only while a PDF-type address is displayed as a PDF; every other
        /// history change hides it.
        /// </summary>
        private void CoreWebView2_HistoryChanged(object sender, object e)
        {
            if (ActivePreviewType == PreviewType.Pdf && _addressOwner?.Address?.LinkedResourceType == LinkedResourceType.Pdf)
            {
                toolbarsManager.Tools["Back"].SharedProps.Visible = true;
            }
            else
            {
                toolbarsManager.Tools["Back"].SharedProps.Visible = false;
            }
        }

        #endregion



        /// <summary>
        /// Each call with true adds the three row handlers once more, and each call with false
        /// removes one set, so calls need to be paired.
        /// </summary>
        private void ObserveKnowledgeItemsSmartRepeater(bool start)
        {
            if (start)
            {
                _knowledgeItemsSmartRepeater.RowDoubleClick += knowledgeItemsSmartRepeater_RowDoubleClick;
                _knowledgeItemsSmartRepeater.RowMouseDown += knowledgeItemsSmartRepeater_RowMouseDown;
                _knowledgeItemsSmartRepeater.RowMouseUp += knowledgeItemsSmartRepeater_RowMouseUp;
            }
            else
            {
                _knowledgeItemsSmartRepeater.RowDoubleClick -= knowledgeItemsSmartRepeater_RowDoubleClick;
                _knowledgeItemsSmartRepeater.RowMouseDown -= knowledgeItemsSmartRepeater_RowMouseDown;
                _knowledgeItemsSmartRepeater.RowMouseUp -= knowledgeItemsSmartRepeater_RowMouseUp;
            }
        }

        private void ObserveProjectAllKnowledgeItems(bool start)
        {
            if (start)
            {
                Project.AllKnowledgeItemsFiltered.CollectionChanged +=
                ProjectAllKnowledgeItems_CollectionChanged;
            }
            else
            {
                // The project may already be disposed during teardown; unsubscribing is skipped
                // then.
                if (!Project.IsDisposed) Project.AllKnowledgeItemsFiltered.CollectionChanged -= ProjectAllKnowledgeItems_CollectionChanged;
            }
        }

        /// <summary>
        /// Shows the given knowledge items in a repeater on the knowledge items tab and observes
        /// both the repeater and the project's filtered knowledge items.
        /// </summary>
        private void ShowKnowledgeItems(IList<KnowledgeItem> knowledgeItems, bool isReferenceEditorOverviewKnowledgeItemPreview = false)
        {
            _isReferenceEditorOverviewKnowledgeItemPreview = isReferenceEditorOverviewKnowledgeItemPreview;
            // The repeater is created once and reused. Its composition is taken from settings only
            // at creation, so later calls with a different flag change only the stored flag, not
            // the composition.
            if (_knowledgeItemsSmartRepeater == null)
            {
                _knowledgeItemsSmartRepeater = new KnowledgeItemPreviewSmartRepeater();
                _knowledgeItemsSmartRepeater.AutoSelectAfterDataSourceChange = false;
                _knowledgeItemsSmartRepeater.KnowledgeItemComposition = isReferenceEditorOverviewKnowledgeItemPreview ? Program.Settings.MainForm.ReferenceEditorQuotationPreviewComposition : Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition;
                _knowledgeItemsSmartRepeater.ShowLineBetweenRows = true;
                _knowledgeItemsSmartRepeater.ShowBottomLine = true;

                _knowledgeItemsSmartRepeater.Dock = DockStyle.Fill;

                // The color scheme is applied only when the top-level control is a FormBase.
                if (TopLevelControl is FormBase form) _knowledgeItemsSmartRepeater.ChangeColorScheme(form.ColorScheme);

                knowledgeItemsTabControlPage.Controls.Add(_knowledgeItemsSmartRepeater);
            }
            ActivePreviewType = PreviewType.KnowledgeItems;

            // Each call replaces the data source with a new collection wrapping the given list.
            _knowledgeItemsSmartRepeater.DataSource = new NotificationCollection<KnowledgeItem>(false, false, true, false, knowledgeItems);

            // Subscriptions are added on every call; they are removed only through the matching
            // calls with false.
            ObserveProjectAllKnowledgeItems(true);
            ObserveKnowledgeItemsSmartRepeater(true);
        }
       
    }
}
