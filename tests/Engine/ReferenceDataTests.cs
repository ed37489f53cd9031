using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZenlaNia.Citavi;

namespace ZenlaNia.Tests.Engine
{
	public class ReferenceDataTests
	{
		// A local project as the program makes one without a licence (refused, file written), opened on its demo path.
		static async Task<Project> CreateAndOpenAsync()
		{
			var folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var path = Path.Combine(folder, "Literature.ctv6");
			await Assert.ThrowsAsync<ArgumentException>(() => engine.Projects.AddAsync(new ProjectCreationOptions { ProjectType = ProjectType.DesktopSQLite, ConnectionString = path }));
			return await OpenAsync(engine, path);
		}

		static async Task<Project> OpenAsync(CitaviEngine engine, string path)
		{
			var configuration = await DesktopProjectConfiguration.OpenDemoProjectAsync(engine, ProjectType.DesktopSQLite, path, CancellationToken.None);
			return await engine.Projects.OpenAsync(configuration, null, CancellationToken.None);
		}

		static async Task<Project> SaveAndReopenAsync(Project project)
		{
			await project.SaveAsync();
			var path = project.DesktopProjectConfiguration.SQLiteProjectInfo.FilePath;
			project.Close();
			return await OpenAsync(project.Engine, path);
		}

		[Fact]
		public async Task ReferenceKeepsItsDataAfterReopening()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			reference.Authors.Add(project.Persons.Add("Miller", "Ann"));
			reference.Authors.Add(project.Persons.Add("Brown", "Bob"));
			reference.Periodical = project.Periodicals.Add("Ocean Letters");
			reference.Publishers.Add(project.Publishers.Add("Tide Press"));
			reference.Keywords.Add(project.Keywords.Add("waves"));
			var category = project.Categories.Add("Sea");
			reference.Categories.Add(category.Categories.Add("Coast"));
			reference.Groups.Add(project.Groups.Add("To read"));
			reference.PageCount = (PageCount)"312";
			reference.PageRange = ((PageRange)"12-15").Update(NumeralSystem.LowerRoman);
			reference.Locations.Add(LocationType.ElectronicAddress, "https://example.org/deep-water");
			var id = reference.Id;

			project = await SaveAndReopenAsync(project);
			reference = project.References.Single(r => r.Id == id);
			Assert.Equal(new[] { "Miller", "Brown" }, reference.Authors.Select(p => p.LastName));
			Assert.Equal("Ocean Letters", reference.Periodical.Name);
			Assert.Equal("Tide Press", reference.Publishers.Single().Name);
			Assert.Equal("waves", reference.Keywords.Single().Name);
			Assert.Equal("Coast", reference.Categories.Single().Name);
			Assert.Equal("To read", reference.Groups.Single().Name);
			Assert.Equal("312", reference.PageCount.ToString());
			Assert.Equal(NumeralSystem.LowerRoman, reference.PageRange.NumeralSystem);
			Assert.Equal("https://example.org/deep-water", reference.Locations.Single().Address.UriString);
		}
	}
}
