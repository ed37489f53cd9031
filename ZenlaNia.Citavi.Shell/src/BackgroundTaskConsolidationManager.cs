using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Groups the engine's background tasks by their kind for the background tasks window: one
	/// <see cref="ConsolidatedBackgroundTask"/> for each kind of task that ran since the start.
	/// </summary>
	internal static class BackgroundTaskConsolidationManager
	{
		#region Properties
		/// <summary>
		/// Entries are added but never removed, so a kind stays listed with its counts after its
		/// last task is gone.
		/// </summary>
		public static NotificationCollection<ConsolidatedBackgroundTask> ConsolidatedBackgroundTasks { get; } = new NotificationCollection<ConsolidatedBackgroundTask>();
		#endregion

		#region Methods
		/// <summary>
		/// The key is the task's runtime type, so each subclass is its own kind. With create false
		/// the result is null for a kind not yet seen, and the event handlers then skip the event.
		/// </summary>
		static ConsolidatedBackgroundTask GetConsolidatedBackgroundTask(BackgroundTask task, bool create)
		{
			var consolidatedTask = ConsolidatedBackgroundTasks.FirstOrDefault(item => item.Type == task.GetType());
			if (consolidatedTask == null && create)
			{
				consolidatedTask = new ConsolidatedBackgroundTask(task.GetType());
				ConsolidatedBackgroundTasks.Add(consolidatedTask);
			}
			return consolidatedTask;
		}

		/// <summary>
		/// Follows the engine's background tasks from now on, beginning with those already there.
		/// </summary>
		public static void Init()
		{
			var backgroundTasks = CitaviEngine.BackgroundTasks;
			// Each handler is removed before it is added, so calling Init again does not attach it
			// twice and count every outcome twice.
			backgroundTasks.CollectionChanged -= BackgroundTasks_CollectionChanged;
			backgroundTasks.CollectionChanged += BackgroundTasks_CollectionChanged;
			backgroundTasks.BackgroundTaskCompleted -= BackgroundTasks_BackgroundTaskCompleted;
			backgroundTasks.BackgroundTaskCompleted += BackgroundTasks_BackgroundTaskCompleted;
			backgroundTasks.BackgroundTaskFaulted -= BackgroundTasks_BackgroundTaskFaulted;
			backgroundTasks.BackgroundTaskFaulted += BackgroundTasks_BackgroundTaskFaulted;
			backgroundTasks.BackgroundTaskRestarted -= BackgroundTasks_BackgroundTaskRestarted;
			backgroundTasks.BackgroundTaskRestarted += BackgroundTasks_BackgroundTaskRestarted;

			// AddTask ignores tasks it already holds, so running Init again adds nothing twice.
			// Hidden tasks are never listed.
			foreach (var task in backgroundTasks.Where(task => !task.Hidden).ToList()) GetConsolidatedBackgroundTask(task, true).AddTask(task);
		}
		#endregion

		#region Event handlers
		static void BackgroundTasks_BackgroundTaskCompleted(object sender, BackgroundTaskRemoveableEventArgs e)
		{
			// A hidden task, or a task of a kind not yet seen, finds no entry, and its outcome is
			// not counted. Tasks leave the entry only through the Remove change.
			GetConsolidatedBackgroundTask(e.BackgroundTask, false)?.OnBackgroundTaskSucceeded(e);
		}

		static void BackgroundTasks_BackgroundTaskFaulted(object sender, BackgroundTaskRemoveableEventArgs e)
		{
			GetConsolidatedBackgroundTask(e.BackgroundTask, false)?.OnBackgroundTaskFaulted(e);
		}

		static void BackgroundTasks_BackgroundTaskRestarted(object sender, BackgroundTaskEventArgs e)
		{
			GetConsolidatedBackgroundTask(e.BackgroundTask, false)?.OnBackgroundTaskRestarted(e);
		}

		static void BackgroundTasks_CollectionChanged(object sender, CollectionChangedEventArgs<BackgroundTask> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Add:
					foreach (var task in e.Items.Where(task => !task.Hidden)) GetConsolidatedBackgroundTask(task, true).AddTask(task);
					break;

				case CollectionChangeType.Remove:
					// Hidden tasks are not filtered out here, because RemoveTask ignores a task it
					// does not hold.
					foreach (var task in e.Items) GetConsolidatedBackgroundTask(task, false)?.RemoveTask(task);
					break;

				default:
					// Any other change resynchronizes the list: tasks that are gone are dropped,
					// then every visible task is added again. AddTask skips the tasks it already
					// holds.
					var tasks = CitaviEngine.BackgroundTasks.Where(task => !task.Hidden).ToList();
					foreach (var consolidatedTask in ConsolidatedBackgroundTasks.ToList())
						foreach (var task in consolidatedTask.Tasks.Except(tasks).ToList()) consolidatedTask.RemoveTask(task);
					foreach (var task in tasks) GetConsolidatedBackgroundTask(task, true).AddTask(task);
					break;
			}
		}
		#endregion
	}

	/// <summary>
	/// The background tasks of one kind: those still running or waiting, how many of them succeeded or failed,
	/// and their progress taken together.
	/// </summary>
	internal class ConsolidatedBackgroundTask : INotifyPropertyChanged
	{
		#region Fields
		readonly Dictionary<BackgroundTask, int> _percentages = new Dictionary<BackgroundTask, int>();
		readonly Dictionary<BackgroundTask, EventHandler<PercentageAndTextProgressInfo>> _progressHandlers = new Dictionary<BackgroundTask, EventHandler<PercentageAndTextProgressInfo>>();
		#endregion

		#region Constructors
		public ConsolidatedBackgroundTask(Type type)
		{
			Type = type;
		}
		#endregion

		#region Events
		public event EventHandler<BackgroundTaskRemoveableEventArgs> BackgroundTaskFaulted;
		public event EventHandler<BackgroundTaskEventArgs> BackgroundTaskRestarted;
		public event EventHandler<BackgroundTaskRemoveableEventArgs> BackgroundTaskSucceeded;
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Properties
		/// <summary>The tasks still running or waiting.</summary>
		public int Count => Tasks.Count;

		public int FaultedCount { get; private set; }

		/// <summary>The name of the kind of task, as its tasks give it.</summary>
		public string Name { get; private set; }

		/// <summary>The mean progress of the tasks still running, in percent.</summary>
		public int Percentage => _percentages.Count == 0 ? 0 : (int)Math.Round(_percentages.Values.Average());

		public int SucceededCount { get; private set; }

		public NotificationCollection<BackgroundTask> Tasks { get; } = new NotificationCollection<BackgroundTask>();

		public Type Type { get; }
		#endregion

		#region Methods
		internal void AddTask(BackgroundTask task)
		{
			if (Tasks.Contains(task)) return;

			// Any task with a ShortName sets the name. LongName is used only while there is no
			// name yet, and the type name is the last resort.
			Name = task.ShortName ?? Name ?? task.LongName ?? Type.Name;
			// The delegate is kept per task so RemoveTask can detach the same instance; a new
			// lambda would not match it.
			EventHandler<PercentageAndTextProgressInfo> handler = (sender, info) => OnProgressChanged(task, info);
			_progressHandlers[task] = handler;
			task.Progress.ProgressChanged += handler;
			// A new task counts as 0 % in the mean. Tasks at 81 and 0 give 40.5, which Math.Round
			// turns into 40, since it rounds halves to even.
			_percentages[task] = 0;
			Tasks.Add(task);
			OnPropertyChanged(nameof(Count));
			OnPropertyChanged(nameof(Percentage));
		}

		/// <summary>Cancels every task of the kind that can be cancelled.</summary>
		public void CancelAll()
		{
			foreach (var task in Tasks.Where(task => task.IsCancelable).ToList()) task.Cancel();
		}

		internal void OnBackgroundTaskFaulted(BackgroundTaskRemoveableEventArgs e)
		{
			FaultedCount++;
			BackgroundTaskFaulted?.Invoke(this, e);
			OnPropertyChanged(nameof(FaultedCount));
		}

		internal void OnBackgroundTaskRestarted(BackgroundTaskEventArgs e)
		{
			// A restart takes back one counted fault, and FaultedCount never drops below zero.
			if (FaultedCount > 0)
			{
				FaultedCount--;
				OnPropertyChanged(nameof(FaultedCount));
			}
			BackgroundTaskRestarted?.Invoke(this, e);
		}

		internal void OnBackgroundTaskSucceeded(BackgroundTaskRemoveableEventArgs e)
		{
			SucceededCount++;
			BackgroundTaskSucceeded?.Invoke(this, e);
			OnPropertyChanged(nameof(SucceededCount));
		}

		void OnProgressChanged(BackgroundTask task, PercentageAndTextProgressInfo info)
		{
			// Progress reported after RemoveTask is ignored.
			if (!_percentages.ContainsKey(task)) return;
			_percentages[task] = info.Percentage;
			OnPropertyChanged(nameof(Percentage));
		}

		void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		internal void RemoveTask(BackgroundTask task)
		{
			if (!Tasks.Contains(task)) return;

			if (_progressHandlers.TryGetValue(task, out var handler)) task.Progress.ProgressChanged -= handler;
			_progressHandlers.Remove(task);
			_percentages.Remove(task);
			Tasks.Remove(task);
			OnPropertyChanged(nameof(Count));
			OnPropertyChanged(nameof(Percentage));
		}
		#endregion
	}
}
