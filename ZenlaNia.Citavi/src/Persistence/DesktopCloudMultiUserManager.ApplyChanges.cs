/*
 * Applies a cloud diff to the open project in one synchronous pass while the persistence manager's
 * IsMultiUserSync flag is raised. ExecuteAsync fixes the order: deletions by entity name through
 * Delete, then the category tree (either a full rebuild from MergeCategoryHierarchy or plain
 * property updates), then inserts through Insert and updates through Update. Insert and Update
 * both dispatch on the entity type's simple name to per-type handlers, and cross-entity fix-ups
 * follow. Insert pairs each token with its Guid id, while Update turns tokens into property/value
 * lists through ToPropertyValuesMap. Unknown entity names and types are logged through Telemetry
 * and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
	{
		/// <summary>
		/// Applies one cloud diff (or a restore change map) to the project: deletions, inserts and
		/// updates per entity type, in the fixed entity order, then the category tree and the link
		/// fix-ups; the project's changeset moves to <paramref name="changeset"/> only after every
		/// step succeeded, so a failed pass fetches the same changes again.
		/// </summary>
		/// <param name="inserted">Inserted entity tokens grouped by entity type.</param>
		/// <param name="updated">Updated entity tokens grouped by entity type.</param>
		/// <param name="deleted">Ids of deleted entities grouped by entity name.</param>
		/// <param name="refreshCategoriesHierarchy">The diff asks for the category tree to be rebuilt.</param>
		/// <param name="addDeletedToRecycleBin">Remotely deleted entities go to the local recycle bin.</param>
		public async Task ExecuteAsync(
			IEnumerable<IGrouping<Type, JToken>> inserted,
			IEnumerable<IGrouping<Type, JToken>> updated,
			IEnumerable<IGrouping<string, Guid>> deleted,
			long changeset,
			bool refreshCategoriesHierarchy,
			bool addDeletedToRecycleBin,
			CancellationToken cancellationToken)
		{
			// The previous flag value is restored in finally, so a failed or cancelled pass leaves
			// the manager's flag as it found it.
			var wasMultiUserSync = Project.PersistenceManager.IsMultiUserSync;
			try
			{
				Project.PersistenceManager.IsMultiUserSync = true;

				// Null groupings become empty lists; each list is built once because it is
				// enumerated again by the category filters and by the insert and update loops.
				var insertGroups = (inserted ?? Enumerable.Empty<IGrouping<Type, JToken>>()).ToList();
				var updateGroups = (updated ?? Enumerable.Empty<IGrouping<Type, JToken>>()).ToList();
				var deleteGroups = (deleted ?? Enumerable.Empty<IGrouping<string, Guid>>()).ToList();

				// Deletions first (as in the database sync): an insert may reuse a key that a
				// deleted entity held.
				foreach (var group in deleteGroups)
				{
					// Cancellation throws before the next group and leaves earlier groups applied;
					// the changeset is not advanced, and finally still resets the flag.
					cancellationToken.ThrowIfCancellationRequested();
					Delete(group.Key, group.ToList(), addDeletedToRecycleBin);
				}

				// Categories are placed through the tree (parent and index), not one by one.
				var categoryInserts = insertGroups.Where(group => group.Key == typeof(Category)).SelectMany(group => group).ToList();
				var categoryUpdates = updateGroups.Where(group => group.Key == typeof(Category)).SelectMany(group => group).ToList();
				// Deletions are keyed by entity name rather than Type, so Category is matched by
				// name ignoring case.
				var categoryDeletions = deleteGroups.Where(group => string.Equals(group.Key, nameof(Category), StringComparison.OrdinalIgnoreCase)).SelectMany(group => group).ToList();

				// A property present with a JSON null value still yields a token, so an update
				// that sets ParentCategory to null forces the rebuild; an update carrying only
				// Name goes to UpdateCategories instead.
				var isCategoryHierarchyUpdateRequired = refreshCategoriesHierarchy ||
					categoryInserts.Any() ||
					categoryDeletions.Any() ||
					categoryUpdates.Any(token => token.SelectToken("ParentCategory") != null || token.SelectToken("Index") != null);

				if (isCategoryHierarchyUpdateRequired)
				{
					// The rebuild receives the whole tree, not just the changed categories, and
					// category deletions take effect only through it.
					UpdateCategoryHierarchy(MergeCategoryHierarchy(categoryInserts.Concat(categoryUpdates), categoryDeletions));
				}
				else if (categoryUpdates.Any())
				{
					// With no tree change, category updates are applied as plain property lists,
					// as other types are in Update.
					UpdateCategories(ToPropertyValuesMap(categoryUpdates, CategoryPropertyDescriptor.TryGetPropertyDescriptor));
				}

				// Category groups are skipped because the tree step above already handled them, so
				// the tree is in place before other inserts and updates run.
				foreach (var group in insertGroups.Where(group => group.Key != typeof(Category)))
				{
					cancellationToken.ThrowIfCancellationRequested();
					Insert(group.Key, group.ToList());
				}

				foreach (var group in updateGroups.Where(group => group.Key != typeof(Category)))
				{
					cancellationToken.ThrowIfCancellationRequested();
					Update(group.Key, group.ToList());
				}

				// These resolve links between entities that may have arrived in different groups.
				SetParentReferences();
				UpdateKeywordKnowledgeItemsWithConflictHandling();
				UpdateCategoryKnowledgeItemsWithConflictHandling();
				SortReferenceQuotations();
				SortLibraries();

				Project.PersistenceManager.Changeset = changeset;

				// Modified entries without original values carry nothing to save.
				Project.PersistenceManager.ChangeMap.RemoveAll(pair => pair.Value.EntityState == EntityState.Modified && pair.Value.OriginalValuesMap.Any() == false);

				// No step above awaits; this line keeps the method async, so an exception thrown
				// above reaches the caller through the returned task rather than at the call
				// itself.
				await Task.CompletedTask;
			}
			finally
			{
				Project.PersistenceManager.IsMultiUserSync = wasMultiUserSync;
			}
		}

		#region Deletions

		/// <summary>
		/// Each case looks up the given ids among the project's entities of that type and passes
		/// the list, with the recycle-bin choice, to that type's Delete overload. The string switch
		/// is case-sensitive.
		/// </summary>
		private void Delete(string entityName, List<Guid> ids, bool addToRecycleBin)
		{
			switch (entityName)
			{
				case nameof(Annotation): Delete(GetEntitiesById<Annotation>(ids).ToList(), addToRecycleBin); break;
				case nameof(EntityLink): Delete(GetEntitiesById<EntityLink>(ids).ToList(), addToRecycleBin); break;
				case nameof(Group): Delete(GetEntitiesById<Group>(ids).ToList(), addToRecycleBin); break;
				case nameof(ImportGroup): Delete(GetEntitiesById<ImportGroup>(ids).ToList(), addToRecycleBin); break;
				case nameof(Keyword): Delete(GetEntitiesById<Keyword>(ids).ToList(), addToRecycleBin); break;
				case nameof(KnowledgeItem): Delete(GetEntitiesById<KnowledgeItem>(ids).ToList(), addToRecycleBin); break;
				case nameof(Library): Delete(GetEntitiesById<Library>(ids).ToList(), addToRecycleBin); break;
				case nameof(Location): Delete(GetEntitiesById<Location>(ids).ToList(), addToRecycleBin); break;
				case nameof(Periodical): Delete(GetEntitiesById<Periodical>(ids).ToList(), addToRecycleBin); break;
				case nameof(Person): Delete(GetEntitiesById<Person>(ids).ToList(), addToRecycleBin); break;
				case nameof(Publisher): Delete(GetEntitiesById<Publisher>(ids).ToList(), addToRecycleBin); break;
				case nameof(Reference): Delete(GetEntitiesById<Reference>(ids).ToList(), addToRecycleBin); break;
				case nameof(SeriesTitle): Delete(GetEntitiesById<SeriesTitle>(ids).ToList(), addToRecycleBin); break;
				case nameof(TaskItem): Delete(GetEntitiesById<TaskItem>(ids).ToList(), addToRecycleBin); break;
				case nameof(Category):
					// Removed through the category tree (ExecuteAsync -> MergeCategoryHierarchy).
					break;
				default:
					// An unknown name deletes nothing: a warning with the name and the id count is
					// logged, and the pass continues.
					Telemetry.TrackTrace("DesktopCloudMultiUserManager: deletion of unknown entity ignored", SeverityLevel.Warning, ("EntityName", entityName), ("Count", ids.Count));
					break;
			}
		}

		#endregion

		#region Inserts

		/// <summary>
		/// Dispatches on Type.Name, so two types that share a simple name take the same case.
		/// </summary>
		private void Insert(Type entityType, List<JToken> tokens)
		{
			// Every token must carry an Id string in Guid form; otherwise this line throws before
			// any entity of the group is added, and the whole pass fails.
			var inserts = tokens.Select(token => (id: new Guid(token.SelectToken("Id").Value<string>()), token)).ToList();

			switch (entityType.Name)
			{
				case nameof(Annotation):
					// The arguments are the local id lookup for the type, the type's
					// property-descriptor lookup and an optional per-entity function; Annotation,
					// EntityLink, Group and ImportGroup pass null for that function.
					InsertAnnotations(CleanupAndConvertInsertionTokens<Annotation>(inserts, id => Project.AllAnnotations.FindId(id), AnnotationPropertyDescriptor.TryGetPropertyDescriptor, null));
					break;
				case nameof(EntityLink):
					var links = CleanupAndConvertInsertionTokens<EntityLink>(inserts, id => Project.EntityLinks.FindId(id), EntityLinkPropertyDescriptor.TryGetPropertyDescriptor, null);
					// Links go straight into the project's EntityLinks collection, and the call is
					// skipped when nothing was converted.
					if (links.Any())
						Project.EntityLinks.AddItemRange(links);
					break;
				case nameof(Group):
					InsertGroupsWithConflictHandling(CleanupAndConvertInsertionTokens<Group>(inserts, id => Project.Groups.FindId(id), GroupPropertyDescriptor.TryGetPropertyDescriptor, null));
					break;
				case nameof(ImportGroup):
					InsertImportGroups(CleanupAndConvertInsertionTokens<ImportGroup>(inserts, id => Project.ImportGroups.FindId(id), ImportGroupPropertyDescriptor.TryGetPropertyDescriptor, null));
					break;
				case nameof(Keyword):
					// The lambda maps each type's WillUpdateMultiUserChanges result, whose tuple
					// member names differ per type, to one (pair, flag) shape.
					InsertKeywordsWithConflictHandling(CleanupAndConvertInsertionTokens<Keyword>(inserts, id => Project.Keywords.FindId(id), KeywordPropertyDescriptor.TryGetPropertyDescriptor,
						(keyword, values) => keyword.WillUpdateMultiUserChanges(values).Select(item => (item.pair, item.willUpdate))));
					break;
				case nameof(KnowledgeItem):
					InsertKnowledgeItems(CleanupAndConvertInsertionTokens<KnowledgeItem>(inserts, id => Project.AllKnowledgeItems.FindId(id), KnowledgeItemPropertyDescriptor.TryGetPropertyDescriptor,
						(knowledgeItem, values) => knowledgeItem.WillUpdateMultiUserChanges(values).Select(item => (item.PropertyValue, item.WillUpdate))));
					break;
				case nameof(Library):
					InsertLibrariesWithConflictHandling(CleanupAndConvertInsertionTokens<Library>(inserts, id => Project.Libraries.FindId(id), LibraryPropertyDescriptor.TryGetPropertyDescriptor,
						(library, values) => library.WillUpdateMultiUserChanges(values).Select(item => (item.propertyValuePair, item.WillUpdate))));
					break;
				case nameof(Location):
					InsertLocations(CleanupAndConvertInsertionTokens<Location>(inserts, id => Project.AllLocations.FindId(id), LocationPropertyDescriptor.TryGetPropertyDescriptor,
						(location, values) => location.WillUpdateMultiUserChanges(values).Select(item => (item.propertyValue, item.willUpdate))));
					break;
				case nameof(Periodical):
					InsertPeriodicalsWithConflictHandling(CleanupAndConvertInsertionTokens<Periodical>(inserts, id => Project.Periodicals.FindId(id), PeriodicalPropertyDescriptor.TryGetPropertyDescriptor,
						(periodical, values) => periodical.WillUpdateMultiUserChanges(values).Select(item => (item.PropertyValuePair, item.WillUpdate))));
					break;
				case nameof(Person):
					InsertPersonsWithConflictHandling(CleanupAndConvertInsertionTokens<Person>(inserts, id => Project.Persons.FindId(id), name => PersonPropertyDescriptor.TryGetPropertyDescriptor(name),
						(person, values) => person.WillUpdateMultiUserChanges(values).Select(item => (item.change, item.willBeUpdated))));
					break;
				case nameof(Publisher):
					InsertPublishersWithConflictHandling(CleanupAndConvertInsertionTokens<Publisher>(inserts, id => Project.Publishers.FindId(id), PublisherPropertyDescriptor.TryGetPropertyDescriptor,
						(publisher, values) => publisher.WillUpdateMultiUserChanges(values).Select(item => (item.pair, item.willUpdate))));
					break;
				case nameof(Reference):
					// ParentReference is taken out of the token and applied after all inserts
					// (SetParentReferences), as the parent may arrive later in the same diff.
					InsertReferences(CleanupAndConvertInsertionTokens<Reference>(inserts, id => Project.References.FindId(id), ReferencePropertyDescriptor.TryGetPropertyDescriptor,
						(reference, values) => reference.WillUpdateMultiUserChanges(values).Select(item => (item.propertyValuePair, item.willUpdate)), HandleReferenceInserts));
					break;
				case nameof(SeriesTitle):
					InsertSeriesTitlesWithConflictHandling(CleanupAndConvertInsertionTokens<SeriesTitle>(inserts, id => Project.SeriesTitles.FindId(id), SeriesTitlePropertyDescriptor.TryGetPropertyDescriptor,
						(seriesTitle, values) => seriesTitle.WillUpdateMultiUserChanges(values).Select(item => (item.propertyValue, item.willUpdate))));
					break;
				case nameof(TaskItem):
					InsertTaskItems(CleanupAndConvertInsertionTokens<TaskItem>(inserts, id => Project.AllTaskItems.FindId(id), TaskItemPropertyDescriptor.TryGetPropertyDescriptor,
						(taskItem, values) => taskItem.WillUpdateMultiUserChanges(values).Select(item => (item.propertyValuePair, item.willUpdate))));
					break;
				default:
					// A type name without a case only logs a warning, and its tokens are dropped.
					Telemetry.TrackTrace("DesktopCloudMultiUserManager: insert of unknown entity type ignored", SeverityLevel.Warning, ("Type", entityType.Name), ("Count", tokens.Count));
					break;
			}
		}

		#endregion

		#region Updates

		/// <summary>
		/// Turns each token into a list of property/value pairs through GetPropertyValues. The
		/// updateHandler takes the token, a property and the pair list, and is passed only for
		/// EntityLink and Reference. A list with no pair whose Property prints as "Id" is dropped
		/// without notice.
		/// </summary>
		private List<List<PropertyValuePair<T>>> ToPropertyValuesMap<T>(
			IEnumerable<JToken> tokens,
			Func<string, CitaviPropertyDescriptor<T>> propertyDescriptorExtractor,
			Func<JToken, JProperty, List<PropertyValuePair<T>>, bool> updateHandler = null) where T : CitaviEntity
		{
			// Every list carries the entity's Id pair; the Update* methods find the entity by it.
			return tokens
				.Select(token => GetPropertyValues(token, propertyDescriptorExtractor, updateHandler))
				.Where(values => values.Any(pair => pair.Property.ToString() == "Id"))
				.ToList();
		}

		/// <summary>
		/// There is no ImportGroup case, so ImportGroup update tokens reach the default branch and
		/// are only logged.
		/// </summary>
		private void Update(Type entityType, List<JToken> tokens)
		{
			switch (entityType.Name)
			{
				case nameof(Annotation):
					UpdateAnnotations(ToPropertyValuesMap<Annotation>(tokens, AnnotationPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(EntityLink):
					UpdateEntityLinks(ToPropertyValuesMap<EntityLink>(tokens, EntityLinkPropertyDescriptor.TryGetPropertyDescriptor, HandleEntityLinkUpdates));
					break;
				case nameof(Group):
					UpdateGroupsWithConflictHandling(ToPropertyValuesMap<Group>(tokens, GroupPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Keyword):
					UpdateKeywordsWithConflictHandling(ToPropertyValuesMap<Keyword>(tokens, KeywordPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(KnowledgeItem):
					UpdateKnowledgeItems(ToPropertyValuesMap<KnowledgeItem>(tokens, KnowledgeItemPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Library):
					UpdateLibrariesWithConflictHandling(ToPropertyValuesMap<Library>(tokens, LibraryPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Location):
					UpdateLocations(ToPropertyValuesMap<Location>(tokens, LocationPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Periodical):
					UpdatePeriodicalsWithConflictHandling(ToPropertyValuesMap<Periodical>(tokens, PeriodicalPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Person):
					UpdatePersonsWithConflictHandling(ToPropertyValuesMap<Person>(tokens, name => PersonPropertyDescriptor.TryGetPropertyDescriptor(name)));
					break;
				case nameof(Publisher):
					UpdatePublishersWithConflictHandling(ToPropertyValuesMap<Publisher>(tokens, PublisherPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(Reference):
					UpdateReferences(ToPropertyValuesMap<Reference>(tokens, ReferencePropertyDescriptor.TryGetPropertyDescriptor, HandleReferenceUpdates));
					break;
				case nameof(SeriesTitle):
					UpdateSeriesTitlesWithConflictHandling(ToPropertyValuesMap<SeriesTitle>(tokens, SeriesTitlePropertyDescriptor.TryGetPropertyDescriptor));
					break;
				case nameof(TaskItem):
					UpdateTaskItems(ToPropertyValuesMap<TaskItem>(tokens, TaskItemPropertyDescriptor.TryGetPropertyDescriptor));
					break;
				default:
					// Link rows (KnowledgeItemCategory, KnowledgeItemKeyword …) come with their
					// owners' lists (Category/Keyword KnowledgeItems) and need no update of their own.
					Telemetry.TrackTrace("DesktopCloudMultiUserManager: update of entity type without update handler ignored", SeverityLevel.Verbose, ("Type", entityType.Name), ("Count", tokens.Count));
					break;
			}
		}

		#endregion

		#region Category tree

		/// <summary>
		/// The whole category tree as flat tokens (Id, Name, Index, ParentCategory, …) for
		/// UpdateCategoryHierarchy: the local categories, overlaid with the incoming category
		/// tokens, without the remotely deleted ones.
		/// </summary>
		private List<JToken> MergeCategoryHierarchy(IEnumerable<JToken> incomingCategories, IEnumerable<Guid> deletedCategoryIds)
		{
			// Ids deleted in this diff are left out of both the local pass and the incoming pass,
			// so a category that is updated and deleted in the same diff stays removed.
			var deleted = new HashSet<Guid>(deletedCategoryIds);
			var tokens = new Dictionary<Guid, JObject>();

			foreach (var category in Project.AllCategories)
			{
				if (deleted.Contains(category.Id))
					continue;

				// Local categories supply only these fields; ReservedData, StaticIds and
				// KnowledgeItems appear only when an incoming token carries them.
				var token = new JObject
				{
					["Id"] = category.Id.ToString(),
					["Name"] = category.Name,
					["Index"] = category.Index,
					["CreatedBy"] = category.CreatedBy,
					["CreatedOn"] = category.CreatedOn,
					["ModifiedBy"] = category.ModifiedBy,
					["ModifiedOn"] = category.ModifiedOn
				};
				// A top-level category gets no ParentCategory property at all, rather than a null
				// one.
				if (category.ParentCategory != null)
					token["ParentCategory"] = category.ParentCategory.Id.ToString();
				tokens[category.Id] = token;
			}

			foreach (var incoming in incomingCategories)
			{
				// An incoming token without a Guid Id throws here, failing the pass before the
				// tree is updated.
				var id = new Guid(incoming.SelectToken("Id").Value<string>());
				if (deleted.Contains(id))
					continue;

				// A category unknown locally starts as an empty object and is built only from the
				// incoming properties.
				if (!tokens.TryGetValue(id, out var token))
				{
					token = new JObject();
					tokens[id] = token;
				}

				// Only the properties UpdateCategoryHierarchy reads are taken over.
				foreach (var property in ((JObject)incoming).Properties())
				{
					// The overlay replaces values property by property, so an incoming token with
					// only Id and Name keeps the local Index and ParentCategory.
					switch (property.Name)
					{
						case "Id":
						case "Name":
						case "Index":
						case "ParentCategory":
						case "CreatedBy":
						case "CreatedOn":
						case "ModifiedBy":
						case "ModifiedOn":
						case "ReservedData":
						case "StaticIds":
						case "KnowledgeItems":
							token[property.Name] = property.Value;
							break;
					}
				}
			}

			// The result holds one token per surviving category id, covering existing and newly
			// arrived categories alike.
			return tokens.Values.Cast<JToken>().ToList();
		}

		#endregion
	}
}
