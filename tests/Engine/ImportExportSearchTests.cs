/*
 * Tests import, export, search and layout saving against the engine, driving it the way the named
 * forms do. Each async test opens a fresh project in its own temp folder through OpenProjectAsync.
 * It then fills that project with AddBook's sample book or with a file written to disk. XML and
 * library imports read into a separate session, and their references are cloned into the test
 * project. Exports run through Exporter into a temp file whose text is then checked. Search tests
 * parse a query against the "full" field and collect over the project's references, requiring
 * exactly the book back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;

namespace ZenlaNia.Tests.Engine
{
	public class ImportExportSearchTests
	{
		// Behind the licence check: the project file is written but refused, then opened on the demo path as OpenProjectHelper.LoadAsync does.
		static async Task<Project> OpenProjectAsync()
		{
			// Each call gets its own folder, named with a GUID in "N" format (32 hex digits, no
			// hyphens), so no two tests share a project file or user settings.
			var folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The engine keeps its user data in a "user" subfolder of that temp folder; the last
			// constructor argument is passed as null.
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var path = Path.Combine(folder, "Literature.ctv6");
			// The add is expected to throw, yet it leaves the .ctv6 file at path behind, and the
			// next step opens that file.
			await Assert.ThrowsAsync<ArgumentException>(() => engine.Projects.AddAsync(new ProjectCreationOptions { ProjectType = ProjectType.DesktopSQLite, ConnectionString = path }));
			// Going through the demo project path yields a configuration that OpenAsync accepts,
			// and the caller gets back the opened project.
			var configuration = await DesktopProjectConfiguration.OpenDemoProjectAsync(engine, ProjectType.DesktopSQLite, path, CancellationToken.None);
			return await engine.Projects.OpenAsync(configuration, null, CancellationToken.None);
		}

		// A book as the reference editor fills it in.
		static Reference AddBook(Project project)
		{
			// Persons, keywords and publishers are first created in the project's own collections
			// and then linked, so each link on the reference points at an entity of this project.
			var reference = project.References.Add(ReferenceType.Book, "Radioactive Substances");
			reference.Authors.Add(project.Persons.Add("Curie", "Marie"));
			reference.Keywords.Add(project.Keywords.Add("physics"));
			reference.Publishers.Add(project.Publishers.Add("Gauthier-Villars"));
			reference.Year = "1904";
			return reference;
		}

		[Fact]
		public async Task EndNoteXmlImportGivesTheReferenceWithItsFields()
		{
			var project = await OpenProjectAsync();
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			// Indented, as EndNote writes it.
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<xml>\n <records>\n  <record>\n   <rec-number>1</rec-number><ref-type name=\"Book\">6</ref-type>"
				+ "<contributors><authors><author>Curie, Marie</author></authors></contributors><titles><title>Radioactive Substances</title></titles>"
				+ "<dates><year>1904</year></dates><publisher>Gauthier-Villars</publisher><keywords><keyword>physics</keyword></keywords></record></records></xml>");
			// The transformer id selects the XML import definition that reads the file written
			// above.
			var property = new FileImportDataExchangeProperty { FileName = file, TransformerId = Transformer.EndNoteXmlTransformerId };

			// As ImportForm: the session imports into its own project, then the accepted references are cloned into the user's.
			var imported = (await new EndNoteImport(property).ImportAsync()).ToList();
			// Cloning makes copies owned by the test project; the AddRange after it is what puts
			// them into that project's reference list.
			var references = imported.CloneCollection(project).ToList();
			project.References.AddRange(references);

			// Assert.Single both checks that the file gave exactly one reference and returns that
			// reference for the field checks below.
			var reference = Assert.Single(references);
			Assert.Equal("Radioactive Substances", reference.Title);
			Assert.Equal("1904", reference.Year);
			Assert.Equal("Curie", Assert.Single(reference.Authors).LastName);
			Assert.Equal("physics", Assert.Single(reference.Keywords).Name);
			Assert.Equal("Gauthier-Villars", Assert.Single(reference.Publishers).Name);
		}

		[Fact]
		public async Task EndNoteExportWritesTheReferencesTexts()
		{
			var project = await OpenProjectAsync();
			// The export list holds only the book from AddBook, and the target file gets a GUID
			// name with the .enl extension.
			var property = new FileExportDataExchangeProperty { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".enl"), Transformer = EndNoteExport.Transformer, ExportReferences = new List<Reference> { AddBook(project) } };

			// As ProjectShellForm's export through ReferenceExportHelper.
			using (var stream = File.Create(property.FileName))
				Assert.True(await new Exporter().RunAsync(property, stream));

			// The whole file is decoded as UTF-8 and searched as plain text, so these checks hold
			// whatever record layout the export uses.
			var text = Encoding.UTF8.GetString(File.ReadAllBytes(property.FileName));
			Assert.Contains("Radioactive Substances", text);
			Assert.Contains("Curie", text);
			Assert.Contains("Gauthier-Villars", text);
			Assert.Contains("physics", text);
			Assert.DoesNotContain("Collection", text);
		}

		/// <summary>
		/// Each criterion pairs a field prefix with a value only the book has: t: with its title,
		/// a: with its author's last name and k: with its keyword.
		/// </summary>
		[Theory]
		[InlineData("t:Radioactive")]
		[InlineData("a:Curie")]
		[InlineData("k:physics")]
		public async Task SearchFindsTheReferenceByTitleAuthorAndKeyword(string criteria)
		{
			var project = await OpenProjectAsync();
			var reference = AddBook(project);
			// A second book with another title must not match, so the search has to filter rather
			// than hand back every reference.
			project.References.Add(ReferenceType.Book, "Other");

			// As the search form's quick search: parsed against the "full" default field, collected over the project's references.
			var query = QueryParser.Parse("full", criteria, false);
			var found = await QueryEngine.CollectAsync(project.References.Cast<ICitaviEntity>(), query, QueryEngine.GetDefaultSettings(project.Engine));

			// Assert.Same needs the very instance AddBook created, not an equal copy.
			Assert.Same(reference, Assert.Single(found));
		}

		[Fact]
		public void LayoutsSavedWithoutIndentationKeepTheirHiddenRowsAndOptions()
		{
			// Written as SaveXml writes them, with no whitespace between the elements, and read back as the output settings do.
			XmlReader Saved(Action<XmlWriterSafe> save)
			{
				// The writer fills an in-memory StringBuilder, and without the XML declaration the
				// text starts straight at the composition element.
				var text = new StringBuilder();
				using (var writer = XmlWriterSafe.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
					save(writer);
				return XmlReader.Create(new StringReader(text.ToString()));
			}
			// Each composition is changed from its fresh state: one row is hidden in each, and
			// knowledge items also stop embedding images.
			var publishers = new PublisherComposition();
			publishers.Rows[PublisherPropertyDescriptor.FullName].Visible = false;
			var knowledgeItems = new KnowledgeItemComposition { EmbedImage = false };
			knowledgeItems.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = false;

			var publishersLoaded = new PublisherComposition();
			// Each composition is saved under its element name and loaded into a new instance, so
			// the assertions see only what passed through the XML.
			publishersLoaded.LoadXml(Saved(writer => publishers.SaveXml(writer, "PublisherComposition")), new Version(6, 0));
			var knowledgeItemsLoaded = new KnowledgeItemComposition();
			knowledgeItemsLoaded.LoadXml(Saved(writer => knowledgeItems.SaveXml(writer, "KnowledgeItemComposition")), new Version(6, 0));

			Assert.False(publishersLoaded.Rows[PublisherPropertyDescriptor.FullName].Visible);
			Assert.False(knowledgeItemsLoaded.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible);
			Assert.False(knowledgeItemsLoaded.EmbedImage);
		}

		[Fact]
		public async Task EndNoteXmlJournalArticleWithANumericCustom2KeepsItAsPubMedIdAndTheNextRecord()
		{
			var project = await OpenProjectAsync();
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			// EndNote keeps a journal article's PubMed ID in custom2; no custom field mapping is chosen.
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<xml>\n <records>\n  <record><rec-number>1</rec-number><ref-type name=\"Journal Article\">17</ref-type>"
				+ "<titles><title>Radioactive Substances</title></titles><custom2>15159438</custom2></record>\n"
				+ "  <record><rec-number>2</rec-number><ref-type name=\"Book\">6</ref-type><titles><title>Radium</title></titles></record></records></xml>");
			var property = new FileImportDataExchangeProperty { FileName = file, TransformerId = Transformer.EndNoteXmlTransformerId };

			// Both records are imported and cloned in one chain, and the title check below proves
			// the second record is not lost after the first record's custom2.
			var references = (await new EndNoteImport(property).ImportAsync()).ToList().CloneCollection(project).ToList();

			// Order matters here: the journal article must come first and the book that follows it
			// in the file second.
			Assert.Equal(new[] { "Radioactive Substances", "Radium" }, references.Select(r => r.Title));
			Assert.Equal("15159438", references[0].PubMedId);
		}

		[Fact]
		public async Task EndNoteExportOfABookWithEditorsAndSeriesEditorsReadsBack()
		{
			var project = await OpenProjectAsync();
			var book = AddBook(project);
			// On top of AddBook's fields the book gets an editor, a series title with its own
			// editor, and a place of publication.
			book.Editors.Add(project.Persons.Add("Curie", "Pierre"));
			book.SeriesTitle = project.SeriesTitles.Add("Thèses de la Faculté");
			book.SeriesTitle.Editors.Add("Langevin", "Paul");
			book.PlaceOfPublication = "Paris";
			var property = new FileExportDataExchangeProperty { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".enl"), Transformer = EndNoteExport.Transformer, ExportReferences = new List<Reference> { book } };
			using (var stream = File.Create(property.FileName))
				Assert.True(await new Exporter().RunAsync(property, stream));

			// As the import wizard reads an EndNote library.
			var reference = Assert.Single((await new EndNoteImport(new FileImportDataExchangeProperty { FileName = property.FileName, TransformerId = EndNoteImport.Id }).ImportAsync()).ToList());

			// The file is read back through the library import id rather than the XML transformer
			// id, and place and publisher must survive the round trip next to the added editors.
			Assert.Equal("Paris", reference.PlaceOfPublication);
			Assert.Equal("Gauthier-Villars", Assert.Single(reference.Publishers).Name);
		}

		[Fact]
		public void LaTeXExportKeepsACommandThatEndsTheText()
		{
			// As TeX export encodes a field that is already written in LaTeX.
			Assert.Equal(@"Price in \pounds", new TeXTranslatorManager().Translate(@"Price in \pounds", TranslationType.LaTeX));
		}

		[Fact]
		public void BibliographyEntrySearchRunAgainRaisesResetOnAnEmptiedList()
		{
			// The text holds a heading line and one entry line, and this first search fills the
			// list before the handler below is attached.
			var document = new BibliographyDocument("References\nCurie, Marie: Radioactive Substances. Paris 1904\n", null);
			document.FindBibliograhyEntries();
			// As the bound grid of the bibliography import step reads the list when told to reset.
			var countsAtReset = new List<int>();
			((System.ComponentModel.IBindingList)document).ListChanged += (sender, e) => { if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset) countsAtReset.Add(document.Count); };

			// The second run must empty the list and raise Reset while the list is empty, then add
			// the entry again.
			document.FindBibliograhyEntries();

			// A single Reset seen at count 0, with the entry back once afterwards, means a grid
			// re-reading on reset sees an empty list rather than stale rows.
			Assert.Equal(new[] { 0 }, countsAtReset);
			Assert.Single(document);
		}

		[Fact]
		public async Task TitleOrEmptyCallNumberSearchFindsTheReferenceOnce()
		{
			var project = await OpenProjectAsync();
			var reference = AddBook(project);
			// The electronic address gives the reference a location that has no call number.
			reference.Locations.Add(LocationType.ElectronicAddress, "https://example.org/radioactive-substances.pdf");

			// The title finds the reference first; then its location, which has no call number, matches "CallNumber:!".
			var query = QueryParser.Parse("full", "t:Radioactive OR CallNumber:!", false);
			var found = await QueryEngine.CollectAsync(project.References, query, QueryEngine.GetDefaultSettings(project.Engine), null, CancellationToken.None);

			// Both OR branches match the same reference, and Assert.Single requires that reference
			// to be collected once, not twice.
			Assert.Same(reference, Assert.Single(found));
		}

		[Fact]
		public async Task FileImportGoesOnAfterAFileThatFails()
		{
			var project = await OpenProjectAsync();
			// A fresh GUID-named folder holds the two files to import, in the order they are
			// passed below.
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
			// A ProCite database, whose import definition the back office does not serve; then a picture, which is attached to a new reference.
			File.WriteAllText(Path.Combine(folder, "library.pdt"), "ProCite");
			File.WriteAllBytes(Path.Combine(folder, "scan.png"), new byte[] { 1, 2, 3 });

			// As files dropped on the reference list are imported.
			var imported = await new FileImportSupport().ImportFilesAsync(project, project.Engine.TransformerManager, new List<string> { Path.Combine(folder, "library.pdt"), Path.Combine(folder, "scan.png") });

			// One reference comes back, so the failing first file adds nothing but does not stop
			// the picture after it from being imported.
			Assert.Single(imported);
		}

		[Fact]
		public async Task BibTeXExportCutToTheMaximumFieldLengthClosesTheTitleBraces()
		{
			var project = await OpenProjectAsync();
			// A BibTeX export definition for books, limited and protecting capitals, as the export wizard sets them.
			var transformer = new Transformer();
			// The definition maps only the book type and its title, cuts fields to 12 characters
			// and wraps capitals in braces.
			transformer.Load(new MemoryStream(Encoding.UTF8.GetBytes("<Transformer><Id>" + Guid.NewGuid() + "</Id><BibTeXExportSettings><FieldDelimiter>Braces</FieldDelimiter><MaxFieldLength>12</MaxFieldLength>"
				+ "<PlaceCapitalLettersInBraces>True</PlaceCapitalLettersInBraces></BibTeXExportSettings><RecordLayout><Format>TeX</Format><Encoding>65001</Encoding></RecordLayout><Mapping>"
				+ "<ReferenceTypeMapping defaultReferenceType=\"Unknown\"><Field tag=\"@\" fieldType=\"ReferenceType\" requiredPattern=\"book\" referenceType=\"Book\" /></ReferenceTypeMapping>"
				+ "<FieldMappingTable><FieldMapping referenceType=\"Book\"><Field tag=\"title\" fieldType=\"Title\" /></FieldMapping></FieldMappingTable></Mapping><FieldEditing /></Transformer>")), "Books.CitaviTX");
			var property = new FileExportDataExchangeProperty { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bib"), Transformer = transformer, ExportReferences = new List<Reference> { AddBook(project) } };
			using (var stream = File.Create(property.FileName))
				Assert.True(await new Exporter().RunAsync(property, stream));

			// Worked through: "Radioactive Substances" has 22 characters, and the first 12 keep
			// the word "Radioactive". The output must close both the inner capital-protecting
			// braces and the delimiter braces after that word.
			Assert.Contains("title = {{Radioactive}}", File.ReadAllText(property.FileName));
		}
	}
}
