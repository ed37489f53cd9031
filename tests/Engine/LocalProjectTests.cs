using System;
using System.Collections;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Tests.Engine
{
	public class LocalProjectTests
	{
		[Fact]
		public async Task RecycleBinTakesSmallBatchesWhenCapacityIsIgnored()
		{
			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var first = project.References.Add(ReferenceType.Book, "Deep Water");
			var second = project.References.Add(ReferenceType.Book, "Shallow Water");
			await project.SaveAsync();
			typeof(RecycleBinManager).GetProperty("IgnoreCapacity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(project.RecycleBinManager, true);

			Assert.True(project.RecycleBinManager.AddEntitiesToRecycleBin(new[] { first }));
			Assert.True(await project.RecycleBinManager.AddEntitiesToRecycleBinAsync(new[] { second }));
			Assert.NotNull(project.RecycleBinManager.GetUncommitedItemById(first.Id));
			Assert.NotNull(project.RecycleBinManager.GetUncommitedItemById(second.Id));
		}

		[Fact]
		public async Task DeletedReferenceTakesThePendingChangesOfItsLocationsAlong()
		{
			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			var location = reference.Locations.Add(LocationType.ElectronicAddress, "https://example.org/deep-water");
			await project.SaveAsync();
			location.Notes = "tide tables";

			// As another user's delete of the reference reaches this project in a sync; the location's annotations were never read.
			var persistenceManager = typeof(Project).GetProperty("PersistenceManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(project);
			var isMultiUserSync = persistenceManager.GetType().GetProperty("IsMultiUserSync", BindingFlags.NonPublic | BindingFlags.Instance);
			var manager = Activator.CreateInstance(typeof(CitaviEngine).Assembly.GetType("ZenlaNia.Citavi.Persistence.DesktopDbMultiUserManager"), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { project }, null);
			isMultiUserSync.SetValue(persistenceManager, true);
			manager.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Single(m => m.Name == "Delete" && m.IsGenericMethod).MakeGenericMethod(typeof(Reference)).Invoke(manager, new object[] { new[] { reference }, false });
			isMultiUserSync.SetValue(persistenceManager, false);

			foreach (var map in new[] { "ChangeMap", "LiveMap" })
				Assert.False(((IDictionary)persistenceManager.GetType().GetProperty(map).GetValue(persistenceManager)).Contains(location), map);
		}

		[Fact]
		public async Task LocalProjectIsCreatedButNotOpenedWithoutLicence()
		{
			var folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var path = Path.Combine(folder, "Literature.ctv6");

			// No licence, account or offline date on this machine: the licence check refuses the project.
			await Assert.ThrowsAsync<ArgumentException>(() => engine.Projects.AddAsync(new ProjectCreationOptions { ProjectType = ProjectType.DesktopSQLite, ConnectionString = path }));
			Assert.Empty(engine.Projects);

			// The project file itself was written and reads fine; only the permission is missing.
			var configuration = await DesktopProjectConfiguration.OpenAsync(engine, ProjectType.DesktopSQLite, path);
			Assert.True(configuration.SQLiteProjectInfo.Success);
			Assert.Equal(ProjectPermissionResolved.None, configuration.Permissions.PermissionResolved);
			Assert.False(await configuration.IsReadyToOpenAsync());
		}

		[Fact]
		public async Task Conversion533SR1To533SR2KeepsTemplateReferenceWhoseNewIdExists()
		{
			// A 5.3.3 SR1 project holding a template reference under its old text ID and the same reference under the parsed GUID.
			var path = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".ctv5");
			var id = Guid.NewGuid();
			using (var connection = new SQLiteConnection("Data Source=" + path))
			{
				connection.Open();
				using var command = connection.CreateCommand();
				command.CommandText = "CREATE TABLE TaskItem (Name TEXT); CREATE TABLE Reference (ID GUID PRIMARY KEY, CreatedBy TEXT); CREATE TABLE DBVersion (Version TEXT, ServiceRelease INT); INSERT INTO DBVersion VALUES ('5.3.3', 1); INSERT INTO Reference VALUES (@OldID, 'Citavi'), (@NewID, 'Ann')";
				command.Parameters.AddWithValue("@OldID", id.ToString("D"));
				command.Parameters.AddWithValue("@NewID", id);
				command.ExecuteNonQuery();
			}

			var converter = typeof(CitaviEngine).Assembly.GetType("ZenlaNia.Citavi.Persistence.ProjectConverter");
			await (Task)converter.GetMethod("Convert_533SR1_To_533SR2", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path });

			using (var connection = new SQLiteConnection("Data Source=" + path))
			{
				connection.Open();
				using var command = connection.CreateCommand();
				command.CommandText = "SELECT (SELECT ServiceRelease FROM DBVersion) || '/' || (SELECT COUNT(*) FROM Reference)";
				Assert.Equal("2/2", command.ExecuteScalar());
			}
		}

		[Fact]
		public void SettingsVersionWithoutBuildAndRevisionReadsBack()
		{
			// Json.NET writes a Version as an object; Build and Revision of a two-part version are -1.
			var json = JsonConvert.SerializeObject(new Version(6, 3), CitaviSettingsPropertyValue.JsonSettings);
			Assert.Equal(new Version(6, 3), JsonConvert.DeserializeObject<Version>(json, CitaviSettingsPropertyValue.JsonSettings));
		}

		[Fact]
		public async Task FailedZipKeepsTheSourceFolder()
		{
			var folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			var source = Path.Combine(folder, "source");
			Directory.CreateDirectory(source);
			File.WriteAllText(Path.Combine(source, "notes.txt"), "text");

			// The target folder does not exist, so no archive can be written.
			var task = new ZipDirectoryBackgroundTask(source, Path.Combine(folder, "missing", "archive.zip"), true, true);
			task.Start();
			await Record.ExceptionAsync(() => task.AwaitBackgroundTask());

			Assert.Contains(task.Status, new[] { BackgroundTaskStatus.Faulted, BackgroundTaskStatus.FaultedAndHold });

			Assert.True(File.Exists(Path.Combine(source, "notes.txt")));
		}

		[Fact]
		public async Task UtcConversionUsesTheOffsetOfEachDate()
		{
			// Adelaide is 9:30 ahead in its winter (July) and 10:30 in its summer (January).
			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var winter = project.References.Add(ReferenceType.Book, "Winter");
			var summer = project.References.Add(ReferenceType.Book, "Summer");
			await project.SaveAsync();
			typeof(ProjectSettings).GetProperty("IsUtc").SetValue(project.ProjectSettings, false);
			var path = project.DesktopProjectConfiguration.ConnectionString;
			using (var connection = new SQLiteConnection("Data Source=" + path))
			{
				connection.Open();
				using var command = connection.CreateCommand();
				command.CommandText = "UPDATE Reference SET CreatedOn = CASE ID WHEN @Winter THEN '2020-07-01 12:00:00' ELSE '2020-01-15 12:00:00' END";
				command.Parameters.AddWithValue("@Winter", winter.Id);
				command.ExecuteNonQuery();
			}

			var converter = typeof(CitaviEngine).Assembly.GetType("ZenlaNia.Citavi.Persistence.UtcConverter");
			await (Task)converter.GetMethod("ExecuteAsync", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(Project), typeof(IProgress<PercentageAndTextProgressInfo>), typeof(CancellationToken), typeof(string), typeof(string) }, null).Invoke(null, new object[] { project, null, CancellationToken.None, "Australia/Adelaide", null });

			using (var connection = new SQLiteConnection("Data Source=" + path))
			{
				connection.Open();
				using var command = connection.CreateCommand();
				command.CommandText = "SELECT group_concat(Title || ' ' || datetime(CreatedOn), ', ') FROM (SELECT Title, CreatedOn FROM Reference ORDER BY Title)";
				Assert.Equal("Summer 2020-01-15 01:30:00, Winter 2020-07-01 02:30:00", command.ExecuteScalar());
			}
		}
	}
}
