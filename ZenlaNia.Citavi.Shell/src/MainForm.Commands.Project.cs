using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Backup;

namespace ZenlaNia.Citavi.Shell
{
	// The project commands of PerformCommand: open, reconnect, save as, share, synchronize, download.
	public partial class MainForm
	{
		#region Open

		/// <summary>
		/// Opens the known project (the licence and permission checks run in the opening itself).
		/// Returns false when it was not opened.
		/// </summary>
		private async Task<bool> TryOpenProject(KnownProject project)
		{
			try
			{
				return await Program.OpenProjectAsync(this, project.ConnectionString, CancellationToken.None) != null;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled);
				return false;
			}
		}

		/// <summary>
		/// Opens the cloud project of the entry; returns false when it was not opened.
		/// </summary>
		private static async Task<bool> TryOpenCloudProject(Form dialogOwner, CloudProjectEntry entry)
		{
			return await Program.OpenProjectAsync(dialogOwner, new KnownProject(entry).ConnectionString, CancellationToken.None) != null;
		}

		/// <summary>
		/// Opens the project kept in the backup as a recovered copy.
		/// </summary>
		private static void TryOpenRecoveryProject(Form dialogOwner, CitaviBackup backup)
		{
			Program.OpenProject(dialogOwner, null, backup.BackupFilePath, false);
		}

		/// <summary>
		/// Signs the account in again (from the cached token, else through the login dialog) and opens the
		/// cloud project with the key afresh: an open copy of it is closed first. Nothing opens without a login.
		/// </summary>
		private async Task ReconnectAndOpenCloudProject(string projectKey)
		{
			if (!CitaviAccount.IsLoggedIn && CitaviAccount.HasCachedToken())
			{
				if (await CitaviAccount.CreatePrincipalFromCacheAsync(default)) await CitaviAccount.RunPostLoginTasksAsync();
				else await CitaviAccount.RevokeCachedTokenAsync(default);
			}
			if (!CitaviAccount.IsLoggedIn) Program.ShowAccountLoginDialog(this, force: true);
			if (!CitaviAccount.IsLoggedIn) return;

			var knownProject = Program.Engine.Settings.General.KnownProjects.FirstOrDefault(item => item.ProjectType == ProjectType.DesktopCloud && item.ConnectionIdentifier == projectKey);
			var connectionString = knownProject?.ConnectionString ?? new CloudCSBuilder { Key = projectKey }.ToString();

			var openShell = Program.ProjectShells.FirstOrDefault(shell => shell.Project?.ProjectType == ProjectType.DesktopCloud && shell.Project.Key == projectKey);
			if (openShell != null)
			{
				// As in the save-as dialog: closing the last project must not end the program.
				if (Program.ProjectShells.Count == 1) Program.ShowStartFormAfterLastProjectShellQuit = true;
				if (!await openShell.CloseAsync()) return;
			}

			var dialogOwner = IsDisposed ? Program.ActiveProjectFormNotNull : this;
			await Program.OpenProjectAsync(dialogOwner, connectionString, CancellationToken.None);
		}

		#endregion

		#region Save as, share, synchronize

		/// <summary>
		/// Saves a copy of the local project: a solo project as team project, a team project as solo project
		/// (the dialog saves the project first and may open the copy). Only local projects are copied this way.
		/// </summary>
		private Task SaveAsAsync()
		{
			if (Project.ProjectType == ProjectType.DesktopSQLite)
			{
				using (var dialog = new CreateProjectDialog { ProjectToConvert = Project })
				{
					dialog.ShowDialog(this);
				}
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// Lets others work in the project: a cloud project gets its members (invitations, roles), a local
		/// project is saved as team project.
		/// </summary>
		private async void ShareProject()
		{
			if (Project.ProjectType == ProjectType.DesktopCloud)
			{
				using (var dialog = new CloudProjectMembersDialog(this, Project))
				{
					dialog.ShowDialog(this);
				}
			}
			else
			{
				await SaveAsAsync();
			}
		}

		/// <summary>
		/// Makes the project a shared one: a cloud project, once the account is signed in and the project saved,
		/// gets members; the references of another project are copied into a shared project by the copy wizard.
		/// </summary>
		private async Task UpgradeCloudProjectToShared()
		{
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				ProjectShell.ShowCopyOrMoveToProjectWizard(this, ReferenceSelection.All);
				return;
			}

			Program.ShowAccountLoginDialog(this, force: false);
			if (!CitaviAccount.IsLoggedIn) return;

			var result = await ProjectShell.SaveAsync(this, SaveType.ManualImmediate, new ProjectShellSaveOptions { AllowUserInterface = true, ShowErrorMessages = true, AwaitSaving = true });
			if (result.Success) ShareProject();
		}

		/// <summary>
		/// Saves the project and takes in what the other users changed meanwhile (for an unchanged project only
		/// the multi-user update runs).
		/// </summary>
		private async void SynchronizeProject()
		{
			await RequestMoreCloudReferencesAsync();
		}

		/// <summary>
		/// Fetches the references and changes the other users of the project saved since the last update, so
		/// the list shows them.
		/// </summary>
		private Task RequestMoreCloudReferencesAsync()
		{
			return ProjectShell.SaveAsync(this, SaveType.ManualImmediate, new ProjectShellSaveOptions { AllowUserInterface = true, ShowErrorMessages = true, AwaitSaving = true });
		}

		#endregion

		#region Files

		/// <summary>
		/// Downloads the cloud attachments of the project that are neither on this computer nor being
		/// downloaded already, and waits until they are.
		/// </summary>
		private async Task DownloadNotInTransferFilesAsync()
		{
			var downloads = Project.AllLocations
				.Select(location => location.Address)
				.Where(address => address != null && address.LinkedResourceType == LinkedResourceType.AttachmentRemote && address.CachingStatus == CachingStatus.Waiting)
				.Select(address => address.CacheAsync())
				.ToList();

			await Task.WhenAll(downloads);
		}

		/// <summary>
		/// Shows the first file of the reference that is on this computer in Explorer; without one, the
		/// attachments folder of the project.
		/// </summary>
		private void OpenFileLocation(Reference reference)
		{
			var filePath = reference?.Locations
				.Select(location => location.Address?.Resolve())
				.Where(uri => uri != null && uri.IsFile)
				.Select(uri => uri.LocalPath)
				.FirstOrDefault(File.Exists);

			Program.ShowFileInWindowsExplorerSafe(this, filePath ?? Project.Addresses.AttachmentsFolderPath);
		}

		/// <summary>
		/// Shows where the project works: the file of a local project in its folder, else the attachments folder.
		/// </summary>
		private void OpenWorkingLocation()
		{
			Program.ShowFileInWindowsExplorerSafe(this, Project.ProjectType == ProjectType.DesktopSQLite ? Project.FilePath : Project.Addresses.AttachmentsFolderPath);
		}

		/// <summary>
		/// Hands the projects (cloud projects by key, local ones by file location) to the mail program in a
		/// new message; with <paramref name="waitForExit"/> this returns when the mail program has closed.
		/// </summary>
		private async Task LaunchCitaviSendAsync(IList<string> projectIdentifiers, bool waitForExit)
		{
			var body = string.Join(Environment.NewLine, projectIdentifiers);
			try
			{
				using (var process = Process.Start($"mailto:?subject={Uri.EscapeDataString(Project.Name)}&body={Uri.EscapeDataString(body)}"))
				{
					if (waitForExit && process != null) await Task.Run(() => process.WaitForExit());
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled);
				MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion
	}
}
