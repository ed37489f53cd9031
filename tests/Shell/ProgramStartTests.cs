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
	[Collection("Program")]
	public class ProgramStartTests
	{
		static readonly string[] FirstWindows = { "StartForm", "CitaviAccountLoginDialog", "WelcomeWizardDialog", "UserDataFolderPathDialog", "LicenseDialog", "LicenseDialogEx" };

		[Fact]
		public void Main_BootsAndShowsTheFirstWindow()
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { OwnSynchronizationControl(); Program.Main(); }
				catch (Exception exception) { error = exception; }
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();

			var firstWindow = WaitForWindow(form => FirstWindows.Contains(form.GetType().Name), () => error);
			Assert.Null(error);
			Assert.NotNull(firstWindow);

			Assert.DoesNotContain(Application.OpenForms.Cast<Form>().ToList(), form => form is ExceptionDialog);

			// The user closes each window the program shows next (the start form last); then Main returns.
			var closingDeadline = DateTime.UtcNow.AddSeconds(60);
			while (!thread.Join(1000) && DateTime.UtcNow < closingDeadline)
				foreach (var window in Application.OpenForms.Cast<Form>().ToList().Where(form => form.Visible && !(form is ExceptionDialog)))
					window.BeginInvoke(new Action(window.Close));
			// The program's UI thread has ended; the next test in this process raises its events on its own thread.
			ZenlaNia.Environment.WindowsFormsSynchronizationContext = null;
			Assert.Null(error);
			Assert.False(thread.IsAlive);
		}

		/// <summary>
		/// Mono's WindowsFormsSynchronizationContext posts every continuation through one control, made by the first
		/// thread that used the type, so after an earlier test's UI thread the program's awaits would wait on a queue
		/// no thread reads. Each run of the program gets that control made on its own UI thread, as a program alone in
		/// its process has.
		/// </summary>
		internal static void OwnSynchronizationControl()
		{
			var field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			if (field == null) return;
			var control = new Control();
			control.CreateControl();
			field.SetValue(null, control);
		}

		static Form WaitForWindow(Func<Form, bool> match, Func<Exception> error)
		{
			var deadline = DateTime.UtcNow.AddSeconds(90);
			while (error() == null && DateTime.UtcNow < deadline)
			{
				var window = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(form => match(form) && form.Visible);
				if (window != null) return window;
				Thread.Sleep(250);
			}
			return null;
		}
	}
}
