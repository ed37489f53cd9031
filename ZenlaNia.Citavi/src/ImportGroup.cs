/*
 * Represents a group of imported references in a project. Its scalar values (type, source, notes,
 * reserved XML) live in one ImportGroupData object, and its members sit in a lazily created
 * reference collection. Property setters clean the value, skip it if it is ordinally unchanged,
 * store it, and then go through the OnPropertyChanged chain. That chain records the modification
 * before it raises events. Constructors and OnDeserializing call BeginInitialize so the reference
 * collection exists before anything fills it. Groups sort newest CreatedOn first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using System.Runtime.Serialization;
using System.Xml;

#endregion

namespace ZenlaNia.Citavi
{
    [DataContract]
    public sealed class ImportGroup : CitaviEntity, IProjectEntity<ImportGroup>, ICitaviEntity<ImportGroup>, ICitaviEntity, IComparable, IComparable<ImportGroup>, IResortAfterItemChange<ImportGroup>, IDetachable
    {
        #region Fields

        /// <summary>
        /// Holds every scalar value of the group; ReplaceContentByEditItem swaps in a whole new
        /// instance, so code should not keep its own reference to it.
        /// </summary>
        internal ImportGroupData _valueData;
        internal ImportGroupReferenceCollection _references;
        /// <summary>
        /// Parsed form of _valueData.ReservedData, filled on first read of ReservedData; it is
        /// excluded from serialization and rebuilt from the string when needed.
        /// </summary>
        [NonSerialized] internal XmlDocument _reservedData;
        internal List<Guid> _dataContractReferencesIds;

        #endregion

        #region Constructor

        /// <summary>
        /// The group type is fixed here, because ImportGroupType has no public setter; afterwards
        /// only the data contract members assign it.
        /// </summary>
        public ImportGroup(Project project, ImportGroupType importGroupType) : base(project)
        {
            _valueData = new ImportGroupData(this);
            _valueData.ImportGroupType = importGroupType;
            this.BeginInitialize();
        }

        /// <summary>
        /// The type stays at whatever default ImportGroupData gives it.
        /// </summary>
        internal ImportGroup(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
        {
            _valueData = new ImportGroupData(this);
            this.BeginInitialize();
        }

        /// <summary>
        /// BeginInitialize is not called here, so _references stays null until OnDeserializing
        /// creates it before the members are assigned.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        internal ImportGroup(Project project, Guid id) : base(project, id, false)
        {
            _valueData = new ImportGroupData(this);
        }

        /// <summary>
        /// Copies the template's values into data owned by the new instance and clones its
        /// references into the target project. Creation and modification info is copied unless both
        /// CreateNewId and UpdateCreationAndModificationInfo are set. For example, a new id with
        /// update off still keeps the template's dates.
        /// </summary>
        internal ImportGroup(Project project, ImportGroup template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
        {
            _valueData = template._valueData.Clone(this);
            this.BeginInitialize();

            if (template._references.Any() && template._references != null && template._references.Any())
            {
                _references.AddItemRange(template._references.CloneCollection(project, options));
            }

            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
            {
                this.CloneCreationAndModificationInfo(template);
            }
        }
        #endregion

        #region BeginInitialize

        internal void BeginInitialize()
        {
            // Creates the collection only while the field is null, so calling this again
            // (constructor, then OnDeserializing) keeps the existing collection.
            LazyInitializer.EnsureInitialized(ref _references, () => { return new ImportGroupReferenceCollection(this); });
        }
        #endregion

        #region Properties

        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<ImportGroup> LegacyPropertyChanged;


        /// <summary>
        /// Four shapes: Custom with no source gives "Custom " plus the date, Custom with source "X"
        /// gives "X " plus the date, other types give "Name date", or "Name (X) date" when a source
        /// is set; dates use the general short "g" format.
        /// </summary>
        public override string FullName
        {
            get
            {
                if (ImportGroupType == ImportGroupType.Custom)
                {
                    if (string.IsNullOrEmpty(_valueData.Source))
                    {
                       return string.Format("Custom " + CreatedOn.ToString("g"));
                    }                    
                    return Source + " " + CreatedOn.ToString("g");
                }
                if (string.IsNullOrEmpty(_valueData.Source))
                {
                    return string.Format("{0} {1}", ImportGroupType.GetEnumName(), CreatedOn.ToString("g"));
                }
                return string.Format("{0} ({1}) {2}", ImportGroupType.GetEnumName(), Source, CreatedOn.ToString("g"));
            }
        }

        #region ImportGroupType

        public ImportGroupType ImportGroupType => _valueData.ImportGroupType;

        #endregion

        #region IsBound

        /// <summary>
        /// Counts as bound only while the project's ImportGroups collection contains this instance.
        /// </summary>
        public override bool IsBound => Project.ImportGroups.Contains(this);
        #endregion

        #region Notes

        public string Notes
        {
            get => _valueData.Notes;
            set
            {
                // A value that is ordinally equal after cleaning returns early, so it neither
                // raises events nor updates modification info.
                value = ImportGroupPropertyDescriptor.Notes.Clean(value);
                if (String.CompareOrdinal(value, _valueData.Notes) == 0)
                    return;
                var oldValue = _valueData.Notes;
                _valueData.Notes = value;
                this.OnPropertyChanged(ImportGroupPropertyDescriptor.Notes, oldValue);
            }
        }
        #endregion

        #region References

        public ImportGroupReferenceCollection References => _references;

        #endregion

        #region ReservedData

        /// <summary>
        /// Parses the stored XML on first access and caches it; an empty string yields null, and a
        /// parse failure is reported through TrackException and also yields null.
        /// </summary>
        internal XmlDocument ReservedData
        {
            get
            {
                if (_reservedData != null)
                    return _reservedData;

                string xml = _valueData.ReservedData;
                if (string.IsNullOrEmpty(xml))
                    return null;
                try
                {
                    _reservedData = new XmlDocument();
                    _reservedData.LoadFromString(xml);
                    return _reservedData;
                }
                catch (Exception exception)
                {
                    exception.TrackException(ExceptionFlow.Resume);
                    return null;
                }
            }
        }
        #endregion

        #region Source

        public string Source
        {
            get => _valueData.Source;
            set
            {
                // Same clean, compare, store and notify sequence as Notes.
                value = ImportGroupPropertyDescriptor.Source.Clean(value);
                if (String.CompareOrdinal(value, _valueData.Source) == 0)
                    return;
                var oldValue = _valueData.Source;
                _valueData.Source = value;
                this.OnPropertyChanged(ImportGroupPropertyDescriptor.Source, oldValue);
            }
        }
        #endregion

        #endregion

        #region Methods

        #region =Public

        #region CompareTo

        /// <summary>
        /// The CreatedOn comparison is negated, so if A was created after B the descriptor returns
        /// a positive value, this returns a negative one, and A sorts first.
        /// </summary>
        public int CompareTo(ImportGroup other)
        {
            return ImportGroupPropertyDescriptor.CreatedOn.Compare(this, other) * -1;
        }

        #endregion

        #region GetEntityLinksDeep

        public override IEnumerable<EntityLink> GetEntityLinksDeep()
        {
            // Joins the group's own links with the deep links of each reference, then removes
            // duplicates with Distinct.
            return EntityLinks.Concat(References.SelectMany(reference => reference.GetEntityLinksDeep(), (reference, entityLink) => entityLink)).Distinct();
        }

        #endregion

        #region GetValue

        /// <summary>
        /// Looks up the descriptor for the id and reads through it, so any conversion is the
        /// descriptor's.
        /// </summary>
        public object GetValue(ImportGroupPropertyId propertyId)
        {
            return ImportGroupPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
        }

        #endregion

        /// <summary>
        /// Legacy handlers are cleared after the base events are released.
        /// </summary>
        internal override void ReleaseEvents()
        {
            this.ReleaseBaseEvents();
            LegacyPropertyChanged = null;
        }

        #region ReplaceContentByEditItem

        /// <summary>
        /// Lists the properties that differ from the edit item. If any differ, it replaces the
        /// whole data object with a clone and raises one tracked change per property. The old value
        /// is passed as null because the previous data is gone, and values bypass the setters'
        /// Clean step.
        /// </summary>
        public void ReplaceContentByEditItem(ImportGroup editItem, out bool change)
        {
            change = false;
            var changes = _valueData.GetChanges(editItem._valueData).ToList();
            change = changes.Any();

            if (change)
            {
                _valueData = editItem._valueData.Clone(this);
                foreach (var property in changes)
                {
                    this.OnPropertyChanged(property, null);
                }
            }
        }

        #endregion



        #region SetValue

        /// <summary>
        /// Writes through the descriptor for the id rather than through the typed setters.
        /// </summary>
        public void SetValue(ImportGroupPropertyId propertyId, object value)
        {
            ImportGroupPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
        }
        #endregion

        #region OnPropertyChanged dispatchers

        /// <summary>
        /// Tracking runs before the suspension check, so edits made while notifications are
        /// suspended still update modification info; only the events are skipped. Legacy handlers
        /// get converted arguments through Environment.SendEvent.
        /// </summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
        {
            if (track)
            {
                this.UpdateModificationInfo(track: true);
                this.TrackModification(e);
            }

            if (this.IsPropertyChangeNotificationSuspended)
            {
                return;
            }

            this.RaisePropertyChanged(e);

            if (LegacyPropertyChanged != null)
            {
                var legacyArgs = e.ToLegacy<ImportGroup>();
                Environment.SendEvent(_ => LegacyPropertyChanged(this, legacyArgs));
            }
        }

        /// <summary>
        /// Ordinary property edits always take the tracked path.
        /// </summary>
        private void OnPropertyChanged(ImportGroupPropertyDescriptor property, object oldValue)
        {
            this.OnPropertyChanged(property, oldValue, null, null, true);
        }

        private void OnPropertyChanged(
            ImportGroupPropertyDescriptor property,
            object oldValue,
            ICollectionChangedEventArgs collectionChangedTrigger,
            IPropertyChangedEventArgs propertyChangedTrigger,
            bool track)
        {
            // The event name comes from the descriptor's PropertyEnum and falls back to an empty
            // string when the descriptor or the enum is null.
            var e = new CitaviPropertyChangedEventArgs(
                property?.PropertyEnum?.ToString() ?? string.Empty,
                property,
                oldValue,
                collectionChangedTrigger,
                propertyChangedTrigger);

            this.OnPropertyChanged(e, track);
        }

        #endregion

        #endregion

        #region ==ICitaviEntity
        /// <summary>
        /// Routes the interface event to the base-class handler field.
        /// </summary>
        event EventHandler ICitaviEntity.PropertyChanged
        {
            add => _entityPropertyChanged += value;
            remove => _entityPropertyChanged -= value;
        }

        /// <summary>
        /// Link changes raise an EntityLinks change with track false, so they do not update
        /// modification info.
        /// </summary>
        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            this.OnPropertyChanged(ImportGroupPropertyDescriptor.EntityLinks, null, trigger, null, track: false);
        }
        #endregion

        #region ==IComparable
        /// <summary>
        /// Another ImportGroup uses the CreatedOn order; any other object falls back to comparing
        /// GetEntityCompareValue results, with obj cast to ICitaviEntity (null when it is not one).
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is ImportGroup castObj)
                return this.CompareTo(castObj);

            return GetEntityCompareValue(this).CompareTo(GetEntityCompareValue(obj as ICitaviEntity));
        }

        #endregion

        #region ==IDetachable

        bool IDetachable.IsDetached()
        {
            // True if at least one reference reports itself detached; a group without references
            // is not detached.
            return References.Cast<IDetachable>().Any(i => i.IsDetached());
        }
        #endregion

        #region ==IProjectEntity
        CitaviEntityCollection<ImportGroup> IProjectEntity<ImportGroup>.ProjectCollection
        {
            get
            {
                return this.Project.ImportGroups;
            }
        }
        #endregion

        #region ==IResortAfterItemChange<ImportGroup>
        /// <summary>
        /// Changes to EntityLinks do not trigger a resort of the containing collection; every other
        /// property change does.
        /// </summary>
        bool IResortAfterItemChange<ImportGroup>.SuppressResort(PropertyChangedEventArgs<ImportGroup> e)
        {
            if (e.Property is ImportGroupPropertyDescriptor descriptor)
            {
                if (descriptor.PropertyId == ImportGroupPropertyId.EntityLinks)
                    return true;
            }

            return false;
        }
        #endregion


        #region Data contract members

        /// <summary>
        /// Enum form of the type, used by members marked CitaviDataMember.
        /// </summary>
        [CitaviDataMember]
        private ImportGroupType DataContractImportGroupType
        {
            get => _valueData.ImportGroupType;
            set => _valueData.ImportGroupType = value;
        }

        /// <summary>
        /// String form of the type: NotSet is written as null, and a null or empty input leaves the
        /// type unchanged. Any other input must parse with Enum.TryParse, otherwise an
        /// ArgumentException is thrown; for example "Custom" sets ImportGroupType.Custom.
        /// </summary>
        [BreezeDataMember(Name = "ImportGroupType")]
        private string DataContractImportGroupType2
        {
            get
            {
                if (_valueData.ImportGroupType == ImportGroupType.NotSet)
                    return null;

                return _valueData.ImportGroupType.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                
                if (!Enum.TryParse(value, out ImportGroupType parsedValue))
                    throw new ArgumentException($"Illegal value for ImportGroup.ImportGroupType: {value}");

                _valueData.ImportGroupType = parsedValue;
            }
        }

        /// <summary>
        /// Deserialization path: the value is cleaned like the public setter's, but there is no
        /// equality check and no change event.
        /// </summary>
        [CitaviDataMember]
        private string DataContractNotes
        {
            get => _valueData.Notes;
            set
            {
                value = ImportGroupPropertyDescriptor.Notes.Clean(value);
                _valueData.Notes = value;
            }
        }

        /// <summary>
        /// References travel as one joined id string. The getter returns null while the collection
        /// is missing. The setter resolves each id through Project.References.FindId, so Project
        /// and _references must already exist.
        /// </summary>
        [DesktopCloudDataMember]
        [BreezeDataMember(Name = "ReferenceIds")]
        private string DataContractReferences
        {
            get
            {
                var projectType = this.Project.ProjectType;

                return _references?.GetJoinedIds();
            }
            set
            {
                var projectType = this.Project.ProjectType;
                _references.InitializeBulkFromJoinedIds(value, this.Project.References.FindId);
            }
        }

        /// <summary>
        /// Runs before members are assigned, so that DataContractReferences finds an initialized
        /// collection.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.BeginInitialize();
        }


        #endregion

        #endregion
    }
}
