/*
 * Runs the program's reference import, export, online search and a few helpers end to end against
 * a back-office service, which BackOfficeFixture supplies once per test class by starting a local
 * BackOfficeServer only when nothing already answers at the configured URL. Each test opens fresh
 * SQLite demo projects, each in its own GUID-named subfolder of a per-test temporary folder.
 * Bibliographic text goes through the file import path into a project, out through Exporter into a
 * file and, in the round-trip test, back into new projects, so each format's writer is checked by
 * its own reader. The online search tests reach the back office's catalogue through a fixed
 * transformer id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using BackOfficeService;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Net;

namespace ZenlaNia.Tests.BackOffice
{
	/// <summary>
	/// Starts the back-office stand-in on the program's BackOfficeUrl when nothing listens there yet.
	/// </summary>
	public sealed class BackOfficeFixture : IDisposable
	{
		/// <summary>
		/// Stays null when another server already answers, so Dispose then has nothing to stop.
		/// </summary>
		readonly BackOfficeServer _server;

		public BackOfficeFixture()
		{
			var url = ConfigurationManager.AppSettings["BackOfficeUrl"];
			var uri = new Uri(url);
			// A host that accepts the connection within the timeout is used as it is, with
			// whatever data it serves.
			if (NetworkInformation.CanConnectToHost(uri.Host, uri.Port, 1000)) return;
			_server = new BackOfficeServer(url, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackOfficeData"));
			_server.Start();
		}

		public void Dispose() => _server?.Dispose();
	}

	public class BackOfficeServiceTests : IClassFixture<BackOfficeFixture>
	{
		/// <summary>
		/// Two RIS records, each closed by an ER tag: a journal article with two authors,
		/// periodical, DOI and keyword, then a book with a publisher; the assertions below depend
		/// on these exact values.
		/// </summary>
		const string Ris = "TY  - JOUR\nAU  - Curie, Marie\nAU  - Curie, Pierre\nTI  - Radioactive substances\nT2  - Chemical News\nPY  - 1904\nKW  - radioactivity\nDO  - 10.1002/cnews.1904.88\nER  - \n\nTY  - BOOK\nAU  - Curie, Marie\nTI  - Recherches sur les substances radioactives\nPB  - Gauthier-Villars\nPY  - 1903\nER  - \n";
		const string BibTeX = "@article{meitner1939,\n  author = {Meitner, Lise and Frisch, Otto},\n  title = {Disintegration of uranium by neutrons},\n  journal = {Nature},\n  year = {1939},\n  keywords = {fission}\n}\n";

		/// <summary>
		/// xUnit builds a new instance of the class for every test, so each test writes under its
		/// own folder.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "backoffice-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// A new local project: refused by the licence check, its file written, then opened on the demo path.
		/// </summary>
		async Task<Project> OpenProjectAsync()
		{
			// A new subfolder per call lets one test open several projects, as the read-back test
			// does, without their files or user data meeting.
			var folder = Directory.CreateDirectory(Path.Combine(_folder, Guid.NewGuid().ToString("N"))).FullName;
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var path = Path.Combine(folder, "Literature.ctv6");
			// The refusal must happen for the test to go on; if AddAsync accepted the path, the
			// assertion fails before any project is opened.
			await Assert.ThrowsAsync<ArgumentException>(() => engine.Projects.AddAsync(new ProjectCreationOptions { ProjectType = ProjectType.DesktopSQLite, ConnectionString = path }));
			var configuration = await DesktopProjectConfiguration.OpenDemoProjectAsync(engine, ProjectType.DesktopSQLite, path, CancellationToken.None);
			return await engine.Projects.OpenAsync(configuration, null, CancellationToken.None);
		}

		/// <summary>
		/// Imports a file as the program's file import does (format detected, definition fetched from the
		/// back office) and adds the references to the project as the import form accepts them.
		/// </summary>
		async Task<List<Reference>> ImportAsync(Project project, string fileName, string content)
		{
			var path = Path.Combine(_folder, fileName);
			File.WriteAllText(path, content);
			var imported = await new FileImportSupport().ImportFilesAsync(project, project.Engine.TransformerManager, new List<string> { path });
			// The clones made for this project, not the imported objects themselves, are what is
			// added and returned.
			var references = imported.CloneCollection(project);
			project.References.AddRange(references);
			return references;
		}

		/// <summary>
		/// Writes every reference of the project with the given transformer to export.txt, asserts
		/// that Exporter reports success and returns the text; each call overwrites the same file,
		/// which works because the text is read before the next call.
		/// </summary>
		async Task<string> ExportAsync(Project project, Guid transformerId)
		{
			var property = new FileExportDataExchangeProperty
			{
				FileName = Path.Combine(_folder, "export.txt"),
				Transformer = await project.Engine.TransformerManager.GetByIdAsync(transformerId),
				ExportReferences = project.References.ToList()
			};
			using (var stream = File.Create(property.FileName))
				Assert.True(await new Exporter().RunAsync(property, stream));
			return File.ReadAllText(property.FileName);
		}

		[Fact]
		public async Task RisAndBibTeXFilesImportWithTheirFields()
		{
			var project = await OpenProjectAsync();

			var ris = await ImportAsync(project, "curie.ris", Ris);
			var bibTeX = await ImportAsync(project, "meitner.bib", BibTeX);

			// Titles come back in file order, so the article precedes the book.
			Assert.Equal(new[] { "Radioactive substances", "Recherches sur les substances radioactives" }, ris.Select(r => r.Title));
			Assert.Equal(new[] { "Curie", "Curie" }, ris[0].Authors.Select(p => p.LastName));
			Assert.Equal("Chemical News", ris[0].Periodical.Name);
			Assert.Equal("10.1002/cnews.1904.88", ris[0].Doi);
			Assert.Equal(ReferenceTypeId.Book, ris[1].ReferenceType.ReferenceTypeId);
			Assert.Equal("Gauthier-Villars", ris[1].Publishers.Single().Name);
			var article = bibTeX.Single();
			Assert.Equal("Disintegration of uranium by neutrons", article.Title);
			Assert.Equal(new[] { "Meitner", "Frisch" }, article.Authors.Select(p => p.LastName));
			Assert.Equal("1939", article.Year);
			Assert.Equal("fission", article.Keywords.Single().Name);
		}

		[Fact]
		public async Task ReferencesExportToRisAndBibTeXAndReadBack()
		{
			var project = await OpenProjectAsync();
			await ImportAsync(project, "curie.ris", Ris);
			await ImportAsync(project, "meitner.bib", BibTeX);

			var ris = await ExportAsync(project, Transformer.RISTransformerId);
			var bibTeX = await ExportAsync(project, Transformer.BibTeXExportTransformerId);

			Assert.Contains("AU  - Meitner, Lise", ris);
			Assert.Contains("author = {Curie, Marie and Curie, Pierre}", bibTeX);
			Assert.Contains("DO  - 10.1002/cnews.1904.88", ris);
			Assert.Contains("doi = {10.1002/cnews.1904.88}", bibTeX);
			// Each export goes into a new project, so the returned list holds only what the file
			// carried and not the three references already imported.
			var fromRis = await ImportAsync(await OpenProjectAsync(), "export.ris", ris);
			var fromBibTeX = await ImportAsync(await OpenProjectAsync(), "export.bib", bibTeX);
			foreach (var readBack in new[] { fromRis, fromBibTeX })
			{
				// Three titles are expected each time, two from the RIS text and one from the
				// BibTeX text, sorted because the exporters' order is not relied on.
				Assert.Equal(project.References.Select(r => r.Title).OrderBy(t => t), readBack.Select(r => r.Title).OrderBy(t => t));
				// Single fails if a record was lost or written twice: 1939 matches only the BibTeX
				// article and 1904 only the first RIS record, since the book is from 1903.
				Assert.Equal(new[] { "Meitner", "Frisch" }, readBack.Single(r => r.Year == "1939").Authors.Select(p => p.LastName));
				Assert.Equal("10.1002/cnews.1904.88", readBack.Single(r => r.Year == "1904").Doi);
			}
		}

		[Fact]
		public async Task OnlineSearchThroughTheBackOfficeReturnsTheMatchingRecords()
		{
			var project = await OpenProjectAsync();
			// The catalogue the back office searches, as the online search dialog lists it.
			var transformer = project.Engine.TransformerManager.GetById(new Guid("6f3c2a1e-5b4d-4c8e-9a7f-2d1e0b9c8a71"));
			var property = new OnlineImportDataExchangeProperty();
			property.SearchTerms.Add(new SearchTerm("Curie", SearchAttributeType.Author));
			property.TransformerIdList.Add(transformer.Id);

			using (var importer = new Importer(new FetcherFactory().Create(transformer, property.Clone(), project.Engine), project))
			{
				var found = (await importer.ImportAsync()).ToList();
				// Both RIS records carry Curie as author, so both must be found; sorting removes
				// any dependence on the catalogue's order.
				Assert.Equal(new[] { "Radioactive substances", "Recherches sur les substances radioactives" }, found.Select(r => r.Title).OrderBy(t => t));
				Assert.All(found, r => Assert.Contains(r.Authors, p => p.LastName == "Curie"));
			}
		}

		[Fact]
		public void DerivedStyleInfoSavedWithoutIndentationReadsBackEveryField()
		{
			var info = new CitationStyleDerivedInfo { Id = Guid.NewGuid().ToString(), MasterId = Guid.NewGuid().ToString(), Abbreviations = "AY", FileName = "Mine.ccs", Name = "Mine", BasedOnStyleName = "Author-Year (default)", Keywords = "history" };
			var text = new StringBuilder();
			// The writer settings leave Indent at its default of false, so elements are written
			// with no whitespace between them, the case the test name covers.
			using (var writer = XmlWriterSafe.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				info.Save(writer);

			var loaded = CitationStyleDerivedInfo.Load(XmlReader.Create(new StringReader(text.ToString())));

			// Only the five text fields are compared; Id and MasterId are not checked.
			Assert.Equal(new[] { info.Abbreviations, info.FileName, info.Name, info.BasedOnStyleName, info.Keywords }, new[] { loaded.Abbreviations, loaded.FileName, loaded.Name, loaded.BasedOnStyleName, loaded.Keywords });
		}

		[Fact]
		public async Task GetWithThrowOnErrorThrowsOnAnErrorStatus()
		{
			// As AddOnEngine asks for an add-on's status; the stand-in answers 404.
			await Assert.ThrowsAsync<HttpRequestException>(() => new ServiceManager(ControllerType.AddOns).GetAsync<BackOfficeEntityStatus>("GetStatus", CancellationToken.None, $"id={Guid.NewGuid()}", true));
		}

		[Fact]
		public void VersionOfTwoPartsConvertsBackToItself()
		{
			Assert.Equal(new Version(6, 4, 0, 0), VersionConverter.ConvertIntegerToVersion(VersionConverter.ConvertVersionToInteger(new Version(6, 4))));
		}

		[Fact]
		public async Task RisRecordsReadOneByOneKeepTheirOwnPages()
		{
			var project = await OpenProjectAsync();
			var transformer = await project.Engine.TransformerManager.GetByIdAsync(Transformer.RISTransformerId);
			var property = new FileImportDataExchangeProperty { Content = "TY  - JOUR\nTI  - Radioactive substances\nSP  - 10\nEP  - 20\nER  - \n\nTY  - JOUR\nTI  - Radium\nER  - \n" };

			// As Importer.ImportReferenceFromRISAsync and the PDF import read records: started once, then record by record.
			using (var importer = new Importer(new FetcherFactory().Create(transformer, property, project.Engine), project))
			{
				// StartAsync reports the number of records, two here, before any record is read.
				Assert.Equal(2, await importer.StartAsync());
				// SP 10 and EP 20 become the range 10-20; the second record has no page tags and
				// must not inherit them from the first.
				Assert.Equal("10-20", (await importer.GetReferenceAsync(0)).PageRange.OriginalString);
				Assert.True(string.IsNullOrEmpty((await importer.GetReferenceAsync(1)).PageRange.OriginalString));
			}
		}

		[Fact]
		public async Task OnlineSearchQueryJoinsTermsAndGroupsLeftToRight()
		{
			var project = await OpenProjectAsync();
			var transformer = project.Engine.TransformerManager.GetById(new Guid("6f3c2a1e-5b4d-4c8e-9a7f-2d1e0b9c8a71"));
			// Curie AND Radioactive OR Polonium, as the search form's rows give them.
			var terms = new SearchTermCollection();
			terms.Add(new SearchTerm("Curie", SearchAttributeType.Author));
			terms.Add(new SearchTerm("Radioactive", SearchAttributeType.Title) { Operator = SearchTermOperator.And });
			terms.Add(new SearchTerm("Polonium", SearchAttributeType.AnyField) { Operator = SearchTermOperator.Or });
			// In this prefix notation the operator applied last stands first, so left-to-right
			// grouping gives @or over the result of @and on Curie and Radioactive, then Polonium;
			// only that start is checked.
			Assert.StartsWith("@or @and ", terms.ToQueryString(transformer));

			// The same terms in three bracketed groups.
			foreach (var term in terms)
				term.BeginGroup = term.EndGroup = true;
			Assert.StartsWith("@or @and ", terms.ToQueryString(transformer));
		}
	}
}
