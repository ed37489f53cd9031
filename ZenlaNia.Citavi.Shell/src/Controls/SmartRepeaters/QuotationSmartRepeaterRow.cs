
/*
 * Shows one knowledge item as a row in a repeating list: page range, icon, core statement, text,
 * an image preview for file items, and rows for keywords, categories, groups, creator and last
 * modifier. Refresh lays the row out from top to bottom into rectangle fields and sets the row
 * height. OnPaint then draws into those rectangles, so Refresh must run before the row is painted.
 * A Rectangle.Empty field means that part is hidden. The mouse handlers track hover over three
 * hotspots (chain link, open in window, retry) and act on mouse up. While a linked file is
 * attaching or caching, a progress bar follows a background task and detaches itself through a
 * UI-thread continuation.
 */
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Controls.WordProcessor;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    /// <summary>
    /// Rich text is shown by a child word processor control. Plain text, labels and images are
    /// drawn with GDI+. The rectangle fields are the state shared between Refresh, OnPaint, the
    /// mouse handlers and the in-place editor bounds, and they are rebuilt whenever the row is
    /// refreshed.
    /// </summary>
    internal class QuotationSmartRepeaterRow : SmartRepeaterRow<KnowledgeItem>, IKnowledgeItemTextInplaceEditorParent
    {
        #region Constructors

        /// <summary>
        /// AutomaticDelay is set first because in WinForms setting it also overwrites AutoPopDelay,
        /// InitialDelay and ReshowDelay; the three explicit values after it then take effect. The
        /// tooltip is shown and hidden by hand with Show and Hide in the hotspot enter and leave
        /// handlers, not through SetToolTip.
        /// </summary>
        internal QuotationSmartRepeaterRow(QuotationSmartRepeater smartRepeater) : base(smartRepeater)
        {
            _toolTip = new ToolTip();
            _toolTip.AutomaticDelay = 0;
            _toolTip.AutoPopDelay = 3000;
            _toolTip.InitialDelay = 500;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base repeater on each access; the constructor only accepts a
        /// QuotationSmartRepeater, so the cast holds for rows built through it.
        /// </summary>
        public new QuotationSmartRepeater SmartRepeater => (QuotationSmartRepeater)base.SmartRepeater;

        #endregion

        #region Methods

        /// <summary>
        /// Throttles repaints: a change is taken only when the percentage is 0 or a new multiple of
        /// 5. Example: with _progress at 5, the values 7 and 12 are ignored, 5 again is ignored, 10
        /// is stored and repaints, and 0 always resets and repaints.
        /// </summary>
        private void BackgroundTaskProgressChanged(object sender, PercentageAndTextProgressInfo info)
        {
            if (info.Percentage == _progress && info.Percentage != 0) return;
            if (info.Percentage % 5 != 0 && info.Percentage != 0) return;
            _progress = info.Percentage;
            Invalidate();
        }

        /// <summary>
        ///     Tracks progress of a background task.
        ///     Only one task will be attached at a time. Task does not need to be running.
        ///     Attaching will unattach tracking of any previously attached task, but not stop executing the task.
        /// </summary>
        /// <param name="task">Task that is running or will be running.
        /// If task is null, for example if caching has been completed, progress bar will be removed.</param>
        /// <param name="captionSelector">Callback to provide a situation-appropriate caption based on the task instance that just attached</param>
        /// <returns>Whether a progress bar could be attached to the progress of the given task</returns>
        private bool AttachAttachmentProgress(BackgroundTask task, Func<BackgroundTask, string> captionSelector)
        {
            // With no task, or one that has already finished, every progress field is cleared and
            // false is returned; the OnPaint callers then break out of their switch and draw the
            // "can't be displayed" message instead.
            if (task == null || !task.IsRunningOrPending)
            {
                _backgroundTask = null;
                _progressBarDrawer = null;
                _progress = 0;
                return false;
            }

            _backgroundTask = task;
            _progress = 0;

            // The bar is inset by a scaled 20 px on each side of the image area, the same margins
            // used by paintBounds for the status messages. The caption is computed once here, so
            // it does not change later unless the task is attached again.
            _progressBarDrawer = new ProgressBarDrawer(
                _imageRectangle.Width - Control2.ScaleX(40),
                25,
                _imageRectangle.Left + Control2.ScaleX(20),
                _imageRectangle.Height,
                captionSelector(_backgroundTask));

            // The matching unsubscribe is in ReleaseAttachmentProgress, which also runs from
            // Dispose, so the task's progress object stops calling into this row.
            _backgroundTask.Progress.ProgressChanged += BackgroundTaskProgressChanged;

            // Detach automatically when the task ended
            var task2 = _backgroundTask.Task;
            // A background task without an underlying Task gets no continuation; it is detached on
            // a later paint, when PaintAttachmentProgress finds IsRunningOrPending false.
            if (task2 == null) return true;
            var attachedTask = _backgroundTask;
            // The continuation holds the row only weakly, so a pending task does not keep a
            // disposed row reachable. attachedTask captures which task this continuation belongs
            // to.
            var weakRow = new System.WeakReference<QuotationSmartRepeaterRow>(this);
            // ExecuteSynchronously runs the continuation on whichever thread completed the task;
            // that thread must not touch the control, so the work is posted to the UI thread with
            // BeginInvoke.
            _ = task2.ContinueWith(_ =>
            {
                if (!weakRow.TryGetTarget(out var row)) return;
                // BeginInvoke needs a live window handle, so a disposed row or a row without a
                // handle is skipped. The handle can still go away between this check and the call,
                // which the two catch blocks absorb.
                if (row.IsDisposed || row.Disposing || !row.IsHandleCreated) return;
                try
                {
                    // The posted delegate compares against the captured task because by the time
                    // it runs the row may have released this task or attached another one.
                    // Releasing then would drop the wrong bar.
                    row.BeginInvoke((Action)(() =>
                    {
                        // Do not directly call row.ReleaseAttachmentProgress() - make sure background task is still the one that was attached
                        if (row._backgroundTask != attachedTask) return;
                        row.ReleaseAttachmentProgress();
                    }));
                }
                catch (System.ObjectDisposedException) // The control was disposed before we re-entered the UI thread.
                {
                }
                catch (System.InvalidOperationException) // The handle was destroyed before we re-entered the UI thread.
                {
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
            return true;
        }

        /// <summary>
        ///     Paints a status bar for any attached background task.
        /// </summary>
        private void PaintAttachmentProgress(Graphics graphics)
        {
            // Resets any half-set state: a drawer without a task, or a task without a drawer, is
            // cleared and nothing is drawn.
            if (_backgroundTask == null || _progressBarDrawer == null)
            {
                ReleaseAttachmentProgress();
                return;
            }

            // Release attachment if task has just ended.
            // Events do not work because either the task already ended when reaching this line,
            // or dependent code did not await it anyway, so its continuation did not trigger events for that yet
            if (!_backgroundTask.IsRunningOrPending)
            {
                ReleaseAttachmentProgress();
                return;
            }

            // Update width if this instance is reused in another place where it is smaller or larger
            _progressBarDrawer.Width = _imageRectangle.Width - Control2.ScaleX(40);

            // Draws with the last throttled percentage from BackgroundTaskProgressChanged, not the
            // task's live value.
            _progressBarDrawer.Paint(graphics, _progress);
        }

        /// <summary>
        /// Can be called repeatedly: with nothing attached it only clears the drawer and the
        /// percentage. It is the only place that unsubscribes from the task's ProgressChanged
        /// event.
        /// </summary>
        private void ReleaseAttachmentProgress()
        {
            if (_backgroundTask != null)
            {
                _backgroundTask.Progress.ProgressChanged -= BackgroundTaskProgressChanged;
                _backgroundTask = null;
            }
            _progressBarDrawer = null;
            _progress = 0;

            // Called from Dispose(true), where Disposing is already true, so no repaint is queued
            // for a control that is being torn down.
            if (!IsDisposed && !Disposing) Invalidate();
        }

        /// <summary>
        /// Builds the read-only rich text viewer that Refresh uses for items whose text has
        /// complexity. It becomes a child of this row, and Refresh sets its location, width and
        /// content. BeginInit and EndInit group the property changes so the control applies them
        /// together.
        /// </summary>
        private WordProcessorControl CreateTextEditor()
        {
            var result     = new WordProcessorControl();
            result.BeginInit();

            // WordProcessor's default is true, but it will try to figure out the background color itself
            // by recursively searching through parents until a non-transparent background color has been found.
            // We indicate here to use this container instead, which we already know to be non-transparent.
            result.AmbientBackColor = true;

            // Page mode requires actually scrolling between pages, which is cumbersome in row mode

            result.PageMode        = false;
            result.FittedView      = true;

            // Border margin adds data when copying text from row contents with CTRL+C.
            // SetCF(CF_TEXT,...) or EditTextString to the rescue!
            // Because the new positioning system does not allow us to adjust a general border position anymore
            // and Citavi's requirements are very different from what we expected, we need to add a border margin
            // for proper UI display.
            result.BorderMargin    = true;
            result.BorderStyle     = ZenlaNia.Controls.BorderStyle.None;
            result.ReadOnlyMode = true;
            result.RTFOutput    = true;
            // This doesn't actually work. We're not using it for that reason, but this is what we wanted to use to prevent Tab navigation into an empty Word processor control.
            result.TabStop = false;
            result.UseWindow = true;
            result.WordWrap         = true;
            // NoEditCopyDisable is required for read-only mode (so that op-flags aren't set to zero)
            result.TerSetFlags3(true, 1 << 30);
            // TerPreventChangingModified = true
            // Prevents the control from marking the panel as modified while scrolling
            result.TerSetFlags5(true, 1 << 19);
            result.EndInit();

            // The handle is created before the control is added and before the default font is
            // set, so the font call and a later Rtf assignment act on a live control.
            result.CreateControl();

            // As a child in Controls, the editor is disposed together with the row by the base
            // Dispose, even without DestroyTextEditor.
            Controls.Add(result);

            // Converts the default RTF font size from points to twips at 20 twips per point,
            // rounded to an int. Example: 9 pt gives 180 and 8.25 pt gives 165. The value is
            // passed negated to SetTerDefaultFont.
            var defaultFontSizeInPoints = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
            result.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -defaultFontSizeInPoints, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);
            // Paired with ObserveControl(_textEditor, false) in DestroyTextEditor; every editor
            // created here is observed until it is destroyed.
            ObserveControl(result, true);
            return result;
        }

        /// <summary>
        /// Clears the field before disposing, so code reached during Dispose already sees no
        /// editor. The IsDisposed check avoids disposing an editor twice.
        /// </summary>
        private void DestroyTextEditor()
        {
            if (_textEditor != null)
            {
                ObserveControl(_textEditor, false);
                var tmp = _textEditor;
                _textEditor = null;
                if (!tmp.IsDisposed) tmp.Dispose();
            }
        }

        /// <summary>
        /// The loaded preview image and the tooltip are owned by the row and disposed here.
        /// Releasing the progress bar also unsubscribes from the background task. The timer's Tick
        /// handler is detached before the timer is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_image != null) _image.Dispose();

                ReleaseAttachmentProgress();

                if (_openInWindowTimer != null)
                {
                    ObserveOpenInWindowTimer(false);
                    _openInWindowTimer.Dispose();
                }

                if (_toolTip != null) _toolTip.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Nothing to relocalize: tooltip and status texts are read from the resources each time
        /// they are shown or painted.
        /// </summary>
        internal override void Localize() { }

        /// <summary>
        /// The flag keeps the Tick handler attached at most once, however often
        /// RefreshOpenInWindowButton runs before a tick; detaching twice is also a no-op.
        /// </summary>
        private void ObserveOpenInWindowTimer(bool start)
        {
            if (start == _observingOpenInWindowTimer) return;
            _observingOpenInWindowTimer = start;
            if (start) _openInWindowTimer.Tick += _openInWindowTimer_Tick;
            else _openInWindowTimer.Tick -= _openInWindowTimer_Tick;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||. The method returns when the mouse is already counted
        /// as inside, or when the row has neither a PDF quotation nor a PDF preview; in that case
        /// the chain area draws nothing and gets no tooltip.
        /// </summary>
        private void OnChainRectangleMouseEnter()
        {
            if (_chainRectangleContainsMouse || !_hasPdfQuotation && !_isShowingPdf) return;
            _chainRectangleContainsMouse = true;

            // The tooltip is anchored at the chain rectangle's bottom-right corner, in row client
            // coordinates.
            var location = new Point(
                _chainRectangle.Left + _chainRectangle.Width,
                _chainRectangle.Top + _chainRectangle.Height);

            // An existing PDF link gets the normal chain text. Otherwise the PDF preview is
            // showing, and the broken-chain text is used.
            var toolTipText = _hasPdfQuotation
                ? ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText
                : ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText;
            _toolTip.Show(toolTipText, this, location);
            // Invalidating only this rectangle makes OnPaint take its fast path and redraw only
            // the chain button with its hover background.
            Invalidate(_chainRectangle);
        }

        /// <summary>
        /// Runs only on a real transition out of the hotspot, so the shared tooltip is not hidden
        /// while the mouse is over another hotspot.
        /// </summary>
        private void OnChainRectangleMouseLeave()
        {
            if (!_chainRectangleContainsMouse) return;
            _chainRectangleContainsMouse = false;

            _toolTip.Hide(this);
            Invalidate(_chainRectangle);
        }

        /// <summary>
        /// Uses the same shared tooltip as the chain button; the two rectangles do not overlap, so
        /// at most one of them owns it at a time.
        /// </summary>
        private void OnOpenInWindowRectangleMouseEnter()
        {
            if (_openInWindowRectangleContainsMouse) return;
            _openInWindowRectangleContainsMouse = true;

            var location = new Point(_openInWindowRectangle.Left + _openInWindowRectangle.Width, _openInWindowRectangle.Top + _openInWindowRectangle.Height);
            _toolTip.Show(ControlTexts.KnowledgeItemSmartRepeaterRow_OpenInWindow_ToolTipTextWithShortcut, this, location);
            Invalidate(_openInWindowRectangle);
        }

        private void OnOpenInWindowRectangleMouseLeave()
        {
            if (!_openInWindowRectangleContainsMouse) return;
            _openInWindowRectangleContainsMouse = false;

            _toolTip.Hide(this);
            Invalidate(_openInWindowRectangle);
        }

        /// <summary>
        /// The retry link has no tooltip; a hand cursor and, on repaint, an underlined font show
        /// the hover.
        /// </summary>
        private void OnRetryRenctangleMouseEnter()
        {
            if (_retryRectangleContainsMouse) return;
            _retryRectangleContainsMouse = true;
            Cursor = KnownCursors.Hand;
            Invalidate(_retryRectangleContainsMouse);
        }

        /// <summary>
        /// Restores the default cursor that was replaced on enter.
        /// </summary>
        private void OnRetryRenctangleMouseLeave()
        {
            if (!_retryRectangleContainsMouse) return;
            _retryRectangleContainsMouse = false;
            Cursor = Cursors.Default;
            Invalidate(_retryRectangleContainsMouse);
        }

        /// <summary>
        /// Pressing on any hotspot first selects and activates this row's item. The action itself
        /// runs on mouse up, and base.OnMouseDown still runs for every press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_chainRectangleContainsMouse)
            {
                SmartRepeater.SelectAndActivate(ListItem);
            }
            else if (_openInWindowRectangleContainsMouse)
            {
                SmartRepeater.SelectAndActivate(ListItem);
            }
            else if (_retryRectangleContainsMouse)
            {
                SmartRepeater.SelectAndActivate(ListItem);
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Entering and leaving only start the debounce timer; the open-in-window icon depends on
        /// the mouse being inside the row, and the tick repaints it once the position has settled.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            RefreshOpenInWindowButton();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            RefreshOpenInWindowButton();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Each hotspot fires its enter or leave handler only on a transition, judged by its
        /// ContainsMouse flag. An empty rectangle means the hotspot is not laid out or not painted
        /// and is skipped.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_chainRectangle != Rectangle.Empty)
            {
                if (!_chainRectangleContainsMouse && _chainRectangle.Contains(e.Location))
                {
                    OnChainRectangleMouseEnter();
                }
                else if (_chainRectangleContainsMouse && !_chainRectangle.Contains(e.Location))
                {
                    OnChainRectangleMouseLeave();
                }
            }

            if (_openInWindowRectangle != Rectangle.Empty)
            {
                if (!_openInWindowRectangleContainsMouse && _openInWindowRectangle.Contains(e.Location))
                {
                    OnOpenInWindowRectangleMouseEnter();
                }
                else if (_openInWindowRectangleContainsMouse && !_openInWindowRectangle.Contains(e.Location))
                {
                    OnOpenInWindowRectangleMouseLeave();
                }
            }

            if (_retryRectangle != Rectangle.Empty)
            {
                if (!_retryRectangleContainsMouse && _retryRectangle.Contains(e.Location))
                {
                    OnRetryRenctangleMouseEnter();
                }
                else if (_retryRectangleContainsMouse && !_retryRectangle.Contains(e.Location))
                {
                    OnRetryRenctangleMouseLeave();
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// The chain and open-in-window branches return without calling base.OnMouseUp, and so does
        /// a row whose top-level control is not the main form. Only the retry click and clicks
        /// outside the hotspots reach the base.
        /// </summary>
        protected override async void OnMouseUp(MouseEventArgs e)
        {
            if (_chainRectangleContainsMouse)
            {
                var cursor = Cursor;
                if (!(TopLevelControl is MainForm mainForm)) return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // The wait cursor stays while the link is created or shown asynchronously. The
                    // UI thread keeps running during the await, so the mouse may have moved when
                    // it resumes.
                    await mainForm.CreateOrShowPdfLinkAsync(
                        ListItem,
                        false,
                        MainFormReferencesTabPage.Quotations);
                }
                finally
                {
                    Cursor = cursor;
                    // Recomputes the hover flag from the current mouse position because
                    // OnMouseMove may not have seen the mouse leave while the dialog or await was
                    // running. Then only the button is repainted.
                    _chainRectangleContainsMouse = _chainRectangle.Contains(PointToClient(MousePosition));
                    Invalidate(_chainRectangle);
                }
                return;
            }
            else if (_openInWindowRectangleContainsMouse)
            {
                if (!(TopLevelControl is MainForm mainForm)) return;
                var cursor = Cursor;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Opens the item in its own form; this call is synchronous, unlike the chain
                    // branch.
                    mainForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(mainForm, ListItem);
                }
                finally
                {
                    Cursor = cursor;
                    _openInWindowRectangleContainsMouse = _openInWindowRectangle.Contains(PointToClient(MousePosition));
                    Invalidate(_openInWindowRectangle);
                }
                return;
            }
            else if (_retryRectangleContainsMouse)
            {
                // After the retry starts, the rectangle is emptied so hover and click tests stop.
                // PaintRetryRectangle recreates it only if a later paint still shows an error that
                // can be retried.
                ListItem.Address.PerformRetry();
                _retryRectangle = Rectangle.Empty;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// A paint whose clip equals one hotspot rectangle redraws only that hotspot; these are the
        /// targeted Invalidate calls from the hover handlers. When several regions were invalidated
        /// together, the clip is larger and the whole row is drawn. Dummy rows draw nothing of
        /// their own.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsDummy)
            {
                if (e.ClipRectangle == _openInWindowRectangle)
                {
                    PaintOpenInWindowRectangle(e);
                }
                else if (_chainRectangle != Rectangle.Empty && e.ClipRectangle == _chainRectangle)
                {
                    PaintChainRectangle(e);
                }
                else if (_retryRectangle != Rectangle.Empty && e.ClipRectangle == _retryRectangle)
                {
                    PaintRetryRectangle(e);
                }
                else
                {
                    // Page Range / Part
                    var pageRangeText = ListItem.PageRange.ToString();
                    if (!string.IsNullOrEmpty(pageRangeText))
                    {
                        // Wrapped inside the fixed-width page range column; Refresh measured its
                        // height at that width.
                        e.Graphics.DrawString(pageRangeText, Environment.DefaultFont, Brushes.Black, _pageRangeRectangle);
                    }

                    // Icon
                    e.Graphics.DrawImage(Control2.ScaleBitmap(ListItem.GetIcon()), _iconBoxRectangle);

                    // Core Statement
                    e.Graphics.DrawString(ListItem.ToString(), Environment.DefaultFont, KnownBrushes.TitleBlue, _coreStatementRectangle);

                    // Chained Quote
                    if (_chainRectangle != Rectangle.Empty) PaintChainRectangle(e);

                    // Open in Window
                    PaintOpenInWindowRectangle(e);

                    // Text
                    if (_textRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(ListItem.Text, _textFont, Brushes.Black, _textRectangle);
                    }
                    // Image
                    else if (_imageRectangle != Rectangle.Empty)
                    {
                        // Clear any observers that might try to refresh the task progress percentage. If part of the image should be displayed, we can remove the banner instead.
                        if (ListItem.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                        {
                            if (_backgroundTask != null || _progressBarDrawer != null)
                            {
                                ReleaseAttachmentProgress();
                            }

                            // Same inset as the progress bar: a scaled 20 px on each side of the
                            // image area, full height.
                            var paintBounds = new Rectangle(_imageRectangle.Left + Control2.ScaleX(20), _imageRectangle.Top, _imageRectangle.Width - Control2.ScaleX(40), _imageRectangle.Height);
                            e.Graphics.DrawRectangle(KnownPens.LineGray, _imageRectangle);
                            var imageTextAlignment = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                            e.Graphics.DrawString(ListItem.Address.ErrorMessage, Environment.DefaultFont, KnownBrushes.FontBlack, paintBounds, imageTextAlignment);

                            if (ListItem.Address.IsRetryPossible) PaintRetryRectangle(e);
                            return;
                        }
                        else
                        {
                            // Without an error there is nothing to retry, so the hotspot is
                            // removed and OnMouseMove stops testing it.
                            _retryRectangle = Rectangle.Empty;
                            // No image loaded: the row shows progress while the file is attaching
                            // or caching, a waiting message when not authorized, and otherwise a
                            // "can't be displayed" message.
                            if (_image == null)
                            {
                                var paintBounds = new Rectangle(_imageRectangle.Left + Control2.ScaleX(20), _imageRectangle.Top, _imageRectangle.Width - Control2.ScaleX(40), _imageRectangle.Height);
                                e.Graphics.DrawRectangle(KnownPens.LineGray, _imageRectangle);
                                var message = string.Empty;
                                switch (ListItem.Address.LinkedResourceStatus)
                                {
                                    case LinkedResourceStatus.Attaching:
                                        {
                                            // On first sight of an attaching item the row attaches
                                            // to its attaching task and invalidates, so the bar is
                                            // drawn on the next paint. If nothing can be attached,
                                            // break leaves the switch and the message is drawn.
                                            // Later paints draw the bar until the task ends.
                                            if (_backgroundTask == null)
                                            {
                                                // The caption is "attaching" while the task runs and
                                                // "waiting" while it is still pending; it is chosen
                                                // once, when the task is attached.
                                                if (!AttachAttachmentProgress(ListItem.Address.GetAttachingTask(), task => task.Status == BackgroundTaskStatus.Running ? Strings.LinkedResourceAttachmentAttaching : Strings.LinkedResource_Waiting)) break;

                                                Invalidate();
                                            }
                                            else PaintAttachmentProgress(e.Graphics);
                                            return;
                                        }
                                    // Any bar left from an earlier attach is dropped before the
                                    // waiting message is drawn.
                                    case LinkedResourceStatus.NotAuthorized:
                                        if (_backgroundTask != null || _progressBarDrawer != null)
                                        {
                                            ReleaseAttachmentProgress();
                                        }

                                        PaintWaitingForServerTransaction(e.Graphics);
                                        return;
                                    default:
                                        // The caching status is refreshed first so that the switch
                                        // below sees the current state rather than the one from
                                        // the last paint.
                                        ListItem.Address.RefreshCachingStatus();
                                        switch (ListItem.Address.CachingStatus)
                                        {
                                            // A waiting cache job is started here, from paint, and
                                            // the row invalidates itself so the next paint sees
                                            // Running and attaches the progress bar.
                                            case CachingStatus.Waiting:
                                                ListItem.Address.CacheAsync(null);
                                                Invalidate();
                                                return;
                                            case CachingStatus.Running:
                                                {
                                                    if (_backgroundTask == null)
                                                    {
                                                        // Same attach, invalidate and paint pattern as the
                                                        // attaching case, tracking the caching task instead.
                                                        if (!AttachAttachmentProgress(ListItem.Address.GetCachingTask(true), _ => Strings.LinkedResourceAttachmentCaching)) break;

                                                        Invalidate();
                                                    }
                                                    else PaintAttachmentProgress(e.Graphics);
                                                    return;
                                                }
                                        }

                                        // Every other caching status, and a failed attach, ends at
                                        // the "can't be displayed" message below.
                                        break;
                                }

                                message = Strings.FileKnowledgeItemCantBeDisplayedInPreview;
                                var imageTextAlignment = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                                e.Graphics.DrawString(message, Environment.DefaultFont, KnownBrushes.FontBlack, paintBounds, imageTextAlignment);
                            }
                            else
                            {
                                // With an image loaded, only NotAuthorized and Attached draw
                                // anything; any other status leaves the image area empty for this
                                // paint.
                                if (ListItem.Address.LinkedResourceStatus == LinkedResourceStatus.NotAuthorized)
                                {
                                    if (_backgroundTask != null || _progressBarDrawer != null)
                                    {
                                        ReleaseAttachmentProgress();
                                    }

                                    PaintWaitingForServerTransaction(e.Graphics);
                                }
                                else if (ListItem.Address.LinkedResourceStatus == LinkedResourceStatus.Attached)
                                {
                                    // Keep aspect ratio and scale down image if necessary
                                    var scaleX = (double)_imageRectangle.Width / _image.Width;
                                    var scaleY = (double)_imageRectangle.Height / _image.Height;

                                    var scale = Math.Min(scaleX, scaleY);

                                    var w = (int)(_image.Width * scale);
                                    var h = (int)(_image.Height * scale);

                                    // A new scaled Bitmap is created on each paint and is
                                    // disposed after drawing.
                                    using (var scaledImage = new Bitmap(_image, w, h))
                                    {
                                        e.Graphics.DrawImage(scaledImage, _imageRectangle.Left, _imageRectangle.Top, w, h);
                                    }
                                }
                            }
                        }
                    }

                    // Keywords
                    if (_keywordsLabelRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(Metadata.KnowledgeItemPropertyDescriptor.Keywords.GetNameLocalized(ListItem, true) + ":", Environment.DefaultFont, KnownBrushes.FontBlack,
                            _keywordsLabelRectangle);
                        if (_keywordsTextRectangle != Rectangle.Empty)
                        {
                            e.Graphics.DrawString(ListItem.Keywords.ToString(), Environment.DefaultFont, Brushes.Black, _keywordsTextRectangle);
                        }
                    }

                    // Categories
                    if (_categoriesLabelRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(Metadata.KnowledgeItemPropertyDescriptor.Categories.GetNameLocalized(ListItem, true) + ":", Environment.DefaultFont,
                            KnownBrushes.FontBlack, _categoriesLabelRectangle);
                        if (_categoriesTextRectangle != Rectangle.Empty)
                        {
                            e.Graphics.DrawString(ListItem.Categories.ToString(), Environment.DefaultFont, Brushes.Black, _categoriesTextRectangle);
                        }
                    }

                    // Groups
                    if (_groupsLabelRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(Metadata.KnowledgeItemPropertyDescriptor.Groups.GetNameLocalized(ListItem, true) + ":", Environment.DefaultFont, KnownBrushes.FontBlack,
                            _groupsLabelRectangle);
                        if (_groupsTextRectangle != Rectangle.Empty)
                        {
                            e.Graphics.DrawString(ListItem.Groups.ToString(), Environment.DefaultFont, Brushes.Black, _groupsTextRectangle);
                        }
                    }

                    // Created by
                    if (_createdByLabelRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(Metadata.KnowledgeItemPropertyDescriptor.CreatedBy.GetNameLocalized(ListItem, true) + ":", Environment.DefaultFont, KnownBrushes.FontBlack,
                            _createdByLabelRectangle);
                        e.Graphics.DrawString(ListItem.GetCreationText(), Environment.DefaultFont, Brushes.Black, _createdByTextRectangle);
                    }

                    // Last modified by
                    if (_lastModifiedByLabelRectangle != Rectangle.Empty)
                    {
                        e.Graphics.DrawString(Metadata.KnowledgeItemPropertyDescriptor.ModifiedBy.GetNameLocalized(ListItem, true) + ":", Environment.DefaultFont,
                            KnownBrushes.FontBlack, _lastModifiedByLabelRectangle);
                        e.Graphics.DrawString(ListItem.GetModificationText(), Environment.DefaultFont, Brushes.Black, _lastModifiedByTextRectangle);
                    }
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Draws nothing when the item has no PDF link and no PDF preview is active; this matches
        /// the tooltip condition in OnChainRectangleMouseEnter. With the mouse over it, the button
        /// uses the pressed brush while the left button is down and the hover brush otherwise.
        /// Without the mouse, it is filled with the row background to erase an earlier hover state.
        /// </summary>
        private void PaintChainRectangle(PaintEventArgs e)
        {
            if (_hasPdfQuotation || _isShowingPdf)
            {
                var paddingLeft = Control2.ScaleX(3);
                var paddingTop = Control2.ScaleY(3);

                var chainIconRectangle = new Rectangle(
                    _chainRectangle.Left + paddingLeft,
                    _chainRectangle.Top + paddingTop,
                    Control2.ScaleX(16),
                    Control2.ScaleY(16));

                if (_chainRectangleContainsMouse)
                {
                    e.Graphics.FillRectangle(
                        (MouseButtons & MouseButtons.Left) == MouseButtons.Left
                            ? KnownBrushes.MenuIconPressed
                            : KnownBrushes.MenuIconBackground,
                        _chainRectangle);

                    // A one-pixel pen draws Width+1 by Height+1 pixels, so the border rectangle is
                    // one pixel smaller to stay inside the hotspot.
                    var borderPenRectangle = new Rectangle(_chainRectangle.Left, _chainRectangle.Top, _chainRectangle.Width - 1,
                        _chainRectangle.Height - 1);
                    e.Graphics.DrawRectangle(KnownPens.GetPen(SmartRepeater.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.LabelLinkBlueHovered)), borderPenRectangle);
                }
                else
                {
                    using (var backgroundBrush = new SolidBrush(BackColor))
                    {
                        e.Graphics.FillRectangle(backgroundBrush, _chainRectangle);
                    }
                }

                // A linked item shows the intact chain. Otherwise the PDF preview is active and
                // the broken chain offers to create the link.
                if (_hasPdfQuotation)
                {
                    e.Graphics.DrawImage(Shell.Properties.Resources.Chain, chainIconRectangle);
                }
                else if (_isShowingPdf)
                {
                    e.Graphics.DrawImage(Shell.Properties.Resources.ChainBroken, chainIconRectangle);
                }
            }
        }

        /// <summary>
        /// The hover background follows the same rules as the chain button and is always drawn. The
        /// icon itself appears only on a selected row or while the mouse is inside the row, which
        /// is why the debounce timer repaints this rectangle after the mouse enters or leaves.
        /// </summary>
        private void PaintOpenInWindowRectangle(PaintEventArgs e)
        {
            // Hover / Click
            if (_openInWindowRectangleContainsMouse)
            {
                e.Graphics.FillRectangle((MouseButtons & MouseButtons.Left) == MouseButtons.Left
                        ? KnownBrushes.MenuIconPressed
                        : KnownBrushes.MenuIconBackground,
                    _openInWindowRectangle);

                var borderPenRectangle = new Rectangle(_openInWindowRectangle.Left, _openInWindowRectangle.Top, _openInWindowRectangle.Width - 1,
                    _openInWindowRectangle.Height - 1);
                e.Graphics.DrawRectangle(KnownPens.GetPen(SmartRepeater.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.LabelLinkBlueHovered)), borderPenRectangle);
            }
            else
            {
                using (var backgroundBrush = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(backgroundBrush, _openInWindowRectangle);
                }
            }

            // Icon
            var mousePosition = MousePosition;
            if (Selected || ClientRectangle.Contains(PointToClient(mousePosition)))
            {
                var paddingLeft = Control2.ScaleX(3);
                var paddingTop = Control2.ScaleY(3);

                var paintBounds = new Rectangle(
                    _openInWindowRectangle.Left + paddingLeft,
                    _openInWindowRectangle.Top + paddingTop,
                    Control2.ScaleX(16),
                    Control2.ScaleY(16));
                e.Graphics.DrawImage(Shell.Properties.Resources.OpenInWindow, paintBounds);
            }
        }

        /// <summary>
        /// Computes _retryRectangle while painting, so hover and click tests use the place and size
        /// from the last paint. Its top-left is a scaled 10 px right of the image area's left edge
        /// and 20 px above its bottom. Its size is the measured link text rounded up, for example
        /// 31.4x13.2 becomes 32x14. The underlined font is used while hovered.
        /// </summary>
        private void PaintRetryRectangle(PaintEventArgs e)
        {
            var imageRectangle = _imageRectangle;

            var retryRectangleFont = _retryRectangleContainsMouse ? Environment.DefaultFontUnderlined : Environment.DefaultFont;
            var imageTextAlignment = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            var retryStringSize = e.Graphics.MeasureString(Strings.LinkedResource_Retry, retryRectangleFont);

            // Reset, final location depends on whether this is rendered or not, this instance may be reused for another row
            _retryRectangle = new Rectangle(imageRectangle.Left + Control2.ScaleX(10), imageRectangle.Bottom - Control2.ScaleY(20), (int)Math.Ceiling(retryStringSize.Width), (int)Math.Ceiling(retryStringSize.Height));

            e.Graphics.DrawString(Strings.LinkedResource_Retry, retryRectangleFont, KnownBrushes.LinkBlue, _retryRectangle, imageTextAlignment);
        }

        /// <summary>
        /// Draws the not-authorized message in the same bordered, inset box as the other preview
        /// status messages.
        /// </summary>
        public void PaintWaitingForServerTransaction(Graphics graphics)
        {
            var paintBounds = new Rectangle(_imageRectangle.Left + Control2.ScaleX(20), _imageRectangle.Top, _imageRectangle.Width - Control2.ScaleX(40), _imageRectangle.Height);
            graphics.DrawRectangle(KnownPens.LineGray, _imageRectangle);
            var imageTextAlignment = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            graphics.DrawString(Strings.LinkedResourceAttachmentWaitingForServerTransaction, Environment.DefaultFont, KnownBrushes.FontBlack, paintBounds, imageTextAlignment);
        }

        /// <summary>
        /// RefreshLinks only recomputes the chain state and repaints the chain button. Every other
        /// action rebuilds the whole layout from top to bottom, with y moving down through the
        /// visible parts. The ReloadData flag also reloads links, the rich text and the preview
        /// image.
        /// </summary>
        internal override void Refresh(SmartRepeaterRefresh action)
        {
            if (action == SmartRepeaterRefresh.RefreshLinks)
            {
                RefreshLinks();
                Invalidate(_chainRectangle);
            }
            else
            {
                var location = new Point(
                    Control2.ScaleX(SmartRepeater.RowPaddingLeft),
                    Control2.ScaleY(SmartRepeater.RowSpacingBefore));
                // The content width is the client width minus the left offset, the right padding
                // and a scaled 20, kept between the scaled MinWidth and MaxWidth. Example: client
                // 600, offset 10, right padding 10 gives 560; with MaxWidth 500 and MinWidth 300
                // that becomes 500. The height of 100 is replaced at the end.
                var size = new Size(
                    Math.Max(Control2.ScaleX(SmartRepeater.MinWidth), Math.Min(Control2.ScaleX(SmartRepeater.MaxWidth), ClientSize.Width - location.X - SmartRepeater.RowPaddingRight - Control2.ScaleX(20))),
                    100);
                _contentRectangle = new Rectangle(location, size);
                var x = _contentRectangle.Left;
                var y = _contentRectangle.Top + Control2.ScaleY(3);

                using (var graphics = CreateGraphics())
                {
                    // Rectangles for page range and icon
                    var pageRangeWidth = Control2.ScaleX(65);
                    var measuredPageRange = graphics.MeasureString(ListItem.PageRange.ToString(), Environment.DefaultFont, pageRangeWidth);
                    _pageRangeRectangle = new Rectangle(x, y, pageRangeWidth, Convert.ToInt32(Math.Ceiling(measuredPageRange.Height)));
                    x = Control2.ScaleX(75);
                    _iconBoxRectangle = new Rectangle(x, y + 1, Control2.ScaleX(16), Control2.ScaleY(16));
                    x = _iconBoxRectangle.Right + Control2.ScaleX(7);

                    // Dummy rows clear both link flags, so no chain is painted or hovered for
                    // them.
                    if (IsDummy)
                    {
                        _hasPdfQuotation = false;
                        _isShowingPdf = false;
                    }
                    else
                    {
                        // Chain
                        _chainRectangle = new Rectangle(
                            _contentRectangle.Right - Control2.ScaleX(23),
                            y - 3,
                            Control2.ScaleX(22),
                            Control2.ScaleY(22));

                        // Link state is queried only when data is reloaded; layout-only refreshes
                        // keep the previous flags.
                        if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData) RefreshLinks();
                    } // Open in Window
                    // The open-in-window button sits 50 px in from the right, just left of the
                    // chain button.
                    _openInWindowRectangle = new Rectangle(
                        _contentRectangle.Right - Control2.ScaleX(50),
                        y - 3,
                        Control2.ScaleX(22),
                        Control2.ScaleX(22));

                    // Rectangle for core statement
                    var coreStatementWidth = _contentRectangle.Right - x - Control2.ScaleX(54);
                    var measuredCoreStatement = graphics.MeasureString(ListItem.ToString(), Environment.DefaultFont, Convert.ToInt32(coreStatementWidth));
                    _coreStatementRectangle = new Rectangle(x, y, coreStatementWidth, Math.Max(Control2.ScaleY(21), Convert.ToInt32(Math.Ceiling(measuredCoreStatement.Height))));
                    y = _coreStatementRectangle.Bottom;

                    // Rectangle for text/quotation
                    if (ListItem.KnowledgeItemType == KnowledgeItemType.Text && SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.Text))
                    {
                        var knowledgeItemTextComplexitySet = ListItem.TextComplexity != ZenlaNia.WordProcessing.ComplexityLevel.None;
                        // This is true only when there is no complexity and the text is empty.
                        var knowledgeItemTextContainsOnlyPlainText = !knowledgeItemTextComplexitySet && string.IsNullOrEmpty(ListItem.Text);
                        if (knowledgeItemTextContainsOnlyPlainText)
                        {
                            DestroyTextEditor();
                            _textRectangle = Rectangle.Empty;
                        }
                        else if (knowledgeItemTextComplexitySet)
                        {
                            _textRectangle = Rectangle.Empty;
                            // An editor that was disposed from outside is dropped first, so a new
                            // one is created in its place.
                            if (_textEditor != null && _textEditor.IsDisposed) DestroyTextEditor();
                            if (_textEditor == null) _textEditor = CreateTextEditor();

                            _textEditor.Location = new Point(x, y);
                            _textEditor.Width = _contentRectangle.Right - _textEditor.Left - Control2.ScaleX(ButtonBorder);
                            // The RTF is loaded only on ReloadData; layout refreshes keep the
                            // editor's content. The handle must exist before Rtf is assigned.
                            if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                            {
                                if (!_textEditor.Created) _textEditor.CreateControl();
                                _textEditor.Rtf = ListItem.TextRtf;
                            }

                            // The editor sizes its height to its content, and the next part starts
                            // directly below it, without the 15 px gap used after plain text.
                            _textEditor.RecalculateHeight();
                            y = _textEditor.Bottom;
                        }
                        else
                        {
                            DestroyTextEditor();
                            // Rectangle for text
                            var textWidth = _contentRectangle.Right - x - Control2.ScaleX(ButtonBorder);
                            if (_textFont == null) _textFont = Environment.DefaultFont;
                            var measuredText = graphics.MeasureString(ListItem.Text, _textFont, Convert.ToInt32(textWidth));
                            // The plain text is offset 2 px right and 4 px down, and 15 px follow
                            // it. KnowledgeItemTextEditorBounds reverses these same offsets for
                            // the in-place editor.
                            _textRectangle = new Rectangle(x + Control2.ScaleX(2), y + Control2.ScaleY(4), textWidth, Convert.ToInt32(Math.Ceiling(measuredText.Height)));
                            y = _textRectangle.Bottom + Control2.ScaleY(15);
                        }
                    }
                    else
                    {
                        DestroyTextEditor();
                        _textRectangle = Rectangle.Empty;
                    }

                    // Rectangle for image
                    if (ListItem.KnowledgeItemType == KnowledgeItemType.File && SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.Address))
                    {
                        if (!IsDummy)
                        {
                            // The preview area is 170 px tall, starts 8 px below the text and
                            // reaches the content's right edge. The later y += 190 covers those 8
                            // + 170 px plus a 12 px gap, and dummy rows advance by the same
                            // amount.
                            _imageRectangle = new Rectangle(x, y + Control2.ScaleY(8), _contentRectangle.Right - x, Control2.ScaleY(170));

                            // This also checks image.Available, which synchronously checks the file system for the file's existence.
                            // This can cause blockage. We should therefore only load the file once, when the user explicitly refreshes the file cache.
                            // Therefore, we check whether the file is actually available, and if it is, then there is no need to check again if
                            // we're updating the image.
                            if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData && ListItem.Address.LinkedResourceStatus == LinkedResourceStatus.Attached)
                            {
                                // Only file-backed resource types are loaded. For any other type,
                                // or a file that does not exist, the previous _image stays.
                                switch (ListItem.Address.LinkedResourceType)
                                {
                                    case LinkedResourceType.AbsoluteFileUri:
                                    case LinkedResourceType.AttachmentFile:
                                    case LinkedResourceType.RelativeFileUri:
                                    case LinkedResourceType.AttachmentRemote:
                                        var uri = ListItem.Address.Resolve();
                                        if (uri.IsExistingFile())
                                        {
                                            // The old image is disposed before a new one is
                                            // loaded, so each refresh that reaches this point
                                            // releases the previous bitmap.
                                            if (_image != null)
                                            {
                                                // Not directly setting _image = null to avoid object referenced after deallocation
                                                var tmp = _image;
                                                _image = null;
                                                tmp.Dispose();
                                            }

                                            switch (Path.GetExtension(uri.GetLocalPathSafe()).ToLowerInvariant())
                                            {
                                                // PDFs are never loaded as images; _image stays
                                                // null, and OnPaint shows the caching progress or
                                                // the "can't be displayed" message.
                                                case @".pdf":
                                                    break;
                                                default:
                                                    try
                                                    {
                                                        // Image.FromFile keeps the file open until the image
                                                        // is disposed. Any load failure, such as an
                                                        // unsupported format, leaves no image.
                                                        _image = Image.FromFile(uri.GetLocalPathSafe());
                                                    }
                                                    catch
                                                    {
                                                        _image = null;
                                                    }

                                                    break;
                                            }
                                        }

                                        break;
                                }
                            }
                        }

                        y += Control2.ScaleY(190);
                    }
                    else
                    {
                        // Items that are not files, or whose address row is hidden, get no preview
                        // area, and any loaded image is released.
                        _imageRectangle = Rectangle.Empty;
                        if (_image != null)
                        {
                            // Not directly setting the _image = null to avoid object referenced after deallocation
                            var tmp = _image;
                            _image = null;
                            tmp.Dispose();
                        }
                    }

                    // Row for keywords
                    if (SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.Keywords))
                    {
                        // Each metadata row has a 100x17 label at the text column's x, with the
                        // value to its right up to the content edge. The value is measured so long
                        // lists wrap, and each row adds 4 px spacing below itself.
                        _keywordsLabelRectangle = new Rectangle(x, y, Control2.ScaleX(100), Control2.ScaleY(17));

                        if (ListItem.Keywords.Any())
                        {
                            var keywordsWidth = _contentRectangle.Right - _keywordsLabelRectangle.Right;
                            var measuredKeywords = graphics.MeasureString(ListItem.Keywords.ToString(), Environment.DefaultFont, keywordsWidth);
                            _keywordsTextRectangle = new Rectangle(_keywordsLabelRectangle.Right, y, keywordsWidth, Convert.ToInt32(Math.Ceiling(measuredKeywords.Height)));
                            y = _keywordsTextRectangle.Bottom + Control2.ScaleY(4);
                        }
                        else
                        {
                            // No keywords: only the label line is reserved, and OnPaint draws just
                            // the label.
                            _keywordsTextRectangle = Rectangle.Empty;
                            y = _keywordsLabelRectangle.Bottom + Control2.ScaleY(4);
                        }
                    }
                    else _keywordsLabelRectangle = Rectangle.Empty;

                    // Row for categories
                    if (SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.Categories))
                    {
                        _categoriesLabelRectangle = new Rectangle(x, y, Control2.ScaleX(100), Control2.ScaleY(17));

                        if (ListItem.Categories.Any())
                        {
                            var categoriesWidth = _contentRectangle.Right - _categoriesLabelRectangle.Right;
                            var measuredCategories = graphics.MeasureString(ListItem.Categories.ToString(), Environment.DefaultFont, Convert.ToInt32(categoriesWidth));
                            _categoriesTextRectangle = new Rectangle(_categoriesLabelRectangle.Right, y, categoriesWidth, Convert.ToInt32(Math.Ceiling(measuredCategories.Height)));
                            y = _categoriesTextRectangle.Bottom + Control2.ScaleY(4);
                        }
                        else
                        {
                            _categoriesTextRectangle = Rectangle.Empty;
                            y = _categoriesLabelRectangle.Bottom + Control2.ScaleY(4);
                        }
                    }
                    else _categoriesLabelRectangle = Rectangle.Empty;

                    // Row for groups
                    if (SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.Groups))
                    {
                        _groupsLabelRectangle = new Rectangle(x, y, Control2.ScaleX(100), Control2.ScaleY(17));

                        if (ListItem.Groups.Any())
                        {
                            var groupsWidth = _contentRectangle.Right - _groupsLabelRectangle.Right;
                            var measuredGroups = graphics.MeasureString(ListItem.Groups.ToString(), Environment.DefaultFont, groupsWidth);
                            _groupsTextRectangle = new Rectangle(_groupsLabelRectangle.Right, y, groupsWidth, Convert.ToInt32(Math.Ceiling(measuredGroups.Height)));
                            y = _groupsTextRectangle.Bottom + Control2.ScaleY(4);
                        }
                        else
                        {
                            _groupsTextRectangle = Rectangle.Empty;
                            y = _groupsLabelRectangle.Bottom + Control2.ScaleY(4);
                        }
                    }
                    else
                    {
                        _groupsLabelRectangle = Rectangle.Empty;
                    }

                    // CreatedBy
                    if (SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.CreatedBy) && !string.IsNullOrEmpty(ListItem.CreatedBy))
                    {
                        _createdByLabelRectangle = new Rectangle(x, y, Control2.ScaleX(100), Control2.ScaleY(17));
                        _createdByTextRectangle = new Rectangle(x + Control2.ScaleX(100), y, _contentRectangle.Width - _createdByLabelRectangle.Width, Control2.ScaleY(17));
                        y = _createdByTextRectangle.Bottom + Control2.ScaleY(4);
                    }
                    else
                    {
                        _createdByLabelRectangle = Rectangle.Empty;
                        _createdByTextRectangle = Rectangle.Empty;
                    }

                    // ModifiedBy
                    if (SmartRepeater.KnowledgeItemComposition.IsRowVisible(Metadata.KnowledgeItemPropertyDescriptor.ModifiedBy) && !string.IsNullOrEmpty(ListItem.ModifiedBy))
                    {
                        _lastModifiedByLabelRectangle = new Rectangle(x, y, Control2.ScaleX(100), Control2.ScaleY(17));
                        _lastModifiedByTextRectangle = new Rectangle(x + Control2.ScaleX(100), y, _contentRectangle.Width - _lastModifiedByLabelRectangle.Width, Control2.ScaleY(17));
                        y = _lastModifiedByTextRectangle.Bottom + Control2.ScaleY(4);
                    }
                    else
                    {
                        _lastModifiedByLabelRectangle = Rectangle.Empty;
                        _lastModifiedByTextRectangle = Rectangle.Empty;
                    }

                    // A wrapped page range can reach below the other content, so the bottom is at
                    // least the page range's bottom; 2 px are then taken off. The content
                    // rectangle's height is set to this y, so its bottom is top + y. Example: top
                    // 5 and y 120 give a height of 118 and a bottom of 123; with RowSpacingAfter 0
                    // the row is 124 tall, since at least 1 px is always added.
                    y = Math.Max(_pageRangeRectangle.Bottom, y);
                    y -= Control2.ScaleY(2);
                    _contentRectangle = new Rectangle(_contentRectangle.Left, _contentRectangle.Top, _contentRectangle.Width, y);
                    Height = Convert.ToInt32(_contentRectangle.Bottom) + Math.Max(SmartRepeater.RowSpacingAfter, 1);
                }

                // Repaints the whole row after a layout change.
                Invalidate();
            }
        }

        /// <summary>
        /// The item counts as linked when any project entity link has this item as source and the
        /// exact, case-sensitive indication PdfKnowledgeItem. An unlinked item in a read-write
        /// project gets the broken-chain button while the main form's right pane shows a PDF
        /// preview. The cast needs the row's top-level control to be the main form.
        /// </summary>
        private void RefreshLinks()
        {
            _hasPdfQuotation = ((CitaviEntity)ListItem).Project.EntityLinks.Where(entityLink =>
                entityLink.Source == ListItem && entityLink.Indication.Equals(@"PdfKnowledgeItem", StringComparison.Ordinal)).Any();
            _isShowingPdf = false;
            if (!_hasPdfQuotation && ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
                var mainForm = (MainForm)TopLevelControl;
                if (mainForm._previewControl != null && mainForm.ActiveRightPaneTab == RightPaneTab.Preview && mainForm.PreviewControl.ActivePreviewType == ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.Pdf)
                {
                    _isShowingPdf = true;
                }
            }
        }

        /// <summary>
        /// Creates the 250 ms timer on first use and restarts it on every enter or leave. Only the
        /// tick that follows the last event does any work.
        /// </summary>
        private void RefreshOpenInWindowButton()
        {
            if (_openInWindowTimer == null)
            {
                _openInWindowTimer = new Timer();
                _openInWindowTimer.Interval = 250;
            }

            ObserveOpenInWindowTimer(true);
            _openInWindowTimer.Start();
        }

        /// <summary>
        /// Each tick runs once and stops the timer. The icon area is repainted and the tooltip
        /// hidden only when the inside/outside state really changed since the last tick.
        /// </summary>
        private void _openInWindowTimer_Tick(object sender, EventArgs e)
        {
            ObserveOpenInWindowTimer(false);
            _openInWindowTimer.Stop();

            var isMousePositionInClientRectangle = ClientRectangle.Contains(PointToClient(MousePosition));
            if (isMousePositionInClientRectangle == _isMousePositionInClientRectangle) return;
            _isMousePositionInClientRectangle = isMousePositionInClientRectangle;

            Invalidate(_openInWindowRectangle);
            _toolTip.Hide(this);
        }

        #region IKnowledgeItemTextInplaceEditorParent
        /// <summary>
        /// The core statement editor extends one pixel above and below the drawn statement.
        /// </summary>
        Rectangle IKnowledgeItemTextInplaceEditorParent.CoreStatementEditorBounds => new Rectangle(_coreStatementRectangle.Left, _coreStatementRectangle.Top - Control2.ScaleY(1), _coreStatementRectangle.Width, _coreStatementRectangle.Height + Control2.ScaleY(2));

        Rectangle IKnowledgeItemTextInplaceEditorParent.IconBoxBounds => _iconBoxRectangle;

        /// <summary>
        /// The initial-focus values are recorded by SetInitialFocusInfo; until a click is recorded
        /// the property is null and the indexes are -1.
        /// </summary>
        PropertyDescriptor<KnowledgeItem> IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldProperty => _initiallyFocusedFieldProperty;

        int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyCharIndex => _initiallyFocusedFieldPropertyCharIndex;

        int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyColumnIndex => _initiallyFocusedFieldPropertyColumnIndex;

        int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyLineIndex => _initiallyFocusedFieldPropertyLineIndex;

        bool IKnowledgeItemTextInplaceEditorParent.IsKnowledgeItemTextEditorAutoHeight => true;

        KnowledgeItem IInplaceEditorParent<KnowledgeItem>.Item => ListItem;

        KnowledgeItemComposition IKnowledgeItemTextInplaceEditorParent.KnowledgeItemComposition => SmartRepeater.KnowledgeItemComposition;

        /// <summary>
        /// Without a word processor child, an empty text rectangle gives a 100 px tall area below
        /// the core statement, reaching the content edge minus ButtonBorder. Otherwise the Refresh
        /// offsets are undone. Example: a text rectangle (100, 50, 300, 40) becomes (98, 46, 300,
        /// 55).
        /// </summary>
        Rectangle IKnowledgeItemTextInplaceEditorParent.KnowledgeItemTextEditorBounds
        {
            get
            {
                if (_textEditor == null)
                {
                    // If the text rectangle is empty, the text contains RTF markup.
                    // In that case, we can check the Bottom-edge of the coreStatementRectangle to compare it with the MaxHeight data to figure out the maximum size the editor can ever expand.
                    if (_textRectangle == Rectangle.Empty)
                    {
                        return new Rectangle(_coreStatementRectangle.Left, _coreStatementRectangle.Bottom, _contentRectangle.Right - _coreStatementRectangle.Left - Control2.ScaleX(ButtonBorder), Control2.ScaleY(100));
                    }
                    else
                    {
                        return new Rectangle(
                            _textRectangle.Left - Control2.ScaleX(2),
                            _textRectangle.Top - Control2.ScaleY(4),
                            _textRectangle.Width,
                            _textRectangle.Height + Control2.ScaleY(15));
                    }
                }

                // The editor's bounds go through screen coordinates into this row's client
                // coordinates.
                return RectangleToClient(_textEditor.Parent.RectangleToScreen(_textEditor.Bounds));
            }
        }

        /// <summary>
        /// The screen y of the repeater's bottom edge, computed through its parent because Bottom
        /// is in parent coordinates.
        /// </summary>
        int IInplaceEditorParent<KnowledgeItem>.MaxBottom => SmartRepeater.Parent.PointToScreen(new Point(SmartRepeater.Left, SmartRepeater.Bottom)).Y;

        int IInplaceEditorParent<KnowledgeItem>.MaxHeight => SmartRepeater.ClientRectangle.Height;

        /// <summary>
        /// Uses a fixed 21 px line plus 2 px, not the measured page range height, so a wrapped
        /// range still edits in one line.
        /// </summary>
        Rectangle IKnowledgeItemTextInplaceEditorParent.PageRangeEditorBounds => new Rectangle(_pageRangeRectangle.Left, _pageRangeRectangle.Top - Control2.ScaleY(1), _pageRangeRectangle.Width, Control2.ScaleY(21) + Control2.ScaleY(2));

        ProjectShellForm IInplaceEditorParent<KnowledgeItem>.ProjectShellForm => (ProjectShellForm)SmartRepeater.FindForm();

        Point IInplaceEditorParent<KnowledgeItem>.ScreenLocation => Parent.PointToScreen(Location);

        /// <summary>
        /// The usable width excludes a visible vertical scrollbar and a 2 px single border.
        /// Example: client 500 and scrollbar 17 give 483, or 481 with a FixedSingle border at 100%
        /// scaling.
        /// </summary>
        int IInplaceEditorParent<KnowledgeItem>.Width
        {
            get
            {
                var result = SmartRepeater.mainScrollBar.Visible ? ClientSize.Width - SmartRepeater.mainScrollBar.Width : ClientSize.Width;
                if (SmartRepeater.BorderStyle == ZenlaNia.Controls.BorderStyle.FixedSingle) result -= Control2.ScaleX(2);
                return result;
            }
        }

        /// <summary>
        /// Records which field was clicked and where, so the in-place editor can put the caret
        /// there. A TextEditor gives a character index, and a WordProcessorControl gives line and
        /// column through TerPixToTextPos. Null arguments or a control without a context leave the
        /// earlier values.
        /// </summary>
        void IInplaceEditorParent<KnowledgeItem>.SetInitialFocusInfo(System.Windows.Forms.Control control, MouseEventArgs e)
        {
            if (control == null || e == null) return;

            var context = GetControlContext(control);

            if (context != null)
            {
                _initiallyFocusedFieldProperty = (Metadata.KnowledgeItemPropertyDescriptor)GetControlContext(control).Property;

                if (control is TextEditor tb)
                {
                    _initiallyFocusedFieldPropertyCharIndex = tb.GetCharIndexFromPosition(e.Location);
                }
                else if (control is WordProcessorControl wp)
                {
                    wp.TerPixToTextPos(2, e.X, e.Y, out _initiallyFocusedFieldPropertyLineIndex, ref _initiallyFocusedFieldPropertyColumnIndex);
                }
            }
        }

        #endregion IKnowledgeItemTextInplaceEditorParent

        /// <summary>
        /// Right margin, scaled before use, kept free beside the text, the rich text editor and the
        /// text editor bounds.
        /// </summary>
        internal const int ButtonBorder = 26;
        private ProgressBarDrawer _progressBarDrawer;
        private BackgroundTask _backgroundTask;
        /// <summary>
        /// Last accepted percentage, always 0 or a multiple of 5 through
        /// BackgroundTaskProgressChanged; reset to 0 on attach and release.
        /// </summary>
        private int _progress;

        #region Fields

        private Rectangle _chainRectangle;

        /// <summary>
        /// Starts each Refresh with a placeholder height. At the end its height holds the final y,
        /// which sets the row height.
        /// </summary>
        private Rectangle _contentRectangle;

        private Rectangle _coreStatementRectangle;

        private Rectangle _createdByLabelRectangle;

        private Rectangle _createdByTextRectangle;

        private Rectangle _iconBoxRectangle;

        private Rectangle _categoriesLabelRectangle;

        private Rectangle _categoriesTextRectangle;

        private Rectangle _groupsLabelRectangle;

        private Rectangle _groupsTextRectangle;

        /// <summary>
        /// Owned by the row: replaced images and the last one in Dispose are disposed here, never
        /// just dropped.
        /// </summary>
        private Image _image;

        private Rectangle _imageRectangle;

        private Rectangle _keywordsLabelRectangle;

        private Rectangle _keywordsTextRectangle;

        private Rectangle _lastModifiedByLabelRectangle;

        private Rectangle _lastModifiedByTextRectangle;

        private Rectangle _openInWindowRectangle;
        /// <summary>
        /// Created on first mouse enter or leave; debounces repaints of the open-in-window icon.
        /// </summary>
        private Timer _openInWindowTimer;
        /// <summary>
        /// Whether the Tick handler is attached, so ObserveOpenInWindowTimer never attaches or
        /// detaches it twice.
        /// </summary>
        private bool _observingOpenInWindowTimer;

        private Rectangle _pageRangeRectangle;

        private Rectangle _textRectangle;

        /// <summary>
        /// Set by PaintRetryRectangle during painting, and emptied after a retry click or when the
        /// item shows no error.
        /// </summary>
        private Rectangle _retryRectangle;

        private bool _chainRectangleContainsMouse;

        /// <summary>
        /// Inside state seen at the last timer tick; a repaint happens only when the state differs
        /// from this.
        /// </summary>
        private bool _isMousePositionInClientRectangle;

        /// <summary>
        /// Set by RefreshLinks: the item has a PDF link. Together with _isShowingPdf it decides
        /// whether the chain button is drawn and which icon it uses.
        /// </summary>
        private bool _hasPdfQuotation;

        private bool _isShowingPdf;

        private bool _openInWindowRectangleContainsMouse;

        private bool _retryRectangleContainsMouse;

        /// <summary>
        /// Child viewer for rich text; null whenever the item shows plain or no text.
        /// </summary>
        private WordProcessorControl _textEditor;

        private ToolTip _toolTip;

        /// <summary>
        /// This class only ever assigns Environment.DefaultFont here, both at declaration and as a
        /// fallback in Refresh.
        /// </summary>
        private Font _textFont = Environment.DefaultFont;
        private PropertyDescriptor<KnowledgeItem> _initiallyFocusedFieldProperty;
        /// <summary>
        /// -1 means no click position has been recorded yet.
        /// </summary>
        private int _initiallyFocusedFieldPropertyCharIndex = -1;
        private int _initiallyFocusedFieldPropertyColumnIndex = -1;
        private int _initiallyFocusedFieldPropertyLineIndex = -1;

        #endregion Fields

        #endregion Methods
    }
}
