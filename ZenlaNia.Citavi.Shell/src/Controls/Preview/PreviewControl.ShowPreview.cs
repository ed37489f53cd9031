/*
 * Routes requests to show a knowledge item's file, a reference's location, content, cover, notes,
 * affiliation, quotations or knowledge items into the preview control's views, and holds the
 * matching zoom, page, status bar and event handling. Each public Show method first calls
 * StopObservation, which nulls the active URI, location, knowledge item, address owner and
 * references and detaches observers, so new state is stored only after it. Location previews pass
 * through a chain of helpers: validation, hand-off to a full-screen form, state setup, URI
 * resolution, attachment status checks, then file, browser or entry page display.
 */
#region Using directives

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Net.Cache;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Xml.Linq;
using AnyForm = System.Windows.Forms.Form;
using AnyControl = System.Windows.Forms.Control;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using PageViewMode = pdftron.PDF.PDFViewWPF.PageViewMode;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
#endregion

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        /// <summary>
        /// Shows the file linked to a knowledge item. Status pages for attachments that are
        /// uploading, processing, failing or not yet cached stop the method early. Otherwise the
        /// address is resolved: a local file goes to ShowFile, and a web address is browsed or gets
        /// an entry page depending on the control style. Throws on a null item.
        /// </summary>
        public void ShowKnowledgeItemFilePreview(KnowledgeItem knowledgeItem)
        {
            if (knowledgeItem == null) throw new ArgumentNullException(nameof(knowledgeItem));

            // StopObservation nulls _activeKnowledgeItem and _addressOwner, so both are assigned
            // only after it.
            this.StopObservation();

            this._activeKnowledgeItem = knowledgeItem;
            this._addressOwner = knowledgeItem;

            switch(this.CurrentProjectType)
            {
                case ProjectType.DesktopCloud:
                    // In a cloud project, an attached resource cannot be fetched while the
                    // connection is offline, so the offline page is shown whatever the caching
                    // state.
                    if (this._activeKnowledgeItem.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Offline)
                    {
                        this.ShowCloudAttachmentOffline();
                        return;
                    }

                    switch(this._activeKnowledgeItem.Address.LinkedResourceStatus)
                    {
                        case LinkedResourceStatus.Attaching:         this.ShowCloudAttachmentUpload(this._activeKnowledgeItem.Address);   return;
                        case LinkedResourceStatus.WaitingForServerTransaction:        this.ShowCloudAttachmentProcessed();                                 return;
                        case LinkedResourceStatus.Attached:
                            // The caching status is refreshed before it is read, so the None and
                            // Running checks below see the current state.
                            this._addressOwner.Address.RefreshCachingStatus();

                            // Attachment is cloud but not yet cached
                            if (this._addressOwner.Address.CachingStatus == CachingStatus.None)
                            {
                                // Caching is started without awaiting it and the download page is
                                // shown in the meantime; the call returns at once.
                                this._activeKnowledgeItem.Address.CacheAsync();
                                this.ShowCloudAttachmentDownload(this._activeKnowledgeItem.Address);
                                return;
                            }
                            else if (this._activeKnowledgeItem.Address.CachingStatus == CachingStatus.Running)
                                return;
                            break;
                        default:
                            // Any status carrying the Error flag that is not one of the three
                            // handled cases shows the cloud error page.
                            if (this._activeKnowledgeItem.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                this.ShowCloudAttachmentError();
                                return;
                            }
                            break;
                    }

                    break;
                default:
                    // Outside cloud projects only the Attaching status is intercepted; every other
                    // status goes straight to resolution.
                    switch (this._activeKnowledgeItem.Address.LinkedResourceStatus)
                    {
                        case LinkedResourceStatus.Attaching:
                            this.ShowAttachmentAttaching(this._activeKnowledgeItem.Address);
                            return;
                    }
                    break;
            }

            // A null result means the item has no usable file or link, which gets its own page.
            var resourceUri = this._activeKnowledgeItem.Address.Resolve();

            if (resourceUri == null)
            {
                this.ShowKnowledgeItemHasNoFile();
            }
            else
            {
                this.ActiveUri = resourceUri;

                if (this._activeUri.IsFile)
                {
                    this.ShowFile(PreviewBehaviour.Auto);
                }
                else
                {
                    // Styles not listed here leave the view unchanged for web addresses.
                    switch (this._style)
                    {
                        case PreviewControlStyle.KnowledgeItemFileForm:
                        case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                            this.Browse();
                            break;
                        case PreviewControlStyle.MainFormPreview:
                        case PreviewControlStyle.QuotationSmartRepeater:
                            this.ShowFileEntryPage();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps a single item in a list and forwards to the list overload with the same append
        /// flag.
        /// </summary>
        public void ShowKnowledgeOrganizerPreview(KnowledgeItem knowledgeItem, bool append = false)
        {
            this.ShowKnowledgeOrganizerPreview(new List<KnowledgeItem>() { knowledgeItem }, append);
        }

        /// <summary>
        /// Shows knowledge items in the organizer layout. With append set and a repeater already
        /// present, the given items toggle membership of the current list rather than replacing it;
        /// otherwise the view is rebuilt from the given items alone.
        /// </summary>
        public void ShowKnowledgeOrganizerPreview(IList<KnowledgeItem> knowledgeItems, bool append = false)
        {
            if (knowledgeItems == null) throw new ArgumentNullException(nameof(knowledgeItems));

            if (this._knowledgeItemsSmartRepeater != null && append)
            {
                // Works on a copy, then swaps it in with one ReplaceBy call. Example: current [A,
                // B] and input [B, C] give [A, C], which is then sorted.
                var sourceItems = _knowledgeItemsSmartRepeater.DataSource.ToList();

                foreach (var ki in knowledgeItems)
                {
                    if (sourceItems.Contains(ki))
                        sourceItems.Remove(ki);
                    else
                        sourceItems.Add(ki);
                }

                sourceItems.Sort();

                _knowledgeItemsSmartRepeater.DataSource.ReplaceBy(sourceItems);
            }
            else
            {
                this.StopObservation();
                // The false argument separates this organizer view from the reference-editor view,
                // which passes true.
                this.ShowKnowledgeItems(knowledgeItems, false);
            }
        }

        /// <summary>
        /// The location must not be null here, because its Reference is read before any validation.
        /// </summary>
        public void ShowLocationPreview(Location location, PreviewBehaviour previewBehaviour = PreviewBehaviour.Auto, bool focusIfMaximized = true)
        {
            this.ShowLocationPreview(location, location.Reference, previewBehaviour, focusIfMaximized);
        }

        /// <summary>
        /// Shows a location of a reference. A null location is allowed and shows the page for a
        /// reference without locations. Each helper below may end the call by returning; the order
        /// matters, since the URI must be resolved and state set before status checks and content
        /// display read them.
        /// </summary>
        public void ShowLocationPreview(Location location, Reference reference, PreviewBehaviour previewBehaviour = PreviewBehaviour.Auto, bool focusIfFullScreen = true)
        {
            ValidateLocationPreviewParameters(location, reference);

            if (TryShowInFullScreenForm(location, focusIfFullScreen))
                return;

            InitializeLocationPreviewState(location, reference);

            if (this._activeLocation == null)
            {
                this.ActiveUri = null;
                this.ShowReferenceHasNoLocations();
                return;
            }

            if (!TryResolveLocationUri())
                return;

            if (TryHandleSpecialLocationStatus(location))
                return;

            previewBehaviour = DeterminePreviewBehaviour(previewBehaviour);
            ShowPreviewContent(previewBehaviour);
        }

        #region ShowLocationPreview Helper Methods

        /// <summary>
        /// Validates the parameters passed to ShowLocationPreview
        /// </summary>
        private static void ValidateLocationPreviewParameters(Location location, Reference reference)
        {
            // A non-null location must belong to the given reference by identity, not by equality.
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            if (location != null && !ReferenceEquals(reference, location.Reference))
            {
                throw new ArgumentException(
                    $"Either {nameof(location)} must be null or the {nameof(reference)} parameter must match the location's reference.");
            }
        }

        /// <summary>
        /// Attempts to show the preview in a full screen form if the location is already displayed there.
        /// </summary>
        /// <returns>True if preview was shown in a full screen form, false otherwise</returns>
        private bool TryShowInFullScreenForm(Location location, bool focusIfFullScreen)
        {
            // Only applies when this control lives inside the main form and a location is given.
            if (location == null)
                return false;

            var projectShellForm = this.TopLevelControl as MainForm;
            if (projectShellForm == null)
                return false;

            // Looks for a visible full-screen preview, other than this control's own window, that
            // already shows the same location object.
            var previewFullScreenForm = projectShellForm.ProjectShell._previewFullScreenForms
                .FirstOrDefault(f => f != this.TopLevelControl &&
                                    ReferenceEquals(f.PreviewControl.ActiveLocation, location) &&
                                    f.Visible);

            if (previewFullScreenForm == null)
                return false;

            // Clear preview in this form since it's showing in the full screen form
            if (this.ActivePreviewType != PreviewType.NoPreview)
            {
                // This control's preview is cleared when it shows a different location or a
                // different reference, so the same document is not shown twice.
                if ((!ReferenceEquals(this.ActiveLocation, null) && !ReferenceEquals(this.ActiveLocation, location)) ||
                    !ReferenceEquals(this.ActiveReference, location.Reference))
                {
                    this.ShowNoPreview();
                }
            }

            if (focusIfFullScreen)
            {
                Program.ActivateForm(previewFullScreenForm);
            }

            // Returns true whether or not the full-screen form was focused, so the caller does
            // nothing further here.
            return true;
        }

        /// <summary>
        /// Initializes the preview control state for the location
        /// </summary>
        private void InitializeLocationPreviewState(Location location, Reference reference)
        {
            // Clearing must come first, since StopObservation nulls the fields set below.
            this.StopObservation();

            this._activeLocation = location;
            this._addressOwner = location;
            this._activeReference = reference;

            // Both address owner and address may be null here; the null-conditional calls skip the
            // refresh in that case.
            this._addressOwner?.Address?.RefreshCachingStatus();
        }

        /// <summary>
        /// Resolves and validates the location's URI
        /// </summary>
        /// <returns>True if URI is valid, false otherwise</returns>
        private bool TryResolveLocationUri()
        {
            // A null URI is accepted only for remote attachments, whose file may not be cached
            // yet; every other type gets the invalid address page.
            var resourceUri = this._addressOwner.Address.Resolve();

            if (resourceUri == null && !(this._addressOwner.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote))
            {
                this.ShowLocationHasInvalidAddress();
                return false;
            }

            // ActiveUri may be set to null here for a remote attachment.
            this.ActiveUri = resourceUri;
            return true;
        }

        /// <summary>
        /// Handles special location statuses (attaching, uploading, processing, offline, etc.)
        /// </summary>
        /// <returns>True if a special status was handled, false if normal preview should continue</returns>
        private bool TryHandleSpecialLocationStatus(Location location)
        {
            // Remote attachments are handled only by the cloud checks; the local checks below are
            // skipped for them.
            if (location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
            {
                return TryHandleCloudAttachment(location);
            }

            if (TryHandleLocalAttachment(location))
                return true;

            // Returning true here leaves the view as StopObservation left it, without showing any
            // page.
            if (ShouldSkipForAttachingLocation(location))
                return true;

            return false;
        }

        /// <summary>
        /// Handles cloud attachment preview states
        /// </summary>
        private bool TryHandleCloudAttachment(Location location)
        {
            // Any connectivity state other than Connected counts here, but only when the
            // attachment is attached and has no cached copy; a cached file can still be previewed
            // offline.
            if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected &&
                location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) &&
                location.Address.CachingStatus != CachingStatus.Available)
            {
                this.ShowCloudAttachmentOffline();
                return true;
            }

            switch (location.Address.LinkedResourceStatus)
            {
                // Returns false only when a cached copy is available or the caching status is
                // neither None nor Running, letting the normal preview go ahead.
                case LinkedResourceStatus.Attached:
                    return HandleCloudAttachmentAttached(location);

                case LinkedResourceStatus.Attaching:
                    this.ShowCloudAttachmentUpload(location.Address);
                    return true;

                case LinkedResourceStatus.WaitingForServerTransaction:
                    this.ShowCloudAttachmentProcessed();
                    return true;

                default:
                    if (location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                    {
                        this.ShowCloudAttachmentError();
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Handles cloud attachment in attached state
        /// </summary>
        private bool HandleCloudAttachmentAttached(Location location)
        {
            // Caching is not started while another location of the same reference is attaching;
            // true is returned and no page is shown.
            if (location.Address.CachingStatus == CachingStatus.None)
            {
                // Don't start caching if other locations are also attaching
                if (HasAttachingLocation(location))
                    return true;

                // Caching runs in the background without being awaited; the download page shows
                // its progress.
                location.Address.CacheAsync();
                this.ShowCloudAttachmentDownload(location.Address);
                return true;
            }
            else if (location.Address.CachingStatus == CachingStatus.Running)
            {
                this.ShowCloudAttachmentDownload(location.Address);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles local attachment preview states
        /// </summary>
        private bool TryHandleLocalAttachment(Location location)
        {
            // Applies to non-remote addresses; the attaching page is shown with the address passed
            // along.
            if (location.Address.LinkedResourceStatus == LinkedResourceStatus.Attaching)
            {
                this.ShowAttachmentAttaching(location.Address);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if preview should be deferred because other locations are attaching
        /// </summary>
        private static bool ShouldSkipForAttachingLocation(Location location)
        {
            // Only file attachments are held back; a null address gives a null type, which differs
            // from AttachmentFile and so returns false.
            if (location.Address?.LinkedResourceType != LinkedResourceType.AttachmentFile)
                return false;

            return HasAttachingLocation(location);
        }

        /// <summary>
        /// Checks if the reference has other locations in attaching state
        /// </summary>
        private static bool HasAttachingLocation(Location location)
        {
            // The location itself is excluded from the check. A null reference yields null, which
            // compares unequal to true and so returns false.
            return location.Reference?.Locations.Any(l =>
                l != location &&
                l.Address?.LinkedResourceStatus == LinkedResourceStatus.Attaching) == true;
        }

        /// <summary>
        /// Determines the appropriate preview behavior based on settings
        /// </summary>
        private PreviewBehaviour DeterminePreviewBehaviour(PreviewBehaviour previewBehaviour)
        {
            // Auto is replaced by the setting stored on the active location, which
            // InitializeLocationPreviewState has set.
            if (previewBehaviour == PreviewBehaviour.Auto)
            {
                previewBehaviour = this._activeLocation.PreviewBehaviour;
            }

            // In the main form, a collapsed right pane forces SkipEntryPage unless the form is a
            // full-screen preview form. Example: Auto with the location set to show the entry page
            // and the pane collapsed ends as SkipEntryPage.
            if (previewBehaviour != PreviewBehaviour.SkipEntryPage && this.Style == PreviewControlStyle.MainFormPreview)
            {
                var mainForm = this.TopLevelControl as MainForm;
                if (mainForm != null && mainForm.IsRightPaneCollapsed && !mainForm.IsPreviewFullScreenForm)
                {
                    previewBehaviour = PreviewBehaviour.SkipEntryPage;
                }
            }

            return previewBehaviour;
        }

        /// <summary>
        /// Shows the actual preview content (file or browser)
        /// </summary>
        private void ShowPreviewContent(PreviewBehaviour previewBehaviour)
        {
            try
            {
                // Local files go to ShowFile with the behaviour passed on; non-file addresses are
                // browsed directly or first shown on an entry page.
                if (this._activeUri.IsFile)
                {
                    this.ShowFile(previewBehaviour);
                }
                else if (previewBehaviour == PreviewBehaviour.SkipEntryPage)
                {
                    this.Browse();
                }
                else
                {
                    this.ShowFileEntryPage();
                }
            }
            catch (Exception ex)
            {
                // Any failure while showing is tracked and replaced by the invalid address page
                // instead of being rethrown.
                Telemetry.TrackException(ex);
                this.ShowLocationHasInvalidAddress();
            }
        }

        #endregion

        /// <summary>
        /// Opens the PDF passage linked to a knowledge item. A null item returns at once. Attaching
        /// items, and unresolvable non-remote addresses, end here; all other cases go on to
        /// ShowPdfLinkCoreAsync.
        /// </summary>
        public async Task ShowPdfLinkAsync(AnyForm owner, KnowledgeItem knowledgeItem)
        {
            if (knowledgeItem == null)
                return;

            var address = knowledgeItem.Address;

            // The Error status shows a warning and then still continues to the core call below.
            if (address.LinkedResourceStatus == LinkedResourceStatus.Error)
            {
                CitaviMessageBox.Show(
                    owner,
                    Strings.CouldNotAttachFileBecauseFileIsProbablyNotInOcrFormat,
                    this.ProductName,
                    MessageBoxIcon.Warning,
                    true
                );
            }
            else
            {
                if (address.LinkedResourceStatus == LinkedResourceStatus.Attaching)
                {
                    // While the file is still attaching, the item is only notified of an address
                    // change and nothing is shown.
                    knowledgeItem.NotifyAddressChanged();
                    return;
                }
                else if (address.Resolve() == null && address.LinkedResourceType != LinkedResourceType.AttachmentRemote)
                {
                    // Asks whether to remove the unresolvable link; on OK the address is cleared
                    // by assigning an empty string. Either way the method returns without showing
                    // anything.
                    if (CitaviMessageBox.Show(
                            owner,
                            Strings.DeleteLinkedItemFromKnowledgeItem,
                            this.ProductName,
                            MessageBoxIcon.Asterisk,
                            false) == DialogResult.OK)
                        knowledgeItem.Address = string.Empty;
                    return;
                }
            }

            await this.ShowPdfLinkCoreAsync(owner, knowledgeItem, address).ConfigureAwait(false);
        }

        /// <summary>
        /// Task items get none of the knowledge item's status checks; only a null task returns
        /// early.
        /// </summary>
        public async Task ShowPdfLinkAsync(AnyForm owner, TaskItem taskItem)
        {
            if (taskItem == null)
                return;

            await this.ShowPdfLinkCoreAsync(owner, taskItem, taskItem.Address).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the PDF passage linked to a knowledge item or task. A file that is only remote is cached first, under a
        /// progress dialog. Without a PDF link, a knowledge item shows its file.
        /// </summary>
        private async Task ShowPdfLinkCoreAsync(AnyForm owner, ICitaviEntity entity, LinkedResource address)
        {
            // A null or empty address ends the call before any caching or link lookup.
            if (LinkedResource.IsNullOrEmpty(address)) return;

            address.RefreshCachingStatus();
            // Remote attachments and remote URIs without a cached copy are cached first; the
            // caching task is awaited under a progress dialog owned by the given form.
            if ((address.LinkedResourceType == LinkedResourceType.AttachmentRemote || address.LinkedResourceType == LinkedResourceType.RemoteUri) && address.CachingStatus != CachingStatus.Available)
            {
                var task = await address.StartCacheAsync();
                // StartCacheAsync may hand back null, in which case no dialog is shown and the
                // code goes on with whatever is cached.
                if (task != null) await GenericProgressDialog.RunTask(owner, task);
            }

            // Scans every entity link of the project for one that starts at this entity and
            // carries either PDF indication.
            var hasPdfLink = this.Project.EntityLinks.Any(link => link.Source == entity &&
                (link.Indication == EntityLink.PdfKnowledgeItemIndication || link.Indication == EntityLink.PdfTaskItemIndication));

            // Case order matters: the guarded cases come first, so a knowledge item falls back to
            // its file preview only without a PDF link. A task item without a link shows nothing.
            switch (entity)
            {
                case KnowledgeItem knowledgeItem when hasPdfLink:
                    await this.GoToAnnotation(knowledgeItem, owner);
                    break;
                case TaskItem taskItem when hasPdfLink:
                    await this.GoToAnnotation(taskItem, owner);
                    break;
                case KnowledgeItem knowledgeItem:
                    this.ShowKnowledgeItemFilePreview(knowledgeItem);
                    break;
            }
        }

        /// <summary>
        /// Stores the reference after clearing state; abstractOnly is passed on to choose what
        /// content is shown.
        /// </summary>
        public void ShowReferenceContentPreview(Reference reference, bool abstractOnly = false)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            this.StopObservation();

            this._activeReference = reference;

            this.ShowReferenceContent(abstractOnly);
        }

        public void ShowReferenceCoverPreview(Reference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            this.StopObservation();

            this._activeReference = reference;
            // The parent reference is stored as well, so the cover view and its observers can use
            // it.
            this._parentReference = reference.ParentReference;

            this.ShowReferenceCover();
        }

        public void ShowReferenceEditorOverviewKnowledgeItemPreview(KnowledgeItem knowledgeItem, bool append = false)
        {
            this.ShowReferenceEditorOverviewKnowledgeItemPreview(new List<KnowledgeItem>() { knowledgeItem }, append);
        }

        /// <summary>
        /// Same toggle-and-sort logic as ShowKnowledgeOrganizerPreview, but a rebuilt view passes
        /// true to ShowKnowledgeItems.
        /// </summary>
        public void ShowReferenceEditorOverviewKnowledgeItemPreview(IList<KnowledgeItem> knowledgeItems, bool append = false)
        {
            if (knowledgeItems == null) throw new ArgumentNullException(nameof(knowledgeItems));

            if (this._knowledgeItemsSmartRepeater != null && append)
            {
                var sourceItems = _knowledgeItemsSmartRepeater.DataSource.ToList();

                foreach (var ki in knowledgeItems)
                {
                    // An item already listed is removed, a new one added; passing the same item
                    // twice therefore adds and then removes it again.
                    if (sourceItems.Contains(ki))
                        sourceItems.Remove(ki);
                    else
                        sourceItems.Add(ki);
                }

                sourceItems.Sort();

                _knowledgeItemsSmartRepeater.DataSource.ReplaceBy(sourceItems);
            }
            else
            {
                this.StopObservation();
                this.ShowKnowledgeItems(knowledgeItems, true);
            }
        }

        public void ShowReferenceAffiliationPreview(Reference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            this.StopObservation();

            this._activeReference = reference;

            this.ShowReferenceAffiliation();
        }

        public void ShowReferenceNotesPreview(Reference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            this.StopObservation();

            this._activeReference = reference;

            this.ShowReferenceNotes();
        }

        public void ShowReferenceQuotationsPreview(QuotationSmartRepeater smartRepeater)
        {
            // The quotations view takes its data from the given repeater rather than from a
            // reference.
            if (smartRepeater == null) throw new ArgumentNullException(nameof(smartRepeater));

            this.StopObservation();

            this.ShowReferenceQuotations(smartRepeater);
        }

        private void ShowProgressBar()
        {
            // Returns early when already visible, so repeated calls cause no redraw.
            if (this.statusBar.Panels["Progress"].Visible) return;

            try
            {
                // BeginUpdate and EndUpdate batch the change; the Refresh in finally repaints the
                // status bar at once even if setting visibility fails.
                this.statusBar.BeginUpdate();

                this.statusBar.Panels["Progress"].Visible = true;
            }
            finally
            {
                this.statusBar.EndUpdate();
                this.statusBar.Refresh();
            }
        }

        private void HideProgressBar()
        {
            // Like ShowProgressBar, this returns early when the panel is already hidden.
            if (!this.statusBar.Panels["Progress"].Visible) return;

            try
            {
                this.statusBar.BeginUpdate();

                this.statusBar.Panels["Progress"].Visible = false;
            }
            finally
            {
                this.statusBar.EndUpdate();
                this.statusBar.Refresh();
            }
        }

        /// <summary>
        /// Shows the zoom panels if hidden; if already visible, only the fit-width and fit-height
        /// panels are updated. Both fit panels appear only for a PDF preview that has a viewer.
        /// </summary>
        private void ShowZoomBar()
        {
            if (this.statusBar.Panels["ZoomIn"].Visible)
            {
                this.statusBar.Panels["FitWidth"].Visible = this._activePreviewType == PreviewType.Pdf && this._pdfViewControl != null;
                this.statusBar.Panels["FitHeight"].Visible = this._activePreviewType == PreviewType.Pdf && this._pdfViewControl != null;
            }
            else
            {
                try
                {
                    this.statusBar.BeginUpdate();

                    this.statusBar.Panels["ZoomIn"].Visible = true;
                    this.statusBar.Panels["ZoomOut"].Visible = true;
                    this.statusBar.Panels["ZoomValue"].Visible = true;
                    this.statusBar.Panels["FitWidth"].Visible = this._activePreviewType == PreviewType.Pdf && this._pdfViewControl != null;
                    this.statusBar.Panels["FitHeight"].Visible = this._activePreviewType == PreviewType.Pdf && this._pdfViewControl != null;
                }
                finally
                {
                    this.statusBar.EndUpdate();
                }
            }
        }

        private void StopObservation()
        {
            // Clearing the URI and per-item fields first means any later Show method starts from
            // an empty state.
            this.ActiveUri = null;

            this._activeLocation = null;
            this._activeKnowledgeItem = null;
            this._addressOwner = null;

            // The parent cover observer is detached only when a parent exists, before the
            // reference's own cover observer.
            if (this._observingReferenceCover)
            {
                if (this._parentReference != null) this.ObserveParentReferenceCover(false);
                this.ObserveReferenceCover(false);
            }

            // The affiliation and notes editors are validated only while their page is active and
            // before their observers are detached.
            if (this._activePreviewType == PreviewType.ReferenceAffiliation && this._referenceAffiliationEditor != null)
                this._referenceAffiliationEditor.Validate();
            if (this._observingReferenceAffiliation) this.ObserveReferenceAffiliation(false);

            if (this._activePreviewType == PreviewType.ReferenceNotes && this._referenceNotesEditor != null)
                _referenceNotesEditor.Validate();
            if (this._observingReferenceNotes) this.ObserveReferenceNotes(false);

            // The references are cleared only after the unsubscribe calls above have run with them
            // still set.
            this._activeReference = null;
            this._parentReference = null;

            // Observers are detached, but the repeater field itself stays set, which lets the
            // append path of the knowledge item methods keep working on it.
            if (this._knowledgeItemsSmartRepeater != null)
            {
                this.ObserveProjectAllKnowledgeItems(false);
                this.ObserveKnowledgeItemsSmartRepeater(false);
            }

            if (this._referenceQuotationsSourceSmartRepeater != null)
            {
                this.ObserveReferenceQuotationsSourceSmartRepeater(false);
                this.ObserveReferenceQuotationsPreviewSmartRepeater(false);
                // The quotations source repeater is dropped so a later call does not detach its
                // observers twice.
                this._referenceQuotationsSourceSmartRepeater = null;
            }
        }

        /// <summary>
        /// Fits a control's width to the tab page and stacks the given controls below it. Width is
        /// the space left of the tab width after the control's left edge and a 35 pixel margin,
        /// kept between 200 and 800 scaled pixels. Example at 100% scaling: tab 600, left 20 gives
        /// 545; tab 1200 gives 800.
        /// </summary>
        private void Wrap(AnyControl control, params WrapInfo[] dependentControls)
        {
            control.Width = Math.Min(Control2.ScaleX(800), Math.Max(Control2.ScaleX(200), this.mainTabControl.Width - control.Left - Control2.ScaleX(35)));

            if (dependentControls == null || dependentControls.Length == 0) return;

            // The first dependent control is placed below the resized control using its own scaled
            // gap.
            dependentControls[0].PushedControl.Top = control.Bottom + Control2.ScaleY(dependentControls[0].BottomToTopDistance);
            for (var i = 1; i < dependentControls.Length; i++)
            {
                dependentControls[i].PushedControl.Top = dependentControls[i - 1].PushedControl.Bottom + Control2.ScaleY(dependentControls[1].BottomToTopDistance);
            }
        }

        /// <summary>
        /// Fills the editor with the template, its {0} replaced by the value, and sets the value in bold.
        /// </summary>
        private void FormatStringBold(TextEditor textEditor, string template, string value)
        {
            // A null value is treated as empty, which leaves the text formatted with nothing made
            // bold.
            value = value ?? string.Empty;
            textEditor.ResetText();
            textEditor.Text = string.Format(template, value);

            // The bold range starts where {0} sits in the template, which matches the formatted
            // text as long as nothing before the placeholder changes length. Example: "File {0}
            // missing" with "a.pdf" bolds five characters from index 5.
            var start = template.IndexOf("{0}", StringComparison.Ordinal);
            if (start == -1 || value.Length == 0) return;

            textEditor.Select(start, value.Length);
            textEditor.SelectionFont = new System.Drawing.Font(textEditor.Font, System.Drawing.FontStyle.Bold);
            // Collapsing the selection afterwards leaves no visible highlight in the editor.
            textEditor.Select(0, 0);
        }

        /// <summary>
        /// Greys out every part of the editor's text that stands in round brackets, brackets included.
        /// </summary>
        private void FormatBracketsFontGray(TextEditor textEditor)
        {
            var text = textEditor.Text;
            // Each search resumes after the last closing bracket. Example: "Smith (2001) and
            // (ed.)" greys "(2001)" and "(ed.)". An opening bracket without a closing one ends the
            // loop.
            var start = text.IndexOf('(');
            while (start != -1)
            {
                var end = text.IndexOf(')', start);
                if (end == -1) break;

                textEditor.Select(start, end - start + 1);
                textEditor.SelectionColor = ZenlaNia.Drawing.KnownColors.FontGray;
                start = text.IndexOf('(', end);
            }
            textEditor.Select(0, 0);
        }

        /// <summary>
        /// Sets the zoom of the active viewer as a percentage. The suspension flag is set during
        /// the change and restored to its earlier value in finally rather than cleared, so calls
        /// made while events were already suspended leave them suspended. Errors are shown in a
        /// message box instead of being thrown.
        /// </summary>
        public void Zoom(int value)
        {
            var eventsSuspended = this._eventsSuspended;

            try
            {
                this._eventsSuspended = true;

                switch (ActivePreviewType)
                {
                    case PreviewType.Browser:
                    case PreviewType.Epub:
                    case PreviewType.TextFile:
                        // Browser, EPUB and text previews share the web view; 150 becomes a zoom
                        // factor of 1.5, and the percentage is kept in _lastBrowserZoom.
                        double zoomFactor = value;
                        this._webView2Browser.ZoomFactor = zoomFactor / 100;
                        this._lastBrowserZoom = value;
                        break;
                    case PreviewType.ImageViewer:
                        var imgNewZoom = Convert.ToDouble(value) / 100;
                        this._imageViewer.Zoom = imgNewZoom;
                        break;
                    case PreviewType.Pdf:

                        // Min and Max zoom are 10% and 1000%
                        value = Math.Max(10, Math.Min(1000, value));

                        // The viewer is switched to free zoom mode before the zoom is set, leaving
                        // any fit-page or fit-width mode.
                        this._pdfViewControl.PageViewMode = PageViewMode.e_zoom;

                        var pdfNewZoom = value / 100.0;
                        this._pdfViewControl.CurrentZoom = pdfNewZoom;
                        break;
                    case PreviewType.ReferenceCover:
                        var refNewZoom = Convert.ToDouble(value) / 100;
                        this._referenceCoverImageViewer.Zoom = refNewZoom;
                        // Returns before the caption and _currentZoom are updated, so the cover
                        // zoom is not shown in the zoom toolbar.
                        return;
                    default:
                        return;
                }

                // Only reached for browser, text, image and PDF previews; preview types without
                // zoom return above without touching the caption.
                this.zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = value + "%";
                this._currentZoom = value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this.TopLevelControl,
                    ex.Message,
                    this.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
            finally
            {
                this._eventsSuspended = eventsSuspended;
            }
        }

        /// <summary>
        /// Applies a fit mode; FitPage fits the whole page and every other value fits the width.
        /// For PDF and images the caption and _currentZoom are then read back from the viewer,
        /// since the fit mode sets the zoom itself.
        /// </summary>
        public void Zoom(PageZoom pageZoom)
        {
            switch (ActivePreviewType)
            {
                case PreviewType.Pdf:

                    switch (pageZoom)
                    {
                        case PageZoom.FitPage:
                            this._pdfViewControl.PageViewMode = PageViewMode.e_fit_page;
                            break;
                        default:
                            this._pdfViewControl.PageViewMode = PageViewMode.e_fit_width;
                            break;
                    }

                    var eventsSuspended = this._eventsSuspended;

                    try
                    {
                        this._eventsSuspended = true;

                        // Example: a viewer zoom of 1.254 gives 125.4, which Convert.ToInt32
                        // rounds to 125, so caption and field both read 125.
                        this.zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = Convert.ToInt32(this._pdfViewControl.CurrentZoom * 100) + "%";
                        this._currentZoom = Convert.ToInt32(this._pdfViewControl.CurrentZoom * 100);
                    }
                    finally
                    {
                        this._eventsSuspended = eventsSuspended;
                    }

                    break;

                case PreviewType.ImageViewer:
                    switch (pageZoom)
                    {
                        case PageZoom.FitPage:
                            this._imageViewer.ZoomMode = GdPicture.ViewerZoomMode.ZoomModeFitToViewer;
                            break;
                        default:
                            this._imageViewer.ZoomMode = GdPicture.ViewerZoomMode.ZoomModeWidthViewer;
                            break;
                    }
                    var evSuspended = this._eventsSuspended;

                    try
                    {
                        this._eventsSuspended = true;

                        this.zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = Convert.ToInt32(this._imageViewer.Zoom * 100) + "%";
                        this._currentZoom = Convert.ToInt32(this._imageViewer.Zoom * 100);
                    }
                    finally
                    {
                        this._eventsSuspended = evSuspended;
                    }
                    break;

                // The cover viewer gets its fit mode, but the caption and _currentZoom are left as
                // they were.
                case PreviewType.ReferenceCover:
                    switch (pageZoom)
                    {
                        case PageZoom.FitPage:
                            this._referenceCoverImageViewer.SetZoomFitViewer();
                            break;
                        default:
                            this._referenceCoverImageViewer.SetZoomWidthViewer();
                            break;
                    }
                    break;
            }
        }

        #region AnyControl Events

        private void deleteLocationLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Removing a location needs an active location and write permission, and only happens
            // after the user confirms with OK.
            if (this._activeLocation == null || !this.HasWritePermissions) return;

            if (MessageBox.Show(this.TopLevelControl, Strings.DeleteLocationFromForm, this.ProductName, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                this._activeLocation.Reference.Locations.Remove(this._activeLocation);
            }
        }

        private void editLocationLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this._activeLocation == null) return;
            // Without a project shell form as the top-level window, the click does nothing.
            var projectShellForm = this.TopLevelControl as ProjectShellForm;
            if (projectShellForm == null) return;

            projectShellForm.ProjectShell.ShowLocationForm(projectShellForm, this._activeLocation);
        }

        /// <summary>
        /// Re-fits the info editor of the current message page, and the link label below it, to the
        /// new width. Preview types not listed here need no layout. The gap values are unscaled
        /// pixels that Wrap scales.
        /// </summary>
        private void mainTabControl_Resize(object sender, EventArgs e)
        {
            switch (this.ActivePreviewType)
            {
                case PreviewType.Download:
                    this.Wrap(this.downloadInfoTextEditor, new WrapInfo(this.downloadStatusLabel, 5));
                    break;
                case PreviewType.Error:
                    this.Wrap(this.errorInfoEditor);
                    break;
                case PreviewType.FileEntryPage:
                    this.Wrap(this.fileEntryPageInfoEditor, new WrapInfo(this.fileEntryPageSkipEntryPageLabel, 10));
                    break;
                case PreviewType.FileNotFound:
                    this.Wrap(this.fileNotFoundInfoEditor, new WrapInfo(this.fileNotFoundDeleteLocationLabel, 10));
                    break;
                case PreviewType.FileTypeNotSupported:
                    this.Wrap(this.fileTypeNotSupportedInfoEditor);
                    break;
                case PreviewType.ImageViewerEntryPage:
                    this.Wrap(this.imageViewerInfoEditor, new WrapInfo(this.imageViewerSkipEntryPageLabel, 10));
                    break;
                case PreviewType.LocationHasInvalidAddress:
                    this.Wrap(this.locationHasInvalidAddressInfoEditor, new WrapInfo(this.locationHasInvalidAddressDeleteLocationLabel, 10));
                    break;
                case PreviewType.MediaPlayerEntryPage:
                    this.Wrap(this.mediaPlayerInfoEditor, new WrapInfo(this.mediaPlayerSkipEntryPageLabel, 10));
                    break;
                case PreviewType.NoPreview:
                    this.Wrap(this.noPreviewTitleLabel);
                    break;
                case PreviewType.WindowsPreviewEntryPage:
                    this.Wrap(this.windowsPreviewInfoEditor, new WrapInfo(this.windowsPreviewSkipEntryPageLabel, 10));
                    break;
            }
        }

        /// <summary>
        /// Only matters while the cover page is shown; a reset or a cover path change on the parent
        /// reloads the cover, unless the status is LocalReferenceCoverOK.
        /// </summary>
        private void parentReferenceCover_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var reference = sender as Reference;
            if (reference == null) return;

            var citaviPropertyChangedEvent = e as CitaviPropertyChangedEventArgs;
            var propertyDescriptor = citaviPropertyChangedEvent?.PropertyDescriptor as ReferencePropertyDescriptor;

            switch (this.ActivePreviewType)
            {
                case PreviewType.ReferenceCover:
                    if (citaviPropertyChangedEvent?.IsReset == true || ReferenceEquals(propertyDescriptor, ReferencePropertyDescriptor.CoverPath))
                    {
                        if (this.ReferenceCoverStatus != CoverControlStatus.LocalReferenceCoverOK)
                            this.ResetCover();
                    }
                    break;
            }
        }

        private void pdfPageDownButton_Click(object sender, EventArgs e)
        {
            if (this._pdfViewControl == null) return;

            this._pdfViewControl.NextPage();
        }

        /// <summary>
        /// Enter is swallowed on key down so it adds no character and causes no default key
        /// handling; the page jump happens on key up.
        /// </summary>
        private void pdfPageNumberEditor_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        private void pdfPageNumberEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control characters such as backspace reach the editor; any other key
            // press is marked handled and dropped.
            e.Handled = !char.IsControl(e.KeyChar) && !char.IsNumber(e.KeyChar);
        }

        private void pdfPageNumberEditor_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    // Moving focus to the PDF host makes the editor lose focus, which runs the
                    // Leave handler that applies the page number.
                    this.pdfWpfElementHost.Focus();
                    break;
            }
        }

        private void pdfPageNumberEditor_Leave(object sender, EventArgs e)
        {
            if (this._pdfViewControl == null) return;

            var textValue = this.pdfPageNumberEditor.Text;

            // Text that is not a whole number leaves the current page unchanged.
            if (!int.TryParse(textValue, out int newPageNumber))
                return;

            // Numbers above the page count are clamped. Example: 250 in a 120-page document goes
            // to page 120, and the editor is rewritten to show 120.
            if (this._pdfViewControl.PageCount < newPageNumber)
                newPageNumber = this._pdfViewControl.PageCount;

            this._pdfViewControl.CurrentPage = newPageNumber;
            this.pdfPageNumberEditor.Text = newPageNumber.ToString();
        }

        private void pdfPageUpButton_Click(object sender, EventArgs e)
        {
            if (this._pdfViewControl == null) return;

            this._pdfViewControl.PreviousPage();
        }

        /// <summary>
        /// Reacts to changes on the active reference while the cover page is shown. A reset or a
        /// ParentReference change moves the parent observer to the current parent; a reset or a
        /// CoverPath change always reloads the cover.
        /// </summary>
        private void referenceCover_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var reference = sender as Reference;
            if (reference == null) return;

            var citaviPropertyChangedEvent = e as CitaviPropertyChangedEventArgs;
            var propertyDescriptor = citaviPropertyChangedEvent?.PropertyDescriptor as ReferencePropertyDescriptor;

            if (this._activePreviewType != PreviewType.ReferenceCover) return;

            if (citaviPropertyChangedEvent?.IsReset == true)
            {
                // The old parent's observer is detached before the field is overwritten, otherwise
                // it could no longer be reached to detach it.
                if (this._parentReference != null) this.ObserveParentReferenceCover(false);
                this._parentReference = this._activeReference.ParentReference;
                if (this._parentReference != null) this.ObserveParentReferenceCover(true);
                this.ResetCover();
            }
            else if (ReferenceEquals(propertyDescriptor, ReferencePropertyDescriptor.CoverPath))
            {
                this.ResetCover();
            }
            else if (ReferenceEquals(propertyDescriptor, ReferencePropertyDescriptor.ParentReference))
            {
                if (this._parentReference != null) this.ObserveParentReferenceCover(false);
                this._parentReference = this._activeReference.ParentReference;
                if (this._parentReference != null) this.ObserveParentReferenceCover(true);
                // After a parent change, the cover is reloaded only when the status is not
                // LocalReferenceCoverOK.
                if (this.ReferenceCoverStatus != CoverControlStatus.LocalReferenceCoverOK) this.ResetCover();
            }
        }

        #endregion

    }
}
