/*
 * Packs a selection of Citavi project entities into three strings and later turns them back into
 * entities. The three strings are the owning project's key, the entity type's full name, and the
 * entities' Guids joined by '|'. Each entity type has a constructor for one item and one for a
 * sequence. Each typed getter reverses the packing: it checks that all three strings are set and
 * that CitaviType names its own type, finds the project in Program.Engine.Projects by ordinal key
 * match, then splits IDs and looks up each Guid, dropping those not found. GetCitaviEntityType
 * tells a caller which getter fits a given instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{

    /// <summary>
    /// The only state is three strings, so a serialized instance carries no live project or entity
    /// objects. A receiver must resolve them again through the Get methods, which fail softly with
    /// an empty result when the project or entity is gone.
    /// </summary>
    [Serializable]
    class CitaviEntityDragDropHelper
    {
        /// <summary>
        /// The single-item form stores one Guid with no separator, which Split('|') in the matching
        /// getter turns into a one-element array.
        /// </summary>
        public CitaviEntityDragDropHelper(Category category)
        {
            ProjectKey = category.Project.Key;
            CitaviType = typeof(Category).FullName;
            IDs = category.Id.ToString();
        }

        /// <summary>
        /// A lazy sequence is enumerated twice here, once by First and once by Select.
        /// </summary>
        public CitaviEntityDragDropHelper(IEnumerable<Category> categories)
        {
            // First throws InvalidOperationException on an empty sequence, so callers must pass at
            // least one item. Only the first item's project key is stored, so every ID is later
            // looked up in that one project, whatever project the other items came from.
            ProjectKey = categories.First().Project.Key;
            CitaviType = typeof(Category).FullName;
            // The separator must stay '|' to match Split('|') in the getters. For example, two
            // categories with Guids a and b should give "a|b", which GetCategories splits back
            // into a and b.
            IDs = CollectionUtility.ToString(categories.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Group group)
        {
            ProjectKey = group.Project.Key;
            CitaviType = typeof(Group).FullName;
            IDs = group.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Group> groups)
        {
            ProjectKey = groups.First().Project.Key;
            CitaviType = typeof(Group).FullName;
            IDs = CollectionUtility.ToString(groups.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Keyword keyword)
        {
            ProjectKey = keyword.Project.Key;
            CitaviType = typeof(Keyword).FullName;
            IDs = keyword.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Keyword> keywords)
        {
            ProjectKey = keywords.First().Project.Key;
            CitaviType = typeof(Keyword).FullName;
            IDs = CollectionUtility.ToString(keywords.Select(item => item.Id), "|");
        }

        /// <summary>
        /// Items packed here are unpacked by GetKnowledgeItems, which also needs a shell for the
        /// project and otherwise yields nothing.
        /// </summary>
        public CitaviEntityDragDropHelper(KnowledgeItem knowledgeItem)
        {
            ProjectKey = knowledgeItem.Project.Key;
            CitaviType = typeof(KnowledgeItem).FullName;
            IDs = knowledgeItem.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<KnowledgeItem> knowledgeItems)
        {
            ProjectKey = knowledgeItems.First().Project.Key;
            CitaviType = typeof(KnowledgeItem).FullName;
            IDs = CollectionUtility.ToString(knowledgeItems.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Library library)
        {
            ProjectKey = library.Project.Key;
            CitaviType = typeof(Library).FullName;
            IDs = library.Id.ToString();
        }

        /// <summary>
        /// As with every sequence constructor, the IDs are kept in the order of the input sequence,
        /// and duplicates are kept too.
        /// </summary>
        public CitaviEntityDragDropHelper(IEnumerable<Library> libraries)
        {
            ProjectKey = libraries.First().Project.Key;
            CitaviType = typeof(Library).FullName;
            IDs = CollectionUtility.ToString(libraries.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Location location)
        {
            ProjectKey = location.Project.Key;
            CitaviType = typeof(Location).FullName;
            IDs = location.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Location> locations)
        {
            ProjectKey = locations.First().Project.Key;
            CitaviType = typeof(Location).FullName;
            IDs = CollectionUtility.ToString(locations.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Periodical periodical)
        {
            ProjectKey = periodical.Project.Key;
            CitaviType = typeof(Periodical).FullName;
            IDs = periodical.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Periodical> periodicals)
        {
            ProjectKey = periodicals.First().Project.Key;
            CitaviType = typeof(Periodical).FullName;
            IDs = CollectionUtility.ToString(periodicals.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Person person)
        {
            ProjectKey = person.Project.Key;
            CitaviType = typeof(Person).FullName;
            IDs = person.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Person> persons)
        {
            ProjectKey = persons.First().Project.Key;
            CitaviType = typeof(Person).FullName;
            IDs = CollectionUtility.ToString(persons.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Publisher publisher)
        {
            ProjectKey = publisher.Project.Key;
            CitaviType = typeof(Publisher).FullName;
            IDs = publisher.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Publisher> publishers)
        {
            ProjectKey = publishers.First().Project.Key;
            CitaviType = typeof(Publisher).FullName;
            IDs = CollectionUtility.ToString(publishers.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(Reference reference)
        {
            ProjectKey = reference.Project.Key;
            CitaviType = typeof(Reference).FullName;
            IDs = reference.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<Reference> references)
        {
            ProjectKey = references.First().Project.Key;
            CitaviType = typeof(Reference).FullName;
            IDs = CollectionUtility.ToString(references.Select(item => item.Id), "|");
        }

        public CitaviEntityDragDropHelper(SeriesTitle seriesTitle)
        {
            ProjectKey = seriesTitle.Project.Key;
            CitaviType = typeof(SeriesTitle).FullName;
            IDs = seriesTitle.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<SeriesTitle> seriesTitles)
        {
            ProjectKey = seriesTitles.First().Project.Key;
            CitaviType = typeof(SeriesTitle).FullName;
            IDs = CollectionUtility.ToString(seriesTitles.Select(item => item.Id), "|");
        }

        /// <summary>
        /// Task items are unpacked through AllTaskItems, not a filtered list, in GetTaskItems.
        /// </summary>
        public CitaviEntityDragDropHelper(TaskItem taskItem)
        {
            ProjectKey = taskItem.Project.Key;
            CitaviType = typeof(TaskItem).FullName;
            IDs = taskItem.Id.ToString();
        }

        public CitaviEntityDragDropHelper(IEnumerable<TaskItem> taskItems)
        {
            ProjectKey = taskItems.First().Project.Key;
            CitaviType = typeof(TaskItem).FullName;
            IDs = CollectionUtility.ToString(taskItems.Select(item => item.Id), "|");
        }

        #region Properties

        /// <summary>
        /// Compared ordinally, so case differences make the project lookup fail and every getter
        /// return empty.
        /// </summary>
        public String ProjectKey { get; private set; }

        /// <summary>
        /// Holds Type.FullName of the packed entity type, and each getter compares it ordinally
        /// with its own type's FullName. An instance serialized under one type name resolves only
        /// while that FullName is unchanged.
        /// </summary>
        public String CitaviType { get; private set; }

        /// <summary>
        /// Guid strings separated by '|', with one Guid for the single-item constructors.
        /// </summary>
        public String IDs { get; private set; }

        #endregion
        
        #region Methods

        public IEnumerable<Category> GetCategories()
        {
            // Any unset field yields an empty result instead of an exception, so a default or
            // partly filled instance is harmless to read.
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Category>(0);
            // A payload of another entity type yields an empty list, so a caller can try several
            // getters and only the matching one returns items.
            if (!CitaviType.Equals(typeof(Category).FullName, StringComparison.Ordinal))
                return new List<Category>(0);

            // The lookup runs each time the getter is called, so the result reflects the project's
            // current state.
            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Category>(0);

            // The query is lazy: splitting, Guid parsing and FindId run only when the result is
            // enumerated, and again on each enumeration. A piece that is not a valid Guid,
            // including an empty piece from "a||b", makes new Guid throw FormatException during
            // enumeration, not at this call. Guids with no match in AllCategories are filtered
            // out, and a repeated Guid yields the same category twice.
            return IDs.Split('|').Select(id => project.AllCategories.FindId(new Guid(id))).Where(item => item != null);
        }

        /// <summary>
        /// Maps the stored type name back to one of the twelve supported entity types, or null when
        /// the name matches none of them. The checks do not depend on their order, because each
        /// compares against a distinct full name.
        /// </summary>
        public Type GetCitaviEntityType()
        {
            if (CitaviType.Equals(typeof(Category).FullName, StringComparison.Ordinal))
                return typeof(Category);
            if (CitaviType.Equals(typeof(Group).FullName, StringComparison.Ordinal))
                return typeof(Group);
            if (CitaviType.Equals(typeof(Keyword).FullName, StringComparison.Ordinal))
                return typeof(Keyword);
            if (CitaviType.Equals(typeof(KnowledgeItem).FullName, StringComparison.Ordinal))
                return typeof(KnowledgeItem);
            if (CitaviType.Equals(typeof(Library).FullName, StringComparison.Ordinal))
                return typeof(Library);
            if (CitaviType.Equals(typeof(Location).FullName, StringComparison.Ordinal))
                return typeof(Location);
            if (CitaviType.Equals(typeof(Periodical).FullName, StringComparison.Ordinal))
                return typeof(Periodical);
            if (CitaviType.Equals(typeof(Person).FullName, StringComparison.Ordinal))
                return typeof(Person);
            if (CitaviType.Equals(typeof(Publisher).FullName, StringComparison.Ordinal))
                return typeof(Publisher);
            if (CitaviType.Equals(typeof(Reference).FullName, StringComparison.Ordinal))
                return typeof(Reference);
            if (CitaviType.Equals(typeof(SeriesTitle).FullName, StringComparison.Ordinal))
                return typeof(SeriesTitle);
            if (CitaviType.Equals(typeof(TaskItem).FullName, StringComparison.Ordinal))
                return typeof(TaskItem);
            return null;
        }

        public IEnumerable<Group> GetGroups()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Group>(0);
            // Only a Group payload gets past this check; any other type gives an empty list.
            if (!CitaviType.Equals(typeof(Group).FullName, StringComparison.Ordinal))
                return new List<Group>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Group>(0);

            // Groups are looked up in project.Groups, and missing Guids are dropped when the
            // result is enumerated.
            return IDs.Split('|').Select(id => project.Groups.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Keyword> GetKeywords()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Keyword>(0);
            if (!CitaviType.Equals(typeof(Keyword).FullName, StringComparison.Ordinal))
                return new List<Keyword>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Keyword>(0);

            // Lookup is against project.Keywords; parsing and lookup are deferred as in the other
            // getters.
            return IDs.Split('|').Select(id => project.Keywords.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<KnowledgeItem> GetKnowledgeItems()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<KnowledgeItem>(0);
            // A knowledge-item payload must match exactly; no other entity type is accepted here.
            if (!CitaviType.Equals(typeof(KnowledgeItem).FullName, StringComparison.Ordinal))
                return new List<KnowledgeItem>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            // The empty results from here on are Enumerable.Empty rather than new lists, which is
            // the same to callers that only enumerate.
            if (project == null)
                return Enumerable.Empty<KnowledgeItem>();

            var shell = ProjectShell.GetShell(project);
            if (shell == null)
                return Enumerable.Empty<KnowledgeItem>();

            // The lookup runs against AllKnowledgeItems, so a knowledge item that exists in the
            // project resolves even when the current filter hides it. The shell check above makes
            // the result empty whenever the project has no shell.
            return IDs.Split('|').Select(id => project.AllKnowledgeItems.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Library> GetLibraries()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Library>(0);
            if (!CitaviType.Equals(typeof(Library).FullName, StringComparison.Ordinal))
                return new List<Library>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Library>(0);

            // Libraries are found through project.Libraries; unknown Guids are skipped.
            return IDs.Split('|').Select(id => project.Libraries.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Location> GetLocations()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Location>(0);
            if (!CitaviType.Equals(typeof(Location).FullName, StringComparison.Ordinal))
                return new List<Location>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Location>(0);

            // Locations are found through AllLocations, the same kind of full collection used for
            // categories, knowledge items and task items.
            return IDs.Split('|').Select(id => project.AllLocations.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Periodical> GetPeriodicals()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Periodical>(0);
            if (!CitaviType.Equals(typeof(Periodical).FullName, StringComparison.Ordinal))
                return new List<Periodical>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Periodical>(0);

            // Periodicals are found through project.Periodicals, with the same deferred parsing
            // and null filtering.
            return IDs.Split('|').Select(id => project.Periodicals.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Person> GetPersons()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Person>(0);
            if (!CitaviType.Equals(typeof(Person).FullName, StringComparison.Ordinal))
                return new List<Person>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Person>(0);

            // Persons are found through project.Persons; a Guid that no longer exists simply gives
            // no item.
            return IDs.Split('|').Select(id => project.Persons.FindId(new Guid(id))).Where(item => item != null);
        }

        /// <summary>
        /// String equality with == is ordinal, so this finds the same project the getters find. It
        /// returns null when no project has the stored key. Unlike the getters, it checks neither
        /// CitaviType nor IDs.
        /// </summary>
        public Project GetProject()
        {
            return Program.Engine.Projects.FirstOrDefault(item => item.Key == ProjectKey);
        }
        
        public IEnumerable<Publisher> GetPublishers()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Publisher>(0);
            if (!CitaviType.Equals(typeof(Publisher).FullName, StringComparison.Ordinal))
                return new List<Publisher>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Publisher>(0);

            // Publishers are found through project.Publishers; malformed Guids throw during
            // enumeration, as in the other getters.
            return IDs.Split('|').Select(id => project.Publishers.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<Reference> GetReferences()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<Reference>(0);
            if (!CitaviType.Equals(typeof(Reference).FullName, StringComparison.Ordinal))
                return new List<Reference>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<Reference>(0);

            // References are found through project.References; duplicates in IDs give duplicate
            // results.
            return IDs.Split('|').Select(id => project.References.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<SeriesTitle> GetSeriesTitles()
        {
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<SeriesTitle>(0);
            if (!CitaviType.Equals(typeof(SeriesTitle).FullName, StringComparison.Ordinal))
                return new List<SeriesTitle>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<SeriesTitle>(0);

            // Series titles are found through project.SeriesTitles, with missing ones filtered
            // out.
            return IDs.Split('|').Select(id => project.SeriesTitles.FindId(new Guid(id))).Where(item => item != null);
        }

        public IEnumerable<TaskItem> GetTaskItems()
        {
            // Same guard as in the other getters: an unset field means no task items.
            if (String.IsNullOrEmpty(ProjectKey) || String.IsNullOrEmpty(CitaviType) || String.IsNullOrEmpty(IDs))
                return new List<TaskItem>(0);

            if (!CitaviType.Equals(typeof(TaskItem).FullName, StringComparison.Ordinal))
                return new List<TaskItem>(0);

            Project project = Program.Engine.Projects.FirstOrDefault(item => item.Key.Equals(ProjectKey, StringComparison.Ordinal));
            if (project == null)
                return new List<TaskItem>(0);

            // As in the other getters, nothing is parsed or looked up until the caller enumerates,
            // so exceptions from bad IDs surface at that point.
            return IDs.Split('|').Select(id => project.AllTaskItems.FindId(new Guid(id))).Where(item => item != null);
        }
        #endregion
    }
}
