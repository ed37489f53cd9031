/*
 * Describes one node in a tree of bibliography groupings. Each node has a grouping type, a mode,
 * and filter values that pick out an entity or a value. It can also hold child groupings.
 * Caption-type nodes act as headed containers, and GetGroupingsResolved flattens through them to
 * the non-caption groupings underneath. GetCaption and GetEntity resolve a node against a Project:
 * first by a Guid parsed from FilterValue, then by the name in FilterText. ReadXml and WriteXml
 * persist the tree recursively, writing each child as a nested BibliographyGrouping element. The
 * settings objects and the child collection are created lazily on first read.
 */
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [DataContract]
    public class BibliographyGrouping : IBibliographyGroupingsParent
    {
        #region Variables

        [DataMember]
        EmptyReferencesSettings _emptyReferencesSettings;

        /// <summary>
        /// Backing store for FilterValue. The field itself carries no DataMember; contract
        /// serialization goes through the FilterValue property, so it sees that property's getter
        /// result.
        /// </summary>
        string _filterValue;

        [DataMember]
        BibliographyGroupingCollection _groupings;

        [DataMember]
        BibliographyGroupingMode _groupingMode;

        [DataMember]
        UngroupedReferencesSettings _ungroupedReferencesSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Used by ReadXml to create child nodes. GroupingType keeps its default value, and the
        /// other members stay unset until the XML elements are read.
        /// </summary>
        internal BibliographyGrouping()
        {

        }

        public BibliographyGrouping(BibliographyGroupingType groupingType)
        {
            // GroupingType must be assigned before GroupingMode, because the GroupingMode setter
            // reads GroupingType to reject All for caption groupings.
            GroupingType = groupingType;

            // A caption grouping starts in Single mode with a manual caption. That keeps
            // GetCaption on its first branch, since the switch there has no Caption case and would
            // throw.
            if (groupingType == BibliographyGroupingType.Caption)
            {
                GroupingMode = BibliographyGroupingMode.Single;
                CaptionType = BibliographyGroupingCaptionType.Manual;
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public string Caption { get; set; }

        /// <summary>
        /// Returns false in Single mode and for ReferenceTypes groupings, and true for every other
        /// combination.
        /// </summary>
        public bool CanHaveEmptyReferences
        {
            get
            {
                if (GroupingMode == BibliographyGroupingMode.Single)
                    return false;

                if (GroupingType == BibliographyGroupingType.ReferenceTypes)
                    return false;

                return true;
            }
        }

        public bool CanHaveUngroupedReferences
        {
            get
            {
                // A caption node never reports ungrouped references itself.
                if (GroupingType == BibliographyGroupingType.Caption)
                    return false;

                // Looks through nested captions at the real groupings. For example, children
                // [Caption{Keywords in All mode}, Groups in Single mode] resolve to Keywords and
                // Groups. Because Keywords is All, the property returns false.
                if (GetGroupingsResolved().ToList().Any(g => g.GroupingMode == BibliographyGroupingMode.All))
                    return false;

                return true;
            }
        }

        [DataMember]
        public BibliographyGroupingCaptionType CaptionType { get; set; }

        public EmptyReferencesSettings EmptyReferencesSettings
        {
            // With no factory, EnsureInitialized creates a settings object with its default
            // constructor the first time the field is null. If the setter assigns null, the next
            // read therefore returns a fresh default instance.
            get { return LazyInitializer.EnsureInitialized(ref _emptyReferencesSettings); }
            set { _emptyReferencesSettings = value; }
        }

        [DataMember]
        public string FilterText { get; set; }

        [DataMember]
        public string FilterValue
        {
            get
            {
                // For SavedSearches groupings that have a SavedSearch attached, the getter returns
                // that search's name and ignores _filterValue. Assignments only become visible
                // again once SavedSearch is null or the type changes.
                return GroupingType == BibliographyGroupingType.SavedSearches && SavedSearch != null
                    ? SavedSearch.Name
                    : _filterValue;
            }
            set { _filterValue = value; }
        }

        public BibliographyGroupingCollection Groupings
        {
            // There is no setter; the collection is created on first read. Code that only needs to
            // know whether children exist should use HasGroupings to avoid this allocation.
            get { return LazyInitializer.EnsureInitialized(ref _groupings, () => new BibliographyGroupingCollection()); }
        }

        public BibliographyGroupingMode GroupingMode
        {
            get { return _groupingMode; }
            set
            {
                // The check applies to assignments through this property, including ReadXml.
                // WriteXml emits GroupingMode before GroupingType, so while reading, this check
                // sees whatever GroupingType the instance holds at that moment.
                if (GroupingType == BibliographyGroupingType.Caption && value == BibliographyGroupingMode.All)
                    throw new InvalidOperationException("GroupingMode.All is not valid for GroupingType.Caption");

                _groupingMode = value;
            }
        }

        [DataMember]
        public BibliographyGroupingType GroupingType { get; private set; }

        public bool HasGroupings => _groupings != null && _groupings.Any();

        [DataMember]
        public SavedSearch SavedSearch { get; set; }

        [DataMember]
        public ListSortDirection SortDirection { get; set; }

        [DataMember]
        public bool Suppress { get; set; }

        public UngroupedReferencesSettings UngroupedReferencesSettings
        {
            get { return LazyInitializer.EnsureInitialized(ref _ungroupedReferencesSettings); }
            set { _ungroupedReferencesSettings = value; }
        }

        #endregion

        #region Methods

        public string GetCaption(Project project)
        {
            // A manual caption is returned as stored, even when it is null or empty.
            if (CaptionType == BibliographyGroupingCaptionType.Manual)
                return Caption;

            switch (GroupingType)
            {
                case BibliographyGroupingType.Groups:
                case BibliographyGroupingType.Keywords:
                case BibliographyGroupingType.Tasks:
                case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
                case BibliographyGroupingType.Periodical:
                case BibliographyGroupingType.Publishers:
                case BibliographyGroupingType.SeriesTitle:
                case BibliographyGroupingType.Categories:
                    // Entity-based types display the resolved entity's full name. If no entity is
                    // found, they fall back to the FilterText saved with the grouping, and then to
                    // the not-available string.
                    var entity = GetEntity(project);
                    if (entity != null)
                        return entity.FullName;

                    if (!string.IsNullOrEmpty(FilterText))
                        return FilterText;

                    return Strings.NA;

                case BibliographyGroupingType.CustomField1:
                case BibliographyGroupingType.CustomField2:
                case BibliographyGroupingType.CustomField3:
                case BibliographyGroupingType.CustomField4:
                case BibliographyGroupingType.CustomField5:
                case BibliographyGroupingType.CustomField6:
                case BibliographyGroupingType.CustomField7:
                case BibliographyGroupingType.CustomField8:
                case BibliographyGroupingType.CustomField9:
                case BibliographyGroupingType.CreatedBy:
                case BibliographyGroupingType.ModifiedBy:
                case BibliographyGroupingType.YearResolved:
                    // Value-based types use the raw FilterValue as the caption, which may be null.
                    return FilterValue;

                case BibliographyGroupingType.ReferenceTypes:
                    ReferenceType referenceType;
                    // A null or unrecognized FilterValue falls back to ReferenceType.Unknown, so
                    // this branch always yields a localized name instead of null.
                    if (FilterValue == null)
                    {
                        referenceType = ReferenceType.Unknown;
                    }
                    else
                    {
                        referenceType = ReferenceType.GetReferenceType(FilterValue);

                        if (referenceType == null)
                            referenceType = ReferenceType.Unknown;
                    }

                    return referenceType.NameLocalized;

                case BibliographyGroupingType.SavedSearches:
                    // Matches saved searches by name, using culture-sensitive, case-sensitive
                    // comparison, and returns the first match. If the project has no such search,
                    // the result is the not-available string.
                    var savedSearch = project.ProjectSettings.SavedSearches.Where(item => item.Name.Equals(FilterValue, StringComparison.CurrentCulture)).FirstOrDefault();

                    if (savedSearch != null)
                        return savedSearch.Name;

                    return Strings.NA;

                default:
                    // Caption and any other type not listed above reach this throw. Callers must
                    // therefore only use automatic captions for the listed types.
                    throw new NotImplementedException();
            }
        }

        public CitaviEntity GetEntity(Project project)
        {
            // Every branch follows the same two-step lookup. First FilterValue is parsed as a Guid
            // and searched by id; if that fails and FilterText is non-empty, the search is
            // repeated by name. Types without a case return null.
            switch (GroupingType)
            {
                case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:

                    Guid presonId;
                    CitaviEntity person = null;

                    // A FilterValue that is null or not a Guid makes TryParse return false, so
                    // only the name lookup can succeed.
                    if (Guid.TryParse(FilterValue, out presonId))
                        person = project.Persons.FindId(presonId);

                    if (person == null && !string.IsNullOrEmpty(FilterText))
                        person = project.Persons.FindFullName(FilterText);

                    return person;

                case BibliographyGroupingType.Categories:

                    Guid categoryId;
                    CitaviEntity category = null;

                    if (Guid.TryParse(FilterValue, out categoryId))
                        category = project.AllCategories.FindId(categoryId);

                    if (category == null && !string.IsNullOrEmpty(FilterText))
                        category = project.AllCategories.FindName(FilterText, null);

                    return category;

                case BibliographyGroupingType.Groups:

                    Guid groupId;
                    CitaviEntity group = null;

                    if (Guid.TryParse(FilterValue, out groupId))
                        group = project.Groups.FindId(groupId);

                    if (group == null && !string.IsNullOrEmpty(FilterText))
                        group = project.Groups.FindFullName(FilterText);

                    return group;

                case BibliographyGroupingType.Keywords:
                    Guid keywordId;
                    CitaviEntity keyword = null;

                    if (Guid.TryParse(FilterValue, out keywordId))
                        keyword = project.Keywords.FindId(keywordId);

                    if (keyword == null && !string.IsNullOrEmpty(FilterText))
                        keyword = project.Keywords.FindFullName(FilterText);

                    return keyword;

                case BibliographyGroupingType.Periodical:

                    Guid periodicalId;
                    CitaviEntity periodical = null;

                    if (Guid.TryParse(FilterValue, out periodicalId))
                        periodical = project.Periodicals.FindId(periodicalId);

                    if (periodical == null && !string.IsNullOrEmpty(FilterText))
                        periodical = project.Periodicals.FindFullName(FilterText);

                    return periodical;

                case BibliographyGroupingType.Publishers:

                    Guid publisherId;
                    CitaviEntity publisher = null;

                    if (Guid.TryParse(FilterValue, out publisherId))
                        publisher = project.Publishers.FindId(publisherId);

                    if (publisher == null && !string.IsNullOrEmpty(FilterText))
                        publisher = project.Publishers.FindFullName(FilterText);

                    return publisher;

                case BibliographyGroupingType.SeriesTitle:

                    Guid seriesTitleId;
                    CitaviEntity seriesTitle = null;

                    if (Guid.TryParse(FilterValue, out seriesTitleId))
                        seriesTitle = project.SeriesTitles.FindId(seriesTitleId);

                    if (seriesTitle == null && !string.IsNullOrEmpty(FilterText))
                        seriesTitle = project.SeriesTitles.FindFullName(FilterText);

                    return seriesTitle;

                case BibliographyGroupingType.Tasks:

                    Guid taskItemId;
                    CitaviEntity taskItem = null;

                    if (Guid.TryParse(FilterValue, out taskItemId))
                        taskItem = project.AllTaskItems.FindId(taskItemId);

                    if (taskItem == null && !string.IsNullOrEmpty(FilterText))
                        taskItem = project.AllTaskItems.FindFullName(FilterText);

                    return taskItem;

                default:
                    return null;
            }
        }

        /// <summary>
        /// A recursive iterator. Caption children are replaced, depth-first and in collection
        /// order, by their own resolved children, and caption nodes themselves are never yielded.
        /// For example, [Caption{Keywords, Groups}, Periodical] yields Keywords, Groups,
        /// Periodical. The node the method is called on is not included.
        /// </summary>
        internal IEnumerable<BibliographyGrouping> GetGroupingsResolved()
        {
            if (!HasGroupings)
                yield break;

            foreach (var grouping in Groupings)
            {
                if (grouping.GroupingType == BibliographyGroupingType.Caption)
                {
                    foreach (var sub in grouping.GetGroupingsResolved())
                        yield return sub;
                    continue;
                }

                yield return grouping;
            }
        }

        internal void ReadXml(XmlReader r)
        {
            // Dispatches on each element name. Names with no case in the switch are not stored.
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case "Caption":
                        Caption = r.ReadElementContentAsString();
                        break;

                    case "CaptionType":
                        CaptionType = r.ReadEnum<BibliographyGroupingCaptionType>();
                        break;

                    case "FilterText":
                        FilterText = r.ReadElementContentAsString();
                        break;

                    case "FilterValue":
                        FilterValue = r.ReadElementContentAsString();
                        break;

                    case "Groupings":

                        // Replaces any children already present rather than appending to them.
                        _groupings = new BibliographyGroupingCollection();

                        // The subtree reader keeps ReadToFollowing inside the Groupings element,
                        // so sibling elements further on are not taken as children. Each child
                        // gets its own subtree reader, so the recursive ReadXml stops at the end
                        // of that child.
                        using (var reader = r.ReadSubtree())
                        {
                            while (reader.ReadToFollowing("BibliographyGrouping"))
                            {
                                using (var nodeReader = reader.ReadSubtree())
                                {
                                    var grouping = new BibliographyGrouping();
                                    grouping.ReadXml(nodeReader);
                                    _groupings.Add(grouping);
                                }
                            }
                        }
                        break;

                    case "GroupingMode":
                        GroupingMode = r.ReadEnum<BibliographyGroupingMode>();
                        break;

                    case "GroupingType":
                        GroupingType = r.ReadEnum<BibliographyGroupingType>();
                        break;

                    case "SavedSearch":
                        // The SavedSearch is built from a reader limited to this one element.
                        using (var nodeReader = r.ReadSubtree())
                            SavedSearch = new SavedSearch(nodeReader);
                        break;

                    case "Suppress":
                        // Convert.ToBoolean accepts True and False case-insensitively, which
                        // matches the bool.ToString output written by WriteXml.
                        Suppress = Convert.ToBoolean(r.ReadElementContentAsString());
                        break;
                }
            }
        }

        internal void WriteXml(XmlWriterSafe w)
        {
            // CaptionType, GroupingMode, GroupingType and Suppress are always written, while
            // Caption, FilterText and FilterValue are skipped when null or empty. FilterValue goes
            // through its getter, so for SavedSearches it is the search's name.
            w.WriteStartElement("BibliographyGrouping");

            if (!string.IsNullOrEmpty(Caption))
                w.WriteElementString("Caption", Caption);

            w.WriteElementString("CaptionType", CaptionType.ToString());

            if (!string.IsNullOrEmpty(FilterText))
                w.WriteElementString("FilterText", FilterText);

            if (!string.IsNullOrEmpty(FilterValue))
                w.WriteElementString("FilterValue", FilterValue);

            if (HasGroupings)
            {
                w.WriteStartElement("Groupings");
                // Children are written recursively, each as its own nested BibliographyGrouping
                // element, which is the shape ReadXml expects inside Groupings.
                foreach (BibliographyGrouping item in Groupings)
                    item.WriteXml(w);
                w.WriteEndElement();
            }

            w.WriteElementString("GroupingMode", GroupingMode.ToString());
            w.WriteElementString("GroupingType", GroupingType.ToString());

            if (SavedSearch != null)
                SavedSearch.SaveXml(w);

            w.WriteElementString("Suppress", Suppress.ToString());

            w.WriteEndElement();
        }

        public override string ToString()
        {
            // Builds a diagnostic string. Single mode shows the caption for caption groupings and
            // the filter text and suppress flag otherwise; any other mode shows only type and
            // mode.
            if (GroupingMode == BibliographyGroupingMode.Single)
            {
                if (GroupingType == BibliographyGroupingType.Caption)
                    return StringUtility.FormatString("Type: {0}; Caption: {1}", GroupingType, Caption);
                else
                    return StringUtility.FormatString("Type: {0}; Mode: {1}; Text: {2}; Suppress: {3}", GroupingType, GroupingMode, FilterText, Suppress);
            }
            else
                return StringUtility.FormatString("Type: {0}; Mode: {1}", GroupingType, GroupingMode);
        }

        #endregion
    }



    /// <summary>
    /// The collection type that holds child groupings. Its constructor is internal, so instances
    /// are created through BibliographyGrouping.Groupings or ReadXml.
    /// </summary>
    public class BibliographyGroupingCollection : NotificationCollection<BibliographyGrouping>
    {
        internal BibliographyGroupingCollection() : base(false, false, true, true) { }
    }
}
