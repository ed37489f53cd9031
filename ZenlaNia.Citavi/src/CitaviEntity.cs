/*
 * Base type for project entities. It holds an entity's id, its creator and modifier keys, its
 * timestamps and its owning Project, and it raises property-change notifications. The constructors
 * stamp creation info and, when asked, assign a fresh Guid, moving any serialized entity links
 * from the old id to the new one. The static Bind overloads attach unbound entities to the right
 * project collections, with containers going in before their contents. The tracking methods report
 * changes to the project's persistence manager only while the entity is bound. The serialization
 * callbacks fill in the creator name, move deserialized data onto the context project and issue
 * new ids unless the clone option keeps them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Subclasses supply IsBound, FullName and ReleaseEvents. IsBound decides whether Bind adds the
    /// entity to a collection and whether the tracking methods report anything at all.
    /// </summary>
    [DataContract]
    public abstract class
        CitaviEntity
        : INotifyPropertyChanged
    {
        #region Fields

        #region Serializable

        /// <summary>
        /// Contact key of the creator. It can be null when there is no project, but CreatedBy turns
        /// null into an empty string for readers.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// Cached display name of the creator. When it is not empty, it overrides the FullName of
        /// the contact returned by Created, GetCreated and GetCreatedAsync.
        /// </summary>
        private string _createdFullName;

        /// <summary>
        /// Raw stored creation time. The CreatedOn setter stores UTC when the project configuration
        /// says WasUtcWhenLoaded. DataContractCreatedOn reads and writes this field with no
        /// conversion.
        /// </summary>
        internal DateTime _createdOn;

        /// <summary>
        /// Read by RaisePropertyChanged. While it is true, neither PropertyChanged nor
        /// _entityPropertyChanged fires.
        /// </summary>
        [NonSerialized] private bool _isPropertyChangeNotificationSuspended;

        private string _modifiedBy;

        internal DateTime _modifiedOn;

        private Project _project;

        /// <summary>
        /// Second notification channel, invoked after PropertyChanged. It is internal so other
        /// assembly code can attach to it, and ReleaseBaseEvents clears it.
        /// </summary>
        [NonSerialized] internal EventHandler _entityPropertyChanged;

        #endregion

        /// <summary>
        /// Stays Empty until a constructor or deserialization assigns it. OnDeserialized replaces
        /// it unless the clone option is RetainOriginalId or RecycleBin.
        /// </summary>
        private Guid _id = Guid.Empty;

        /// <summary>
        /// A single-slot gate, so only one async creator-name lookup in OnSerializing runs at a
        /// time for this entity.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSerializing = new SemaphoreSlim(1, 1);

        #endregion

        #region Constructors

        /// <summary>
        /// Passes Guid.Empty with createNewId true. So project must be non-null, a fresh id is
        /// made, and no link rewriting happens because the passed id is empty.
        /// </summary>
        protected CitaviEntity(Project project)
            : this(project, Guid.Empty, true)
        {
        }

        /// <summary>
        /// With createNewId false the given id is kept and a null project is accepted. With
        /// createNewId true a non-zero id names the old identity whose serialized links must follow
        /// the new Guid.
        /// </summary>
        internal CitaviEntity(Project project, Guid id, bool createNewId)
        {
            // A null project is only allowed when an existing id is kept. Otherwise the
            // constructor throws before setting any state.
            if (createNewId && project == null)
                throw new ArgumentNullException("project", "Project must not be null");

            // Must be set before CreatedOn and ModifiedOn, because their setters read Project's
            // configuration to decide on UTC conversion.
            _project = project;
            _createdBy = project?.CurrentUserContactKey;

            // Trimmed to whole seconds. Going through the property converts to UTC when the
            // project was loaded as UTC.
            CreatedOn = DateTimeUtility.TrimToSecond(DateTime.Now);
            _modifiedBy = _createdBy;
            // Copies through the CreatedOn getter and the ModifiedOn setter. With the UTC flag the
            // getter yields local time and the setter converts it back, so both fields hold the
            // same instant.
            ModifiedOn = CreatedOn;

            if (createNewId)
            {
                // Project is non-null here because of the earlier check, so
                // UpdateSerializedEntityLinks can read Project.DataContractEntityLinks.
                _id = Guid.NewGuid();

                // Update links with new id
                if (id != Guid.Empty)
                    UpdateSerializedEntityLinks(id, _id);
            }
            else
            {
                // The caller's id is kept as is, including Guid.Empty if that is what was passed.
                _id = id;
            }
        }

        #endregion

        #region Events

        #region PropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// While notifications are suspended the call returns at once, and both channels are
        /// skipped. Events suppressed in this way are not raised later.
        /// </summary>
        protected void RaisePropertyChanged(CitaviPropertyChangedEventArgs args)
        {
            if (IsPropertyChangeNotificationSuspended) return;

            //let bound views / collections know that a property has been changed
            PropertyChanged?.Invoke(this,
                args);

            // let project (because of tracking) know that a property has been changed
            _entityPropertyChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Clears all subscribers of both events, so the entity no longer references any handler
        /// objects.
        /// </summary>
        protected void ReleaseBaseEvents()
        {
            PropertyChanged = null;
            _entityPropertyChanged = null;
        }

        #endregion

        #endregion

        #region Properties

        [CitaviDataMember]
        [DataMember(Name = "CreatedBy")]
        public string CreatedBy
        {
            // Null becomes an empty string, so Project.Contacts.Get never receives a null key from
            // here.
            get => _createdBy ?? string.Empty;
            set => _createdBy = value;
        }

        [EntitiesDataMember]
        internal string CreatedFullName
        {
            get => _createdFullName;
            // Null or empty values are ignored, so once a name is cached this setter cannot clear
            // it.
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;

                _createdFullName = value;
            }
        }

        [DataMember(Name = "CreatedOn")]
        public DateTime CreatedOn
        {
            // With WasUtcWhenLoaded true, a stored 10:00 UTC value reads back as local time, for
            // example 12:00 at UTC+2. With no project or the flag off, the raw value is returned.
            get => Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true ? _createdOn.ToLocalTime() : _createdOn;
            internal set => _createdOn = Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true ? value.ToUniversalTime() : value;
        }

        /// <summary>
        /// Needs a non-null Project, and the entity must implement ICitaviEntity or the cast
        /// throws. A link whose source and target are both this entity appears in both halves of
        /// the concatenation.
        /// </summary>
        public IEnumerable<EntityLink> EntityLinks =>
            Project.EntityLinks.FindLinksForSource((ICitaviEntity)this).Concat(Project.EntityLinks.FindLinksForTarget((ICitaviEntity)this));

        public Guid Id
        {
            get => _id;
            internal set => _id = value;
        }

        /// <summary>
        /// Exposes the flag set by SuspendPropertyChangeNotification and cleared by
        /// ResumePropertyChangeNotification.
        /// </summary>
        public bool IsPropertyChangeNotificationSuspended => _isPropertyChangeNotificationSuspended;

        [CitaviDataMember]
        public string ModifiedBy
        {
            get => _modifiedBy ?? string.Empty;
            set => _modifiedBy = value;
        }

        public DateTime ModifiedOn
        {
            // Same conversion rule as CreatedOn, applied to the _modifiedOn field.
            get => Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true ? _modifiedOn.ToLocalTime() : _modifiedOn;
            internal set =>
                _modifiedOn = Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true ? value.ToUniversalTime() : value;
        }

        /// <summary>
        /// Virtual so subclasses can override the getter. The private setter rejects null, whereas
        /// the constructor assigns the field directly and can leave it null.
        /// </summary>
        public virtual Project Project
        {
            get => _project;
            private set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(Project));

                _project = value;
            }
        }

        #region Creation and Modification information

        /// <summary>
        /// Looks up the contact by CreatedBy and then writes the cached full name onto the returned
        /// contact object. Accessing this property therefore assigns that object's FullName.
        /// </summary>
        public ContactInfo Created
        {
            get
            {
                var contact = Project.Contacts.Get(CreatedBy);

                if (!string.IsNullOrEmpty(_createdFullName))
                    contact.FullName = _createdFullName;

                return contact;
            }
        }

        /// <summary>
        /// Plain lookup by ModifiedBy, with no cached-name overlay, unlike Created.
        /// </summary>
        public ContactInfo Modified => Project.Contacts.Get(ModifiedBy);

        #endregion

        #endregion

        #region Methods

        #region Internal methods

        /// <summary>
        /// Goes through the Project setter, so passing null throws ArgumentNullException.
        /// </summary>
        internal virtual void SetProject(Project project)
        {
            Project = project;
        }

        #region Binding

        /// <summary>
        /// Attaches one entity according to its runtime type. Top-level types return the result of
        /// their collection's Add. Location, Annotation, KnowledgeItem and TaskItem return the
        /// passed entity unchanged. A Category returns the instance produced by Insert or Add.
        /// </summary>
        internal static CitaviEntity Bind(CitaviEntity entity)
        {

            switch (entity)
            {
                // Attaches to the nearest bound container. A bound location takes the annotation.
                // Otherwise a bound reference takes the location. Otherwise only the reference is
                // added to the project, and the annotation itself is not added in this call.
                case Annotation annotation when !annotation.IsBound:

                    if (annotation.Location.IsBound)
                    {
                        annotation.Location.Annotations.Add(annotation);
                    }
                    else
                    {
                        if (annotation.Location.Reference.IsBound)
                        {
                            annotation.Location.Reference.Locations.Add(annotation.Location);
                        }
                        else
                        {
                            annotation.Project.References.Add(annotation.Location.Reference);
                        }
                    }

                    break;

                // This case has no IsBound guard, so bound categories also land here. They skip
                // the block and come back unchanged, which keeps them out of the "already bound"
                // list below.
                case Category category:
                    {
                        // category can be bound (during paste operation in project dialog)
                        // but this method is used, to make sure there sort order is correct 

                        // check if cloning process
                        if (!category.IsBound)
                        {
                            var clonedSortOrder = false;

                            // ClonePool remembers each cloned category's old index. The loop
                            // inserts the category before the first sibling whose old index is
                            // larger. For example, siblings A=0 and B=2 with a new C=1: A is
                            // skipped because 0 <= 1, and C is inserted at B's position.
                            if (ClonePool.HasInstance && ClonePool.Instance.ClonedCategoryIndexes.TryGetValue(category, out var sortOrder))
                            {
                                foreach (var child in category.Parent.Categories)
                                {
                                    if (ClonePool.Instance.ClonedCategoryIndexes.TryGetValue(child, out var index))
                                    {
                                        if (index <= sortOrder) continue;

                                        category = category.Parent.Categories.Insert(child.Parent.Categories.IndexOf(child), category);
                                        clonedSortOrder = true;
                                        break;
                                    }
                                }
                            }

                            // No cloned index was recorded, or no sibling with a larger one was
                            // found, so the category is appended.
                            if (!clonedSortOrder)
                            {
                                // add category 
                                category = category.Parent.Categories.Add(category);
                            }

                            // Climbs up the hierarchy. Binding category.ParentCategory recurses
                            // through this case, so each unbound ancestor is placed in turn until
                            // a bound parent is reached.
                            var parentCategory = (ICategoryHierarchyParent)category.Parent;

                            while (!parentCategory.IsBound)
                            {
                                parentCategory = (ICategoryHierarchyParent)Bind(category.ParentCategory);
                            }
                        }

                        return category;
                    }

                // Each flat project-level type is bound by adding it to its project collection,
                // and the instance that Add returns is passed back to the caller.
                case EntityLink link when !link.IsBound:
                    return link.Project.EntityLinks.Add(link);

                case Group group when !group.IsBound:
                    return group.Project.Groups.Add(group);

                case ImportGroup importGroup when !importGroup.IsBound:
                    return importGroup.Project.ImportGroups.Add(importGroup);

                case Keyword keyword when !keyword.IsBound:
                    return keyword.Project.Keywords.Add(keyword);

                // A knowledge item with no reference counts as a thought. One with a bound
                // reference becomes a quotation of it. If the reference is unbound, only the
                // reference is added here.
                case KnowledgeItem knowledgeItem when !knowledgeItem.IsBound:
                    {
                        if (knowledgeItem.Reference == null)
                        {
                            knowledgeItem.Project.Thoughts.Add(knowledgeItem);
                        }
                        else
                        {
                            if (knowledgeItem.Reference.IsBound)
                            {
                                knowledgeItem.Reference.Quotations.Add(knowledgeItem);
                            }
                            else
                            {
                                knowledgeItem.Project.References.Add(knowledgeItem.Reference);
                            }
                        }

                        break;
                    }

                case Library library when !library.IsBound:
                    return library.Project.Libraries.Add(library);

                // Every location is expected to have a reference, since Reference is dereferenced
                // without a null check.
                case Location location when !location.IsBound:
                    {
                        if (location.Reference.IsBound)
                        {
                            location.Reference.Locations.Add(location);
                        }
                        else
                        {
                            location.Project.References.Add(location.Reference);
                        }

                        break;
                    }

                case Periodical periodical when !periodical.IsBound:
                    return periodical.Project.Periodicals.Add(periodical);

                case Person person when !person.IsBound:
                    return person.Project.Persons.Add(person);

                case Publisher publisher when !publisher.IsBound:
                    return publisher.Project.Publishers.Add(publisher);

                case Reference reference when !reference.IsBound:
                    return reference.Project.References.Add(reference);

                case SeriesTitle seriesTitle when !seriesTitle.IsBound:
                    return seriesTitle.Project.SeriesTitles.Add(seriesTitle);

                // Follows the same rules as KnowledgeItem: no reference goes to project tasks, a
                // bound reference takes the task, and an unbound reference is added to the project
                // instead.
                case TaskItem task when !task.IsBound:
                    {
                        if (task.Reference == null)
                        {
                            task.Project.Tasks.Add(task);
                        }
                        else
                        {
                            if (task.Reference.IsBound)
                            {
                                task.Reference.Tasks.Add(task);
                            }
                            else
                            {
                                task.Project.References.Add(task.Reference);
                            }
                        }

                        break;
                    }

                // Bound instances of these types fall through and are returned unchanged. Any
                // other type, bound or not, reaches the default case and throws.
                case Annotation:
                case EntityLink:
                case Group:
                case ImportGroup:
                case Keyword:
                case KnowledgeItem:
                case Library:
                case Location:
                case Periodical:
                case Person:
                case Publisher:
                case Reference:
                case SeriesTitle:
                case TaskItem:
                    // already bound
                    break;

                default:
                    throw new NotImplementedException("Bind is not implemented for type " + entity.GetType().Name + ".");
            }

            return entity;
        }

        /// <summary>
        /// Binds a batch and reports each entity with whether it was already bound. Null or empty
        /// input yields an empty list. The same-project check runs before anything is added, so a
        /// mismatch throws with nothing bound.
        /// </summary>
        internal static List<(CitaviEntity Entity, bool WasBound)> Bind(IEnumerable<CitaviEntity> entities)
        {
            if (entities == null || !entities.Any()) 
                return new List<(CitaviEntity Entity, bool WasBound)>();

            var result = new List<(CitaviEntity Entity, bool WasBound)>();

            // The first entity's project is the reference point for the check and the collection
            // every later add goes into.
            var project = entities.First().Project;

            foreach (var entity in entities)
            {
                if (!ReferenceEquals(entity.Project, project))
                {
                    throw new InvalidOperationException("The entities must all be from the same Project.");
                }
            }

            // Sort keys put parents first. Categories sort by Level, flat types get 100000,
            // Location and referenced KnowledgeItem or TaskItem get 1000000, Annotation gets
            // 10000000 and EntityLink gets int.MaxValue. GroupBy keeps first-appearance order, so
            // [Annotation, Reference, Category level 1] is handled as Category, then Reference,
            // then Annotation.
            foreach (var entityGroup in entities.Select(e =>
                         new { entity = e, sortOrder = e is Category c ? c.Level : e is EntityLink or Annotation or Location or KnowledgeItem { Reference: not null } or TaskItem { Reference: not null } ? e is EntityLink ? int.MaxValue : e is Annotation ? 10000000 : 1000000 : 100000 }).OrderBy(a => a.sortOrder).Select(a => a.entity).GroupBy(e => e.GetType(), g => g))
            {
                switch (entityGroup.Key)
                {
                    case var type when type == typeof(Annotation):
                        // Materialized before any adds so that later IsBound changes do not alter
                        // which items are reported as newly bound.
                        var unbound = entityGroup.Where(item => !item.IsBound).ToList();

                        if (unbound.Any())
                        {
                            // These queries are deferred and re-run over the fixed unbound list
                            // each time they are enumerated. Annotations are grouped by location,
                            // and those locations by reference.
                            var annotationGroups =
                                from Annotation item in unbound
                                group item by item.Location
                                    into g
                                select g;

                            // first insert reference
                            var referenceGroups = from item in annotationGroups
                                                  group item.Key by item.Key.Reference
                                                      into g
                                                  select g;

                            // Adds follow the containment chain: unbound references first, then
                            // their unbound locations, then the annotations under each location.
                            project.References.AddRange(from referenceGroup in referenceGroups
                                                        where !referenceGroup.Key.IsBound
                                                        select referenceGroup.Key);

                            // second insert locations
                            foreach (var referenceGroup in referenceGroups)
                            {
                                referenceGroup.Key.Locations.AddRange(from location in referenceGroup
                                                                      where !location.IsBound
                                                                      select location);
                            }

                            // last insert annotations
                            foreach (var annotationGroup in annotationGroups)
                            {
                                annotationGroup.Key.Annotations.AddRange(from annotation in annotationGroup
                                                                         where !annotation.IsBound
                                                                         select annotation);
                            }

                            // Newly bound items come first and already bound ones after them, so
                            // the result order differs from the input order. The original objects
                            // are reported, not the return values of AddRange.
                            result.AddRange(unbound.Select(item => (item, false)));
                            result.AddRange(from item in entityGroup.Except(unbound) select (item, true));
                        }
                        else
                        {
                            result.AddRange(entityGroup.Select(item => (item, true)));
                        }

                        break;

                    // These are bound one at a time through the single-entity Bind. That path
                    // handles category sibling position and ancestor climbing, and the instance it
                    // returns is recorded.
                    case var type when type == typeof(Category) || type == typeof(EntityLink):

                        foreach (var item in entityGroup)
                        {
                            if (item.IsBound)
                            {
                                result.Add((item, true));
                            }
                            else
                            {
                                result.Add((Bind(item), false));
                            }
                        }

                        break;

                    case var type when type == typeof(Group):
                        // Flat types go through AddEntities, one AddRange per type for the whole
                        // group of unbound items.
                        AddEntities(entityGroup.Cast<Group>(), project.Groups.AddRange);
                        break;

                    case var type when type == typeof(ImportGroup):
                        AddEntities(entityGroup.Cast<ImportGroup>(), project.ImportGroups.AddRange);
                        break;

                    case var type when type == typeof(Keyword):
                        AddEntities(entityGroup.Cast<Keyword>(), project.Keywords.AddRange);
                        break;

                    case var type when type == typeof(KnowledgeItem):
                        {
                            // Reuses the unbound variable declared in the Annotation case. Each
                            // type case refills it from its own group.
                            unbound = entityGroup.Where(item => !item.IsBound).ToList();
                            if (unbound.Any())
                            {
                                // The anonymous-type key compares by value. Items are split by
                                // reference, and the IsBound part is true for items with no
                                // reference or with a bound one.
                                var referenceGroups =
                                    from KnowledgeItem item in unbound
                                    group item by new { Reference = item.Reference, IsBound = item.Reference == null || item.Reference.IsBound } into g
                                    select g;

                                // Groups whose reference is unbound only have that reference
                                // added. Their items are not added to any collection here, yet
                                // they are still reported as newly bound.
                                project.References.AddRange(from referenceGroup in referenceGroups
                                                            where !referenceGroup.Key.IsBound
                                                            select referenceGroup.Key.Reference);

                                foreach (var referenceGroup in referenceGroups.Where(referenceGroup => referenceGroup.Key.IsBound))
                                {
                                    if (referenceGroup.Key.Reference == null)
                                    {
                                        // Items of a null-reference group all come from the
                                        // unbound list, so the whole group goes into Thoughts
                                        // without filtering.
                                        project.Thoughts.AddRange(referenceGroup);
                                    }
                                    else
                                    {
                                        referenceGroup.Key.Reference.Quotations.AddRange(from item in referenceGroup where !item.IsBound select item);
                                    }
                                }

                                result.AddRange(unbound.Select(item => (item, false)));
                                result.AddRange(from item in entityGroup.Except(unbound) select (item, true) // was bound
                                );
                            }
                            else
                            {
                                result.AddRange(entityGroup.Select(item => (item, true)));
                            }

                            break;
                        }

                    case var type when type == typeof(Library):
                        AddEntities(entityGroup.Cast<Library>(), project.Libraries.AddRange);
                        break;

                    case var type when type == typeof(Location):
                        // Same scheme as KnowledgeItem, except that every location must have a
                        // reference, because Reference.IsBound is read directly.
                        unbound = entityGroup.Where(item => !item.IsBound).ToList(); // unbound items
                        if (unbound.Any())
                        {
                            var referenceGroups = from Location item in unbound
                                                  group item by new { Reference = item.Reference, IsBound = item.Reference.IsBound } into g
                                                  select g;

                            project.References.AddRange(from referenceGroup in referenceGroups
                                                        where !referenceGroup.Key.IsBound
                                                        select referenceGroup.Key.Reference);

                            foreach (var referenceGroup in referenceGroups.Where(referenceGroup => referenceGroup.Key.IsBound))
                                referenceGroup.Key.Reference.Locations.AddRange(from item in referenceGroup where !item.IsBound select item);

                            result.AddRange(unbound.Select(item => (item, false)));
                            result.AddRange(from item in entityGroup.Except(unbound) select (item, true) // was bound
                            );
                        }
                        else
                        {
                            result.AddRange(entityGroup.Select(item => (item, true)));
                        }

                        break;

                    case var type when type == typeof(Periodical):
                        AddEntities(entityGroup.Cast<Periodical>(), project.Periodicals.AddRange);
                        break;

                    case var type when type == typeof(Person):
                        AddEntities(entityGroup.Cast<Person>(), project.Persons.AddRange);
                        break;

                    case var type when type == typeof(Publisher):
                        AddEntities(entityGroup.Cast<Publisher>(), project.Publishers.AddRange);
                        break;

                    case var type when type == typeof(Reference):
                        AddEntities(entityGroup.Cast<Reference>(), project.References.AddRange);
                        break;

                    case var type when type == typeof(SeriesTitle):
                        AddEntities(entityGroup.Cast<SeriesTitle>(), project.SeriesTitles.AddRange);
                        break;

                    case var type when type == typeof(TaskItem):
                        {
                            unbound = entityGroup.Where(item => !item.IsBound).ToList();

                            if (unbound.Any())
                            {
                                // Mirrors the KnowledgeItem case, with project.Tasks in place of
                                // Thoughts and Reference.Tasks in place of Quotations.
                                var referenceGroups = from TaskItem item in unbound
                                                      group item by new { Reference = item.Reference, IsBound = item.Reference == null || item.Reference.IsBound } into g
                                                      select g;

                                project.References.AddRange(from referenceGroup in referenceGroups
                                                            where !referenceGroup.Key.IsBound
                                                            select referenceGroup.Key.Reference);

                                foreach (var referenceGroup in referenceGroups.Where(referenceGroup => referenceGroup.Key.IsBound))
                                {
                                    if (referenceGroup.Key.Reference == null)
                                    {
                                        project.Tasks.AddRange(referenceGroup);
                                    }
                                    else
                                    {
                                        referenceGroup.Key.Reference.Tasks.AddRange(from item in referenceGroup where !item.IsBound select item);
                                    }
                                }

                                result.AddRange(unbound.Select(item => (item, false)));
                                result.AddRange(from item in entityGroup.Except(unbound) select (item, true) // was bound
                                );
                            }
                            else
                            {
                                result.AddRange(entityGroup.Select(item => (item, true)));
                            }

                            break;
                        }

                    // A type not listed here throws, but groups that sorted earlier have already
                    // been added by then.
                    default:
                        throw new NotImplementedException("Bind is not implemented for type " + entityGroup.Key.Name + ".");
                }
            }

            return result;

            // Captures result. It records the items returned by the add delegate as newly bound,
            // then the remaining input items as already bound.
            void AddEntities<T>(IEnumerable<T> typedEntities, Func<IEnumerable<T>, IEnumerable<T>> add) where T : CitaviEntity
            {
                var unboundTyped = typedEntities.Where(item => !item.IsBound).ToList();
                if (unboundTyped.Any())
                {
                    result.AddRange(add(unboundTyped).Select(item => ((CitaviEntity)item, false)));
                    result.AddRange(typedEntities.Except(unboundTyped).Select(item => ((CitaviEntity)item, true)));
                }
                else
                {
                    result.AddRange(typedEntities.Select(item => ((CitaviEntity)item, true)));
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies creator, modifier and timestamps from another entity. Under the Word add-in
        /// engine the raw keys are copied. Otherwise the template's contacts are cloned into this
        /// Project and their keys are used.
        /// </summary>
        internal void CloneCreationAndModificationInfo(CitaviEntity template)
        {
            if (Project.Engine.EngineType == CitaviEngineType.WordAddIn)
            {
                _createdBy = template._createdBy;
                _modifiedBy = template._modifiedBy;
            }
            else
            {
                _createdBy = template.Created.Clone(Project).Key;
                _modifiedBy = template.Modified.Clone(Project).Key;
            }

            // Copied through the getters and setters, so each side's UTC flag applies. A local
            // value read from the template is stored as UTC here only if this project's flag is
            // set.
            CreatedOn = template.CreatedOn;
            ModifiedOn = template.ModifiedOn;
        }

        /// <summary>
        /// Empty base hook, called by code that needs to check required properties. Subclasses
        /// override it to do the checks.
        /// </summary>
        internal virtual void CheckRequiredProperties()
        {
        }

        /// <summary>
        /// Ranks entity types for ordering. References rank lowest at 0 and Annotations at 12, and
        /// any unlisted type gets 100, so it sorts after all of them.
        /// </summary>
        internal static int GetEntityCompareValue(ICitaviEntity entity)
        {
            switch (entity)
            {
                case Reference:
                    return 0;

                case KnowledgeItem:
                    return 1;

                case Person:
                    return 2;

                case Periodical:
                    return 3;

                case Publisher:
                    return 4;

                case Library:
                    return 5;

                case SeriesTitle:
                    return 6;

                case Keyword:
                    return 7;

                case Category:
                    return 8;

                case Location:
                    return 9;

                case TaskItem:
                    return 10;

                case EntityLink:
                    return 11;

                case Annotation:
                    return 12;

                default:

                    return 100;
            }
        }

        /// <summary>
        /// Acts only for a WordAddIn serialization context when no creator name is cached. The
        /// serializer does not await this method, so the name is in place before it returns only
        /// when the awaited calls complete synchronously, as the already-completed task from
        /// GetCreatedAsync does.
        /// </summary>
        [OnSerializing]
        private async void OnSerializing(StreamingContext streamingContext)
        {
            try
            {
                if (streamingContext.Context is CitaviSerializationContext { ContextType: CitaviSerializationContextType.WordAddIn } &&
                    string.IsNullOrEmpty(_createdFullName))
                {
                    // Reads the contacts cache directly first. On a hit the name is copied without
                    // taking the semaphore.
                    if (Project.Contacts._cache.TryGetValue(CreatedBy, out var contact))
                    {
                        _createdFullName = contact.FullName;
                    }
                    else
                    {
                        await _semaphoreSerializing.WaitAsync();
                        try
                        {
                            var createdFullName = (await GetCreatedAsync()).FullName;
                            _createdFullName = createdFullName;
                        }
                        finally
                        {
                            _semaphoreSerializing.Release();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // ExceptionFlow.Eat means the exception is reported to telemetry but not rethrown,
                // so serialization continues without the name.
                Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext streamingContext)
        {
            // The context must be a CitaviSerializationContext. Any other object fails this cast,
            // and a null context fails on the ContextType read.
            var context = (CitaviSerializationContext)streamingContext.Context;

            // Citavi contexts leave the entity's data alone. Other context types move categories,
            // links and the source key onto context.Project, or do nothing when that project is
            // null.
            if (context.ContextType != CitaviSerializationContextType.Citavi)
            {
                if (context.Project == null) return;

                if (_project?.Categories.Any() == true)
                {
                    // add categories first
                    var backup = _project.DataContractEntityLinks;
                    context.Project.Categories.AddRange(_project.Categories);
                    _project.DataContractEntityLinks = backup;
                }

                if (_project?.DataContractEntityLinks?.Any() == true)
                {
                    // Replaces whatever link list the context project held with a new list that
                    // holds copies of these link references.
                    context.Project.DataContractEntityLinks = new List<EntityLink>();
                    context.Project.DataContractEntityLinks.AddRange(_project.DataContractEntityLinks);
                }

                // The source project key carries over only when both projects are volatile and the
                // key is not empty.
                if (context.Project.ProjectType == ProjectType.Volatile && _project?.ProjectType == ProjectType.Volatile)
                {
                    if (!string.IsNullOrEmpty(_project.SourceProjectKey))
                        context.Project.SourceProjectKey = _project.SourceProjectKey;
                }

                // The earlier steps read the old project through _project. The setter overwrites
                // that field, so assigning earlier would make them read context.Project instead.
                Project = context.Project; // must be last
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext serializationContext)
        {
            var ctx = (CitaviSerializationContext)serializationContext.Context;

            // Any clone option other than RetainOriginalId or RecycleBin gives the entity a fresh
            // id.
            switch (ctx.CloneOption)
            {
                case CitaviEntityCloneOption.RetainOriginalId:
                case CitaviEntityCloneOption.RecycleBin:
                    break;

                default:

                    var id = Guid.NewGuid();

                    // Must run while _id still holds the old value, because links are matched on
                    // that old id before it is replaced.
                    UpdateSerializedEntityLinks(_id, id);

                    _id = id;

                    break;
            }

            // A null Project matches no case and skips this step.
            switch (Project?.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopCloud:
                case ProjectType.BreezeCloud:

                    // On a recycle-bin restore in these project types, a non-empty linked-resource
                    // address is flagged as a cloud restore only for DesktopCloud. For the other
                    // two types the flag is set to false.
                    if (ctx.CloneOption == CitaviEntityCloneOption.RecycleBin && this is IHasLinkedResourceInternal withLinkedResource)
                    {
                        if (!LinkedResource.IsNullOrEmpty(withLinkedResource.Address))
                            withLinkedResource.Address.IsCloudRestore = Project.ProjectType == ProjectType.DesktopCloud;
                    }

                    break;
            }
        }

        /// <summary>
        /// Moves serialized link endpoints from existingId to newId, so a link whose source and
        /// target are both existingId gets both ends changed. Nothing happens when the project has
        /// no serialized links, but Project itself must be non-null.
        /// </summary>
        private void UpdateSerializedEntityLinks(Guid existingId, Guid newId)
        {
            if (Project.DataContractEntityLinks == null || !Project.DataContractEntityLinks.Any())
                return;

            var sourceLinks = Project.DataContractEntityLinks.Where(item => item._dataContractSourceId == existingId);

            if (sourceLinks.Any())
            {
                // ToList fixes the matches before writing, because the Where filter tests the same
                // field that the loop changes.
                foreach (var link in sourceLinks.ToList()) link._dataContractSourceId = newId;
            }

            var targetLinks = Project.DataContractEntityLinks.Where(item => item._dataContractTargetId == existingId);

            if (targetLinks.Any())
            {
                foreach (var link in targetLinks.ToList()) link._dataContractTargetId = newId;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Same result as the Created property, including writing the cached name onto the returned
        /// contact.
        /// </summary>
        public ContactInfo GetCreated()
        {
            var contact = Project.Contacts.Get(CreatedBy);

            if (!string.IsNullOrEmpty(_createdFullName))
                contact.FullName = _createdFullName;

            return contact;
        }

        /// <summary>
        /// Completes synchronously, since the lookup is not asynchronous and the result is wrapped
        /// with Task.FromResult.
        /// </summary>
        public async Task<ContactInfo> GetCreatedAsync()
        {
            var contact = Project.Contacts.Get(CreatedBy);

            if (!string.IsNullOrEmpty(_createdFullName))
                contact.FullName = _createdFullName;

            return await Task.FromResult(contact);
        }

        /// <summary>
        /// Hands the creator name and the display CreatedOn, which is local when the UTC flag is
        /// set, to the engine's general settings formatter.
        /// </summary>
        public string GetCreationText()
        {
            var contactInfo = GetCreated();
            return Project.Engine.Settings.General.GetCreationOrModificationText(contactInfo.FullName, CreatedOn);
        }

        public async Task<string> GetCreationTextAsync()
        {
            var contactInfo = await GetCreatedAsync();
            return Project.Engine.Settings.General.GetCreationOrModificationText(contactInfo.FullName, CreatedOn);
        }

        /// <summary>
        /// Returns the direct links here. Subclasses can override it to add links of contained
        /// entities.
        /// </summary>
        public virtual IEnumerable<EntityLink> GetEntityLinksDeep()
        {
            return EntityLinks;
        }

        public ContactInfo GetModified()
        {
            return Project.Contacts.Get(ModifiedBy);
        }

        /// <summary>
        /// Wraps a synchronous lookup. Unlike the creation path, there is no cached-name overlay.
        /// </summary>
        public Task<ContactInfo> GetModifiedAsync()
        {
            return Task.FromResult(Project.Contacts.Get(ModifiedBy));
        }

        public string GetModificationText()
        {
            var contactInfo = GetModified();
            return Project.Engine.Settings.General.GetCreationOrModificationText(contactInfo.FullName, ModifiedOn);
        }

        public async Task<string> GetModificationTextAsync()
        {
            var contactInfo = await GetModifiedAsync();
            return Project.Engine.Settings.General.GetCreationOrModificationText(contactInfo.FullName, ModifiedOn);
        }

        /// <summary>
        ///     Suppresses any further PropertyChanged events.
        /// </summary>
        public void SuspendPropertyChangeNotification()
        {
            _isPropertyChangeNotificationSuspended = true;
        }

        /// <summary>
        /// Only clears the flag. Notifications skipped while suspended are not replayed, and
        /// subclasses may override to react on resume.
        /// </summary>
        public virtual void ResumePropertyChangeNotification()
        {
            _isPropertyChangeNotificationSuspended = false;
        }

        /// <summary>
        /// Delegates to the subclass FullName.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        #endregion

        #endregion

        #region Tracking

        /// <summary>
        ///     Entity property has changed since last persist. Will mark entity as modified.
        /// </summary>
        internal void TrackModification()
        {
            // Does nothing until the entity is bound and the project has a persistence manager.
            // Otherwise it marks the whole entity modified and then raises the project's change
            // event.
            if (!IsBound || Project.PersistenceManager == null)
                return;

            Project.PersistenceManager.TrackModified(this);

            Project.RaiseEntityPropertyChanged(this);
        }

        /// <summary>
        ///     Entity property has changed since last persist. Will mark entity as modified.
        /// </summary>
        internal void TrackModification(Enum propertyId)
        {
            // Records only the given property as modified, under the same bound and
            // persistence-manager precondition.
            if (!IsBound || Project.PersistenceManager == null)
                return;

            Project.PersistenceManager.TrackModified(this, propertyId);

            Project.RaiseEntityPropertyChanged(this);
        }

        /// <summary>
        ///     Entity property has changed since last persist. Will mark entity as modified.
        /// </summary>
        internal void TrackModification(IPropertyChangedEventArgs e)
        {
            if (!IsBound || Project.PersistenceManager == null)
                return;

            // A reset marks the whole entity modified. A known property enum marks just that
            // property and sets its original value to null. Anything else falls back to the whole
            // entity.
            if (e.IsReset)
            {
                Project.PersistenceManager.TrackModified(this);
            }
            else if (e.Property is not null and { PropertyEnum: not null })
            {
                Project.PersistenceManager.TrackModified(this, e.Property.PropertyEnum, SetOriginalValueOption.SetToNull);
            }
            else
            {
                Project.PersistenceManager.TrackModified(this);
            }

            Project.RaiseEntityPropertyChanged(this, e as EventArgs);
        }

        /// <summary>
        ///     Entity property has changed since last persist. Will mark entity as modified.
        /// </summary>
        internal void TrackModification(CitaviPropertyChangedEventArgs e)
        {
            // Same three-way choice as the IPropertyChangedEventArgs overload, reading
            // PropertyDescriptor instead of Property.
            if (!IsBound || Project.PersistenceManager == null)
                return;

            if (e.IsReset)
            {
                Project.PersistenceManager.TrackModified(this);
            }
            else if (e.PropertyDescriptor is not null and { PropertyEnum: not null })
            {
                Project.PersistenceManager.TrackModified(this, e.PropertyDescriptor.PropertyEnum, SetOriginalValueOption.SetToNull);
            }
            else
            {
                Project.PersistenceManager.TrackModified(this);
            }

            Project.RaiseEntityPropertyChanged(this, e);
        }

        /// <summary>
        /// Stamps the current user and time as modifier. During multi-user sync it returns
        /// unchanged unless the sync is a restore change-map sync.
        /// </summary>
        internal void UpdateModificationInfo(bool track = true)
        {
            if (Project?.PersistenceManager?.IsMultiUserSync == true &&
                Project?.PersistenceManager?.RestoreManager.IsRestoreChangeMapSync == false)
                return;

            // Project is dereferenced without a null check here, even though the sync check above
            // allows a null project.
            _modifiedBy = Project.CurrentUserContactKey;
            ModifiedOn = DateTimeUtility.TrimToSecond(DateTime.Now);

            if (track)
            {
                // Each call raises the project change event, so listeners receive two
                // notifications for a single stamp.
                TrackModification(CitaviEntityPropertyId.ModifiedBy);
                TrackModification(CitaviEntityPropertyId.ModifiedOn);
            }
        }

        #endregion

        #region ISerializeProcessor

        /// <summary>
        /// Builds the entityAspect object for the DesktopCloud format. Detached is masked off
        /// first, so Added|Detached counts as Added. Added and Deleted carry type and key info,
        /// Modified also carries the original values map, and any other state yields null.
        /// </summary>
        [DesktopCloudDataMember(Name = "entityAspect")]
        private object DataContractEntityAspect
        {
            get
            {
                // Requires a non-null Project and PersistenceManager. The save map is read once
                // per property read.
                var saveMap = Project.PersistenceManager.SaveMapExtractor();
                var entityState = ChangeMapUtility.GetEntityState(saveMap, this) & ~EntityState.Detached;
                switch (entityState)
                {
                    case EntityState.Added:
                    case EntityState.Deleted:
                        return new { entityTypeName = $"{GetType().Name}:#ZenlaNia.Citavi", entityState, autoGeneratedKey = new { propertyName = "Id", autoGeneratedKeyType = "Identity" } };

                    case EntityState.Modified:
                        return new { entityTypeName = $"{GetType().Name}:#ZenlaNia.Citavi", entityState, originalValuesMap = saveMap[this].OriginalValuesMap, autoGeneratedKey = new { propertyName = "Id", autoGeneratedKeyType = "Identity" } };

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// An unset timestamp, DateTime.MinValue, is written as null. A null read leaves the field
        /// untouched, and values move with no UTC conversion.
        /// </summary>
        [ZenlaNia.Citavi.Serialization.CitaviDataMember]
        private DateTime? DataContractCreatedOn
        {
            get => _createdOn == DateTime.MinValue ? null : (DateTime?)_createdOn;
            set
            {
                if (value.HasValue)
                    _createdOn = value.Value;
            }
        }

        /// <summary>
        /// Breeze output always reports Unchanged, whatever the entity's tracked state.
        /// </summary>
        [ZenlaNia.Citavi.Serialization.BreezeDataMember]
        private EntityState DataContractEntityState => EntityState.Unchanged;

        /// <summary>
        /// Raw id access for serialization. It bypasses the new-id logic, which only OnDeserialized
        /// applies.
        /// </summary>
        [DataMember]
        private Guid DataContractId
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Same null mapping as DataContractCreatedOn, applied to _modifiedOn.
        /// </summary>
        [CitaviDataMember]
        private DateTime? DataContractModifiedOn
        {
            get => _modifiedOn == DateTime.MinValue ? null : (DateTime?)_modifiedOn;
            set
            {
                if (value.HasValue)
                    _modifiedOn = value.Value;
            }
        }

        /// <summary>
        /// Uses the Project setter, so a null value throws. It is excluded from the Breeze and
        /// DesktopCloud formats.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        private Project DataContractProject
        {
            get => Project;
            set => Project = value;
        }

        #endregion

        #region Abstract

        public abstract bool IsBound { get; }

        public abstract string FullName { get; }

        internal abstract void ReleaseEvents();

        #endregion
    }
}
