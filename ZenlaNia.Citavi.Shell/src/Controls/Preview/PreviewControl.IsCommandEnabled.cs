/*
 * Keeps the preview control's toolbar, status bar and command state in step with the kind of
 * preview that is showing, and handles notes editing and annotation entity links. Most methods
 * branch on ActivePreviewType (or _activePreviewType) and on the control's style. They read state
 * shared across the partial class: the PDF viewer, the two smart repeaters, the notes editor and
 * the active reference. IsCommandEnabled is the single place that decides whether a command is
 * available, and UpdateToolCopy applies its answer to the toolbar. Notes stay in sync both ways:
 * the editor's Validating event writes text into the reference, and the reference's
 * PropertyChanged event writes back into the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {

        /// <summary>
        /// True when either Program type reports that it is shutting down.
        /// UpdateStatusBarForReferenceCover uses it to skip status bar work while the application
        /// closes.
        /// </summary>
        private static bool AppIsShuttingDown => Program.IsShuttingDown || ZenlaNia.Citavi.Shell.Program.IsShuttingDown;
        /// <summary>
        /// True only when this control, the status bar and a parent ProjectShellForm all exist and
        /// are not disposed. Any other parent form type makes it false, so the reference cover
        /// update does nothing outside a ProjectShellForm.
        /// </summary>
        private bool StatusBarUsable
        {
            get { return !this.IsDisposed && (statusBar != null) && !statusBar.IsDisposed && this.ParentForm is ProjectShellForm f && !f.IsDisposed; }
        }

        #region Methods

        /// <summary> Hides the status bar items used by the image and text preview and shows those used by the PDF preview. </summary>
        private void UpdateStatusBarForPdf()
        {
            // Returns early when the control or status bar is already gone, before any flag is
            // changed or any panel is touched.
            if (this.IsDisposed || (object)statusBar == null || statusBar.IsDisposed)
                return;

            // Keeps the caller's value of _eventsSuspended so the finally block restores it rather
            // than forcing it to false. A nested call therefore leaves an outer suspension in
            // place.
            bool previousEventState = _eventsSuspended;
            try
            {                
                _eventsSuspended = true;

                // The four styles listed first get the full status bar setup.
                // QuotationSmartRepeater only fits the page height and hides the status bar. Any
                // other style changes nothing, though the flag is still set and then restored.
                switch (_style)
                {
                    case PreviewControlStyle.MainFormPreview:
                    case PreviewControlStyle.KnowledgeItemFileForm:
                    case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    case PreviewControlStyle.AiAssistantPreview:
                        try
                        {
                            // Batches the panel changes; the inner finally always calls the
                            // matching EndUpdate.
                            statusBar.BeginUpdate();

                            // Clears the search button to an empty, image-less, centred state
                            // before the PDF search is configured.
                            if (searchButton is not null)
                            {
                                searchButton.Image = null;
                                searchButton.Text = string.Empty;
                                searchButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                            }

                            // The permission panel is shown only when a PDF document is loaded and
                            // denies at least one permission. The null-conditional makes a missing
                            // viewer or document count as not denied.
                            statusBar.Panels["PdfPermissionInfo"].Visible = _pdfViewControl?.Document != null
                                                                         && _pdfViewControl.Document.IsAnyPermissionDenied;

                            // Only the main form preview gets the PDF search setup and the PDF
                            // panels; the other three styles hide search and hide those panels.
                            if (_style == PreviewControlStyle.MainFormPreview)
                            {
                                ConfigureSearchForPdfMainFormPreview();
                                SetPdfPanelsVisible(true);
                            }
                            else
                            {
                                HideSearchPanel();
                                SetPdfPanelsVisible(false);
                            }

                            // The four zoom tools named here are made visible inside one toolbar
                            // update before the zoom bar itself is shown.
                            zoomToolbar.BeginUpdate();

                            zoomToolbar.Tools["FiveHundred"].SharedProps.Visible = true;
                            zoomToolbar.Tools["Thousand"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitHeight"].SharedProps.Visible = true;
                            zoomToolbar.Tools["FitWidth"].SharedProps.Visible = true;
                            ShowZoomBar();
                             
                            // Fitting to width needs a viewer, so it is skipped when none exists;
                            // the status bar is still set up.
                            if (_pdfViewControl != null)
                                Zoom(PageZoom.FitWidth);

                            // Clears the status text and hides the progress bar, so nothing from
                            // an earlier operation remains once the PDF preview is showing.
                            statusBar.Panels["StatusText"].Text = String.Empty;
                            HideProgressBar();

                            statusBar.Visible = true;
                        }
                        finally
                        {
                            zoomToolbar.EndUpdate();
                            statusBar.EndUpdate();
                        }
                        break;
                    // The quotation repeater style shows no status bar, and its PDF is fitted to
                    // the page height instead of the width.
                    case PreviewControlStyle.QuotationSmartRepeater:
                        Zoom(PageZoom.FitHeight);
                        statusBar.Visible = false;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                // Each exception type is logged separately with the style in the message.
                // LogIfNotShuttingDown is used so errors during shutdown do not produce log
                // entries through this path. None of them is rethrown.
                LogIfNotShuttingDown($"UpdateStatusBarForPdf({_style}) hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown($"UpdateStatusBarForPdf({_style}) hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown($"UpdateStatusBarForPdf({_style}) unexpected exception.", ex);
            }
            finally
            {
                // Restores the saved suspension state on every path, including after a caught
                // exception.
                _eventsSuspended = previousEventState;
            }
        }

        /// <summary>
        /// Shows the PDF page navigation, page info, permission and search panels and hides the
        /// logical page number panel. Failures are logged and not rethrown.
        /// </summary>
        private void UpdateStatusBarForReferenceCover()
        {
            // Nothing is done during shutdown or when the status bar or its ProjectShellForm
            // parent is not usable.
            if (AppIsShuttingDown || !StatusBarUsable)
            {
                return;
            }

            try
            {
                statusBar.BeginUpdate();

                statusBar.Panels["PdfPageDown"].Visible = true;
                statusBar.Panels["PdfPageUp"].Visible = true;
                statusBar.Panels["PdfPageNumber"].Visible = true;

                statusBar.Panels["PdfPageInfo"].Visible = true;
                statusBar.Panels["PdfPermissionInfo"].Visible = true;
                statusBar.Panels["Search"].Visible = true;
                statusBar.Panels["PdfLogicalPageNumber"].Visible = false;
            }
            catch (ObjectDisposedException ex)
            {
                LogIfNotShuttingDown("UpdateStatusBarForReferenceCover hit ObjectDisposedException.", ex);
            }
            catch (InvalidOperationException ex)
            {
                LogIfNotShuttingDown("UpdateStatusBarForReferenceCover hit InvalidOperationException.", ex);
            }
            catch (Exception ex)
            {
                LogIfNotShuttingDown("UpdateStatusBarForReferenceCover unexpected exception.", ex);
            }
            finally
            { 
                // EndUpdate runs in finally, so the status bar leaves update mode even when a
                // panel lookup throws.
                statusBar.EndUpdate();
            }
        }
        #endregion

        #region Knowledge Item has no attachment
        /// <summary>
        /// Loads the localized label texts only on the first call, tracked by
        /// _knowledgeItemHasNoFileLocalized, and then switches the active preview to the no-file
        /// view.
        /// </summary>
        private void ShowKnowledgeItemHasNoFile()
        {
            if (!_knowledgeItemHasNoFileLocalized)
            {
                _knowledgeItemHasNoFileLocalized = true;

                knowledgeItemHasNoFileTitleLabel.Text = ZenlaNia.Resources.ControlTexts.PreviewControl_knowledgeItemHasNoFileTitleLabel;
                knowledgeItemHasNoFileAddLabel.Text = ZenlaNia.Resources.ControlTexts.PreviewControl_knowledgeItemHasNoFileAddLabel;
            }

            ActivePreviewType = PreviewType.KnowledgeItemHasNoFile;
        }

        /// <summary>
        /// Asks the top-level control to run the "AttachFile" command for the active knowledge
        /// item. It does nothing while disposing, or when the top-level control does not implement
        /// ICanPerformCommand.
        /// </summary>
        private void knowledgeItemHasNoFileAddLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (TopLevelControl is not ICanPerformCommand c)
                return;

            c.PerformCommand("AttachFile", _activeKnowledgeItem);
        }
        #endregion

        #region Notes
        /// <summary>
        /// Attaches or detaches the editor's Validating handler. Calls must be paired, because each
        /// += adds another handler and notes would then be written once per subscription.
        /// </summary>
        private void ObserveNotesEditor(bool start)
        {
            if (start)
                _referenceNotesEditor.Validating += notesEditor_Validating;
            else
                _referenceNotesEditor.Validating -= notesEditor_Validating;
        }
        /// <summary>
        /// Attaches or detaches the notes change handler on _activeReference and records the state
        /// in _observingReferenceNotes. _activeReference must be non-null, and detaching must use
        /// the same reference that was attached.
        /// </summary>
        private void ObserveReferenceNotes(bool start)
        {
            if (start)
                _activeReference.PropertyChanged += referenceNotes_PropertyChanged;
            else
                _activeReference.PropertyChanged -= referenceNotes_PropertyChanged;

            _observingReferenceNotes = start;
        }
        /// <summary>
        /// Builds the notes label and editor on first use and adds them to the notes tab page. It
        /// then loads the active reference's notes, sets read-only from the write permission,
        /// switches the preview type and starts both event subscriptions.
        /// </summary>
        private void ShowReferenceNotes()
        {
            if (_referenceNotesEditor == null)
            {
                // Placed at a DPI-scaled offset of 10 by 10 from the tab page corner.
                _referenceNotesLabel = new Label
                {
                    Location = new System.Drawing.Point(10.ScaleX(), 10.ScaleY()),
                    Text = ZenlaNia.Resources.Entities.Reference_Notes + ":"
                };

                notesTabControlPage.Controls.Add(_referenceNotesLabel);

                // The editor fills the tab page, scrolls vertically and detects links in the text.
                _referenceNotesEditor = new TextEditor
                {
                    DetectLinks = true,
                    Dock = DockStyle.Fill,
                    Multiline = true,
                    ScrollBars = RichTextBoxScrollBars.Vertical
                };

                notesTabControlPage.Controls.Add(_referenceNotesEditor);
            }

            // Sets the label text once under the _referenceNotesLocalized flag. On the very first
            // call this repeats the value from the initializer.
            if (!_referenceNotesLocalized)
            {
                _referenceNotesLabel.Text = ZenlaNia.Resources.Entities.Reference_Notes + ":";
                _referenceNotesLocalized = true;
            }
            // Requires _activeReference to be set, because its Notes value is read here directly.
            _referenceNotesEditor.Text = _activeReference.Notes;
            _referenceNotesEditor.ReadOnly = !HasWritePermissions;

            ActivePreviewType = PreviewType.ReferenceNotes;
            ObserveReferenceNotes(true);
            ObserveNotesEditor(true);
        }
        /// <summary>
        /// Writes the editor text back to the active reference when the editor validates. A failure
        /// is only tracked as a warning, and e.Cancel is never set, so focus can still leave the
        /// editor.
        /// </summary>
        private void notesEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                _activeReference.Notes = _referenceNotesEditor.Text;
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
            }
        }
        /// <summary>
        /// Reacts only when the sender is a Reference and the event is either a Citavi reset or a
        /// change of the Notes property. It then reads _activeReference, not the sender, and pushes
        /// its Notes into the editor.
        /// </summary>
        private void referenceNotes_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not Reference reference)
                return;

            var citaviArgs = e as CitaviPropertyChangedEventArgs;

            var propertyDescriptor = citaviArgs?.PropertyDescriptor as ReferencePropertyDescriptor;

            if (citaviArgs?.IsReset == true || propertyDescriptor == Metadata.ReferencePropertyDescriptor.Notes)
            {
                // The editor may not exist yet if the notes view has never been shown; then there
                // is nothing to update.
                if (_referenceNotesEditor == null)
                    return;

                // The comparison ignores case, so a change that only alters letter case does not
                // reach the editor. For example, "abc" against "ABC" leaves the editor unchanged.
                // When the text does differ, replacing it avoids rewriting an editor that already
                // matches.
                if (!_activeReference.Notes.Equals(_referenceNotesEditor.Text, StringComparison.OrdinalIgnoreCase))
                    _referenceNotesEditor.Text = _activeReference.Notes;
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Navigates between annotations only while a PDF is showing and a viewer exists; otherwise
        /// the call does nothing.
        /// </summary>
        internal void GoToNextAnnotation()
        {
            if (ActivePreviewType == PreviewType.Pdf && _pdfViewControl != null)
                _pdfViewControl.GoToNextAnnotation();
        }
        internal void GoToPreviousAnnotation()
        {
            if (ActivePreviewType == PreviewType.Pdf && _pdfViewControl != null)
                _pdfViewControl.GoToPreviousAnnotation();
        }

        #endregion

        #region Toolbar
        /// <summary>
        /// Decides whether a command is available from the command, the active preview type, the
        /// write permission, the top-level form and the current selection or focus.
        /// HasWritePermissions is read once at the start. Any exception is tracked as an error and
        /// the command is reported as disabled.
        /// </summary>
        public bool IsCommandEnabled(PreviewCommand command)
        {
            try
            {
                bool hasWritePermission = HasWritePermissions;

                switch (command)
                {
                    // The batch apply commands need write permission, a ProjectShellForm at the
                    // top and a knowledge item or quotation list. They are enabled when at least
                    // one selected item passes ExcludeSubheadingsFilter.
                    case PreviewCommand.BatchApplyGroups:
                    case PreviewCommand.BatchApplyKeywords:
                    case PreviewCommand.BatchAssignCategories:
                    {
                        if (!hasWritePermission)
                            return false;

                        if (this.TopLevelControl is not ProjectShellForm)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.KnowledgeItems:
                            case PreviewType.ReferenceQuotations:
                                // The quotation preview uses its own repeater; the knowledge item
                                // preview uses the general one.
                                var knowledgeItemsSmartRepeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;

                                if (knowledgeItemsSmartRepeater.SelectedItems != null)
                                {
                                    return knowledgeItemsSmartRepeater.SelectedItems.Any(item => ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter(item));
                                }
                                return false;
                            default:
                                return false;
                        }
                    }
                    // The placeholder commands depend on IsCitationKeyEnabled instead of the write
                    // permission. Any non-empty selection in either list enables them.
                    case PreviewCommand.CitationPlaceholderMenu:
                    case PreviewCommand.CopyPlaceholder:
                    case PreviewCommand.InsertPlaceholder:
                    case PreviewCommand.InsertPlaceholderAsFootnote:
                    {
                        if (!IsCitationKeyEnabled)
                            return false;

                        if (this.TopLevelControl is not ProjectShellForm)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.KnowledgeItems:
                            case PreviewType.ReferenceQuotations:
                                var knowledgeItemsSmartRepeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
                                return knowledgeItemsSmartRepeater.SelectedItems != null && knowledgeItemsSmartRepeater.SelectedItems.Any();
                            default:
                                return false;
                        }
                    }
                    // Removing categories or keywords needs at least two selected items that pass
                    // the filter. The loop returns as soon as the second one is found. For
                    // example, with three items where the filter is true for the second and third,
                    // count reaches 2 on the third item and the result is true. A single matching
                    // item gives false.
                    case PreviewCommand.BatchRemoveCategories:
                    case PreviewCommand.BatchRemoveKeywords:
                    {
                        if (!hasWritePermission)
                            return false;

                        if (this.TopLevelControl is not ProjectShellForm)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.KnowledgeItems:
                            case PreviewType.ReferenceQuotations:
                                var knowledgeItemsSmartRepeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;

                                int count = 0;

                                if (knowledgeItemsSmartRepeater.SelectedItems != null)
                                {
                                    foreach (var item in knowledgeItemsSmartRepeater.SelectedItems)
                                    {
                                        if (ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter(item))
                                            count++;

                                        if (count > 1)
                                            return true;
                                    }
                                }
                                return false;
                            default:
                                return false;
                        }
                    }
                    // Copy does not need write permission, except for a PDF selection. Browser,
                    // EPUB and text previews always allow copying. The two editors allow it only
                    // while focused and able to copy.
                    case PreviewCommand.Copy:
                    {
                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceAffiliation:
                                return _referenceAffiliationEditor.Focused && _referenceAffiliationEditor.CanCopy;
                            case PreviewType.ReferenceNotes:
                                return _referenceNotesEditor.Focused && _referenceNotesEditor.CanCopy;
                            case PreviewType.Pdf:

                                if (_pdfViewControl is null)
                                    return false;

                                // In the PDF, only a text or image selection can be copied, and
                                // then only with write permission. Other content types break out
                                // of the switch and end in false.
                                switch (_pdfViewControl.GetSelectedContentType())
                                {
                                    case ZenlaNia.Citavi.Controls.Wpf.ContentType.Text:
                                    case ZenlaNia.Citavi.Controls.Wpf.ContentType.Image:
                                        return hasWritePermission;
                                }
                                break;
                        }
                        return false;
                    }
                    // Cut always needs write permission. After that it follows the same preview
                    // rules as Copy, with the editor's CanCut in place of CanCopy.
                    case PreviewCommand.Cut:
                    {
                        if (!hasWritePermission)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceAffiliation:
                                return _referenceAffiliationEditor.Focused && _referenceAffiliationEditor.CanCut;
                            case PreviewType.ReferenceNotes:
                                return _referenceNotesEditor.Focused && _referenceNotesEditor.CanCut;
                            default:
                                return false;
                        }
                    }
                    // Delete needs write permission and a non-empty selection in the active list.
                    // The image viewer allows it unconditionally.
                    case PreviewCommand.Delete:
                    {
                        if (!hasWritePermission)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.ReferenceQuotations:
                                return _referenceQuotationsPreviewSmartRepeater.SelectedItems != null && _referenceQuotationsPreviewSmartRepeater.SelectedItems.Any();
                            case PreviewType.KnowledgeItems:
                                return _knowledgeItemsSmartRepeater.SelectedItems != null && _knowledgeItemsSmartRepeater.SelectedItems.Any();
                            case PreviewType.ImageViewer:
                                return true;
                            default:
                                return false;
                        }
                    }
                    // EditItem needs exactly one selected item, and that item must also be the
                    // repeater's active list item.
                    case PreviewCommand.EditItem:
                    {
                        if (!hasWritePermission)
                            return false;

                        if (this.TopLevelControl is not ProjectShellForm)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.KnowledgeItems:
                            case PreviewType.ReferenceQuotations:
                                var knowledgeItemsSmartRepeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;

                                return knowledgeItemsSmartRepeater.SelectedItems != null
                                        && knowledgeItemsSmartRepeater.SelectedItems.Count == 1
                                        && knowledgeItemsSmartRepeater.ActiveListItem == knowledgeItemsSmartRepeater.SelectedItems[0];
                            default:
                                return false;
                        }
                    }
                    // ExportFile is only available in the main form preview while a PDF is active.
                    // Whether a viewer exists is not checked here.
                    case PreviewCommand.ExportFile:
                        switch (Style)
                        {
                            case PreviewControlStyle.MainFormPreview:
                                return (ActivePreviewType == PreviewType.Pdf);
                        }
                        return false;

                    // Annotation navigation needs the main form preview, a PDF viewer and at least
                    // one adornment canvas in that viewer.
                    case PreviewCommand.GoToNextAnnotation:
                    case PreviewCommand.GoToPreviousAnnotation:
                        switch (Style)
                        {
                            case PreviewControlStyle.MainFormPreview:
                                return (ActivePreviewType == PreviewType.Pdf && _pdfViewControl != null && _pdfViewControl.AdornmentCanvases.Count != 0);
                        }
                        return false;
                    // These three commands need exactly one selected item and an active list item
                    // that has a reference. Unlike EditItem, the active item does not have to be
                    // the selected one.
                    case PreviewCommand.NewCommentOnQuotation:
                    case PreviewCommand.OpenAssignedReference:
                    case PreviewCommand.OpenAssignedReferenceInNewWindow:
                    {
                        if (!hasWritePermission)
                            return false;

                        if (this.TopLevelControl is not ProjectShellForm)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.KnowledgeItems:
                            case PreviewType.ReferenceQuotations:
                                var knowledgeItemsSmartRepeater = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;

                                return knowledgeItemsSmartRepeater.SelectedItems != null
                                    && knowledgeItemsSmartRepeater.SelectedItems.Count == 1
                                    && knowledgeItemsSmartRepeater.ActiveListItem != null
                                    && knowledgeItemsSmartRepeater.ActiveListItem.Reference != null;
                            default:
                                return false;
                        }
                    }
                    // Paste is allowed in the browser-style previews and in a focused notes editor
                    // that reports CanPaste. The affiliation editor is not offered here.
                    case PreviewCommand.Paste:
                    {
                        if (!hasWritePermission)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceNotes:
                                return _referenceNotesEditor.Focused && _referenceNotesEditor.CanPaste();
                            default:
                                return false;
                        }
                    }
                    // For the ReferenceContent preview, Redo is decided by the notes editor's
                    // focus and CanRedo state.
                    case PreviewCommand.Redo:
                    {
                        if (!hasWritePermission)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceContent:
                                return _referenceNotesEditor.Focused && _referenceNotesEditor.CanRedo;
                            default:
                                return false;
                        }
                    }
                    // SelectAll needs no write permission. In the PDF it depends on the active
                    // tool being the entity or text copy tool. In the lists it depends on the data
                    // source having any item, whatever the current selection.
                    case PreviewCommand.SelectAll:
                    {
                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceAffiliation:
                                return _referenceAffiliationEditor.Focused;
                            case PreviewType.ReferenceNotes:
                                return _referenceNotesEditor.Focused;
                            case PreviewType.ReferenceContent:
                                return _referenceNotesEditor.Focused;
                            case PreviewType.Pdf:
                                if (_pdfViewControl == null)
                                    return false;

                                return _pdfViewControl.Tool.ToolType == ZenlaNia.Citavi.Controls.Wpf.ToolType.Entity || _pdfViewControl.Tool.ToolType == ZenlaNia.Citavi.Controls.Wpf.ToolType.TextCopy;

                            case PreviewType.KnowledgeItems:
                                return _knowledgeItemsSmartRepeater.DataSource.Any();
                            case PreviewType.ReferenceQuotations:
                                return _referenceQuotationsPreviewSmartRepeater.DataSource.Any();
                            default:
                                return false;
                        }
                    }
                    // Every preview type, the browser included, yields false for this command.
                    case PreviewCommand.ScriptErrorsSuppressed:
                    {
                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                                return false;
                            default:
                                return false;
                        }
                    }
                    // For the ReferenceContent preview, Undo is decided by the notes editor's
                    // focus and CanUndo state, just as Redo is.
                    case PreviewCommand.Undo:
                    {
                        if (!hasWritePermission)
                            return false;

                        switch (ActivePreviewType)
                        {
                            case PreviewType.Browser:
                            case PreviewType.Epub:
                            case PreviewType.TextFile:
                                return true;
                            case PreviewType.ReferenceContent:
                                return _referenceNotesEditor.Focused && _referenceNotesEditor.CanUndo;
                            default:
                                return false;
                        }
                    }
                    // Commands without a case are reported as disabled.
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
                return false;
            }
        }
        /// <summary>
        /// Hides each source annotation and links it to the target annotation with the
        /// "SourceAnnotLink" indication. If either argument is null, nothing happens.
        /// RemoveEntityLinksFromSource undoes this by removing those links and making the sources
        /// visible again.
        /// </summary>
        private void RelinkEntityLinkFromSources(IEnumerable<Annotation> annotations, Annotation targetAnnotation)
        {
            //relink from sources to target areas

            if (annotations != null && targetAnnotation != null)
            {
                foreach (var sourceAnnot in annotations)
                {
                    sourceAnnot.Visible = false;
                    this.Project.EntityLinks.Add(sourceAnnot, targetAnnotation, "SourceAnnotLink");
                }
            }
        }
        /// <summary>
        /// Handles only knowledge items that mirror the abstract or the table of contents. It finds
        /// the single link from the item's reference with the matching "PdfAbstract" or
        /// "PdfTableOfContents" indication; for any other mirrored property no link is found and
        /// nothing changes.
        /// </summary>
        private void RemoveEntityLinksFromSource(KnowledgeItem knowledgeItem)
        {
            //if knowledgeItem is a graph title or table of content, delete EntityLinks between this and all mirrored knowledgeItems
            //reset visible property to old setting.

            if (knowledgeItem is null)
                return;

            EntityLink existingEntityLink = null;
            switch (knowledgeItem.MirrorsReferencePropertyId)
            {
                case ReferencePropertyId.Abstract:
                    existingEntityLink = (from entityLink in this.Project.EntityLinks
                                          where entityLink.Source == knowledgeItem.Reference
                                          && entityLink.Indication.Equals("PdfAbstract", StringComparison.Ordinal)
                                          select entityLink).FirstOrDefault();
                    break;

                case ReferencePropertyId.TableOfContents:
                    existingEntityLink = (from entityLink in this.Project.EntityLinks
                                          where entityLink.Source == knowledgeItem.Reference
                                          && entityLink.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)
                                          select entityLink).FirstOrDefault();

                    break;
            }
            // uncheck all annotation marked as visible dependant on source knowledgeItem EntityLinks
            if (existingEntityLink != null)
            {
                // Collects every "SourceAnnotLink" link into the found link's target. ToList
                // copies them first, so the same set can be removed from the project and then
                // walked to restore visibility.
                var dependentEntityLinks = (from entityLink in existingEntityLink.Target.EntityLinks
                                            where entityLink.Target == existingEntityLink.Target
                                            && entityLink.Indication.Equals("SourceAnnotLink", StringComparison.Ordinal)
                                            select entityLink).ToList();
                //remove entityLinks
                this.Project.EntityLinks.RemoveRange(dependentEntityLinks);
                // and set visible property to old setting
                foreach (var eLink in dependentEntityLinks)
                {
                    // Only sources that are annotations are made visible again; links from other
                    // sources are removed without any further change.
                    if (eLink.Source is Annotation annot)
                    {
                        annot.Visible = true;
                    }
                }
                //remove source knowledgeItem EntityLinks
                this.Project.EntityLinks.Remove(existingEntityLink);
            }
        }                
        /// <summary>
        /// Hides the AI key findings tool whenever AI features are off. Otherwise it shows the tool
        /// for the browser-style previews only when the WebView2 browser exists, and for PDF only
        /// when the viewer exists.
        /// </summary>
        private void UpdateToolAiKeyFindings()
        {
            var aiKeyFindingsTool = (ButtonTool)toolbarsManager.Tools["AiKeyFindings"];

            if (!AiConfiguration.AiFeaturesEnabled)
            {
                aiKeyFindingsTool.SharedProps.Visible = false;
                return;
            }

            switch (_activePreviewType)
            {
                case PreviewType.Browser:
                case PreviewType.Epub:
                case PreviewType.TextFile:
                    aiKeyFindingsTool.SharedProps.Visible = _webView2Browser is not null;
                    break;
                case PreviewType.Pdf:
                    aiKeyFindingsTool.SharedProps.Visible = _pdfViewControl is not null;
                    break;
                default:
                    aiKeyFindingsTool.SharedProps.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Enables the Copy tool from IsCommandEnabled, so the toolbar and the command check never
        /// disagree.
        /// </summary>
        private void UpdateToolCopy()
        {
            toolbarsManager.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.Copy);
        }
        /// <summary>
        /// The DrawAnnotations toggle is visible only for a PDF preview with a viewer, and its
        /// checked state is taken from the preview settings. Every other case hides it.
        /// </summary>
        private void UpdateToolDrawAnnotations()
        {
            var tool = (StateButtonTool)toolbarsManager.Tools["DrawAnnotations"];

            switch (_activePreviewType)
            {
                case PreviewType.Pdf:
                    if (_pdfViewControl == null)
                    {
                        tool.SharedProps.Visible = false;
                        return;
                    }

                    tool.SharedProps.Visible = true;
                    tool.Checked = Program.Settings.Preview.DrawAnnotations;
                    return;
            }
            tool.SharedProps.Visible = false;
        }
        /// <summary>
        /// Shows ExportFile only in the main form PDF preview while no password prompt is active.
        /// In that case _pdfViewControl must already be set, because it is read without a null
        /// check.
        /// </summary>
        private void UpdateToolExportFile()
        {
            switch (_activePreviewType)
            {
                case PreviewType.Pdf:
                    switch (Style)
                    {
                        case PreviewControlStyle.MainFormPreview:
                            this.toolbarsManager.Tools["ExportFile"].SharedProps.Visible = !_pdfViewControl.IsPasswordControlActive;
                            break;

                        default:
                            this.toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;
                            break;
                    }
                    break;

                default:
                    this.toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Uses the same visibility rule as ExportFile for the next annotation tool, with the same
        /// requirement that the PDF viewer exists.
        /// </summary>
        private void UpdateToolGoToNextAnnotation()
        {
            switch (_activePreviewType)
            {
                case PreviewType.Pdf:
                    switch (Style)
                    {
                        case PreviewControlStyle.MainFormPreview:
                            this.toolbarsManager.Tools["GoToNextAnnotation"].SharedProps.Visible = !_pdfViewControl.IsPasswordControlActive;
                            break;

                        default:
                            this.toolbarsManager.Tools["GoToNextAnnotation"].SharedProps.Visible = false;
                            break;
                    }
                    break;

                default:
                    this.toolbarsManager.Tools["GoToNextAnnotation"].SharedProps.Visible = false;
                    break;
            }
        }
        #endregion
    }
}
