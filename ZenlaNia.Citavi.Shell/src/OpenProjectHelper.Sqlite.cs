using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public partial class OpenProjectHelper
	{
		/// <summary>
		/// Opens the sample project, which comes with the program as "Sample/Sample project.ctv6" beside its bin
		/// (installation) folder, as a demo project (without the licence check of other projects). Only that one
		/// file is opened so: any other project, wherever it lies, keeps the licence check.
		/// </summary>
		internal Task OpenSampleProjectAsync(CancellationToken cancellationToken)
		{
			var programFolder = Path.GetDirectoryName(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation));
			var filePath = Path.Combine(programFolder, "Sample", ZenlaNia.Resources.ControlTexts.StartForm_SampleProject + ".ctv6");
			return OpenProjectViaConnectionStringAsync(filePath, cancellationToken, openingDemoProject: true);
		}

		/// <summary>
		/// Opens the local project of <see cref="DesktopProjectConfiguration"/>: an already loaded project only
		/// gets (or gets back) its window, otherwise it is loaded with a progress dialog and its window shown.
		/// A failure is shown to the user and leaves no window open.
		/// </summary>
		private async Task OpenSqliteProjectAsync(CancellationToken cancellationToken)
		{
			if (!await DesktopProjectConfiguration.IsReadyToOpenAsync())
			{
				CitaviMessageBox2.Show(DialogOwner, DesktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
				return;
			}

			if (Program.Engine.Projects.IsLoaded(DesktopProjectConfiguration))
			{
				Project = Program.Engine.Projects[DesktopProjectConfiguration];
				ProjectShell = Shell.ProjectShell.GetShell(Project);
				if (ProjectShell == null)
				{
					ProjectShell = Shell.ProjectShell.CreateShell(Project);
					CommunicatePermissions();
				}
				else
				{
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				return;
			}

			try
			{
				ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner,
					async (progress, token) =>
					{
						await LoadAsync(progress, token);
						return Project;
					}, cancellationToken);

				// A null Project means LoadAsync closed it for lack of permission; the user is told why.
				if (Project == null || ProjectShell == null)
				{
					CommunicatePermissions();
					return;
				}
				CommunicatePermissions();
			}
			catch (OperationCanceledException)
			{
				// The user cancelled the loading.
				ProjectShell?.Dispose();
				ProjectShell = null;
				Project = null;
			}
			catch (Exception exception)
			{
				ProjectShell?.Dispose();
				ProjectShell = null;
				Project = null;
				Telemetry.TrackException(exception);
				MessageBox.Show(DialogOwner, exception.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
