using System;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Represents a background task for closing projects.
	/// </summary>
	public class CloseProjectTask : BackgroundTask
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CloseProjectTask"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		public CloseProjectTask(Project project) : this(project, null)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CloseProjectTask"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="settings">The settings.</param>
		/// <exception cref="ArgumentNullException">project</exception>
		public CloseProjectTask(Project project, BackgroundTaskSettings settings): base(settings)
		{
			if (project == null)
				throw new ArgumentNullException(nameof(project));

			this.Project = project;
		}

		/// <summary>
		/// Hidden task that closes the project on the background task queue, after any tasks named
		/// in the settings.
		/// </summary>
		public override Project Project { get; set; }

		public override bool Hidden => true;

		protected override Task RunAsync()
		{
			Project.Close();
			return Task.CompletedTask;
		}
	}
}
