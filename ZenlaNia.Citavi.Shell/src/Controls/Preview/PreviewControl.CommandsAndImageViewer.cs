/*
 * Routes the preview's edit and navigation commands, keeps the knowledge-item preview layout in
 * shared settings, and builds three preview pages: unsupported file type, image viewer and missing
 * file. Each edit command first checks IsCommandEnabled and then switches on ActivePreviewType to
 * reach the one child control that serves that page. Image display has two steps: ShowImage may
 * build an entry page, and ShowImage2 lazily creates the GdPicture viewer, loads the file and
 * publishes the new preview type with _eventsSuspended raised. The Observe* helpers attach or
 * detach event handlers on the viewer and the quotation repeaters, so their start and stop calls
 * must be paired.
 */
using GdPicture;
using Microsoft.WindowsAPICodePack.Shell;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Web.WebView2.Core;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        /// <summary>
        /// Reads the reference from the quotations repeater when the quotations page is active and
        /// from the knowledge-items repeater otherwise. The direct cast needs the control to be
        /// hosted in a ProjectShellForm, or it throws. The reference is assigned before the
        /// workspace is switched to the reference editor.
        /// </summary>
        public void OpenAssignedReference()
        {
            if (!IsCommandEnabled(PreviewCommand.OpenAssignedReference)) return;
            var repeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
            var shell = (ProjectShellForm)TopLevelControl;
            shell.ProjectShell.PrimaryMainForm.ActiveReference = repeater.ActiveListItem.Reference;
            shell.ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
        }
        /// <summary>
        /// Uses the same enablement check as OpenAssignedReference. The reference goes to whatever
        /// PrimaryMainForm returns after ShowNewMainForm has run. The finally block resets the wait
        /// cursor even when opening the window or assigning the reference throws.
        /// </summary>
        public void OpenAssignedReferenceInNewWindow()
        {
            if (!IsCommandEnabled(PreviewCommand.OpenAssignedReference)) return;
            var repeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
            var shell = (ProjectShellForm)TopLevelControl;
            try
            {
                shell.Cursor = Cursors.WaitCursor;
                shell.ProjectShell.ShowNewMainForm();
                shell.ProjectShell.PrimaryMainForm.ActiveReference = repeater.ActiveListItem.Reference;
            }
            finally
            {
                shell.Cursor = Cursors.Default;
            }
        }
        #region Methods
        /// <summary>
        /// The browser always receives the paste. The affiliation and notes editors receive it only
        /// when they have focus, and every other preview type ignores it.
        /// </summary>
        public void Paste()
        {
            if (!IsCommandEnabled(PreviewCommand.Paste)) return;
            switch (ActivePreviewType)
            {
                case PreviewType.Browser:
                    _webView2Browser.Paste();
                    break;
                case PreviewType.ReferenceAffiliation:
                    if (_referenceAffiliationEditor.Focused) _referenceAffiliationEditor.Paste();
                    break;
                case PreviewType.ReferenceNotes:
                    if (_referenceNotesEditor.Focused) _referenceNotesEditor.Paste();
                    break;
            }
        }
        /// <summary>
        /// On the ReferenceContent page the notes editor is the undo target, and only while it has
        /// focus. Types other than Browser and ReferenceContent do nothing.
        /// </summary>
        public void Redo()
        {
            if (!IsCommandEnabled(PreviewCommand.Redo)) return;
            switch (ActivePreviewType)
            {
                case PreviewType.Browser:
                    _webView2Browser.Redo();
                    break;
                case PreviewType.ReferenceContent:
                    if (_referenceNotesEditor.Focused) _referenceNotesEditor.Redo();
                    break;
            }

        }
        /// <summary>
        /// Unlike Paste, the affiliation and notes pages select all without checking focus, while
        /// ReferenceContent still needs the notes editor to be focused. The PDF viewer is reached
        /// with a null-conditional call because it may not have been created yet. Cover and
        /// no-locations pages are explicit no-ops.
        /// </summary>
        public void SelectAll()
        {
            if (!IsCommandEnabled(PreviewCommand.SelectAll)) return;
            switch (ActivePreviewType)
            {
                case PreviewType.Browser:
                    _webView2Browser.SelectAll();
                    break;
                case PreviewType.ReferenceAffiliation:
                    _referenceAffiliationEditor.SelectAll();
                    break;
                case PreviewType.ReferenceNotes:
                    _referenceNotesEditor.SelectAll();
                    break;
                case PreviewType.ReferenceContent:
                    if (_referenceNotesEditor.Focused) _referenceNotesEditor.SelectAll();
                    break;
                case PreviewType.Pdf:
                    _pdfViewControl?.SelectAll();
                    break;
                case PreviewType.KnowledgeItems:
                    _knowledgeItemsSmartRepeater.SelectAll();
                    break;
                case PreviewType.ReferenceQuotations:
                    _referenceQuotationsPreviewSmartRepeater.SelectAll();
                    break;
                case PreviewType.ReferenceCover:
                    break;
                case PreviewType.ReferenceHasNoLocations:
                    break;
            }
        }
        /// <summary>
        /// Shows all possible flags that are avaiable in the KI Preview of the Knowledge Item Organizer
        /// </summary>
        public void ShowAllKnowledgeItemFields()
        {
            // The edits are bracketed by BeginUpdate and EndUpdate, and EndUpdate sits in finally
            // so the composition is released even if a row lookup throws.
            try
            {
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.BeginUpdate();

                // Evaluating Preview Modes
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Address].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Text].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Reference].Visible = true;

                // Always is the one setting that differs from ShowMinimumKnowledgeItemFields,
                // which uses Dynamic. The row settings below are the exact opposite of that
                // method's hidden rows.
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.ReferenceHandling = Citavi.Composition.KnowledgeItemCompositionReferenceHandling.Always;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ImageDescription].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible = true;
            }
            finally
            {
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.EndUpdate();
            }
        }
        /// <summary>
        /// Each ShowHide method flips the Visible flag of one row in the global settings
        /// composition, so calling one twice restores the original state. Unlike the show-all and
        /// show-minimum methods, these do not call BeginUpdate.
        /// </summary>
        public void ShowHideKnowledgeItemsCategories()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible;
        }
        public void ShowHideKnowledgeItemsCreationText()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible;
        }
        public void ShowHideKnowledgeItemsGroups()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible;
        }
        public void ShowHideKnowledgeItemsImageDescription()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ImageDescription].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ImageDescription].Visible;
        }
        public void ShowHideKnowledgeItemsKeywords()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible;
        }
        public void ShowHideKnowledgeItemsModificationText()
        {
            Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible = !Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible;
        }
        /// <summary>
        /// Hides all possible flags that are avaiable in the KI Preview of the Knowledge Item Organizer
        /// </summary>
        public void ShowMinimumKnowledgeItemFields()
        {
            // Keeps the same four core rows visible as ShowAllKnowledgeItemFields, hides the other
            // six rows and sets reference handling to Dynamic. Switching between the two methods
            // therefore only changes those six rows and the handling mode.
            try
            {
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.BeginUpdate();

                // Evaluating Preview Modes
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Address].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Text].Visible = true;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Reference].Visible = true;

                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.ReferenceHandling = Citavi.Composition.KnowledgeItemCompositionReferenceHandling.Dynamic;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ImageDescription].Visible = false;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = false;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = false;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = false;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible = false;
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible = false;
            }
            finally
            {
                Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.EndUpdate();
            }
        }
        /// <summary>
        /// Mirrors Redo: only the browser and, on the ReferenceContent page, a focused notes editor
        /// take part.
        /// </summary>
        public void Undo()
        {
            if (!IsCommandEnabled(PreviewCommand.Undo)) return;
            switch (ActivePreviewType)
            {
                case PreviewType.Browser:
                    _webView2Browser.Undo();
                    break;
                case PreviewType.ReferenceContent:
                    if (_referenceNotesEditor.Focused) _referenceNotesEditor.Undo();
                    break;
            }
        }

        #endregion

        #region FileTypeNotSupported
        /// <summary>
        /// Fills the unsupported-file page from _activeUri and then publishes FileTypeNotSupported
        /// as the active type. The extension comes from the address form of the URI, is upper-cased
        /// and has its dots trimmed. For example, "report.docx" gives ".docx", then ".DOCX", then
        /// "DOCX", which is placed into the message template.
        /// </summary>
        void ShowFileTypeNotSupported(bool showPasswordProtectedMessage = false)
        {
            fileTypeNotSupportedPictureBox.Image = _activeUri.GetIcon();

            var extension = System.IO.Path.GetExtension(_activeUri.ToString(UriFormatStyle.Address));
            // In the quotation repeater the "open" label is hidden and the info text moves up into
            // its place. The label text below is still set even though it is not shown.
            if (_style == PreviewControlStyle.QuotationSmartRepeater)
            {
                fileTypeNotSupportedOpenLabel.Visible = false;
                fileTypeNotSupportedInfoEditor.Top = fileTypeNotSupportedOpenLabel.Top;
            }
            // The missing-extension case is tested first, so the password-protected message never
            // appears for a file without an extension.
            if (String.IsNullOrEmpty(extension))
            {
                fileTypeNotSupportedOpenLabel.Text = ControlTexts.PreviewControl_fileWithoutExtensionNotSupportedOpenLabel;
                fileTypeNotSupportedInfoEditor.Text = ControlTexts.PreviewControl_fileWithoutExtensionNotSupportedInfoEditor;
            }
            else if (showPasswordProtectedMessage)
            {
                fileTypeNotSupportedOpenLabel.Text = string.Format("{0}", _activeUri.GetExecutablesFriendlyName());
                fileTypeNotSupportedInfoEditor.Text = string.Format(ControlTexts.PreviewControl_CantOpenPasswordProtectedFile, extension.ToUpperInvariant().Trim(new[] { '.' }));
            }
            else
            {
                fileTypeNotSupportedOpenLabel.Text = string.Format("{0}", _activeUri.GetExecutablesFriendlyName());
                fileTypeNotSupportedInfoEditor.Text = string.Format(ControlTexts.PreviewControl_fileTypeNotSupportedInfoEditor, extension.ToUpperInvariant().Trim(new[] { '.' }));
            }
            // Wrapping runs after the text is final so the layout matches the chosen message.
            Wrap(fileTypeNotSupportedInfoEditor);

            ActivePreviewType = PreviewType.FileTypeNotSupported;
        }

        /// <summary>
        /// Starts the file's address with Process2. Any exception is sent to telemetry and shown in
        /// an information box instead of being rethrown.
        /// </summary>
        private void fileTypeNotSupportedOpenInAssociatedProgramLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process2.Start(_activeUri.ToString(UriFormatStyle.Address));
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this.TopLevelControl, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region ImageViewer
        /// <summary>
        /// Each start call adds one AfterZoomChange subscription and each stop call removes one, so
        /// the calls must stay balanced.
        /// </summary>
        private void ObserveImageViewer(bool start)
        {
            if (start)
                _imageViewer.AfterZoomChange += imageViewer_AfterZoomChange;
            else
                _imageViewer.AfterZoomChange -= imageViewer_AfterZoomChange;
        }
        /// <summary>
        /// With ShowEntryPage the method builds the entry page and stops there; the viewer is shown
        /// only when the user clicks a link. Any other behaviour skips the entry page and goes
        /// straight to ShowImage2.
        /// </summary>
        void ShowImage(PreviewBehaviour previewBehaviour = PreviewBehaviour.Auto)
        {
            if (previewBehaviour == PreviewBehaviour.ShowEntryPage)
            {
                // The label texts are localized only once, guarded by _imageViewerLocalized.
                if (!_imageViewerLocalized)
                {
                    _imageViewerLocalized = true;
                    imageViewerShowLabel.Text = ControlTexts.PreviewControl_imageViewerShowLabel;
                    imageViewerSkipEntryPageLabel.Text = ControlTexts.PreviewControl_imageViewerSkipEntryPageLabel;
                }
                imageViewerPictureBox.Image = _activeUri.GetIcon();

                imageViewerInfoEditor.ResetText();
                // The template is the address label followed by " {0}". When _addressOwner is
                // null, the null-conditional yields null and the template becomes just " {0}".
                string textTemplate = _addressOwner?.Address.GetLabel() + " {0}";
                // The owner's own text is used only when its address resolves to the same Uri as
                // _activeUri and points to an attachment or an absolute file. Otherwise the
                // minimal form of the active URI is shown.
                if (_addressOwner != null && _addressOwner.Address.Resolve() is Uri uri && uri == _activeUri && (_addressOwner.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || _addressOwner.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri))
                {
                    imageViewerInfoEditor.Text = string.Format(textTemplate, ((object)_addressOwner).ToString());
                }
                else
                {
                    imageViewerInfoEditor.Text = string.Format(textTemplate, _activeUri.ToString(UriFormatStyle.Minimal));
                }
                FormatBracketsFontGray(imageViewerInfoEditor);
                Wrap(imageViewerInfoEditor, new WrapInfo(imageViewerSkipEntryPageLabel, 10));

                // An already created viewer is hidden so the entry-page controls in the same tab
                // page show instead.
                if (_imageViewer != null)
                    _imageViewer.Visible = false;
                // The quotation repeater shows only the icon and the info text, moved to the
                // icon's top. The main preview and other styles also show the "show" link, and
                // only MainFormPreview offers the skip-entry-page link. The save-copy tool is
                // hidden on the entry page in every style.
                if (_style == PreviewControlStyle.QuotationSmartRepeater)
                {
                    imageViewerPictureBox.Visible = true;
                    imageViewerShowLabel.Visible = false;
                    imageViewerInfoEditor.Visible = true;
                    imageViewerInfoEditor.Top = imageViewerPictureBox.Top;
                    imageViewerSkipEntryPageLabel.Visible = false;
                    //In Quotations repeater disable this
                    toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
                }
                else
                {
                    imageViewerPictureBox.Visible = true;
                    imageViewerShowLabel.Visible = true;
                    imageViewerInfoEditor.Visible = true;
                    imageViewerSkipEntryPageLabel.Visible = _style == PreviewControlStyle.MainFormPreview;
                    toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
                }
                ActivePreviewType = PreviewType.ImageViewerEntryPage;
            }
            if (previewBehaviour != PreviewBehaviour.ShowEntryPage)
                ShowImage2();
        }
        /// <summary>
        /// Creates the viewer once and adds it to the tab page, set to fill and centre the document
        /// at low display quality. Later calls only make it visible again. The entry-page controls
        /// and the save-copy tool are hidden before loading, so they stay hidden if loading fails.
        /// </summary>
        void ShowImage2()
        {
            if (_imageViewer == null)
            {
                _imageViewer = new ImageViewer();

                _imageViewer.DisplayQuality = DisplayQuality.DisplayQualityLow;
                _imageViewer.Dock = DockStyle.Fill;
                _imageViewer.DocumentAlignment = ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
                _imageViewer.DocumentPosition = ViewerDocumentPosition.DocumentPositionMiddleCenter;

                _imageViewer.ForceTemporaryModeForImage = true;
                _imageViewer.ForceTemporaryModeForPDF = true;

                imageViewerTabControlPage.Controls.Add(_imageViewer);
            }
            else
            {
                _imageViewer.Visible = true;
            }

            imageViewerPictureBox.Visible = false;
            imageViewerShowLabel.Visible = false;
            imageViewerInfoEditor.Visible = false;
            imageViewerSkipEntryPageLabel.Visible = false;
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

            var status = _imageViewer.DisplayFromFile(_activeUri.GetLocalPathSafe());

            // If loading fails, ShowError takes over and the method returns before the zoom
            // handler is attached or the ImageViewer type is set.
            if (status != GdPictureStatus.OK)
            {
                ShowError();
                return;
            }

            //Only show "SaveLocalPdfCopy", if the user has write permissions, the app is not in ReferencePreview mode and the actual file is a cache file
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = HasWritePermissions && _style == PreviewControlStyle.MainFormPreview && PreviewFileCache.IsCacheFile(_activeUri);

            ObserveImageViewer(true);
            // The previous _eventsSuspended value is saved and restored rather than reset to
            // false, so an outer suspension survives. While the type changes,
            // imageViewer_AfterZoomChange sees the flag and ignores the zoom events raised by the
            // switch.
            var eventsSuspended = _eventsSuspended;
            try
            {
                _eventsSuspended = true;
                ActivePreviewType = PreviewType.ImageViewer;
            }
            finally
            {
                _eventsSuspended = eventsSuspended;
            }
        }
        /// <summary>
        /// Turns the viewer's zoom factor into a whole percentage for the toolbar caption and
        /// _currentZoom; for example, Zoom 1.5 gives 150 and the caption "150%". The flag is set
        /// while the caption is written, so events fired by that change are skipped. The finally
        /// block resets it to false, which is the value it had here, because the method returned
        /// early if it was set.
        /// </summary>
        void imageViewer_AfterZoomChange()
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (_eventsSuspended) return;

            try
            {
                _eventsSuspended = true;
                zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = Convert.ToInt32(_imageViewer.Zoom * 100).ToString() + "%";
                _currentZoom = Convert.ToInt32(_imageViewer.Zoom * 100);
            }
            finally
            {
                _eventsSuspended = false;
            }
        }
        /// <summary>
        /// The dispose guard stops link events that arrive during teardown from touching released
        /// controls. The null argument goes unchanged to SaveLocalCopy.
        /// </summary>
        void imageViewerSaveLocalCopyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            SaveLocalCopy(null);
        }
        /// <summary>
        /// Leaves the entry page and loads the file into the viewer.
        /// </summary>
        void imageViewerShowLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            ShowImage2();
        }
        /// <summary>
        /// When a location is active, SkipEntryPage is stored on it before the viewer is shown.
        /// With no active location, the viewer is still shown but nothing is recorded.
        /// </summary>
        void imageViewerSkipEntryPageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (_activeLocation != null) _activeLocation.PreviewBehaviour = PreviewBehaviour.SkipEntryPage;
            ShowImage2();
        }
        #endregion
        #region FileNotFound
        /// <summary>
        /// Localizes the two action labels once, then builds the message with the file's address in
        /// bold and wraps it around the delete label.
        /// </summary>
        void ShowFileNotFound()
        {
            if (_fileNotFoundLocalized == false)
            {
                _fileNotFoundLocalized = true;
                fileNotFoundEditLocationLabel.Text = ControlTexts.PreviewControl_fileNotFoundEditLocationLabel;
                fileNotFoundDeleteLocationLabel.Text = ControlTexts.PreviewControl_fileNotFoundDeleteLocationLabel;
            }
            FormatStringBold(fileNotFoundInfoEditor, ControlTexts.PreviewControl_fileNotFoundInfoEditor, _activeUri.ToString(UriFormatStyle.Address));
            Wrap(fileNotFoundInfoEditor, new WrapInfo(fileNotFoundDeleteLocationLabel, 10));

            // The picture and both action links are hidden in the two repeater styles and the
            // floating preview, and in the main preview only when the user lacks write permission.
            // In those cases the info text moves up to the edit link's position. Other styles keep
            // the default layout.
            switch (_style)
            {
                case PreviewControlStyle.MainFormPreview:
                    if (!HasWritePermissions)
                    {
                        fileNotFoundPictureBox.Visible = false;
                        fileNotFoundEditLocationLabel.Visible = false;
                        fileNotFoundDeleteLocationLabel.Visible = false;

                        fileNotFoundInfoEditor.Top = fileNotFoundEditLocationLabel.Top;
                    }
                    break;
                case PreviewControlStyle.PdfAnnotationSmartRepeater:
                case PreviewControlStyle.QuotationSmartRepeater:
                case PreviewControlStyle.FloatingPreview:
                    fileNotFoundPictureBox.Visible = false;
                    fileNotFoundEditLocationLabel.Visible = false;
                    fileNotFoundDeleteLocationLabel.Visible = false;

                    fileNotFoundInfoEditor.Top = fileNotFoundEditLocationLabel.Top;
                    break;
                default:
                    break;
            }

            ActivePreviewType = PreviewType.FileNotFound;
        }
        #endregion
        /// <summary>
        /// Attaches or detaches the row double-click handler. Start and stop calls must be paired
        /// so the handler is not attached twice.
        /// </summary>
        void ObserveReferenceQuotationsPreviewSmartRepeater(bool start)
        {
            if (start)
                _referenceQuotationsPreviewSmartRepeater.RowDoubleClick += referenceQuotationsPreviewSmartRepeater_RowDoubleClick;
            else
                _referenceQuotationsPreviewSmartRepeater.RowDoubleClick -= referenceQuotationsPreviewSmartRepeater_RowDoubleClick;
        }
        /// <summary>
        /// Handlers go on the repeater itself and also on its current DataSource and SelectedItems
        /// collections. The null checks are needed because the two helper methods dereference those
        /// collections directly. The stop branch detaches from whichever collections the repeater
        /// holds at that moment.
        /// </summary>
        void ObserveReferenceQuotationsSourceSmartRepeater(bool start)
        {
            if (start)
            {
                _referenceQuotationsSourceSmartRepeater.DataSourceChanging += referenceQuotationsSourceSmartRepeater_DataSourceChanging;
                _referenceQuotationsSourceSmartRepeater.DataSourceChanged += referenceQuotationsSourceSmartRepeater_DataSourceChanged;

                if (_referenceQuotationsSourceSmartRepeater.DataSource != null)
                    ObserveReferenceQuotationsSourceSmartRepeater_DataSource(true);

                if (_referenceQuotationsSourceSmartRepeater.SelectedItems != null)
                    ObserveReferenceQuotationsSourceSmartRepeater_SelectedItems(true);
            }
            else
            {
                _referenceQuotationsSourceSmartRepeater.DataSourceChanging -= referenceQuotationsSourceSmartRepeater_DataSourceChanging;
                _referenceQuotationsSourceSmartRepeater.DataSourceChanged -= referenceQuotationsSourceSmartRepeater_DataSourceChanged;

                if (_referenceQuotationsSourceSmartRepeater.DataSource != null)
                    ObserveReferenceQuotationsSourceSmartRepeater_DataSource(false);

                if (_referenceQuotationsSourceSmartRepeater.SelectedItems != null)
                    ObserveReferenceQuotationsSourceSmartRepeater_SelectedItems(false);
            }
        }
        /// <summary>
        /// Callers must ensure DataSource is not null.
        /// ObserveReferenceQuotationsSourceSmartRepeater checks this before calling.
        /// </summary>
        void ObserveReferenceQuotationsSourceSmartRepeater_DataSource(bool start)
        {
            if (start)
                _referenceQuotationsSourceSmartRepeater.DataSource.CollectionChanged += referenceQuotationsSourceSmartRepeater_DataSource_CollectionChanged;
            else
                _referenceQuotationsSourceSmartRepeater.DataSource.CollectionChanged -= referenceQuotationsSourceSmartRepeater_DataSource_CollectionChanged;
        }
        /// <summary>
        /// Callers must ensure SelectedItems is not null, since it is dereferenced directly for
        /// both attaching and detaching.
        /// </summary>
        void ObserveReferenceQuotationsSourceSmartRepeater_SelectedItems(bool start)
        {
            if (start)
                _referenceQuotationsSourceSmartRepeater.SelectedItems.CollectionChanged += referenceQuotationsSourceSmartRepeater_SelectedItems_CollectionChanged;
            else
                _referenceQuotationsSourceSmartRepeater.SelectedItems.CollectionChanged -= referenceQuotationsSourceSmartRepeater_SelectedItems_CollectionChanged;
        }
    }
}
