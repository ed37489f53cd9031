/*
 * Watches a project for local entity changes and remote changeset notices, and turns each one into
 * a debounced save request on a DebouncedSaveQueue. Progress is reported through StateChanged as
 * Debouncing, Saving, Saved or Error. Start subscribes each handler once, while Stop unsubscribes
 * and cancels pending work, and Dispose calls Stop before disposing the queue. The _isPaused and
 * _isEnabled flags are shared between the event handlers and ExecuteSaveAsync; a save skipped
 * because of them is recorded so that Resume can queue it again. After each save attempt, and
 * after some skipped ones, RetrySyncIfStillBehind queues another attempt while the project's
 * UpdateLocalRepository flag stays set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
    internal class AutoSaveManager : IDisposable
    {
        private readonly Project _project;
        private readonly ProjectShell _projectShell;
        /// <summary>
        /// Every trigger below uses this one queue, and each enqueue restarts the debounce timer,
        /// so a burst of changes leads to one save after the quiet period.
        /// </summary>
        private readonly DebouncedSaveQueue _saveQueue;
        private bool _isEnabled = true;
        private bool _isPaused = false;
        /// <summary>
        /// Set by ExecuteSaveAsync when the debounce fires while paused or disabled, so that Resume
        /// can queue that save again instead of losing it.
        /// </summary>
        private bool _saveSkippedWhilePaused = false;
        /// <summary>
        /// Holding the delegate lets Stop unsubscribe the same instance, and a non-null value marks
        /// the handler as subscribed, so Start never adds it twice.
        /// </summary>
        private EventHandler _entityChangeHandler;
        private EventHandler _remoteChangesetHandler;
        private const string PROJECT_IS_DIRTY_LOG_KEY = "ProjectIsDirty";
        /// <summary>
        /// Static and public, so changing it affects every instance and also the DebouncedSaveQueue
        /// logging, which reads the same flag.
        /// </summary>
        public static bool VERBOSE_SAVING = false;

        /// <summary>
        /// debounceMs is passed straight to the queue; with the default, a save starts about 5000
        /// ms after the last change.
        /// </summary>
        public AutoSaveManager(Project project, ProjectShell projectShell, int debounceMs = 5000)
        {
            _project = project;
            _projectShell = projectShell;
            _saveQueue = new DebouncedSaveQueue(debounceMs);
            VerboseLog("AutoSaveManager initialized", ("DebounceMs", debounceMs), ("ProjectName", project?.Name ?? "null"));
        }

        /// <summary>
        /// Writes only to the debug output, and leaves out the bracketed suffix when there are no
        /// properties, e.g. "[AutoSave 14:03:07.512] AutoSaveManager resumed".
        /// </summary>
        private static void VerboseLog(string message, params (string key, object value)[] properties)
        {
            if (!VERBOSE_SAVING) return;
            var timestamp = DateTime.Now.ToString("HH:mm:ss.fff");
            var propStr = string.Join(", ", properties.Select(p => $"{p.key}={p.value}"));
            var fullMessage = string.IsNullOrEmpty(propStr) ? $"[AutoSave {timestamp}] {message}" : $"[AutoSave {timestamp}] {message} ({propStr})";
            System.Diagnostics.Debug.WriteLine(fullMessage);
        }

        /// <summary>
        /// Calling Start more than once is harmless, because each subscription is guarded by its
        /// handler field.
        /// </summary>
        public void Start()
        {
            if (_entityChangeHandler == null)
            {
                _entityChangeHandler = new EventHandler(OnEntityPropertyChanged);
                _project.EntityPropertyChanged += _entityChangeHandler;
                VerboseLog("AutoSaveManager started - listening to EntityPropertyChanged");
            }

            if (_remoteChangesetHandler == null)
            {
                _remoteChangesetHandler = new EventHandler(OnRemoteChangesetReceived);
                _project.UpdateLocalRepositoryReceived += _remoteChangesetHandler;
                VerboseLog("AutoSaveManager started - listening to UpdateLocalRepositoryReceived");
                // Queues a sync the project already has flagged, without waiting for another
                // UpdateLocalRepositoryReceived event.
                RetrySyncIfStillBehind();
            }
        }

        /// <summary>
        /// While paused, change events are dropped rather than buffered; Resume recovers a pending
        /// remote sync and a debounced save skipped while paused, not missed local edits.
        /// </summary>
        public void Pause()
        {
            _isPaused = true;
            VerboseLog("AutoSaveManager paused");
        }

        /// <summary>
        /// The flag is cleared before enqueueing so that a later skipped attempt can set it again;
        /// if RetrySyncIfStillBehind also enqueues, that only restarts the same debounce.
        /// </summary>
        public void Resume()
        {
            _isPaused = false;
            VerboseLog("AutoSaveManager resumed");
            if (_saveSkippedWhilePaused)
            {
                _saveSkippedWhilePaused = false;
                _saveQueue.EnqueueSave(ExecuteSaveAsync);
                StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Debouncing));
            }
            RetrySyncIfStillBehind();
        }

        /// <summary>
        /// Only the subscriptions and the pending debounce are affected: the pause state and the
        /// skipped-save flag stay as they are, and a save whose callback is already running is not
        /// interrupted, since saveAction takes no token.
        /// </summary>
        public void Stop()
        {
            if (_entityChangeHandler != null)
            {
                _project.EntityPropertyChanged -= _entityChangeHandler;
                _entityChangeHandler = null;
                VerboseLog("AutoSaveManager stopped - unsubscribed from EntityPropertyChanged");
            }

            if (_remoteChangesetHandler != null)
            {
                _project.UpdateLocalRepositoryReceived -= _remoteChangesetHandler;
                _remoteChangesetHandler = null;
                VerboseLog("AutoSaveManager stopped - unsubscribed from UpdateLocalRepositoryReceived");
            }

            _saveQueue.CancelPending();
        }

        /// <summary>
        /// The checks run in order (paused, disabled, sender not a CitaviEntity), and only an
        /// entity sender enqueues a save; entityInfo is built first so that every log line can name
        /// the sender.
        /// </summary>
        private void OnEntityPropertyChanged(object sender, EventArgs e)
        {
            var entity = sender as CitaviEntity;
            var entityInfo = entity is not null ? $"{entity.GetType().Name} [{entity.Id}]" : sender?.GetType().Name ?? "null";

            if (_isPaused)
            {
                VerboseLog("Change detected but PAUSED - ignoring", ("Entity", entityInfo));
                return;
            }

            if (!_isEnabled)
            {
                VerboseLog("Change detected but DISABLED - ignoring", ("Entity", entityInfo));
                return;
            }

            if (entity is null)
            {
                VerboseLog("Change detected but entity is NULL - ignoring", ("SenderType", sender?.GetType().Name ?? "null"));
                return;
            }

            VerboseLog("Change detected - enqueueing save", ("Entity", entityInfo), ("EntityType", entity.GetType().Name), ("EntityId", entity.Id), (PROJECT_IS_DIRTY_LOG_KEY, _project.IsDirty));
            _saveQueue.EnqueueSave(ExecuteSaveAsync);
            StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Debouncing));
        }

        public event EventHandler<AutoSaveStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Queues the same ExecuteSaveAsync as a local edit, so a remote changeset is handled by
        /// the next debounced save rather than at once.
        /// </summary>
        private void OnRemoteChangesetReceived(object sender, EventArgs e)
        {
            if (_isPaused)
            {
                VerboseLog("Remote changeset received but PAUSED - ignoring");
                return;
            }

            if (!_isEnabled)
            {
                VerboseLog("Remote changeset received but DISABLED - ignoring");
                return;
            }

            VerboseLog("Remote changeset received - enqueueing sync pull", (PROJECT_IS_DIRTY_LOG_KEY, _project.IsDirty));
            _saveQueue.EnqueueSave(ExecuteSaveAsync);
            StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Debouncing));
        }

        /// <summary>
        /// Treats the project's UpdateLocalRepository flag as the sign that remote changes are
        /// still outstanding. While the flag stays true and the manager is neither paused nor
        /// disabled, each call queues another attempt, which repeats every debounce interval.
        /// </summary>
        private void RetrySyncIfStillBehind()
        {
            if (_isPaused || !_isEnabled) return;
            if (!_project.UpdateLocalRepository) return;
            VerboseLog("Remote changeset still pending - re-enqueueing sync pull");
            _saveQueue.EnqueueSave(ExecuteSaveAsync);
            StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Debouncing));
        }

        private async Task ExecuteSaveAsync()
        {
            var startTime = DateTime.Now;
            VerboseLog("ExecuteSaveAsync - debounce completed, checking conditions", (PROJECT_IS_DIRTY_LOG_KEY, _project.IsDirty), ("ProjectIsSaving", _project.IsSaving));

            // The flag is also set when the skip comes from _isEnabled rather than a pause, so
            // Resume re-enqueues in that case too.
            if (_isPaused || !_isEnabled)
            {
                VerboseLog("Save skipped - paused or disabled");
                _saveSkippedWhilePaused = true;
                return;
            }

            // No save is started on top of one in progress; the retry keeps a pending remote sync
            // queued instead of dropping it.
            if (_project.IsSaving)
            {
                VerboseLog("Save skipped - project is already saving");
                RetrySyncIfStillBehind();
                return;
            }

            // A null configuration or null cloud info counts as not disabled.
            if (_project.DesktopProjectConfiguration?.CloudProjectInfo?.IsSaveDisabledByAnotherUser ?? false)
            {
                VerboseLog("Save skipped - disabled by another user");
                RetrySyncIfStillBehind();
                return;
            }

            VerboseLog("Starting auto-save", ("ProjectName", _project.Name), (PROJECT_IS_DIRTY_LOG_KEY, _project.IsDirty), ("UnsavedChangesCount", _project.UnsavedChangesCount));
            StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Saving));

            // Failures go to telemetry and to StateChanged with the Error state instead of being
            // thrown, so the queue task gets no exception back from this method.
            try
            {
                await _projectShell.SaveAsync(_projectShell.PrimaryMainForm, SaveType.Auto, null);
                var duration = DateTime.Now - startTime;
                VerboseLog("Auto-save completed successfully", ("Duration", $"{duration.TotalMilliseconds:F0}ms"), (PROJECT_IS_DIRTY_LOG_KEY, _project.IsDirty));
                StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Saved));
            }
            catch (Exception ex)
            {
                var duration = DateTime.Now - startTime;
                // Only the first line of the stack trace is logged.
                VerboseLog("Auto-save FAILED with exception", ("Duration", $"{duration.TotalMilliseconds:F0}ms"), ("Exception", ex.GetType().Name), ("Message", ex.Message), ("StackTrace", ex.StackTrace?.Split('\n')[0] ?? ""));
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("Context", "AutoSaveManager.ExecuteSaveAsync"), ("ProjectName", _project?.Name ?? "null"));
                StateChanged?.Invoke(this, new AutoSaveStateChangedEventArgs(AutoSaveState.Error, ex));
            }

            // Runs after both success and failure, so a sync that is still pending is retried
            // either way.
            RetrySyncIfStillBehind();
        }

        /// <summary>
        /// Stop unsubscribes and cancels the debounce before the queue it uses is disposed.
        /// </summary>
        public void Dispose()
        {
            Stop();
            _saveQueue?.Dispose();
        }
    }

    /// <summary>
    /// Error stays null unless supplied; ExecuteSaveAsync supplies it only together with
    /// AutoSaveState.Error.
    /// </summary>
    internal class AutoSaveStateChangedEventArgs : EventArgs
    {
        public AutoSaveState State { get; }
        public Exception Error { get; }

        public AutoSaveStateChangedEventArgs(AutoSaveState state, Exception error = null)
        {
            State = state;
            Error = error;
        }
    }
}
