/*
 * Exercises the reference engine end to end on throwaway SQLite projects. Most async tests build a
 * fresh project through CreateAndOpenAsync, change its data, then push it through
 * SaveAndReopenAsync, so the assertions read what came back from the file rather than objects
 * still held in memory. Ids captured before a reopen are how each test finds its objects again in
 * the reopened project. CreateAndOpenAsync is internal and is also called from other test classes,
 * so its behaviour is shared. A few tests skip the project and check value types or comparers
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Tests.Engine
{
	/// <summary>
	/// Holds no state of its own; each test makes its own temp folder, engine and project, so tests
	/// don't share a project file.
	/// </summary>
	public class ReferenceDataTests
	{
		// A local project as the program makes one without a licence (refused, file written), opened on its demo path.
		internal static async Task<Project> CreateAndOpenAsync()
		{
			// A GUID in "N" format (32 hex digits, no hyphens) makes the folder name unique per
			// call, so repeated or parallel runs don't open each other's project.
			var folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The engine's user folder is placed inside the same temp folder, which keeps each
			// call's engine state apart from other calls.
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var path = Path.Combine(folder, "Literature.ctv6");
			// Assert.ThrowsAsync makes the refusal part of the helper's contract: if AddAsync ever
			// succeeds, every test that calls this helper fails at this point.
			await Assert.ThrowsAsync<ArgumentException>(() => engine.Projects.AddAsync(new ProjectCreationOptions { ProjectType = ProjectType.DesktopSQLite, ConnectionString = path }));
			// The path opened is the same one handed to AddAsync, so the helper relies on a file
			// existing there after the refused add.
			return await OpenAsync(engine, path);
		}

		/// <summary>
		/// Used by the creation helper, the save-and-reopen helper and the conversion test; it
		/// first gets a demo-project configuration for the path, then opens a project from that
		/// configuration, with no cancellation.
		/// </summary>
		static async Task<Project> OpenAsync(CitaviEngine engine, string path)
		{
			var configuration = await DesktopProjectConfiguration.OpenDemoProjectAsync(engine, ProjectType.DesktopSQLite, path, CancellationToken.None);
			return await engine.Projects.OpenAsync(configuration, null, CancellationToken.None);
		}

		/// <summary>
		/// Order matters: save so the file holds the changes, read the file path while the project
		/// is still open, close it, then open a new project on the same engine. Callers must go on
		/// with the returned project, since the one passed in has been closed.
		/// </summary>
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
			// One reference linked to every kind of related entity, so a single reopen checks that
			// each link comes back from the file.
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			reference.Authors.Add(project.Persons.Add("Miller", "Ann"));
			reference.Authors.Add(project.Persons.Add("Brown", "Bob"));
			reference.Periodical = project.Periodicals.Add("Ocean Letters");
			reference.Publishers.Add(project.Publishers.Add("Tide Press"));
			reference.Keywords.Add(project.Keywords.Add("waves"));
			var category = project.Categories.Add("Sea");
			// The reference is linked only to the child category, not to its parent, so exactly
			// one category, named after the child, is expected back.
			reference.Categories.Add(category.Categories.Add("Coast"));
			reference.Groups.Add(project.Groups.Add("To read"));
			// PageCount is built by an explicit cast from a string and compared back through
			// ToString after the reopen.
			reference.PageCount = (PageCount)"312";
			reference.Locations.Add(LocationType.ElectronicAddress, "https://example.org/deep-water");
			// The id is kept because the reference variable is replaced below by a lookup in the
			// reopened project.
			var id = reference.Id;

			project = await SaveAndReopenAsync(project);
			reference = project.References.Single(r => r.Id == id);
			// Assert.Equal on sequences also checks order, so the authors must come back in the
			// order they were added.
			Assert.Equal(new[] { "Miller", "Brown" }, reference.Authors.Select(p => p.LastName));
			Assert.Equal("Ocean Letters", reference.Periodical.Name);
			Assert.Equal("Tide Press", reference.Publishers.Single().Name);
			Assert.Equal("waves", reference.Keywords.Single().Name);
			Assert.Equal("Coast", reference.Categories.Single().Name);
			Assert.Equal("To read", reference.Groups.Single().Name);
			Assert.Equal("312", reference.PageCount.ToString());
			Assert.Equal("https://example.org/deep-water", reference.Locations.Single().Address.UriString);
		}

		[Fact]
		public async Task KnowledgeItemAndTaskKeepTheirDataAfterReopening()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// The page range is parsed from "12-15" and then switched to lower-case Roman numerals
			// with Update; after the reopen only the numeral system is asserted, not the page
			// numbers.
			var quotation = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night.", PageRange = ((PageRange)"12-15").Update(NumeralSystem.LowerRoman) });
			var task = reference.Tasks.Add("Check the tables");
			task.DueDate = new DateTime(2027, 1, 15);
			// A second task gets no due date, to show that an unset date comes back as null rather
			// than as a default value.
			var undatedTask = reference.Tasks.Add("Ask the author");

			project = await SaveAndReopenAsync(project);
			reference = project.References.Single();
			// quotation.Id is read from the object made before the reopen inside the lambda, which
			// is how the same quotation is found again.
			quotation = reference.Quotations.Single(q => q.Id == quotation.Id);
			Assert.Equal("The waves rise at night.", quotation.Text);
			Assert.Equal(QuotationType.DirectQuotation, quotation.QuotationType);
			Assert.Equal(NumeralSystem.LowerRoman, quotation.PageRange.NumeralSystem);
			task = reference.Tasks.Single(t => t.Id == task.Id);
			Assert.Equal("Check the tables", task.Name);
			Assert.Equal(new DateTime(2027, 1, 15), task.DueDate);
			Assert.Null(reference.Tasks.Single(t => t.Id == undatedTask.Id).DueDate);
		}

		[Fact]
		public async Task FileIsCopiedIntoTheAttachmentsFolder()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// The source file lies outside the project, so the test can tell a copy from a move.
			var file = Path.Combine(Path.GetTempPath(), "notes-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, "tide tables");

			// Attaching runs as a task, so its result is awaited before the attachments folder is
			// looked at.
			var location = reference.Locations.Add(file, AttachmentAction.Copy);
			await location.Address.GetAttachingTask().Task;

			Assert.Equal(LinkedResourceType.AttachmentFile, location.Address.LinkedResourceType);
			// UriString is joined to AttachmentsFolderPath to reach the attached file, whose text
			// must match the source.
			Assert.Equal("tide tables", File.ReadAllText(Path.Combine(project.Addresses.AttachmentsFolderPath, location.Address.UriString)));
			// The source must still exist afterwards: Copy leaves the original in place.
			Assert.True(File.Exists(file));
		}

		[Fact]
		public async Task ReferenceRestoredFromTheRecycleBinKeepsItsId()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// The nested category gives the restored reference a path to check, so its link to the
			// child category must survive the recycle bin.
			reference.Categories.Add(project.Categories.Add("Hydrology").Categories.Add("Tides"));
			// The reference is saved first, so it is in the file before it is put in the recycle
			// bin.
			await project.SaveAsync();
			Assert.True(project.RecycleBinManager.AddEntitiesToRecycleBin(new[] { reference }));
			project.References.Remove(reference);
			project = await SaveAndReopenAsync(project);
			// After the reopen the project must hold no references, which shows the removal was
			// saved.
			Assert.Empty(project.References);

			// Only reference entries are loaded from the bin, and all of them are restored into
			// the reopened project.
			var items = await project.RecycleBinManager.LoadRecycleBinInfosAsync(RecycleBinEntityType.Reference, CancellationToken.None);
			await project.RecycleBinManager.RestoreAndAddToProjectAsync(items, project);
			project = await SaveAndReopenAsync(project);
			// reference.Id still comes from the object created before the deletion, so finding it
			// shows the restored reference keeps its original id.
			reference = project.References.Single(r => r.Id == reference.Id);
			Assert.Equal("Deep Water", reference.Title);
			// GetPath gives the numbered path of the category; with one root and one child here it
			// is "1 Hydrology > 1.1 Tides".
			Assert.Equal("1 Hydrology > 1.1 Tides", reference.Categories.Single().GetPath());
		}

		[Fact]
		public async Task ReferenceWithADoiKeepsItsLocationAfterReopeningAndThroughTheRecycleBin()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.JournalArticle, "Deep Water");
			// Only Doi is set; the test expects a matching location to appear without one being
			// added.
			reference.Doi = "10.1000/deep.water";
			project = await SaveAndReopenAsync(project);
			reference = project.References.Single();
			// MirrorsReferenceOnlineAddress ties the single location to the Doi property, and its
			// address holds the DOI string unchanged.
			Assert.Equal(ReferencePropertyDescriptor.Doi, reference.Locations.Single().MirrorsReferenceOnlineAddress);
			Assert.Equal("10.1000/deep.water", reference.Locations.Single().Address.UriString);

			// As the main window deletes a reference: into the recycle bin, then out of the project; then restored.
			Assert.True(project.RecycleBinManager.AddEntitiesToRecycleBin(new[] { reference }));
			project.References.Remove(reference);
			project = await SaveAndReopenAsync(project);
			var items = await project.RecycleBinManager.LoadRecycleBinInfosAsync(RecycleBinEntityType.Reference, CancellationToken.None);
			await project.RecycleBinManager.RestoreAndAddToProjectAsync(items, project);
			project = await SaveAndReopenAsync(project);
			reference = project.References.Single();
			// Both the Doi field and its mirroring location must come back through the recycle
			// bin, still with exactly one location.
			Assert.Equal("10.1000/deep.water", reference.Doi);
			Assert.Equal("10.1000/deep.water", reference.Locations.Single().Address.UriString);
		}

		[Fact]
		public async Task MovedCategoryIsReportedWithItsOldParent()
		{
			var project = await CreateAndOpenAsync();
			var sea = project.Categories.Add("Sea");
			var land = project.Categories.Add("Land");
			var coast = sea.Categories.Add("Coast");
			// Stays null unless a reposition event arrives; a missing event then shows up as a
			// NullReferenceException at the first assertion rather than as an assertion message.
			ProjectCategoriesEventArgs moved = null;
			// Only CategoryRepositioned events are kept; any other category change raised during
			// the move is ignored.
			project.CategoriesChanged += (sender, e) => { if (e.ChangeType == ProjectCategoriesChangeType.CategoryRepositioned) moved = e; };

			// Coast moves from under Sea to under Land; the second argument is null.
			coast.Reposition(land, null);
			// Parent on the event is the category that coast left, RepositionNewParent the one it
			// joined.
			Assert.Same(sea, moved.Parent);
			Assert.Same(land, moved.RepositionNewParent);
		}

		[Fact]
		public async Task MergedCategoryLeavesTheCategoriesOfItsItemsNotifying()
		{
			var project = await CreateAndOpenAsync();
			var sea = project.Categories.Add("Sea");
			var coast = project.Categories.Add("Coast");
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// Both a reference and a quotation carry Sea, so the merge has to rewrite the
			// categories of both kinds of item.
			reference.Categories.Add(sea);
			var quotation = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night." });
			quotation.Categories.Add(sea);

			// coast.Merge(sea) keeps coast and folds sea into it, so each item ends with coast as
			// its only category.
			coast.Merge(sea);
			Assert.Same(coast, reference.Categories.Single());
			Assert.Same(coast, quotation.Categories.Single());
			// Change notification on each item's category collection must be active again once the
			// merge returns.
			Assert.False(reference.Categories.IsNotificationSuspended);
			Assert.False(quotation.Categories.IsNotificationSuspended);
		}

		[Fact]
		public async Task LinkedFileRenamedOnlyInCaseStaysInItsFolder()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "linked-" + Guid.NewGuid().ToString("N"))).FullName;
			var file = Path.Combine(folder, "notes.txt");
			File.WriteAllText(file, "tide tables");
			// AttachmentAction.None links the file where it lies instead of copying it into the
			// project.
			var location = reference.Locations.Add(file, AttachmentAction.None);

			// Only the letter case changes, so old and new name can point to the same file on a
			// case-insensitive file system.
			location.Address.Rename("Notes.txt");
			// The folder must hold exactly one file, named in the new case: no leftover under the
			// old name and no file moved elsewhere.
			Assert.Equal(new[] { "Notes.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName));
		}

		[Fact]
		public async Task AttachmentNameForAQuotationHasOneExtension()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			var quotation = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night." });

			// The proposed name is built from the reference title plus the given extension and
			// must carry ".pdf" only once.
			Assert.Equal("Deep Water.pdf", Path.GetFileName(AttachmentNameUtility.ProposeLocalFilePath(quotation, ".pdf", true)));
		}

		[Fact]
		public async Task QuotationWithoutAnAddressDiffersFromOneWithAnAddress()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			var plain = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night." });
			// Same text and type as the plain quotation; only Address differs, so it is the
			// property GetDifferences must report.
			var linked = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night.", Address = new LinkedResource("https://example.org/deep-water") });

			project = await SaveAndReopenAsync(project);
			var quotations = project.References.Single().Quotations;
			// The two quotations are compared as loaded from the file, and Address must be among
			// the differing properties.
			Assert.Contains(KnowledgeItemPropertyDescriptor.Address, KnowledgeItemPropertyDescriptor.GetDifferences(quotations.Single(q => q.Id == plain.Id), quotations.Single(q => q.Id == linked.Id), false));
		}

		[Fact]
		public void EqualSequencesHashAlike()
		{
			// An array and a List with the same items must hash alike for both comparers, so the
			// hash depends on the items and not on the collection type.
			Assert.Equal(ZenlaNia.Citavi.Comparers.SequenceEqualityComparer<int>.Default.GetHashCode(new[] { 1, 2 }), ZenlaNia.Citavi.Comparers.SequenceEqualityComparer<int>.Default.GetHashCode(new[] { 1, 2 }.ToList()));
			Assert.Equal(ZenlaNia.Citavi.Comparers.SimpleCollectionComparer<int>.Default.GetHashCode(new[] { 1, 2 }), ZenlaNia.Citavi.Comparers.SimpleCollectionComparer<int>.Default.GetHashCode(new[] { 1, 2 }.ToList()));
		}

		[Fact]
		public async Task TwoQuotationsOfADeletedReferenceAreRestoredTogether()
		{
			var project = await CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// Two quotations are deleted together first, then their reference, so the bin holds
			// quotations whose reference is also in the bin.
			var first = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night." });
			var second = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The tide turns at dawn." });
			await project.SaveAsync();
			Assert.True(project.RecycleBinManager.AddEntitiesToRecycleBin(new[] { first, second }));
			reference.Quotations.Remove(first);
			reference.Quotations.Remove(second);
			await project.SaveAsync();
			Assert.True(project.RecycleBinManager.AddEntitiesToRecycleBin(new[] { reference }));
			project.References.Remove(reference);
			project = await SaveAndReopenAsync(project);

			// Only knowledge-item entries are restored; the reference is not asked for, and the
			// assertion looks for the quotations under any reference in the project.
			var items = await project.RecycleBinManager.LoadRecycleBinInfosAsync(RecycleBinEntityType.KnowledgeItem, CancellationToken.None);
			await project.RecycleBinManager.RestoreAndAddToProjectAsync(items, project);
			project = await SaveAndReopenAsync(project);
			// Both id lists are sorted, so the test does not depend on restore order, only on both
			// ids being present.
			Assert.Equal(new[] { first.Id, second.Id }.OrderBy(i => i), project.References.SelectMany(r => r.Quotations).Select(q => q.Id).OrderBy(i => i));
		}

		[Fact]
		public async Task ReferenceWithoutACoverDiffersFromOneWithACover()
		{
			var project = await CreateAndOpenAsync();
			var plain = project.References.Add(ReferenceType.Book, "Deep Water");
			var covered = project.References.Add(ReferenceType.Book, "Deep Water");
			// The cover file is never written; only the LinkedResource path differs between the
			// two references.
			covered.CoverPath = new LinkedResource(Path.Combine(Path.GetTempPath(), "cover.jpg"));

			// Default CheckReferenceDifferenceOptions are used, and CoverPath must be among the
			// reported differences.
			Assert.Contains(ReferencePropertyDescriptor.CoverPath, ReferencePropertyDescriptor.GetDifferences(plain, covered, new CheckReferenceDifferenceOptions()));
		}

		[Fact]
		public async Task ProjectXmlWithATableUnknownHereStillLoadsTheTablesAfterIt()
		{
			var project = await CreateAndOpenAsync();
			project.References.Add(ReferenceType.Book, "Deep Water");
			var xml = new System.Text.StringBuilder();
			// The whole project is written as XML into the in-memory builder.
			new ZenlaNia.Citavi.Persistence.ProjectToXml(project).Write(xml, CancellationToken.None);
			// A table this version does not know, as a later version may write one, before the references.
			var text = xml.ToString().Replace("<References>", "<Unknowns><Unknown id=\"1\" /></Unknowns><References>");
			// Guards the setup: if the XML had no <References> tag, Replace would change nothing
			// and the test would pass without an unknown table.
			Assert.Contains("<Unknowns>", text);

			// A second, empty project is the load target, so the single reference found there can
			// only come from the XML.
			var target = await CreateAndOpenAsync();
			new ZenlaNia.Citavi.Persistence.XmlToProject(target).Load(new StringReader(text));
			Assert.Equal("Deep Water", target.References.Single().Title);
		}

		[Fact]
		public async Task KeywordEndingInASpaceIsTrimmedWhenAnOlderProjectIsConverted()
		{
			var project = await CreateAndOpenAsync();
			project.References.Add(ReferenceType.Book, "Deep Water").Keywords.Add(project.Keywords.Add("waves"));
			await project.SaveAsync();
			// The path is read before Close so the file can be edited directly once the project is
			// closed.
			var path = project.DesktopProjectConfiguration.SQLiteProjectInfo.FilePath;
			project.Close();

			// A 5.8.14 project (no recycle bin, no Location.NameUpdateType yet) whose keyword ends in a space.
			using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + path))
			using (var command = connection.CreateCommand())
			{
				connection.Open();
				// Edits the closed file directly through SQLite: the keyword gets a trailing
				// space, the stored version is set back, and the recycle bin tables and a Location
				// column are dropped so the file looks like an older project.
				command.CommandText = "UPDATE Keyword SET Name = 'waves '; UPDATE DBVersion SET Version = '5.8.14', ServiceRelease = 0; DROP TABLE RecycleBin; DROP TABLE RecycleBinConstraint; ALTER TABLE Location DROP COLUMN NameUpdateType";
				command.ExecuteNonQuery();
			}
			var configuration = await DesktopProjectConfiguration.OpenAsync(project.Engine, ProjectType.DesktopSQLite, path);
			// The file is opened as a configuration and converted before any project is opened on
			// it; the conversion is what must trim the keyword.
			await configuration.SQLiteProjectInfo.ConvertToCurrentVersionAsync(project.Engine, null, null, CancellationToken.None);

			project = await OpenAsync(project.Engine, path);
			// Only the keyword with its trailing space removed passes.
			Assert.Equal("waves", project.References.Single().Keywords.Single().Name);
		}

		[Fact]
		public void HyphenatedIsbn13GivesHyphenatedIsbn10()
		{
			// The 978 prefix is dropped and the ISBN-10 check digit recomputed, here X; the
			// hyphens of the input are kept in the result.
			Assert.Equal("3-16-148410-X", new Isbn("978-3-16-148410-0").Isbn10);
		}

		[Fact]
		public void Isbn13With979PrefixKeepsItsPrefix()
		{
			// A 979 ISBN has no ten-digit form, so Isbn10 hands back the input unchanged.
			Assert.Equal("979-10-90636-07-1", new Isbn("979-10-90636-07-1").Isbn10);
			// The two numbers share the nine digits after their prefixes; equality must not ignore
			// the 979 or 978 prefix.
			Assert.False(new Isbn("9791090636071").Equals(new Isbn("9781090636072")));
		}

		[Fact]
		public async Task ClearedBibTeXKeyIsFreeForAnotherReference()
		{
			var project = await CreateAndOpenAsync();
			// The TeX setting is engine-wide, so its value is kept here and put back in finally
			// for later tests.
			var settings = project.Engine.Settings.BibTeXCitationKey;
			var enabled = settings.IsTeXEnabled;
			settings.IsTeXEnabled = true;
			try
			{
				var first = project.References.Add(ReferenceType.Book, "Deep Water");
				var second = project.References.Add(ReferenceType.Book, "Shallow Water");
				first.BibTeXKey = "Miller2020";
				// Clearing the key to an empty string must release it for other references.
				first.BibTeXKey = string.Empty;
				second.BibTeXKey = "Miller2020";
				// The second reference gets the key as typed, showing the first one no longer
				// holds it.
				Assert.Equal("Miller2020", second.BibTeXKey);

				// A key changed only in case stays taken.
				second.BibTeXKey = "miller2020";
				first.BibTeXKey = "MILLER2020";
				// The first reference is not given the key as typed; the test only requires a
				// different value, not a particular one.
				Assert.NotEqual("MILLER2020", first.BibTeXKey);
			}
			finally
			{
				settings.IsTeXEnabled = enabled;
			}
		}

		[Fact]
		public async Task MergedPeriodicalTakesTheNameAndAbbreviationItLacks()
		{
			var project = await CreateAndOpenAsync();
			// The first periodical has only an abbreviation and no name.
			var abbreviated = project.Periodicals.Add(new Periodical(project) { StandardAbbreviation = "J. Biol." });
			abbreviated.Merge(project.Periodicals.Add("Journal of Biology"));
			// Merging a named periodical into it fills in the missing name.
			Assert.Equal("Journal of Biology", abbreviated.Name);

			// A name that would give the key the discarded periodical still holds is not taken; the merge goes through.
			var full = project.Periodicals.Add(new Periodical(project, "Ocean Letters") { StandardAbbreviation = "Ocean Lett." });
			project.Periodicals.Add(new Periodical(project) { StandardAbbreviation = "Ocean Lett." }).Merge(full);
			// full is the periodical merged away, so after the merge it must be gone from the
			// project's list.
			Assert.DoesNotContain(full, project.Periodicals);
		}

		[Fact]
		public async Task NameEndingInUndIsParsed()
		{
			var project = await CreateAndOpenAsync();
			// Settings use ";" as separator and first name before last name; only FirstName is
			// checked, so the trailing word must not upset the split into first name.
			var person = PersonTextParser.ParseSinglePersonName("Hans Weber und", new PersonTextParserSettings(";", PersonNameSequence.FirstnameLastname), project);
			Assert.Equal("Hans", person.FirstName);
		}
	}
}
