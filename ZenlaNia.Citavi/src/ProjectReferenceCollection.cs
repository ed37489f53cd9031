/*
 * Keeps a project's references in an ordered collection and, alongside it, a hash set, an Id index
 * and a static-id index that must always match the contents. New references enter through
 * InsertWithChecks, which uses MatchToProject either to return a reference already held under the
 * same Id or to prepare the item for insertion. Preparing means cloning a reference from another
 * project and binding its persons, categories, groups, keywords, libraries, periodical, publishers
 * and series title to this project's entities. The insert and remove hooks keep the indexes and
 * the related entities' back-reference lists and project caches in step with the collection.
 * OnAfterInitializeBulk rebuilds the indexes after a bulk load.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Represents a collection of <see cref="Citavi.Reference"/> of a <see cref="Citavi.Project Project"/>.
	/// <br />
	/// </summary>
	public class ProjectReferenceCollection : CitaviEntityCollection<Reference>
	{
		#region Constructors
		/// <summary>
		/// The parent project becomes Project, which every method below reads for related
		/// collections, settings and caches.
		/// </summary>
		internal ProjectReferenceCollection(Project parent) : base(false, false, true, false, parent) { }
		#endregion

		#region Properties
		/// <summary>
		/// A <see cref="System.Collections.Generic.HashSet{T}"/> that contains each <see cref="Entity"/> of the collection.
		/// </summary>
		internal override HashSet<Reference> EntityHashSet => _entityHashSet;
		/// <summary>
		/// Replaced by a fresh set in OnAfterInitializeBulk, then updated one item at a time by the
		/// insert and remove hooks.
		/// </summary>
		private HashSet<Reference> _entityHashSet = new();

		/// <summary>
		/// MatchToProject reads this index to spot a reference that is already present, so it must
		/// be current before any insertion check.
		/// </summary>
		internal override Dictionary<System.Guid, Reference> IdDictionary => _idDictionary;
		private Dictionary<System.Guid, Reference> _idDictionary = new();
		
		/// <summary>
		/// One reference may carry several static ids, and each of them maps to that reference; a
		/// static id must belong to one reference only.
		/// </summary>
		internal Dictionary<System.Guid, Reference> StaticIdsDictionary => _staticIdsDictionary;
		private Dictionary<System.Guid, Reference> _staticIdsDictionary = new();
		#endregion

		#region Methods


		/// <summary>
		/// Adds a new <see cref="Citavi.Reference"/> object to the collection immediately unless the collection is bulk initializing.
		/// </summary>
		/// <param name="referenceType">A <see cref="Citavi.ReferenceType"/> to create the new <see cref="Citavi.Reference"/>.</param>
		/// <returns>A <see cref="Citavi.Reference"/>.</returns>
		public Reference Add(ReferenceType referenceType) => base.Add(new Reference(Project, referenceType));
		/// <summary>
		/// Adds a new <see cref="Citavi.Reference"/> object to the collection immediately unless the collection is bulk initializing.
		/// </summary>
		/// <param name="referenceType">A <see cref="Citavi.ReferenceType"/> to create the new <see cref="Citavi.Reference"/>.</param>
		/// <param name="title">The title of the new <see cref="Citavi.Reference"/>.</param>
		/// <returns>A <see cref="Citavi.Reference"/>.</returns>
		public Reference Add(ReferenceType referenceType, string title) => base.Add(new Reference(Project, referenceType, title));
		/// <summary>
		/// Adds a new <see cref="Citavi.Reference"/> object to the collection immediately unless the collection is bulk initializing.
		/// </summary>
		/// <param name="referenceType">A <see cref="Citavi.ReferenceType"/> to create the new <see cref="Citavi.Reference"/>.</param>
		/// <param name="parentReference">A <see cref="Citavi.Reference"/> as parent for the new <see cref="Citavi.Reference"/>.</param>
		/// <param name="title">The title of the new <see cref="Citavi.Reference"/>.</param>
		/// <returns>A <see cref="Citavi.Reference"/>.</returns>
		public Reference Add(ReferenceType referenceType, Reference parentReference, string title) => base.Add(new Reference(Project, referenceType, parentReference, title));

		/// <summary>
		/// Attempts to find an <see cref="Citavi.Entity"/> that has the supplied <see cref="System.Guid"/> as <see cref="Citavi.Entity.Id"/> or <see cref="Citavi.Entity.StaticId"/> property value.
		/// </summary>
		/// <param name="id">A <see cref="System.Guid"/> value that specifies the ID of the <see cref="Citavi.Entity"/> to find.</param>
		/// <returns>The <see cref="Citavi.Entity"/> that has the specified <see cref="System.Guid"/> as <see cref="Citavi.Entity.Id"/> or <see cref="Citavi.Entity.StaticId"/> property value if found; otherwise, <see langword="null"/>.</returns>
		public Reference FindIdOrStaticId(System.Guid id) => FindId(id) ?? FindStaticId(id);
		/// <summary>
		/// Attempts to find an <see cref="Citavi.Entity"/> that has the supplied <see cref="System.Guid"/> as <see cref="Citavi.Entity.StaticId"/> property value.
		/// </summary>
		/// <param name="staticId">A <see cref="System.Guid"/> value that specifies the StaticId of the <see cref="Citavi.Entity"/> to find.</param>
		/// <returns>The <see cref="Citavi.Entity"/> that has the specified <see cref="System.Guid"/> as <see cref="Citavi.Entity.StaticId"/> property value if found; otherwise, <see langword="null"/>.</returns>
		public Reference FindStaticId(System.Guid staticId)
		{
			// TryGetValue leaves reference at its default of null when the key is missing, so an
			// unknown static id yields null.
			_staticIdsDictionary.TryGetValue(staticId, out var reference);
			return reference;
		}

		/// <summary>
		/// Returns the project-side reference, which is either an existing match or the prepared
		/// item, possibly a clone. Only an unmatched item is inserted. The parent chain is then
		/// walked recursively through the passed item's ParentReference, each ancestor going one
		/// position later. For example, a new child C with a new parent P puts C at index and P at
		/// index + 1. An ancestor that is already present inserts nothing, but its own parent is
		/// still checked.
		/// </summary>
		internal override Reference InsertWithChecks(int index, Reference item)
		{
			var (collectionMatch, isMatch) = MatchToProject(item);

			if (!isMatch)
				InsertItem(index, collectionMatch);

			var parentCollectionMatch = item.ParentReference;
			if (parentCollectionMatch is not null)
				InsertWithChecks(index + 1, parentCollectionMatch);

			return collectionMatch;
		}


		/// <summary>
		/// Notifications of the eight related collections are suspended because MatchToProject may
		/// add persons, groups, keywords, libraries, periodicals, publishers and series titles for
		/// many items; the finally block resumes them even if matching or insertion throws.
		/// </summary>
		internal override IEnumerable<Reference> InsertWithChecks(int index, IEnumerable<Reference> collection)
		{
			try
			{
				Project.Groups.SuspendNotification();
				Project.Keywords.SuspendNotification();
				Project.Libraries.SuspendNotification();
				Project.Periodicals.SuspendNotification();
				Project.Persons.SuspendNotification();
				Project.Publishers.SuspendNotification();
				Project.SeriesTitles.SuspendNotification();
				Project.EntityLinks.SuspendNotification();
				// Only the direct parents of the given items are added here, not grandparents, and
				// Distinct makes an item that is also another item's parent appear once; ToList
				// runs MatchToProject exactly once per distinct item.
				var matches = collection
					.Concat(collection.Where(item => item.ParentReference is not null).Select(item => item.ParentReference))
					.Distinct()
					.Select(item => MatchToProject(item))
					.ToList();

				// The false results are inserted as one range; matched results already live in the
				// collection and are skipped.
				InsertItemRange(index, matches
					.Distinct()
					.Where((match) => !match.matched)
					.Select(match => match.collectionMatch), false);
				// The returned sequence follows the matched list, so it includes the added parents
				// and may be longer than the input.
				return matches.Select(match => match.collectionMatch);
			}
			finally
			{
				Project.Groups.ResumeNotification(true, false);
				Project.Keywords.ResumeNotification(true, false);
				Project.Libraries.ResumeNotification(true, false);
				Project.Periodicals.ResumeNotification(true, false);
				Project.Persons.ResumeNotification(true, false);
				Project.Publishers.ResumeNotification(true, false);
				Project.SeriesTitles.ResumeNotification(true, false);
				Project.EntityLinks.ResumeNotification(true, false);
			}
		}

		/// <summary>
		/// Returns (existing reference, true) when the Id is already in the collection, otherwise
		/// (prepared item, false) meaning the caller must insert it. Preparation binds every linked
		/// entity to this project's collections and registers owned locations, annotations,
		/// quotations and tasks with the persistence manager, if there is one.
		/// </summary>
		private (Reference collectionMatch, bool matched) MatchToProject(Reference item)
		{
			// Identity, not equality, decides whether the item belongs here; after cloning, all
			// later steps read and change the clone, which is what gets returned.
			if (!ReferenceEquals(item.Project, Project))
				item = item.Clone(Project);

			// A reference already in the collection wins: none of the binding below runs for it,
			// and nothing is inserted.
			if (_idDictionary.TryGetValue(item.Id, out var match))
				return (match, true);

			// The whole list is handed to Persons.AddRange only when at least one person is
			// unbound, and its result replaces the list so that each role holds the project's
			// person entities; the same pattern repeats for the other five roles.
			if (item.Authors.Any((person) => !person.IsBound))
				item.Authors.ReplaceByItemRange(Project.Persons.AddRange(item.Authors));

			if (item.Collaborators.Any((person) => !person.IsBound))
				item.Collaborators.ReplaceByItemRange(Project.Persons.AddRange(item.Collaborators));

			if (item.Editors.Any((person) => !person.IsBound))
				item.Editors.ReplaceByItemRange(Project.Persons.AddRange(item.Editors));

			if (item.Organizations.Any((person) => !person.IsBound))
				item.Organizations.ReplaceByItemRange(Project.Persons.AddRange(item.Organizations));

			if (item.OthersInvolved.Any((person) => !person.IsBound))
				item.OthersInvolved.ReplaceByItemRange(Project.Persons.AddRange(item.OthersInvolved));

			if (item.Translators.Any((person) => !person.IsBound))
				item.Translators.ReplaceByItemRange(Project.Persons.AddRange(item.Translators));

			// Bind yields pairs; the category list is replaced by the first elements, cast to
			// Category, only when some second element is false.
			var categoriesToBind = CitaviEntity.Bind(item.Categories);
			if (categoriesToBind.Any((b) => !b.Item2))
				item.Categories.ReplaceByItemRange(categoriesToBind.Select((b) => b.Item1).Cast<Category>());

			// Each quotation's own categories are bound the same way, separately from the
			// reference's.
			foreach (var quotation in item.Quotations)
			{
				categoriesToBind = CitaviEntity.Bind(quotation.Categories);
				if (categoriesToBind.Any((b) => !b.Item2))
					quotation.Categories.ReplaceByItemRange(categoriesToBind.Select((b) => b.Item1).Cast<Category>());
			}

			if (item.Groups.Any((collection) => !collection.IsBound))
				item.Groups.ReplaceByItemRange(Project.Groups.AddRange(item.Groups));

			// Iterating over a snapshot keeps the loop valid if replacing a quotation's groups
			// changes the quotation list.
			foreach (var quotation in item.Quotations.ToList())
			{
				if (quotation.Groups.Any((group) => !group.IsBound))
				{
					var matchingGroups = Project.Groups.AddRange(quotation.Groups);
					quotation.Groups.ReplaceByItemRange(matchingGroups);
				}
			}

			if (item.Keywords.Any((keyword) => !keyword.IsBound))
				item.Keywords.ReplaceByItemRange(Project.Keywords.AddRange(item.Keywords));

			foreach (var quotation in item.Quotations.ToList())
			{
				if (quotation.Keywords.Any((keyword) => !keyword.IsBound))
				{
					var matchingKeywords = Project.Keywords.AddRange(quotation.Keywords);
					quotation.Keywords.ReplaceByItemRange(matchingKeywords);
				}
			}

			// Each location's library is bound on its own; with a persistence manager present, the
			// location and any of its annotations are tracked as added, and a null _annotations
			// list is skipped.
			foreach (var location in item.Locations.ToList())
			{
				if (location.Library is not null && !location.Library.IsBound)
					location.Library = Project.Libraries.Add(location.Library);

				if (Project.PersistenceManager is not null)
				{
					Project.PersistenceManager.TrackAdded(location);
					if (location._annotations is not null)
					{
						foreach (var annotation in location._annotations)
						{
							Project.PersistenceManager.TrackAdded(annotation);
						}
					}
				}
			}

			// A single periodical is added only when unbound, and the property is set to whatever
			// Add returns.
			if (item.Periodical is not null && !item.Periodical.IsBound)
				item.Periodical = Project.Periodicals.Add(item.Periodical);

			if (item.Publishers.Any((publisher) => !publisher.IsBound))
				item.Publishers.ReplaceByItemRange(Project.Publishers.AddRange(item.Publishers));

			// Quotations are tracked as added here, before the reference itself is inserted.
			foreach (var quotation in item.Quotations)
			{
				if (Project.PersistenceManager is not null)
					Project.PersistenceManager.TrackAdded(quotation);
			}

			// The series title follows the same rule as the periodical: replaced by the result of
			// Add only when unbound.
			if (item.SeriesTitle is not null && !item.SeriesTitle.IsBound)
				item.SeriesTitle = Project.SeriesTitles.Add(item.SeriesTitle);

			// Tasks are tracked like quotations; without a persistence manager nothing is tracked.
			foreach (var task in item.Tasks)
			{
				if (Project.PersistenceManager is not null)
					Project.PersistenceManager.TrackAdded(task);
			}

			// False signals that the item is not yet in the collection.
			return (item, false);
		}

		/// <summary>
		/// Rebuilds all three indexes from scratch over the current contents and then calls the
		/// base hook. Dictionary.Add throws on a repeated Id. A static id held by two references
		/// raises ProjectDatabaseInconsistencyException instead of being silently dropped, unlike
		/// OnBeforeInsert.
		/// </summary>
		protected override void OnAfterInitializeBulk()
		{
			_entityHashSet = new(this);
			_idDictionary = new(Count);
			_staticIdsDictionary = new();
			foreach (var entity in this)
			{
				_idDictionary.Add(entity.Id, entity);

				foreach (var staticId in entity.StaticIds)
				{
					if (_staticIdsDictionary.ContainsKey(staticId))
						throw new ProjectDatabaseInconsistencyException("Duplicate static ids found");

					_staticIdsDictionary.Add(staticId, entity);
				}
			}
			base.OnAfterInitializeBulk();
		}

		/// <summary>
		/// Registers a newly inserted reference everywhere it is cross-indexed: project-wide
		/// annotation, location, knowledge item and task lists, this collection's indexes, the
		/// BibTeX key map, and the back-reference lists and caches of its categories, groups,
		/// keywords, periodical, persons, publishers and series title. It also records the
		/// reference as a child of its parent and calls the base hook last.
		/// </summary>
		protected override void OnAfterInsertAfterChangeNotification(int index, Reference item)
		{
			// Locations whose _annotations is null are skipped, and the rest are flattened into
			// one list before being added.
			Project.AllAnnotations
				.AddItemRange(item.Locations
					.Where((location) => location._annotations is not null)
					.SelectMany((location) => location._annotations, (location, annotation) => annotation)
					.ToList());

			_entityHashSet.Add(item);

			// The indexer overwrites rather than throws, unlike the Add used in bulk
			// initialization.
			_idDictionary[item.Id] = item;

			// Add throws on a static id that is already indexed; OnBeforeInsert removes such ids
			// beforehand.
			foreach (var staticId in item.StaticIds)
				_staticIdsDictionary.Add(staticId, item);

			// Only non-empty keys are mapped, key to Id, and only while TeX support is enabled;
			// OnAfterRemove removes the key under the same condition.
			if (!string.IsNullOrEmpty(item.BibTeXKey) && Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
				Project.BibTeXKeyAssistant.BibTeXKeyDictionary[item.BibTeXKey] = item.Id;

			// The no-category list is updated only when it exists and its tracking is not
			// suspended; Contains prevents a second entry.
			if (!item._categories.Any())
			{
				// Reference is not part of any category

				if (Project._referencesWithNoCategory is not null && !Project.IsTrackingOfReferencesWithNoCategorySuspended)
				{
					if (!Project._referencesWithNoCategory.Contains(item))
						Project._referencesWithNoCategory.AddItem(item);
				}
			}
			else
			{
				// Reference is part of one or more categories

				foreach (var category in item._categories.Where((category) => category.IsBound).ToList())
				{
					// A category's _references list is updated only if it has already been
					// created, and only for bound categories.
					if (category._references is not null && !category._references.Contains(item))
						category._references.AddItem(item);

					if (Project._categoryReferencesCache is not null)
					{
						// The cache is touched only when the project has built it; a category's
						// list is created on first use, and Contains keeps each reference once.
						if (!Project.CategoryReferencesCache.TryGetValue(category, out var references))
						{
							references = new();
							Project.CategoryReferencesCache[category] = references;
						}
						if (!references.Contains(item))
							references.Add(item);
					}
				}
			}
			// An empty automatic citation key is generated when citation keys are enabled; the
			// call is wrapped in a suspend and resume of the reference's property change
			// notification.
			if (string.IsNullOrEmpty(item.CitationKey) && Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && item.CitationKeyUpdateType == UpdateType.Automatic)
			{
				item.SuspendPropertyChangeNotification();
				item.GenerateCitationKey(false);
				item.ResumePropertyChangeNotification();
			}

			// A reference with groups goes into each bound group's lists; a reference without
			// groups goes into the no-group list under the same existence and suspension rules as
			// categories.
			if (item._groups.Any())
			{
				foreach (var group in item._groups.Where((group) => group.IsBound).ToList())
				{
					if (group._references is not null && !group._references.Contains(item))
						group._references.AddItem(item);

					if (Project._groupReferencesCache is not null)
					{
						if (!Project.GroupReferencesCache.TryGetValue(group, out var references))
						{
							references = new();
							Project.GroupReferencesCache[group] = references;
						}
						if (!references.Contains(item))
							references.Add(item);
					}
				}
			}
			else if (Project._referencesWithNoGroup is not null && !Project.IsTrackingOfReferencesWithNoGroupSuspended)
			{
				// Reference is not part of any group

				if (!Project._referencesWithNoGroup.Contains(item))
					Project._referencesWithNoGroup.AddItem(item);
			}

			if (!item._keywords.Any())
			{
				// Reference has no keywords

				if (Project._referencesWithNoKeyword is not null && !Project.IsTrackingOfReferencesWithNoKeywordSuspended)
				{
					if (!Project._referencesWithNoKeyword.Contains(item))
						Project._referencesWithNoKeyword.AddItem(item);
				}
			}
			else
			{
				// Reference has at least one keyword

				foreach (var keyword in item._keywords.ToList())
				{
					if (keyword._references is not null && !keyword._references.Contains(item))
						keyword._references.AddItem(item);

					if (Project._keywordReferencesCache is not null)
					{
						if (!Project.KeywordReferencesCache.TryGetValue(keyword, out var references))
						{
							references = new();
							Project.KeywordReferencesCache[keyword] = references;
						}
						if (!references.Contains(item))
							references.Add(item);
					}
				}
			}

			// The periodical gets the same back-reference and cache update as categories.
			if (item._periodical is not null)
			{
				if (item._periodical._references is not null && !item._periodical._references.Contains(item))
					item._periodical._references.AddItem(item);

				if (Project._periodicalReferencesCache is not null)
				{
					if (!Project.PeriodicalReferencesCache.TryGetValue(item._periodical, out var references))
					{
						references = new();
						Project.PeriodicalReferencesCache[item._periodical] = references;
					}
					if (!references.Contains(item))
						references.Add(item);
				}
			}

			// The six role lists are merged and Distinct is applied, so a person who is both
			// author and editor is registered once.
			foreach (var person in item._authors.Concat(item._collaborators).Concat(item._editors).Concat(item._organizations).Concat(item._othersInvolved).Concat(item._translators).Where((person) => person.IsBound).Distinct().ToList())
			{
				if (person._references is not null && !person._references.Contains(item))
					person._references.AddItem(item);

				if (Project._personReferencesCache is not null)
				{
					if (!Project.PersonReferencesCache.TryGetValue(person, out var references))
					{
						references = new();
						Project.PersonReferencesCache[person] = references;
					}
					if (!references.Contains(item))
						references.Add(item);
				}
			}

			foreach (var publisher in item._publishers.ToList())
			{
				if (publisher._references is not null && !publisher._references.Contains(item))
					publisher._references.AddItem(item);

				if (Project._publisherReferencesCache is not null)
				{
					if (!Project.PublisherReferencesCache.TryGetValue(publisher, out var references))
					{
						references = new();
						Project.PublisherReferencesCache[publisher] = references;
					}
					if (!references.Contains(item))
						references.Add(item);
				}
			}

			// The series-title branch checks the materialized _references list through the
			// References property, then adds through _references.
			if (item._seriesTitle is not null)
			{
				if (item._seriesTitle._references is not null && !item._seriesTitle.References.Contains(item))
					item._seriesTitle._references.AddItem(item);

				if (Project._seriesTitleReferencesCache is not null)
				{
					if (!Project.SeriesTitleReferencesCache.TryGetValue(item._seriesTitle, out var references))
					{
						references = new();
						Project.SeriesTitleReferencesCache[item._seriesTitle] = references;
					}
					if (!references.Contains(item))
						references.Add(item);
				}

				// Each editor of the series title is mapped to the series titles they appear in,
				// each title listed once per person.
				if (Project._personSeriesTitlesCache is not null)
				{
					foreach (var director in item._seriesTitle._editors)
					{
						if (!Project.PersonSeriesTitlesCache.TryGetValue(director, out var seriesTitles))
						{
							seriesTitles = new();
							Project.PersonSeriesTitlesCache[director] = seriesTitles;
						}
						if (!seriesTitles.Contains(item._seriesTitle))
							seriesTitles.Add(item._seriesTitle);
					}
				}
			}

			Project.AllLocations.AddItemRange(item._locations);

			// The reference joins its parent's child list only when that parent is bound and its
			// list already exists.
			if (item._parentReference is not null && item._parentReference.IsBound)
			{
				if (item._parentReference._childReferences is not null && !item._parentReference._childReferences.Contains(item))
					item._parentReference._childReferences.AddItem(item);
			}

			// Quotations whose Id the project already knows are skipped, so each knowledge item is
			// listed once.
			Project.AllKnowledgeItems
				.AddItemRange(item._quotations.Where((q) => Project.AllKnowledgeItems.FindId(q.Id) is null));

			Project.AllTaskItems
				.AddItemRange(item.Tasks);

			// When a clone pool instance exists and holds entity links cloned along with this
			// reference, those links are added to the project as well.
			if (ClonePool.HasInstance && ClonePool.Instance.ContainedIntraEntityLinkClones.TryGetValue(item, out var clonedEntityLinks))
			{
				// Add all EntityLinks to the collection that belong to this item
				Project.EntityLinks.AddItemRange(clonedEntityLinks);
			}
			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Undoes the insert hook in mirror order. The reference leaves the indexes, the BibTeX key
		/// map, every related entity's back-reference list and project cache, the no-category,
		/// no-group and no-keyword lists, import groups, entity links in both directions, and the
		/// project-wide location, annotation, knowledge item and task lists. Its cover resource is
		/// detached.
		/// </summary>
		protected override void OnAfterRemove(Reference item)
		{
			_entityHashSet.Remove(item);
			_idDictionary.Remove(item.Id);
			foreach (var staticId in item.StaticIds)
				_staticIdsDictionary.Remove(staticId);

			if (!string.IsNullOrEmpty(item.BibTeXKey) && Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
				Project.BibTeXKeyAssistant.BibTeXKeyDictionary.Remove(item.BibTeXKey);

			if (!LinkedResource.IsNullOrEmpty(item._coverPath))
				item._coverPath.DetachAsync();

			if (item._locations is not null && item._locations.Any())
			{
				var annotations = item._locations.Where((location) => location._annotations is not null)
					.SelectMany((location) => location._annotations, (location, annotation) => annotation);

				Project.AllAnnotations.RemoveItemRange(annotations);
			}

			// Here _categories is checked for null before use; the insert hook does not check it.
			if (item._categories is not null)
			{
				if (item._categories.Count == 0)
				{
					// Reference has no categories
					if (Project._referencesWithNoCategory is not null && !Project.IsTrackingOfReferencesWithNoCategorySuspended)
						Project._referencesWithNoCategory.RemoveItemInternal(item);
				}
				else
				{
					// Reference is part of one or more categories

					foreach (var category in item._categories.ToList())
					{
						if (category._references is not null)
							category._references.RemoveItemInternal(item);

						if (Project._categoryReferencesCache is not null && Project.CategoryReferencesCache.TryGetValue(category, out var references))
							references.Remove(item);
					}
				}
			}

			// A snapshot of the import groups is iterated, so each group can drop the reference
			// while the loop runs.
			foreach (var importGroup in Project.ImportGroups.ToList())
			{
				importGroup.References.Remove(item);
			}

			// When the reference never built its child list, children are found by scanning the
			// project's references for this one as _parentReference; each then gets
			// ParentReference set to null.
			foreach (var reference in item._childReferences?.ToList() ?? Project.References.Where(reference => ReferenceEquals(reference._parentReference, item)).ToList())
			{
				reference.ParentReference = null;
			}
			// The child list's events are released and the list dropped, so the next access starts
			// without it.
			item._childReferences?.ReleaseEvents();
			item._childReferences = null;

			// Links where the reference is the source and links where it is the target are looked
			// up and removed in two separate passes.
			var links = Project.EntityLinks.FindLinksForSource(item);
			if (links.Any())
			{
				Project.EntityLinks.RemoveRange(links);
			}

			links = Project.EntityLinks.FindLinksForTarget(item);
			if (links.Any())
			{
				Project.EntityLinks.RemoveRange(links);
			}

			// The same distinct, bound person set as on insert is used, so each person loses the
			// reference once.
			foreach (var person in item._authors.Concat(item._collaborators).Concat(item._editors).Concat(item._organizations).Concat(item._othersInvolved).Concat(item._translators).Where((person) => person.IsBound).Distinct().ToList())
			{
				if (person._references is not null)
					person._references.RemoveItemInternal(item);

				if (Project._personReferencesCache is not null && Project.PersonReferencesCache.TryGetValue(person, out var references))
					references.Remove(item);
			}

			foreach (var publisher in item._publishers.ToList())
			{
				if (publisher._references is not null)
					publisher._references.RemoveItemInternal(item);

				if (Project._publisherReferencesCache is not null && Project.PublisherReferencesCache.TryGetValue(publisher, out var references))
					references.Remove(item);
			}

			if (item._periodical is not null)
			{
				if (item._periodical._references is not null)
					item._periodical._references.RemoveItemInternal(item);

				if (Project._periodicalReferencesCache is not null && Project.PeriodicalReferencesCache.TryGetValue(item._periodical, out var references))
					references.Remove(item);
			}

			if (item._seriesTitle is not null)
			{
				if (item._seriesTitle._references is not null)
					item._seriesTitle._references.RemoveItemInternal(item);

				if (Project._seriesTitleReferencesCache is not null && Project.SeriesTitleReferencesCache.TryGetValue(item._seriesTitle, out var references))
					references.Remove(item);
			}

			// As on insert, only a reference without groups is removed from the no-group list.
			if (item._groups.Any())
			{
				foreach (var group in item._groups.ToList())
				{
					if (group._references is not null)
						group._references.RemoveItemInternal(item);

					if (Project._groupReferencesCache is not null && Project.GroupReferencesCache.TryGetValue(group, out var references))
						references.Remove(item);
				}
			}
			else if (Project._referencesWithNoGroup is not null && !Project.IsTrackingOfReferencesWithNoGroupSuspended)
			{
				// Update ReferencesWithNoGroup
				Project._referencesWithNoGroup.RemoveItemInternal(item);
			}

			if (!item._keywords.Any())
			{
				// Update ReferencesWithNoKeyword
				if (Project._referencesWithNoKeyword is not null && !Project.IsTrackingOfReferencesWithNoKeywordSuspended)
					Project._referencesWithNoKeyword.RemoveItemInternal(item);
			}
			else
			{
				foreach (var keyword in item._keywords.ToList())
				{
					if (keyword._references is not null)
						keyword._references.RemoveItemInternal(item);

					if (Project._keywordReferencesCache is not null && Project.KeywordReferencesCache.TryGetValue(keyword, out var references))
						references.Remove(item);
				}
			}

			// The parent's child list is updated only if the parent is bound and the list exists,
			// matching the insert condition.
			if (item._parentReference is not null && item._parentReference.IsBound)
			{
				if (item._parentReference._childReferences is not null)
					item._parentReference._childReferences.RemoveItemInternal(item);
			}

			// Locations, quotations and tasks leave the project-wide lists last, just before the
			// base hook runs.
			Project.AllLocations.RemoveItemRange(item._locations);
			Project.AllKnowledgeItems.RemoveItemRange(item._quotations);
			Project.AllTaskItems.RemoveItemRange(item._tasks);
			base.OnAfterRemove(item);
		}

		/// <summary>
		/// Prepares a reference just before it enters the collection. The reference is tracked as
		/// added, and linked resources of locations, quotations and the cover are attached when not
		/// yet attached. The BibTeX key is checked or cleared, and static ids are made unique
		/// against the index.
		/// </summary>
		protected override void OnBeforeInsert(int index, Reference item)
		{
			if (Project.PersistenceManager is not null)
				Project.PersistenceManager.TrackAdded(item);

			foreach (var location in item.Locations.ToList())
			{
				// AttachAsync is started for each location address that is set but not attached,
				// and a telemetry trace records each call; quotation addresses follow at 637.
				if (!LinkedResource.IsNullOrEmpty(location._address) && location.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
				{
					Telemetry.TrackTrace("ProjectReferenceCollection.OnBeforeInsert:location._address.AttachAsync");
					location._address.AttachAsync();
				}
			}

			foreach (var knowledgeItem in item.Quotations)
			{
				if (!LinkedResource.IsNullOrEmpty(knowledgeItem._address) && knowledgeItem.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
				{
					Telemetry.TrackTrace("ProjectReferenceCollection.OnBeforeInsert:quotation._address.AttachAsync");
					knowledgeItem._address.AttachAsync();
				}
			}

			if (!LinkedResource.IsNullOrEmpty(item._coverPath) && item._coverPath.LinkedResourceStatus != LinkedResourceStatus.Attached)
				item._coverPath.AttachAsync();

			// With TeX enabled, an invalid key is replaced by a generated one while notifications
			// are suspended. With TeX disabled, any key is cleared to an empty string.
			if (!string.IsNullOrEmpty(item.BibTeXKey))
			{
				if (Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
				{
					if (!Project.BibTeXKeyAssistant.ValidateKey(item, item.BibTeXKey))
					{
						item.SuspendPropertyChangeNotification();
						item.SetBibTeXKey(Project.BibTeXKeyAssistant.GenerateKey(item, false), false);
						item.ResumePropertyChangeNotification();
					}
				}
				else // Disable 
					item.SetBibTeXKey(string.Empty, false);
			}

			// Make sure all StaticIds are unique. Remove if not.
			foreach (var staticId in item.StaticIds.ToList())
			{
				// Any static id already in the index is dropped, whichever reference holds it. For
				// example, with ids {A, B} where A is taken, only B remains; if both are taken,
				// the list empties and a new Guid is added next.
				if (FindStaticId(staticId) is not null)
					item._valueData.StaticIds.Remove(staticId);
			}

			// Each inserted reference keeps at least one static id.
			if (!item.StaticIds.Any())
				item._valueData.StaticIds.Add(System.Guid.NewGuid());

			base.OnBeforeInsert(index, item);
		}

		/// <summary>
		/// Deletion is tracked before the base removal runs, so the persistence manager sees the
		/// reference before the after-remove hook unlinks it.
		/// </summary>
		protected override void OnBeforeRemove(Reference item)
		{
			if (Project.PersistenceManager is not null)
				Project.PersistenceManager.TrackDeleted(item);

			base.OnBeforeRemove(item);
		}

		/// <summary>
		/// Replays a recorded collection change on this collection through
		/// ReproduceCollectionChangeUtility. The change's trigger is taken from the first record
		/// and converted with FromLegacy, or left null when there are no records. New items are
		/// cloned into this project keeping their original Ids, and edits are applied to existing
		/// items with that trigger.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ReproduceCollectionChange(CollectionChangedEventArgs<Reference> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption)
		{
			var trigger = !e.Records.Any() ? null : CitaviPropertyChangedEventArgs.FromLegacy(e.Records.First().Trigger);
			return ReproduceCollectionChangeUtility.ReproduceCollectionChange(this, e, reproduceCollectionChangeOption, items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId), (existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, replaceContentOption, trigger));
		}
		#endregion
	}
}
