/*
 * Drives a preview pane that shows one status or content page at a time by setting
 * ActivePreviewType. It covers two areas: showing and editing a reference's affiliation text, and
 * showing the progress and status pages for a linked-resource attachment (attaching, cloud
 * download, cloud upload, server processing, offline and error). Each page follows the same order
 * of calls: a Localize method loads its resource text once and records that in a bool flag, a
 * Toggle method sets visibility and resets progress, and then the preview type is set. The Observe
 * methods get a background task from _activeLinkedResource and attach a progress handler to it.
 * That handler re-invokes itself on the UI thread before it touches any control. The error page
 * and the retry handler read their state from _addressOwner.Address.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	[ComVisibleAttribute(true)]
	[ClassInterfaceAttribute(ClassInterfaceType.None)]
	public partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
	{
		#region Fields

		/// <summary>
		/// Created on the first ShowReferenceAffiliation call and then reused, so both stay null
		/// until the affiliation page has been shown once.
		/// </summary>
		private Label _referenceAffiliationLabel;
		private TextEditor _referenceAffiliationEditor;
		/// <summary>
		/// Each "Localized" flag is set once its page's text has been loaded from resources, so
		/// later calls to the matching Show method skip loading it again.
		/// </summary>
		private bool _referenceAffiliationLocalized = false;
		/// <summary>
		/// Set by ObserveReferenceAffiliation to record whether
		/// referenceAffiliation_PropertyChanged is currently attached to _activeReference.
		/// </summary>
		private bool _observingReferenceAffiliation = false;

		/// <summary>
		/// Holds the attaching task taken from _activeLinkedResource while its progress is
		/// observed; a stop call sets it back to null, so the next start gets the task again.
		/// </summary>
		private BackgroundTask _attachingTask;
		private bool _attachmentAttachingLocalized = false;
		/// <summary>
		/// True only if the last call to ObserveAttachmentAttachingBackgroundTask attached the
		/// progress handler; ShowAttachmentAttaching checks it to decide whether to show the page.
		/// </summary>
		private bool _attachmendAttachingTaskObserved = false;
		/// <summary>
		/// True while the observed attaching task was still Pending when observation began; the
		/// first progress event then swaps the waiting text for the attaching text and clears it.
		/// </summary>
		private bool _isAttachmentAttachingPending = false;

		/// <summary>
		/// Caching task taken from _activeLinkedResource while its progress is observed; a stop
		/// call sets it back to null.
		/// </summary>
		private BackgroundTask _downloadTask;
		private bool _cloudAttachmentDownloadLocalized = false;
		private bool _cloudAttachmendDownloadTaskObserved = false;

		private bool _cloudAttachmentErrorLocalized = false;

		private bool _cloudAttachmentOfflineLocalized = false;

		private bool _cloudAttachmentProcessedLocalized = false;

		private BackgroundTask _uploadTask;
		private bool _cloudAttachmentUploadLocalized = false;
		private bool _cloudAttachmendUploadTaskObserved = false;
		/// <summary>
		/// Upload counterpart of _isAttachmentAttachingPending.
		/// CloudAttachmentUploadProgressChanged clears it after it replaces the text.
		/// </summary>
		private bool _isTaskPending = false;

		private ZenlaNia.Epub.Document _epubDocument;
		private string _epubTempPath;
		private string _textFilePath;
		private string _textFileTempPath;

		internal ZenlaNia.Citavi.Controls.Wpf.PdfViewControl _pdfViewControl;

		private bool _knowledgeItemHasNoFileLocalized = false;

		private Label _referenceNotesLabel;
		private TextEditor _referenceNotesEditor;
		private bool _referenceNotesLocalized;
		private bool _observingReferenceNotes;

		private bool _errorLocalized;

		private bool _mediaPlayerLocalized;
		private AxWMPLib.AxWindowsMediaPlayer _mediaPlayer;
		private bool? _supportsMediaPlayer = null;

		private ImageViewer _imageViewer;
		private bool _imageViewerLocalized;

		private bool _fileNotFoundLocalized;

		private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.QuotationSmartRepeater _referenceQuotationsSourceSmartRepeater;
		private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.KnowledgeItemPreviewSmartRepeater _referenceQuotationsPreviewSmartRepeater;
		private bool _referenceQuotationsLocalized;
		private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.ReferenceContentSmartRepeater _referenceContentSmartRepeater;

		private bool _referenceHasNoLocationsLocalized = false;
		private bool _locationHasInvalidAddressLocalized = false;
		private bool _fileEntryPageLocalized = false;
		private bool _windowsPreviewLocalized = false;
		private WindowsPreviewControl _windowsPreviewControl;

		private ImageViewer _referenceCoverImageViewer;
		private bool _observingReferenceCover = false;

		public WebView2Ex _webView2Browser;
		private bool _browserLocalized = false;

		private bool _isReferenceEditorOverviewKnowledgeItemPreview;
		private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.KnowledgeItemPreviewSmartRepeater _knowledgeItemsSmartRepeater;

		private BackgroundTask _task;
		private System.Net.ICredentials _proxyCredentials;
		private Label _downloadCredentialsTitleLabel;
		private Label _downloadCredentialsUserNameLabel;
		private TextEditor _downloadCredentialsUserNameEditor;
		private Label _downloadCredentialsPasswordLabel;
		private TextEditor _downloadCredentialsPasswordEditor;
		private ZenlaNia.Controls.Button _downloadCredentialsOKButton;
		private bool _downloadLocalized;

		/// <summary>
		/// Set by ShowAttachmentAttaching and ShowCloudAttachmentDownload; the Observe methods get
		/// their background tasks from it.
		/// </summary>
		private LinkedResource _activeLinkedResource;
		/// <summary>
		/// Its Address supplies the error message, the retry availability and the retry action that
		/// the cloud error page and TryAgainLinkClicked use.
		/// </summary>
		private IHasLinkedResource _addressOwner;

		private const int PreviewTypeCacheExpirationSeconds = 30;
		private const int PreviewTypeMaxRetries = 2;
		private const int PreviewTypeTimeoutMilliseconds = 5000;
		private const int PreviewTypeMaxRedirections = 5;

		private const string ExtensionEpub = ".epub";
		private const string ExtensionPdf = ".pdf";
		private const string ExtensionTxt = ".txt";

		private string _lastEvaluatedUri;
		private PreviewType _lastEvaluatedType;
		private DateTime _lastEvaluatedTime;
		private Location __activeLocation;
		private KnowledgeItem __activeKnowledgeItem;
		private Reference __activeReference;
		private Reference _parentReference;
		private Uri _activeUri;
		private Func<Annotation, bool> _annotationFilter;
		private bool _eventsSuspended;
		private bool _noPreviewLocalized = false;

		#endregion

		#region Controls

		internal ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserPreviewControl_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserPreviewControl_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserPreviewControl_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.DotNetProgressBarWithColor progressBar;
		private System.Windows.Forms.Panel zoomValuePanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _zoomValuePanel_Toolbars_Dock_Area_Left;
		private ZenlaNia.Controls.ToolbarsManager zoomToolbar;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _zoomValuePanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _zoomValuePanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _zoomValuePanel_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl browserTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceContentTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl knowledgeItemsTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl knowledgeOrganizerReferencesTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceCoverTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl windowsPreviewTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceHasNoLocationsTabControlPage;
		private System.Windows.Forms.PictureBox referenceHasNoLocationsLocalFileAddPictureBox;
		private ZenlaNia.Controls.Label newLocationRemoteUriLabel;
		private ZenlaNia.Controls.Label newLocationFileUriLabel;
		private ZenlaNia.Controls.Label referenceHasNoLocationsTitleLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl locationHasInvalidAddressTabControlPage;
		private System.Windows.Forms.PictureBox locationHasInvalidAddressPictureBox;
		private ZenlaNia.Controls.TextEditor locationHasInvalidAddressInfoEditor;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl knowledgeOrganizerKnowledgeItemsTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceQuotationsTabControlPage;
		private ZenlaNia.Controls.Label locationHasInvalidAddressEditLocationLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl fileNotFoundTabControlPage;
		private ZenlaNia.Controls.Label fileNotFoundEditLocationLabel;
		private ZenlaNia.Controls.TextEditor fileNotFoundInfoEditor;
		private System.Windows.Forms.PictureBox fileNotFoundPictureBox;
		private ZenlaNia.Controls.Label fileNotFoundDeleteLocationLabel;
		private ZenlaNia.Controls.Label locationHasInvalidAddressDeleteLocationLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl fileEntryPageTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl imageViewerTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl fileTypeNotSupportedTabControlPage;
		private System.Windows.Forms.PictureBox fileTypeNotSupportedPictureBox;
		private ZenlaNia.Controls.Label fileTypeNotSupportedOpenLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl downloadTabControlPage;
		private ZenlaNia.Controls.Label downloadStatusLabel;
		private System.Windows.Forms.ProgressBar downloadProgressBar;
		private ZenlaNia.Controls.TextEditor downloadInfoTextEditor;
		private ZenlaNia.Controls.MenuButton3 cancelDownloadButton;
		private ZenlaNia.Controls.TextEditor fileEntryPageInfoEditor;
		private System.Windows.Forms.PictureBox showFilePictureBox;
		private ZenlaNia.Controls.Label fileEntryPageShowLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mediaPlayerTabControlPage;
		private System.Windows.Forms.PictureBox mediaPlayerPictureBox;
		private ZenlaNia.Controls.Label mediaPlayerStartLabel;
		private ZenlaNia.Controls.TextEditor mediaPlayerInfoEditor;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl errorTabControlPage;
		private ZenlaNia.Controls.Label errorTitleLabel;
		private ZenlaNia.Controls.TextEditor errorInfoEditor;
		private System.Windows.Forms.PictureBox errorPictureBox;
		private ZenlaNia.Controls.TextEditor imageViewerInfoEditor;
		private System.Windows.Forms.PictureBox imageViewerPictureBox;
		private ZenlaNia.Controls.Label imageViewerShowLabel;
		private ZenlaNia.Controls.TextEditor windowsPreviewInfoEditor;
		private System.Windows.Forms.PictureBox windowsPreviewPictureBox;
		private ZenlaNia.Controls.Label windowsPreviewShowLabel;
		private System.Windows.Forms.PictureBox referenceHasNoLocationsRemoteUriAddPictureBox;
		private ZenlaNia.Controls.TextEditor fileTypeNotSupportedInfoEditor;
		private ZenlaNia.Controls.Label fileEntryPageSkipEntryPageLabel;
		private ZenlaNia.Controls.Label imageViewerSkipEntryPageLabel;
		private ZenlaNia.Controls.Label mediaPlayerSkipEntryPageLabel;
		private ZenlaNia.Controls.Label windowsPreviewSkipEntryPageLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl noPreviewTabControlPage;
		private ZenlaNia.Controls.Label noPreviewTitleLabel;
		private ZenlaNia.Controls.Label referenceQuotationsInfoLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl notesTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl knowledgeItemHasNoFileTabControlPage;
		private System.Windows.Forms.PictureBox knowledgeItemHasNoFileAddPictureBox;
		private ZenlaNia.Controls.Label knowledgeItemHasNoFileAddLabel;
		private ZenlaNia.Controls.Label knowledgeItemHasNoFileTitleLabel;
		private System.ComponentModel.BackgroundWorker browserSaveLocalCopyAsPdfWaitBackgroundWorker;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pdfWpfTabControlPage;
		private System.Windows.Forms.Integration.ElementHost pdfWpfElementHost;
		private System.Windows.Forms.ProgressBar browserSaveLocalCopyAsPdfProgressBar;
		private ZenlaNia.Controls.MenuButton3 zoomInButton;
		private ZenlaNia.Controls.MenuButton3 zoomOutButton;
		private ZenlaNia.Controls.MenuButton3 fitWidthButton;
		private ZenlaNia.Controls.MenuButton3 fitHeightButton;
		private System.Windows.Forms.SplitContainer browserSplitContainer;
		private ZenlaNia.Controls.TabControl browserNavigationTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl browserBookmarksTabPage;
		private ZenlaNia.Controls.Tree browserBookmarksTreeView;
		private ZenlaNia.Controls.ImageButton epubTocButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl browserSearchTabPage;
		private System.Windows.Forms.TextBox browserSearchTextBox;
		private ZenlaNia.Controls.MenuButton3 browserSearchPreviousButton;
		private ZenlaNia.Controls.MenuButton3 browserSearchNextButton;
		private ZenlaNia.Controls.Label browserSearchResultsLabel;
		private System.Windows.Forms.ListBox browserSearchResultsListBox;
		private ZenlaNia.Controls.TextEditor pdfPageNumberEditor;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusBar;
		private ZenlaNia.Controls.MenuButton3 searchButton;
		private ZenlaNia.Controls.MenuButton3 pdfPageUpButton;
		private ZenlaNia.Controls.MenuButton3 pdfPageDownButton;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private ZenlaNia.Controls.TextEditor cloudDownloadInfoEditor;
		private System.Windows.Forms.ProgressBar cloudDownloadProgressBar;
		private System.Windows.Forms.PictureBox cloudAttachmendDownloadPictureBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.PictureBox cloudAttachmentUploadPictureBox;
		private ZenlaNia.Controls.TextEditor cloudUploadInfoEditor;
		private System.Windows.Forms.ProgressBar cloudUploadProgressBar;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private ZenlaNia.Controls.TextEditor cloudAttachmentProcessedInfoEditor;
		private System.Windows.Forms.PictureBox cloudAttachmentProcessedPictureBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private System.Windows.Forms.PictureBox cloudAttachmentErrorPictureBox;
		private ZenlaNia.Controls.TextEditor cloudAttachmentErrorEditor;
		private ZenlaNia.Controls.Label cloudAttachmentErrorTryAgain;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
		private ZenlaNia.Controls.TextEditor textEditorAttaching;
		private System.Windows.Forms.ProgressBar progressBarAttaching;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceAffiliationTabControlPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private ZenlaNia.Controls.TextEditor cloudAttachmentOfflineLabel;
		private System.Windows.Forms.PictureBox cloudAttachmentOfflinePictureBox;

		#endregion

		#region Methods

		#region ObserveAffiliationEditor

		/// <summary>
		/// start observing the affiliation editor validation event to update the affiliation text
		/// </summary>
		private void ObserveAffiliationEditor(bool start)
		{
			// Removing a handler that is not attached does nothing on a .NET event, so a stop call
			// is harmless even when no start came before it.
			if (start) _referenceAffiliationEditor.Validating += affiliationEditor_Validating;
			else _referenceAffiliationEditor.Validating -= affiliationEditor_Validating;
		}

		#endregion

		#region ObserveReferenceAffiliation

		/// <summary>
		/// start observing the current reference to reflect affiliation changes
		/// </summary>
		private void ObserveReferenceAffiliation(bool start)
		{
			// Uses whatever _activeReference is at call time, so a stop call must happen before
			// the active reference changes; otherwise the handler stays attached to the earlier
			// reference.
			if (start) _activeReference.PropertyChanged += referenceAffiliation_PropertyChanged;
			else _activeReference.PropertyChanged -= referenceAffiliation_PropertyChanged;

			_observingReferenceAffiliation = start;
		}

		#endregion

		#region ShowReferenceAffiliation

		/// <summary>
		/// shows user controls and start observing the current reference
		/// </summary>
		private void ShowReferenceAffiliation()
		{
			// A null editor means this is the first call: the label and editor are built once here
			// and reused on every later call.
			if (_referenceAffiliationEditor == null)
			{
				// The 10,10 offset passes through Control2.ScaleX and ScaleY before it becomes the
				// label position.
				_referenceAffiliationLabel = new Label
				{
					Location = new System.Drawing.Point(Control2.ScaleX(10), Control2.ScaleY(10)),
					Text = Resources.Entities.Reference_Affiliation + ":"
				};

				referenceAffiliationTabControlPage.Controls.Add(_referenceAffiliationLabel);

				// Dock Fill lets the editor take the page's remaining space; multiline input with
				// a vertical scroll bar holds long affiliation text.
				_referenceAffiliationEditor = new TextEditor
				{
					DetectLinks = true,
					Dock = System.Windows.Forms.DockStyle.Fill,
					Multiline = true,
					ScrollBars = RichTextBoxScrollBars.Vertical
				};

				referenceAffiliationTabControlPage.Controls.Add(_referenceAffiliationEditor);
			}

			// Runs once, so the label text is read from resources only on the first call.
			if (!_referenceAffiliationLocalized)
			{
				_referenceAffiliationLabel.Text = Resources.Entities.Reference_Affiliation + ":";
				_referenceAffiliationLocalized = true;
			}

			// Loads the current reference's text. When there is no write permission the editor is
			// read-only, so the Validating write-back only writes the existing value again.
			_referenceAffiliationEditor.Text = _activeReference.Affiliation;
			_referenceAffiliationEditor.ReadOnly = !HasWritePermissions;

			// Switches the pane to the affiliation page; this assignment is the step that selects
			// it.
			ActivePreviewType = PreviewType.ReferenceAffiliation;

			// Together these keep editor and reference in step both ways: edits go to the
			// reference on Validating, and outside changes come back through PropertyChanged.
			ObserveReferenceAffiliation(true);
			ObserveAffiliationEditor(true);
		}

		#endregion

		private void affiliationEditor_Validating(object sender, CancelEventArgs e)
		{
            try
            {
				// Validating runs when focus leaves the editor. e.Cancel is never set, so focus
				// can still move on even when the assignment throws.
				_activeReference.Affiliation = _referenceAffiliationEditor.Text;
			}
			catch (Exception ex )
            {
				// The exception is reported and not rethrown, so the reference keeps its old value
				// while the editor still shows what was typed.
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// update the reference affiliation text
		/// </summary>
		private void referenceAffiliation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events from senders that are not a Reference are ignored.
			var reference = sender as Reference;
			if (reference == null) return;

			var args = e as CitaviPropertyChangedEventArgs;
			var changedProperty = args?.PropertyDescriptor as ReferencePropertyDescriptor;

			// A reset refreshes the editor whatever the property; otherwise only a change to the
			// affiliation property gets through.
			if (args?.IsReset == true || changedProperty == ReferencePropertyDescriptor.Affiliation)
			{
                // The editor may not exist yet if the affiliation page has never been shown.
                if (_referenceAffiliationEditor == null) return;

                // The comparison ignores case, so the editor is only overwritten on a real text
                // difference. For example, with "Univ" on the reference and "UNIV" in the editor
                // nothing is written. This also stops the editor's own Validating write-back from
                // resetting its text.
                if (!_activeReference.Affiliation.Equals(_referenceAffiliationEditor.Text,StringComparison.OrdinalIgnoreCase )) _referenceAffiliationEditor.Text = _activeReference.Affiliation;
            }
		}

        #region AttachmentAttachingProgressChanged

        private void AttachmentAttachingProgressChanged(object sender, System.Threading.Tasks.PercentageAndTextProgressInfo e)
        {
            // Progress can be reported off the UI thread. Invoke runs this method again on the UI
            // thread and blocks the caller until it returns.
            if (this.InvokeRequired) { this.Invoke((MethodInvoker)delegate () { AttachmentAttachingProgressChanged(sender, e); }); }
            else
            {
                // The first progress event after a pending start replaces the waiting text; the
                // flag is then cleared, so later events only move the bar.
                if (_isAttachmentAttachingPending) textEditorAttaching.Text = Resources.Strings.LinkedResourceAttachmentAttaching;
                _isAttachmentAttachingPending = false;

                // The percentage goes straight to the bar. A WinForms ProgressBar throws
                // ArgumentOutOfRangeException for a value outside Minimum to Maximum (0 to 100 by
                // default).
                progressBarAttaching.Value = e.Percentage;
            }
        }

        #endregion

        #region LocalizeAttachmentAttachingControls

        private void LocalizeAttachmentAttachingControls()
        {
            if (_attachmentAttachingLocalized) return;

            // When the task is pending, the waiting text set during observation stays until the
            // first progress event arrives.
            if (!_isAttachmentAttachingPending) textEditorAttaching.Text = Resources.Strings.LinkedResourceAttachmentAttaching;

            _attachmentAttachingLocalized = true;
        }

        #endregion

        #region ObserveAttachmentAttachingBackgroundTask

        private void ObserveAttachmentAttachingBackgroundTask(bool start)
        {
            // Reset on every call, so afterwards the flag tells only whether this call attached
            // the handler. A stop call always leaves it false.
            _attachmendAttachingTaskObserved = false;

            if (_attachingTask == null)
            {
                // An existing task is reused; otherwise the active linked resource is asked for
                // one. A null resource gives a null task.
                _attachingTask = _activeLinkedResource?.GetAttachingTask();
            }

            // Without a task there is nothing to attach or detach. The flag stays false, so
            // ShowAttachmentAttaching does not show the page.
            if (_attachingTask == null) return;

            // The handler is attached only while the resource status is Attaching. Any other
            // status falls through to the else branch, which detaches and clears the task even on
            // a start call.
            if (start && _activeLinkedResource.LinkedResourceStatus == LinkedResourceStatus.Attaching && !_attachmendAttachingTaskObserved)
            {
                _attachingTask.Progress.ProgressChanged += AttachmentAttachingProgressChanged;
                _attachmendAttachingTaskObserved = true;

                // The task's pending state picks the first text: the waiting text while queued,
                // the attaching text once running.
                _isAttachmentAttachingPending = _attachingTask.Status == BackgroundTaskStatus.Pending;
                if (_isAttachmentAttachingPending)
                {
                    textEditorAttaching.Text = Resources.Strings.LinkedResource_Waiting;
                }
                else
                {
                    textEditorAttaching.Text = Resources.Strings.LinkedResourceAttachmentAttaching;
                }
            }
            else
            {
                // Detaching and clearing the field means the next start call gets the resource's
                // current task again instead of the old one.
                _attachingTask.Progress.ProgressChanged -= AttachmentAttachingProgressChanged;
                _attachingTask = null;
            }
        }

        #endregion

        #region ShowAttachmentAttaching

        public void ShowAttachmentAttaching(LinkedResource linkedResource)
        {
            // The previous task is detached before the resource is switched; otherwise its
            // progress would keep driving this bar.
            if (_attachingTask != null)
            {
                ObserveAttachmentAttachingBackgroundTask(false);
            }

            // On null the old task is already detached, but _activeLinkedResource and the visible
            // page stay as they were.
            if (linkedResource == null) return;

            _activeLinkedResource = linkedResource;

            ObserveAttachmentAttachingBackgroundTask(true);

            // The page appears only if the handler was attached; otherwise nothing on screen
            // changes.
            if (_attachmendAttachingTaskObserved)
            {
                LocalizeAttachmentAttachingControls();
                ToggleAttachmendAttachingControlsVisibility(true);
                // LastProgress fills in the progress made before the handler was attached. It has
                // to come after the toggle, which sets the bar to 0.
                progressBarAttaching.Value = _activeLinkedResource.LastProgress;
                ActivePreviewType = PreviewType.AttachmentAttaching;
            }
        }

        #endregion

        #region ToggleAttachmendAttachingControlsVisibility

        private void ToggleAttachmendAttachingControlsVisibility(bool visible)
        {
            // The value is reset on show and on hide, so progress left over from an earlier
            // resource never appears.
            progressBarAttaching.Value = 0;
            progressBarAttaching.Visible = visible;
            textEditorAttaching.Visible = visible;
        }

        #endregion

		#region CloudAttachmentDownloadProgressChanged

		private void CloudAttachmentDownloadProgressChanged(object sender, System.Threading.Tasks.PercentageAndTextProgressInfo e)
		{
			// Same marshalling to the UI thread as the attaching handler; downloads have no
			// pending text to swap, so only the bar changes.
			if (this.InvokeRequired) { this.Invoke((MethodInvoker)delegate () { CloudAttachmentDownloadProgressChanged(sender, e); }); }
			else
			{
				cloudDownloadProgressBar.Value = e.Percentage;
			}
		}

		#endregion

		#region LocalizeCloudAttachmendDonwloadControls

		private void LocalizeCloudAttachmendDonwloadControls()
		{
			// Runs once; the caching text is set no matter what state the task is in.
			if (_cloudAttachmentDownloadLocalized) return;

			cloudDownloadInfoEditor.Text = Resources.Strings.LinkedResourceAttachmentCaching;

			_cloudAttachmentDownloadLocalized = true;
		}

		#endregion

		#region ObserveCloudAttachmentDownloadBackgroundTask

		private void ObserveCloudAttachmentDownloadBackgroundTask(bool start)
		{
			// Reset on every call, as in the attaching observer.
			_cloudAttachmendDownloadTaskObserved = false;

			if (_downloadTask == null)
			{
				// An existing task is reused; otherwise the active linked resource is asked for
				// its caching task.
				_downloadTask = _activeLinkedResource?.GetCachingTask( true);
			}

			if (_downloadTask == null) return;

			// Unlike the attaching observer there is no status check, so on a start call any
			// caching task that is found gets the handler.
			if (start && !_cloudAttachmendDownloadTaskObserved)
			{
				_downloadTask.Progress.ProgressChanged += CloudAttachmentDownloadProgressChanged;

				_cloudAttachmendDownloadTaskObserved = true;
			}
			else
			{
				// Stop branch: detaches and clears, so the next start gets the task again.
				_downloadTask.Progress.ProgressChanged -= CloudAttachmentDownloadProgressChanged;
				_downloadTask = null;
			}
		}

		#endregion

		#region ShowCloudAttachmentDownload

		public void ShowCloudAttachmentDownload(LinkedResource linkedResource)
		{
			// Detaches from the previous download before a new resource is taken up.
			if (_downloadTask != null)
			{
				ObserveCloudAttachmentDownloadBackgroundTask(false);
			}

			if (linkedResource == null) return;

			_activeLinkedResource = linkedResource;

			//  scan backgroundTaskManager for a downloading task
			ObserveCloudAttachmentDownloadBackgroundTask(true);

			if (_cloudAttachmendDownloadTaskObserved)
			{
				LocalizeCloudAttachmendDonwloadControls();
				ToggleCloudAttachmendDownloadControlsVisibility(true);
				// Filled in after the toggle, which resets the bar to 0, so progress made before
				// observation is kept.
				cloudDownloadProgressBar.Value = _activeLinkedResource.LastProgress;
				ActivePreviewType = PreviewType.CloudAttachmentDownload;
			}
		}

		#endregion

		#region ToggleCloudAttachmendDownloadControlsVisibility

		private void ToggleCloudAttachmendDownloadControlsVisibility(bool visible)
		{
			// Reset to 0 so an earlier download's progress does not carry over.
			cloudDownloadProgressBar.Value = 0;
			cloudDownloadProgressBar.Visible = visible;
			cloudDownloadInfoEditor.Visible = visible;
			cloudAttachmendDownloadPictureBox.Visible = visible;
		}

		#endregion

        #region LocalizeCloudAttachmentErrorControls

        private void LocalizeCloudAttachmentErrorControls()
        {
            // Runs once; only the retry link's text comes from resources here, because the error
            // text comes from the address.
            if (_cloudAttachmentErrorLocalized) return;

            cloudAttachmentErrorTryAgain.Text = Resources.Strings.LinkedResource_Retry;

            _cloudAttachmentErrorLocalized = true;
        }

        #endregion

        #region ShowCloudAttachmentError

        private void ShowCloudAttachmentError()
        {
            // The error page shows the current address's message, and a retry link if the address
            // allows a retry.
            LocalizeCloudAttachmentErrorControls();
            ToggleCloudAttachmentErrorControlsVisibility(true);

            ActivePreviewType = PreviewType.CloudAttachmentError;
        }

        #endregion

        #region ToggleCloudAttachmentErrorControlsVisibility

        private void ToggleCloudAttachmentErrorControlsVisibility(bool visible)
        {
            cloudAttachmentErrorEditor.Visible = visible;
            cloudAttachmentErrorPictureBox.Visible = visible;
            // The retry link is visible only when the page is being shown and the address reports
            // that a retry is possible.
            cloudAttachmentErrorTryAgain.Visible = visible
                                                && _addressOwner.Address.IsRetryPossible;
            if (visible)
            {
                // The message is refreshed on every show, because it belongs to the current
                // address and not to the page.
                cloudAttachmentErrorEditor.Text = _addressOwner?.Address.ErrorMessage;
                // Keeps the link's X and places it ScaleY(31) below the error editor's bottom
                // edge. For example, with the editor bottom at 120 and ScaleY(31) returning 31,
                // the link lands at Y 151.
                cloudAttachmentErrorTryAgain.Location = new System.Drawing.Point(cloudAttachmentErrorTryAgain.Location.X,
                                                                                  cloudAttachmentErrorEditor.Bounds.Bottom
                                                                                  + Control2.ScaleY(31));
            }
        }

        #endregion

        #region LocalizeCloudAttachmentOfflineControls

        private void LocalizeCloudAttachmentOfflineControls()
        {
            // Runs once; the offline text comes from resources.
            if (_cloudAttachmentOfflineLocalized) return;

            // show error message
            cloudAttachmentOfflineLabel.Text = Resources.Strings.LinkedResourceOfflineNotAvailable;

            _cloudAttachmentOfflineLocalized = true;
        }

        #endregion

        #region ShowCloudAttachmentOffline

        private void ShowCloudAttachmentOffline()
        {
            // Localizes the page, makes it visible, then switches the preview type, in the same
            // order as the other status pages.
            LocalizeCloudAttachmentOfflineControls();
            ToggleCloudAttachmentOfflineControlsVisibility(true);

            ActivePreviewType = PreviewType.CloudAttachmentOffline;
        }

        #endregion

        #region ToggleCloudAttachmentOfflineControlsVisibility

        private void ToggleCloudAttachmentOfflineControlsVisibility(bool visible)
        {
            // The offline page has only a label and an image; there is no retry or progress
            // control to set.
            cloudAttachmentOfflineLabel.Visible = visible;
            cloudAttachmentOfflinePictureBox.Visible = visible;
        }

        #endregion

		#region LocalizeCloudAttachmentProcessedControls

		private void LocalizeCloudAttachmentProcessedControls()
		{
			// Runs once; the text says the attachment is waiting for a server transaction.
			if (_cloudAttachmentProcessedLocalized) return;

			cloudAttachmentProcessedInfoEditor.Text = Resources.Strings.LinkedResourceAttachmentWaitingForServerTransaction;

			_cloudAttachmentProcessedLocalized = true;
		}

		#endregion

		#region ShowCloudAttachmentProcessed

		private void ShowCloudAttachmentProcessed()
		{
			// A static page with no task observed: localize, show, then switch the preview type.
			LocalizeCloudAttachmentProcessedControls();
			ToggleCloudAttachmentProcessedControlsVisibility(true);

			ActivePreviewType = PreviewType.CloudAttachmentProcessed;
		}

		#endregion

		#region ToggleCloudAttachmentProcessedControlsVisibility

		private void ToggleCloudAttachmentProcessedControlsVisibility(bool visible)
		{
			// Only visibility changes here; the text is set once during localization.
			cloudAttachmentProcessedInfoEditor.Visible = visible;
			cloudAttachmentProcessedPictureBox.Visible = visible;
		}

		#endregion

		#region CloudAttachmentUploadProgressChanged

		/// <summary>
		/// Handles the progress change of the cloud attachment upload task.
		/// </summary>
		/// <remarks>
		/// If task is pending upload, the text editor's text is updated to indicate that attachment is uploading.
		/// The progress bar's value is updated to reflect the current progress percentage of the task.
		/// </remarks>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An object that contains the data about the progress.</param>
		private void CloudAttachmentUploadProgressChanged(object sender, System.Threading.Tasks.PercentageAndTextProgressInfo e)
		{
			// Re-invokes itself on the UI thread before any control is touched.
			if (this.InvokeRequired) { this.Invoke((MethodInvoker)delegate () { CloudAttachmentUploadProgressChanged(sender, e); }); }
			else
			{
				// The first progress event after a pending upload switches the text to the
				// attaching message; the flag is then cleared, so later events only update the
				// bar.
				if (_isTaskPending) cloudUploadInfoEditor.Text = Resources.Strings.LinkedResourceAttachmentAttaching;
				_isTaskPending = false;

				cloudUploadProgressBar.Value = e.Percentage;
			}
		}

		#endregion

		#region LocalizeCloudAttachmendUploadControls

		private void LocalizeCloudAttachmendUploadControls()
		{
			if (_cloudAttachmentUploadLocalized) return;

			// While the upload is pending the text is not overwritten here, so the first progress
			// event is what sets it.
			if (!_isTaskPending) cloudUploadInfoEditor.Text = Resources.Strings.LinkedResourceAttachmentAttaching;

			_cloudAttachmentUploadLocalized = true;
		}

		#endregion

		#endregion

        #region Event handlers

        private void TryAgainLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicks are ignored when no address owner is set.
            if (_addressOwner== null) return;
            // HasFlag tests the Error bit, so a status that combines Error with other flags still
            // allows the retry; any status without that bit ignores the click.
            if (!(_addressOwner.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))) return;
            _addressOwner.Address.PerformRetry();
        }

        #endregion
	}
}
