/*
 * Runs a save callback only after a quiet period: each EnqueueSave cancels the previous timer and
 * starts a new delay task. Only the task whose delay finishes without cancellation goes on to run
 * its callback. A lock guards the token source, the counter and the task field, and a one-slot
 * semaphore stops two callbacks from running at the same time. CancelPending cancels the current
 * delay without starting a new one, HasPendingSave reports whether the latest task is still
 * running, and Dispose cancels before releasing the token source and the semaphore.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using ZenlaNia.Logging;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
    internal class DebouncedSaveQueue : IDisposable
    {
        private readonly int _debounceMilliseconds;
        /// <summary>
        /// Replaced on every EnqueueSave; each delay task captures its own instance, so cancelling
        /// this field affects only the newest wait.
        /// </summary>
        private CancellationTokenSource _debounceCts;
        /// <summary>
        /// If a save is still running when a later debounce ends, the later one waits here until
        /// the first finishes.
        /// </summary>
        private readonly SemaphoreSlim _queueSemaphore = new SemaphoreSlim(1, 1);
        private Task _currentDebounceTask;
        private readonly object _lockObj = new object();
        /// <summary>
        /// Set to 1 when no token source has existed yet, increased each time an existing one is
        /// cancelled, and set to 0 after a save completes.
        /// </summary>
        private int _debounceCounter = 0;

        public DebouncedSaveQueue(int debounceMilliseconds = 5000)
        {
            _debounceMilliseconds = debounceMilliseconds;
            VerboseLog("DebouncedSaveQueue initialized", ("DebounceMs", debounceMilliseconds));
        }

        /// <summary>
        /// Besides the debug output, sends a telemetry trace with the timestamp: with no properties
        /// it sends only that, with one property it adds that one, and with two or three it adds
        /// the first two.
        /// </summary>
        private static void VerboseLog(string message, params (string key, object value)[] properties)
        {
            if (!AutoSaveManager.VERBOSE_SAVING) return;
            var timestamp = DateTime.Now.ToString("HH:mm:ss.fff");
            var propsStr = string.Join(", ", properties.Select(p => $"{p.key}={p.value}"));
            var fullMessage = string.IsNullOrEmpty(propsStr) ? $"[DebouncedQueue {timestamp}] {message}" : $"[DebouncedQueue {timestamp}] {message} ({propsStr})";
            System.Diagnostics.Debug.WriteLine(fullMessage);
            switch (properties.Length)
            {
                case 0:
                    Telemetry.TrackTrace($"[DebouncedQueue] {message}", SeverityLevel.Verbose, ("Timestamp", timestamp));
                    break;
                case 1:
                    Telemetry.TrackTrace($"[DebouncedQueue] {message}", SeverityLevel.Verbose, ("Timestamp", timestamp), (properties[0].key, properties[0].value?.ToString() ?? "null"));
                    break;
                case 2:
                case 3:
                    Telemetry.TrackTrace($"[DebouncedQueue] {message}", SeverityLevel.Verbose, ("Timestamp", timestamp), (properties[0].key, properties[0].value?.ToString() ?? "null"), (properties[1].key, properties[1].value?.ToString() ?? "null"));
                    break;
            }
        }

        public void EnqueueSave(Func<Task> saveAction)
        {
            lock (_lockObj)
            {
                // When debounce is cancelled, the previous delay task exits immediately
                // without calling saveAction. Tracking the counter prevents logs implying
                // 5+ actual executions.
                var wasDebouncing = _debounceCts != null && !_debounceCts.IsCancellationRequested;

                // Cancelling a source that CancelPending already cancelled has no further effect;
                // the restart is still counted but not logged, because wasDebouncing is false.
                if (_debounceCts != null)
                {
                    _debounceCts.Cancel();
                    _debounceCounter++;
                    if (wasDebouncing)
                    {
                        VerboseLog("Debounce cancelled - new change arrived", ("DebounceResetCount", _debounceCounter), ("DebounceMs", _debounceMilliseconds));
                    }
                }
                else
                {
                    _debounceCounter = 1;
                    VerboseLog("Debounce started - first change", ("DebounceMs", _debounceMilliseconds));
                }

                // A new source for each request; the task closes over the local copy cts, so a
                // later reassignment of _debounceCts cannot change which token this task checks.
                _debounceCts = new CancellationTokenSource();
                var cts = _debounceCts;
                // Captured as this task's log id, e.g. the third change in a burst logs DebounceId
                // 3.
                var currentCounter = _debounceCounter;

                // Scheduled on the thread pool without being awaited; the lock covers only the
                // scheduling, not the delay or the save, and the task is kept for HasPendingSave.
                _currentDebounceTask = Task.Run(async () =>
                {
                    try
                    {
                        var delayStart = DateTime.Now;
                        VerboseLog("Debounce delay starting", ("DebounceId", currentCounter), ("DelayMs", _debounceMilliseconds));
                        // Cancellation during the delay throws OperationCanceledException, which
                        // is caught below, so a request that has been superseded ends without
                        // calling saveAction.
                        await Task.Delay(_debounceMilliseconds, cts.Token);
                        var delayDuration = DateTime.Now - delayStart;
                        VerboseLog("Debounce delay completed", ("DebounceId", currentCounter), ("ActualDelayMs", $"{delayDuration.TotalMilliseconds:F0}"));

                        // Catches a cancellation that arrives just after the delay finishes.
                        if (!cts.Token.IsCancellationRequested)
                        {
                            VerboseLog("Acquiring semaphore for save execution", ("DebounceId", currentCounter));
                            // The same token lets a request that is superseded while waiting
                            // behind a running save give up, instead of saving as well.
                            await _queueSemaphore.WaitAsync(cts.Token);

                            try
                            {
                                VerboseLog("Executing save action", ("DebounceId", currentCounter), ("TotalDebounceResets", currentCounter));
                                await saveAction();
                                VerboseLog("Save action completed", ("DebounceId", currentCounter));

                                lock (_lockObj)
                                {
                                    // Reset under the lock because EnqueueSave reads and
                                    // increments the counter from other threads.
                                    _debounceCounter = 0;
                                }
                            }
                            finally
                            {
                                // Released in finally so that a throwing saveAction does not block
                                // later saves.
                                _queueSemaphore.Release();
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        VerboseLog("Debounce cancelled via OperationCanceledException", ("DebounceId", currentCounter), ("Reason", "New change arrived"));
                    }
                    catch (Exception ex)
                    {
                        // Failures from saveAction end here, logged and sent to telemetry without
                        // being rethrown, so the unobserved task never faults.
                        VerboseLog("Debounce error - unexpected exception", ("DebounceId", currentCounter), ("Exception", ex.GetType().Name), ("Message", ex.Message));
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Error, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat, ("Context", "DebouncedSaveQueue.EnqueueSave"));
                    }
                });
            }
        }

        /// <summary>
        /// Leaves _debounceCts in place but cancelled, so the next EnqueueSave takes the restart
        /// branch rather than the first-change branch; a callback already running is not stopped.
        /// </summary>
        public void CancelPending()
        {
            lock (_lockObj)
            {
                if (_debounceCts != null && !_debounceCts.IsCancellationRequested)
                {
                    VerboseLog("CancelPending called - cancelling debounce", ("DebounceResetCount", _debounceCounter));
                    _debounceCts?.Cancel();
                }
            }
        }

        /// <summary>
        /// True while the latest delay task has not finished, including while its save runs;
        /// earlier tasks that were superseded are not looked at.
        /// </summary>
        public bool HasPendingSave
        {
            get
            {
                lock (_lockObj)
                {
                    var hasPending = _currentDebounceTask != null && !_currentDebounceTask.IsCompleted;
                    if (AutoSaveManager.VERBOSE_SAVING && hasPending)
                    {
                        VerboseLog("HasPendingSave checked", ("HasPending", hasPending), ("DebounceCounter", _debounceCounter));
                    }
                    return hasPending;
                }
            }
        }

        /// <summary>
        /// CancelPending runs before the disposals, because cancelling a disposed token source
        /// would throw.
        /// </summary>
        public void Dispose()
        {
            VerboseLog("DebouncedSaveQueue disposing");
            CancelPending();
            _debounceCts?.Dispose();
            _queueSemaphore?.Dispose();
        }
    }
}
