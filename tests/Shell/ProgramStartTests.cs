using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>
	/// The desktop program's start through Program.Main: splash, boot, and the first window the program's own
	/// code sends the user to on a machine without licence or account.
	/// </summary>
	public class ProgramStartTests
	{
		static readonly string[] FirstWindows = { "StartForm", "CitaviAccountLoginDialog", "WelcomeWizardDialog", "UserDataFolderPathDialog", "LicenseDialog", "LicenseDialogEx" };

		[Fact]
		public void Main_BootsAndShowsTheFirstWindow()
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { Program.Main(); }
				catch (Exception exception) { error = exception; }
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();

			Form firstWindow = null;
			var deadline = DateTime.UtcNow.AddSeconds(90);
			while (firstWindow == null && error == null && DateTime.UtcNow < deadline)
			{
				Thread.Sleep(250);
				firstWindow = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(form => FirstWindows.Contains(form.GetType().Name) && form.Visible);
			}

			Assert.Null(error);
			Assert.NotNull(firstWindow);

			firstWindow.Invoke(new Action(Application.Exit));
			Assert.True(thread.Join(TimeSpan.FromSeconds(30)));
		}
	}
}
