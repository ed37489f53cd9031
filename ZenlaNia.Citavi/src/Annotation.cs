/*
 * Represents an annotation on a location as an entity whose color, visibility and raw reserved
 * data live in an AnnotationData holder, while its quads live in a separate list. Public setters
 * skip equal values, store the new value and go through OnPropertyChanged, which records
 * modification info and then raises the standard and legacy change events unless notifications are
 * suspended. ReplaceContentByEditItem and UpdateMultiUserChanges bring in values from an edited
 * copy or from other users, and WillUpdateMultiUserChanges previews the latter without writing.
 * The DataContract properties read and write the fields directly for serialization, so loading
 * raises no change events, and resolving a location id needs the project's locations to be present
 * already.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Pdf.Analysis;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi
{
    [DataContract]
    public class Annotation : CitaviEntity, ICitaviEntity<Annotation>, ICitaviEntity, IComparable, IComparable<Annotation>, IResortAfterItemChange<Annotation>, IDetachable
    {
        #region Field

        /// <summary>
        /// Holds color, visibility and the raw reserved-data string; it is replaced as a whole by
        /// ReplaceContentByEditItem and copied by the clone constructor.
        /// </summary>
        internal AnnotationData _valueData;
        /// <summary>
        /// Owning location; set by the constructors that take a location, or during deserialization
        /// through DataContractLocation or DataContractLocationId.
        /// </summary>
        internal Location _location;

        /// <summary>
        /// Parsed cache of the reserved-data string, filled on the first successful read of
        /// ReservedData; once it is set, AnnotationData.ReservedData serializes this document
        /// instead of returning its stored string.
        /// </summary>
        [NonSerialized]
        internal XmlDocument _reservedData;

        /// <summary>
        /// Location id recorded during deserialization; DataContractLocationId returns it only
        /// while no location object is attached.
        /// </summary>
        private Guid? _dataContractLocationId;
        internal string _dataContractQuads;

        #endregion

        #region Legacy events

        [field: NonSerialized]
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        public event PropertyChangedEventHandler<Annotation> LegacyPropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Central change path. With track true it updates modification info and records the change
        /// before the suspension check, so edits are tracked even while notifications are suspended
        /// and only the events are skipped. The legacy event gets converted args and is dispatched
        /// through Environment.SendEvent after the standard event.
        /// </summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
        {
            if (track == true)
            {
                UpdateModificationInfo(true);
                TrackModification(e);
            }

            if (IsPropertyChangeNotificationSuspended == true)
                return;

            RaisePropertyChanged(e);

            if (LegacyPropertyChanged != null)
            {
                var legacyArgs = e.ToLegacy<Annotation>();

                Environment.SendEvent((d) => LegacyPropertyChanged(this, legacyArgs));
            }
        }

        /// <summary>
        /// Tracked change with no collection or property trigger; used by the public setters and by
        /// the bulk update methods.
        /// </summary>
        private void OnPropertyChanged(AnnotationPropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }

        private void OnPropertyChanged(AnnotationPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
        {
            // The property name comes from the descriptor's enum value, or is an empty string when
            // the descriptor or its enum is null.
            var eventArgs = new CitaviPropertyChangedEventArgs(property?.PropertyEnum?.ToString() ?? string.Empty, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
            OnPropertyChanged(eventArgs, track);
        }
        #endregion

        #region IGarvetroEntity Members

        event EventHandler ICitaviEntity.PropertyChanged
        {
            add
            {
                this._entityPropertyChanged += value;
            }
            remove
            {
                this._entityPropertyChanged -= value;
            }
        }

        /// <summary>
        /// Entity link changes raise an EntityLinks notification with track false, so they do not
        /// update modification info.
        /// </summary>
        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            OnPropertyChanged(AnnotationPropertyDescriptor.EntityLinks, null, trigger, null, false);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Another annotation is ordered by its quads; any other object falls back to comparing the
        /// generic entity compare values.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is Annotation annotation)
                return CompareTo(annotation);

            var garvetroEntity = obj as ICitaviEntity;
            return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(garvetroEntity));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Quads setter never stores null here, because it maps null to an empty sequence and
        /// stores its own list.
        /// </summary>
        internal IEnumerable<Quad> _quads = Enumerable.Empty<Quad>();

        public override string FullName
        {
            get
            {
                return typeof(Annotation).Name;
            }
        }

        /// <summary>
        /// True only while the project's annotation collection contains this instance.
        /// </summary>
        public override bool IsBound
        {
            get
            {
                return this.Project.AllAnnotations.Contains(this);
            }
        }

        public Location Location
        {
            get
            {
                return _location;
            }
        }

        public Color OriginalColor
        {
            get
            {
                return _valueData.OriginalColor;
            }
            set
            {
                // An equal value returns early, so no modification info is updated and no event is
                // raised.
                if (value == _valueData.OriginalColor)
                    return;

                var oldValue = _valueData.OriginalColor;
                _valueData.OriginalColor = value;
                OnPropertyChanged(AnnotationPropertyDescriptor.OriginalColor, oldValue);
            }
        }

        public IEnumerable<Quad> Quads
        {
            get
            {
                return _quads;
            }
            set
            {
                // Null is treated as empty, so assigning null to an annotation without quads
                // changes nothing.
                if (value == null)
                    value = Enumerable.Empty<Quad>();

                // Quads are compared element by element in order, so the same quads in a different
                // order count as a change and raise an event. ToList stores a new list, so later
                // changes to the caller's collection do not reach the annotation.
                if (value.SequenceEqual(_quads))
                    return;

                var oldValue = _quads;
                _quads = value.ToList();
                OnPropertyChanged(AnnotationPropertyDescriptor.Quads, oldValue);
            }
        }

        internal XmlDocument ReservedData
        {
            get
            {
                // Returns the cached document when there is one; otherwise it parses the stored
                // string and caches the result. Empty or missing text gives null.
                if (_reservedData != null)
                    return _reservedData;

                var reservedData = _valueData.ReservedData;
                if (string.IsNullOrEmpty(reservedData))
                    return null;

                try
                {
                    var document = new XmlDocument();
                    XmlReaderUtility.LoadFromString(document, reservedData);
                    _reservedData = document;
                    return _reservedData;
                }
                catch (Exception exception)
                {
                    // A parse failure is reported to telemetry and yields null without caching, so
                    // the next read tries to parse again.
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
                    return null;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _valueData.Visible;
            }
            set
            {
                // Same early return as OriginalColor: an unchanged value raises nothing.
                if (value == _valueData.Visible)
                    return;

                var oldValue = _valueData.Visible;
                _valueData.Visible = value;
                OnPropertyChanged(AnnotationPropertyDescriptor.Visible, oldValue);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Used by JSON deserialization; it passes false for the flag that the next constructor
        /// forwards as createNewId.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        internal Annotation(Project project, Guid id) : base(project, id, false)
        {
            _valueData = new AnnotationData(this);
        }

        internal Annotation(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
        {
            _valueData = new AnnotationData(this);
        }

        /// <summary>
        /// Copy constructor: it takes a clone of the template's value data and a new quad list, and
        /// attaches the copy to parentLocation. Creation and modification info come from the
        /// template unless both a new id and updated info are requested; for example, CreateNewId
        /// true with UpdateCreationAndModificationInfo false still copies them.
        /// </summary>
        internal Annotation(Location parentLocation, Annotation template, CitaviEntityCloneOptions options) : base(parentLocation.Project, template.Id, options.CreateNewId)
        {
            this._valueData = template._valueData.Clone(this);
            this._quads = template._quads.ToList();
            this._location = parentLocation;
            if (options.CreateNewId == false || options.UpdateCreationAndModificationInfo == false)
                this.CloneCreationAndModificationInfo(template);
        }

        /// <summary>
        /// Attaches the new annotation to location and uses that location's project.
        /// </summary>
        public Annotation(Location location) : base(location.Project)
        {
            _valueData = new AnnotationData(this);
            _location = location;
        }

        #endregion

        #region IResortAfterItemChange Members

        /// <inheritdoc/>
        bool IResortAfterItemChange<Annotation>.SuppressResort(PropertyChangedEventArgs<Annotation> e)
        {
            // Returns true for changes to EntityLinks, Quads or Visible. It returns false for any
            // other property, and for events whose descriptor is not an annotation descriptor.
            if (e.Property is not AnnotationPropertyDescriptor property)
                return false;

            var propertyId = property.PropertyId;

            if (propertyId is AnnotationPropertyId.EntityLinks or AnnotationPropertyId.Quads or AnnotationPropertyId.Visible)
                return true;

            return false;
        }

        #endregion

        #region IComparable<IIndexableCollectionItem> Members

        /// <summary>
        /// Orders by the quads in turn, as <see cref="Quad.CompareTo"/> does: page, top to bottom, left to right.
        /// </summary>
        public int CompareTo(Annotation other)
        {
            // Null sorts before any annotation.
            if(other == null)
            {
                return 1;
            }

            // Both quad lists are first sorted with Quad's own ordering, so the order in which
            // quads were stored does not matter. The first sorted pair that differs decides the
            // result; later pairs are compared only on a tie.
            var thisQuads = Quads.OrderBy(quad => quad).ToList();
            var otherQuads = other.Quads.OrderBy(quad => quad).ToList();

            int minLength = Math.Min(thisQuads.Count, otherQuads.Count);

            for (int i = 0; i < minLength; i++)
            {
                int comparison = thisQuads[i].CompareTo(otherQuads[i]);
                if (comparison != 0)
                {
                    return comparison;
                }
            }

            return 0;
        }

        #endregion

        #region IDetachable Members

        /// <summary>
        /// Detached when the location reports itself detached; an annotation with no location
        /// counts as not detached.
        /// </summary>
        bool IDetachable.IsDetached() => ((IDetachable)this.Location)?.IsDetached() ?? false;

        #endregion

        #region Methods

        /// <summary>
        /// Reads through the property descriptor registered for propertyId; SetValue writes the
        /// same way.
        /// </summary>
        public object GetValue(AnnotationPropertyId propertyId)
        {
            var property = AnnotationPropertyDescriptor.GetPropertyDescriptor(propertyId);
            return property.GetValue(this);
        }

        /// <summary>
        /// Clears the base events and drops every legacy handler.
        /// </summary>
        internal override void ReleaseEvents()
        {
            ReleaseBaseEvents();
            LegacyPropertyChanged = null;
        }

        /// <summary>
        /// Only color and visibility are compared through GetChanges. If any of them differ, the
        /// whole value data is replaced by a clone bound to this annotation, and one change event
        /// per differing property is raised with a null old value. Quads are compared separately,
        /// in order, and copied when they differ, so change is true if either part differed.
        /// </summary>
        public void ReplaceContentByEditItem(Annotation editItem, out bool change)
        {
            var changes = this._valueData.GetChanges(editItem._valueData).ToList();
            change = changes.Any();

            if (change == true)
            {
                this._valueData = editItem._valueData.Clone(this);

                foreach (var property in changes)
                    OnPropertyChanged(property, null);
            }

            if (_quads.SequenceEqual(editItem._quads) == false)
            {
                _quads = editItem._quads.ToList();
                change = true;
                OnPropertyChanged(AnnotationPropertyDescriptor.Quads, null);
            }
        }

        public void SetValue(AnnotationPropertyId propertyId, object value)
        {
            var property = AnnotationPropertyDescriptor.GetPropertyDescriptor(propertyId);
            property.SetValue(this, value);
        }

        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Annotation>> propertyValues)
        {
            foreach (var propertyValue in propertyValues)
            {
                // Each pair must carry an AnnotationPropertyDescriptor; the cast throws otherwise.
                var property = (AnnotationPropertyDescriptor)propertyValue.Property;

                if (property == AnnotationPropertyDescriptor.Id) continue; // We don't allow ID changes.

                // Without a table field descriptor, the value goes through the property's own
                // setter. Otherwise the old value is read first, the table field writes the
                // database value, and a tracked change event is raised with that old value.
                var descriptor = property.CorrespondingTableFieldDescriptor;
                if (descriptor is null)
                {
                    property.SetValue(this, propertyValue.Value);
                    continue;
                }

                var oldValue = GetValue(property.PropertyId);

                descriptor.SetValueFromDb(this, propertyValue.Value);

                OnPropertyChanged(property, oldValue);
            }
        }

        /// <summary>
        /// Lazy preview of UpdateMultiUserChanges: for each pair except Id, it yields the pair with
        /// whether applying it would change the value. The table field descriptor answers, or the
        /// property itself when there is none. Nothing is written, and Id pairs are left out of the
        /// result.
        /// </summary>
        internal IEnumerable<(PropertyValuePair<Annotation> SetValue, bool WillUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Annotation>> propertyValues)
        {
            foreach (var propertyValue in propertyValues)
            {
                var property = (AnnotationPropertyDescriptor)propertyValue.Property;

                if (property == AnnotationPropertyDescriptor.Id) continue; // We don't allow ID changes.

                var descriptor = (AnnotationTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;
                if (descriptor is null)
                {
                    yield return (propertyValue, property.WillUpdate(this, propertyValue.Value));
                    continue;
                }

                yield return (propertyValue, descriptor.WillUpdate(this, propertyValue.Value));
            }
        }

        #endregion

        #region Serialization

        #region Location

        /// <summary>
        /// Serialized object reference to the location, flagged only for the Entities format; the
        /// setter assigns directly, without notifications.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false, Entities = true,OnlineSearch = false, WordAddIn = false)]
        private Location DataContractLocation
        {
            get
            {
                return this._location;
            }
            set
            {
                _location = value;
            }
        }

        [DesktopCloudDataMember]
        [BreezeDataMember]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Guid? DataContractLocationId
        {
            get
            {
                // Prefers the attached location's id and falls back to the id stored during
                // deserialization.
                var projectType = this.Project.ProjectType;
                if(_location != null)
                {
                    return _location.Id;
                }

                return _dataContractLocationId;
            }
            set
            {
                // Resolves the id against the project's locations, so locations must be loaded
                // before annotations. An unknown id throws ProjectDatabaseInconsistencyException
                // before the location is changed.
                var projectType = Project.ProjectType;

                var entity = Project.AllLocations.FindId(value.Value);

                if (entity == null)
                    throw new ProjectDatabaseInconsistencyException($"Inconsistency found when deserializing an annotation. Location with ID {value} was not found in project.");

                _location = entity;

                _dataContractLocationId = value;
            }
        }

        #endregion Location

        [CitaviDataMember]
        private string DataContractOriginalColor
        {
            get
            {
                return HtmlColorTranslator.ToHtml(_valueData.OriginalColor);
            }
            set
            {
                // Colors are stored as HTML color strings, and an empty or missing string loads as
                // DefaultColor. Writes go straight to the value data, so loading raises no change
                // event.
                if (string.IsNullOrEmpty(value) == true)
                {
                    _valueData.OriginalColor = DefaultColor;
                }
                else
                {
                    _valueData.OriginalColor = HtmlColorTranslator.FromHtml(value);
                }
            }
        }

        /// <summary>
        /// Object form of the quads for the CitaviDataMember format; the setter stores the given
        /// sequence as is, without the null mapping or copy that the Quads setter performs.
        /// </summary>
        [CitaviDataMember]
        internal IEnumerable<Quad> DataContractQuads
        {
            get => _quads;
            set => _quads = value;
        }

        /// <summary>
        /// JSON string form of the quads, published under the name Quads for the DesktopCloud and
        /// Breeze formats. Null quads serialize as null, and the setter replaces the quads with the
        /// deserialized sequence.
        /// </summary>
        [DesktopCloudDataMember(Name = "Quads")]
        [BreezeDataMember(Name = "Quads")]
        private string DataContractQuads2
        {
            get
            {
                var projectType = this.Project.ProjectType;
                if (_quads is null)
                    return null;

                return Newtonsoft.Json.JsonConvert.SerializeObject(_quads);
            }
            set
            {
                var projectType = this.Project.ProjectType;
                _quads = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Quad>>(value);
            }
        }

        /// <summary>
        /// The default of true matches the initial visibility in AnnotationData.
        /// </summary>
        [BreezeDataMember(Name = "Visible")]
        [CitaviDataMember]
        [DefaultValue(true)]
        internal bool DataContractVisible
        {
            get
            {
                return this._valueData.Visible;
            }
            set
            {
                this._valueData.Visible = value;
            }
        }

        #endregion

        #region Static

        /// <summary>
        /// Yellow; used as the initial OriginalColor of new value data and when a serialized color
        /// string is empty.
        /// </summary>
        public static readonly Color DefaultColor = Color.FromArgb(255, 255, 0);

        #endregion
    }
}
