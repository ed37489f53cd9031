using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	// Saving a local project as a copy that is a team project or a solo project again.
	public sealed partial class Project
	{
		ProjectInfo _projectInfo;

		/// <summary>
		/// The project's file and team state.
		/// </summary>
		public ProjectInfo ProjectInfo => _projectInfo ?? (_projectInfo = new ProjectInfo(DesktopProjectConfiguration));

		/// <summary>
		/// Saves a copy of this (saved) local project as a solo project: the team accounts are removed.
		/// Runs on <paramref name="worker"/>'s thread and reports <see cref="SaveAsSoloProjectProgressStep"/>s.
		/// Returns the new file path, or null when cancelled.
		/// </summary>
		public string SaveAsSoloProject(string filePath, BackgroundWorker worker)
		{
			return SaveAsCopy(filePath, worker, new object[]
			{
				SaveAsSoloProjectProgressStep.CreateSoloProjectFolders, SaveAsSoloProjectProgressStep.CopyProjectTemporarily,
				SaveAsSoloProjectProgressStep.CopyCovers, SaveAsSoloProjectProgressStep.CopyFiles,
				SaveAsSoloProjectProgressStep.UnprotectSoloProject, SaveAsSoloProjectProgressStep.MoveSoloProject
			}, ProjectTeamInfo.Unprotect);
		}

		/// <summary>
		/// Saves a copy of this (saved) local project as a team project, protected by the project leader's
		/// and the accounts' logins when a project leader is given. Runs on <paramref name="worker"/>'s thread
		/// and reports <see cref="SaveAsTeamProjectProgressStep"/>s. Returns the new file path, or null when cancelled.
		/// </summary>
		public string SaveAsTeamProject(ProjectCreationInfo projectCreationInfo, BackgroundWorker worker)
		{
			return SaveAsCopy(projectCreationInfo.FilePath, worker, new object[]
			{
				SaveAsTeamProjectProgressStep.CreateTeamProjectFolders, SaveAsTeamProjectProgressStep.CopyProjectTemporarily,
				SaveAsTeamProjectProgressStep.CopyCovers, SaveAsTeamProjectProgressStep.CopyFiles,
				SaveAsTeamProjectProgressStep.ProtectTeamProject, SaveAsTeamProjectProgressStep.MoveTeamProject
			}, connection => ProjectTeamInfo.Protect(connection, projectCreationInfo.ProjectLeader, projectCreationInfo.Accounts));
		}

		/// <summary>
		/// Steps: create the project folders for <paramref name="filePath"/> (folder and project name),
		/// copy the database to a temporary file, copy covers and attachments, change the copy, move it
		/// into place. Attachments kept outside the project's default folder stay where they are.
		/// </summary>
		string SaveAsCopy(string filePath, BackgroundWorker worker, object[] steps, Action<SQLiteConnection> changeCopy)
		{
			if (ProjectType != ProjectType.DesktopSQLite)
				throw new NotSupportedException();

			worker.ReportProgress(5, steps[0]);
			var targetFilePath = Engine.Projects.CreateProjectFolders(new DirectoryInfo(Path.GetDirectoryName(filePath)), Path.GetFileName(filePath));
			var targetAttachmentsFolderPath = Path.Combine(Path.GetDirectoryName(targetFilePath), "Citavi Attachments");
			if (worker.CancellationPending)
				return null;

			worker.ReportProgress(15, steps[1]);
			var temporaryFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + FileDialogFilters.CitaviDefaultExtension);
			try
			{
				using (var source = GarretraSQLiteConnection.CreateAndOpen(SQLiteCSBuilder.Build(FilePath)))
				using (var target = GarretraSQLiteConnection.CreateAndOpen(SQLiteCSBuilder.Build(temporaryFilePath)))
				{
					source.Connection.BackupDatabase(target.Connection, "main", "main", -1, null, 0);
				}

				var coversFolderPath = Addresses.GetFolderPath(CitaviFolder.Covers);
				worker.ReportProgress(30, steps[2]);
				if (!CopyFolder(coversFolderPath, Path.Combine(targetAttachmentsFolderPath, "Covers"), null, worker))
					return null;

				worker.ReportProgress(50, steps[3]);
				if (Addresses.IsDefaultAttachmentsFolderPath(ProjectSettings.AttachmentsFolderPath) &&
					!CopyFolder(Addresses.GetFolderPath(CitaviFolder.Attachments), targetAttachmentsFolderPath, coversFolderPath, worker))
					return null;

				worker.ReportProgress(80, steps[4]);
				using (var target = GarretraSQLiteConnection.CreateAndOpen(SQLiteCSBuilder.Build(temporaryFilePath)))
				{
					changeCopy(target.Connection);
				}

				if (worker.CancellationPending)
					return null;

				worker.ReportProgress(95, steps[5]);
				File.Move(temporaryFilePath, targetFilePath);
				return targetFilePath;
			}
			finally
			{
				if (File.Exists(temporaryFilePath))
					File.Delete(temporaryFilePath);
			}
		}

		/// <summary>
		/// Copies the files below <paramref name="sourceFolderPath"/> (without the folder <paramref name="excludedFolderPath"/>),
		/// reporting each file name with the share done. False when cancelled.
		/// </summary>
		static bool CopyFolder(string sourceFolderPath, string targetFolderPath, string excludedFolderPath, BackgroundWorker worker)
		{
			if (!Directory.Exists(sourceFolderPath))
				return true;

			var files = new DirectoryInfo(sourceFolderPath).GetFiles("*", SearchOption.AllDirectories)
				.Where(file => excludedFolderPath == null || !file.FullName.StartsWith(excludedFolderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				.ToList();

			for (var i = 0; i < files.Count; i++)
			{
				if (worker.CancellationPending)
					return false;

				var targetPath = Path.Combine(targetFolderPath, files[i].FullName.Substring(sourceFolderPath.TrimEnd(Path.DirectorySeparatorChar).Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
				files[i].CopyTo(targetPath, true);
				worker.ReportProgress((i + 1) * 100 / files.Count, files[i].Name);
			}

			return true;
		}
	}
}
