/*
 * Carries the ConsolidatedBackgroundTask that a ConsolidatedBackgroundTasksControl reports when
 * its name link is clicked; the property is set only in the constructor.
 */
using System;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
    internal class ConsolidatedBackgroundTaskEventArgs : EventArgs
    {
        public ConsolidatedBackgroundTask ConsolidatedBackgroundTask { get; private set; }

        public ConsolidatedBackgroundTaskEventArgs(ConsolidatedBackgroundTask consolidatedBackgroundTask) =>
            ConsolidatedBackgroundTask = consolidatedBackgroundTask;
    }
}
