/*
 * Disposes a Volatile project as a hidden background task. The constructor rejects null and any
 * other project type, and a failure during disposal goes to telemetry instead of faulting the
 * task.
 */
using System;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	public class DisposeVolatileProjectBackgroundTask : BackgroundTask
	{
		#region Properties

		public override bool Hidden => true;

		#endregion

		#region Constructors

		public DisposeVolatileProjectBackgroundTask(Project project, BackgroundTaskSettings settings = null) : base(settings)
		{
			if (project == null)
				throw new ArgumentNullException(nameof(project));

			if (project.ProjectType != ProjectType.Volatile)
				throw new InvalidOperationException();

			Project = project;
		}

		#endregion

		#region Methods

		protected override Task RunAsync()
		{
			try
			{
				Project.Dispose();
				// Project is cleared only after Dispose returns. If Dispose throws, Project stays
				// set.
				Project = null;
			}
			catch (Exception ex)
			{
				ApplicationInsights.Telemetry.TrackException(ex);
			}

			return Task.CompletedTask;
		}

		#endregion
	}
}
