/*
 * KnowledgeItem models a thought, quotation, file attachment, subheading or mirrored reference
 * property inside a project. Scalar values live in one KnowledgeItemData object (_valueData).
 * Categories, groups and keywords live in per-item collections that BeginInitialize creates for
 * every kind except ReferenceProperty. Public setters compare the new value with the stored one,
 * write it, and then call OnPropertyChanged, which updates modification info and tracking before
 * raising the standard, legacy and category events. The text is stored as plain text, HTML and
 * RTF, and TextSourceTextFormat names the authoritative form: getters derive and cache missing
 * forms, setters clear the stale ones, and the serialization callbacks and multi-user merge
 * methods recompute complexity and prune those caches.
 */
using Aspose.Words;
using Aspose.Words.Saving;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Represents a knowledge item, i.e. a thought or a quotation.<br/>
    /// Use the constructor <see cref="KnowledgeItem(Reference, KnowledgeItemType)"/> to create a thought (<see cref="KnowledgeItemType.Text"/>)
    /// or a file (<see cref="KnowledgeItemType.File"/>) attachment for a reference.
    /// Use the constructor <see cref="KnowledgeItem(Reference, QuotationType)"/> to create a (in)direct quotation, a summary or a comment.<br/>
    /// Requires that the item is added to a project and is bound to that project, otherwise an exception will be thrown.<br/>
    /// Modification flags will be set automatically when changing properties.
    /// </summary>
    [DataContract]
    public sealed partial class KnowledgeItem : CitaviEntity, IProjectEntity<KnowledgeItem>, ICitaviEntity<KnowledgeItem>, ICitaviEntity, IComparable, IComparable<KnowledgeItem>, ZenlaNia.Collections.IResortAfterItemChange<KnowledgeItem>, IReferenceSubEntity<KnowledgeItem>, IReferenceSubEntity, ICategorizable, IGroupable, IHasPageRange, ITaggable, IHasLinkedResource, IDetachable, IHasLinkedResourceInternal
    {
        #region Fields

        /// <summary>
        /// Holds every scalar value of the item. The cloning constructor copies this object as a
        /// whole, and ReplaceContentByEditItem swaps it as a whole, so state kept outside it is not
        /// carried across by those paths.
        /// </summary>
        internal KnowledgeItemData _valueData;

        /// <summary>
        /// Can stay null until the Address getter is first read. Code that must not create an empty
        /// resource as a side effect tests the field with LinkedResource.IsNullOrEmpty instead of
        /// reading Address.
        /// </summary>
        internal LinkedResource _address;
        /// <summary>
        /// Category membership. It is not written directly: OnSerializing stores the category paths
        /// in DataContractCategoriesSerialized, and OnDeserialized rebuilds the collection from
        /// them. BeginInitialize skips it for ReferenceProperty items, so it stays null there.
        /// </summary>
        [NonSerialized]
        internal KnowledgeItemCategoryCollection _categories;
        /// <summary>
        /// Group membership. Like the keyword collection below, it is created by BeginInitialize
        /// and is null for ReferenceProperty items, which is why SetProject and
        /// ReplaceContentByEditItem check it for null.
        /// </summary>
        internal KnowledgeItemGroupCollection _groups;
        internal KnowledgeItemKeywordCollection _keywords;
        /// <summary>
        /// Parent reference. It is null for thoughts and subheadings created from a project. Its
        /// presence decides the QuotationIndex result, whether QuotationType may be set, and the
        /// icon chosen by GetIcon.
        /// </summary>
        internal Reference _reference;
        /// <summary>
        /// Cache for the ReservedData getter. Once it is assigned, the getter returns this document
        /// and does not parse _valueData.ReservedData again.
        /// </summary>
        [NonSerialized]
        internal XmlDocument _reservedData; // does not get serialized

        /// <summary>
        /// Backing delegate for the explicit ICategorizable.CategoriesChanged event.
        /// OnPropertyChanged raises it for resets and category changes, and ReleaseEvents clears
        /// it.
        /// </summary>
        [NonSerialized]
        private EventHandler _categoriesChanged;

        internal List<Guid> _dataContractCategoriesIds;
        internal List<int> _dataContractCategoryIndexes;
        internal List<Guid> _dataContractGroupsIds;
        internal List<Guid> _dataContractKeywordsIds;
        internal List<int> _dataContractKeywordIndexes;

        #endregion Fields

        #region Events

        /// <summary>
        /// Raised after the standard PropertyChanged, with arguments converted by ToLegacy and
        /// dispatched through Environment.SendEvent. It is skipped while property change
        /// notification is suspended.
        /// </summary>
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<KnowledgeItem> LegacyPropertyChanged;

        /// <summary>
        /// Central change pipeline. With track set, modification info and change tracking run
        /// first, even while notifications are suspended, so bulk edits are still recorded. Only
        /// after that does suspension stop the events. Mirror items (MirrorsReferencePropertyId
        /// other than None) pass false to UpdateModificationInfo and never reach TrackModification.
        /// </summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track, bool updateModificationInfo = true)
        {
            if (track)
            {
                // Callers such as IHasLinkedResourceInternal.NotifyChange can track a change
                // without refreshing the modification stamp by passing updateModificationInfo as
                // false.
                if (updateModificationInfo)
                    this.UpdateModificationInfo(this.MirrorsReferencePropertyId == Metadata.ReferencePropertyId.None);

                // Only items that do not mirror a reference property report the change to
                // TrackModification.
                if (this.MirrorsReferencePropertyId == Metadata.ReferencePropertyId.None)
                    this.TrackModification(e);
            }

            // Suspension only silences the events below. The tracking above has already happened.
            if (this.IsPropertyChangeNotificationSuspended)
                return;

            this.RaisePropertyChanged(e);

            if (this.LegacyPropertyChanged != null)
            {
                // The legacy arguments are built once, outside the dispatched lambda, so the
                // conversion does not run again inside Environment.SendEvent.
                var legacyArgs = e.ToLegacy<KnowledgeItem>();
                Environment.SendEvent(d => this.LegacyPropertyChanged.Invoke(this, legacyArgs));
            }

            // CategoriesChanged fires for reset arguments and for arguments named "Categories".
            // Categories_CollectionChanged routes collection edits through here with the
            // Categories descriptor.
            if (this._categoriesChanged != null && (e.IsReset || e.PropertyName == "Categories"))
            {
                Environment.SendEvent(d => this._categoriesChanged.Invoke(this, EventArgs.Empty));
            }
        }

        /// <summary>
        /// Shorthand for a tracked change that carries no triggering collection or property
        /// arguments.
        /// </summary>
        private void OnPropertyChanged(KnowledgeItemPropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }

        private void OnPropertyChanged(KnowledgeItemPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track, bool updateModificationInfo = true)
        {
            // The name comes from the descriptor's PropertyEnum. A null descriptor or enum gives
            // an empty name rather than an exception.
            var propertyName = property?.PropertyEnum?.ToString() ?? string.Empty;
            var e = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
            OnPropertyChanged(e, track, updateModificationInfo);
        }

        #endregion Events

        #region Constructors

        #region Public

        /// <summary>
        /// Instantiates a new unattached knowledge item.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        public KnowledgeItem(Project project) : this(project, null, KnowledgeItemType.Text, QuotationType.None, ZenlaNia.Citavi.Metadata.ReferencePropertyId.None)
        { }

        /// <summary>
        /// Instantiates a new unattached knowledge item with the given knowledge item type.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        public KnowledgeItem(Project project, KnowledgeItemType knowledgeItemType) : this(project, null, knowledgeItemType, QuotationType.None, ZenlaNia.Citavi.Metadata.ReferencePropertyId.None)
        { }

        /// <summary>
        /// Json.NET uses this constructor. The id is kept as given because createNewId is false.
        /// Collections are not created here; the OnDeserializing callback calls BeginInitialize for
        /// them.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        internal KnowledgeItem(Project project, Guid id) : base(project, id, false)
        {
            _valueData = new KnowledgeItemData(this);
        }

        /// <summary>
        /// Instantiates a new unattached knowledge item with its <see cref="KnowledgeItemType"/> set to thought (<see cref="KnowledgeItemType.Text"/>) or
        /// file (<see cref="KnowledgeItemType.File"/>) and its <see cref="QuotationType"/> set to <see cref="QuotationType.DirectQuotation"/>.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        public KnowledgeItem(Reference parentReference) : this(parentReference.Project, parentReference, KnowledgeItemType.Text, QuotationType.DirectQuotation, ZenlaNia.Citavi.Metadata.ReferencePropertyId.None)
        { }

        /// <summary>
        /// Instantiates a new unattached knowledge item with its <see cref="KnowledgeItemType"/> set to an overridden value and
        /// its <see cref="QuotationType"/> set to <see cref="QuotationType.DirectQuotation"/>.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        public KnowledgeItem(Reference parentReference, KnowledgeItemType knowledgeItemType) : this(parentReference.Project, parentReference, knowledgeItemType, QuotationType.DirectQuotation, ZenlaNia.Citavi.Metadata.ReferencePropertyId.None)
        {
            // The chained constructor has already run when this check executes. ReferenceProperty
            // items are created only through the internal constructor that also takes
            // mirrorsReferencePropertyId.
            if (knowledgeItemType == KnowledgeItemType.ReferenceProperty)
                throw new InvalidOperationException($"{nameof(KnowledgeItemType)}.{nameof(KnowledgeItemType.ReferenceProperty)} is not be used for public KnowledgeItems.");
        }

        /// <summary>
        /// Instantiates a new unattached direct quotation for the specified reference.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        public KnowledgeItem(Reference parentReference, QuotationType quotationType) : this(parentReference.Project, parentReference, KnowledgeItemType.Text, quotationType, ZenlaNia.Citavi.Metadata.ReferencePropertyId.None)
        { }

        #endregion Public

        /// <summary>
        /// Main constructor. It sets the type and parent reference and normalizes QuotationType by
        /// kind. Only a Text item with a parent reference keeps a real quotation type: new
        /// KnowledgeItem(project) yields Text with None, and new KnowledgeItem(reference,
        /// QuotationType.None) yields DirectQuotation.
        /// </summary>
        internal KnowledgeItem(Project project, Reference parentReference, KnowledgeItemType knowledgeItemType, QuotationType quotationType, Metadata.ReferencePropertyId mirrorsReferencePropertyId)
            : base(project)
        {
            _valueData = new KnowledgeItemData(this);
            _valueData.KnowledgeItemType = knowledgeItemType;

            _reference = parentReference;

            switch (knowledgeItemType)
            {
                case KnowledgeItemType.File:
                    _valueData.QuotationType = QuotationType.None;
                    break;

                // Only this branch records mirrorsReferencePropertyId. The other kinds ignore the
                // argument, so they keep the KnowledgeItemData default.
                case KnowledgeItemType.ReferenceProperty:
                    _valueData.QuotationType = QuotationType.None;
                    _valueData.MirrorsReferencePropertyId = mirrorsReferencePropertyId;
                    break;

                case KnowledgeItemType.Subheading:
                    _valueData.QuotationType = QuotationType.None;
                    break;

                // A Text item without a reference is a thought, and thoughts always carry
                // QuotationType.None.
                case KnowledgeItemType.Text:
                    if (parentReference == null)
                    {
                        _valueData.QuotationType = QuotationType.None;
                    }
                    else
                    {
                        if (quotationType == QuotationType.None)
                            quotationType = QuotationType.DirectQuotation;

                        _valueData.QuotationType = quotationType;
                    }

                    break;

                // Any type value not listed above fails here, before BeginInitialize runs, so no
                // half-initialized collections are created.
                default:
                    throw new NotImplementedException();
            }

            // Must come after KnowledgeItemType is assigned, because BeginInitialize reads the
            // type to decide whether to create the three collections.
            BeginInitialize();
        }

        /// <summary>
        /// Instantiates a new unattached knowledge item with a specified ID.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        /// <remarks>
        /// This method is for internal use and mainly used by OC legacy.<br/>
        /// Use the constructors that do not explicitly specify an ID whenever possible.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public KnowledgeItem(Reference reference, Guid id) : this(reference.Project, id, false)
        {
            // The chained constructor has already created a KnowledgeItemData and called
            // BeginInitialize. This line replaces that data object with a fresh one, and the
            // collections created earlier remain in place.
            _valueData = new KnowledgeItemData(this);
            _reference = reference;
        }

        /// <summary>
        /// Instantiates a new unattached knowledge item with a specified ID or generates a new ID if explicitly specified.<br/>
        /// To use the returned instance, you must add it to a project and bind it to that project.
        /// </summary>
        /// <remarks>
        /// This method is for internal use and mainly used by OC legacy.<br/>
        /// Use the constructors that do not explicitly specify an ID whenever possible.
        /// </remarks>
        internal KnowledgeItem(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
        {
            _valueData = new KnowledgeItemData(this);
            // Collections are created here as well, so items built with an explicit id can take
            // categories, groups and keywords at once.
            BeginInitialize();
        }

        internal KnowledgeItem(Reference parentReference, KnowledgeItem template, CitaviEntityCloneOptions options) : this(parentReference.Project, parentReference, template, options)
        { }

        internal KnowledgeItem(Project project, KnowledgeItem template, CitaviEntityCloneOptions options) : this(project, null, template, options)
        { }

        /// <summary>
        /// Cloning constructor. It keeps the template id unless options.CreateNewId is set, copies
        /// the value data, and clones the address with this item as its parent. Categories, groups
        /// and keywords are cloned into the target project only when the matching option flag is
        /// set.
        /// </summary>
        private KnowledgeItem(Project project, Reference parentReference, KnowledgeItem template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
        {
            this._valueData = template._valueData.Clone(this);
            this._reference = parentReference;

            // Must run after the value data is cloned, because the copied type decides whether
            // collections exist, and before the AddItemRange calls below, which need those
            // collections. A ReferenceProperty template has null collections, and the != null
            // checks skip them.
            BeginInitialize();

            if (!LinkedResource.IsNullOrEmpty(template._address))
                this._address = template._address.Clone(this, options.LinkedResourceCloneOption, false);

            // Categories are cloned together with their parent path through ClonePool, so the
            // category hierarchy exists in the target project.
            if (options.CloneKnowledgeItemCategories && template._categories != null && template._categories.Any())
                this._categories.AddItemRange(ClonePool.Instance.CloneCategoriesWithParentPath(template._categories, project, options).Cast<Category>());

            if (options.CloneKnowledgeItemGroups && template._groups != null && template._groups.Any())
                this._groups.AddItemRange(template._groups.CloneCollection(project, options));

            if (options.CloneKnowledgeItemKeywords && template._keywords != null && template._keywords.Any())
                this._keywords.AddItemRange(template._keywords.CloneCollection(project, options));

            // Creation and modification info is copied from the template unless a new id is
            // created and UpdateCreationAndModificationInfo is set. Only that combination keeps
            // the fresh values from the base constructor.
            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
                this.CloneCreationAndModificationInfo(template);
        }

        #endregion Constructors

        #region Methods

        #region Internal

        /// <summary>
        /// Can be called more than once. LazyInitializer.EnsureInitialized keeps any collection
        /// that already exists, so a constructor call followed by OnDeserializing does not replace
        /// the filled collections. ReferenceProperty items get no collections.
        /// </summary>
        internal void BeginInitialize()
        {
            if (this.KnowledgeItemType != KnowledgeItemType.ReferenceProperty)
            {
                LazyInitializer.EnsureInitialized(ref this._categories, () =>
                {
                    return new KnowledgeItemCategoryCollection(this);
                });

                LazyInitializer.EnsureInitialized(ref this._groups, () =>
                {
                    return new KnowledgeItemGroupCollection(this);
                });

                LazyInitializer.EnsureInitialized(ref this._keywords, () =>
                {
                    return new KnowledgeItemKeywordCollection(this);
                });
            }
        }

        /// <summary>
        /// Gets or sets the link to an associated resource (accessible through <see cref="ZenlaNia.Citavi.LinkedResource.AbsolutePath"/>).
        /// </summary>
        public LinkedResource Address
        {
            // Creates an Empty LinkedResource parented to this item on first read, so the getter
            // never returns null. Creating it raises no change notification.
            get
            {
                return LazyInitializer.EnsureInitialized(ref _address, () =>
                {
                    _address = new LinkedResource(LinkedResourceType.Empty, null, null, null);
                    _address.ParentInternal = this;
                    return _address;
                });
            }

            // Normalizes before comparing: null becomes an Empty resource, a resource without a
            // parent is adopted, and a resource owned by another entity is cloned as a copy, so
            // one LinkedResource is never parented to two items. Only after that is equality
            // checked.
            set
            {
                if (value == null)
                    value = new LinkedResource(LinkedResourceType.Empty, null, null, null);

                if (value.ParentInternal == null)
                    value.ParentInternal = this;
                else if (value.ParentInternal != this)
                    value = value.Clone(this, LinkedResourceCloneOption.Copy, false);

                if (value.Equals(_address)) return;

                var oldValue = _address;

                _address = value;

                // Attaching starts only for bound items. Unbound items just store the resource.
                if (this.IsBound)
                {
                    _address.AttachAsync(false);
                }

                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.Address, oldValue);
                // Runs after the Address notification. In automatic mode, BuildAutoCoreStatement
                // derives a File item's core statement from the new address.
                this.UpdateCoreStatement();
            }
        }

        /// <summary>
        /// Gets the <see cref="KnowledgeItemCategoryCollection"/> for this <see cref="KnowledgeItem"/>.
        /// </summary>
        public KnowledgeItemCategoryCollection Categories
        {
            // Returns the field unchanged, which is null for ReferenceProperty items.
            get { return this._categories; }
        }

        /// <summary>
        /// Gets or sets the extract.
        /// </summary>
        public string CoreStatement
        {
            get
            {
                return this._valueData.CoreStatement;
            }

            // Cleans the value before the ordinal comparison, so a case-only difference counts as
            // a change. The update type is left alone, and UpdateCoreStatement also writes through
            // this setter.
            set
            {
                value = KnowledgeItemPropertyDescriptor.CoreStatement.Clean(value);

                if (string.CompareOrdinal(value, this._valueData.CoreStatement) != 0)
                {
                    var oldValue = this._valueData.CoreStatement;

                    this._valueData.CoreStatement = value;

                    this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.CoreStatement, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the "CoreStatement" (extract) update type.
        /// </summary>
        public UpdateType CoreStatementUpdateType
        {
            get
            {
                // Subheadings always report Manual whatever is stored, so UpdateCoreStatement
                // never overwrites their core statement.
                if (this._valueData.KnowledgeItemType == KnowledgeItemType.Subheading)
                    return UpdateType.Manual;

                return this._valueData.CoreStatementUpdateType;
            }
            // A subheading cannot be switched to Automatic; the value is forced back to Manual.
            // Switching another kind to Automatic regenerates the core statement at once, so
            // listeners see the CoreStatement change before the CoreStatementUpdateType change.
            set
            {
                if (this._valueData.KnowledgeItemType == KnowledgeItemType.Subheading)
                    value = UpdateType.Manual;

                if (value == this._valueData.CoreStatementUpdateType)
                    return;

                var oldValue = this._valueData.CoreStatementUpdateType;

                this._valueData.CoreStatementUpdateType = value;

                if (value == UpdateType.Automatic)
                    UpdateCoreStatement();

                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType, oldValue);
            }
        }

        /// <summary>
        /// Gets the full name representation of a <see cref="KnowledgeItem"/>.
        /// </summary>
        public override string FullName
        {
            get
            {
                // Reads the stored plain text field directly and not the Text getter, so no plain
                // text is derived from RTF or HTML here.
                if (this.KnowledgeItemType == KnowledgeItemType.Text)
                    return _valueData.TextText;

                return this.ToString();
            }
        }

        /// <summary>
        /// Gets a collection of the groups this <see cref="KnowledgeItem"/> is added to.
        /// </summary>
        public KnowledgeItemGroupCollection Groups
        {
            get
            {
                // KnowledgeItemGroupCollection is sorted based on group names.
                // If these names might have changed, the collection needs to be notified so that it re-sorts it.
                if (!_groups.AutoSort)
                {
                    // AutoSort is switched on inside a Suspend/Resume pair. After the first read
                    // AutoSort stays on, and later reads skip this block.
                    _groups.SuspendNotification();
                    _groups.AutoSort = true;
                    _groups.ResumeNotification(false, false);
                }

                return this._groups;
            }
        }

        /// <summary>
        /// Gets or sets the image description.
        /// </summary>
        public string ImageDescription
        {
            get
            {
                return this._valueData.ImageDescription;
            }

            set
            {
                // Same pattern as CoreStatement: clean the value, compare ordinally, then store it
                // and notify with the old value.
                value = KnowledgeItemPropertyDescriptor.ImageDescription.Clean(value);

                if (string.CompareOrdinal(value, this._valueData.ImageDescription) != 0)
                {
                    var oldValue = this._valueData.ImageDescription;

                    this._valueData.ImageDescription = value;

                    this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.ImageDescription, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets if the instance is bound to a project and if its collection contains the instance.
        /// </summary>
        public override bool IsBound
        {
            // A mirror item counts as bound when its reference is bound and holds this exact
            // instance in the matching slot (abstract, evaluation or table of contents). Every
            // other item counts as bound when the project's AllKnowledgeItems contains it. The
            // mirror branches dereference _reference, so they need a parent reference.
            get
            {
                switch (this.MirrorsReferencePropertyId)
                {
                    case Metadata.ReferencePropertyId.Abstract:
                        #region Abstract

                        return _reference.IsBound && object.ReferenceEquals(_reference._abstract, this);

                        #endregion Abstract
                    case Metadata.ReferencePropertyId.Evaluation:
                        #region Evaluation

                        return _reference.IsBound && object.ReferenceEquals(_reference._evaluation, this);

                        #endregion Evaluation
                    case Metadata.ReferencePropertyId.TableOfContents:
                        #region TableOfContents

                        return _reference.IsBound && object.ReferenceEquals(_reference._tableOfContents, this);

                        #endregion TableOfContents
                    default:
                        return this.Project.AllKnowledgeItems.Contains(this);
                }
            }
        }

        /// <summary>
        /// Gets a collection of the keywords this <see cref="KnowledgeItem"/> is associated with.
        /// </summary>
        public KnowledgeItemKeywordCollection Keywords
        {
            get
            {
                // KnowledgeItemKeywordCollection is sorted based on keyword names.
                // If these names might have changed, the collection needs to be notified so that it re-sorts it.
                if (!_keywords.AutoSort)
                {
                    // Same lazy AutoSort switch as in Groups, applied to the keyword collection.
                    _keywords.SuspendNotification();
                    _keywords.AutoSort = true;
                    _keywords.ResumeNotification(false, false);
                }

                return this._keywords;
            }
        }

        /// <summary>
        /// Gets the type of the knowledge item.
        /// </summary>
        public KnowledgeItemType KnowledgeItemType
        {
            get
            {
                return _valueData.KnowledgeItemType;
            }
        }

        /// <summary>
        /// If this is not <see cref="ReferencePropertyId.None"/>, the content of this property (usually an Abstract field)
        /// is mirrored in this <see cref="KnowledgeItem"/>.
        /// </summary>
        public Metadata.ReferencePropertyId MirrorsReferencePropertyId
        {
            get
            {
                // Has no public setter. The value is set only by the internal constructor and by
                // the data contract properties.
                return this._valueData.MirrorsReferencePropertyId;
            }
        }

        /// <summary>
        /// Gets or sets the page reference of the <see cref="KnowledgeItem"/>.
        /// </summary>
        public PageRange PageRange
        {
            get
            {
                return this._valueData.PageRange;
            }

            set
            {
                // Compared with PageRange.Equals. Unlike the string setters, no cleaning runs
                // before the comparison.
                if (value.Equals(this._valueData.PageRange))
                    return;

                var oldValue = this._valueData.PageRange;

                this._valueData.PageRange = value;

                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.PageRange, oldValue);
            }
        }

        /// <summary>
        /// Gets the quotation index.
        /// </summary>
        public int QuotationIndex
        {
            get
            {
                // Items without a reference return int.MaxValue. Otherwise the result is the
                // item's position in the reference's Quotations collection.
                if (_reference == null)
                    return int.MaxValue;

                return _reference.Quotations.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets or sets the way in which the text was taken over.
        /// </summary>
        /// <remarks>
        /// Quotations can be direct or indirect, but they can also be a comment, a quick reference
        /// or a summary.
        /// </remarks>
        public QuotationType QuotationType
        {
            get
            {
                // The getter repairs its own data: a Text item with a reference but None stored is
                // switched to DirectQuotation in place, without a change notification.
                if (this._valueData.QuotationType == QuotationType.None && this._reference != null && this._valueData.KnowledgeItemType == KnowledgeItemType.Text)
                {
                    this._valueData.QuotationType = QuotationType.DirectQuotation;
                }

                return this._valueData.QuotationType;
            }

            set
            {
                // The equality check runs before the validation, so setting None on a thought is a
                // silent no-op, while any other value on a thought or a File item throws.
                if (value == this._valueData.QuotationType)
                    return;

                if (this._reference == null || this._valueData.KnowledgeItemType == KnowledgeItemType.File)
                    throw new ArgumentException("QuotationType can only be set on a text quotation.");

                var oldValue = this._valueData.QuotationType;

                this._valueData.QuotationType = value;

                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.QuotationType, oldValue);
            }
        }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        public Reference Reference
        {
            get
            {
                return this._reference;
            }
        }


        /// <summary>
        /// Gets or sets whether the quotation was flagged with a given priority.
        /// </summary>
        /// <remarks>
        /// 0: not flagged as important
        /// 1-3: flagged with increasing priority, where 3 denotes the highest relevance
        /// </remarks>
        public short Relevance
        {
            get
            {
                return this._valueData.Relevance;
            }

            set
            {
                // No range check runs here. The 0–3 scale in the remarks is not enforced by this
                // setter.
                if (value == this._valueData.Relevance)
                    return;

                var oldValue = this._valueData.Relevance;
                this._valueData.Relevance = value;
                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.Relevance, oldValue);
            }
        }


        /// <summary>
        /// Gets the reserved data.
        /// </summary>
        internal XmlDocument ReservedData
        {
            // Parses the stored XML string on first use and caches the document. An empty string
            // gives null, and a parse failure is sent to telemetry and also gives null.
            get
            {
                if (_reservedData != null)
                    return _reservedData;

                string reservedData = _valueData.ReservedData;

                if (string.IsNullOrEmpty(reservedData))
                    return null;

                try
                {
                    _reservedData = new XmlDocument();
                    _reservedData.LoadFromString(reservedData);
                    return _reservedData;
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets/Sets a list of Guids which identify static content.
        /// </summary>
        public IEnumerable<Guid> StaticIds
        {
            get
            {
                return this._valueData.StaticIds;
            }
            // Removes duplicates before storing, so {A, B, A} is stored as {A, B}. Distinct is
            // lazy and is evaluated by AddRange after Clear. A null argument throws from Distinct.
            internal set
            {
                var distinctValues = value.Distinct();
                this._valueData.StaticIds.Clear();
                this._valueData.StaticIds.AddRange(distinctValues);
            }
        }

        /// <summary>
        /// Gets or sets the content of a thought or the quoted text for a quotation.<br/>
        /// Trimmed for whitespace and carriage returns.
        /// </summary>
        public string Text
        {
            // Returns the cached plain text when present. Otherwise it derives plain text from the
            // source format and stores it in TextText without any notification. A Text source with
            // empty text, or an unknown format, gives an empty string.
            get
            {
                if (!string.IsNullOrEmpty(_valueData.TextText))
                {
                    return _valueData.TextText;
                }

                switch (TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        string rtf = _valueData.TextRtf;

                        // RTF without content gives an empty string and nothing is cached.
                        if (!RtfUtility.HasRtfContent(rtf))
                        {
                            return string.Empty;
                        }

                        _valueData.TextText = RtfUtility.RtfToPlainText(rtf);
                        return _valueData.TextText;

                    case TextFormat.Html:
                        if (string.IsNullOrEmpty(_valueData.TextHtml))
                        {
                            return string.Empty;
                        }

                        _valueData.TextText = RtfUtility.HtmlToPlainTextNUglify(_valueData.TextHtml, false, true);
                        return _valueData.TextText;

                    default:
                        return string.Empty;
                }
            }

            set
            {
                // Cleans the value, then compares it ordinally. On a change, the HTML and RTF
                // caches are cleared so their getters later rebuild them from the new plain text,
                // and the source format becomes Text.
                value = KnowledgeItemPropertyDescriptor.Text.Clean(value);

                if (value.Equals(this._valueData.TextText, StringComparison.Ordinal)) return;
                var oldValue = this._valueData.TextText;
                this._valueData.TextText = value;
                this._valueData.TextHtml = string.Empty;
                this._valueData.TextRtf = string.Empty;

                var oldTextFormat = _valueData.TextSourceTextFormat;
                _valueData.TextSourceTextFormat = TextFormat.Text;

                // Notification order is Text, then TextSourceTextFormat when it changed, then the
                // core statement update for items that are not mirrors.
                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.Text, oldValue);

                if (oldTextFormat != _valueData.TextSourceTextFormat)
                    this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextSourceTextFormat, oldTextFormat);

                if (this.MirrorsReferencePropertyId == Metadata.ReferencePropertyId.None)
                    this.UpdateCoreStatement();
            }
        }
        public string TextHtml
        {
            // Returns cached HTML when present. An Rtf source is converted through a document and
            // the result cached. A Text source returns the plain text as it is, without conversion
            // or caching. An Html source with an empty cache returns the stored value.
            get
            {
                if (!string.IsNullOrEmpty(_valueData.TextHtml))
                {
                    return _valueData.TextHtml;
                }

                switch (TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        string rtf = _valueData.TextRtf;

                        if (!RtfUtility.HasRtfContent(rtf))
                        {
                            return string.Empty;
                        }

                        var mDoc = RtfUtility.RtfToDocument(rtf);
                        _valueData.TextHtml = RtfUtility.DocumentToHtml(mDoc);
                        break;

                    case TextFormat.Text:
                        return _valueData.TextText;
                }

                return _valueData.TextHtml;
            }

            // Stores HTML by converting it to RTF and assigning TextRtf. Afterwards the source
            // format is Rtf or Text, depending on complexity, never Html, and the change is
            // announced as a TextRtf change.
            set
            {
                if (value == null)
                    value = string.Empty;

                var mDoc = RtfUtility.HtmlToDocument(value);
                TextRtf = RtfUtility.DocumentToRtf(mDoc);
            }
        }

        /// <summary>
        /// Gets the "Text" complexity level of a <see cref="KnowledgeItem"/>.<br/>
        /// Only applicable for text quotations and thoughts.
        /// </summary>
        public ComplexityLevel TextComplexity
        {
            get
            {
                return this._valueData.TextComplexity;
            }

            // Raises a TextComplexity change only when the value differs. Nothing else is
            // recomputed.
            internal set
            {
                if (value == this._valueData.TextComplexity)
                    return;

                var oldValue = this._valueData.TextComplexity;
                this._valueData.TextComplexity = value;

                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextComplexity, oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the RTF equivalent string of a <see cref="KnowledgeItem"/>.
        /// </summary>
        public string TextRtf
        {
            // Builds and caches missing RTF: from the plain text for a Text source, and for an
            // Html source from the HTML, or from the plain text when the HTML is empty. An Rtf
            // source with empty RTF returns the stored value as it is.
            get
            {
                if (!string.IsNullOrEmpty(_valueData.TextRtf))
                {
                    return _valueData.TextRtf;
                }

                switch (TextSourceTextFormat)
                {
                    case TextFormat.Text:
                        _valueData.TextRtf = RtfUtility.DocumentToRtf(RtfUtility.PlainTextToDocument(_valueData.TextText, true));
                        break;
                    case TextFormat.Html:
                        if (string.IsNullOrEmpty(_valueData.TextHtml))
                        {
                            var mDoc = RtfUtility.PlainTextToDocument(_valueData.TextText, true);
                            _valueData.TextRtf = RtfUtility.DocumentToRtf(mDoc);
                        }
                        else
                        {
                            var mDoc = RtfUtility.HtmlToDocument(_valueData.TextHtml);
                            string rtfResult = RtfUtility.DocumentToRtf(mDoc);

                            _valueData.TextRtf = rtfResult;
                        }
                        break;
                }

                return _valueData.TextRtf;
            }

            // Null becomes empty, and an unchanged string returns at once. The new RTF is parsed
            // and cleaned before anything is decided, and the old RTF is parsed only for the empty
            // case below.
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value.Equals(this._valueData.TextRtf, StringComparison.Ordinal)) return;
                var mDoc = RtfUtility.RtfToDocument(value);
                RtfUtility.Clean(mDoc);

                bool hasRtfContent = RtfUtility.HasContent(mDoc);

                var oldValue = this._valueData.TextRtf;
                var oldTextFormat = _valueData.TextSourceTextFormat;
                var oldComplexity = _valueData.TextComplexity;

                var oldDoc = string.IsNullOrEmpty(_valueData.TextRtf) ? null : RtfUtility.RtfToDocument(_valueData.TextRtf);

                // Early exit: the new RTF has no content, there is no plain text, and the old RTF
                // had no content either. Assigning empty RTF to a fresh item therefore changes
                // nothing and raises no events.
                if (!hasRtfContent && string.IsNullOrEmpty(_valueData.TextText))
                {
                    if (oldDoc == null || !RtfUtility.HasContent(oldDoc))
                        return;
                }

                if (hasRtfContent)
                {
                    RtfUtility.TrimBlankParagraphs(mDoc);
                    // Plain text is taken from the trimmed document and cleaned the same way the
                    // Text setter cleans, so both paths store comparable plain text.
                    string newPlainText = KnowledgeItemPropertyDescriptor.Text.Clean(RtfUtility.DocumentToPlainText(mDoc));

                    if (!newPlainText.Equals(this._valueData.TextText, StringComparison.Ordinal))
                    {
                        this._valueData.TextText = newPlainText;
                    }

                    string trimmedString = RtfUtility.DocumentToRtf(mDoc);

                    // RTF longer than 64000 characters is not kept. The item keeps only the
                    // derived plain text and becomes Simple, so the source format below becomes
                    // Text. A 70000-character RTF therefore leaves TextRtf empty.
                    if (trimmedString.Length > 64000)
                    {
                        // the RTF is too long => discard.
                        _valueData.TextRtf = string.Empty;
                        _valueData.TextComplexity = ComplexityLevel.Simple;
                    }
                    else
                    {
                        _valueData.TextRtf = trimmedString;
                        // Complexity comes from the document. A Simple result still keeps the RTF,
                        // but the source format below becomes Text.
                        _valueData.TextComplexity = RtfUtility.GetComplexityLevel(mDoc);
                    }
                }
                else
                {
                    // The new RTF is empty, but the item had text or RTF before, so all text forms
                    // are cleared.
                    _valueData.TextText = string.Empty;
                    _valueData.TextRtf = string.Empty;
                    _valueData.TextComplexity = ComplexityLevel.Simple;
                }

                // The HTML cache is always dropped. The TextHtml getter rebuilds it from RTF on
                // demand.
                _valueData.TextHtml = string.Empty;
                _valueData.TextSourceTextFormat = _valueData.TextComplexity == ComplexityLevel.Simple ? TextFormat.Text : TextFormat.Rtf;
                
                // Notification order is TextRtf, then TextSourceTextFormat and TextComplexity when
                // they changed, then the core statement update for items that are not mirrors.
                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextRtf, oldValue);

                if (oldTextFormat != _valueData.TextSourceTextFormat)
                    this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextSourceTextFormat, oldTextFormat);

                if (oldComplexity != _valueData.TextComplexity)
                    this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextComplexity, oldComplexity);

                if (this.MirrorsReferencePropertyId == Metadata.ReferencePropertyId.None)
                    this.UpdateCoreStatement();
            }
        }

        /// <summary>
        /// Gets or sets the original text format of the KnowledgeItem
        /// </summary>
        public TextFormat TextSourceTextFormat
        {
            get
            {
                return this._valueData.TextSourceTextFormat;
            }

            // Only relabels the source format. No content is converted, so callers must make sure
            // the matching text form exists.
            internal set
            {
                if (value == this._valueData.TextSourceTextFormat)
                    return;

                var oldValue = this._valueData.TextSourceTextFormat;
                this._valueData.TextSourceTextFormat = value;
                this.OnPropertyChanged(KnowledgeItemPropertyDescriptor.TextSourceTextFormat, oldValue);
            }
        }

        /// <summary>
        /// Auto-Generates a core statement.
        /// </summary>
        /// <returns>string</returns>
        public string BuildAutoCoreStatement()
        {
            // For File items, the result is the address formatted as a resource identifier, or
            // empty when there is no address. The field is checked directly, so no empty address
            // is created as a side effect.
            if (this.KnowledgeItemType == KnowledgeItemType.File)
            {
                if (LinkedResource.IsNullOrEmpty(_address))
                    return string.Empty;

                return this.Address.ToString(UriFormatStyle.ResourceIdentifier, false);
            }
            else
            {
                // Other kinds shorten Text with the limit argument 8. If the shortened text is
                // "Foo bar", the result is "Foo bar" followed by a non-breaking space and "…". A
                // result that already ends in "…" is returned unchanged.
                string baseText = ShortTitleHelper.Shorten(this.Text, 8);

                if (string.IsNullOrEmpty(baseText))
                    return string.Empty;

                if (baseText.EndsWith("…"))
                    return baseText;

                return baseText + "\u00A0…";
            }
        }

        /// <summary>
        /// Compares the current instance with another item.
        /// This method uses the sorting order to determine whether
        /// the item is greater or smaller than one another.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(KnowledgeItem other)
        {
            // simple check first
            if (other == null)
                return 1;

            // Same instance gives 0 before any comparer runs.
            if (object.ReferenceEquals(other, this))
                return 0;

            // Both flags are true when the respective item has no reference. Two items without a
            // reference sort by core statement, and an item without a reference sorts before one
            // with a reference.
            var iHaveReference = this.Reference == null;
            var objHasReference = other.Reference == null;

            // order by core statement
            if (iHaveReference && objHasReference)
            {
                return KnowledgeItemComparer.CoreStatementAlphabetic.Compare(this, other);
            }
            // items with a reference come last
            else if (iHaveReference && !objHasReference)
            {
                return -1;
            }
            // items with a reference come last
            else if (!iHaveReference && objHasReference)
            {
                return 1;
            }

            // File counts together with Text here. Two such items compare by reference, then page
            // range, then quotation index, then creation date. If either item is a Subheading or
            // ReferenceProperty, the core statement decides.
            var iamTypeText = this._valueData.KnowledgeItemType == KnowledgeItemType.File || this._valueData.KnowledgeItemType == KnowledgeItemType.Text;
            var otherIsTypeText = other._valueData.KnowledgeItemType == KnowledgeItemType.File || other._valueData.KnowledgeItemType == KnowledgeItemType.Text;

            if (iamTypeText && otherIsTypeText)
            {
                var compareValueReference = Metadata.KnowledgeItemPropertyDescriptor.Reference.Compare(this, other);

                if (compareValueReference != 0)
                    return compareValueReference;

                // page range
                var compareValue = Metadata.KnowledgeItemPropertyDescriptor.PageRange.Compare(this, other);

                if (compareValue != 0)
                    return compareValue;

                // sort items by quotation index in reference
                var iQuoteIndex = this._reference?._quotations.Contains(this) == false ? int.MaxValue : _dataContractQuotationIndex != null ? (int)_dataContractQuotationIndex : int.MaxValue;
                var objQuoteIndex = other._reference?._quotations.Contains(other) == false ? int.MaxValue : other._dataContractQuotationIndex != null ? (int)other._dataContractQuotationIndex : int.MaxValue;

                // Each index is taken from _dataContractQuotationIndex. It is int.MaxValue when
                // that value is unset or when the item is missing from its reference's
                // _quotations. For example, an item with index 2 sorts before one whose index is
                // unset.
                compareValue = iQuoteIndex.CompareTo(objQuoteIndex);

                if (compareValue != 0)
                    return compareValue;

                // fallback to date created
                return Metadata.KnowledgeItemPropertyDescriptor.CreatedOn.Compare(this, other);
            }

            // use core statement

            return KnowledgeItemComparer.CoreStatementAlphabetic.Compare(this, other);
        }

        /// <summary>
        /// Formats the <see cref="KnowledgeItem"/> as tex source code.
        /// </summary>
        /// <param name="includeCoreStatement"></param>
        /// <param name="asFootnote"></param>
        /// <returns></returns>
        internal string FormatAsTeX(bool includeCoreStatement, bool asFootnote)
        {
            // The whole formatting runs inside try. Any exception is sent to telemetry and the
            // method returns an empty string.
            try
            {
                var result = new StringBuilder();

                // Generating a missing BibTeX key changes the parent reference as a side effect of
                // formatting.
                if (this._reference != null && string.IsNullOrEmpty(this._reference.BibTeXKey))
                    this._reference.GenerateBibTeXKey(false);

                string refkey = this._reference == null ? string.Empty : this._reference.BibTeXKey;

                // The citation uses the first configured cite command, with the reference key and
                // FormatTeXPageRange. It is empty when no cite command is configured or the key is
                // empty.
                string retCitation = (this.Project.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.Count() > 0 && !string.IsNullOrEmpty(refkey)) ?
                    ((CiteCommand)this.Project.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.First()).Format(refkey, FormatTeXPageRange()) : string.Empty;

                var quoteCommand = (Citations.LaTeXQuoteCommand)this.Project.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands.ActiveTeXCommand;

                // The footnote wrapper is added only around a non-empty citation.
                if (asFootnote && !string.IsNullOrEmpty(retCitation))
                    retCitation = string.Format(@"\footnote{{{0}}}", retCitation);

                // attachment file
                if (_valueData.KnowledgeItemType == KnowledgeItemType.File)
                {
                    // File items always get the \protect prefix, even when the citation is empty.
                    retCitation = string.Format(@"\protect{0}", retCitation);

                    // image file
                    if (this.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || this.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote ||
                        this.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || this.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)
                    {
                        // Only attachment and file-URI resources are resolved to a local file. A
                        // missing file, or an extension outside the image list, leaves the body
                        // empty.
                        var localFile = UriUtility.GetFileInfo(this.Address.Resolve());

                        if (localFile.Exists)
                        {
                            var fileType = localFile.Extension.ToLowerInvariant();
                            switch(fileType)
                            {
                                case ".bmp":
                                case ".gif":
                                case ".jpg":
                                case ".jpeg":
                                case ".png":
                                case ".tiff":

                                    string newLocalFile = "";

                                    // The target sits in the Images subfolder of the TeX project
                                    // folder, with spaces removed from the file name, so "My
                                    // Pic.png" becomes Images/MyPic.png.
                                    newLocalFile = Path.Combine(Path.Combine(Project.Engine.Settings.BibTeXCitationKey.TeXProjectFolder, "Images"), localFile.Name.Replace(" ", string.Empty));

                                    bool isImageLargerThenPage = false;
                                    bool isImageWiderThenPage = false;

                                    #region Image Processing

                                    using (Image image = Image.FromFile(localFile.FullName))
                                    {
                                        // Images that are not PNG or JPEG are saved as PNG under
                                        // the changed extension, so scan.tiff becomes
                                        // Images/scan.png. Existing target files are never
                                        // overwritten.
                                        if (fileType != ".png" && fileType != ".jpg" && fileType != ".jpeg")
                                        {
                                            // image is not png or jpeg, save it as png file

                                            newLocalFile = Path.ChangeExtension(newLocalFile, "png");

                                            if (!File.Exists(newLocalFile))
                                                image.Save(newLocalFile, ImageFormat.Png);

                                        }
                                        else
                                        {
                                            // Copies only when the target is absent, creating the
                                            // Images folder first when needed.
                                            if (!File.Exists(newLocalFile))
                                            {
                                                //Make sure the destination folder exists
                                                var newFileInfo = new FileInfo(newLocalFile);

                                                if (!newFileInfo.Directory.Exists)
                                                {
                                                    newFileInfo.Directory.Create();
                                                }

                                                localFile.CopyTo(newLocalFile, true);
                                        }
                                        }

                                        try
                                        {
                                            // Reads A4 from the printer settings. PaperSize
                                            // dimensions are in hundredths of an inch and are
                                            // compared with the image's pixel size. Any failure,
                                            // such as a missing printer, is sent to telemetry,
                                            // both flags stay false, and the image is included
                                            // without size options.
                                            PrinterSettings MyPrinterSettings = new PrinterSettings();

                                            foreach (System.Drawing.Printing.PaperSize paperSize in MyPrinterSettings.PaperSizes)
                                            {
                                                if (paperSize.Kind == PaperKind.A4)
                                                {
                                                    if (paperSize.Width < image.Width)
                                                    {
                                                        //oh-oh the image is wider then the A4 paper...

                                                        isImageWiderThenPage = true;
                                                    }

                                                    // Only the first A4 entry is checked: the width flag
                                                    // is set first, and the loop ends whichever way the
                                                    // height check goes.
                                                    if (paperSize.Height >= image.Height)
                                                    {
                                                        //the image will also fit on one page
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        //the image is larger then the default PaperSize.
                                                        isImageLargerThenPage = true;


                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Telemetry.TrackException(ex);
                                        }
                                    }

                                    // A tall image gets height=\textheight, plus width=\textwidth
                                    // when it is also wide. A wide image alone gets
                                    // width=\textwidth. For example, a tall and wide image gives
                                    // \includegraphics[height=\textheight,
                                    // width=\textwidth]{Images/x.png}.
                                    if (isImageLargerThenPage || isImageWiderThenPage)
                                    {
                                        result.Append(@"\includegraphics[");

                                        if (isImageLargerThenPage)
                                        {
                                            result.Append("height=\\textheight");

                                            if (isImageWiderThenPage)
                                            {
                                                result.Append(", width=\\textwidth");
                                            }
                                        }
                                        else
                                        {
                                            result.Append("width=\\textwidth");
                                        }

                                        result.Append("]{Images/");
                                    }
                                    else
                                    {
                                        result.Append(@"\includegraphics{Images/");
                                    }

                                    result.Append(Path.GetFileName(newLocalFile));

                                    #endregion Image Processing

                                    result.Append("}");

                                    // The caption is the core statement, with a resource text as
                                    // fallback when the core statement is empty.
                                    string imageCaption = this.CoreStatement;

                                    if (string.IsNullOrEmpty(imageCaption))
                                        imageCaption = Resources.Strings.CoreStatementMissing_File;

                                    result.Append(@"\caption{" + imageCaption + "}\r\n");
                                    break;


                            }
                        }
                    }
                }
                else
                {
                    #region Text

                    // Text branch: an optional core statement paragraph, then TeX built from
                    // TextRtf. Reading TextRtf may generate and cache RTF from plain text or HTML.
                    if (includeCoreStatement)
                    {
                        string text = this.CoreStatement;

                        if (string.IsNullOrEmpty(text))
                            text = Resources.Strings.CoreStatementMissing_Text;

                        result.Append("\r\n" + text + "\r\n\r\n");
                    }

                    // plain text
                    var latexBuilder = new Citations.LaTeXBuilder(this.Project.Engine.Settings.BibTeXCitationKey.TeXProjectFolder);
                    result.Append(latexBuilder.BuildTeXFromRtf(this.TextRtf, this.Project.Engine.Settings.BibTeXCitationKey.UseLaTeXEncodingForKnowledgeItems));

                    #endregion Text
                }
                // Direct quotations, and None-type items that have a reference, go through the
                // active quote command. All other items are emitted as body~citation.
                if (_valueData.QuotationType == QuotationType.DirectQuotation || (_valueData.QuotationType == QuotationType.None && this.Reference != null))
                {
                    return quoteCommand.Format(result.ToString(), retCitation, "\r\n\r\n", (_valueData.KnowledgeItemType == KnowledgeItemType.File));
                }
                else
                {
                    return string.Format("{0}~{1}", result.ToString(), retCitation);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Formats the page range of the KnowledgeItem for TeX.
        /// </summary>
        /// <returns>string</returns>
        public string FormatTeXPageRange()
        {
            try
            {
                // An empty start page means there is no page reference, and the result is an empty
                // string.
                if (string.IsNullOrEmpty(this.PageRange.StartPage.ToString()))
                    return string.Empty;

                #region Type Handling

                string numberingScope = string.Empty;

                // Other maps to no scope. A type not listed here also leaves the scope empty.
                switch (this.PageRange.NumberingType)
                {
                    case NumberingType.Column:
                        numberingScope = Resources.TeX.LaTeXNumberingTypeColumn;
                        break;
                    case NumberingType.Other:
                        numberingScope = string.Empty;
                        break;
                    case NumberingType.Page:
                        numberingScope = Resources.TeX.LaTeXNumberingTypePages;
                        break;
                    case NumberingType.Paragraph:
                        numberingScope = Resources.TeX.LaTeXNumberingTypeParagraph;
                        break;
                    case NumberingType.Margin:
                        numberingScope = Resources.TeX.LaTeXNumberingTypeMargin;
                        break;
                }

                // When the scope resource contains '|', the segment after it is used for a range
                // whose start and end differ, and the segment before it in every other case. For
                // example, start 5 and end 7 take the second segment, while start 5 and end 5 take
                // the first.
                if (!string.IsNullOrEmpty(this.PageRange.StartPage.ToString()) && !string.IsNullOrEmpty(this.PageRange.EndPage.ToString()))
                {
                    // paragraph, line, footnote
                    if (!this.PageRange.StartPage.ToString().Equals(this.PageRange.EndPage.ToString(), StringComparison.OrdinalIgnoreCase) && numberingScope.Contains("|"))
                        numberingScope = numberingScope.Split('|')[1];
                    // page, column, margin
                    else
                    {
                        if (numberingScope.Contains("|"))
                            numberingScope = numberingScope.Split('|')[0];
                    }
                }
                else
                {
                    if (numberingScope.Contains("|"))
                        numberingScope = numberingScope.Split('|')[0];
                }

                #endregion Type Handling

                // The result is scope~range, with the range passed through the TeX translator.
                return string.Format("{0}~{1}", numberingScope, TeXTranslatorManager.TranslatePageRangeToLaTeX(this.PageRange.ToString()));
            }
            catch (Exception ex)
            {
                // On failure, a warning is sent to telemetry and the plain PageRange text is
                // returned instead.
                Telemetry.TrackException(ex, SeverityLevel.Warning);
                return this.PageRange.ToString();
            }
        }

        /// <summary>
        /// Returns the appropriate icon for the entity.
        /// </summary>
        public Bitmap GetIcon()
        {
            // Items without a reference get an icon by type (subheading, file or text thought).
            // Items with a reference use the file icon for File items and otherwise choose by
            // quotation type, falling back to the text quotation icon.
            if (_reference == null)
            {
                if (this._valueData.KnowledgeItemType == KnowledgeItemType.Subheading)
                    return Citavi.Properties.Resources.Subheading;
                if (this._valueData.KnowledgeItemType == KnowledgeItemType.File)
                    return Citavi.Properties.Resources.ThoughtFile;

                return Citavi.Properties.Resources.ThoughtTextOn;
            }

            if (this.KnowledgeItemType == KnowledgeItemType.File)
                return Citavi.Properties.Resources.QuotationFile;

            switch (_valueData.QuotationType)
            {
                case QuotationType.Comment:
                    return Citavi.Properties.Resources.QuotationComment;
                case QuotationType.IndirectQuotation:
                    return Citavi.Properties.Resources.QuotationIndirect;
                case QuotationType.QuickReference:
                    return Citavi.Properties.Resources.QuotationQuickReference;
                case QuotationType.Summary:
                    return Citavi.Properties.Resources.QuotationSummary;

                case QuotationType.DirectQuotation:
                default:
                    return Citavi.Properties.Resources.QuotationText;
            }
        }

        /// <summary>
        /// Gets the page range appendix.
        /// </summary>
        /// <returns>The page range appendix.</returns>
        public string GetPageRangeAppendix()
        {
            // Without a start page, the plain PageRange text is returned without parentheses.
            // Otherwise the result is " (scope+range)", or " (range)" for NumberingType.Other. The
            // default branch covers Page.
            string appendix = this.PageRange.ToString();

            if (!string.IsNullOrEmpty(this.PageRange.StartPage.ToString()))
            {
                string numberingScope = string.Empty;

                switch (this.PageRange.NumberingType)
                {
                    case NumberingType.Column:
                        numberingScope = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Column;
                        break;
                    case NumberingType.Margin:
                        numberingScope = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Margin;
                        break;
                    case NumberingType.Other:
                        numberingScope = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Other;
                        break;
                    case NumberingType.Paragraph:
                        numberingScope = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Paragraph;
                        break;

                    default:
                        numberingScope = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Page;
                        break;
                }

                appendix = PageRange.NumberingType == NumberingType.Other ? string.Format(" ({0})", appendix) : string.Format(" ({0}{1})", numberingScope, appendix);
            }

            return appendix;
        }

        /// <summary>
        /// Returns the value of the property whose ID is passed in as <see cref="KnowledgeItemPropertyId"/>.
        /// </summary>
        /// <remarks>
        /// If appropriate, you can cast the return value.
        /// For example, the return value's type for descendants of <see cref="KnowledgeItemPropertyId.CreatedOn"/>
        /// is <see cref="Nullable{DateTime}"/>, and a cast <c>(DateTime?)pKnowledgeItem.GetValue(KnowledgeItemPropertyId.CreatedOn)</c> is valid if
        /// the value of the property descendants of <see cref="KnowledgeItemPropertyId.CreatedOn"/> is not <c>null</c>.
        /// </remarks>
        public object GetValue(ZenlaNia.Citavi.Metadata.KnowledgeItemPropertyId propertyId)
        {
            // Delegates to the descriptor registered for the id, so the returned object has the
            // type that descriptor produces.
            return KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
        }

        /// <summary>
        /// Detaches every subscriber: the base events, the legacy event and CategoriesChanged.
        /// </summary>
        internal override void ReleaseEvents()
        {
            this.ReleaseBaseEvents();
            this.LegacyPropertyChanged = null;
            this._categoriesChanged = null;
        }

        /// <summary>
        /// Public form of the replacement. It always uses the Standard option, so collections are
        /// compared and taken over as well.
        /// </summary>
        public void ReplaceContentByEditItem(KnowledgeItem editItem, out bool change)
        {
            change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
        }

        /// <summary>
        /// Copies an edit item's content into this item. The types must match. The value data is
        /// swapped as a whole when any value differs; collections are synced unless only
        /// bibliographic information is synced; the address is compared separately. Each differing
        /// property is notified once at the end, and the result tells whether anything changed.
        /// </summary>
        internal bool ReplaceContentByEditItem(KnowledgeItem editItem, ReplaceContentByEditItemOption replaceContentOption, ZenlaNia.Collections.CitaviPropertyChangedEventArgs e = null)
        {
            if (_valueData.KnowledgeItemType != editItem._valueData.KnowledgeItemType)
                throw new InvalidOperationException("Cannot replace this KnowledgeItem with a KnowledgeItem of a different KnowledgeItemType.");

            var propertyPairsWithDifferentValues = _valueData.GetChanges(editItem._valueData).ToList();

            if (propertyPairsWithDifferentValues.Any())
            {
                this._valueData = editItem._valueData.Clone(this);

                // A triggering change is raised first with its real old value and removed from the
                // list, so the final loop does not raise it a second time.
                if (e != null)
                {
                    OnPropertyChanged((KnowledgeItemPropertyDescriptor)e.Property, e.OldValue);
                    propertyPairsWithDifferentValues.Remove((KnowledgeItemPropertyDescriptor)e.Property);
                }
            }

            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && _categories != null)
            {
                // Categories are compared by path, ignoring case, and not by id. Paths A and B
                // against a and b count as equal, so nothing is replaced.
                if (editItem.Categories.Count != _categories.Count || editItem.Categories.Any(editCategory => !_categories.Any(originalCategory => editCategory.GetPath(false).Equals(originalCategory.GetPath(false), StringComparison.OrdinalIgnoreCase))))
                {
                    propertyPairsWithDifferentValues.Add(KnowledgeItemPropertyDescriptor.Categories);
                    ReplaceContentByEditItemUtility.ReplaceContentByEditItem<Category, KnowledgeItem>(this, editItem, i => i.Categories, p => p.AllCategories, replaceContentOption, null, e == null);
                }
            }

            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation)
            {
                // Groups, and keywords below, are compared by id, using the options of
                // CollectionUtility.ContentEquals passed here.
                if (!CollectionUtility.ContentEquals<ICitaviEntity>(this._groups, editItem._groups, false, IdEqualityComparer.Default))
                {
                    propertyPairsWithDifferentValues.Add(KnowledgeItemPropertyDescriptor.Groups);
                    ReplaceContentByEditItemUtility.ReplaceContentByEditItem<Group, KnowledgeItem>(this, editItem, i => i.Groups, p => p.Groups, replaceContentOption, null, e == null);
                }
            }

            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation)
            {
                if (this._keywords != null)
                {
                    if (!CollectionUtility.ContentEquals<ICitaviEntity>(this._keywords, editItem._keywords, false, IdEqualityComparer.Default))
                    {
                        propertyPairsWithDifferentValues.Add(KnowledgeItemPropertyDescriptor.Keywords);
                        ReplaceContentByEditItemUtility.ReplaceContentByEditItem<Keyword, KnowledgeItem>(this, editItem, i => i.Keywords, p => p.Keywords, replaceContentOption, null, e == null);
                    }
                }
            }

            if (!LinkedResource.IsEqualSmart(this.Address, editItem.Address))
            {
                propertyPairsWithDifferentValues.Add(KnowledgeItemPropertyDescriptor.Address);

                // The edit item's LinkedResource instance itself is assigned, without a clone, and
                // marked Attached before the core statement is refreshed.
                this._address = editItem.Address;
                _address.LinkedResourceStatus = LinkedResourceStatus.Attached;

                this.UpdateCoreStatement();
            }

            // Categories, PageRange and QuotationIndex are notified without tracking. Every other
            // differing property is notified as a tracked change with a null old value.
            foreach (Metadata.KnowledgeItemPropertyDescriptor pair in propertyPairsWithDifferentValues)
            {
                switch (pair.PropertyId)
                {
                    case Metadata.KnowledgeItemPropertyId.Categories:
                    case Metadata.KnowledgeItemPropertyId.PageRange:
                    case Metadata.KnowledgeItemPropertyId.QuotationIndex:
                        OnPropertyChanged(pair, null, null, null, false);
                        break;

                    default:
                        OnPropertyChanged(pair, null);
                        break;
                }
            }

           return propertyPairsWithDifferentValues.Any();
        }

        /// <summary>
        /// Sets the image of the knowledge item.
        /// </summary>
        /// <param name="image"></param>
        public void SetImage(Image image)
        {
            // Saves the image as JPEG at a proposed local path, then assigns that path as the
            // address. The Address setter then notifies, attaches the file when the item is bound,
            // and refreshes the core statement.
            if (image == null) throw new ArgumentNullException("image");
            string filepath = AttachmentNameUtility.ProposeLocalFilePath(this, "jpg", true);
            image.Save(filepath, ImageFormat.Jpeg);
            this.Address = (LinkedResource)filepath;
        }

        /// <summary>
        /// Recursively ensures that the project association is properly set for this item and its owned sub-entities.<br/>
        /// </summary>
        /// <param name="project">The project with which this item is expected to be associated.</param>
        internal override void SetProject(Project project)
        {
            // The collections are moved to the project before the base entity. The null checks
            // cover ReferenceProperty items, which have no collections.
            if (this._categories != null) this._categories.SetProject(project);
            if (this._groups != null) this._groups.SetProject(project);
            if (this._keywords != null) this._keywords.SetProject(project);

            base.SetProject(project);
        }

        /// <summary>
        /// Sets the value of the property whose ID is passed in as <see cref="KnowledgeItemPropertyId"/> to the value passed in as <see langword="object"/>.<br/>
        /// Triggers the <see cref="KnowledgeItem.PropertyChanged"/> event and the <see cref="EntityCollection{T}.CollectionChanged"/> event.
        /// </summary>
        public void SetValue(Metadata.KnowledgeItemPropertyId propertyId, object value)
        {
            // Delegates to the property descriptor, so validation and notification follow that
            // property's own setter.
            KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
        }
        #endregion Internal

        #region Overrides

        /// <summary>
        /// Gets the string equivalent of the instance.
        /// </summary>
        public override string ToString()
        {
            // Mirror items return a fixed label with the mirrored property, such as
            // KnowledgeItem_Mirroring:Abstract. Other items return the core statement, or a
            // per-type placeholder when it is empty.
            if (this.KnowledgeItemType == KnowledgeItemType.ReferenceProperty)
                return string.Format("{0}_{1}:{2}", "KnowledgeItem", "Mirroring", this.MirrorsReferencePropertyId.ToString());

            if (string.IsNullOrEmpty(this.CoreStatement))
                return Resources.ResourceHelper.CoreStatementMissing(this.KnowledgeItemType.ToString());

            return this.CoreStatement;
        }
        #endregion Overrides

        /// <summary>
        /// Return the string representation of a <see cref="KnowledgeItem"/> with its page reference.
        /// </summary>
        public string ToStringWithPageRange()
        {
            // Prefixes "[page range] " when a start page exists, otherwise returns only the core
            // statement or its placeholder.
            var coreStatement = string.IsNullOrEmpty(this.CoreStatement) ? Resources.ResourceHelper.CoreStatementMissing(this.KnowledgeItemType.ToString()) : this.CoreStatement;

            return (string.IsNullOrEmpty(this.PageRange.StartPage.ToString()) ? string.Empty : string.Format("[{0}] ", this.PageRange)) + coreStatement;
        }

        /// <summary>
        /// Updates the core statement.
        /// </summary>
        private void UpdateCoreStatement()
        {
            // Goes through the CoreStatementUpdateType getter, so subheadings always stop here. A
            // new value is written through the public setter, so the change is notified and
            // tracked.
            if (this.CoreStatementUpdateType == UpdateType.Manual)
                return;

            string autoCoreStatement = this.BuildAutoCoreStatement();

            if (!autoCoreStatement.Equals(this.CoreStatement, StringComparison.Ordinal))
                this.CoreStatement = autoCoreStatement;
        }

        /// <summary>
        /// Applies when the stored format says Text but HTML is still present. The HTML is
        /// re-applied through TextHtml, and from there TextRtf, which recomputes plain text,
        /// complexity and source format. ModifiedBy and _modifiedOn are restored in finally, so the
        /// stamps stay as they were even if the conversion throws.
        /// </summary>
        internal void RepairMultiUserTextFormat()
        {
            if (this._valueData.TextSourceTextFormat != TextFormat.Text)
                return;

            if (string.IsNullOrEmpty(this._valueData.TextHtml))
                return;

            var html = this._valueData.TextHtml;
            var modifiedBy = this.ModifiedBy;
            var modifiedOn = this._modifiedOn;

            try
            {
                this.TextHtml = html;
            }
            finally
            {
                this.ModifiedBy = modifiedBy;
                this._modifiedOn = modifiedOn;
            }
        }

        /// <summary>
        /// Applies values received from other users. Undefined entries are skipped, and
        /// CoreStatementUpdateType goes through its descriptor so Automatic regenerates the core
        /// statement. Properties without a table field use SetValue, or SetValueInternal followed
        /// by a tracked notification. Properties with a table field write the raw database value
        /// and notify with the captured old value.
        /// </summary>
        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<KnowledgeItem>> propertyValues)
        {
            foreach (var propertyValue in propertyValues)
            {
                var property = (KnowledgeItemPropertyDescriptor)propertyValue.Property;

                switch (property.PropertyId)
                {
                    case (KnowledgeItemPropertyId.Undefined):
                        continue;

                    case (KnowledgeItemPropertyId.CoreStatementUpdateType):
                        property.SetValue(this, propertyValue.Value);
                        break;

                    default:
                        var tableField = property.CorrespondingTableFieldDescriptor;

                        if (tableField == null)
                        {
                            if (property.CanSetValue)
                            {
                                property.SetValue(this, propertyValue.Value);
                            }
                            else
                            {
                                property.SetValueInternal(this, propertyValue.Value);
                                OnPropertyChanged(property, null);
                            }
                        }
                        else
                        {
                            var oldValue = this.GetValue(property.PropertyId);
                            tableField.SetValueFromDb(this, propertyValue.Value);
                            OnPropertyChanged(property, oldValue);
                        }

                        break;
                }
            }

            // After any text-related update, the format is repaired and every form except the
            // source format is set to null, so the getters rebuild them on demand. A single
            // TextRtf notification then covers all of them.
            if (propertyValues.Where(propertyValue => propertyValue.Property == Metadata.KnowledgeItemPropertyDescriptor.Text ||
                                                          propertyValue.Property == Metadata.KnowledgeItemPropertyDescriptor.TextHtml ||
                                                          propertyValue.Property == Metadata.KnowledgeItemPropertyDescriptor.TextRtf ||
                                                          propertyValue.Property == Metadata.KnowledgeItemPropertyDescriptor.TextComplexity).Any())
            {
                RepairMultiUserTextFormat();

                switch (TextSourceTextFormat)
                {
                    case TextFormat.Text:
                        _valueData.TextHtml = null;
                        _valueData.TextRtf = null;
                        break;

                    case TextFormat.Html:
                        _valueData.TextRtf = null;
                        _valueData.TextText = null;
                        break;

                    case TextFormat.Rtf:
                        _valueData.TextHtml = null;
                        _valueData.TextText = null;
                        break;
                }

                OnPropertyChanged(Metadata.KnowledgeItemPropertyDescriptor.TextRtf, null);
            }
        }

        /// <summary>
        /// Dry run of UpdateMultiUserChanges. It uses the same descriptor or table-field dispatch
        /// but only asks WillUpdate, and Undefined entries are left out of the result.
        /// CoreStatementUpdateType gets no special case here.
        /// </summary>
        internal IEnumerable<(PropertyValuePair<KnowledgeItem> PropertyValue, bool WillUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<KnowledgeItem>> propertyValues)
        {
            var willUpdate = new List<(PropertyValuePair<KnowledgeItem> PropertyValue, bool WillUpdate)>();

            foreach (var propertyValue in propertyValues)
            {
                var property = (KnowledgeItemPropertyDescriptor)propertyValue.Property;

                if (property.PropertyId == KnowledgeItemPropertyId.Undefined)
                    continue;

                var tableField = (KnowledgeItemTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;

                if (tableField == null)
                    willUpdate.Add((propertyValue, property.WillUpdate(this, propertyValue.Value)));
                else
                    willUpdate.Add((propertyValue, tableField.WillUpdate(this, propertyValue.Value)));
            }

            return willUpdate;
        }

        /// <summary>
        /// Category collection edits become a tracked Categories change carrying the collection
        /// arguments. That change also fires CategoriesChanged through OnPropertyChanged.
        /// </summary>
        internal void Categories_CollectionChanged(object sender, CollectionChangedEventArgs<Category> e)
        {
            OnPropertyChanged(KnowledgeItemPropertyDescriptor.Categories, null, e, null, true);
        }

        /// <summary>
        /// Group collection edits become a tracked Groups change carrying the collection arguments.
        /// </summary>
        internal void Groups_CollectionChanged(object sender, CollectionChangedEventArgs<Group> e)
        {
            OnPropertyChanged(KnowledgeItemPropertyDescriptor.Groups, null, e, null, true);
        }

        /// <summary>
        /// Keyword collection edits become a tracked Keywords change carrying the collection
        /// arguments.
        /// </summary>
        internal void Keywords_CollectionChanged(object sender, CollectionChangedEventArgs<ZenlaNia.Citavi.Keyword> e)
        {
            OnPropertyChanged(KnowledgeItemPropertyDescriptor.Keywords, null, e, null, true);
        }

        #endregion Methods

        #region Interface implementations
        #region ICategorizable

        NotificationCollection<Category> ICategorizable.Categories => this.Categories;
        event EventHandler ICategorizable.CategoriesChanged
        {
            add => this._categoriesChanged += value;
            remove => this._categoriesChanged -= value;
        }

        /// <summary>
        /// Raises CategoriesChanged through Environment.SendEvent, but only when it has
        /// subscribers.
        /// </summary>
        private void OnCategoriesChanged(EventArgs e)
        {
            if (this._categoriesChanged != null)
                Environment.SendEvent(d => this._categoriesChanged.Invoke(this, e));
        }

        ICitaviPropertyDescriptor ICategorizable.Property => KnowledgeItemPropertyDescriptor.Categories;
        #endregion ICategorizable

        #region ICitaviEntity
        event EventHandler ICitaviEntity.PropertyChanged
        {
            // The non-generic entity event maps onto the base class delegate
            // _entityPropertyChanged.
            add => _entityPropertyChanged += value;
            remove => _entityPropertyChanged -= value;
        }

        /// <summary>
        /// To be called whenever an association with this entity from another entity is created, deleted, or changed, i.e., an entity relation having this entity as source or target was removed or added.
        /// </summary>
        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            // A link change is reported, untracked, only when at least one end of the link is
            // bound.
            if (entityLink.Source?.IsBound == true || entityLink.Target?.IsBound == true)
                OnPropertyChanged(KnowledgeItemPropertyDescriptor.EntityLinks, null, trigger, null, false);
        }

        #endregion ICitaviEntity

        #region IComparable

        /// <summary>
        /// Compares the current instance with another item.
        /// Uses a weak type comparison.
        /// Implemented IComparable&lt;T&gt;, use the strong compare method.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object obj)
        {
            // Another KnowledgeItem uses the typed comparison. Any other object, including null,
            // is compared through GetEntityCompareValue.
            var kiObj = obj as KnowledgeItem;

            if (kiObj != null)
            {
                return this.CompareTo(kiObj);
            }
            else
            {
                var entityObj = obj as ICitaviEntity;

                return GetEntityCompareValue(this).CompareTo(GetEntityCompareValue(entityObj));
            }
        }

        #endregion IComparable

        #region IDetachable
        /// <summary>
        /// Detached when the reference is detached. Otherwise an item without an address, or with
        /// Unknown status, is not detached. Attaching counts as detached, and so does Error without
        /// Attached: Error alone gives true, while Attached plus Error gives false.
        /// </summary>
        bool IDetachable.IsDetached()
        {
            if (((IDetachable)this.Reference)?.IsDetached() == true) return true;

            if (LinkedResource.IsNullOrEmpty(this._address)) return false;

            if (this._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Unknown)) return false;

            return this._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attaching) || (this._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) == false && this._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error));
        }
        #endregion
        #region IGroupable

        NotificationCollection<Group> IGroupable.Groups => this.Groups;

        ICitaviPropertyDescriptor IGroupable.Property => KnowledgeItemPropertyDescriptor.Groups;
        #endregion IGroupable

        #region IHasLinkedResourceInternal

        #region Properties
        CitaviEntity IHasLinkedResourceInternal.CitaviEntity
        {
            get { return this; }
        }

        CitaviFolder IHasLinkedResourceInternal.CitaviFolder
        {
            // Attachments of every knowledge item belong to the Attachments folder.
            get { return CitaviFolder.Attachments; }
        }

        #endregion Properties
        #region Methods

        void IHasLinkedResourceInternal.NotifyChange(bool track, bool updateModificationInfo)
        {
            // Lets the linked resource report its own changes as an Address change, passing
            // through the caller's track and modification flags.
            OnPropertyChanged(KnowledgeItemPropertyDescriptor.Address, null, null, null, track, updateModificationInfo);
        }

        string IHasLinkedResourceInternal.CreateUniqueAttachmentFile(string fileNameOrExtension, AttachmentNaming attachmentNaming)
        {
            // Attachment file naming is delegated to AttachmentNameUtility2 with this item as
            // owner.
            return AttachmentNameUtility2.CreateUniqueAttachmentFile(this, fileNameOrExtension, attachmentNaming);
        }

        #endregion Methods

        #endregion IHasLinkedResourceInternal
        #region IHasPageRange

        /// <summary>
        /// Page ranges of knowledge items never take the numbering type of the parent document.
        /// </summary>
        bool IHasPageRange.UseNumberingTypeOfParentDocument => false;

        #endregion IHasPageRange
        #region IReferenceSubEntity

        /// <summary>
        /// Dereferences Reference, so it requires an item that has a parent reference.
        /// </summary>
        CitaviEntityCollection<KnowledgeItem> IReferenceSubEntity<KnowledgeItem>.ReferenceSubCollection => this.Reference.Quotations;

        /// <summary>
        /// Items without a reference report int.MaxValue, as QuotationIndex does.
        /// </summary>
        int IReferenceSubEntity.Index => this.QuotationIndex;

        #endregion IReferenceSubEntity
        #region IProjectEntity

        /// <summary>
        /// Every knowledge item reports Project.Thoughts as its project collection, whether or not
        /// it has a reference.
        /// </summary>
        CitaviEntityCollection<KnowledgeItem> IProjectEntity<KnowledgeItem>.ProjectCollection => this.Project.Thoughts;
        #endregion IProjectEntity

        #region IResortAfterItemChange

        /// <summary>
        /// For some properties a change does not require
        /// the positions within the list collections
        /// to be updated.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        bool IResortAfterItemChange<KnowledgeItem>.SuppressResort(PropertyChangedEventArgs<KnowledgeItem> e)
        {
            // Returns true only for the listed properties, which do not affect sort position. Any
            // other property, or a descriptor that is not a KnowledgeItemPropertyDescriptor,
            // causes a re-sort.
            if (!(e.Property is KnowledgeItemPropertyDescriptor descriptor))
                return false;

            switch (descriptor.PropertyId)
            {
                case KnowledgeItemPropertyId.EntityLinks:
                case KnowledgeItemPropertyId.MirrorsReferencePropertyId:
                case KnowledgeItemPropertyId.Relevance:
                case KnowledgeItemPropertyId.TextComplexity:
                case KnowledgeItemPropertyId.TextSourceTextFormat:
                    return true;

                default:
                    return false;
            }
        }
        #endregion

        #region ITaggable

        NotificationCollection<Keyword> ITaggable.Keywords => this.Keywords;
        ICitaviPropertyDescriptor ITaggable.Property => KnowledgeItemPropertyDescriptor.Keywords;
        #endregion
        #endregion Interface implementations
        #region Serialization

        #region Procedures

        /// <summary>
        /// Fires before entity object gets deserialized.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Makes sure the collections exist before deserialized members fill them, because the
            // data contract serializer and the Json constructor do not call BeginInitialize.
            this.BeginInitialize();
        }

        /// <summary>
        /// Fires after entity object got deserialized.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Except in save operations, which includes a context that is not a
            // CitaviSerializationContext, the category collection is replaced by a new one filled
            // from the newline-separated paths. Paths not found in the project are dropped without
            // error.
            var serializationContext = context.Context as CitaviSerializationContext;

            if (serializationContext?.ContextType != CitaviSerializationContextType.SaveOperation)
            {
                this._categories = new KnowledgeItemCategoryCollection(this);

                if (!string.IsNullOrEmpty(this.DataContractCategoriesSerialized))
                {
                    foreach (var category in this.DataContractCategoriesSerialized.Split('\n'))
                    {
                        var destinationCategory = this.Project.AllCategories.FindPath(category);

                        if (destinationCategory != null)
                            this._categories.AddItem(destinationCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Fires before entity object gets serialized.
        /// </summary>
        /// <param name="context"></param>
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // Skipped without a project or when the project is disposed. Category paths are joined
            // by '\n', so categories P1 and P2 give "P1\nP2", and the value is null when there are
            // no categories. Errors are sent to telemetry and serialization continues.
            if (this.Project == null)
                return;

            if (this.Project.IsDisposed)
                return;

            try
            {
                this.DataContractCategoriesSerialized = null;

                if (this._categories.Any())
                {
                    var sb = new StringBuilder();
                    for (int i = 0; i < this._categories.Count; i++)
                    {
                        if (i > 0)
                            sb.Append("\n");

                        sb.Append(this._categories[i].GetPath(false));
                    }

                    this.DataContractCategoriesSerialized = sb.ToString();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            // Only for save operations on added or modified items: complexity is recomputed from
            // the source format. Simple RTF returns early without HTML; RTF that is not Simple
            // gets HTML generated for the save; Html sources update complexity only; Text sources
            // become Simple.
            if (context.Context is CitaviSerializationContext ctx && ctx.ContextType == CitaviSerializationContextType.SaveOperation)
            {
                var change = this.Project?.PersistenceManager?.GetEntityChange(this);

                if (change != null && (change.EntityState == Breeze.ContextProvider.EntityState.Added || change.EntityState == Breeze.ContextProvider.EntityState.Modified))
                {
                    switch (_valueData.TextSourceTextFormat)
                    {
                        case TextFormat.Rtf:
                            var rtfDoc = RtfUtility.RtfToDocument(_valueData.TextRtf);
                            _valueData.TextComplexity = RtfUtility.GetComplexityLevel(rtfDoc);

                            if (_valueData.TextComplexity == ComplexityLevel.Simple)
                                return;

                            _valueData.TextHtml = RtfUtility.DocumentToHtml(rtfDoc);
                            break;


                        case TextFormat.Html:
                            var htmlDoc = RtfUtility.HtmlToDocument(_valueData.TextHtml);
                            _valueData.TextComplexity = RtfUtility.GetComplexityLevel(htmlDoc);
                            break;

                        case TextFormat.Text:
                            _valueData.TextComplexity = ComplexityLevel.Simple;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fires after entity object got serialized.
        /// Clears temporary used Collections used by serialization
        /// </summary>
        /// <param name="context"></param>
        [OnSerialized]
        private void OnSerialized(StreamingContext context)
        {
            // After a save, the cache that does not match the source is dropped again: HTML for
            // Rtf sources, RTF for Html sources. HTML generated in OnSerializing therefore lasts
            // only for the save.
            if (context.Context is CitaviSerializationContext ctx && ctx.ContextType == CitaviSerializationContextType.SaveOperation)
            {
                switch (_valueData.TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        _valueData.TextHtml = null;
                        break;


                    case TextFormat.Html:
                        _valueData.TextRtf = null;
                        break;
                }
            }
        }
        #endregion Procedures
        #endregion Serialization
    }
}
