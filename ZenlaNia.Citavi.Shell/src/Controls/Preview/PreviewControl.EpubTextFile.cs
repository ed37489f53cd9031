/*
 * Part of the preview control that covers four things: the cloud-attachment upload indicator, EPUB
 * and plain-text previews in the WebView2 browser, the lazily built WPF PDF viewer, and turning a
 * PDF selection into a highlight quotation. The EPUB and text paths follow the same steps. Each
 * sets a busy flag and hides the save tool, then converts its source to a uniquely named HTML file
 * in the temp folder and makes sure the browser core exists before navigating to it. It clears the
 * busy flag in finally. CloseEpub and CloseTextFile delete the temp files whose paths those
 * methods store. The upload indicator keeps its subscribed task in _uploadTask until it is
 * switched to another resource.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Controls;
using ZenlaNia.Epub;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using ZenlaNia.Citavi.Controls.Wpf;

namespace ZenlaNia.Citavi.Shell.Controls.Preview;

public partial class PreviewControl : CitaviUserControl, IObserveChildControls
{
	/// <summary>
	/// Subscribes to, or unsubscribes from, the progress events of the upload task behind
	/// _activeLinkedResource. A task is cached in _uploadTask, and the observed flag is reset on
	/// every call, so it is true only after a successful subscription in this call. Any call that
	/// does not subscribe (start false, or the resource no longer Attaching) detaches the handler
	/// and drops the cached task.
	/// </summary>
	private void ObserveCloudAttachmentUploadBackgroundTask(bool start)
	{
		_cloudAttachmendUploadTaskObserved = false;

		// Reuses the task already being watched; otherwise asks the active resource, which yields
		// null when there is no resource or no attaching task.
		if (_uploadTask is null)
			_uploadTask = _activeLinkedResource?.GetAttachingTask();

		if (_uploadTask is null)
			return;

		if (start && _activeLinkedResource.LinkedResourceStatus == LinkedResourceStatus.Attaching && !_cloudAttachmendUploadTaskObserved)
		{
			_uploadTask.Progress.ProgressChanged += CloudAttachmentUploadProgressChanged;
			_cloudAttachmendUploadTaskObserved = true;
			// A pending task has not started uploading yet, so the label says it is waiting rather
			// than attaching.
			_isTaskPending = _uploadTask.Status == BackgroundTaskStatus.Pending;
			if (_isTaskPending)
			{
				cloudUploadInfoEditor.Text = Resources.Strings.LinkedResource_Waiting;
			}
			else
			{
				cloudUploadInfoEditor.Text = Resources.Strings.LinkedResourceAttachmentAttaching;
			}
		}
		else
		{
			// This also runs when start is true but the resource has left the Attaching state, so
			// a finished upload is released here.
			_uploadTask.Progress.ProgressChanged -= CloudAttachmentUploadProgressChanged;
			_uploadTask = null;
		}
	}

	/// <summary>
	/// Tell the <see cref="PreviewControl"/> to indicate the upload progress of a <see cref="LinkedResource"/>.
	/// </summary>
	public void ShowCloudAttachmentUpload(LinkedResource linkedResource)
	{
		// Detaches from the previously watched upload before switching, so progress from the old
		// task cannot move the bar for the new resource.
		if (_uploadTask is not null)
		{
			ObserveCloudAttachmentUploadBackgroundTask(false);

		}

		// On null the old subscription is already gone, but _activeLinkedResource still refers to
		// the previous resource.
		if (linkedResource is null)
		{
			return;
		}

		_activeLinkedResource = linkedResource;

		ObserveCloudAttachmentUploadBackgroundTask(true);

		// The upload controls are shown only if a subscription was made, which requires the
		// resource to be Attaching.
		if (_cloudAttachmendUploadTaskObserved)
		{
			LocalizeCloudAttachmendUploadControls();
			ToggleCloudAttachmendUploadControlsVisibility(true);
			// Must come after the visibility toggle, which resets the bar to 0; this seeds it with
			// the last reported progress instead of starting from zero.
			cloudUploadProgressBar.Value = _activeLinkedResource.LastProgress;
			ActivePreviewType = PreviewType.CloudAttachmentUpload;
		}

	}

	#region Methods

	/// <summary>
	/// Does nothing unless a document is open, so the temp file is deleted and the browser reset
	/// only when an EPUB was actually loaded.
	/// </summary>
	private void CloseEpub()
	{
		if (_epubDocument is null)
		{
			return;
		}

		_epubDocument.Close();

		_epubDocument = null;

		// Clears the reentrancy guard so a later ShowEpub call is not rejected.
		_isShowingEpub = false;

		ClearBrowserTreeViewNodes();

		// Deletion failures, such as the browser still holding the file, are swallowed; the path
		// is forgotten either way.
		if (!string.IsNullOrEmpty(_epubTempPath) && File.Exists(_epubTempPath))
		{
			try
			{
				File.Delete(_epubTempPath);
			}
			catch { }
		}

		_epubTempPath = null;

		// Blanking the page stops the browser from showing the closed book's content; any failure
		// is only reported to telemetry.
		if (_webView2Browser is not null && _webView2Browser.CoreWebView2 is not null)
		{
			try
			{
				_webView2Browser.Stop();
				_webView2Browser.CoreWebView2.Navigate("about:blank");
			}
			catch (Exception unhandledException)
			{
				Telemetry.TrackException(unhandledException);
			}
		}
	}

	/// <summary>
	/// Jumps to a bookmark's position when the user selects it in the tree. Only nodes built by
	/// BuildEpubBookmarks carry a NavPoint tag. The scroll happens only if _jumpedElements holds an
	/// HTML element for that NavPoint; otherwise the selection has no effect.
	/// </summary>
	private void browserBookmarksTreeView_AfterSelect(object sender, SelectEventArgs e)
	{
		var treeNode = e.NewSelections.Cast<UltraTreeNode>().FirstOrDefault(element => element is not null);

		if (treeNode is null)
		{
			return;
		}

		if (treeNode.Tag is not NavPoint navPoint)
		{
			return;
		}

		if (_jumpedElements.TryGetValue(navPoint, out var htmlElement))
		{
			htmlElement.ScrollIntoView(true);
		}
	}

	/// <summary>
	/// Mirrors the EPUB navigation hierarchy depth-first into tree nodes, recursing into children.
	/// Each node keeps its NavPoint in Tag for the selection handler. Example: a chapter with two
	/// sections becomes one node with two child nodes.
	/// </summary>
	private void BuildEpubBookmarks(IEnumerable<NavPoint> navPoints, TreeNodesCollection nodes)
	{
		foreach (var navPoint in navPoints)
		{
			var node = new UltraTreeNode
			{
				Text = navPoint.Title,
				Tag = navPoint
			};

			nodes.Add(node);

			if (navPoint.Children.Any())
			{
				BuildEpubBookmarks(navPoint.Children, node.Nodes);
			}
		}
	}

	/// <summary>
	/// Passes the document's table of contents, as RTF, to the shell's table-of-contents form for
	/// the active reference. It returns silently when no EPUB is open, the RTF is empty, or the
	/// control is not hosted in a ProjectShellForm.
	/// </summary>
	private void epubTocButton_Click(object sender, EventArgs e)
	{
		if (_epubDocument is null)
		{
			return;
		}

		var rft = _epubDocument.GetTableOfContentAsRtf();

		if (string.IsNullOrEmpty(rft))
			return;

		var projectShellForm = TopLevelControl as ProjectShellForm;

		if (projectShellForm is null)
		{
			return;
		}

		projectShellForm.ProjectShell.ShowTableOfContentsForm(_activeReference, rft);
	}
	/// <summary>
	/// async void, so exceptions must be caught here. The guard blocks a second call while an
	/// earlier one is still awaiting. It is cleared in finally, so it does not stay set after a
	/// failure.
	/// </summary>
	private async void ShowEpub()
	{
		if (_isShowingEpub)
		{
			return;
		}

		_isShowingEpub = true;

		// The save tool stays hidden while loading and is shown again further down only under the
		// permission and style conditions.
		toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Caption = ControlTexts.PreviewControl_saveLocalCopy;
		toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

		ActivePreviewType = PreviewType.Epub;
		PrepareBrowser();

		toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
		toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
		toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;

		// Drops element positions from the previous book so bookmark selection cannot scroll to
		// stale elements.
		_jumpedElements.Clear();

		try
		{
			_epubDocument = await ZenlaNia.Epub.Document.OpenAsync(_activeUri.GetLocalPathSafe());

			var html = _epubDocument.Save(SaveFormat.Html);

			// The "N" format gives 32 hex digits without hyphens, so concurrent previews never
			// share a temp file name.
			var tempFilePath = Path.Combine(Path.GetTempPath(), $"citavi_epub_preview_{Guid.NewGuid():N}.html");

			File.WriteAllText(tempFilePath, html);

			// Stored so CloseEpub can delete the file later.
			_epubTempPath = tempFilePath;

			ClearBrowserTreeViewNodes();

			try
			{
				// Painting and tree events stay suspended while nodes are added, so building the
				// tree does not fire AfterSelect; finally turns both back on even if building
				// throws.
				browserBookmarksTreeView.BeginUpdate();
				browserBookmarksTreeView.EventManager.AllEventsEnabled = false;

				BuildEpubBookmarks(_epubDocument.NavPoints, browserBookmarksTreeView.Nodes);

				epubTocButton.Enabled = _epubDocument.NavPoints.Any();
			}
			finally
			{
				browserBookmarksTreeView.EventManager.AllEventsEnabled = true;
				browserBookmarksTreeView.EndUpdate();
			}

			toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = HasWritePermissions && _style == PreviewControlStyle.MainFormPreview && PreviewFileCache.IsCacheFile(_activeUri);

			// CoreWebView2 is null until the browser has been initialised with the shared
			// environment, and Navigate cannot be called before that.
			if (_webView2Browser.CoreWebView2 is null)
			{
				await _webView2Browser.EnsureCoreWebView2Async(webView2Environment);
			}

			var tempFileUri = new Uri(tempFilePath);

			_webView2Browser.CoreWebView2.Navigate(tempFileUri.AbsoluteUri);
			_webView2Browser.Focus();

			ActivePreviewType = PreviewType.Epub;
			UpdateToolbarForPreviewType();
			UpdateStatusBarForPreviewType();

			// Combined with the earlier assignment, this shows the save tool for both cached and
			// uncached files, whenever the user has write permissions and this is the main-form
			// preview.
			if (!PreviewFileCache.IsCacheFile(_activeUri))
			{
				if (HasWritePermissions && _style == PreviewControlStyle.MainFormPreview)
				{
					toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = true;
				}
			}
		}
		catch (InvalidEpubException invalidException)
		{
			Telemetry.TrackException(invalidException, severityLevel: SeverityLevel.Warning, properties: ("InvalidEpubFile", _activeUri.GetLocalPathSafe()));
			ShowError(Resources.Strings.PreviewControl_EpubViewer_InvalidEpubException);
		}
		catch (DRMViolationException drmViolationException)
		{
			Telemetry.TrackException(drmViolationException, severityLevel: SeverityLevel.Warning, properties: ("DrmSecuredEpubFile", _activeUri.GetLocalPathSafe()));
			ShowError(Resources.Strings.PreviewControl_EpubViewer_DRMViolationException);
		}
		catch (Exception unhandledException)
		{
			Telemetry.TrackException(unhandledException, severityLevel: SeverityLevel.Warning, properties: ("File", _activeUri.GetLocalPathSafe()));
			ShowError(unhandledException);
		}
		finally
		{
			_isShowingEpub = false;
		}
	}


	/// <summary>
	/// Resets the bar to 0 whenever visibility changes, so callers must set the real value
	/// afterwards.
	/// </summary>
	private void ToggleCloudAttachmendUploadControlsVisibility(bool visible)
	{
		cloudUploadProgressBar.Value = 0;
		cloudUploadProgressBar.Visible = visible;
		cloudUploadInfoEditor.Visible = visible;
		cloudAttachmentUploadPictureBox.Visible = visible;
	}
	/// <summary>
	/// Uses the same suspension pattern as loading, so removing the selected node does not raise
	/// selection events.
	/// </summary>
	private void ClearBrowserTreeViewNodes()
	{
		try
		{
			browserBookmarksTreeView.BeginUpdate();
			browserBookmarksTreeView.EventManager.AllEventsEnabled = false;
			browserBookmarksTreeView.Nodes.Clear();
		}
		finally
		{
			browserBookmarksTreeView.EventManager.AllEventsEnabled = true;
			browserBookmarksTreeView.EndUpdate();
		}
	}

	#endregion Methods

	/// <summary>
	/// Returns a new client that sends a browser-style User-Agent and accepts any content type with
	/// each request.
	/// </summary>
	private static HttpClient CreateTextFileHttpClient()
	{
		var httpClient = new HttpClient();
		httpClient.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:87.0) Gecko/20100101 Firefox/87.0");
		httpClient.DefaultRequestHeaders.Accept.ParseAdd("*/*");
		return httpClient;
	}

	/// <summary>
	/// Closes a opened text file if there is any.
	/// </summary>
	private void CloseTextFile()
	{
		// Clean up temp file if it exists
		if (!string.IsNullOrEmpty(_textFileTempPath) && File.Exists(_textFileTempPath))
		{
			try
			{
				// Only the generated HTML is deleted; the file behind _textFilePath, which may be
				// a preview cache file, is left in place and only forgotten.
				File.Delete(_textFileTempPath);
			}
			catch
			{
				// Ignore cleanup errors
			}
		}

		_textFilePath = null;
		_textFileTempPath = null;
	}
	#region Methods



	/// <summary>
	/// Shows a text file as HTML. Remote URIs go through the preview cache: a cache hit switches
	/// ActiveUri to the cached copy. A miss downloads the bytes into a new GUID-named .txt file in
	/// the cache folder, registers it for the source URI, and switches ActiveUri to it. Local files
	/// are read in place.
	/// </summary>
	private async void ShowTextFile()
	{
		if (_isShowingTextFile)
		{
			return;
		}

		_isShowingTextFile = true;

		toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Caption = ControlTexts.PreviewControl_saveLocalCopy;
		toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

		ActivePreviewType = PreviewType.TextFile;
		PrepareBrowser();

		toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
		toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
		toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;

		try
		{
			string filePath;

			if (!_activeUri.IsFile)
			{
				// URL-based text file - use cache system
				var cachedFile = PreviewFileCache.FindCacheFileForSource(_activeUri);
				if (cachedFile is not null)
				{
					// Use cached file
					ActiveUri = cachedFile;
					filePath = cachedFile.GetLocalPathSafe();
				}
				else
				{
					// Create cache file by downloading from remote using shared HttpClient
					Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.PreviewCache);
					var cacheFolder = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.PreviewCache);
					var cacheFileName = $"{Guid.NewGuid():N}.txt";
					var cacheFilePath = Path.Combine(cacheFolder, cacheFileName);

					// EnsureSuccessStatusCode throws on a non-success status; the general catch
					// below reports it.
					using (var response = await _textFileHttpClient.GetAsync(_activeUri))
					{
						response.EnsureSuccessStatusCode();
						var downloadedBytes = await response.Content.ReadAsByteArrayAsync();
						File.WriteAllBytes(cacheFilePath, downloadedBytes);
					}

					// Store in cache without CitaviLink flag and don't remove the fallback file
					var cacheUri = new Uri(cacheFilePath);
					PreviewFileCache.Put(_activeUri, cacheUri);
					ActiveUri = cacheUri;
					filePath = cacheFilePath;
				}
			}
			else
			{
				// Local file - use directly
				filePath = _activeUri.GetLocalPathSafe();
			}

			// Store the original file path for cleanup
			_textFilePath = filePath;

			// Read the entire file content at once
			string content;
			try
			{
				// Try to detect encoding and read the file
				var fileBytes = File.ReadAllBytes(filePath);

				// Try to detect encoding from BOM
				var encoding = System.Text.Encoding.UTF8; // Default
				if (fileBytes.Length >= 3 &&
					fileBytes[0] == 0xEF && fileBytes[1] == 0xBB && fileBytes[2] == 0xBF)
				{
					encoding = System.Text.Encoding.UTF8;
				}
				else if (fileBytes.Length >= 2 && fileBytes[0] == 0xFF && fileBytes[1] == 0xFE)
				{
					encoding = System.Text.Encoding.Unicode; // UTF-16 LE
				}
				else if (fileBytes.Length >= 2 && fileBytes[0] == 0xFE && fileBytes[1] == 0xFF)
				{
					encoding = System.Text.Encoding.BigEndianUnicode; // UTF-16 BE
				}

				content = encoding.GetString(fileBytes);
			}
			catch
			{
				// Fallback to default text reading
				content = File.ReadAllText(filePath, System.Text.Encoding.Default);
			}

			// Create HTML content with the full text
			var encodedContent = System.Web.HttpUtility.HtmlEncode(content);

			var html =
				"<!DOCTYPE html>\r\n" +
				"<html>\r\n" +
				"<head>\r\n" +
				"    <meta charset=\"utf-8\">\r\n" +
				"    <meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\r\n" +
				"    <style>\r\n" +
				"        body {\r\n" +
				"            font-family: 'Consolas', 'Courier New', monospace;\r\n" +
				"            font-size: 13px;\r\n" +
				"            line-height: 1.5;\r\n" +
				"            margin: 20px;\r\n" +
				"            white-space: pre-wrap;\r\n" +
				"            word-wrap: break-word;\r\n" +
				"            background-color: #ffffff;\r\n" +
				"            color: #000000;\r\n" +
				"        }\r\n" +
				"    </style>\r\n" +
				"</head>\r\n" +
				"<body>" + encodedContent + "</body>\r\n" +
				"</html>";

			// Create temp file for display
			var tempFilePath = Path.Combine(Path.GetTempPath(), $"citavi_text_preview_{Guid.NewGuid():N}.html");
			// Written as UTF-8 to match the meta charset declared in the page.
			File.WriteAllText(tempFilePath, html, System.Text.Encoding.UTF8);
			_textFileTempPath = tempFilePath;

			if (_webView2Browser.CoreWebView2 is null)
			{
				await _webView2Browser.EnsureCoreWebView2Async(webView2Environment);
			}

			var tempFileUri = new Uri(tempFilePath);
			_webView2Browser.CoreWebView2.Navigate(tempFileUri.AbsoluteUri);
			_webView2Browser.Focus();

			UpdateToolbarForPreviewType();

			// Make Save PDF button visible for cached files only in MainFormPreview style
			toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = HasWritePermissions && _style == PreviewControlStyle.MainFormPreview
				&& PreviewFileCache.IsCacheFile(_activeUri);

		}
		catch (UnauthorizedAccessException accessException)
		{
			Telemetry.TrackException(accessException, severityLevel: SeverityLevel.Warning, properties: ("UnauthorizedTextFile", _activeUri.GetLocalPathSafe()));
			ShowError(accessException);
		}
		catch (IOException ioException)
		{
			Telemetry.TrackException(ioException, severityLevel: SeverityLevel.Warning, properties: ("TextFileIOError", _activeUri.GetLocalPathSafe()));
			ShowError(ioException);
		}
		catch (Exception unhandledException)
		{
			Telemetry.TrackException(unhandledException, severityLevel: SeverityLevel.Warning, properties: ("TextFile", _activeUri.GetLocalPathSafe()));
			ShowError(unhandledException);
		}
		finally
		{
			_isShowingTextFile = false;
		}
	}
	#endregion Methods

	/// <summary>
	/// Reports whether the viewer exists without creating it, unlike the PdfViewControl property.
	/// </summary>
	public bool IsPdfWpfViewerInitialized => _pdfViewControl is not null;

	/// <summary>
	/// Lazily creates the WPF PDF viewer on first access, and returns null at design time. Event
	/// handlers are attached only in the creation branch, so each one is subscribed once per
	/// viewer.
	/// </summary>
	internal PdfViewControl? PdfViewControl
	{
		get
		{
			if (Environment.DesignTime)
			{
				return null;
			}

			if (_pdfViewControl is null)
			{
				switch (_style)
				{
					case PreviewControlStyle.MainFormPreview:
						// The main preview takes its sidebar, bitmap scaling and annotation
						// drawing settings from the user settings. It matches the main form's
						// color scheme and starts with the text selection tool.
						_pdfViewControl = new PdfViewControl(true)
						{
							IsSidebarVisible = Program.Settings.Preview.IsSidebarVisible,
							IsBitmapScalingActive = Program.Settings.Preview.IsBitmapScalingActive,
							DrawAnnotations = Program.Settings.Preview.DrawAnnotations
						};
						_pdfViewControl.ChangeColorScheme(
							Program.ActiveProjectShell.PrimaryMainForm.ColorScheme);
						_pdfViewControl.ActivateTool(ToolType.Text, ToolSettings.Selection);
						break;
					case PreviewControlStyle.PdfOutlines:
					case PreviewControlStyle.BookmarksPreview:
					case PreviewControlStyle.TableOfContentsForm:
					default:

						// Every other style gets a read-only style viewer: no sidebar, no context
						// menu, and the pan-and-zoom tool.
						_pdfViewControl = new PdfViewControl(false)
						{
							IsBitmapScalingActive = Program.Settings.Preview.IsBitmapScalingActive,
							IsSidebarVisible = false,
							SupressContextMenu = true
						};
						_pdfViewControl.ActivateTool(ToolType.PanAndZoom);
						break;
				}

				_pdfViewControl.AnnotationFilter = AnnotationFilter;
				pdfWpfElementHost.Child = _pdfViewControl;

				_pdfViewControl.AnnotationEdited += PdfWpfViewer_AnnotationEdited;
				_pdfViewControl.AnnotationDisplaying += PdfWpfViewer_AnnotationDisplaying;
				_pdfViewControl.AnnotationHighlighted += PdfWpfViewer_AnnotationHighlighted;
				_pdfViewControl.DocumentClosing += PdfWpfViewer_DocumentClosing;
				_pdfViewControl.IsBitmapScalingActiveChanged += PdfWpfViewer_IsBitmapScalingActiveChanged;
				_pdfViewControl.ViewerSizeChanged += PdfWpfViewer_ViewerSizeChanged;
				_pdfViewControl.ToolChanged += PdfWpfViewer_ToolChanged;
				_pdfViewControl.ZoomChanged += PdfWpfViewer_ZoomChanged;
				_pdfViewControl.AnnotationDeleting += PdfWpfViewer_AnnotationDeleting;
				_pdfViewControl.AnnotationCreating += PdfWpfViewer_AnnotationCreating;
				_pdfViewControl.Focusing += PdfWpfViewer_Focusing;
				_pdfViewControl.ExceptionThrow += PdfWpfViewer_ExceptionThrow;
				_pdfViewControl.SelectionChanged += PdfWpfViewer_SelectionChanged;
				_pdfViewControl.DocumentChanged += PdfWpfViewer_DocumentChanged;
				_pdfViewControl.PageNumberChanged += PdfWpfViewer_PageNumberChanged;
				_pdfViewControl.IsSidebarVisibleChanged += PdfWpfViewer_IsSidebarVisibleChanged;
				_pdfViewControl.PasswordValidatedSuccessfully += PdfWpfViewer_PasswordValidatedSuccessfully;
				_pdfViewControl.SearchExecuted += PdfWpfViewer_SearchExecuted;
			}

			return _pdfViewControl;
		}
	}

	#region Annotations

	/// <summary>
	/// Gets the current selection from the viewer and forwards it with hit testing off; nothing
	/// happens without a viewer or a selection.
	/// </summary>
	private void CreateColoredHighlight(QuotationType quotationType, short relevance = 0)
	{
		if (_pdfViewControl is null)
			return;

		var contentInfo = _pdfViewControl.GetSelectedContentFromType(_pdfViewControl.GetSelectedContentType());

		if (contentInfo is null)
			return;

		CreateColoredHighlight(contentInfo, relevance);
	}


	/// <summary>
	/// Turns a PDF selection into a Highlight quotation on the viewer's reference. It then links
	/// that quotation to the selection's annotation and navigates to the link. Two optional prompts
	/// can stop it: one for annotations on remote PDFs, and one for highlights inside existing
	/// highlights.
	/// </summary>
	private void CreateColoredHighlight(ZenlaNia.Citavi.Controls.Wpf.Content contentInfo, short relevance, bool isHitTestEnabled = false)
	{
		if (_pdfViewControl is null || contentInfo is null)
			return;

		if (!Program.Settings.Warnings.AllowAnnotationsOnRemotePdfs && _pdfViewControl.Location.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
		{
			var result = ShowMessageBox(
				Resources.Strings.AnnotationOnRemotePdfWarning,
				customButtonCaptionArray: [
					Resources.Strings.AnnotationOnRemotePdfWarning_SaveLocalCopy,
					Resources.Strings.AnnotationOnRemotePdfWarning_Continue],
				@checked: out var @checked
				);

			// -1 cancels. 0 matches the first button and saves a local copy instead of annotating.
			// Any other result continues and stores the "don't ask again" checkbox.
			switch (result)
			{
				case -1:
					return;
				case 0:
					{
						SaveLocalCopy(null);
						return;
					}
				default:
					Program.Settings.Warnings.AllowAnnotationsOnRemotePdfs = @checked;
					break;
			}
		}

		if (isHitTestEnabled && !Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights)
		{
			var highlightUnderCursor = FindAnnotationViaHitTest(QuotationType.Highlight, relevance, contentInfo.Annotation);

			// Only reached with hit testing enabled. If existing highlights lie under the
			// selection, the user can select the first of them (0) or still create a new one (1).
			if (highlightUnderCursor.Any())
			{
				var result = ShowMessageBox(
					Resources.Strings.UserFeedbackByCreatingHighlightInHighlight,
					customButtonCaptionArray: [
						Resources.Strings.UserFeedbackByCreatingHighlightInHighlight_Select,
						Resources.Strings.UserFeedbackByCreatingHighlightInHighlight_Create],
					@checked: out var @checked);

				switch (result)
				{
					case -1:
						return;
					case 0:
						Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights = @checked;
						_pdfViewControl.GoToAnnotation(highlightUnderCursor.First(), null);
						return;
					case 1:
						Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights = @checked;
						break;
				}
			}
		}

		// Called before the new quotation is built.
		RemoveAndRelinkPdfSources(contentInfo);

		// The item is always a Highlight, whatever quotation type the calling overload received;
		// only the relevance is carried over.
		var direct = new KnowledgeItem(_pdfViewControl.Location.Reference, QuotationType.Highlight)
		{
			Relevance = relevance
		};

		DefinePageRange(direct, contentInfo);

		_pdfViewControl.Location.Reference.Quotations.Add(direct);

		// The "PdfKnowledgeItem" link ties the quotation to the PDF annotation. Adding it to the
		// project's links is what lets GoToLink locate the new highlight.
		var link = new EntityLink(_pdfViewControl.Location.Project)
		{
			Source = direct,
			Target = contentInfo.Annotation,
			Indication = "PdfKnowledgeItem"
		};
		_pdfViewControl.Location.Project.EntityLinks.Add(link);
		_pdfViewControl.GoToLink(link);
	}

	#endregion


}
