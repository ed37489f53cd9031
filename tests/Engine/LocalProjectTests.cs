using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZenlaNia.Citavi;

namespace ZenlaNia.Tests.Engine
{
	public class LocalProjectTests
	{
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
	}
}
