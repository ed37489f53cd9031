/*
 * Extension helpers for the zip export. Filters over a project's locations and knowledge items
 * choose which attachments are kept, and the RemoveAll methods detach the rest from their
 * references and return those files' local paths to the caller. Zip helpers copy a directory tree
 * into an archive with progress reporting and cancellation. Other helpers build reference sets
 * from the current selection or from the Word add-in's bibliographies, check citation-key
 * templates and apply them to file names, wait for and save projects, and show logs and help text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls.Help;
using Path = System.IO.Path;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal static class Extensions
	{
		/// <summary>
		/// Lazily yields locations whose address has one of the given linked resource types; a null
		/// collection yields nothing.
		/// </summary>
		public static IEnumerable<Location>FilterByLinkedResourceType(this ProjectAllLocationsCollection locations, params LinkedResourceType[] linkedResourceTypes)
		{
			if (locations == null)
				yield break;

			if (linkedResourceTypes == null || linkedResourceTypes.Length == 0)
				locations.ToList();

			foreach (var location in locations)
				if (linkedResourceTypes.Contains(location.Address.LinkedResourceType))
					yield return location;
		}
		/// <summary>
		/// Yields only locations whose resolved local path is an existing file and whose extension,
		/// as Path.GetExtension returns it with the leading dot (".pdf"), is in the list; default
		/// string equality is used, so the case must agree.
		/// </summary>
		public static IEnumerable<Location> FilterByFileExtension(this ProjectAllLocationsCollection locations, params string[] extensions)
		{
			if (locations == null)
				yield break;

			if (extensions == null || extensions.Length == 0)
				locations.ToList();

			foreach (var location in locations)
			{
				var filePath = location.Address.Resolve().GetLocalPathSafe();
				if (!File.Exists(filePath))
					continue;

				if (extensions.Contains(Path.GetExtension(filePath)))
					yield return location;
			}
		}
		/// <summary>
		/// Keeps locations whose resolved local file exists and that still belong to a reference.
		/// </summary>
		public static IEnumerable<Location> FilterByPathExisting(this ProjectAllLocationsCollection locations)
		{
			if (locations == null)
				yield break;

			foreach (var location in locations)
			{
				var filePath = location.Address.Resolve().GetLocalPathSafe();
				if (!File.Exists(filePath) || location.Reference == null)
					continue;

				yield return location;
			}
		}
		/// <summary>
		/// Yields at most one location for each reference that has locations. A default stored in
		/// the project user settings wins; if its id matches none of the reference's locations,
		/// nothing is yielded and the computed default is not tried. Otherwise
		/// LocationCollectionUtility picks the default.
		/// </summary>
		public static IEnumerable<Location> FilterByDefaultFileLocation(this ProjectAllLocationsCollection locations)
		{
			foreach (var reference in locations.Project.References)
			{
				if (reference.Locations.Count == 0) continue;
				if (locations.Project.ProjectUserSettings.DefaultLocations.ContainsKey(reference.Id))
				{
					var defaultLocation = reference.Locations.FirstOrDefault(location => location.Id == locations.Project.ProjectUserSettings.DefaultLocations[reference.Id]);
					if (defaultLocation != null)
						yield return defaultLocation;
					continue;
				}

				var defaultlocation = LocationCollectionUtility.GetDefaultFileLocation(reference.Locations);
				if (defaultlocation != null)
					yield return defaultlocation;
			}
		}
		/// <summary>
		/// Maps each knowledge item used in the Word publication to the Location of the Annotation
		/// it links to through a "PdfKnowledgeItem" entity link (case-insensitive) whose source is
		/// the item itself; the target must be exactly of type Annotation. Items without such a
		/// link give null and are dropped, and Distinct keeps each location once.
		/// </summary>
		public static IEnumerable<Location> FilterByQuoted(this ProjectAllLocationsCollection collection, Project sourceProject)
		{
			var knowledgeItems = collection.Project.AllKnowledgeItems.FilterByContainsInWordPublication(sourceProject);
			return knowledgeItems.Select(knowledgeItem =>
				(knowledgeItem.EntityLinks.FirstOrDefault(entityLink => entityLink.Indication.Equals("PdfKnowledgeItem", StringComparison.OrdinalIgnoreCase) && entityLink.Source == knowledgeItem && entityLink.Target.GetType() == typeof(Annotation))?.Target as Annotation)?.Location)
				.Where(location => location != null).Distinct().ToList();
		}
		/// <summary>
		/// Detaches all locations of the given types from their references and returns their
		/// non-empty local paths.
		/// </summary>
		public static List<string> RemoveAllByLinkedResourceType(this ProjectAllLocationsCollection collection, params LinkedResourceType[] linkedResourceType)
		{
			// Materialized first, so the set of matches is fixed before any location is removed.
			var locationsByPathExisting = FilterByLinkedResourceType(collection, linkedResourceType).ToList();
			var locationsPath = new List<string>();
			foreach (var reference in collection.Project.References)
				for (int i = reference.Locations.Count - 1; i >= 0; i--)
				{
					var location = reference.Locations[i];
					if (locationsByPathExisting.Contains(location))
					{
						locationsPath.Add(location.Address.Resolve().GetLocalPathSafe());
						reference.Locations.Remove(location);
					}
				}
			// Locations that resolve to no path give null or empty strings; these are dropped
			// here, not reported.
			locationsPath.RemoveAll(s => string.IsNullOrEmpty(s));
			return locationsPath;
		}
		/// <summary>
		/// Detaches every file attachment that is not in locations, matched by Id, and returns the
		/// non-empty local paths of the detached files. Locations of other linked resource types
		/// are never removed.
		/// </summary>
		public static List<string> RemoveAllWhenNotIn(this ProjectAllLocationsCollection collection, IEnumerable<Location> locations)
		{
			var locationsPath = new List<string>();
			// An empty keep list removes nothing rather than everything; locations is enumerated
			// again for each candidate, so a lazy sequence is re-evaluated each time.
			if (locations.Count() == 0) return locationsPath;
			foreach (var reference in collection.Project.References)
			{
				// Copied to a list so the loop can remove from reference.Locations while
				// iterating.
				var referenceLocations = reference.Locations.ToList();
				foreach (var referenceLocation in referenceLocations)
				{
					if (!referenceLocation.IsCitaviFileAttachment()) continue;
					if (locations.Any(location => location.Id.Equals(referenceLocation.Id))) continue;
					locationsPath.Add(referenceLocation.Address.Resolve().GetLocalPathSafe());
					reference.Locations.Remove(referenceLocation);
				}
			}
			locationsPath.RemoveAll(s => string.IsNullOrEmpty(s));
			return locationsPath;
		}
		/// <summary>
		/// Pairs each knowledge item here with the first source-project item whose StaticIds are
		/// all contained in its own (a source item with no StaticIds matches any item). It then
		/// keeps the pairs whose source Id the Word add-in reports as used in the publication.
		/// </summary>
		public static List<KnowledgeItem> FilterByContainsInWordPublication(this ProjectAllKnowledgeItemsCollection collection, Project sourceProject)
		{
			Dictionary<Guid, KnowledgeItem> dictionary = new Dictionary<Guid, KnowledgeItem>();
			foreach (KnowledgeItem knowledgeItem in collection)
			{
				KnowledgeItem skn;
				if ((skn = sourceProject.AllKnowledgeItems.FirstOrDefault(skn => skn.StaticIds.All(staticId => knowledgeItem.StaticIds.Contains(staticId)))) == null)
					continue;

				// Dictionary.Add throws ArgumentException if two items here match the same source
				// item.
				dictionary.Add(skn.Id, knowledgeItem);
			}

			if (dictionary.Count == 0)
				new List<KnowledgeItem>();

			List<KnowledgeItem> list = dictionary.Where(pair => WordAddInBridge.ContainsPublicationKnowledgeItem(pair.Key)).Select(pair => pair.Value).ToList();

			return list;
		}
		/// <summary>
		/// Resolved local paths of file-type knowledge items, with no existence check and no
		/// filtering of empty paths.
		/// </summary>
		public static IEnumerable<string> FilterByKnowledgeItemTypeAsFilePathes(this CitaviEntityCollection<KnowledgeItem> collection)
		{
			var knowledgeItemsByFileExisting =
				collection.Where(knowledgeItem => knowledgeItem.KnowledgeItemType == KnowledgeItemType.File).
				Select(knowledgeItem => knowledgeItem.Address.Resolve().GetLocalPathSafe()).ToList();
			return knowledgeItemsByFileExisting;
		}
		/// <summary>
		/// Same filter as the location overload above, but yields the existing file paths instead
		/// of the locations.
		/// </summary>
		public static IEnumerable<string> FilterByPathExisting(this ReferenceLocationCollection locations)
		{
			if (locations == null)
				yield break;

			foreach (var location in locations)
			{
				var filePath = location.Address.Resolve().GetLocalPathSafe();
				if (!File.Exists(filePath) || location.Reference == null)
					continue;

				yield return filePath;
			}
		}
		/// <summary>
		/// Formats as "ShortTitle [#Id] &gt; FullName" for log messages; the location must have a
		/// Reference.
		/// </summary>
		public static string ToMessageString(this Location location)
		{
			return string.Format("{0} [#{1}] > {2}", location.Reference.ShortTitle, location.Reference.Id, location.FullName);
		}
		internal static bool IsCitaviFileAttachment(this Location location) => location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile;
		/// <summary>
		/// Loads key templates from templatePath into a fresh CitationKeyAssistant, renders the
		/// preview from the template for this reference's type and turns it into a valid file name.
		/// The Import result is not checked here; CheckIfTemplateValid reports it.
		/// </summary>
		public static string GetValidTitleByTemplate(this Reference reference, string templatePath)
		{
			var keyAssistant = new CitationKeyAssistant(new List<Reference>(), new KeyTemplateCollection());
			keyAssistant.KeyTemplates.Import(templatePath);
			return Path2.GetValidFileName(keyAssistant.GenerateTemplatePreview(keyAssistant.KeyTemplates[reference.ReferenceType.ReferenceTypeId], reference));
		}
		/// <summary>
		/// True only when Import reports success; any exception during construction or import
		/// yields false.
		/// </summary>
		public static bool CheckIfTemplateValid(this string templatePath)
		{
			try
			{
				var keyAssistant = new CitationKeyAssistant(new List<Reference>(), new KeyTemplateCollection());
				return keyAssistant.KeyTemplates.Import(templatePath);
			}
			catch (Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// A null project is a no-op; otherwise the token is passed to SaveAsync and the save is
		/// awaited.
		/// </summary>
		public static async Task TrySaveAsync(this Project project, System.Threading.CancellationToken cancellationToken)
		{
			if (project == null) return;
			await project.SaveAsync(cancellationToken);
		}
		/// <summary>
		/// Awaits all engine background tasks that belong to this project; with none, Task.WhenAll
		/// on the empty set completes at once.
		/// </summary>
		public static async Task WaitUntilAllBackgroundTasksCompletedAsync(this Project project)
		{
			if (project == null) return;
			await Task.WhenAll
			(
				CitaviEngine.BackgroundTasks
				.Where(backgroundTask => backgroundTask.Project == project)
				.Select(backgroundTask => backgroundTask.AwaitBackgroundTask())
			);
		}
		/// <summary>
		/// Word bibliography gives one set per bibliography, and the reference selection gives a
		/// single set from the main form's filtered references. Any other source type gives an
		/// empty list.
		/// </summary>
		public static IList<ExporterReferenceSet> GetExporterReferenceSetsBySourceType(this MainForm mainForm, SelectExportSourcePage_SourceType selectExportSourcePage_SourceType, ZenlaNia.Logging.BatchLogger logger)
		{
			switch (selectExportSourcePage_SourceType)
			{
				case SelectExportSourcePage_SourceType.WordBibliography:
					return GetExporterReferencesByWordAddIn(mainForm, logger);
				case SelectExportSourcePage_SourceType.CitaviReferenceSelection:
					return new List<ExporterReferenceSet> { new ExporterReferenceSet(mainForm.GetFilteredReferences()) };
			}
			return Enumerable.Empty<ExporterReferenceSet>().ToList();
		}
		private static List<ExporterReferenceSet> GetExporterReferencesByWordAddIn(MainForm mainForm, ZenlaNia.Logging.BatchLogger logger)
		{
			var exporterReferenceSets = new List<ExporterReferenceSet>();
			var wordAddInBibliography = WordAddInBridge.GetBibliographyDetails(mainForm.Project);
			// Sets are numbered from 1 in bibliography order. Each set takes the project
			// references, in project order, whose Id appears among that bibliography's citations,
			// so uncited references and unknown ids are skipped.
			for (int index = 0; index < wordAddInBibliography.Bibliographies.Count(); index++)
			{
				var bibliographyDetail = wordAddInBibliography.Bibliographies.ElementAt(index);
				var references = mainForm.Project.References.Where(
					reference => bibliographyDetail.BibliographyCitations.Any(wordBibliographyInfo => wordBibliographyInfo.ReferenceId.Equals(reference.Id)))
					.ToList();
				exporterReferenceSets.Add(new ExporterReferenceSet(index + 1, bibliographyDetail.Id, bibliographyDetail.CrossReferenceText, references));
			}
			// Logs each set's caption and cross-reference text once all sets are built.
			exporterReferenceSets.ForEach(exporterReferenceSet => logger.Log2(exporterReferenceSet.Caption + " (" + exporterReferenceSet.CrossReferenceText + ")", false, "GetExporterReferencesByWordAddIn"));
			return exporterReferenceSets;
		}
		public static void ShowLog(this ZenlaNia.Logging.BatchLogger batchLogger)
		{
			// GetTempFileName creates a unique .tmp file; the log is saved under that name with an
			// .html extension, so Process.Start opens it with the default HTML handler.
			var temporaryFilePath = Path.ChangeExtension(Path.GetTempFileName(), ".html");
			batchLogger.Save(temporaryFilePath);
			System.Diagnostics.Process.Start(temporaryFilePath);
		}
		/// <summary>
		/// Null or empty text clears the editor. Text detected as RTF goes to Rtf and anything else
		/// to Text; if the editor already holds the same content, the method returns before
		/// reapplying the default font and right indent.
		/// </summary>
		public static void SetHelpText2(this CitaviHelpBox citaviHelpBox, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				citaviHelpBox.TextEditor.Clear();
				return;
			}

			if (RtfUtility.IsRtf(text))
			{
				if (citaviHelpBox.TextEditor.Rtf == text)
					return;

				citaviHelpBox.TextEditor.Rtf = text;
			}
			else
			{
				if (citaviHelpBox.TextEditor.Text == text)
					return;

				citaviHelpBox.TextEditor.Text = text;
			}

			citaviHelpBox.TextEditor.ChangeFont(ZenlaNia.Environment.DefaultFont);

			if (citaviHelpBox.TextRightIndent != 0)
			{
				// Selecting everything applies the right indent to the whole text, and deselecting
				// afterwards leaves no visible selection.
				citaviHelpBox.TextEditor.SelectAll();
				citaviHelpBox.TextEditor.SelectionRightIndent = citaviHelpBox.TextRightIndent;
				citaviHelpBox.TextEditor.DeselectAll();
			}
		}
		/// <summary>
		/// Deletes, with their contents, all subdirectories whose name matches directoryName
		/// case-insensitively; when recursive is true, non-matching ones are searched too. An
		/// exception for one directory is swallowed so the others are still processed, and both
		/// DirectoryInfo objects are refreshed afterwards so their cached state reflects any
		/// deletion.
		/// </summary>
		public static void DeleteSubDirectory(this DirectoryInfo directoryInfo, string directoryName, bool recursive = true)
		{
			foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
			{
				try
				{
					if (!directory.Exists)
						continue;

					if (directory.Name.Equals(directoryName, StringComparison.OrdinalIgnoreCase))
						directory.Delete(true);
					else if (recursive)
						DeleteSubDirectory(directory, directoryName);
				}
				catch { }

				directoryInfo.Refresh();
				directory.Refresh();
			}
		}
		/// <summary>
		/// Recursively adds directoryInfo's subdirectories, then its files, beneath
		/// zipArchiveEntry, building names from its FullName, which ends in "/". The progress
		/// counter is passed by ref so every recursion level advances the same count, and it rises
		/// only for files.
		/// </summary>
		private static void CreateEntriesFromDirectory(this System.IO.Compression.ZipArchiveEntry zipArchiveEntry, DirectoryInfo directoryInfo, System.Threading.CancellationToken cancellationToken, ref int currentProgressOfTotalSubProgress, int totalSubProgress, Action<int, int> onSubProgressChanged)
		{
			foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
			{
				cancellationToken.ThrowIfCancellationRequested();

				// A trailing "/" makes this a directory entry, so "docs/" plus "img" becomes
				// "docs/img/".
				var directoryEntry = zipArchiveEntry.Archive.CreateEntry(zipArchiveEntry.FullName + directory.Name + "/");
				CreateEntriesFromDirectory(directoryEntry, directory, cancellationToken, ref currentProgressOfTotalSubProgress, totalSubProgress, onSubProgressChanged);
			}

			foreach (FileInfo file in directoryInfo.GetFiles())
			{
				cancellationToken.ThrowIfCancellationRequested();

				var fileEntry = zipArchiveEntry.Archive.CreateEntry(zipArchiveEntry.FullName + file.Name);

				using (System.IO.FileStream fileStream = System.IO.File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					// Carries the file's modification time over to the entry.
					fileEntry.LastWriteTime = file.LastWriteTime;
					using (Stream entryStream = fileEntry.Open())
					{
						fileStream.CopyTo(entryStream);
					}
				}
				currentProgressOfTotalSubProgress++;
				onSubProgressChanged?.Invoke(currentProgressOfTotalSubProgress, totalSubProgress);
			}
		}
		/// <summary>
		/// Adds the contents of the folder at filePath to the archive root, without a folder named
		/// after filePath itself. Files on all levels are counted first, so onSubProgressChanged
		/// gets (done, total) with a fixed total and is raised once per file. Cancellation throws
		/// OperationCanceledException and leaves the entries written so far in the archive.
		/// </summary>
		public static void CreatEntryFromDirectory(this System.IO.Compression.ZipArchive zipArchive, string filePath, System.Threading.CancellationToken cancellationToken, Action<int, int> onSubProgressChanged = null)
		{
			var totalSubProgress = Directory.GetFiles(filePath, "*", SearchOption.AllDirectories).Count();

			int currentProgressOfTotalSubProgress = 0;

			foreach (var directory in Directory.GetDirectories(filePath).Select(p => new DirectoryInfo(p)))
			{
				cancellationToken.ThrowIfCancellationRequested();

				var dirEntry = zipArchive.CreateEntry(directory.Name + "/");
				CreateEntriesFromDirectory(dirEntry, directory, cancellationToken, ref currentProgressOfTotalSubProgress, totalSubProgress, onSubProgressChanged);
			}

			foreach (var file in Directory.GetFiles(filePath))
			{
				cancellationToken.ThrowIfCancellationRequested();

				System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(zipArchive, file, System.IO.Path.GetFileName(file));
				currentProgressOfTotalSubProgress++;
				onSubProgressChanged?.Invoke(currentProgressOfTotalSubProgress, totalSubProgress);
			}
		}
		/// <summary>
		/// Converts through Convert.ChangeType, so obj must implement IConvertible unless it
		/// already is a T; otherwise InvalidCastException is thrown.
		/// </summary>
		public static T As<T>(this object obj)
		{
			return (T)Convert.ChangeType(obj, typeof(T));
		}
		/// <summary>
		/// Repeats Replace until oldValue no longer occurs, so occurrences created by a replacement
		/// are replaced too: "aaa" with "aa" to "a" becomes "aa" after one pass and "a" after the
		/// second.
		/// </summary>
		public static string ReplaceAll(this string strg, string oldValue, string newValue)
		{
			while (strg.Contains(oldValue))
				strg = strg.Replace(oldValue, newValue);
			return strg;
		}
		/// <summary>
		/// A null source is ignored, and any exception thrown by Cancel, such as from a disposed
		/// source or a failing registered callback, is swallowed.
		/// </summary>
		public static void CancelWithSupressingException(this System.Threading.CancellationTokenSource cancellationTokenSource)
		{
			try
			{
				cancellationTokenSource?.Cancel();
			}
			catch (Exception)
			{
			}
		}
	}
}
