/*
 * Creates and restores project backups stored as zip archives in a per-project subfolder of a
 * backup folder. CreateBackupAsync hands archiving to a CreateProjectArchiveTask, while Create
 * writes the project to a temporary XML file and zips it itself. Both name archives "<project>
 * <timestamp><extension>" and, after a successful archive, call DeleteOldBackupFiles, which keeps
 * the newest generations by parsing that timestamp and sorting with BackupFileComparer.
 * RecoverAsync reads an archive back into a new project file. Instance methods report their
 * outcome through Result, so an instance built from a project serves Create and one built from a
 * file path serves RecoverAsync.
 */
using ICSharpCode.SharpZipLib.Zip;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell.Backup
{
	public class CitaviBackup
	{
		#region Constructors

		/// <summary>
		/// Used for restoring; RecoverAsync reads the archive at this path, and Project stays null.
		/// </summary>
		public CitaviBackup(string backupFilePath)
		{
			BackupFilePath = backupFilePath;
		}

		/// <summary>
		/// Used for backing up; Create throws NotSupportedException if this project is null.
		/// </summary>
		public CitaviBackup(Project project)
		{
			Project = project;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Prefix placed before the project name of every restored project, both in
		/// CreateBackupAsync's NewProjectName and in RecoverAsync's file name.
		/// </summary>
		public const string RecoveredProjectNameAddition = "RECOVERED";

		#endregion

		#region Properties

		internal string BackupFilePath { get; private set; }
		internal Project Project { get; private set; }
		/// <summary>
		/// Written by Create, CreateZipArchive and RecoverAsync on their failure paths. Create also
		/// sets it to Succeeded, so callers read it after a call returns.
		/// </summary>
		public BackupWorkerErrorCodes Result { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// A null project throws, while an empty folder path returns an error code instead. The
		/// archive goes to backupFolderPath/projectName, and the timestamp format in its name must
		/// match the one DeleteOldBackupFiles and BackupFileComparer parse, or the file is never
		/// pruned.
		/// </summary>
		public static async Task<(BackupWorkerErrorCodes ErrorCode, string ResultingFilePath)> CreateBackupAsync(Project project, string backupFolderPath, int numberOfGenerations)
		{
			if (project == null) throw new NotSupportedException("Project is null");
			if (string.IsNullOrEmpty(backupFolderPath))
			{
				return (BackupWorkerErrorCodes.BackupFolderPathIsNullOrEmpty, null);
			}

			var projectName = project.Name;
			var backupFolder = new DirectoryInfo(Path.Combine(backupFolderPath, projectName));
			var backupFileName = $"{projectName} {DateTime.Now:yyyy-MM-dd HH-mm-ss}{Resources.FileDialogFilters.CitaviBackupExtension}";

			try { if (!backupFolder.Exists) backupFolder.Create(); }
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup Folder"));
				return (BackupWorkerErrorCodes.BackupFolderCouldNotBeCreated, null);
			}

			var backupTask = new CreateProjectArchiveTask(project, new(backupFolder.FullName)
			{
				FileExtension = Resources.FileDialogFilters.CitaviBackupExtension,
				AttachmentArchiveMode = AttachmentArchiveMode.None,
				ArchiveFileName = backupFileName,
				NewProjectName = $"{RecoveredProjectNameAddition} {projectName}",
			});

			backupTask.Start();
			await backupTask.AwaitBackgroundTask();

			// Faulted and cancelled tasks both return here before any pruning, so a failed backup
			// never removes older generations.
			if (backupTask.Status == BackgroundTaskStatus.Faulted || backupTask.Status == BackgroundTaskStatus.Cancelled) return (BackupWorkerErrorCodes.BackupFileCouldNotBeCreated, null);

			if (backupTask.Status == BackgroundTaskStatus.Cancelled) return (BackupWorkerErrorCodes.AbortedByUser, null);

			// The return value is ignored; a pruning failure does not turn a finished backup into
			// an error.
			DeleteOldBackupFiles(backupFolder, numberOfGenerations);

			return (BackupWorkerErrorCodes.Succeeded, backupTask.ResultingFilePath);
		}

		/// <summary>
		/// Runs an ExtractArchiveTask to completion and returns the project file path it reports.
		/// </summary>
		public static async Task<string> ExtractArchiveAsync(CitaviEngine engine, string archiveFilePath, bool extractToOriginalProject = false)
		{
			var extractArchiveTask = new ExtractArchiveTask(engine, archiveFilePath, extractToOriginalProject);
			extractArchiveTask.Start();
			await extractArchiveTask.AwaitBackgroundTask();
			return extractArchiveTask.ResultProjectFile;
		}
		/// <summary>
		/// The synchronous backup path. It serializes Project to XML in a temp file, zips it into
		/// the backup folder and prunes old generations, reporting progress at 10, 15, 20, 50, 75
		/// and 100 percent.
		/// </summary>
		public string Create(string backupFolderPath, int numberOfGenerations, IProgress<PercentageAndTextProgressInfo> progress)
		{
			if (Project == null) throw new NotSupportedException("Project is null");
			if (string.IsNullOrEmpty(backupFolderPath))
			{
				Result = BackupWorkerErrorCodes.BackupFolderPathIsNullOrEmpty;
				return null;
			}
			var progressText = string.Format(Resources.Strings.Backup_CreatingBackup, Project.Name);
			progress?.Report(new() { Text = progressText, Percentage = 10 });

			Telemetry.TrackTrace("Start Backup");
			Telemetry.TrackTrace("BackupPath", SeverityLevel.Information, new("backupFolderPath", backupFolderPath));
			Telemetry.TrackTrace("Project", SeverityLevel.Information, new("Project.Name", Project.Name));
			Telemetry.TrackTrace("NumberOfGenerations", SeverityLevel.Information, new("numberOfGenerations", numberOfGenerations));

			var projectName = Project.Name;
			var backupFolder = new DirectoryInfo(Path.Combine(backupFolderPath, projectName));
			var backupFileName = $"{projectName} {DateTime.Now:yyyy-MM-dd HH-mm-ss}{Resources.FileDialogFilters.CitaviBackupExtension}";
			// The zip is written to this collision-free path, while the value returned at the end
			// is built from backupFileName.
			var uniqueBackupFilePath = System.IO.Path2.GetUniqueFilePath(backupFolder, backupFileName);
			// This temp file receives the XML and is removed in the finally block on every exit,
			// including the early returns below.
			var backupXmlTempFilePath = Path.GetTempFileName();

			try
			{
				progress?.Report(new() { Text = progressText, Percentage = 15 });

				try { if (!backupFolder.Exists) backupFolder.Create(); }
				catch (Exception exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup Folder"));
					Result = BackupWorkerErrorCodes.BackupFolderCouldNotBeCreated;
					return null;
				}

				ProjectToXml projectToXml;
				bool archived;

				Telemetry.TrackTrace("ProjectToXml Start", SeverityLevel.Verbose, new("backupXmlTempFilePath", backupXmlTempFilePath));

				progress?.Report(new() { Text = progressText, Percentage = 20 });
				projectToXml = new ProjectToXml(Project);
				projectToXml.Write(backupXmlTempFilePath, CancellationToken.None);
				progress?.Report(new() { Text = progressText, Percentage = 50 });

				Telemetry.TrackTrace("ProjectToXml End", SeverityLevel.Verbose, new("backupXmlTempFilePath", backupXmlTempFilePath));

				// The zip entry is named after the project file name taken from
				// ConnectionIdentifier; RecoverAsync later derives the restored project's name
				// from this entry name.
				archived = CreateZipArchive(backupXmlTempFilePath, uniqueBackupFilePath, Path.GetFileName(Project.DesktopProjectConfiguration.ConnectionIdentifier));
				progress?.Report(new() { Text = progressText, Percentage = 75 });

				if (!archived)
				{
					Result = BackupWorkerErrorCodes.BackupFileCouldNotBeCreated;
					return null;
				}

				DeleteOldBackupFiles(backupFolder, numberOfGenerations);

				progress?.Report(new() { Text = progressText, Percentage = 100 });
				Telemetry.TrackTrace("End Backup", SeverityLevel.Information, new("Project", Project.Name));
				Result = BackupWorkerErrorCodes.Succeeded;
			}
			catch (Exception exception)
			{
				Result = BackupWorkerErrorCodes.BackupFileCouldNotBeCreated;
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Project", Project.Name));
			}
			finally
			{
				// Delete temp file
				var deleteTask = new DeleteFileTask(backupXmlTempFilePath);
				// The deletion task is started but not awaited here, so the temp file may still
				// exist when Create returns.
				deleteTask.Start();
			}

			// Also reached after the catch above has set a failure Result, so only Result, not
			// this path, tells whether the backup succeeded.
			return Path.Combine(backupFolder.FullName, backupFileName);
		}

		/// <summary>
		/// Writes one entry holding the source file. Open, read and entry errors map to source or
		/// target error codes in the inner catches. Failures creating the target file or disposing
		/// the zip stream reach the outer catch, which reports BackupFolderCouldNotBeCreated.
		/// </summary>
		private bool CreateZipArchive(string sourceFilePath, string targetFilePath, string entryName)
		{
			try
			{
				using var zipOutputStream = new ZipOutputStream(File.Create(targetFilePath));
				try
				{
					var fileInfo = new FileInfo(sourceFilePath);

					// Size is taken from the source file's length before copying, so the entry
					// header carries the uncompressed size.
					var zipEntry = new ZipEntry(entryName)
					{
						Size = fileInfo.Length,
						IsUnicodeText = true
					};
					zipOutputStream.PutNextEntry(zipEntry);

					using var stream = File.OpenRead(sourceFilePath);
					var bytesRead = 0;
					var buffer = new byte[4096];
					// Copies in 4096-byte chunks until Read returns 0 at end of file; only the
					// bytes actually read are written.
					while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						zipOutputStream.Write(buffer, 0, bytesRead);
					}
				}
				catch (IOException exception)
				{
					Result = BackupWorkerErrorCodes.SourceFileIsReadonlyOrDoesNotExist;
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup: File.Open"));
					return false;
				}
				catch (UnauthorizedAccessException exception)
				{
					Result = BackupWorkerErrorCodes.SourceFileIsReadonlyOrDoesNotExist;
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup: File.Open"));
					return false;
				}
				catch (Exception exception)
				{
					Result = BackupWorkerErrorCodes.BackupFileIsReadonlyOrCouldNotBeCreated;
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup: File.Open"));
					return false;
				}
			}
			catch (Exception exception)
			{
				Result = BackupWorkerErrorCodes.BackupFolderCouldNotBeCreated;
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.HandledGracefully, new("Description", "Create Backup: File.Create"));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Keeps the newest numberOfGenerations timestamped backups in the folder and deletes the
		/// rest. It returns false only if listing, sorting or trimming throws.
		/// </summary>
		static bool DeleteOldBackupFiles(DirectoryInfo backupFolder, int numberOfGenerations)
		{
			try
			{
				var files = new List<FileInfo>();
				foreach (var file in backupFolder.GetFiles($"*{Resources.FileDialogFilters.CitaviBackupExtension}"))
				{
					// Names of 24 characters or fewer are skipped. A longer name that is still too
					// short for the slice throws in Substring and is logged and skipped by the
					// per-file catch.
					if (file.Name.Length > 24)
					{
						try
						{
							var fileDate = file.Name.Substring(file.Name.Length - 19 - Resources.FileDialogFilters.CitaviBackupExtension.Length, 19);
							if (DateTime.TryParseExact(fileDate, "yyyy-MM-dd HH-mm-ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var _))
							{
								files.Add(file);
							}
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.HandledGracefully, new("fileInfo", file.Name));
						}
					}
				}

				// Example: 7 dated files and 5 generations. After the ascending sort,
				// RemoveRange(2, 5) drops the 5 newest from the list, leaving the 2 oldest to
				// delete. With 0 generations every dated file is deleted. A negative value makes
				// RemoveRange throw, which the outer catch turns into false.
				if (files.Count > numberOfGenerations)
				{
					files.Sort(BackupFileComparer.Default);
					files.RemoveRange(files.Count - numberOfGenerations, numberOfGenerations);

					foreach (var fileInfo in files)
					{
						// A file that cannot be deleted is logged and the loop moves on to the
						// next.
						try
						{
							Telemetry.TrackTrace("Delete old backup file", SeverityLevel.Information, new("fileInfo", fileInfo.FullName));
							fileInfo.Delete();
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception);
						}
					}
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Restores into the current engine's projects folder.
		/// </summary>
		public Task<Project> RecoverAsync(IProgress<PercentageAndTextProgressInfo> progress)
		{
			var activeLibraryPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
			return RecoverAsync(Program.Engine, activeLibraryPath, progress);
		}
		/// <summary>
		/// No catch here, so errors from opening the archive, reading the entry or saving reach the
		/// caller. The project folder is projectFolderPath plus the entry name without extension,
		/// and the new file name is made unique, so an existing project is never overwritten.
		/// </summary>
		public async Task<Project> RecoverAsync(CitaviEngine engine, string projectFolderPath, IProgress<PercentageAndTextProgressInfo> progress)
		{
			if (string.IsNullOrEmpty(BackupFilePath))
			{
				Result = BackupWorkerErrorCodes.BackupFolderPathIsNullOrEmpty;
				return null;
			}

			Project project = null;
			using var backupFileStream = File.OpenRead(BackupFilePath);
			using var zipFile = new ZipFile(backupFileStream);
			var entry = zipFile[0]; //There must not be more than one file in the archive
			// The entry name comes from the file name Create passed to CreateZipArchive, so it
			// decides both the folder and the name of the restored project.
			var entryFileName = entry.Name;
			var progressText = string.Format(Resources.Strings.Backup_Restore, Path.GetFileNameWithoutExtension(entryFileName));

			progress?.ReportSafe(progressText, 10);
			Telemetry.TrackTrace("Project ZipEntry", SeverityLevel.Verbose, new("entryFileName", entryFileName));

			var projectName = Path.GetFileNameWithoutExtension(entryFileName);
			var projectFolder = new DirectoryInfo(Path.Combine(projectFolderPath, projectName));

			Telemetry.TrackTrace("ProjectFolder", SeverityLevel.Verbose, new("entryFileName", entryFileName));

			if (!projectFolder.Exists) projectFolder.Create();

			var recoveredProjectFilePath = System.IO.Path2.GetUniqueFilePath(projectFolder, $"{RecoveredProjectNameAddition} {Path.GetFileNameWithoutExtension(entryFileName)}{Resources.FileDialogFilters.CitaviDefaultExtension}");

			// The project file is added to the engine first, and the XML is then loaded into that
			// empty project.
			project = await engine.Projects.AddAsync(recoveredProjectFilePath);

			Telemetry.TrackTrace("XmlToProject.Load Start", SeverityLevel.Verbose, new("entryFileName", entryFileName));
			var xmlToProject = new XmlToProject(project, true);
			xmlToProject.Load(zipFile.GetInputStream(entry));
			Telemetry.TrackTrace("XmlToProject.Load End", SeverityLevel.Verbose, new("entryFileName", entryFileName));

			progress?.Report(new() { Text = progressText, Percentage = 30 });
			Telemetry.TrackTrace("RecoveredProjectFilePath", SeverityLevel.Verbose, new("recoveredProjectFilePath", recoveredProjectFilePath));

			project.ProjectSettings.ColorScheme = Drawing.ColorSchemes.Gray;

			project.Name = null;

			// The project is saved first, then its settings, which carry the color scheme set
			// above.
			await project.SaveAsync(CancellationToken.None);
			await project.ProjectSettings.SaveAsync(true, CancellationToken.None);

			progress?.Report(new() { Text = progressText, Percentage = 100 });

			return project;
		}

		#endregion
	}
}
