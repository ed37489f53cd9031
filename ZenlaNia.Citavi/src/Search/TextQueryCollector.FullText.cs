/*
 * Checks search terms against project entities and, for locations that link to files, against the
 * text inside those files. The three public methods apply a term as optional (add matching
 * entities), required (keep only matches) or prohibited (drop matches). Each first works out the
 * full-text location matches once, if the query is a full-text term. It then tests entities
 * property by property through IsTextMatchAsync, which looks at that precomputed list, ISBN or
 * GUID tokens, enum values, category hierarchies, and regex or culture-aware comparisons.
 * Full-text matches come from an index (SQL Server full-text query or the cloud search API) or
 * from reading local PDF, EPUB and IFilter-readable files in parallel. Crawl progress lives in
 * static fields shared by every crawl and reset at the start of each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using pdftron.PDF;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Search
{
	internal static class TextQueryCollector
	{
		#region Methods

		#region Methods (3)

		/// <summary>
		/// Starts one task per existing local file and waits for all of them. The result holds the
		/// matching locations in completion order, not input order, so callers should treat it only
		/// as a set.
		/// </summary>
		private static async Task<List<Location>> CrawlFullTextLocationsAsync(Project project, List<Location> locations, TermQuery termQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Worker tasks add to this list concurrently, which is why every Add below takes a
			// lock on it.
			var matches = new List<Location>();
			ResetProgress();
			var locationTasks = new List<Task>();

			foreach (var location in locations)
			{
				// A location whose resolved path is not on disk gets no task, so it counts neither
				// toward the progress total nor toward the matches.
				var path = UriUtility.GetLocalPathSafe(location.Address.Resolve());

				if (File.Exists(path))
				{
					// The extension is lowercased first, so ".PDF" and ".pdf" both take the PDF
					// branch; any extension other than .pdf and .epub goes to the IFilter reader.
					switch (Path.GetExtension(path).ToLowerInvariant())
					{
						case ".pdf":
							{
								// The PDF and EPUB checks are synchronous, so they run on the
								// thread pool to read several files at once. If the token is
								// already canceled, the task ends Canceled without running.
								locationTasks.Add(Task.Run(() =>
								{
									if (IsPdfFullTextMatch(path, termQuery, cancellationToken))
									{
										lock (matches)
											matches.Add(location);
									}
								}, cancellationToken)
									.ContinueWith(t =>
									{
										// ContinueWith without options runs for every outcome. A
										// fault is logged and the location neither matches nor
										// advances progress; a canceled task does nothing. Because
										// the continuation swallows these, Task.WhenAll below
										// completes normally and the crawl returns whatever
										// matched before cancellation.
										switch (t.Status)
										{
											case TaskStatus.Faulted:
												if (t.Exception != null)
													Telemetry.TrackException(t.Exception);
												break;
											case TaskStatus.RanToCompletion:
												progress.ReportSafe((string)location.Address, AdvanceAndGetProgress());
												break;
										}
									}));
								break;  
							}

						case ".epub":
							{
								locationTasks.Add(Task.Run(() =>
								{
									if (IsEPubFullTextMatch(path, termQuery, cancellationToken))
									{
										lock (matches)
											matches.Add(location);
									}
								}, cancellationToken)
									.ContinueWith(t =>
									{
										switch (t.Status)
										{
											case TaskStatus.Faulted:
												if (t.Exception != null)
													Telemetry.TrackException(t.Exception);
												break;
											case TaskStatus.RanToCompletion:
												progress.ReportSafe((string)location.Address, AdvanceAndGetProgress());
												break;
										}
									}));
								break;
							}

						default:
							{
								// The IFilter check is already asynchronous, so no Task.Run is
								// needed. Its bool result is only read here, and a match is
								// recorded only when it ran to completion.
								locationTasks.Add(IsIFilterFullTextMatch(path, termQuery, cancellationToken)
									.ContinueWith(t =>
									{
										switch (t.Status)
										{
											case TaskStatus.Faulted:
												if (t.Exception != null)
													Telemetry.TrackException(t.Exception);
												break;
											case TaskStatus.RanToCompletion:
												{
													if (t.Result)
													{
														lock (matches)
															matches.Add(location);
													}
													progress.ReportSafe((string)location.Address, AdvanceAndGetProgress());
													break;
												}
										}
									}));
								break;
							}
					}
				}
			}
			// The total is set only after every task has been created. Until then
			// AdvanceAndGetProgress returns 0, so a file that finishes early reports 0 percent.
			_progressTotalCount = locationTasks.Count;
			// This awaits the continuations, not the readers, so faults and cancellations in the
			// readers do not surface here.
			await Task.WhenAll(locationTasks);
			GC.Collect();
			return matches;
		}

		/// <summary>
		/// Gathers the locations hit directly plus every location of each hit reference, and keeps
		/// only electronic addresses with absolute, relative or attachment file links. Distinct
		/// drops a location reached both ways, and ordering by Id fixes the order in which tasks
		/// start.
		/// </summary>
		internal static Task<List<Location>> GetFullTextLocationsAsync(Project project, Dictionary<string, PropertyHit> hits, TermQuery termQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<Location> locations = hits.Where(hit => hit.Value.Item is Location)
				.Select(hit => (Location) hit.Value.Item)
				.Concat(hits.Where(hit => hit.Value.Item is Reference)
					.SelectMany(hit => ((Reference) hit.Value.Item).Locations, (hit, l) => l))
				.Where(location => location.LocationType == LocationType.ElectronicAddress
					&& (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
						|| location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile 
						|| location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri))
				.Distinct()
				.OrderBy(l => l.Id)
				.ToList();
			return GetFullTextLocationsAsync(project, locations, termQuery, progress, cancellationToken);
		}

		/// <summary>
		/// Only the Location and Reference entries of the typed lists feed the crawl; lists under
		/// other type keys are ignored. Filtering, de-duplication and ordering match the other
		/// overloads.
		/// </summary>
		internal static Task<List<Location>> GetFullTextLocationsAsync(Project project, Dictionary<Type, List<ICitaviEntity>> typedLists, TermQuery termQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<Location> locations = typedLists.Where(typedList => typedList.Key == typeof(Location))
				.SelectMany(typedList => typedList.Value, (typedList, value ) => (Location) value)
				.Concat(typedLists.Where(typedList => typedList.Key == typeof(Reference))
					.SelectMany(typedList => typedList.Value, (typedList, value) => new {typedList, value})
					.SelectMany(a => ((Reference) a.value).Locations, (a, location) => location))
				.Where(location => location.LocationType == LocationType.ElectronicAddress
					&& (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
						|| location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
						|| location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri))
				.Distinct()
				.OrderBy(l => l.Id)
				.ToList();
			return GetFullTextLocationsAsync(project, locations, termQuery, progress, cancellationToken);
		}

		/// <summary>
		/// Same selection as the property-hit overload, but it reads the entity straight from the
		/// Guid-keyed hits.
		/// </summary>
		internal static Task<List<Location>> GetFullTextLocationsAsync(Project project, Dictionary<Guid, ICitaviEntity> hits, TermQuery termQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<Location> locations = hits.Where(hit => hit.Value is Location)
				.Select(hit => (Location) hit.Value)
				.Concat(hits.Where(hit => hit.Value is Reference)
					.SelectMany(hit => ((Reference) hit.Value).Locations, (hit, location) => location))
				.Where(location => location.LocationType == LocationType.ElectronicAddress
					&& (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
						|| location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
						|| location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri))
				.Distinct()
				.OrderBy(l => l.Id)
				.ToList();
			return GetFullTextLocationsAsync(project, locations, termQuery, progress, cancellationToken);
		}

		/// <summary>
		/// Chooses the full-text source by project type. A null result means no full-text source,
		/// which IsTextMatchAsync treats as "no full-text match".
		/// </summary>
		internal static async Task<List<Location>> GetFullTextLocationsAsync(Project project, List<Location> locations, TermQuery termQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			switch (project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					return await CrawlFullTextLocationsAsync(project, locations, termQuery, progress, cancellationToken);

				case ProjectType.DesktopSqlServer:
					// Because && binds tighter than ||, this reads: crawl when the server has no
					// full-text search enabled, or when the term is an unparsed regex, which the
					// index query cannot evaluate.
					if (!project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled || termQuery.QueryType == QueryType.Text
						&& ((TextQuery) termQuery).TextTerm.IsUnparsedRegex)
						return await CrawlFullTextLocationsAsync(project, locations, termQuery, progress, cancellationToken);
					return await GetFullTextLocationsFromIndexedDatabaseAsync(project, locations, termQuery, cancellationToken);
					
					// Cloud projects always ask the search API. If file links are allowed, they
					// also crawl local files and append those hits to the indexed ones.
					case ProjectType.DesktopCloud:
						List<Location> matches = await GetFullTextLocationsFromIndexedDatabaseAsync(project, locations, termQuery, cancellationToken);
						if (CitaviEngine.AllowCloudProjectFileLinks)
						{
							if (matches == null)
								matches = new List<Location>();
							// Only absolute file URIs are crawled locally here. Attachment and
							// relative links are left to the cloud index.
							matches.AddRange(await CrawlFullTextLocationsAsync(project, 
								locations.Where(i => i.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri).ToList(), 
								termQuery, progress, cancellationToken));
						}
						return matches;

					default:
					// Other project types get null, so every full-text property test fails for
					// them.
					return null;
			}
		}

		/// <summary>
		/// Turns an index query into the project's Location objects. It returns an empty list,
		/// never null, when the index gives nothing.
		/// </summary>
		private static async Task<List<Location>> GetFullTextLocationsFromIndexedDatabaseAsync(Project project, List<Location> locations, TermQuery termQuery, CancellationToken cancellationToken)
		{
			var locationHits = new List<Location>();
			IEnumerable<Guid> locationIds = null;

			switch (project.ProjectType)
			{
				case ProjectType.DesktopSqlServer:
				{
					// The SQL Server index gets the term's original string unchanged, with no
					// prefix or whole-word handling done here.
					locationIds = await DbCommandHelper.ExecuteFullTextQueryAsync(termQuery.Term.OriginalString, project, cancellationToken);
					break;
				}

				case ProjectType.DesktopCloud:
				{
					try
					{
						string encodedQuery = HttpUtility.UrlEncode(termQuery.Term.OriginalString);

						// Unless whole-word matching is on, the term becomes a prefix search by
						// appending "*" once. For example, "gene" becomes "gene*", while "gene*"
						// stays as is.
						if ((QueryEngine.SearchTextMatchType & SearchTextMatchType.MatchWholeWord) != SearchTextMatchType.MatchWholeWord
							&& encodedQuery.Last() != '*')
							encodedQuery += "*";

						using (var httpResponseMessage = await CitaviWebApiClient.GetFromCitaviApiAsync(project.DesktopProjectConfiguration.CloudProjectInfo.CloudSearchWebApiClient, $@"QueryLocations?searchQuery={encodedQuery}&$select=id", true))
						{
							var jsonString = await httpResponseMessage.Content.ReadAsStringAsync();
							var jArray = JArray.Parse(jsonString);
							// The response is expected to be a JSON array of objects with an "Id"
							// string. The Select is lazy, but it works on the already parsed
							// array, so disposing the response first does no harm.
							locationIds = jArray.Children().Select(i => new Guid(i.SelectToken("Id").Value<string>()));
						}
					}
					catch (NotConnectedToCloudException e) when (termQuery.Term.Field == "full")
					{
						// happens when a cloud project in "offline mode" searched in citavi.
						// since cloud indexes fulltexts loosely, we cannot do anything locally.
						Telemetry.TrackException(e, SeverityLevel.Information);
					}
					break;
				}
			}

			// Stays null when the offline exception above was caught, and an empty list is
			// returned then.
			if (locationIds != null)
			{
				foreach (var locationId in locationIds)
				{
					// IDs that the loaded project does not know are skipped silently.
					var location = project.AllLocations.FindId(locationId);
					if (location != null)
						locationHits.Add(location);
				}
			}
			return locationHits;
		}

		/// <summary>
		/// Reads the whole text of the file through an IFilter reader and regex-matches it. The
		/// pattern rules are the same as in IsEPubFullTextMatch.
		/// </summary>
		private static async Task<bool> IsIFilterFullTextMatch(string path, TermQuery termQuery, CancellationToken cancellationToken)
		{
			var pattern = termQuery.Term.OriginalString;
			// An unparsed regex term loses its first three characters and the rest is used as a
			// raw regex, with no escaping and no word boundaries.
			if (termQuery.QueryType == QueryType.Text && ((TextQuery) termQuery).TextTerm.IsUnparsedRegex)
				pattern = pattern.Substring(3);
			else
			{
				var endsWithAsterisk = false;
				// A trailing "*" marks a prefix search: it is removed, and the word-boundary
				// wrapping below is then skipped.
				if (pattern.EndsWith("*"))
				{
					endsWithAsterisk = true;
					pattern = pattern.Substring(0, pattern.Length - 1);
				}

				// A term that was only "*" or blank can match nothing, so it returns false before
				// any file is opened.
				if (string.IsNullOrWhiteSpace(pattern))
					return false;

				// Plain terms are escaped and matched as whole words. For example, "climate"
				// becomes \bclimate\b and does not match "climates", while "clim*" becomes clim
				// and matches "climate".
				pattern = Regex.Escape(pattern);
				if (!endsWithAsterisk)
					pattern = @"\b" + pattern + @"\b";
			}

			cancellationToken.ThrowIfCancellationRequested();
			// The full text is loaded into memory before matching, so very large documents cost
			// memory in proportion to their extracted text.
			using (var textReader = new IFilterTextReader.FilterReader(path))
			{
				var fullText = await textReader.ReadToEndAsync();
				cancellationToken.ThrowIfCancellationRequested();
				var rx = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
				return rx.IsMatch(fullText);
			}
		}

		/// <summary>
		/// Same pattern rules as the IFilter check. The document is converted to plain text and
		/// matched case-insensitively and culture-invariantly.
		/// </summary>
		private static bool IsEPubFullTextMatch(string path, TermQuery termQuery, CancellationToken cancellationToken)
		{
			var pattern = termQuery.Term.OriginalString;
			string fullText;

			if (termQuery.QueryType == QueryType.Text && ((TextQuery) termQuery).TextTerm.IsUnparsedRegex)
				pattern = pattern.Substring(3);
			else
			{
				var endsWithAsterisk = false;
				if (pattern.EndsWith("*"))
				{
					endsWithAsterisk = true;
					pattern = pattern.Substring(0, pattern.Length - 1);
				}

				if (string.IsNullOrWhiteSpace(pattern))
					return false;

				pattern = Regex.Escape(pattern);
				if (!endsWithAsterisk)
					pattern = @"\b" + pattern + @"\b";
			}

			cancellationToken.ThrowIfCancellationRequested();
			// Cancellation is checked between opening, converting and matching, so a canceled
			// crawl stops between these steps but not inside them.
			var epub = Epub.Document.Open(path);
			cancellationToken.ThrowIfCancellationRequested();
			fullText = epub.Save(Epub.SaveFormat.Plain);
			cancellationToken.ThrowIfCancellationRequested();
			var rx = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			return rx.IsMatch(fullText);
		}
		/// <summary>
		/// Uses the PDF library's TextSearch instead of a regex over extracted text. Plain terms
		/// are searched as typed, with no word-boundary wrapping.
		/// </summary>
		private static bool IsPdfFullTextMatch(string path, TermQuery termQuery, CancellationToken cancellationToken)
		{
			// The mode passed to TextSearch is 0 for a plain phrase or a term that ended in "*",
			// and 1 for a regex term.
			var mode = 0;
			var pattern = termQuery.Term.OriginalString;
			if (termQuery.QueryType == QueryType.Text && ((TextQuery)termQuery).TextTerm.IsUnparsedRegex)
			{
				pattern = pattern.Substring(3);
				mode = 1;
			}
			else if (pattern.EndsWith("*"))
			{
				pattern = pattern.Substring(0, pattern.Length - 1);
				mode = 0;
			}

			// Unlike the other two checks, this blank test also applies to regex terms after their
			// prefix is removed.
			if (string.IsNullOrWhiteSpace(pattern))
				return false;

			cancellationToken.ThrowIfCancellationRequested();
			Pdf.Document document = null;

			try
			{
			document = new Pdf.Document(path);
			cancellationToken.ThrowIfCancellationRequested();
			using (var txtSearch = new TextSearch())
			{
				cancellationToken.ThrowIfCancellationRequested();
				// The search covers page 1 through the last page. If Begin fails, the file counts
				// as no match.
				if (!txtSearch.Begin(document, pattern, mode, 1, document.GetPageCount()))
					return false;
				var pageNumber = 1;
				string resultString, outStr;
				Highlights hlts;
				resultString = string.Empty;
				outStr = string.Empty;
				hlts = new Highlights();
				cancellationToken.ThrowIfCancellationRequested();
				// Run is called only once: the first hit settles the answer, so the remaining
				// pages are not searched after a match.
				var resultCode = txtSearch.Run(ref pageNumber, ref resultString, ref outStr, hlts);
				return resultCode == TextSearch.ResultCode.e_found;
			}
			}
			finally
			{
				// The document is disposed in finally, so it is released on a match, a miss, a
				// cancellation or an exception.
				document?.Dispose();
			}
		}

		/// <summary>
		/// Returns the integer percentage of files finished. For example, the 3rd of 8 files gives
		/// 3*100/8 = 37.
		/// </summary>
		private static int AdvanceAndGetProgress()
		{
			if (_progressTotalCount == 0)
				return 0;
			lock (_progressLocker)
			{
				_progressCounter++;
				return (_progressCounter*100)/_progressTotalCount;
			}
		}

		/// <summary>
		/// Called at the start of each crawl. Because the fields are static, overlapping crawls
		/// share and reset the same counters.
		/// </summary>
		private static void ResetProgress()
		{
			lock (_progressLocker)
			{
				_progressCounter = 0;
				_progressTotalCount = 0;
			}
		}

		#endregion Methods (3)

		#endregion Methods

		#region Fields

		/// <summary>
		/// Guards _progressCounter and _progressTotalCount across the crawl's worker continuations.
		/// </summary>
		static private object _progressLocker = new object();
		private static int _progressCounter;
		private static int _progressTotalCount;

		#endregion Fields

		#region Methods

		#region Methods (3)

		// Public Methods (3) 

		public static async Task CollectOptionalAsync(Dictionary<Guid, ICitaviEntity> hits,
			Dictionary<Type, List<ICitaviEntity>> typedLists, TextQuery textQuery,
			CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Adds each typed-list entity that matches the term to hits; this is the optional use
			// of the term. An empty term adds nothing.
			if (string.IsNullOrEmpty(textQuery.TextTerm.Text))
				return;

			// The project is taken from the first entity of the first non-empty typed list. With
			// no entities there is no project and no full-text lookup.
			var project = typedLists.Where(pair => pair.Value.Any()).Select(pair => pair.Value.First().Project).FirstOrDefault();
			List<Location> fullTextMatches = null;

			if (project != null && textQuery.IsFullTextTermQuery(project))
				fullTextMatches = await GetFullTextLocationsAsync(project, typedLists, (TermQuery) textQuery, progress, cancellationToken);

			// The loop runs on one thread-pool thread and awaits each match in turn, so hits is
			// never changed by two threads at once.
			await Task.Run(async () =>
			{
				foreach (var property in textQuery.TextTerm.VirtualSearchField.TextNumberDateProperties)
				{
					List<ICitaviEntity> typedList;
					if (typedLists.TryGetValue(property.ComponentType, out typedList))
					{
						foreach (var value in typedList)
						{
							cancellationToken.ThrowIfCancellationRequested();
							// Entities already in hits are not tested again, which also keeps Add
							// from throwing on a duplicate key.
							if (!hits.ContainsKey(value.Id) && await IsTextMatchAsync(textQuery, value, property, fullTextMatches, categoryHierarchyTextSearchInfo))
							{
								hits.Add(value.Id, value);
								// For a Guid-typed property, only the entity itself is added,
								// without its related entities.
								if (property.DataType != typeof (Guid))
								{
									switch (textQuery.TextTerm.VirtualSearchField.VirtualSearchFieldType)
									{
										case VirtualSearchFieldType.CreatedBy:
										case VirtualSearchFieldType.CreatedOrModifiedBy:
										case VirtualSearchFieldType.ModifiedBy:
											break;
										default:
											// Except for creator or modifier fields, a matching
											// reference also brings its filtered quotations that
											// are not yet in hits.
											var reference = value as Reference;
											if (reference != null)
												hits.AddRange(reference.QuotationsFiltered.Where(quotation => !hits.ContainsKey(quotation.Id)).Select(quotation => new KeyValuePair<Guid, ICitaviEntity>(quotation.Id, quotation)));
											break;
									}
									// A matching sub-entity, such as a location or quotation, also
									// brings its parent reference into hits.
									var subEntity = value as IReferenceSubEntity;
									if (subEntity != null && subEntity.Reference != null && !hits.ContainsKey(subEntity.Reference.Id))
										hits.Add(subEntity.Reference.Id, subEntity.Reference);
								}
							}
						}
					}
				}
			}, cancellationToken);
		}

		/// <summary>
		/// Keeps only the hits that match the term, either themselves or through a child; this is
		/// the required use of the term. An empty term leaves hits unchanged.
		/// </summary>
		public static async Task EnsureRequiredAsync(Dictionary<Guid, ICitaviEntity> hits, TextQuery textQuery, CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(textQuery.TextTerm.Text))
				return;

			var found = false;
			var removeList = new List<ICitaviEntity>();

			var project = hits.Select(pair => pair.Value.Project).FirstOrDefault();
			List<Location> fullTextMatches = null;

			if (project != null && textQuery.IsFullTextTermQuery(project))
				fullTextMatches = await GetFullTextLocationsAsync(project, hits, (TermQuery) textQuery, progress, cancellationToken);

			if (!found)
			{
				await Task.Run(async () =>
				{
					// Removals are collected and applied after the loop, because removing from a
					// dictionary while enumerating its Values throws InvalidOperationException.
					foreach (var value in hits.Values)
					{
						found = false;

						foreach (var property in textQuery.TextTerm.VirtualSearchField.TextNumberDateProperties)
						{
							// Entity types are compared exactly, so a subclass of a property's
							// component type is not tested directly.
							if (property.ComponentType == value.GetType())
							{
								cancellationToken.ThrowIfCancellationRequested();
								if (await IsTextMatchAsync(textQuery, value, property, fullTextMatches, categoryHierarchyTextSearchInfo))
								{
									found = true;
									break;
								}
							}
							else if (value is Reference)
							{
								// For creator or modifier fields, a reference is not judged by its
								// children; continue moves on to the next property.
								switch (textQuery.TextTerm.VirtualSearchField.VirtualSearchFieldType)
								{
									case VirtualSearchFieldType.CreatedBy:
									case VirtualSearchFieldType.CreatedOrModifiedBy:
									case VirtualSearchFieldType.ModifiedBy:
										continue;
								}
								var reference = (Reference)value;
								// A reference is kept if any of its locations, filtered quotations
								// or tasks matches a property of that child type. Break only
								// leaves the child loop, but found stays true for the rest of the
								// properties.
								if (property.ComponentType == typeof(Location))
								{
									foreach (var location in reference.Locations)
									{
										cancellationToken.ThrowIfCancellationRequested();
										if (await IsTextMatchAsync(textQuery, location, property, fullTextMatches, categoryHierarchyTextSearchInfo))
										{
											found = true;
											break;
										}
									}
								}
								else if (property.ComponentType == typeof(KnowledgeItem))
								{
									foreach (var quotation in reference.QuotationsFiltered)
									{
										cancellationToken.ThrowIfCancellationRequested();
										if (await IsTextMatchAsync(textQuery, quotation, property, fullTextMatches, categoryHierarchyTextSearchInfo))
										{
											found = true;
											break;
										}
									}
								}
								else if (property.ComponentType == typeof(TaskItem))
								{
									foreach (var task in reference.Tasks)
									{
										cancellationToken.ThrowIfCancellationRequested();
										if (await IsTextMatchAsync(textQuery, task, property, fullTextMatches, categoryHierarchyTextSearchInfo))
										{
											found = true;
											break;
										}
									}
								}
							}
						}
						// A hit for which no property matched, directly or through a child, is
						// removed.
						if (!found)
							removeList.Add(value);
					}
				}, cancellationToken);
			}
			foreach (var item in removeList)
				hits.Remove(item.Id);
		}

		/// <summary>
		/// Removes every hit that matches the term, directly or through a child; this is the
		/// prohibited use of the term. An empty term removes nothing.
		/// </summary>
		public static async Task ExcludeProhibitedAsync(Dictionary<Guid, ICitaviEntity> hits, TextQuery textQuery, CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(textQuery.TextTerm.Text))
				return;

			var removeList = new List<ICitaviEntity>();
			var project = hits.Select(pair => pair.Value.Project).FirstOrDefault();
			List<Location> fullTextMatches = null;

			if (project != null && textQuery.IsFullTextTermQuery(project))
				fullTextMatches = await GetFullTextLocationsAsync(project, hits, (TermQuery) textQuery, progress, cancellationToken);

            await Task.Run(async () =>
			{
				foreach (var value in hits.Values)
				{
					// The location full-name property is never used for exclusion.
					foreach (var property in textQuery.TextTerm.VirtualSearchField.TextNumberDateProperties.Except(LocationPropertyDescriptor.FullName))
					{
						cancellationToken.ThrowIfCancellationRequested();
						if (property.ComponentType == value.GetType())
						{
							if (await IsTextMatchAsync(textQuery, value, property, fullTextMatches, categoryHierarchyTextSearchInfo))
							{
								removeList.Add(value);
								break;
							}
						}
						else if (value is Reference)
						{
							switch (textQuery.TextTerm.VirtualSearchField.VirtualSearchFieldType)
							{
								case VirtualSearchFieldType.CreatedBy:
								case VirtualSearchFieldType.CreatedOrModifiedBy:
								case VirtualSearchFieldType.ModifiedBy:
									continue;
							}
							var reference = (Reference)value;
							if (property.ComponentType == typeof(Location))
							{
								foreach (var location in reference.Locations)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await IsTextMatchAsync(textQuery, location, property, fullTextMatches, categoryHierarchyTextSearchInfo))
									{
										// Break here leaves only the child loop, so a reference
										// can be added to removeList more than once. The second
										// Remove of the same Id just returns false.
										removeList.Add(value);
										break;
									}
								}
							}
							else if (property.ComponentType == typeof(KnowledgeItem))
							{
								foreach (var quotation in reference.QuotationsFiltered)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await IsTextMatchAsync(textQuery, quotation, property, fullTextMatches, categoryHierarchyTextSearchInfo))
									{
										removeList.Add(value);
										break;
									}
								}
							}
							else if (property.ComponentType == typeof(TaskItem))
							{
								foreach (var task in reference.Tasks)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await IsTextMatchAsync(textQuery, task, property, fullTextMatches, categoryHierarchyTextSearchInfo))
									{
										removeList.Add(value);
										break;
									}
								}
							}
						}
					}
				}

				// remove finally
				foreach (var item in removeList)
					hits.Remove(item.Id);
			});
		}

		#endregion Methods (3)

		#endregion Methods

		/// <summary>
		/// Holds the last category text resolved, with its category and hierarchy operator. It is
		/// passed between calls so the lookup runs again only when the term text changes.
		/// </summary>
		internal class CategoryHierarchyTextSearchInfo
		{
			#region Properties

			#region Properties (3) 

			// Public Properties (3) 

			public string Text { get; set; }
			public string HierarchyOperator { get; set; }
			public Category Category { get; set; }
			#endregion Properties (3)

			#endregion Propertie

			#region Constructors

			#region Constructors (1) 

			// Public Constructors (1) 

			public CategoryHierarchyTextSearchInfo() { }

			#endregion Constructors (1)

			#endregion Constructors
		} 

		#region Methods (5)

		/// <summary>
		/// Returns true when the property is a category property and the term names an existing
		/// category; isHit then gives the hierarchy result. False tells the caller to fall back to
		/// plain text matching.
		/// </summary>
		private static bool IsCategoryHierarchyMatch(ICitaviPropertyDescriptor property, ICitaviEntity item, TextQuery textQuery, CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, out bool isHit)
		{
			isHit = false;
			// ReSharper disable once MergeSequentialPatterns
			if (property == ReferencePropertyDescriptor.Categories || property == KnowledgeItemPropertyDescriptor.Categories)
			{
				var categorizable = item as ICategorizable;
				if (categorizable != null)
				{
					// This refreshes the cache in the shared info object, so the last resolved
					// text, category and operator carry over to later entities and properties.
					if (!textQuery.TextTerm.Text.Equals(categoryHierarchyTextSearchInfo.Text))
					{
						categoryHierarchyTextSearchInfo.Text = textQuery.TextTerm.Text;
						var result = TryGetCategory(categorizable.Project, categoryHierarchyTextSearchInfo.Text);
						categoryHierarchyTextSearchInfo.Category = result?.Item1;
						categoryHierarchyTextSearchInfo.HierarchyOperator = result?.Item2;
					}
					if (categoryHierarchyTextSearchInfo.Category != null)
					{
						foreach (var memberCategory in categorizable.Categories)
						{
							if (IsCategoryHierarchyMatch(categoryHierarchyTextSearchInfo.Category, memberCategory, textQuery.TextTerm.RelationalOperator, categoryHierarchyTextSearchInfo.HierarchyOperator))
							{
								isHit = true;
								break;
							}
						}
						// The category decided the match, whether or not any member category fit.
						return true;
					}
				}
			}
			else if (property is CategoryPropertyDescriptor)
			{
				var memberCategory = item as Category;
				if (memberCategory != null)
				{
					if (!textQuery.TextTerm.Text.Equals(categoryHierarchyTextSearchInfo.Text))
					{
						categoryHierarchyTextSearchInfo.Text = textQuery.TextTerm.Text;
						var result = TryGetCategory(memberCategory.Project, categoryHierarchyTextSearchInfo.Text);
						categoryHierarchyTextSearchInfo.Category = result?.Item1;
						categoryHierarchyTextSearchInfo.HierarchyOperator = result?.Item2;
					}

					if (categoryHierarchyTextSearchInfo.Category != null)
					{
						if (IsCategoryHierarchyMatch(categoryHierarchyTextSearchInfo.Category, memberCategory, textQuery.TextTerm.RelationalOperator, categoryHierarchyTextSearchInfo.HierarchyOperator))
							isHit = true;
						return true;
					}
				}
			}
			// Reached for other properties, for items of the wrong type, or when the term names no
			// category.
			return false;
		}

		/// <summary>
		/// Compares a member category with the queried one. Equals and None use the hierarchy
		/// operator; the other operators use the category ordering from CompareTo.
		/// </summary>
		internal static bool IsCategoryHierarchyMatch(Category queryCategory, Category memberCategory, RelationalOperator relationalOperator, string categoryHierarchyOperator = null)
		{
			switch (relationalOperator)
			{
				case RelationalOperator.None:
				case RelationalOperator.Equals:
					switch (categoryHierarchyOperator)
					{
						// With no hierarchy operator, only the very same category matches.
						case null:
						case "":
							if (queryCategory == memberCategory)
								return true;
							break;
						// "+" matches whatever IsAncestorOf accepts for the queried category.
						case "+":
							if (queryCategory.IsAncestorOf(memberCategory))
								return true;
							break;
						// "++" also needs IsAncestorOf, but explicitly excludes the queried
						// category itself.
						case "++":
							if (queryCategory != memberCategory && queryCategory.IsAncestorOf(memberCategory))
								return true;
							break;
					}
					break;
				// Hierarchy operators are ignored for ordered comparisons.
				case RelationalOperator.GreaterThan:
					if (memberCategory.CompareTo(queryCategory) > 0)
						return true;
					break;
				case RelationalOperator.GreaterThanOrEqual:
					if (memberCategory.CompareTo(queryCategory) >= 0)
						return true;
					break;
				case RelationalOperator.LessThan:
					if (memberCategory.CompareTo(queryCategory) < 0)
						return true;
					break;
				case RelationalOperator.LessThanOrEqual:
					if (memberCategory.CompareTo(queryCategory) <= 0)
						return true;
					break;
			}
			return false;
		}

		/// <summary>
		/// Decides whether one property of one entity matches the term. Tests run in order: entity
		/// and field check, full text, ISBN and GUID tokens, enum values, then string comparison by
		/// relational operator.
		/// </summary>
		private static async Task<bool> IsTextMatchAsync(TextQuery textQuery, ICitaviEntity citaviItem, ICitaviPropertyDescriptor property, List<Location> fullTextMatches, CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo)
		{
			// Entities or properties that the virtual search field does not cover never match.
			if (!textQuery.TextTerm.VirtualSearchField.IsEntityMatch(citaviItem, property))
				return false;

			// Full text is decided only by the precomputed list, and only for the plain operator;
			// a null list or any comparison operator means no match.
			if (property == LocationPropertyDescriptor.FullText)
				return textQuery.IsFullTextTermQuery(citaviItem.Project) && fullTextMatches != null && textQuery.TextTerm.RelationalOperator == RelationalOperator.None && fullTextMatches.Contains(citaviItem);

			var found = false;
			var value = string.Empty;

			switch (textQuery.TokenType)
			{
				case TokenType.Isbn:
					{
						// An ISBN token is compared as an ISBN only for the ISBN field. For other
						// fields it falls through to the checks below.
						if (textQuery.TextTerm.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.Isbn)
						{
							var isbn = textQuery.TextTerm.Isbn;
							var otherIsbnString = await property.GetValueAsStringAsync(citaviItem);
							var otherIsbn = new Isbn(otherIsbnString);
							return isbn.Equals(otherIsbn);
						}
						break;
					}
				case TokenType.Guid:
					{
						// A GUID token matches only when the property's string parses as a GUID
						// equal to the term's.
						value = await property.GetValueAsStringAsync(citaviItem);
						Guid c;
						if (!Guid.TryParse(value, out c))
							return false;
						return textQuery.TextTerm.Guid.Equals(c);
					}
			}

			// Enum values are compared as integers, and reference types by their id. A conversion
			// error is logged, and the code then falls through to string matching.
			if (textQuery.TextTerm.HasEnumValue)
			{
				try
				{
					int c;
					if (property == ReferencePropertyDescriptor.ReferenceType)
						c = (int) ((ReferenceType) property.GetValue(citaviItem)).ReferenceTypeId;
					else
						c = Convert.ToInt32(property.GetValue(citaviItem));
					switch (textQuery.TextTerm.RelationalOperator)
					{
						case RelationalOperator.None:
						case RelationalOperator.Equals:
							return c == Convert.ToInt32(textQuery.TextTerm.EnumValue);
						case RelationalOperator.GreaterThan:
							return c > Convert.ToInt32(textQuery.TextTerm.EnumValue);
						case RelationalOperator.GreaterThanOrEqual:
							return c >= Convert.ToInt32(textQuery.TextTerm.EnumValue);
						case RelationalOperator.LessThan:
							return c < Convert.ToInt32(textQuery.TextTerm.EnumValue);
						case RelationalOperator.LessThanOrEqual:
							return c <= Convert.ToInt32(textQuery.TextTerm.EnumValue);
					}
				}
				catch (Exception e)
				{
					Telemetry.TrackException(e);
				}
			}

			value = await property.GetValueAsStringAsync(citaviItem);
			// An empty property value is skipped unless the term is a regex, so a non-regex term
			// never matches an empty field.
			if (textQuery.TextTerm.IsUnparsedRegex || !string.IsNullOrEmpty(value))
			{
				switch (textQuery.TextTerm.RelationalOperator)
				{
					case RelationalOperator.Equals:
						if (IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found))
						{
							if (found)
								break;
						}
						// Equals needs exactly one regex match that spans the whole value. For
						// example, with the regex matching "Smith", the value "Smith" gives index
						// 0 and length 5 and matches, while "Smith, J." does not.
						var matchCollection = textQuery.TextTerm.Regex.Matches(value);
						found = matchCollection.Count == 1 && matchCollection[0].Index == 0 && matchCollection[0].Length == value.Length;
						break;
					case RelationalOperator.GreaterThan:
						if (IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found))
						{
							if (found)
								break;
						}
						// Ordered comparisons compare the raw value with the term text using the
						// current culture's string order.
						found = StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) > 0;
						break;
					case RelationalOperator.GreaterThanOrEqual:
						if (IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found))
						{
							if (found)
								break;
						}
						found = StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) >= 0;
						break;
					case RelationalOperator.LessThan:
						if (IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found))
						{
							if (found)
								break;
						}
						found = StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) < 0;
						break;
					case RelationalOperator.LessThanOrEqual:
						if (IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found))
						{
							if (found)
								break;
						}
						found = StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) <= 0;
						break;
					case RelationalOperator.None:
						// If both the value and the term are valid ISBNs, the stored value is
						// normalized through Isbn before the regex test.
						if (property.DataType == typeof(Isbn) && Isbn.IsValidIsbn(value) && Isbn.IsValidIsbn(textQuery.TextTerm.Text))
							value = new Isbn(value).Value;
						// If the category hierarchy did not decide a hit, the regex is tried
						// anywhere in the value.
						if (!IsCategoryHierarchyMatch(property, citaviItem, textQuery, categoryHierarchyTextSearchInfo, out found) || !found)
							found = textQuery.TextTerm.Regex.IsMatch(value);
						break;
				}
			}
			return found;
		}

		/// <summary>
		/// This regex is not anchored, so any text containing a digit, a dot or a plus passes the
		/// classification test.
		/// </summary>
		private static Regex _classificationRegex = new Regex("[0-9\\.\\+]+");

		/// <summary>
		/// Resolves a category from text that may end in "+" or "++". It returns the category with
		/// that operator, or null when no category is found.
		/// </summary>
		internal static Tuple<Category, string> TryGetCategory(Project project, string text)
		{
			string hierarchyOperator = null;
			// Up to two trailing "+" are removed, with whitespace trimmed after each. For example,
			// "Biology ++" gives "Biology" and "++", and "1.2+" gives "1.2" and "+". A lone "+" is
			// left as the text itself.
			if (text.Length > 1 && text.EndsWith("+"))
			{
				hierarchyOperator = "+";
				text = text.Substring(0, text.Length - 1).Trim();
				if (text.Length > 1 && text.EndsWith("+"))
				{
					hierarchyOperator = "++";
					text = text.Substring(0, text.Length - 1).Trim();
				}
			}
			var category = project.AllCategories.FindFullName(text);
			// The classification lookup is tried only when no category has that full name and the
			// text looks like a classification.
			if (category == null && _classificationRegex.IsMatch(text))
				category = project.AllCategories.FindClassification(text);
			return category != null ? Tuple.Create(category, hierarchyOperator) : null;
		}

		#endregion Methods
	}
}
