/*
 * Holds the stored and derived properties of a reference, from the resolved creator role through
 * the parallel title. Most setters follow one pattern: clean the incoming value with its property
 * descriptor, return if it matches the stored value ordinally, then write it into _valueData and
 * call OnPropertyChanged with the old value. Some setters do more. The BibTeX key keeps the
 * project's key dictionary in step, a cleared manual citation key falls back to automatic
 * generation, and date-related setters mark sorting data dirty and refresh the short title. The
 * online address, DOI and other identifiers go through SetOnlineAddress, which can mirror them
 * into Locations. Child references are built on the first bound read, and reading Groups or
 * Keywords switches on auto-sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using ZenlaNia.Citavi.Metadata;

using ZenlaNia.Collections;


using ZenlaNia.Globalization;


using ZenlaNia.Pdf;


using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    public sealed partial class Reference : CitaviEntity,
        IProjectEntity<Reference>,
        ICitaviEntity<Reference>,
        ICitaviEntity,
        IComparable,
        IComparable<Reference>,
        IResortAfterItemChange<Reference>,
        ICategorizable,
        IGroupable,
        ITaggable,
        IHasPageRange,
        IHasLinkedResource,
        IDetachable,
        IHasLinkedResourceInternal
    {
        #region Properties

        /// <summary>
        /// Picks which person list stands for the reference's creators by testing in a fixed order.
        /// First, interview material with collaborators gives Collaborator. Then, if the type has
        /// an Authors core field, the first non-empty list wins among authors, collaborators (music
        /// album or track only), editors and organizations, with Author as the fallback. Without an
        /// Authors field, editors are tried, then organizations, falling back to Editor. After
        /// that, an Organizations field alone gives Organization, and anything else gives Author.
        /// Example: a type with Authors and Editors fields, no authors and two editors, yields
        /// Editor.
        /// </summary>
        public PersonRole AuthorsOrEditorsOrOrganizationsPersonRoleResolved
        {
            get
            {
                // This test comes before any core-field check, so interview material with
                // collaborators gives Collaborator even when authors are filled. A null collection
                // counts as empty, because `?.Any()` gives null and `is true` then fails.
                if (ReferenceType == ReferenceType.InterviewMaterial && Collaborators?.Any() is true)
                {
                    return PersonRole.Collaborator;
                }
                if (HasCoreField(ReferenceTypeCoreFieldId.Authors))
                {
                    if (Authors?.Any() is true)
                    {
                        return PersonRole.Author;
                    }
                    // For music albums and tracks, collaborators are tried only after authors turn
                    // out empty, and no core-field check is made for them.
                    if (ReferenceType == ReferenceType.MusicAlbum ||
                        ReferenceType == ReferenceType.MusicTrack)
                    {
                        if (Collaborators?.Any() is true)
                        {
                            return PersonRole.Collaborator;
                        }
                    }
                    // Editors and organizations are each consulted only if the reference type has
                    // that core field, so a filled list on a type without the field is ignored.
                    if (HasCoreField(ReferenceTypeCoreFieldId.Editors))
                    {
                        if (Editors?.Any() is true)
                        {
                            return PersonRole.Editor;
                        }
                    }
                    if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                    {
                        if (Organizations?.Any() is true)
                        {
                            return PersonRole.Organization;
                        }
                    }
                    // With an Authors field and every tried list empty, Author is still returned,
                    // though no authors exist.
                    return PersonRole.Author;
                }
                if (HasCoreField(ReferenceTypeCoreFieldId.Editors))
                {
                    if (Editors?.Any() is true)
                    {
                        return PersonRole.Editor;
                    }
                    if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                    {
                        if (Organizations?.Any() is true)
                        {
                            return PersonRole.Organization;
                        }
                    }
                    // As in the Authors branch, Editor is the fallback even when no editors are
                    // entered.
                    return PersonRole.Editor;
                }
                if (HasCoreField(ReferenceTypeCoreFieldId.Organizations))
                {
                    // Organization is returned here without checking whether any organizations are
                    // actually present.
                    return PersonRole.Organization;
                }
                return PersonRole.Author;
            }
        }

        /// <summary>
        ///     Gets or sets the BibTeX key.
        /// </summary>
        /// <value>The BibTeX key.</value>
        public string BibTeXKey
        {
            get => _valueData.BibTeXKey;
            // The public setter always runs the full checks. Only internal callers can bypass them
            // through SetBibTeXKey.
            set => SetBibTeXKey(value, performChecks: true);
        }

        /// <summary>
        /// Stores the BibTeX key and, for a bound reference with TeX enabled, re-registers it in
        /// the project's key dictionary. Passing performChecks false skips cleaning, the
        /// enabled-setting check and validation, so the caller must supply a non-null key in its
        /// final form. The dictionary update still happens in that case.
        /// </summary>
        internal void SetBibTeXKey(string value, bool performChecks = true)
        {
            if (performChecks)
            {
                // With TeX support switched off, any incoming key is replaced by an empty string,
                // so setting a key clears the stored one.
                if (!Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                {
                    value = string.Empty;
                }
                else
                {
                    value = ReferencePropertyDescriptor.BibTeXKey.Clean(value);
                }
            }

            // value must be non-null here because Equals is called on it. The comparison is
            // ordinal, so a change only in letter case still goes on to be stored.
            if (value.Equals(_valueData.BibTeXKey, StringComparison.Ordinal))
            {
                return;
            }
            // IsBound means the reference is contained in Project.References. An unbound reference
            // only stores the value and never touches the dictionary.
            if (IsBound)
            {
                if (Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                {
                    if (performChecks && !string.IsNullOrEmpty(value))
                    {
                        // A key that fails ValidateKey is not rejected. It is replaced by a key
                        // from GenerateKey, and that generated key is the one registered and
                        // stored below.
                        if (!Project.BibTeXKeyAssistant.ValidateKey(this, value))
                        {
                            value = Project.BibTeXKeyAssistant.GenerateKey(this, false);
                        }
                    }
                    // The old key is removed before the new one is registered, so a key changed
                    // only in case stays registered; a cleared key is only removed.
                    if (!string.IsNullOrEmpty(_valueData.BibTeXKey))
                    {
                        Project.BibTeXKeyAssistant.BibTeXKeyDictionary.Remove(_valueData.BibTeXKey);
                    }
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The key is registered by indexer assignment mapping to this reference's
                        // Id, not by an add call.
                        this.Project.BibTeXKeyAssistant.BibTeXKeyDictionary[value] = Id;
                    }
                }
            }
            // The value is stored and the change raised whether or not the dictionary was updated,
            // for example when the reference is unbound.
            string oldValue = _valueData.BibTeXKey;
            _valueData.BibTeXKey = value;
            OnPropertyChanged(ReferencePropertyDescriptor.BibTeXKey, oldValue);
        }

        /// <summary>
        ///     Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public ReferenceCategoryCollection Categories => _categories;

        /// <summary>
        ///     A unique, user-specified identifier for a reference which Citavi Editor uses to create a BibTeX key
        ///     (if <see cref="P:ZenlaNia.Citavi.Reference.BibTeXKeyUpdateType"/> is set to Automatic).
        /// </summary>
        /// <value>The Citavi key.</value>
        public string CitationKey
        {
            get => _valueData.CitationKey;
            // Like BibTeXKey, the public setter always cleans and checks, and internal code can
            // skip the checks through SetCitationKey.
            set => SetCitationKey(value, performChecks: true);
        }

        /// <summary>
        /// Stores the citation key. When the citation-key feature is disabled and checks run, the
        /// key is forced to empty, which can then trigger the automatic fallback below. With
        /// performChecks false, value must be non-null, because Equals is called on it.
        /// </summary>
        internal void SetCitationKey(string value, bool performChecks = true)
        {
            if (performChecks)
            {
                if (!Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
                {
                    value = string.Empty;
                }
                else
                {
                    value = ReferencePropertyDescriptor.CitationKey.Clean(value);
                }
            }

            if (value.Equals(_valueData.CitationKey, StringComparison.Ordinal))
            {
                return;
            }

            string oldValue = _valueData.CitationKey;
            _valueData.CitationKey = value;

            // A manually maintained key that becomes empty switches the update type to Automatic
            // first and then calls GenerateCitationKey(false). This path returns before the
            // CitationKey notification below, so the empty intermediate value is not announced
            // here. The CitationKeyUpdateType setter raises its own change.
            if (value == string.Empty &&
                CitationKeyUpdateType == UpdateType.Manual)
            {
                CitationKeyUpdateType = UpdateType.Automatic;
                GenerateCitationKey(false);
                return;
            }

            OnPropertyChanged(ReferencePropertyDescriptor.CitationKey, oldValue);
        }

        /// <summary>
        ///     Gets or sets a value indicating how to update the citation key (Manual or Automatic).
        /// </summary>
        /// <value>The type of the citation key update.</value>
        public UpdateType CitationKeyUpdateType
        {
            get => _valueData.CitationKeyUpdateType;
            set
            {
                // An unchanged update type raises no notification. SetCitationKey depends on this
                // setter to announce its switch to Automatic.
                if (value == _valueData.CitationKeyUpdateType)
                {
                    return;
                }

                UpdateType oldValue = _valueData.CitationKeyUpdateType;
                _valueData.CitationKeyUpdateType = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CitationKeyUpdateType, oldValue);
            }
        }

        /// <summary>
        ///     Gets child references associated with the reference.
        /// </summary>
        /// <value>The child references.</value>
        public ReferenceChildReferenceCollection ChildReferences
        {
            get
            {
                // An unbound reference gets a new collection on every read, and nothing is cached
                // for it.
                if (!IsBound)
                {
                    return new ReferenceChildReferenceCollection(this);
                }

                // For a bound reference the collection is built once, by scanning every project
                // reference, and later reads return the cached instance without rescanning.
                if (_childReferences == null)
                {
                    _childReferences = new ReferenceChildReferenceCollection(this);
                    // The (object) cast makes this a reference-identity comparison, so no
                    // overloaded equality on Reference can affect which children are found.
                    _childReferences.InitializeBulk(Project.References.Where(reference => (object)reference._parentReference == this));
                }

                return _childReferences;
            }
        }

        /// <summary>
        ///     Gets the collaborators.
        /// </summary>
        /// <value>The collaborators.</value>
        public ReferencePersonCollection Collaborators => _collaborators;

        /// <summary>
        ///     Gets a path to the linked resource which contains the cover image.
        /// </summary>
        /// <value>The cover path.</value>
        public LinkedResource CoverPath
        {
            get
            {
                // On first read, the cover becomes an empty linked resource owned by this
                // reference, with its upload limit set to MaxCoverSize. LazyInitializer only calls
                // the factory while _coverPath is null.
                return LazyInitializer.EnsureInitialized(ref _coverPath, () =>
                {
                    _coverPath = new LinkedResource(LinkedResourceType.Empty, null, null, null);
                    _coverPath.ParentInternal = this;
                    _coverPath.MaxUploadAttachmentSize = MaxCoverSize;
                    return _coverPath;
                });
            }
            set
            {
                // Assigning null does not clear the cover. It is replaced by a new empty resource,
                // which this setter then adopts like any orphan.
                if (value == null)
                {
                    value = new LinkedResource(LinkedResourceType.Empty, null, null, null);
                }
                // An orphan resource is adopted and given the cover size limit. One already owned
                // by this reference keeps its current limit.
                if (value.ParentInternal == null)
                {
                    value.ParentInternal = this;
                    value.MaxUploadAttachmentSize = MaxCoverSize;
                }
                else if (value.ParentInternal != this)
                {
                    // A resource owned by another entity is not taken over. A copy made for this
                    // reference is stored instead, with false passed to Clone.
                    value = value.Clone(this, LinkedResourceCloneOption.Copy, false);
                }
                // When the new resource equals the current one, nothing is detached, attached or
                // announced.
                if (value.Equals(_coverPath))
                {
                    return;
                }

                if (_coverPath != null)
                {
                    // The previous cover is detached before the field is replaced, so only the new
                    // resource remains linked.
                    _coverPath.DetachAsync();
                }

                LinkedResource oldValue = _coverPath;
                _coverPath = value;

                // Only a bound reference attaches the new cover, with false passed to AttachAsync.
                // An unbound one keeps it stored but unattached.
                if (IsBound)
                {
                    _coverPath.AttachAsync(false);
                }
                OnPropertyChanged(ReferencePropertyDescriptor.CoverPath, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 1.
        /// </summary>
        /// <value>The custom field 1.</value>
        public string CustomField1
        {
            get => _valueData.CustomField1;
            set
            {
                // All nine custom fields share this shape. Each cleans with its own descriptor and
                // raises its own change, and none triggers any derived update.
                value = ReferencePropertyDescriptor.CustomField1.Clean(value);

                // The ordinal comparison counts a change only in letter case as a real change, so
                // it is stored and announced.
                if (string.CompareOrdinal(value, _valueData.CustomField1) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField1;
                _valueData.CustomField1 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField1, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 2.
        /// </summary>
        /// <value>
        ///     The custom field 2.
        /// </value>
        public string CustomField2
        {
            get => _valueData.CustomField2;
            set
            {
                value = ReferencePropertyDescriptor.CustomField2.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField2) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField2;
                _valueData.CustomField2 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField2, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 3.
        /// </summary>
        /// <value>
        ///     The custom field 3.
        /// </value>
        public string CustomField3
        {
            get => _valueData.CustomField3;
            set
            {
                value = ReferencePropertyDescriptor.CustomField3.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField3) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField3;
                _valueData.CustomField3 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField3, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 4.
        /// </summary>
        /// <value>
        ///     The custom field 4.
        /// </value>
        public string CustomField4
        {
            get => _valueData.CustomField4;
            set
            {
                value = ReferencePropertyDescriptor.CustomField4.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField4) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField4;
                _valueData.CustomField4 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField4, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 5.
        /// </summary>
        /// <value>
        ///     The custom field 5.
        /// </value>
        public string CustomField5
        {
            get => _valueData.CustomField5;
            set
            {
                value = ReferencePropertyDescriptor.CustomField5.Clean(value);

                if (string.CompareOrdinal(value, _valueData.CustomField5) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField5;
                _valueData.CustomField5 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField5, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 6.
        /// </summary>
        /// <value>
        ///     The custom field 6.
        /// </value>
        public string CustomField6
        {
            get => _valueData.CustomField6;
            set
            {
                value = ReferencePropertyDescriptor.CustomField6.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField6) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField6;
                _valueData.CustomField6 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField6, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 7.
        /// </summary>
        /// <value>
        ///     The custom field 7.
        /// </value>
        public string CustomField7
        {
            get => _valueData.CustomField7;
            set
            {
                value = ReferencePropertyDescriptor.CustomField7.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField7) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField7;
                _valueData.CustomField7 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField7, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 8.
        /// </summary>
        /// <value>
        ///     The custom field 8.
        /// </value>
        public string CustomField8
        {
            get => _valueData.CustomField8;
            set
            {
                value = ReferencePropertyDescriptor.CustomField8.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField8) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField8;
                _valueData.CustomField8 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField8, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the custom field 9.
        /// </summary>
        /// <value>
        ///     The custom field 9.
        /// </value>
        public string CustomField9
        {
            get => _valueData.CustomField9;
            set
            {
                value = ReferencePropertyDescriptor.CustomField9.Clean(value);
                if (string.CompareOrdinal(value, _valueData.CustomField9) == 0)
                {
                    return;
                }

                string oldValue = _valueData.CustomField9;
                _valueData.CustomField9 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.CustomField9, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the reference's publication date.
        /// </summary>
        /// <value>
        ///     The reference's publication date.
        /// </value>
        public string Date
        {
            get { return _valueData.Date; }
            set
            {
                // After the change is announced, the Date setter also refreshes derived dating
                // data, unlike most other setters here.
                value = ReferencePropertyDescriptor.Date.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Date) == 0)
                {
                    return;
                }
                string oldValue = _valueData.Date;
                _valueData.Date = value;
                OnPropertyChanged(ReferencePropertyDescriptor.Date, oldValue);
                // The check runs only when a persistence manager exists and reports this entity as
                // Modified. A null manager makes the whole expression null, and `== true` turns
                // that into false. GetValueOrDefault turns a missing state into the enum's default
                // before the flag test.
                if (Project.PersistenceManager?.GetEntityState(this).GetValueOrDefault().HasFlag(Breeze.ContextProvider.EntityState.Modified) == true)
                {
                    TrackDateForSortingAndYearResolvedAsDirty();
                }
                // The short title is refreshed as a Date change after every stored date change,
                // whether or not the entity is tracked as Modified.
                UpdateShortTitle(ShortTitleDataChange.Date, true, true);
            }
        }

        /// <summary>
        ///     Gets or sets the reference's second publication date.
        /// </summary>
        /// <value>
        ///     The reference's second publication date.
        /// </value>
        public string Date2
        {
            get => _valueData.Date2;
            set
            {
                // Unlike Date, a change to the second date neither marks sorting data dirty nor
                // refreshes the short title.
                value = ReferencePropertyDescriptor.Date2.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Date2) == 0)
                {
                    return;
                }

                string oldValue = _valueData.Date2;
                _valueData.Date2 = value;
                OnPropertyChanged(ReferencePropertyDescriptor.Date2, oldValue);
            }
        }

        /// <summary>
        /// Derived from YearResolved, not read from Date, so it follows whatever YearResolved takes
        /// into account. A year that DateTimeInformation cannot parse gives null, which callers
        /// must handle when sorting.
        /// </summary>
        internal DateTime? DateForSorting => DateTimeInformation.TryParse(YearResolved, out DateTime result) is true
                ? result
                : (DateTime?)null;

        /// <summary>
        ///     Gets or sets the reference's Digital Object Identifier (DOI).
        /// </summary>
        /// <value>
        ///     The reference's Digital Object Identifier (DOI).
        /// </value>
        public string Doi
        {
            get => _valueData.Doi;
            set
            {
                // The stored DOI can be the extracted regex group rather than the typed text. This
                // early check compares the cleaned input with that stored group, and
                // SetOnlineAddress then performs the extraction and writes the result.
                value = ReferencePropertyDescriptor.Doi.Clean(value);
                if (value.Equals(_valueData.Doi, StringComparison.Ordinal))
                {
                    return;
                }

                // notifyMirror true means the DOI is also kept in step with a mirrored entry in
                // Locations.
                SetOnlineAddress(value, ReferencePropertyDescriptor.Doi, notifyMirror: true);
            }
        }

        /// <summary>
        ///     Gets or sets the reference's publication edition.
        /// </summary>
        /// <value>
        ///     The reference's publication edition.
        /// </value>
        public string Edition
        {
            get => _valueData.Edition;
            set
            {
                // Only Edition's own change is raised. EditionNumberResolved reads
                // _valueData.Edition on every call, so it follows the new value without any cache.
                value = ReferencePropertyDescriptor.Edition.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Edition) == 0)
                {
                    return;
                }

                string oldValue = _valueData.Edition;
                _valueData.Edition = value;
                OnPropertyChanged(ReferencePropertyDescriptor.Edition, oldValue);
            }
        }

        public string EditionNumberResolved
        {
            get
            {
                // A null or empty edition short-circuits to an empty string, so the regex is never
                // run on null.
                if (string.IsNullOrEmpty(_valueData.Edition))
                {
                    return string.Empty;
                }

                // Returns the first match of _editonNumberRegex in the edition text. When nothing
                // matches, Match.Value is an empty string, so the property never returns null.
                return _editonNumberRegex.Match(_valueData.Edition).Value;
            }
        }

        /// <summary>
        ///     Gets the editors.
        /// </summary>
        /// <value>The editors.</value>
        public ReferencePersonCollection Editors => _editors;

        /// <summary>
        ///     Gets the evaluation.
        /// </summary>
        /// <value>The evaluation.</value>
        public KnowledgeItem Evaluation => _evaluation;

        /// <summary>
        ///     Gets the formatted reference.
        /// </summary>
        /// <value>The formatted reference.</value>
        public string FormattedReference => ToString(TextFormat.Rtf);

        /// <summary>
        ///     Gets the full name (visible in the user interface).
        /// </summary>
        /// <value>The full name.</value>
        public override string FullName
        {
            get
            {
                // A null or empty short title falls back to the localized ShortTitleMissing
                // resource string, so the name shown is never empty.
                if (!string.IsNullOrEmpty(ShortTitle))
                {
                    return ShortTitle;
                }
                return Strings.ShortTitleMissing;
            }
        }

        /// <summary>
        ///     Gets the groups.
        /// </summary>
        /// <value>The groups.</value>
        public ReferenceGroupCollection Groups
        {
            get
            {
                // Reading Groups has a side effect: auto-sort is switched on the first time it is
                // found off. The switch is wrapped in suspended notifications and resumed with
                // false, false, and later reads skip this block.
                if (!_groups.AutoSort)
                {
                    _groups.SuspendNotification();
                    _groups.AutoSort = true;
                    _groups.ResumeNotification(false, false);
                }
                return _groups;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reference has a label 1.
        /// </summary>
        /// <value>The value.</value>
        public bool HasLabel1
        {
            get => _valueData.HasLabel1;
            set
            {
                // The flag is written and announced only when it flips, and assigning the current
                // value is a no-op. HasLabel2 below behaves the same way.
                if (value != _valueData.HasLabel1)
                {
                    bool oldValue = _valueData.HasLabel1;
                    _valueData.HasLabel1 = value;
                    OnPropertyChanged(ReferencePropertyDescriptor.HasLabel1, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reference has a label 2.
        /// </summary>
        /// <value>The value.</value>
        public bool HasLabel2
        {
            get => _valueData.HasLabel2;
            set
            {
                if (value != _valueData.HasLabel2)
                {
                    bool oldValue = _valueData.HasLabel2;
                    _valueData.HasLabel2 = value;
                    OnPropertyChanged(ReferencePropertyDescriptor.HasLabel2, oldValue);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the reference's ISBN-13.
        /// </summary>
        /// <value>
        ///     The reference's ISBN-13.
        /// </value>
        public Isbn Isbn
        {
            get => _valueData.Isbn;

            set
            {
                // The ISBN is cleaned through its string form and cast back to Isbn. The change
                // test also compares string forms ordinally, so two Isbn values with the same text
                // count as unchanged.
                value = (Isbn)ReferencePropertyDescriptor.Isbn.Clean((string)value);

                if (string.CompareOrdinal((string)value, (string)_valueData.Isbn) != 0)
                {
                    Isbn oldValue = _valueData.Isbn;
                    _valueData.Isbn = value;
                    OnPropertyChanged(ReferencePropertyDescriptor.Isbn, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is bound to a reference collection.
        /// </summary>
        /// <value><c>true</c> if this instance is bound; otherwise, <c>false</c>.</value>
        public override bool IsBound => Project.References.Contains(this);

        /// <summary>
        ///     Gets the keywords.
        /// </summary>
        /// <value>The keywords.</value>
        public ReferenceKeywordCollection Keywords
        {
            get
            {
                // Same side effect as Groups: the first read with auto-sort off turns it on inside
                // a suspended-notification section.
                if (!_keywords.AutoSort)
                {
                    _keywords.SuspendNotification();
                    _keywords.AutoSort = true;
                    _keywords.ResumeNotification(false, false);
                }
                return _keywords;
            }
        }

        /// <summary>
        ///     Gets or sets the language of a reference.
        /// </summary>
        /// <value>The language.</value>
        /// <remarks>
        ///     Setting the language also sets <see cref="LanguageCode" /> to the same value.
        ///     <para />
        ///     The setter notifies the old value.
        /// </remarks>
        public string Language
        {
            get => _valueData.Language;

            set
            {
                // A non-empty language is also pushed into LanguageCode, whose setter may reduce
                // it to a two-letter code or to null. So the two properties can hold different
                // text, and LanguageCode raises its own change before the Language notification at
                // the end.
                value = ReferencePropertyDescriptor.Language.Clean(value);
                string oldValue = _valueData.Language;
                // A null or empty input clears both Language and LanguageCode to null rather than
                // to an empty string. It does nothing when no language was stored.
                if (!string.IsNullOrEmpty(value))
                {
                    if (!string.IsNullOrEmpty(_valueData.Language) &&
                        string.CompareOrdinal(value, _valueData.Language) == 0)
                    {
                        return;
                    }

                    _valueData.Language = value;
                    LanguageCode = value;
                }
                else
                {
                    if (string.IsNullOrEmpty(_valueData.Language))
                    {
                        return;
                    }
                    _valueData.Language = null;
                    LanguageCode = null;
                }
                OnPropertyChanged(ReferencePropertyDescriptor.Language, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the language code of a reference.
        /// </summary>
        /// <value>The language code.</value>
        /// <remarks>
        ///     The language code is cleaned and stored as the two-letter ISO language name;
        ///     it is set to null if there is no corresponding Culture Info.
        /// </remarks>
        public string LanguageCode
        {
            get => _valueData.LanguageCode;

            set
            {
                // Unlike Language, the stored code may differ from the input: it becomes the
                // resolved culture's two-letter name, or null when the code cannot be resolved.
                // The no-change check compares the cleaned input with the stored code, so input
                // that differs textually is resolved again and then stored.
                value = ReferencePropertyDescriptor.LanguageCode.Clean(value);
                string oldValue = _valueData.LanguageCode;
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(oldValue))
                    {
                        return;
                    }
                    value = null;
                }
                else
                {
                    if (!string.IsNullOrEmpty(oldValue) &&
                        string.CompareOrdinal(value, oldValue) == 0)
                    {
                        return;
                    }

                    // If the TryGetCultureInfo extension resolves an input such as de-DE to that
                    // culture, TwoLetterISOLanguageName gives de, and de is what is stored.
                    if(!value.TryGetCultureInfo(out var cultureInfo))
                    {
                        value = null;// ignore not supported language codes
                    }
                    else
                    {
                        value = cultureInfo.TwoLetterISOLanguageName;
                    }
                }
                _valueData.LanguageCode = value;
                OnPropertyChanged(ReferencePropertyDescriptor.LanguageCode, oldValue);
            }
        }

        /// <summary>
        ///     Gets the locations.
        /// </summary>
        /// <value>The locations.</value>
        public ReferenceLocationCollection Locations => _locations;

        /// <summary>
        ///     Gets or sets the reference's notes.
        /// </summary>
        /// <value>
        ///     The reference's notes.
        /// </value>
        public string Notes
        {
            get => _valueData.Notes;
            set
            {
                // Notes is a plain cleaned string with no derived updates, so only its own change
                // is raised.
                value = ReferencePropertyDescriptor.Notes.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Notes) == 0)
                {
                    return;
                }

                string oldValue = _valueData.Notes;
                _valueData.Notes = value;
                OnPropertyChanged(ReferencePropertyDescriptor.Notes, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the reference's publication number.
        /// </summary>
        /// <value>
        ///     The reference's publication number.
        /// </value>
        public string Number
        {
            get => _valueData.Number;
            set
            {
                // Number is stored as cleaned text. No numeric check is made here, unlike the
                // PubMed id in SetOnlineAddress.
                value = ReferencePropertyDescriptor.Number.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Number) == 0)
                {
                    return;
                }

                string oldValue = _valueData.Number;
                _valueData.Number = value;
                OnPropertyChanged(ReferencePropertyDescriptor.Number, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the number of volumes.
        /// </summary>
        /// <value>The number of volumes.</value>
        public string NumberOfVolumes
        {
            get => _valueData.NumberOfVolumes;
            set
            {
                // Also kept as cleaned text, so a value such as a range or words is accepted as
                // typed after cleaning.
                value = ReferencePropertyDescriptor.NumberOfVolumes.Clean(value);

                if (string.CompareOrdinal(value, _valueData.NumberOfVolumes) == 0)
                {
                    return;
                }

                string oldValue = _valueData.NumberOfVolumes;
                _valueData.NumberOfVolumes = value;
                OnPropertyChanged(ReferencePropertyDescriptor.NumberOfVolumes, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the online address.
        /// </summary>
        /// <value>The online address.</value>
        /// <remarks>
        ///     The online address is a <see cref="F:ZenlaNia.Citavi.Metadata.ReferencePropertyId.OnlineAddress" />,
        ///     see also <seealso cref="F:ZenlaNia.Citavi.Metadata.ReferencePropertyId.Doi" />
        ///     and <seealso cref="F:ZenlaNia.Citavi.Metadata.ReferencePropertyId.PubMedId" />.
        /// </remarks>
        public string OnlineAddress
        {
            get => _valueData.OnlineAddress;
            set
            {
                // The same path as Doi: an ordinal early exit on the cleaned value, then
                // SetOnlineAddress stores it and updates its mirrored location.
                value = ReferencePropertyDescriptor.OnlineAddress.Clean(value);
                if (value.Equals(_valueData.OnlineAddress, StringComparison.Ordinal))
                {
                    return;
                }

                SetOnlineAddress(value, ReferencePropertyDescriptor.OnlineAddress, notifyMirror: true);
            }
        }

        /// <summary>
        /// Stores one of five identifier properties, chosen by source.PropertyId. It then
        /// optionally updates the mirrored entry in Locations and raises the change for source. Any
        /// other property id falls to default and returns without storing, mirroring or notifying.
        /// Each case returns early on an ordinal match with the stored value, so value must be
        /// non-null.
        /// </summary>
        internal void SetOnlineAddress(string value, ReferencePropertyDescriptor source, bool notifyMirror = true)
        {
            object oldValue;

            switch (source.PropertyId)
            {
                case ReferencePropertyId.OnlineAddress:

                    if (value.Equals(_valueData.OnlineAddress, StringComparison.Ordinal))
                    {
                        return;
                    }

                    oldValue = _valueData.OnlineAddress;
                    _valueData.OnlineAddress = value;
                    break;

                case ReferencePropertyId.Doi:

                    if (value.Equals(_valueData.Doi, StringComparison.Ordinal))
                    {
                        return;
                    }

                    oldValue = _valueData.Doi;
                    // The DOI is reduced to the regex's named group DOI, and input with no match
                    // is stored as an empty string. The early-return check above compares the raw
                    // input, not this extracted value.
                    var match = UriUtility.DoiRegex.Match(value);

                    value = match.Success ? match.Groups["DOI"].Value : string.Empty;

                    _valueData.Doi = value;
                    break;

                case ReferencePropertyId.PubMedId:

                    if (value.Equals(_valueData.PubMedId, StringComparison.Ordinal))
                    {
                        return;
                    }

                    oldValue = _valueData.PubMedId;

                    // A PubMed id that StringUtility.IsNumeric rejects is stored as empty, which
                    // clears the field rather than keeping the old id.
                    if (!StringUtility.IsNumeric(value))
                    {
                        value = string.Empty;
                    }

                    _valueData.PubMedId = value;

                    break;

                case ReferencePropertyId.ArxivId:

                    if (value.Equals(_valueData.ArxivId, StringComparison.Ordinal))
                    {
                        return;
                    }

                    // arXiv and PMC ids are stored as given, with no format check in this method.
                    oldValue = _valueData.ArxivId;
                    _valueData.ArxivId = value;

                    break;

                case ReferencePropertyId.PmcId:

                    if (value.Equals(_valueData.PmcId, StringComparison.Ordinal))
                    {
                        return;
                    }

                    oldValue = _valueData.PmcId;
                    _valueData.PmcId = value;

                    break;

                default:
                    return;
            }

            // The mirror receives the normalized value: the extracted DOI, or empty for a rejected
            // PubMed id. So a rejected or unmatched input unmarks or removes the mirrored
            // location, and internal callers can pass false to change only the field.
            if (notifyMirror)
            {
                SetOnlineAddressMirror(value, source);
            }

            // The change is raised after the mirror update, with source as the descriptor and the
            // value stored before this call as the old value.
            OnPropertyChanged(source, oldValue);
        }

        /// <summary>
        /// Keeps Locations in step with an identifier property by using a location's
        /// MirrorsReferenceOnlineAddress marker. Only the five identifier ids are handled, and
        /// other sources fall through without any effect.
        /// </summary>
        private void SetOnlineAddressMirror(string value, ReferencePropertyDescriptor source)
        {
            switch (source.PropertyId)
            {
                case ReferencePropertyId.Doi:
                case ReferencePropertyId.OnlineAddress:
                case ReferencePropertyId.PubMedId:
                case ReferencePropertyId.ArxivId:
                case ReferencePropertyId.PmcId:
                    // Only the first location marked as mirroring this source is considered, so
                    // any later matches are left untouched.
                    var isAlreadyMirrored = _locations.Where(location => location.MirrorsReferenceOnlineAddress == source).FirstOrDefault();

                    if (string.IsNullOrEmpty(value))
                    {
                        if (isAlreadyMirrored != null)
                        {
                            // Clearing the plain online address keeps its location and only
                            // removes the marker. A cleared DOI, PubMed, arXiv or PMC id removes
                            // its mirrored location altogether.
                            if (source == ReferencePropertyDescriptor.OnlineAddress)
                            {
                                isAlreadyMirrored.MirrorsReferenceOnlineAddress = null;
                            }
                            else
                            {
                                _locations.Remove(isAlreadyMirrored);
                            }
                        }
                        return;
                    }

                    // A web address counts as attached at once, as a parsed one does; else the location is saved without it.
                    var resource = new LinkedResource(value)
                    {
                        LinkedResourceType = LinkedResourceType.RemoteUri,
                        LinkedResourceStatus = LinkedResourceStatus.Attached
                    };

                    if (isAlreadyMirrored == null)
                    {
                        // Before adding, a location whose address equals the new resource is
                        // adopted as the mirror, so the same address is not listed twice.
                        isAlreadyMirrored = _locations.Where(l => l.Address.Equals(resource)).FirstOrDefault();

                        if (isAlreadyMirrored == null)
                        {
                            // When no location has this address, a new one is added from the
                            // resource, and source is passed along with it.
                            _locations.Add(resource, source);
                        }
                        else
                        {
                            // The existing location is only marked as the mirror for this source.
                            // Its address is left as it was, since it already equals the resource.
                            isAlreadyMirrored.MirrorsReferenceOnlineAddress = source;
                        }
                    }
                    else
                    {
                        // The linked location is updated in place, and the resource built above is
                        // used only for its UriString; the reference field has already been
                        // set.
                        isAlreadyMirrored._address.UpdateUriString(resource.UriString);
                    }
                    break;
            }
        }

        /// <summary>
        ///     Gets the organizations.
        /// </summary>
        /// <value>The organizations.</value>
        public ReferencePersonCollection Organizations => _organizations;

        /// <summary>
        ///     Gets or sets the original checked by.
        /// </summary>
        /// <value>The original checked by.</value>
        public string OriginalCheckedBy
        {
            get => _valueData.OriginalCheckedBy;
            set
            {
                // Plain cleaned text with no derived updates.
                value = ReferencePropertyDescriptor.OriginalCheckedBy.Clean(value);

                if (string.CompareOrdinal(value, _valueData.OriginalCheckedBy) == 0)
                {
                    return;
                }

                string oldValue = _valueData.OriginalCheckedBy;
                _valueData.OriginalCheckedBy = value;
                OnPropertyChanged(ReferencePropertyDescriptor.OriginalCheckedBy, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the original publication.
        /// </summary>
        /// <value>The original publication.</value>
        public string OriginalPublication
        {
            get => _valueData.OriginalPublication;
            set
            {
                // Unlike most text fields, this one can affect dating, but only when the
                // IncludeOriginalPublicationForYearResolved setting is on.
                value = ReferencePropertyDescriptor.OriginalPublication.Clean(value);

                if (string.CompareOrdinal(value, _valueData.OriginalPublication) == 0)
                {
                    return;
                }

                string oldValue = _valueData.OriginalPublication;
                _valueData.OriginalPublication = value;
                OnPropertyChanged(ReferencePropertyDescriptor.OriginalPublication, oldValue);
                // With the setting on, a reference tracked as Modified marks its sorting date and
                // resolved year as dirty, as the Date setter does. A null persistence manager
                // makes the comparison false.
                if (Project.PersistenceManager?.GetEntityState(this).GetValueOrDefault().HasFlag(Breeze.ContextProvider.EntityState.Modified) == true && Project.Engine.Settings.General.IncludeOriginalPublicationForYearResolved)
                {
                    TrackDateForSortingAndYearResolvedAsDirty();
                }
                // The short title is refreshed as a Date change only under the same setting. With
                // the setting off, this setter raises just its own change.
                if (Project.Engine.Settings.General.IncludeOriginalPublicationForYearResolved)
                {
                    UpdateShortTitle(ShortTitleDataChange.Date, true, true);
                }
            }
        }

        /// <summary>
        ///     Gets the others involved.
        /// </summary>
        /// <value>The others involved.</value>
        public ReferencePersonCollection OthersInvolved => _othersInvolved;

        /// <summary>
        ///     Gets or sets the page count.
        /// </summary>
        /// <value>The page count.</value>
        public PageCount PageCount
        {
            get => _valueData.PageCount;
            set
            {
                // Compared with ==, so an equal page count raises no notification.
                if (value == _valueData.PageCount)
                {
                    return;
                }

                PageCount oldValue = _valueData.PageCount;
                _valueData.PageCount = value;
                OnPropertyChanged(ReferencePropertyDescriptor.PageCount, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the page range.
        /// </summary>
        /// <value>The page range.</value>
        public PageRange PageRange
        {
            get => _valueData.PageRange;
            set
            {
                // Compared with Equals on the incoming range, so an equal page range raises no
                // notification.
                if (value.Equals(_valueData.PageRange))
                {
                    return;
                }

                PageRange oldValue = _valueData.PageRange;
                _valueData.PageRange = value;
                OnPropertyChanged(ReferencePropertyDescriptor.PageRange, oldValue);
            }
        }

        /// <summary>
        ///     Gets or sets the parallel title.
        /// </summary>
        /// <value>The parallel title.</value>
        public string ParallelTitle
        {
            get => _valueData.ParallelTitle;
            set
            {
                // A plain cleaned string. Unlike Date, a change here triggers no short-title
                // refresh in this setter.
                value = ReferencePropertyDescriptor.ParallelTitle.Clean(value);

                if (string.CompareOrdinal(value, _valueData.ParallelTitle) == 0)
                {
                    return;
                }

                string oldValue = _valueData.ParallelTitle;
                _valueData.ParallelTitle = value;
                OnPropertyChanged(ReferencePropertyDescriptor.ParallelTitle, oldValue);
            }
        }
        #endregion
    }
}
