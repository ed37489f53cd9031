/*
 * Shows the cover image of a Reference in a WinForms user control, falls back to its parent
 * reference's cover, and takes image or PDF files dropped onto it as a new cover. Setting
 * Reference subscribes to PropertyChanged on the reference and on its parent. Those handlers,
 * visibility changes and the setter all lead to Reset, which resolves the cover URI, shows it in
 * the image viewer and records the outcome in Status. In cloud projects Reset first shows
 * attaching, caching or error text in the label instead. The drag handlers share
 * _dragEnterAllowedEffect: OnDragEnter records the permitted effects, OnDragOver picks move or
 * copy from them, and OnDragDrop reads them before clearing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using GdPicture;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using static System.UriUtility;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    /// <summary>
    /// Reset returns early without touching Status when the control is hidden or has no reference,
    /// so Status can still describe an earlier reference until the control is shown again.
    /// </summary>
    public class CoverControl : CitaviUserControl
    {
        #region Variables

        /// <summary>
        /// Docked to fill like the viewer; its text is what the user sees whenever the viewer is
        /// hidden.
        /// </summary>
        private ZenlaNia.Controls.Label coverLabel;
        /// <summary>
        /// Shared by every instance and built once in the static constructor at size 7 from the
        /// environment's default font name.
        /// </summary>
        private static Font _coverLabelFont;
        private ImageViewer mainImageViewer;
        /// <summary>
        /// Holds _reference.ParentReference as it was last read. The Reference setter and
        /// reference_PropertyChanged refresh it, and they always remove the handler from the old
        /// parent before adding it to the new one.
        /// </summary>
        private Reference _parentReference;
        private Reference _reference;
        /// <summary>
        /// The effects the current drag may use, captured by OnDragEnter; None means the drag was
        /// rejected, and OnDragLeave and OnDragDrop set it back to None.
        /// </summary>
        private DragDropEffects _dragEnterAllowedEffect = DragDropEffects.None;

        #endregion

        static CoverControl()
        {
            _coverLabelFont = new Font(ZenlaNia.Environment.DefaultFont.Name, 7);
        }

        public CoverControl()
        {
            InitializeComponent();
            // Lets the control take focus when it is selected.
            SetStyle(ControlStyles.Selectable, true);
        }

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Reference Reference
        {
            get => _reference;
            set
            {
                // Same instance: the subscriptions and the displayed cover stay as they are and
                // Reset is skipped.
                if (value == _reference) return;

                // The handlers come off the old reference and its parent before the fields change,
                // so objects no longer shown stop calling Reset on this control.
                if (_reference != null) ObserveReference(false);
                if (_parentReference != null) ObserveParentReference(false);

                _reference = value;

                // Reset does nothing for a null reference, so clearing it leaves the viewer
                // contents and Status as they were.
                if (_reference == null) _parentReference = null;
                else
                {
                    ObserveReference(true);
                    // The parent is read once here; later parent changes arrive through
                    // reference_PropertyChanged.
                    _parentReference = _reference.ParentReference;
                    if (_parentReference != null) ObserveParentReference(true);
                }

                Reset();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CoverControlStatus Status { get; private set; }

        public Size ImageSize
        {
            get
            {
                // The viewer's page size is given only after a cover was displayed successfully,
                // whether the reference's own or the parent's; every other status, including
                // errors, yields Size.Empty.
                if (Status == CoverControlStatus.LocalReferenceCoverOK || Status == CoverControlStatus.ParentReferenceCoverOK) return new Size(mainImageViewer.PageWidth, mainImageViewer.PageHeight);
                return Size.Empty;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates straight to the viewer without checking Status.
        /// </summary>
        public void Copy() => mainImageViewer.CopyToClipboard();

        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal are the PropertyChanged handlers removed, so the
            // references stop holding this control through their event lists.
            if (disposing)
            {
                if (_reference != null)
                {
                    ObserveReference(false);
                    _reference = null;
                }

                if (_parentReference != null)
                {
                    ObserveParentReference(false);

                    _parentReference = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// start adds the handler and otherwise removes it; callers check the field for null first
        /// and pair each add with a remove before replacing the field.
        /// </summary>
        private void ObserveReference(bool start)
        {
            if (start) _reference.PropertyChanged += reference_PropertyChanged;
            else _reference.PropertyChanged -= reference_PropertyChanged;
        }

        private void ObserveParentReference(bool start)
        {
            if (start) _parentReference.PropertyChanged += parentReference_PropertyChanged;
            else _parentReference.PropertyChanged -= parentReference_PropertyChanged;
        }

        /// <summary>
        /// Resolves _reference.CoverPath and tries the parent's cover when the local one is
        /// missing, is not a file, or fails to load, then sets Status. Each error or no-cover
        /// outcome goes through ResetStatus, which hides and clears the viewer.
        /// </summary>
        public void Reset(PreviewBehaviour behaviour = default)
        {
            // Property-change and progress callbacks can arrive on other threads, so the call is
            // posted to the UI thread asynchronously with the same argument and this invocation
            // returns.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Reset(behaviour)));
                return;
            }

            // A hidden control skips the work; OnVisibleChanged calls Reset again when it is
            // shown.
            if (!Visible || _reference == null) return;

            try
            {
                Uri coverUri = null;
                try
                {
                    coverUri = _reference.CoverPath.Resolve();
                }
                catch (AggregateException aggregateException)
                {
                    // An AggregateException from Resolve is taken as a connectivity failure: it is
                    // traced at verbose level with the reference id, and the local cover is marked
                    // as an error without trying the parent.
                    Telemetry.TrackTrace("Failed to resolve cover path due to cloud connectivity issue", SeverityLevel.Verbose, new("Exception", aggregateException.ToString()), new("ReferenceId", _reference.Id.ToString() ));
                    Status = CoverControlStatus.LocalReferenceCoverError;
                    ResetStatus();
                    return;
                }
                
                // In cloud projects the viewer is hidden and the label is reset to the placeholder
                // first, so each early return below leaves the label showing instead of an old
                // image.
                if (Project.ProjectType == ProjectType.DesktopCloud)
                {
                    mainImageViewer.Visible = false;
                    Localize();
                    switch (_reference.CoverPath.LinkedResourceStatus)
                    {
                        case LinkedResourceStatus.Attaching:
                            // A pending task shows the waiting text, any other state shows the
                            // attaching text, and the progress handler then replaces it with a
                            // percentage.
                            BackgroundTask attachingTask = _reference.CoverPath.GetAttachingTask();
                            if (attachingTask.Status == BackgroundTaskStatus.Pending)
                                coverLabel.Text = Strings.LinkedResource_Waiting;
                            else
                                coverLabel.Text = Strings.LinkedResource_Cover_Attaching;
                            // Progress may be reported from a worker thread, so the label is
                            // updated through Invoke when the label needs it.
                            attachingTask.Progress.ProgressChanged += (o, e) =>
                            {
                                if (coverLabel.InvokeRequired) coverLabel.Invoke(new MethodInvoker(() => coverLabel.Text = StringUtility.FormatString(Strings.LinkedResource_Cover_AttachingPercentage, e.Percentage)));
                                else coverLabel.Text = StringUtility.FormatString(Strings.LinkedResource_Cover_AttachingPercentage, e.Percentage);
                            };
                            // Returns without touching Status, so Status keeps its previous value
                            // while the cover is being attached.
                            return;

                        case LinkedResourceStatus.WaitingForServerTransaction:
                            coverLabel.Text = Strings.LinkedResource_Cover_WaitingForServerTransaction;
                            return;

                        case LinkedResourceStatus.Attached:
                            if (_reference.CoverPath.CachingStatus == CachingStatus.Available) return;
                            // A resolved URI that is not a file means the cover is remote and not
                            // cached yet: the caching state is refreshed, caching is started, and
                            // its progress is shown in the label. A null URI compares as not false
                            // and falls through to the no-cover handling below.
                            if (coverUri?.IsFile == false)
                            {
                                _reference.CoverPath.RefreshCachingStatus();
                                _reference.CoverPath.CacheAsync();
                                var cachingTask = _reference.CoverPath.GetCachingTask();
                                if (cachingTask != null)
                                {
                                    cachingTask.Progress.ProgressChanged += (o, e) =>
                                    {
                                        if (coverLabel.InvokeRequired) coverLabel.Invoke(new MethodInvoker(() => coverLabel.Text = StringUtility.FormatString(Strings.LinkedResource_Cover_CachingPercentage, e.Percentage)));
                                        else coverLabel.Text = StringUtility.FormatString(Strings.LinkedResource_Cover_CachingPercentage, e.Percentage);
                                    };
                                }
                                return;
                            }
                            // A file URI continues to the ordinary display logic below.
                            break;
                        default:
                            // LinkedResourceStatus is tested as flags, so any status carrying
                            // Error ends here; statuses without it fall through to the normal
                            // display path.
                            if (_reference.CoverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                if (_reference.CoverPath.Exception is MaxAttachmentSizeExceededException)
                                {
                                    coverLabel.Text = Strings.LinkedResource_AttachmentMaxSizeExceeded;
                                }
                                else
                                {
                                    coverLabel.Text = Strings.LinkedResource_Cover_Error;
                                }
                                Status = CoverControlStatus.NoCover;
                                ResetStatus();
                                return;
                            }
                            break;
                    }
                }

                if (coverUri == null || !coverUri.IsFile) // _reference.CoverPath is not set or is not a file.
                {
                    if (_parentReference == null)
                    {
                        Status = CoverControlStatus.NoCover;
                        ResetStatus();
                    }
                    else // _parentReference is set...
                    {
                        // Parent fallback: only a parent cover that resolves to a file is
                        // displayed; the parent's cloud status is not examined.
                        coverUri = _parentReference.CoverPath.Resolve();

                        if (coverUri == null || !coverUri.IsFile)
                        {
                            Status = CoverControlStatus.NoCover;
                            ResetStatus();
                        }
                        else
                        {
                            // Display failures here are caught and turned into an error status. In
                            // the local branch below, an exception from DisplayFromFile reaches
                            // the outer catch and a message box instead.
                            var status = GdPictureStatus.OK;
                            try
                            {
                                // Important: GdViewer WILL throw unavoidable exceptions, which we have to ignore!
                                status = mainImageViewer.DisplayFromFile(GetLocalPathSafe(coverUri));
                            }
                            catch (Exception e)
                            {
                                // handle silently;
                                Telemetry.TrackException(e);
                                status = GdPictureStatus.GenericError;
                            }

                            if (status == GdPictureStatus.OK)
                            {
                                // The viewer becomes visible only after a successful load here,
                                // whereas the local branch shows it before loading.
                                mainImageViewer.Visible = true;
                                Status = CoverControlStatus.ParentReferenceCoverOK;
                            }
                            else
                            {
                                Status = CoverControlStatus.ParentReferenceCoverError;
                                ResetStatus();
                            }
                        }
                    }
                }
                else
                {
                    // Shown before loading; a failed load ends in ResetStatus, which hides the
                    // viewer again unless the parent cover loads.
                    mainImageViewer.Visible = true;
                    var status = mainImageViewer.DisplayFromFile(GetLocalPathSafe(coverUri));
                    // Example: the local file fails to load and the parent has a file cover that
                    // loads, giving ParentReferenceCoverOK; if the parent has no file cover or it
                    // also fails, the result is LocalReferenceCoverError.
                    if (status == GdPictureStatus.OK)
                    {
                        Status = CoverControlStatus.LocalReferenceCoverOK;
                    }
                    else if (_parentReference != null)
                    {
                        coverUri = _parentReference.CoverPath.Resolve();
                        if (coverUri == null || !coverUri.IsFile)
                        {
                            Status = CoverControlStatus.LocalReferenceCoverError;
                            ResetStatus();
                        }
                        else
                        {
                            mainImageViewer.Visible = true;
                            status = mainImageViewer.DisplayFromFile(GetLocalPathSafe(coverUri));
                            if (status == GdPictureStatus.OK)
                            {
                                Status = CoverControlStatus.ParentReferenceCoverOK;
                            }
                            else
                            {
                                Status = CoverControlStatus.LocalReferenceCoverError;
                                ResetStatus();
                            }
                        }
                    }
                    else
                    {
                        Status = CoverControlStatus.LocalReferenceCoverError;
                        ResetStatus();
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure is logged and shown to the user, and Status is left as it was.
                Telemetry.TrackException(e);
                MessageBox.Show(TopLevelControl, e.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Only the no-cover and error statuses hide and clear the viewer; the two OK statuses
        /// leave it alone, so callers must set Status before calling this.
        /// </summary>
        private void ResetStatus()
        {
            switch (Status)
            {
                case CoverControlStatus.NoCover:
                case CoverControlStatus.LocalReferenceCoverError:
                case CoverControlStatus.ParentReferenceCoverError:
                    mainImageViewer.Visible = false;
                    mainImageViewer.Clear();
                    break;
            }
        }

        /// <summary>
        /// Called on load and at the start of each cloud-project Reset, so it also replaces any
        /// progress or error text left in the label.
        /// </summary>
        public void Localize()
        {
            coverLabel.Text = Tools.MainForm_PreviewShowCover;
            coverLabel.Font = _coverLabelFont;
            // Example: a 400×400 control and a 38×15 label give (181, 192), the designer's
            // location.
            coverLabel.Location = new Point((Width - coverLabel.Width) / 2, (Height - coverLabel.Height) / 2);
        }

        #endregion

        /// <summary>
        /// Applies the first dropped file as the cover. A PDF is rendered to a bitmap of page 1 and
        /// stored through SetCoverFromBitmap. Another recognized format becomes a LinkedResource,
        /// moved or copied by the effect chosen in OnDragOver. An unknown format is ignored.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            try
            {
                // Covers are only allowed to be moved or copied, thus only allow those actions. Otherwise simply return.
                if (!_dragEnterAllowedEffect.HasFlag(DragDropEffects.Move) && !_dragEnterAllowedEffect.HasFlag(DragDropEffects.Copy))
                {
                    base.OnDragDrop(drgevent);
                    return;
                }

                // OnDragEnter only allows a drop when FileDrop holds at least one file; only the
                // first path is used, and any further files are ignored.
                var fileInfo = new FileInfo(((string[]) drgevent.Data.GetData(DataFormats.FileDrop))[0]);
                Uri cover = _reference.CoverPath.Resolve();
                // Dropping the file that already is the cover changes nothing.
                if (cover != null && cover.Equals(new Uri(fileInfo.FullName)))
                {
                    base.OnDragDrop(drgevent);
                    return;
                }

                var imaging = new GdPictureImaging();
                var format = imaging.GetDocumentFormatFromFile(fileInfo.FullName);
                switch (format)
                {
                    case GdPicture.DocumentFormat.DocumentFormatPDF:
                        try
                        {
                            var document = new Document(fileInfo.FullName);
                            // If Enable returns false, no cover is stored and no message is shown.
                            if (document.Enable())
                            {
                                var bitmap = document.GetImage(1);
                                _reference.SetCoverFromBitmap(bitmap);
                            }
                        }
                        catch (Exception exception)
                        {
                            base.OnDragDrop(drgevent);
                            Telemetry.TrackException(exception);
                            MessageBox.Show(TopLevelControl, Strings.SaveCoverException.FormatString(exception.Message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        base.OnDragDrop(drgevent);
                        // For a move, the source PDF is deleted by a DeleteFileTask, because the
                        // PDF file itself is not attached as the cover.
                        if (drgevent.Effect == DragDropEffects.Move) new DeleteFileTask(fileInfo.FullName).Start();
                        break;
                    case GdPicture.DocumentFormat.DocumentFormatUNKNOWN:
                        base.OnDragDrop(drgevent);
                        return;
                    default:
                        // The file is attached as a linked resource, moved or copied according to
                        // the final effect, with an automatically chosen name.
                        _reference.CoverPath = new LinkedResource(fileInfo.FullName, drgevent.Effect == DragDropEffects.Move ? AttachmentAction.Move : AttachmentAction.Copy, AttachmentNaming.Auto);
                        break;
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
                throw;
            }
            finally
            {
                
                base.OnDragDrop(drgevent);
                // Clearing the effect ends this drag's state, so a later drop without a fresh
                // DragEnter is rejected.
                _dragEnterAllowedEffect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Accepts a drag only if there is a reference and the first FileDrop file has a format
        /// that GdPicture recognizes. The finally block stores the resulting effect, so OnDragOver
        /// and OnDragDrop see it even after an early return.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            try
            {
                if (_reference == null || !drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }

                // A payload that is not a string array returns without setting Effect, so the
                // event's existing effect is what gets recorded.
                if (!(drgevent.Data.GetData(DataFormats.FileDrop) is string[] files)) return;
                if (files.Length == 0)
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }

                var filename = files[0];
                var imaging = new GdPictureImaging();
                switch (imaging.GetDocumentFormatFromFile(filename))
                {
                    case GdPicture.DocumentFormat.DocumentFormatUNKNOWN:
                        drgevent.Effect = DragDropEffects.None;
                        return;
                }

                // The effects are OR-ed from what the source allows; a source that allows both
                // yields Copy|Move, and OnDragOver then narrows this to one.
                if (drgevent.AllowedEffect.HasFlag(DragDropEffects.Copy)) drgevent.Effect |= DragDropEffects.Copy;
                if (drgevent.AllowedEffect.HasFlag(DragDropEffects.Move)) drgevent.Effect |= DragDropEffects.Move;
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
                throw;
            }
            finally
            {
                _dragEnterAllowedEffect = drgevent.Effect;

                base.OnDragEnter(drgevent);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            _dragEnterAllowedEffect = DragDropEffects.None;
            base.OnDragLeave(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            try
            {
                // A drag rejected in OnDragEnter stays rejected for as long as it hovers.
                if (!_dragEnterAllowedEffect.HasFlag(DragDropEffects.Move) && !_dragEnterAllowedEffect.HasFlag(DragDropEffects.Copy))
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }
                if (_dragEnterAllowedEffect.HasFlag(DragDropEffects.Move))
                {
                    // KeyState 9 is the left mouse button (1) together with Ctrl (8); with that
                    // exact combination, or from a source that offers no copy, the drop moves the
                    // file, and with anything else it copies.
                    if (drgevent.KeyState == 9 || !_dragEnterAllowedEffect.HasFlag(DragDropEffects.Copy)) drgevent.Effect = DragDropEffects.Move;
                    else drgevent.Effect = DragDropEffects.Copy;
                }
                else drgevent.Effect = DragDropEffects.Copy;
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
                throw;
            }
            finally
            {
                base.OnDragOver(drgevent);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            Localize();
            base.OnLoad(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                base.OnPaintBackground(e);
                // Width and height are reduced by one because a one-pixel outline from
                // DrawRectangle covers the pixel at X plus Width, which would fall outside the
                // client area.
                e.Graphics.DrawRectangle(KnownPens.DarkLineGray, new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            }
            catch (InvalidOperationException exception)
            {
                Telemetry.TrackException(exception);
            }
        }

        /// <summary>
        /// Showing the control reloads the cover; hiding it also calls Reset, which returns at once
        /// because Visible is false.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            Reset();
        }

        #region Events

        /// <summary>
        /// These forwarders raise the child controls' events as this control's own, so click, mouse
        /// and drag handling work the same over the viewer and the label.
        /// </summary>
        private void subcontrol_Click(object sender, EventArgs e) => OnClick(e);
        private void subcontrol_DragDrop(object sender, DragEventArgs e) => OnDragDrop(e);
        private void subcontrol_DragEnter(object sender, DragEventArgs e) => OnDragEnter(e);
        private void subcontrol_DragLeave(object sender, EventArgs e) => OnDragLeave(e);
        private void subcontrol_DragOver(object sender, DragEventArgs e) => OnDragOver(e);
        private void subcontrol_GiveFeedback(object sender, GiveFeedbackEventArgs e) => OnGiveFeedback(e);
        private void subcontrol_MouseEnter(object sender, EventArgs e) => OnMouseEnter(e);
        private void subcontrol_MouseLeave(object sender, EventArgs e) => OnMouseLeave(e);
        private void subcontrol_MouseUp(object sender, MouseEventArgs e) => OnMouseUp(e);

        #endregion
        #region EventHandlers

        /// <summary>
        /// Reloads on a parent reset or a parent cover change, unless the reference's own cover is
        /// already displayed, which the parent cannot affect.
        /// </summary>
        private void parentReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is Reference)) return;   

            // Plain PropertyChangedEventArgs give no descriptor and no reset flag, so they cause
            // nothing.
            var changedEventArgs = e as CitaviPropertyChangedEventArgs;
            var property = changedEventArgs?.PropertyDescriptor as ReferencePropertyDescriptor;

            if ((changedEventArgs?.IsReset == true 
                || property == ReferencePropertyDescriptor.CoverPath) && Status != CoverControlStatus.LocalReferenceCoverOK) 
                Reset();
        }

        /// <summary>
        /// A reset of the reference may have replaced its parent, so the parent subscription is
        /// rebuilt before reloading. A ParentReference change does the same but skips Reset while
        /// the local cover is displayed.
        /// </summary>
        private void reference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is Reference)) return;   

            var changedEventArgs = e as CitaviPropertyChangedEventArgs;
            var property = changedEventArgs?.PropertyDescriptor as ReferencePropertyDescriptor;

            if (changedEventArgs?.IsReset ?? false)
            {
                if (_parentReference != null) ObserveParentReference(false);
                _parentReference = _reference.ParentReference;
                if (_parentReference != null) ObserveParentReference(true);
                Reset();
            }
            else if (property == ReferencePropertyDescriptor.CoverPath) Reset();
            else if (property == ReferencePropertyDescriptor.ParentReference)
            {
                if (_parentReference != null) ObserveParentReference(false);
                _parentReference = _reference.ParentReference;
                if (_parentReference != null) ObserveParentReference(true);
                if (Status != CoverControlStatus.LocalReferenceCoverOK) Reset();
            }
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// The viewer is added to Controls before the label, which puts it in front in the z-order,
        /// so the label shows only while the viewer is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainImageViewer = new ImageViewer();
            this.coverLabel = new ZenlaNia.Controls.Label();
            this.SuspendLayout();
            // 
            // mainImageViewer
            // 
            this.mainImageViewer.AllowDrop = false;
            this.mainImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainImageViewer.DocumentAlignment = GdPicture.ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
            this.mainImageViewer.DocumentPosition = GdPicture.ViewerDocumentPosition.DocumentPositionMiddleCenter;
            this.mainImageViewer.ForceTemporaryModeForImage = true;
            this.mainImageViewer.ForceTemporaryModeForPDF = true;
            this.mainImageViewer.Location = new System.Drawing.Point(1, 1);
            this.mainImageViewer.Name = "mainImageViewer";
            this.mainImageViewer.Padding = new System.Windows.Forms.Padding(1);
            this.mainImageViewer.PDFShowDialogForPassword = true;
            this.mainImageViewer.RegionsAreEditable = true;
            this.mainImageViewer.ScrollBars = false;
            this.mainImageViewer.SilentMode = true;
            this.mainImageViewer.Size = new System.Drawing.Size(398, 398);
            this.mainImageViewer.TabIndex = 0;
            this.mainImageViewer.Zoom = 1E-03D;
            this.mainImageViewer.Click += new System.EventHandler(this.subcontrol_Click);
            this.mainImageViewer.DragDrop += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragDrop);
            this.mainImageViewer.DragEnter += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragEnter);
            this.mainImageViewer.DragOver += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragOver);
            this.mainImageViewer.DragLeave += new System.EventHandler(this.subcontrol_DragLeave);
            this.mainImageViewer.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.subcontrol_GiveFeedback);
            this.mainImageViewer.MouseEnter += new System.EventHandler(this.subcontrol_MouseEnter);
            this.mainImageViewer.MouseLeave += new System.EventHandler(this.subcontrol_MouseLeave);
            this.mainImageViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.subcontrol_MouseUp);
            // 
            // coverLabel
            // 
            this.coverLabel.AllowDrop = true;
            this.coverLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.coverLabel.AutoSize = false;
            this.coverLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.coverLabel.Location = new System.Drawing.Point(181, 192);
            this.coverLabel.Name = "coverLabel";
            this.coverLabel.Size = new System.Drawing.Size(38, 15);
            this.coverLabel.TabIndex = 1;
            this.coverLabel.Text = "Cover";
            this.coverLabel.Click += new System.EventHandler(this.subcontrol_Click);
            this.coverLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragDrop);
            this.coverLabel.DragEnter += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragEnter);
            this.coverLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.subcontrol_DragOver);
            this.coverLabel.DragLeave += new System.EventHandler(this.subcontrol_MouseLeave);
            this.coverLabel.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.subcontrol_GiveFeedback);
            this.coverLabel.MouseEnter += new System.EventHandler(this.subcontrol_MouseEnter);
            this.coverLabel.MouseLeave += new System.EventHandler(this.subcontrol_MouseLeave);
            this.coverLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.subcontrol_MouseUp);
            // 
            // CoverControl
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.mainImageViewer);
            this.Controls.Add(this.coverLabel);
            this.Name = "CoverControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
