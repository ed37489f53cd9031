using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>
	/// The start form's "Open sample project": OpenProjectHelper.OpenSampleProjectAsync opens the shipped sample
	/// project (laid beside the program's bin folder, and so beside the tests' bin folder too) on the demo path.
	/// The main window cannot run under Mono, so the user cancels the loading before it; the project is then
	/// loaded through the engine as OpenProjectHelper.LoadAsync does, and its references are read back.
	/// </summary>
	[Collection("Program")]
	public class SampleProjectTests
	{
		[Fact]
		public async Task SampleProjectOpensOnTheDemoPathByItsNameOnly()
		{
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(Path.GetTempPath(), "sample-" + Guid.NewGuid().ToString("N")), null), CancellationToken.None);
			var sampleFolder = Path.Combine(Path.GetDirectoryName(engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation)), "Sample");
			var samplePath = Path.Combine(sampleFolder, "Sample project.ctv6");
			// A project copied into Sample/ under another name (sorting first) is not what the sample path opens.
			var otherPath = Path.Combine(sampleFolder, "Another project.ctv6");
			File.Copy(samplePath, otherPath, true);
			var testContext = SynchronizationContext.Current;
			var engineProperty = typeof(Program).GetProperty(nameof(Program.Engine));
			var programEngine = engineProperty.GetValue(null);
			engineProperty.SetValue(null, engine);
			try
			{
				using (var cancelled = new CancellationTokenSource())
				using (var owner = new Form())
				{
					cancelled.Cancel();
					var helper = new OpenProjectHelper(owner);
					// The start form calls the helper on the program's UI thread, whose message loop runs the helper's awaits:
					// this thread takes that part (the form made here made it a WinForms thread), then awaits as a test again.
					ProgramStartTests.OwnSynchronizationControl();
					var opening = (Task)typeof(OpenProjectHelper).GetMethod("OpenSampleProjectAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(helper, new object[] { cancelled.Token });
					for (var deadline = DateTime.UtcNow.AddSeconds(90); !opening.IsCompleted && DateTime.UtcNow < deadline; Thread.Sleep(10)) Application.DoEvents();
					SynchronizationContext.SetSynchronizationContext(testContext);
					await opening;

					Assert.Equal(Path.GetFullPath(samplePath), Path.GetFullPath(helper.DesktopProjectConfiguration.SQLiteProjectInfo.FilePath));
					Assert.Equal(ProjectPermissionResolved.ReadWrite, helper.DesktopProjectConfiguration.Permissions.PermissionResolved);
					Assert.Null(helper.Project);

					var project = await engine.Projects.OpenAsync(helper.DesktopProjectConfiguration, null, CancellationToken.None);
					var article = project.References.Single(reference => reference.Title == "Reference management in practice");
					Assert.Equal(new[] { "Miller", "Novak" }, article.Authors.Select(person => person.LastName));
					Assert.Equal("Journal of Information Science", article.Periodical.Name);
					Assert.Equal("Method", article.Categories.Single().Name);
					Assert.Equal("Reading list", article.Groups.Single().Name);
					Assert.Equal("Tools shape how researchers read", article.Quotations.Single().CoreStatement);
					Assert.Equal("Read the discussion", article.Tasks.Single().Name);
					Assert.Null(article.Tasks.Single().DueDate);
					var book = project.References.Single(reference => reference.Title == "Writing a thesis");
					Assert.Equal("Campus Press", book.Publishers.Single().Name);
					Assert.Equal(new[] { "Citation" }, book.Keywords.Select(keyword => keyword.Name));
					project.Close();
				}
			}
			finally
			{
				engineProperty.SetValue(null, programEngine);
				File.Delete(otherPath);
			}
		}

		/// <summary>
		/// ProjectShell.SaveAsync pauses the auto-save of a project while a manual save runs and resumes it after. An
		/// edit whose quiet gap ends during the pause is saved after the resume, not during the pause. The manager
		/// gets no shell here, so its save reports an error after the Saving state; nothing is written.
		/// </summary>
		[Fact]
		public async Task AutoSaveOfAnEditWaitsForTheResume()
		{
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(Path.GetTempPath(), "autosave-" + Guid.NewGuid().ToString("N")), null), CancellationToken.None);
			var sampleFolder = Path.Combine(Path.GetDirectoryName(engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation)), "Sample");
			var path = Path.Combine(sampleFolder, "Auto-saved project.ctv6");
			File.Copy(Path.Combine(sampleFolder, "Sample project.ctv6"), path, true);
			try
			{
				var project = await engine.Projects.OpenAsync(await DesktopProjectConfiguration.OpenDemoProjectAsync(engine, ProjectType.DesktopSQLite, path, CancellationToken.None), null, CancellationToken.None);
				var managerType = typeof(Program).Assembly.GetType("ZenlaNia.Citavi.Shell.AutoSaveManager", true);
				var manager = (IDisposable)Activator.CreateInstance(managerType, new object[] { project, null, 50 });
				var states = new ConcurrentQueue<string>();
				var stateChanged = managerType.GetEvent("StateChanged");
				EventHandler<EventArgs> record = (sender, e) => states.Enqueue(e.GetType().GetProperty("State").GetValue(e).ToString());
				stateChanged.AddMethod.Invoke(manager, new object[] { Delegate.CreateDelegate(stateChanged.EventHandlerType, record.Target, record.Method) });
				managerType.GetMethod("Start").Invoke(manager, null);

				// A reference is edited; before its quiet gap ends the user saves by hand, which pauses auto-saving.
				typeof(Project).GetMethod("RaiseEntityPropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object) }, null).Invoke(project, new object[] { project.References.First() });
				managerType.GetMethod("Pause").Invoke(manager, null);
				await Task.Delay(500);
				Assert.DoesNotContain("Saving", states);

				managerType.GetMethod("Resume").Invoke(manager, null);
				for (var deadline = DateTime.UtcNow.AddSeconds(10); !states.Contains("Saving") && DateTime.UtcNow < deadline;) await Task.Delay(20);
				Assert.Contains("Saving", states);
				manager.Dispose();
				project.Close();
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
