/*
 * Clones Citavi entities into a destination project and remembers every source-to-target pairing,
 * so asking again for the same source and project returns the same target instead of a second
 * copy. One pool instance is stored under the "ClonePool" key through CallContext2 and stays in
 * use until Reset clears it. Clone routes each entity by type: items that belong to a reference
 * first clone or match their reference (and location), then themselves, while project-level items
 * go through CloneProjectEntity, which tries matches by id or key, earlier clones, and finally
 * creates a copy. Creation paths register the copy in Clones and ClonesById and, when requested,
 * in CloneResults. After cloning, entity links whose two ends both lie in the cloned set are
 * cloned and sorted into per-entity or cross-entity lists. RestoreKnowledgeItemOrder can then
 * reapply the source order of knowledge items inside cloned categories and keywords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Holds all lookup tables of one cloning session. Every table except Clones and ClonesById is
	/// created on first access through LazyInitializer, so a pool that never collects results or
	/// clones keyed entities never allocates them.
	/// </summary>
	public class ClonePool : MarshalByRefObject
	{
		/// <summary>
		/// Stores the cloned categories with their original index.
		/// </summary>
		Dictionary<Category, Int32> _clonedCategoryIndexes;

		/// <summary>
		/// Keyed by source entity. Every add is guarded by ContainsKey, so the first outcome
		/// recorded for a source (IdMatch, KeyMatch, ReferenceIdentifierMatch or Cloned) is kept,
		/// even if the same source is later cloned into a second project.
		/// </summary>
		Dictionary<CitaviEntity, (CitaviEntity Source, CitaviEntity Clone, CloneResult Result)> _cloneResults;

		/// <summary>
		/// Gets EntityLinks of contained entities that were cloned (not matching ones).
		/// </summary>
		List<EntityLink> _containedEntityLinkClones;

		/// <summary>
		/// Backing field for ContainedIntraEntityLinkClones. The key is either the cloned link's
		/// own source, when source and target are the same, or the reference that both cloned ends
		/// belong to.
		/// </summary>
		Dictionary<CitaviEntity, List<EntityLink>> _containedIntraEntityLinkClones;
		/// <summary>
		/// These seven key tables map an entity Key and a destination project to the copy this pool
		/// created for that key. CloneKeyedEntity uses them so that two different source entities
		/// with the same Key cloned into the same project share one copy, even when MatchByKey is
		/// off.
		/// </summary>
		Dictionary<(String key, Project project), CitaviEntity> _groupKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _keywordKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _libraryKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _periodicalKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _personKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _publisherKeyDictionary;
		Dictionary<(String key, Project project), CitaviEntity> _seriesTitleKeyDictionary;
		/// <summary>
		/// Main memo, keyed by the source instance and the destination project, so one source can
		/// be cloned independently into several projects. Most creation paths call Add, which
		/// throws on a duplicate key, so each path looks the key up before creating.
		/// </summary>
		internal Dictionary<(CitaviEntity Entity, Project NewParentProject), CitaviEntity> Clones = new Dictionary<(CitaviEntity, Project), CitaviEntity>();
		/// <summary>
		/// Same memo keyed by the source Id. It catches a different source instance that carries an
		/// Id already cloned into the same project, which the instance-keyed table would miss.
		/// </summary>
		Dictionary<(Guid Id, Project NewParentProject), CitaviEntity> ClonesById = new Dictionary<(Guid, Project), CitaviEntity>();
		/// <summary>
		/// Private, so the only way to obtain a pool is the Instance property, which keeps one
		/// instance per CallContext2 slot.
		/// </summary>
		private ClonePool()
		{
		}

		/// <summary>
		/// Stores the cloned categories with their original index.
		/// </summary>
		internal Dictionary<Category, Int32> ClonedCategoryIndexes => LazyInitializer.EnsureInitialized(ref _clonedCategoryIndexes);
		/// <summary>
		/// Created on first access. It is filled only by paths that run with options.CollectResults
		/// set.
		/// </summary>
		internal Dictionary<CitaviEntity, (CitaviEntity Source, CitaviEntity Clone, CloneResult Result)> CloneResults => LazyInitializer.EnsureInitialized(ref _cloneResults);

		/// <summary>
		/// True, if the current cloning method is used to copy over an entire project. 
		/// </summary>
		internal Boolean CopyEntireProject
		{
			// Every clone entry point overwrites this from options.CopyEntireProject, so it holds
			// the value from the most recent call, not the first.
			get;
			private set;
		}

		/// <summary>
		/// Gets EntityLinks of contained entities that were cloned (not matching ones).
		/// </summary>
		public List<EntityLink> ContainedEntityLinkClones => LazyInitializer.EnsureInitialized(ref _containedEntityLinkClones);

		/// <summary>
		/// Gets EntityLinks that link entities within the same other entity (e.g. a category), not matching clones.
		/// </summary>
		internal Dictionary<CitaviEntity, List<EntityLink>> ContainedIntraEntityLinkClones => LazyInitializer.EnsureInitialized(ref _containedIntraEntityLinkClones);
		/// <summary>
		/// Each accessor creates its table on first use. CloneProjectEntity passes the table that
		/// matches the entity type to CloneKeyedEntity.
		/// </summary>
		Dictionary<(String key, Project project), CitaviEntity> GroupKeyDictionary => LazyInitializer.EnsureInitialized(ref _groupKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> KeywordKeyDictionary => LazyInitializer.EnsureInitialized(ref _keywordKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> LibraryKeyDictionary => LazyInitializer.EnsureInitialized(ref _libraryKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> PeriodicalKeyDictionary => LazyInitializer.EnsureInitialized(ref _periodicalKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> PersonKeyDictionary => LazyInitializer.EnsureInitialized(ref _personKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> PublisherKeyDictionary => LazyInitializer.EnsureInitialized(ref _publisherKeyDictionary);
		Dictionary<(String key, Project project), CitaviEntity> SeriesTitleKeyDictionary => LazyInitializer.EnsureInitialized(ref _seriesTitleKeyDictionary);

		/// <summary>
		/// Only reads the slot and, unlike Instance, never creates a pool, so checking it has no
		/// side effect.
		/// </summary>
		public static Boolean HasInstance => CallContext2.GetData("ClonePool") != null;

		internal static ClonePool Instance
		{
			get
			{
				// The static lock makes reading, creating and storing the pool one step for all
				// callers. Without it, two callers that both saw null could each store their own
				// pool, and one of them would lose its mappings.
				lock (_callContextLock)
				{
					var clonePool = (ClonePool)CallContext2.GetData("ClonePool");

					if (clonePool == null)
					{
						clonePool = new ClonePool();
						CallContext2.SetData("ClonePool", clonePool);
					}

					return clonePool;
				}
			}
		}

		internal IEnumerable<CitaviEntity> Clone(IEnumerable<CitaviEntity> entities, Project newParentProject, CitaviEntityCloneOptions options)
		{
			// Link resolution is enabled by default. The batch overload then handles it once for
			// the whole set instead of once per entity.
			return Clone(entities, newParentProject, options, true);
		}

		internal IEnumerable<CitaviEntity> Clone(IEnumerable<CitaviEntity> entities, Project newParentProject, CitaviEntityCloneOptions options, Boolean resolveEntityLinks)
		{
			// A null options argument falls back to CitaviEntityCloneOptions.Default here and in
			// every other entry point.
			options ??= CitaviEntityCloneOptions.Default;

			// Sorts owners before their contents: categories (0), then plain project items such as
			// references, persons or groups (2), then locations, quotations and reference tasks
			// (3), annotations (4) and entity links (5). When an annotation is reached, its
			// location is often already in Clones, so the annotation branch below reuses that
			// copy. OrderBy is stable, so input order is kept within each bucket. Each entity is
			// cloned with link resolution off. ToList forces all cloning to finish before links
			// are resolved below.
			var clones = entities
				.Where(e => e is not Category { IsRootCategory: true }) // Cloning the RootCategory does not matter, as it is NOT represented in the datacontract.
				.Select(e => new
				{
					e,
					sortOrder = e switch
					{
						Category => 0,
						EntityLink => 5,
						Annotation => 4,
						Location => 3,
						KnowledgeItem { Reference: not null } => 3,
						TaskItem { Reference: not null } => 3,
						_ => 2
					}
				})
				.OrderBy(a => a.sortOrder)
				.Select(a => a.e)
				.Select(entity => Clone(entity, newParentProject, options, false))
				.ToList();

			// Runs once for the entire batch, so a link whose source and target are two different
			// entities of the batch has both ends in the resolved set and is cloned.
			if (options.ResolveEntityLinks && resolveEntityLinks)
				CloneContainedEntityLinks(entities, newParentProject, options);

			return clones;
		}

		internal CitaviEntity Clone(CitaviEntity entity, Project newParentProject, CitaviEntityCloneOptions options)
		{
			return Clone(entity, newParentProject, options, true);
		}

		/// <summary>
		/// Chooses the parent to clone into. Reference-bound items need their reference (and, for
		/// annotations, their location) in the destination first, so those are cloned or matched
		/// before the item itself.
		/// </summary>
		internal CitaviEntity Clone(CitaviEntity entity, Project newParentProject, CitaviEntityCloneOptions options, Boolean resolveEntityLinks)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			CitaviEntity clone;
			switch (entity)
			{
				case Annotation annotation:
					// Checks three things in turn: an existing copy of the annotation, an existing
					// copy of its location, and otherwise a full clone of the chain. For example,
					// for annotation A on location L of reference R with nothing cloned yet, R
					// becomes R', L becomes L' under R', and A becomes A' under L'.
					if (Clones.TryGetValue((annotation, newParentProject), out var linearHierarchyAnnotationClone))
						clone = linearHierarchyAnnotationClone;
					else if (Clones.TryGetValue((annotation.Location, newParentProject), out var locationClone))
						clone = CloneLocationEntity(annotation, (Location)locationClone, options);
					else
					{
						// The cast requires the annotation's location to have a Reference.
						// CloneProjectEntity may return a matched reference rather than a new one,
						// and the location is then cloned under that match.
						var reference = (Reference)CloneProjectEntity(annotation.Location.Reference, newParentProject, options);
						var location = (Location)CloneReferenceEntity(annotation.Location, reference, options);
						clone = CloneLocationEntity(annotation, location, options);
					}
					break;

				case Location location:
					// A location found in Clones is returned directly. Otherwise its reference is
					// cloned or matched first and the location is cloned under it.
					if (Clones.TryGetValue((location, newParentProject), out var linearHierarchyLocationClone))
						clone = linearHierarchyLocationClone;
					else
					{
						var reference = (Reference)CloneProjectEntity(location.Reference, newParentProject, options);
						clone = CloneReferenceEntity(location, reference, options);
					}
					break;

				case KnowledgeItem knowledgeItem:
					// A knowledge item without a Reference is a thought and is cloned at project
					// level. One with a Reference is a quotation and is cloned under the cloned or
					// matched reference. The thought branch has no lookup here because CloneEntity
					// performs it.
					if (knowledgeItem.Reference is null)
						clone = CloneProjectEntity(knowledgeItem, newParentProject, options);
					else if (Clones.TryGetValue((knowledgeItem, newParentProject), out var linearHierarchyKnowledgeItemClone))
						clone = linearHierarchyKnowledgeItemClone;
					else
					{
						var reference = (Reference)CloneProjectEntity(knowledgeItem.Reference, newParentProject, options);
						clone = CloneReferenceEntity(knowledgeItem, reference, options);
					}
					break;

				case TaskItem task:
					// Same split as for knowledge items: a task without a Reference is a project
					// task, and one with a Reference is cloned under its reference.
					if (task.Reference is null)
						clone = CloneProjectEntity(task, newParentProject, options);
					else if (Clones.TryGetValue((task, newParentProject), out var linearHierarchyTaskClone))
						clone = linearHierarchyTaskClone;
					else
					{
						var reference = (Reference)CloneProjectEntity(task.Reference, newParentProject, options);
						clone = CloneReferenceEntity(task, reference, options);
					}
					break;

				default:
					// Every other type, including references, keyed entities, categories and
					// entity links, goes through CloneProjectEntity.
					clone = CloneProjectEntity(entity, newParentProject, options);
					break;
			}

			// Entity links are excluded because CloneContainedEntityLinks clones each link through
			// the overload that enables resolution. Without this check, cloning a link would start
			// link resolution again for that link.
			if (options.ResolveEntityLinks && resolveEntityLinks && entity is not EntityLink)
				CloneContainedEntityLinks([entity], newParentProject, options);

			return clone;
		}

		/// <summary>
		/// Lazy: nothing is cloned until the result is enumerated. Enumerating it a second time
		/// finds the copies in Clones and returns them instead of creating new ones.
		/// </summary>
		internal IEnumerable<Category> CloneCategoriesWithParentPath(IEnumerable<Category> categories, ICategoryHierarchyParent hierarchyParent, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			return categories.Select(c => CloneCategoryWithParentPath(c, hierarchyParent, options));
		}

		/// <summary>
		/// Makes sure the category and all of its ancestors exist under hierarchyParent. Each level
		/// reuses an existing copy or a matching destination category, and only the missing tail is
		/// created.
		/// </summary>
		internal Category CloneCategoryWithParentPath(Category category, ICategoryHierarchyParent hierarchyParent, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			// A category already cloned into this project is returned at once, without walking its
			// path.
			if (Clones.TryGetValue((category, hierarchyParent.Project), out var clone))
				return (Category)clone;

			// Builds the chain from the root down to the category. For example, for C with parent
			// B under root R, the list grows from [C] to [B, C] to [R, B, C], and the loop stops
			// because R is the root.
			var hierarchy = new List<Category>();
			hierarchy.Add(category);
			for (; !category.IsRootCategory; category = category.ParentCategory)
				hierarchy.Insert(0, category.ParentCategory);

			ICategoryHierarchyParent destinationHierarchy = hierarchyParent;
			// Count means "nothing to create". It stays at that value only if every level finds a
			// match.
			var startIndex = hierarchy.Count;

			// Walks down the chain and sets each level's match as the parent for the next level. A
			// level matches by instance copy, by Id copy, by Id among the current parent's
			// categories, or by a case-insensitive name. The first level with no match fixes
			// startIndex and ends the walk. For example, with [R, B, C] where only C has no match,
			// startIndex is 2.
			for (var i = 0; i < hierarchy.Count; i++)
			{
				if (Clones.TryGetValue((hierarchy[i], hierarchyParent.Project), out clone))
					destinationHierarchy = (Category)clone;
				else if (ClonesById.TryGetValue((hierarchy[i].Id, hierarchyParent.Project), out clone))
					destinationHierarchy = (Category)clone;
				else
				{
					var destinationCategory = destinationHierarchy.Categories.FindId(hierarchy[i].Id);
					if (destinationCategory is null)
					{
						destinationCategory = destinationHierarchy.Categories.Where(c => c.Name.Equals(hierarchy[i].Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
						if (destinationCategory is null)
						{
							startIndex = i;
							break;
						}
					}

					destinationHierarchy = destinationCategory;
				}
			}

			// Creates each missing level under the previous one. It also records the source Index
			// of each copy in ClonedCategoryIndexes, keyed by the copy.
			for (var i = startIndex; i < hierarchy.Count; i++)
			{
				var clonedCategory = new Category(destinationHierarchy, hierarchy[i], options, false);
				ClonedCategoryIndexes[clonedCategory] = hierarchy[i].Index;
				if (options.CollectResults && !CloneResults.ContainsKey(hierarchy[i]))
					CloneResults.Add(hierarchy[i], (hierarchy[i], clonedCategory, CloneResult.Cloned));

				Clones.Add((hierarchy[i], hierarchyParent.Project), clonedCategory);
				ClonesById.Add((hierarchy[i].Id, hierarchyParent.Project), clonedCategory);

				destinationHierarchy = clonedCategory;
			}

			// The cast holds because the list has at least one level, so the walk or the creation
			// loop always assigns a category.
			return (Category)destinationHierarchy;
		}

		/// <summary>
		/// Lazy in the same way as CloneCategoriesWithParentPath: each category is cloned only when
		/// the sequence is enumerated.
		/// </summary>
		internal IEnumerable<Category> CloneCategoryTree(IEnumerable<Category> categories, ICategoryHierarchyParent hierarchyParent, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			return categories.Select(c => CloneCategoryTree(c, hierarchyParent, options));
		}

		/// <summary>
		/// Tries, in order: an instance copy, an Id copy, a category with the same Id under the
		/// parent (IdMatch), a category with the same name ignoring case (KeyMatch), and otherwise
		/// a new category. The Id lookup in the destination runs whether or not options.MatchById
		/// is set.
		/// </summary>
		internal Category CloneCategoryTree(Category category, ICategoryHierarchyParent hierarchyParent, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			if (Clones.TryGetValue((category, hierarchyParent.Project), out var clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(category))
					CloneResults.Add(category, (category, clone, CloneResult.Cloned));

				return (Category)clone;
			}
			if (ClonesById.TryGetValue((category.Id, hierarchyParent.Project), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(category))
					CloneResults.Add(category, (category, clone, CloneResult.Cloned));

				return (Category)clone;
			}

			var destinationCategory = hierarchyParent.Categories.FindId(category.Id);
			if (destinationCategory != null)
			{
				if (options.CollectResults && !CloneResults.ContainsKey(category))
				{
					CloneResults.Add(category, (category, destinationCategory, CloneResult.IdMatch));

					// StaticIds are copied only when results are being collected for this source
					// for the first time, the source is bound and has static ids, and the matched
					// category has none yet. An existing set on the destination is never merged or
					// replaced.
					if (category.IsBound && (category.StaticIds?.Any() ?? false) && !destinationCategory._valueData.StaticIds.Any())
						destinationCategory._valueData.StaticIds.AddRange(category.StaticIds);
				}

				return destinationCategory;
			}

			// Fallback: find an existing category with the same name
			destinationCategory = hierarchyParent.Categories.Where(c => c.Name.Equals(category.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
			// A case-insensitive name match is reported as KeyMatch. The same StaticIds rule as
			// for the Id match applies.
			if (destinationCategory != null)
			{
				if (options.CollectResults && !CloneResults.ContainsKey(category))
				{
					CloneResults.Add(category, (category, destinationCategory, CloneResult.KeyMatch));

					if (category.IsBound && (category.StaticIds?.Any() ?? false) && !destinationCategory._valueData.StaticIds.Any())
						destinationCategory._valueData.StaticIds.AddRange(category.StaticIds);
				}

				return destinationCategory;
			}

			clone = new Category(hierarchyParent, category, options, true);
			// Indexer assignment, unlike the Add calls in the other creation paths, so an existing
			// entry for the same key is overwritten instead of throwing.
			Clones[(category, hierarchyParent.Project)] = clone;
			ClonesById[(category.Id, hierarchyParent.Project)] = clone;
			if (options.CollectResults && !CloneResults.ContainsKey(category))
			{
				CloneResults.Add(category, (category, clone, CloneResult.Cloned));

				if (category.IsBound && (category.StaticIds?.Any() ?? false) && !((Category)clone)._valueData.StaticIds.Any())
					((Category)clone)._valueData.StaticIds.AddRange(category.StaticIds);
			}

			return (Category)clone;
		}

		private void CloneContainedEntityLinks(IEnumerable<CitaviEntity> entities, Project newParentProject, CitaviEntityCloneOptions options)
		{
			// Returns early on an empty input. This also protects the First() calls below, which
			// would throw on an empty sequence.
			if (!entities.Any())
				return;

			// When an entire project is copied, link handling is skipped here.
			if (options.CopyEntireProject)
				return;

			var resolvedEntities = new HashSet<CitaviEntity>();
			ResolveEntities(entities, resolvedEntities);

			// Gathers every link whose source is any resolved entity, looked up in that entity's
			// own project. Links whose target lies outside the set are dropped in the loop below.
			var sourceEntityLinks = resolvedEntities.SelectMany(entity => entity.Project.EntityLinks.FindLinksForSource((ICitaviEntity)entity), (entity, entityLink) => entityLink).ToList();

			// Also resolve DataContractEntityLinks lying around
			if (entities.First().Project.DataContractEntityLinks?.Any() ?? false)
			{
				// Reads the pending links from the first entity's project only. Each link's source
				// and target are set by matching stored Ids against the resolved set.
				// SingleOrDefault throws if two resolved entities share the same Id.
				foreach (var entityLink in entities.First().Project.DataContractEntityLinks)
				{
					// Give the entity link the chance to resolve its own source/target, since this might not have happened until this point
					entityLink._source = resolvedEntities.SingleOrDefault(i => i.Id == entityLink._dataContractSourceId) as ICitaviEntity;
					entityLink._target = resolvedEntities.SingleOrDefault(i => i.Id == entityLink._dataContractTargetId) as ICitaviEntity;

					if (entityLink._source != null && entityLink._target != null)
						sourceEntityLinks.Add(entityLink);
				}

				// Links taken over here are removed from the pending list, so a later call does
				// not pick them up again.
				entities.First().Project.DataContractEntityLinks.RemoveAll(i => sourceEntityLinks.Contains(i));
			}

			// Returns the reference an item belongs to, or the reference itself. Thoughts and
			// project tasks have a null Reference and yield null, as do all other types.
			static Reference GetReference(ICitaviEntity entity) => entity switch
			{
				Annotation annotation => annotation.Location.Reference,
				Location location => location.Reference,
				KnowledgeItem knowledgeItem => knowledgeItem.Reference,
				Reference reference => reference,
				TaskItem task => task.Reference,
				_ => null
			};

			// Only links with both ends in the resolved set are cloned. A copy whose ends are the
			// same entity is stored under that entity. A copy whose two ends share a non-null
			// reference is stored under that reference; for example, a link from location L' to
			// quotation Q' that are both on reference R' is stored under R'. All other copies go
			// to ContainedEntityLinkClones.
			foreach (var entityLink in sourceEntityLinks)
			{
				var source = (CitaviEntity)entityLink.Source;
				var target = (CitaviEntity)entityLink.Target;
				if (resolvedEntities.Contains(source) && resolvedEntities.Contains(target))
				{
					var linkClone = (EntityLink)Clone(entityLink, newParentProject, options);
					if (linkClone.Source == linkClone.Target)
					{   // Entity link is within its own source entity (e.g. within a category)
						AddContainedIntraEntityLinkClone((CitaviEntity)linkClone.Source, linkClone);
					}
					else
					{
						var sourceReference = GetReference(linkClone.Source);
						if (sourceReference != null && sourceReference == GetReference(linkClone.Target))
						{   // Source and target are on the same reference (e.g. a category or group, that contains both a location and a quotation)
							AddContainedIntraEntityLinkClone(sourceReference, linkClone);
						}
						else
						{
							ContainedEntityLinkClones.Add(linkClone);
						}
					}
				}
			}

			// Creates the list for an entity the first time a link is stored for it.
			void AddContainedIntraEntityLinkClone(CitaviEntity entity, EntityLink entityLink)
			{
				if (!ContainedIntraEntityLinkClones.TryGetValue(entity, out var entityLinks))
				{
					entityLinks = [];
					ContainedIntraEntityLinkClones.Add(entity, entityLinks);
				}
				entityLinks.Add(entityLink);
			}
		}

		/// <summary>
		/// Generic lookup-or-create for entity types without a key. The order is: destination match
		/// by Id (only when MatchById is set), instance copy, Id copy, and otherwise cloner. Only
		/// the last step adds to Clones and ClonesById.
		/// </summary>
		private CitaviEntity CloneEntity<T>(T entity, Project newParentProject, Func<T> findId, Func<T, T> cloner, CitaviEntityCloneOptions options) where T : CitaviEntity
		{
			CitaviEntity clone;

			if (options.MatchById)
			{
				clone = (CitaviEntity)findId();
				if (clone != null)
				{
					if (options.CollectResults && !CloneResults.ContainsKey(entity))
					{
						CloneResults.Add(entity, (entity, clone, CloneResult.IdMatch));

						// StaticIds are copied only to a knowledge item whose StaticIds are empty.
						// Because of "?? true", a copy with null StaticIds counts as already
						// having some and is left alone.
						if (entity is KnowledgeItem sourceKnowledgeItem && sourceKnowledgeItem.IsBound && (sourceKnowledgeItem.StaticIds?.Any() ?? false) && !((clone as KnowledgeItem).StaticIds?.Any() ?? true))
							(clone as KnowledgeItem)._valueData.StaticIds.AddRange(sourceKnowledgeItem.StaticIds);
					}

					return clone;
				}
			}

			if (Clones.TryGetValue((entity, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(entity))
				{
					CloneResults.Add(entity, (entity, clone, CloneResult.Cloned));

					if (entity is KnowledgeItem sourceKnowledgeItem && sourceKnowledgeItem.IsBound && (sourceKnowledgeItem.StaticIds?.Any() ?? false) && !((clone as KnowledgeItem).StaticIds?.Any() ?? true))
						(clone as KnowledgeItem)._valueData.StaticIds.AddRange(sourceKnowledgeItem.StaticIds);
				}

				return clone;
			}

			if (ClonesById.TryGetValue((entity.Id, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(entity))
				{
					CloneResults.Add(entity, (entity, clone, CloneResult.Cloned));

					if (entity is KnowledgeItem sourceKnowledgeItem && sourceKnowledgeItem.IsBound && (sourceKnowledgeItem.StaticIds?.Any() ?? false) && !((clone as KnowledgeItem).StaticIds?.Any() ?? true))
						(clone as KnowledgeItem)._valueData.StaticIds.AddRange(sourceKnowledgeItem.StaticIds);
				}

				return clone;
			}

			// Both maps were checked just above, so the Add calls cannot hit an existing key for
			// this source and project.
			clone = (CitaviEntity)cloner(entity);
			Clones.Add((entity, newParentProject), clone);
			ClonesById.Add((entity.Id, newParentProject), clone);
			if (options.CollectResults && !CloneResults.ContainsKey(entity))
			{
				CloneResults.Add(entity, (entity, clone, CloneResult.Cloned));

				if (entity is KnowledgeItem sourceKnowledgeItem && sourceKnowledgeItem.IsBound && (sourceKnowledgeItem.StaticIds?.Any() ?? false) && !((clone as KnowledgeItem).StaticIds?.Any() ?? true))
					(clone as KnowledgeItem)._valueData.StaticIds.AddRange(sourceKnowledgeItem.StaticIds);
			}
			return clone;
		}

		/// <summary>
		/// Builds a new link every time it is called. The copy is not stored in Clones, so two
		/// calls for the same link give two separate copies.
		/// </summary>
		private EntityLink CloneEntityLink(EntityLink entityLink, Project newParentProject, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			var clone = new EntityLink(newParentProject, entityLink, options);
			if (options.CollectResults && !CloneResults.ContainsKey(entityLink))
				CloneResults.Add(entityLink, (entityLink, clone, CloneResult.Cloned));

			return clone;
		}

		/// <summary>
		/// Lookup order for keyed types: destination Id (MatchById), destination Key (MatchByKey),
		/// instance copy, Id copy, a copy this pool already made for the same Key, and otherwise a
		/// new copy. For example, with MatchByKey off, persons P1 and P2 sharing a Key cloned into
		/// project D give one new person for P1, and P2 reuses it through the key table, recorded
		/// as Cloned.
		/// </summary>
		private CitaviEntity CloneKeyedEntity<T>(T keyedEntity, Project newParentProject, Func<T> findId, Func<T> findKey, Dictionary<(String key, Project project), CitaviEntity> keyDictionary, Func<T, T> cloner, CitaviEntityCloneOptions options) where T : CitaviKeyedEntity
		{
			CitaviEntity clone;

			if (options.MatchById)
			{
				clone = (CitaviEntity)findId();
				if (clone != null)
				{
					if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
						CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.IdMatch));

					return clone;
				}
			}

			if (options.MatchByKey)
			{
				clone = (CitaviEntity)findKey();
				if (clone != null)
				{
					if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
						CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.KeyMatch));

					return clone;
				}
			}

			if (Clones.TryGetValue((keyedEntity, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
					CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.Cloned));

				return clone;
			}

			if (ClonesById.TryGetValue((keyedEntity.Id, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
					CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.Cloned));

				return clone;
			}

			if (keyDictionary.TryGetValue((keyedEntity.Key, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
					CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.Cloned));

				return clone;
			}

			clone = (CitaviEntity)cloner(keyedEntity);
			Clones.Add((keyedEntity, newParentProject), clone);
			ClonesById.Add((keyedEntity.Id, newParentProject), clone);
			// The key table was checked above, so this Add cannot collide. Later sources with the
			// same Key into this project will find this copy.
			keyDictionary.Add((keyedEntity.Key, newParentProject), clone);
			if (options.CollectResults && !CloneResults.ContainsKey(keyedEntity))
				CloneResults.Add(keyedEntity, (keyedEntity, clone, CloneResult.Cloned));

			return clone;
		}

		/// <summary>
		/// Lazy: each entity is cloned only when the returned sequence is enumerated.
		/// </summary>
		internal IEnumerable<CitaviEntity> CloneLocationEntities(IEnumerable<CitaviEntity> entities, Location newParentLocation, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			return entities.Select(entity => CloneLocationEntity(entity, newParentLocation, options));
		}

		/// <summary>
		/// Accepts only annotations and throws for any other type. The destination project is the
		/// new location's project, and the Id lookup searches that location's own annotations.
		/// </summary>
		internal CitaviEntity CloneLocationEntity(CitaviEntity entity, Location newParentLocation, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			switch (entity)
			{
				case Annotation annotation:
					return CloneEntity(annotation, newParentLocation.Project, () => newParentLocation.Annotations.FindId(annotation.Id), source => new Annotation(newParentLocation, source, options), options);

				default:
					throw new InvalidOperationException($"Clone with parameter newParentLocation cannot be called for entity type {entity.GetType().Name}.");
			}
		}

		/// <summary>
		/// Routes each project-level type to its lookup-or-create helper and destination
		/// collection. Quotations and reference tasks are rejected here because they must go
		/// through CloneReferenceEntity.
		/// </summary>
		internal CitaviEntity CloneProjectEntity(CitaviEntity entity, Project newParentProject, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			switch (entity)
			{
				case Category category:
					return CloneCategoryTree(category, newParentProject, options);

				case Group group:
					return CloneKeyedEntity(group, newParentProject, () => newParentProject.Groups.FindId(group.Id), () => newParentProject.Groups.FindKey(group.Key), GroupKeyDictionary, source => new Group(newParentProject, source, options), options);

				case Keyword keyword:
					return CloneKeyedEntity(keyword, newParentProject, () => newParentProject.Keywords.FindId(keyword.Id), () => newParentProject.Keywords.FindKey(keyword.Key), KeywordKeyDictionary, source => new Keyword(newParentProject, source, options), options);

				case EntityLink entityLink:
					return CloneEntityLink(entityLink, newParentProject, options);

				case ImportGroup group:
					// The cloner uses the captured source instead of its argument. Both are the
					// same object because CloneEntity passes the entity it was given.
					return CloneEntity(group, newParentProject, () => newParentProject.ImportGroups.FindId(group.Id), source => new ImportGroup(newParentProject, group, options), options);

				case Library library:
					return CloneKeyedEntity(library, newParentProject, () => newParentProject.Libraries.FindId(library.Id), () => newParentProject.Libraries.FindKey(library.Key), LibraryKeyDictionary, source => new Library(newParentProject, source, options), options);

				case Periodical periodical:
					return CloneKeyedEntity(periodical, newParentProject, () => newParentProject.Periodicals.FindId(periodical.Id), () => newParentProject.Periodicals.FindKey(periodical.Key), PeriodicalKeyDictionary, source => new Periodical(newParentProject, source, options), options);

				case Person person:
					return CloneKeyedEntity(person, newParentProject, () => newParentProject.Persons.FindId(person.Id), () => newParentProject.Persons.FindKey(person.Key), PersonKeyDictionary, source => new Person(newParentProject, source, options), options);

				case TaskItem task:
					if (task.Reference != null)
						throw new InvalidOperationException($"Cannot clone a reference task to a project task.");

					return CloneEntity(task, newParentProject, () => newParentProject.Tasks.FindId(task.Id), source => new TaskItem(newParentProject, task, options), options);

				case Publisher publisher:
					return CloneKeyedEntity(publisher, newParentProject, () => newParentProject.Publishers.FindId(publisher.Id), () => newParentProject.Publishers.FindKey(publisher.Key), PublisherKeyDictionary, source => new Publisher(newParentProject, source, options), options);

				case Reference reference:
					return CloneReference(reference, newParentProject, options);

				case SeriesTitle seriesTitle:
					return CloneKeyedEntity(seriesTitle, newParentProject, () => newParentProject.SeriesTitles.FindId(seriesTitle.Id), () => newParentProject.SeriesTitles.FindKey(seriesTitle.Key), SeriesTitleKeyDictionary, source => new SeriesTitle(newParentProject, source, options), options);

				case KnowledgeItem knowledgeItem:
					if (knowledgeItem.Reference != null)
						throw new InvalidOperationException("Cannot clone a quotation to a thought.");

					return CloneEntity(knowledgeItem, newParentProject, () => newParentProject.Thoughts.FindId(knowledgeItem.Id), source => new KnowledgeItem(newParentProject, knowledgeItem, options), options);

				default:
					throw new InvalidOperationException($"Clone with parameter newParentProject cannot be called for entity type {entity.GetType().Name}.");
			}
		}

		/// <summary>
		/// Lookup order: destination Id (MatchById), instance copy, Id copy, duplicate by
		/// identifier (MatchByReferenceIdentifier), and otherwise a new reference. The identifier
		/// match comes after the pool lookups, so a reference already cloned in this session is
		/// reused before any duplicate search.
		/// </summary>
		private CitaviEntity CloneReference(Reference reference, Project newParentProject, CitaviEntityCloneOptions options)
		{
			CopyEntireProject = options.CopyEntireProject;

			CitaviEntity clone = null;

			if (options.MatchById)
			{
				clone = newParentProject.References.FindId(reference.Id);
				if (clone != null)
				{
					if (options.CollectResults && !CloneResults.ContainsKey(reference))
						CloneResults.Add(reference, (reference, clone, CloneResult.IdMatch));

					return clone;
				}
			}

			if (Clones.TryGetValue((reference, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(reference))
					CloneResults.Add(reference, (reference, clone, CloneResult.Cloned));

				return clone;
			}

			if (ClonesById.TryGetValue((reference.Id, newParentProject), out clone))
			{
				if (options.CollectResults && !CloneResults.ContainsKey(reference))
					CloneResults.Add(reference, (reference, clone, CloneResult.Cloned));

				return clone;
			}

			if (options.MatchByReferenceIdentifier)
			{
				clone = newParentProject.References.FindDuplicateByIdentifier(reference);
				if (clone != null)
				{
					if (options.CollectResults && !CloneResults.ContainsKey(reference))
						CloneResults.Add(reference, (reference, clone, CloneResult.ReferenceIdentifierMatch));

					return clone;
				}
			}

			clone = new Reference(newParentProject, reference, options);
			Clones.Add((reference, newParentProject), clone);
			ClonesById.Add((reference.Id, newParentProject), clone);
			if (options.CollectResults && !CloneResults.ContainsKey(reference))
				CloneResults.Add(reference, (reference, clone, CloneResult.Cloned));

			return clone;
		}

		/// <summary>
		/// Lazy: each entity is cloned only when the returned sequence is enumerated.
		/// </summary>
		internal IEnumerable<CitaviEntity> CloneReferenceEntities(IEnumerable<CitaviEntity> entities, Reference newParentReference, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			return entities.Select(entity => CloneReferenceEntity(entity, newParentReference, options));
		}

		/// <summary>
		/// Clones items that belong to a reference under newParentReference, using that reference's
		/// project as the memo key. The Id lookup searches only that reference's own locations,
		/// quotations or tasks.
		/// </summary>
		internal CitaviEntity CloneReferenceEntity(CitaviEntity entity, Reference newParentReference, CitaviEntityCloneOptions options)
		{
			options ??= CitaviEntityCloneOptions.Default;

			CopyEntireProject = options.CopyEntireProject;

			switch (entity)
			{
				case Location location:
					return CloneEntity(location, newParentReference.Project, () => newParentReference.Locations.FindId(location.Id), source => new Location(newParentReference, source, options), options);

				case KnowledgeItem knowledgeItem:
					if (knowledgeItem.Reference is null)
						throw new InvalidOperationException("Cannot clone a thought to a quotation.");

					return CloneEntity(knowledgeItem, newParentReference.Project, () => newParentReference.Quotations.FindId(knowledgeItem.Id), source => new KnowledgeItem(newParentReference, source, options), options);

				case TaskItem task:
					if (task.Reference is null)
						throw new InvalidOperationException("Cannot clone a project task to a reference task.");

					return CloneEntity(task, newParentReference.Project, () => newParentReference.Tasks.FindId(task.Id), source => new TaskItem(newParentReference, source, options), options);

				default:
					throw new InvalidOperationException($"Clone with parameter newParentReference cannot be called for entity type {entity.GetType().Name}.");
			}
		}

		/// <summary>
		/// Adds each item and, recursively, the items it contains (categories, groups, keywords,
		/// persons, locations, annotations, quotations, tasks and so on) to the set. Only members
		/// that have already been loaded are followed. Types that are not listed are not added
		/// themselves.
		/// </summary>
		private void ResolveEntities(IEnumerable<CitaviEntity> entities, HashSet<CitaviEntity> resolvedEntities)
		{
			// Contained items are added before their owner. Entities reached through several
			// owners are stored only once by the set.
			foreach (var entity in entities)
			{
				switch (entity)
				{
					case Annotation annotation:
						resolvedEntities.Add(annotation);
						break;

					case Category category:
						resolvedEntities.Add(category);
						break;

					case EntityLink entityLink:
						resolvedEntities.Add(entityLink);
						break;

					case Group group:
						resolvedEntities.Add(group);
						break;

					case Keyword keyword:
						resolvedEntities.Add(keyword);
						break;

					case KnowledgeItem knowledgeItem:
						if (knowledgeItem._categories != null)
							ResolveEntities(knowledgeItem._categories, resolvedEntities);

						if (knowledgeItem._groups != null)
							ResolveEntities(knowledgeItem._groups, resolvedEntities);

						if (knowledgeItem._keywords != null)
							ResolveEntities(knowledgeItem._keywords, resolvedEntities);

						resolvedEntities.Add(knowledgeItem);
						break;

					case Library library:
						resolvedEntities.Add(library);
						break;

					case Location location:
						if (location._annotations != null)
							ResolveEntities(location._annotations, resolvedEntities);

						resolvedEntities.Add(location);
						break;

					case Periodical periodical:
						resolvedEntities.Add(periodical);
						break;

					case Person person:
						resolvedEntities.Add(person);
						break;

					case Publisher publisher:
						resolvedEntities.Add(publisher);
						break;

					case Reference reference:
						if (reference._authors != null)
							ResolveEntities(reference._authors, resolvedEntities);

						if (reference._categories != null)
							ResolveEntities(reference._categories, resolvedEntities);

						if (reference._collaborators != null)
							ResolveEntities(reference._collaborators, resolvedEntities);

						if (reference._editors != null)
							ResolveEntities(reference._editors, resolvedEntities);

						if (reference._groups != null)
							ResolveEntities(reference._groups, resolvedEntities);

						if (reference._keywords != null)
							ResolveEntities(reference._keywords, resolvedEntities);

						if (reference._locations != null)
							ResolveEntities(reference._locations, resolvedEntities);

						if (reference._organizations != null)
							ResolveEntities(reference._organizations, resolvedEntities);

						if (reference._othersInvolved != null)
							ResolveEntities(reference._othersInvolved, resolvedEntities);

						if (reference.Periodical != null)
							ResolveEntities(new[] { reference._periodical }, resolvedEntities);

						if (reference._publishers != null)
							ResolveEntities(reference._publishers, resolvedEntities);

						if (reference._quotations != null)
							ResolveEntities(reference._quotations, resolvedEntities);

						if (reference.SeriesTitle != null)
							ResolveEntities(new[] { reference._seriesTitle }, resolvedEntities);

						if (reference._tasks != null)
							ResolveEntities(reference._tasks, resolvedEntities);

						if (reference._translators != null)
							ResolveEntities(reference._translators, resolvedEntities);

						resolvedEntities.Add(reference);
						break;

					case SeriesTitle seriesTitle:
						if (seriesTitle._editors != null)
							ResolveEntities(seriesTitle.Editors, resolvedEntities);

						resolvedEntities.Add(seriesTitle);
						break;

					case TaskItem task:
						resolvedEntities.Add(task);
						break;
				}
			}
		}

		/// <summary>
		/// The next access to Instance creates a fresh pool with empty tables. Without a reset,
		/// later clones reuse mappings from earlier ones.
		/// </summary>
		public static void Reset()
		{
			CallContext2.SetData("ClonePool", null);
		}

		#region Restore knowledge item order

		/// <summary>
		/// Applies the source order of knowledge items to the copies of categories and keywords.
		/// Only copies this pool created for destinationProject are visited, because matched
		/// entities never enter Clones.
		/// </summary>
		internal void RestoreKnowledgeItemOrder(Project destinationProject)
		{
			RestoreKnowledgeItemOrderFor<Category>(c => c.KnowledgeItems);
			RestoreKnowledgeItemOrderFor<Keyword>(k => k.KnowledgeItems);

			void RestoreKnowledgeItemOrderFor<T>(Func<T, CitaviEntityCollection<KnowledgeItem>> knowledgeItemsExtractor) where T : CitaviEntity
			{
				CitaviEntity destinationEntity = null;

				// The query is consumed one element at a time, so the cast in the last Select
				// reads the destinationEntity value that TryGetValue has just written for the same
				// element. The lookup always succeeds because the entry itself comes from Clones.
				foreach (var cloneEntities in Clones
					.Where(entry => entry.Key.NewParentProject == destinationProject)
					.Select(entry => new { entry, sourceEntity = entry.Key.Entity as T })
					.Where(a => a.sourceEntity is not null && knowledgeItemsExtractor(a.sourceEntity).Count() > 1)
					.Select(a => new { a, isFound = Clones.TryGetValue((a.sourceEntity, destinationProject), out destinationEntity) })
					.Where(a => a.isFound)
					.Select(a => (sourceEntity: a.a.sourceEntity, destinationEntity: (T)destinationEntity)))
				{
					var sourceKnowledgeItems = knowledgeItemsExtractor(cloneEntities.sourceEntity);
					var destinationKnowledgeItems = knowledgeItemsExtractor(cloneEntities.destinationEntity);
					// A list with fewer than two items has no order to restore. Sources with one
					// item or fewer are already filtered out above.
					if (destinationKnowledgeItems.Count() >= 2)
					{
						try
						{
							// Notifications are suspended during the moves and resumed in finally,
							// even if a move throws.
							destinationKnowledgeItems.SuspendNotification();
							for (var i = 0; i < sourceKnowledgeItems.Count(); i++)
							{
								var item = sourceKnowledgeItems[i];
								// Each source item whose copy is in the destination list is moved
								// in source order: the first item with null as the anchor, and
								// later ones next to the item at min(Count - 1, i - 1). For
								// example, with i = 3 and a destination Count of 2, the anchor
								// index is 1.
								if (Clones.TryGetValue((item, destinationProject), out destinationEntity))
								{
									var destinationItem = (KnowledgeItem)destinationEntity;
									if (destinationKnowledgeItems.Contains(destinationItem))
									{
										if (i == 0)
										{
											destinationKnowledgeItems.Move(destinationItem, null);
										}
										else
										{
											var index = Math.Min(destinationKnowledgeItems.Count() - 1, i - 1);
											destinationKnowledgeItems.Move(destinationItem, destinationKnowledgeItems[index]);
										}
									}
								}
							}
						}
						finally
						{
							destinationKnowledgeItems.ResumeNotification(false, false);
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// One static lock object shared by every caller of Instance.
		/// </summary>
		static object _callContextLock = new();
	}
}
