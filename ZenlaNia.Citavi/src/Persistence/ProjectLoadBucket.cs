/*
 * Gathers the rows read while loading a project and then wires them into the Project object graph
 * in one pass. A loader fills the bucket first. AddEntities stores each entity table in its typed
 * list and in an id index kept in EntityDictionary. Link-table rows go into the tuple lists as
 * (parent id, child id, index). Initialize has to run after that: it hands each typed list to the
 * matching Project collection, then resolves the link rows to entities, groups them by parent and
 * bulk-initializes the child collections, sorted by the stored index when asked. A link whose
 * parent or child cannot be found is traced through Telemetry.TrackTrace and stops the load with
 * ProjectDatabaseInconsistencyException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Each instance belongs to one Project, passed to the constructor and never replaced
    /// afterwards, because the Project setter is private.
    /// </summary>
    internal class ProjectLoadBucket
    {
        #region Constructors

        public ProjectLoadBucket(Project project)
        {
            Project = project;
        }

        #endregion

        #region Properties

        public int CountResult { get; set; }

        internal List<ChangesetRow> DeletedEntities { get; set; }
        /// <summary>
        /// Maps each loaded entity table to an index from id to entity. Only AddEntities fills it,
        /// with one entry per table, and FindId reads it.
        /// </summary>
        internal Dictionary<TableDescriptorId, Dictionary<Guid, CitaviEntity>> EntityDictionary { get; } = new Dictionary<TableDescriptorId, Dictionary<Guid, CitaviEntity>>();

        private List<Annotation> _annotations;
        /// <summary>
        /// Each typed list is created on first read of its property through
        /// LazyInitializer.EnsureInitialized, so reading the property always yields a list. Code
        /// that only needs to know whether anything was loaded tests the backing field instead, as
        /// AddEntities and Initialize do, so no empty list gets created.
        /// </summary>
        public List<Annotation> Annotations => LazyInitializer.EnsureInitialized(ref _annotations);

        private List<Category> _categories;
        public List<Category> Categories => LazyInitializer.EnsureInitialized(ref _categories);

        private List<EntityLink> _entityLinks;
        public List<EntityLink> EntityLinks => LazyInitializer.EnsureInitialized(ref _entityLinks);

        private List<Group> _groups;
        public List<Group> Groups => LazyInitializer.EnsureInitialized(ref _groups);

        private List<ImportGroup> _importGroups;
        public List<ImportGroup> ImportGroups => LazyInitializer.EnsureInitialized(ref _importGroups);

        private List<Keyword> _keywords;
        public List<Keyword> Keywords => LazyInitializer.EnsureInitialized(ref _keywords);

        private List<KnowledgeItem> _knowledgeItems;
        public List<KnowledgeItem> KnowledgeItems => LazyInitializer.EnsureInitialized(ref _knowledgeItems);

        private List<Library> _libraries;
        public List<Library> Libraries => LazyInitializer.EnsureInitialized(ref _libraries);

        private List<Location> _locations;
        public List<Location> Locations => LazyInitializer.EnsureInitialized(ref _locations);

        private List<Periodical> _periodicals;
        public List<Periodical> Periodicals => LazyInitializer.EnsureInitialized(ref _periodicals);

        private List<Person> _persons;
        public List<Person> Persons => LazyInitializer.EnsureInitialized(ref _persons);

        private List<Publisher> _publishers;
        public List<Publisher> Publishers => LazyInitializer.EnsureInitialized(ref _publishers);

        private List<Reference> _references;
        public List<Reference> References => LazyInitializer.EnsureInitialized(ref _references);

        private List<SeriesTitle> _seriesTitles;
        public List<SeriesTitle> SeriesTitles => LazyInitializer.EnsureInitialized(ref _seriesTitles);

        private List<TaskItem> _taskItems;
        public List<TaskItem> TaskItems => LazyInitializer.EnsureInitialized(ref _taskItems);

        /// <summary>
        /// Link-table rows as (parent id, child id, index). The index is the stored position and
        /// only matters when a reordering flag makes Initialize sort children by it. The tuple
        /// lists below follow the same shape.
        /// </summary>
        private List<(Guid parentCategoryId, Guid childCategoryId, int index)> _categoryCategoryIds;
        public List<(Guid parentCategoryId, Guid childCategoryId, int index)> CategoryCategoryIds => LazyInitializer.EnsureInitialized(ref _categoryCategoryIds);

        private List<(Guid importGroupId, Guid referenceId, int index)> _importGroupReferenceIds;
        public List<(Guid importGroupId, Guid referenceId, int index)> ImportGroupReferenceIds => LazyInitializer.EnsureInitialized(ref _importGroupReferenceIds);

        private List<(Guid knowledgeItemId, Guid categoryId, int index)> _knowledgeItemCategoryIds;
        public List<(Guid knowledgeItemId, Guid categoryId, int index)> KnowledgeItemCategoryIds => LazyInitializer.EnsureInitialized(ref _knowledgeItemCategoryIds);

        private List<(Guid knowledgeItemId, Guid groupId, int index)> _knowledgeItemGroupIds;
        public List<(Guid knowledgeItemId, Guid groupId, int index)> KnowledgeItemGroupIds => LazyInitializer.EnsureInitialized(ref _knowledgeItemGroupIds);

        private List<(Guid knowledgeItemId, Guid keywordId, int index)> _knowledgeItemKeywordIds;
        public List<(Guid knowledgeItemId, Guid keywordId, int index)> KnowledgeItemKeywordIds => LazyInitializer.EnsureInitialized(ref _knowledgeItemKeywordIds);

        private List<(Guid referenceId, Guid personId, int index)> _referenceAuthorIds;
        public List<(Guid referenceId, Guid personId, int index)> ReferenceAuthorIds => LazyInitializer.EnsureInitialized(ref _referenceAuthorIds);

        private List<(Guid referenceId, Guid categoryId, int index)> _referenceCategoryIds;
        public List<(Guid referenceId, Guid categoryId, int index)> ReferenceCategoryIds => LazyInitializer.EnsureInitialized(ref _referenceCategoryIds);

        private List<(Guid referenceId, Guid personId, int index)> _referenceCollaboratorIds;
        public List<(Guid referenceId, Guid personId, int index)> ReferenceCollaboratorIds => LazyInitializer.EnsureInitialized(ref _referenceCollaboratorIds);

        private List<(Guid referenceId, Guid personId, int index)> _referenceEditorIds;
        public List<(Guid referenceId, Guid personId, int index)> ReferenceEditorIds => LazyInitializer.EnsureInitialized(ref _referenceEditorIds);

        private List<(Guid referenceId, Guid groupId, int index)> _referenceGroupIds;
        public List<(Guid referenceId, Guid groupId, int index)> ReferenceGroupIds => LazyInitializer.EnsureInitialized(ref _referenceGroupIds);

        private List<(Guid referenceId, Guid keywordId, int index)> _referenceKeywordIds;
        public List<(Guid referenceId, Guid keywordId, int index)> ReferenceKeywordIds => LazyInitializer.EnsureInitialized(ref _referenceKeywordIds);

        private List<(Guid referenceId, Guid personId, int index)> _referenceOrganizationIds;
        public List<(Guid referenceId, Guid personId, int index)> ReferenceOrganizationIds => LazyInitializer.EnsureInitialized(ref _referenceOrganizationIds);

        private List<(Guid referenceId, Guid personId, int index)> _referenceOthersInvolvedIds;
        public List<(Guid referenceId, Guid personId, int index)> ReferenceOthersInvolvedIds => LazyInitializer.EnsureInitialized(ref _referenceOthersInvolvedIds);

        private List<(Guid referenceId, Guid publisherId, int index)> _referencePublisherIds;
        public List<(Guid referenceId, Guid publisherId, int index)> ReferencePublisherIds => LazyInitializer.EnsureInitialized(ref _referencePublisherIds);

        /// <summary>
        /// The two names differ only by case. referenceId is the parent reference and ReferenceId
        /// is the child, which is how Initialize reads them when it sets _parentReference.
        /// </summary>
        private List<(Guid referenceId, Guid ReferenceId, int index)> _referenceReferenceIds;
        public List<(Guid referenceId, Guid ReferenceId, int index)> ReferenceReferenceIds => LazyInitializer.EnsureInitialized(ref _referenceReferenceIds);

        private List<(Guid referenceId, Guid translatorId, int index)> _referenceTranslatorsIds;
        public List<(Guid referenceId, Guid translatorId, int index)> ReferenceTranslatorsIds => LazyInitializer.EnsureInitialized(ref _referenceTranslatorsIds);

        private List<(Guid seriesTitleId, Guid editorId, int index)> _seriesTitleEditorIds;
        public List<(Guid seriesTitleId, Guid editorId, int index)> SeriesTitleEditorIds => LazyInitializer.EnsureInitialized(ref _seriesTitleEditorIds);

        private MultiUserSpecialActions _multiUserSpecialActions;
        internal MultiUserSpecialActions MultiUserSpecialActions
        {
            // An unset or null value reads as MultiUserSpecialActions.None, so callers never see
            // null.
            get { return _multiUserSpecialActions ?? MultiUserSpecialActions.None; }
            set { _multiUserSpecialActions = value; }
        }

        public Project Project { get; private set; }
        /// <summary>
        /// When true, Initialize sorts children by their stored index, and quotations by
        /// _dataContractQuotationIndex, instead of keeping row order.
        /// </summary>
        public bool NeedsReordering { get; set; }
        /// <summary>
        /// Also sorts the knowledge item lists of categories and keywords when NeedsReordering is
        /// false, and affects nothing else.
        /// </summary>
        public bool NeedsReorderingOfCategoryAndKeywordKnowledgeItems { get; set; }

        /// <summary>
        /// The Updated lists use the same lazy creation as the load lists, with each backing field
        /// declared after its property.
        /// </summary>
        public List<Annotation> UpdatedAnnotations => LazyInitializer.EnsureInitialized(ref _updatedAnnotations);

        private List<Annotation> _updatedAnnotations;

        public List<Category> UpdatedCategories => LazyInitializer.EnsureInitialized(ref _updatedCategories);

        private List<Category> _updatedCategories;

        public List<EntityLink> UpdatedEntityLinks => LazyInitializer.EnsureInitialized(ref _updatedEntityLinks);

        private List<EntityLink> _updatedEntityLinks;

        public List<Group> UpdatedGroups => LazyInitializer.EnsureInitialized(ref _updatedGroups);

        private List<Group> _updatedGroups;

        public List<ImportGroup> UpdatedImportGroups => LazyInitializer.EnsureInitialized(ref _updatedImportGroups);

        private List<ImportGroup> _updatedImportGroups;

        public List<Keyword> UpdatedKeywords => LazyInitializer.EnsureInitialized(ref _updatedKeywords);

        private List<Keyword> _updatedKeywords;

        public List<KnowledgeItem> UpdatedKnowledgeItems => LazyInitializer.EnsureInitialized(ref _updatedKnowledgeItems);

        private List<KnowledgeItem> _updatedKnowledgeItems;

        public List<Library> UpdatedLibraries => LazyInitializer.EnsureInitialized(ref _updatedLibraries);

        private List<Library> _updatedLibraries;

        public List<Location> UpdatedLocations => LazyInitializer.EnsureInitialized(ref _updatedLocations);

        private List<Location> _updatedLocations;

        public List<Periodical> UpdatedPeriodicals => LazyInitializer.EnsureInitialized(ref _updatedPeriodicals);

        private List<Periodical> _updatedPeriodicals;

        public List<Person> UpdatedPersons => LazyInitializer.EnsureInitialized(ref _updatedPersons);

        private List<Person> _updatedPersons;

        public List<Publisher> UpdatedPublishers => LazyInitializer.EnsureInitialized(ref _updatedPublishers);

        private List<Publisher> _updatedPublishers;

        public List<Reference> UpdatedReferences => LazyInitializer.EnsureInitialized(ref _updatedReferences);

        private List<Reference> _updatedReferences;

        public List<SeriesTitle> UpdatedSeriesTitles => LazyInitializer.EnsureInitialized(ref _updatedSeriesTitles);

        private List<SeriesTitle> _updatedSeriesTitles;

        public List<TaskItem> UpdatedTaskItems => LazyInitializer.EnsureInitialized(ref _updatedTaskItems);

        private List<TaskItem> _updatedTaskItems;

        #endregion

        #region Methods
        /// <summary>
        /// Stores one table's entities. The table is picked from the simple class name of T, which
        /// has to match a TableDescriptorId member: AddEntities&lt;Person&gt; selects
        /// TableDescriptorId.Person and the Persons list. The entities are appended to that list
        /// and indexed by id in a new dictionary filed under the table id.
        /// </summary>
        public void AddEntities<T>(IEnumerable<T> entities) where T : CitaviEntity
        {
            IList<T> bucketEntities = null;

            var tableDescriptorId = typeof(T).Name.ParseEnum<TableDescriptorId>();

            switch (tableDescriptorId)
            {
                case TableDescriptorId.Annotation:
                    // A non-empty list means entities of this type already arrived, so a second
                    // load is refused. The null-conditional keeps the test from creating the list.
                    if (_annotations?.Any() ?? false)
                        throw new InvalidOperationException();
                    // The cast holds because the list's element type is the type whose name
                    // selected this case.
                    bucketEntities = (IList<T>)Annotations;
                    break;
                case TableDescriptorId.Category:
                    if (_categories?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Categories;
                    break;
                case TableDescriptorId.EntityLink:
                    if (_entityLinks?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)EntityLinks;
                    break;
                case TableDescriptorId.Group:
                    if (_groups?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Groups;
                    break;
                case TableDescriptorId.ImportGroup:
                    if (_importGroups?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)ImportGroups;
                    break;
                case TableDescriptorId.Keyword:
                    if (_keywords?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Keywords;
                    break;
                case TableDescriptorId.KnowledgeItem:
                    if (_knowledgeItems?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)KnowledgeItems;
                    break;
                case TableDescriptorId.Library:
                    if (_libraries?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Libraries;
                    break;
                case TableDescriptorId.Location:
                    bucketEntities = (IList<T>)Locations;
                    break;
                case TableDescriptorId.Periodical:
                    if (_periodicals?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Periodicals;
                    break;
                case TableDescriptorId.Person:
                    if (_persons?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Persons;
                    break;
                case TableDescriptorId.Publisher:
                    if (_publishers?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)Publishers;
                    break;
                case TableDescriptorId.Reference:
                    bucketEntities = (IList<T>)References;
                    break;
                case TableDescriptorId.SeriesTitle:
                    if (_seriesTitles?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)SeriesTitles;
                    break;
                case TableDescriptorId.TaskItem:
                    if (_taskItems?.Any() ?? false)
                        throw new InvalidOperationException();
                    bucketEntities = (IList<T>)TaskItems;
                    break;
                // These table ids, and any id not listed in the switch, leave bucketEntities null,
                // so nothing is stored or indexed for them.
                case TableDescriptorId.CategoryCategory:
                    break;
                case TableDescriptorId.ImportGroupReference:
                    break;
                case TableDescriptorId.KnowledgeItemCategory:
                    break;
                case TableDescriptorId.KnowledgeItemGroup:
                    break;
                case TableDescriptorId.KnowledgeItemKeyword:
                    break;
                case TableDescriptorId.Project:
                    break;
            }

            // Only tables with a list get an index. For all other tables EntityDictionary stays
            // untouched, and FindId returns null for them.
            if (bucketEntities != null)
            {
                var dictionary = new Dictionary<Guid, CitaviEntity>();
                // The new dictionary is the one FindId searches for this type.
                bucketEntities.AddRangeAndFillDictionary(entities, dictionary);
                // Dictionary.Add throws ArgumentException if this table already has an index, so
                // each table can be added once per bucket. This also catches a second call after
                // an empty first one, which passes the emptiness checks above.
                EntityDictionary.Add(tableDescriptorId, dictionary);
            }
        }

        /// <summary>
        /// Looks the id up in the index that AddEntities built for T's table. Returns null if that
        /// table was never added, if the id is absent, or if the stored entity is not a T.
        /// </summary>
        public T FindId<T>(Guid id) where T : CitaviEntity
        {
            if (EntityDictionary.TryGetValue(typeof(T).Name.ParseEnum<TableDescriptorId>(), out Dictionary<Guid, CitaviEntity> byIdDictionary) &&
                byIdDictionary.TryGetValue(id, out CitaviEntity entity))
            {
                return entity as T;
            }

            return null;
        }
        /// <summary>
        /// Builds the project's object graph from the collected rows, in a fixed order. Top-level
        /// collections come first. Next come the per-owner child collections and link tables, which
        /// look entities up through those collections. Then EndInitialize runs on references,
        /// locations and entity links, and IsLoaded is set last. A broken link throws partway
        /// through, and the steps already applied stay in place.
        /// </summary>
        internal void Initialize()
        {
            var exceptionThrown = false;
            if (!exceptionThrown)
            {
                // A type is handed over only if rows were loaded for it. Testing the field rather
                // than the property avoids creating empty lists. These calls run before the
                // relation steps, which look entities up through the same Project collections.
                if (_annotations?.Any() ?? false)
                    Project.AllAnnotations.InitializeBulk(Annotations);
                if (_categories?.Any() ?? false)
                    Project.AllCategories.InitializeBulk(Categories);
                if (_groups?.Any() ?? false)
                    Project.Groups.InitializeBulk(Groups);
                if (_importGroups?.Any() ?? false)
                    Project.ImportGroups.InitializeBulk(ImportGroups);
                if (_knowledgeItems?.Any() ?? false)
                    Project.AllKnowledgeItems.InitializeBulk(KnowledgeItems);
                if (_locations?.Any() ?? false)
                    Project.AllLocations.InitializeBulk(Locations);
                if (_keywords?.Any() ?? false)
                    Project.Keywords.InitializeBulk(Keywords);
                if (_libraries?.Any() ?? false)
                    Project.Libraries.InitializeBulk(Libraries);
                if (_periodicals?.Any() ?? false)
                    Project.Periodicals.InitializeBulk(Periodicals);
                if (_persons?.Any() ?? false)
                    Project.Persons.InitializeBulk(Persons);
                if (_publishers?.Any() ?? false)
                    Project.Publishers.InitializeBulk(Publishers);
                if (_references?.Any() ?? false)
                    Project.References.InitializeBulk(References);
                if (_seriesTitles?.Any() ?? false)
                    Project.SeriesTitles.InitializeBulk(SeriesTitles);
                if (_taskItems?.Any() ?? false)
                    Project.AllTaskItems.InitializeBulk(TaskItems);
            }

            // Fills each location's Annotations from the project-wide annotation set, grouped by
            // the annotation's Location.
            if (!exceptionThrown && Project._allAnnotations != null)
            {
                foreach (var locationGroup in Project._allAnnotations.GroupBy(annotation => annotation.Location).Select(g => g))
                {
                    locationGroup.Key.Annotations.InitializeBulk(locationGroup);
                }
            }

            // The category hierarchy is built with index ordering whatever NeedsReordering says,
            // because this call passes true.
            if (_categoryCategoryIds != null)
                InitializeCategoryCategories(_categoryCategoryIds, true);

            // Import group members are resolved from this bucket's own lists via FindId. They keep
            // row order because needsReordering is passed as false.
            if (_importGroupReferenceIds != null && !exceptionThrown)
                InitializeMtoNCollection(_importGroupReferenceIds,
                id => ImportGroups.FindId(id),
                id => References.FindId(id),
                (importGroup, references) => importGroup._references.InitializeBulk(references),
                false);

            // Knowledge items without a reference become project thoughts. All others become the
            // quotations of their reference, sorted by _dataContractQuotationIndex when
            // NeedsReordering is set.
            if (Project._allKnowledgeItems != null && !exceptionThrown)
            {
                foreach (var knowledgeItemGroup in Project._allKnowledgeItems.GroupBy(knowledgeItem => knowledgeItem._reference).Select(g => g))
                {
                    if (knowledgeItemGroup.Key == null)
                    {
                        Project.Thoughts.InitializeBulk(knowledgeItemGroup);
                    }
                    else
                    {
                        var knowledgeItems = NeedsReordering ?
                            knowledgeItemGroup.OrderBy(quotation => quotation._dataContractQuotationIndex) :
                            knowledgeItemGroup.AsEnumerable();

                        knowledgeItemGroup.Key._quotations.InitializeBulk(knowledgeItems);
                    }
                }
            }

            if (_knowledgeItemCategoryIds != null && !exceptionThrown)
            {
                // Each link is applied in both directions. On the knowledge item side every index
                // is replaced by 0, so even with NeedsReordering the stable OrderBy keeps the
                // incoming row order.
                InitializeMtoNCollection(_knowledgeItemCategoryIds.Select(tuple => (tuple.knowledgeItemId, tuple.categoryId, 0)),
                id => Project.AllKnowledgeItems.FindId(id),
                id => Project.AllCategories.FindId(id),
                (knowledgeItem, categories) => knowledgeItem._categories.InitializeBulk(categories),
                NeedsReordering, false);

                // The same rows with parent and child swapped give each category its knowledge
                // items, sorted by the stored index when either reordering flag is set. Example:
                // rows (K1, C1, 2) and (K2, C1, 1) with sorting on give C1 the list K2, K1.
                InitializeMtoNCollection(_knowledgeItemCategoryIds.Select(tuple => (tuple.categoryId, tuple.knowledgeItemId, tuple.index)),
                id => Project.AllCategories.FindId(id),
                id => Project.AllKnowledgeItems.FindId(id),
                (category, knowledgeItems) => category._knowledgeItems.InitializeBulk(knowledgeItems),
                NeedsReordering || NeedsReorderingOfCategoryAndKeywordKnowledgeItems, false);
            }

            // Groups are linked only from the knowledge item side. Group ids resolve against this
            // bucket's Groups list, not a Project collection.
            if (_knowledgeItemGroupIds != null && !exceptionThrown)
            {
                InitializeMtoNCollection(_knowledgeItemGroupIds,
                id => Project.AllKnowledgeItems.FindId(id),
                id => Groups.FindId(id),
                (knowledgeItem, groups) => knowledgeItem._groups.InitializeBulk(groups),
                NeedsReordering,
                false);
            }

            // Mirrors the category links: the index is forced to 0 for each knowledge item's
            // keyword list, and the stored index is used for each keyword's knowledge item list.
            // Here keywords resolve through this bucket's list.
            if (_knowledgeItemKeywordIds != null && !exceptionThrown)
            {
                InitializeMtoNCollection(_knowledgeItemKeywordIds.Select(tuple => (tuple.knowledgeItemId, tuple.keywordId, 0)),
                id => Project.AllKnowledgeItems.FindId(id),
                id => Keywords.FindId(id),
                (knowledgeItem, keywords) => knowledgeItem._keywords.InitializeBulk(keywords),
                NeedsReordering, false);

                InitializeMtoNCollection(_knowledgeItemKeywordIds.Select(tuple => (tuple.keywordId, tuple.knowledgeItemId, tuple.index)),
                id => Keywords.FindId(id),
                id => Project.AllKnowledgeItems.FindId(id),
                (keyword, knowledgeItems) => keyword._knowledgeItems.InitializeBulk(knowledgeItems),
                NeedsReordering || NeedsReorderingOfCategoryAndKeywordKnowledgeItems, false);
            }

            // Each location is attached to the reference it points to through _reference.
            if (Project._allLocations != null && !exceptionThrown)
            {
                foreach (var locationGroup in Project._allLocations.GroupBy(location => location._reference).Select(g => g))
                {
                    locationGroup.Key._locations.InitializeBulk(locationGroup);
                }
            }

            // The reference link tables below resolve the reference through Project.References and
            // the child through the matching Project collection, and sort by the stored index only
            // when NeedsReordering is set. Example: rows (R1, P2, 1), (R1, P1, 0) and (R2, P3, 0)
            // give R1 the authors P1, P2 when sorting and P2, P1 otherwise, while R2 gets P3.
            if (_referenceAuthorIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceAuthorIds,
                id => Project.References.FindId(id),
                id => Project.Persons.FindId(id),
                (reference, persons) => reference._authors.InitializeBulk(persons),
                NeedsReordering,
                false);

            if (_referenceCategoryIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceCategoryIds,
                id => Project.References.FindId(id),
                id => Project.AllCategories.FindId(id),
                (reference, categories) => reference._categories.InitializeBulk(categories),
                NeedsReordering,
                false);

            if (_referenceCollaboratorIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceCollaboratorIds,
                id => Project.References.FindId(id),
                id => Project.Persons.FindId(id),
                (reference, persons) => reference._collaborators.InitializeBulk(persons),
                NeedsReordering,
                false);

            if (_referenceEditorIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceEditorIds,
                id => Project.References.FindId(id),
                id => Project.Persons.FindId(id),
                (reference, persons) => reference._editors.InitializeBulk(persons),
                NeedsReordering,
                false);

            // Unlike the knowledge item links above, keywords and groups here come from Project
            // collections.
            if (_referenceKeywordIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceKeywordIds,
                id => Project.References.FindId(id),
                id => Project.Keywords.FindId(id),
                (reference, keywords) => reference._keywords.InitializeBulk(keywords),
                NeedsReordering,
                false);

            if (_referenceGroupIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceGroupIds,
                id => Project.References.FindId(id),
                id => Project.Groups.FindId(id),
                (reference, groups) => reference._groups.InitializeBulk(groups),
                NeedsReordering,
                false);

            if (ReferenceOrganizationIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceOrganizationIds,
                id => Project.References.FindId(id),
                id => Project.Persons.FindId(id),
                (reference, persons) => reference._organizations.InitializeBulk(persons),
                NeedsReordering,
                false);

            if (_referenceOthersInvolvedIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceOthersInvolvedIds,
                id => Project.References.FindId(id),
                id => Project.Persons.FindId(id),
                (reference, persons) => reference._othersInvolved.InitializeBulk(persons),
                NeedsReordering,
                false);

            if (_referencePublisherIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referencePublisherIds,
                id => Project.References.FindId(id),
                id => Project.Publishers.FindId(id),
                (reference, publishers) => reference._publishers.InitializeBulk(publishers),
                NeedsReordering,
                false);

            // Builds parent-child references. Before a row sets the child's _parentReference,
            // three checks must pass: the parent exists, the child exists, and the parent's
            // ReferenceType lists the child's type in AllowedChildren. The first row that fails a
            // check is traced and throws, so later rows are not processed.
            if (_referenceReferenceIds != null)
            {
                foreach (var tuple in _referenceReferenceIds)
                {
                    if (!exceptionThrown)
                    {
                        // In this tuple ReferenceId is the child and referenceId is the parent.
                        var child = Project.References.FindId(tuple.ReferenceId);
                        var parent = Project.References.FindId(tuple.referenceId);
                        if (parent == null)
                        {
                            Telemetry.TrackTrace(
                                "ProjectLoader found orphaned relation in database. Parent Reference with ID not found",
                                SeverityLevel.Error,
                                new ("ParentId", tuple.referenceId));
                            throw new ProjectDatabaseInconsistencyException();
                        }

                        if (child == null)
                        {
                            Telemetry.TrackTrace(
                                "ProjectLoader found orphaned relation in database. Child Reference with ID not found",
                                SeverityLevel.Error,
                                new ("ChildId", tuple.ReferenceId));
                            throw new ProjectDatabaseInconsistencyException();
                        }

                        if (!parent.ReferenceType.AllowedChildren.Contains(child.ReferenceType))
                        {
                            Telemetry.TrackTrace(
                                new GarretraTraceTelemetry()
                                {
                                    Message = "ProjectLoader found invalid parent-child relation in database. Parent reference cannot have reference as child reference",
                                    SeverityLevel = SeverityLevel.Error,
                                    Properties =
                                    {
                                        { "ParentId", tuple.referenceId.ToStringSafe() },
                                        { "ParentReferenceType", parent?.ReferenceType.ToStringSafe() },
                                        { "ChildId", tuple.ReferenceId.ToStringSafe() },
                                        { "ChildReferenceType", child?.ReferenceType.ToStringSafe() }
                                    }
                                });
                            throw new ProjectDatabaseInconsistencyException();
                        }

                        // Only the child side is set. No collection on the parent is filled in
                        // this step.
                        child._parentReference = parent;
                    }
                }
            }

            if (_referenceTranslatorsIds != null && !exceptionThrown)
                InitializeMtoNCollection(_referenceTranslatorsIds,
                  id => Project.References.FindId(id),
                  id => Project.Persons.FindId(id),
                  (reference, persons) => reference._translators.InitializeBulk(persons),
                  NeedsReordering,
                  false);

            if (_seriesTitleEditorIds != null && !exceptionThrown)
                InitializeMtoNCollection(_seriesTitleEditorIds,
                id => Project.SeriesTitles.FindId(id),
                id => Project.Persons.FindId(id),
                (seriesTitle, persons) => seriesTitle._editors.InitializeBulk(persons),
                NeedsReordering,
                false);

            // Task items are split like knowledge items. Those without a reference go to the
            // project-level Tasks, and the others go to their reference's _tasks in the order of
            // the grouped rows.
            if (Project._allTaskItems != null && !exceptionThrown)
            {
                foreach (var reference in Project._allTaskItems.GroupBy(taskItem => taskItem._reference).Select(g => g))
                {
                    if (reference.Key == null)
                    {
                        Project.Tasks.InitializeBulk(reference);
                    }
                    else
                    {
                        var tasks = NeedsReordering ?
                            reference.Select(task => task) :
                            reference;
                        reference.Key._tasks.InitializeBulk(tasks);
                    }
                }
            }

            // EndInitialize runs only after all link steps above have filled the collections. Only
            // references held in this bucket are visited, each followed by its locations.
            if (!exceptionThrown)
                foreach (var reference in References)
                {
                    reference.EndInitialize();
                    foreach (var location in reference._locations)
                        location.EndInitialize();
                }

            // Entity links are finished first and only then handed to Project.EntityLinks.
            if (!exceptionThrown)
                foreach (var entityLink in EntityLinks)
                {
                    entityLink.EndInitialize();
                }
            if (_entityLinks != null)
                Project.EntityLinks.InitializeBulk(EntityLinks);

            //Sets IsLoaded to true
            if(Project.DesktopProjectConfiguration != null)
            {
                // Reached only if no step above threw. A project without a
                // DesktopProjectConfiguration is left unchanged.
                Project.DesktopProjectConfiguration.IsLoaded = true;
            }
        }

        /// <summary>
        /// Entry point that builds the category tree by grouping the rows on their parent id.
        /// </summary>
        void InitializeCategoryCategories(IEnumerable<(Guid parentCategoryId, Guid childCategoryId, int index)> categoryCategoryIds, bool needsReordering)
        {
            InitializeCategoryCategoriesByParent(categoryCategoryIds, needsReordering);
        }

        void InitializeCategoryCategoriesByParent(IEnumerable<(Guid parentCategoryId, Guid childCategoryId, int index)> categoryCategoryIds, bool needsReordering)
        {
            // Groups the rows by parent id and pairs each child id with its resolved Category and
            // index. A parent id of Guid.Empty means top level and is not looked up, so that
            // parent stays null. The lookups run lazily while the foreach below enumerates.
            var groups = categoryCategoryIds
                .GroupBy(tuple => tuple.parentCategoryId,
                tuple => (Project.AllCategories.FindId(tuple.childCategoryId),
                          tuple.childCategoryId,
                          tuple.index))
                .Select(g => (g.Key == Guid.Empty ? null : Project.AllCategories.FindId(g.Key), g.Key, g));

            foreach (var (parentCategory, parentCategoryId, subcategoryInfos) in groups)
            {
                // Validation runs per parent before attaching. An inconsistent group therefore
                // throws before its children get a parent, while groups handled earlier stay
                // attached.
                ValidateCategoryRelation(parentCategory, parentCategoryId, subcategoryInfos);

                AttachSubcategories(parentCategory, parentCategoryId, subcategoryInfos, needsReordering);
            }
        }

        /// <summary>
        /// Throws when a non-empty parent id does not resolve, or when any child id in the group
        /// does not resolve, and the trace reports the first unresolved child id. A null parent
        /// with Guid.Empty is the valid top-level case.
        /// </summary>
        private static void ValidateCategoryRelation(Category parentCategory, Guid parentCategoryId, IEnumerable<(Category Item1, Guid Item2, int Item3)> subcategoryInfos)
        {
            if (parentCategoryId != Guid.Empty && parentCategory == null)
            {
                Telemetry.TrackTrace("ProjectLoader found orphaned relation in database. ParentCategory not found in Project.", SeverityLevel.Error, new("ParentCategory.Id", parentCategoryId));
                throw new ProjectDatabaseInconsistencyException();
            }

            if (subcategoryInfos.Any(item => item.Item1 == null))
            {
                Telemetry.TrackTrace("ProjectLoader found orphaned relation in database. Subcategory not found in Project.", SeverityLevel.Error, new("Subcategory.Id", subcategoryInfos.First(item => item.Item1 == null).Item2));
                throw new ProjectDatabaseInconsistencyException();
            }
        }

        /// <summary>
        /// Sets each child's _parent and fills the parent's subcategory list. Top-level children
        /// get Project as parent and go into Project.Categories, always sorted by index. Nested
        /// children are sorted only when needsReordering is set. Distinct keeps the first
        /// occurrence of a category listed twice. Example: top-level rows (A, index 2) and (B,
        /// index 1) give Project.Categories B, A.
        /// </summary>
        private void AttachSubcategories(Category parentCategory, Guid parentCategoryId, IEnumerable<(Category Item1, Guid Item2, int Item3)> subcategoryInfos, bool needsReordering)
        {
            if (parentCategoryId == Guid.Empty)
            {
                foreach (var subcategoryInfo in subcategoryInfos)
                {
                    // _parent is set for every row, including duplicates that Distinct later drops
                    // from the list.
                    subcategoryInfo.Item1._parent = Project;
                }
                Project.Categories.InitializeBulk(subcategoryInfos.OrderBy(item => item.Item3).Select(item => item.Item1).Distinct());
            }
            else
            {
                foreach (var subcategoryInfo in subcategoryInfos)
                {
                    subcategoryInfo.Item1._parent = parentCategory;
                }
                var categories = needsReordering ?
                    subcategoryInfos.OrderBy(item => item.Item3).Select(item => item.Item1).Distinct() :
                    subcategoryInfos.Select(item => item.Item1).Distinct();
                parentCategory._categories.InitializeBulk(categories);

            }
        }

        /// <summary>
        /// Variant that gives a parent only the raw child ids in row order, without resolving the
        /// children. The parent is looked up with insertedParentExtractor first. If that returns
        /// null and a second extractor was passed, updatedParentExtractor is tried. A parent found
        /// by neither is traced and throws.
        /// </summary>
        internal static void InitializeMtoNCollection<TParent>(IEnumerable<(Guid parentId, Guid childId, int index)> tuples,
            Action<TParent, List<Guid>> childIdsSetter,
            Func<Guid, TParent> insertedParentExtractor,
            Func<Guid, TParent> updatedParentExtractor = null)
        {
            foreach (var group in tuples.GroupBy(tuple => tuple.parentId, tuple => tuple.childId).Select(g => g))
            {
                var parent = insertedParentExtractor(group.Key);
                if (parent == null && updatedParentExtractor != null)
                {
                    parent = updatedParentExtractor(group.Key);
                }

                if (parent == null)
                {
                    Telemetry.TrackTrace("ProjectLoader found orphaned relation in database. Orphaned M-N relationship not found in Project.", SeverityLevel.Error, new("Parent", typeof(TParent).Name), new("Id", group.Key));
                    throw new ProjectDatabaseInconsistencyException();
                }

                // ToList gives each parent its own list of child ids, with duplicates kept.
                childIdsSetter(parent, group.ToList());
            }
        }

        /// <summary>
        /// Resolves a link table into child collections. Rows are grouped by parent id, each parent
        /// and child id is resolved through the extractors, and initializeBulk receives the parent
        /// with its children. Children are sorted by stored index when needsReordering is set and
        /// stay in row order otherwise. OrderBy is stable, so equal indexes keep row order.
        /// </summary>
        internal static void InitializeMtoNCollection<TParent, TChild>(
            IEnumerable<(Guid parentId, Guid childId, int index)> tuples,
            Func<Guid, TParent> parentExtractor,
            Func<Guid, TChild> childExtractor,
            Action<TParent, IEnumerable<TChild>> initializeBulk,
            bool needsReordering,
            bool allowMissing = false)
        {
            // With allowMissing, rows whose child does not resolve are dropped before grouping,
            // and a parent that does not resolve is skipped silently below. Without it, unresolved
            // children stay in the group as null so the check below can report them. The parent is
            // looked up once per group.
            var groups = allowMissing
                ? tuples.Select(tuple => new { tuple, child = childExtractor(tuple.childId) })
                    .Where(item => item.child != null)
                    .GroupBy(item => item.tuple.parentId, item => new { Child = item.child, ChildId = item.tuple.childId, Index = item.tuple.index })
                    .Select(g => new { Parent = parentExtractor(g.Key), ParentId = g.Key, Children = g })
                : tuples.GroupBy(tuple => tuple.parentId, tuple => new { Child = childExtractor(tuple.childId), ChildId = tuple.childId, Index = tuple.index })
                    .Select(g => new { Parent = parentExtractor(g.Key), ParentId = g.Key, Children = g });

            foreach (var entry in groups)
            {
                if (entry.Parent == null)
                {
                    // Without allowMissing an unknown parent stops the load. With it the whole
                    // group is skipped.
                    if (!allowMissing)
                    {
                        Telemetry.TrackTrace("ProjectLoader found orphaned relation in database. Orphaned M-N relationship not found in Project.", SeverityLevel.Error, new("Parent", typeof(TParent).Name), new("Id", entry.ParentId));
                        throw new ProjectDatabaseInconsistencyException();
                    }
                }
                else
                {
                    // A null child can only get here when allowMissing is false, because the other
                    // branch already filtered such rows out. The trace names the first missing
                    // child id.
                    if (entry.Children.Any(item => item.Child == null))
                    {
                        Telemetry.TrackTrace("ProjectLoader found orphaned relation in database. Orphaned Reference M-N relationship not found in Project.", SeverityLevel.Error, new("Parent", typeof(TParent).Name), new("Id", entry.Children.First(item => item.Child == null).ChildId));
                        throw new ProjectDatabaseInconsistencyException();
                    }

                    // The children sequence is lazy and is enumerated inside initializeBulk.
                    var children = needsReordering ?
                        entry.Children.OrderBy(item => item.Index).Select(item => item.Child) :
                        entry.Children.Select(item => item.Child);
                    initializeBulk(entry.Parent, children);
                }
            }
        }
        #endregion
    }
}
