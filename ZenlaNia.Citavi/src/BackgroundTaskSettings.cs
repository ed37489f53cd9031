/*
 * Holds a set of background tasks to await and a flag named OnlyOnRanToCompletion, both stored
 * exactly as passed, without null checks.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	public class BackgroundTaskSettings
	{
		public BackgroundTaskSettings(IEnumerable<BackgroundTask> tasksToAwait, bool onlyOnRanToCompletion)
		{
			TasksToAwait = tasksToAwait;
			OnlyOnRanToCompletion = onlyOnRanToCompletion;
		}

		public bool OnlyOnRanToCompletion { get; }
		public IEnumerable<BackgroundTask> TasksToAwait { get; }
	}
}
