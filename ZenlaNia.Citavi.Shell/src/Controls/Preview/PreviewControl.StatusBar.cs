/*
 * Keeps the preview's status bar and zoom toolbar in step with whatever the preview currently
 * shows. UpdateStatusBarForPreviewType sets the layout: for each _activePreviewType and _style it
 * picks which panels, buttons and zoom tools appear and whether the bar is shown at all.
 * UpdateStatusBar later refreshes only state within that layout, such as checked, enabled and
 * highlight colours, reading the PDF viewer or the browser split container. Both paths share
 * statusBar, searchButton, zoomToolbar and the _eventsSuspended flag, which is saved, set and
 * restored around layout changes. The small panel helpers assume statusBar.BeginUpdate() is
 * already active, and failures are logged through LogIfNotShuttingDown instead of being thrown.
 */
using System;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// The Control class for the PreviewControl
    /// </summary>
    public partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls

    {
        #region Handling of status bar panels
        /// <summary>
        /// Toggles the visibility of the Pdf navigation panels in the status bar.
        /// Must be called with StatusBar.BeginUpdate() active.
        /// </summary>
        private void SetPdfPanelsVisible(bool visible)
        {
            // Panels are looked up by key in statusBar.Panels. The page up and page down buttons
            // are separate controls from their panels, so they are set here as well to keep the
            // panel and its button in step.
            statusBar.Panels["PdfPageDown"].Visible = visible;
            statusBar.Panels["PdfPageUp"].Visible = visible;
            statusBar.Panels["PdfPageNumber"].Visible = visible;
            statusBar.Panels["PdfPageInfo"].Visible = visible;
            statusBar.Panels["PdfLogicalPageNumber"].Visible = visible;
            pdfPageUpButton.Visible = visible;
            pdfPageDownButton.Visible = visible;
        }

        /// <summary>
        /// Configures the Search panel for the main form preview context.
        /// Must be called with StatusBar.BeginUpdate() active.
        /// </summary>
        private void ConfigureSearchForPdfMainFormPreview()
        {
            // Shows both the Search panel and its button, and gives the button the same icon,
            // alignment and text that the Epub and TextFile paths assign.
            statusBar.Panels["Search"].Visible = true;
            searchButton.Visible = true;
            // The bitmap goes through Control2.ScaleBitmap only once the button has a window
            // handle; before that the unscaled resource is assigned.
            searchButton.Image = searchButton.IsHandleCreated ? ZenlaNia.Controls.Control2.ScaleBitmap(Shell.Properties.Resources.SearchMagnifier) : Shell.Properties.Resources.SearchMagnifier;
            searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            searchButton.Text = ZenlaNia.Resources.Strings.PreviewControl_StatusBar_SearchTool;
        }

        /// <summary>
        /// Hides the Search panel and its associated control.
        /// Must be called with StatusBar.BeginUpdate() active.
        /// </summary>
        private void HideSearchPanel()
        {
            // Used by the Epub and TextFile layouts for every style except MainFormPreview, so the
            // panel and the button are hidden together.
            statusBar.Panels["Search"].Visible = false;
            searchButton.Visible = false;
        }
        #endregion

        #region Updating The Status Bar
        private void UpdateStatusBar()
        {
            // Refreshes state inside the current layout and never adds or removes panels; layout
            // belongs to UpdateStatusBarForPreviewType. It does nothing at shutdown or while the
            // bar cannot be used.
            if (AppIsShuttingDown || !StatusBarUsable) return;
            try
            {
                // A local copy lets a re-resolved type steer the switch without changing
                // _activePreviewType. The log messages below still report the stored field.
                var previewType = _activePreviewType;
                // Browser, Epub and TextFile previews are all driven by a URI, so the URI is
                // evaluated again. Example: with _activePreviewType Browser and
                // EvaluatePreviewType returning TextFile, the TextFile branch runs. Any other
                // result, such as Browser, keeps the stored type.
                if (_activeUri != null && previewType is PreviewType.Browser or PreviewType.Epub or PreviewType.TextFile)
                {
                    var resolvedType = EvaluatePreviewType(_activeUri);
                    if (resolvedType == PreviewType.Epub || resolvedType == PreviewType.TextFile)
                    {
                        previewType = resolvedType;
                    }
                }

                // Types with no case here, such as ImageViewer or Pdf loading states, leave the
                // bar exactly as the last layout pass set it.
                switch (previewType)
                {
                    #region Browser, Epub & TextFile
                    case PreviewType.Browser:
                    case PreviewType.BrowserNavigating:
                        // Browser views have no checked or enabled state to refresh; their whole
                        // appearance comes from UpdateStatusBarForBrowser and
                        // UpdateStatusBarForBrowserNavigating.
                        break;

                    case PreviewType.Epub:
                    case PreviewType.TextFile:
                        statusBar.Panels["PdfPermissionInfo"].Visible = false;
                        // The button follows the panel's visibility, which the layout pass set.
                        // For styles where HideSearchPanel ran, the button therefore stays hidden
                        // even though its image and text are refreshed below.
                        searchButton.Visible = statusBar.Panels["Search"].Visible;
                        searchButton.Image = searchButton.IsHandleCreated ? ZenlaNia.Controls.Control2.ScaleBitmap(Shell.Properties.Resources.SearchMagnifier) : Shell.Properties.Resources.SearchMagnifier;
                        searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                        searchButton.Text = ZenlaNia.Resources.Strings.PreviewControl_StatusBar_SearchTool;

                        // The first panel of browserSplitContainer serves as the search pane here.
                        // When it is collapsed, Search is unchecked with a transparent button;
                        // when it is open, Search is checked and uses the scheme's dark colour.
                        if (browserSplitContainer.Panel1Collapsed)
                        {
                            statusBar.Panels["Search"].Checked = false;
                            searchButton.BackColor = System.Drawing.Color.Transparent;
                        }
                        else
                        {
                            statusBar.Panels["Search"].Checked = true;
                            searchButton.BackColor = Project.ProjectSettings.ColorScheme.Dark;
                        }
                        break;
                    #endregion

                    #region Pdf
                    case PreviewType.Pdf:
                        // Until a PDF view control exists nothing is refreshed, and the return
                        // skips the fit buttons below as well.
                        if (_pdfViewControl == null) return;
                        // While the password prompt is up, every page panel and the Search panel
                        // are disabled individually, and then the whole bar is disabled.
                        if (_pdfViewControl.IsPasswordControlActive)
                        {
                            statusBar.Panels["Search"].Enabled = false;
                            statusBar.Panels["PdfPageUp"].Enabled = false;
                            statusBar.Panels["PdfPageDown"].Enabled = false;
                            statusBar.Panels["PdfPageNumber"].Enabled = false;
                            statusBar.Panels["PdfPageInfo"].Enabled = false;
                            // Disabling the whole status bar keeps the fit, zoom and search
                            // controls from acting on the document while its password is still
                            // being entered. The else branch turns it back on once the password
                            // control is gone, and so does a switch to a non-PDF layout.
                            statusBar.Enabled = false;
                        }
                        else
                        {
                            // Runs when no password prompt is active. It re-enables the bar and
                            // the page info panel, then works out each navigation button from the
                            // page position.
                            statusBar.Enabled = true;
                            statusBar.Panels["PdfPageInfo"].Enabled = true;

                            // Page down is allowed only if a next page exists. Example:
                            // CurrentPage 2 of PageCount 3 gives 3 <= 3, so it is enabled; on page
                            // 3 the check is 4 <= 3, so it is disabled.
                            var pageDownEnabled = _pdfViewControl.CurrentPage + 1 <= _pdfViewControl.PageCount;
                            statusBar.Panels["PdfPageDown"].Enabled = pageDownEnabled;
                            pdfPageDownButton.Enabled = pageDownEnabled;

                            // Page numbers are treated as 1-based. On page 1 the check is 0 >= 1,
                            // which disables page up; from page 2 onwards it is enabled. The panel
                            // and the separate button always receive the same value.
                            var pageUpEnabled = _pdfViewControl.CurrentPage - 1 >= 1;
                            statusBar.Panels["PdfPageUp"].Enabled = pageUpEnabled;
                            pdfPageUpButton.Enabled = pageUpEnabled;

                            // The Search toggle reflects the PDF viewer's sidebar instead of the
                            // split container used for Epub and TextFile.
                            if (_pdfViewControl.IsSidebarVisible)
                            {
                                statusBar.Panels["Search"].Checked = true;
                                // SetBackColorIfDifferent avoids reassigning the same colour on
                                // the frequent PDF refreshes, while the Epub and TextFile branch
                                // assigns BackColor directly.
                                SetBackColorIfDifferent(searchButton, Project.ProjectSettings.ColorScheme.Dark);
                            }
                            else
                            {
                                statusBar.Panels["Search"].Checked = false;
                                SetBackColorIfDifferent(searchButton, System.Drawing.Color.Transparent);
                            }
                        }

                        // The fit checks run after the password branch, so they are refreshed even
                        // while the password prompt is active. PageViewMode holds a single value,
                        // so at most one of FitWidth and FitHeight is checked. Any other mode, for
                        // example a fixed zoom, leaves both unchecked.
                        if (_pdfViewControl.PageViewMode == pdftron.PDF.PDFViewWPF.PageViewMode.e_fit_width)
                        {
                            statusBar.Panels["FitWidth"].Checked = true;
                            SetBackColorIfDifferent(fitWidthButton, Project.ProjectSettings.ColorScheme.Dark);
                        }
                        else
                        {
                            statusBar.Panels["FitWidth"].Checked = false;
                            SetBackColorIfDifferent(fitWidthButton, System.Drawing.Color.Transparent);
                        }

                        // The viewer's fit-page mode is what the FitHeight panel shows as checked.
                        if (_pdfViewControl.PageViewMode == pdftron.PDF.PDFViewWPF.PageViewMode.e_fit_page)
                        {
                            statusBar.Panels["FitHeight"].Checked = true;
                            SetBackColorIfDifferent(fitHeightButton, Project.ProjectSettings.ColorScheme.Dark);
                        }
                        else
                        {
                            statusBar.Panels["FitHeight"].Checked = false;
                            SetBackColorIfDifferent(fitHeightButton, System.Drawing.Color.Transparent);
                        }
                        break;
                    #endregion

                    #region Views without status bar
                    case PreviewType.ReferenceHasNoLocations:
                    case PreviewType.WindowsPreview:
                        // These views only need the permission info hidden; the rest of their bar
                        // is handled, or hidden entirely, by the layout pass.
                        statusBar.Panels["PdfPermissionInfo"].Visible = false;
                        break;
                        #endregion
                }
            }
            catch (ObjectDisposedException ex)
            {
                // All three catch tiers log and swallow the exception, so a failed refresh can
                // leave the bar partly updated until the next call.
                LogIfNotShuttingDown($"{nameof(UpdateStatusBar)}({_activePreviewType}) hit ObjectDisposedException (statusBar or child panel disposed).", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBar)}({_activePreviewType}) hit InvalidOperationException (handle/state invalid).", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBar)}({_activePreviewType}) unexpected exception.", ex);
            }
        }

        private void UpdateStatusBarForPreviewType()
        {
            // Guard against being called after Dispose - callers are timers that
            // can survive form shutdown and would otherwise surface
            // ObjectDisposedException to the log.
            if (IsDisposed || statusBar == null || statusBar.IsDisposed)
                return;

            try
            {
                // Enabled is left alone for Pdf so that a layout pass cannot override the
                // password-prompt state; for PDF, UpdateStatusBar decides it.
                if (_activePreviewType != PreviewType.Pdf) statusBar.Enabled = true;
                switch (_activePreviewType)
                {
                    // Every type in this group hides the whole bar, so none of its panels or zoom
                    // tools need to be configured.
                    case PreviewType.CloudAttachmentDownload:
                    case PreviewType.CloudAttachmentError:
                    case PreviewType.CloudAttachmentUpload:
                    case PreviewType.CloudAttachmentProcessed:
                    case PreviewType.Download:
                    case PreviewType.DownloadCredentialsInput:
                    case PreviewType.Error:
                    case PreviewType.FileEntryPage:
                    case PreviewType.FileNotFound:
                    case PreviewType.FileTypeNotSupported:
                    case PreviewType.ImageViewerEntryPage:
                    case PreviewType.KnowledgeItemHasNoFile:
                    case PreviewType.KnowledgeItems:
                    case PreviewType.LocationHasInvalidAddress:
                    case PreviewType.MediaPlayer:
                    case PreviewType.MediaPlayerEntryPage:
                    case PreviewType.NoPreview:
                    case PreviewType.ReferenceAffiliation:
                    case PreviewType.ReferenceContent:
                    case PreviewType.ReferenceHasNoLocations:
                    case PreviewType.ReferenceQuotations:
                    case PreviewType.ReferenceNotes:
                    case PreviewType.WindowsPreview:
                    case PreviewType.WindowsPreviewEntryPage:
                        statusBar.Visible = false;
                        break;

                    case PreviewType.Browser:
                        // The remaining types each delegate to a layout method that decides
                        // visibility per _style.
                        UpdateStatusBarForBrowser();
                        break;
                    case PreviewType.BrowserNavigating:
                        UpdateStatusBarForBrowserNavigating();
                        break;

                    case PreviewType.Epub:
                        UpdateStatusBarForEpub();
                        break;
                    case PreviewType.TextFile:
                        UpdateStatusBarForTextFile();
                        break;

                    case PreviewType.ImageViewer:
                        UpdateStatusBarForImageViewer();
                        break;
                    case PreviewType.Pdf:
                        UpdateStatusBarForPdf();
                        break;
                    case PreviewType.ReferenceCover:
                        UpdateStatusBarForReferenceCover();
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForPreviewType)}({_activePreviewType}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForPreviewType)}({_activePreviewType}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForPreviewType)}({_activePreviewType}) unexpected exception.", ex);
            }
        }

        /// <summary>
        /// Lays out the bar for a loaded web page. The PDF and Search panels are hidden, and for
        /// the preview styles the zoom bar shows only the browser zoom levels at the last browser
        /// zoom.
        /// </summary>
        private void UpdateStatusBarForBrowser()
        {
            if (IsDisposed || statusBar == null || statusBar.IsDisposed)
                return;

            try
            {
                // Paired with the EndUpdate in the outer finally, so it is ended on the early
                // break for a missing WebView2 source and on any caught exception too.
                statusBar.BeginUpdate();
                SetPdfPanelsVisible(false);
                statusBar.Panels["PdfPermissionInfo"].Visible = false;

                statusBar.Panels["Search"].Visible = false;
                // The button's image and text are cleared, but its Visible flag is not changed
                // here; only the panel is hidden.
                if (searchButton != null)
                {
                    searchButton.Image = null;
                    searchButton.Text = string.Empty;
                }

                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    case PreviewControlStyle.AiAssistantPreview:
                        // Leftover status text and progress from an earlier view are cleared
                        // before deciding whether the bar shows at all.
                        statusBar.Panels["StatusText"].Text = string.Empty;
                        HideProgressBar();

                        // Without a WebView2 core or a source there is nothing to zoom, so the bar
                        // is hidden and the zoom toolbar is left untouched.
                        if (_webView2Browser == null || _webView2Browser.CoreWebView2 == null || _webView2Browser.CoreWebView2.Source == null)
                        {
                            statusBar.Visible = false;
                            break;
                        }

                        // The previous flag value is restored in finally rather than set back to
                        // false, so a caller that had already suspended events still has them
                        // suspended afterwards.
                        var eventsWereSuspended = _eventsSuspended;
                        try
                        {
                            _eventsSuspended = true;
                            zoomToolbar.BeginUpdate();
                            // The 500 %, 1000 % and fit tools are hidden for web pages; the image
                            // viewer layout turns them back on.
                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = false;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = false;
                            // Restores the zoom last used in the browser instead of resetting it,
                            // unlike the image viewer, which always returns to FitHeight.
                            Zoom(_lastBrowserZoom);
                            ShowZoomBar();
                            statusBar.Visible = true;
                        }
                        finally
                        {
                            zoomToolbar.EndUpdate();
                            _eventsSuspended = eventsWereSuspended;
                        }
                        break;

                    // Quotation repeaters never show the bar. Styles not listed in this switch
                    // keep whatever visibility the bar already had.
                    case PreviewControlStyle.QuotationSmartRepeater:
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowser)}({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowser)}({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowser)}({_style}) unexpected exception.", ex);
            }
            finally
            {
                statusBar.EndUpdate();
            }
        }

        private void UpdateStatusBarForBrowserNavigating()
        {
            // Uses the same shutdown and usability guard as UpdateStatusBar, not the IsDisposed
            // checks used by the Browser, Epub and TextFile layouts.
            if (AppIsShuttingDown || !StatusBarUsable) return;
            try
            {
                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    case PreviewControlStyle.AiAssistantPreview:
                        try
                        {
                            statusBar.BeginUpdate();
                            // While a page is loading, the bar stays visible but all PDF and
                            // Search panels are hidden. The zoom toolbar, status text and progress
                            // bar are not touched, so any progress shown before remains.
                            statusBar.Visible = true;
                            statusBar.Panels["PdfPageDown"].Visible = false;
                            statusBar.Panels["PdfPageUp"].Visible = false;
                            statusBar.Panels["PdfPageNumber"].Visible = false;
                            statusBar.Panels["PdfPageInfo"].Visible = false;
                            statusBar.Panels["PdfPermissionInfo"].Visible = false;
                            statusBar.Panels["Search"].Visible = false;
                            statusBar.Panels["PdfLogicalPageNumber"].Visible = false;
                        }
                        finally
                        {
                            statusBar.EndUpdate();
                        }
                        break;

                    case PreviewControlStyle.QuotationSmartRepeater:
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowserNavigating)}({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowserNavigating)}({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForBrowserNavigating)}({_style}) unexpected exception.", ex);
            }
        }

        private void UpdateStatusBarForEpub()
        {
            // Guard for Dispose - same rationale as UpdateStatusBarForPreviewType.
            if (IsDisposed || statusBar == null || statusBar.IsDisposed)
                return;

            // Saved before the outer try so the finally restores it even when a caught exception
            // ends the method early.
            var eventsWereSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;
                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    case PreviewControlStyle.AiAssistantPreview:
                        try
                        {
                            statusBar.BeginUpdate();
                            SetPdfPanelsVisible(false);
                            statusBar.Panels["PdfPermissionInfo"].Visible = false;

                            // Only the main form preview offers search in e-books. The steps match
                            // ConfigureSearchForPdfMainFormPreview, and the other preview styles
                            // hide both the panel and the button.
                            if (_style == PreviewControlStyle.MainFormPreview)
                            {
                                statusBar.Panels["Search"].Visible = true;
                                searchButton.Visible = true;
                                searchButton.Image = searchButton.IsHandleCreated ? ZenlaNia.Controls.Control2.ScaleBitmap(Shell.Properties.Resources.SearchMagnifier) : Shell.Properties.Resources.SearchMagnifier;
                                searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                                searchButton.Text = ZenlaNia.Resources.Strings.PreviewControl_StatusBar_SearchTool;
                            }
                            else
                            {
                                HideSearchPanel();
                            }

                            // Same four zoom tools hidden as for the browser, but no Zoom call is
                            // made, so the current zoom level is kept.
                            zoomToolbar.BeginUpdate();
                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = false;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = false;
                            ShowZoomBar();

                            statusBar.Panels["StatusText"].Text = string.Empty;
                            HideProgressBar();
                            statusBar.Visible = true;
                        }
                        finally
                        {
                            // Updates end in reverse order of their start: zoom toolbar first,
                            // then the status bar.
                            zoomToolbar.EndUpdate();
                            statusBar.EndUpdate();
                        }
                        break;

                    case PreviewControlStyle.QuotationSmartRepeater:
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForEpub)}({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForEpub)}({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForEpub)}({_style}) unexpected exception.", ex);
            }
            finally
            {
                _eventsSuspended = eventsWereSuspended;
            }
        }

        private void UpdateStatusBarForTextFile()
        {
            // Guard for Dispose - same rationale as UpdateStatusBarForPreviewType.
            if (IsDisposed || statusBar == null || statusBar.IsDisposed)
                return;

            // Same layout as UpdateStatusBarForEpub, step for step, including the save and restore
            // of _eventsSuspended; the two methods are kept identical.
            var eventsWereSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;
                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    case PreviewControlStyle.AiAssistantPreview:
                        try
                        {
                            statusBar.BeginUpdate();
                            SetPdfPanelsVisible(false);
                            statusBar.Panels["PdfPermissionInfo"].Visible = false;

                            // Search is again offered only in MainFormPreview; other styles call
                            // HideSearchPanel.
                            if (_style == PreviewControlStyle.MainFormPreview)
                            {
                                statusBar.Panels["Search"].Visible = true;
                                searchButton.Visible = true;
                                searchButton.Image = searchButton.IsHandleCreated ? ZenlaNia.Controls.Control2.ScaleBitmap(Shell.Properties.Resources.SearchMagnifier) : Shell.Properties.Resources.SearchMagnifier;
                                searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                                searchButton.Text = ZenlaNia.Resources.Strings.PreviewControl_StatusBar_SearchTool;
                            }
                            else
                            {
                                HideSearchPanel();
                            }

                            // The extra zoom tools are hidden and the current zoom is left
                            // unchanged when a text file is shown.
                            zoomToolbar.BeginUpdate();
                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = false;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = false;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = false;
                            ShowZoomBar();

                            statusBar.Panels["StatusText"].Text = string.Empty;
                            HideProgressBar();
                            statusBar.Visible = true;
                        }
                        finally
                        {
                            zoomToolbar.EndUpdate();
                            statusBar.EndUpdate();
                        }
                        break;

                    case PreviewControlStyle.QuotationSmartRepeater:
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForTextFile)}({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForTextFile)}({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForTextFile)}({_style}) unexpected exception.", ex);
            }
            finally
            {
                _eventsSuspended = eventsWereSuspended;
            }
        }

        private void UpdateStatusBarForImageViewer()
        {
            if (AppIsShuttingDown || !StatusBarUsable) return;
            try
            {
                // All PDF and Search panels are hidden first, for every style, before the
                // style-specific zoom setup. The matching EndUpdate is in the outer finally.
                statusBar.BeginUpdate();
                statusBar.Panels["PdfPageDown"].Visible = false;
                statusBar.Panels["PdfPageUp"].Visible = false;
                statusBar.Panels["PdfPageNumber"].Visible = false;
                statusBar.Panels["PdfPageInfo"].Visible = false;
                statusBar.Panels["PdfPermissionInfo"].Visible = false;
                statusBar.Panels["Search"].Visible = false;
                statusBar.Panels["PdfLogicalPageNumber"].Visible = false;

                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                        // Each style branch keeps its own saved copy of the flag and restores it
                        // in its own finally.
                        var eventsWereSuspended = _eventsSuspended;
                        try
                        {
                            _eventsSuspended = true;
                            zoomToolbar.BeginUpdate();
                            // Images get all four extra zoom tools, 500 %, 1000 %, fit height and
                            // fit width, which the browser and text layouts hide.
                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = true;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = true;
                            // Each layout pass resets the image to fit height, so a zoom the user
                            // chose earlier is not carried over to the next image.
                            Zoom(PageZoom.FitHeight);
                            ShowZoomBar();

                            statusBar.Panels["StatusText"].Text = string.Empty;
                            statusBar.Panels["PdfPermissionInfo"].Visible = false;
                            HideProgressBar();
                            statusBar.Visible = true;
                        }
                        finally
                        {
                            zoomToolbar.EndUpdate();
                            _eventsSuspended = eventsWereSuspended;
                        }
                        break;

                    // AiAssistantPreview has no case here. For that style the panels above are
                    // hidden, but neither the zoom bar nor the bar's visibility is changed.
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                        var eventsSuspended = _eventsSuspended;
                        try
                        {
                            _eventsSuspended = true;
                            zoomToolbar.BeginUpdate();
                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = true;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = true;
                            ShowZoomBar();

                            statusBar.Panels["StatusText"].Text = string.Empty;
                            HideProgressBar();
                            // In these styles Zoom runs after ShowZoomBar and HideProgressBar,
                            // whereas the main form branch zooms before showing the bar.
                            Zoom(PageZoom.FitHeight);
                            statusBar.Visible = true;
                        }
                        finally
                        {
                            zoomToolbar.EndUpdate();
                            _eventsSuspended = eventsSuspended;
                        }
                        break;

                    case PreviewControlStyle.QuotationSmartRepeater:
                        // The image is still fitted to its height even though quotation repeaters
                        // hide the bar and its zoom controls.
                        Zoom(PageZoom.FitHeight);
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForImageViewer)}({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForImageViewer)}({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"{nameof(UpdateStatusBarForImageViewer)}({_style}) unexpected exception.", ex);
            }
            finally
            {
                // Ends the update begun at the start of the try, also after a caught exception.
                statusBar.EndUpdate();
            }
        }
        #endregion

        /// <summary>
        /// Assigns the colour only when it differs, so a frequent refresh does not repaint the control.
        /// </summary>
        private static void SetBackColorIfDifferent(System.Windows.Forms.Control control, System.Drawing.Color color)
        {
            // Color equality compares the whole System.Drawing.Color value, including whether it
            // is a named colour. A named colour and an unnamed colour with the same ARGB therefore
            // count as different, and the colour is assigned again.
            if (control.BackColor != color)
                control.BackColor = color;
        }
    }
}
