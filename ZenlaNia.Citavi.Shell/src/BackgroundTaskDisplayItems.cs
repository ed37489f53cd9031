using System;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A row of the background tasks window: a task with its name, project, progress and state.
	/// </summary>
	internal class BackgroundTaskDisplayItem : IBindingCollectionWrapperItem<BackgroundTask>, IDisplayItem<BackgroundTask>
	{
		#region Enums
		public enum Status
		{
			Pending,
			Running,
			Suceeded,
			Faulted,
			Cancelled
		}
		#endregion

		#region Fields
		BackgroundTask _sourceItem;
		#endregion

		#region Events
		/// <summary>Raised when the task reports progress (on the task's thread).</summary>
		public event EventHandler ProgressChanged;
		#endregion

		#region Properties
		public Status CurrentStatus { get; private set; }

		public string Name => _sourceItem?.LongName ?? _sourceItem?.ShortName ?? _sourceItem?.GetType().Name;

		public int Percentage { get; private set; }

		public string ProjectName => GetRealProjectName();

		public BackgroundTask SourceItem
		{
			get { return _sourceItem; }
			set
			{
				if (_sourceItem != null) _sourceItem.Progress.ProgressChanged -= SourceItem_ProgressChanged;
				_sourceItem = value;
				if (_sourceItem == null) return;
				_sourceItem.Progress.ProgressChanged += SourceItem_ProgressChanged;
				CurrentStatus = GetStatus(_sourceItem.Status);
			}
		}
		#endregion

		#region Methods
		/// <summary>The name of the task's project, or an empty text for tasks of no project.</summary>
		public string GetRealProjectName() => _sourceItem?.Project == null || _sourceItem.Project.IsDisposed ? string.Empty : _sourceItem.Project.Name;

		static Status GetStatus(BackgroundTaskStatus status)
		{
			switch (status)
			{
				case BackgroundTaskStatus.Running:
					return Status.Running;
				case BackgroundTaskStatus.Completed:
				case BackgroundTaskStatus.CompletedAndHold:
					return Status.Suceeded;
				case BackgroundTaskStatus.Faulted:
				case BackgroundTaskStatus.FaultedAndHold:
					return Status.Faulted;
				case BackgroundTaskStatus.Cancelled:
				case BackgroundTaskStatus.Canceled:
					return Status.Cancelled;
				default:
					return Status.Pending;
			}
		}

		public void SetStatus(Status status) => CurrentStatus = status;

		void SourceItem_ProgressChanged(object sender, PercentageAndTextProgressInfo e)
		{
			Percentage = e.Percentage;
			ProgressChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion
	}

	/// <summary>The rows of the background tasks window for the tasks of one kind.</summary>
	internal class BackgroundTasksDisplayCollection : BindingCollectionWrapper<BackgroundTask, BackgroundTaskDisplayItem>
	{
		public BackgroundTasksDisplayCollection(UltraGrid ultraGrid, NotificationCollection<BackgroundTask> collection) : base(ultraGrid, collection)
		{
		}
	}

	/// <summary>A row of the background task error window: the failed task and when it finished.</summary>
	internal class BackgroundTaskErrorDisplayItem : IBindingCollectionWrapperItem<BackgroundTask>, IDisplayItem<BackgroundTask>
	{
		public DateTime FinishedAt => SourceItem?.FinishedAt ?? DateTime.MinValue;

		public string Label => SourceItem?.LongName ?? SourceItem?.ShortName ?? SourceItem?.GetType().Name;

		public BackgroundTask SourceItem { get; set; }
	}

	/// <summary>The rows of the background task error window.</summary>
	internal class BackgroundTaskErrorDisplayCollection : BindingCollectionWrapper<BackgroundTask, BackgroundTaskErrorDisplayItem>
	{
		public BackgroundTaskErrorDisplayCollection(UltraGrid ultraGrid, NotificationCollection<BackgroundTask> collection) : base(ultraGrid, collection)
		{
		}
	}
}
