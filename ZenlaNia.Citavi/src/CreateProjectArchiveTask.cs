using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Background task to create a project archive.
	/// </summary>
	public class CreateProjectArchiveTask : BackgroundTask
	{
		#region Fields

		private Project _project;
		#endregion

		#region Properties

		/// <inheritdoc/>
		public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;

		/// <inheritdoc/>
		public override string LongName => Project.Name;

		/// <inheritdoc/>
		public override Project Project => _project;

		/// <summary>
		/// Gets the settings of the current archive task.
		/// </summary>
		public ProjectArchiveTaskSettings ArchiveTaskSettings { get; private set; }

		/// <summary>
		/// A failure only warns when the project is closed; it does not block closing.
		/// </summary>
		public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;

		/// <summary>
		/// Gets the absolute path of the resulting archive file or null. If an error occurs, an exception will be thrown instead of returning null.
		/// </summary>
		public string ResultingFilePath { get; private set; }

		/// <inheritdoc/>
		public override string ShortName => Resources.Strings.CreateProjectArchiveTask_ShortName;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateProjectArchiveTask"/> class.
		/// </summary>
		/// <param name="project">The project to archive.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="project"/> is <see langword="null"/>.
		/// </exception>
		public CreateProjectArchiveTask(Project project) : this(project, null)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateProjectArchiveTask"/> class.
		/// </summary>
		/// <param name="project">The project to archive.</param>
		/// <param name="settings">The settings.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="project"/> is <see langword="null"/>.
		/// </exception>
		public CreateProjectArchiveTask(Project project, ProjectArchiveTaskSettings settings)
		{
			_project = project ?? throw new ArgumentNullException(nameof(project));
			ArchiveTaskSettings = settings ?? new ProjectArchiveTaskSettings(project.Engine);
		}

		#region Overrides
		/// <inheritdoc/>
		protected async override Task RunAsync()
		{
			// Everything zipped into the archive is first written to this temporary folder, which
			// is always deleted at the end.
			var folderPath = System.IO.Path2.GetTemporaryDirectory();

			var archiveInfo = new ProjectArchiveInfo()
			{
				ArchiveDateTime = DateTime.Now,
				OriginalProjectName = Project.Name
			};

			using (var fileStream = File.Create(System.IO.Path.Combine(folderPath, "ArchiveInfo.json")))
			using (var streamWriter = new StreamWriter(fileStream))
				streamWriter.Write(Newtonsoft.Json.JsonConvert.SerializeObject(archiveInfo));

			// The extension is always taken from the settings, e.g. "Report.zip" becomes "Report"
			// plus FileExtension; without a name, "<project> Archive 2024-05-01" style names are
			// built from today's date.
			var archiveName = ArchiveTaskSettings.ArchiveFileName != null ? System.IO.Path.GetFileNameWithoutExtension(ArchiveTaskSettings.ArchiveFileName) + ArchiveTaskSettings.FileExtension :
				 System.IO.Path2.GetValidFileName(Project.Name) + " Archive " + DateTime.Today.ToString("yyyy-MM-dd") + ArchiveTaskSettings.FileExtension;
			var newProjectName = ArchiveTaskSettings.NewProjectName != null ? ArchiveTaskSettings.NewProjectName + Resources.FileDialogFilters.CitaviDefaultExtension :
				 System.IO.Path2.GetValidFileName(Project.Name) + " Archive " + DateTime.Today.ToString("yyyy-MM-dd") + Resources.FileDialogFilters.CitaviDefaultExtension;

			var projectArchivePath = System.IO.Path.Combine(ArchiveTaskSettings.ArchiveDirectory, archiveName);

			try
			{
				var projectCreationOptions = new ProjectCreationOptions()
				{
					ProjectType = ProjectType.DesktopSQLite,
					ConnectionString = System.IO.Path.Combine(folderPath, newProjectName),
					AddToKnownProjects = false,
					ProjectName = System.IO.Path.GetFileNameWithoutExtension(newProjectName)
				};
			
				CitaviEntityCloneOptions citaviEntityCloneOptions = CitaviEntityCloneOptions.RetainOriginalId.Clone();

				if (ArchiveTaskSettings.AttachmentArchiveMode == AttachmentArchiveMode.AttachmentsAndLinks)
					citaviEntityCloneOptions.LinkedResourceCloneOption = LinkedResourceCloneOption.Clone;
				else
					citaviEntityCloneOptions.LinkedResourceCloneOption = Project.ProjectType == ProjectType.DesktopCloud ? LinkedResourceCloneOption.KeepOriginal : LinkedResourceCloneOption.RemoveOrNullify;

				var archiveProject = await Project.CopyToNewProjectAsync(projectCreationOptions, citaviEntityCloneOptions, Progress, CancellationToken, true);
				using (archiveProject)
				{
					var linkedResources = archiveProject.GetLinkedResources(new[] { typeof(Location), typeof(Reference), typeof(KnowledgeItem) });
					// Attachments must land inside the archive project's own folder so they end up
					// in the zip.
					archiveProject.IgnoreSharedAttachmentPath = true;

					if (ArchiveTaskSettings.AttachmentArchiveMode == AttachmentArchiveMode.AttachmentsAndLinks)
					{
						var fileAttachmentTasks = linkedResources.Select(i => i.GetAttachingTask());
						// Attachments still being fetched must finish before linked files are
						// copied in, or the copies may be incomplete.
						while (fileAttachmentTasks.Any(i => i?.IsRunningOrPending == true))
							await Task.Delay(100);

						// Only file links are turned into attachments here; remote links stay as
						// links.
						await Task.WhenAll(linkedResources.Where(i => i.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || i.LinkedResourceType == LinkedResourceType.RelativeFileUri).Select(i => i.AttachLinkedFileAsync(false, AttachmentNaming.Auto)));
					}

					if (!Directory.Exists(System.IO.Path.GetDirectoryName(projectArchivePath)))
						Directory.CreateDirectory(System.IO.Path.GetDirectoryName(projectArchivePath));

					var attachingTasks = linkedResources.Select(i => i.GetAttachingTask());
					// Attaching runs as separate tasks, so the project is saved only after all of
					// them are finished.
					while (attachingTasks.Any(i => i?.IsRunningOrPending == true))
						await Task.Delay(100);

					await archiveProject.SaveAsync();

					var zipDirectoryTask = new ZipDirectoryBackgroundTask(folderPath, projectArchivePath, true, ArchiveTaskSettings.AllowOverride, archiveProject);
					CancellationToken.Register(zipDirectoryTask.Cancel);

					// The zip waits for every task still bound to the archive project, whether or
					// not they succeeded.
					zipDirectoryTask.Settings = new BackgroundTaskSettings(CitaviEngine.BackgroundTasks.Where(i => i.Project == archiveProject).ToList(), false);
					zipDirectoryTask.Start();
					await zipDirectoryTask.AwaitBackgroundTask();

					ResultingFilePath = projectArchivePath;

					return;
				}
			}
			catch
			{
				// In case archiving fails, then we may need to delete the created archive file - which we should!:
				try
				{
					ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"CreateProjectArchiveTask.RunAsync:try{{}}.Delete {projectArchivePath}");
					if (File.Exists(projectArchivePath))
						File.Delete(projectArchivePath);
				}
				catch { } // Can't do much at this point, so catch any file deletion errors.

				throw;
			}
			finally
			{
				// clean up the temporary folder
				if (Directory.Exists(folderPath))
					Directory.Delete(folderPath, true);
			}
		}
		#endregion
	}
}
