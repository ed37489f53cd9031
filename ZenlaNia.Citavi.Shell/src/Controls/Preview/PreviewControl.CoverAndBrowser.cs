/*
 * Runs the cover-image and web-browser modes of the preview pane. ShowReferenceCover creates a
 * GdPicture ImageViewer on first use, and ResetCover then picks the active reference's cover or
 * its parent's and sets a cover status, the zoom toolbar and the status bar. Browse and
 * PrepareBrowser create the WebView2 control once and start its asynchronous setup in a temp
 * user-data folder. They then block in a message-pumping loop until the initialization handler
 * sets _WebReady, and navigate to the address owner's URI unless a cached copy is shown instead.
 * Browser text and selections feed knowledge-item creation and AI summaries or key findings, and a
 * page can be printed to a local PDF attached to the reference.
 */
using GdPicture;
using Microsoft.Web.WebView2.Core;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Resources;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        /// <summary>
        /// Tries the active reference's cover file first and falls back to the parent's, leaving
        /// _activeUri null when nothing can be shown. For example, a local file that GdPicture
        /// fails to open, with a parent cover that opens, gives ParentReferenceCoverOK. If the
        /// parent cover also fails, the result is LocalReferenceCoverError.
        /// </summary>
        private void ResetCover()
        {
            ActiveUri = _activeReference.CoverPath.Resolve();
            // A null or non-file URI counts as no local cover, so only file covers are ever handed
            // to the viewer.
            if (_activeUri == null || !_activeUri.IsFile)
            {
                if (_parentReference == null)
                {
                    ActiveUri = null;
                    ReferenceCoverStatus = CoverControlStatus.NoCover;
                }
                else
                {
                    ActiveUri = _parentReference.CoverPath.Resolve();
                    if (_activeUri == null || !_activeUri.IsFile)
                    {
                        ActiveUri = null;
                        ReferenceCoverStatus = CoverControlStatus.NoCover;
                    }
                    else
                    {
                        // Here there was no local cover at all, so a failure to display the
                        // parent's file is reported as a parent error rather than a local one.
                        var status = _referenceCoverImageViewer.DisplayFromFile(_activeUri.GetLocalPathSafe());
                        if (status == GdPictureStatus.OK)
                        {
                            ReferenceCoverStatus = CoverControlStatus.ParentReferenceCoverOK;
                        }
                        else
                        {
                            ActiveUri = null;
                            ReferenceCoverStatus = CoverControlStatus.ParentReferenceCoverError;
                        }
                    }
                }
            }
            else
            {
                var status = _referenceCoverImageViewer.DisplayFromFile(_activeUri.GetLocalPathSafe());
                if (status == GdPictureStatus.OK)
                {
                    ReferenceCoverStatus = CoverControlStatus.LocalReferenceCoverOK;
                }
                else
                {
                    // The local cover resolved to a file but could not be displayed. Every failure
                    // in this branch is reported as LocalReferenceCoverError, even when the parent
                    // fallback is what failed.
                    if (_parentReference != null)
                    {
                        ActiveUri = _parentReference.CoverPath.Resolve();
                        if (_activeUri == null || !_activeUri.IsFile)
                        {
                            ActiveUri = null;
                            ReferenceCoverStatus = CoverControlStatus.LocalReferenceCoverError;
                        }
                        else
                        {
                            status = _referenceCoverImageViewer.DisplayFromFile(_activeUri.GetLocalPathSafe());
                            if (status == GdPictureStatus.OK)
                            {
                                ReferenceCoverStatus = CoverControlStatus.ParentReferenceCoverOK;
                            }
                            else
                            {
                                ActiveUri = null;
                                ReferenceCoverStatus = CoverControlStatus.LocalReferenceCoverError;
                            }
                        }
                    }
                    else
                    {
                        ActiveUri = null;
                        ReferenceCoverStatus = CoverControlStatus.LocalReferenceCoverError;
                    }
                }
            }

            // A null _activeUri at this point means no cover is displayed, so the viewer is closed
            // and the status bar hidden.
            if (_activeUri == null)
            {
                _referenceCoverImageViewer.CloseDocument();
                statusBar.Visible = false;
            }
            else
            {
                // The previous suspension state is kept and restored in the finally block, so a
                // caller that had already suspended events stays suspended after this returns.
                var eventsSuspended = _eventsSuspended;
                try
                {
                    _eventsSuspended = true;
                    zoomToolbar.BeginUpdate();
                    // All four zoom presets are re-enabled for images before the view is fitted to
                    // the page height.
                    zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = true;
                    zoomToolbar.Tools["Thousand"].SharedProps.Visible = true;
                    zoomToolbar.Tools["FitHeight"].SharedProps.Visible = true;
                    zoomToolbar.Tools["FitWidth"].SharedProps.Visible = true;
                    Zoom(PageZoom.FitHeight);
                    ShowZoomBar();
                    statusBar.Panels["StatusText"].Text = string.Empty;
                    HideProgressBar();
                    statusBar.Visible = true;
                }
                finally
                {
                    zoomToolbar.EndUpdate();
                    _eventsSuspended = eventsSuspended;
                }
            }
        }
        /// <summary>
        /// The ImageViewer is created only on the first call and then reused, placed docked in the
        /// cover tab page.
        /// </summary>
        private void ShowReferenceCover()
        {
            if (_referenceCoverImageViewer == null)
            {
                _referenceCoverImageViewer = new ImageViewer()
                {
                    DisplayQuality = DisplayQuality.DisplayQualityAutomatic,
                    Dock = DockStyle.Fill,
                    DocumentAlignment = ViewerDocumentAlignment.DocumentAlignmentMiddleCenter,
                    DocumentPosition = ViewerDocumentPosition.DocumentPositionMiddleCenter,
                    ForceTemporaryModeForImage = true,
                    ForceTemporaryModeForPDF = true,
                    ZoomMode = ViewerZoomMode.ZoomModeFitToViewer
                };

                referenceCoverTabControlPage.Controls.Add(_referenceCoverImageViewer);
            }

            ActivePreviewType = PreviewType.ReferenceCover;
            ObserveReferenceCover(true);
            ObserveReferenceCoverImageViewer(true);
            _parentReference = _activeReference.ParentReference;
            ResetCover();
            // The parent is read from the active reference before ResetCover, so the cover
            // fallback and the observation use the current parent.
            if (_parentReference != null)
            {
                ObserveParentReferenceCover(true);
            }
        }

        /// <summary>
        /// Mirrors the viewer's zoom factor into the toolbar caption and _currentZoom while events
        /// are suspended. For example, a zoom of 0.756 becomes Convert.ToInt32(75.6) = 76 and the
        /// caption "76%"; Convert.ToInt32 rounds halves to even, so 12.5 gives 12.
        /// </summary>
        private void referenceCoverImageViewer_AfterZoomChange()
        {
            var eventsSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;
                var zoomPercent = Convert.ToInt32(_referenceCoverImageViewer.Zoom * 100.0);
                zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = zoomPercent.ToString() + "%";
                _currentZoom = zoomPercent;
            }
            finally
            {
                _eventsSuspended = eventsSuspended;
            }
        }
        /// <summary>
        /// Async void event-style handler. It returns silently when the control is not hosted in a
        /// ProjectShellForm, and the finally block restores the cursor on every path, including the
        /// early returns.
        /// </summary>
        private async void GenerateKeyFindings()
        {
            if (!(TopLevelControl is ProjectShellForm controlsLibrary))
                return;

            try
            {
                controlsLibrary.Cursor = Cursors.WaitCursor;

                string getText = string.Empty;

                // Text comes only from the PDF viewer or the web page. Any other preview type
                // shows an error box and stops.
                switch (ActivePreviewType)
                {
                    case PreviewType.Pdf:
                        getText = _pdfViewControl.GetPlainText();
                        break;
                    case PreviewType.Browser:
                        getText = await _webView2Browser.GetAllTextAsync();
                        break;
                    default:
                        CitaviMessageBox.Show(FindForm(), Strings.AiGenerateSummaryFromSelectionNoService,
                        Strings.Error, MessageBoxIcon.Error, true);
                        return;
                }

                // Falls back to the shell's primary main form when the top-level control is not
                // itself a MainForm.
                var mainForm = TopLevelControl as MainForm;
                if (mainForm == null)
                    mainForm = controlsLibrary.ProjectShell.PrimaryMainForm;

                try
                {
                    await GenericProgressDialog.RunTask( mainForm,
                                async () =>
                                {
                                    var simplifiedText = await AiApiService.Instance.GetKeyFindingsAsync(getText, Program.Engine.Settings.General.UICulture.Name);

                                    // Appends the AI key findings to any existing evaluation text,
                                    // separated by a blank line. For example, "A" becomes
                                    // "A\n\nB"; an empty or whitespace-only evaluation is replaced
                                    // by the result.
                                    if (!string.IsNullOrWhiteSpace(_activeReference.Evaluation.Text))
                                    {
                                        _activeReference.Evaluation.Text += "\n\n" + simplifiedText;
                                    }
                                    else
                                    {
                                        _activeReference.Evaluation.Text = simplifiedText;
                                    }
                                },
                                Strings.AiKeyFindingsProgress);
                }
                catch (Exception ex)
                {
                    // On an AI failure the cursor is reset before the error dialog appears, and
                    // the method returns without switching the workspace.
                    controlsLibrary.Cursor = Cursors.Default;
                    AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
                    return;
                }

                // Reached only after the progress task succeeded, so the evaluation now holds the
                // findings and the reference editor content tab shows them.
                mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                mainForm.SetUIProperties( MainFormWorkspace.ReferenceEditor, RightPaneTab.Preview, null, MainFormReferencesTabPage.Content);
            }
            finally
            {
                controlsLibrary.Cursor = Cursors.Default;
            }
        }

        #region Methods

        /// <summary>
        /// Adds or removes the same five handlers. Calls must be paired, because subscribing twice
        /// makes each handler fire twice. Both directions dereference CoreWebView2, so the core
        /// must already be initialized.
        /// </summary>
        private void ObserveBrowser(bool start)
        {
            if (start)
            {
                _webView2Browser.NavigationStarting += WebView2browser_Navigating;
                _webView2Browser.NavigationCompleted += WebView2browser_Navigated;
                _webView2Browser.CoreWebView2.DOMContentLoaded += Webview2browser_DocumentCompleted;
                _webView2Browser.ZoomFactorChanged += Webview2browser_ZoomFactorChanged;
                _webView2Browser.CoreWebView2.HistoryChanged += CoreWebView2_HistoryChanged;
            }
            else
            {
                _webView2Browser.NavigationStarting -= WebView2browser_Navigating;
                _webView2Browser.NavigationCompleted -= WebView2browser_Navigated;
                _webView2Browser.CoreWebView2.DOMContentLoaded -= Webview2browser_DocumentCompleted;
                _webView2Browser.ZoomFactorChanged -= Webview2browser_ZoomFactorChanged;
                _webView2Browser.CoreWebView2.HistoryChanged -= CoreWebView2_HistoryChanged;
            }
        }

        private void Webview2browser_ZoomFactorChanged(object sender, EventArgs e)
        {
            // The browser's zoom factor is turned into a percentage. For example, 1.25 is passed
            // on as 125.
            double webBrowserZoom = _webView2Browser.ZoomFactor;

            Zoom(Convert.ToInt32(webBrowserZoom * 100));
        }

        /// <summary>
        /// With ignoreCache false and a cached copy available, the cached file is shown instead of
        /// loading the live page. Otherwise the browser is prepared and navigated once, guarded by
        /// _isPageLoaded.
        /// </summary>
        private void Browse(bool ignoreCache = false)
        {
            _isPageLoaded = false;
            PrepareBrowser();

            if (!ignoreCache && _addressOwner?.Address?.CachingStatus == CachingStatus.Available)
            {
                ActiveUri = _addressOwner.Address.Resolve();
                ShowFile(PreviewBehaviour.Cached);
            }
            else
            {
                // Epub and text-file previews also render in the browser, so their preview type is
                // kept rather than overwritten with Browser.
                if (ActivePreviewType != PreviewType.Epub && ActivePreviewType != PreviewType.TextFile)
                {
                    ActivePreviewType = PreviewType.Browser;

                }
                if (!_WebReady)
                {
                    // NativeURLAPIS run on startup and hang sometimes so we need to wait until this is ready !
                    Wait();
                }

                try
                {
                    // Navigation needs an initialized core and a non-null address string.
                    // _isPageLoaded was reset at the top of this method, so one Browse call
                    // navigates at most once.
                    if (_webView2Browser != null && _webView2Browser.CoreWebView2 != null && _addressOwner?.Address?.DataContractFullUriString != null && !_isPageLoaded)
                    {

                        _webView2Browser.CoreWebView2.Navigate(_addressOwner.Address.DataContractFullUriString.ToString());
                        _webView2Browser.Focus();
                        _isPageLoaded = true;

                    }
                }
                catch (Exception e)
                {
                    Telemetry.TrackException(e);
                    // Fallback on a navigation failure sends the requested address as a search
                    // query, when the browser and the address are available.
                    if (_webView2Browser?.CoreWebView2 != null && _addressOwner?.Address?.DataContractFullUriString != null)
                        _webView2Browser.CoreWebView2.Navigate($"http://www.google.de/search?q={_addressOwner.Address.DataContractFullUriString.ToString()}");
                }
            }
        }
        /// <summary>
        /// Pumps Windows messages until _WebReady is true. This lets the awaited continuations of
        /// initWebView2 and the initialization-completed handler run on the UI thread, and the
        /// method returns only after that handler has run.
        /// </summary>
        private void Wait()
        {
            while (_WebReady == false)
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Deletes the same temp folder that initWebView2 uses as the WebView2 user-data folder.
        /// Deletion errors are only sent to telemetry.
        /// </summary>
        void ClearWebView2Cache()
        {
            string workingDirectory = Path.Combine(Path.GetTempPath(), "ZenlaNia Software", "Edge");
            try
            {
                if (Directory.Exists(workingDirectory))
                {
                    Directory.Delete(workingDirectory, true);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        /// <summary>
        /// Builds a quotation from the browser selection and either adds it to the active reference
        /// in the open editor or opens it in a separate form. An empty selection, including one
        /// returned after a selection error, ends the method with no item created.
        /// </summary>
        private async Task CreateKnowledgeItemFromBrowserSelection(QuotationType quotationType, bool isAiSummary = false)
        {
            if (!(TopLevelControl is ProjectShellForm controlsLibrary))
                return;
            try
            {
                controlsLibrary.Cursor = Cursors.WaitCursor;

                var rtf = GetBrowserSelection();
                string plainText = string.Empty;

                if (string.IsNullOrEmpty(rtf))
                    return;

                var quotation = new KnowledgeItem(_activeReference, quotationType);
                // Nugget quotations keep the selected RTF as their text. Every other type gets an
                // automatic core statement made by shortening the plain text with the argument 8.
                switch (quotationType)
                {
                    case QuotationType.Nugget:
                        quotation.TextRtf = rtf;
                        break;

                    default:
                        quotation.CoreStatementUpdateType = UpdateType.Automatic;

                        plainText = RtfUtility.RtfToPlainText(rtf);
                        quotation.CoreStatement = ShortTitleHelper.Shorten(plainText, 8);

                        break;
                }

                var mainForm = TopLevelControl as MainForm;
                if (mainForm == null)
                    mainForm = controlsLibrary.ProjectShell.PrimaryMainForm;

                // For an AI summary, the quotation's text is set inside the progress dialog to the
                // summary label followed by the service result. Failures reset the cursor, show
                // the AI error and abort before the quotation is placed anywhere.
                if (isAiSummary)
                {
                    try
                    {
                        await GenericProgressDialog.RunTask(mainForm,
                                    async () => quotation.Text = Strings.AISummary + $"{ await AiApiService.Instance.GetSummaryAsync(plainText, Program.Engine.Settings.General.UICulture.Name)}",
                                    Strings.AiProgressMessage);
                    }
                    catch (Exception ex)
                    {
                        controlsLibrary.Cursor = Cursors.Default;
                        AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
                        return;
                    }
                }

                // The quotation is added to the reference's list and opened for editing only when
                // the reference editor is active and its center pane is visible. Otherwise it is
                // handed unadded to the knowledge-item form.
                if (mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && !mainForm.IsCenterPaneCollapsed)
                {
                    _activeReference.Quotations.Add(quotation);
                    mainForm.SetUIProperties(MainFormWorkspace.ReferenceEditor, RightPaneTab.Preview,
                        null, MainFormReferencesTabPage.Quotations);
                    mainForm.SelectKnowledgeItemInListView(quotation);

                    mainForm.EditItem();
                }
                else
                {
                    mainForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(mainForm, quotation);
                }
            }
            finally
            {
                controlsLibrary.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Any exception while reading the selection is tracked, shown as a warning box and turned
        /// into an empty string.
        /// </summary>
        private string GetBrowserSelection()
        {
            try
            {
                return _webView2Browser.GetSelectedRtf(true);
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
                MessageBox.Show(TopLevelControl, e.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return string.Empty;
            }
        }
        /// <summary>
        /// The toolbar captions are localized once per control, guarded by _browserLocalized. The
        /// WebView2 control is created, initialized and added to the splitter's second panel only
        /// when it does not exist yet.
        /// </summary>
        void PrepareBrowser()
        {
            if (!_browserLocalized)
            {
                //Internationalization
                _browserLocalized = true;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Caption = ControlTexts.PreviewControl_browserSaveLocalCopyAsPdf;
                toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Caption = ControlTexts.PreviewControl_browserSaveLocalCopyAsPdf_Wait;
            }

            if (_webView2Browser == null)
            {
                _webView2Browser = new WebView2Ex();
                // initWebView2 is async void and returns at its first await, so the Wait call
                // below is what holds this method until initialization has finished.
                initWebView2();
                if (!_WebReady)
                {
                    // NativeURLAPIS run on startup and hang sometimes so we need to wait until this is ready !
                    Wait();
                }

                browserSplitContainer.Panel2.Controls.Add(_webView2Browser);

                _webView2Browser.BringToFront();
            }
        }
        /// <summary>
        /// The core environment uses the temp folder as its user-data folder, with the folder
        /// created if it is missing. The completion handler is attached before
        /// EnsureCoreWebView2Async, so it is in place when initialization finishes.
        /// </summary>
        async void initWebView2()
        {
            webView2Environment = null;
            CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions("--enable-features=msWebView2BrowserHitTransparent");
            var tempFolder = Path.Combine(Path.GetTempPath(), "ZenlaNia Software", "Edge");
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }
            webView2Environment = await CoreWebView2Environment.CreateAsync(userDataFolder: tempFolder, options: options);
            _webView2Browser.CoreWebView2InitializationCompleted += Webview_CoreWebView2InitializationCompleted;

            await _webView2Browser.EnsureCoreWebView2Async(webView2Environment);
        }

        /// <summary>
        /// Marks the browser ready even when initialization failed, so Wait always ends once this
        /// runs. The navigation and zoom handlers are attached only on success, and only when an
        /// address is present.
        /// </summary>
        private void Webview_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            _WebReady = true;
            if (e.IsSuccess && _webView2Browser != null && _webView2Browser.CoreWebView2 != null && _addressOwner?.Address?.DataContractFullUriString != null)
            {
                statusBar.Visible = true;
                ObserveBrowser(true);
            }
        }
        /// <summary>
        /// Runs the script in the current page and returns WebView2's JSON-encoded result, or an
        /// empty string when the browser core does not exist.
        /// </summary>
        private async Task<string> ExtractHtmlContent(string script)
        {
            if (_webView2Browser != null && _webView2Browser.CoreWebView2 != null)
            {
                return await _webView2Browser.CoreWebView2.ExecuteScriptAsync(script);
            }
            return "";
        }

        /// <summary>
        /// Prints the current page to a PDF at a proposed attachment path. status.isFinished is
        /// false while this runs and is set true in the finally block whether or not the export
        /// succeeded.
        /// </summary>
        private async Task browserSaveLocalCopyAsPdf(PdfGenerationStatus status)
        {
            string localFilePath = "";
            status.isFinished = false;

            try
            {
                // get initial default print settings
                CoreWebView2PrintSettings printSettings = _webView2Browser.CoreWebView2.Environment.CreatePrintSettings();
                printSettings.MarginTop = 20;
                printSettings.MarginBottom = 20;
                printSettings.MarginLeft = 20;
                printSettings.MarginRight = 20;

                // The header text goes into document.title through a document-created script.
                // JavaScriptStringEncode escapes quotes so the text stays inside the single-quoted
                // literal. The header format depends on the preview type: web pages use their
                // source URL, while epub and text files use their file name.
                if (ActivePreviewType == PreviewType.Browser)
                {
                    var headerText = string.Format(Strings.HtmlToPdfConversionHeaderText, ZenlaNia.Environment.DefaultFont.Name, ZenlaNia.Environment.InformationalVersion.Major, ZenlaNia.Environment.InformationalVersion.Minor, DateTime.Now.ToString("g"), _webView2Browser.CoreWebView2.Source);
                    await _webView2Browser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("document.title = '" + HttpUtility.JavaScriptStringEncode(headerText) + "';");
                }
                else if (ActivePreviewType == PreviewType.Epub)
                {
                    var headerText = string.Format(Strings.HtmlToPdfConversionHeaderTextForEpub, ZenlaNia.Environment.DefaultFont.Name, Path.GetFileName(_activeUri.GetLocalPathSafe()), ZenlaNia.Environment.InformationalVersion.Major, ZenlaNia.Environment.InformationalVersion.Minor, DateTime.Now.ToString("g"));
                    await _webView2Browser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("document.title = '" + HttpUtility.JavaScriptStringEncode(headerText) + "';");
                }
                else if (ActivePreviewType == PreviewType.TextFile)
                {
                    // Text files use the Epub header format, naming _textFilePath when it is set
                    // and otherwise the active URI's local file.
                    var headerText = string.Format(Strings.HtmlToPdfConversionHeaderTextForEpub, ZenlaNia.Environment.DefaultFont.Name, Path.GetFileName(_textFilePath ?? _activeUri.GetLocalPathSafe()), ZenlaNia.Environment.InformationalVersion.Major, ZenlaNia.Environment.InformationalVersion.Minor, DateTime.Now.ToString("g"));
                    await _webView2Browser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("document.title = '" + HttpUtility.JavaScriptStringEncode(headerText) + "';");
                }

                localFilePath = AttachmentNameUtility.ProposeLocalFilePath(_activeReference, ExtensionPdf, true);
                await _webView2Browser.CoreWebView2.PrintToPdfAsync(localFilePath, null);

                // Runs only when PrintToPdfAsync returned without an exception. Errors are tracked
                // as warnings with the source URL and target path, then swallowed.
                browserSaveLocalCopyAsPdf_Completed(localFilePath);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat,
                    ("Description", "PDF Conversion: Exception while saving HTML as PDF"),
                    ("Source", _webView2Browser.CoreWebView2.Source),
                    ("localFilePath", localFilePath));
            }
            finally
            {
                status.isFinished = true;
            }
        }

        /// <summary>
        /// In PDF mode this leaves the PDF view for the live page. It deletes any existing cache
        /// file, navigates to the original address and refreshes the caching status. In browser
        /// mode it steps back in the browser history, and other preview types do nothing.
        /// </summary>
        public void Back()
        {
            try
            {

                if (ActivePreviewType == PreviewType.Pdf)
                {
                    // Both branches do the same work. This one skips PrepareBrowser when the
                    // browser core already exists and the address is a remote URI.
                    if (_webView2Browser != null && _webView2Browser.CoreWebView2 != null && _addressOwner.Address.OriginalString != null && _addressOwner.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
                    {
                        ActivePreviewType = PreviewType.Browser;
                        ActiveUri = _addressOwner.Address.Resolve(true);
                        if (_addressOwner.Address?.CacheFilePath != null)
                        {
                            if (File.Exists(_addressOwner.Address.CacheFilePath.ToString()))
                            {
                                File.Delete(_addressOwner.Address.CacheFilePath.ToString());
                            }
                        }
                        _webView2Browser.CoreWebView2.Navigate(_addressOwner.Address.OriginalString);
                        _addressOwner?.Address.RefreshCachingStatus();

                    }
                    else
                    {
                        PrepareBrowser();
                        ActivePreviewType = PreviewType.Browser;
                        ActiveUri = _addressOwner.Address.Resolve(true);
                        if (_addressOwner.Address?.CacheFilePath != null)
                        {
                            if (File.Exists(_addressOwner.Address.CacheFilePath.ToString()))
                            {
                                File.Delete(_addressOwner.Address.CacheFilePath.ToString());
                            }
                        }
                        _webView2Browser.CoreWebView2.Navigate(_addressOwner.Address.OriginalString);
                        _addressOwner?.Address.RefreshCachingStatus();
                    }
                }

                else if (ActivePreviewType == PreviewType.Browser)
                {
                    _webView2Browser.CoreWebView2.GoBack();
                }
            }
            catch (Exception ex)
            {
                // Back-navigation errors are tracked as warnings and swallowed, with the active
                // URI added to the description.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("Description", "Back Navigation Failed With" + _activeUri.ToString()));
            }
        }
        #endregion
    }
}
