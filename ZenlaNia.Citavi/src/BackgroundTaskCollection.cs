/*
 * Tracks background tasks and, when one completes or faults, decides whether to drop it or hold
 * it, then starts the next pending task of the same runtime type. The completion and fault
 * handlers raise an event whose args default to removal. A subscriber can set RemoveFromList to
 * false to keep the task as CompletedAndHold or FaultedAndHold. Cancelled tasks, or a missing
 * subscriber, lead straight to RemoveInternal, which also starts the next pending task. The wait
 * helpers poll task states once per second.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	public class BackgroundTaskCollection : ConcurrentCollection<BackgroundTask>
	{
		#region Events

		public event EventHandler<BackgroundTaskRemoveableEventArgs> BackgroundTaskFaulted;

		internal virtual void OnBackgroundTaskFaulted(BackgroundTask backgroundTask)
		{
			var handler = BackgroundTaskFaulted;
			// Cancelled tasks raise no event and go straight to removal in the else branch.
			if (handler != null && backgroundTask.Status != BackgroundTaskStatus.Cancelled)
			{
				var e = new BackgroundTaskRemoveableEventArgs(backgroundTask);
				Environment.SendEvent(delegate
				{
					handler(this, e);
				});
				// RemoveFromList is read after SendEvent returns and defaults to true, so the task
				// is removed unless a handler set it to false by then. Both branches start the
				// next pending task of this type.
				if (e.RemoveFromList)
				{
					RemoveInternal(backgroundTask);
				}
				else
				{
					backgroundTask.Status = BackgroundTaskStatus.FaultedAndHold;
					StartNextPending(backgroundTask.GetType());
				}
			}
			else
			{
				RemoveInternal(backgroundTask);
			}
		}

		public event EventHandler<BackgroundTaskRemoveableEventArgs> BackgroundTaskCompleted;

		internal virtual void OnBackgroundTaskCompleted(BackgroundTask backgroundTask)
		{
			var handler = BackgroundTaskCompleted;
			if (handler != null && backgroundTask.Status != BackgroundTaskStatus.Cancelled)
			{
				var e = new BackgroundTaskRemoveableEventArgs(backgroundTask);
				Environment.SendEvent(delegate
				{
					handler(this, e);
				});
				if (e.RemoveFromList)
				{
					Telemetry.TrackTrace($"BackgroundTaskCollection.OnBackgroundTaskCompleted1:RemoveInternal {this}");
					RemoveInternal(backgroundTask);
				}
				else
				{
					backgroundTask.Status = BackgroundTaskStatus.CompletedAndHold;
					StartNextPending(backgroundTask.GetType());
				}
			}
			else
			{
				Telemetry.TrackTrace($"BackgroundTaskCollection.OnBackgroundTaskCompleted2:RemoveInternal {this}");
				RemoveInternal(backgroundTask);
			}
		}

		public event EventHandler<BackgroundTaskEventArgs> BackgroundTaskCleanupCompleted;

		internal virtual void OnBackgroundTaskCleanupCompleted(BackgroundTask backgroundTask)
		{
			// Cancelled tasks get no cleanup notification.
			if (backgroundTask.Status == BackgroundTaskStatus.Cancelled)
			{
				return;
			}
			BackgroundTaskCleanupCompleted?.Invoke(this, new BackgroundTaskEventArgs(backgroundTask));
		}

		public event EventHandler<BackgroundTaskEventArgs> BackgroundTaskRestarted;

		internal virtual void OnBackgroundTaskRestarted(BackgroundTask backgroundTask)
		{
			BackgroundTaskRestarted?.Invoke(this, new BackgroundTaskEventArgs(backgroundTask));
		}

		#endregion

		#region Private Fields

		private object _pendingLock = new object();
		#endregion

		#region Constructors

		internal BackgroundTaskCollection()
		{
		}

		#endregion

		#region Methods

		internal IEnumerable<Task> GetAllRunningTasks()
		{
			// ToList returns a snapshot of the running tasks' Task objects. Running tasks whose
			// Task is still null are skipped.
			return this.Where(i => i.Status == BackgroundTaskStatus.Running && i.Task != null).Select(i => i.Task).ToList();
		}

		public IEnumerable<BackgroundTask> GetByProject(Project project, out bool containsOnlyHiddenTasks, out bool containsFaultedTasks)
		{
			containsOnlyHiddenTasks = false;
			// Held faulted tasks count here unless their close behaviour is Ignore. Held completed
			// tasks never count.
			var tasks = this.Where(i => i.Project == project && (i.Status == BackgroundTaskStatus.Running || i.Status == BackgroundTaskStatus.Pending || (i.Status == BackgroundTaskStatus.FaultedAndHold && i.ProjectCloseBehaviorWhenFaulted != ProjectCloseBehaviorWhenFaulted.Ignore))).ToList();

			// True only for a nonempty list in which every task is hidden, so an empty list gives
			// false.
			containsOnlyHiddenTasks = tasks.Count > 0 && !tasks.Any(i => !i.Hidden);

			containsFaultedTasks = tasks.Any(i => i.Status == BackgroundTaskStatus.FaultedAndHold);
			return tasks;
		}
		#endregion

		#region Internal Methods

		internal void AddInternal(BackgroundTask item)
		{
			AddProtected(item);
		}

		internal void RemoveInternal(BackgroundTask item)
		{
			RemoveProtected(item);
			// Removal frees a slot, so the next pending task of the same runtime type is started.
			StartNextPending(item.GetType());
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Remove(BackgroundTask task)
		{
			// Running tasks cannot be removed through this public entry, and
			// InvalidOperationException is thrown instead.
			if (task.Status == BackgroundTaskStatus.Running)
			{
				throw new InvalidOperationException();
			}
			RemoveInternal(task);
		}

		#endregion

		#region Private Methods

		private void StartNextPending(Type typeOfTask)
		{
			// The lock serializes choosing and starting among concurrent callers. Only the first
			// pending task whose runtime type matches exactly is started, and none is started when
			// no such task is pending.
			lock (_pendingLock)
			{
				var task = this.Where(i => i.GetType() == typeOfTask && i.Status == BackgroundTaskStatus.Pending).FirstOrDefault();
				if (task == null)
					return;
				task.Start();
			}
		}

		public async Task WaitAllTasks()
		{
			// Checks the engine-wide task list, not only this instance. Awaits the running tasks
			// when there are any, otherwise waits a second, and repeats until no task is
			// IsRunningOrPending or waiting for activation.
			while (CitaviEngine.BackgroundTasks.Any(i => i.IsRunningOrPending || i.Status == BackgroundTaskStatus.WaitingForActivation))
			{
				var runningTasks = GetAllRunningTasks().ToList();
				if (runningTasks.Count > 0)
				{
					await Task.WhenAll(runningTasks);
				}
				else
				{
					await Task.Delay(1000);
				}
			}
		}

		public async Task WaitAllTasks(int timeout)
		{
			int counter = 0;
			while (CitaviEngine.BackgroundTasks.Any(i => i.IsRunningOrPending || i.Status == BackgroundTaskStatus.WaitingForActivation))
			{
				// counter counts milliseconds in steps of 1000 and is checked before each delay.
				// With timeout 2500 the loop delays at 0, 1000 and 2000, then returns at 3000,
				// after about three seconds. A timeout of 0 returns at once.
				if (counter >= timeout)
				{
					return;
				}
				counter += 1000;
				await Task.Delay(1000);
			}
		}

		#endregion
	}


	public class BackgroundTaskRemoveableEventArgs : EventArgs
	{

		/// <summary>
		/// Defaults to true, so a handler that does nothing leads to removal.
		/// </summary>
		public bool RemoveFromList { get; set; } = true;

		public BackgroundTaskRemoveableEventArgs(BackgroundTask backgroundTask)
		{
			BackgroundTask = backgroundTask;
		}

		public BackgroundTask BackgroundTask { get; }
	}



	public class BackgroundTaskEventArgs : EventArgs
	{


		public BackgroundTaskEventArgs(BackgroundTask backgroundTask)
		{
			BackgroundTask = backgroundTask;
		}

		public BackgroundTask BackgroundTask { get; }
	}

	public static class BackgroundTaskExtensions
	{
		public static async Task WaitBackgroundTasks(this IEnumerable<BackgroundTask> tasks)
		{
			List<BackgroundTask> reducedTasks = tasks?.Where(i=>i != null).ToList();
			// A null or empty sequence, or one holding only nulls, returns at once. Otherwise the
			// loop polls each second until no given task is IsRunningOrPending or waiting for
			// activation.
			if (!(reducedTasks?.Any() ?? false))
			{
				return;
			}
            while (reducedTasks.Any(i => i.IsRunningOrPending || i.Status == BackgroundTaskStatus.WaitingForActivation))
            {
				await Task.Delay(1000);
            }
		}
	}
}
