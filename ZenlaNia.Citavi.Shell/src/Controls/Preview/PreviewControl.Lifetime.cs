/*
 * Sets up, switches and tears down a preview control that hosts several viewers (browser, PDF,
 * image viewer, media player, Windows preview, editors and repeaters) on one tab control. OnLoad
 * hides editing affordances when the project isn't writable, scales the status bar and, in
 * main-form style, assigns single-key toolbar shortcuts. The ActivePreviewType setter is the
 * central switch: it maps sub-states onto the tab that hosts them, raises the change event,
 * refreshes toolbar and status bar, selects the tab and then frees the viewers whose tab is no
 * longer shown. Keyword and knowledge-item actions read the current selection from whichever
 * viewer is active. Dispose detaches observers according to the type that is active at that
 * moment, so _activePreviewType, _pdfViewControl and _style are the state most members share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Web.WebView2.Core;
using GdPicture;
using IdentityModel.Client;
using Infragistics.Win.UltraWinStatusBar;
using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Epub;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using Control = System.Windows.Forms.Control;
using DataTable = System.Data.DataTable;
using Location = ZenlaNia.Citavi.Location;
using Process = System.Diagnostics.Process;
using Shortcut = System.Windows.Forms.Shortcut;
using Button = System.Windows.Forms.Button;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	/// <summary>
	/// Provides a preview of different preview types and their content.
	/// </summary>
	public partial class PreviewControl : CitaviUserControl, IObserveChildControls
	{
		#region Fields

		Dictionary<NavPoint, HtmlElement> _jumpedElements = new Dictionary<NavPoint, HtmlElement>();
		private bool _isShowingEpub = false;
		private bool _isShowingTextFile = false;
		private string _currentSearchTerm = string.Empty;
		private int _currentSearchResultIndex = 0;
		private int _totalSearchResults = 0;
        /// <summary>
        /// Routes every access through the __currentZoom field declared below, which starts at 100.
        /// </summary>
        private int _currentZoom { get => __currentZoom; set => __currentZoom = value; }
        private Location _activeLocation { get => __activeLocation; set => __activeLocation = value; }
		private KnowledgeItem _activeKnowledgeItem { get => __activeKnowledgeItem; set => __activeKnowledgeItem = value; }
        private int _lastBrowserZoom = WebView2Ex.DefaultBrowserZoom;
        private CoreWebView2Environment webView2Environment = null;
		private PreviewType _activePreviewType = PreviewType.Unknown;
        /// <summary>
        /// The setter raises OnActiveReferenceChanged on every assignment, including when the same
        /// reference is assigned again, because it makes no equality check.
        /// </summary>
        private Reference _activeReference { get => __activeReference; set { __activeReference = value; OnActiveReferenceChanged(EventArgs.Empty); } }
        private bool _isPageLoaded = false;
        /// <summary>
        /// Read in Dispose: while this is false, Dispose calls Wait before detaching the browser.
        /// </summary>
        private bool _WebReady = false;
		/// <summary>
		/// Only in MainFormPreview style does OnLoad assign the single-key shortcuts and the Pdf
		/// branch of ActivePreviewType apply the sidebar and bitmap-scaling settings.
		/// </summary>
		private PreviewControlStyle _style = PreviewControlStyle.MainFormPreview;
		private IContainer components = null;
        private int __currentZoom = 100;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewControl"/> class.
        /// </summary>
        public PreviewControl()
		{
			//selectable allows the control to be refreshed during drag and drop of references in the list view
			SetStyle(ControlStyles.Selectable, true);
			InitializeComponent();
		}
		#endregion

		#region Methods

		/// <inheritdoc />
		protected override void OnLoad(EventArgs e)
		{
			// Fix a visual studio 2019 designer issue.
			if (Environment.DesignTime) return;

			// Write access requires a resolved ReadWrite permission; with no project, as in the
			// startup view, the chain yields null and this is false, so the add-location and
			// skip-entry-page affordances are hidden.
			bool canEditReference = HasWritePermissions;
			if (!canEditReference)
			{
				referenceHasNoLocationsRemoteUriAddPictureBox.Visible = false;
				referenceHasNoLocationsLocalFileAddPictureBox.Visible = false;
				newLocationFileUriLabel.Visible = false;
				newLocationRemoteUriLabel.Visible = false;
				fileEntryPageSkipEntryPageLabel.Visible = false;
				imageViewerSkipEntryPageLabel.Visible = false;
				mediaPlayerSkipEntryPageLabel.Visible = false;
				windowsPreviewSkipEntryPageLabel.Visible = false;
			}

			cancelDownloadButton.Image = Properties.Resources.StopLoading;
			pdfPageNumberEditor.SelectionAlignment = HorizontalAlignment.Center;

			// Panels whose widths are -1 are skipped, so that value is kept as it is instead of
			// being scaled into a real width.
			statusBar.ScaledImageSize = Control2.GetSize(16, false);
			statusBar.ScaleImages = ScaleImage.Always;
			foreach (UltraStatusPanel panel in statusBar.Panels)
			{
				if (panel.MinWidth != -1)
					panel.MinWidth = Control2.ScaleX(panel.MinWidth);
				if (panel.Width != -1)
					panel.Width = Control2.ScaleX(panel.Width);
			}

			try
			{
				// BeginUpdate and EndUpdate sit in try/finally so the toolbars manager always
				// leaves update mode, even if a tool key lookup below throws.
				this.toolbarsManager.BeginUpdate();
				if (this._style == PreviewControlStyle.MainFormPreview)
				{
					((LabelTool)this.toolbarsManager.Tools["SpringLabel"]).SharedProps.Caption = string.Empty;
					this.toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Shortcut = (Shortcut)Keys.D;
					this.toolbarsManager.Tools["NewKeyword"].SharedProps.Shortcut = (Shortcut)Keys.W;
					this.toolbarsManager.Tools["NewReferenceTask"].SharedProps.Shortcut = (Shortcut)Keys.T;
					this.toolbarsManager.Tools["Open"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.O);
					this.toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Shortcut = (Shortcut)Keys.Y;
					this.toolbarsManager.Tools["TextMarkerRed"].SharedProps.Shortcut = (Shortcut)Keys.Q;
                    this.toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Shortcut = (Shortcut)Keys.E;
					this.toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Shortcut = (Shortcut)Keys.R;
					this.toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Shortcut = Shortcut.ShiftF11;
					this.toolbarsManager.Tools["Screenshot"].SharedProps.Shortcut = (Shortcut)Keys.G;
					this.toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Shortcut = (Shortcut)Keys.S;
                    this.toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.S);
                    this.toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Shortcut = (Shortcut)Keys.F;
					this.toolbarsManager.Tools["NewQuotationComment"].SharedProps.Shortcut = (Shortcut)Keys.C;
					this.toolbarsManager.Tools["QuoteAbstract"].SharedProps.Shortcut = (Shortcut)Keys.A;
					this.toolbarsManager.Tools["ShowHideSearchBar"].SharedProps.Shortcut = Shortcut.CtrlF3;
					this.toolbarsManager.Tools["SetFocusToSearchInputBox"].SharedProps.Shortcut = Shortcut.CtrlShiftF3;
				}
			}
			finally
			{
				this.toolbarsManager.EndUpdate();
			}
			// The base call comes last, so Load handlers already see the adjusted toolbars and the
			// hidden labels.
			base.OnLoad(e);
		}

		/// <inheritdoc />
		protected override void OnProjectDisposing(EventArgs e)
		{
			// The document is closed while the project is disposing only when a PDF viewer exists,
			// the PDF preview is active and automatic annotation export is switched on.
			if (_pdfViewControl != null 
				&& ActivePreviewType == PreviewType.Pdf
				&& Project.ProjectSettings.AutoExportPdfAnnotations)
			{
				_pdfViewControl.CloseDocument();
			}
			base.OnProjectDisposing(e);
		}

		/// <summary>
		/// Preview types without a case leave text empty and the method returns without doing
		/// anything.
		/// </summary>
		private void CreateKeywordsFromCurrentSelection()
		{
			var text = string.Empty;
			switch (ActivePreviewType)
			{
				case PreviewType.Browser:
				case PreviewType.Epub:
				case PreviewType.TextFile:
					text = GetBrowserSelection();
					break;
				case PreviewType.Pdf:
					// The selection is cleared after it has been read, whether or not any text
					// content came back.
					if (_pdfViewControl == null) return;
					var content = _pdfViewControl.GetSelectedContentFromType(Citavi.Controls.Wpf.ContentType.Text, -1, false, false);
					if (content != null)
					{
						text = ((Citavi.Controls.Wpf.TextContent)content).Rtf;
					}
					_pdfViewControl.ClearSelection();
					break;
				case PreviewType.WindowsPreview:
					text = CopyFromWindowsPreview(out var _);
					break;
			}

			if (string.IsNullOrEmpty(text)) return;

			// CheckRtf takes the text by ref; only when it reports RTF is the text stripped and
			// turned into plain text, otherwise it is passed on unchanged.
			if (RtfUtility.CheckRtf(ref text))
			{
				text = RtfUtility.StripRtf(text);
				text = RtfUtility.RtfToPlainText(text);
			}

			// The main form only switches to the reference editor's Context tab after keywords
			// were added and when the control sits inside a ProjectShellForm.
			if (!AddReferenceKeywords(text)) return;
			if (TopLevelControl is not ProjectShellForm projectShellForm) return;
			var mainForm = projectShellForm.ProjectShell.PrimaryMainForm;
			mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
			mainForm.ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Context;
		}

		/// <summary>
		/// Splits on semicolon, comma and space, trims and cleans each piece and drops empty ones:
		/// "war; peace, europe" gives three keywords, and so does "history of war". A single
		/// keyword is added directly; more than one opens the split dialog with the original text,
		/// and its answer replaces the list, while a null or empty answer returns false. With no
		/// keywords left nothing is added, yet the method returns true.
		/// </summary>
		private bool AddReferenceKeywords(string plainText)
		{
			var keywords = plainText.Split(new[] { ';', ',', ' ' })
				.Select(item => new { keyword = System.StringUtility.Clean(item.Trim()) })
				.Where(a => !string.IsNullOrEmpty(a.keyword))
				.Select(a => a.keyword).ToList();

			if (keywords.Count > 1)
			{
				if (TopLevelControl is not ProjectShellForm projectShellForm) return false;
				var result = projectShellForm.ProjectShell.ShowSplitKeywordsDialog(projectShellForm, plainText);
				if (result == null || !result.Any()) return false;
				keywords = result.ToList();
				if (keywords == null) return false;
			}

			// Requires a non-null ActiveReference; each keyword goes through the reference's
			// Keywords collection one at a time.
			keywords.ForEach(keyword => ActiveReference.Keywords.Add(keyword));
			return true;
		}

        /// <summary>
        /// Applies the color scheme to the browser.
        /// </summary>
        /// <param name="colorScheme">The color scheme.</param>
        public void ChangeColorScheme(ColorScheme colorScheme)
		{
			// Preview Tools
			statusBar.Appearance.BackColor = KnownColors.Gray;
			// The neutral appearance is applied first, so the pressed colors set next are layered
			// on top of it rather than reset by it.
			toolbarsManager.ApplyNeutralAppearance();
			toolbarsManager.ToolbarSettings.PressedAppearance.BackColor = colorScheme.Middle;

			var middle = colorScheme.Middle;
			// Using Middle for both gradient ends gives a flat pressed fill even though the
			// gradient style is vertical.
			toolbarsManager.ToolbarSettings.PressedAppearance.BackColor2 = middle;
			toolbarsManager.ToolbarSettings.PressedAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

			// Update color schemes in custom controls
			_referenceContentSmartRepeater?.ChangeColorScheme(colorScheme);
			_knowledgeItemsSmartRepeater?.ChangeColorScheme(colorScheme);
			_referenceQuotationsPreviewSmartRepeater?.ChangeColorScheme(colorScheme);

			// Zoom Toolbar
			zoomValuePanel.BackColor = KnownColors.Gray;
			zoomToolbar.ToolbarSettings.Appearance.BackColor = KnownColors.Gray;
			zoomToolbar.ToolbarSettings.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			zoomToolbar.Appearance.ForeColor = colorScheme.DarkDark;
			_zoomValuePanel_Toolbars_Dock_Area_Left.ForeColor = colorScheme.DarkDark;
			_zoomValuePanel_Toolbars_Dock_Area_Right.ForeColor = colorScheme.DarkDark;
			_zoomValuePanel_Toolbars_Dock_Area_Bottom.ForeColor = colorScheme.DarkDark;
			_zoomValuePanel_Toolbars_Dock_Area_Top.ForeColor = colorScheme.DarkDark;

			// Pdf Preview Actions
			var control = colorScheme.DarkDark;
			// Both hover and pressed backgrounds of the PDF navigation and zoom buttons use the
			// scheme's DarkDark color.
			foreach (Button button in new[] { pdfPageUpButton, pdfPageDownButton, zoomInButton, zoomOutButton, fitWidthButton, fitHeightButton })
			{
				button.FlatAppearance.MouseOverBackColor = control;
				button.FlatAppearance.MouseDownBackColor = control;
			}
			_pdfViewControl?.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Only the PDF preview has a selection to clear here; every other type ignores the call.
		/// </summary>
		internal void ClearSelection()
		{
			if (_activePreviewType == PreviewType.Pdf && _pdfViewControl != null)
			{
				_pdfViewControl.ClearSelection();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			//Browser COM are unmanaged objects. They must be removed except during dispose.
			if (disposing)
			{
                // Browser teardown runs only once CoreWebView2 exists; if the page isn't ready,
                // Wait blocks first, and the browser observer is detached before the blank
                // navigation in ClearCompleteWebView2Consumption.
                if (_webView2Browser != null && _webView2Browser.CoreWebView2 != null)
                {
                    // Browser  Referenz trennen
                    if(!_WebReady)
                    {
						Wait();
					}
                    ObserveBrowser(false);

                    ClearCompleteWebView2Consumption(true);
                }

				// The cleanup below is keyed to the type active at dispose time, so only that
				// viewer's observers are detached; the PDF viewer is the one exception.
				if (_activePreviewType == PreviewType.Epub)
				{
					//Clean up debouncer and temp Epub folder
					CloseEpub();
				}


				if (_activePreviewType == PreviewType.ImageViewer
					&& _imageViewer != null)
				{
					ObserveImageViewer(false);
					_imageViewer.CloseDocument();
				}

				if (_activePreviewType == PreviewType.CloudAttachmentDownload)
				{
					ObserveCloudAttachmentDownloadBackgroundTask(false);
				}

				if (_activePreviewType == PreviewType.CloudAttachmentUpload)
				{
					ObserveCloudAttachmentUploadBackgroundTask(false);
				}

				if (_activePreviewType == PreviewType.KnowledgeItems &&
					_knowledgeItemsSmartRepeater != null)
				{
					ObserveKnowledgeItemsSmartRepeater(false);
				}

				if (_activePreviewType == PreviewType.MediaPlayer
					&& _mediaPlayer != null)
				{
					ObserveMediaPlayer(false);
				}

				// The PDF viewer is disposed whatever type is active, and the field is nulled so
				// ClearSelection, AnnotationFilter and the other guarded members see no viewer.
				if (_pdfViewControl != null)
				{
					_pdfViewControl.Dispose();
					_pdfViewControl = null;
				}

				if (_activePreviewType == PreviewType.ReferenceAffiliation
					&& _referenceAffiliationEditor != null)
				{
					ObserveAffiliationEditor(false);
				}

				if (_activePreviewType == PreviewType.ReferenceCover
					&& _referenceCoverImageViewer != null)
				{
					ObserveReferenceCoverImageViewer(false);
					_referenceCoverImageViewer.CloseDocument();
				}

				if (_activePreviewType == PreviewType.ReferenceNotes
					&& _referenceNotesEditor != null)
				{
					ObserveNotesEditor(false);
				}

				if (_activePreviewType == PreviewType.ReferenceQuotations && _referenceQuotationsPreviewSmartRepeater != null)
				{
					ObserveReferenceQuotationsSourceSmartRepeater(false);
					ObserveReferenceQuotationsPreviewSmartRepeater(false);
				}

				if (components != null)
					components.Dispose();

				// Dropping the event's invocation list releases the subscribers that this control
				// still referenced.
				ActivePreviewTypeChanged = null;
			}

			// The steps after the base call run for disposing true and false alike.
			base.Dispose(disposing);

			// Sleep for Allow disposing of native resources
			System.Threading.Thread.Sleep(1000);

			ClearWebView2Cache();
		}

		/// <summary>
		/// With clearComplete the page is stopped and replaced by about:blank; in both cases the
		/// CPU throttling rate is reset to 1 through the DevTools protocol and the page is asked to
		/// collect garbage if window.gc is exposed. Neither async call is waited for.
		/// </summary>
		private void ClearCompleteWebView2Consumption(bool clearComplete)
		{
			if (clearComplete)
			{
				_webView2Browser.CoreWebView2.Stop();
				_webView2Browser.CoreWebView2.Navigate("about:blank");
			}
			_webView2Browser.CoreWebView2.CallDevToolsProtocolMethodAsync("Emulation.setCPUThrottlingRate", "{\"rate\": 1.0}");
			_webView2Browser.ExecuteScriptAsync("window.gc && window.gc();");

			// A full collection, then waiting for finalizers, then a second collection, so objects
			// freed by those finalizers are reclaimed in the second pass.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		/// <summary>
		/// Links a knowledge item to the current PDF selection. The tag follows the mirrored
		/// property: Abstract gives "PdfAbstract", TableOfContents gives "PdfTableOfContents", and
		/// anything else keeps "PdfKnowledgeItem".
		/// </summary>
		public void CreateKnowledgeItemPdfLink(KnowledgeItem knowledgeItem, ZenlaNia.Citavi.Controls.Wpf.ContentType contentType)
		{
			if (_pdfViewControl == null) return;

			//Add EntityLink
			string tag = "PdfKnowledgeItem";
			switch (knowledgeItem.MirrorsReferencePropertyId)
			{
				case ReferencePropertyId.Abstract:
					tag = "PdfAbstract";
					break;
				case ReferencePropertyId.TableOfContents:
					tag = "PdfTableOfContents";
					break;
			}

			// False only for a text item whose text is still empty: a new, empty text quotation
			// passes false, and the selection's RTF then becomes its text below.
			bool specifyLocalization = knowledgeItem.KnowledgeItemType != KnowledgeItemType.Text || !string.IsNullOrEmpty(knowledgeItem.Text);

			var content = _pdfViewControl.GetSelectedContentFromType(contentType, -1, specifyLocalization, true);
			if (content == null) return;
			if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text && string.IsNullOrEmpty(knowledgeItem.Text))
			{
				if (content is Citavi.Controls.Wpf.TextContent textContent)
				{
					knowledgeItem.TextRtf = textContent.Rtf;
				}
			}

			// A page range is derived from the selected content only when the item has none yet,
			// so an existing range is kept.
			if (knowledgeItem.PageRange == ZenlaNia.PageRange.Empty)
			{
				DefinePageRange(knowledgeItem, content);
			}

			var location = _pdfViewControl.Location;

			// Workaround:
			// To avoid a problem that:
			// If the PDF is too large and the EntityLink is too many,
			// Library cannot be saved, and the UI is frozen when
			// Project cannot Locaters cannot be saved,
			// In this version, it is temporarily processed
			// so that the Location is linked to EntityLink.
			location.Annotations.Add(content.Annotation);
			// The annotation is added to the viewer's location and its sources are relinked before
			// the entity link is created; the viewer then navigates to that new link.
			RelinkEntityLinkFromSources(content.Sources, content.Annotation);

			var link = Project.EntityLinks.Add(knowledgeItem, content.Annotation, tag);

			_pdfViewControl.GoToLink(link);
		}
        #endregion


        #region Properties

        /// <summary>
        /// Gets the active location.
        /// </summary>
        /// <value>
        /// The active location.
        /// </value>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Location ActiveLocation
		{
			get { return _activeLocation; }
		}

		/// <summary>
		/// Gets the active knowledge item.
		/// </summary>
		/// <value>
		/// The active knowledge item.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KnowledgeItem ActiveKnowledgeItem
		{
			get { return _activeKnowledgeItem; }
		}

		/// <summary>
		/// Gets the active preview type.
		/// </summary>
		/// <value>
		/// The active preview type.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PreviewType ActivePreviewType
		{
			get { return _activePreviewType; }
			private set
			{
				// An unchanged value returns early, except for Browser and Pdf, which always rerun
				// the event, toolbar and status bar updates, and Pdf reapplies its sidebar
				// settings.
				if (value == _activePreviewType && (value != PreviewType.Browser && value != PreviewType.Pdf))
					return;

				_activePreviewType = value;

				// type is the tab that hosts the state: BrowserNavigating, Epub and TextFile map
				// to Browser, DownloadCredentialsInput to Download, and each entry page to its
				// viewer, so ImageViewerEntryPage selects the "ImageViewer" tab.
				PreviewType type;
				switch (_activePreviewType)
				{
					case PreviewType.Browser:
                        type = PreviewType.Browser;

                        // Plain browser pages hide the navigation panel, while Epub and TextFile
                        // show it according to the sidebar setting and open its Search tab.
                        browserSplitContainer.Panel1Collapsed = true;
                        break;
					case PreviewType.BrowserNavigating:
						type = PreviewType.Browser;
						break;
					case PreviewType.DownloadCredentialsInput:
						type = PreviewType.Download;
						break;
					case PreviewType.Epub:
						browserSplitContainer.Panel1Collapsed = !Program.Settings.Preview.IsSidebarVisible;
						type = PreviewType.Browser;
						if (!browserSplitContainer.Panel1Collapsed && browserNavigationTabControl != null)
						{
							var searchTabPage = browserNavigationTabControl.Tabs["Search"];
							if (searchTabPage != null)
							{
								browserNavigationTabControl.SelectedTab = searchTabPage;
							}
						}
						break;
					case PreviewType.TextFile:
						browserSplitContainer.Panel1Collapsed = !Program.Settings.Preview.IsSidebarVisible;
						type = PreviewType.Browser;
						if (!browserSplitContainer.Panel1Collapsed && browserNavigationTabControl != null)
						{
							var searchTabPage = browserNavigationTabControl.Tabs["Search"];
							if (searchTabPage != null)
							{
								browserNavigationTabControl.SelectedTab = searchTabPage;
							}
						}
						break;
					case PreviewType.ImageViewerEntryPage:
						type = PreviewType.ImageViewer;
						break;
					case PreviewType.MediaPlayerEntryPage:
						type = PreviewType.MediaPlayer;
						break;					
					case PreviewType.Pdf:
						type = PreviewType.Pdf;
						if (_pdfViewControl != null)
						{
							if (_style == PreviewControlStyle.MainFormPreview)
							{
								_pdfViewControl.IsSidebarVisible = Program.Settings.Preview.IsSidebarVisible;
								_pdfViewControl.IsBitmapScalingActive = Program.Settings.Preview.IsBitmapScalingActive;
							}
						}
						break;
					case PreviewType.WindowsPreviewEntryPage:
						type = PreviewType.WindowsPreview;
						break;
					default:
						type = _activePreviewType;
						break;
				}

				// The event and the toolbar and status bar updates run before the tab switch, so
				// they see the new type while the old tab is still selected.
				OnActivePreviewTypeChanged(EventArgs.Empty);
				UpdateToolbarForPreviewType();
				UpdateStatusBarForPreviewType();

				// Tab keys must equal PreviewType member names, compared ordinally; when the tab
				// is already selected or the type is Unknown, neither the tab switch nor
				// DisposeUnusedControls happens.
				if (mainTabControl.SelectedTab != null && mainTabControl.SelectedTab.Key.Equals(type.ToString(), StringComparison.Ordinal)) return;
				if (type == PreviewType.Unknown) return;
				mainTabControl.SelectedTab = mainTabControl.Tabs[type.ToString()];
				DisposeUnusedControls();
			}
		}


		/// <summary>
		/// Releases the viewers whose tab is no longer shown: a hidden media player would keep playing and a hidden
		/// windows preview keeps its file open. The PDF viewer and the browser are kept for reuse.
		/// </summary>
		private void DisposeUnusedControls()
		{
			// With no selected tab the key is null, which matches none of the names, so all three
			// viewers are released.
			var selectedKey = mainTabControl.SelectedTab?.Key;

			// The observer is detached before the player leaves the page and is disposed; the
			// field is nulled so it is recreated when the tab is next used.
			if (_mediaPlayer != null && selectedKey != nameof(PreviewType.MediaPlayer))
			{
				ObserveMediaPlayer(false);
				mediaPlayerTabControlPage.Controls.Remove(_mediaPlayer);
				_mediaPlayer.Dispose();
				_mediaPlayer = null;
			}

			if (_windowsPreviewControl != null && selectedKey != nameof(PreviewType.WindowsPreview))
			{
				windowsPreviewTabControlPage.Controls.Remove(_windowsPreviewControl);
				_windowsPreviewControl.Dispose();
				_windowsPreviewControl = null;
			}

			if (_imageViewer != null && selectedKey != nameof(PreviewType.ImageViewer))
			{
				ObserveImageViewer(false);
				imageViewerTabControlPage.Controls.Remove(_imageViewer);
				_imageViewer.Dispose();
				_imageViewer = null;
			}
		}

		/// <summary>
		/// Gets whether the reference's notes or affiliation are being edited in the preview.
		/// </summary>
		public bool IsEditMode =>
			(_activePreviewType == PreviewType.ReferenceNotes && _referenceNotesEditor != null && _referenceNotesEditor.ContainsFocus) ||
			(_activePreviewType == PreviewType.ReferenceAffiliation && _referenceAffiliationEditor != null && _referenceAffiliationEditor.ContainsFocus);

		/// <summary>
		/// Ends editing in the preview: the pending text is committed to the reference and the editor loses the focus.
		/// </summary>
		public void ShutDown()
		{
			// Validate pushes the editor's pending value; the notes and affiliation editors are
			// validated only while their own type is active.
			if (_activePreviewType == PreviewType.ReferenceNotes && _referenceNotesEditor != null)
				_referenceNotesEditor.Validate();
			if (_activePreviewType == PreviewType.ReferenceAffiliation && _referenceAffiliationEditor != null)
				_referenceAffiliationEditor.Validate();

			// Focus is released only when it lies inside this control, so focus elsewhere in the
			// form is left alone.
			if (ContainsFocus)
				ActiveControl = null;
		}

		/// <summary>
		/// Redraws what is shown, for instance after the window was restored.
		/// </summary>
		public void RefreshView()
		{
			UpdateStatusBar();
			Refresh();
		}

		private bool HasWritePermissions
		{
			get
			{
				// ReSharper disable once PossibleNullReferenceException
				// it could be null when we are inside the startup view
				return Project?.DesktopProjectConfiguration?.Permissions?.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			}
		}

		/// <summary>
		/// With no project or unresolved permissions, both this and HasWritePermissions are false.
		/// </summary>
		private bool IsProjectReadOnly
		{
			get
			{
				// ReSharper disable once PossibleNullReferenceException
				// it could be null when we are inside the startup view
				return Project?.DesktopProjectConfiguration?.Permissions?.PermissionResolved == ProjectPermissionResolved.Read;
			}
		}

		private bool IsCitationKeyEnabled
		{
			get
			{
				// Any missing link in the chain yields false.
				return Project?.Engine?.Settings?.BibTeXCitationKey?.IsCitationKeyEnabled ?? false;
			}
		}

		/// <summary>
		/// Gets the type of the CurrentProjectType.
		/// </summary>
		private ProjectType CurrentProjectType => Project?.ProjectType ?? ProjectType.Lite;

        /// <summary>
        /// Gets the active reference.
        /// </summary>
        /// <value>
        /// The active reference.
        /// </value>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Reference ActiveReference
		{
			get { return _activeReference; }
		}

        /// <summary>
        /// Gets the active URI.
        /// </summary>
        /// <value>The active URI.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Uri ActiveUri
		{
			get { return _activeUri; }
			private set
			{
				// Uri overloads ==, so an equal address assigned again changes nothing. For hosts
				// whose authority ends with the checked suffix, "guestaccess.aspx" is replaced by
				// "download.aspx" and the rewritten Uri is what gets stored.
				if (value == _activeUri) return;

				if (value != null && value.Authority.EndsWith("sharepoint.com", StringComparison.OrdinalIgnoreCase))
				{
					//Replace the guestaccess.aspx path segment
					value = new Uri(value.ToString().Replace("guestaccess.aspx", "download.aspx"));
				}
				_activeUri = value;

				// The extension is lowercased before it is compared with ExtensionPdf; other
				// addresses get their own small icon, or the gear when the value is null.
				if (value != null && value.AbsolutePath != null && Path.GetExtension(value.AbsolutePath).ToLowerInvariant() == ExtensionPdf)
				{
					toolbarsManager.Tools["ToolsMenu"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.PdfToolsMenu;
				}
				else
				{
					toolbarsManager.Tools["ToolsMenu"].SharedProps.AppearancesSmall.Appearance.Image = value != null ? value.GetIcon(UriUtility.IconSize.Small) : Properties.Resources.Gear;
				}

				OnActiveUriChanged(EventArgs.Empty);
			}
		}

		public Func<Annotation, bool> AnnotationFilter
		{
			get { return _annotationFilter; }
			set
			{
				// The filter is stored in the field as well as on the current viewer, so it is
				// kept while no PDF viewer exists.
				_annotationFilter = value;
				if (_pdfViewControl != null) _pdfViewControl.AnnotationFilter = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="PreviewControl"/> can take a screenshot. Read-only.
		/// </summary>
		/// <value><c>true</c> if it can take a screenshot; otherwise, <c>false</c>.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanTakeScreenshot
		{
			get
			{
				// The check uses the raw type, so sub-states such as BrowserNavigating or
				// ImageViewerEntryPage return false even though their tab is Browser or
				// ImageViewer.
				switch (_activePreviewType)
				{
					case PreviewType.Browser:
					case PreviewType.ImageViewer:
					case PreviewType.Pdf:
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether events of this <see cref="PreviewControl"/> are suspended.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EventsSuspended
		{
			get { return _eventsSuspended; }
			set
			{
				// Only actual transitions act, and only the knowledge-items repeater is suspended
				// or resumed; while that type is active the repeater must exist.
				if (value == _eventsSuspended) return;
				_eventsSuspended = value;

				if (value)
				{
					switch (ActivePreviewType)
					{
						case PreviewType.KnowledgeItems:
							_knowledgeItemsSmartRepeater.SuspendRefresh();
							break;
					}
				}
				else
				{
					switch (ActivePreviewType)
					{
						case PreviewType.KnowledgeItems:
							_knowledgeItemsSmartRepeater.ResumeRefresh();
							break;
					}
				}
			}
		}

        /// <summary>
        /// Gets or sets the type of the style.
        /// </summary>
        /// <value>The type of the style.</value>
        [DefaultValue(typeof(PreviewControlStyle), nameof(PreviewControlStyle.MainFormPreview))]
		public PreviewControlStyle Style
		{
			get { return _style; }
			set
			{
				// A style change refreshes the toolbar and status bar only; the shortcut
				// assignment done in OnLoad is not repeated here.
				if (value == _style) return;
				
				_style = value;
				UpdateToolbarForPreviewType();
				UpdateStatusBarForPreviewType();
			}
		}
		#endregion
	}
}
