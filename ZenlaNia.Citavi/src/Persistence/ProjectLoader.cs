/*
 * Turns the result sets of an already opened DbDataReader into project entities and link rows and
 * hands them to Project.LoadBucket. LoadAsync walks the requested subsets in order and moves the
 * reader to the next result set between them. Each subset is dispatched either to
 * LoadEntitiesAsync, which builds one entity per row through a constructor delegate and the
 * subset's table field descriptors, or to one of the MN readers, which yield (id, id, index)
 * tuples. The caller must assign DataReader before any load call, and the result sets must arrive
 * in the same order as the subsets passed in. The scalar property readers instead return raw
 * column values paired with their descriptors.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Holds a single shared DbDataReader cursor that every method reads from, so calls must not be
	/// interleaved: each method consumes rows of whatever result set the reader is currently on.
	/// </summary>
	class ProjectLoader
	{
		/// <summary>
		/// Decides what LoadEntity does with each new entity: Unchanged leaves it alone, Added
		/// registers it with the project's PersistenceManager, and any other value makes LoadEntity
		/// throw.
		/// </summary>
		public Breeze.ContextProvider.EntityState InitialState { get; set; } = Breeze.ContextProvider.EntityState.Unchanged;

		public ProjectLoader(Project project)
		{
			Project = project;
		}

		/// <summary>
		/// Must be set and positioned on the first result set before LoadAsync; the loader advances
		/// it but never opens or disposes it.
		/// </summary>
		public DbDataReader DataReader { get; set; }
		public Project Project { get; private set; }
		/// <summary>
		/// Reads one result set per subset, and more for the subsets that span several, into
		/// Project.LoadBucket, reports progress per subset, then prepares the bucket. An unlisted
		/// subset throws NotImplementedException, and cancellation is checked after each subset as
		/// well as per row.
		/// </summary>
		internal async Task LoadAsync(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress, params CloudProjectSubset[] subsets)
		{
			var counter = 0;
			var total = subsets.Count();
			var isWebApi = false;

			foreach (var subset in subsets)
			{
				// The reader already starts on the first result set, so it is advanced only from
				// the second subset on; the cases that read extra result sets advance it
				// themselves, and this step then moves past their last one.
				if (counter > 0)
				{
					await DataReader.NextResultAsync(cancellationToken);
				}

				Telemetry.TrackTrace("Loading from DataReader", SeverityLevel.Verbose, ("Subset", subset));
				counter++;

				// Subsets are grouped by entity type; every variant of one type shares a
				// constructor, and only the subset value passed on changes which field descriptors
				// map the columns.
				switch (subset)
				{
					case CloudProjectSubset.AnnotationFull:
						Project.LoadBucket.AddEntities(await LoadEntitiesAsync<Annotation>((p, id) => new Annotation(p, id), subset, cancellationToken));
						break;
					case CloudProjectSubset.Category:
						Project.LoadBucket.AddEntities(await LoadEntitiesAsync<Category>((p, id) => new Category(p, id, false), subset, cancellationToken));

						// A Category subset is followed by a second result set holding the
						// category hierarchy, which must be read before the loop advances again.
						await DataReader.NextResultAsync(cancellationToken);

						// Passing true lets a null first column become Guid.Empty instead of
						// failing in GetGuid.
						var categorycategoryids = await LoadIndexedMNTableAsync(true, cancellationToken);
						if (categorycategoryids.Any())
						{
							Project.LoadBucket.CategoryCategoryIds.AddRange(categorycategoryids);
						}

						break;
					case CloudProjectSubset.CategoryWithoutHierarchy:
						var categories = await LoadEntitiesAsync<Category>((p, id) => new Category(p, id, false), subset, cancellationToken);
						if (categories.Any())
						{
							Project.LoadBucket.AddEntities(categories);
						}
						break;
					case CloudProjectSubset.EntityLinkCore:
					case CloudProjectSubset.EntityLinkCloudDbXml:
					case CloudProjectSubset.EntityLinkFullSQLite:
						var entityLinks = await LoadEntitiesAsync<EntityLink>((p, id) => new EntityLink(p, id), subset, cancellationToken);
						if (entityLinks.Any())
						{
							Project.LoadBucket.AddEntities(entityLinks);
						}
						break;
					case CloudProjectSubset.GroupCore:
					case CloudProjectSubset.GroupCloudDbXml:
					case CloudProjectSubset.GroupFull:
					case CloudProjectSubset.GroupReferencesKnowledgeItems:
						var groups = await LoadEntitiesAsync<Group>((p, id) => new Group(p, id), subset, cancellationToken);
						if (groups.Any())
						{
							Project.LoadBucket.AddEntities(groups);
						}
						break;
					case CloudProjectSubset.ImportGroupCore:
					case CloudProjectSubset.ImportGroupCloudDbXml:
					case CloudProjectSubset.ImportGroupFull:
						var importGroups = await LoadEntitiesAsync<ImportGroup>((p, id) => new ImportGroup(p, id), subset, cancellationToken);
						if (importGroups.Any())
						{
							Project.LoadBucket.AddEntities(importGroups);
						}
						break;
					case CloudProjectSubset.ImportGroupReference:
						var importGroupReferenceIds = await LoadMNTableAsync(cancellationToken);
						if (importGroupReferenceIds.Any())
						{
							Project.LoadBucket.ImportGroupReferenceIds.AddRange(importGroupReferenceIds);
						}
						break;
					case CloudProjectSubset.KeywordCore:
					case CloudProjectSubset.KeywordCloudDbXml:
					case CloudProjectSubset.KeywordFull:
					case CloudProjectSubset.KeywordReferencesKnowledgeItems:
						var keywords = await LoadEntitiesAsync<Keyword>((p, id) => new Keyword(p, id, false), subset, cancellationToken);
						if (keywords.Any())
						{
							Project.LoadBucket.AddEntities(keywords);
						}
						break;
					case CloudProjectSubset.KnowledgeItemEdit:
					case CloudProjectSubset.KnowledgeItemCloudDbXml:
					case CloudProjectSubset.KnowledgeItemFullSQLite:
					case CloudProjectSubset.KnowledgeItemFullDesktop:
					case CloudProjectSubset.KnowledgeItemFullWeb:
					case CloudProjectSubset.KnowledgeItemIdAndStaticIds:
					case CloudProjectSubset.KnowledgeItemQuotation:
						var knowledgeItems = await LoadEntitiesAsync<KnowledgeItem>((p, id) => new KnowledgeItem(p, id, false), subset, cancellationToken);
						if (knowledgeItems.Any())
						{
							Project.LoadBucket.AddEntities(knowledgeItems);
						}
						break;
					case CloudProjectSubset.KnowledgeItemCategory:
						var knowledgeItemCategoryIds = await LoadIndexedMNTableAsync(false, cancellationToken);
						if (knowledgeItemCategoryIds.Any())
						{
							Project.LoadBucket.KnowledgeItemCategoryIds.AddRange(knowledgeItemCategoryIds);
						}
						break;
					case CloudProjectSubset.KnowledgeItemGroup:
						var knowledgeItemGroupIds = await LoadMNTableAsync(cancellationToken);
						if (knowledgeItemGroupIds.Any())
						{
							Project.LoadBucket.KnowledgeItemGroupIds.AddRange(knowledgeItemGroupIds);
						}
						break;
					case CloudProjectSubset.KnowledgeItemKeyword:
						var knowledgeItemKeywordIds = await LoadIndexedMNTableAsync(false, cancellationToken);
						if (knowledgeItemKeywordIds.Any())
						{
							Project.LoadBucket.KnowledgeItemKeywordIds.AddRange(knowledgeItemKeywordIds);
						}
						break;
					case CloudProjectSubset.LibraryCore:
					case CloudProjectSubset.LibraryFull:
					case CloudProjectSubset.LibraryCloudDbXml:
					case CloudProjectSubset.LibraryLocations:
						// With isWebApi set, libraries go straight into the Libraries list;
						// otherwise they pass through AddEntities.
						if (isWebApi)
						{
							var libraries = await LoadEntitiesAsync<Library>((p, id) => new Library(p, id), subset, cancellationToken);
							if (libraries.Any())
							{
								Project.LoadBucket.Libraries.AddRange(libraries);
							}
						}
						else
						{
							// Libraries are sorted by _dataContractPriority before they are added,
							// so the bucket receives them in ascending priority order.
							Project.LoadBucket.AddEntities((await LoadEntitiesAsync<Library>((p, id) => new Library(p, id), subset, cancellationToken)).OrderBy(library => library._dataContractPriority));
						}
						break;

					case CloudProjectSubset.LocationAttachments:
					case CloudProjectSubset.LocationCloudDbXml:
					case CloudProjectSubset.LocationCore:
					case CloudProjectSubset.LocationFullSQLite:
					case CloudProjectSubset.LocationFullWeb:
					case CloudProjectSubset.LocationWithAnnotations:
						var locations = await LoadEntitiesAsync<Location>((p, id) => new Location(p, id, false), subset, cancellationToken);
						if (locations.Any())
						{
							Project.LoadBucket.AddEntities(locations);
						}
						break;
					case CloudProjectSubset.LocationFullDesktop:
						// This subset carries two result sets: libraries first, read with the
						// LibraryCore descriptors, then locations read with this subset's
						// descriptors.
						var libraries1 = await LoadEntitiesAsync<Library>((p, id) => new Library(p, id), CloudProjectSubset.LibraryCore, cancellationToken);
						if (libraries1.Any())
						{
							Project.LoadBucket.AddEntities(libraries1);
						}

						// Moves from the library rows to the location rows; without it the
						// locations would be parsed from an exhausted result set and the list
						// would come back empty.
						await DataReader.NextResultAsync();
						var locations1 = await LoadEntitiesAsync<Location>((p, id) => new Location(p, id, false), subset, cancellationToken);
						if (locations1.Any())
						{
							Project.LoadBucket.AddEntities(locations1);
						}
						break;
					case CloudProjectSubset.PeriodicalCore:
					case CloudProjectSubset.PeriodicalCloudDbXml:
					case CloudProjectSubset.PeriodicalFull:
					case CloudProjectSubset.PeriodicalReferences:
						var periodicals = await LoadEntitiesAsync<Periodical>((p, id) => new Periodical(p, id), subset, cancellationToken);
						if (periodicals.Any())
						{
							Project.LoadBucket.AddEntities(periodicals);
						}
						break;
					case CloudProjectSubset.PersonCore:
					case CloudProjectSubset.PersonCloudDbXml:
					case CloudProjectSubset.PersonFormatPublication:
					case CloudProjectSubset.PersonFull:
					case CloudProjectSubset.PersonReferencesSeriesTitles:
						var persons = await LoadEntitiesAsync<Person>((p, id) => new Person(p, id), subset, cancellationToken);
						if (persons.Any())
						{
							Project.LoadBucket.AddEntities(persons);
						}
						break;
					case CloudProjectSubset.PublisherCore:
					case CloudProjectSubset.PublisherCloudDbXml:
					case CloudProjectSubset.PublisherFull:
					case CloudProjectSubset.PublisherReferences:
						var publishers = await LoadEntitiesAsync<Publisher>((p, id) => new Publisher(p, id), subset, cancellationToken);
						if (publishers.Any())
						{
							Project.LoadBucket.AddEntities(publishers);
						}
						break;
					case CloudProjectSubset.ReferenceBibliography:
						var references = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						if (references.Any())
						{
							Project.LoadBucket.AddEntities(references);
						}
						break;
					case CloudProjectSubset.ReferenceAbstractToC:
					case CloudProjectSubset.ReferenceContent:
					case CloudProjectSubset.ReferenceCloudDbXml:
					case CloudProjectSubset.ReferenceFormatPublication:
					case CloudProjectSubset.ReferenceFullSQLite:
					case CloudProjectSubset.ReferenceFullWeb:
					case CloudProjectSubset.ReferenceIdAndStaticIds:
					case CloudProjectSubset.ReferenceIdentifiers:
					case CloudProjectSubset.ReferenceLocationsWithAnnotations:
					case CloudProjectSubset.ReferenceNotesLocationsTasks:
					case CloudProjectSubset.ReferenceSeriesTitlesPeriodicals:
					case CloudProjectSubset.ReferencePersons:
					case CloudProjectSubset.ReferenceQuotations:
					case CloudProjectSubset.ReferenceReferrals:
					case CloudProjectSubset.ReferenceShortTitle:
						var references1 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						if (references1.Any())
						{
							Project.LoadBucket.AddEntities(references1);
						}
						break;
					case CloudProjectSubset.ReferenceNavigation:
					case CloudProjectSubset.ReferenceShortTitleUpdate:
					case CloudProjectSubset.ReferenceTitle:
						// The first result set is read with this subset's descriptors and the
						// second with the ReferenceShortTitle descriptors; both lists go to the
						// bucket together if either has rows.
						var references2 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);

						await DataReader.NextResultAsync(cancellationToken);
						var references3 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), CloudProjectSubset.ReferenceShortTitle, cancellationToken);

						if (references2.Any() || references3.Any())
						{
							Project.LoadBucket.AddEntities(references2.Concat(references3));
						}
						break;
					case CloudProjectSubset.ReferenceAuthor:
						// With isWebApi set, author links are read as plain pairs with index 0;
						// otherwise the third column supplies the position. The other person and
						// publisher link cases below follow the same split.
						if (isWebApi)
						{
							var referenceAuthorIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceAuthorIds1.Any())
							{
								Project.LoadBucket.ReferenceAuthorIds.AddRange(referenceAuthorIds1);
							}
						}
						else
						{
							var referenceAuthorIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceAuthorIds2.Any())
							{
								Project.LoadBucket.ReferenceAuthorIds.AddRange(referenceAuthorIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferenceCategory:
						var referenceCategoryIds = await LoadMNTableAsync(cancellationToken);
						if (referenceCategoryIds.Any())
						{
							Project.LoadBucket.ReferenceCategoryIds.AddRange(referenceCategoryIds);
						}
						break;
					case CloudProjectSubset.ReferenceCollaborator:
						if (isWebApi)
						{
							var referenceCollaboratorIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceCollaboratorIds1.Any())
							{
								Project.LoadBucket.ReferenceCollaboratorIds.AddRange(referenceCollaboratorIds1);
							}
						}
						else
						{
							var referenceCollaboratorIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceCollaboratorIds2.Any())
							{
								Project.LoadBucket.ReferenceCollaboratorIds.AddRange(referenceCollaboratorIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferenceEditor:
						if (isWebApi)
						{
							var referenceEditorIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceEditorIds1.Any())
							{
								Project.LoadBucket.ReferenceEditorIds.AddRange(referenceEditorIds1);
							}
						}
						else
						{
							var referenceEditorIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceEditorIds2.Any())
							{
								Project.LoadBucket.ReferenceEditorIds.AddRange(referenceEditorIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferenceFullDesktop:
					case CloudProjectSubset.ReferenceFullExportCommon:
						// Four consecutive result sets are read with the same descriptors and
						// merged into one list; the reader is advanced between each, so the server
						// must send exactly four sets for this subset.
						var referencesfull1 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						await DataReader.NextResultAsync(cancellationToken);
						var referencesfull2 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						referencesfull1.AddRange(referencesfull2);

						await DataReader.NextResultAsync(cancellationToken);
						var referencesfull3 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						referencesfull1.AddRange(referencesfull3);

						await DataReader.NextResultAsync(cancellationToken);
						var referencesfull4 = await LoadEntitiesAsync<Reference>((p, id) => new Reference(p, id, false), subset, cancellationToken);
						referencesfull1.AddRange(referencesfull4);

						if (referencesfull1.Any())
						{
							// These references go directly into LoadBucket.References rather than
							// through AddEntities.
							Project.LoadBucket.References.AddRange(referencesfull1);
						}
						break;
					case CloudProjectSubset.ReferenceGroup:
						var referenceGroupIds = await LoadMNTableAsync(cancellationToken);
						if (referenceGroupIds.Any())
						{
							Project.LoadBucket.ReferenceGroupIds.AddRange(referenceGroupIds);
						}
						break;
					case CloudProjectSubset.ReferenceKeyword:
						var referenceKeywordIds = await LoadMNTableAsync(cancellationToken);
						if (referenceKeywordIds.Any())
						{
							Project.LoadBucket.ReferenceKeywordIds.AddRange(referenceKeywordIds);
						}
						break;
					case CloudProjectSubset.ReferenceOrganization:
						if (isWebApi)
						{
							var referenceOrganizationIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceOrganizationIds1.Any())
							{
								Project.LoadBucket.ReferenceOrganizationIds.AddRange(referenceOrganizationIds1);
							}
						}
						else
						{
							var referenceOrganizationIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceOrganizationIds2.Any())
							{
								Project.LoadBucket.ReferenceOrganizationIds.AddRange(referenceOrganizationIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferenceOthersInvolved:
						if (isWebApi)
						{
							var referenceOthersInvolvedIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceOthersInvolvedIds1.Any())
							{
								Project.LoadBucket.ReferenceOthersInvolvedIds.AddRange(referenceOthersInvolvedIds1);
							}
						}
						else
						{
							var referenceOthersInvolvedIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceOthersInvolvedIds2.Any())
							{
								Project.LoadBucket.ReferenceOthersInvolvedIds.AddRange(referenceOthersInvolvedIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferencePublisher:
						if (isWebApi)
						{
							var referencePublisherIds1 = await LoadMNTableAsync(cancellationToken);
							if (referencePublisherIds1.Any())
							{
								Project.LoadBucket.ReferencePublisherIds.AddRange(referencePublisherIds1);
							}
						}
						else
						{
							var referencePublisherIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referencePublisherIds2.Any())
							{
								Project.LoadBucket.ReferencePublisherIds.AddRange(referencePublisherIds2);
							}
						}
						break;
					case CloudProjectSubset.ReferenceReference:
						var referenceReferneceIds = await LoadMNTableAsync(cancellationToken);
						if (referenceReferneceIds.Any())
						{
							Project.LoadBucket.ReferenceReferenceIds.AddRange(referenceReferneceIds);
						}
						break;
					case CloudProjectSubset.ReferenceTranslator:
						if (isWebApi)
						{
							var referenceTranslatorIds1 = await LoadMNTableAsync(cancellationToken);
							if (referenceTranslatorIds1.Any())
							{
								Project.LoadBucket.ReferenceTranslatorsIds.AddRange(referenceTranslatorIds1);
							}
						}
						else
						{
							var referenceTranslatorIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (referenceTranslatorIds2.Any())
							{
								Project.LoadBucket.ReferenceTranslatorsIds.AddRange(referenceTranslatorIds2);
							}
						}
						break;
					case CloudProjectSubset.SeriesTitleCore:
					case CloudProjectSubset.SeriesTitleCloudDbXml:
					case CloudProjectSubset.SeriesTitleEditorsReferences:
					case CloudProjectSubset.SeriesTitleFull:
						var seriesTitles = await LoadEntitiesAsync<SeriesTitle>((p, id) => new SeriesTitle(p, id), subset, cancellationToken);
						if (seriesTitles.Any())
						{
							Project.LoadBucket.AddEntities(seriesTitles);
						}
						break;
					case CloudProjectSubset.SeriesTitleEditor:
						if (isWebApi)
						{
							var seriesTitleEditorIds1 = await LoadMNTableAsync(cancellationToken);
							if (seriesTitleEditorIds1.Any())
							{
								Project.LoadBucket.SeriesTitleEditorIds.AddRange(seriesTitleEditorIds1);
							}
						}
						else
						{
							var seriesTitleEditorIds2 = await LoadIndexedMNTableAsync(false, cancellationToken);
							if (seriesTitleEditorIds2.Any())
							{
								Project.LoadBucket.SeriesTitleEditorIds.AddRange(seriesTitleEditorIds2);
							}
						}
						break;
					case CloudProjectSubset.TaskItemCore:
					case CloudProjectSubset.TaskItemFull:
					case CloudProjectSubset.TaskItemCloudDbXml:
					case CloudProjectSubset.TaskItemNavigation:
					case CloudProjectSubset.TaskItemFullDesktop:
						var taskItems = await LoadEntitiesAsync<TaskItem>((p, id) => new TaskItem(p, id), subset, cancellationToken);
						if (taskItems.Any())
						{
							Project.LoadBucket.AddEntities(taskItems);
						}
						break;
					// Id-only subsets read nothing here; their rows stay unread and the
					// NextResultAsync at the top of the next iteration skips past them.
					case CloudProjectSubset.KnowledgeItemId:
						break;
					case CloudProjectSubset.ReferenceId:
						break;
					case CloudProjectSubset.TaskItemId:
						break;
					// Any subset not listed above stops the load with NotImplementedException.
					default:
						throw new NotImplementedException();
				}

				// Integer percentage of subsets done; for example 3 of 4 subsets gives 300 / 4 =
				// 75. The loop only runs with at least one subset, so total is never zero here.
				progress?.ReportSafe(counter * 100 / total);
				cancellationToken.ThrowIfCancellationRequested();
			}

			var isUnitTest = false;
			// The bucket is flagged for reordering and initialized, then the project's backing
			// field is cleared; Initialize has to run before the field is set to null, since it is
			// reached through Project.LoadBucket.
			if (!isWebApi && !isUnitTest)
			{
				Project.LoadBucket.NeedsReordering = true;
				Project.LoadBucket.Initialize();
				Project._loadBucket = null;
			}

			// A final fixed 95 is reported after all subsets, even when the per-subset reports
			// already reached 100.
			progress?.ReportSafe(95);
		}

		/// <summary>
		/// Collects column 0 of every remaining row in the current result set as a Guid; an empty
		/// result set yields an empty list.
		/// </summary>
		internal async Task<List<Guid>> LoadIdsAsync(CancellationToken cancellationToken)
		{
			var ids = new List<Guid>();

			while (await DataReader.ReadAsync(cancellationToken))
			{
				cancellationToken.ThrowIfCancellationRequested();

				ids.Add(DataReader.GetGuid(0));
			}

			return ids;
		}


		/// <summary>
		/// Reads every remaining row of the current result set and maps it through LoadEntity with
		/// the given subset's descriptors; it does not move to the next result set.
		/// </summary>
		internal async Task<List<T>> LoadEntitiesAsync<T>(Func<Project, Guid, T> itemConstructor, CloudProjectSubset subset, CancellationToken cancellationToken) where T : CitaviEntity
		{
			var entities = new List<T>();
			while (await DataReader.ReadAsync(cancellationToken))
			{
				cancellationToken.ThrowIfCancellationRequested();
				entities.Add(LoadEntity(itemConstructor, subset));
			}
			return entities;
		}

		internal T LoadEntity<T>(Func<Project, Guid, T> itemConstructor, CloudProjectSubset subset) where T : CitaviEntity
		{
			return LoadEntity(itemConstructor, subset, null);
		}
		/// <summary>
		/// Builds one entity from the current row. The id is in column 0, or in column 1 when
		/// column 0 does not parse as a Guid, and the subset's descriptors then fill the remaining
		/// columns by position. Descriptors listed in stepOver are left unset, but their columns
		/// are still counted.
		/// </summary>
		internal T LoadEntity<T>(Func<Project, Guid, T> itemConstructor, CloudProjectSubset subset, IEnumerable<ITableFieldDescriptor<T>> stepOver) where T : CitaviEntity
		{
			var index = 0;
			// Skips the descriptors that line up with the id column, and with the leading column
			// when there is one, so the descriptor at list position k always reads column k. For
			// example, when column 0 is not a Guid the id is read from column 1 and the first
			// value from column 2.
			var stepOverIndex = 1;

			// DataReader[index] is read as an object and stringified, so a Guid column or a
			// textual Guid both count as an id here.
			if (!Guid.TryParse(DataReader[index].ToString(), out Guid id))
			{
				index++;
				stepOverIndex++;
			}

			// The entity exists before any field is set, so SetValueFromDb writes into an already
			// constructed instance.
			var entity = itemConstructor(Project, DataReader.GetGuid(index));

			foreach (var tableFieldDescriptor in TableDescriptor.GetSubsetTableFieldDescriptors<T>(subset, true, false).Skip(stepOverIndex))
			{
				// Incremented before the skip checks, so a descriptor that is passed over still
				// uses up its column and later descriptors stay aligned.
				index++;

				try
				{
					// A null stepOver means no descriptor is skipped; the == true comparison turns
					// the null result into false.
					if (stepOver?.Contains(tableFieldDescriptor) == true)
					{
						continue;
					}

					// If the row has fewer columns than descriptors, the trailing descriptors are
					// left at whatever value the constructor gave them instead of failing.
					if (DataReader.FieldCount <= index)
					{
						continue;
					}

					tableFieldDescriptor.SetValueFromDb(entity, DataReader[index]);
				}
				catch (FormatException ex) when (Project.ProjectType == ProjectType.DesktopSQLite)
				{
					// For DesktopSQLite projects a FormatException is logged with the raw value
					// read as a string and replaced by ProjectDatabaseInconsistencyException. This
					// filter must stay before the general DesktopSQLite catch, which would
					// otherwise take these exceptions as well.
					Telemetry.TrackException(new GarretraExceptionTelemetry { Exception = ex, SeverityLevel = SeverityLevel.Error, Properties = { { "Type", typeof(T).Name }, { "FieldDescriptor", tableFieldDescriptor.FieldName.ToStringSafe() }, { "DB Value", DataReader.GetString(index) }, { "ID", DataReader[0].ToStringSafe() } } });
					throw new ProjectDatabaseInconsistencyException();
				}
				catch (Exception ex) when (Project.ProjectType == ProjectType.DesktopSQLite)
				{
					Telemetry.TrackException(new GarretraExceptionTelemetry { Exception = ex, SeverityLevel = SeverityLevel.Error, Properties = { { "Type", typeof(T).Name }, { "FieldDescriptor", tableFieldDescriptor.FieldName.ToStringSafe() }, { "DB Value", DataReader[index].ToStringSafe() }, { "ID", DataReader[0].ToStringSafe() } } });
					throw new ProjectDatabaseInconsistencyException();
				}
				catch (Exception ex)
				{
					// For other project types the failure is logged with entity type, field, raw
					// value and column 0, and the original exception is rethrown unchanged.
					Telemetry.TrackException(new GarretraExceptionTelemetry { Exception = ex, SeverityLevel = SeverityLevel.Error, Properties = { { "Type", typeof(T).Name }, { "FieldDescriptor", tableFieldDescriptor.FieldName.ToStringSafe() }, { "DB Value", DataReader[index].ToStringSafe() }, { "ID", DataReader[0].ToStringSafe() } } });
					throw;
				}

			}

			// Runs once per entity after all its fields are set, so anything TrackAdded reads from
			// the entity is already populated.
			switch (InitialState)
			{
				case Breeze.ContextProvider.EntityState.Unchanged:
					break;
				case Breeze.ContextProvider.EntityState.Added:
					Project.PersistenceManager.TrackAdded(entity);
					break;
				default:
					throw new NotImplementedException();
			}

			return entity;
		}

		/// <summary>
		/// Reads link rows as (first id, second id, position). A row with only two columns, or a
		/// null third column, gets position 0; for example (a, b, 3) becomes (a, b, 3) and (a, b)
		/// becomes (a, b, 0). With checkForDbNull set, a null first column becomes Guid.Empty.
		/// </summary>
		internal async Task<List<(Guid guidTable1, Guid guidTable2, int index)>> LoadIndexedMNTableAsync(bool checkForDbNull, CancellationToken cancellationToken)
		{
			var mnList = new List<(Guid guidTable1, Guid guidTable2, int index)>();

			while (await DataReader.ReadAsync(cancellationToken))
			{
				cancellationToken.ThrowIfCancellationRequested();

				if (checkForDbNull)
				{
					// The null check on column 0 has to come before GetGuid, which cannot read a
					// null value.
					mnList.Add((await DataReader.IsDBNullAsync(0, cancellationToken) ? Guid.Empty : DataReader.GetGuid(0), DataReader.GetGuid(1), DataReader.FieldCount == 2 || await DataReader.IsDBNullAsync(2, cancellationToken) ? 0 : Convert.ToInt32(DataReader[2])));
				}
				else
				{
					mnList.Add((DataReader.GetGuid(0), DataReader.GetGuid(1), DataReader.FieldCount == 2 || await DataReader.IsDBNullAsync(2, cancellationToken) ? 0 : Convert.ToInt32(DataReader[2])));
				}
			}

			return mnList;
		}
		/// <summary>
		/// Reads plain two-column link rows from the current result set; every tuple gets position
		/// 0, and any extra columns are ignored.
		/// </summary>
		internal async Task<List<(Guid guidTable1, Guid guidTable2, int index)>> LoadMNTableAsync(CancellationToken cancellationToken)
		{
			var mnList = new List<(Guid guidTable1, Guid guidTable2, int index)>();
			while (await DataReader.ReadAsync(cancellationToken))
			{
				cancellationToken.ThrowIfCancellationRequested();

				mnList.Add((DataReader.GetGuid(0), DataReader.GetGuid(1), 0));
			}
			return mnList;
		}

		/// <summary>
		/// Pairs the current row's columns with descriptors by position: column 0 for the id
		/// descriptor when one is given, then one column per scalar descriptor in the order they
		/// are passed in.
		/// </summary>
		internal List<PropertyValuePair<T>> LoadScalarPropertyValues<T>(IEnumerable<CitaviPropertyDescriptor<T>> scalarPropertyDescriptors, CitaviPropertyDescriptor<T> idPropertyDescriptor)
		{
			var values = new List<PropertyValuePair<T>>();

			var index = 0;

			// Without an id descriptor the scalar values start at column 0.
			if (idPropertyDescriptor is not null)
			{
				values.Add(new PropertyValuePair<T>(idPropertyDescriptor, DataReader[0]));
				index++;
			}

			foreach (var scalarPropertyDescriptor in scalarPropertyDescriptors)
			{
				var value = new PropertyValuePair<T>(scalarPropertyDescriptor, DataReader[index]);

				// EntityLink Source and Target each take two consecutive columns, joined as
				// "first:second". For example, with an id descriptor, a Source read from columns 1
				// and 2 becomes "x:y" and the next descriptor reads column 3.
				if (scalarPropertyDescriptor.Equals(EntityLinkPropertyDescriptor.Source)
					|| scalarPropertyDescriptor.Equals(EntityLinkPropertyDescriptor.Target))
				{
					index++;

					value.Value = $"{value.Value}:{DataReader[index]}";
				}
				values.Add(value);

				// Advances past the column just used; for Source and Target this is the second
				// step, after the one taken for their second column.
				index++;
			}

			return values;
		}

		/// <summary>
		/// Returns one list of property values per remaining row of the current result set. Only
		/// descriptors that have a table field are used, ordered by field name, so the query must
		/// return its columns in that same order after the optional id column.
		/// </summary>
		internal async Task<List<List<PropertyValuePair<T>>>> LoadScalarPropertyValuesMapAsync<T>(List<ICitaviPropertyDescriptorInternal> updatedPropertyDescriptors, CitaviPropertyDescriptor<T> idPropertyDescriptor, CancellationToken cancellationToken)
		{
			var map = new List<List<PropertyValuePair<T>>>();

			// Only process ITableFieldDescriptors
			var scalarPropertyDescriptors = updatedPropertyDescriptors.Select(updatedPropertyDescriptor => (updatedPropertyDescriptor, tableFieldDescriptor: updatedPropertyDescriptor.CorrespondingTableFieldDescriptor)).Where(tableFieldDescriptor => tableFieldDescriptor.tableFieldDescriptor is not null).OrderBy(tableFieldDescriptor => tableFieldDescriptor.tableFieldDescriptor.FieldName).Select(tableFieldDescriptor => tableFieldDescriptor.updatedPropertyDescriptor).Cast<CitaviPropertyDescriptor<T>>();

			// When no descriptor has a table field, the reader is not touched and an empty map is
			// returned, leaving the current result set unread.
			if (scalarPropertyDescriptors.Any())
			{
				while (await DataReader.ReadAsync(cancellationToken))
				{
					cancellationToken.ThrowIfCancellationRequested();

					// The same descriptor order is used for every row, so all inner lists have the
					// same length and positions.
					map.Add(LoadScalarPropertyValues(scalarPropertyDescriptors, idPropertyDescriptor));
				}
			}

			return map;
		}
	}
}
