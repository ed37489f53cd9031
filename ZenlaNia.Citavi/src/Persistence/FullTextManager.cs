/*
 * Extracts the text of a location's file and stores it where the project keeps full texts. The
 * file's extension picks the method: PDF through the pdftron library, EPUB by stripping the markup
 * from its HTML entries, and anything else through the IFilter reader on a temporary copy.
 * Failures come back as a FullTextExtraction whose Result says what went wrong, not as exceptions.
 * The project-bound methods run this for each location: successful texts are uploaded for cloud
 * projects or saved on the location for SQL Server projects with full-text search, and
 * ExecuteAsync writes each result on a save's own connection. The parameterless constructor leaves
 * no project, so only the static methods work then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Extracts the full text of a project's file locations (PDF, EPUB, and other formats through
	/// the IFilter reader) and keeps it where the project keeps full texts: in the Location table
	/// of a DbServer project with full-text search, or in the cloud for a cloud project.
	/// </summary>
	public class FullTextManager
	{
		#region Fields

		/// <summary>
		/// Null after the parameterless constructor; instance methods reach it only through
		/// Project, which throws in that case.
		/// </summary>
		readonly Project _project;

		#endregion

		#region Constructors

		public FullTextManager()
		{
		}

		public FullTextManager(Project project)
		{
			_project = project;
		}

		#endregion

		#region Properties

		Project Project => _project ?? throw new InvalidOperationException("The full-text manager has no project.");

		#endregion

		#region Extracting

		public static FullTextExtraction ExtractPdf(Stream stream, string password)
		{
			var result = new FullTextExtraction();

			try
			{
				using (var document = new pdftron.PDF.PDFDoc(stream))
				{
					// When the security handler cannot be set up, extraction stops with Failed and
					// no text.
					if (!document.InitSecurityHandler())
					{
						result.Result = FullTextExtractionResult.Failed;
						result.Info = "The document is encrypted.";
						return result;
					}

					var text = new StringBuilder();

					// Pages are counted from 1 up to and including GetPageCount. Each page's text
					// ends with a line break, and the final Trim removes the last one.
					for (var pageNumber = 1; pageNumber <= document.GetPageCount(); pageNumber++)
					{
						using (var extractor = new pdftron.PDF.TextExtractor())
						{
							extractor.Begin(document.GetPage(pageNumber));
							text.AppendLine(extractor.GetAsText(true));
						}
					}

					result.Text = text.ToString().Trim();
					result.Result = FullTextExtractionResult.Success;
				}
			}
			catch (Exception exception)
			{
				// Any exception while opening or reading the document, a damaged file for example,
				// becomes UnexpectedError, and the exception is kept in Error.
				result.Result = FullTextExtractionResult.UnexpectedError;
				result.Info = exception.Message;
				result.Error = exception;
			}

			return result;
		}

		/// <summary>
		/// The text of the (X)HTML files of the book, in the order they stand in the package.
		/// </summary>
		public static FullTextExtraction ExtractEPub(Stream stream)
		{
			var result = new FullTextExtraction();

			try
			{
				var text = new StringBuilder();

				// leaveOpen is true, so the caller's stream stays open after the archive is
				// disposed; ExtractAsync disposes it itself.
				using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
				{
					// Matches entries ending in .htm, .html, .xhtm or .xhtml in any case; images,
					// style sheets and package files are skipped.
					foreach (var entry in archive.Entries.Where(entry => Regex.IsMatch(entry.FullName, @"\.(x?html?)$", RegexOptions.IgnoreCase)))
					{
						using (var reader = new StreamReader(entry.Open(), Encoding.UTF8))
							text.AppendLine(HtmlToText(reader.ReadToEnd()));
					}
				}

				result.Text = text.ToString().Trim();
				result.Result = FullTextExtractionResult.Success;
			}
			catch (InvalidDataException exception)
			{
				// Only a malformed archive is caught here; any other exception goes to the caller.
				result.Result = FullTextExtractionResult.Failed;
				result.Info = exception.Message;
				result.Error = exception;
			}

			return result;
		}

		/// <summary>
		/// Other formats go through the IFilter reader, which needs a file of the right extension.
		/// </summary>
		public static async Task<FullTextExtraction> ExtractWithIFilterAsync(Stream stream, string extension)
		{
			var result = new FullTextExtraction();
			// A random name in the temp folder that keeps the original extension, because the
			// reader works from a file of that extension.
			var tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);

			try
			{
				// The copy is closed before the reader opens it.
				using (var file = File.Create(tempFile))
					await stream.CopyToAsync(file);

				using (var reader = new IFilterTextReader.FilterReader(tempFile))
					result.Text = (await reader.ReadToEndAsync()).Trim();

				result.Result = FullTextExtractionResult.Success;
			}
			catch (Exception exception)
			{
				// Any exception from copying or reading counts as FileFormatNotExtractable.
				result.Result = FullTextExtractionResult.FileFormatNotExtractable;
				result.Info = exception.Message;
				result.Error = exception;
			}
			finally
			{
				// The temporary copy is deleted whether extraction succeeded or failed.
				if (File.Exists(tempFile))
					File.Delete(tempFile);
			}

			return result;
		}

		static string HtmlToText(string html)
		{
			// Script and style blocks go first, together with their content; otherwise the tag
			// pass would strip only their tags and keep the code as text. The backreference ends a
			// block only at its own closing tag.
			var withoutScripts = Regex.Replace(html, @"<(script|style)[\s\S]*?</\1>", " ", RegexOptions.IgnoreCase);
			var withoutTags = Regex.Replace(withoutScripts, "<[^>]+>", " ");
			// Entities are decoded only after the tags are gone, so an encoded angle bracket is
			// never taken for a tag. Runs of spaces and tabs become one space, but line breaks
			// stay; for example, "<p>a&amp;b</p>" becomes " a&b " and then "a&b".
			return Regex.Replace(WebUtility.HtmlDecode(withoutTags), @"[ \t]+", " ").Trim();
		}

		/// <summary>
		/// A location whose file is not on this machine gives NoLocalFile.
		/// </summary>
		public static async Task<FullTextExtraction> ExtractAsync(Location location)
		{
			FullTextExtraction result;
			Uri uri = null;

			try
			{
				// An address that fails to resolve is logged at Information level and treated like
				// a missing file.
				uri = location.Address?.Resolve();
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Information);
			}

			// Web addresses and files absent from disk both give NoLocalFile.
			if (uri == null || !uri.IsFile || !File.Exists(uri.LocalPath))
				return new FullTextExtraction { Location = location, Result = FullTextExtractionResult.NoLocalFile, Text = string.Empty, Info = string.Empty };

			// Lowercased, so .PDF and .pdf take the same branch.
			var extension = Path.GetExtension(uri.LocalPath).ToLowerInvariant();

			using (var stream = File.OpenRead(uri.LocalPath))
			{
				switch (extension)
				{
					case ".pdf":
						result = ExtractPdf(stream, null);
						break;

					case ".epub":
						result = ExtractEPub(stream);
						break;

					default:
						result = await ExtractWithIFilterAsync(stream, extension);
						break;
				}
			}

			// Whichever branch ran, Text and Info are never null in the result returned from here.
			result.Location = location;
			result.Text = result.Text ?? string.Empty;
			result.Info = result.Info ?? string.Empty;
			return result;
		}

		/// <summary>
		/// Extracts and stores the full text of each location, reporting after each one, and
		/// returns the results in the order of the locations. With cloudExtraction a cloud project
		/// keeps the text in the cloud; otherwise a DbServer project with full-text search keeps
		/// it in its Location table.
		/// </summary>
		public Task<IEnumerable<FullTextExtraction>> ExtractAsync(IEnumerable<Location> locations, bool cloudExtraction, IProgress<int> progress, CancellationToken cancellationToken) =>
			ExtractAsync(locations, cloudExtraction, progress == null ? null : new Progress<FullTextExtractionProgress>(info => progress.Report(info.Percentage)), cancellationToken);

		public async Task<IEnumerable<FullTextExtraction>> ExtractAsync(IEnumerable<Location> locations, bool cloudExtraction, IProgress<FullTextExtractionProgress> progress, CancellationToken cancellationToken)
		{
			// A null sequence counts as empty: the result is an empty list and no progress is
			// reported.
			var list = locations?.ToList() ?? new List<Location>();
			var results = new List<FullTextExtraction>();

			for (var i = 0; i < list.Count; i++)
			{
				// Cancellation is checked only before each location. A location already being
				// extracted finishes, and the results gathered so far are lost with the exception.
				cancellationToken.ThrowIfCancellationRequested();

				var extraction = await ExtractAsync(list[i]);

				// Only Success is stored; any other result is returned but written nowhere.
				if (extraction.Result == FullTextExtractionResult.Success)
				{
					// A cloud project with cloudExtraction false falls through to the SQL Server
					// check, which is false for it, so nothing is stored.
					if (cloudExtraction && Project.ProjectType == ProjectType.DesktopCloud)
						await list[i].UploadFullTextAsync(extraction.Text, null, cancellationToken);
					else if (IsFullTextSearchEnabled(Project))
						await list[i].SaveFullExtractionAsync(extraction);
				}

				results.Add(extraction);
				// A whole-number share of the locations done: with 3 locations the reports are 33,
				// 66 and 100. The loop body runs only when the list is not empty, so the division
				// is never by zero.
				progress?.Report(new FullTextExtractionProgress((i + 1) * 100 / list.Count, extraction));
			}

			return results;
		}

		#endregion

		#region DbServer projects

		/// <summary>
		/// False for a project that is not a SQL Server project, or when the configuration is
		/// missing at any level.
		/// </summary>
		static bool IsFullTextSearchEnabled(Project project) =>
			project.ProjectType == ProjectType.DesktopSqlServer &&
			(project.DesktopProjectConfiguration?.SqlServerProjectInfo?.IsFullTextSearchEnabled ?? false);

		/// <summary>
		/// Runs after a DbServer save, on the save's connection: the full text of every location
		/// added or changed by the save is extracted and written.
		/// </summary>
		internal async Task ExecuteAsync(DesktopSqlServerProjectSaver projectSaver)
		{
			var project = projectSaver.Project;

			if (!IsFullTextSearchEnabled(project) || projectSaver.Connection == null)
				return;

			// Only electronic-address locations that this save added or modified; deleted and
			// unchanged ones keep their stored text.
			var locations = projectSaver.SaveMap
				.Where(pair => pair.Key is Location location && location.LocationType == LocationType.ElectronicAddress
					&& (pair.Value.EntityState == Breeze.ContextProvider.EntityState.Added || pair.Value.EntityState == Breeze.ContextProvider.EntityState.Modified))
				.Select(pair => (Location)pair.Key)
				.ToList();

			foreach (var location in locations)
			{
				// Failed extractions are written too, so the stored result records why a location
				// has no text.
				var extraction = await ExtractAsync(location);

				using (var command = (SqlCommand)projectSaver.Connection.CreateCommand())
				{
					// [Schema] is replaced with the project's schema, and the values are passed as
					// parameters.
					command.CommandText = project.PersistenceManager.ReplaceSchema("update [Schema].Location set [FullText] = @FullText, [FullTextExtractionResult] = @ExtractionResult, [FullTextExtractionInfo] = @ExtractionInfo where ID = @ID");
					command.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Value = location.Id;
					command.Parameters.Add("@FullText", SqlDbType.NVarChar).Value = (object)extraction.Text ?? DBNull.Value;
					// Stored by enum name, which FetchFullTextExtractionResultsAsync reads back
					// with Enum.TryParse.
					command.Parameters.Add("@ExtractionResult", SqlDbType.NVarChar, 50).Value = extraction.Result.ToString();
					command.Parameters.Add("@ExtractionInfo", SqlDbType.NVarChar).Value = (object)extraction.Info ?? DBNull.Value;

					await command.ExecuteNonQueryAsync();
				}
			}
		}

		/// <summary>
		/// The stored full-text result of every file location of the project; a location never
		/// extracted is NotExtracted. The texts themselves are not loaded.
		/// </summary>
		public async Task<IEnumerable<FullTextExtraction>> FetchFullTextExtractionResultsAsync(CancellationToken cancellationToken)
		{
			var locations = Project.AllLocations.Where(location => location.LocationType == LocationType.ElectronicAddress).ToList();
			var results = new List<FullTextExtraction>();

			if (IsFullTextSearchEnabled(Project))
			{
				var stored = new Dictionary<Guid, (string result, string info)>();

				using (var connection = await Project.DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync())
				using (var command = connection.CreateCommand())
				{
					command.CommandText = Project.PersistenceManager.ReplaceSchema("select ID, [FullTextExtractionResult], [FullTextExtractionInfo] from [Schema].Location where LocationType = 0");

					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						// A NULL result stays null, so that location counts as not extracted; a
						// NULL info becomes empty.
						while (await reader.ReadAsync(cancellationToken))
							stored[reader.GetGuid(0)] = (reader.IsDBNull(1) ? null : reader.GetString(1), reader.IsDBNull(2) ? string.Empty : reader.GetString(2));
					}
				}

				foreach (var location in locations)
				{
					var extraction = new FullTextExtraction { Location = location, Result = FullTextExtractionResult.NotExtracted, Info = string.Empty };

					// A location with no row, a NULL result or a name that does not parse keeps
					// NotExtracted.
					if (stored.TryGetValue(location.Id, out var value) && value.result != null && Enum.TryParse(value.result, out FullTextExtractionResult parsed))
					{
						extraction.Result = parsed;
						extraction.Info = value.info;
					}

					results.Add(extraction);
				}
			}
			else if (Project.ProjectType == ProjectType.DesktopCloud)
			{
				foreach (var location in locations)
				{
					cancellationToken.ThrowIfCancellationRequested();

					// One request per location, with cancellation checked between requests; a null
					// answer means nothing is stored for that location.
					var extraction = await location.DownloadFullTextExtractionAsync(null, cancellationToken);
					results.Add(extraction ?? new FullTextExtraction { Location = location, Result = FullTextExtractionResult.NotExtracted, Info = string.Empty });
				}
			}
			else
			{
				// Other project types keep no full texts, so every file location is reported as
				// NotExtracted.
				results.AddRange(locations.Select(location => new FullTextExtraction { Location = location, Result = FullTextExtractionResult.NotExtracted, Info = string.Empty }));
			}

			return results;
		}

		public async Task<bool> HasNotExtractedFullTextsAsync(CancellationToken cancellationToken)
		{
			var results = await FetchFullTextExtractionResultsAsync(cancellationToken);
			// Loads every stored result first. For a project that keeps no full texts, the answer
			// is true as soon as it has any file location.
			return results.Any(result => result.Result == FullTextExtractionResult.NotExtracted);
		}

		#endregion
	}
}
