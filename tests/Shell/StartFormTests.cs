using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>The start form through Program.Main, used as a user does.</summary>
	[Collection("Program")]
	public class StartFormTests
	{
		[Fact]
		public void ToolsMenu_OpensTheOptionsDialog()
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { ProgramStartTests.OwnSynchronizationControl(); Program.Main(); }
				catch (Exception exception) { error = exception; }
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();

			// The user closes the login dialog, the welcome wizard or the import of the test host's arguments; then the start form is there.
			var startForm = (StartForm)WaitFor(() =>
			{
				foreach (var window in OpenForms().Where(form => form is CitaviAccountLoginDialog || form is WelcomeWizardDialog || form is DirectImportDialog))
					window.BeginInvoke(new Action(window.Close));
				return OpenForms().OfType<StartForm>().FirstOrDefault(form => (bool)Private(form, "Initialized"));
			}, () => error);
			Assert.NotNull(startForm);

			// A click on the Tools button (it must lie inside the window) opens the Tools menu.
			var toolsLabel = startForm.Controls.Find("toolsLabel", true).Single();
			var toolbarsManager = (UltraToolbarsManager)Private(startForm, "toolbarsManager");
			startForm.Invoke(new Action(() =>
			{
				var center = new Point(toolsLabel.Width / 2, toolsLabel.Height / 2);
				Assert.True(startForm.ClientRectangle.Contains(startForm.PointToClient(toolsLabel.PointToScreen(center))));
				var lParam = (IntPtr)((center.Y << 16) | center.X);
				SendMessage(toolsLabel, 0x0201, (IntPtr)1, lParam); // WM_LBUTTONDOWN
				SendMessage(toolsLabel, 0x0202, IntPtr.Zero, lParam); // WM_LBUTTONUP
			}));
			var toolsMenu = (PopupMenuTool)toolbarsManager.Tools["Tools"];
			Assert.NotNull(WaitFor(() => toolsMenu.IsOpen ? startForm : null, () => error));

			// Its "Options" item opens the options dialog.
			var optionsItem = (ToolStripItem)Private(toolsMenu.Tools["ToolsShowOptions"], "ShownItem");
			Assert.True(optionsItem.Visible);
			startForm.BeginInvoke(new Action(optionsItem.PerformClick));
			var optionsDialog = WaitFor(() => OpenForms().FirstOrDefault(form => form is OptionsDialog), () => error);
			Assert.NotNull(optionsDialog);
			Assert.DoesNotContain(OpenForms(), form => form is ExceptionDialog);

			var deadline = DateTime.UtcNow.AddSeconds(60);
			while (!thread.Join(1000) && DateTime.UtcNow < deadline)
				foreach (var window in OpenForms().Where(form => !(form is ExceptionDialog)))
					window.BeginInvoke(new Action(window.Close));
			// The program's UI thread has ended; the next test in this process raises its events on its own thread.
			ZenlaNia.Environment.WindowsFormsSynchronizationContext = null;
			Assert.Null(error);
			Assert.False(thread.IsAlive);
		}

		static Form[] OpenForms() => Application.OpenForms.Cast<Form>().Where(form => form.Visible).ToArray();

		static object Private(object owner, string name)
		{
			var type = owner.GetType();
			while (type.GetMember(name, BindingFlags.Instance | BindingFlags.NonPublic).Length == 0) type = type.BaseType;
			var member = type.GetMember(name, BindingFlags.Instance | BindingFlags.NonPublic)[0];
			return member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
		}

		static void SendMessage(Control control, int msg, IntPtr wParam, IntPtr lParam)
		{
			var args = new object[] { Message.Create(control.Handle, msg, wParam, lParam) };
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}

		static Form WaitFor(Func<Form> find, Func<Exception> error)
		{
			var deadline = DateTime.UtcNow.AddSeconds(90);
			while (error() == null && DateTime.UtcNow < deadline)
			{
				var form = find();
				if (form != null) return form;
				Thread.Sleep(250);
			}
			return null;
		}
	}
}
