/*
 * Represents one citation entry in a project: scalar values live in a ReferenceData object, while
 * related people, categories, groups, keywords, locations, quotations and tasks live in owned
 * collections, plus three embedded knowledge items that mirror the abstract, evaluation and table
 * of contents. Every constructor first creates the value data, then BeginInitialize fills in any
 * missing collections and knowledge items, and EndInitialize starts observing the linked entities;
 * the JSON constructor skips both, so its caller has to run them. Property setters clean and
 * compare the new value, store it, and route through OnPropertyChanged. That method marks the
 * cached RTF as stale, records the modification, raises the change events and, when enabled and
 * automatic, regenerates the BibTeX citation key.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [DataContract]
    public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>, ICitaviEntity<Reference>, ICitaviEntity, IComparable, IComparable<Reference>, IResortAfterItemChange<Reference>, ICategorizable, IGroupable, ITaggable, IHasPageRange, IHasLinkedResource, IDetachable, IHasLinkedResourceInternal
    {
        #region Constants
        private const double MaxCoverSize = 0.100d;
        #endregion Constants

        #region Fields
        /// <summary>
        /// Backing store for the scalar properties; getters and setters read and write it directly.
        /// Writing here bypasses change notification.
        /// </summary>
        internal ReferenceData _valueData;
        /// <summary>
        /// Created in BeginInitialize with the reference's own Id and MirrorsReferencePropertyId
        /// set to Abstract. _evaluation and _tableOfContents are built the same way.
        /// </summary>
        internal KnowledgeItem _abstract;
        internal ReferencePersonCollection _authors;
        /// <summary>
        /// Excluded from binary serialization, as is _childReferences below.
        /// </summary>
        [NonSerialized]
        internal ReferenceCategoryCollection _categories;

        [NonSerialized]
        internal ReferenceChildReferenceCollection _childReferences;
        internal ReferencePersonCollection _collaborators;
        internal LinkedResource _coverPath;

        /// <summary>
        /// Raised by OnPropertyChanged when the Categories property changes or when a reset
        /// notification arrives.
        /// </summary>
        [NonSerialized]
        private EventHandler _categoriesChanged;
        internal ReferencePersonCollection _editors;
        internal KnowledgeItem _evaluation;
        internal ReferenceGroupCollection _groups;
        internal ReferenceKeywordCollection _keywords;
        internal ReferenceLocationCollection _locations;
        internal ReferencePersonCollection _organizations;

        internal ReferencePersonCollection _othersInvolved;
        internal Reference _parentReference;
        internal Periodical _periodical;
        internal ReferencePublisherCollection _publishers;

        internal ReferenceQuotationCollection _quotations;
        internal NotificationCollection<KnowledgeItem> _quotationsFiltered;
        [NonSerialized]
        internal XmlDocument _reservedData;
        internal SeriesTitle _seriesTitle;
        internal KnowledgeItem _tableOfContents;
        internal ReferenceReferenceTaskCollection _tasks;
        internal ReferencePersonCollection _translators;
        /// <summary>
        /// Default only; each constructor that runs the main or cloning path overwrites it.
        /// </summary>
        internal ReferenceType _referenceType = ReferenceType.JournalArticle;
        [NonSerialized]
        private string _lastRtf = string.Empty;

        /// <summary>
        /// Starts true. OnPropertyChanged sets it again for every property outside its exclusion
        /// list, and the cloning constructor sets it explicitly.
        /// </summary>
        [NonSerialized]
        private bool _updateRtf = true;

        internal System.Collections.Generic.List<Guid> _dataContractAuthorsIds;
        internal System.Collections.Generic.List<Guid> _dataContractCategoriesIds;
        internal System.Collections.Generic.List<Guid> _dataContractCollaboratorsIds;
        internal System.Collections.Generic.List<Guid> _dataContractEditorsIds;

        internal System.Collections.Generic.List<Guid> _dataContractGroupsIds;
        internal Boolean? _dataContractHasLabel1;
        internal Boolean? _dataContractHasLabel2;
        internal System.Collections.Generic.List<Guid> _dataContractKeywordsIds;
        internal System.Collections.Generic.List<Guid> _dataContractOrganizationsIds;
        internal System.Collections.Generic.List<Guid> _dataContractOthersInvolvedIds;
        internal Guid? _dataContractParentReferenceId;
        internal Guid? _dataContractPeriodicalId;

        internal System.Collections.Generic.List<Guid> _dataContractPublishersIds;
        internal Guid? _dataContractSeriesTitleId;
        internal System.Collections.Generic.List<Guid> _dataContractTranslatorsIds;
        #endregion Fields

        #region Events

        [NonSerialized]
        private ZenlaNia.Collections.PropertyChangedEventHandler<Reference> _legacyPropertyChanged;
        /// <summary>
        /// Backing delegate is _legacyPropertyChanged. It is invoked from OnPropertyChanged with
        /// arguments converted by ToLegacy, after the standard PropertyChanged event has been
        /// raised.
        /// </summary>
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        public event ZenlaNia.Collections.PropertyChangedEventHandler<Reference> LegacyPropertyChanged
        {
            add => _legacyPropertyChanged += value;
            remove => _legacyPropertyChanged -= value;
        }

        /// <summary>
        /// Central notification path. Tracking runs before the suspension check, so modifications
        /// are still recorded while notifications are suspended. When updateModificationInfo is
        /// false, TrackModification still runs but UpdateModificationInfo is skipped.
        /// </summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track, bool updateModificationInfo = true)
        {
            if (track)
            {
                if (updateModificationInfo)
                {
                    UpdateModificationInfo(true);
                }

                TrackModification(e);
            }

            // While suspended, none of the three events (standard, legacy, categories) is raised.
            if (IsPropertyChangeNotificationSuspended)
            {
                return;
            }

            RaisePropertyChanged(e);

            if (_legacyPropertyChanged != null)
            {
                var legacyArgs = e.ToLegacy<Reference>();

                // Legacy and category events are dispatched through Environment.SendEvent, not
                // invoked inline.
                Environment.SendEvent((d) => _legacyPropertyChanged(this, legacyArgs));
            }

            // A reset counts as a category change because it may replace the whole entity state.
            if (_categoriesChanged != null &&
                (e.IsReset || ReferenceEquals(e.Property, ReferencePropertyDescriptor.Categories)))
            {
                Environment.SendEvent((d) => _categoriesChanged(this, EventArgs.Empty));
            }
        }

        /// <summary>
        /// Shorthand for the common setter case: no collection or property trigger, tracked, and
        /// with modification info updated.
        /// </summary>
        private void OnPropertyChanged(ReferencePropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }

        /// <summary>
        /// Builds the event arguments from a descriptor, raises them, then may regenerate the
        /// citation key. The key step is skipped for volatile projects and inside the Word add-in
        /// engine.
        /// </summary>
        private void OnPropertyChanged(ReferencePropertyDescriptor property, object oldValue,
            ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger,
            bool track, bool updateModificationInfo = true)
        {
            // The listed properties leave _updateRtf untouched. Any other property, including ones
            // added to the enum later, marks the RTF as needing regeneration.
            switch (property.PropertyId)
            {
                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.AbstractRtf:
                case ReferencePropertyId.AbstractHtml:
                case ReferencePropertyId.AbstractSourceTextFormat:
                case ReferencePropertyId.Categories:
                case ReferencePropertyId.CreatedBy:
                case ReferencePropertyId.CreatedOn:
                case ReferencePropertyId.Evaluation:
                case ReferencePropertyId.EvaluationRtf:
                case ReferencePropertyId.EvaluationHtml:
                case ReferencePropertyId.EvaluationSourceTextFormat:
                case ReferencePropertyId.HasLabel1:
                case ReferencePropertyId.HasLabel2:
                case ReferencePropertyId.Keywords:
                case ReferencePropertyId.Locations:
                case ReferencePropertyId.ModifiedBy:
                case ReferencePropertyId.ModifiedOn:
                case ReferencePropertyId.Notes:
                case ReferencePropertyId.OriginalCheckedBy:
                case ReferencePropertyId.Quotations:
                case ReferencePropertyId.TableOfContents:
                case ReferencePropertyId.TableOfContentsRtf:
                case ReferencePropertyId.TableOfContentsHtml:
                case ReferencePropertyId.TableOfContentsSourceTextFormat:

                    break;
                default:
                    _updateRtf = true;
                    break;
            }

            // The event name is the PropertyEnum's string, or an empty string when PropertyEnum is
            // null.
            var e = new CitaviPropertyChangedEventArgs((property?.PropertyEnum?.ToString() ?? string.Empty), property, oldValue, collectionChangedTrigger, propertyChangedTrigger);

            OnPropertyChanged(e, track, updateModificationInfo);

            // Events have already fired at this point. Only citation key maintenance is skipped
            // below.
            if (Project.ProjectType == ProjectType.Volatile)
            {
                return;
            }

            if (Project.Engine.EngineType == CitaviEngineType.WordAddIn)
            {
                return;
            }

            // Both the project-wide setting and this reference's own update type must allow
            // automatic key updates.
            if (Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled &&
                (CitationKeyUpdateType == UpdateType.Automatic))
            {
                // These properties can feed child keys too. Changing the Year of a book with two
                // contributions regenerates three keys: the book's and one for each reference
                // whose _parentReference is this book. The loop scans every reference in the
                // project.
                switch (property.PropertyId)
                {
                    case ReferencePropertyId.Date:
                    case ReferencePropertyId.Date2:
                    case ReferencePropertyId.OriginalPublication:
                    case ReferencePropertyId.ReferenceType:
                    case ReferencePropertyId.Year:
                        GenerateCitationKey(false);

                        foreach (var reference in Project.References.Where(reference => ReferenceEquals(reference._parentReference, this)))
                        {
                            reference.GenerateCitationKey(false);
                        }
                        break;
                    default:
                        // Any other property regenerates only this reference's key, and only when
                        // its descriptor is marked as part of the key definition.
                        if (property.IsKeyDefinition)
                        {
                            GenerateCitationKey(false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Raises a tracked reset notification with modification info updated. When automatic keys
        /// are on, it then regenerates this reference's key, but not the keys of its children.
        /// </summary>
        private void OnReset()
        {
            OnPropertyChanged(new CitaviPropertyChangedEventArgs(true), true, true);

            if (Project.ProjectType == ProjectType.Volatile)
            {
                return;
            }

            if (Project.Engine.EngineType == CitaviEngineType.WordAddIn)
            {
                return;
            }

            if (Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled &&
                (CitationKeyUpdateType == UpdateType.Automatic))
            {
                GenerateCitationKey(false);
            }
        }

        #endregion Events

        #region Constructors

        /// <summary>
        /// Convenience constructors chain to the four-argument one with no parent and an empty
        /// title, defaulting to JournalArticle.
        /// </summary>
        public Reference(Project project) : this(project, ReferenceType.JournalArticle, null, string.Empty)
        {
        }

        public Reference(Project project, ReferenceType referenceType) : this(project, referenceType, null, string.Empty)
        {
        }

        public Reference(Project project, ReferenceType referenceType, String title) : this(project, referenceType, null, title)
        {

        }

        /// <summary>
        /// Main public constructor. Title and ShortTitle are written straight into _valueData, so
        /// no change events or citation key generation happen here.
        /// </summary>
        public Reference(Project project, ReferenceType referenceType, Reference parentReference, string title) : base(project)
        {
            _valueData = new ReferenceData(this);

            // A null reference type falls back to JournalArticle.
            _referenceType = (referenceType == null) ? ReferenceType.JournalArticle : referenceType;

            if (parentReference != null)
            {
                // A parent from another project, or one not yet bound, is added to this project's
                // References, and the returned instance becomes the parent.
                if (!ReferenceEquals(parentReference.Project, project) || !parentReference.IsBound)
                {
                    parentReference = project.References.Add(parentReference);
                }
            }

            _parentReference = parentReference;

            // Title is cleaned through its descriptor, but ShortTitle is derived from the raw
            // title argument, limited by Shorten with 5.
            _valueData.Title = ReferencePropertyDescriptor.Title.Clean(title);
            _valueData.ShortTitle = ShortTitleHelper.Shorten(title, 5);

            // BeginInitialize must come first, because EndInitialize observes the knowledge items
            // it creates.
            BeginInitialize();
            EndInitialize();
        }

        /// <summary>
        /// Runs only BeginInitialize. The caller must call EndInitialize once links such as
        /// periodical, parent or series title are assigned, otherwise they are never observed.
        /// </summary>
        internal Reference(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
        {
            _valueData = new ReferenceData(this);

            BeginInitialize();
        }

        /// <summary>
        /// Creates only the value data; collections and knowledge items stay null until
        /// BeginInitialize is called.
        /// </summary>
        [JsonConstructor]
        internal Reference(Project project, Guid id) : base(project, id, false)
        {
            _valueData = new ReferenceData(this);
        }

        /// <summary>
        /// Cloning constructor that copies a template into the given project. It reuses template.Id
        /// unless options.CreateNewId requests a new one. The value data is cloned first, then
        /// optional fields are cleared, collections are filled, and linked entities are cloned.
        /// </summary>
        internal Reference(Project project, Reference template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
        {
            _valueData = template._valueData.Clone(this);

            // Each custom field, and the notes, is cleared on its own flag. If only
            // CloneReferenceCustomField3 is false, only CustomField3 becomes null.
            if (!options.CloneReferenceCustomField1)
            {
                _valueData.CustomField1 = null;
            }

            if (!options.CloneReferenceCustomField2)
            {
                _valueData.CustomField2 = null;
            }

            if (!options.CloneReferenceCustomField3)
            {
                _valueData.CustomField3 = null;
            }

            if (!options.CloneReferenceCustomField4)
            {
                _valueData.CustomField4 = null;
            }

            if (!options.CloneReferenceCustomField5)
            {
                _valueData.CustomField5 = null;
            }

            if (!options.CloneReferenceCustomField6)
            {
                _valueData.CustomField6 = null;
            }

            if (!options.CloneReferenceCustomField7)
            {
                _valueData.CustomField7 = null;
            }

            if (!options.CloneReferenceCustomField8)
            {
                _valueData.CustomField8 = null;
            }

            if (!options.CloneReferenceCustomField9)
            {
                _valueData.CustomField9 = null;
            }

            if (!options.CloneReferenceNotes)
            {
                _valueData.Notes = null;
            }

            // Creates fresh, empty collections and knowledge items for this instance. The
            // abstract, evaluation and table of contents copies below need those knowledge items
            // to exist.
            BeginInitialize();

            // The template's knowledge item value data is cloned with the new knowledge item
            // passed as its owner. When the option is off, the new item keeps its empty data.
            if (options.CloneReferenceAbstract)
            {
                _abstract._valueData = template._abstract._valueData.Clone(_abstract);
            }

            if (options.CloneReferenceEvaluation)
            {
                _evaluation._valueData = template._evaluation._valueData.Clone(_evaluation);
            }

            if (options.CloneReferenceTableOfContents)
            {
                _tableOfContents._valueData = template._tableOfContents._valueData.Clone(_tableOfContents);
            }

            _updateRtf = true;

            // The type is looked up by id rather than reusing the template's ReferenceType
            // instance.
            _referenceType = ReferenceType.GetReferenceType(template.ReferenceType.ReferenceTypeId);

            // A null or empty cover path is not cloned, leaving _coverPath null.
            if (!LinkedResource.IsNullOrEmpty(template._coverPath))
            {
                _coverPath = template._coverPath.Clone(this, options.LinkedResourceCloneOption, false);
            }

            // People collections (authors, collaborators, editors, organizations, others involved,
            // translators) are always cloned when non-empty. Categories, groups and keywords are
            // gated by options.
            if (template._authors != null && template._authors.Any())
            {
                _authors.AddItemRange(template._authors.CloneCollection(project, options));
            }

            if (options.CloneReferenceCategories && (template._categories != null) && template._categories.Any())
            {
                // Categories are cloned through the shared ClonePool together with their parent
                // path, then cast back to Category.
                _categories.AddItemRange(ClonePool.Instance.CloneCategoriesWithParentPath(template._categories, project, options).Cast<Category>());
            }

            if (template._collaborators != null && template._collaborators.Any())
            {
                _collaborators.AddItemRange(template._collaborators.CloneCollection(project, options));
            }

            if (template._editors != null && template._editors.Any())
            {
                _editors.AddItemRange(template._editors.CloneCollection(project, options));
            }

            if (template._organizations != null && template._organizations.Any())
            {
                _organizations.AddItemRange(template._organizations.CloneCollection(project, options));
            }

            if (options.CloneReferenceGroups && (template._groups != null) && template._groups.Any())
            {
                // Groups use InitializeBulk instead of AddItemRange.
                _groups.InitializeBulk(template._groups.CloneCollection(project, options));
            }

            if (options.CloneReferenceKeywords && (template._keywords != null) && template._keywords.Any())
            {
                _keywords.AddItemRange(template._keywords.CloneCollection(project, options));
            }

            if (template._othersInvolved != null && template._othersInvolved.Any())
            {
                _othersInvolved.AddItemRange(template._othersInvolved.CloneCollection(project, options));
            }

            if (template._translators != null && template._translators.Any())
            {
                _translators.AddItemRange(template._translators.CloneCollection(project, options));
            }

            // The parent is cloned into the target project in every case. It becomes this
            // reference's parent only if its type lists this type among its allowed children;
            // otherwise _parentReference stays null.
            if (template._parentReference != null)
            {
                var cloneAsParentReference = template._parentReference.Clone(project, options);

                if (cloneAsParentReference.ReferenceType.AllowedChildren.Contains(this.ReferenceType))
                {
                    _parentReference = cloneAsParentReference;
                }
            }

            if (template._periodical != null)
            {
                _periodical = template._periodical.Clone(project, options);
            }

            if (template._publishers != null && template._publishers.Any())
            {
                _publishers.AddItemRange(template._publishers.CloneCollection(project, options));
            }

            if (template._seriesTitle != null)
            {
                _seriesTitle = template._seriesTitle.Clone(project, options);
            }

            // Decides which locations to copy. Take a template with a location of type A, one of
            // type B, one with no address, and one mirroring a reference property, with
            // CloneLinkedResourceTypes = [A]: the A location, the address-less one and the
            // mirroring one are copied, and B is dropped. Distinct keeps a mirroring location that
            // also matches A from being added twice. With the types list null, all locations are
            // copied. With CloneLocations false, only mirroring locations are copied.
            if (template._locations != null)
            {
                var sourceLocations = (options.CloneLocations)
                       ? ((options.CloneLinkedResourceTypes == null)
                           ? template._locations
                           : (from item in template._locations
                              where ((item._address != null) && (item._address.LinkedResourceType != LinkedResourceType.Empty))
                              join linkedResourceType in options.CloneLinkedResourceTypes on item.Address.LinkedResourceType equals linkedResourceType
                              select item)
                              .Concat(template._locations.Where(item => item._address == null))
                              .Concat(template._locations.Where(item => !(item._valueData.MirrorsReferencePropertyId == ReferencePropertyId.None))).Distinct())
                       : (from item in template._locations
                          where !(item._valueData.MirrorsReferencePropertyId == ReferencePropertyId.None)
                          select item);

                if (sourceLocations.Any())
                {
                    // Locations, quotations and tasks are cloned with this reference as owner,
                    // whereas the people collections receive the project.
                    _locations.AddItemRange(sourceLocations.CloneCollection(this, options));
                }
            }

            if (options.CloneQuotations && (template._quotations != null) && template._quotations.Any())
            {
                _quotations.AddItemRange(template._quotations.CloneCollection(this, options));
            }

            if (options.CloneReferenceTasks && (template._tasks != null) && template._tasks.Any())
            {
                _tasks.AddItemRange(template._tasks.CloneCollection(this, options));
            }

            // Creation and modification info is copied from the template unless a new id is
            // created and updated info is requested. For example, CreateNewId true with
            // UpdateCreationAndModificationInfo false still copies it.
            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
            {
                CloneCreationAndModificationInfo(template);
            }

            // Runs last so the cloned parent, periodical and series title are already assigned and
            // get observed.
            EndInitialize();
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Creates each collection or knowledge item only when it is still null. Calling it again
        /// leaves existing instances, and their contents, in place.
        /// </summary>
        internal void BeginInitialize()
        {
            var projectType = Project.ProjectType;

            if (_authors == null)
            {
                _authors = new ReferencePersonCollection(this, ReferencePropertyDescriptor.Authors);
            }

            if (_abstract == null)
            {
                // The knowledge item gets the reference's own Id with createNewId false, and is
                // tagged as a ReferenceProperty item without a quotation type.
                _abstract = new KnowledgeItem(Project, Id, false);
                _abstract._reference = this;
                _abstract._valueData.KnowledgeItemType = KnowledgeItemType.ReferenceProperty;
                _abstract._valueData.QuotationType = QuotationType.None;
                _abstract._valueData.MirrorsReferencePropertyId = ReferencePropertyId.Abstract;
            }

            if (_categories == null)
            {
                _categories = new ReferenceCategoryCollection(this);
            }

            if (_collaborators == null)
            {
                _collaborators = new ReferencePersonCollection(this, ReferencePropertyDescriptor.Collaborators);
            }

            if (_editors == null)
            {
                _editors = new ReferencePersonCollection(this, ReferencePropertyDescriptor.Editors);
            }

            if (_evaluation == null)
            {
                _evaluation = new KnowledgeItem(Project, Id, false);
                _evaluation._reference = this;
                _evaluation._valueData.KnowledgeItemType = KnowledgeItemType.ReferenceProperty;
                _evaluation._valueData.QuotationType = QuotationType.None;
                _evaluation._valueData.MirrorsReferencePropertyId = ReferencePropertyId.Evaluation;
            }

            if (_groups == null)
            {
                _groups = new ReferenceGroupCollection(this);
            }

            if (_keywords == null)
            {
                _keywords = new ReferenceKeywordCollection(this);
            }

            if (_organizations == null)
            {
                _organizations = new ReferencePersonCollection(this, ReferencePropertyDescriptor.Organizations);
            }

            if (_locations == null)
            {
                _locations = new ReferenceLocationCollection(this);
            }

            if (_othersInvolved == null)
            {
                _othersInvolved = new ReferencePersonCollection(this, ReferencePropertyDescriptor.OthersInvolved);
            }

            if (_translators == null)
            {
                _translators = new ReferencePersonCollection(this, ReferencePropertyDescriptor.Translators);
            }

            if (_publishers == null)
            {
                _publishers = new ReferencePublisherCollection(this);
            }

            if (_quotations == null)
            {
                _quotations = new ReferenceQuotationCollection(this);
            }

            if (_tableOfContents == null)
            {
                _tableOfContents = new KnowledgeItem(Project, Id, false);
                _tableOfContents._reference = this;
                _tableOfContents._valueData.KnowledgeItemType = KnowledgeItemType.ReferenceProperty;
                _tableOfContents._valueData.QuotationType = QuotationType.None;
                _tableOfContents._valueData.MirrorsReferencePropertyId = ReferencePropertyId.TableOfContents;
            }

            if (_tasks == null)
            {
                _tasks = new ReferenceReferenceTaskCollection(this);
            }
        }

        /// <summary>
        /// Knowledge items and project libraries are always observed. Periodical, parent reference
        /// and series title are observed only if already set, so this must run after those links
        /// are assigned.
        /// </summary>
        internal void EndInitialize()
        {
            ObserveKnowledgeItems(true);

            if (_periodical != null)
            {
                ObservePeriodical(true);
            }

            if (_parentReference != null)
            {
                ObserveParentReference(true);
            }

            if (_seriesTitle != null)
            {
                ObserveSeriesTitle(true);
            }

            ObserveProjectLibraries(true);
        }

        public KnowledgeItem Abstract => _abstract;

        /// <summary>
        /// Common setter pattern: clean through the descriptor, return on an ordinal match so no
        /// event fires, store, then notify with the old value.
        /// </summary>
        public string AccessDate
        {
            get => _valueData.AccessDate;
            set
            {
                value = ReferencePropertyDescriptor.AccessDate.Clean(value);
                if (string.CompareOrdinal(value, _valueData.AccessDate) == 0)
                {
                    return;
                }
                var oldValue = _valueData.AccessDate;

                _valueData.AccessDate = value;

                OnPropertyChanged(ReferencePropertyDescriptor.AccessDate, oldValue);
            }
        }

        public string Additions
        {
            get => _valueData.Additions;
            set
            {
                value = ReferencePropertyDescriptor.Additions.Clean(value);
                if (string.CompareOrdinal(value, _valueData.Additions) == 0)
                {
                    return;
                }
                var oldValue = _valueData.Additions;

                _valueData.Additions = value;

                OnPropertyChanged(ReferencePropertyDescriptor.Additions, oldValue);
            }
        }

        /// <summary>
        /// Unlike most setters, the value is not cleaned. The != operator on strings still compares
        /// ordinally.
        /// </summary>
        public string Affiliation
        {
            get => _valueData.Affiliation;
            set
            {
                if (_valueData.Affiliation != value)
                {
                    var oldValue = _valueData.Affiliation;

                    _valueData.Affiliation = value;

                    OnPropertyChanged(ReferencePropertyDescriptor.Affiliation, oldValue);
                }
            }
        }

        /// <summary>
        /// The value is cleaned and compared like other setters, but storing and notifying are
        /// delegated to SetOnlineAddress with this descriptor.
        /// </summary>
        public string ArxivId
        {
            get => _valueData.ArxivId;
            set
            {
                value = ReferencePropertyDescriptor.ArxivId.Clean(value);
                if (value.Equals(_valueData.ArxivId, StringComparison.Ordinal))
                {
                    return;
                }
                SetOnlineAddress(value, ReferencePropertyDescriptor.ArxivId, true);
            }
        }

        public ReferencePersonCollection Authors => _authors;

        /// <summary>
        /// Citavi collects authors, organizations and editors
        /// in one list. If the ReferenceType does not support
        /// authors this collection will return the organizations or editors.
        /// </summary>
        public NotificationCollection<Person> AuthorsOrEditorsOrOrganizations
        {
            // Returns the first non-empty candidate in priority order. InterviewMaterial prefers
            // collaborators. Types with an Authors core field try authors, then collaborators for
            // music albums and tracks, then editors and organizations when those core fields
            // exist. For example, a type with authors and editors fields, no authors and two
            // editors returns Editors. If everything is empty, the result is Authors, Editors or
            // Organizations, according to the first core field present, and that collection may be
            // empty.
            get
            {
                if (ReferenceType == ReferenceType.InterviewMaterial)
                {
                    if (Collaborators is not null && Collaborators.Any())
                    {
                        return Collaborators;
                    }
                }

                if (HasCoreField(ReferenceTypeCoreFieldId.Authors))
                {
                    if (Authors is not null && Authors.Any())
                    {
                        return Authors;
                    }

                    if (ReferenceType == ReferenceType.MusicAlbum || ReferenceType == ReferenceType.MusicTrack)
                    {
                        if (Collaborators is not null && Collaborators.Any())
                        {
                            return Collaborators;
                        }
                    }

                    if (HasCoreField(ReferenceTypeCoreFieldId.Editors))
                    {
                        if (Editors is not null && Editors.Any())
                        {
                            return Editors;
                        }
                    }

                    if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                    {
                        if (Organizations is not null && Organizations.Any())
                        {
                            return Organizations;
                        }
                    }

                    return Authors;
                }

                if (HasCoreField(ReferenceTypeCoreFieldId.Editors))
                {
                    if (Editors is not null && Editors.Any())
                    {
                        return Editors;
                    }

                    if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                    {
                        if (Organizations is not null && Organizations.Any())
                        {
                            return Organizations;
                        }
                    }

                    return Editors;
                }

                // Organizations is returned even when empty, because no other field remains to try
                // for this type.
                if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                {
                    return Organizations;
                }

                // Types with none of the three core fields fall back to Authors.
                return Authors;
            }
        }

        #endregion Methods
    }
}
