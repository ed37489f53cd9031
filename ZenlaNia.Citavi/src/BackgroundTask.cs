/*
 * Runs one unit of asynchronous work for the engine and tracks its lifecycle through Status. Start
 * holds a lock shared with Cancel and decides whether the task runs now, waits as Pending or is
 * rejected as Invalid or Faulted. It waits when too many tasks of its type are running or when
 * awaited tasks are busy, and it registers the task once in CitaviEngine.BackgroundTasks. A
 * running task executes the subclass's RunAsync on the thread pool, and a continuation then sets
 * the final status and notifies the collection. That continuation also removes hidden or cancelled
 * tasks, unsubscribes from cloud connectivity and disposes the cancellation source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;


namespace ZenlaNia.Citavi
{
    public abstract class BackgroundTask : INotifyPropertyChanged
    {
        /// <summary>
        /// True while a WhenAll continuation that will restart this task is outstanding, so
        /// repeated Start calls while Pending attach only one such continuation.
        /// </summary>
        bool _hasConcetanationTask;
        /// <summary>
        /// Records whether Start subscribed to AblyConnectivity.ConnectivityChanged, so the
        /// completion continuation unsubscribes only what was subscribed.
        /// </summary>
        bool _observingCloudConnectivity;
        /// <summary>
        /// Created in Start just before RunAsync is launched, then disposed and set to null by the
        /// completion continuation; it is null before the first run and after cleanup.
        /// </summary>
        System.Threading.CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Shared by Start and Cancel so that a status check and the status change that follows it
        /// cannot interleave with the other method.
        /// </summary>
        object _startupLock = new();

        BackgroundTaskSettings _settings;

        private Progress<PercentageAndTextProgressInfo> _progress = new Progress<PercentageAndTextProgressInfo>();

        #region Constructors

        public BackgroundTask() : this(null)
        {
        }

        public BackgroundTask(BackgroundTaskSettings settings)
        {
            Settings = settings;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Compared in Start against NumberOfTasksRunning; a subclass can raise it to let more
        /// tasks of its type run at once.
        /// </summary>
        public virtual int AllowedNumberOfParallelTasks { get; } = 1; // default, one task

        /// <summary>
        /// Read on each other task in NumberOfTasksRunning: Global tasks of the same type always
        /// count, ProjectSpecific ones only when their Project equals this task's Project.
        /// </summary>
        public virtual AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.Global;

        /// <summary>
        /// When false, Start marks the task Invalid instead of Pending once the parallel limit is
        /// reached.
        /// </summary>
        public virtual bool AllowPending => true;

        public BackgroundTaskStatus Status { get; internal set; }

        /// <summary>
        /// If set to true, this task is cancelled if the cloud connection is lost
        /// (using AblyConnectivity.ConnectivityChanged)
        /// </summary>
        public bool CancelOnCloudConnectionLoss { get; set; }

        /// <summary>
        /// Returns the CancellationToken provided by the CancellationTokenSource.
        /// Returns None if the task has not been started
        /// </summary>
        public System.Threading.CancellationToken CancellationToken => _cancellationTokenSource?.Token ?? System.Threading.CancellationToken.None;

        public BackgroundTaskErrorInfo ErrorInfo { get; private set; }

        public DateTime FinishedAt { get; private set; }

        public virtual bool Hidden => false;

        /// <summary>
        /// Should return false, if the background task is not cancelable, for instance when data is received
        /// from the web server and it is not possible to revert from this operation without
        /// a corrupt database state.
        /// </summary>
        public virtual bool IsCancelable => true;

        public bool IsRunningOrPending
        {
            get { return Status == BackgroundTaskStatus.Running || Status == BackgroundTaskStatus.Pending; }
        }

        public virtual string LongName => null;

        public virtual ICitaviEntity NavigationTarget => null;

        /// <summary>
        /// Counts Running tasks of exactly this runtime type. Because Start sets this task to
        /// Running before calling it, the count includes this task once it is in the collection.
        /// </summary>
        public int NumberOfTasksRunning => CitaviEngine.BackgroundTasks.Where(i => i.GetType() == GetType() && (i.AllowedNumberOfParallelTasksBehavior == AllowedNumberOfParallelTasksBehavior.ProjectSpecific && i.Project == Project || i.AllowedNumberOfParallelTasksBehavior == AllowedNumberOfParallelTasksBehavior.Global) && i.Status == BackgroundTaskStatus.Running).Count();

        public virtual Project Project { get; set; }

        public virtual ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Ignore;

        public virtual string ShortName => null;

        public Progress<PercentageAndTextProgressInfo> Progress
        {
            get => _progress;
            // Null is rejected because every ReportProgress overload calls Progress.ReportSafe
            // without a null check.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(Progress));
                }
                _progress = value;
            }
        }

        public BackgroundTaskSettings Settings
        {
            get => _settings;
            set
            {
                // Settings is fixed once Start has run, since Start reads TasksToAwait and
                // OnlyOnRanToCompletion from it on every call.
                if (Status != BackgroundTaskStatus.Unstarted)
                {
                    throw new InvalidOperationException("Cannot set Settings after Start has been called");
                }
                _settings = value;
            }
        }

        /// <summary>
        /// Holds the completion continuation while running, and the continuation then stores the
        /// finished RunAsync task here. After a concatenation failure it is an already faulted
        /// task.
        /// </summary>
        public Task Task { get; private set; }

        #endregion

        /// <summary>
        /// Polls every 100 ms until the task leaves Pending and Unstarted, returns at once if it
        /// was cancelled, and otherwise awaits Task; Start uses this to wait for the tasks in
        /// TasksToAwait.
        /// </summary>
        public async Task AwaitBackgroundTask()
        {
            while (Status == BackgroundTaskStatus.Pending || Status == BackgroundTaskStatus.Unstarted)
            {
                await Task.Delay(100);
            }
            if (Status == BackgroundTaskStatus.Cancelled)
            {
                return;
            }
            if (Task != null)
            {
                await Task;
            }
        }

        /// <summary>
        /// Cancels this task and sets its status to BackgroundTaskStatus.Cancelled.
        /// A pending task is removed with RemoveInternal, to enable the next tasks to start.
        /// </summary>
        public virtual void Cancel()
        {
            lock (_startupLock)
            {
                if (Status == BackgroundTaskStatus.Cancelled)
                {
                    return;
                }

                // A pending task has no running work or token source yet, so it is only taken out
                // of the collection.
                if (Status == BackgroundTaskStatus.Pending)
                {
                    Telemetry.TrackTrace("BackgroundTask.Cancel:RemoveInternal " + this);
                    CitaviEngine.BackgroundTasks.RemoveInternal(this);
                }
                else
                {
					// A running task is cancelled cooperatively through its token, so RunAsync
					// must check CancellationToken. For an Unstarted task the source is null and
					// only the status changes, after which Start returns early.
					_cancellationTokenSource?.Cancel();
                }

                Status = BackgroundTaskStatus.Cancelled;
            }
        }

        protected virtual BackgroundTaskErrorInfo EvaluateErrorInformation()
        {
            // Task.Exception is an AggregateException, and its InnerException is the first
            // exception RunAsync threw; with no exception the method returns null.
            Exception originalException = Task?.Exception?.InnerException;

            if (originalException == null)
            {
                return null;
            }

            if (originalException is CitaviWebApiException cws)
            {
				return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.WebApiCallFaulted, originalException);
			}
            else if (originalException is CitaviWebJobException cwj)
            {
				return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.WebJobFaulted, originalException);
			}
            else if (originalException is NotConnectedToCloudException nce)
            {
                return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.NotConnectedToCloud, originalException);
			}
            else
            {
				return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.UnknownError, originalException);
			}
		}
        #region Progress Methods

        protected void ReportProgress(int percentage, string text = null)
        {
            // Progress is dropped unless Status is Running, so a pending, cancelled or finished
            // task reports nothing.
            if (Status != BackgroundTaskStatus.Running)
            {
                return;
            }
            Progress.ReportSafe(text, percentage, Status, this);
        }

        protected void ReportProgress(Enum status, IDictionary<string, string> properties)
        {
            if (Status != BackgroundTaskStatus.Running)
            {
                return;
            }

            // A missing ProgressText becomes an empty string, and a missing or non-numeric
            // ProgressPercentage becomes 0: "42" gives 42, "abc" gives 0.
            if (!properties.TryGetValue("ProgressText", out var progressText))
                progressText = string.Empty;

            if (!properties.TryGetValue("ProgressPercentage", out var progressPercentageString) || !int.TryParse(progressPercentageString, out var progressPercentageInt))
                progressPercentageInt = 0;

            Progress.ReportSafe(new PercentageAndTextProgressInfo
            {
                Text = progressText,
                Percentage = progressPercentageInt,
                Status = status,
                Tag = this
            });
        }

        protected void ReportProgress(Enum status, int percentage)
        {
            if (Status != BackgroundTaskStatus.Running)
            {
                return;
            }

            // Text is left at its default here, and only percentage and status are reported.
            Progress.ReportSafe(new PercentageAndTextProgressInfo
            {
				Percentage = percentage,
				Status = status,
				Tag = this
			});
		}

		protected void ReportProgress(Enum status, string text)
		{
            if (Status != BackgroundTaskStatus.Running) 
                return;

            // Percentage is left at its default here, and only text and status are reported.
            Progress.ReportSafe(new PercentageAndTextProgressInfo
            {
                Text = text,
				Status = status,
				Tag = this
			});
        }
        #endregion

        #region Start - Core

        public void  Start()
        {
            lock (_startupLock)
            {
                // A task cancelled while Unstarted or Pending never starts, even when the
                // concatenation continuation calls Start again.
                if (Status == BackgroundTaskStatus.Cancelled)
                {
                    return;
                }

                // Running is set before the checks so that NumberOfTasksRunning counts this task
                // once it is in the collection.
                Status = BackgroundTaskStatus.Running;

                if (!ValidateStart())
                {
                    Status = BackgroundTaskStatus.Invalid;
                    return;
                }

                // Adds 1 for this task only when it is not yet in the collection, because
                // otherwise it is already counted. With a limit of 1 and one other running task of
                // the same type, 1 + 1 = 2 > 1, so the task becomes Pending on a first Start and
                // on a later one.
                if(NumberOfTasksRunning + (CitaviEngine.BackgroundTasks.Contains(this) ? 0 : 1) > AllowedNumberOfParallelTasks)
                {
                    if (AllowPending == false)
                    {
                        Status = BackgroundTaskStatus.Invalid;
                        return;
                    }

                    Status = BackgroundTaskStatus.Pending;
                }
                else if (Settings?.TasksToAwait != null)
                {
                    // Awaited tasks are checked only when the parallel limit was not hit. If any
                    // of them is running, pending or waiting for activation, this task waits and
                    // Start is called again after all of them finish.
                    if (Settings.TasksToAwait.Any(i => i.IsRunningOrPending || i.Status == BackgroundTaskStatus.WaitingForActivation))
                    {
                        Status = BackgroundTaskStatus.Pending;

                        if (_hasConcetanationTask == false)
                        {
                            // Each awaited task's AwaitBackgroundTask runs on the thread pool, and
                            // once all of them complete the continuation clears the flag and
                            // re-enters Start, which repeats every check.
                            Task.WhenAll(Settings.TasksToAwait.Select(i => Task.Run(i.AwaitBackgroundTask))).ContinueWith((t) =>
                            {
                                _hasConcetanationTask = false;
                                Start();
                            });
                            _hasConcetanationTask = true;
                        }
                    }
                    else if (Settings.OnlyOnRanToCompletion && Settings.TasksToAwait.Any(t => t.Status != BackgroundTaskStatus.Completed && t.Status != BackgroundTaskStatus.CompletedAndHold))
                    {
                        // With OnlyOnRanToCompletion set, an awaited task that ended in any status
                        // other than Completed or CompletedAndHold faults this task without
                        // running RunAsync.
                        Task = Task.FromException(new BackgroundTaskConcatenationException());
                        Status = BackgroundTaskStatus.Faulted;
                        CitaviEngine.BackgroundTasks.OnBackgroundTaskFaulted(this);
                        return;
                    }
                }

                // Add the task only once, but the status can change later on pending->running->faulted
                if (CitaviEngine.BackgroundTasks.Contains(this) == false)
                {
                    Telemetry.TrackTrace("BackgroundTask.Start:AddInternal " + this);
                    CitaviEngine.BackgroundTasks.AddInternal(this);
                }
                else if (Task != null)
                {
                    // A task already in the collection that has a Task from an earlier run is
                    // reported as restarted instead of being added a second time.
                    CitaviEngine.BackgroundTasks.OnBackgroundTaskRestarted(this);
                }

                // A pending task stays registered but runs nothing until Start is called again.
                if (Status == BackgroundTaskStatus.Pending)
                {
                    return;
                }

                // A fresh source for each run, so CancellationToken belongs to the current run.
                _cancellationTokenSource = new System.Threading.CancellationTokenSource();

                if (CancelOnCloudConnectionLoss)
                {
                    AblyConnectivity.ConnectivityChanged += CloudConnectivity_ConnectivityChanged;
                    _observingCloudConnectivity = true;
                }

                // The continuation runs whether RunAsync completed, faulted or was cancelled, and
                // it decides the final status.
                Task = Task.Run(RunAsync).ContinueWith((task) =>
                {
                    Task = task;
                    FinishedAt = DateTime.Now;

                    // A fault takes precedence over cancellation: a task cancelled through Cancel
                    // whose RunAsync then threw ends as Faulted.
                    if (task.Status == TaskStatus.Faulted)
                    {
						Status = BackgroundTaskStatus.Faulted;
                        CitaviEngine.BackgroundTasks.OnBackgroundTaskFaulted(this);
                        // ErrorInfo is evaluated only if the status reads FaultedAndHold after
                        // OnBackgroundTaskFaulted has returned.
                        if(Status == BackgroundTaskStatus.FaultedAndHold)
                            ErrorInfo = EvaluateErrorInformation();
                    }
                    else if (Status == BackgroundTaskStatus.Cancelled)
                    {
						// Cancel set this status while RunAsync was running, so the task is
						// removed instead of being marked Completed.
						Telemetry.TrackTrace("BackgroundTask.Start1:RemoveInternal " + this);
						CitaviEngine.BackgroundTasks.RemoveInternal(this);
                    }
                    else
                    {
                        Status = BackgroundTaskStatus.Completed;
                        CitaviEngine.BackgroundTasks.OnBackgroundTaskCompleted(this);
                    }

                    // Hidden tasks leave the collection after finishing in any state, so they
                    // never stay listed as completed or faulted.
                    if(Hidden)
                    {
                        Telemetry.TrackTrace("BackgroundTask.Start2:RemoveInternal " + this);
                        CitaviEngine.BackgroundTasks.RemoveInternal(this);
                    }

                    if (_observingCloudConnectivity)
                    {
                        AblyConnectivity.ConnectivityChanged -= CloudConnectivity_ConnectivityChanged;
                        _observingCloudConnectivity = false;
                    }

                    // After this line CancellationToken returns None again.
                    _cancellationTokenSource?.Dispose();
                    _cancellationTokenSource = null;

                    CitaviEngine.BackgroundTasks.OnBackgroundTaskCleanupCompleted(this);
                });
            }
        }

        /// <summary>
        /// Returning false makes Start mark the task Invalid without queuing or running it.
        /// </summary>
        protected virtual bool ValidateStart()
        {
            return true;
        }

        /// <summary>
        /// The work itself; it must observe CancellationToken, because Cancel only signals the
        /// token for a running task.
        /// </summary>
        protected abstract Task RunAsync();
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        void CloudConnectivity_ConnectivityChanged(object sender, CloudConnectivityChangedEventArgs e)
        {
            // Any ConnectivityChanged event cancels the task while CancelOnCloudConnectionLoss is
            // set; the event arguments are not inspected.
            if (CancelOnCloudConnectionLoss)
            {
                Cancel();
            }
        }
        #endregion
    }
}
