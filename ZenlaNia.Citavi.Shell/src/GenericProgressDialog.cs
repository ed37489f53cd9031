/*
 * Shows a modal progress dialog while a delegate, an async delegate or a BackgroundTask runs off
 * the UI thread, and hands back a Task that carries the work's outcome once the dialog has shut.
 * Each delegate overload, directly or by forwarding, builds a dialog, calls Prepare to pick the
 * cancel button, title, fade-in delay and indicator, starts the work with Task.Run, chains Close
 * onto it and then blocks in ShowDialog. The work reports through lazily built IProgress objects
 * whose handlers reach the controls on the UI thread, and observes Token, which the cancel button
 * trips. Close sets _jobDone, the flag OnClosing checks before it lets the dialog shut.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Modal dialog with a progress bar or an activity indicator, an optional status label and an
    /// optional cancel button. The static Run* methods create one instance per job, show it with
    /// ShowDialog and dispose it through a using declaration once ShowDialog has returned, so an
    /// instance is never reused for a second job.
    /// </summary>
    public class GenericProgressDialog : FormBase
    {
        #region Fields
        /// <summary>
        /// Gate for OnClosing: while false, every close request is refused. Close(d, task) sets it
        /// to true right before asking the form to close, so the dialog can only shut after the
        /// work has finished.
        /// </summary>
        private bool _jobDone;
        /// <summary>
        /// Delay in milliseconds before the transparent dialog becomes visible; Prepare falls back
        /// to it when visibilityDelay is null, and InitializeComponent uses it for startTimer's
        /// interval. With 1000, a job that ends after 400 ms closes the dialog while it is still at
        /// opacity 0, so nothing flashes on screen.
        /// </summary>
        public const int DefaultVisibilityDelay = 1000;
        /// <summary>
        /// Fade-in delay of this instance, set by Prepare before ShowDialog and copied into
        /// visibilityTimer.Interval in OnLoad. It is read only there, so changing it after the form
        /// has loaded has no effect; a value of 0 or less makes that assignment throw, since
        /// Windows Forms timers reject intervals below 1.
        /// </summary>
        private int _visibilityDelay;
        /// <summary>
        /// Built on first read by PercentageProgress; the three reporter fields are independent,
        /// and a run reads only the one matching its report type.
        /// </summary>
        private IProgress<int> _percentageProgress;
        private IProgress<string> _textProgress;
        private IProgress<PercentageAndTextProgressInfo> _percentageAndTextProgress;
        /// <summary>
        /// Set by Prepare only when cancellation is allowed, either to the caller's source or to
        /// the one the BackgroundTask overload creates; otherwise it stays null and the cancel
        /// button stays hidden. The progress handlers test it before each update.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Fires once after _visibilityDelay to make the dialog visible; started in OnLoad and
        /// stopped by its own tick or by OnClosing.
        /// </summary>
        private System.Windows.Forms.Timer visibilityTimer;
        /// <summary>
        /// Visible only when Prepare runs with allowCancel true; its click requests cancellation
        /// through _cancellationTokenSource.
        /// </summary>
        private ZenlaNia.Controls.Button cancelledButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label statusLabel;
        private ZenlaNia.Controls.ProgressBar mainProgressBar;
        private System.Windows.Forms.Timer startTimer;
        /// <summary>
        /// Sits at the same place as mainProgressBar; Prepare makes exactly one of the two visible
        /// for each of the four report types it handles.
        /// </summary>
        private ZenlaNia.Controls.ActivityIndicator mainActivityIndicator;
        #endregion

        /// <summary>
        /// Refuses to close until _jobDone is set, so the modal loop of ShowDialog keeps the caller
        /// waiting for the work and a close request from the user, such as Alt+F4, is cancelled
        /// here.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!_jobDone)
            {
                e.Cancel = true;
            }
            else
            {
                // Once the job is done the pending fade-in is stopped, so a tick cannot arrive on
                // a form that is closing.
                visibilityTimer.Stop();
            }

            // Runs in both branches, so the base raises its closing notification with e.Cancel
            // already decided here.
            base.OnClosing(e);
        }

        /// <summary>
        /// Starts the fade-in countdown after the base load logic ran. The form was created with
        /// Opacity 0, so until visibilityTimer ticks the modal dialog is present but invisible;
        /// _visibilityDelay must already hold the value Prepare gave it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Example: Prepare with visibilityDelay 250 makes the dialog appear a quarter second
            // after load, while null gives the default 1000 ms.
            visibilityTimer.Interval = _visibilityDelay;
            visibilityTimer.Start();
        }

        #region Constructors
        /// <summary>
        /// Container that owns both timers; Dispose(bool) disposes it together with the form.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Creates a dialog with no owner by passing null to the owner-taking constructor.
        /// </summary>
        public GenericProgressDialog() : this(null)
        {

        }

        /// <summary>
        /// Hands the owner to FormBase and builds the controls; Prepare has to run afterwards to
        /// set title, delay, cancel state and which indicator shows.
        /// </summary>
        public GenericProgressDialog(Form owner) : base(owner)
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Percentage reporter handed to Percentage and cancellable Percentage work. Each value
        /// goes to mainProgressBar through SetValueSafe; once the token source reports
        /// cancellation, reports stop moving the bar and the status label receives the cancellation
        /// message instead.
        /// </summary>
        private IProgress<int> PercentageProgress
        {
            get
            {
                // Created on first read, which in the delegate-taking Run* methods happens inside
                // the Task.Run delegate. Progress<T> binds its callback to the synchronization
                // context current at construction, so the callback may run off the UI thread; that
                // is why it checks InvokeRequired before touching controls.
                if (_percentageProgress == null)
                    _percentageProgress = new Progress<int>(i =>
                    {
                        try
                        {
                            // _jobDone will be set to true, AFTER the progress dialog has called Dispose and the parent form become visible again.
                            // But since the progress report is running asynchronously from the last progress report before we can get cancelled here, 
                            // we would be unable to set the text of the statusLabel, because it got disposed already. 
                            if (IsDisposed || !IsHandleCreated)
                                return;

                            // Controls may only be touched on the thread that owns their handle:
                            // this branch passes the update to InvokeSafe, while the else branch
                            // applies it directly when the callback already runs on the UI thread.
                            if (InvokeRequired)
                            {
                                this.InvokeSafe(() =>
                                {
                                    // The type pattern is false for null, so when Prepare ran with
                                    // allowCancel false and left the field null, every report
                                    // updates the bar.
                                    if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                    {

                                        statusLabel.Text = Resources.Strings.CancellationInProgress;
                                    }
                                    else
                                    {
                                        // Example: reports 10, 55, 100 move the bar step by step;
                                        // a report that arrives after the cancel click is dropped
                                        // and only the message is written.
                                        this.mainProgressBar.SetValueSafe(i);
                                    }
                                });
                            }
                            else
                            {
                                // Same decision as in the marshalled branch, taken in place when
                                // no marshalling is needed.
                                if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                {

                                    statusLabel.Text = Resources.Strings.CancellationInProgress;
                                }
                                else
                                {
                                    this.mainProgressBar.SetValueSafe(i);
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            // Any exception thrown while updating is passed to
                            // Telemetry.TrackException and swallowed here, so a failing report
                            // does not escape from the Progress<T> callback.
                            Telemetry.TrackException(e);
                        }
                    });

                return _percentageProgress;
            }
        }

        /// <summary>
        /// Text reporter: each report replaces statusLabel.Text, so only the latest message is
        /// shown, and unlike PercentageAndTextProgress no null check is made on the text. After
        /// cancellation is requested every report shows the cancellation message instead of the
        /// reported text.
        /// </summary>
        private IProgress<string> TextProgress
        {
            get
            {
                // Same lazy creation as PercentageProgress, with the same consequence for which
                // thread runs the callback.
                if (_textProgress == null)
                    _textProgress = new Progress<string>(text =>
                    {
                        try
                        {
                            // _jobDone will be set to true, AFTER the progress dialog has called Dispose and the parent form become visible again.
                            // But since the progress report is running asynchronously from the last progress report before we can get cancelled here, 
                            // we would be unable to set the text of the statusLabel, because it got disposed already. 
                            if (IsDisposed || !IsHandleCreated)
                                return;

                            if (InvokeRequired)
                            {
                                this.InvokeSafe(() =>
                                {
                                    // While cancellation is pending the reported text is dropped,
                                    // so the user keeps seeing the cancellation message the click
                                    // handler wrote, even if the work keeps reporting until it
                                    // notices the token.
                                    if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                    {

                                        statusLabel.Text = Resources.Strings.CancellationInProgress;
                                    }
                                    else
                                    {
                                        // Example: reports "Reading", then "Writing" leave only
                                        // "Writing" on the label.
                                        this.statusLabel.Text = text;
                                    }
                                });
                            }
                            else
                            {
                                // Direct-path copy of the marshalled logic above; both branches
                                // must stay in step when either is changed.
                                if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                {
                                    statusLabel.Text = Resources.Strings.CancellationInProgress;
                                }
                                else
                                {
                                    this.statusLabel.Text = text;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Telemetry.TrackException(e);
                        }
                    });

                return _textProgress;
            }
        }

        /// <summary>
        /// Combined reporter whose info can carry a percentage, a text, or both; for each part that
        /// is absent it leaves the bar or the label as it is. Unlike the other two reporters it
        /// catches only ObjectDisposedException, so any other exception leaves the callback.
        /// </summary>
        private IProgress<PercentageAndTextProgressInfo> PercentageAndTextProgress
        {
            get
            {
                // Same lazy creation as the other reporters; the instance built here is shared by
                // every report of the run, including those forwarded by the BackgroundTask
                // overload.
                if (_percentageAndTextProgress == null)
                    _percentageAndTextProgress = new Progress<PercentageAndTextProgressInfo>(info =>
                    {
                        try
                        {
                            // _jobDone will be set to true, AFTER the progress dialog has called Dispose and the parent form become visible again.
                            // But since the progress report is running asynchronously from the last progress report before we can get cancelled here, 
                            // we would be unable to set the text of the statusLabel, because it got disposed already. 
                            if (IsDisposed || !IsHandleCreated)
                                return;

                            if (InvokeRequired)
                            {
                                this.InvokeSafe(() =>
                                {
                                    // Cancellation wins over both parts of the report: neither the
                                    // bar nor the label is updated with new values once it is
                                    // requested.
                                    if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                    {
                                        statusLabel.Text = Resources.Strings.CancellationInProgress;
                                    }
                                    else
                                    {
                                        // -1 marks a report without percentage: Percentage -1 with
                                        // Text "Copying" changes only the label, while Percentage
                                        // 40 with a null Text moves the bar to 40 and keeps the
                                        // previous text.
                                        if (info.Percentage != -1)
                                        {
                                            this.mainProgressBar.SetValueSafe(info.Percentage);
                                        }

                                        // info.Text is object is a non-null test; a null text
                                        // keeps the label's current content.
                                        if (info.Text is object)
                                        {
                                            this.statusLabel.Text = info.Text;
                                        }
                                    }
                                });
                            }
                            else
                            {
                                // Direct-path counterpart of the marshalled block, used when the
                                // callback already runs on the UI thread.
                                if (_cancellationTokenSource is CancellationTokenSource && _cancellationTokenSource.IsCancellationRequested)
                                {
                                    statusLabel.Text = Resources.Strings.CancellationInProgress;
                                }
                                else
                                {
                                    // Same -1 rule as above: the bar only moves for a real
                                    // percentage.
                                    if (info.Percentage != -1)
                                    {
                                        this.mainProgressBar.SetValueSafe(info.Percentage);
                                    }
                                    if (info.Text is object)
                                    {
                                        this.statusLabel.Text = info.Text;
                                    }
                                }
                            }
                        }
                        catch (ObjectDisposedException)
                        {
                            // Suppress, when the visibility timer triggers 1000ms after the task was cancelled. 
                        }
                    });

                return _percentageAndTextProgress;
            }
        }

        /// <summary>
        /// Token given to the work. Prepare sets it from _cancellationTokenSource only when
        /// cancellation is allowed; otherwise it keeps its default value, a token that can never be
        /// cancelled, so work that observes it simply runs to its end.
        /// </summary>
        private CancellationToken Token { get; set; }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Requests cancellation once: a second click, or a click after the same source was
        /// cancelled elsewhere, returns early. Cancellation is cooperative, so the dialog stays
        /// open until the work notices the token and ends, after which Close shuts it.
        /// </summary>
        private void cancelledButton_Click(object sender, EventArgs e)
        {
            // If the button was pressed the second time, skip it.
            if (_cancellationTokenSource.IsCancellationRequested) return;

            // Disabled first so the button cannot be clicked again while cancellation is pending.
            this.cancelledButton.Enabled = false;

            // Click events are raised on the UI thread, so the else branch is the path normally
            // taken; the message appears at once in the modes where the label is visible, before
            // the work reacts.
            if (InvokeRequired)
            {
                this.InvokeSafe(() =>
                {
                    this.statusLabel.Text = Resources.Strings.CancellationInProgress;
                });
            }
            else
            {
                this.statusLabel.Text = Resources.Strings.CancellationInProgress;
            }

            // Cancel(true) runs the callbacks registered on the token on this thread and lets the
            // first exception from one of them propagate out of this handler, skipping the rest;
            // in the BackgroundTask overload the registered callback is backgroundTask.Cancel.
            this._cancellationTokenSource.Cancel(true);
        }

        /// <summary>
        /// One-shot: the timer is stopped first so it cannot tick again.
        /// </summary>
        private void visibilityTimer_Tick(object sender, EventArgs e)
        {
            visibilityTimer.Stop();

            // InitializeComponent starts the form at Opacity 0; raising it here reveals the
            // dialog, which therefore only shows for jobs that outlast _visibilityDelay.
            Opacity = 100;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Forwards the scheme to the two indicator controls before the base handles the rest of
        /// the form; Prepare also applies d.ColorScheme to whichever indicator it shows.
        /// </summary>
        protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
        {
            mainActivityIndicator.ChangeColorScheme(colorScheme);
            mainProgressBar.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Completion step chained after the work: waits until the dialog has a window handle,
        /// marks the job done, closes the form on its UI thread, then awaits the work so the
        /// returned task ends with the work's own success, exception or cancellation. It receives
        /// the finished task from ContinueWith, which runs the continuation for any outcome.
        /// </summary>
        private static async Task Close(GenericProgressDialog d, Task task)
        {
            // This loop is used to wait for the form to be visible. Because then the BeginInvoke call to close the dialog fails
            // since the Invoke call cannot be executed since the form is not visible yet.
            while (!d.IsHandleCreated)
            {
                // Each pass waits 100 ms, so a job that finishes before ShowDialog creates the
                // handle closes the dialog up to about 100 ms after the handle appears.
                await Task.Delay(100);
            }

            // Must be set before Close is invoked: OnClosing reads it and would cancel the close
            // while it is false, leaving ShowDialog blocked.
            d._jobDone = true;

            // Invoke blocks this thread until Close has run on the UI thread, so when the next
            // line runs the modal loop has already been told to end.
            if (d.InvokeRequired) d.Invoke(new MethodInvoker(d.Close));
            else d.Close();

            // The task is already complete when the continuation runs, so this does not wait; it
            // rethrows a fault or cancellation into the task Close returns, which is what the Run*
            // methods hand to their caller. An OperationCanceledException rethrown here makes that
            // async task end as cancelled rather than faulted.
            await task;
        }

        /// <summary>
        /// Result-carrying twin of Close: same handle wait and shutdown, then yields the work's
        /// value so callers of RunFunc and RunTask&lt;TResult&gt; get it through the returned
        /// Task&lt;TResult&gt;.
        /// </summary>
        private static async Task<T> Close<T>(GenericProgressDialog d, Task<T> task)
        {
            // This loop is used to wait for the form to be visible. Because then the BeginInvoke call to close the dialog fails
            // since the Invoke call cannot be executed since the form is not visible yet.
            while (!d.IsHandleCreated)
            {
                await Task.Delay(100);
            }

            // Same ordering rule as in Close: the flag first, then the close request.
            d._jobDone = true;

            if (d.InvokeRequired) d.Invoke(new MethodInvoker(d.Close));
            else d.Close();

            await task;

            // Reached only when the await above did not throw, so the task ran to completion and
            // Result returns at once without blocking or wrapping an exception.
            return task.Result;
        }

        /// <summary>
        /// Sets the cancel caption from resources, replacing the designer text, then lets the base
        /// localize the rest.
        /// </summary>
        public override void Localize()
        {
            this.cancelledButton.Text = Resources.ControlTexts.CancelButton;

            base.Localize();
        }

        /// <summary>
        /// Only fills an empty title with ProductName; a title already set, for example by Prepare
        /// from formText, is kept.
        /// </summary>
        public override void LocalizeFormText()
        {
            if (String.IsNullOrEmpty(this.Text))
                this.Text = this.ProductName;
        }

        /// <summary>
        /// Shorthand with no title and no delay; the full overload turns those nulls into
        /// ProductName and DefaultVisibilityDelay.
        /// </summary>
        private static void Prepare(GenericProgressDialog d, bool allowCancel, ProgressReportType reportType, CancellationTokenSource tokenSource)
        {
            Prepare(d, allowCancel, reportType, formText: null, visibilityDelay: null, tokenSource);
        }

        /// <summary>
        /// Configures a fresh dialog before ShowDialog and before the worker starts, since the
        /// worker reads Token and the progress handlers read _cancellationTokenSource. It sets
        /// cancel visibility, title, fade-in delay, token, which indicator and whether the label
        /// shows, and the start position.
        /// </summary>
        private static void Prepare(GenericProgressDialog d, bool allowCancel, ProgressReportType reportType, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            d.cancelledButton.Visible = allowCancel;
            // A null formText gives ProductName; an empty string is kept here, and
            // LocalizeFormText, when called, replaces an empty title with ProductName as well.
            d.Text = formText ?? d.ProductName;
            // With visibilityDelay null the dialog fades in after 1000 ms; 250 would show it after
            // a quarter second.
            d._visibilityDelay = visibilityDelay ?? DefaultVisibilityDelay;

            // Without cancellation nothing is stored, so Token stays default and
            // _cancellationTokenSource stays null.
            if (allowCancel)
            {
                // A source supplied by the caller is used as it is, so cancelling it from outside
                // also reaches the work and makes the handlers show the cancellation message; the
                // button and the caller then share one source.
                d._cancellationTokenSource = tokenSource ?? new CancellationTokenSource();
                d.Token = d._cancellationTokenSource.Token;
            }

            // Each report type picks one indicator and whether the status label shows; a value
            // matched by no case leaves the designer state (progress bar shown, activity indicator
            // hidden, label shown).
            switch (reportType)
            {
                // None: nothing is reported, so an animated activity indicator shows that work is
                // going on and the label is hidden.
                case ProgressReportType.None:
                    d.mainProgressBar.Visible = false;

                    d.mainActivityIndicator.Visible = true;
                    d.mainActivityIndicator.AnimationEnabled = true;
                    d.mainActivityIndicator.ChangeColorScheme(d.ColorScheme);

                    d.statusLabel.Visible = false;

                    break;
                // Percentage: only the bar shows, recoloured to the dialog's scheme, and the label
                // is hidden.
                case ProgressReportType.Percentage:
                    d.mainProgressBar.Visible = true;

                    d.mainActivityIndicator.Visible = false;

                    d.mainProgressBar.ChangeColorScheme(d.ColorScheme);

                    d.statusLabel.Visible = false;

                    break;
                // PercentageAndText: bar and label are both shown, matching the two parts of
                // PercentageAndTextProgressInfo.
                case ProgressReportType.PercentageAndText:
                    d.mainProgressBar.Visible = true;

                    d.mainActivityIndicator.Visible = false;

                    d.mainProgressBar.ChangeColorScheme(d.ColorScheme);

                    d.statusLabel.Visible = true;

                    break;
                // Text: messages go to the label while the animated indicator shows activity,
                // since there is no percentage to fill a bar.
                case ProgressReportType.Text:
                    d.mainProgressBar.Visible = false;

                    d.mainActivityIndicator.Visible = true;
                    d.mainActivityIndicator.AnimationEnabled = true;
                    d.mainActivityIndicator.ChangeColorScheme(d.ColorScheme);

                    d.statusLabel.Visible = true;

                    break;
            }

            // A hidden owner switches the position from the designer's CenterParent to
            // CenterScreen; with no DialogOwner the null-conditional yields null, which is not
            // equal to false, so CenterParent stays.
            if (d.DialogOwner?.Visible == false)
            {
                d.StartPosition = FormStartPosition.CenterScreen;
            }
        }

        #region RunAction
        #region Void
        /// <summary>
        /// Simplest form: runs the action without cancellation or progress, with default title and
        /// delay.
        /// </summary>
        public static Task RunAction(Form owner, Action action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Runs the action on the thread pool behind an activity indicator and returns once the
        /// dialog closed. The steps must stay in this order: Prepare before the worker starts, the
        /// worker started before ShowDialog, because ShowDialog blocks this thread until Close ends
        /// the modal loop.
        /// </summary>
        public static Task RunAction(Form owner, Action action, string formText, int? visibilityDelay)
        {
            // The using declaration disposes the dialog when this method returns, after
            // ShowDialog; late progress posts then meet IsDisposed in the handlers.
            using var d = new GenericProgressDialog(owner);

            // No token source and allowCancel false: no cancel button, Token stays default.
            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            // Task.Run starts the action; ContinueWith runs Close for any outcome and yields the
            // Task that Close returns, so c is a Task<Task>. If the action throws, c still
            // completes normally and the exception lives in the inner task.
            Task<Task> c = Task
                .Run(new Action(() => action()))
                .ContinueWith<Task>(t => Close(d, t));

            // Blocks here in the modal loop; progress posts, cancel clicks and Close's Invoke are
            // all handled by this loop until Close ends it.
            d.ShowDialog(owner);

            // c.Result is the task returned by Close; it does not throw here even for a failed
            // action, and the caller sees the failure when awaiting the returned task.
            return c.Result;
        }

        /// <summary>
        /// One-argument action with default title and delay.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Same flow as the parameterless action; arg1 is evaluated by the caller, captured by the
        /// lambda and passed when the worker invokes the action.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T> action, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument action with default title and delay.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument variant of the plain action; both arguments are captured by the closure and
        /// read on the worker thread while the dialog is up.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable action with a fresh token source, so the cancel button is shown.
        /// </summary>
        public static Task RunAction(Form owner, Action<CancellationToken> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Shows the cancel button only when tokenSource is not null; passing null runs the action
        /// with a token that never cancels and no button.
        /// </summary>
        public static Task RunAction(Form owner, Action<CancellationToken> action, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            // allowCancel comes from tokenSource here, so the caller decides through the source
            // whether a button appears.
            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            // Task.Run is not given the token, so the action always starts and must check d.Token
            // itself. If it then throws OperationCanceledException, t is faulted, but Close
            // rethrows it inside an async method, so the caller still receives a cancelled task.
            Task<Task> c = Task
                .Run(new Action(() => action(d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable action with a fresh source and a visible cancel button.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, CancellationToken> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Same as the token-only overload with one extra argument captured for the worker; a null
        /// tokenSource hides the button and gives the action a token that never cancels.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, CancellationToken> action, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable action with a fresh source and a visible cancel button.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, CancellationToken> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable action; the token comes last in the action's parameters, after
        /// both caller arguments.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, CancellationToken> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Percentage reporting without a cancel button, default title and delay.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<int>> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows the progress bar and hands the action d.PercentageProgress, created on the worker
        /// thread when the lambda first reads it. allowCancel is false here, so no cancel button is
        /// shown and reports always move the bar.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<int>> action, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            // Percentage mode: bar visible, label hidden, no cancel button.
            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(d.PercentageProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument percentage action with default title and delay.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<int>> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument percentage action; arg1 comes first, the reporter second.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<int>> action, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.PercentageProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument percentage action with default title and delay.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<int>> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument percentage action; the reporter follows both caller arguments.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<int>> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.PercentageProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Text reporting without a cancel button, default title and delay.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<string>> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows the activity indicator plus the status label and hands the action d.TextProgress;
        /// each reported message replaces the previous one on the label.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<string>> action, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            // Text mode: activity indicator and label visible, bar hidden, no cancel button.
            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(d.TextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument text action with default title and delay.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<string>> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument text action; arg1 first, then the text reporter.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<string>> action, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.TextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument text action with default title and delay.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<string>> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument text action; the reporter follows both caller arguments.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<string>> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.TextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Combined percentage and text reporting without a cancel button, default title and delay.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<PercentageAndTextProgressInfo>> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows bar and label and hands the action d.PercentageAndTextProgress, so one report can
        /// move the bar, change the text, or both; -1 or a null text leaves that part unchanged.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<PercentageAndTextProgressInfo>> action, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            // PercentageAndText mode: bar and label visible, no cancel button.
            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(d.PercentageAndTextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument combined-report action with default title and delay.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<PercentageAndTextProgressInfo>> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument combined-report action; arg1 first, then the reporter.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<PercentageAndTextProgressInfo>> action, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.PercentageAndTextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }
        /// <summary>
        /// Two-argument combined-report action with default title and delay.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<PercentageAndTextProgressInfo>> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument combined-report action; the reporter follows both caller arguments.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<PercentageAndTextProgressInfo>> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.PercentageAndTextProgress)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Percentage plus cancellation with a fresh source, so the cancel button shows.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<int>, CancellationToken> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// After the cancel click, later percentage reports no longer move the bar; the dialog
        /// stays until the action returns.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<int>, CancellationToken> action, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            // Task.Run gets no token here, unlike the one- and two-argument variants below, so the
            // action always starts even if the source was already cancelled.
            Task<Task> c = Task
                .Run(new Action(() => action(d.PercentageProgress, d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable percentage action with a fresh source.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<int>, CancellationToken> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable percentage action; a null tokenSource hides the button.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<int>, CancellationToken> action, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            // d.Token is also given to Task.Run: if cancellation was requested before the worker
            // starts, the action is never invoked and t is already cancelled, yet ContinueWith
            // still runs Close, so the dialog closes and the caller gets a cancelled task. An
            // OperationCanceledException the action throws for that same token also leaves t
            // cancelled rather than faulted.
            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.PercentageProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable percentage action with a fresh source.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<int>, CancellationToken> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable percentage action; like the one-argument one, Task.Run also
        /// gets d.Token.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<int>, CancellationToken> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.PercentageProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Text plus cancellation with a fresh source and a visible button.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<string>, CancellationToken> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// In Text mode the label is visible, so after the click the user sees the cancellation
        /// message, and later text reports cannot overwrite it.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<string>, CancellationToken> action, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(d.TextProgress, d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable text action with a fresh source.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<string>, CancellationToken> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable text action; a null tokenSource hides the button and gives a
        /// token that never cancels.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<string>, CancellationToken> action, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            // d.Token is passed to Task.Run too, so a cancel requested before start skips the
            // action and Close still runs on the cancelled task.
            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.TextProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable text action with a fresh source.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<string>, CancellationToken> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable text action; Task.Run also receives d.Token.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<string>, CancellationToken> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.TextProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Combined reporting plus cancellation with a fresh source.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<PercentageAndTextProgressInfo>, CancellationToken> action)
        {
            return RunAction(owner, action, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so the action always starts; cancellation reaches it only
        /// through d.Token.
        /// </summary>
        public static Task RunAction(Form owner, Action<IProgress<PercentageAndTextProgressInfo>, CancellationToken> action, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(d.PercentageAndTextProgress, d.Token)))
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable combined-report action with a fresh source.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken> action, T arg1)
        {
            return RunAction(owner, action, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable combined-report action; Task.Run also receives d.Token, so a
        /// pre-start cancel skips the action.
        /// </summary>
        public static Task RunAction<T>(Form owner, Action<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken> action, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, d.PercentageAndTextProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }
        /// <summary>
        /// Two-argument cancellable combined-report action with a fresh source.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken> action, T1 arg1, T2 arg2)
        {
            return RunAction(owner, action, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable combined-report action; same pre-start cancellation behaviour
        /// as the one-argument variant.
        /// </summary>
        public static Task RunAction<T1, T2>(Form owner, Action<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken> action, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Action(() => action(arg1, arg2, d.PercentageAndTextProgress, d.Token)), d.Token)
                .ContinueWith<Task>(t => Close(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }
        #endregion

        #region Non-void
        /// <summary>
        /// Value-returning counterpart of RunAction: the function's result comes back through
        /// Task&lt;TResult&gt;.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Runs the function behind the activity indicator; Close&lt;TResult&gt; passes the value
        /// on once the dialog has shut, so the caller reads it from the returned task.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<TResult> func, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            // ContinueWith<Task<TResult>> yields Close's task; if the function throws, Close's
            // await rethrows and the returned task is faulted instead of holding a value.
            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func()))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            // As in RunAction, c.Result is Close's task, not the value itself.
            return c.Result;
        }

        /// <summary>
        /// One-argument function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument function; arg1 is captured and passed on the worker thread.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, TResult> func, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument function behind the activity indicator, no cancel button.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable function with a fresh source, so the cancel button shows.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<CancellationToken, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Cancellable function; a null tokenSource hides the button. Task.Run gets no token, so
        /// the function always starts.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<CancellationToken, TResult> func, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, CancellationToken, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable function; the token is the last parameter.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, CancellationToken, TResult> func, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, CancellationToken, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable function; cancellation reaches it only through d.Token.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, CancellationToken, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Percentage-reporting function without a cancel button.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<int>, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows the bar and returns the function's value through Close&lt;TResult&gt;.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<int>, TResult> func, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.PercentageProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument percentage function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<int>, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument percentage function; arg1 first, then the reporter.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<int>, TResult> func, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.PercentageProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument percentage function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument percentage function; the reporter follows both arguments.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.PercentageProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Text-reporting function without a cancel button.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<string>, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows indicator and label; the function's messages replace each other on the label.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<string>, TResult> func, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.TextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument text function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<string>, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument text function; arg1 first, then the reporter.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<string>, TResult> func, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.TextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument text function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument text function; the reporter follows both arguments.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.TextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Combined-report function without a cancel button.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows bar and label; each report can set either or both parts.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, TResult> func, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.PercentageAndTextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument combined-report function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument combined-report function; arg1 first, then the reporter.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, TResult> func, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.PercentageAndTextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument combined-report function with default title and delay.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument combined-report function; the reporter follows both arguments.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.PercentageAndTextProgress)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable percentage function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<int>, CancellationToken, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so the function always starts; a null tokenSource hides the
        /// button.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<int>, CancellationToken, TResult> func, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.PercentageProgress, d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable percentage function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<int>, CancellationToken, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable percentage function.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<int>, CancellationToken, TResult> func, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            // With d.Token given to Task.Run, a cancel before start leaves t cancelled without
            // calling the function; Close<TResult> then awaits it and the caller receives a
            // cancelled Task<TResult> with no value.
            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.PercentageProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable percentage function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable percentage function; Task.Run also receives d.Token.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.PercentageProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable text function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<string>, CancellationToken, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Text mode with cancellation; Task.Run gets no token, so the function always starts.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<string>, CancellationToken, TResult> func, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.TextProgress, d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable text function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<string>, CancellationToken, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable text function; Task.Run also receives d.Token.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<string>, CancellationToken, TResult> func, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.TextProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable text function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable text function; a pre-start cancel skips the function.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.TextProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable combined-report function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func)
        {
            return RunFunc(owner, func, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Combined reporting with cancellation; Task.Run gets no token here.
        /// </summary>
        public static Task<TResult> RunFunc<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(d.PercentageAndTextProgress, d.Token)))
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable combined-report function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func, T arg1)
        {
            return RunFunc<T, TResult>(owner, func, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable combined-report function; Task.Run also receives d.Token.
        /// </summary>
        public static Task<TResult> RunFunc<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, d.PercentageAndTextProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable combined-report function with a fresh source.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func, T1 arg1, T2 arg2)
        {
            return RunFunc<T1, T2, TResult>(owner, func, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable combined-report function; same pre-start cancellation rule.
        /// </summary>
        public static Task<TResult> RunFunc<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, TResult> func, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<TResult>(() => func(arg1, arg2, d.PercentageAndTextProgress, d.Token)), d.Token)
                .ContinueWith<Task<TResult>>(t => Close<TResult>(d, t));

            d.ShowDialog(owner);

            return c.Result;
        }
        #endregion

        #region RunTask
        #region Void
        /// <summary>
        /// Async counterpart: the delegate returns a task, and the dialog stays up until that task,
        /// not just the call, has finished.
        /// </summary>
        public static Task RunTask(Form owner, Func<Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Unlike the other full overloads, visibilityDelay is optional here, so a call with owner,
        /// delegate and title only also binds to this method.
        /// </summary>
        public static Task RunTask(Form owner, Func<Task> taskFunc, string formText, int? visibilityDelay = null)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            // taskFunc is called on a thread-pool thread, so its synchronous part before the first
            // await does not block the UI thread. Task.Run's overload for a delegate returning
            // Task<T> unwraps one level, so c completes only when the ContinueWith continuation
            // has produced Close's task, after taskFunc's task finished.
            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc().ContinueWith<Task>(t => Close(d, t))));

            // Modal wait; Close's Invoke ends it once the async work completed.
            d.ShowDialog(owner);

            // The returned task carries the async work's outcome, rethrown by Close's await.
            return c.Result;
        }

        /// <summary>
        /// One-argument async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, Task> taskFunc, T arg1)
        {
            return RunTask(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument async delegate; taskFunc(arg1) is invoked on the worker thread.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, Task> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument async delegate behind the activity indicator.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable async delegate with a fresh source.
        /// </summary>
        public static Task RunTask(Form owner, Func<CancellationToken, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Lets a caller pass a title and its own token source while keeping the default delay; a
        /// null source hides the cancel button.
        /// </summary>
        public static Task RunTask(Form owner, Func<CancellationToken, Task> taskFunc, string formText, CancellationTokenSource cancellationTokenSource)
        {
            return RunTask(owner, taskFunc, formText, visibilityDelay: null, tokenSource: cancellationTokenSource);
        }

        /// <summary>
        /// Full cancellable async overload; Task.Run gets no token, so taskFunc always starts.
        /// </summary>
        public static Task RunTask(Form owner, Func<CancellationToken, Task> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            // A task that ends cancelled is handed to Close like any other outcome; Close's await
            // makes the returned task cancelled too.
            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, CancellationToken, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable async delegate; the token is its last parameter.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, CancellationToken, Task> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable async delegate; cancellation reaches it only through d.Token.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Percentage-reporting async delegate without a cancel button.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<int>, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows the bar while the async work runs.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<int>, Task> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            // The reporter is read inside the Task.Run delegate, so it is created on a thread-pool
            // thread.
            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.PercentageProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument percentage async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<int>, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument percentage async delegate.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<int>, Task> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.PercentageProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument percentage async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<int>, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument percentage async delegate.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<int>, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.PercentageProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Text-reporting async delegate without a cancel button.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<string>, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows indicator and label while the async work runs.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<string>, Task> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.TextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument text async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<string>, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument text async delegate.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<string>, Task> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.TextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument text async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<string>, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument text async delegate.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<string>, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.TextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Combined-report async delegate without a cancel button.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows bar and label while the async work runs.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, Task> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.PercentageAndTextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument combined-report async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument combined-report async delegate.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, Task> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.PercentageAndTextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument combined-report async delegate with default title and delay.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument combined-report async delegate.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.PercentageAndTextProgress).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable percentage async delegate with a fresh source.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<int>, CancellationToken, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts and the IsCanceled handling of
        /// the overloads below is not needed.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<int>, CancellationToken, Task> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.PercentageProgress, d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable percentage async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<int>, CancellationToken, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable percentage async delegate; Task.Run also gets d.Token.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<int>, CancellationToken, Task> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            // If cancellation is requested before the delegate starts, taskFunc is never called
            // and no Close is chained, so the outer continuation closes the dialog itself when the
            // proxy is cancelled; otherwise t.Result is the Close task from the inner chain.
            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.PercentageProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            // c.Result is either that inner Close task or the one the outer continuation started,
            // so in both cases the dialog has been closed.
            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable percentage async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable percentage async delegate; same outer IsCanceled step.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.PercentageProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable text async delegate with a fresh source.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<string>, CancellationToken, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<string>, CancellationToken, Task> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.TextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable text async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<string>, CancellationToken, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable text async delegate; a pre-start cancel is closed by the outer
        /// continuation.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<string>, CancellationToken, Task> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.TextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable text async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable text async delegate; same outer IsCanceled step.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.TextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable combined-report async delegate with a fresh source.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts.
        /// </summary>
        public static Task RunTask(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(d.PercentageAndTextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable combined-report async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc, T arg1)
        {
            return RunTask<T>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable combined-report async delegate; same outer IsCanceled step.
        /// </summary>
        public static Task RunTask<T>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, d.PercentageAndTextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable combined-report async delegate with a fresh source.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable combined-report async delegate; same outer IsCanceled step.
        /// </summary>
        public static Task RunTask<T1, T2>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task> c = Task
                .Run(new Func<Task<Task>>(() => taskFunc(arg1, arg2, d.PercentageAndTextProgress, d.Token).ContinueWith<Task>(t => Close(d, t))), d.Token)
                .ContinueWith<Task>(t => t.IsCanceled ? Close(d, t) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }
        #endregion

        #region Non-void
        /// <summary>
        /// Async delegate returning a value, with default title and delay.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<Task<TResult>> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Returns the async work's value through Close&lt;TResult&gt; once the dialog has shut.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<Task<TResult>> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            // Same one-level unwrap as the void RunTask: c completes once Close<TResult>'s task
            // exists, after the async work finished.
            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc().ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument value-returning async delegate with default title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument value-returning async delegate with default title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.None, formText, visibilityDelay, tokenSource: null);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<CancellationToken, Task<TResult>> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts; a null source hides the button.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<CancellationToken, Task<TResult>> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, CancellationToken, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, CancellationToken, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.None, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Percentage-reporting value-returning async delegate without a cancel button.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<int>, Task<TResult>> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows the bar and returns the value once the dialog has shut.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<int>, Task<TResult>> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.PercentageProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument percentage value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<int>, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument percentage value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<int>, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.PercentageProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument percentage value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument percentage value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.PercentageProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Text-reporting value-returning async delegate without a cancel button.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<string>, Task<TResult>> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows indicator and label and returns the value once the dialog has shut.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<string>, Task<TResult>> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.TextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument text value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<string>, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument text value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<string>, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.TextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument text value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument text value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.Text, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.TextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Combined-report value-returning async delegate without a cancel button.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc)
        {
            return RunTask(owner, taskFunc, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Shows bar and label and returns the value once the dialog has shut.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.PercentageAndTextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument combined-report value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// One-argument combined-report value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.PercentageAndTextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument combined-report value-returning async delegate.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null);
        }

        /// <summary>
        /// Two-argument combined-report value-returning async delegate with title and delay.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, false, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource: new CancellationTokenSource());

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.PercentageAndTextProgress).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable percentage value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<int>, CancellationToken, Task<TResult>> taskFunc)
        {
            return RunTask<TResult>(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<int>, CancellationToken, Task<TResult>> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.PercentageProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable percentage value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<int>, CancellationToken, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable percentage value-returning async delegate; Task.Run also gets
        /// d.Token.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<int>, CancellationToken, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            // Close<TResult> needs a Task<TResult>, but t is the cancelled proxy, so a cancelled
            // Task<TResult> is built from d.Token; Task.FromCanceled accepts only a token whose
            // cancellation was requested, which holds when the proxy was cancelled through
            // d.Token.
            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.PercentageProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable percentage value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable percentage value-returning async delegate; same outer
        /// IsCanceled step.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<int>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Percentage, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.PercentageProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable text value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<string>, CancellationToken, Task<TResult>> taskFunc)
        {
            return RunTask<TResult>(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<string>, CancellationToken, Task<TResult>> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.TextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable text value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<string>, CancellationToken, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable text value-returning async delegate; same outer IsCanceled
        /// step.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<string>, CancellationToken, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.TextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable text value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable text value-returning async delegate; same outer IsCanceled
        /// step.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<string>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.Text, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.TextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Cancellable combined-report value-returning async delegate with a fresh source.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc)
        {
            return RunTask<TResult>(owner, taskFunc, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Task.Run gets no token here, so taskFunc always starts.
        /// </summary>
        public static Task<TResult> RunTask<TResult>(Form owner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(d.PercentageAndTextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))));

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// One-argument cancellable combined-report value-returning async delegate with a fresh
        /// source.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T arg1)
        {
            return RunTask<T, TResult>(owner, taskFunc, arg1, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// One-argument cancellable combined-report value-returning async delegate; same outer
        /// IsCanceled step.
        /// </summary>
        public static Task<TResult> RunTask<T, TResult>(Form owner, Func<T, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T arg1, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, d.PercentageAndTextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Two-argument cancellable combined-report value-returning async delegate with a fresh
        /// source.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2)
        {
            return RunTask<T1, T2, TResult>(owner, taskFunc, arg1, arg2, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Two-argument cancellable combined-report value-returning async delegate; same outer
        /// IsCanceled step.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, TResult>(Form owner, Func<T1, T2, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, d.PercentageAndTextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }

        /// <summary>
        /// Three-argument variant whose owner is typed FormBase; it still reaches the constructor's
        /// Form parameter.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, T3, TResult>(FormBase owner, Func<T1, T2, T3, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, T3 arg3)
        {
            return RunTask<T1, T2, T3, TResult>(owner, taskFunc, arg1, arg2, arg3, formText: null, visibilityDelay: null, tokenSource: new CancellationTokenSource());
        }

        /// <summary>
        /// Three-argument cancellable combined-report async delegate; same pre-start cancellation
        /// handling as the two-argument variant.
        /// </summary>
        public static Task<TResult> RunTask<T1, T2, T3, TResult>(FormBase owner, Func<T1, T2, T3, IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<TResult>> taskFunc, T1 arg1, T2 arg2, T3 arg3, string formText, int? visibilityDelay, CancellationTokenSource tokenSource)
        {
            using var d = new GenericProgressDialog(owner);

            Prepare(d, tokenSource is not null, ProgressReportType.PercentageAndText, formText, visibilityDelay, tokenSource);

            Task<Task<TResult>> c = Task
                .Run(new Func<Task<Task<TResult>>>(() => taskFunc(arg1, arg2, arg3, d.PercentageAndTextProgress, d.Token).ContinueWith<Task<TResult>>(t => Close<TResult>(d, t))), d.Token)
                .ContinueWith<Task<TResult>>(t => t.IsCanceled ? Close<TResult>(d, Task.FromCanceled<TResult>(d.Token)) : t.Result);

            d.ShowDialog(owner);

            return c.Result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs a BackgroundTask instead of a delegate: the dialog always has a cancel button,
        /// progress events from backgroundTask.Progress go to the reporter matching reportType, and
        /// the dialog closes once AwaitBackgroundTask's task finishes.
        /// </summary>
        public static Task RunTask(Form owner, BackgroundTask backgroundTask, ProgressReportType reportType = ProgressReportType.PercentageAndText, string formText = null)
        {
            // The token source is owned here and disposed after ShowDialog has returned and the
            // result was read.
            using (var d = new GenericProgressDialog(owner))
            using (var c = new CancellationTokenSource())
            {
                // Registered before anything can click: the cancel button's Cancel(true) on this
                // source then calls backgroundTask.Cancel on the UI thread, and an exception from
                // it surfaces in the click handler.
                c.Token.Register(backgroundTask.Cancel);

                // Uses DefaultVisibilityDelay instead of a caller value and passes c, so
                // allowCancel is true and Token comes from c.
                Prepare(d, true, reportType, formText, DefaultVisibilityDelay, c);

                // With None there is nothing to show, so no handler is attached and the indicator
                // animates on its own.
                if (reportType != ProgressReportType.None)
                {
                    // The event may be raised on any thread; the reporters decide through
                    // InvokeRequired how to reach the controls. reportType is captured from the
                    // parameter, so each event goes to exactly one reporter.
                    backgroundTask.Progress.ProgressChanged += (object o, PercentageAndTextProgressInfo args) =>
                    {
                        switch (reportType)
                        {
                            // Percentage mode forwards only args.Percentage; the event's text is
                            // dropped.
                            case ProgressReportType.Percentage:
                                d.PercentageProgress.ReportSafe(args.Percentage);
                                break;

                            // Text mode forwards only args.Text; the percentage is dropped.
                            case ProgressReportType.Text:
                                d.TextProgress.ReportSafe(args.Text);
                                break;

                            case ProgressReportType.PercentageAndText:
                                // Both parts are handed to the combined reporter through
                                // ReportSafe.
                                d.PercentageAndTextProgress.ReportSafe(args.Text, args.Percentage);
                                break;
                        }
                    };
                }

                // The continuation closes the dialog for any outcome of AwaitBackgroundTask; t
                // becomes a Task<Task> whose Result is Close's task.
                var t = backgroundTask.AwaitBackgroundTask()
                        .ContinueWith<Task>(t => Close(d, t));

                // Must come after the continuation is set up, since ShowDialog blocks until Close
                // ends it.
                d.ShowDialog(owner);

                // Read inside the using blocks, so the dialog and the token source are disposed
                // only after the result has been taken.
                return t.Result;
            }
        }
        #endregion
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer container, which owns both timers, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 484 x 98 fixed dialog without control box, shown at Opacity 0 so it
        /// stays invisible until visibilityTimer fires; bar and activity indicator share one spot
        /// under the status label, and the cancel button sits at the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.visibilityTimer = new System.Windows.Forms.Timer(this.components);
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new ZenlaNia.Controls.Label();
            this.mainActivityIndicator = new ZenlaNia.Controls.ActivityIndicator();
            this.mainProgressBar = new ZenlaNia.Controls.ProgressBar();
            this.startTimer = new System.Windows.Forms.Timer(this.components);
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // visibilityTimer
            // 
            this.visibilityTimer.Tick += new System.EventHandler(this.visibilityTimer_Tick);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelledButton.Location = new System.Drawing.Point(359, 45);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 1;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.statusLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.mainActivityIndicator);
            this.contentPanel.Controls.Add(this.mainProgressBar);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(444, 68);
            this.contentPanel.TabIndex = 1;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.statusLabel.AutoSize = false;
            this.statusLabel.Location = new System.Drawing.Point(0, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(444, 20);
            this.statusLabel.TabIndex = 2;
            // 
            // mainActivityIndicator
            // 
            this.mainActivityIndicator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mainActivityIndicator.BorderStyle = (Infragistics.Win.UIElementBorderStyle)9;
            this.mainActivityIndicator.CausesValidation = true;
            this.mainActivityIndicator.Location = new System.Drawing.Point(0, 20);
            this.mainActivityIndicator.MarqueeAnimationStyle = (Infragistics.Win.UltraActivityIndicator.MarqueeAnimationStyle)1;
            this.mainActivityIndicator.Name = "mainActivityIndicator";
            this.mainActivityIndicator.Size = new System.Drawing.Size(444, 21);
            this.mainActivityIndicator.TabIndex = 3;
            this.mainActivityIndicator.TabStop = true;
            this.mainActivityIndicator.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.mainActivityIndicator.Visible = false;
            // 
            // mainProgressBar
            // 
            this.mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mainProgressBar.BorderStyle = (Infragistics.Win.UIElementBorderStyle)9;
            this.mainProgressBar.Location = new System.Drawing.Point(0, 20);
            this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0);
            this.mainProgressBar.Name = "mainProgressBar";
            this.mainProgressBar.Size = new System.Drawing.Size(444, 21);
            this.mainProgressBar.TabIndex = 0;
            this.mainProgressBar.Text = "[Formatted]";
            this.mainProgressBar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // startTimer
            // 
            this.startTimer.Interval = DefaultVisibilityDelay;
            // 
            // GenericProgressDialog
            // 
            this.ClientSize = new System.Drawing.Size(484, 98);
            this.ControlBox = false;
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenericProgressDialog";
            this.Opacity = 0D;
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressDialog";
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
