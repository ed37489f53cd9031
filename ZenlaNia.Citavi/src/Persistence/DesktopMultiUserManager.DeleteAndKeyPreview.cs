/*
 * Removes deleted entities from a project's in-memory collections and drops their entries from the
 * persistence manager's ChangeMap and LiveMap. It also finishes initializing newly buffered
 * entities, resolves changeset ids to entities, and builds key preview strings from pending
 * property values, falling back to current ones. Delete first clears the map entries of every
 * passed entity, then dispatches on the generic type's name to remove the entities from their
 * owning collection. For some types it groups them by parent first, and it can move them to the
 * recycle bin. GetOrCreateEntityChangeWithSource checks ChangeMap, then LiveMap, and only adds a
 * new ChangeMap entry when both miss.
 */
using Breeze.ContextProvider;
using System.Collections.Generic;
using System.Linq;
using System;

namespace ZenlaNia.Citavi.Persistence
{
    internal abstract partial class DesktopMultiUserManager : MultiUserManager
    {
        /// <summary>
        /// addToRecycleBin only has an effect for KnowledgeItem, Location, Reference and TaskItem.
        /// In those cases the entities are handed to the recycle bin before they leave their
        /// collection.
        /// </summary>
        protected void Delete<T>(IEnumerable<T> entities, bool addToRecycleBin = false) where T : CitaviEntity
        {
            // A null or empty sequence returns before any map or collection is touched.
            if (entities == null || !entities.Any())
                return;

            // Every passed entity loses its ChangeMap and LiveMap entry here, including entities
            // whose type matches no case below; for those, map removal is all that happens.
            foreach (var entity in entities)
            {
                this.Project.PersistenceManager.ChangeMap.Remove(entity);
                this.Project.PersistenceManager.LiveMap.TryRemove(entity, out _);
            }
            // The switch uses the runtime name of T, so T must be the concrete entity type;
            // calling Delete<CitaviEntity> matches no case and only clears map entries.
            switch (typeof(T).Name)
            {
                case "Annotation":
                    // Null annotations are skipped and the rest grouped by Location, so each
                    // location's Annotations gets one RemoveItemRange call. For example, three
                    // annotations on two locations give two calls.
                    foreach (var grouping in entities
                                                .Cast<Annotation>()
                                                .Where(annotation => annotation != null)
                                                .GroupBy(annotation => annotation.Location)
                                                .Select(g => g))
                    {
                        grouping.Key.Annotations.RemoveItemRange(grouping);
                    }
                    break;
                case nameof(EntityLink):
                    this.Project.EntityLinks.RemoveItemRange(entities.Cast<EntityLink>());
                    break;
                case nameof(Group):
                    this.Project.Groups.RemoveItemRange(entities.Cast<Group>());
                    break;
                case nameof(ImportGroup):
                    this.Project.ImportGroups.RemoveItemRange(entities.Cast<ImportGroup>());
                    break;
                case nameof(Keyword):
                    this.Project.Keywords.RemoveItemRange(entities.Cast<Keyword>());
                    break;
                case nameof(KnowledgeItem):
                    // Knowledge items are grouped by Reference after dropping nulls. Recycle-bin
                    // handling happens per group, before that group is removed.
                    foreach (var grouping in entities
                        .Cast<KnowledgeItem>()
                        .Where(knowledgeItem => knowledgeItem != null)
                        .GroupBy(knowledgeItem => knowledgeItem.Reference)
                        .Select(g => g))
                    {
                        if (addToRecycleBin)
                            this.Project.RecycleBinManager.AddEntitiesToRecycleBin(grouping);

                        // A group whose key is null holds items without a reference; they are
                        // removed from the project's Thoughts, the others from their reference's
                        // Quotations.
                        if (grouping.Key == null)
                        {
                            this.Project.Thoughts.RemoveItemRange(grouping);
                        }
                        else
                        {
                            grouping.Key.Quotations.RemoveItemRange(grouping);
                        }
                    }
                    break;
                case nameof(Library):
                    this.Project.Libraries.RemoveItemRange(entities.Cast<Library>());
                    // The flag is set whenever this case runs, even for a single library.
                    this._hasLibraryPriorityChange = true;
                    break;
                case nameof(Location):
                    // deletedLocations is a deferred cast, enumerated again by the recycle bin
                    // call, the annotation loop and the grouping below.
                    var deletedLocations = entities.Cast<Location>();
                    if (addToRecycleBin)
                        this.Project.RecycleBinManager.AddEntitiesToRecycleBin(deletedLocations);

                    // to speed up performance
                    foreach (var loc in deletedLocations)
                    {
                        // Only map entries of the location's annotations are cleared; the
                        // annotations are not removed from any collection here. A null location or
                        // a null _annotations field is skipped.
                        if (loc?._annotations != null)
                        {
                            foreach (var annotation in loc._annotations)
                            {
                                this.Project.PersistenceManager.ChangeMap.Remove(annotation);
                                this.Project.PersistenceManager.LiveMap.TryRemove(annotation, out _);
                            }
                        }
                    }

                    // Locations are grouped by their Reference and removed from that reference's
                    // Locations collection, one RemoveItemRange call per reference.
                    foreach (var grouping in deletedLocations
                                                .Where(location => location != null)
                                                .GroupBy(location => location.Reference)
                                                .Select(g => g))
                    {
                        grouping.Key.Locations.RemoveItemRange(grouping);
                    }

                    break;
                case nameof(Periodical):
                    this.Project.Periodicals.RemoveItemRange(entities.Cast<Periodical>());
                    break;
                case nameof(Person):
                    this.Project.Persons.RemoveItemRange(entities.Cast<Person>());
                    break;
                case nameof(Publisher):
                    this.Project.Publishers.RemoveItemRange(entities.Cast<Publisher>());
                    break;
                case nameof(Reference):
                    // As with locations, the cast is deferred and enumerated several times below,
                    // including once per item inside the RemoveAll predicate.
                    var references = entities.Cast<Reference>();
                    if (addToRecycleBin)
                        this.Project.RecycleBinManager.AddEntitiesToRecycleBin(references);

                    // to speed up performance
                    foreach (var reference in references)
                    {
                        // For each deleted reference, the entities that go with it (annotations of
                        // its locations, the locations, its quotations and its tasks) lose their
                        // map entries. The reference's own entries were already cleared at the top
                        // of Delete.
                        if (reference != null)
                        {
                            // remove indirectly deleted entities from change map:
                            if (reference._locations != null)
                                foreach (var loc in reference.Locations)
                                {
                                    // to speed up performance
                                    if (loc._annotations != null)
                                    {
                                        foreach (var annotation in loc._annotations)
                                        {
                                            this.Project.PersistenceManager.ChangeMap.Remove(annotation);
                                            this.Project.PersistenceManager.LiveMap.TryRemove(annotation, out _);
                                        }
                                    }

                                    // Each location's entries are cleared after those of its
                                    // annotations.
                                    this.Project.PersistenceManager.ChangeMap.Remove(loc);
                                    this.Project.PersistenceManager.LiveMap.TryRemove(loc, out _);
                                }

                            if (reference._quotations != null)
                                foreach (var q in reference._quotations)
                                {
                                    this.Project.PersistenceManager.ChangeMap.Remove(q);
                                    this.Project.PersistenceManager.LiveMap.TryRemove(q, out _);
                                }

                            if (reference._tasks != null)
                                foreach (var t in reference._tasks)
                                {
                                    this.Project.PersistenceManager.ChangeMap.Remove(t);
                                    this.Project.PersistenceManager.LiveMap.TryRemove(t, out _);
                                }
                        }
                    }

                    // remove directly deleted entities from database:
                    this.Project.References.RemoveItemRange(references);
                    // Deleted references are dropped from _referencesWithQuotationIndexChange;
                    // each item in that list is compared against every deleted reference.
                    this._referencesWithQuotationIndexChange.RemoveAll(item => references.Contains(item));
                    break;
                case nameof(SeriesTitle):
                    this.Project.SeriesTitles.RemoveItemRange(entities.Cast<SeriesTitle>());
                    break;
                case nameof(TaskItem):
                    // Task items follow the same pattern as knowledge items: those without a
                    // reference leave the project's Tasks, the others leave their reference's
                    // Tasks.
                    foreach (var grouping in entities
                                .Cast<TaskItem>()
                                .Where(taskItem => taskItem != null)
                                .GroupBy(taskItem => taskItem.Reference)
                                .Select(g => g))
                    {
                        if (addToRecycleBin)
                            this.Project.RecycleBinManager.AddEntitiesToRecycleBin(grouping);

                        if (grouping.Key == null)
                        {
                            this.Project.Tasks.RemoveItemRange(grouping);
                        }
                        else
                        {
                            grouping.Key.Tasks.RemoveItemRange(grouping);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Calls EndInitialize on the buffered new references, then locations, then entity links,
        /// skipping any list that is null. Only the entity links are added to a project collection
        /// afterwards.
        /// </summary>
        protected void EndInitialize()
        {
            if (_newReferences != null)
            {
                foreach (var reference in _newReferences)
                {
                    reference.EndInitialize();
                }
            }
            if (_newLocations != null)
            {
                foreach (var clocation in _newLocations)
                {
                    clocation.EndInitialize();
                }
            }
            if (_newEntityLinks != null)
            {
                foreach (var link in _newEntityLinks)
                {
                    link.EndInitialize();
                }
                // Links are added only after EndInitialize has run on all of them.
                Project.EntityLinks.AddItemRange(_newEntityLinks);
            }
        }

        /// <summary>
        /// Projects each changeset row to its Id and defers to the Guid overload.
        /// </summary>
        protected IEnumerable<T> GetEntitiesById<T>(IEnumerable<ChangesetRow> rows)
        {
            return GetEntitiesById<T>(rows.Select(row => row.Id));
        }

        protected IEnumerable<T> GetEntitiesById<T>(IEnumerable<Guid> ids)
        {
            // The query is lazy, so each enumeration repeats the FindId lookups. Ids with no
            // entity in the project are silently dropped, and a found entity that is not a T
            // raises InvalidCastException when enumerated.
            return ids.Select(id => new { id, entity = (ICitaviEntity)Project.FindId(id) })
                    .Where(a => a.entity != null)
                    .Select(a => (T)a.entity);
        }

        /// <summary>
        /// The first pending value for the key property wins, taken via ToString; if there is none,
        /// the current value is used. For example, a pending Name of "Alpha" previews "Alpha", and
        /// no pending Name previews existing.Name.
        /// </summary>
        protected static string GetKeyPreview(Keyword existing, List<PropertyValuePair<Keyword>> propertyValues)
        {
            return propertyValues
                    .Where(pair => pair.Property == Metadata.KeywordPropertyDescriptor.Name)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Name;
        }

        /// <summary>
        /// Abbreviation and name are resolved independently. A pending abbreviation with no pending
        /// name therefore combines the new abbreviation with the existing name before
        /// Library.FormatFullName formats them.
        /// </summary>
        private static string GetKeyPreview(Library existing, List<PropertyValuePair<Library>> propertyValues)
        {
            var abbreviation = propertyValues
                                .Where(pair => pair.Property == Metadata.LibraryPropertyDescriptor.Abbreviation)
                                .Select(pair => pair.Value.ToString())
                                .FirstOrDefault() ?? existing.Abbreviation;

            var name = propertyValues
                    .Where(pair => pair.Property == Metadata.LibraryPropertyDescriptor.Name)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Name;

            return Library.FormatFullName(abbreviation, name);
        }

        /// <summary>
        /// Each of the six name parts falls back to the existing person's value on its own. A
        /// change to LastName alone keeps every other part as it is.
        /// </summary>
        private static string GetKeyPreview(Person existing, List<PropertyValuePair<Person>> propertyValues)
        {
            var abbreviation = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.Abbreviation)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Abbreviation;

            var firstName = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.FirstName)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.FirstName;

            var lastName = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.LastName)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.LastName;

            var middleName = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.MiddleName)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.MiddleName;

            var prefix = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.Prefix)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Prefix;

            var suffix = propertyValues
                    .Where(pair => pair.Property == Metadata.PersonPropertyDescriptor.Suffix)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Suffix;

            // The argument order here differs from the order the parts are resolved in above:
            // lastName comes first and abbreviation fourth.
            return Person.FormatFullName(lastName, firstName, middleName, abbreviation, prefix, suffix);
        }

        /// <summary>
        /// Standard abbreviation, name and ISSN are each taken from the pending values if present,
        /// otherwise from the existing periodical.
        /// </summary>
        private static string GetKeyPreview(Periodical existing, List<PropertyValuePair<Periodical>> propertyValues)
        {
            var standardAbbreviation = propertyValues
                    .Where(pair => pair.Property == Metadata.PeriodicalPropertyDescriptor.StandardAbbreviation)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.StandardAbbreviation;

            var name = propertyValues
                    .Where(pair => pair.Property == Metadata.PeriodicalPropertyDescriptor.Name)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Name;

            var issn = propertyValues
                        .Where(pair => pair.Property == Metadata.PeriodicalPropertyDescriptor.Issn)
                        .Select(pair => pair.Value.ToString())
                        .FirstOrDefault() ?? existing.Issn;

            return Periodical.FormatFullName(standardAbbreviation, name, issn);
        }

        /// <summary>
        /// Same single-property pattern as the keyword preview, using the publisher's Name.
        /// </summary>
        private static string GetKeyPreview(Publisher existing, List<PropertyValuePair<Publisher>> propertyValues)
        {
            return propertyValues
                    .Where(pair => pair.Property == Metadata.PublisherPropertyDescriptor.Name)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Name;
        }

        /// <summary>
        /// Uses the StandardAbbreviation descriptor for the abbreviation part, then merges it with
        /// the name the same way as for libraries.
        /// </summary>
        private static string GetKeyPreview(SeriesTitle existing, List<PropertyValuePair<SeriesTitle>> propertyValues)
        {
            var abbreviation = propertyValues
                    .Where(pair => pair.Property == Metadata.SeriesTitlePropertyDescriptor.StandardAbbreviation)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.StandardAbbreviation;

            var name = propertyValues
                    .Where(pair => pair.Property == Metadata.SeriesTitlePropertyDescriptor.Name)
                    .Select(pair => pair.Value.ToString())
                    .FirstOrDefault() ?? existing.Name;

            return SeriesTitle.FormatFullName(abbreviation, name);
        }

        /// <summary>
        /// Unlike the other previews, this one casts the value to string instead of calling
        /// ToString. A pending null value therefore falls through to existing.Name, and a
        /// non-string value throws InvalidCastException.
        /// </summary>
        private static string GetKeyPreview(Group existing, List<PropertyValuePair<Group>> propertyValues)
        {
            return propertyValues
                    .Where(pair => pair.Property == Metadata.GroupPropertyDescriptor.Name)
                    .Select(pair => (string)pair.Value)
                    .FirstOrDefault() ?? existing.Name;
        }

        /// <summary>
        /// Lookup order is ChangeMap first, then LiveMap. initialState only applies to a newly
        /// created entry; an existing change is returned with its state untouched. The source tells
        /// the caller which map holds the change.
        /// </summary>
        protected (EntityChange change, EntityChangeSource source) GetOrCreateEntityChangeWithSource(CitaviEntity entity, EntityState initialState = EntityState.Modified)
        {
            var change = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, entity);

            if (change == null)
            {
                // A LiveMap hit is returned as is and nothing is written to ChangeMap.
                if (Project.PersistenceManager.LiveMap.TryGetValue(entity, out var liveChange))
                    return (liveChange, EntityChangeSource.LiveMap);

                change = new EntityChange(initialState);
                Project.PersistenceManager.ChangeMap[entity] = change;
            }

            return (change, EntityChangeSource.ChangeMap);
        }

        /// <summary>
        /// Same lookup and creation as GetOrCreateEntityChangeWithSource, discarding the source.
        /// </summary>
        protected EntityChange GetOrCreateEntityChange(CitaviEntity entity, EntityState initialState = EntityState.Modified)
        {
            return GetOrCreateEntityChangeWithSource(entity, initialState).change;
        }

        protected void InsertAnnotations(IEnumerable<Annotation> newAnnotations)
        {
            // Annotations are grouped by Location, so each location's Annotations gets one
            // AddItemRange call with all of its new items.
            foreach (var group in newAnnotations.GroupBy(item => item.Location).Select(g => g))
            {
                group.Key.Annotations.AddItemRange(group);
            }
        }

        protected void InsertGroupsWithConflictHandling(IEnumerable<Group> newGroups)
        {
            // Supplies group-specific steps to InsertKeyedEntitiesWithConflictHandling: key lookup
            // in Project.Groups, adding, merging references and knowledge items, copying key
            // values, merging properties and removing a group.
            InsertKeyedEntitiesWithConflictHandling(
                newGroups,
                key => Project.Groups.FindKey(key),
                entities => Project.Groups.AddItemRange(entities),
                (conflictingEntity, existingEntity) => conflictingEntity.MergeReferences(existingEntity),
                Metadata.ReferencePropertyId.Groups,
                null,
                (conflictingEntity, existingEntity) => conflictingEntity.MergeKnowledgeItems(existingEntity),
                Metadata.KnowledgeItemPropertyId.Groups,
                null,
                null,
                Metadata.SeriesTitlePropertyId.Id,
                null,
                Metadata.LocationPropertyId.Id,
                (conflictingEntity, existingEntity) => conflictingEntity.CopyKeyPropertyValuesFrom(existingEntity),
                (conflictingEntity, existingEntity) =>
                Metadata.GroupPropertyDescriptor.GetPropertyDescriptors()
                        .Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey)
                        .Where(property => conflictingEntity.MergePropertyValues(existingEntity, property))
                        .Select(property => property.PropertyEnum),
                (entity) => Project.Groups.Remove(entity));
        }

        protected void InsertImportGroups(IEnumerable<ImportGroup> newImportGroups)
        {
            // The emptiness check enumerates newImportGroups once before AddItemRange enumerates
            // it again.
            if (!newImportGroups.Any())
                return;

            Project.ImportGroups.AddItemRange(newImportGroups);
        }
    }
}
