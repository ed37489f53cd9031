/*
 * EntityLink joins two project entities, a source and a target, and stores per-end data strings,
 * an indication tag, notes and a relation type. Assigning Source or Target first reports the
 * change to Project.EntityLinks, then moves the PropertyChanged subscription, so edits on a linked
 * entity come back out as a Source or Target change on this link. Deserialization fills only
 * pending ids and type names. EndInitialize, run by the clone constructor and by the
 * OnDeserialized hook, resolves them through FindEntity, registers the ends with the collection
 * and starts observing. The public setters route through OnPropertyChanged, which tracks the
 * modification and raises events; multi-user sync and edit-item copying reuse those setters and
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// The private DataContract* members near the end are what serializers read and write; they
    /// change fields directly and never raise change events.
    /// </summary>
    [DataContract]
    public sealed class EntityLink
        : CitaviEntity,
        IProjectEntity<EntityLink>,
        ICitaviEntity<EntityLink>,
        ICitaviEntity,
        IComparable,
        IComparable<EntityLink>,
        IResortAfterItemChange<EntityLink>,
        IDetachable
    {
        #region Constants
        /// <summary>
        /// Conventional values for Indication; the Indication setter only applies Clean and does
        /// not check the value against these constants.
        /// </summary>
        public const string CommentOnQuotationIndication = "CommentOnQuotation";
        public const string PdfAbstractIndication = "PdfAbstract";
        public const string PdfKnowledgeItemIndication = "PdfKnowledgeItem";
        public const string PdfTableOfContentsIndication = "PdfTableOfContents";
        public const string PdfTaskItemIndication = "PdfTaskItem";
        public const string SourceAnnotLinkIndication = "SourceAnnotLink";
        public const string ReferenceLinkIndication = "ReferenceLink";
        #endregion

        #region Fields
        /// <summary>
        /// Holds the plain values: indication, notes, both data strings, relation type and the
        /// reserved XML text. Every constructor creates it with this link as owner, and
        /// ReplaceContentByEditItem swaps it for a clone.
        /// </summary>
        internal EntityLinkData _valueData;
        /// <summary>
        /// The resolved ends; they stay null until they are assigned or until EndInitialize finds
        /// the entity named by the pending id and type name.
        /// </summary>
        internal ICitaviEntity _source;
        internal ICitaviEntity _target;

        /// <summary>
        /// Parsed cache of _valueData.ReservedData, built on first read of ReservedData and left
        /// out of serialization.
        /// </summary>
        [NonSerialized]
        internal XmlDocument _reservedData;

        #region Observer fields
        /// <summary>
        /// These flags let ObserveSource and ObserveTarget be called repeatedly without adding a
        /// handler twice or removing one that was never added.
        /// </summary>
        [NonSerialized]
        bool _observingSource;
        [NonSerialized]
        bool _observingTarget;
        #endregion

        /// <summary>
        /// Pending end references set by deserialization. EndInitialize clears a pair once its
        /// entity is found; if the lookup returns null, the pair stays for a later call.
        /// </summary>
        internal Guid? _dataContractSourceId;
        internal string _dataContractSourceTypeName;
        internal Guid? _dataContractTargetId;
        internal string _dataContractTargetTypeName;
        #endregion

        #region Events
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<EntityLink> LegacyPropertyChanged;

        /// <summary>
        /// With track set, modification info is updated and the change recorded even while
        /// notifications are suspended; suspension only skips raising the two events.
        /// </summary>
        void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
        {
            if (track)
            {
                UpdateModificationInfo(true);
                TrackModification(e);
            }

            if (IsPropertyChangeNotificationSuspended)
            {
                return;
            }

            RaisePropertyChanged(e);

            if (LegacyPropertyChanged != null)
            {
                // The legacy arguments are built once outside the delegate, and
                // Environment.SendEvent dispatches the call.
                var legacyArgs = e.ToLegacy<EntityLink>();
                Environment.SendEvent(d => LegacyPropertyChanged(this, legacyArgs));
            }
        }

        /// <summary>
        /// Shorthand used by the setters and by multi-user updates: no trigger arguments, and the
        /// change is always tracked.
        /// </summary>
        void OnPropertyChanged(EntityLinkPropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }

        void OnPropertyChanged(EntityLinkPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
        {
            // The event name comes from the descriptor's PropertyEnum; a null descriptor or enum
            // gives an empty name rather than an exception.
            var propertyName = property?.PropertyEnum?.ToString() ?? string.Empty;
            var e = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
            OnPropertyChanged(e, track);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// New links start with empty value data and no ends; the ends are set later through Source
        /// and Target.
        /// </summary>
        public EntityLink(Project project) : base(project)
        {
            _valueData = new EntityLinkData(this);
        }


        internal EntityLink(Project project, Guid id, bool createNewId)
            : base(project, id, createNewId)
        {
            _valueData = new EntityLinkData(this);
        }

        /// <summary>
        /// Keeps the given id (createNewId is false), so a link read from JSON retains its
        /// identity.
        /// </summary>
        [JsonConstructor]
        internal EntityLink(Project project, Guid id)
            : base(project, id, false)
        {
            _valueData = new EntityLinkData(this);
        }

        /// <summary>
        /// Each end is cloned through ClonePool into the destination project with the same options,
        /// and the value data is cloned with this link as its new owner.
        /// </summary>
        internal EntityLink(Project project, EntityLink template, CitaviEntityCloneOptions options)
            : base(project, template.Id, options.CreateNewId)
        {
            _valueData = template._valueData.Clone(this);
            _source = template.Source == null ? null : (ICitaviEntity)ClonePool.Instance.Clone((CitaviEntity)template.Source, project, options);
            _target = template.Target == null ? null : (ICitaviEntity)ClonePool.Instance.Clone((CitaviEntity)template.Target, project, options);
            // When neither end came back from cloning but the template still has non-empty pending
            // ids, both ends are looked up by id alone through Project.FindId. The pending type
            // names are not used, and nothing is looked up unless both ids are present.
            if (_source == null && _target == null && template._dataContractSourceId.HasValue && template._dataContractSourceId != Guid.Empty && template._dataContractTargetId.HasValue && template._dataContractTargetId != Guid.Empty)
            {
                _source = Project.FindId(template._dataContractSourceId.Value);
                _target = Project.FindId(template._dataContractTargetId.Value);
            }
            // Creation and modification info is copied from the template in every case except a
            // fresh id combined with a request to update that info.
            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
                CloneCreationAndModificationInfo(template);

            // Resolves any pending ends that remain and starts observing the ends that are set.
            EndInitialize();
        }

        /// <summary>
        /// Resolves each end on its own, and only when it has both a pending id and a non-empty
        /// type name. A successful lookup clears the pending pair and registers the end with the
        /// project's link collection. FindEntity throws NotImplementedException for an unknown type
        /// name. The observe calls at the end are guarded by flags, so a second call adds no
        /// duplicate handlers.
        /// </summary>
        internal void EndInitialize()
        {
            if (_source == null && _dataContractSourceId.HasValue && !String.IsNullOrEmpty(_dataContractSourceTypeName))
            {
                _source = FindEntity(Project, _dataContractSourceTypeName, _dataContractSourceId.Value);
                if (_source != null)
                {
                    _dataContractSourceId = null;
                    _dataContractSourceTypeName = null;
                    Project.EntityLinks.ChangeSource(_source, this);
                }
            }

            if (_target == null && _dataContractTargetId.HasValue && !String.IsNullOrEmpty(_dataContractTargetTypeName))
            {
                _target = FindEntity(Project, _dataContractTargetTypeName, _dataContractTargetId.Value);
                if (_target != null)
                {
                    _dataContractTargetId = null;
                    _dataContractTargetTypeName = null;
                    Project.EntityLinks.ChangeTarget(_target, this);
                }
            }

            if (_source != null) ObserveSource(true);
            if (_target != null) ObserveTarget(true);
        }
        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Assigning the current reference returns at once and raises no event. Another EntityLink
        /// is always rejected, so a link can never be the end of a link.
        /// </summary>
        public ICitaviEntity Source
        {
            get { return _source; }
            set
            {
                if (value == _source)
                {
                    return;
                }

                if (value is EntityLink)
                {
                    throw new ArgumentException("Linking EntityLinks is not allowed.");
                }

                // The project's link collection is told about the new source while _source still
                // holds the old value.
                ChangeSource(value);
                var oldValue = _source;
                // Unsubscribing must come before the field is overwritten, because ObserveSource
                // removes the handler from whatever _source holds at that moment. A non-null value
                // must also be bound and belong to this link's project.
                if (value == null)
                {
                    ObserveSource(false);
                    _source = value;
                }
                else
                {
                    if (!value.IsBound || value.Project != Project)
                    {
                        throw new ArgumentException("Value must be a bound entity in the same project as this EntityLink.");
                    }
                    if (_source != null)
                    {
                        ObserveSource(false);
                    }
                    _source = value;
                    ObserveSource(true);
                }
                // The event carries the previous end as the old value and is always tracked.
                OnPropertyChanged(EntityLinkPropertyDescriptor.Source, oldValue);
            }
        }

        /// <summary>
        /// Compared ordinally and stored without Clean; only the deserialization path
        /// DataContractSourceData cleans the text.
        /// </summary>
        public string SourceData
        {
            get { return _valueData.SourceData; }
            set
            {
                if (value.Equals(_valueData.SourceData, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = _valueData.SourceData;
                _valueData.SourceData = value;
                OnPropertyChanged(EntityLinkPropertyDescriptor.SourceData, oldValue);
            }
        }

        /// <summary>
        /// Joins both ends' ToString with an en dash, as in "A – B". With one end missing it shows
        /// the other end, and with none it shows an empty string.
        /// </summary>
        public override string FullName
        {
            get
            {
                if (_source == null)
                {
                    if (_target == null)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return _target.ToString();
                    }
                }
                else
                {
                    if (_target == null)
                    {
                        return _source.ToString();
                    }
                    else
                    {
                        return _source + " – " + _target;
                    }
                }
            }
        }

        /// <summary>
        /// Bound means present in Project.EntityLinks; the membership is checked on every read, not
        /// stored.
        /// </summary>
        public override bool IsBound
        {
            get
            {
                return Project.EntityLinks.Contains(this);
            }
        }


        public string Indication
        {
            get { return _valueData.Indication; }
            set
            {
                // Cleaning happens before the comparison, so a value that cleans to the stored
                // text raises no event.
                value = EntityLinkPropertyDescriptor.Indication.Clean(value);
                if (value.Equals(_valueData.Indication, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = _valueData.Indication;
                _valueData.Indication = value;
                OnPropertyChanged(EntityLinkPropertyDescriptor.Indication, oldValue);
            }
        }


        public string Notes
        {
            get { return _valueData.Notes; }
            set
            {
                value = EntityLinkPropertyDescriptor.Notes.Clean(value);
                if (value.Equals(_valueData.Notes, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = _valueData.Notes;
                _valueData.Notes = value;
                OnPropertyChanged(EntityLinkPropertyDescriptor.Notes, oldValue);
            }
        }

        public ICitaviEntity Target
        {
            get { return _target; }
            set
            {
                if (value == _target)
                {
                    return;
                }

                if (value is EntityLink)
                {
                    throw new ArgumentException("Linking EntityLinks is not allowed.");
                }

                ChangeTarget(value);
                var oldValue = _target;
                if (value == null)
                {
                    ObserveTarget(false);
                    _target = value;
                }
                else
                {
                    if (!value.IsBound || value.Project != Project)
                    {
                        throw new ArgumentException("Value must be a bound entity in the same project as this EntityLink.");
                    }
                    if (_target != null)
                    {
                        ObserveTarget(false);
                    }
                    _target = value;
                    ObserveTarget(true);
                }
                OnPropertyChanged(EntityLinkPropertyDescriptor.Target, oldValue);
            }
        }

        public string TargetData
        {
            get { return _valueData.TargetData; }
            set
            {
                if (value.Equals(_valueData.TargetData, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = _valueData.TargetData;
                _valueData.TargetData = value;
                OnPropertyChanged(EntityLinkPropertyDescriptor.TargetData, oldValue);
            }
        }

        public EntityLinkRelationType RelationType
        {
            get { return _valueData.RelationType; }
            set
            {
                // A number cast to the enum that matches no named member throws before the
                // equality check, even if it equals the stored value.
                if (!Enum.IsDefined(typeof(EntityLinkRelationType), value))
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value == _valueData.RelationType)
                {
                    return;
                }

                var oldValue = _valueData.RelationType;
                _valueData.RelationType = value;
                OnPropertyChanged(EntityLinkPropertyDescriptor.RelationType, oldValue);
            }
        }


        /// <summary>
        /// Parsed lazily from the stored XML text. Null or empty text returns null and caches
        /// nothing, so the text is checked again on the next read. A parse exception is sent to
        /// telemetry and the getter returns null.
        /// </summary>
        internal XmlDocument ReservedData
        {
            get
            {
                if (_reservedData == null)
                {
                    var reservedData = _valueData.ReservedData;

                    if (String.IsNullOrEmpty(reservedData))
                    {
                        return null;
                    }

                    try
                    {
                        _reservedData = new XmlDocument();
                        XmlReaderUtility.LoadFromString(_reservedData, reservedData);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                        return null;
                    }
                }
                return _reservedData;
            }
        }
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Thin wrappers that pass the new end and this link to the project's link collection; the
        /// setters call them before changing any field.
        /// </summary>
        void ChangeSource(ICitaviEntity newSource)
        {
            Project.EntityLinks.ChangeSource(newSource, this);
        }

        void ChangeTarget(ICitaviEntity newTarget)
        {
            Project.EntityLinks.ChangeTarget(newTarget, this);
        }
        #endregion

        /// <summary>
        /// With both sources present, the order is: source, then SourceData by current culture,
        /// then target, then TargetData, then relation type. For example, with equal sources,
        /// SourceData "p. 10" sorts before "p. 3" because '1' precedes '3'. A null other always
        /// sorts first.
        /// </summary>
        public int CompareTo(EntityLink other)
        {
            if (other == null)
            {
                return 1;
            }

            var compareValue = 0;
            // Without a source on this link, the result depends only on which sources and targets
            // exist; neither data string nor the relation type is consulted. A one-sided case is
            // decided by the other link's entity comparing itself with null.
            if (_source == null)
            {
                if (other._source == null)
                {
                    if (_target == null)
                    {
                        if (other._target != null)
                        {
                            return other._target.CompareTo(_target);
                        }
                        return 0;
                    }
                    else
                    {
                        return _target.CompareTo(other._target);
                    }
                }
                else
                {
                    return other._source.CompareTo(_source);
                }
            }

            compareValue = _source.CompareTo(other._source);

            if (compareValue != 0)
            {
                return compareValue;
            }

            compareValue = StringComparer.CurrentCulture.Compare(_valueData.SourceData, other._valueData.SourceData);

            if (compareValue != 0)
            {
                return compareValue;
            }

            // When both targets are null, comparison moves on to TargetData. When only the other
            // link has a target, its CompareTo against null decides.
            if (_target == null)
            {
                if (other._target != null)
                {
                    return other._target.CompareTo(_target);
                }
            }
            else
            {
                compareValue = _target.CompareTo(other._target);

                if (compareValue != 0)
                {
                    return compareValue;
                }
            }

            compareValue = StringComparer.CurrentCulture.Compare(_valueData.TargetData, other._valueData.TargetData);

            if (compareValue != 0)
            {
                return compareValue;
            }

            compareValue = _valueData.RelationType.CompareTo(other._valueData.RelationType);

            if (compareValue != 0)
            {
                return compareValue;
            }

            return 0;
        }


        /// <summary>
        /// Maps a serialized type name to the project collection that holds that kind of entity.
        /// Three extra names return a reference's Abstract, Evaluation or TableOfContents, and a
        /// missing reference yields null. Any other name throws NotImplementedException, which
        /// callers such as OnDeserialized must expect.
        /// </summary>
        internal static ICitaviEntity FindEntity(Project project, string entityName, Guid id)
        {
            switch (entityName)
            {
                case nameof(Annotation):
                    return project.AllAnnotations.FindId(id);
                case nameof(Category):
                    return project.AllCategories.FindId(id);
                case nameof(EntityLink):
                    return project.EntityLinks.FindId(id);
                case nameof(Keyword):
                    return project.Keywords.FindId(id);
                case nameof(KnowledgeItem):
                    return project.AllKnowledgeItems.FindId(id);
                case nameof(Library):
                    return project.Libraries.FindId(id);
                case nameof(Location):
                    return project.AllLocations.FindId(id);
                case nameof(Periodical):
                    return project.Periodicals.FindId(id);
                case nameof(Person):
                    return project.Persons.FindId(id);
                case nameof(Publisher):
                    return project.Publishers.FindId(id);
                case nameof(SeriesTitle):
                    return project.SeriesTitles.FindId(id);
                case nameof(Reference):
                    return project.References.FindId(id);
                case "ReferenceAbstract":
                    return project.References.FindId(id)?.Abstract;
                case "ReferenceEvaluation":
                    return project.References.FindId(id)?.Evaluation;
                case "ReferenceTableOfContents":
                    return project.References.FindId(id)?.TableOfContents;
                case nameof(TaskItem):
                    return project.AllTaskItems.FindId(id);
                default:
                    throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Looks up the descriptor registered for the id and reads through it; SetValue below
        /// writes through the same lookup.
        /// </summary>
        public object GetValue(EntityLinkPropertyId propertyId)
        {
            return EntityLinkPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
        }
        #region Observers
        /// <summary>
        /// Adds or removes the handler on the current _source, with the flag preventing a duplicate
        /// or unmatched call. Starting requires a non-null _source. Stopping while not observing
        /// returns before _source is touched, so it also works when _source is null.
        /// </summary>
        void ObserveSource(bool start)
        {
            if (start)
            {
                if (_observingSource) return;
                _observingSource = true;
                _source.PropertyChanged += source_PropertyChanged;
            }
            else
            {
                if (!_observingSource) return;
                _observingSource = false;
                _source.PropertyChanged -= source_PropertyChanged;
            }
        }

        /// <summary>
        /// Same contract as ObserveSource, applied to _target and target_PropertyChanged.
        /// </summary>
        void ObserveTarget(bool start)
        {
            if (start)
            {
                if (_observingTarget) return;
                _observingTarget = true;
                _target.PropertyChanged += target_PropertyChanged;
            }
            else
            {
                if (!_observingTarget) return;
                _observingTarget = false;
                _target.PropertyChanged -= target_PropertyChanged;
            }
        }
        #endregion

        /// <summary>
        /// Drops the base events and the legacy subscribers, then detaches from both ends. The null
        /// checks keep ObserveSource and ObserveTarget from dereferencing a missing end.
        /// </summary>
        internal override void ReleaseEvents()
        {
            ReleaseBaseEvents();
            LegacyPropertyChanged = null;
            if (_source != null)
            {
                ObserveSource(false);
            }

            if (_target != null)
            {
                ObserveTarget(false);
            }
        }

        /// <summary>
        /// Public form that uses the Standard option and returns, through the out parameter,
        /// whether the value data differed.
        /// </summary>
        public void ReplaceContentByEditItem(EntityLink editItem, out bool change)
        {
            change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
        }


        /// <summary>
        /// Value data is compared and, if it differs, replaced wholesale. Ends are compared by id
        /// and skipped entirely for SyncBibliographicInformation. Notifications fire only after all
        /// replacements, with no old value. The return value reflects only the value data: if the
        /// edit item differs only in Target, Target is replaced and notified but false is returned.
        /// </summary>
        internal bool ReplaceContentByEditItem(EntityLink editItem, ReplaceContentByEditItemOption replaceContentOption)
        {
            var changedProperties = _valueData.GetChanges(editItem._valueData).ToList();

            var changes = changedProperties.Any();

            if (changes)
            {
                // Cloned with this link as owner, so the edit item's data object is never shared.
                _valueData = editItem._valueData.Clone(this);
            }

            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && !IdEqualityComparer.Default.Equals(_source, editItem._source))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._source, (item, subItem) => item.Source = subItem, replaceContentOption);
                changedProperties.Add(EntityLinkPropertyDescriptor.Source);
            }

            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && !IdEqualityComparer.Default.Equals(_target, editItem._target))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._target, (item, subItem) => item.Target = subItem, replaceContentOption);
                changedProperties.Add(EntityLinkPropertyDescriptor.Target);
            }

            foreach (var changedProperty in changedProperties)
            {
                OnPropertyChanged(changedProperty, null);
            }

            return changes;
        }


        public void SetValue(EntityLinkPropertyId propertyId, object value)
        {
            EntityLinkPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
        }

        /// <summary>
        /// Source and Target arrive as "TypeName:guid" strings split at the first colon, for
        /// example "Person:…" becomes FindEntity("Person", guid). A string without a colon makes
        /// Substring throw. The ends go through the public setters, so validation and events apply,
        /// and a lookup returning null clears that end.
        /// </summary>
        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<EntityLink>> propertyValues) 
        {
            foreach (var propertyValuePair in propertyValues)
            {
                var property = (EntityLinkPropertyDescriptor)propertyValuePair.Property;
                switch (property.PropertyId)
                {
                    case EntityLinkPropertyId.Source:
                        {
                            var entityId = propertyValuePair.Value.ToString();
                            var sepPos = entityId.IndexOf(':');
                            var entityName = entityId.Substring(0, sepPos);
                            var id = new Guid(entityId.Substring(sepPos + 1));
                            this.Source = FindEntity(Project, entityName, id);
                            break;
                        }

                    case EntityLinkPropertyId.Target:
                        {
                            var entityId = propertyValuePair.Value.ToString();
                            var sepPos = entityId.IndexOf(':');
                            var entityName = entityId.Substring(0, sepPos);
                            var id = new Guid(entityId.Substring(sepPos + 1));
                            this.Target = FindEntity(Project, entityName, id);
                            break;
                        }

                    // The id never changes through a multi-user update.
                    case EntityLinkPropertyId.Id:
                        break;

                    // Nothing to do in this case. All other properties can be handled by the default statement.

                    default:
                        {
                            // Without a table column, the descriptor sets the value. Otherwise the
                            // column writes the database value directly, bypassing the setter, so
                            // the old value is read first and the change is raised by hand.
                            var column = property.CorrespondingTableFieldDescriptor;

                            if (column == null)
                            {
                                property.SetValue(this, propertyValuePair.Value);
                            }
                            else
                            {
                                var oldValue = GetValue(property.PropertyId);
                                column.SetValueFromDb(this, propertyValuePair.Value);
                                OnPropertyChanged(property, oldValue);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Iterator: nothing runs until the result is enumerated. Each input except Id yields one
        /// pair, marking whether applying it would change the link. Ends are parsed and resolved
        /// exactly as in UpdateMultiUserChanges.
        /// </summary>
        internal IEnumerable<(PropertyValuePair<EntityLink> propertyValue, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<EntityLink>> propertyValues)
        {
            foreach (var propertyValuePair in propertyValues)
            {
                var property = (EntityLinkPropertyDescriptor)propertyValuePair.Property;
                if (property == EntityLinkPropertyDescriptor.Id)
                    continue;

                switch (property.PropertyId)
                {
                    case EntityLinkPropertyId.Source:
                        {
                            var entityId = propertyValuePair.Value.ToString();
                            var sepPos = entityId.IndexOf(':');
                            var entityName = entityId.Substring(0, sepPos);
                            var id = new Guid(entityId.Substring(sepPos + 1));
                            var value = FindEntity(Project, entityName, id);
                            yield return (propertyValuePair, EntityLinkPropertyDescriptor.Source.WillUpdate(this, value));
                            break;
                        }

                    case EntityLinkPropertyId.Target:
                        {
                            var entityId = propertyValuePair.Value.ToString();
                            var sepPos = entityId.IndexOf(':');
                            var entityName = entityId.Substring(0, sepPos);
                            var id = new Guid(entityId.Substring(sepPos + 1));
                            var value = FindEntity(Project, entityName, id);
                            yield return (propertyValuePair, EntityLinkPropertyDescriptor.Target.WillUpdate(this, value));
                            break;
                        }
                    default:
                        {
                            // A column descriptor, when present, decides the answer, matching the
                            // write path in UpdateMultiUserChanges.
                            var column = (EntityLinkTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;
                            if (column == null)
                            {
                                yield return (propertyValuePair, property.WillUpdate(this, propertyValuePair.Value));
                            }
                            else
                            {
                                yield return (propertyValuePair, column.WillUpdate(this, propertyValuePair.Value));
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// A change on the source is re-raised as a Source change with track false, so editing the
        /// linked entity does not touch this link's modification info. Plain EventArgs take the
        /// tracked shorthand instead.
        /// </summary>
        void source_PropertyChanged(object sender, EventArgs e)
        {
            if (!(e is IPropertyChangedEventArgs eCast))
            {
                OnPropertyChanged(EntityLinkPropertyDescriptor.Source, null);
            }
            else
            {
                // A change of a property named EntityLinks on the current source is not forwarded.
                // The test compares enum names as strings, so any enum member with that name
                // matches.
                if (sender == Source && eCast.Property != null)
                {
                    if (eCast.Property.PropertyEnum.ToString().Equals(ReferencePropertyId.EntityLinks.ToString()))
                    {
                        return;    
                    }
                }
                OnPropertyChanged(EntityLinkPropertyDescriptor.Source, null, null, eCast, false);
            }
        }

        /// <summary>
        /// Mirrors source_PropertyChanged for the target, including the untracked forward and the
        /// EntityLinks filter.
        /// </summary>
        void target_PropertyChanged(object sender, EventArgs e)
        {
            if (!(e is IPropertyChangedEventArgs eCast))
            {
                OnPropertyChanged(EntityLinkPropertyDescriptor.Target, null);
            }
            else
            {
                if (sender == Target && eCast.Property != null)
                {
                    if (eCast.Property.PropertyEnum.ToString().Equals(ReferencePropertyId.EntityLinks.ToString()))
                    {
                        return;
                    }
                }

                OnPropertyChanged(EntityLinkPropertyDescriptor.Target, null, null, eCast, false);
            }
        }

        /// <summary>
        /// Handlers are stored in the base class's _entityPropertyChanged; other links subscribe
        /// here when this entity is one of their ends.
        /// </summary>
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
        /// Links can never be ends of other links, because Source and Target reject EntityLink
        /// values, so a link-changed callback cannot apply.
        /// </summary>
        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Another EntityLink gets the full ordering; any other entity, or null, is ordered by
        /// GetEntityCompareValue.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var e = obj as EntityLink;
            if (e != null)
            {
                return CompareTo(e);
            }

            var c = obj as ICitaviEntity;
            return GetEntityCompareValue(this).CompareTo(GetEntityCompareValue(c));
        }


        /// <summary>
        /// A link counts as detached when either end is missing or either end reports itself
        /// detached. Ends that do not implement IDetachable count as attached.
        /// </summary>
        bool IDetachable.IsDetached()
        {
            if (Source != null && Target != null)
            {
                return Source is IDetachable sourceDetachable && sourceDetachable.IsDetached() ||
                       Target is IDetachable targetDetachable && targetDetachable.IsDetached();
            }
            
            return true;
        }

        CitaviEntityCollection<EntityLink> IProjectEntity<EntityLink>.ProjectCollection => Project.EntityLinks;

        /// <summary>
        /// Only a change to the EntityLinks property skips re-sorting the collection; every other
        /// change, or a non-link descriptor, allows it.
        /// </summary>
        bool IResortAfterItemChange<EntityLink>.SuppressResort(PropertyChangedEventArgs<EntityLink> e)
        {
            if (!(e.Property is EntityLinkPropertyDescriptor entityLinkProperty))
            {
                return false;
            }
            if (entityLinkProperty.PropertyId == EntityLinkPropertyId.EntityLinks)
            {
                return true;
            }
            return false;
        }

        #region DataContract

        /// <summary>
        /// Serializer-only accessors write _valueData directly, with Clean applied but no events,
        /// tracking or equality check.
        /// </summary>
        [CitaviDataMember]
        string DataContractIndication
        {
            get { return _valueData.Indication; }
            set
            {
                value = EntityLinkPropertyDescriptor.Indication.Clean(value);
                _valueData.Indication = value;
            }
        }

        [CitaviDataMember]
        string DataContractNotes
        {
            get { return _valueData.Notes; }
            set
            {
                value = EntityLinkPropertyDescriptor.Notes.Clean(value);
                _valueData.Notes = value;
            }
        }

        /// <summary>
        /// Unlike the public RelationType setter, there is no IsDefined check on this path.
        /// </summary>
        [CitaviDataMember]
        EntityLinkRelationType DataContractRelationType
        {
            get { return _valueData.RelationType; }
            set
            {
                _valueData.RelationType = value;
            }
        }

        /// <summary>
        /// String form of the relation type for one serializer. Null or empty input keeps the
        /// current value. Parsing is case-sensitive, and text that does not parse throws
        /// ArgumentException.
        /// </summary>
        [BreezeDataMember(Name = nameof(RelationType))]
        string DataContractRelationType2
        {
            get => _valueData.RelationType.ToString();
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                if (!Enum.TryParse(value, out EntityLinkRelationType result))
                {
                    throw new ArgumentException($"Illegal value for EntityLink.RelationType: {value}");
                }
                _valueData.RelationType = result;
            }
        }

        #region Source

        /// <summary>
        /// Object-form end for the formats not excluded by the attribute flags. It sets the field
        /// only, without collection registration or observing; EndInitialize starts observing
        /// afterwards.
        /// </summary>
        [CitaviDataMember(Breeze = false, WordAddIn = false, OnlineSearch = false, Entities = false)]
        ICitaviEntity DataContractSource
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Read side reports the current source's id. Write side only records a pending id, with
        /// Guid.Empty turned into null so EndInitialize skips it.
        /// </summary>
        [DesktopCloudDataMember(Name = nameof(Source))]
        [BreezeDataMember]
        [EntitiesDataMember]
        Guid? DataContractSourceId
        {
            get
            {
                var projectType = Project.ProjectType;

                if (_source != null)
                {
                    return _source.Id;
                }
                return null;
            }
            set
            {
                _dataContractSourceId = value == Guid.Empty ? null : value;
            }
        }

        [CitaviDataMember]
        string DataContractSourceData
        {
            get { return _valueData.SourceData; }
            set
            {
                value = EntityLinkPropertyDescriptor.SourceData.Clean(value);
                _valueData.SourceData = value;
            }
        }

        /// <summary>
        /// Writes the name FindEntity expects when reading back. A knowledge item that mirrors a
        /// reference's Abstract, Evaluation or TableOfContents is written as "Reference"; every
        /// other end uses its runtime type name.
        /// </summary>
        [BreezeDataMember]
        [DesktopCloudDataMember]
        [EntitiesDataMember]
        string DataContractSourceTypeName
        {
            get
            {
                var projectType = Project.ProjectType;

                if (_source == null)
                {
                    return null;
                }

                if (_source is KnowledgeItem knowledgeItem)
                {
                    switch (knowledgeItem._valueData.MirrorsReferencePropertyId)
                    {
                        case ReferencePropertyId.Abstract:
                        case ReferencePropertyId.Evaluation:
                        case ReferencePropertyId.TableOfContents:
                            return nameof(Reference);

                        default:
                            break;
                    }
                }

                return _source.GetType().Name;

            }
            set
            {
                _dataContractSourceTypeName = value;
            }
        }
        #endregion // Source

        #region Target

        [CitaviDataMember(Breeze = false, WordAddIn = false, OnlineSearch = false, Entities = false)]
        ICitaviEntity DataContractTarget
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Same pending-id handling as the source, exported under the name "TargetId" for one
        /// serializer.
        /// </summary>
        [DesktopCloudDataMember(Name = nameof(Target))]
        [BreezeDataMember(Name = "TargetId")]
        [EntitiesDataMember]
        Guid? DataContractTargetId
        {
            get
            {
                var projectType = Project.ProjectType;

                if (_target != null)
                {
                    return _target.Id;
                }
                return null;
            }
            set
            {
                _dataContractTargetId = value == Guid.Empty ? null : value;
            }
        }

        [CitaviDataMember]
        string DataContractTargetData
        {
            get { return _valueData.TargetData; }
            set
            {
                value = EntityLinkPropertyDescriptor.TargetData.Clean(value);
                _valueData.TargetData = value;
            }
        }

        /// <summary>
        /// Same naming rule as DataContractSourceTypeName, applied to the target.
        /// </summary>
        [BreezeDataMember]
        [DesktopCloudDataMember]
        [EntitiesDataMember]
        string DataContractTargetTypeName
        {
            get
            {
                var projectType = Project.ProjectType;

                if (_target == null)
                {
                    return null;
                }

                if (_target is KnowledgeItem knowledgeItem)
                {
                    switch (knowledgeItem._valueData.MirrorsReferencePropertyId)
                    {
                        case ReferencePropertyId.Abstract:
                        case ReferencePropertyId.Evaluation:
                        case ReferencePropertyId.TableOfContents:
                            return nameof(Reference);

                        default:
                            break;
                        }
                }

                return _target.GetType().Name;
            }
            set
            {
                _dataContractTargetTypeName = value;
            }
        }
        #endregion


        /// <summary>
        /// Runs after the serializer has filled the fields. Any failure in EndInitialize, such as
        /// an unknown type name in FindEntity, is sent to telemetry and swallowed, leaving the
        /// unresolved pending ids in place.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            try
            {
                EndInitialize();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        #endregion
    }
}
